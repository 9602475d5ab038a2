/*
 * Bridges native MicroStation task-navigation calls to the managed TaskToolBox windows. Each
 * ITaskNavigation method returns an int status to its caller. Most of them find toolboxes by
 * scanning the WindowManager's window table for WindowContent entries whose Content is a
 * TaskToolBox that is not disposed. Static helpers decide which toolbox counts as the active,
 * first or focused one, and the instance methods use that choice to open, toggle, navigate, resize
 * icons and set position-mapping key codes on task items. Key codes pushed from native code are
 * cached in two arrays and reapplied when they change or when a main task group is shown. Several
 * lookups return nothing until TaskToolBox.StateData exists, and a flag held during
 * SetTaskNavigationPathFromManaged makes SetPath return without acting.
 */
namespace Bentley.TaskNavigation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Bentley.Internal.MicroStation;
    using Bentley.MicroStation;
    using Bentley.MicroStation.WinForms;
    using Bentley.General;
    using Bentley.Windowing;

    /// <summary>
    /// Takes the add-in it serves and registers itself as the navigation provider when constructed.
    /// Its key-code caches are per instance, while its static helpers can be called by anyone in
    /// the assembly.
    /// </summary>
    public sealed class TaskNavigationInterface : LongLivedMarshalByRefObject,
                                                    ITaskNavigation
    {
        /// <summary>
        /// The only selectType value that SelectIconsByCmd acts on; any other value makes it return
        /// 0 at once.
        /// </summary>
        const int EMPHASIZE_CACHED = 2;

        /// <summary>
        /// Add-in given to the constructor; GetMdlDescriptor delegates to it.
        /// </summary>
        AddIn m_addIn;
        /// <summary>
        /// Position-mapping key codes last pushed for the selected task group, indexed by item
        /// position; null until a push supplies a different array.
        /// </summary>
        int[] m_taskKeyCodes;
        /// <summary>
        /// Same as m_taskKeyCodes, but for the items of the main task group.
        /// </summary>
        int[] m_mainKeyCodes;
        /// <summary>
        /// True only while SetTaskNavigationPathFromManaged is inside its native call; SetPath
        /// returns 0 without acting while it is set.
        /// </summary>
        bool m_settingTaskPathFromManaged;

        #region Native MicroStation Methods (via P/Invoke)
        /// <summary>
        /// Nonzero result means position-mapping aids are shown; read through
        /// IsPositionMappingEnabled.
        /// </summary>
        [DllImport ("ustation.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static internal extern int mdlDialog_isShowPositionMappingAids ();

        /// <summary>
        /// Nonzero result is read by IsPositionMappingHot as the hot state of position mapping.
        /// </summary>
        [DllImport ("ustation.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static internal extern int mdlDialog_isFocusOnHome ();

        /// <summary>
        /// Passes a task path to native code; only SetTaskNavigationPathFromManaged calls it, and
        /// it brackets the call with m_settingTaskPathFromManaged.
        /// </summary>
        [DllImport ("ustation.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static internal extern int mdlDialog_setTaskNavigationPathFromManaged (string path);

        /// <summary>
        /// Native navigation-mode preference, returned unchanged by GetTaskNavigationModePref.
        /// </summary>
        [DllImport ("ustation.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static internal extern int mdlDialog_getTaskNavigationModePref ();
        #endregion

        #region Static members

        /// <summary>
        /// Bit values so checks can be combined, e.g. NotNullOrDisposed | Visible = 5; None
        /// requests no filtering.
        /// </summary>
        [Flags]
        public enum ValidTaskDialogFlags
        { 
            None                   = 0,
            NotNullOrDisposed      = 1,
            NonNullDialogRootPath  = 2,
            Visible                = 4
        };

        /// <summary>
        /// Lazily yields each TaskToolBox in the window table that passes every requested check, in
        /// the table's enumeration order. Each flag is tested on its own, and every call in this
        /// class includes NotNullOrDisposed, so the later checks always see a live toolbox. Because
        /// this is an iterator, nothing is scanned until the caller enumerates, and returning early
        /// from a foreach stops the scan.
        /// </summary>
        public static System.Collections.IEnumerable GetValidTaskDialogs(ValidTaskDialogFlags validityChecks)
        {            
            foreach( System.Collections.DictionaryEntry entry in WindowManager.GetForMicroStation().Windows )
            {
                // Entries whose value is not a WindowContent become null here and are skipped by
                // the first check.
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ((ValidTaskDialogFlags.NotNullOrDisposed == (validityChecks & ValidTaskDialogFlags.NotNullOrDisposed))
                        && null == windowContent)
                    continue;

                // Content of another control type gives null and is dropped by the same flag, as
                // is a disposed toolbox.
                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((ValidTaskDialogFlags.NotNullOrDisposed == (validityChecks & ValidTaskDialogFlags.NotNullOrDisposed))
                        && ((null == taskToolbox) || taskToolbox.IsDisposed))
                    continue;

                if ((ValidTaskDialogFlags.Visible == (validityChecks & ValidTaskDialogFlags.Visible))
                        && (false == taskToolbox.Visible))
                    continue;

                if ((ValidTaskDialogFlags.NonNullDialogRootPath == (validityChecks & ValidTaskDialogFlags.NonNullDialogRootPath))
                        && (null == taskToolbox.DialogRootPath))
                    continue;

                yield return taskToolbox;
            }
        }

        /// <summary>
        /// Gets the Active TaskToolBox as defined by State Data
        /// </summary>
        /// <returns></returns>
        internal static TaskToolBox GetActiveTaskTaskDialog ()
        {
            //If getActiveTaskDialog was called before the State Data was set, don't bother looking for an active toolbox
            if (null == TaskToolBox.StateData)
                return null;

            // Four passes in falling order of preference: a visible toolbox whose root path
            // matches the state path, then any visible toolbox, then a hidden toolbox with a
            // matching path, then any live toolbox. For example, with a hidden toolbox on the
            // active path and a visible one on another path, the visible one is returned by the
            // second pass. Paths compare case-insensitively under the current culture.
            string activeTaskDialogPath = TaskToolBox.StateData.ActiveTaskDialogPath;
            foreach(TaskToolBox activeTaskToolBox in GetValidTaskDialogs (ValidTaskDialogFlags.NotNullOrDisposed | ValidTaskDialogFlags.Visible | ValidTaskDialogFlags.NonNullDialogRootPath))
            {
                if ( activeTaskToolBox.DialogRootPath.Equals(activeTaskDialogPath, StringComparison.CurrentCultureIgnoreCase) )
                {
                    return activeTaskToolBox;
                }
            }

            // Returns the first visible toolbox even if its path differs or is null.
            foreach(TaskToolBox activeTaskToolBox in GetValidTaskDialogs (ValidTaskDialogFlags.NotNullOrDisposed | ValidTaskDialogFlags.Visible))
            {
                return activeTaskToolBox;
            }

            foreach(TaskToolBox activeTaskToolBox in GetValidTaskDialogs (ValidTaskDialogFlags.NotNullOrDisposed | ValidTaskDialogFlags.NonNullDialogRootPath))
            {
                if ( activeTaskToolBox.DialogRootPath.Equals(activeTaskDialogPath, StringComparison.CurrentCultureIgnoreCase) )
                {
                    return activeTaskToolBox;
                }
            }

            // Last resort: any live toolbox, visible or not, whatever its path.
            foreach(TaskToolBox activeTaskToolBox in GetValidTaskDialogs (ValidTaskDialogFlags.NotNullOrDisposed))
            {
                return activeTaskToolBox;
            }

            // Reached only when no live toolbox exists.
            return null;
        }

        /// <summary>
        /// Sets the given TaskToolBox as active
        /// </summary>
        /// <param name="taskDialogPath"></param>
        public static void SetActiveTaskTaskDialog(string taskDialogPath)
        {
            // Stops at the first live toolbox whose root path equals taskDialogPath, ignoring
            // case. If none matches, nothing changes. A null taskDialogPath matches nothing,
            // because Equals then returns false.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            //If setActiveTaskDialog was called before the State Data was set, don't bother looking for an active toolbox
            if (null == TaskToolBox.StateData)
                return;

            foreach ( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent content = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == content )
                    continue;

                TaskToolBox taskToolbox = content.Content as TaskToolBox;
                if((null != taskToolbox)
                        && (false == taskToolbox.IsDisposed)
                        && (null != taskToolbox.DialogRootPath)
                        && (taskToolbox.DialogRootPath.Equals(taskDialogPath,  StringComparison.CurrentCultureIgnoreCase)))
                {
                    // The hosting window content is focused before the toolbox itself, and
                    // Activate is called last.
                    content.Focus();
                    taskToolbox.Focus();
                    taskToolbox.Activate();
                    return;
                }
            }
        }

        /// <summary>
        /// Checks if taskDialogTitle is open
        /// </summary>
        /// <param name="taskDialogTitle"></param>
        /// <returns>Returns true if the a task toolbox with the given title is opem</returns>
        public static bool IsTaskDialogOpen(string taskDialogTitle)
        {
            // Matches on the window title (Text), not on the root path, ignoring case. Disposed
            // toolboxes do not count as open, and the answer is false before StateData exists.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            //If called before the State Data was set, don't bother looking for a toolbox
            if (null == TaskToolBox.StateData)
                return false;

            foreach ( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent content = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == content )
                    continue;

                TaskToolBox taskToolbox = content.Content as TaskToolBox;
                if((null != taskToolbox)
                        && (false == taskToolbox.IsDisposed)
                        && (taskToolbox.Text.Equals(taskDialogTitle,  StringComparison.CurrentCultureIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        internal static void ShowOpenTaskDialogs ()
        {
            // Writes one trace line per live toolbox with its title and root path; does nothing
            // before StateData is set.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            //If called before the State Data was set, don't bother looking for a toolbox
            if (null == TaskToolBox.StateData)
                return ;

            foreach ( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent content = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == content )
                    continue;

                TaskToolBox taskToolbox = content.Content as TaskToolBox;
                if((null != taskToolbox)
                        && (false == taskToolbox.IsDisposed))
                {
                    Bentley.MicroStation.WinForms.Utils.TraceString ("OpenTaskDialog:", String.Format ("Title={0} Path={1}", taskToolbox.Text, taskToolbox.DialogRootPath));
                }
            }
        }

        /// <summary>
        /// Gets the first Task Toolbox
        /// </summary>
        /// <returns></returns>
        internal static TaskToolBox GetFirstTaskDialog ()
        {
            // Unlike GetActiveTaskTaskDialog, this ignores StateData, visibility and path and
            // returns the first live toolbox in window-table order. IsDialogOpen, OpenDialog and
            // ToggleDialog depend on it.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null != taskToolbox) && (false == taskToolbox.IsDisposed))
                {
                    return taskToolbox;
                }
            }

            return (null);
        }

        internal static TaskToolBox GetFocusedTaskDialog ()
        {
            // Returns the first live toolbox whose ContainsFocus is true, that is, the toolbox or
            // one of its child controls holds focus; null when focus is elsewhere.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null != taskToolbox) && (false == taskToolbox.IsDisposed) && taskToolbox.ContainsFocus)
                {
                    return taskToolbox;
                }
            }

            return (null);
        }
        #endregion

        #region Instance members
        internal bool IsPositionMappingEnabled
        {
            get
            {
                // Asks native code again on every read, so loops that read this property once per
                // item make one native call per read.
                return (0 != TaskNavigationInterface.mdlDialog_isShowPositionMappingAids ());
            }
        }

        internal bool IsPositionMappingHot
        {
            get
            {
                // Also read fresh from native code each time; any nonzero result means hot.
                return (0 != TaskNavigationInterface.mdlDialog_isFocusOnHome ());
            }
        }

        #endregion

        #region Constructor and Dispose interfaces

        public TaskNavigationInterface (AddIn addIn)
        {
            m_addIn = addIn;
            // Null caches make the first PushTaskNavigationKeyCodes call that supplies a non-null
            // array count as a change and apply it.
            m_taskKeyCodes = null;
            m_mainKeyCodes = null;
            m_settingTaskPathFromManaged = false;

            // Registration comes after every field is set, so the object is fully initialised
            // before UMTaskNavigation receives it.
            UMTaskNavigation.RegisterProvider (this);
        }
        #endregion

        /*
		 * ITaskNavigation Implementation:
		 */
        #region ITaskNavigation Members

        public IntPtr GetMdlDescriptor ()
        {
            return (this.m_addIn.GetMdlDescriptor ());
        }

        public int IsDialogOpen ()
        {
            // 1 means at least one live toolbox exists, visible or not; 0 means none.
            TaskToolBox taskToolbox = TaskNavigationInterface.GetFirstTaskDialog ();
            if (null == taskToolbox)
                return ( 0 );

            return (1);
        }

        public int IsDialogFocused ()
        {
            // 1 when some live toolbox contains the keyboard focus, else 0.
            TaskToolBox taskToolbox = TaskNavigationInterface.GetFocusedTaskDialog ();
            if (null == taskToolbox)
                return ( 0 );

            return (1);
        }

        public int OpenDialog ()
        {
            // With no toolbox, a new one is opened. Otherwise Toggle(false) is called on the first
            // toolbox and its result is ignored. Returns 0 in every case.
            if (0 == IsDialogOpen ())
            {
                TaskToolBox.Open (null);
            }
            else
            {
                TaskToolBox taskToolbox = TaskNavigationInterface.GetFirstTaskDialog ();
                if (null != taskToolbox)
                {
                    taskToolbox.Toggle (false);
                }
            }

            return ( 0 );
        }

        public int CloseDialog ()
        {
            // Close is requested only when a live toolbox exists; returns 0 either way.
            if (1 == IsDialogOpen ())
            {
                TaskToolBox.Close (null);
            }

            return ( 0 );
        }

        public int ToggleDialog ()
        {
            if (1 == IsDialogOpen ())
            {
                TaskToolBox taskToolbox = TaskNavigationInterface.GetFirstTaskDialog ();
                // If no toolbox is found, or Toggle(true) on the first one returns false, the
                // dialog is closed instead.
                if ((null == taskToolbox) || (false == taskToolbox.Toggle (true)))
                {
                    TaskToolBox.Close (null);
                }
            }
            else
            {
                TaskToolBox.Open (null);
            }

            return ( 0 );
        }

        public int PushTaskNavigationKeyCodes (int[] taskKeyCodes, int[] mainKeyCodes)
        {
            // Each array is compared by content with its cache and replaced only when it differs,
            // and the UI is reapplied once if either array changed. Example: with {65,66} cached,
            // pushing {65,66} and unchanged main codes skips the reapply, while pushing {65,67}
            // stores the new array and reapplies. Always returns 0.
            bool result = false;

            //If the task navigation codes haven't changed,
            //there is no reason to apply them to the UI
            if (!this.AreIntArraysEqual(m_taskKeyCodes, taskKeyCodes))
            {
                result = true;
                m_taskKeyCodes = taskKeyCodes;
            }

            if (!this.AreIntArraysEqual(m_mainKeyCodes, mainKeyCodes))
            {
                result = true;
                m_mainKeyCodes = mainKeyCodes;
            }

            if (result)
            {
                ApplyTaskNavigationKeyCodes();
            }

            return (0);
        }

        internal void ApplyTaskNavigationKeyCodes()
        {
            // Key codes go only to the active toolbox: m_taskKeyCodes to the selected group in its
            // container and m_mainKeyCodes to its main task group.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
                return;

            TaskGroupContainer rootTaskGroup = taskToolbox.TaskGroupContainer;
            if (null != rootTaskGroup)
            {
                TaskGroup taskGroup = rootTaskGroup.GetSelectedTaskGroup();
                if (taskGroup != null)
                {
                    taskGroup.ArePositionMappingEmblemsEnabled = IsPositionMappingEnabled;
                    taskGroup.IsPositionMappingHot = IsPositionMappingHot;

                    for (int i = 0; i < taskGroup.TaskItems.Count; i++)
                    {
                        // Item i gets code i only when mapping is enabled and the cache has that
                        // index; otherwise it gets 0. Example: 5 items and 3 cached codes leave
                        // items 3 and 4 with code 0.
                        if ((null == m_taskKeyCodes) || (i >= m_taskKeyCodes.Length) || (!IsPositionMappingEnabled))
                        {
                            taskGroup.TaskItems[i].PositionMappingKeyCode = 0;
                        }
                        else
                        {
                            taskGroup.TaskItems[i].PositionMappingKeyCode = m_taskKeyCodes[i];
                        }
                    }
                }
            }

            // The main group is still handled when the container or its selected group is missing.
            TaskGroup taskGroupMain = taskToolbox.MainTaskGroup;
            if (null != taskGroupMain)
            {
                taskGroupMain.ArePositionMappingEmblemsEnabled = IsPositionMappingEnabled;
                taskGroupMain.IsPositionMappingHot = IsPositionMappingHot;

                for (int i = 0; i < taskGroupMain.TaskItems.Count; i++)
                {
                    if ((null == m_mainKeyCodes) || (i >= m_mainKeyCodes.Length) || (!IsPositionMappingEnabled))
                    {
                        taskGroupMain.TaskItems[i].PositionMappingKeyCode = 0;
                    }
                    else
                    {
                        taskGroupMain.TaskItems[i].PositionMappingKeyCode = m_mainKeyCodes[i];
                    }
                }
            }
        }

        internal void ClearAndDisableAllPositionMappingEmblems()
        {
            // Unlike ApplyTaskNavigationKeyCodes, this walks every live toolbox and every group
            // panel in each container, not just the selected group. It turns emblems and the hot
            // state off and sets every item's key code to 0. The cached key-code arrays are not
            // changed.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null == taskToolbox) || taskToolbox.IsDisposed)
                    continue;

                if (null != taskToolbox.TaskGroupContainer)
                {
                    taskToolbox.TaskGroupContainer.EnablePositionMappingEmblem = false;
                    taskToolbox.TaskGroupContainer.IsPositionMappingHot = false;

                    foreach (TaskGroup taskGroup in taskToolbox.TaskGroupContainer.GroupPanels)
                    {
                        foreach (TaskItem taskItem in taskGroup.TaskItems)
                        {
                            taskItem.PositionMappingKeyCode = 0;
                        }
                    }
                }

                if (null != taskToolbox.MainTaskGroup)
                {
                    taskToolbox.MainTaskGroup.ArePositionMappingEmblemsEnabled = false;
                    taskToolbox.MainTaskGroup.IsPositionMappingHot = false;

                    foreach (TaskItem taskItem in taskToolbox.MainTaskGroup.TaskItems)
                    {
                        taskItem.PositionMappingKeyCode = 0;
                    }
                }
            }
        }

        public int ActivateTaskDialogItemByPosition (bool fromMainZone, int position, bool shiftKeyPressed)
        {
            // Returns 1 when there is no active toolbox or the chosen zone has no group. Otherwise
            // it returns 0, including when position is past the last item and nothing is
            // activated. The picker and navigation methods below report failure as -1 instead.
            TaskToolBox taskToolbox= GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
            {
                return 1; // ERROR
            }

            TaskGroup taskGroup = null;
            if (fromMainZone)
            {
                taskGroup = taskToolbox.MainTaskGroup;
            }
            else
            {
                // TaskGroupContainer is checked for null here, as ApplyTaskNavigationKeyCodes and
                // RefreshDialog also guard it.
                if (null != taskToolbox.TaskGroupContainer)
                    taskGroup = taskToolbox.TaskGroupContainer.GetSelectedTaskGroup ();
            }

            if (null == taskGroup)
            {
                return 1; // ERROR
            }

            // position counts from 0 within the chosen group's items; a position equal to or above
            // the count is ignored.
            if (position < taskGroup.TaskItems.Count)
            {
                taskToolbox.ActivateTaskItem (taskGroup.TaskItems[position], shiftKeyPressed);
            }

            return ( 0 );
        }

        public int SetPath (string taskPath)
        {
            // Returns without acting while the UI is being initialised or while
            // SetTaskNavigationPathFromManaged is passing a path to native code.
            if (TaskToolBoxApp.Instance.InitializingUserInterface || m_settingTaskPathFromManaged)
                return ( 0 );

            // Paths are normalised to begin with a backslash; for example, Drawing becomes
            // \Drawing.
            if (!taskPath.StartsWith("\\"))
            {
                taskPath = String.Format("\\{0}", taskPath);
            }

            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null != taskToolbox)
            {
                // SuspendActivated is held true only around the group activation and is cleared
                // right after it.
                taskToolbox.SuspendActivated = true;
                TaskGroup taskGroup = taskToolbox.ActivateTaskGroupByPath(taskPath);
                taskToolbox.SuspendActivated = false;
                if (null == taskGroup)
                {
                    // there isn't an existing task group with a matching path,
                    // so try changing the root path on the task dialog
                    if ((null != taskToolbox.ContentRootPath)
                            && (0 == String.Compare (taskPath, taskToolbox.ContentRootPath)))
                    {
                        // root is already where we want it
                        return ( 0 );
                    }

                    // Reached only when no group matches and the content root differs from
                    // taskPath. This comparison is culture-sensitive and case-sensitive, unlike
                    // the path matches elsewhere in this class. Nothing happens when there is no
                    // active toolbox. Always returns 0.
                    TaskToolBox.SetRootPath (taskPath);
                }
            }

            return ( 0 );
        }

        public void ReloadDialog ()
        {
            // Passes null to TaskToolBox.Reload and reports no status.
            TaskToolBox.Reload (null);
        }

        public void ReLoadMainTaskToolbox ()
        {
            // Looks up the main task data node for the active group's path on the active toolbox
            // and reloads the main toolbox from that node's path. If any link in that chain is
            // missing, it falls through to a reload with null.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null != taskToolbox)
            {
                TaskGroup activeTaskGroup = taskToolbox.ActiveTaskGroup;
                if (null != activeTaskGroup)
                {
                    TaskDataWrapperNode  navNode = taskToolbox.GetMainTaskDataNodeForTask (activeTaskGroup.TaskData.Path);
                    if (null != navNode)
                    {
                        Bentley.MicroStation.Templates.Support.ToolBoxManager.ReLoadMainTaskToolbox(navNode.Path);
                        return;
                    }
                }
            }

            Bentley.MicroStation.Templates.Support.ToolBoxManager.ReLoadMainTaskToolbox(null);
        }

        public int RefreshDialog ()
        {
            // Refreshes only the emblem-enabled and hot flags on the active toolbox from native
            // state; item key codes are left to ApplyTaskNavigationKeyCodes.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
                return ( 0 );

            if (null != taskToolbox.TaskGroupContainer)
            {
                taskToolbox.TaskGroupContainer.EnablePositionMappingEmblem = IsPositionMappingEnabled;
                taskToolbox.TaskGroupContainer.IsPositionMappingHot = IsPositionMappingHot;
            }

            if (null != taskToolbox.MainTaskGroup)
            {
                taskToolbox.MainTaskGroup.ArePositionMappingEmblemsEnabled = IsPositionMappingEnabled;
                taskToolbox.MainTaskGroup.IsPositionMappingHot = IsPositionMappingHot;
            }

            return ( 0 );
        }

        public int SetIconSize (int nativeIconSize)
        {
            // The native size index maps 0 to 16x16, 1 to 24x24, 2 to 32x32, and any other value
            // to 24x24. The result is applied to every live toolbox, visible or hidden.
            System.Drawing.Size sizePref = System.Drawing.Size.Empty;
            switch (nativeIconSize)
            {
                case 0:
                    sizePref = new System.Drawing.Size(16, 16);
                    break;
                case 1:
                    sizePref = new System.Drawing.Size(24, 24);
                    break;
                case 2:
                    sizePref = new System.Drawing.Size(32, 32);
                    break;
                default:
                    sizePref = new System.Drawing.Size(24, 24);
                    break;
            }

            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null != taskToolbox) && (false == taskToolbox.IsDisposed))
                {
                    taskToolbox.TaskItemIconSize = sizePref;
                }
            }

            return ( 0 );
        }

		public int SetShowMain (int bMainInDialog)
		{
            // Sets main-group visibility on every live toolbox from a C-style int, where any
            // nonzero value means show. Returns 0.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null != taskToolbox) && (false == taskToolbox.IsDisposed))
                {
                    taskToolbox.ShouldShowMainTaskGroup = (0 != bMainInDialog);

                    if (taskToolbox.ShouldShowMainTaskGroup)
                    {
                        // ApplyTaskNavigationKeyCodes targets the active toolbox, not the one in
                        // this loop, so it runs once for each toolbox that shows its main group.
                        ApplyTaskNavigationKeyCodes();
                    }
                }
            }

            return ( 0 );
        }

		public int SetShowNavigationTools (bool shouldBeVisible)
		{
            // Sets toolbar visibility on every live toolbox; returns 0.
            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null != taskToolbox) && (false == taskToolbox.IsDisposed))
                {
                    taskToolbox.ShouldShowToolbar = shouldBeVisible;
                }
            }

            return ( 0 );
        }

        private TaskItem FindChildToolBoxItemByPath (TaskItem parentItem, string path, ref TaskItem childToolBoxItem)
        {
            // Depth-first search below parentItem for a descendant whose task path equals path,
            // ignoring case; children are loaded before they are read. On a hit, childToolBoxItem
            // receives the matching item and the outermost call returns its own parentItem.
            // Example: A has child B and B has child C, which matches. The call on A checks B,
            // then recurses into B; that call sets childToolBoxItem to C and returns B, so the
            // call on A returns A.
            parentItem.EnsureChildrenLoaded ();
            List<TaskItem> childrenList = parentItem.ChildTaskItems;
            foreach (TaskItem childTaskItem in childrenList)
            {
                if (0 == String.Compare (childTaskItem.TaskData.Path, path, true))
                {
                    childToolBoxItem = childTaskItem;
                    return (parentItem);
                }
                else
                {
                    childTaskItem.EnsureChildrenLoaded ();
                    if (childTaskItem.ChildTaskItems.Count > 0)
                    {
                        if (null != FindChildToolBoxItemByPath (childTaskItem, path, ref childToolBoxItem))
                        {
                            return (parentItem);
                        }
                    }
                }
            }

            return (null);
        }

        private TaskItem FindToolBoxItemByPath (IEnumerable controlList, string path, ref TaskItem childToolBoxItem)
        {
            // A direct match among the top-level items wins and leaves childToolBoxItem untouched.
            // Only after that is each item's subtree searched, and the top-level item that
            // contains the match is returned.
            foreach (TaskItem taskItem in controlList)
            {
                if (0 == String.Compare (taskItem.TaskData.Path, path, true))
                {
                    return (taskItem);
                }
            }

            foreach (TaskItem taskItem in controlList)
            {
                if (null != FindChildToolBoxItemByPath (taskItem, path, ref childToolBoxItem))
                {
                    return (taskItem);
                }
            }

            return (null);
        }

        private TaskDataWrapperNode FindChildToolBoxItem (TaskDataWrapperNode parentItem, uint commandNumber, string taskId, string unparsed)
        {
            // Depth-first over task data nodes, populating each node's children with argument 0
            // before it is examined. Only nodes that cannot contain children are tested against
            // the command, so a container is searched into but never returned. Returns the first
            // match found, or null.
            parentItem.PopulateChildTaskDataNodes (0);
            foreach (TaskDataWrapperNode childTaskData in parentItem.Children)
            {
                if (childTaskData.CanContainChildItems)
                {
                    childTaskData.PopulateChildTaskDataNodes (0);
                }

                if ((false == childTaskData.CanContainChildItems) 
                    && childTaskData.MatchesCommand (commandNumber, taskId, unparsed))
                {
                    return ( childTaskData );
                }

                if (childTaskData.Children.Count > 0)
                {
                    TaskDataWrapperNode foundItem = FindChildToolBoxItem (childTaskData, commandNumber, taskId, unparsed);
                    if ( null != foundItem )
                    {
                        return ( foundItem );
                    }
                }
            }

			return (null);
        }

        private bool SwapCmdInChildTaskItems (IList<TaskItem> childTaskItems, uint oldCmd, string oldTask, uint newCmd, string newTask)
        {
            // Every direct item that matches the old command is updated, not just the first. Only
            // when none matched does it search each item's ParentTaskData tree; it updates the
            // first node found there and stops. Returns whether anything was updated.
            bool foundItem = false;
            foreach (TaskItem childTaskItem in childTaskItems)
            {
                if (childTaskItem.TaskData.MatchesCommand (oldCmd, oldTask, null))
                {
                    childTaskItem.TaskData.UpdateCommandData (newCmd, newTask, null);
                    foundItem = true;
                }
            }

            if (foundItem)
                return ( true );

            foreach (TaskItem childTaskItem in childTaskItems)
            {
                TaskDataWrapperNode foundItem2 = FindChildToolBoxItem (childTaskItem.ParentTaskData, oldCmd, oldTask, null);
                if (foundItem2 != null)
                {
                    foundItem2.UpdateCommandData (newCmd, newTask, null);
                    return ( true );
                }
            }

            return ( false );
        }

        private bool SelectChildTaskItems (IList<TaskItem> childTaskItems, uint commandNumber, string taskId, string unparsed)
        {
            bool foundItem = false;

            // don't need to do anything in cases where items aren't populated
            if ((null == childTaskItems) || (0 == childTaskItems.Count))
                return ( false );

            // Every item's toggle state is reset: a matching item is toggled on only when its tool
            // type is StandardToggle, and all other items are turned off. Several items can match,
            // and each of them is marked.
            foreach (TaskItem childTaskItem in childTaskItems)
            {
                if (childTaskItem.TaskData.MatchesCommand (commandNumber, taskId, unparsed))
                {
                    if (TaskItemToolType.StandardToggle == childTaskItem.TaskData.ToolType)
                    {
                        childTaskItem.Toggled = true;
                    }
                    else
                    {
                        childTaskItem.Toggled = false;
                    }
                    foundItem = true;
                }
                else
                {
                    childTaskItem.Toggled = false;
                }
            }

            if (foundItem)
                return ( true );

            // When nothing matched directly, the first item whose ParentTaskData tree holds a
            // matching leaf takes that node as its TaskData, so the button now stands for the
            // found command. It is toggled on for StandardToggle tools.
            foreach (TaskItem childTaskItem in childTaskItems)
            {
                TaskDataWrapperNode foundItem2 = FindChildToolBoxItem (childTaskItem.ParentTaskData, commandNumber, taskId, unparsed);
                if (foundItem2 != null)
                {
                    childTaskItem.TaskData = foundItem2;
                    if (TaskItemToolType.StandardToggle == foundItem2.ToolType)
                    {
                        childTaskItem.Toggled = true;
                    }
                    else
                    {
                        childTaskItem.Toggled = false;
                    }
                    return ( true );
                }
            }

            return ( false );
        }

        internal void SelectTaskItems (uint commandNumber, string taskId, string unparsed, TaskGroup parentTaskGroup, TaskToolBox taskToolBox)
        {
            if ( null == parentTaskGroup )
                return;

            // Groups with no items are skipped; a null group was already rejected above.
            if ((parentTaskGroup.TaskItems.Count < 1) || (0 == parentTaskGroup.TaskItems.Items.Count))
                return;

            SelectChildTaskItems (parentTaskGroup.TaskItems.Items, commandNumber, taskId, unparsed);

            // loop through child sets too
            if (TaskLayoutMode.Panel == parentTaskGroup.TaskLayoutMode)
            {
                // In Panel layout each item's child set is processed too; other layouts touch only
                // the top-level items.
                foreach (TaskItem taskItem in parentTaskGroup.TaskItems)
                {
                    SelectChildTaskItems (taskItem.ChildTaskItems, commandNumber, taskId, unparsed);
                }
            }
        }

        internal void SwapCmdInTaskItems (uint oldCmd, string oldTask, uint newCmd, string newTask, TaskGroup parentTaskGroup, TaskToolBox taskToolBox)
        {
            if ( null == parentTaskGroup )
                return;

            // Unlike SelectTaskItems there is no empty-group check here; an empty list simply
            // matches nothing.
            SwapCmdInChildTaskItems (parentTaskGroup.TaskItems.Items, oldCmd, oldTask, newCmd, newTask);
            // loop through child sets too
            if (TaskLayoutMode.Panel == parentTaskGroup.TaskLayoutMode)
            {
                foreach (TaskItem taskItem in parentTaskGroup.TaskItems)
                {
                    SwapCmdInChildTaskItems (taskItem.ChildTaskItems, oldCmd, oldTask, newCmd, newTask);
                }
            }
        }

        public int SelectIconsByCmd (uint commandNumber, string taskId, int selectType, string unparsed)
        {
            // Acts only for the EMPHASIZE_CACHED select type, only once task tool processing is
            // complete, and only while layout requests are not being ignored. Every path returns
            // 0.
            if (EMPHASIZE_CACHED != selectType)
                return ( 0 );

            if (!TaskToolBox.TaskToolProcessingComplete)
                return ( 0 );

            if (TaskToolBox.IgnoreLayoutRequest)
                return ( 0 );

            WindowManager windowManager = WindowManager.GetForMicroStation();

            // The interface preference file is pushed open before the scan and popped closed after
            // it, so the two calls stay paired around the loop.
            Bentley.MicroStation.Templates.Support.ToolBoxManager.InterfaceUserPrefFilePushOpen();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null == taskToolbox) || taskToolbox.IsDisposed)
                    continue;

                // The main group and the active group of each live toolbox are both updated; a
                // null group is ignored inside SelectTaskItems.
                SelectTaskItems (commandNumber, taskId, unparsed, taskToolbox.MainTaskGroup, taskToolbox);
                SelectTaskItems (commandNumber, taskId, unparsed, taskToolbox.ActiveTaskGroup, taskToolbox);
            }

            Bentley.MicroStation.Templates.Support.ToolBoxManager.InterfaceUserPrefFilePopClose();

            return ( 0 );
        }

        public void SwapCmd (uint oldCmd, string oldTask, uint newCmd, string newTask)
        {
            // Ignored until task tool processing completes. After that, the swap is applied to the
            // main and active groups of every live toolbox.
            if (false == TaskToolBox.TaskToolProcessingComplete)
                return;

            WindowManager windowManager = WindowManager.GetForMicroStation();

            foreach( System.Collections.DictionaryEntry entry in windowManager.Windows )
            {
                Bentley.Windowing.WindowContent windowContent = entry.Value as Bentley.Windowing.WindowContent;
                if ( null == windowContent )
                    continue;

                TaskToolBox taskToolbox = windowContent.Content as TaskToolBox;
                if ((null == taskToolbox) || taskToolbox.IsDisposed)
                    continue;

                SwapCmdInTaskItems (oldCmd, oldTask, newCmd, newTask, taskToolbox.MainTaskGroup, taskToolbox);
                SwapCmdInTaskItems (oldCmd, oldTask, newCmd, newTask, taskToolbox.ActiveTaskGroup, taskToolbox);
            }
        }

        public int ShowTaskPickerMenu ()
        {
            // Returns -1 when there is no active toolbox; otherwise shows its task picker menu and
            // returns 0.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
            {
                return ( -1 ); // ERROR
            }

            taskToolbox.ShowTaskPickerMenu ();

            return ( 0 );
        }

        public int ActivatePreviousTask ()
        {
            // Moves the active toolbox back one task; -1 when there is no active toolbox.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
            {
                return ( -1 ); // ERROR
            }

            taskToolbox.NavigatePrevious ();

            return ( 0 );
        }

        public int ActivateNextTask ()
        {
            // Moves the active toolbox forward one task; -1 when there is no active toolbox.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
            {
                return ( -1 ); // ERROR
            }

            taskToolbox.NavigateNext ();

            return ( 0 );
        }

        public int ShowTaskChildrenPickerMenu ()
        {
            // Shows the children picker for the active toolbox; -1 when there is no active
            // toolbox.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
            {
                return ( -1 ); // ERROR
            }

            taskToolbox.ShowTaskChildrenPickerMenu ();

            return ( 0 );
        }

        public int ShowMainTaskChildrenPickerMenu ()
        {
            // Same as ShowTaskChildrenPickerMenu, but for the main task group's children.
            TaskToolBox taskToolbox = GetActiveTaskTaskDialog ();
            if (null == taskToolbox)
            {
                return ( -1 ); // ERROR
            }

            taskToolbox.ShowMainTaskChildrenPickerMenu ();

            return ( 0 );
        }
        #endregion

        internal static Int32 GetTaskNavigationModePref ()
        {
            return ( mdlDialog_getTaskNavigationModePref () );
        }

        internal void SetTaskNavigationPathFromManaged (string path)
        {
            // The flag brackets the native call, so any SetPath call made while it runs returns
            // without acting. The flag is cleared once the native call returns.
            m_settingTaskPathFromManaged = true;
            mdlDialog_setTaskNavigationPathFromManaged (path);
            m_settingTaskPathFromManaged = false;
        }

        private bool AreIntArraysEqual(int[] lhs, int[] rhs)
        {
            // Content equality: two nulls are equal, and null against non-null is not, so an empty
            // array compared with null gives false. Otherwise the lengths must match, then each
            // element in turn.
            if (lhs == null && rhs == null)
            {
                return true;
            }

            if (lhs == null && rhs != null || lhs != null && rhs == null)
            {
                return false;
            }

            if (lhs.Length != rhs.Length)
            {
                return false;
            }

            for (int i = 0; i < lhs.Length; i++)
            {
                if (lhs[i] != rhs[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
