internal partial class Module1 {
    /// <summary>
    /// Comparison delegate ordering pages by ascending sort priority. Equal priorities return 0,
    /// and the relative order of equal pages is not fixed.
    /// </summary>
    internal static int CompareTabPagesBySortPriority(Bentley.PointCloud.PointCloudTabPage lhs, Bentley.PointCloud.PointCloudTabPage rhs) {
        // Starts at -1, meaning lhs sorts first. It flips to 1 when lhs has the higher priority
        // and becomes 0 when the priorities are equal. For example, priorities 5 and 3 give 1, so
        // the page with priority 3 sorts first.
        int result = -1;
        if (lhs.GetSortPriority() > rhs.GetSortPriority()) {
            result = -result;
        } else if (lhs.GetSortPriority() == rhs.GetSortPriority()) {
            result = 0;
        }
        return result;
    }
}
namespace Bentley.PointCloud {
    [Bentley.MicroStation.AddInAttribute(MdlTaskID = "POINTCLOUDADDIN", KeyinTree = "Bentley.PointCloud.commands.xml", Password = "ADDIN_PASSWORD_PLACEHOLDER")]
    public partial class PointCloudApp : Bentley.MicroStation.AddIn {
        /// <summary>
        /// Set by Run and exposed through AppObject. On unload it is cleared only if it still
        /// refers to the instance being unloaded.
        /// </summary>
        private static PointCloudApp s_PointCloudApp;
        /// <summary>
        /// Created only in Run, when the publishing add-in is present. OnUnLoaded checks it for
        /// null to decide whether a publish dialog panel has to be removed.
        /// </summary>
        private PointCloudPublishingControl m_publishingCtrl;
        private PointCloudTabForm m_tabForm;
        /// <summary>
        /// Stays null until GetPreference or SetPreference first touches it, which triggers
        /// LoadHastablePref.
        /// </summary>
        private System.Collections.Hashtable m_prefsHashTable;
        /// <summary>
        /// Writes preferences to storage first, then takes down the display style handler and the
        /// publish panel that Run registered.
        /// </summary>
        private unsafe void OnUnLoaded(Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.UnloadedEventArgs argsIn) {
            SaveHastablePref();
            Module1.RemoveDisplayStyleHandler(Module1.GetDisplayStyleHandler());
            if (m_publishingCtrl != null && MicroStation.PublishDgn.PublishDgnAddIn.Instance != null) {
                Bentley.MicroStation.PublishDgn.PublishDgnAddIn.Instance.RemoveGroupPanelFromPublishDialog(Utilities.GetLocalizedString("Point Cloud Settings"));
            }
            // Clearing the static only when it still points here stops one instance's unload from
            // dropping a reference to a different instance.
            if (this == s_PointCloudApp) {
                s_PointCloudApp = null;
            }
        }
        private void LoadHastablePref() {
            // Uses the same two numeric arguments as SaveHastablePref, so loading and saving
            // address the same stored set.
            m_prefsHashTable = Utilities.LoadUserPrefs(1346596946u, 4u);
            string revision = GetPreference("Revision");
            // A stored revision other than "1.0" throws away every loaded value and starts an
            // empty table stamped "1.0". A missing revision keeps the loaded values. By the time
            // SetPreference runs the table is already non-null, so it does not reload.
            if (revision != null && !revision.Equals("1.0")) {
                m_prefsHashTable = new System.Collections.Hashtable();
                SetPreference("Revision", "1.0");
            }
        }
        private void SaveHastablePref() {
            System.IDisposable disposable;
            System.Collections.Hashtable prefs = m_prefsHashTable;
            // If no preference was ever read or written, nothing is saved.
            if (prefs != null) {
                Utilities.SaveUserPrefs(prefs, 1346596946u, 4u);
                disposable = (object)m_prefsHashTable as System.IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        }
        private PointCloudApp(nint mdlDescIn) : base(mdlDescIn) {
        }
        private void ReloadEventMethod(Bentley.MicroStation.AddIn sender, Bentley.MicroStation.AddIn.ReloadEventArgs eventArgs) {
        }
        protected override unsafe int Run(string[] commandLine) {
            // Registers this instance and the reload and unload handlers. OnUnLoaded reverses the
            // panel and display style steps.
            s_PointCloudApp = this;
            ReloadEvent += new Bentley.MicroStation.AddIn.ReloadEventHandler(ReloadEventMethod);
            UnloadedEvent += new Bentley.MicroStation.AddIn.UnloadedEventHandler(OnUnLoaded);
            // The panel is added only when the publishing add-in exists and the byte at offset 6
            // of the mode data is zero.
            if (MicroStation.PublishDgn.PublishDgnAddIn.Instance != null && *(byte*)((nint)Module1.mgds_modesP + 6) == 0) {
                PointCloudPublishingControl publishingCtrl = new PointCloudPublishingControl();
                m_publishingCtrl = publishingCtrl;
                Bentley.MicroStation.PublishDgn.PublishDgnAddIn.Instance.AddGroupPanelToPublishDialog(Utilities.GetLocalizedString("Point Cloud Settings"), publishingCtrl);
            }
            Module1.AddDisplayStyleHandler();
            return 0;
        }
        protected override void OnUnloading(Bentley.MicroStation.AddIn.UnloadingEventArgs eventArgs) {
            eventArgs.ResponseCode = 0;
            base.OnUnloading(eventArgs);
        }
        public static PointCloudApp AppObject {
            get {
                return s_PointCloudApp;
            }
        }
        public unsafe void AttachMultiple() {
            int index;
            string[] fileNames, files;
            string filter = null;
            fileNames = null;
            // If the active model is not 3D, a message goes to the message center and no file
            // dialog opens.
            if (Module1.mdlModelRef_is3D(Module1.mdlModelRef_getActive()) == 0) {
                Utilities.OutputToMessageCenter(11, Utilities.GetLocalizedString("Tool not allowed. Design File is 3D"), null, 0, 2);
            } else {
                filter = "";
                // The filter is filled in place and then passed to the multi-select open dialog.
                Utilities.FillAttachFilterForMSDialog(ref filter);
                Utilities.GetOpenFilenames(ref fileNames, null, filter);
                if (null != fileNames && fileNames.Length != 0) {
                    // All attachments share one undo group, which is then marked, so a single undo
                    // reverses the whole batch. An empty or cancelled selection never starts a
                    // group.
                    Module1.mdlUndo_startGroup();
                    files = fileNames;
                    index = 0;
                    if (0 < fileNames.Length) {
                        do {
                            AttachCoincident(files[index]);
                            index = index + 1;
                        } while (index < files.Length);
                    }
                    Module1.mdlUndo_endGroup();
                    Module1.mdlUndo_mark();
                }
            }
        }
        public void ReloadTabForm() {
            PointCloudTabForm tabForm = m_tabForm;
            // Only a live form is reloaded. A disposed form is left alone until ShowTabForm
            // replaces it.
            if (tabForm != null && !tabForm.IsDisposed) {
                m_tabForm.ReloadTabPages();
            }
        }
        public void CloseTabForm() {
            PointCloudTabForm tabForm = m_tabForm;
            if (tabForm != null) {
                tabForm.DoClose();
            }
        }
        public void ShowTabForm(string tabName, string selectedItem) {
            // After this call m_tabForm is non-null and not disposed, so the tab and item
            // selection that follow are safe.
            ShowTabForm();
            m_tabForm.SetSelectedTab(tabName);
            m_tabForm.SetSelectedItem(selectedItem);
        }
        public void ShowTabForm() {
            PointCloudTabForm tabForm = m_tabForm;
            // A disposed form cannot be shown again, so a new instance takes its place.
            if (tabForm == null || tabForm.IsDisposed) {
                m_tabForm = new PointCloudTabForm();
            }
            if (m_tabForm.WindowState == System.Windows.Forms.FormWindowState.Minimized) {
                m_tabForm.Restore();
            }
            m_tabForm.Show();
            m_tabForm.Focus();
        }
        public void SetPreference(string key, string value) {
            if (m_prefsHashTable == null) {
                LoadHastablePref();
            }
            m_prefsHashTable[key] = value;
        }
        public string GetPreference(string key) {
            if (m_prefsHashTable == null) {
                LoadHastablePref();
            }
            // A missing key returns null instead of throwing. The cast to string holds because
            // SetPreference stores only strings.
            if (m_prefsHashTable.ContainsKey(key)) {
                return (string)m_prefsHashTable[key];
            }
            return null;
        }
        public PointCloudTabForm TabForm {
            get {
                return m_tabForm;
            }
        }
        public static string POINTCLOUD_SCHEMA_NAME = "PointCloudSchema";
    }
}
