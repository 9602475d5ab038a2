using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.TaskNavigation
{
    /// <summary>
    /// A group panel containing task items.
    /// </summary>
    internal sealed class TaskGroup : GroupPanel
    {
        #region Construction/Destruction

        public TaskGroup() : base()
        {
            // Both the group and its content panel size to fit their task items.
            AutoSize = true;
            ContentPanel.AutoSize = true;

            // Prepare non-literal defaults.
            m_taskData = null;
            // Set the field directly, because the property setter would persist the mode and
            // rebuild the layout.
            m_taskLayoutMode = TaskNavigationConstants.DefaultTaskLayoutMode;
            m_scanCode = 0;
            m_taskItemIconSize = Size.Empty;
            m_isInTaskItemTransaction = false;
            m_arePositionMappingEmblemsEnabled = false;
            m_isPositionMappingHot = false;
            m_taskItems = new TaskItemList();
            m_taskGroupType = TaskGroupType.Normal;

            m_wasPopulated = false;

            // Setup handlers.
            m_taskItems.ItemAdded += TaskItemsModified;
            m_taskItems.ItemRemoved += TaskItemsModified;
            // A clear carries no element, so it needs its own handler that only relays out.
            m_taskItems.ItemsCleared += TaskItemsCleared;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task data associated with this group.
        /// </summary>
        public TaskDataWrapperNode TaskData
        {
            get
            {
                return m_taskData;
            }

            set
            {
                // Check for nop.
                if (value == m_taskData) { return; }
                // Assign before the lookups below, because the TaskPath fallback reads the new
                // TaskData. Setting null keeps the current layout mode.
                m_taskData = value;
                if (null == TaskData) { return; }

                // Get relative task path.
                string relativePath = TaskData.VerbosePath;
                // Start from the current mode, so a path with no stored mode leaves the layout
                // unchanged.
                TaskLayoutMode layoutMode = this.TaskLayoutMode;

                // Apply a stored layout mode selection if we have an appropriate path.
                if (false == string.IsNullOrEmpty(relativePath))
                {
                    // See if we can get a layout mode from this task path.
                    TaskLayoutMode? storedMode = TaskToolBox.StateData.GetLayoutMode(relativePath);

                    // If we can't get the layout mode from the relative path of a normal group,
                    // see if we can get it from the task path.
                    if ((false == storedMode.HasValue) && (TaskGroupType.Normal == TaskGroupType))
                    {
                        // Only normal groups fall back to a mode stored under the plain task path.
                        storedMode = TaskToolBox.StateData.GetLayoutMode(TaskPath);
                    }

                     // If we got a layout mode, set it.
                    if (storedMode.HasValue)
                    {
                        layoutMode = storedMode.Value;
                    }
                }

                if (layoutMode != this.TaskLayoutMode)
                {
                    // Apply without persisting, so a loaded mode is not written back, and a mode
                    // found through the TaskPath fallback is not copied under the verbose path.
                    SetNonPersistedTaskLayoutMode(layoutMode);
                }
            }
        }

        /// <summary>
        /// The task file path chain for the task data if it exists.
        /// </summary>
        public string TaskPath
        {
            get
            {
                return (null == TaskData ? null : TaskData.Path);
            }
        }

        /// <summary>
        /// The layout mode of contained task items.
        /// </summary>
        public TaskLayoutMode TaskLayoutMode
        {
            get
            {
                return m_taskLayoutMode;
            }

            set
            {
                // Nop if no change.
                if (value == m_taskLayoutMode)
                {
                    return;
                }

                // Get relative task path.
                string relativePath = (null == TaskData ? null : TaskData.VerbosePath);

                // If we have a valid relative path, store the layout mode.
                if (false == string.IsNullOrEmpty(relativePath))
                {
                    // The mode is stored only under the verbose path. Without task data or with an
                    // empty path, the change lasts only for this instance.
                    TaskToolBox.StateData.SetLayoutMode(relativePath, value);
                }

                SetNonPersistedTaskLayoutMode(value);
            }
        }
        
        /// <summary>
        /// The scan code of the last keystroke received by the group.
        /// </summary>
        public int ScanCode
        {
            get
            {
                return m_scanCode;
            }

            set
            {
                m_scanCode = value;
            }
        }

        /// <summary>
        /// The dimensions of the icon to be used for task items.
        /// </summary>
        public Size TaskItemIconSize
        {
            get
            {
                return m_taskItemIconSize;
            }

            set
            {
                // There is no unchanged-value check, so every set relays out all items.
                m_taskItemIconSize = value;
 
                // Don't want to break all child control layouts while we are resetting this guy or they will take 
                // a looonnggggg time and look funny.
                ControlUtilities.RecursiveSuspendLayout(ContentPanel); 
                
                for (int i = 0; i < TaskItems.Count; i++)
                {
                    // Items added later get the size from ConfigureTaskItem.
                    TaskItems[i].IconSize = value;
                }

                // If the group is parented and not collapsed, let the parent
                // perform the layout; otherwise lay out the content right away.
                if (null != Parent && GroupDisplayState.CollapsedResting != this.DisplayState)
                {
                    // Jump back to parent's layout code to avoid layout loops this causes in some sutuations.
                    ControlUtilities.RecursiveResumeLayout(ContentPanel, false);

                    // The affected property "Bounds" tells the parent that this group's bounds
                    // changed.
                    Parent.PerformLayout(this, "Bounds");                   
                }
                else
                {
                    // When unparented or collapsed, resuming lays out the content immediately.
                    ControlUtilities.RecursiveResumeLayout(ContentPanel, true);
                }
                
                if (null != Parent)
                {
                    // Parent.Parent is already typed Control, so the as-cast only acts as a null
                    // test.
                    Control secondaryContainer = Parent.Parent;
                    if (null != secondaryContainer)
                    {
                        secondaryContainer.PerformLayout();
                    }
                    
                    // The grandparent is laid out before the parent.
                    Parent.PerformLayout();
                }
            }
        }

        /// <summary>
        /// Returns whether a task item transactions is open.
        /// </summary>
        public bool IsInTaskItemTransaction
        {
            get
            {
                return m_isInTaskItemTransaction;
            }
        }

        /// <summary>
        /// Opens a task item transaction; the layout is not configured again
        /// until the transaction is closed.
        /// </summary>
        public void BeginTaskItemTransaction()
        {
            // The flag is a bool, not a count, so Begin and End must be paired and not nested. The
            // first End closes any outer transaction as well.
            m_isInTaskItemTransaction = true;
            ContentPanel.SuspendLayout();
            // The group stays hidden while items are added or removed, so partly built layouts are
            // not shown.
            Visible = false;
        }

        /// <summary>
        /// Closes the task item transaction and configures the layout.
        /// </summary>
        public void EndTaskItemTransaction()
        {
            m_isInTaskItemTransaction = false;
            // Rebuild while the content panel is still suspended, so the resume lays it out once.
            ConfigureLayout();
            ContentPanel.ResumeLayout();
            // Visible is set to true whatever it was before the transaction began.
            Visible = true;
        }

        /// <summary>
        /// Whether the position mapping emblems are enabled.
        /// </summary>
        public bool ArePositionMappingEmblemsEnabled
        {
            get
            {
                return m_arePositionMappingEmblemsEnabled;
            }

            set
            {
                // Check for nop.
                if (value == m_arePositionMappingEmblemsEnabled) { return; }

                // Set and refresh.
                m_arePositionMappingEmblemsEnabled = value;
                foreach (TaskItem taskItem in TaskItems)
                {
                    // Items added later get the setting from ConfigureTaskItem. Invalidate(true)
                    // repaints every child control.
                    taskItem.IsPositionMappingEmblemEnabled = value;
                }
                ContentPanel.Invalidate(true);
            }
        }

        /// <summary>
        /// Whether the position mapping hot highlight should be drawn.
        /// </summary>
        public bool IsPositionMappingHot
        {
            get
            {
                return m_isPositionMappingHot;
            }

            set
            {
                // Set and refresh.
                m_isPositionMappingHot = value;
                // There is no unchanged-value check, so every set repaints the content.
                foreach (TaskItem taskItem in TaskItems)
                {
                    taskItem.IsPositionMappingHot = value;
                }

                ContentPanel.Invalidate(true);
            }
        }

        /// <summary>
        /// The task items contained in the group.
        /// </summary>
        public TaskItemList TaskItems
        {
            get
            {
                return m_taskItems;
            }
        }

        /// <summary>
        /// This group's typed renderer.
        /// </summary>
        internal TaskGroupRenderer TypedRenderer
        {
            get
            {
                // The cast throws InvalidCastException if Renderer is not a TaskGroupRenderer.
                // CreateRenderer supplies one.
                return (TaskGroupRenderer)Renderer;
            }
        }

        /// <summary>
        /// The type of task group this is.
        /// </summary>
        internal TaskGroupType TaskGroupType
        {
            get
            {
                return m_taskGroupType;
            }

            set
            {
                m_taskGroupType = value;
            }
        }

        /// <summary>
        /// Whether this task group has a saved task layout mode specifically associated with it.
        /// </summary>
        internal bool HasSavedTaskLayoutMode
        {
            get
            {
                // Requires TaskData to be set. Only the verbose path is checked, not the TaskPath
                // fallback used when loading.
                string relativePath = TaskData.VerbosePath;
                if (!string.IsNullOrEmpty(relativePath))
                {
                    return (TaskToolBox.StateData.GetLayoutMode(relativePath).HasValue);
                }
                
                return false;
            }
        }

        /// <summary>
        /// Whether this task group has already been populated with its child tasks.
        /// </summary>
        internal bool WasPopulated
        {
            get { return m_wasPopulated; }
            set { m_wasPopulated = value; }
        }

        /// <summary>
        /// Overrides to make more flexible for encompasing toolbox layout util component.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                // Width is always reported as 0 so an enclosing layout can shrink the group. The
                // height and the stored value are kept.
                return new Size(0, base.MinimumSize.Height);
            }
            set
            {
                base.MinimumSize = value;
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Clean up as necessary.
        /// </summary>
        protected override void Dispose(bool alsoDisposeManagedResources)
        {
            // The IsDisposed check keeps a repeated Dispose from disposing the items twice through
            // this loop.
            if (alsoDisposeManagedResources && !IsDisposed)
            {
                // Dispose of the task items in our collection.
                for (int tiCount = 0; tiCount < m_taskItems.Count; ++tiCount)
                {
                    m_taskItems[tiCount].Dispose();
                }
            }

            base.Dispose(alsoDisposeManagedResources);
        }
        #endregion

        #region System.Object

        /// <summary>
        /// Override of string conversion method to return the text for this component.
        /// </summary>
        /// <returns>The text for this component.</returns>
        public override string ToString()
        {
            string groupText = (null == Title ? "{null}" : Title);
            string pathText = (null == TaskData || null == TaskData.Path ? "{null}" : TaskData.Path);

            // Example result: "TaskGroup: Drawing (Path='{null}')" for a group with no task data.
            return string.Format("{0:g}: {1:g} (Path='{2:g}')", GetType().Name, groupText, pathText);
        }
        #endregion

        #region GroupPanel

        /// <summary>
        /// Creates the group header specific to this group.
        /// </summary>
        /// <returns>The group header this group should actually display.</returns>
        protected override GroupHeader CreateGroupHeader()
        {
            return new TaskGroupHeader(this);
        }

        /// <summary>
        /// Creates the group content panel that will be re-parented as necessary.
        /// </summary>
        /// <returns>The group content panel.</returns>
        protected override GroupContentPanel CreateGroupContentPanel()
        {
            return new TaskItemContentPanel(this);
        }

        /// <summary>
        /// Override to handle the default creation of this panel's renderer.
        /// </summary>
        /// <returns>This panel's renderer to use.</returns>
        protected override IGroupPanelRenderer CreateRenderer()
        {
            // All groups share one renderer object.
            return TaskGroupRenderer.SharedInstance;
        }

        /// <summary>
        /// Override of default WnDProc to grab key input.
        /// </summary>
        /// <param name="message">The Windows message being processed.</param>
        protected override void WndProc(ref Message message)
        {
            // Catch keyboard messages (WM_KEYFIRST through WM_KEYLAST) and store the scan code.
            if (0x0100 <= message.Msg && 0x0109 >= message.Msg)
            {
                // The scan code is stored in bits 16-23 of the lparam. Get that value and store it off.
                ScanCode = (int)((message.LParam.ToInt64() & 0x00FF0000) >> 16);
            }

            // Let default message handling occur.
            base.WndProc(ref message);
        }
        
        /// <summary>
        /// Override of base class implementation to apply the task navigation key codes
        /// whenever the group is no longer collapsed.
        /// </summary>
        /// <param name="args">The event args associated with the event.</param>
        protected override void OnGroupDisplayStateChanged(GroupDisplayStateChangedEventArgs args)
        {
            // The base call runs first so the new state is in place before key codes are applied.
            base.OnGroupDisplayStateChanged(args);
            
            // Reapply the task navigation key codes to anything opened.
            if (GroupDisplayState.CollapsedResting != args.NewDisplayState)
            {
                // This runs on every change to a non-collapsed state, not only on the first
                // opening.
                TaskToolBoxApp.Instance.TaskNavigationInterface.ApplyTaskNavigationKeyCodes();

                TaskToolBox.mdlDialog_selectIconsByCmd(IntPtr.Zero, 0, null, -1);
            }
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Called when a task item is added to or removed from the task item collection.
        /// </summary>
        /// <param name="sender">The task item collection.</param>
        /// <param name="args">The event args associated with the event.</param>
        private void TaskItemsModified(object sender, System.ComponentModel.CollectionChangeEventArgs args)
        {
            // If we're adding a new item, configure it first to match the current layout mode.
            if (System.ComponentModel.CollectionChangeAction.Add == args.Action)
            {
                // Element must be a TaskItem. New items take the group's current mode and settings
                // before layout. Removed items are not reconfigured.
                ConfigureTaskItem((TaskItem)args.Element, TaskLayoutMode);
            }

            // If a transaction isn't in progress, configure the layout now.
            if (false == IsInTaskItemTransaction)
            {
                ConfigureLayout();
            }
        }

        /// <summary>
        /// Called when all task items are cleared from the task item collection.
        /// </summary>
        /// <param name="sender">The task item collection.</param>
        /// <param name="args">The event args associated with the event.</param>
        private void TaskItemsCleared(object sender, EventArgs args)
        {
            // If a transaction isn't in progress, configure the layout now.
            if (false == IsInTaskItemTransaction)
            {
                ConfigureLayout();
            }
        }

        /// <summary>
        /// Configures the specified task item based on this group's current layout mode, position
        /// mapping emblem setting and icon size preference.
        /// </summary>
        private void ConfigureTaskItem(TaskItem taskItem, TaskLayoutMode mode)
        {
            // Make sure nothing re-composes before we are done configuring.
            taskItem.SuspendLayout();

            // Apply the position mapping setting.
            taskItem.IsPositionMappingEmblemEnabled = ArePositionMappingEmblemsEnabled;
            taskItem.IsPositionMappingHot = IsPositionMappingHot;

            // Apply the icon size setting.
            taskItem.IconSize = TaskItemIconSize;

            // Apply layout mode setting.
            switch (mode)
            {
                case TaskLayoutMode.Icon:
                    taskItem.ShowButtonText = false;
                    taskItem.ConcealIcon = false;

                    // Icon and Panel modes differ only in where the position mapping emblem is
                    // drawn.
                    taskItem.Anchor = AnchorStyles.None;
                    taskItem.PositionMappingEmblemDrawStyle = PositionMappingEmblemDrawStyle.OverlayIcon;

                    break;
                
                case TaskLayoutMode.Panel:
                    taskItem.ShowButtonText = false;
                    taskItem.ConcealIcon = false;
                    taskItem.Anchor = AnchorStyles.None;
                    taskItem.PositionMappingEmblemDrawStyle = PositionMappingEmblemDrawStyle.BesideText;

                    break;
                
                case TaskLayoutMode.List:
                    taskItem.ShowButtonText = true;
                    // The icon is concealed per item only in list mode, and this reads TaskData,
                    // so every item needs it.
                    taskItem.ConcealIcon = taskItem.TaskData.ShouldHideIcon;

                    // Setting Dock clears Anchor in Windows Forms, and the other modes set Anchor,
                    // which clears Dock. Switching modes therefore never leaves both set.
                    taskItem.Dock = DockStyle.Fill;
                    taskItem.PositionMappingEmblemDrawStyle = PositionMappingEmblemDrawStyle.BesideText;

                    break;

                default:
                    // Only Icon, Panel and List are handled, and any other value stops
                    // configuration.
                    throw new InvalidOperationException("Could not configure task item based on current task layout mode.");
            }

            // Done configuring; resume composition for it.
            taskItem.ResumeLayout();
        }

        /// <summary>
        /// Calls the ResetToolTip on each task item in this group an any children they have.
        /// Allows for MDL tool tip reset issues to be addressed as per TR# 302756.
        /// </summary>
        public void ResetToolTips()
        {
            foreach (TaskItem taskItem in m_taskItems)
            {
                taskItem.ResetToolTip();
                
                foreach (TaskItem childTaskItem in taskItem.ChildTaskItems)
                {
                    childTaskItem.ResetToolTip();
                }
            }
        }
        /// <summary>
        /// Unparents the task item tree rooted at the specified task items per TR# 372015.
        /// </summary>
        /// <param name="tiList">The list to unparent and continue on with its children.</param>
        private static void UnparentTaskItems(IEnumerable tiList)
        {
            foreach (TaskItem taskItem in tiList)
            {
                if (null != taskItem.Parent)
                {
                    // Recurses through ChildTaskItems, so nested items are unparented too, at a
                    // depth equal to the tree's.
                    taskItem.Parent.Controls.Remove(taskItem);
                }

                UnparentTaskItems(taskItem.ChildTaskItems);
            }
        }
        
        #region TR# 392018

        /// <summary>
        /// Configures the subcontrols of this group's content panel based on this group's current
        /// layout mode and task item collection.
        /// </summary>
        private void ConfigureLayout()
        {
            // Suspend layout of the whole content panel tree while it is rebuilt.
            ControlUtilities.RecursiveSuspendLayout(ContentPanel);

            Panel panel = null;
            // Task items must leave their current containers before those containers are disposed
            // below, because disposing a control also disposes its children; doing it afterwards
            // would destroy the items.
            UnparentTaskItems(m_taskItems);

            // Clear out and dispose of any controls currently within the content panel. The task items
            // were unparented above, so they are not disposed here.
            Control[] controlsToRemove = new Control[ContentPanel.Controls.Count];
            // Copy to an array first so that disposing children does not change the collection
            // being walked.
            ContentPanel.Controls.CopyTo(controlsToRemove, 0);
            ContentPanel.Controls.Clear();
            foreach (Control child in controlsToRemove)
            {
                child.Dispose();
            }

            // Create the layout panel and configure the layout based on the current task layout mode.
            Dictionary<Control, TaskDataWrapperNode> controlMap = new Dictionary<Control, TaskDataWrapperNode>();
            switch (TaskLayoutMode)
            {
                case TaskLayoutMode.Icon:
                    // Icon mode wraps items left to right.
                    FlowLayoutPanel flowLayout = new FlowLayoutPanel();
                    flowLayout.SuspendLayout();

                    flowLayout.Dock = DockStyle.Fill;
                    flowLayout.FlowDirection = FlowDirection.LeftToRight;
                    flowLayout.WrapContents = true;
                    flowLayout.Controls.AddRange(m_taskItems.ToArray());

                    panel = flowLayout;
                    controlMap.Add(flowLayout, TaskData);
                    
                    break;
                
                case TaskLayoutMode.List:
                    TableLayoutPanel tableLayout = new TableLayoutPanel();
                    tableLayout.SuspendLayout();

                    tableLayout.ColumnCount = 1;
                    tableLayout.Dock = DockStyle.Fill;
                    // One full-width column. Each item adds a row.
                    tableLayout.GrowStyle = TableLayoutPanelGrowStyle.AddRows;

                    tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

                    // Determine if we need to reserve space for icons.
                    bool atLeastOneIconRequired = false;
                    foreach(TaskItem eachTaskItem in TaskItems)
                    {
                        // In list mode one item with an icon makes every item reserve the icon
                        // area, so the text of all rows lines up. For example, three items where
                        // only one shows an icon all get DrawIconArea true. An empty list leaves
                        // the flag false.
                        if (!eachTaskItem.TaskData.ShouldHideIcon)
                        {
                            atLeastOneIconRequired = true;
                            break;
                        }
                    }
                    foreach(TaskItem eachTaskItem in TaskItems)
                    {
                        eachTaskItem.DrawIconArea = atLeastOneIconRequired;
                    }

                    tableLayout.Controls.AddRange(m_taskItems.ToArray());

                    panel = tableLayout;
                    controlMap.Add(panel, TaskData);
                    
                    break;
                
                case TaskLayoutMode.Panel:
                    PanelModePanel parentPanel = new PanelModePanel();
                    parentPanel.SuspendLayout();
                    parentPanel.Dock = DockStyle.Fill;

                    // In panel mode we need to display the top level tasks first, then
                    // the icons for their children (and any child task item children) afterwards.
                    foreach (TaskItem taskItem in TaskItems)
                    {
                        // Make sure we have a child collection to work with.
                        taskItem.EnsureChildrenLoaded();

                        // Configure the child panel placeholder for the layout we need.
                        PositionMapPanel childPanel = new PositionMapPanel(taskItem, true);
                        childPanel.Dock = DockStyle.Fill;
                        childPanel.Tag = taskItem; // Have the panel point back to the task item so that position mapping printouts show the correct task item.
                        
                        // Note the parent relationships of the panel in the control map.
                        controlMap.Add(childPanel, taskItem.ParentTaskData);

                        // Configure the child task items for this panel.
                        foreach (TaskItem childTaskItem in taskItem.ChildTaskItems)
                        {
                            childTaskItem.SuspendLayout();

                            // Force the child items to show in icon mode so the placeholders will correctly lay out.
                            ConfigureTaskItem(childTaskItem, TaskLayoutMode.Icon);
                            childPanel.Controls.Add(childTaskItem);
                        }

                        parentPanel.Controls.Add(childPanel);
                    }

                    panel = parentPanel;
                    controlMap.Add(panel, TaskData);
                    
                    break;

                default:
                    throw new InvalidOperationException("Could not configure layout based on current task layout mode.");
            }

            // Add the panels layout panel back into the content panel and configure
            // the task item control event handlers for the newly configured layout.
            ContentPanel.Controls.Add(panel);
            ((TaskItemContentPanel)ContentPanel).RegisterClickHandlersForControls(controlMap);

            // Make sure this is all set before resuming configured layout.
            ControlUtilities.RecursivelySetAutoSize(ContentPanel, true);

            // Resume configured layout.
            ControlUtilities.RecursiveResumeLayout(ContentPanel, false);
        }
        #endregion

        /// <summary>
        /// Checks whether this group contains the specified task item.
        /// </summary>
        /// <param name="taskItem">The task item to look for.</param>
        /// <returns>True of the task item is in the group, false otherwise.</returns>
        public bool ContainsTaskItem(TaskItem taskItem)
        {
            foreach (TaskItem taskItemInGroup in TaskItems)
            {
                // Matching uses reference equality and also searches each item's descendants.
                if (taskItem == taskItemInGroup ||
                    taskItemInGroup.ContainsTaskItem(taskItem))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Internal API

        /// <summary>
        /// Sets the task layout mode of this group without persisting
        /// the change.
        /// </summary>
        /// <param name="newLayoutMode">The new layout mode.</param>
        internal void SetNonPersistedTaskLayoutMode(TaskLayoutMode newLayoutMode)
        {
            if (newLayoutMode == m_taskLayoutMode)
            {
                return;
            }

            // The field must change before the loop, because both ConfigureTaskItem calls and
            // ConfigureLayout read TaskLayoutMode.
            m_taskLayoutMode = newLayoutMode;

            // Don't layout each time we configure a task item.
            ContentPanel.SuspendLayout();

            // Re-conifigure the task items in the group to the new setting, which will also
            // configure the content area of the group.
            foreach (TaskItem taskItem in m_taskItems)
            {
                ConfigureTaskItem(taskItem, TaskLayoutMode);
            }

            // The layout is rebuilt even while a task item transaction is open.
            ConfigureLayout();

            // Ensure that layout occurs.
            ContentPanel.ResumeLayout(true);
        }
        #endregion

        #region Fields

        /// <summary>
        /// The task data associated with this group.
        /// </summary>        
        private TaskDataWrapperNode m_taskData;

        /// <summary>
        /// The task layout mode of the task items in this group.
        /// </summary>
        private TaskLayoutMode m_taskLayoutMode;

        /// <summary>
        /// The scan code of the last keystroke received by the group.
        /// </summary>
        private int m_scanCode;

        /// <summary>
        /// The dimensions of the icon to use for task items.
        /// </summary>
        private Size m_taskItemIconSize;

        /// <summary>
        /// true to indicate that a task item transaction is currently open.
        /// </summary>
        private bool m_isInTaskItemTransaction;

        /// <summary>
        /// Whether position mapping emblems are enabled.
        /// </summary>
        private bool m_arePositionMappingEmblemsEnabled;

        /// <summary>
        /// Whether the position mapping hot highlight should be drawn.
        /// </summary>
        private bool m_isPositionMappingHot;

        /// <summary>
        /// The collection of task items in the group.
        /// </summary>
        private TaskItemList m_taskItems;

        /// <summary>
        /// The type of task group this is.
        /// </summary>
        private TaskGroupType m_taskGroupType;

        /// <summary>
        /// Whether this group has already been populated with its child task items.
        /// </summary>
        private bool m_wasPopulated;

        #endregion
    }
}
