/*
 * Carries a graphic object into an event; unlike the filter variant, Drawables starts as null, so
 * a handler has to assign a collection before anything can be added to it.
 */
using SysaNix;
using CPEngineControl.Drawable;
using TortaTix.Point;
using System;

namespace CPEngineControl.Events
{
    public class CPLoadObjectDrawablesEventArgs : EventArgs
    {
        //****************************************************
        //  public properties and events
        //****************************************************
        public Interfaces.IGraphicObject GraphicObject { get; private set; }
        public CPDrawableCollection Drawables { get; set; }

        //****************************************************
        //  constructor
        //****************************************************
        public CPLoadObjectDrawablesEventArgs(Interfaces.IGraphicObject graphicObject)
        {
            GraphicObject = graphicObject;
            Drawables = null;
        }
    }
}
