using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.WinForms;
using Bentley.MicroStation.Templates;
using Bentley.MicroStation.Templates.Support;

using Bentley.TaskNavigation.Properties;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Builds help and show/hide menus for task tree nodes and the modal dialog that edits which
    /// tools of a group are hidden; hidden-tool changes are stored under rootNode.Path with the
    /// "MGDSHOOK" key.
    /// </summary>
    internal static class TaskDataWrapperNodeGUIHelper
        {
        /// <summary>
        /// Attaches a click handler that reads the target node from the item's Tag, so Tag must
        /// hold a TaskDataWrapperNode before the item can be clicked.
        /// </summary>
        public static void SetUpHelpMenuClickEventHandling (ToolMenuStripItem helpItem)
            {
            // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
            helpItem.Click += (sender, args) =>
                {
                TaskDataWrapperNode helpTargetNode = (TaskDataWrapperNode)((ToolMenuStripItem)sender).Tag;
                System.String keyinToUse;
                // The prefix check is case-insensitive, and the length test needs at least one
                // character after the nine-character "ustnhelp:" prefix; "ustnhelp:" alone falls
                // through to the other branch.
                if (helpTargetNode.HelpID.ToLower().StartsWith ("ustnhelp:") && 9 < helpTargetNode.HelpID.Length)
                    {
                    // For "ustnhelp:abc" this queues the key-in "HELP TOPIC abc".
                    keyinToUse = System.String.Format ("HELP TOPIC {0}", helpTargetNode.HelpID.Substring (9));
                    Session.Instance.EnqueueKeyinFrom (keyinToUse, Session.InputSource.Other);
                    }
                else
                    {
                    // "::" is swapped for a placeholder before variable expansion and restored
                    // afterwards, so expansion cannot act on the "::" separator; a HelpID that
                    // already contains "_##_" also comes back with "::" there.
                    keyinToUse = helpTargetNode.HelpID.Replace ("::", "_##_");
                    // The leading '%' turns the expanded help ID into a key-in.
                    keyinToUse = System.String.Format ("%{0}", Bentley.Internal.MicroStation.Environment.ExpandEmbeddedVariables (keyinToUse));
                    keyinToUse = keyinToUse.Replace ("_##_", "::");
                    Session.Instance.EnqueueKeyinFrom (keyinToUse, Session.InputSource.Other);
                    }
                };
            }

        /// <summary>
        /// Returns a submenu when any descendant has help, a single item when only this node has
        /// help, and null when there is no help anywhere, so callers must handle null. Recursion
        /// goes through child nodes that have raw children.
        /// </summary>
        public static ToolMenuStripItem CreateShowHelpToolsMenu (TaskDataWrapperNode rootNode, bool isRootEntry)
            {
            ToolMenuStripItem toolsSubMenu = null;
            bool addSeparator = false;
            ToolMenuStripItem rootHelpMenuItem = null;
            bool shouldShowHelpSubMenu = false;

            if (rootNode.ContainsRawChildren)
                {
                // Child task data must be populated before Children or DataNode.Nodes are read
                // below.
                rootNode.PopulateChildTaskDataNodes (0);
                toolsSubMenu = new ToolMenuStripItem ();
                if (isRootEntry)
                    {
                    // At the root entry the submenu gets the same "display help" caption and icon
                    // that a leaf help item would get.
                    toolsSubMenu.Text = System.String.Format (Resources.MENU_DisplayHelp, TaskDataWrapperNode.GetMenuDiplayText (rootNode.DisplayText));
                    toolsSubMenu.Image = TaskToolBoxApp.GetIconBitmapByName ("Help", new System.Drawing.Size (Bentley.Internal.MicroStation.Session.Instance.PreferredIconWidth, Bentley.Internal.MicroStation.Session.Instance.PreferredIconHeight));
                    }
                else
                    {
                    toolsSubMenu.Text = TaskDataWrapperNode.GetMenuDiplayText (rootNode.DisplayText);
                    }

                // This item is kept apart from the submenu and is returned only if no child ends
                // up in the submenu.
                if (!System.String.IsNullOrEmpty (rootNode.HelpID))
                    {
                    rootHelpMenuItem = new ToolMenuStripItem ();
                    rootHelpMenuItem.Enabled = (null != rootNode && !System.String.IsNullOrEmpty (rootNode.HelpID));
                    rootHelpMenuItem.Tag = rootNode;
                    rootHelpMenuItem.Text = System.String.Format (Resources.MENU_DisplayHelp, TaskDataWrapperNode.GetMenuDiplayText (rootNode.DisplayText));
                    rootHelpMenuItem.Image = TaskToolBoxApp.GetIconBitmapByName ("Help", new System.Drawing.Size (Bentley.Internal.MicroStation.Session.Instance.PreferredIconWidth, Bentley.Internal.MicroStation.Session.Instance.PreferredIconHeight));
                    if (rootHelpMenuItem.Enabled)
                        SetUpHelpMenuClickEventHandling (rootHelpMenuItem);
                    }
                }

            ToolMenuStripItem nodeMenuItem = null;
            if (!System.String.IsNullOrEmpty (rootNode.HelpID))
                {
                nodeMenuItem = new ToolMenuStripItem ();
                nodeMenuItem.Enabled = (null != rootNode && !System.String.IsNullOrEmpty (rootNode.HelpID));
                nodeMenuItem.Tag = rootNode;
                // A node without raw children has no submenu; at the root, this item is then
                // returned alone with the help caption and icon.
                if (null == toolsSubMenu && false != isRootEntry)
                    {
                    nodeMenuItem.Text = System.String.Format (Resources.MENU_DisplayHelp, TaskDataWrapperNode.GetMenuDiplayText (rootNode.DisplayText));
                    nodeMenuItem.Image = TaskToolBoxApp.GetIconBitmapByName ("Help", new System.Drawing.Size (Bentley.Internal.MicroStation.Session.Instance.PreferredIconWidth, Bentley.Internal.MicroStation.Session.Instance.PreferredIconHeight));
                    }
                else
                    {
                    nodeMenuItem.Text = rootNode.DisplayText;
                    }

                if (nodeMenuItem.Enabled)
                    SetUpHelpMenuClickEventHandling (nodeMenuItem);
                if (null != nodeMenuItem)
                    {
                    // With no submenu there are no children to list, so this single item is the
                    // whole result.
                    if (null == toolsSubMenu)
                        return nodeMenuItem;

                    toolsSubMenu.DropDownItems.Add (nodeMenuItem);
                    }

                // A separator goes between the node's own help item and the first child item that
                // gets added.
                addSeparator = true;
                }

            foreach (ECXDataTreeNode childDataNode in rootNode.DataNode.Nodes)
                {
                TaskDataWrapperNode nextTaskDataNode = TaskDataWrapperNode.Create (childDataNode);
                if (null == nextTaskDataNode)
                    // nothing to add to menu, go on to next nodes
                    continue;

                // Children inherit the main-tasks flag from their parent, both here and in the two
                // show/hide builders.
                nextTaskDataNode.IsFromMainTasks = rootNode.IsFromMainTasks;

                nodeMenuItem = null;
                // Leaf children without a HelpID are skipped. Nodes with children are always
                // recursed into, since help may sit deeper.
                if (!nextTaskDataNode.ContainsRawChildren && System.String.IsNullOrEmpty (nextTaskDataNode.HelpID))
                    // nothing to add to menu, go on to next nodes
                    continue;

                if (nextTaskDataNode.ContainsRawChildren)
                    {
                    nodeMenuItem = CreateShowHelpToolsMenu (nextTaskDataNode, false);
                    if (null == nodeMenuItem)
                        // no help anywhere below this node, go on to next nodes
                        continue;
                    }
                else
                    {
                    // Children whose criteria evaluate to false are hidden in the tool box and
                    // left out of the help menu too; nodes with children are not checked here.
                    if (nextTaskDataNode.ShowHideCriteriaPropertyValue != null)
                        {
                        // If the criteria isn't true, then this node is supposed to be hidden, so do not show anything for it
                        if (!ToolBoxManager.IsCriteriaTrue (nextTaskDataNode.ShowHideCriteriaPropertyValue, nextTaskDataNode.DataNode.DgnFilePtr, true))
                            continue;
                        }

                    nodeMenuItem = new ToolMenuStripItem ();
                    nodeMenuItem.Enabled = (null != nextTaskDataNode && !System.String.IsNullOrEmpty (nextTaskDataNode.HelpID));
                    nodeMenuItem.Text = TaskDataWrapperNode.GetMenuDiplayText (nextTaskDataNode.DisplayText);
                    nodeMenuItem.Tag = nextTaskDataNode;
                    if (nodeMenuItem.Enabled)
                        SetUpHelpMenuClickEventHandling (nodeMenuItem);
                    else
                        nodeMenuItem.ToolTipText = Resources.DISABLEDTOOLTIP_CannotOpenHelpBecauseNoHelpTopic;
                    }

                // Any child reaching this point has raw children in its parent, so toolsSubMenu is
                // not null.
                if (addSeparator)
                    {
                    toolsSubMenu.DropDownItems.Add (new ToolStripSeparator());
                    addSeparator = false;
                    }

                if (null != nodeMenuItem)
                    {
                    shouldShowHelpSubMenu = true;
                    toolsSubMenu.DropDownItems.Add (nodeMenuItem);
                    }
                }

            // The submenu is returned only if at least one child item was added; a submenu that
            // holds only the root's own help item gives way to rootHelpMenuItem.
            if (shouldShowHelpSubMenu)
                return toolsSubMenu;
            if (null != rootHelpMenuItem)
                return rootHelpMenuItem;
            return null;
            }

        /// <summary>
        /// Delegate for updating the display of a TaskGroup in the task tools panel
        /// </summary>
        /// <param name="taskGroupToUpdate">The TaskGroup to update in the display</param>
        public delegate void UpdateTaskGroupDelegate (TaskGroup taskGroupToUpdate);
        /// <summary>
        /// Returns null for nodes without raw children. Otherwise it lists every criteria-visible
        /// child with a check mark showing whether it is currently shown, followed by "Show All"
        /// and "Show List...".
        /// </summary>
        public static ToolStripMenuItem CreateShowHideToolsMenu (TaskDataWrapperNode rootNode, TaskGroup affectedTaskGroup, UpdateTaskGroupDelegate updateTaskGroupDelegate)
            {
            if (!rootNode.ContainsRawChildren)
                return null;

            rootNode.PopulateChildTaskDataNodes (0);
            ToolStripMenuItem toolsSubMenu = new ToolStripMenuItem ();
            toolsSubMenu.Text = System.String.Format (Resources.MENUITEM_ShowHide, TaskDataWrapperNode.GetMenuDiplayText (rootNode.DisplayText));

            int numVisibleBuiltInToolInGroup = 0;
            ToolStripMenuItem lastVisibleBuiltInToolInGroup = null;
            foreach (ECXDataTreeNode childDataNode in rootNode.DataNode.Nodes)
                {
                TaskDataWrapperNode taskDataNode = TaskDataWrapperNode.Create (childDataNode);
                if (null == taskDataNode)
                    // nothing to add to menu, go on to next nodes
                    continue;

                taskDataNode.IsFromMainTasks = rootNode.IsFromMainTasks;

                if ((null != taskDataNode.ShowHideCriteriaPropertyValue) && !ToolBoxManager.IsCriteriaTrue (taskDataNode.ShowHideCriteriaPropertyValue, taskDataNode.DataNode.DgnFilePtr, true))
                    // If the criteria isn't true, then this node is supposed to be hidden, so do not show anything for it
                    continue;

                ToolStripMenuItem menuItem = new ToolStripMenuItem ();
                // A tool counts as visible when the populated Children list contains an equal
                // node, which relies on TaskDataWrapperNode.Equals.
                menuItem.Checked = rootNode.Children.Exists (item => item.Equals (taskDataNode));
                // CheckOnClick toggles Checked before Click fires, so the handler sees the new
                // state and stores its inverse as the hidden flag.
                menuItem.CheckOnClick = true;
                menuItem.Tag = taskDataNode;
                menuItem.Text = TaskDataWrapperNode.GetMenuDiplayText (taskDataNode.DisplayText);
                // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
                menuItem.Click += (sender, args) =>
                    {
                    ToolStripMenuItem menuItemSender = (ToolStripMenuItem)sender;
                    TaskDataWrapperNode senderTaskData = (TaskDataWrapperNode)menuItemSender.Tag;
                    ToolBoxManager.UpdateHiddenToolList (rootNode.Path, "MGDSHOOK", senderTaskData.ResourceTaskId, senderTaskData.ResourceType, senderTaskData.ResourceId, !menuItemSender.Checked);
                    updateTaskGroupDelegate (affectedTaskGroup);
                    };
                toolsSubMenu.DropDownItems.Add (menuItem);

                if (menuItem.Checked)
                    {
                    ++numVisibleBuiltInToolInGroup;
                    lastVisibleBuiltInToolInGroup = menuItem;
                    }
                }

            // At least one tool must stay visible, so when exactly one is checked its item is
            // disabled; with zero checked nothing is disabled.
            if (1 == numVisibleBuiltInToolInGroup)
                // If only one is visible, then can't turn it off, so disable its menu item
                lastVisibleBuiltInToolInGroup.Enabled = false;

            // Separator
            toolsSubMenu.DropDownItems.Add (new ToolStripSeparator ());

            // "Show All"
                {
                ToolStripMenuItem showAllMenuItem = new ToolStripMenuItem (Resources.MENUITEM_ShowAllTools);
                // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
                showAllMenuItem.Click += (sender, args) =>
                    {
                    ToolBoxManager.ClearHiddenToolList (rootNode.Path, "MGDSHOOK");
                    updateTaskGroupDelegate (affectedTaskGroup);
                    };
                toolsSubMenu.DropDownItems.Add (showAllMenuItem);
                }
            
            // "Show List..."
                {
                ToolStripMenuItem showHideListMenuItem = new ToolStripMenuItem (Resources.MENUITEM_ShowHideList);
                // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
                showHideListMenuItem.Click += (sender, args) => HandleShowHideListModalDialog (rootNode, affectedTaskGroup, updateTaskGroupDelegate);
                toolsSubMenu.DropDownItems.Add (showHideListMenuItem);
                }

            return toolsSubMenu;
            }

        /// <summary>
        /// Same rule as the menu: a single checked box is disabled so the last visible tool cannot
        /// be hidden. Any other count re-enables every box, including a box disabled by an earlier
        /// pass.
        /// </summary>
        private static void FixCheckBoxEnabledStates (Control.ControlCollection controls)
            {
            int numVisible = 0;
            CheckBox lastVisible = null;
            foreach (Control control in controls)
                {
                if (control is CheckBox)
                    {
                    CheckBox cb = (CheckBox)control;
                    if (cb.Checked)
                        {
                        ++numVisible;
                        lastVisible = cb;
                        }
                    }
                }

            if (1 == numVisible)
                {
                // If only one is visible, then can't turn it off, so disable its check box
                lastVisible.Enabled = false;
                return;
                }

            // Otherwise, make sure all of them are enabled
            foreach (Control control in controls)
                {
                if (control is CheckBox)
                    control.Enabled = true;
                }
            }

        /// <summary>
        /// Builds the show/hide list dialog by hand and shows it modally. Changes are written only
        /// when OK is pressed, all in one batch.
        /// </summary>
        private static void HandleShowHideListModalDialog (TaskDataWrapperNode rootNode, TaskGroup affectedTaskGroup, UpdateTaskGroupDelegate updateTaskGroupDelegate)
            {
            Form showHideListForm = new Form();

            Label headerLabel = new Label();
            FlowLayoutPanel listPanel = new FlowLayoutPanel();
            Button okButton = new Button ();
            Button cancelButton = new Button ();
            // Prepare to lay out
            showHideListForm.SuspendLayout();
            headerLabel.SuspendLayout();
            listPanel.SuspendLayout();
            okButton.SuspendLayout();
            cancelButton.SuspendLayout();

            showHideListForm.ControlBox = false;
            showHideListForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            showHideListForm.Icon = null;
            showHideListForm.ShowInTaskbar = false;
            showHideListForm.StartPosition = FormStartPosition.CenterScreen;
            showHideListForm.Text = Resources.FORMTITLE_ShowHideToolsList;

            headerLabel.AutoSize = true;
            headerLabel.Text = System.String.Format ("{0}:", Resources.LABEL_ShowHideToolListHeader);

            listPanel.AutoScroll = true;
            listPanel.BackColor = System.Drawing.Color.White;
            listPanel.BorderStyle = BorderStyle.FixedSingle;
            // The panel flows top-down without wrapping, so only vertical scrolling is wanted.
            listPanel.HorizontalScroll.Enabled = false;
            listPanel.FlowDirection = FlowDirection.TopDown;
            listPanel.Padding = new Padding (4, 0, 4, 0);
            listPanel.WrapContents = false;

            okButton.AutoSize = true;
            okButton.Text = Resources.LABEL_OK;
            // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
            okButton.Click += (sender, args) =>
                {
                // build up the data to store to the list of hidden tools
                List<System.String> taskIds = new List<string>();
                List<int> resourceTypes = new List<int> ();
                List<int> resourceIds = new List<int>();
                List<bool> newVisiblityStates = new List<bool>();
                // The four lists stay index-aligned, one entry per check box in panel order, as
                // the batch update expects.
                foreach (Control control in listPanel.Controls)
                    {
                    if (control is CheckBox)
                        {
                        CheckBox cb = (CheckBox)control;
                        TaskDataWrapperNode taskData = (TaskDataWrapperNode)cb.Tag;
                        taskIds.Add (taskData.ResourceTaskId);
                        resourceTypes.Add (taskData.ResourceType);
                        resourceIds.Add (taskData.ResourceId);
                        newVisiblityStates.Add (!cb.Checked);
                        }
                    }

                ToolBoxManager.UpdateHiddenToolList (rootNode.Path, "MGDSHOOK", taskIds.ToArray (), resourceTypes.ToArray (), resourceIds.ToArray (), newVisiblityStates.ToArray ());
                updateTaskGroupDelegate (affectedTaskGroup);
                showHideListForm.Close ();
                };

            cancelButton.AutoSize = true;
            cancelButton.Text = Resources.LABEL_Cancel;
            // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
            cancelButton.Click += (sender, args) => showHideListForm.Close ();

            // Unlike the menu, this list does not apply the show/hide criteria, so every child
            // that wraps successfully gets a box.
            foreach (ECXDataTreeNode childDataNode in rootNode.DataNode.Nodes)
                {
                TaskDataWrapperNode taskDataNode = TaskDataWrapperNode.Create (childDataNode);
                if (null == taskDataNode)
                    // nothing to add, go on to next nodes
                    continue;

                taskDataNode.IsFromMainTasks = rootNode.IsFromMainTasks;

                CheckBox cb = new CheckBox();
                cb.AutoSize = true;
                cb.Checked = rootNode.Children.Exists (item => item.Equals (taskDataNode));
                cb.Margin = new Padding (0);
                cb.Padding = new Padding (0);
                cb.Tag = taskDataNode;
                cb.Text = taskDataNode.DisplayText;
                // NOTE: we do *NOT* save this delegate, nor remove it explicitly, because this object will ALWAYS get deleted after it's used, so it will just automatically be collected (and we don't have to worry about code-refactoring errors if we save and remove it but forget to do so in one place)
                cb.CheckedChanged += (sender, args) => FixCheckBoxEnabledStates (listPanel.Controls);
                listPanel.Controls.Add (cb);
                }
            // Fix any that would be enabled, but should be disabled
            FixCheckBoxEnabledStates (listPanel.Controls);

            int maxButtonWidth = System.Math.Max (okButton.PreferredSize.Width, cancelButton.PreferredSize.Width);
            // The list is at least 220 pixels wide, or wider when the header label needs more
            // room.
            int minWidth = System.Math.Max (headerLabel.PreferredSize.Width, 220);

            headerLabel.Location = new System.Drawing.Point (10, 10);

            listPanel.Location = new System.Drawing.Point(10, headerLabel.Bottom);
            listPanel.Size = new System.Drawing.Size(minWidth, 150);

            // The buttons stack to the right of the list, aligned with its top; both take the
            // wider preferred width so they match.
            okButton.Location = new System.Drawing.Point(listPanel.Right + 10, listPanel.Top);
            okButton.Width = maxButtonWidth;
            cancelButton.Location = new System.Drawing.Point(okButton.Left, okButton.Bottom + 5);
            cancelButton.Width = maxButtonWidth;

            // Outer size is the content extent plus a 10-pixel margin, the caption height and two
            // 3D border widths.
            showHideListForm.Size = new System.Drawing.Size (okButton.Right + 10 + 2 * System.Windows.Forms.SystemInformation.Border3DSize.Height, listPanel.Bottom + 10 + System.Windows.Forms.SystemInformation.CaptionHeight + 2 * System.Windows.Forms.SystemInformation.Border3DSize.Height);

            // Add the controls
            showHideListForm.Controls.AddRange(new Control[] {headerLabel, listPanel, okButton, cancelButton});
            // Lay out
            ControlUtilities.RecursiveResumeLayout (showHideListForm);

            // Draw up the dialog
            showHideListForm.ShowDialog ();
            }
        }
}
