/*
 * Bundles a selection result for event handlers: the selected objects, cursor and last picked
 * point, and the Shift and Ctrl key states.
 */
using CPEngineControl.Interfaces;
using TortaTix.Point;
using System;

namespace CPEngineControl.Events
{
    public class ObjectSelectedEventArgs : EventArgs
    {
        public CPSelectedObjectCollection SelectedObjects { get; private set; }

        public CPPoint3D Cursor { get; private set; }

        public CPPoint3D LastPickedPoint { get; private set; }

        public bool ShiftPressed { get; private set; }

        public bool CtrlPressed { get; private set; }

        public ObjectSelectedEventArgs(CPSelectedObjectCollection objects, CPPoint3D cursor, CPPoint3D lastPickedPoint, bool shiftPressed, bool ctrlPressed)
        {
            SelectedObjects = objects;
            // The cursor goes through the CPPoint3D constructor that takes a point, while the last
            // picked point and the collection are stored as given.
            Cursor = new CPPoint3D(cursor);
            LastPickedPoint = lastPickedPoint;
            ShiftPressed = shiftPressed;
            CtrlPressed = ctrlPressed;
        }
    }
}
