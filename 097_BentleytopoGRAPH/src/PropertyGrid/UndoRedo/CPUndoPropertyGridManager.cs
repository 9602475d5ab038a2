/*
 * Keeps undo and redo history for one property grid as two stacks of edit records. Push records a
 * new edit and drops the redo history. Undo moves the top record from the undo stack to the redo
 * stack and writes its previous value back, and Redo moves it back and writes its current value.
 * Each raises a before event and an after event around the write, passing the grid given to the
 * constructor.
 */
using System.Collections.Generic;
using CPControls.UndoRedo;
using VisualHint.SmartPropertyGrid;
using Bentley.topoGRAPH.PropertyGrids;


namespace Bentley.topoGRAPH.PropertyGrid.UndoRedo
{
    public class CPUndoPropertyGridManager
    {
        public delegate void OnAfterUndoRedoHandler(CPMetaPropertyGrid source, CPUndoPropertyGrid action, ActionType type);
        public delegate void OnBeforeUndoRedoHandler(CPMetaPropertyGrid source, CPUndoPropertyGrid action, ActionType type);

        public event CPUndoPropertyGridManager.OnBeforeUndoRedoHandler OnBeforeUndoRedoEvent;
        public event CPUndoPropertyGridManager.OnAfterUndoRedoHandler OnAfterUndoRedoEvent;

        /// <summary>
        /// Both stacks have public setters, so replacing one bypasses the redo clearing that Push
        /// performs.
        /// </summary>
        public Stack<CPUndoPropertyGrid> UndoStack { get; set; }
        public Stack<CPUndoPropertyGrid> RedoStack { get; set; }
        private CPMetaPropertyGrid PropertyGrid { get; set; }
        public object TrackedObject { get; set; }

        public CPUndoPropertyGridManager(CPMetaPropertyGrid propertyGrid)
        {
            //init fields
            UndoStack = new Stack<CPUndoPropertyGrid>();
            RedoStack = new Stack<CPUndoPropertyGrid>();
            this.PropertyGrid = propertyGrid;
        }

        public void ClearStacks()
        {
            UndoStack.Clear();
            RedoStack.Clear();
        }

        public void Push(CPUndoPropertyGrid undoAction)
        {
            // A new edit invalidates redo history. After undoing edit A and then pushing B,
            // redoing A would otherwise reapply A's value on top of B.
            RedoStack.Clear();
            UndoStack.Push(undoAction);
        }

        public void Undo()
        {
            // An empty stack is a silent no-op, and no events are raised.
            if (UndoStack.Count == 0)
            {
                return;
            }

            CPUndoPropertyGrid undoAction = UndoStack.Pop();
            // The record moves to the redo stack before the events and the write. If a handler or
            // the opcode switch throws, the record has already moved.
            RedoStack.Push(undoAction);

            //Before undo event
            if (this.OnBeforeUndoRedoEvent != null)
            {
                // Undo reports ActionType.Redo to handlers. That same flag makes UpdateProperty
                // restore PreviousValue, so handlers see the flag that picks the old value.
                OnBeforeUndoRedoEvent(this.PropertyGrid, undoAction, ActionType.Redo);
            }

            //switch on opcode
            switch (undoAction.OpeCode)
            {
                case PropertyGridUndoOpCode.OpCodePropertyModified:
                    UpdateProperty(undoAction, ActionType.Redo);
                    break;
                default:
                    // This throws after the before event has fired and the record has moved, so
                    // only the after event is skipped.
                    throw new System.InvalidOperationException("Unknown undo operation: " + undoAction.OpeCode);
            }

            //After undo event
            if (this.OnAfterUndoRedoEvent != null)
            {
                OnAfterUndoRedoEvent(this.PropertyGrid, undoAction, ActionType.Redo);
            }
        }

        public void Redo()
        {
            if (RedoStack.Count == 0)
            {
                return;
            }

            CPUndoPropertyGrid undoAction = RedoStack.Pop();
            UndoStack.Push(undoAction);

            //Before redo event
            if (this.OnBeforeUndoRedoEvent != null)
            {
                // Redo mirrors Undo with ActionType.Undo, which makes UpdateProperty write
                // CurrentValue.
                OnBeforeUndoRedoEvent(this.PropertyGrid, undoAction, ActionType.Undo);
            }

            //switch on opcode
            switch (undoAction.OpeCode)
            {
                case PropertyGridUndoOpCode.OpCodePropertyModified:
                    UpdateProperty(undoAction, ActionType.Undo);
                    break;
                default:
                    throw new System.InvalidOperationException("Unknown redo operation: " + undoAction.OpeCode);
            }

            // After redo event
            if (this.OnAfterUndoRedoEvent != null)
            {
                OnAfterUndoRedoEvent(this.PropertyGrid, undoAction, ActionType.Undo);
            }
        }

        /// <summary>
        /// Chooses which stored value to write. For an edit that changed a width from 10 to 12, the
        /// record holds previous 10 and current 12. Undo passes Redo and writes 10, and Redo passes
        /// Undo and writes 12.
        /// </summary>
        private void UpdateProperty(CPUndoPropertyGrid action, ActionType actionType)
        {
            object value = null;
            if (actionType == ActionType.Redo)
            {
                value = action.PreviousValue;
            }
            else
            {
                value = action.CurrentValue;
            }

            // The write goes through the grid property's value object. TrackedProperty must be
            // non-null, or this dereference fails.
            action.TrackedProperty.Property.Value.SetValue(value);
        }
    }
}
