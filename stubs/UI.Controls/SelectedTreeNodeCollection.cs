// Stand-in for the UI control library: the nodes a MultiSelectTreeView has selected, in selection order.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class SelectedTreeNodeCollection : List<TreeNode>
    {
    }
}
