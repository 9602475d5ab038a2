using System.Collections.Generic;
using System.Windows.Forms;
using CPControls.UndoRedo;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.Dialogs.UndoRedo;

namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
    /// <summary>
    /// Base of the document editors shown in a document view. The editor reports its edits to the
    /// view through the undo events; the view keeps the undo stacks and calls
    /// CheckUndoRedoButtons when they change. Ctrl+Z and Ctrl+Y undo and redo.
    /// </summary>
    public class EditControlParent : UserControl
    {
        public delegate void UndoEventHandler(EditControlParent editControl);
        public delegate void RedoEventHandler(EditControlParent editControl);
        public delegate void PushGridEventHandler(EditControlParent editControl, CPUndoType undoType);
        public delegate void PushPropertyGridEventHandler(EditControlParent editControl, CPUndoType undoType);
        public delegate void PushBasicUndoEventHandler(EditControlParent editControl, CPUndoBasic undoObject);
        public delegate void ClearStacksEventHandler(EditControlParent editControl);
        public delegate void PointsSelectedEventHandler(List<CPGraphPoint> graphPoints);
        public delegate void PointsDeletedEventHandler(List<CPGraphPoint> graphPoints);
        public delegate void PointsAddedEventHandler();
        public delegate void PointsUpdatedEventHandler();

        public event UndoEventHandler UndoEvent;
        public event RedoEventHandler RedoEvent;
        public event PushGridEventHandler PushGridEvent;
        public event PushPropertyGridEventHandler PushPropertyGridEvent;
        public event PushBasicUndoEventHandler PushBasicUndoEvent;
        public event ClearStacksEventHandler ClearStacksEvent;
        public event PointsSelectedEventHandler PointsSelected;
        public event PointsDeletedEventHandler PointsDeleted;
        public event PointsAddedEventHandler PointsAdded;
        public event PointsUpdatedEventHandler PointsUpdated;

        /// <summary>The editor asks its view for the documents that already exist (names to avoid).</summary>
        public event Bentley.topoGRAPH.EngineViewer.GetExistingDocEventHandler GetExistingDocs;

        public EditControlParent()
        {
            this.UndoManager = new CPUndoBasicManager();
        }

        /// <summary>
        /// The editor's own undo records (CPUndoBasic); the view stacks them through PushBasicUndoEvent.
        /// </summary>
        public CPUndoBasicManager UndoManager { get; set; }

        protected void OnGetExistingDocs(object sender, Bentley.topoGRAPH.EngineViewer.GetExistingDocsEventArgs e)
        {
            if (this.GetExistingDocs != null)
                this.GetExistingDocs(sender, e);
        }

        protected virtual void Undo()
        {
            if (this.UndoEvent != null)
                this.UndoEvent(this);
        }

        protected virtual void Redo()
        {
            if (this.RedoEvent != null)
                this.RedoEvent(this);
        }

        /// <summary>
        /// Each editor enables its undo and redo buttons here.
        /// </summary>
        public virtual void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Z)
            {
                this.Undo();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.Y)
            {
                this.Redo();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
