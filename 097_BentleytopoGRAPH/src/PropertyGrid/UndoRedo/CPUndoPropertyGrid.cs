/*
 * Records one property-grid edit as a snapshot: the grid property it touched, an operation code,
 * and the values before and after the change. The undo manager stores these records on its stacks
 * and later writes one of the two values back into the tracked property. Comparison between
 * records looks only at the value after the change.
 */
using System;
using VisualHint.SmartPropertyGrid;

namespace Bentley.topoGRAPH.PropertyGrid.UndoRedo
{
    public class CPUndoPropertyGrid : IComparable
    {
        public PropertyEnumerator TrackedProperty { get; private set; }

        public PropertyGridUndoOpCode OpeCode { get; private set; }

        public object PreviousValue { get; private set; }

        public object CurrentValue { get; private set; }

        public object TrackedObject { get; set; }
        public object PreviousObject { get; set; }

        public CPUndoPropertyGrid()
        {
            TrackedProperty = null;
            // An entry left at None cannot be replayed, because the manager throws
            // InvalidOperationException for any opcode other than OpCodePropertyModified.
            OpeCode = PropertyGridUndoOpCode.None;
            PreviousValue = null;
            CurrentValue = null;
        }

        /// <summary>
        /// Copies only the four core properties; TrackedObject and PreviousObject are not assigned,
        /// so the copy starts with both as null.
        /// </summary>
        public CPUndoPropertyGrid(CPUndoPropertyGrid undo)
        {
            TrackedProperty = undo.TrackedProperty;
            OpeCode = undo.OpeCode;
            PreviousValue = undo.PreviousValue;
            CurrentValue = undo.CurrentValue;
        }

        public CPUndoPropertyGrid(PropertyEnumerator trackedProperty, PropertyGridUndoOpCode opeCode, object previousValue, object currentValue)
        {
            TrackedProperty = trackedProperty;
            OpeCode = opeCode;
            PreviousValue = previousValue;
            CurrentValue = currentValue;
        }

        /// <summary>
        /// Reports only equal or not equal, never -1, so it gives no ordering. A null or any other
        /// type of argument falls through to the ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is CPUndoPropertyGrid)
            {
                CPUndoPropertyGrid o = obj as CPUndoPropertyGrid;
                // Both sides are typed object, so this is a reference comparison. Two separately
                // boxed doubles of 1.0 count as different and return 1.
                if (CurrentValue != o.CurrentValue)
                {
                    return 1;
                }
                return 0;
            }
            throw new ArgumentException("Both objects must be of type CPUndo");
        }
    }
}
