/*
 * Keeps undo and redo history for a CPGridEX as batches, where each batch is a
 * CPUndoGridCollection of actions applied together. Undo and Redo pop a batch, and for each action
 * they raise OnBeforeUndoRedo, skip the action if it is canceled, apply it through UpdateCell or
 * UpdateGrid, raise OnAfterUndoRedo and repaint the grid. Only the actions that end uncanceled are
 * pushed, as a new batch, onto the opposite stack and returned to the caller. Row actions insert
 * into or remove from a bound IList and then refetch; cell actions write through the grid's rows
 * and relocate a row that has moved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Janus.Windows.GridEX;

namespace CPControls.UndoRedo
{
    /// <summary>
    /// Enables undo/redo operations for a window control.
    /// </summary>
    public class CPUndoGridManager
    {
        #region Delegates

        /// <summary>
        /// Occurs before an undo or redo operation is performed.
        /// </summary>
        public delegate void OnBeforeUndoRedoDelegate(CPGridEX source, CPUndoGrid action, ActionType type);

        /// <summary>
        /// Occurs after the an undo or redo operation is performed.
        /// </summary>
        public delegate void OnAfterUndoRedoDelegate(CPGridEX source, CPUndoGrid action, ActionType type);
        #endregion

        #region Events

        /// <summary>
        /// A handler can set action.Canceled to keep that action from being applied; it is then
        /// left out of the returned batch and out of the opposite stack.
        /// </summary>
        public event OnBeforeUndoRedoDelegate OnBeforeUndoRedo;
        /// <summary>
        /// Raised after every action that was not skipped, including one that UpdateCell has just
        /// marked canceled.
        /// </summary>
        public event OnAfterUndoRedoDelegate OnAfterUndoRedo;
        #endregion

        #region Public Properties

        public Stack<CPUndoGridCollection> UndoStack { get; set; }
        public Stack<CPUndoGridCollection> RedoStack { get; set; }
        private CPGridEX Grid { get; set; }
        /// <summary>
        /// The grid's data list, captured at the start of each Undo or Redo call. It is used when
        /// an action carries no list of its own in slot 4.
        /// </summary>
        private IList DataSource { get; set; }
        public object PreviousCellValue { get; set; }
        public object ParentObject { get; set; }
        #endregion

        #region Ctor(s)

        /// <summary>
        /// The data list is not read here; it is taken from the grid on every Undo and Redo call,
        /// so a grid that is rebound between calls is picked up.
        /// </summary>
        public CPUndoGridManager(CPGridEX grid)
        {
            this.UndoStack = new Stack<CPUndoGridCollection>();
            this.RedoStack = new Stack<CPUndoGridCollection>();
            this.Grid = grid;
            this.DataSource = null;
        }
        #endregion

        #region Public Methods

        public void ClearStacks()
        {
            UndoStack.Clear();
            RedoStack.Clear();
        }

        /// <summary>
        /// Records a batch that has already been applied and discards the redo history, which would
        /// no longer match the grid.
        /// </summary>
        public void Push(CPUndoGridCollection undoActionCol)
        {
            // Clear redo stack
            RedoStack.Clear();
            UndoStack.Push(undoActionCol);
        }

        /// <summary>
        /// Returns an empty batch instead of throwing when there is nothing to undo.
        /// Grid.DataSource is cast to IList, so a bound source that is not an IList throws here.
        /// Actions run in list order. If every action ends canceled, the popped batch is pushed
        /// nowhere and drops out of history. For example, in a batch of three where one cell's row
        /// can no longer be found, RedoStack receives a batch of two.
        /// </summary>
        public CPUndoGridCollection Undo()
        {
            CPUndoGridCollection removedActionCols = new CPUndoGridCollection();

            if (UndoStack.Count == 0)
            {
                return removedActionCols;
            }

            this.DataSource = (IList)Grid.DataSource;

            CPUndoGridCollection undoCol = UndoStack.Pop();

            for (int i = 0; i < undoCol.Count; i++)
            {
                CPUndoGrid action = undoCol[i];

                if (this.OnBeforeUndoRedo != null)
                {
                    this.OnBeforeUndoRedo(this.Grid, action, ActionType.Undo);
                }

                // A skipped action is not passed to OnAfterUndoRedo and triggers no repaint.
                if (action.Canceled)
                {
                    continue;
                }
                switch (action.OpeCode)
                {
                    case GridExUndoOpCode.OpCodeCellModified:
                        // Undo cell modification
                        UpdateCell(action, ActionType.Undo);
                        break;

                    case GridExUndoOpCode.OpCodeRowAdded:
                    case GridExUndoOpCode.OpCodeRowDeleted:
                        // Undo row deletion
                        UpdateGrid(action, ActionType.Undo);
                        break;

                    default:
                        throw new InvalidOperationException("Unknown undo operation: " + action.OpeCode);
                }

                if (this.OnAfterUndoRedo != null)
                {
                    this.OnAfterUndoRedo(this.Grid, action, ActionType.Undo);
                }

                // UpdateCell may have set Canceled during this pass, so the flag is checked again
                // after dispatch.
                if (!action.Canceled)
                {
                    removedActionCols.Add(action);
                }

                this.Grid.Invalidate(true);
            }

            if (removedActionCols.Count > 0)
            {
                RedoStack.Push(removedActionCols);
            }

            return removedActionCols;
        }

        /// <summary>
        /// Same flow as Undo in the other direction: returns an empty batch when RedoStack is
        /// empty, applies each action's after state and pushes the remaining actions back onto
        /// UndoStack.
        /// </summary>
        public CPUndoGridCollection Redo()
        {
            CPUndoGridCollection removedActionCols = new CPUndoGridCollection();

            if (RedoStack.Count == 0)
            {
                return removedActionCols;
            }

            this.DataSource = (IList)Grid.DataSource;

            CPUndoGridCollection redoCol = RedoStack.Pop();

            for (int i = 0; i < redoCol.Count; i++)
            {
                CPUndoGrid action = redoCol[i];

                if (this.OnBeforeUndoRedo != null)
                {
                    this.OnBeforeUndoRedo(this.Grid, action, ActionType.Redo);
                }

                if (action.Canceled)
                {
                    continue;
                }

                switch (action.OpeCode)
                {
                    case GridExUndoOpCode.OpCodeCellModified:
                        UpdateCell(action, ActionType.Redo);
                        break;

                    case GridExUndoOpCode.OpCodeRowDeleted:
                        // Delete the row
                        UpdateGrid(action, ActionType.Redo);
                        break;

                    case GridExUndoOpCode.OpCodeRowAdded:
                        // Insert new row
                        UpdateGrid(action, ActionType.Redo);
                        break;

                    default:
                        throw new InvalidOperationException("Unknown redo operation: " + action.OpeCode);
                }

                if (this.OnAfterUndoRedo != null)
                {
                    this.OnAfterUndoRedo(this.Grid, action, ActionType.Redo);
                }

                if (!action.Canceled)
                {
                    removedActionCols.Add(action);
                }

                this.Grid.Invalidate(true);
            }

            if (removedActionCols.Count > 0)
            {
                UndoStack.Push(removedActionCols);
            }

            return removedActionCols;
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Needs at least three arguments: slot 0 is the row object and slot 2 is its index in the
        /// list. A fifth slot, when present, names the list to change instead of the grid's own.
        /// Undoing a deletion and redoing an addition both insert the row back at its recorded
        /// index; the other two cases remove it by object. Refetch then reloads the grid from the
        /// changed list. Row actions are never marked canceled here.
        /// </summary>
        private void UpdateGrid(CPUndoGrid action, ActionType actionType)
        {
            if (action.OpeArguments == null || action.OpeArguments.Length < 3 )
            {
                throw new InvalidOperationException("Invalid number of arguments");
            }
            this.Grid.UpdateMode = UpdateMode.RowUpdate;
            this.Grid.GetDataRows();
            object dataRow = action.OpeArguments[0];
            int index = (int)action.OpeArguments[2];
            
            IList ds = (action.OpeArguments.Length > 4) ? action.OpeArguments[4] as IList : this.DataSource;

            if (action.OpeCode == GridExUndoOpCode.OpCodeRowDeleted)
            {
                if (actionType == ActionType.Undo)
                {
                    ds.Insert(index, dataRow);
                }
                else
                {
                    ds.Remove(dataRow);
                }                
            }
            else if (action.OpeCode == GridExUndoOpCode.OpCodeRowAdded)
            {
                if (actionType == ActionType.Undo)
                {
                    ds.Remove(dataRow);
                }
                else
                {
                    ds.Insert(index, dataRow);
                }
            }

            this.Grid.Refetch();

        }
        /// <summary>
        /// Writes slot 0, the old value, on undo and slot 1, the new value, on redo. The target is
        /// the cell at the row index in slot 2 and the column index in slot 3. A negative index
        /// returns before the cancel check, so such an action is not marked canceled and still
        /// moves to the other stack. Any other failure to write marks the action canceled.
        /// </summary>
        private void UpdateCell(CPUndoGrid action, ActionType actionType)
        {
            if (action.OpeArguments == null || action.OpeArguments.Length < 3 )
            {
                throw new InvalidOperationException("Invalid arguments");
            }
            bool updated = false;
            this.Grid.UpdateMode = UpdateMode.CellUpdate;
            object value = null;
            object trackedObj = action.TrackedObject;

            IList ds  = (action.OpeArguments.Length > 4) ? action.OpeArguments[4] as IList : this.DataSource;

            if (actionType == ActionType.Undo)
            {
                value = action.OpeArguments[0];
            }
            else
            {
                value = action.OpeArguments[1];
            }

            int rowIndex = (int)action.OpeArguments[2];
            int columnIndex = (int)action.OpeArguments[3];

            if (rowIndex < 0 || columnIndex < 0 )
            {
                return;
            }

            // Cells are written only when the action's list is the one the grid is bound to; an
            // action recorded against another list is canceled.
            if (this.Grid.DataSource.Equals(ds))
            {
                GridEXRow[] rows = this.Grid.GetRows();
                GridEXRow row = this.Grid.GetRow(rowIndex);
               
                // Needed for sorted or filtered grid
                if (trackedObj != null && row != null && !trackedObj.Equals(row.DataRow))
                {
                    // The row at the recorded index holds a different object, so the current rows
                    // are searched for the tracked object and its index is taken instead. For
                    // example, an object recorded at row 3 may be found at row 0 after re-sorting.
                    // If it is not found, rowIndex stays -1 and the action is canceled.
                    rowIndex = -1;
                    for (int i = 0; i < rows.Length; i++)
                    {
                        if (rows[i].DataRow != null && trackedObj.Equals(rows[i].DataRow))
                        {
                            rowIndex = rows[i].RowIndex;
                            break;
                        }
                    }
                }
                if (rowIndex > -1 && rowIndex < rows.Length)
                {
                    // The row is made current, the cell value is set, and then UpdateData is
                    // called for the edit.
                    this.Grid.Row = rowIndex;
                    rows[rowIndex].Cells[columnIndex].Value = value;                   
                    this.Grid.UpdateData();
                    updated = true;
                }
            }

            if (!updated)
            {
                action.Canceled = true;
            }
        }

        /// <summary>
        /// Returns the row object in slot 0 after checking that at least three arguments exist.
        /// </summary>
        public object GetObject(CPUndoGrid action)
        {
            if (action.OpeArguments == null || action.OpeArguments.Length < 3)
            {
                throw new InvalidOperationException("Invalid arguments");
            }

            this.Grid.GetDataRows();
            object dataRow = action.OpeArguments[0];
            return dataRow;
        }
        #endregion
    }

}
