using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.MicroStation.General;
using Bentley.MicroStation.Templates.Support;
using Bentley.MicroStation.WinForms;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Themes;

namespace Bentley.TaskNavigation.TaskCombo
    {
    /// <summary>
    /// Describes the activation methods for when to provide a border for an icon toggle control.
    /// </summary>
    public enum BorderDrawOption
        {
        /// <summary>Always provide a border around the icon toggle button.</summary>
        Always,
        /// <summary>Never provide a border around the icon toggle button.</summary>
        Never,
        /// <summary>Only provide a border for the icon when the mouse is hovering over it.</summary>
        HoverOnly
        };

    /// <summary>
    /// Describes the presentation style to use when the icon is 'checked'.
    /// </summary>
    public enum CheckedPresentationMode
        {
        /// <summary>
        /// Use full presentation for when the icon is checked.
        /// </summary>
        Full,
        /// <summary>
        /// Only show the icon when it is checked.
        /// </summary>
        IconOnly
        };

    /// <summary>
    /// The interface to implement to provide settings.
    /// </summary>
    public interface ITaskComboSettingsProvider
        {
        /// <summary>
        /// When the application provides persisted settings,
        /// this property gets (or sets) the path to the unique identifier of the Task to use <b>before the application starts</b>.
        /// If this value is empty, the `initial` task selection will be the first task in the sorted list of tasks.
        /// <para />
        /// Specify the path and identifier of the task like: Parent Folder\Folder\Task.<br />
        /// The path is the name of all folders ('display names') leading to the task,
        /// followed by the unique identifier of the task (not the display name).
        /// The path can be relative or absolute. When the path begins with a back slash,
        /// it is an absolute or full path.
        /// Example:  \\Civil\\Display\TaskDA
        /// </summary>
        /// <value>The string to task unique identifier path and identifier.</value>
        string InitialTaskPath { get; }
        /// <summary>
        /// When the application provides persisted settings, this property gets (or sets) the width of the section for the task buttons.
        /// </summary>
        /// <value>The integer value indicating the width of the section for task buttons.</value>
        int TaskButtonWidth { get; set; }
        /// <summary>
        /// When called, the implementation should attempt to restore the native MicroStation GUI task presentation state.
        /// </summary>
        void RestoreTaskNavigationPresentationState();
        }

    /// <summary>
    /// Delegate for the PopupMenuRequested event of the IconToggle2 class.
    /// </summary>
    public delegate void PopupMenuRequested(IconToggle2 sender, PopupMenuRequestedEventArgs args);

    /// <summary>
    /// EventHandler delegate for events fired when the TaskCombo dialog is closing.
    /// </summary>
    /// <param name="senderIn">The form.</param>
    /// <param name="eventArgsIn">Unused event argument.</param>
    public delegate void TaskComboDialogClosingEventHandler(object senderIn, EventArgs eventArgsIn);

    /// <summary>
    /// Dockable bar with a task selector, a tool selector and a run button. Only one instance is
    /// open at a time, held in s_form and managed through OpenForm and CloseForm.
    /// </summary>
    public class TaskComboDialog : Adapter, IGuiDockable
        {
        /// <summary>
        /// Non-null only while the bar is open. CloseForm clears it before closing, so anything
        /// re-entered during the close sees null.
        /// </summary>
        private static TaskComboDialog s_form;

        /// <summary>
        /// The last size WindowMoving refused. A later request for the same size is refused again.
        /// </summary>
        private Size m_rejectedSize;
        /// <summary>
        /// True between a host resize and the next host update. It keeps detach and attach calls
        /// paired, so neither runs twice in a row.
        /// </summary>
        private bool detachedContent;

        public TaskComboDialog (string activeTask)
            {
            m_rejectedSize = Size.Empty;

            InitializeComponent();

            //get height of dialog 
            int N = 4;

            // Padding around the icon, in pixels: 6 for 16-pixel icons, 5 for 32, and 4 for any
            // other size. It is used for both the panel height and the run button size.
            switch (this.CommonIconSize.Width)
                {
                case 16:
                    {
                    N = 6;
                    break;
                    }
                case 32:
                    {
                    N = 5;
                    break;
                    }
                default:
                    {
                    //just used the default.
                    break;
                    }
                }

            //get height of dockable area
            m_panelHeight = this.CommonDockSize.Height;

            //adjust height of docakble area to make sure it will support the size of the button/icon.
            if ((this.CommonIconSize.Height + N) > m_panelHeight) m_panelHeight = this.CommonIconSize.Height + N;

            //adjust height of dockable area to make sure it will support the size of the combo box.
            if ((TaskSelectorCombo.Height + 4) > m_panelHeight) m_panelHeight = TaskSelectorCombo.Height + 4;

            //ensure that the dialog is sized appropriately vertically to support the adjustments made to the dockable area height.
            var heightAdjustment = m_panelHeight - this.CommonDockSize.Height;
            // The form only ever grows here. A dock size taller than needed leaves Height
            // unchanged.
            if (heightAdjustment > 0)
                {
                Height = Height + heightAdjustment;
                }

            //set height of the dockable area
            MainPanel.Height = m_panelHeight;

            //align split container's location in the MainPanel
            var p = SplitContainer.Location;
            int y = p.Y;
            int x = p.X;
            // Centers the split container vertically using the combo height. For example, a
            // 28-pixel panel with a 21-pixel combo gives y = 3, since integer division rounds
            // down.
            y = (m_panelHeight - TaskSelectorCombo.Height) / 2;
            SplitContainer.Location = new System.Drawing.Point(x, y);

            //set button size according to IconSize provided by MicroStation.
            int w = CommonIconSize.Width + N;
            int h = CommonIconSize.Height + N;
            RunToolButton.Size = new Size(w, h);
            RunToolButton.IconSize = CommonIconSize;
            if (CommonIconSize.Width != 24) // The IconToggle2.ButtonIcon property setter will reset icon to 24x24.
                {
                var resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskComboDialog));
                switch (CommonIconSize.Width)
                    {
                    case 16:
                        {
                        // Only 16 and 32 have their own bitmaps. Other sizes that are not 24 keep
                        // the icon set by the designer.
                        RunToolButton.ButtonIcon = (Bitmap)resources.GetObject("RunToolButton_16x16");
                        break;
                        }
                    case 32:
                        {
                        RunToolButton.ButtonIcon = (Bitmap)resources.GetObject("RunToolButton_32x32");
                        break;
                        }
                    default:
                        {
                        //use default icon.
                        break;
                        }
                    }
                }

            //adjust width of split container so that the run button will be at the right edge.
            var deltaX = MainPanel.Right - RunToolButton.Size.Width - 13 - SplitContainer.Bounds.Right;
            if (0 != deltaX)
                {
                // Specifically changing width instead of Size so that height won't be changed.
                w = SplitContainer.Width + deltaX;
                SplitContainer.Width = w;

                // Reposition the 'RunToolButton'
                x = SplitContainer.Bounds.Right + 3;
                y = RunToolButton.Location.Y;
                RunToolButton.Location = new System.Drawing.Point(x, y);
                }

            // Runs while m_underConstruction is still true, so no TASK ACTIVE keyin is sent. The
            // selection handlers are also not yet subscribed, so selecting the initial task starts
            // no tool.
            RefreshContents(activeTask);
            TaskSelectorCombo.TabStop = false;
            ToolBoxComboBox.TabStop = false;

            // Initialize text, event registry
            Text = TaskComboApp.GetLocalizedString("TITLE_TaskCombo");
            RunToolButton.CustomToolTipText = TaskComboApp.GetLocalizedString("TOOLTIP_RunCurrentTool");
            // Handlers are attached only after the initial population, so that setup does not
            // trigger tool starts or keyins.
            this.OnHostDestroyedEvent += new EventHandler(TaskComboDialog_OnHostDestroyedEvent);
            this.TaskSelectorCombo.TreeNodeSelect += new TaskComboControlTreeNodeSelectEventHandler(TaskSelectorCombo_TreeNodeSelect);
            this.ToolBoxComboBox.TreeNodeSelect += new TaskComboControlTreeNodeSelectEventHandler(ToolBoxComboBox_TreeNodeSelect);
            this.RunToolButton.Click += new EventHandler(RunButton_ButtonClick);

            m_underConstruction = false; // Used to prevent sending task keyins when task is selected during the constructor
            }

        [DllImport("ustation.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.Int32 mdlWindow_detachNativeContent(IntPtr window);

        [DllImport("ustation.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.Int32 mdlWindow_attachNativeContent(IntPtr window, System.Boolean sizeToContent);

        /// <summary>
        /// Detaches the native window content on the first resize notification only. The flag
        /// blocks repeated detaches until OnHostUpdate reattaches.
        /// </summary>
        protected override void OnHostResize()
            {
            if (!this.detachedContent)
                {
                mdlWindow_detachNativeContent(MSWindowPtr);
                this.detachedContent = true;
                }

            base.OnHostResize();
            }

        /// <summary>
        /// Reattaches the content detached in OnHostResize, without sizing to content. It does
        /// nothing when nothing is detached.
        /// </summary>
        protected override void OnHostUpdate()
            {
            if (this.detachedContent)
                {
                mdlWindow_attachNativeContent(MSWindowPtr, false);
                this.detachedContent = false;
                }

            base.OnHostUpdate();
            }

        private Bentley.MicroStation.WinForms.GuiDockPosition m_dockPosition;
        /// <summary>
        /// Updated only when docking at the top or bottom. Floating or side docking keeps the
        /// previous value, which is the enum's default before any such dock.
        /// </summary>
        public Bentley.MicroStation.WinForms.GuiDockPosition DockPosition
            {
            get { return m_dockPosition; }
            }

        /// <summary>
        /// Forces the docked extent to at least 200 pixels wide and exactly m_panelHeight tall.
        /// Top, bottom and floating use a partial extent and other positions use both. It always
        /// returns true.
        /// </summary>
        public bool GetDockedExtent(
            Bentley.MicroStation.WinForms.GuiDockPosition iDockPosition,
            ref Bentley.MicroStation.WinForms.GuiDockExtent extentFlag,
            ref System.Drawing.Size dockExtent)
            {
            if (dockExtent.Width < 200)
                dockExtent.Width = 200;
            dockExtent.Height = m_panelHeight;

            if (iDockPosition == Bentley.MicroStation.WinForms.GuiDockPosition.Top ||
                iDockPosition == Bentley.MicroStation.WinForms.GuiDockPosition.Bottom)
                {
                extentFlag = Bentley.MicroStation.WinForms.GuiDockExtent.Partial;
                m_dockPosition = iDockPosition;
                }
            else if (iDockPosition == Bentley.MicroStation.WinForms.GuiDockPosition.Floating)
                {
                extentFlag = Bentley.MicroStation.WinForms.GuiDockExtent.Partial;
                }
            else
                {
                extentFlag = Bentley.MicroStation.WinForms.GuiDockExtent.Both;
                }
            return true;
            }

        /// <summary>
        /// Width is clamped to at least 200 and height is fixed at m_panelHeight. Any corner other
        /// than TopRight keeps the current client width, so only a top-right drag can change width.
        /// That drag is refused too when it repeats the last refused size.
        /// </summary>
        public bool WindowMoving(Bentley.MicroStation.WinForms.WindowMovingCorner corners, ref System.Drawing.Size newSize)
            {
            if (newSize.Width < 200)
                newSize.Width = 200;
            newSize.Height = m_panelHeight;

            // Prevent the window from resizing top or bottom edges.
            if (corners != Bentley.MicroStation.WinForms.WindowMovingCorner.TopRight ||
                m_rejectedSize.Equals(newSize))
                {
                m_rejectedSize = newSize;
                newSize.Width = ClientSize.Width;
                }
            return true;
            }

        /// <summary>
        /// Does nothing if the bar is already open. The initial task comes from the settings
        /// provider and is empty when there is none.
        /// </summary>
        public static void OpenForm ()
            {
            if (null == s_form)
                {
                // Get the task to activate when starting the dialog
                string activeTask = string.Empty;
                if (TaskComboApp.Instance.SettingsProvider != null)
                    {
                    activeTask = TaskComboApp.Instance.SettingsProvider.InitialTaskPath;
                    }

                var form = new TaskComboDialog(activeTask);
                form.UseHostSize = true;
                form.AttachAsGuiDockable(TaskComboApp.TaskComboAddIn, "TaskCombo");

                // Autoload TaskNavigation, even if not docked.
                form.AutoOpen = true;
                // The keyin the host runs to load the add-in and reopen the bar automatically.
                form.AutoOpenKeyin = "mdl silentload Bentley.TaskCombo.dll,TASKCOMBO,DEFAULTDOMAIN; TASKCOMBO AUTOOPEN";
                form.Show();

                s_form = form;

                if (TaskComboApp.Instance.SettingsProvider != null)
                    {
                    // Set width of area that shows tasks list.
                    var width = TaskComboApp.Instance.SettingsProvider.TaskButtonWidth;
                    // A saved splitter width is applied only when it lies strictly between 40 and
                    // the form width minus 60. For a 400-pixel form, that is 41 to 339; other
                    // values keep the designer distance.
                    if ((40 < width) && (width < (s_form.Width - 60)))
                        s_form.SplitContainer.SplitterDistance = width;
                    }
                }
            }

        public event TaskComboDialogClosingEventHandler DialogClosing;

        /// <summary>
        /// Null whenever the bar is closed.
        /// </summary>
        public static TaskComboDialog Dialog { get { return s_form;  } }

        private void SendDialogClosingEvent(EventArgs eventArgsIn)
            {
            // Copies the delegate to a local first, so a handler that unsubscribes between the
            // null check and the call cannot cause a null invoke.
            TaskComboDialogClosingEventHandler dh = DialogClosing;
            if (dh != null)
                {
                dh(this, eventArgsIn);
                }
            }

        /// <summary>
        /// Saves the splitter width before closing, so the next OpenForm can restore it. s_form is
        /// cleared before DetachGuiDockable and Close, so a host-destroyed callback raised during
        /// the close skips CloseForm. The host's task presentation is restored only after the form
        /// is closed, and only when a provider exists and RestoreTaskPresentation is set.
        /// </summary>
        public static void CloseForm ()
            {
            if (null != s_form)
                {
                ITaskComboSettingsProvider settings = TaskComboApp.Instance.SettingsProvider;
                if (settings != null)
                    {
                    // Store width of area that shows tasks before dialog closes
                    settings.TaskButtonWidth = s_form.SplitContainer.SplitterDistance;
                    }

                TaskComboDialog form = s_form;
                s_form = null;

                form.DetachGuiDockable();
                form.Close();
                if (settings != null && TaskComboApp.Instance.RestoreTaskPresentation)
                    {
                    settings.RestoreTaskNavigationPresentationState();
                    }
                }
            }

		/// <summary>
		/// Closes the bar if it is still open, then clears the shared data tree collection and
		/// disposes this instance.
		/// </summary>
		private void TaskComboDialog_OnHostDestroyedEvent (object sender, EventArgs e)
			{
            if (null != s_form)
                {
                CloseForm();
                }

			TaskCombo.Instance.ClearDataTreeNodeCollection();
            Dispose();
			}

        /// <summary>
        /// Always clears the tools list. With a null task, it returns empty and leaves the run
        /// button's enabled state as it was. Otherwise it selects the first tool. It enables the
        /// run button and returns that tool's full path only when its UIType is ApplicationToolRef
        /// or NamedTool; otherwise it returns empty.
        /// </summary>
        private string LoadTaskTools (ECXDataTreeNode taskDataNode)
            {
            ECXDataTreeNode dataNode;
            string toolPath;
            bool enableRunButton = false;

            toolPath = string.Empty;
            ToolBoxComboBox.Nodes.Clear();
            if (null == taskDataNode)
                return string.Empty; // We may not have found the task selected by the user

            LoadToolsTreeView(ToolBoxComboBox.Nodes, taskDataNode.Nodes);

            if (ToolBoxComboBox.Nodes.Count > 0)
                {
                ToolBoxComboBox.SelectedNode = ToolBoxComboBox.Nodes[0];

                dataNode = ToolBoxComboBox.SelectedNode.Tag as ECXDataTreeNode;
                if (null != dataNode)
                    {
                    var instanceBase = ECXDataTreeNode.GetECInstanceByClassName(dataNode.OriginalECInstanceList, BaseUIExtender.BaseClassName);
                    if (null != instanceBase)
                        {
                        string uiType = ECInstanceHelper.GetInstanceStringValue(instanceBase, "UIType", null);
                        if (!string.IsNullOrEmpty(uiType))
                            {
                            switch (uiType)
                                {
                                case "ApplicationToolRef":
                                    {
                                    toolPath = dataNode.FullPath;
                                    enableRunButton = true;
                                    break;
                                    }
                                case "NamedTool":
                                    {
                                    enableRunButton = true;
                                    toolPath = dataNode.FullPath;
                                    break;
                                    }
                                default:
                                    {
                                    // Nothing to do
                                    break;
                                    }
                                }
                            }
                        }
                    }
                }

                // running will not be restricted by ToolCriteria, as required by earlier nav dialog behavior
            RunToolButton.Enabled = enableRunButton;

            return toolPath;
            }

        /// <summary>
        /// Rebuilds the task list from the shared collection. It selects the requested task, or the
        /// first task when the path is not found or empty. With no tasks at all, the tools list
        /// ends up empty.
        /// </summary>
        public void RefreshContents (string activeTask)
            {
            ECXDataTreeNode dataNode = null;

            // Populate the task selections with contents from the collection created by the UI data.
            TaskSelectorCombo.Nodes.Clear();
            LoadTaskTreeView(TaskSelectorCombo.Nodes, TaskCombo.Instance.DataTreeNodeCollection);

            if (TaskSelectorCombo.Nodes.Count > 0)
                {
                // Use the task that was requested, or use the first one if it is not found.
                if (!string.IsNullOrEmpty(activeTask))
                    {
                    // Remove the leading slash from the name, if it exists.
                    activeTask = activeTask.TrimStart( new char [] {'\\'} );
                    }
                var foundTask = TaskSelectorCombo.FindNodeByPath(activeTask);

                if (null != foundTask)
                    {
                    TaskSelectorCombo.SelectedNode = foundTask;
                    }
                else
                    {
                    TaskSelectorCombo.SelectedNode = TaskSelectorCombo.Nodes[0];
                    }
                dataNode = TaskSelectorCombo.SelectedNode.Tag as ECXDataTreeNode;
                }

            // Set up the tools list
            if (!m_underConstruction && (null !=dataNode))
                {
                SendActiveTaskKeyin(dataNode.FullPath);
                }
            LoadTaskTools(dataNode);
            }

        /// <summary>
        /// Hides items restricted to 2D when the active model is 3D, and the reverse. A Dimension
        /// value outside DimensionUse counts as None, which means no restriction. A missing
        /// show/hide criteria property counts as shown.
        /// </summary>
        public bool IsValidForPopulation (ECXDataTreeNode dataNode, IECInstance instance, string showHideAccessor)
            {
            int dimensionValue = ECInstanceHelper.GetInstanceIntValue(instance, "ToolContainer.Dimension", 0);
            DimensionUse dimension;
            if (Enum.IsDefined(typeof (DimensionUse), dimensionValue))
                dimension = (DimensionUse) dimensionValue;
            else
                dimension = DimensionUse.None;
            if (DimensionUse.None != dimension)
                {
                if ((DimensionUse.TwoD == dimension && ModelReference.Active.Is3D) ||
                    (DimensionUse.ThreeD == dimension && !ModelReference.Active.Is3D))
                    return false;
                }

            IECPropertyValue showhideCriteria = instance.GetPropertyValue (showHideAccessor);
            if (null != showhideCriteria && !ToolBoxManager.IsCriteriaTrue (showhideCriteria, dataNode.DgnFilePtr, true))
                return false;
            return true;
            }

        /// <summary>
        /// Builds the tools tree recursively. Nodes without the base UI extender or a UIType are
        /// skipped, as are separators, task references and unknown types. A NamedToolRef is
        /// replaced by the node it points to, which supplies the name, the tag and the children.
        /// Its criteria accessor still uses the NamedToolRef prefix.
        /// </summary>
        private void LoadToolsTreeView (TreeNodeCollection treeNodes, ECXDataTreeNodeCollection dataTreeNodeCollection)
            {
            ECXDataTreeNode toolbarDataTreeNode;
            IECInstance instance = null;
            TreeNode childTreeNode;
            string uiType;

            foreach (ECXDataTreeNode node in dataTreeNodeCollection)
                {
                    {
                    toolbarDataTreeNode = node;
                    instance = ECXDataTreeNode.GetECInstanceByClassName(toolbarDataTreeNode.OriginalECInstanceList, BaseUIExtender.BaseClassName);
                    if (instance == null)
                        continue;
                    uiType = ECInstanceHelper.GetInstanceStringValue(instance, "UIType", null);
                    if (string.IsNullOrEmpty(uiType))
                        continue;

                    string nodeName = toolbarDataTreeNode.Name;
                    string path;
                    switch (uiType)
                        {
                        case "ToolContainer":
                            {
                            break;
                            }
                        case "ApplicationToolRef":
                            {
                            bool showExpressMenu = false;
                            string expressMenu = null;
                            string expressTool = null;
                            // May replace nodeName, since it is passed by ref.
                            TemplateExtensionManager.GetIconMenuData(instance, ref nodeName, ref expressMenu, ref expressTool,
                                                                 ref showExpressMenu);
                            break;
                            }
                        case "NamedTool":
                            {
                            break;
                            }
                        case "NamedToolRef":
                            {
                            path = ECInstanceHelper.GetInstanceStringValue(instance, "NamedToolRef.ToolPath", null);
                            if (string.IsNullOrEmpty(path))
                                continue;
                            toolbarDataTreeNode = TemplateExtensionManager.ToolBoxDataTree.FindNodeByPath(path, null);
                            if (null == toolbarDataTreeNode)
                                continue;
                            nodeName = toolbarDataTreeNode.Name;
                            instance = ECXDataTreeNode.GetECInstanceByClassName(toolbarDataTreeNode.OriginalECInstanceList, BaseUIExtender.BaseClassName);
                            if (null == instance)
                                continue;
                            break;
                            }
                        case "ToolSeparator":
                        case "TaskRef":
                        case "MainTaskRef":
                            {
                            continue;
                            }
                        default:
                            {
                            continue;
                            }
                        }

                    if (!IsValidForPopulation(toolbarDataTreeNode, instance, uiType + ".ShowHideCriteria"))
                        continue;

                    childTreeNode = new TreeNode(nodeName);
                    childTreeNode.Tag = toolbarDataTreeNode;
                    if (toolbarDataTreeNode.GetNodeCount(false) > 0)
                        {
                        LoadToolsTreeView(childTreeNode.Nodes, toolbarDataTreeNode.Nodes);
                        }
                    treeNodes.Add(childTreeNode);
                    }
                }
            }

        /// <summary>
        /// Only nodes that allow children and carry the base UI extender become tasks. A hidden
        /// node drops its whole subtree.
        /// </summary>
        private void LoadTaskTreeView (TreeNodeCollection treeNodes, ECXDataTreeNodeCollection dataTreeNodeCollection)
            {
            foreach (ECXDataTreeNode node in dataTreeNodeCollection)
                {
                ECXDataTreeNode taskDataTreeNode = node;
                if (taskDataTreeNode.AllowChildren)
                    {
                    IECInstance uiExtender = taskDataTreeNode.GetECInstanceByClassName(BaseUIExtender.BaseClassName);
                    if (null != uiExtender)
                        {
                        if (!IsValidForPopulation(taskDataTreeNode, uiExtender, "ToolContainer.ShowHideCriteria"))
                            continue;

                        TreeNode childTreeNode = new TreeNode(taskDataTreeNode.Name);
                        childTreeNode.Tag = taskDataTreeNode;
                        if (taskDataTreeNode.GetNodeCount(false) > 0)
                            {
                            LoadTaskTreeView(childTreeNode.Nodes, taskDataTreeNode.Nodes);
                            }
                        treeNodes.Add(childTreeNode);
                        }
                    }
                }
            }

        /// <summary>
        /// Cleared at the end of the constructor. Until then, no task keyin is sent.
        /// </summary>
        private bool m_underConstruction = true;

        /// <summary>
        /// Computed once in the constructor. GetDockedExtent and WindowMoving use it to fix the
        /// height.
        /// </summary>
        private int m_panelHeight;

        // Send an active task keyin to MicroStation, as is the user selected the active task.
        private void SendActiveTaskKeyin (string taskToolPath)
            {
            Session.Instance.EnqueueKeyinFromExtended(
                String.Format(CultureInfo.InvariantCulture, "TASK ACTIVE \\{0:g}", taskToolPath),
                true,
                Session.InputQueuePosition.Back,
                null,
                Session.InputSource.AddIn,
                false,
                false);
            }

        /// <summary>
        /// Loads the new task's tools first, so that after construction the first tool is started
        /// right after the task keyin is queued. Clearing ActiveControl takes focus off the combos.
        /// </summary>
        private void TaskSelectorCombo_TreeNodeSelect (object senderIn, EventArgs eventArgsIn)
            {
            ECXDataTreeNode dataTreeNode = TaskSelectorCombo.SelectedNode.Tag as ECXDataTreeNode;
            LoadTaskTools(dataTreeNode);
            if (!m_underConstruction)
                {
                SendActiveTaskKeyin(dataTreeNode.FullPath);
                dataTreeNode = (ToolBoxComboBox.Nodes.Count > 0 && null != ToolBoxComboBox.SelectedNode) ? ToolBoxComboBox.SelectedNode.Tag as ECXDataTreeNode : null;
                if (null != dataTreeNode)
                    {
                    StartSelectedTool(dataTreeNode);
                    }
                ActiveControl = null;
                }
            }

        // Start the selected tool or open a submenu containing other subcommands
        private void StartSelectedTool (ECXDataTreeNode dataNode)
            {
            bool enableRunButton = (0 == dataNode.GetNodeCount(false));

            // running will not be restricted by ToolCriteria, as required by earlier nav dialog behavior
            RunToolButton.Enabled = enableRunButton;

            if (enableRunButton)
                {
                Session.Instance.EnqueueCmd(
                    TemplateExtensionManager.ActivateToolByPathCmdNum,
                    "USTN",
                    String.Format(CultureInfo.InvariantCulture, "{0:g}", ToolBoxManager.GetToolPathString(dataNode)),
                    true);
                }
            ActiveControl = null;
            }

        // Run the tool chosen in the tools list
        private void RunButton_ButtonClick (object senderIn, EventArgs eventArgsIn)
            {
            StartSelectedTool(ToolBoxComboBox.SelectedNode.Tag as ECXDataTreeNode);
            }

        // If user triggers the selection by using the keyboard (arrow keys) the tools list will update but will not trigger a click
        private void ToolBoxComboBox_TreeNodeSelect (object senderIn, EventArgs eventArgsIn)
            {
            TaskComboControl toolBox = senderIn as TaskComboControl;
            if ( (null == toolBox) || (ToolBoxComboBox != toolBox))
                return;
            StartSelectedTool(toolBox.SelectedNode.Tag as ECXDataTreeNode);
            }

        #region Windows Form Designer generated code
        private IContainer components;
        private Panel MainPanel;
        internal SplitContainer SplitContainer;
        internal TaskComboControl TaskSelectorCombo;
        internal TaskComboControl ToolBoxComboBox;
        internal TreeView TaskTreeView;
        internal TreeView ToolsTreeView;

        // This icon sized member should NOT be displayed in the designer
        private IconToggle2 RunToolButton = new IconToggle2(new System.Drawing.Size(28, 28));

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Should we dispose.</param>
        protected override void Dispose (bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskComboDialog));
            SplitContainer = new SplitContainer();
            TaskSelectorCombo = new TaskComboControl();
            ToolBoxComboBox = new TaskComboControl();
            TaskTreeView = new TreeView();
            ToolsTreeView = new TreeView();
            MainPanel = new Panel();
            SplitContainer.Panel1.SuspendLayout();
            SplitContainer.Panel2.SuspendLayout();
            SplitContainer.SuspendLayout();
            MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RunToolButton
            // 
            this.RunToolButton.AllowClickThrough = false;
            resources.ApplyResources(this.RunToolButton, "RunToolButton");
            this.RunToolButton.AutoCheck = false;
            this.RunToolButton.BorderDrawOption = Bentley.TaskNavigation.TaskCombo.BorderDrawOption.HoverOnly;
            this.RunToolButton.ButtonIcon = ((Bitmap)(resources.GetObject("RunToolButton.ButtonIcon")));
            this.RunToolButton.ButtonText = null;
            this.RunToolButton.ButtonTextAlignment = StringAlignment.Near;
            this.RunToolButton.CheckedPresentationMode = Bentley.TaskNavigation.TaskCombo.CheckedPresentationMode.Full;
            this.RunToolButton.ConcealIcon = false;
            this.RunToolButton.CustomToolTipText = null;
            this.RunToolButton.IconSize = new Size(24, 24);
            this.RunToolButton.MirrorPopupMenuArrow = false;
            this.RunToolButton.Name = "RunToolButton";
            this.RunToolButton.ShowButtonText = false;
            this.RunToolButton.SupportsPopupMenu = false;
            this.RunToolButton.Toggled = false;
            this.RunToolButton.UseDarkGrayIcon = false;
            // 
            // SplitContainer
            // 
            resources.ApplyResources(this.SplitContainer, "SplitContainer");
            this.SplitContainer.Name = "SplitContainer";
            // 
            // SplitContainer.Panel1
            // 
            this.SplitContainer.Panel1.Controls.Add(this.TaskSelectorCombo);
            // 
            // SplitContainer.Panel2
            // 
            this.SplitContainer.Panel2.Controls.Add(this.ToolBoxComboBox);
            // 
            // TaskSelectorCombo
            // 
            this.TaskSelectorCombo.AutoUpdateDropDownWidth = true;
            resources.ApplyResources(this.TaskSelectorCombo, "TaskSelectorCombo");
            this.TaskSelectorCombo.DropDownHeight = 200;
            this.TaskSelectorCombo.IgnoreRootInPath = false;
            this.TaskSelectorCombo.Name = "TaskSelectorCombo";
            this.TaskSelectorCombo.PathDelimiter = "\\";
            this.TaskSelectorCombo.SelectedNode = null;
            this.TaskSelectorCombo.SelectLeafNodesOnly = false;
            this.TaskSelectorCombo.ShowDropDownGrip = false;
            this.TaskSelectorCombo.ShowMinimalPath = true;
            this.TaskSelectorCombo.ShowPathInToolTip = true;
            this.TaskSelectorCombo.TabStop = false;
            // 
            // ToolBoxComboBox
            // 
            this.ToolBoxComboBox.AutoUpdateDropDownWidth = true;
            resources.ApplyResources(this.ToolBoxComboBox, "ToolBoxComboBox");
            this.ToolBoxComboBox.DropDownHeight = 200;
            this.ToolBoxComboBox.IgnoreRootInPath = false;
            this.ToolBoxComboBox.Name = "ToolBoxComboBox";
            this.ToolBoxComboBox.PathDelimiter = "\\";
            this.ToolBoxComboBox.SelectedNode = null;
            this.ToolBoxComboBox.SelectLeafNodesOnly = true;
            this.ToolBoxComboBox.ShowDropDownGrip = false;
            this.ToolBoxComboBox.ShowMinimalPath = true;
            this.ToolBoxComboBox.ShowPathInToolTip = true;
            this.ToolBoxComboBox.TabStop = false;
            // 
            // TaskTreeView
            // 
            TaskTreeView.LineColor = Color.Empty;
            resources.ApplyResources(TaskTreeView, "TaskTreeView");
            TaskTreeView.Name = "TaskTreeView";
            // 
            // ToolsTreeView
            // 
            ToolsTreeView.LineColor = Color.Empty;
            resources.ApplyResources(ToolsTreeView, "ToolsTreeView");
            ToolsTreeView.Name = "ToolsTreeView";
            ToolsTreeView.ShowLines = false;
            // 
            // MainPanel
            // 
            resources.ApplyResources(MainPanel, "MainPanel");
            MainPanel.BackColor = Color.Transparent;
            MainPanel.Controls.Add(RunToolButton);
            MainPanel.Controls.Add(this.SplitContainer);
            MainPanel.Name = "MainPanel";
            // 
            // TaskComboDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(MainPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskComboDialog";
            SplitContainer.Panel1.ResumeLayout(false);
            SplitContainer.Panel2.ResumeLayout(false);
            SplitContainer.ResumeLayout(false);
            MainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

            }
        #endregion
        }
    }
