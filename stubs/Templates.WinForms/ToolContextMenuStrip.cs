// Stand-in for the host's task menus: a pop-up menu of tools. Built from a node of the template data tree, it
// holds one item per child node (a sub-menu for a node with children); a tool item activates its tool by path.
using System.Drawing;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.UI.Controls.WinForms;

namespace Bentley.MicroStation.Templates
{
    public class ToolContextMenuStrip : ContextMenuStrip
    {
        /// <summary>A menu; with showImageMargin the items' images have a column of their own.</summary>
        public ToolContextMenuStrip (bool showImageMargin)
        {
            ShowImageMargin = showImageMargin;
        }

        /// <summary>The menu of the node's children, or null for a node without any.</summary>
        public static ToolContextMenuStrip CreateFromDataNode (ECXDataTreeNode dataNode, bool showImageMargin)
        {
            if (null == dataNode || 0 == dataNode.Nodes.Count)
                return null;
            ToolContextMenuStrip menu = new ToolContextMenuStrip (showImageMargin);
            foreach (ECXDataTreeNode child in dataNode.Nodes)
                menu.Items.Add (CreateItem (child, menu));
            return menu;
        }

        private static ToolMenuStripItem CreateItem (ECXDataTreeNode node, ToolContextMenuStrip rootMenu)
        {
            ToolMenuStripItem item = new ToolMenuStripItem ();
            item.Text = node.Name;
            item.Tag = node;
            item.ParentRootMenu = rootMenu;
            if (0 != node.Nodes.Count)
            {
                foreach (ECXDataTreeNode child in node.Nodes)
                    item.DropDownItems.Add (CreateItem (child, rootMenu));
            }
            else
            {
                string toolPath = node.FullPath;
                item.Click += (s, e) => Session.Instance.EnqueueCmd (TemplateExtensionManager.ActivateToolByPathCmdNum, "USTN", toolPath, true);
            }
            return item;
        }
    }
}
