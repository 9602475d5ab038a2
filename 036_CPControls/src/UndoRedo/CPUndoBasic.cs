/*
 * Undo entry base class that holds the manager the entry belongs to and gives entries an ordering
 * through CompareTo, which compares hash codes; subclasses add the tracked control or object and
 * its values.
 */
using System;
namespace CPControls.UndoRedo
{
    public class CPUndoBasic : IComparable
    {
        //Properties
        public CPUndoBasicManager UndoManager { get; set; }

        //Constructors
        public CPUndoBasic()
        {
        }

        public CPUndoBasic(CPUndoBasicManager manager)
        {
            this.UndoManager = manager;
        }

        public CPUndoBasic(CPUndoBasic undo)
        {
            // Copies only the manager reference from the given entry, so `undo` must not be null.
            this.UndoManager = undo.UndoManager;
        }

        //Methods
        public virtual int CompareTo(object obj)
        {
            if (obj is CPUndoBasic)
            {
                CPUndoBasic undoObj = obj as CPUndoBasic;
                // The result is the other entry's hash code minus this entry's hash code.
                return undoObj.GetHashCode() - this.GetHashCode();
            }

            // Null also lands here, because `is` is false for null.
            throw new ArgumentException("Both objects must be of type CPUndoBasic");
        }

    }
}
