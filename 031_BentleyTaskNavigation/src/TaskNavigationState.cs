/*
 * Keeps the task navigation user interface's persisted state in one EC instance of a lazily built
 * schema, loaded once in the constructor from the application state store and written back by Save
 * only after a change. The State instance holds the active dialog path plus three struct arrays:
 * per-dialog settings keyed by TaskPath, per-task-group layout modes, and last used active group
 * paths keyed by RootPath. Nearly every lookup or update first normalizes the incoming path
 * through GetEffectiveDialogRootPath, then scans the relevant array with a case-insensitive
 * comparison, skipping non-struct and null elements. Setters set m_dirty so that the next Save
 * persists the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.IO;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation.Templates.Support;
using Bentley.Internal.MicroStation;

namespace Bentley.TaskNavigation
    {
    using ECObjects = Bentley.ECObjects.ECObjects;
    using Environment = Bentley.Internal.MicroStation.Environment;

    /// <summary>
    /// Structure to hold the TaskDialog XD instance as well as methods to access the instance.
    /// </summary>
    internal sealed class TaskNavigationState
        {
        /// <summary>
        /// Built on first access to Schema and then shared by every instance of this class.
        /// </summary>
        private static ECSchema s_schema = null;
        /// <summary>
        /// Name under which ApplicationStateIO reads and writes the instance; the constructor and
        /// Save must use the same name so that saved state is found again.
        /// </summary>
        private static string s_StateFileName = @"TaskNavigation";
        /// <summary>
        /// The single State instance that all getters and setters read and modify in place.
        /// </summary>
        private IECInstance m_instance;
        /// <summary>
        /// Set by every mutating method and cleared by the constructor and after a successful
        /// write, so Save skips writing when nothing changed.
        /// </summary>
        private bool m_dirty;

        /// <summary>
        /// Static method to get information about this state as a ECInstance.
        /// </summary>
        public static ECSchema Schema
            {
            get
                {
                // Only the State class is added to the schema; the three struct classes are
                // reachable only as the element types of its array properties.
                if (null == s_schema)
                    {
                    s_schema = new ECSchema("TaskNavigationState", 1, 2, null);

                    ECClass ec = new ECClass("State");
                    ec.Add(new ECProperty("ActiveTaskDialogPath", ECObjects.StringType));

                    // The second constructor argument is true for each class used as an array
                    // element, matching the IsStruct checks that every scan performs on array
                    // entries.
                    IECClass TaskDialogStructClass = new ECClass("TaskDialog", true);
                    TaskDialogStructClass.Add(new ECProperty("TaskPath", ECObjects.StringType));
                    TaskDialogStructClass.Add(new ECProperty("RootPath", ECObjects.StringType));
                    TaskDialogStructClass.Add(new ECProperty("ActiveGroupPath", ECObjects.StringType));
                    TaskDialogStructClass.Add(new ECProperty("TabRootPath", ECObjects.StringType));
                    TaskDialogStructClass.Add(new ECProperty("AutoOpen", ECObjects.IntegerType));
                    IECArrayType TaskDialogStructArray = new ECArrayType(TaskDialogStructClass);

                    ec.Add(new ECProperty("TaskDialogArray", TaskDialogStructArray));

                    IECClass TaskTabViewStructClass = new ECClass("TaskTabView", true);
                    TaskTabViewStructClass.Add(new ECProperty("TaskPath", ECObjects.StringType));
                    TaskTabViewStructClass.Add(new ECProperty("ViewMode", ECObjects.IntegerType));
                    IECArrayType TaskTabViewStructArray = new ECArrayType(TaskTabViewStructClass);

                    ec.Add(new ECProperty("TaskTabArray", TaskTabViewStructArray));

                    IECClass LastUsedTaskStructClass = new ECClass("LastUsedTask", true);
                    LastUsedTaskStructClass.Add(new ECProperty("RootPath", ECObjects.StringType));
                    LastUsedTaskStructClass.Add(new ECProperty("ActiveGroupPath", ECObjects.StringType));
                    IECArrayType LastUsedTaskStructArray = new ECArrayType(LastUsedTaskStructClass);

                    ec.Add(new ECProperty("LastUsedTaskArray", LastUsedTaskStructArray));

                    s_schema.AddClass(ec);
                    // Runs after all classes and properties are added; the schema is not changed
                    // again afterwards.
                    s_schema.TrimToSize();
                    }

                return s_schema;
                }
            }

        public string ActiveTaskDialogPath
            {
            // Returns null when the property has no value, for example in a freshly created
            // instance.
            get { return ECInstanceHelper.GetInstanceStringValue(m_instance, "ActiveTaskDialogPath", null); }
            set 
                { 
                // Writes only when the stored value is null or differs from the incoming value,
                // ignoring case, so assigning an equal path leaves m_dirty unchanged.
                if (m_instance["ActiveTaskDialogPath"].IsNull || 0 != String.Compare(value, m_instance["ActiveTaskDialogPath"].StringValue, true))
                    {
                    // The stored form is the normalized path, so setting the path of the task tree
                    // root stores a single backslash.
                    m_instance["ActiveTaskDialogPath"].StringValue = GetEffectiveDialogRootPath(value);
                    m_dirty = true;
                    }
                }
            }

        /// <summary>
        /// Cache mapping TaskTabView TaskPath to ViewMode. It is filled from the instance on first
        /// use and updated by SetLayoutMode alongside the instance.
        /// </summary>
        private Dictionary<string, int> m_layoutModes;
        private Dictionary<string, int> LayoutModes
            {
            get
                {
                // The cache is built only once, so any later change to TaskTabArray must also be
                // made in m_layoutModes, as SetLayoutMode does.
                if (null == m_layoutModes)
                    {
                    IECArrayValue tabs = (IECArrayValue)m_instance["TaskTabArray"];

                    m_layoutModes = new Dictionary<string, int>();
                    for (int tabIndex = 0; tabIndex < tabs.Count; tabIndex++)
                        {
                        IECPropertyValue tabStruct = tabs[tabIndex];
                        if (!tabStruct.IsStruct)
                            continue;
                        IECStructValue tabInstance = (IECStructValue)tabStruct;
                        if (null == tabInstance || tabInstance.IsNull)
                            continue;

                        // Keys are stored exactly as read, and the dictionary lookup compares them
                        // case-sensitively. If two entries share a TaskPath, the later array
                        // element wins.
                        m_layoutModes[tabInstance["TaskPath"].StringValue] = tabInstance["ViewMode"].IntValue;
                        }
                    }

                return m_layoutModes;
                }
            }

        /// <summary>
        /// Default ctor.
        /// </summary>
        public TaskNavigationState()
            {
            // Loads the previously saved state for this session, using the schema to interpret the
            // stored data.
            m_instance = ApplicationStateIO.ReadFromXMLStream(s_StateFileName, Schema);
            m_dirty = false;

            // No saved state was read, so start from an empty State instance with empty arrays and
            // a null active path.
            if (null == m_instance)
                {
                IECClass stateClass = Schema.GetClass("State");
                m_instance = stateClass.CreateInstance();
                }
            }

        /// <summary>
        /// Maps a dialog path to the form stored in the state. A path naming the task tree root
        /// becomes a single backslash, and any other path is returned unchanged.
        /// </summary>
        internal string GetEffectiveDialogRootPath(string dialogRootPath)
            {
            string taskTreeRoot = Environment.ExpandVariable("MS_GUITASKTREEROOT");
            // With no task tree root configured, no path is treated as the root and every input is
            // returned unchanged.
            if (String.IsNullOrEmpty(taskTreeRoot))
                return dialogRootPath;

            try
                {  // just in case if path formatting information is bad
                // If the variable names an existing file rather than a directory, the root is read
                // from that file.
                FileInfo fileInfo = new FileInfo(taskTreeRoot);
                if ((null != fileInfo) && fileInfo.Exists)
                    {
                    FileAttributes fileAttributes = File.GetAttributes(taskTreeRoot);
                    if ((fileAttributes & FileAttributes.Directory) != FileAttributes.Directory)
                        {  // points to a file (not a directory).  This must be then a toolbox.
                        List<string> dialogRootPathList = new List<string>();
                        ToolBoxManager.GetRootPathsFromFile(dialogRootPathList, taskTreeRoot);

                        // Unless the file yields exactly one root, every path maps to a single
                        // backslash, even a path that is not the root.
                        if (dialogRootPathList.Count != 1)
                            {
                            // More than one roots defined in the Toolbox or the Toolbox is empty. 
                            // Just return the root path which points to the Toolbox Root Node.
                            return @"\";
                            }

                        // With exactly one root, that root replaces the variable's value as the
                        // path to compare against.
                        taskTreeRoot = dialogRootPathList[0];
                        }
                    }
                }
            catch {}

            // Despite its name, the array is used to strip leading backslashes, so both sides
            // compare without them. For example, "\Tasks" and "Tasks" match and the result is a
            // single backslash. dialogRootPath must not be null here, since TrimStart is called on
            // it.
            char[] trimEnd = { '\\' };
            if (dialogRootPath.TrimStart(trimEnd) == taskTreeRoot.TrimStart(trimEnd))
                {
                return @"\";  // The root-level dialog is corresponding to dgn node in the task tree
                }

            return dialogRootPath;
            }

        /// <summary>
        /// Collects the TaskPath of each dialog entry whose AutoOpen is nonzero, in array order and
        /// in the stored, already normalized form.
        /// </summary>
        public List<string> FindAutoOpenDialogPaths()
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            // Returns null when there are no dialog entries at all, but an empty list when entries
            // exist and none is set to auto-open.
            if (null == tdVal || 0 == tdVal.Count)
                return null;

            List<string> list = new List<string>();

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string taskPath = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);
                int autoOpen = ECInstanceHelper.GetInstanceIntValue(tdInstance, "AutoOpen", 0);
                if (0 != autoOpen)
                    list.Add(taskPath);
                }

            return list;
            }

        /// <summary>
        /// Add a task dialog info.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        public void AddTaskDialogPath(string dialogRootPath)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal)
                return;

            // Normalizing before the duplicate check makes root-equivalent paths collapse to one
            // entry.
            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string dialogPath = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                // The case-insensitive match keeps a single entry per dialog path; re-adding a
                // path that only differs in case changes nothing.
                if (0 == String.Compare(dialogRootPath, dialogPath, true))
                    return; // Entry already existing
                }

            // Takes the element at position Count, just past the existing entries, and fills it as
            // the new entry. m_dirty is only set if that element is a struct.
            IECPropertyValue tdValProperty = tdVal[tdVal.Count];
            if (tdValProperty.IsStruct)
                {
                IECStructValue tdInstance = tdValProperty as IECStructValue;
                tdInstance["TaskPath"].StringValue = dialogRootPath;
                // A new entry starts with empty paths and auto-open off until the matching setters
                // are called.
                tdInstance["RootPath"].StringValue = String.Empty;
                tdInstance["ActiveGroupPath"].StringValue = String.Empty;
                tdInstance["TabRootPath"].StringValue = String.Empty;
                tdInstance["AutoOpen"].IntValue = 0;
                m_dirty = true;
                }
            }

        /// <summary>
        /// Find the root path for a task dialog.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        /// <returns>The content root path associated with the dialog.</returns>
        public string GetDialogRootPath(string dialogRootPath)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return null;

            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(dialogRootPath, foundDialog, true))
                    return ECInstanceHelper.GetInstanceStringValue(tdInstance, "RootPath", null);
                }

            return null;
            }

        /// <summary>
        /// Set the root path for a task dialog.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        /// <param name="contentRootPath">The content root path associated with the dialog.</param>
        public void SetDialogRootPath(string dialogRootPath, string contentRootPath)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return;

            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(dialogRootPath, foundDialog, true))
                    {
                    tdInstance["RootPath"].StringValue = contentRootPath;
                    // ActiveGroupPath is reset to the new content root at the same time, so the
                    // previous active group is discarded whenever the root changes.
                    tdInstance["ActiveGroupPath"].StringValue = contentRootPath;
                    m_dirty = true;
                    }
                }
            }

        /// <summary>
        /// Find the active group path for a task dialog or if not found, the last used dialog.
        /// </summary>
        /// <param name="contentRootPath">The content root path associated with the dialog.</param>
        /// <returns>The active group path for the dialog.</returns>
        public string GetActiveGroupPath(string contentRootPath)
            {
            contentRootPath = GetEffectiveDialogRootPath(contentRootPath);

            IECArrayValue tdVal = m_instance["LastUsedTaskArray"] as IECArrayValue;
            // A missing or empty last used array is not an error; lookup simply continues with the
            // dialog entries.
            if (null != tdVal)
                {
                if (0 < tdVal.Count)
                    {
                    for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                        {
                        IECPropertyValue tdStruct = tdVal[tdIndex];
                        if (!tdStruct.IsStruct)
                            continue;
                        IECStructValue tdInstance = (IECStructValue)tdStruct;
                        if (null == tdInstance || tdInstance.IsNull)
                            continue;

                        string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "RootPath", null);

                        if (0 == String.Compare(contentRootPath, foundDialog, true))
                            return ECInstanceHelper.GetInstanceStringValue(tdInstance, "ActiveGroupPath", null);
                        }
                    }
                }

            // The fallback compares the content root path against each dialog's TaskPath, not its
            // RootPath.
            tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return null;

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(contentRootPath, foundDialog, true))
                    return ECInstanceHelper.GetInstanceStringValue(tdInstance, "ActiveGroupPath", null);
                }

            return null;
            }

        /// <summary>
        /// Set the active group path for a task dialog.
        /// </summary>
        /// <param name="contentRootPath">The content root path associated with the dialog.</param>
        /// <param name="activeGroupPath">The active group path for the dialog.</param>
        public void SetActiveGroupPath(string contentRootPath, string activeGroupPath)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            // This check uses TaskDialogArray only as a guard: while no dialog is registered,
            // nothing is recorded. The variable is then reused for the last used array.
            if (null == tdVal || 0 == tdVal.Count)
                return;

            contentRootPath = GetEffectiveDialogRootPath(contentRootPath);

            tdVal = m_instance["LastUsedTaskArray"] as IECArrayValue;
            if (null == tdVal)
                return;

            bool found = false;

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "RootPath", null);

                if (0 == String.Compare(contentRootPath, foundDialog, true))
                    {
                    found = true;
                    tdInstance["ActiveGroupPath"].StringValue = activeGroupPath;
                    m_dirty = true;
                    // Stops at the first match, so only one last used entry is updated even if
                    // duplicates exist.
                    break;
                    }
                }

            if (!found)
                {
                // Appends by taking the element at position Count, as AddTaskDialogPath does, and
                // fills it only if it is a non-null struct.
                IECPropertyValue tdValProperty = tdVal[tdVal.Count];
                if (tdValProperty.IsStruct)
                    {
                    IECStructValue tdInstance = tdValProperty as IECStructValue;
                    if (null != tdInstance)
                        {
                        tdInstance["RootPath"].StringValue = contentRootPath;
                        tdInstance["ActiveGroupPath"].StringValue = activeGroupPath;
                        m_dirty = true;
                        }
                    }
                }
            }

        /// <summary>
        /// Find the tab root path for a task dialog.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        /// <returns>The tab root path of the dialog.</returns>
        public string GetTabRootPath(string dialogRootPath)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return null;

            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(dialogRootPath, foundDialog, true))
                    return ECInstanceHelper.GetInstanceStringValue(tdInstance, "TabRootPath", null);
                }

            return null;
            }

        /// <summary>
        /// Set the tab root path for a task dialog.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        /// <param name="tabRootPath">The tab root path of the dialog.</param>
        public void SetTabRootPath(string dialogRootPath, string tabRootPath)
            {
            string effectiveTabRootPath = tabRootPath.TrimStart('\\');
            if (effectiveTabRootPath.Length > 0)
                {
                // A non-empty tab path must name an existing node in the task data tree. Otherwise
                // the call returns without changing anything.
                ECXDataTreeNode tabNode = TemplateExtensionManager.TaskDataTree.FindNodeByPath(effectiveTabRootPath, null);
                if (null == tabNode)
                    return;
                }

            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return;

            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(dialogRootPath, foundDialog, true))
                    {
                    // Stores the original argument, leading backslashes included, rather than the
                    // trimmed form used for validation.
                    tdInstance["TabRootPath"].StringValue = tabRootPath;
                    m_dirty = true;
                    }
                }
            }

        /// <summary>
        /// Find the auto-open option for a task dialog.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        /// <returns>True, if the dialog should be opened automatically.</returns>
        public bool GetDialogAutoOpenOption(string dialogRootPath)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return false;

            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(dialogRootPath, foundDialog, true))
                    return (0 != ECInstanceHelper.GetInstanceIntValue(tdInstance, "AutoOpen", 0));
                }

            return false;
            }

        /// <summary>
        /// Set the auto-open option for a task dialog.
        /// </summary>
        /// <param name="dialogRootPath">The task dialog root path.</param>
        /// <param name="autoOpenOption">True, if the dialog should be opened automatically.</param>
        public void SetDialogAutoOpenOption(string dialogRootPath, bool autoOpenOption)
            {
            IECArrayValue tdVal = m_instance["TaskDialogArray"] as IECArrayValue;
            if (null == tdVal || 0 == tdVal.Count)
                return;

            dialogRootPath = GetEffectiveDialogRootPath(dialogRootPath);

            for (int tdIndex = 0; tdIndex < tdVal.Count; tdIndex++)
                {
                IECPropertyValue tdStruct = tdVal[tdIndex];
                if (!tdStruct.IsStruct)
                    continue;
                IECStructValue tdInstance = (IECStructValue)tdStruct;
                if (null == tdInstance || tdInstance.IsNull)
                    continue;

                string foundDialog = ECInstanceHelper.GetInstanceStringValue(tdInstance, "TaskPath", null);

                if (0 == String.Compare(dialogRootPath, foundDialog, true))
                    {
                    // Stored as 1 or 0, so that FindAutoOpenDialogPaths and
                    // GetDialogAutoOpenOption can test it for nonzero.
                    tdInstance["AutoOpen"].IntValue = autoOpenOption ? 1 : 0;
                    m_dirty = true;
                    }
                }
            }

        /// <summary>
        /// Find the layout mode for a task dialog.
        /// </summary>
        /// <param name="taskGroupPath">The task group root path.</param>
        /// <returns>The layout mode for the dialog windows.</returns>
        public TaskLayoutMode? GetLayoutMode(string taskGroupPath)
            {
            if (string.IsNullOrEmpty(taskGroupPath))
                return TaskNavigationConstants.DefaultTaskLayoutMode;

            if (LayoutModes.ContainsKey(taskGroupPath))
                {
                int iLayoutMode = LayoutModes[taskGroupPath];
                // Guards against stored integers outside the enum, which could come from saved
                // state; such values give null instead of an undefined enum value.
                if (Enum.IsDefined(typeof(TaskLayoutMode), iLayoutMode))
                    return (TaskLayoutMode)iLayoutMode;
                }

            return null;
            }

        /// <summary>
        /// Set the layout mode for a task dialog.
        /// </summary>
        /// <param name="taskGroupPath">The task group root path.</param>
        /// <param name="layoutMode">The layout mode for the dialog windows.</param>
        public void SetLayoutMode(string taskGroupPath, TaskLayoutMode layoutMode)
            {
            // Null or empty paths are ignored, which matches GetLayoutMode returning the default
            // for them.
            if (string.IsNullOrEmpty(taskGroupPath))
                return;

            LayoutModes[taskGroupPath] = (int)layoutMode;

            IECArrayValue tabs = m_instance["TaskTabArray"] as IECArrayValue;
            if (null == tabs)
                return;

            bool found = false;

            for (int tabIndex = 0; tabIndex < tabs.Count; tabIndex++)
                {
                IECPropertyValue tabStruct = tabs[tabIndex];
                if (!tabStruct.IsStruct)
                    continue;
                IECStructValue tabInstance = (IECStructValue)tabStruct;
                if (null == tabInstance || tabInstance.IsNull)
                    continue;

                string foundTask = ECInstanceHelper.GetInstanceStringValue(tabInstance, "TaskPath", null);

                // The instance search ignores case while the cache key is exact. For example,
                // after setting "Group" with an existing "group" entry, that entry is updated and
                // the cache gains a separate "Group" key.
                if (0 == String.Compare(taskGroupPath, foundTask, true))
                    {
                    tabInstance["ViewMode"].IntValue = (int)layoutMode;
                    found = true;
                    m_dirty = true;
                    }
                }

            if (!found)
                {
                // Here the array's Add method creates the new element, unlike the dialog and last
                // used appends, which index at Count.
                IECStructValue tabInstance = tabs.Add() as IECStructValue;
                tabInstance["TaskPath"].StringValue = taskGroupPath;
                tabInstance["ViewMode"].IntValue = (int)layoutMode;
                m_dirty = true;
                }
            }

        /// <summary>
        /// Save the instance in the current MicroStation session.
        /// </summary>
        public void Save()
            {
            if (!m_dirty)
                return;

            ApplicationStateIO.WriteToXMLStream(s_StateFileName, m_instance);
            // Cleared only after the write returns, so if the write throws, the state stays dirty
            // and the next Save tries again.
            m_dirty = false;
            }
        }
    }
