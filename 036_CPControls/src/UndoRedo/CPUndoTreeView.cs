/*
 * Records one tree node change for CPUndoBasicManager: the tree view, an operation code, the
 * affected node and, optionally, its parent.
 */
using System;
using System.Windows.Forms;

namespace CPControls.UndoRedo
{
    public class CPUndoTreeView : CPUndoBasic
    {
        public TreeView TreeView { get; private set; }
        public TreeViewUndoOpCode OpeCode { get; private set; }
        public TreeNode AffectedNode { get; private set; }
        public TreeNode ParentNode { get; private set; }
        public CPUndoTreeView()
        {
            this.TreeView = null;
            this.OpeCode = TreeViewUndoOpCode.None;
            this.AffectedNode = null;
            this.ParentNode = null;
        }
        public CPUndoTreeView(CPUndoTreeView undo)
        {
            this.TreeView = undo.TreeView;
            this.OpeCode = undo.OpeCode;
            this.AffectedNode = undo.AffectedNode;
            this.ParentNode = undo.ParentNode;
            this.UndoManager = undo.UndoManager;
        }
        /// <summary>
        /// A null parentNode makes the manager re-add the node under the tree's first root node, or
        /// do nothing if the tree is empty.
        /// </summary>
        public CPUndoTreeView(TreeView trackedObj, TreeViewUndoOpCode opeCode, TreeNode affectedNode, TreeNode parentNode = null)
        {
            this.TreeView = trackedObj;
            this.OpeCode = opeCode;
            this.AffectedNode = affectedNode;
            this.ParentNode = parentNode;
        }
        /// <summary>
        /// Returns the other action's TreeView hash code minus this action's own hash code.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is CPUndoTreeView)
            {
                CPUndoTreeView trackedObj = obj as CPUndoTreeView;
                return trackedObj.TreeView.GetHashCode() - this.GetHashCode();
            }
            else
            {
                throw new ArgumentException("Both objects must be of type CPUndo");
            }
        }
    }
}
