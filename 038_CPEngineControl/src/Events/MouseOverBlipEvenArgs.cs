/*
 * Passes one blip, fixed at construction, to handlers of a mouse-over event.
 */
using TortaTix.Point;
using System;

namespace CPEngineControl.Events
{
    public class MouseOverBlipEvenArgs : EventArgs
    {
        public CPBlip Blip { get; private set; }

        public MouseOverBlipEvenArgs(CPBlip blip)
        {
            Blip = blip;
        }
    }
}
