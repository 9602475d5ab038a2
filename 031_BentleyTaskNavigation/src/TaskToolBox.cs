/*
 * Provides a dockable task-navigation panel that shows a task tree as collapsible groups of tool
 * items, with breadcrumb tabs, back/forward history, an optional toolbar and an optional "main"
 * group. Static members serve as keyin entry points (Open, Close, SetRootPath, Reload, ViewMode);
 * they find instances through the window manager's window collection or create and dock new ones.
 * Each instance keeps three nodes: the dialog root (what the window is for), the content root
 * (whose children become groups) and the tab root (where the breadcrumb tabs start). Content-root
 * changes go through ChangeContentRoot, SetContentRootPath, RefreshTaskGroups,
 * UpdateRootTaskNodesAndAffectedControls and PopulateTaskGroups, in that order. Choices are
 * persisted in the shared TaskNavigationState, and group activation is reported to the host
 * through queued keyins and native calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Globalization;
using Bentley.UI.Controls.WinForms.GroupPanel;


using Microsoft.Win32;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.HistoryTab;
using Bentley.UI.Drawing;

using Bentley.ECObjects.Instance;
using Bentley.Windowing;
using Bentley.Windowing.Docking;
using Bentley.MicroStation;
using Bentley.MicroStation.Application;
using Bentley.MicroStation.Templates;
using Bentley.MicroStation.Templates.Support;
using Bentley.MicroStation.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;
using Bentley.TaskNavigation.Properties;

namespace Bentley.TaskNavigation
{
    /// <summary>
    /// The panel lives inside a docking window content. The listener interfaces let the docking
    /// system report dock side and auto-hide changes. Those reports drive padding, the extra
    /// minimum width on the right side, tooltip resets, and refusal to collapse while a popup is
    /// open.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal sealed class TaskToolBox : Bentley.MicroStation.WinForms.Adapter, IDockChangeListener, IAutoHideListener
    {
        #region Constants
        /// <summary>
        /// Icon name passed to TaskToolBoxApp.GetIconBitmapByName for the "open as toolbox"
        /// context-menu entry.
        /// </summary>
        const string OPEN_AS_TOOLBOX_ICON_NAME = "Toolbox";

        /// <summary>
        /// Event codes passed as the first argument of ustnmdl_taskNavigationMouse. Enter is sent
        /// when the pointer enters a toggled task item; leave is sent when it exits, when the
        /// toggle is cleared under the pointer, or when a browser popup closes.
        /// </summary>
        const int TASKNAVIGATIONMOUSEEVENT_ActiveToolEnter   = 0;
        const int TASKNAVIGATIONMOUSEEVENT_ActiveToolLeave   = 1;

        /// <summary>
        /// The native entry points exchange booleans as ints. CanActivateTask treats any return
        /// value other than BOOLINT_FALSE as permission to change task.
        /// </summary>
        const int BOOLINT_TRUE = 1;
        const int BOOLINT_FALSE = 0;

        /// <summary>
        /// Open does nothing unless the navigation-mode preference reported by
        /// TaskNavigationInterface equals this value.
        /// </summary>
        const int TASKNAVIGATIONMODE_TaskDialog = 1;

        /// <summary>
        /// Fallback path in the main task data tree, used by GetRootDataNodeForMainTask when the
        /// computed path has no node.
        /// </summary>
        const string DEFAULT_BUILTIN_MAIN_TASKPATH = "Main";
        /// <summary>
        /// Base minimum width for 32-pixel icons. MinimumSize subtracts (32 - icon width), so
        /// 24-pixel icons give 100 - 8 = 92. The constructor replaces this value with
        /// MS_TASKNAVIGATIONMINWIDTH when that variable is set.
        /// </summary>
        const int MINIMUM_WIDTH_32 = 100;
        /// <summary>
        /// Default minimum height, replaced by MS_TASKNAVIGATIONMINHEIGHT when set. The tree-view
        /// popup form also uses it as its width.
        /// </summary>
        const int MINIMUM_HEIGHT = 300;
        #endregion

        #region Fields
        /// <summary>
        /// Icon size for task items. It starts from the session's preferred task icon size, and the
        /// property setter pushes any change into both group containers.
        /// </summary>
        private System.Drawing.Size m_taskItemIconSize;
        /// <summary>
        /// Last dock side reported by OnDocked, or None after OnUndocked. MinimumSize reads it to
        /// add 5 pixels when docked right, and TaskItem_MouseEnter reads it to choose which side
        /// the tool popup opens on.
        /// </summary>
        private DockStyle m_dockStyle;
        /// <summary>
        /// Kept in a field so Dispose can unsubscribe the same delegate instance from
        /// TemplateExtensionManager.OnActivateTool.
        /// </summary>
        private ToolActivatedEventHandler m_toolActivateEvent;
        /// <summary>
        /// Sibling collection that contains this dialog's root node. When it is null,
        /// PopulateDialogRootTaskDataNode calls ReloadRawNodeCollection to resolve it from
        /// DialogRootPath.
        /// </summary>
        private ECXDataTreeNodeCollection m_rawNodeCollection;
        /// <summary>
        /// One-shot flag. When true, the next group expansion is not stored as the active group
        /// path, and TaskGroupContainer_GroupPanelDisplayStateChanged resets it to false.
        /// </summary>
        private bool m_suspendActivated;
        /// <summary>
        /// Close callback supplied by the history tab control. TaskTreeViewHostForm_Deactivate
        /// invokes it so the tab control learns that the tree popup went away.
        /// </summary>
        private EventHandler m_tabHistoryPopupClosedEventHandler;
        /// <summary>
        /// Static and shared by every instance. The tool-activation handler sets it to false when
        /// command processing starts and to true on any other activation type.
        /// </summary>
        private static bool s_TaskToolProcessingComplete = true;
        private static bool s_ProcessingCmdLocally = false;
        /// <summary>
        /// Starts true and is copied into m_hasBeenRefreshed by each constructor. That copy decides
        /// whether the constructor fully builds groups and history or only the dialog root node.
        /// </summary>
        private static bool s_haveAnyBeenRefreshed = true;
        private static bool s_IgnoreLayoutRequest = false;
        /// <summary>
        /// Re-entry guard for InitializeFromPreviousSession. Windows created there can trigger code
        /// that would call back into it.
        /// </summary>
        private static bool IsInitializing = false;
        /// <summary>
        /// True while a task-item browser popup is open. While set, left clicks do not activate
        /// tools and mouse-leave does not send the native leave event; the popup's Closed handler
        /// sends that event instead.
        /// </summary>
        private bool m_ignoreActivateRequests;
        /// <summary>
        /// Backing field for PopupMenuOpened, which IsAutoHideAllowedToCollapse reads so an
        /// auto-hidden panel stays expanded while one of its menus is showing.
        /// </summary>
        private bool m_popupMenuOpened;
        /// <summary>
        /// Both flags start from session preferences and choose which optional controls
        /// ConfigureControls adds and OnLayout places.
        /// </summary>
        private bool m_shouldShowToolbar;
        private bool m_shouldShowMainTaskGroup;
        private bool m_hasBeenRefreshed;
        /// <summary>
        /// Root of everything this window can show. Its path, DialogRootPath, is the window's
        /// identity: it keys the window ID, the persisted state entries and the duplicate-dialog
        /// checks.
        /// </summary>
        private TaskDataWrapperNode m_dialogRootTaskNode;
        /// <summary>
        /// Node at which the breadcrumb tabs start. The property setter persists each change;
        /// UpdateRootTaskNodesAndAffectedControls writes the field directly because it is restoring
        /// the persisted value.
        /// </summary>
        private TaskDataWrapperNode m_tabRootTaskDataNode;

        /// <summary>
        /// Node whose children are shown as groups. SetContentRootPath and
        /// UpdateRootTaskNodesAndAffectedControls keep it either the dialog root or a node found
        /// under it by path.
        /// </summary>
        private TaskDataWrapperNode m_contentRootTaskNode;
        /// <summary>
        /// Cache of wrapper nodes built for the main group, searched by GetMainTaskDataNodeForTask
        /// before a new wrapper is created. TaskDialogReload clears it so reloaded data is not
        /// served from stale wrappers.
        /// </summary>
        private List<TaskDataWrapperNode> m_mainTaskDataNodes;

        /// <summary>
        /// Breadcrumb tabs, one per node from the tab root down to the content root, rebuilt by
        /// UpdateHistoryTabControl.
        /// </summary>
        private Bentley.UI.Controls.WinForms.HistoryTab.HistoryTabControl<TabHistoryEntry> m_historyTabs;
        /// <summary>
        /// Container holding one group per content-root child, or a single group for a non-workflow
        /// content root.
        /// </summary>
        private TaskGroupContainer m_taskGroupContainer;
        /// <summary>
        /// Separate container for the main group, created and disposed with
        /// ShouldShowMainTaskGroup.
        /// </summary>
        private TaskGroupContainer m_mainTaskContainer;
        private TaskGroup m_mainTaskGroup;

        /// <summary>
        /// Back/forward history of (tab root, content root) pairs. The index points at the current
        /// entry and is -1 only while the list is empty.
        /// </summary>
        private List<HistoryEntry> m_navigationHistory;
        private int m_currentNavigationHistoryIndex;

        private ToolStrip m_toolbar;
        private ToolStripSplitButton m_navigatePreviousButton;
        private ToolStripSplitButton m_navigateNextButton;
        private ToolStripButton m_navigateHomeButton;

        /// <summary>
        /// Popup form holding a tree of the container nodes, created on the first tab popup
        /// request. It is discarded when hidden by anything other than
        /// TaskTreeViewHostForm_Deactivate.
        /// </summary>
        private Form m_taskTreeViewHostForm;
        private TreeView m_taskTreeView;
        /// <summary>
        /// Set while TaskTreeViewHostForm_Deactivate runs, so the hide it performs neither
        /// re-enters it nor makes the VisibleChanged handler dispose the form.
        /// </summary>
        private bool m_taskTreeViewHostFormIsDeactivating;

        /// <summary>
        /// Created on first access through StateData, then shared by all instances and the static
        /// keyin handlers.
        /// </summary>
        private static TaskNavigationState s_state = null;
        
        /// <summary>
        /// Window content that hosts this panel. CreateWindow sets it after docking, and Toggle
        /// reads its minimized, tabbed and auto-hide states.
        /// </summary>
        WindowContent m_windowContent;

        /// <summary>
        /// Effective minimum size inputs, set at the end of the constructor from the constants or
        /// the environment variables.
        /// </summary>
        private int m_minimumWidth;
        private int m_minimumHeight;
        #endregion
            
        #region TaskFramework infrastructure
        /// <summary>
        /// Native call that moves keyboard focus back to the host's home dialog. RefreshTaskGroups
        /// calls it when asked to.
        /// </summary>
        [DllImport("ustation.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true,
            EntryPoint = "mdlDialog_setFocusToHome",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlDialog_setFocusToHome();

        /// <summary>
        /// Native notification of the pointer entering or leaving a toggled task item. Enter passes
        /// the window's left and right screen edges, the item's top, the opening side and the
        /// window handle; leave passes zeros.
        /// </summary>
        [DllImport("ustation.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true,
            EntryPoint = "ustnmdl_taskNavigationMouse",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int ustnmdl_taskNavigationMouse(
            int eventType, int leftOriginX, int rightOriginX, int originY, int openOnRight, int msWindowPtr);

        [DllImport("ustation.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true,
            EntryPoint = "mdlDialog_getInputManagerKeyStroke",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern char mdlDialog_getInputManagerKeyStroke(int index);

        /// <summary>
        /// Asks the host whether the active task may change from currentTaskPath to newTaskPath,
        /// with either side null for "none". CanActivateTask wraps it.
        /// </summary>
        [DllImport("ustation.dll", CharSet = CharSet.Auto, SetLastError = false, ExactSpelling = true,
            EntryPoint = "ustnmdl_taskNavigationTaskChanging",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int ustnmdl_taskNavigationTaskChanging(string currentTaskPath, string newTaskPath);

        [DllImport("ustation.dll", CharSet = CharSet.Ansi, SetLastError = false, ExactSpelling = true,
            EntryPoint = "mdlDialog_selectIconsByCmd",
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mdlDialog_selectIconsByCmd(IntPtr initiatingGdP, int commandNumber, string taskId, int selectType);

        /// <summary>
        /// Static flag that this class only stores and returns.
        /// </summary>
        public static bool ProcessingCmdLocally
        {
            get { return s_ProcessingCmdLocally; }
            set { s_ProcessingCmdLocally = value; }
        }

        /// <summary>
        /// Static flag that each constructor resets to false.
        /// </summary>
        internal static bool IgnoreLayoutRequest
        {
            get { return s_IgnoreLayoutRequest; }
            set { s_IgnoreLayoutRequest = value; }
        }

        /// <summary>
        /// Read by other code to learn whether a tool started from the task navigation has finished
        /// processing. TemplateSupport_ToolActivated updates it.
        /// </summary>
        public static bool TaskToolProcessingComplete
        {
            get { return s_TaskToolProcessingComplete; }
            set { s_TaskToolProcessingComplete = value; }
        }

        public static TaskNavigationState StateData
        {
            get
            {
                if (s_state == null)
                {
                    s_state = new TaskNavigationState();
                }
                return s_state;
            }
        }


        /// <summary>
        /// Keyin entry point that sets the tab root of the active task dialog and, when the stored
        /// value reads back equal, makes the same path the content root. Empty paths, or having no
        /// active dialog, do nothing.
        /// </summary>
        public static void SetRootPath(string taskPath)
        {
            if (string.IsNullOrEmpty(taskPath))
                return;

            TaskToolBox topInstance = TaskNavigationInterface.GetActiveTaskTaskDialog();
            if (null == topInstance)
                return;

            //  Store taskpath as the root taskpath for this dialog
            StateData.SetTabRootPath(topInstance.DialogRootPath, taskPath);
            // The stored tab root is read back and compared case-insensitively before the content
            // is switched. ChangeContentRoot with true then refreshes the groups and records a
            // history entry.
            if (taskPath.Equals(StateData.GetTabRootPath(topInstance.DialogRootPath), StringComparison.CurrentCultureIgnoreCase))
            {
                topInstance.ChangeContentRoot(taskPath, true);
            }
        }

        /// <summary>
        /// Keyin entry point that opens a task dialog rooted at taskPath, or reuses an already open
        /// one. The path is first vetted by the host, then resolved to a node in the task tree, and
        /// the node's sibling collection becomes the new dialog's raw collection.
        /// </summary>
        public static void Open(string taskPath)
        {
            if (TASKNAVIGATIONMODE_TaskDialog != TaskNavigationInterface.GetTaskNavigationModePref())
            {
                return;
            }

            //
            //  If the taskpath is empty then first attemp to react to a user clicking the task
            //  dialog button and open an existing dialog if we have any state remaining from a prior 
            //  session. 
            if (string.IsNullOrEmpty(taskPath))
            {
                // Preference saving is suppressed while restoring, so recreating saved dialogs
                // does not rewrite their stored paths and auto-open flags. If anything was
                // recreated, the bare "open" request has been satisfied.
                TaskToolBoxApp.IgnoreSavingTaskDialogPreferences = true;
                bool anyCreated = InitializeFromPreviousSession();
                TaskToolBoxApp.IgnoreSavingTaskDialogPreferences = false;
                if (anyCreated)
                    return;
            }

            // When the host refuses the change, the path is dropped instead of aborting, so the
            // request falls through to opening the root dialog.
            if (!CanActivateTask(taskPath))
            {
                taskPath = null;
            }

            ECXDataTreeNodeCollection rootCollection = TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection;
            ECXDataTreeNode rawNode = null;
            if (!string.IsNullOrEmpty(taskPath))
            {
                // A path made only of backslashes, such as "\\", trims to empty and is treated as
                // the root, keeping the merged collection.
                if (!string.IsNullOrEmpty(taskPath.TrimStart(new char[] { '\\' })))
                {
                    // An unknown path ends the request silently. A found node's path is re-derived
                    // by GetToolPathString so later lookups use the tree's own spelling.
                    rawNode = TemplateExtensionManager.TaskDataTree.FindNodeByPath(taskPath.TrimStart(new char[] { '\\' }), null);

                    if (rawNode == null)
                    {
                        return;
                    }

                    taskPath = ToolBoxManager.GetToolPathString(rawNode);
                    // A top-level node has no parent, so it uses the merged collection; otherwise
                    // it uses the parent's children. For example, "A\\B" resolves to node B and
                    // uses the children of A.
                    rootCollection = null == rawNode.Parent ? rootCollection : rawNode.Parent.Nodes;
                    if (rootCollection == null)
                    {
                        string message = TaskToolBoxApp.GetLocalizedString("ShortMsg_NoAvailableTask");
                        string detailMessage = TaskToolBoxApp.GetLocalizedString("DetailMsg_NoAvailableTask");
                        Bentley.MicroStation.Application.MessageCenter.ShowErrorMessage(message, detailMessage, false);
                        return;
                    }
                }
            }

            // An empty task tree opens nothing.
            if (null == rootCollection || rootCollection.Count <= 0)
            {
                return;
            }

            // Dialogs are matched by root path only, and case-insensitively. An existing dialog is
            // brought forward rather than duplicated.
            TaskToolBox toolBox = GetOpenTaskDialogByTitleAndPath(null, taskPath);
            if (toolBox != null)
            {
                toolBox.Show();
                toolBox.Activate();
            }
            else
            {
                // InitializingUserInterface is raised only for the duration of window creation.
                TaskToolBoxApp.Instance.InitializingUserInterface = true;
                CreateWindow(rootCollection, taskPath);
                TaskToolBoxApp.Instance.InitializingUserInterface = false;
            }
        }

        /// <summary>
        /// Keyin entry point that closes task dialogs. A null or empty path closes every one;
        /// otherwise it closes only the window whose ID equals GenerateWindowID(taskPath), compared
        /// case-insensitively.
        /// </summary>
        public static void Close(string taskPath)
        {
            WindowManager windowManager = WindowManager.GetForMicroStation();

            // Iterating over the Windows collection returns ids that do not
            // exist due to the copy-on-write enumerators used in this case.
            // http://blogs.msdn.com/b/pfxteam/archive/2009/01/31/9384872.aspx
            object[] windowIds = new object[windowManager.Windows.Count];
            (windowManager.Windows.Keys).CopyTo(windowIds, 0);

            // Only a null path suppresses preference saving. When everything is closed this way,
            // OnFormClosing leaves the auto-open flags alone, so the same dialogs come back next
            // session.
            if (null == taskPath)
            {
                TaskToolBoxApp.IgnoreSavingTaskDialogPreferences = true;
            }

            foreach (string windowId in windowIds)
            {
                if (string.IsNullOrEmpty(taskPath) || windowId.Equals(GenerateWindowID(taskPath), StringComparison.CurrentCultureIgnoreCase))
                {
                    // Each closed window is removed from the manager before it is closed. Disposed
                    // toolboxes and non-toolbox contents are skipped.
                    WindowContent windowContent = windowManager.Windows[windowId] as WindowContent;
                    TaskToolBox toolBox = windowContent.Content as TaskToolBox;
                    if (toolBox != null && !toolBox.IsDisposed)
                    {
                        windowManager.RemoveContent(windowContent);
                        windowContent.Close();
                    }
                }
            }

            if (null == taskPath)
            {
                TaskToolBoxApp.IgnoreSavingTaskDialogPreferences = false;
            }
        }

        /// <summary>
        /// Brings the hosting window into view by applying only the first matching rule. A
        /// minimized window is restored; an inactive tab is focused; a collapsed auto-hide is
        /// expanded; or, when includeCollapse is true, an expanded auto-hide is collapsed. It
        /// returns false when none applied.
        /// </summary>
        public bool Toggle(bool includeCollapse)
        {
            bool stateChanged = true;

            if (m_windowContent.Minimized)
            {
                Restore();
            }
            else if (m_windowContent.Tabbed && !m_windowContent.Active)
            {
                m_windowContent.Focus();
            }
            else if (m_windowContent.AutoHideCollapsed)
            {
                m_windowContent.AutoHideExpand();
            }
            else if (includeCollapse && m_windowContent.AutoHideExpanded)
            {
                m_windowContent.AutoHideCollapse();
            }
            else
            {
                stateChanged = false;
            }

            return stateChanged;
        }

        /// <summary>
        /// Recomputes m_rawNodeCollection from DialogRootPath. For "\\A\\B", the trimmed path
        /// "A\\B" finds node B and the collection becomes A's children. A root or empty path uses
        /// the merged collection, and a path with no node leaves the field null.
        /// </summary>
        internal void ReloadRawNodeCollection()
        {
            m_rawNodeCollection = null;
            ECXDataTreeNodeCollection rootCollection = null;

            if (!string.IsNullOrEmpty(DialogRootPath))
            {
                if (!string.IsNullOrEmpty(DialogRootPath.TrimStart(new char[] { '\\' })))
                {
                    ECXDataTreeNode rawNode = TemplateExtensionManager.TaskDataTree.FindNodeByPath(DialogRootPath.TrimStart(new char[] { '\\' }), null);

                    if (rawNode == null)
                    {
                        return;
                    }

                    m_rawNodeCollection = null == rawNode.Parent ? TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection : rawNode.Parent.Nodes;
                    return;
                }
            }
            rootCollection = Bentley.MicroStation.Templates.Support.TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection;

            m_rawNodeCollection = rootCollection;
        }


        /// <summary>
        /// Rebuilds the groups of every open task dialog, or only of the first one whose Name
        /// equals dialogTitle (case-sensitive here). A root reload first sets the merged collection
        /// to null, then makes each matched dialog recompute its raw collection before refreshing.
        /// </summary>
        private static void TaskDialogReload(bool rootReload, string dialogTitle)
        {
            bool anyMatches = false;

            if (rootReload)
            {
                TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection = null;
            }

            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach (DictionaryEntry windowEntry in windowManager.Windows)
            {
                WindowContent windowContent = windowEntry.Value as WindowContent;
                if (windowContent != null)
                {
                    TaskToolBox toolBox = windowContent.Content as TaskToolBox;
                    if (toolBox != null && !toolBox.IsDisposed)
                    {
                        if (string.IsNullOrEmpty(dialogTitle) || toolBox.Name.Equals(dialogTitle))
                        {
                            // The cached main-group wrappers are dropped so
                            // GetMainTaskDataNodeForTask rebuilds them from the reloaded tree.
                            toolBox.m_mainTaskDataNodes.Clear();

                            if (rootReload)
                            {
                                toolBox.ReloadRawNodeCollection();
                            }

                            // RefreshTaskGroups is called with false and null: focus is not moved,
                            // and the currently active group path is reactivated.
                            toolBox.RefreshTaskGroups(false, null);

                            anyMatches = true;
                            if (!string.IsNullOrEmpty(dialogTitle))
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // With no matching dialog, the reload is passed to the main toolbox, using the main
            // path derived from no task and no root.
            if (!anyMatches)
            {
                //  No dialogs are open so let's use the main to attempt a refresh.
                ToolBoxManager.ReLoadMainTaskToolbox(ToolBoxManager.GetPathForMainFromTaskPath(null, null));
            }
        }

        /// <summary>
        /// Keyin entry point. Its argument is ignored and the request goes straight to
        /// TaskNavigationInterface.
        /// </summary>
        public static void ShowOpenTaskDialogs(string unused)
        {
            TaskNavigationInterface.ShowOpenTaskDialogs();
        }

        public static void RootReload(string dialogTitle)
        {
            TaskDialogReload(true, dialogTitle);
        }

        /// <summary>
        /// Performs the same root reload as RootReload, passing true for rootReload.
        /// </summary>
        public static void Reload(string dialogTitle)
        {
            TaskDialogReload(true, dialogTitle);
        }

        /// <summary>
        /// Keyin entry point that sets one layout mode on every group of the active task dialog.
        /// "icons", "list" and "panel" are matched case-insensitively; any other name, or having no
        /// active dialog or container, changes nothing.
        /// </summary>
        public static void ViewMode(string layoutModeName)
        {
            TaskToolBox topInstance = TaskNavigationInterface.GetActiveTaskTaskDialog();

            if (null == topInstance)
                return;

            TaskGroupContainer taskGroupContainer = topInstance.TaskGroupContainer;

            if (taskGroupContainer == null)
                return;

            Nullable<TaskLayoutMode> newLayoutMode = null;
            if (0 == string.Compare(layoutModeName, "icons", true))
            {
                newLayoutMode = TaskLayoutMode.Icon;
            }
            else if (0 == string.Compare(layoutModeName, "list", true))
            {
                newLayoutMode = TaskLayoutMode.List;
            }
            else if (0 == string.Compare(layoutModeName, "panel", true))
            {
                newLayoutMode = TaskLayoutMode.Panel;
            }

            // If the new layout mode is not one we know, we should quit.
            if (!newLayoutMode.HasValue)
                return;
            // Set the new layout mode
            foreach (TaskGroup aTaskGroup in taskGroupContainer.GroupPanels)
            {
                aTaskGroup.TaskLayoutMode = newLayoutMode.Value;
            }
        }

        /// <summary>
        /// Keyin entry point that passes its raw argument straight to Open, so an empty argument
        /// restores the previous session's dialogs.
        /// </summary>
        public static void Initialize(string unparsed)
        {
            Open(unparsed);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Returns the first open, undisposed task dialog, in window-collection order, whose title
        /// and root path match case-insensitively; a null title matches any dialog. The path is
        /// given a leading backslash first, so "A\\B" and "\\A\\B" find the same window, and null
        /// becomes "\\".
        /// </summary>
        private static TaskToolBox GetOpenTaskDialogByTitleAndPath(string dialogTitle, string taskPath)
        {
            WindowManager windowManager = WindowManager.GetForMicroStation();
            if (null == taskPath)
                taskPath = "\\";
            else if (!taskPath.StartsWith("\\"))
                taskPath = string.Format("\\{0}", taskPath);

            foreach (DictionaryEntry entry in windowManager.Windows)
            {
                WindowContent windowContent = entry.Value as WindowContent;
                if (windowContent != null)
                {
                    TaskToolBox toolBox = windowContent.Content as TaskToolBox;
                    if (toolBox != null && !toolBox.IsDisposed)
                    {
                        if (string.IsNullOrEmpty(dialogTitle) || toolBox.Name.Equals(dialogTitle, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if(string.IsNullOrEmpty(taskPath) ||
                                toolBox.DialogRootPath.Equals(taskPath, StringComparison.CurrentCultureIgnoreCase))
                            {
                                return toolBox;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses which collection a new dialog for taskPath should list. Empty or "\\" paths, and
        /// paths without an effective container, keep the given collection. A node is listed by its
        /// own children only if at least one of those children, after resolving its effective
        /// container, has child nodes; otherwise the given collection is kept.
        /// </summary>
        private static ECXDataTreeNodeCollection GetRootTaskCollectionForNewTaskDialog(ECXDataTreeNodeCollection collectionToProcess, string taskPath)
        {
            if(string.IsNullOrEmpty(taskPath) || "\\" == taskPath)
                return collectionToProcess;

            ECXDataTreeNode taskNode = collectionToProcess.FindNodeByPath(taskPath);
            taskNode = ToolBoxManager.GetEffectiveTaskContainerNode(taskNode, null);

            if (null == taskNode)
                return collectionToProcess;


            // At this point in the method, we have two possiblilites.  The taskpath specified
            // resolves to either a tool, or a node that contains child nodes.  If the task
            // path were a tool, we need to create the roottaskcollection using the parent
            // node of that chosen task.  

            //
            // The following loop checks to see if any of the subtasks in the task
            // path specified has children.  The purpose of this code is force a
            // = crawl up= the tree by one level in cases where the child of the task
            // path resolves to a Tool.  If we don't do this, the root parent node will
            // be the tool itself, which isn't what we want.
            bool taskPathEffectiveChildNodeCountHasNonZeroCount = false;
            foreach(ECXDataTreeNode childNode in taskNode.Nodes)
            {
                ECXDataTreeNode effectiveChildNode = ToolBoxManager.GetEffectiveTaskContainerNode(childNode, null);
                if (effectiveChildNode.GetNodeCount(false) > 0)
                {
                    taskPathEffectiveChildNodeCountHasNonZeroCount = true;
                    break;
                }
            }

            if (taskPathEffectiveChildNodeCountHasNonZeroCount)
                return taskNode.Nodes;

            return collectionToProcess;

        }


        /// <summary>
        /// Climbs the OwnerZone chain from the window's zone to the first ZoneCadBase ancestor. It
        /// returns null when the chain ends without one.
        /// </summary>
        private static ZoneCadBase GetCadZoneBase(WindowContent currentContent)
        {
            ZoneContent zone = currentContent.Zone;
            ZoneHost ownerZone = zone.OwnerZone;

            while (ownerZone != null && !(ownerZone is ZoneCadBase))
            {
                ownerZone = ownerZone.OwnerZone;
            }

            return ownerZone as ZoneCadBase;
        }

        /// <summary>
        /// Creates a toolbox and docks it. If a visible task toolbox already sits in the left or
        /// right CAD zone, the new one is tabbed into that zone; otherwise it is docked on the
        /// left. Its root path is recorded for auto-open unless preference saving is suppressed,
        /// and the window content is stored on the toolbox for Toggle.
        /// </summary>
        private static WindowContent CreateWindow(ECXDataTreeNodeCollection rootCollection, string taskPath)
        {
            TaskToolBox toolBox = new TaskToolBox(rootCollection, taskPath);

            toolBox.SuspendLayout();    // Make sure we don't do any layout refresh while the window is hidden

            toolBox.DockPadding.Left = 2;
            toolBox.DockPadding.Top = 2;
            toolBox.DockPadding.Bottom = 2;
            toolBox.Size = new Size(234, 400);  // Initial size.
            toolBox.AttachAsTopLevelForm(TaskToolBoxApp.Instance, true);
            toolBox.NETDockable = true;
            // The docking minimum is 5 pixels wider than the toolbox's own MinimumSize. That size
            // already reflects the icon size and the environment overrides applied in the
            // constructor.
            Size minimumSize = new Size(toolBox.MinimumSize.Width + 5,
                                        toolBox.MinimumSize.Height);
            // The window ID is derived from the requested path. Close and other lookups rebuild it
            // with GenerateWindowID to find the window again.
            string windowId = GenerateWindowID(taskPath);
            DockLocation dockLocation = DockLocation.Left;
            WindowManager windowManager = WindowManager.GetForMicroStation();
            WindowContent pivotWindow = null;
            foreach (DictionaryEntry entry in windowManager.Windows)        // Use CAD dock location
            {
                WindowContent windowContent = entry.Value as WindowContent;
                if (WindowContentType.Window == windowContent.ContentType)
                {
                    if (windowContent.Zone != null)
                    {
                        if (ZoneState.CadDocked == windowContent.Zone.State)
                        {
                            ZoneCadBase cadZone = GetCadZoneBase(windowContent);
                            if (cadZone != null)
                            {
                                if (cadZone.CadZoneLocation == Bentley.Windowing.Docking.CadZoneLocation.LeftCadZone ||
                                    cadZone.CadZoneLocation == Bentley.Windowing.Docking.CadZoneLocation.RightCadZone)
                                {
                                    TaskToolBox existingToolBox = windowContent.Content as TaskToolBox;
                                    if (existingToolBox != null)
                                    {
                                        // Hidden or disposed toolboxes cannot serve as the tab
                                        // target, so the search moves on. The first visible one
                                        // wins.
                                        if (existingToolBox.IsDisposed || !existingToolBox.Visible)
                                            continue;
                                        pivotWindow = windowContent;
                                        break;
                                    }
                                    else if (null == windowContent)
                                    {
                                        pivotWindow = windowContent;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Layout is resumed before the panel is handed to the docking code, which sizes it.
            toolBox.ResumeLayout(true);


            WindowContent newWindow;
            if (null == pivotWindow)
            {
                newWindow = windowManager.DockPanel(toolBox, windowId, toolBox.Text, dockLocation, minimumSize, minimumSize);
            }
            else
            {
                newWindow = pivotWindow.Zone.TabDockPanel(toolBox, windowId, toolBox.Text, minimumSize, minimumSize);
            }

            if (!TaskToolBoxApp.IgnoreSavingTaskDialogPreferences)
            {
                StateData.AddTaskDialogPath(toolBox.DialogRootPath);
                StateData.SetDialogAutoOpenOption(toolBox.DialogRootPath, true);
            }

            // The panel is limited to vertical (side) docking.
            newWindow.CanDockHorizontally = false;

            toolBox.IconName = "Task";
            newWindow.Icon = toolBox.Icon;
            newWindow.IconName = toolBox.IconName;

            // Set last, after docking has produced the window. Toggle dereferences this field.
            toolBox.m_windowContent = newWindow;

            return newWindow;
        }

        /// <summary>
        /// Reopens the dialogs flagged to auto-open in saved state. It returns true only if at
        /// least one window was newly created; if every saved dialog is already open, nothing is
        /// activated and false lets Open go on to its normal path.
        /// </summary>
        private static bool InitializeFromPreviousSession()
        {
            if (IsInitializing)
            {
                return false;
            }

            IsInitializing = true;
            ECXDataTreeNodeCollection rawRootCollection =
                TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection;

            // An empty task tree or an empty auto-open list returns false at once. The re-entry
            // guard is cleared on each early exit.
            if (null == rawRootCollection || rawRootCollection.Count <= 0)
            {
                IsInitializing = false;
                return false;
            }

            List<String> autoOpenDialogs = StateData.FindAutoOpenDialogPaths();

            if (null == autoOpenDialogs || 0 == autoOpenDialogs.Count)
            {
                IsInitializing = false;
                return false;
            }

            bool anyCreated = false;
            WindowContent windowContentToBeActivated = null;
            WindowContent fallbackWindowContent = null;
            WindowContent currentWindowContent = null;
            string activeTaskDialogPath = StateData.ActiveTaskDialogPath;

            TaskToolBoxApp.Instance.InitializingUserInterface = true;

            foreach (String dialogPath in autoOpenDialogs)
            {
                currentWindowContent = null;
                String dialogKey = dialogPath;
                ECXDataTreeNodeCollection taskTreeNodeCollection = null;
                // A saved path of "\\" trims to empty and uses the whole merged collection. Other
                // paths use their node's sibling collection, and a path no longer present in the
                // tree is skipped.
                if (string.IsNullOrEmpty(dialogKey.TrimStart(new char[] { '\\' })))
                {
                    taskTreeNodeCollection = rawRootCollection;
                }
                else
                {
                    ECXDataTreeNode node = TemplateExtensionManager.TaskDataTree.FindNodeByPath(dialogKey.TrimStart(new char[] { '\\' }), null);
                    if (null != node)
                    {
                        taskTreeNodeCollection = null == node.Parent ? rawRootCollection : node.Parent.Nodes;
                    }
                }

                if (null != taskTreeNodeCollection)
                {
                    // Only dialogs not already open are created. A dialog that already exists does
                    // not count as created and cannot become the one activated.
                    TaskToolBox toolBox = GetOpenTaskDialogByTitleAndPath(null, dialogKey);
                    if (null == toolBox)
                    {
                        TaskToolBoxApp.Instance.InitializingUserInterface = true;
                        currentWindowContent = CreateWindow(taskTreeNodeCollection, dialogKey);
                        TaskToolBoxApp.Instance.InitializingUserInterface = false;
                        anyCreated = true;
                    }

                    // Capture the first created dialog as the fallback dialog to raise in the event we
                    // do not have a match in the storage state.
                    if (null != currentWindowContent)
                    {
                        if (null == fallbackWindowContent)
                            fallbackWindowContent = currentWindowContent;

                        // The first created dialog whose path matches the saved active path,
                        // case-insensitively, is chosen for activation. If none matches, the first
                        // created dialog is used.
                        if (null == windowContentToBeActivated)
                            if (dialogKey.Equals(activeTaskDialogPath, StringComparison.CurrentCultureIgnoreCase))
                                windowContentToBeActivated = currentWindowContent;
                    }
                }
            }

            TaskToolBoxApp.Instance.InitializingUserInterface = false;

            if (windowContentToBeActivated == null && null != fallbackWindowContent)
                windowContentToBeActivated = fallbackWindowContent;

            // The chosen window is focused and activated, then recorded as the active dialog so
            // key codes follow it.
            if (windowContentToBeActivated != null)
            {
                TaskToolBox activatedToolBox = windowContentToBeActivated.Content as TaskToolBox;

                windowContentToBeActivated.Focus();
                activatedToolBox.Activate();
                SynchActiveTaskDialog(activatedToolBox);
            }

            IsInitializing = false;

            return anyCreated;
        }

        /// <summary>
        /// Records the dialog's root path as the active task dialog and reapplies the navigation
        /// key codes, which depend on which dialog is active.
        /// </summary>
        private static void SynchActiveTaskDialog(TaskToolBox activeTaskDialog)
        {
            StateData.ActiveTaskDialogPath = activeTaskDialog.DialogRootPath;
            TaskToolBoxApp.Instance.TaskNavigationInterface.ApplyTaskNavigationKeyCodes();
        }

        /// <summary>
        /// Looks up taskPath in the main task data tree, falling back to the "Main" path. It
        /// returns null when the tree is absent or neither path exists.
        /// </summary>
        private static ECXDataTreeNode GetRootDataNodeForMainTask(string taskPath)
        {
            ECXDataTree mainTaskDataTree = TemplateExtensionManager.MainTaskDataTree;

            if (null == mainTaskDataTree)
            {
                return null;
            }

            ECXDataTreeNode dataNode = mainTaskDataTree.FindNodeByPath(taskPath, null);
            if (null == dataNode)
                dataNode = mainTaskDataTree.FindNodeByPath(DEFAULT_BUILTIN_MAIN_TASKPATH, null);

            return dataNode;
        }

        /// <summary>
        /// Asks the host whether switching from the active dialog's selected group path (null if
        /// there is none) to toToTaskPath is allowed. An empty target is sent as null, meaning no
        /// task.
        /// </summary>
        private static bool CanActivateTask(string toTaskPath)
        {
            TaskToolBox mainInstance = TaskNavigationInterface.GetActiveTaskTaskDialog();
            string fromTaskPath = null;

            TaskGroup targetGroup = null == mainInstance ? null : mainInstance.ActiveTaskGroup;
            if (null != targetGroup)
            {
                fromTaskPath = targetGroup.TaskData.Path;
            }

            return ustnmdl_taskNavigationTaskChanging(fromTaskPath, string.IsNullOrEmpty(toTaskPath) ? null : toTaskPath) != BOOLINT_FALSE;
        }
        
        /// <summary>
        /// Given a starting TaskDataWrapperNode, repeatedly ensure the first child is populated and descend into it until we find a
        /// Tool.  If none are found, we'll return null.
        /// </summary>
        /// <param name="rootNode"></param>
        /// <returns></returns>
        private static TaskDataWrapperNode FindFirstTool(TaskDataWrapperNode rootNode)
        {
            TaskDataWrapperNode candidateNode = rootNode;

            // Descends through first children while the node is a container. A → B → tool returns
            // the tool; an empty container, or a population failure, returns null.
            while (candidateNode.ContainsRawChildren)
            {
                try
                {
                    candidateNode.EnsureFirstChildIsPopulated();
                }
                catch(InvalidOperationException)
                {
                    //  This should have been trapped earlier on, but just in case one got through.
                    return null;
                }
                if (0 == candidateNode.Children.Count)
                {
                    return null;
                }
                candidateNode = candidateNode.Children[0];
            }
            return candidateNode;
        }

        /// <summary>
        /// Builds a tree node for the given wrapper and recurses only into children that are
        /// themselves containers, so tools never appear in the tree. Each node's Tag holds its
        /// wrapper for later lookup.
        /// </summary>
        private static TreeNode CreateAndPopulateTreeNodeRecursive(TaskDataWrapperNode taskDataNode)
        {
            TreeNode result = new TreeNode();
            result.Text = taskDataNode.DisplayText.Replace("&", "&&");
            result.Tag = taskDataNode;

            foreach (TaskDataWrapperNode childNode in taskDataNode.Children)
            {
                if (childNode.ContainsRawChildren)
                {
                    result.Nodes.Add(CreateAndPopulateTreeNodeRecursive(childNode));
                }
            }

            return result;
        }

        /// <summary>
        /// Depth-first search, checking a node before its descendants, for the tree node whose
        /// wrapper path equals taskPath exactly (case-sensitive). Every Tag must be a
        /// TaskDataWrapperNode or the cast throws.
        /// </summary>
        private static TreeNode FindTreeNodeByTaskPath(TreeNodeCollection treeNodes, string taskPath)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                if (((TaskDataWrapperNode)treeNode.Tag).Path == taskPath)
                {
                    return treeNode;
                }

                TreeNode foundNode = FindTreeNodeByTaskPath(treeNode.Nodes, taskPath);

                if (null != foundNode)
                {
                    return foundNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the docking window ID, for example "A\\B" becomes "TaskToolBox:\\A\\B" and null
        /// becomes "TaskToolBox:\\". It applies the same backslash normalization as
        /// GetOpenTaskDialogByTitleAndPath so that both lookups agree.
        /// </summary>
        private static string GenerateWindowID(string taskPath)
        {
            if (null == taskPath)
                taskPath = "\\";
            else if (!taskPath.StartsWith("\\"))
                taskPath = string.Format("\\{0}", taskPath);

            return string.Format("TaskToolBox:{0:g}", taskPath);
        }

        #endregion

        #region IDockListener Members

        /// <summary>
        /// True while any popup menu or the tree popup owned by this panel is open.
        /// IsAutoHideAllowedToCollapse reads it.
        /// </summary>
        public bool PopupMenuOpened
        {
            get { return m_popupMenuOpened; }
            set { m_popupMenuOpened = value; }
        }

        #endregion

        #region Properties

        public Size TaskItemIconSize
        {
            get
            {
                return m_taskItemIconSize;
            }

            // Setting an equal size is a no-op. Otherwise the size goes to the group container,
            // which the constructor creates, and to the main container when one exists.
            set
            {
                if (value == m_taskItemIconSize)
                    return;

                m_taskItemIconSize = value;
                TaskGroupContainer.TaskItemIconSize = m_taskItemIconSize;
                if (null != m_mainTaskContainer)
                {
                    m_mainTaskContainer.TaskItemIconSize = m_taskItemIconSize;
                }
            }
        }

        /// <summary>
        /// The group currently selected in the group container, or null when there is no container
        /// or no selection.
        /// </summary>
        public TaskGroup ActiveTaskGroup
        {
            get
            {
                return null != TaskGroupContainer ? TaskGroupContainer.GetSelectedTaskGroup() : null;
            }
        }

        /// <summary>
        /// Moves the content root without refreshing the display; ChangeContentRoot does the
        /// refresh. A path equal to the current one succeeds without asking the host. A host
        /// refusal returns false and leaves everything unchanged. A null or unknown path falls back
        /// to the dialog root, and the result is stored in state keyed by DialogRootPath.
        /// </summary>
        public bool SetContentRootPath(string newContentRootPath)
        {
            // Handle the no-op scenario so we don't do any real work.
            if (newContentRootPath == m_contentRootTaskNode.Path)
                return true;

            // See if we can change.
            if (!CanActivateTask(newContentRootPath))
                return false;

            m_contentRootTaskNode = null;
            if (null != newContentRootPath)
                m_contentRootTaskNode = m_dialogRootTaskNode.FindChildByPath(newContentRootPath);

            //if bad new path cleared out
            if (null == m_contentRootTaskNode)
                m_contentRootTaskNode = m_dialogRootTaskNode;

            StateData.SetDialogRootPath(this.DialogRootPath, this.ContentRootPath);

            return true;
        }

        /// <summary>
        /// Empty string when no content root exists yet, as in a constructor that has not built
        /// nodes.
        /// </summary>
        public string ContentRootPath
        {
            get
            {
                return null == m_contentRootTaskNode ? string.Empty : m_contentRootTaskNode.Path;
            }
        }

        private TaskDataWrapperNode TabRootTaskDataNode
        {
            get
            {
                return m_tabRootTaskDataNode;
            }

            // Assigning the same node is a no-op. Any other assignment writes the new tab-root
            // path into state keyed by DialogRootPath, so the breadcrumb start survives reloads
            // and sessions.
            set
            {
                if (value == m_tabRootTaskDataNode)
                    return;

                m_tabRootTaskDataNode = value;
                StateData.SetTabRootPath(DialogRootPath, TabRootTaskDataNode.Path);
            }
        }

        public TaskGroupContainer TaskGroupContainer
        {
            get
            {
                return m_taskGroupContainer;
            }
        }

        public bool SuspendActivated
        {
            get
            {
                return m_suspendActivated;
            }
            set
            {
                m_suspendActivated = value;
            }
        }

        public bool ShouldShowToolbar
        {
            get 
            {
                return m_shouldShowToolbar;
            }
            // Order matters. Showing creates the toolbar before ConfigureControls adds it. Hiding
            // rebuilds Controls without the toolbar before disposing it, so a disposed control is
            // never left in the collection. Button states and layout follow the change.
            set 
            {
                if (value == m_shouldShowToolbar)
                    return;

                m_shouldShowToolbar = value;
                
                if (ShouldShowToolbar)
                {
                    EnsureToolbarControlsCreated();
                    ConfigureControls();
                }
                else
                {
                    ConfigureControls();
                    DisposeToolbarControls();
                }

                UpdateNavigationControlEnabledStates();
                PerformLayout();
            }
        }

        public bool ShouldShowMainTaskGroup
        {
            get 
            {
                return m_shouldShowMainTaskGroup;
            }
            // Showing suspends layout, creates the main group, re-adds controls and fills the main
            // group from the active group's task, or from the default when no group is active.
            // Hiding removes the controls first and then disposes them, in the same order the
            // toolbar uses.
            set 
            {
                if (value == m_shouldShowMainTaskGroup)
                    return;

                m_shouldShowMainTaskGroup = value;

                if (ShouldShowMainTaskGroup)
                {
                    ControlUtilities.RecursiveSuspendLayout(this);
                    EnsureMainTaskControlsCreated();
                    ConfigureControls();
                    if (null == ActiveTaskGroup)
                    {
                        ConfigureMainTaskGroup(null);
                    }
                    else
                    {
                        ConfigureMainTaskGroup(ActiveTaskGroup.TaskData);
                    }
                    ControlUtilities.RecursiveResumeLayout(this, true);
                }
                else
                {
                    ConfigureControls();
                    DisposeMainTaskControls();
                }                
            }
        }

        public TaskGroup MainTaskGroup
        {
            get
            {
                return m_mainTaskGroup;
            }
        }

        /// <summary>
        /// Adjusts the base minimum for icon size and dock side. With m_minimumWidth 100 and
        /// 24-pixel icons, the width is 100 - 8 = 92, and docking right adds 5 for 97. The base
        /// minimum is kept whenever it is larger, and the height is raised to at least
        /// m_minimumHeight.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                int widthAdjusted = m_minimumWidth - (32 - TaskItemIconSize.Width);
                Size sizeToBeReturnd = base.MinimumSize;

                if (m_dockStyle == DockStyle.Right)
                {
                    widthAdjusted += 5;
                }

                if (sizeToBeReturnd.Width < widthAdjusted)
                {
                    sizeToBeReturnd.Width = widthAdjusted;
                }

                if (sizeToBeReturnd.Height < m_minimumHeight)
                {
                    sizeToBeReturnd.Height = m_minimumHeight;
                }
                return sizeToBeReturnd;
            }
            set
            {
                base.MinimumSize = value;
            }
        }

        /// <summary>
        /// Empty string until a dialog root node has been built.
        /// </summary>
        public string DialogRootPath
        {
            get
            {
                return null == m_dialogRootTaskNode ? string.Empty : m_dialogRootTaskNode.Path;
            }
        }
        #endregion

        /// <summary>
        /// Builds the panel for the dialog rooted at dialogRootPath, using rawNodeCollection as the
        /// sibling set in which to find it. Layout is suspended throughout, and node population is
        /// bracketed by the user-preference file push and pop. When m_hasBeenRefreshed is true, the
        /// groups, the saved active group and the first history entry are all set up here.
        /// </summary>
        public TaskToolBox(ECXDataTreeNodeCollection rawNodeCollection, string dialogRootPath)
        {
            SuspendLayout();

            Dock = DockStyle.Fill;
            m_taskItemIconSize = new Size(Session.Instance.PreferredTaskIconWidth, Session.Instance.PreferredTaskIconHeight);

            m_rawNodeCollection = rawNodeCollection;
            m_navigationHistory = new List<HistoryEntry>();
            // -1 marks the history as empty. SaveStateToHistory, called below, makes the first
            // entry index 0.
            m_currentNavigationHistoryIndex = -1;

            m_toolActivateEvent = new ToolActivatedEventHandler(TemplateSupport_ToolActivated);
            m_ignoreActivateRequests = false;
            m_shouldShowToolbar = Session.Instance.ShowNavToolsInTaskNavDialog;
            m_shouldShowMainTaskGroup = Session.Instance.ShowMainInTaskNavigation;

            m_hasBeenRefreshed = s_haveAnyBeenRefreshed;
            m_dialogRootTaskNode = null;
            m_contentRootTaskNode = null;
            m_tabRootTaskDataNode = null;

            m_mainTaskDataNodes = new List<TaskDataWrapperNode>();
            IgnoreLayoutRequest = false;

            // Subscription removed in Dispose when managed resources are released.
            TemplateExtensionManager.Instance.OnActivateTool += m_toolActivateEvent;

            SetHelpInfo(MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"),  
                        MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_TASKDIALOG"));

            // The tab control and group container must exist before any population, because
            // ConfigureControls, OnLayout and TaskItemIconSize dereference them.
            CreateCoreMemberControls();

            if (ShouldShowMainTaskGroup)
            {
                EnsureMainTaskControlsCreated();
            }

            if (ShouldShowToolbar)
            {
                EnsureToolbarControlsCreated();
            }

            ToolBoxManager.InterfaceUserPrefFilePushOpen();

            if (m_hasBeenRefreshed)
            {
                // Builds the nodes before ConfigureControls, then restores the group that was
                // active for the restored content root. With no active group, the main group falls
                // back to its default content.
                UpdateRootTaskNodesAndAffectedControls(dialogRootPath);
                ConfigureControls();
                ActivateTaskGroupByPathOrFirstValid(StateData.GetActiveGroupPath(ContentRootPath), false);
                if (null == ActiveTaskGroup)
                {
                    ConfigureMainTaskGroup(null);
                }
                // Records the restored state as the first history entry, with index 0, so Back
                // starts disabled.
                SaveStateToHistory();
            }
            else
            {
                // Without a refresh, only the dialog root node is built, which is enough to set
                // the window title.
                string useDialogRootPath = string.IsNullOrEmpty(dialogRootPath) ? "\\" : dialogRootPath;
                PopulateDialogRootTaskDataNode(useDialogRootPath);
            }

            ToolBoxManager.InterfaceUserPrefFilePopClose();

            m_minimumWidth = MINIMUM_WIDTH_32;
            m_minimumHeight = MINIMUM_HEIGHT;

            string envVarValue = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_TASKNAVIGATIONMINWIDTH");
            if (!string.IsNullOrEmpty(envVarValue))
            {
                // int.Parse throws FormatException when the variable is set to something that is
                // not an integer. The current culture decides which number formats are accepted.
                m_minimumWidth = int.Parse(envVarValue, CultureInfo.CurrentCulture);
            }

            envVarValue = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_TASKNAVIGATIONMINHEIGHT");
            if (!string.IsNullOrEmpty(envVarValue))
            {
                m_minimumHeight = int.Parse(envVarValue, CultureInfo.CurrentCulture);
            }

            // Layout is resumed without an immediate pass. The first real layout happens once the
            // panel is docked and sized.
            ResumeLayout(false);
        }

        #region Forms Overrides
        /// <summary>
        /// Only user-initiated closes clear the dialog's auto-open flag, and only when preference
        /// saving is not suppressed. Programmatic closes, such as Close(null), leave the dialog
        /// marked to reopen next session.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs args)
        {
            ControlUtilities.RecursiveSuspendLayout(this);
            if (CloseReason.UserClosing == args.CloseReason)
            {
                if (!TaskToolBoxApp.IgnoreSavingTaskDialogPreferences)
                {
                    StateData.SetDialogAutoOpenOption(StateData.GetEffectiveDialogRootPath(DialogRootPath), false);
                }
            }

            base.OnFormClosing(args);
        }

        /// <summary>
        /// The active group's path is captured before anything is torn down. When no other task
        /// dialog remains and a task was active, a "TASK ACTIVE &lt;path&gt;" keyin is queued so
        /// the host keeps that task active after the panel is gone.
        /// </summary>
        protected override void Dispose(bool alsoDisposeManagedResources)
        {
            //  possible edge cases to be considered.
            //      -   no open docments exist but the current task is one chosen interactively or by some other APP.
            //         Yikes, all we want to do is dispose since the "User" closed the dialog or someone did something via
            //         application.  First crude approach, just re-issue UI only TASK command.

            string activeTaskPath = null == ActiveTaskGroup ? null : ActiveTaskGroup.TaskData.Path;

            if (!IsDisposed)
            {
                if (alsoDisposeManagedResources)
                {
                    // Unsubscribing only when managed resources are released matches the standard
                    // Dispose(bool) pattern.
                    TemplateExtensionManager.Instance.OnActivateTool -= m_toolActivateEvent;
                }

                if (null== TaskNavigationInterface.GetFirstTaskDialog() && !string.IsNullOrEmpty(activeTaskPath))
                {
                    Session.Instance.EnqueueKeyinFromExtended(
                            string.Format("TASK ACTIVE {0:g}", activeTaskPath),
                            true,
                            Session.InputQueuePosition.Back,
                            null,
                            (Session.InputSource)Session.KeyinSource.Application,
                            false,
                            false);
                }
            }

            base.Dispose(alsoDisposeManagedResources);
        }

        /// <summary>
        /// Becoming visible makes this panel the active task dialog and reapplies the key codes.
        /// Becoming hidden changes nothing.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs args)
        {
            base.OnVisibleChanged(args);
            if (!Visible)
                return;

            SynchActiveTaskDialog(this);
        }
        #endregion

        /// <summary>
        /// Records the dock side and sets padding of 2 on the left and top and 5 on the bottom.
        /// Only right-docked panels get 2 pixels of right padding; tooltips are reset for the new
        /// position.
        /// </summary>
        public void OnDocked(Control newParent, DockStyle where)
        {
            m_dockStyle = where;

            if (DockStyle.Right == where)
            {
                Padding = new Padding(2, 2, 2, 5);
            }
            else
            {
                Padding = new Padding(2, 2, 0, 5);
            }
            m_taskGroupContainer.ResetToolTips();
        }

        public void OnDocking(Control newParent, DockStyle where)
        {
        }

        public void OnUndocking(Control newParent)
        {
        }

        /// <summary>
        /// A floating panel has no dock side and no padding.
        /// </summary>
        public void OnUndocked(Control newParent)
        {
            m_dockStyle = DockStyle.None;
            Padding = new Padding(0);
            m_taskGroupContainer.ResetToolTips();
        }

        #region IParentListener Members

        public void OnParentClosing(CancelEventArgs args)
        {
        }

        #endregion

        #region IAutoHideListener Members

        public void OnAutoHideChanging(AutoHideState autoHideState)
        {
        }

        public void OnAutoHideChanged(AutoHideState autoHideState)
        {
        }

        /// <summary>
        /// Expanding is always allowed, while collapsing is refused while PopupMenuOpened is true,
        /// so an auto-hidden panel does not slide away under its own open menu.
        /// </summary>
        public bool IsAutoHideAllowedToExpand()
        {
            return true;
        }

        public bool IsAutoHideAllowedToCollapse()
        {
            return !PopupMenuOpened;
        }

        #endregion

        /// <summary>
        /// Wheel input over the panel goes to the group container. The base handler is not called.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs args)
        {
            m_taskGroupContainer.InvokeMouseWheelEventHandler(args);
        }

        /// <summary>
        /// WM_MOUSEACTIVATE (33) arrives when a click activates the window. If this panel is not
        /// already the active task dialog, the host's active task is cleared, this panel becomes
        /// active, and its selected group's path is announced. Both keyins are queued, so the clear
        /// is processed before the set. The message always reaches the base handler.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            const int WM_MOUSEACTIVATE = 33;

            if (WM_MOUSEACTIVATE == message.Msg && this != TaskNavigationInterface.GetActiveTaskTaskDialog())
            {
                ClearActiveTaskInMainInterface();

                SynchActiveTaskDialog(this);

                TaskGroup aTaskGroup = m_taskGroupContainer.GetSelectedTaskGroup();

                if (null != aTaskGroup)
                {
                    SetActiveTaskInMainInterface(aTaskGroup.TaskData.Path);
                }
            }

            base.WndProc(ref message);
        }

        /// <summary>
        /// Stacks the children top to bottom: the optional toolbar, the tabs with a 2-pixel gap,
        /// and the optional main container at its ideal single-column height for the current width.
        /// The group container fills the rest down to the bottom padding.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs args)
        {
            int top = ClientRectangle.Top + Padding.Top;

            if (ShouldShowToolbar)
            {
                m_toolbar.Bounds = new Rectangle(0, top, this.ClientRectangle.Width, m_toolbar.Height);
                top = m_toolbar.Bottom;
            }

            m_historyTabs.Bounds = new Rectangle(0, top + 2, this.ClientRectangle.Width, m_historyTabs.Height);
            top = m_historyTabs.Bottom;

            if (ShouldShowMainTaskGroup)
            {
                int width = ClientRectangle.Width;
                int height = m_mainTaskContainer.GetIdealSingleColumnSize(width).Height;
                m_mainTaskContainer.Bounds = new Rectangle(ClientRectangle.Left, 
                    top, 
                    ClientRectangle.Width, 
                    height);
                top = m_mainTaskContainer.Bottom;
            }


            m_taskGroupContainer.Bounds = Rectangle.FromLTRB(this.ClientRectangle.Left, 
                                                             top,
                                                             this.ClientRectangle.Width, 
                                                             this.ClientRectangle.Bottom - Padding.Bottom);
        }

        /// <summary>
        /// Rebuilds the node model for dialogRootPath and restores the persisted content root and
        /// tab root, falling back to the dialog root when a saved path is not found. Groups and
        /// breadcrumb tabs are then rebuilt. If no dialog root can be built, it returns early and
        /// the controls are left as they were.
        /// </summary>
        private void UpdateRootTaskNodesAndAffectedControls(string dialogRootPath)
        {
            if (ShouldShowMainTaskGroup && null != m_mainTaskGroup)
            {
                // Clearing the main group's data makes ConfigureMainTaskGroup repopulate it,
                // because its "already showing this node" check no longer matches.
                m_mainTaskGroup.TaskData = null; // This insures we always repopulate the main in case the taskinterface has changed since last time
            }

            string useDialogRootPath = string.IsNullOrEmpty(dialogRootPath) ? "\\" : dialogRootPath;
            PopulateDialogRootTaskDataNode(useDialogRootPath);

            if (null == m_dialogRootTaskNode)
            {
                return;
            }

            m_contentRootTaskNode =
                m_dialogRootTaskNode.FindChildByPath(StateData.GetDialogRootPath(this.DialogRootPath))
                ??  m_dialogRootTaskNode;

            PopulateTaskGroups();

            // The popup tree is emptied rather than rebuilt.
            // HistoryTabs_HistoryTabPopupMenuRequested refills it on the next popup.
            if (null != m_taskTreeView)
            {
                m_taskTreeView.Nodes.Clear();
            }

            string tabRootPath = StateData.GetTabRootPath(DialogRootPath);
            m_tabRootTaskDataNode = m_dialogRootTaskNode.FindChildByPath(tabRootPath);
            if (null == m_tabRootTaskDataNode)
            {
                m_tabRootTaskDataNode = m_dialogRootTaskNode;
            }
            UpdateHistoryTabControl();
        }

        /// <summary>
        /// Activates the non-workflow group whose TaskPath equals taskPath. With lookBeyondPath, it
        /// retries with each parent path: "\\A\\B\\C" → "\\A\\B" → "\\A" → "", then stops when no
        /// backslash is left. If nothing matches, it uses the first non-workflow group the host
        /// permits; with no group at all, only the main group is reset.
        /// </summary>
        private void ActivateTaskGroupByPathOrFirstValid(string taskPath, bool lookBeyondPath)
        {
            TaskGroup taskGroup = null;
            if (!string.IsNullOrEmpty(taskPath))
            {
                string searchPath = taskPath;
                while (null == taskGroup)
                {
                    foreach (TaskGroup agroup in m_taskGroupContainer.GroupPanels)
                    {
                        if (agroup.TaskPath == searchPath &&
                            TaskGroupType.Workflow != agroup.TaskGroupType)
                        {
                            taskGroup = agroup;
                            break;
                        }
                    }

                    if (null != taskGroup || !lookBeyondPath)
                    {
                        break;
                    }
                    int lastSlashIndex = searchPath.LastIndexOf('\\');
                    if (lastSlashIndex < 0) // reached top
                    {
                        break;
                    }
                    searchPath = searchPath.Substring(0, lastSlashIndex);
                }
            }

            if (null == taskGroup)
            {
                taskGroup = FindFirstNonWorkFlowTaskGroup();
            }

            if (null != taskGroup)
            {
                // A group still in Normal state is activated through the container, whose
                // display-state events announce it. A group already in another state is announced
                // and shown in the main group directly.
                if (GroupDisplayState.Normal == taskGroup.DisplayState)
                {
                    m_taskGroupContainer.ActivateGroup(taskGroup);
                }
                else
                {
                    SetActiveTaskInMainInterface(taskGroup.TaskData.Path);
                    ConfigureMainTaskGroup(taskGroup.TaskData);
                }
            }
            else
            {
                ConfigureMainTaskGroup(null);
            }
        }

        /// <summary>
        /// Activates the group whose TaskPath equals taskPath, unless it is already selected, and
        /// returns it. It returns null when no group has that path.
        /// </summary>
        public TaskGroup ActivateTaskGroupByPath(string taskPath)
        {
            TaskGroup taskGroup = TaskGroupContainer.FindTaskGroupByTaskPath(taskPath);

            if (null != taskGroup && taskGroup != TaskGroupContainer.GetSelectedTaskGroup())
            {
                TaskGroupContainer.ActivateGroup(taskGroup);
            }

            return taskGroup;
        }

        /// <summary>
        /// Computes the main-tree path for a task relative to this dialog. The root is the content
        /// root, or the dialog root when the content root is empty, except that "\\" counts as no
        /// root. Leading backslashes are trimmed from taskPath before ToolBoxManager combines the
        /// two.
        /// </summary>
        private string GetPathForMainFromTaskPath(string taskPath)
        {
            string rootTaskPath = ContentRootPath;
            if (string.IsNullOrEmpty(rootTaskPath))
            {
                string dialogRootPath = DialogRootPath;
                if (!dialogRootPath.Equals("\\"))
                    rootTaskPath = dialogRootPath;
            }

            string useTaskPath = taskPath != null ? taskPath.TrimStart(new char[] { '\\' }) : null;
            return ToolBoxManager.GetPathForMainFromTaskPath(useTaskPath, rootTaskPath);
        }

        #region GUI helpers
        /// <summary>
        /// Styles a panel as a 2-pixel etched divider: a dark left border and a light right border
        /// of 1 pixel each, 5 pixels shorter than the toolbar host.
        /// </summary>
        private void ConfigureVerticalToolbarDivider(BorderedPanel divider, Control toolbarHost)
        {
            divider.BorderWidth = 0;
            divider.BorderLeftColor = Color.FromKnownColor(KnownColor.ControlDark);
            divider.BorderLeftWidth = 1;
            divider.BorderRightColor = Color.FromKnownColor(KnownColor.ControlLightLight);
            divider.BorderRightWidth = 1;
            divider.Margin = new Padding(3, 2, 3, 0);
            divider.SetFixedWidth(2);
#pragma warning disable 612,618
            divider.MinimumSize = divider.MinimumSize.MutateSize(null, toolbarHost.Height - 5);
#pragma warning restore 612,618
        }

        /// <summary>
        /// Icon toggles styled this way start disabled, never check themselves on click, and draw a
        /// border only on hover.
        /// </summary>
        private void ConfigureToolbarIconToggle(IconToggle iconToggle)
        {
            iconToggle.AutoCheck = false;
            iconToggle.AutoSize = true;
            iconToggle.BorderDrawOption = BorderDrawOption.OnMouseEnter;
            iconToggle.Enabled = false;
            iconToggle.Margin = new Padding(1, 0, 1, 0);
            iconToggle.ShowButtonText = false;
        }
        #endregion

        #region GUI Creation helpers
        /// <summary>
        /// Creates the tab control and group container that every configuration needs. Tab size
        /// changes trigger layout only once the handle exists and the panel is visible, because
        /// layout before that point would be discarded.
        /// </summary>
        private void CreateCoreMemberControls()
        {
            m_historyTabs = new Bentley.UI.Controls.WinForms.HistoryTab.HistoryTabControl<TabHistoryEntry>();
            m_historyTabs.HistoryTabClicked += new HistoryTabClickedDelegate<TabHistoryEntry>(HistoryTabs_HistoryTabClicked);
            m_historyTabs.HistoryTabPopupMenuRequested += new HistoryTabPopupMenuRequestedDelegate<TabHistoryEntry>(HistoryTabs_HistoryTabPopupMenuRequested);
            m_historyTabs.TabMinimumWidth = 60;
            m_historyTabs.Text = "m_historyTabs";
            m_historyTabs.SizeChanged += new EventHandler(delegate(Object sender, EventArgs args)
                {
                    // Checks the handle and visibility before asking for a layout pass.
                    if (IsHandleCreated && Visible)
                    {
                        PerformLayout(m_historyTabs, "Bounds");
                    }
                });

            m_taskGroupContainer = new TaskGroupContainer();
            m_taskGroupContainer.GroupPanelDisplayStateChanging
                += new GroupDisplayStateChangingDelegate(TaskGroupContainer_GroupPanelDisplayStateChanging);

            m_taskGroupContainer.GroupPanelDisplayStateChanged
                += new GroupDisplayStateChangedDelegate(TaskGroupContainer_GroupPanelDisplayStateChanged);

            m_taskGroupContainer.Text = "m_taskGroupContainer";
        }

        /// <summary>
        /// Creates the main group and its container if they are missing, then forces the group
        /// expanded, applies the icon size and title, hooks right-click and size handlers, and adds
        /// it to the container. A size change of the main group re-runs layout because OnLayout
        /// sizes the main container from its content.
        /// </summary>
        private void EnsureMainTaskControlsCreated()
        {
            if (null == m_mainTaskGroup)
            {
                m_mainTaskGroup = new TaskGroup();
                m_mainTaskGroup.AutoSize = true; //HACK: The next control (task group content) will not size properly w/o this.
                m_mainTaskGroup.ContentPanel.AutoSize = true;
                m_mainTaskGroup.TaskGroupType = TaskGroupType.Main;
                m_mainTaskGroup.Text = "m_mainTaskGroup";
            }


            m_mainTaskGroup.DisplayState = GroupDisplayState.Expanded;
            m_mainTaskGroup.TaskItemIconSize = TaskItemIconSize;
            m_mainTaskGroup.Title = TaskToolBoxApp.GetLocalizedString("MainTaskGroupTitle");
            m_mainTaskGroup.ContentPanel.MouseUp += new MouseEventHandler(MainTaskGroupContentPanel_MouseUp);
            m_mainTaskGroup.SizeChanged += new EventHandler(delegate(Object sender, EventArgs args)
                {
                    PerformLayout();
                });

            if (null == m_mainTaskContainer)
            {
                m_mainTaskContainer = new TaskGroupContainer();
            }
            m_mainTaskContainer.AutoSize = true;
            m_mainTaskContainer.Padding = new Padding(2, 4, 2, 2);
            m_mainTaskContainer.Text = "m_mainTaskContainer";
            m_mainTaskContainer.AddTaskGroup(m_mainTaskGroup, false);
        }

        /// <summary>
        /// DisposeAndNullControl leaves both fields null, so the null checks in
        /// EnsureMainTaskControlsCreated and ConfigureMainTaskGroup rebuild or skip correctly.
        /// </summary>
        private void DisposeMainTaskControls()
        {
            ControlUtilities.DisposeAndNullControl<TaskGroup>(ref m_mainTaskGroup);
            ControlUtilities.DisposeAndNullControl<TaskGroupContainer>(ref m_mainTaskContainer);
        }

        /// <summary>
        /// Builds the back, forward and home toolbar once. Button enabled states are set afterwards
        /// by UpdateNavigationControlEnabledStates, from the history index and the roots.
        /// </summary>
        private void EnsureToolbarControlsCreated()
        {
            Size toolbarIconSizeBase = new Size(16, 16);

            if (null == m_toolbar)
            {
                m_toolbar = new ToolBoxToolStrip();

                m_navigatePreviousButton = new ToolStripSplitButton();
                m_navigatePreviousButton.Image = TaskToolBoxApp.GetIconBitmapByName("PreviousItem", toolbarIconSizeBase);
                m_navigatePreviousButton.ToolTipText = Properties.Resources.TOOLTIP_PreviousTaskRoot;
                m_navigatePreviousButton.ButtonClick += NavigatePrevious_Click;
                m_navigatePreviousButton.DropDownOpening += new EventHandler(NavigatePrevious_DropDownOpening);

                m_navigateNextButton = new ToolStripSplitButton();
                m_navigateNextButton.Image = TaskToolBoxApp.GetIconBitmapByName("NextItem", toolbarIconSizeBase);
                m_navigateNextButton.ToolTipText = Properties.Resources.TOOLTIP_NextTaskRoot;
                m_navigateNextButton.ButtonClick += NavigateNext_Click;
                m_navigateNextButton.DropDownOpening += new EventHandler(NavigateNext_DropDownOpening);

                m_navigateHomeButton = new ToolStripButton();
                m_navigateHomeButton.Image = TaskToolBoxApp.GetIconBitmapByName("Home", toolbarIconSizeBase);
                m_navigateHomeButton.ToolTipText = Properties.Resources.TOOLTIP_GoToDialogRoot;
                m_navigateHomeButton.Click += NavigateHome_Click;

                m_toolbar.Items.AddRange(new ToolStripItem[] { m_navigatePreviousButton,
                                                           m_navigateNextButton,
                                                           new ToolStripSeparator(),
                                                           m_navigateHomeButton});
            }
        }

        /// <summary>
        /// The buttons belong to the disposed tool strip, so their fields are cleared with it.
        /// UpdateNavigationControlEnabledStates returns early while the toolbar is hidden, so the
        /// null buttons are not touched.
        /// </summary>
        private void DisposeToolbarControls()
        {
            ControlUtilities.DisposeAndNullControl<ToolStrip>(ref m_toolbar);
            m_navigatePreviousButton = null;
            m_navigateNextButton = null;
            m_navigateHomeButton = null;
        }

        /// <summary>
        /// Rebuilds the child list from the show flags. The optional controls must exist whenever
        /// their flag is true, which the property setters ensure by creating them first.
        /// </summary>
        private void ConfigureControls()
        {
            Controls.Clear();
            if (ShouldShowToolbar)
            {
                Controls.Add(m_toolbar);
            }
            Controls.Add(m_historyTabs);
            if (ShouldShowMainTaskGroup)
            {
                Controls.Add(m_mainTaskContainer);
            }
            Controls.Add(m_taskGroupContainer);
        }
        #endregion

        #region Navigation methods
        /// <summary>
        /// Moves one entry back. For example, with 3 entries at index 2, the target is index 1.
        /// Out-of-range targets do nothing, and GotoHistoryEntry moves the index only if the host
        /// accepts the change.
        /// </summary>
        public void NavigatePrevious()
        {
            int targetIndex = m_currentNavigationHistoryIndex - 1;
            if (targetIndex < 0 || targetIndex >= m_navigationHistory.Count)
                return;

            GotoHistoryEntry(m_navigationHistory[targetIndex], HistoryState.GoingBack);
        }

        /// <summary>
        /// Moves one entry forward under the same bounds rule. For example, with 3 entries at index
        /// 2, the target 3 is out of range and nothing happens.
        /// </summary>
        public void NavigateNext()
        {
            int targetIndex = m_currentNavigationHistoryIndex + 1;
            if (targetIndex < 0 || targetIndex >= m_navigationHistory.Count)
                return;
            GotoHistoryEntry(m_navigationHistory[targetIndex], HistoryState.GoingForward);
        }

        /// <summary>
        /// Returns the first group, in container order, whose data is not a workflow and to which
        /// the host allows switching.
        /// </summary>
        private TaskGroup FindFirstNonWorkFlowTaskGroup()
        {
            foreach (TaskGroup agroup in TaskGroupContainer.GroupPanels)
            {
                if (agroup.TaskData.IsWorkflow)
                    continue;

                if (CanActivateTask(agroup.TaskPath))
                {
                    return agroup;
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the groups from the current dialog root and reactivates taskPathToActivate, or
        /// the currently active group's path when that is null, falling back through parent paths.
        /// The host's active task is cleared first, so the reactivation announces a fresh value.
        /// The user-preference file stays pushed for the whole rebuild, and the panel ends as the
        /// active dialog.
        /// </summary>
        public void RefreshTaskGroups(bool setFocusToHome, string taskPathToActivate)
        {
            ToolBoxManager.InterfaceUserPrefFilePushOpen();
            ControlUtilities.RecursiveSuspendLayout(this);
            ClearActiveTaskInMainInterface();

            string activeTask = taskPathToActivate;
            if (activeTask == null && ActiveTaskGroup != null)
            {
                activeTask = ActiveTaskGroup.TaskPath;
            }
            UpdateRootTaskNodesAndAffectedControls(this.DialogRootPath);
            // Layout is resumed without a pass, and then PerformLayout forces one explicitly
            // before the group is reactivated.
            ControlUtilities.RecursiveResumeLayout(this, false);

            //  Belt and suspenders for issue where activated tasks in main toolbox are assumed to be reflected properly on the tasktoolboxes.
            //  Even with issuing the suspend/resume layout it doesn't appear to completely solve some issues with how the TaskInterface side 
            //  handles the reload event.

            PerformLayout(); 

            ActivateTaskGroupByPathOrFirstValid(activeTask, true);

            ToolBoxManager.InterfaceUserPrefFilePopClose();
            
            if (setFocusToHome)
            {
                mdlDialog_setFocusToHome();
            }

            SynchActiveTaskDialog(this); 
        }

        /// <summary>
        /// A container item without Shift opens the browser popup of its children at the mouse, if
        /// that popup has any items. A tool item, or any item with Shift held, activates the item's
        /// tool directly.
        /// </summary>
        public void ActivateTaskItem(TaskItem taskItem, bool isShiftKeyPressed)
        {
            // Check SHIFT key to see whether to expands the tool sub-tasks or return 
            // if the tool not a task branch or has no sub-children.
            if (taskItem.ParentTaskData.ContainsRawChildren && !isShiftKeyPressed)
            {
                ToolContextMenuStrip toolPopup = CreateTaskItemBrowserPopupMenu(taskItem.ParentTaskData);
                if (null != toolPopup)
                {
                    toolPopup.Show(Control.MousePosition);
                }
            }
            else
            {
                taskItem.TaskData.Activate();
            }
        }

        /// <summary>
        /// Rebuilds the breadcrumb by walking parents from the content root up to the tab root's
        /// depth and pushing each at the head, so the tabs read from the tab root to the content
        /// root. With the tab root at depth 1 and the content root at depth 3, three tabs are
        /// pushed and the depth-1 tab is flagged as the root. A content root shallower than the tab
        /// root yields no tabs.
        /// </summary>
        private void UpdateHistoryTabControl()
        {
            SuspendLayout();
            m_historyTabs.PopHistoryEntries();
            for (TaskDataWrapperNode currentNode = m_contentRootTaskNode;
                    null != currentNode && currentNode.Depth >= m_tabRootTaskDataNode.Depth;
                    currentNode = currentNode.Parent)
            {
                m_historyTabs.PushHistoryEntryAtHead(new TabHistoryEntry(currentNode, currentNode.Depth == m_tabRootTaskDataNode.Depth));
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Back is enabled when the index is above 0, Next when the index is below count - 1, and
        /// Home when the content root differs from the dialog root. For example, with 3 entries at
        /// index 0, Back is disabled and Next enabled.
        /// </summary>
        private void UpdateNavigationControlEnabledStates()
        {
            if (!ShouldShowToolbar)
                return;

            m_navigatePreviousButton.Enabled = 0 < m_navigationHistory.Count && 0 < m_currentNavigationHistoryIndex;
            m_navigateNextButton.Enabled = 0 < m_navigationHistory.Count && m_currentNavigationHistoryIndex < m_navigationHistory.Count - 1;
            m_navigateHomeButton.Enabled = !m_contentRootTaskNode.Equals(m_dialogRootTaskNode);
        }

        /// <summary>
        /// Applies a history entry's tab root and content root, and moves the index one step in the
        /// given direction. If the host refuses the content change, both the tab root and the index
        /// are restored. ChangeContentRoot is passed false, so navigating through history never
        /// adds entries.
        /// </summary>
        private void GotoHistoryEntry(HistoryEntry historyEntry, HistoryState historyState)
        {
            TaskDataWrapperNode oldTabRoot = TabRootTaskDataNode;

            TabRootTaskDataNode = historyEntry.TabRoot;
            if (HistoryState.GoingBack == historyState)
            {
                m_currentNavigationHistoryIndex -= 1;
            }
            else if (HistoryState.GoingForward == historyState)
            {
                m_currentNavigationHistoryIndex += 1;
            }

            if (!ChangeContentRoot(historyEntry.ContentRoot, false))
            {
                // the move was invalid, so don't change anything.
                TabRootTaskDataNode = oldTabRoot;
                if (HistoryState.GoingBack == historyState)
                {
                    m_currentNavigationHistoryIndex += 1;
                }
                else if (HistoryState.GoingForward == historyState)
                {
                    m_currentNavigationHistoryIndex -= 1;
                }
                return;
            }
            UpdateNavigationControlEnabledStates();
        }

        /// <summary>
        /// Records the current (tab root, content root) pair. An identical current entry is left
        /// alone. A changed tab root with the same content updates the current entry in place.
        /// Otherwise the entries after the index are dropped before appending: [A,B,C] at index 0
        /// plus D gives [A,D] at index 1.
        /// </summary>
        private void SaveStateToHistory()
        {
            bool doAdd = true;
            if (m_currentNavigationHistoryIndex >= 0)
            {
                if (m_contentRootTaskNode.Equals(m_navigationHistory[m_currentNavigationHistoryIndex].ContentRoot)
                    && m_tabRootTaskDataNode.Equals(m_navigationHistory[m_currentNavigationHistoryIndex].TabRoot))
                {
                    return;
                }

                if (m_contentRootTaskNode.Equals(m_navigationHistory[m_currentNavigationHistoryIndex].ContentRoot)
                    && !m_tabRootTaskDataNode.Equals(m_navigationHistory[m_currentNavigationHistoryIndex].TabRoot))
                {
                    // if the content root is the same, but the tab-root has changed, 
                    //  update it on the most recent entry, and don't add new entry.
                    m_navigationHistory[m_currentNavigationHistoryIndex].TabRoot = m_tabRootTaskDataNode;
                    doAdd = false;
                }
            }

            if (doAdd)
            {
                if (m_currentNavigationHistoryIndex >= 0 && m_currentNavigationHistoryIndex != (m_navigationHistory.Count - 1))
                {
                    //  This branch will remove all history that is more recent that the current entry so we don't retain that dangling
                    //  history when the user branches from some other historic page.
                    m_navigationHistory.RemoveRange(m_currentNavigationHistoryIndex + 1,
                                m_navigationHistory.Count - m_currentNavigationHistoryIndex - 1);
                }
                m_navigationHistory.Add(new HistoryEntry(m_tabRootTaskDataNode, m_contentRootTaskNode));
                m_currentNavigationHistoryIndex = m_navigationHistory.Count - 1;
                UpdateNavigationControlEnabledStates();
            }
        }

        /// <summary>
        /// Shows a menu with one item per group in container order, each with a mnemonic derived
        /// from its index. Clicking an item activates the group whose path is stored in the item's
        /// Tag. While the menu is open, auto-hide collapse is refused.
        /// </summary>
        public void ShowTaskPickerMenu()
        {
            Size menuIconSize = new Size(Session.Instance.PreferredIconWidth, Session.Instance.PreferredIconHeight);
            ToolContextMenuStrip toolBoxMenu = new ToolContextMenuStrip(true);
            for (int i = 0; i < TaskGroupContainer.GroupPanels.Count; ++i)
            {
                TaskGroup taskGroup = (TaskGroup)TaskGroupContainer.GroupPanels[i];

                ToolMenuStripItem menuItem = new ToolMenuStripItem();
                menuItem.CustomMnemonic = IconUtils.GetCustomMnemonics(i);
                menuItem.ParentRootMenu = toolBoxMenu;
                menuItem.Tag = taskGroup.TaskData;
                menuItem.Image =  taskGroup.TaskData.GetIcon(new Size(Session.Instance.PreferredIconWidth, Session.Instance.PreferredIconHeight));
                menuItem.Text = taskGroup.TaskData.DisplayText;
                menuItem.Click += (sender, args) => ActivateTaskGroupByPath(((TaskDataWrapperNode)((ToolMenuStripItem)sender).Tag).Path);
                toolBoxMenu.Items.Add(menuItem);
            }

            toolBoxMenu.Opening += delegate(object sender, CancelEventArgs args) { PopupMenuOpened = true; };
            toolBoxMenu.Closed += delegate(object sender, ToolStripDropDownClosedEventArgs args) { PopupMenuOpened = false; };
            toolBoxMenu.Show(Control.MousePosition);
        }

        /// <summary>
        /// Shows the browser popup of the active group's children at the mouse. It does nothing
        /// when no group is active or the popup would be empty.
        /// </summary>
        public void ShowTaskChildrenPickerMenu()
        {
            TaskGroup aTaskGroup = ActiveTaskGroup;
            if (null == aTaskGroup)
            {
                return;
            }

            ToolContextMenuStrip toolBoxMenu = CreateTaskItemBrowserPopupMenu(aTaskGroup.TaskData);

            if (null != toolBoxMenu)
            {
                toolBoxMenu.Show(Control.MousePosition);
            }
        }

        /// <summary>
        /// Same as ShowTaskChildrenPickerMenu, but for the main group. It does nothing while the
        /// main group is hidden, because its field is then null.
        /// </summary>
        public void ShowMainTaskChildrenPickerMenu()
        {
            TaskGroup mainTaskGroup = m_mainTaskGroup;

            if (null == mainTaskGroup)
            {
                return;
            }

            ToolContextMenuStrip toolBoxMenu = CreateTaskItemBrowserPopupMenu(mainTaskGroup.TaskData);

            if (null != toolBoxMenu)
            {
                toolBoxMenu.Show(Control.MousePosition);
            }
        }
        #endregion

        #region Task Path Changed helpers
        /// <summary>
        /// Queues a keyin at the back of the input queue telling the host that no task is active.
        /// Because it is queued, the change takes effect after the current handler returns, in
        /// order with any later set.
        /// </summary>
        private void ClearActiveTaskInMainInterface()
        {
            Session.Instance.EnqueueKeyinFromExtended(
                "task sendtaskchangedasync",
                true,
                Session.InputQueuePosition.Back,
                null,
                (Session.InputSource)Session.KeyinSource.Application,
                false,
                true);
        }

        /// <summary>
        /// Queues the same keyin with the quoted task path, announcing that task as active.
        /// </summary>
        private void SetActiveTaskInMainInterface(string newTaskPath)
        {
            Session.Instance.EnqueueKeyinFromExtended(
                string.Format("task sendtaskchangedasync \"{0:g}\"", newTaskPath),
                true,
                Session.InputQueuePosition.Back,
                null,
                (Session.InputSource)Session.KeyinSource.Application,
                false,
                true);
        }
        #endregion

        #region TaskGroup content helpers
        /// <summary>
        /// Fills the group's items without clearing existing ones, so a group that already has
        /// items is left unchanged.
        /// </summary>
        private void PopulateTaskGroupControls(TaskGroup taskGroup)
        {
            PopulateTaskGroupControls(taskGroup, false);
        }

        /// <summary>
        /// Items are built only when the group is empty, optionally after clearing it. The work
        /// runs inside a task-item transaction and with the user-preference file pushed. Clearing
        /// first forces the main group to reflect a new task.
        /// </summary>
        private void PopulateTaskGroupControls(TaskGroup taskGroup, bool clearFirst)
        {
            ToolBoxManager.InterfaceUserPrefFilePushOpen();
            taskGroup.BeginTaskItemTransaction();
            {
                if (clearFirst)
                {
                    taskGroup.TaskItems.Clear(true);
                }
                if (0 == taskGroup.TaskItems.Count)
                {
                    List<TaskItem> builtTaskItems = PopulateTaskGroupControls(taskGroup.TaskData, taskGroup);
                    foreach (TaskItem aTaskItem in builtTaskItems)
                    {
                        taskGroup.TaskItems.Add(aTaskItem);
                    }
                }
            }
            taskGroup.EndTaskItemTransaction();
            ToolBoxManager.InterfaceUserPrefFilePopClose();
        }

        /// <summary>
        /// Populates the node's children to the default depth and creates one item per child that
        /// leads to a tool. Children with no reachable tool are skipped, so the result can be
        /// shorter than Children.
        /// </summary>
        private List<TaskItem> PopulateTaskGroupControls(TaskDataWrapperNode rootNode, TaskGroup parentTaskGroup)
        {
            List<TaskItem> taskItems = new List<TaskItem>();

            rootNode.PopulateChildTaskDataNodes(0); // 0 for depth means we use default number drilled down.

            for (int i = 0; i < rootNode.Children.Count; ++i)
            {
                TaskItem childTaskItem = CreateTaskItemFromTaskDataNode(rootNode.Children[i], parentTaskGroup);

                if (null == childTaskItem)
                    continue;
                taskItems.Add(childTaskItem);
            }
            return taskItems;
        }

        /// <summary>
        /// Creates an item that shows the first tool found under taskDataNode, with taskDataNode
        /// kept as its parent data. A container item supports a popup menu and fills its child
        /// items only when asked, through PopulatingTaskItemChildren. It returns null when the node
        /// leads to no tool.
        /// </summary>
        private TaskItem CreateTaskItemFromTaskDataNode(TaskDataWrapperNode taskDataNode, TaskGroup parentTaskGroup)
        {
            TaskDataWrapperNode firstToolNode = FindFirstTool(taskDataNode);

            if (null == firstToolNode)
            {
                return null;
            }

            TaskItem childTaskItem;
            childTaskItem = new TaskItem(TaskItemIconSize);
            childTaskItem.SuspendLayout();
            {
                childTaskItem.AllowClickThrough = true;
                childTaskItem.MouseClick += new MouseEventHandler(TaskItem_MouseClick);
                childTaskItem.MouseEnter += new EventHandler(TaskItem_MouseEnter);
                childTaskItem.MouseLeave += new EventHandler(TaskItem_MouseLeave);
                childTaskItem.ParentTaskData = taskDataNode;
                childTaskItem.ParentTaskGroup = parentTaskGroup;
                childTaskItem.PopupMenuRequested += new Bentley.UI.Controls.WinForms.PopupMenuRequested(TaskItem_PopupMenuRequested);
                childTaskItem.TaskData = firstToolNode;
                childTaskItem.ToggleStateChanged += new EventHandler(TaskItem_ToggleStateChanged);
                childTaskItem.SupportsPopupMenu = taskDataNode.ContainsRawChildren;
                childTaskItem.PopulatingTaskItemChildren += new PopulatingTaskItemChildren(delegate(TaskItem sender, PopulatingTaskItemChildrenEventArgs args)
                    {
                        //HACK:  the population of the new child nodes via TaskDataWrapperNodeGUIHelper.PopulateStandardChildren will use task
                        //       handles for each node being created.  We have seen some problems with apps that require the settings (task handles)
                        //       to get reloaded each time we run through here.

                        sender.ParentTaskData.PopulateChildTaskDataNodes(0); // 0 for depth means we use default number drilled down.
                        // The handler repopulates the parent data each time it runs. If the node
                        // turns out to be a plain tool, it yields one item for itself; otherwise
                        // it yields one item per child, as PopulateTaskGroupControls does.
                        if (!sender.ParentTaskData.ContainsRawChildren)
                        {
                            TaskItem childTaskItem2 = CreateTaskItemFromTaskDataNode(sender.ParentTaskData, parentTaskGroup);
                            if (null != childTaskItem2)
                            {
                                sender.ChildTaskItems.Add(childTaskItem2);
                            }
                        }
                        else
                        {
                            sender.ChildTaskItems.AddRange(PopulateTaskGroupControls(sender.ParentTaskData, parentTaskGroup));
                        }
                    }
                    );
            }

            childTaskItem.ResumeLayout();
            return childTaskItem;
        }

        /// <summary>
        /// Refills the popup tree from the dialog root, but only once the tree view has been
        /// created.
        /// </summary>
        private void PopulateRootTreeView()
        {
            if (null == m_taskTreeView)
            {
                return;
            }
            m_taskTreeView.Nodes.Clear();
            m_taskTreeView.Nodes.Add(CreateAndPopulateTreeNodeRecursive(m_dialogRootTaskNode));
        }

        /// <summary>
        /// Returns the main-group wrapper for a task. The task path is mapped to a main-tree node,
        /// and an existing wrapper for that node is reused from m_mainTaskDataNodes; otherwise a
        /// new one is built from the node's effective container, flagged as coming from main tasks,
        /// and cached. It returns null when no effective container exists.
        /// </summary>
        internal TaskDataWrapperNode GetMainTaskDataNodeForTask(string taskPath)
        {
            string taskPathForMain = GetPathForMainFromTaskPath(taskPath);

            ECXDataTreeNode rootDataNode = GetRootDataNodeForMainTask(taskPathForMain);

            foreach (TaskDataWrapperNode node in m_mainTaskDataNodes)
            {
                if (node.RepresentsDataTreeNode(rootDataNode))
                {
                    return node;
                }
            }
            TaskDataWrapperNode returnNode = null;
            ECXDataTreeNode effectiveTaskDataNode = ToolBoxManager.GetEffectiveTaskContainerNode(rootDataNode, null);

            if (null == effectiveTaskDataNode)
            {
                return null;
            }

            returnNode = TaskDataWrapperNode.Create(effectiveTaskDataNode);
            if (null != returnNode)
            {
                returnNode.IsFromMainTasks = true;
                m_mainTaskDataNodes.Add(returnNode);
            }

            return returnNode;
        }
        #endregion

        #region TaskDataWrapperNode/root helpers
        /// <summary>
        /// Builds m_dialogRootTaskNode and sets the window title. A non-root path is looked up in
        /// the raw collection; when absent, the collection's first node is used instead, and its
        /// effective container is wrapped and populated to full depth. If no node results, a
        /// single-node collection is wrapped directly, and a larger one gets a synthetic all-tasks
        /// node holding every top-level node.
        /// </summary>
        private void PopulateDialogRootTaskDataNode(string dialogRootPath)
        {
            m_dialogRootTaskNode = null;
            if (null == m_rawNodeCollection)
            {
                //  The only time we won't already be set is when we are first loading the dialog for the app.
                ReloadRawNodeCollection();
            }
            if ("\\" != dialogRootPath)
            {
                ECXDataTreeNode rootNode = m_rawNodeCollection.FindNodeByPath(dialogRootPath.TrimStart(new char[] { '\\' }));
                if (null == rootNode)
                {
                    rootNode = m_rawNodeCollection[0];
                    dialogRootPath = "\\";
                }

                m_dialogRootTaskNode = TaskDataWrapperNode.Create(ToolBoxManager.GetEffectiveTaskContainerNode(rootNode, null));
                if (null != m_dialogRootTaskNode)
                {
                    m_dialogRootTaskNode.PopulateChildTaskDataNodes(NodeType.ToolContainer, int.MaxValue);
                }
            }

            if (null == m_dialogRootTaskNode)
            {
                if (1 == m_rawNodeCollection.Count)
                {
                    m_dialogRootTaskNode = TaskDataWrapperNode.Create(m_rawNodeCollection[0]);
                    if (null == m_dialogRootTaskNode)
                    {
                        // A failed wrap returns early, leaving the dialog root null and the title
                        // unchanged. UpdateRootTaskNodesAndAffectedControls checks for that null.
                        return;
                    }
                    m_dialogRootTaskNode.PopulateChildTaskDataNodes(NodeType.ToolContainer, int.MaxValue);
                }
                else
                {
                    m_dialogRootTaskNode = new AllTasksDataWrapperNode();
                    TaskDataWrapperNode.PopulateTaskDataNodes(m_rawNodeCollection, m_dialogRootTaskNode.Children,
                        m_dialogRootTaskNode, NodeType.ToolContainer, int.MaxValue);
                }
            }

            this.Text = m_dialogRootTaskNode.DisplayText;
        }

        /// <summary>
        /// Creates a group for a task node and hooks the content right-click, header double-click
        /// and header right-click handlers. A workflow node becomes a Workflow group. The node's
        /// default layout mode applies only when no saved mode exists. leaveLayoutSuspended lets
        /// the caller resume layout for the whole container at once.
        /// </summary>
        private TaskGroup CreateTaskGroupForTaskDataNode(TaskDataWrapperNode taskDataNode, bool leaveLayoutSuspended)
        {
            TaskGroup taskGroup = new TaskGroup();
            taskGroup.SuspendLayout();

            taskGroup.ContentPanel.MouseUp += new MouseEventHandler(TaskGroup_Contents_MouseUp);
            taskGroup.Header.GroupHeaderClick += new HeaderClickDelegate(TaskGroup_Header_Click);
            taskGroup.Header.MouseUp += new MouseEventHandler(TaskGroup_Header_RealClick);
            taskGroup.TaskGroupType = taskDataNode.IsWorkflow ? TaskGroupType.Workflow : TaskGroupType.Normal;
            taskGroup.TaskItemIconSize = TaskItemIconSize;
            taskGroup.TaskData = taskDataNode;
            if (!taskGroup.HasSavedTaskLayoutMode)
            {
                taskGroup.SetNonPersistedTaskLayoutMode(taskDataNode.DefaultLayoutMode);
            }
            if (!leaveLayoutSuspended)
            {
                taskGroup.ResumeLayout();
            }
            return taskGroup;
        }

        /// <summary>
        /// Rebuilds the groups from the content root. A workflow content root gets one group per
        /// child, and those groups are filled on first expansion by the display-state handler. Any
        /// other content root gets a single group for itself, filled immediately, and the main
        /// group follows it.
        /// </summary>
        private void PopulateTaskGroups()
        {
            ControlUtilities.RecursiveSuspendLayout(m_taskGroupContainer);
            m_taskGroupContainer.RemoveAllGroups();

            // The dialog root was already populated to full depth when it was built, so only a
            // different content root needs populating here, to the default depth.
            if (m_contentRootTaskNode != m_dialogRootTaskNode)
            {
                m_contentRootTaskNode.PopulateChildTaskDataNodes(NodeType.ToolContainer, 0); //0 causes depths default reached.
            }
            TaskGroup theGroup;
            if (m_contentRootTaskNode.IsWorkflow)
            {
                foreach (TaskDataWrapperNode childNode in m_contentRootTaskNode.Children)
                {
                    this.m_taskGroupContainer.AddTaskGroup(CreateTaskGroupForTaskDataNode(childNode, true), true);
                }
            }
            else
            {
                theGroup = CreateTaskGroupForTaskDataNode(m_contentRootTaskNode, true);
                this.PopulateTaskGroupControls(theGroup);
                this.ConfigureMainTaskGroup(theGroup.TaskData);
                m_taskGroupContainer.AddTaskGroup(theGroup, false);
            }
            ControlUtilities.RecursiveResumeLayout(this.m_taskGroupContainer);
        }

        /// <summary>
        /// Points the main group at the main-tree node matching the given task, or the default when
        /// the task is null. It skips the work when the main group is hidden, no main node exists,
        /// or the group already shows that node. Otherwise it repopulates the items with a clear
        /// and reapplies key codes.
        /// </summary>
        private void ConfigureMainTaskGroup(TaskDataWrapperNode taskDataNode)
        {
            if (null == m_mainTaskGroup)
                return;

            TaskDataWrapperNode mainTaskDataNode = GetMainTaskDataNodeForTask(taskDataNode == null ? null : taskDataNode.Path);
            if (null == mainTaskDataNode)
                return;

            if (null != m_mainTaskGroup.TaskData && m_mainTaskGroup.TaskData.RepresentsDataTreeNode(mainTaskDataNode.DataNode))
                return;

            ToolBoxManager.InterfaceUserPrefFilePushOpen();
            mainTaskDataNode.PopulateChildTaskDataNodes(0);
            m_mainTaskGroup.TaskData = mainTaskDataNode;
            if (!m_mainTaskGroup.HasSavedTaskLayoutMode)
            {
                m_mainTaskGroup.SetNonPersistedTaskLayoutMode(mainTaskDataNode.DefaultLayoutMode);
            }
            this.PopulateTaskGroupControls(m_mainTaskGroup, true);
            TaskToolBoxApp.Instance.TaskNavigationInterface.ApplyTaskNavigationKeyCodes();
            ToolBoxManager.InterfaceUserPrefFilePopClose();
        }
        #endregion

        #region ContextMenu helpers
        /// <summary>
        /// Builds a popup of the node's children. It returns null when the popup would have no
        /// items. While the popup is open, auto-hide collapse and left-click activation are
        /// suppressed; closing it clears both flags and sends the native leave event.
        /// </summary>
        private ToolContextMenuStrip CreateTaskItemBrowserPopupMenu(TaskDataWrapperNode rootTaskDataNode)
        {
            Size menuIconSize = new Size(Session.Instance.PreferredIconWidth, Session.Instance.PreferredIconHeight);
            ToolContextMenuStrip toolBoxMenu = ToolContextMenuStrip.CreateFromDataNode(rootTaskDataNode.DataNode, true);

            if (null == toolBoxMenu || 0 == toolBoxMenu.Items.Count)
            {
                return null;
            }

            toolBoxMenu.Opening += delegate(object sender, CancelEventArgs args) { PopupMenuOpened = true; m_ignoreActivateRequests = true; };
            toolBoxMenu.Closed +=
                delegate(object sender, ToolStripDropDownClosedEventArgs args)
                {
                    m_ignoreActivateRequests = false;
                    PopupMenuOpened = false;
                    ustnmdl_taskNavigationMouse(TASKNAVIGATIONMOUSEEVENT_ActiveToolLeave, 0, 0, 0, BOOLINT_FALSE, 0);
                };

            return toolBoxMenu;
        }

        /// <summary>
        /// Builds the context menu for a group or item. It offers setting newContentRootNode as the
        /// content root, clearing the dialog root, a layout-mode submenu with "apply to all",
        /// opening the target as a toolbox or a new dialog, settings toggles and show/hide choices.
        /// Disabled entries carry a tooltip giving the reason, and separators appear only between
        /// sections that are present.
        /// </summary>
        private ToolContextMenuStrip CreateContextMenu(TaskDataWrapperNode newContentRootNode, TaskGroup affectedTaskGroup, TaskDataWrapperNode showHideRootNode)
        {
            ToolContextMenuStrip toolBoxMenu = new ToolContextMenuStrip(false);

            ToolMenuStripItem setContentRoot = null;
            if (null != newContentRootNode)
            {
                setContentRoot = new ToolMenuStripItem();
                // Enabled only outside the main group, for a node that may be a content root and
                // is not already the content root.
                setContentRoot.Enabled = TaskGroupType.Main != affectedTaskGroup.TaskGroupType
                                            && null != newContentRootNode
                                            && newContentRootNode.CanBeContentRoot
                                            && !newContentRootNode.Equals(m_contentRootTaskNode);
                setContentRoot.Image = null;
                setContentRoot.Text = null == newContentRootNode ? string.Empty
                    : string.Format(CultureInfo.CurrentCulture, Properties.Resources.MENU_SetAsRoot,
                                TaskDataWrapperNode.GetMenuDiplayText(newContentRootNode.DisplayText));
                setContentRoot.Tag = newContentRootNode;
                if (setContentRoot.Enabled)
                {
                    setContentRoot.Click += delegate(Object sender, EventArgs args) { ChangeContentRoot((TaskDataWrapperNode)((ToolMenuStripItem)sender).Tag, true); };
                }
                else if (TaskGroupType.Main == affectedTaskGroup.TaskGroupType)
                {
                    setContentRoot.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotSetRootBecauseMainTask;
                }
                else
                {
                    setContentRoot.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotSetRootBecauseInvalid;
                }
            }

            //
            //  Conditional child to establish or remove the root for this dialog.
            // 
            ToolMenuStripItem clearDialogRoot = new ToolMenuStripItem();
            // Enabled only when the content differs from the dialog root. The click goes through
            // SetRootPath, which resets both the tab root and the content root to the dialog root
            // on the active dialog.
            clearDialogRoot.Enabled = m_contentRootTaskNode != m_dialogRootTaskNode;
            clearDialogRoot.Text = Properties.Resources.MENU_ClearRootPath;
            if (clearDialogRoot.Enabled)
            {
                clearDialogRoot.Click +=
                    delegate { SetRootPath(m_dialogRootTaskNode.Path); };
                    
            }
            else
            {
                clearDialogRoot.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotClearRootBecauseAlreadyCleared;
            }

            ToolMenuStripItem viewMode = new ToolMenuStripItem();
            viewMode.Enabled = null != affectedTaskGroup;
            viewMode.Text = Properties.Resources.MENU_ViewMode_SubMenuLabel;

            ToolMenuStripItem viewIcon = new ToolMenuStripItem();
            // With no group, every mode shows as checked and no handler is attached. Otherwise
            // only the group's current mode is checked, and choosing it does nothing.
            viewIcon.Checked = null == affectedTaskGroup || TaskLayoutMode.Icon == affectedTaskGroup.TaskLayoutMode;
            viewIcon.Tag = affectedTaskGroup;
            viewIcon.Text = Properties.Resources.MENU_ViewMode_IconOnly;
            if (!viewIcon.Checked)
            {
                viewIcon.Click += delegate(Object sender, EventArgs args)
                {
                    ((TaskGroup)((ToolMenuStripItem)sender).Tag).TaskLayoutMode = TaskLayoutMode.Icon;
                };                
            }

            ToolMenuStripItem viewList = new ToolMenuStripItem();
            viewList.Checked = null == affectedTaskGroup || TaskLayoutMode.List == affectedTaskGroup.TaskLayoutMode;
            viewList.Tag = affectedTaskGroup;
            viewList.Text = Properties.Resources.MENU_ViewMode_List;
            if (!viewList.Checked)
            {
                viewList.Click += delegate(Object sender, EventArgs args)
                {
                    ((TaskGroup)((ToolMenuStripItem)sender).Tag).TaskLayoutMode = TaskLayoutMode.List;
                };
            }

            ToolMenuStripItem viewPanel = new ToolMenuStripItem();
            viewPanel.Checked = null == affectedTaskGroup || TaskLayoutMode.Panel == affectedTaskGroup.TaskLayoutMode;
            viewPanel.Tag = affectedTaskGroup;
            viewPanel.Text = Properties.Resources.MENU_ViewMode_ExtendedIcon;
            if (!viewPanel.Checked)
            {
                viewPanel.Click += delegate(Object sender, EventArgs args)
                                       {
                                           ((TaskGroup) ((ToolMenuStripItem) sender).Tag).TaskLayoutMode =
                                               TaskLayoutMode.Panel;
                                       };
            }

            ToolMenuStripItem viewApplyToAll = new ToolMenuStripItem();
            // Copies the clicked group's layout mode to every other group in the container, inside
            // one suspend/resume pair. It is disabled for the main group and when there is no
            // group.
            viewApplyToAll.Enabled = null != affectedTaskGroup && TaskGroupType.Main != affectedTaskGroup.TaskGroupType;
            viewApplyToAll.Tag = affectedTaskGroup;
            viewApplyToAll.Text = Properties.Resources.MENU_SetAllTabsToMatch;
            if (viewApplyToAll.Enabled)
            {
                viewApplyToAll.Click += delegate(Object sender, EventArgs args)
                {
                    var sourceTaskGroup = (TaskGroup)((ToolMenuStripItem)sender).Tag;
                    m_taskGroupContainer.SuspendLayout();
                    foreach (TaskGroup taskGroup in m_taskGroupContainer.GroupPanels)
                    {
                        if (taskGroup == sourceTaskGroup)
                            continue;
                        taskGroup.TaskLayoutMode = sourceTaskGroup.TaskLayoutMode;
                    }
                    m_taskGroupContainer.ResumeLayout();
                };
            }
            else
            {
                viewApplyToAll.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotApplyLayoutModeToAllBecauseMainTask;
            }

            //  Conditional child to open the current root as a toolbox.

            ToolMenuStripItem openAsTaskToolBoxOption = null;
            if (null != showHideRootNode)
            {
                openAsTaskToolBoxOption = new ToolMenuStripItem();
                // Offered only for containers. The click queues a "CUSTOMIZE OPEN POPUPTOOLBOX
                // <path>" keyin rather than opening anything directly.
                openAsTaskToolBoxOption.Enabled = null != showHideRootNode && showHideRootNode.ContainsRawChildren;
                openAsTaskToolBoxOption.Image = TaskToolBoxApp.GetIconBitmapByName(OPEN_AS_TOOLBOX_ICON_NAME, 
                                                new Size(Session.Instance.PreferredIconWidth, Session.Instance.PreferredIconHeight));
                openAsTaskToolBoxOption.Text = string.Format(CultureInfo.CurrentCulture, 
                                            Properties.Resources.MENU_OpenAsToolbox,
                                            TaskDataWrapperNode.GetMenuDiplayText(showHideRootNode.DisplayText));
                openAsTaskToolBoxOption.Tag = showHideRootNode;
                if (openAsTaskToolBoxOption.Enabled)
                {
                    openAsTaskToolBoxOption.Click += 
                        delegate(Object sender, EventArgs args)
                        {
                            string ourPath = ((TaskDataWrapperNode)((ToolMenuStripItem)sender).Tag).Path;
                            string commandString =
                                string.Format(CultureInfo.InvariantCulture,
                                                   "CUSTOMIZE OPEN POPUPTOOLBOX {0:g}", ourPath);
                            Session.Instance.EnqueueKeyinFrom(commandString, (Session.InputSource)Session.KeyinSource.Command);
                        };
                }
                else
                {
                    openAsTaskToolBoxOption.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotOpenAsToolBoxBecauseInvalid;
                }
            }

            ToolMenuStripItem openTaskDialogOption = null;
            if(null != newContentRootNode)
            {
                openTaskDialogOption = new ToolMenuStripItem();
                // Offered outside the main group, for a node valid as a dialog root, and only when
                // no dialog with that root path is already open. The click queues a "TASKTOOLBOX
                // OPEN <path>" keyin, which reaches Open.
                openTaskDialogOption.Enabled = TaskGroupType.Main != affectedTaskGroup.TaskGroupType
                                                && null != newContentRootNode
                                                && newContentRootNode.IsValidAsDialogRoot
                                                && null == GetOpenTaskDialogByTitleAndPath(null, newContentRootNode.Path);
                openTaskDialogOption.Image = null;
                openTaskDialogOption.Text = string.Format(CultureInfo.CurrentCulture,
                            Properties.Resources.MENU_OpenInNewDialog, 
                            TaskDataWrapperNode.GetMenuDiplayText(newContentRootNode.DisplayText));
                openTaskDialogOption.Tag = newContentRootNode;
                if (openTaskDialogOption.Enabled)
                {
                    openTaskDialogOption.Click += 
                        delegate(Object sender, EventArgs args)
                        {
                            //  Determine what the task path is for the current submenu and tell the taskdialog to open that location
                            //  using the main AddIn keyin for this purpose.  
                            string ourPath = ((TaskDataWrapperNode)((ToolMenuStripItem)sender).Tag).Path;

                            string commandString =
                                string.Format(CultureInfo.InvariantCulture,
                                                    "TASKTOOLBOX OPEN {0:g}", ourPath);

                            Session.Instance.EnqueueKeyinFrom(commandString, (Session.InputSource)Session.KeyinSource.Command);
                        };
                }
                else if (TaskGroupType.Main == affectedTaskGroup.TaskGroupType)
                {
                    openTaskDialogOption.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotOpenAsDialogBecauseMainTask;
                }
                else if (!newContentRootNode.IsValidAsDialogRoot)
                {
                    openTaskDialogOption.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotOpenAsDialogBecauseInvalid;
                }
                else
                {
                    openTaskDialogOption.ToolTipText = Properties.Resources.DISABLEDTOOLTIP_CannotOpenAsDialogBecauseAlreadyOpen;
                }
            }

            //  Establish toggle settings submenu

            ToolMenuStripItem settingsToggle = null;

            // When the menu's node is the group's own node, the settings follow the right-click
            // target (showHideRootNode), which in Panel layout is the item's parent container.
            // Otherwise they follow newContentRootNode.
            if(affectedTaskGroup.TaskData != null && newContentRootNode.Path.Equals(affectedTaskGroup.TaskData.Path))
            {
                settingsToggle = TaskDataWrapperNodeGUIHelper.CreateShowHelpToolsMenu(showHideRootNode, true);
            }
            else if (null != newContentRootNode)
            {
                settingsToggle = TaskDataWrapperNodeGUIHelper.CreateShowHelpToolsMenu(newContentRootNode, true);
            }

            viewMode.DropDownItems.Add(viewIcon);
            viewMode.DropDownItems.Add(viewList);
            viewMode.DropDownItems.Add(viewPanel);

            if (null != setContentRoot)
            {
                toolBoxMenu.Items.Add(setContentRoot); 
            }

            toolBoxMenu.Items.Add(clearDialogRoot);
            toolBoxMenu.Items.Add(new ToolStripSeparator());
            toolBoxMenu.Items.Add(viewMode);
            toolBoxMenu.Items.Add(viewApplyToAll);

            if (null != openAsTaskToolBoxOption || null != openTaskDialogOption)
            {
                toolBoxMenu.Items.Add(new ToolStripSeparator());
            }

            if (null != openAsTaskToolBoxOption)
            {
                toolBoxMenu.Items.Add(openAsTaskToolBoxOption);
            }

            if (null != openTaskDialogOption)
            {
                toolBoxMenu.Items.Add(openTaskDialogOption);
            }

            if (null != settingsToggle)
            {
                toolBoxMenu.Items.Add(new ToolStripSeparator());
                toolBoxMenu.Items.Add(settingsToggle);
            }

            // Automatically generate the show/hide choices for tools inside container nodes
            ToolStripMenuItem showHide = null;

            // Show/hide choices follow the same target rule as the settings toggles. Their
            // callback rebuilds the affected group through ShowHideMenu_TaskGroupUpdateRequired.
            if (null != affectedTaskGroup.TaskData && newContentRootNode.Path.Equals(affectedTaskGroup.TaskData.Path))
            {
                showHide = TaskDataWrapperNodeGUIHelper.CreateShowHideToolsMenu(
                                                            showHideRootNode,
                                                            affectedTaskGroup,
                                                            ShowHideMenu_TaskGroupUpdateRequired);
            }
            else if (null != newContentRootNode && newContentRootNode.ContainsRawChildren)
            {
                showHide = TaskDataWrapperNodeGUIHelper.CreateShowHideToolsMenu(
                                                            newContentRootNode,
                                                            affectedTaskGroup,
                                                            ShowHideMenu_TaskGroupUpdateRequired);
            }

            if (null != showHide)
            {
                toolBoxMenu.Items.Add(new ToolStripSeparator());
                toolBoxMenu.Items.Add(showHide);
            }

            toolBoxMenu.Opening += 
                delegate(object sender, CancelEventArgs args) 
            { 
                PopupMenuOpened = true; 
            };

            toolBoxMenu.Closed += 
                delegate(object sender, ToolStripDropDownClosedEventArgs args) 
            { 
                PopupMenuOpened = false; 
            };

            return toolBoxMenu;
        }
        #endregion

        #region Task Group / History / Element Event Handlers

        /// <summary>
        /// Same as the string overload, using the node's path.
        /// </summary>
        private bool ChangeContentRoot(TaskDataWrapperNode taskDataNode, bool saveHistoryState)
        {
            return ChangeContentRoot(taskDataNode.Path, saveHistoryState);
        }

        /// <summary>
        /// Sets the content root and, if the host accepts, rebuilds the groups. The group
        /// remembered for that content root is reactivated, focus returns to the home dialog, the
        /// breadcrumb is rebuilt, and a history entry is optionally recorded. It returns false
        /// without changing anything when the host refuses.
        /// </summary>
        private bool ChangeContentRoot(string newContentRootPath, bool saveHistoryState)
        {
            if (!this.SetContentRootPath(newContentRootPath))
            {
                return false;
            }

            string taskPathToActivate = StateData.GetActiveGroupPath(ContentRootPath);
            RefreshTaskGroups(true, taskPathToActivate);
            UpdateHistoryTabControl();

            if (saveHistoryState)
            {
                SaveStateToHistory();
            }

            return true;
        }


        void NavigatePrevious_Click(object sender, EventArgs args)
        {
            NavigatePrevious();
        }

        /// <summary>
        /// Lists up to 10 earlier entries, nearest first. A click sets the index to target + 1, so
        /// GotoHistoryEntry's single backward step lands on the target. For example, at index 4
        /// choosing entry 1 sets the index to 2, which then becomes 1.
        /// </summary>
        void NavigatePrevious_DropDownOpening(object sender, EventArgs args)
        {
            m_navigatePreviousButton.DropDownItems.Clear();

            for (int i = m_currentNavigationHistoryIndex - 1; i >= 0 && m_navigatePreviousButton.DropDownItems.Count < 10; --i)
            {
                ToolStripMenuItem toChildColorsItem = new ToolStripMenuItem()
                                                        {
                                                            Image = m_navigationHistory[i].ContentRoot.GetIcon(new Size(16, 16)),
                                                            Tag = i,
                                                            Text = m_navigationHistory[i].ContentRoot.DisplayText
                                                        };
                toChildColorsItem.Click +=
                    delegate(Object sender2, EventArgs args2)
                    {
                        var menu = (ToolStripMenuItem)sender2;
                        var targetIndex = (int)menu.Tag;
                        m_currentNavigationHistoryIndex = targetIndex + 1;
                        GotoHistoryEntry(m_navigationHistory[targetIndex], HistoryState.GoingBack);
                    };
                m_navigatePreviousButton.DropDownItems.Add(toChildColorsItem);
            }
        }

        void NavigateNext_Click(object sender, EventArgs args)
        {
            NavigateNext();
        }

        /// <summary>
        /// Lists up to 10 later entries, nearest first. A click sets the index to target - 1, so
        /// the single forward step lands exactly on the chosen entry.
        /// </summary>
        void NavigateNext_DropDownOpening(object sender, EventArgs args)
        {
            m_navigateNextButton.DropDownItems.Clear();

            for (int i = m_currentNavigationHistoryIndex + 1; i < m_navigationHistory.Count && m_navigateNextButton.DropDownItems.Count < 10; ++i)
            {
                ToolStripMenuItem toChildColorsItem = new ToolStripMenuItem()
                                                        {
                                                            Image = m_navigationHistory[i].ContentRoot.GetIcon(new Size(16, 16)),
                                                            Tag = i,
                                                            Text = m_navigationHistory[i].ContentRoot.DisplayText
                                                        };
                toChildColorsItem.Click +=
                    delegate(Object sender2, EventArgs args2)
                    {
                        var menu = (ToolStripMenuItem)sender2;
                        var targetIndex = (int)menu.Tag;
                        m_currentNavigationHistoryIndex = targetIndex - 1;
                        GotoHistoryEntry(m_navigationHistory[targetIndex], HistoryState.GoingForward);
                    };
                m_navigateNextButton.DropDownItems.Add(toChildColorsItem);
            }
        }
        
        //  On home
        void NavigateHome_Click(object sender, EventArgs args)
        {
            // The tab root is reset to the dialog root before the content change, so the recorded
            // history entry holds both roots at the dialog root.
            if (TabRootTaskDataNode != m_dialogRootTaskNode)
            {
                TabRootTaskDataNode = m_dialogRootTaskNode;
            }

            ChangeContentRoot(DialogRootPath, true);
        }

        /// <summary>
        /// A left click on a tab other than the current content root makes that tab's node the
        /// content root and records history; layout runs only if the change happened. A right click
        /// offers making the tab the breadcrumb root and opening its node in a new dialog, when it
        /// is valid and not already open.
        /// </summary>
        void HistoryTabs_HistoryTabClicked(object sender, HistoryTabClickedEventArgs<TabHistoryEntry> args)
        {
            if (System.Windows.Forms.MouseButtons.Left == args.MouseButtons)
            {
                if (m_contentRootTaskNode == args.HistoryEntry.TaskDataNode)
                {
                    return;
                }

                bool anythingHappened;

                ControlUtilities.RecursiveSuspendLayout(this);

                anythingHappened = ChangeContentRoot(args.HistoryEntry.TaskDataNode, true);

                ControlUtilities.RecursiveResumeLayout(this, anythingHappened);
            }
            else if (System.Windows.Forms.MouseButtons.Right == args.MouseButtons)
            {
                ContextMenuStrip popupMenu = new ContextMenuStrip();
                popupMenu.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;

                ToolStripItem setAsRoot = new ToolStripMenuItem();
                setAsRoot.Enabled = args.HistoryEntry.TaskDataNode != m_tabRootTaskDataNode;
                setAsRoot.Text = Properties.Resources.MENU_SetAsRootTab;
                if (setAsRoot.Enabled)
                {
                    setAsRoot.Tag = args.HistoryEntry.TaskDataNode;
                    setAsRoot.Click +=
                        delegate(object sender2, EventArgs args2)
                        {
                            // Setting a new tab root persists it, rebuilds the tabs, and records
                            // history. SaveStateToHistory updates the current entry in place
                            // because the content root is unchanged.
                            TabRootTaskDataNode = (TaskDataWrapperNode)((ToolStripItem)sender2).Tag;
                            UpdateHistoryTabControl();
                            SaveStateToHistory();
                        };
                }

                bool openAsDialogEnabled = args.HistoryEntry.TaskDataNode.IsValidAsDialogRoot
                                                && null == GetOpenTaskDialogByTitleAndPath(null, args.HistoryEntry.TaskDataNode.Path);

                ToolStripItem openAsTaskToolBoxOption = new ToolStripMenuItem();
                openAsTaskToolBoxOption.Enabled = openAsDialogEnabled;
                openAsTaskToolBoxOption.Text = string.Format(CultureInfo.CurrentCulture,
                            Properties.Resources.MENU_OpenInNewDialog, 
                            args.HistoryEntry.TaskDataNode.DisplayText.Replace("&", "&&"));
                if (openAsTaskToolBoxOption.Enabled)
                {
                    openAsTaskToolBoxOption.Tag = args.HistoryEntry.TaskDataNode;
                    openAsTaskToolBoxOption.Click +=
                        delegate(object sender2, EventArgs args2)
                        {
                            //  Determine what the task path is for the current submenu and tell the taskdialog to open that location
                            //  using the main AddIn keyin for this purpose.  
                            string ourPath = ((TaskDataWrapperNode)((ToolStripItem)sender2).Tag).Path;
                            Session.Instance.EnqueueKeyinFrom(
                                string.Format(CultureInfo.InvariantCulture,
                                                "TASKTOOLBOX OPEN {0:g}", ourPath),
                                (Session.InputSource)Session.KeyinSource.Command);
                        };
                }

                popupMenu.Items.AddRange(new ToolStripItem[] {
                                        setAsRoot,
                                        openAsTaskToolBoxOption});

                popupMenu.Opening += delegate(object cmSender, CancelEventArgs cmArgs) { PopupMenuOpened = true; };
                popupMenu.Closed +=
                    delegate(object cmSender, ToolStripDropDownClosedEventArgs cmArgs)
                    {
                        PopupMenuOpened = false;
                    };

                popupMenu.Show(Control.MousePosition);
            }
            
        }

        /// <summary>
        /// Shows the tree of container nodes below the tab's popup indicator, creating the form and
        /// tree on first use and filling the tree when it is empty. The position is shifted left or
        /// up so the form stays inside the screen's working area. The tab control's close callback
        /// is stored for TaskTreeViewHostForm_Deactivate.
        /// </summary>
        void HistoryTabs_HistoryTabPopupMenuRequested(object sender, HistoryTabPopupMenuRequestedEventArgs<TabHistoryEntry> args)
        {
            if (null == m_taskTreeViewHostForm)
            {
                m_taskTreeView = new TaskDataNodeTreeView();
                m_taskTreeView.AfterSelect += new TreeViewEventHandler(TaskTreeView_AfterSelect);
                m_taskTreeView.Dock = DockStyle.Fill;
                m_taskTreeView.ShowLines = true;
                m_taskTreeView.ShowPlusMinus = true;
                m_taskTreeView.ShowRootLines = true;

                m_taskTreeView.ImageList = new ImageList();

                m_taskTreeViewHostForm = new Form();
                m_taskTreeViewHostForm.ControlBox = false;
                m_taskTreeViewHostForm.Deactivate += new EventHandler(TaskTreeViewHostForm_Deactivate);
                m_taskTreeViewHostForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                m_taskTreeViewHostForm.Padding = new Padding(0);
                m_taskTreeViewHostForm.ShowInTaskbar = false;
                // The form is 300 by 200 pixels, with its width taken from MINIMUM_HEIGHT.
                m_taskTreeViewHostForm.Size = new Size(MINIMUM_HEIGHT, 200);
                m_taskTreeViewHostForm.StartPosition = FormStartPosition.Manual;
                m_taskTreeViewHostForm.VisibleChanged += new EventHandler(TaskTreeViewHostForm_VisibleChanged);
                m_taskTreeViewHostForm.TopMost = true;
                m_taskTreeViewHostForm.Controls.Add(m_taskTreeView);
            }

            if (m_taskTreeView.Nodes.Count == 0)
            {
                PopulateRootTreeView();
            }

            Point treeViewLocation = new Point(args.PopupIndicatorBounds.Left, args.PopupIndicatorBounds.Bottom);
            Screen currentScreen = Screen.FromControl(this);
            // For example, with the indicator at X 1800, a form 300 wide and a working-area right
            // edge of 1920, X becomes 1620.
            if (treeViewLocation.X + m_taskTreeViewHostForm.Width > currentScreen.WorkingArea.Right)
            {
                treeViewLocation.X = currentScreen.WorkingArea.Right - m_taskTreeViewHostForm.Width;
            }
            if (treeViewLocation.Y + m_taskTreeViewHostForm.Height > currentScreen.WorkingArea.Bottom)
            {
                treeViewLocation.Y = currentScreen.WorkingArea.Bottom - m_taskTreeViewHostForm.Height;
            }
            m_taskTreeViewHostForm.DesktopLocation = treeViewLocation;
            m_taskTreeViewHostFormIsDeactivating = false;
            args.WillBeNotifiedOnClose = true;
            m_tabHistoryPopupClosedEventHandler = args.OnPopupClosedHandler;
            m_taskTreeViewHostForm.Show();
            m_taskTreeViewHostForm.Enabled = true;
            m_taskTreeViewHostForm.BringToFront();

            PopupMenuOpened = true;
        }

        /// <summary>
        /// Hides the tree popup when it loses activation, notifies the tab control, and clears the
        /// popup flag. The flag set here stays set until the next popup request resets it, so
        /// repeated deactivation calls do nothing.
        /// </summary>
        void TaskTreeViewHostForm_Deactivate(object sender, EventArgs args)
        {
            //  It appears that there is some situation where there's an attempt at recursive calling.  We'll probably
            //  need to track it down, but this flag prevents the recursive crash errors.  (TR # 429153)
            if (m_taskTreeViewHostFormIsDeactivating) return;

            m_taskTreeViewHostFormIsDeactivating = true;
            if (m_taskTreeViewHostForm.Visible)
            {
                m_taskTreeViewHostForm.Hide();
            }
            if(null != m_tabHistoryPopupClosedEventHandler)
            {
                m_tabHistoryPopupClosedEventHandler(sender, args);
            }
            PopupMenuOpened = false;
        }

        /// <summary>
        /// A hide not caused by the deactivate handler closes the form and drops both references,
        /// so the next request rebuilds them. When the form is shown, the node for the current tab
        /// root, or the top node if none matches, is selected and expanded.
        /// </summary>
        void TaskTreeViewHostForm_VisibleChanged(object sender, EventArgs args)
        {
            if (!m_taskTreeViewHostForm.Visible)
            {
                if (!m_taskTreeViewHostFormIsDeactivating)
                {
                    m_taskTreeViewHostForm.Close();
                    m_taskTreeView = null;
                    m_taskTreeViewHostForm = null;
                }
                return;
            }

            TreeNode treeNode = FindTreeNodeByTaskPath(m_taskTreeView.Nodes, TabRootTaskDataNode.Path);
            if (treeNode == null)
            {
                treeNode = m_taskTreeView.TopNode;
            }
            m_taskTreeView.SelectedNode = treeNode;
            m_taskTreeView.SelectedNode.Expand();
        }

        /// <summary>
        /// Selections made while the tree is hidden are ignored, as is selecting the current tab
        /// root. Any other selection closes the popup and queues a "TASKTOOLBOX SET ROOT
        /// &lt;path&gt;" keyin, so the change goes through SetRootPath on the active dialog.
        /// </summary>
        void TaskTreeView_AfterSelect(object sender, TreeViewEventArgs args)
        {
            if (!m_taskTreeView.Visible)
            {
                return;
            }

            TaskDataWrapperNode newTab = (TaskDataWrapperNode)args.Node.Tag;
            if (newTab.Path == TabRootTaskDataNode.Path)
            {
                return;
            }
            TaskTreeViewHostForm_Deactivate(m_taskTreeViewHostForm, EventArgs.Empty);

            string keyin = string.Format(CultureInfo.CurrentCulture,
                                            "TASKTOOLBOX SET ROOT {0:g}", newTab.Path);

            Session.Instance.EnqueueKeyinFrom(keyin, (Session.InputSource)Session.KeyinSource.Command);
        }

        /// <summary>
        /// Because TaskToolProcessingComplete is static, any instance's handler updates the one
        /// shared flag. Every instance subscribes, so each activation sets it once per open dialog,
        /// always to the same value.
        /// </summary>
        void TemplateSupport_ToolActivated(string toolPath, ToolActivationType activationType)
        {
            if(ToolActivationType.ToolActivationType_StartCommandProcessing == activationType)
            {
                TaskToolProcessingComplete = false;
            }
            else
            {
                TaskToolProcessingComplete = true;
            }
        }

        /// <summary>
        /// For a toggled item, tells the host where to open the tool's popup. A panel docked left
        /// opens to the right, one docked right opens to the left, and a floating panel opens
        /// toward the side of the window center the mouse is on. The window edges are widened by 1
        /// pixel and the item top is moved down by 1.
        /// </summary>
        void TaskItem_MouseEnter(object sender, EventArgs args)
        {
            TaskItem taskItem = sender as TaskItem;

            if (!taskItem.Toggled)
                return;
#pragma warning disable 612,618
            Rectangle itemBounds = taskItem.RectangleToScreen(taskItem.ClientRectangle);
#pragma warning restore 612,618

            Control controlToUseForBounds = TopLevelControl;
            if(null == controlToUseForBounds)
            {
                controlToUseForBounds = this;
            }
#pragma warning disable 612,618
            Rectangle typeSafeWindowRectangle = controlToUseForBounds.RectangleToScreen(controlToUseForBounds.ClientRectangle);
#pragma warning restore 612,618
            // For example, a window at X 100 that is 300 wide has its center at 250, so a mouse at
            // X 260 opens the popup to the right.
            int typeSafeWindowCenter = typeSafeWindowRectangle.X + (typeSafeWindowRectangle.Width / 2);

            bool openRight;
            if (DockStyle.Left == m_dockStyle)
            {
                openRight = true;
            }
            else if (DockStyle.Right == m_dockStyle)
            {
                openRight = false;
            }
            else
            {
                openRight = Control.MousePosition.X >= typeSafeWindowCenter;
            }



            ustnmdl_taskNavigationMouse(TASKNAVIGATIONMOUSEEVENT_ActiveToolEnter, 
                                    typeSafeWindowRectangle.Left - 1, 
                                    typeSafeWindowRectangle.Right + 1,
                                    itemBounds.Top + 1, 
                                    openRight ? BOOLINT_TRUE : BOOLINT_FALSE,
                                    MSWindowPtr.ToInt32());
        }

        /// <summary>
        /// The leave event is sent only for toggled items, and not while a browser popup is open;
        /// that popup's Closed handler sends it instead.
        /// </summary>
        void TaskItem_MouseLeave(object sender, EventArgs args)
        {
            if (((TaskItem)sender).Toggled && !m_ignoreActivateRequests)
            {
                ustnmdl_taskNavigationMouse(TASKNAVIGATIONMOUSEEVENT_ActiveToolLeave, 0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Keeps the host's enter/leave state consistent when the toggle changes under the pointer.
        /// Losing the toggle sends leave, gaining it sends enter with a fresh position, and changes
        /// with the pointer elsewhere send nothing.
        /// </summary>
        void TaskItem_ToggleStateChanged(object sender, EventArgs args)
        {
            TaskItem taskItem = sender as TaskItem;
            if (null == taskItem || taskItem.IsDisposed)
                return;
            if (!taskItem.Toggled)
            {
                Rectangle taskRectangle = taskItem.RectangleToScreen(taskItem.ClientRectangle);
                if (taskRectangle.Contains(Control.MousePosition))
                {
                    ustnmdl_taskNavigationMouse(TASKNAVIGATIONMOUSEEVENT_ActiveToolLeave, 0, 0, 0, 0, 0);
                    return;
                }
            }

            if (taskItem.Toggled)
            {
                Rectangle taskRectangle = taskItem.RectangleToScreen(taskItem.ClientRectangle);
                if (taskRectangle.Contains(Control.MousePosition))
                {
                    TaskItem_MouseEnter(sender, args);
                    return;
                }
            }
        }

        /// <summary>
        /// Vetoes a display-state change the host does not allow. Returning to Normal by the header
        /// push-pin is never checked. Any other return to Normal is checked as a switch to no task,
        /// and every other change is checked as a switch to the group's path.
        /// </summary>
        void TaskGroupContainer_GroupPanelDisplayStateChanging(GroupPanel sender, GroupDisplayStateChangingEventArgs args)
        {
            TaskGroup taskGroup = sender as TaskGroup;
            if (null == taskGroup)
                return;

            if (GroupDisplayState.Normal == args.NewDisplayState
                && GroupDisplayStateChangeReason.HeaderPushPin == args.Reason)
            {
                return;
            }

            string taskPath = string.Empty;

            if (GroupDisplayState.Normal != args.NewDisplayState)
            {
                taskPath = taskGroup.TaskPath;
            }

            if (!CanActivateTask(taskPath))
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// A group returning to Normal only clears the host's task, and only when the container
        /// requested the change. Otherwise the group is announced. A workflow group becomes the new
        /// content root, and the main group follows it only when all of its children are workflows.
        /// Other groups are filled on first expansion, drive the main group, and are stored as the
        /// content root's active group unless SuspendActivated is set.
        /// </summary>
        void TaskGroupContainer_GroupPanelDisplayStateChanged(GroupPanel sender, GroupDisplayStateChangedEventArgs args)
        {
            if (GroupDisplayState.Normal == args.NewDisplayState)
            {
                if (args.Reason == GroupDisplayStateChangeReason.TaskGroupContainerRequest)
                {
                    ClearActiveTaskInMainInterface();
                }
                return;
            }

            TaskGroup taskGroup = sender as TaskGroup;
            if (null == taskGroup)
                return;

            SetActiveTaskInMainInterface(taskGroup.TaskData.Path);

            if (TaskGroupType.Workflow == taskGroup.TaskGroupType)
            {
                ControlUtilities.RecursiveSuspendLayout(this);
                bool anythingHappened = ChangeContentRoot(taskGroup.TaskData, true);
                ControlUtilities.RecursiveResumeLayout(this, anythingHappened);
                TaskToolBoxApp.Instance.TaskNavigationInterface.ApplyTaskNavigationKeyCodes();
                bool allChildrenAreWorkflows = true;
                foreach (TaskDataWrapperNode childNode in taskGroup.TaskData.Children)
                {
                    if (!childNode.IsWorkflow)
                    {
                        allChildrenAreWorkflows = false;
                        break;
                    }
                }
                if (allChildrenAreWorkflows)
                {
                    ConfigureMainTaskGroup(taskGroup.TaskData);
                }
                return;
            }

            // WasPopulated makes the fill happen once per group, so later expansions reuse the
            // items already built.
            if (!taskGroup.WasPopulated)
            {
                ToolBoxManager.InterfaceUserPrefFilePushOpen();
                taskGroup.TaskData.PopulateChildTaskDataNodes(0);
                if (!taskGroup.HasSavedTaskLayoutMode)
                {
                    taskGroup.SetNonPersistedTaskLayoutMode(taskGroup.TaskData.DefaultLayoutMode);
                }
                this.PopulateTaskGroupControls(taskGroup);
                taskGroup.WasPopulated = true;
                ToolBoxManager.InterfaceUserPrefFilePopClose();
            }

            ConfigureMainTaskGroup(taskGroup.TaskData);

            TaskToolBoxApp.Instance.TaskNavigationInterface.ApplyTaskNavigationKeyCodes();
            if (!m_suspendActivated)
            {
                StateData.SetActiveGroupPath(ContentRootPath, taskGroup.TaskPath);
            }
            else
            {
                m_suspendActivated = false;
            }
        }

        /// <summary>
        /// A right click in the main group's content shows the context menu for the main group's
        /// node at the mouse. Most entries are disabled there because the group type is Main.
        /// </summary>
        void MainTaskGroupContentPanel_MouseUp(object sender, MouseEventArgs args)
        {
            if (System.Windows.Forms.MouseButtons.Right != args.Button)
            {
                return;
            }

            TaskGroup theTaskGroup = (TaskGroup)(sender as GroupContentPanel).Parent;

            ContextMenuStrip popupMenu = CreateContextMenu(theTaskGroup.TaskData, theTaskGroup, theTaskGroup.TaskData);

            popupMenu.Show(Control.MousePosition);
        }

        /// <summary>
        /// A header double-click makes that group's node the content root and records history.
        /// Single clicks are ignored here.
        /// </summary>
        void TaskGroup_Header_Click(GroupHeader sender, HeaderClickEventArgs args)
        {
            if (!args.WasDoubleClick)
            {
                return;
            }

            TaskGroup theTaskGroup = (TaskGroup)((sender as TaskGroupHeader).Parent);
            this.ChangeContentRoot(theTaskGroup.TaskData, true);
        }

        /// <summary>
        /// A header right click shows the group's context menu at the click point, converted to
        /// screen coordinates. Senders whose parent is not a task group are ignored.
        /// </summary>
        void TaskGroup_Header_RealClick(object sender, MouseEventArgs args)
        {
            if (System.Windows.Forms.MouseButtons.Right != args.Button)
            {
                return;
            }
            TaskGroupHeader taskGroupHeader = sender as TaskGroupHeader;
            if (null == taskGroupHeader)
                return;

            TaskGroup taskGroup = taskGroupHeader.Parent as TaskGroup;
            if (null == taskGroup)
                return;


            ContextMenuStrip popupMenu = CreateContextMenu(taskGroup.TaskData, taskGroup, taskGroup.TaskData);
            popupMenu.Show(taskGroup.PointToScreen(args.Location));
        }

        /// <summary>
        /// A right click in a group's content targets the data carried by TaskContentMouseEventArgs
        /// when present, and the group's own node otherwise. The menu's root node stays the group's
        /// node.
        /// </summary>
        void TaskGroup_Contents_MouseUp(object sender, MouseEventArgs args)
        {
            if (System.Windows.Forms.MouseButtons.Right != args.Button)
            {
                return;
            }
            TaskGroup theTaskGroup = (TaskGroup)(sender as GroupContentPanel).Parent;

            // Characteristics of TaskContentMouseEventArgs defaults to the theTaskGroup.TaskData
            var contextMenuTarget = (args is TaskContentMouseEventArgs)
                                        ? ((TaskContentMouseEventArgs)args).TaskData
                                        : theTaskGroup.TaskData;

            ContextMenuStrip popupMenu = CreateContextMenu(theTaskGroup.TaskData, theTaskGroup, contextMenuTarget);


            popupMenu.Show(Control.MousePosition);
        }

        /// <summary>
        /// A right click opens the item's context menu, targeting the parent of the item's
        /// container in Panel layout and the group's node in other layouts. A left click activates
        /// the item's tool unless a browser popup is open.
        /// </summary>
        void TaskItem_MouseClick(object sender, MouseEventArgs args)
        {
            TaskItem taskItem = sender as TaskItem;  
            if (null == taskItem)
            {
                return;
            }
            if (System.Windows.Forms.MouseButtons.Right == args.Button)
            {
                TaskDataWrapperNode contextMenuTargetTaskDataNode = null;

                if (TaskLayoutMode.Panel == taskItem.ParentTaskGroup.TaskLayoutMode)
                {
                    contextMenuTargetTaskDataNode = taskItem.ParentTaskData.Parent;
                }
                else
                {
                    contextMenuTargetTaskDataNode = taskItem.ParentTaskGroup.TaskData;
                }

                ContextMenuStrip popupMenu = 
                    CreateContextMenu(taskItem.ParentTaskData, taskItem.ParentTaskGroup, contextMenuTargetTaskDataNode);

                popupMenu.Show(Control.MousePosition);                
            }
            else if (!m_ignoreActivateRequests && System.Windows.Forms.MouseButtons.Left == args.Button)
            {
                taskItem.TaskData.Activate();
            }
        }

        /// <summary>
        /// The popup is registered with the item before it is shown, so the item can track it.
        /// Nothing happens when the container has no children to list.
        /// </summary>
        void TaskItem_PopupMenuRequested(object sender, PopupMenuRequestedEventArgs args)
        {
            ToolContextMenuStrip toolPopup = CreateTaskItemBrowserPopupMenu(((TaskItem)sender).ParentTaskData);
            
            if (null != toolPopup)
            {
                ((TaskItem)sender).RegisterPopupMenu(toolPopup);
                toolPopup.Show(args.PopupLocation);
            }
        }

        /// <summary>
        /// Rebuilds one group after tools were shown or hidden. It clears both the items and the
        /// wrapper's children, repopulates them, reapplies key codes and refills the popup tree if
        /// it exists, and then runs the container's layout once.
        /// </summary>
        private void ShowHideMenu_TaskGroupUpdateRequired(TaskGroup affectedTaskGroup)
        {
            ControlUtilities.RecursiveSuspendLayout(m_taskGroupContainer);
            affectedTaskGroup.TaskItems.Clear(true);
            affectedTaskGroup.TaskData.Children.Clear();
            affectedTaskGroup.TaskData.PopulateChildTaskDataNodes(0);
            PopulateTaskGroupControls(affectedTaskGroup);

            TaskToolBoxApp.Instance.TaskNavigationInterface.ApplyTaskNavigationKeyCodes();
            PopulateRootTreeView();
            ControlUtilities.RecursiveResumeLayout(m_taskGroupContainer, false);
            this.m_taskGroupContainer.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Direction passed to GotoHistoryEntry. None leaves the history index unchanged.
        /// </summary>
        private enum HistoryState
        {
            None,
            GoingBack,
            GoingForward,
        }

        private delegate void ParameterlessVoidDelegate();
    }
}
