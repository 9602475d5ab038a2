// Stand-in for the UI control library: a tree view whose nodes are selected several at a time (Ctrl+click adds or
// removes a node, a plain click selects only that node).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class MultiSelectTreeView : TreeView
    {
        private readonly SelectedTreeNodeCollection m_selectedNodes = new SelectedTreeNodeCollection ();

        /// <summary>Raised after a node joins the selection.</summary>
        public event MultiSelectTreeViewEventHandler MultiSelectAdd;

        /// <summary>Raised after a node leaves the selection.</summary>
        public event MultiSelectTreeViewEventHandler MultiSelectRemove;

        /// <summary>The selected nodes, in the order they were selected.</summary>
        public SelectedTreeNodeCollection SelectedNodes
        {
            get { return m_selectedNodes; }
        }

        /// <summary>Whether Ctrl+click adds to the selection; when false a node is always selected alone.</summary>
        public bool AllowMultiSelect { get; set; } = true;

        /// <summary>Selects the node, alone or added to the selection.</summary>
        public void SelectNode (TreeNode node, bool addToSelection)
        {
            addToSelection = addToSelection && AllowMultiSelect;
            if (!addToSelection)
            {
                foreach (TreeNode selected in m_selectedNodes.ToArray ())
                {
                    if (selected == node)
                        continue;
                    m_selectedNodes.Remove (selected);
                    Highlight (selected, false);
                    if (null != MultiSelectRemove)
                        MultiSelectRemove (this, new MultiSelectTreeViewEventArgs (selected));
                }
            }
            if (m_selectedNodes.Contains (node))
            {
                if (!addToSelection)
                    return;
                m_selectedNodes.Remove (node);
                Highlight (node, false);
                if (null != MultiSelectRemove)
                    MultiSelectRemove (this, new MultiSelectTreeViewEventArgs (node));
            }
            else
            {
                m_selectedNodes.Add (node);
                Highlight (node, true);
                if (null != MultiSelectAdd)
                    MultiSelectAdd (this, new MultiSelectTreeViewEventArgs (node));
            }
        }

        private static void Highlight (TreeNode node, bool selected)
        {
            node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
            node.ForeColor = selected ? SystemColors.HighlightText : Color.Empty;
        }

        protected override void OnNodeMouseClick (TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick (e);
            if (MouseButtons.Left == e.Button)
                SelectNode (e.Node, Keys.Control == (ModifierKeys & Keys.Control));
        }
    }
}
