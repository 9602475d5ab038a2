using System;
using System.Windows.Forms;

namespace Bentley.ViewAttributesDialog.Core
{
    /// <summary>
    /// The panel's half that fills the tree from the marker categories and writes a checked node back to the view.
    /// </summary>
    sealed partial class HudMarkersPopupPanel
    {
        /// <summary>
        /// Adds a node for each sub-category of the category, checked when the view shows its markers; a node
        /// under an unchecked one is disabled.
        /// </summary>
        private unsafe void AddTreeViewChildren(TreeNodeCollection nodes, HUDMarkerCategory* category, string parentPath)
        {
            int viewNumber = m_editingContext->DialogIdentity.selectedViewNumber;
            for (int index = 0; index < category->ChildCount; index++)
            {
                HUDMarkerCategory* child = category->Children[index];
                string name = new string(child->Name);
                TriStateTreeNode node = new TriStateTreeNode(name, EnsureImageIsInTreeView(child->IconName), (IntPtr)child);
                node.Name = parentPath + "\\" + name;
                node.SetCheckState(Viewport.IsHUDMarkerFromCategoryEnabled(child, viewNumber) ? TriStateTreeNodeState.Checked : TriStateTreeNodeState.Unchecked);
                nodes.Add(node);
                TriStateTreeNode parentNode = node.Parent as TriStateTreeNode;
                if (null != parentNode)
                    node.SetIsEnabled(parentNode.GetIsEnabled() && TriStateTreeNodeState.Checked == parentNode.GetCheckState());
                AddTreeViewChildren(node.Nodes, child, node.Name);
            }
        }

        /// <summary>
        /// A category was checked or unchecked: the view shows or hides its markers, and the nodes under it follow.
        /// </summary>
        private unsafe void OnTreeNodeChecked(object sender, TreeViewEventArgs args)
        {
            TriStateTreeNode node = args.Node as TriStateTreeNode;
            if (m_suppressSendingChangeMessages || null == node || !(node.Tag is IntPtr))
                return;

            int viewNumber = m_editingContext->DialogIdentity.selectedViewNumber;
            bool enabled = TriStateTreeNodeState.Checked == node.GetCheckState();
            Viewport.SetHUDMarkerFromCategoryEnabled((HUDMarkerCategory*)(IntPtr)node.Tag, viewNumber, enabled);
            foreach (TreeNode childNode in node.Nodes)
                SetSubtreeEnabled(childNode as TriStateTreeNode, enabled);
            NativeProxy.UpdateDialogState(viewNumber);
        }

        private static void SetSubtreeEnabled(TriStateTreeNode node, bool enabled)
        {
            if (null == node)
                return;
            node.SetIsEnabled(enabled);
            bool childrenEnabled = enabled && TriStateTreeNodeState.Checked == node.GetCheckState();
            foreach (TreeNode childNode in node.Nodes)
                SetSubtreeEnabled(childNode as TriStateTreeNode, childrenEnabled);
        }
    }
}
