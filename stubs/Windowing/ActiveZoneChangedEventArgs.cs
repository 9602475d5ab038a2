// Stand-in for the windowing/docking framework: the argument of the active-zone-changed event.
using System;

namespace Bentley.Windowing.Docking
{
    public class ActiveZoneChangedEventArgs : EventArgs
    {
        public ActiveZoneChangedEventArgs (Zone zone)
        {
            Zone = zone;
        }

        public Zone Zone { get; private set; }
    }
}
