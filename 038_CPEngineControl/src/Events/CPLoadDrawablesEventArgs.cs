/*
 * Carries an object filter into an event and starts with an empty drawable collection, so handlers
 * can add drawables at once without creating one; the collection can also be replaced.
 */
using SysaNix;
using CPEngineControl.Drawable;
using TortaTix.Point;
using System;

namespace CPEngineControl.Events
{
    public class CPLoadDrawablesEventArgs : EventArgs
    {
        //****************************************************
        //  public properties and events
        //****************************************************
        public CPObjectFilter ObjectFilter { get; private set; }
        public CPDrawableCollection Drawables { get; set; }

        //****************************************************
        //  constructor
        //****************************************************
        public CPLoadDrawablesEventArgs(CPObjectFilter filter)
        {
            Drawables = new CPDrawableCollection();
            ObjectFilter = filter;
        }
    }
}
