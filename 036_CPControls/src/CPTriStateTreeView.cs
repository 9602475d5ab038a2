using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CPControls
{
    /// <summary>
    /// Tree with three-state check boxes. Checking or unchecking a node does the same to all its
    /// children; a parent then shows checked when all its children are, unchecked when none is,
    /// and partially checked otherwise. The state is kept in StateImageIndex
    /// (TriStateCheckBoxStates) beside Checked.
    /// </summary>
    public class CPTriStateTreeView : TreeView
    {
        private bool updating;

        public CPTriStateTreeView()
        {
            this.StateImageList = new ImageList();
            foreach (CheckBoxState state in new[] { CheckBoxState.UncheckedNormal, CheckBoxState.CheckedNormal, CheckBoxState.MixedNormal })
            {
                Bitmap image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image))
                {
                    CheckBoxRenderer.DrawCheckBox(g, new Point(2, 2), state);
                }
                this.StateImageList.Images.Add(image);
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!updating)
            {
                updating = true;
                SetState(e.Node, e.Node.Checked ? TriStateCheckBoxStates.Checked : TriStateCheckBoxStates.UnChecked);
                for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    UpdateParent(parent);
                }
                updating = false;
            }
            base.OnAfterCheck(e);
        }

        private static void SetState(TreeNode node, TriStateCheckBoxStates state)
        {
            node.Checked = state == TriStateCheckBoxStates.Checked;
            node.StateImageIndex = (int)state;
            foreach (TreeNode child in node.Nodes)
            {
                SetState(child, state);
            }
        }

        private static void UpdateParent(TreeNode parent)
        {
            int checkedCount = 0, uncheckedCount = 0;
            foreach (TreeNode child in parent.Nodes)
            {
                if (child.StateImageIndex == (int)TriStateCheckBoxStates.Checked)
                    checkedCount++;
                else if (child.StateImageIndex != (int)TriStateCheckBoxStates.PartialChecked)
                    uncheckedCount++;
            }
            TriStateCheckBoxStates state = checkedCount == parent.Nodes.Count ? TriStateCheckBoxStates.Checked
                : uncheckedCount == parent.Nodes.Count ? TriStateCheckBoxStates.UnChecked : TriStateCheckBoxStates.PartialChecked;
            parent.Checked = state == TriStateCheckBoxStates.Checked;
            parent.StateImageIndex = (int)state;
        }
    }
}
