/*
 * Holds one recorded grid edit, plus a list type for the edits that are undone or redone together.
 * Each CPUndoGrid keeps the row's data object, an operation code and an argument array that
 * CPUndoGridManager reads by position: 0 holds the old value or the row object, 1 the new value, 2
 * the row index, 3 the column index, and an optional 4 the data list. Canceled lets the manager
 * and event handlers skip an action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CPControls.UndoRedo
{
    /// <summary>
    /// Defines a GridEX undo operation.
    /// </summary>
    public class CPUndoGrid : IComparable
    {
        #region Public Members

        public object TrackedObject { get; private set; }
        public GridExUndoOpCode OpeCode { get; private set; }
        public object[] OpeArguments { get; private set; }
        public bool Canceled { get; set; }

        #endregion

        #region Ctor(s)

        public CPUndoGrid()
        {
            this.TrackedObject = null;
            this.OpeCode = GridExUndoOpCode.None;
            this.OpeArguments = null;;
            this.Canceled = false;
        }

        /// <summary>
        /// The new action shares the source's argument array rather than copying it, and it always
        /// starts uncanceled.
        /// </summary>
        public CPUndoGrid(CPUndoGrid undo)
        {
            this.TrackedObject = undo.TrackedObject;
            this.OpeCode = undo.OpeCode;
            this.OpeArguments = undo.OpeArguments;
            this.Canceled = false;
        }

        public CPUndoGrid(object trackedObj, GridExUndoOpCode opeCode, params object[] args)
        {
            this.TrackedObject = trackedObj;
            this.OpeCode = opeCode;
            this.OpeArguments = args;
            this.Canceled = false;
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders actions by the row index in slot 2. For example, 5 against 2 gives a positive
        /// result, so an ascending sort puts row 2 first. Both arrays need at least three slots,
        /// and slot 2 must hold a boxed int.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is CPUndoGrid)
            {
                CPUndoGrid undo = (CPUndoGrid)obj;

                return ((int)this.OpeArguments[2]).CompareTo(undo.OpeArguments[2]);
            }

            throw new ArgumentException("Both objects must be of type CPUndo");
        }

        #endregion
    }

    /// <summary>
    /// Defines a collection of undo operations.
    /// </summary>
    public class CPUndoGridCollection : List<CPUndoGrid>
    {

        public CPUndoGridCollection() : base()
        {
        }

        /// <summary>
        /// Each element is rebuilt with the copy constructor, so the new list has fresh Canceled
        /// flags but shares tracked objects and argument arrays.
        /// </summary>
        public CPUndoGridCollection(CPUndoGridCollection undos)
            : base()
        {
            foreach (CPUndoGrid undo in undos)
            {
                this.Add(new CPUndoGrid(undo));
            }
        }
    }
}
