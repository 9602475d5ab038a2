// Stand-in for the UI control library: the node added to or removed from a MultiSelectTreeView's selection.
using System;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class MultiSelectTreeViewEventArgs : EventArgs
    {
        public MultiSelectTreeViewEventArgs (TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; private set; }
    }
}
