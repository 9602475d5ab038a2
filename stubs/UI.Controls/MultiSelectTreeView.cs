// Stand-in for the UI control library: a tree view whose nodes are selected several at a time (Ctrl+click adds or
// removes a node, a plain click selects only that node).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class MultiSelectTreeView : TreeView
    {
        private readonly List<TreeNode> m_selectedNodes = new List<TreeNode> ();

        /// <summary>The selected nodes, in the order they were selected.</summary>
        public List<TreeNode> SelectedNodes
        {
            get { return m_selectedNodes; }
        }

        /// <summary>Selects the node, alone or added to the selection.</summary>
        public void SelectNode (TreeNode node, bool addToSelection)
        {
            if (!addToSelection)
            {
                foreach (TreeNode selected in m_selectedNodes)
                    Highlight (selected, false);
                m_selectedNodes.Clear ();
            }
            if (m_selectedNodes.Contains (node))
            {
                m_selectedNodes.Remove (node);
                Highlight (node, false);
            }
            else
            {
                m_selectedNodes.Add (node);
                Highlight (node, true);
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
