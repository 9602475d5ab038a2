namespace Bentley.MicroStation.PublishDgn
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using Bentley.Interop.MicroStationDGN;
    using Bentley.DGNECPlugin.Common;

    using global::PublishDgn.Interfaces.Transformation;
    using System.IO;

    /// <summary>
    /// PublishFileSetStarted Event arguments.
    /// </summary>
    public class PublishFileSetStartedEventArgs
    {
        private string m_dgnFileName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dgnFileName"></param>
        public PublishFileSetStartedEventArgs(string dgnFileName)
        {
            m_dgnFileName = dgnFileName;
        }

        /// <summary>
        /// Name of the DGN file in the Publishing set.
        /// </summary>
        public string DgnFileName
        {
            get
            {
                return m_dgnFileName;
            }
        }
    }

    /// <summary>
    /// PublishFileSetCompleted Event arguments
    /// </summary>
    public class PublishFileSetCompletedEventArgs
    {
        int m_nSucceeded; // Number of files successfully published.
        int m_nFailed; // Number of files that failed publishing.
        int m_nUpToDate; // Number of files that are up-to-date.
        int m_nAlreadyPublished; // Number of files that are already published.

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="nSucceeded"></param>
        /// <param name="nFailed"></param>
        /// <param name="nUpToDate"></param>
        /// <param name="nAlreadyPublished"></param>
        public PublishFileSetCompletedEventArgs(int nSucceeded, int nFailed, int nUpToDate, int nAlreadyPublished)
        {
            m_nSucceeded = nSucceeded;
            m_nFailed = nFailed;
            m_nUpToDate = nUpToDate;
            m_nAlreadyPublished = nAlreadyPublished;
        }

        /// <summary>
        /// Number of files successfully published.
        /// </summary>
        public int Succeeded { get { return m_nSucceeded; } }

        /// <summary>
        /// Number of files that failed publishing.
        /// </summary>
        public int Failed { get { return m_nFailed; } }

        /// <summary>
        /// Number of files that are up-to-date.
        /// </summary>
        public int UpToDate { get { return m_nUpToDate; } }

        /// <summary>
        /// Number of files that are already published.
        /// </summary>
        public int AlreadyPublished { get { return m_nAlreadyPublished; } }
    }

    /// <summary>
    /// PackageFileSetStarted Event arguments.
    /// </summary>
    public class PackageFileSetStartedEventArgs
    {
        private string m_packageFileName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="packageFileName"></param>
        public PackageFileSetStartedEventArgs(string packageFileName)
        {
            m_packageFileName = packageFileName;
        }

        /// <summary>
        /// Name of the DGN package file
        /// </summary>
        public string PackageFileName
        {
            get
            {
                return m_packageFileName;
            }
        }
    }

    /// <summary>
    /// PackageFileSetCompleted Event arguments
    /// </summary>
    public class PackageFileSetCompletedEventArgs
    {
        private int m_status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public PackageFileSetCompletedEventArgs(int status)
        {
            m_status = status;
        }

        /// <summary>
        /// Status of packaging
        /// </summary>
        public int Status
        {
            get
            {
                return m_status;
            }
        }
    }

    /// <summary>
    /// PackagingMasterFile AND EmbeddingFile Event arguments
    /// </summary>
    public class PackagingFileEventArgs
    {
        private IntPtr m_dgnFileP;
        private string m_originalFileName;
        private string m_packageMasterFileName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dgnFileP"></param>
        /// <param name="originalFileName"></param>
        /// <param name="packageMasterFileName"></param>
        public PackagingFileEventArgs(IntPtr dgnFileP, string originalFileName, string packageMasterFileName)
        {
            m_dgnFileP = dgnFileP;
            m_originalFileName = originalFileName;
            m_packageMasterFileName = packageMasterFileName;
        }

        public IntPtr DgnFileP
        {
            get
            {
                return m_dgnFileP;
            }
        }

        public string OriginalFileName
        {
            get
            {
                return m_originalFileName;
            }
        }

        public string PackageMasterFileName
        {
            get
            {
                return m_packageMasterFileName;
            }
        }
    }

    /// <summary>
    /// OverrideProvenance Event arguments.
    /// </summary>
    public class OverrideProvenanceEventArgs
    {
        string m_fileName;
        string m_fileURL;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileName"></param>
        public OverrideProvenanceEventArgs(string fileName)
        {
            m_fileName = fileName;
        }

        /// <summary>
        /// Name of the file whose provenance will be overriden.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        /// <summary>
        /// File URL to be used.
        /// </summary>
        public string FileURL
        {
            get
            {
                return m_fileURL;
            }
            set
            {
                m_fileURL = value;
            }
        }
    }   

    /// <summary>
    /// ShowingPublishDialog Event arguments.
    /// </summary>
    public class ShowingPublishDialogEventArgs
    {
        private bool m_cancel;

        /// <summary>
        /// Constructor
        /// </summary>
        public ShowingPublishDialogEventArgs()
        {
            m_cancel = false;
        }

        public bool Cancel
        {
            get
            {
                return m_cancel;
            }
            set
            {
                m_cancel = value;
            }
        }
    }

    /// <summary>
    /// Represents an instance of the PublishDgn AddIn.
    /// </summary>
    [AddIn(KeyinTree="publishdgn.commands.xml", MdlTaskID = "PUBLISHDGN", Password = "ADDIN_PASSWORD_PLACEHOLDER")]
    public partial class PublishDgnAddIn : AddIn
    {
        #region Argc & Argv
        public static int s_argc;

        public static unsafe sbyte** s_argv;
        #endregion

        #region Main

        /// <summary>
        /// Represents the entry point for an AddIn.
        /// </summary>
        /// <param name="argc">The number of arguments.</param>
        /// <param name="argv">The array of arguments.</param>
        /// <returns>The load result.</returns>
        public static unsafe int Main(System.Int32 argc,sbyte** argv)
        {
            // Stash args onto extern variables now
            PublishDgnAddIn.s_argc = argc;
            // The raw argv pointer is kept as well as the converted strings because Run hands both
            // s_argc and s_argv unchanged to mdlSystem.oldMdlMain.
            PublishDgnAddIn.s_argv = argv;

            // One managed string per native argument; when argc is zero the array is empty and the
            // loop below does not run.
            string[] commandLine = new string[argc];

            // Convert AnsiStrings to Strings
            for (int i = 0; i < argc; ++i)
            {
                IntPtr unmanagedString = (System.IntPtr)argv[i];
                // Each argument is read as a null-terminated ANSI string, so characters outside
                // the system code page may not survive the conversion.
                commandLine[i] = Marshal.PtrToStringAnsi(unmanagedString);
            }
            // Load receives the descriptor of the MDL application currently running, which is
            // passed on to the AddIn base constructor.
            IntPtr mdlDesc = (System.IntPtr)mdlSystem.getCurrMdlDesc();
            return PublishDgnAddIn.Load(commandLine, mdlDesc);
        }

        #endregion
        private static PublishDgnAddIn s_instance;
        private bool m_isInitialized;
        private bool m_resetPackageFileName;

        /// <summary>Whether the program runs as a remote publishing server's session (no dialog panels then); this
        /// program is never one.</summary>
        public static bool IsRDServerSessionStarted
        {
            get
            {
                return false;
            }
        }

        public static PublishDgnAddIn Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        private PublishDgnAddIn(IntPtr mdlDesc)
            : base(mdlDesc)
        {
            // The last instance constructed becomes the one returned by Instance, and
            // PopulateSettingsManager and Run reach their own state through it.
            s_instance = this;
        }

        #region Events and Delegates
        /// <summary>
        /// Event arguments
        /// <see cref="PublishFileSetCompletedDelegate"/>.
        /// </summary>
        public delegate void PublishFileSetCompletedDelegate(object sender, PublishFileSetCompletedEventArgs e);

        /// <summary>
        /// Event fired for each file in the Publishing set when it has been completed.
        /// </summary>
        public event PublishFileSetCompletedDelegate PublishFileSetCompleted;

        protected void raise_PublishFileSetCompleted(object sender, PublishFileSetCompletedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PublishFileSetCompletedDelegate handler = PublishFileSetCompleted;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// On Publish fileset completed
        /// </summary>
        /// <param name="nSucceeded"></param>
        /// <param name="nFailed"></param>
        /// <param name="nUpToDate"></param>
        /// <param name="nAlreadyPublished"></param>
        public void OnPublishFileSetCompleted(int nSucceeded, int nFailed, int nUpToDate, int nAlreadyPublished)
        {
            raise_PublishFileSetCompleted(this, new PublishFileSetCompletedEventArgs(nSucceeded, nFailed, nUpToDate, nAlreadyPublished));
        }

        /// <summary>
        /// Event arguments.
        /// <see cref="PublishFileSetStartedDelegate"/>.
        /// </summary>
        public delegate void PublishFileSetStartedDelegate(object sender, PublishFileSetStartedEventArgs e);

        /// <summary>
        /// Event is fired before beginning the publishing of each file in the publishing set.
        /// </summary>
        public event PublishFileSetStartedDelegate PublishFileSetStarted;

        protected void raise_PublishFileSetStarted(object sender, PublishFileSetStartedEventArgs e)
        {
            PublishFileSetStartedDelegate handler = PublishFileSetStarted;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void OnPublishFileSetStarted(string dgnFilename)
        {
            raise_PublishFileSetStarted(this, new PublishFileSetStartedEventArgs(dgnFilename));
        }


        /// <summary>
        /// Event arguments.
        /// <see cref="PackageFileSetCompletedDelegate"/>.
        /// </summary>
        public delegate void PackageFileSetCompletedDelegate(object sender, PackageFileSetCompletedEventArgs e);

        /// <summary>
        /// Event fired when the package file set has been completed.
        /// </summary>
        public event PackageFileSetCompletedDelegate PackageFileSetCompleted;

        protected void raise_PackageFileSetCompleted(object sender, PackageFileSetCompletedEventArgs e)
        {
            PackageFileSetCompletedDelegate handler = PackageFileSetCompleted;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void OnPackageFileSetCompleted(int status)
        {
            raise_PackageFileSetCompleted(this, new PackageFileSetCompletedEventArgs(status));
        }

        /// <summary>
        /// Event arguments.
        /// <see cref="PackageFileSetStartedDelegate"/>.
        /// </summary>
        public delegate void PackageFileSetStartedDelegate(object sender, PackageFileSetStartedEventArgs e);

        /// <summary>
        /// Event fired before creating the package file.
        /// </summary>
        public event PackageFileSetStartedDelegate PackageFileSetStarted;

        protected void raise_PackageFileSetStarted(object sender, PackageFileSetStartedEventArgs e)
        {
            PackageFileSetStartedDelegate handler = PackageFileSetStarted;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void OnPackageFileSetStarted(string packageFilename)
        {
            raise_PackageFileSetStarted(this, new PackageFileSetStartedEventArgs(packageFilename));
        }


        /// <summary>
        /// Event arguments.
        /// <see cref="PackagingMasterFileDelegate"/>.
        /// </summary>
        public delegate void PackagingMasterFileDelegate(object sender, PackagingFileEventArgs e);

        /// <summary>
        /// Event fired when packaging the master file.
        /// </summary>
        public event PackagingMasterFileDelegate PackagingMasterFile;

        protected void raise_PackagingMasterFile(object sender, PackagingFileEventArgs e)
        {
            PackagingMasterFileDelegate handler = PackagingMasterFile;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Both name pointers must point to null-terminated UTF-16 strings, because new
        /// string(char*) reads until it finds a zero character.
        /// </summary>
        unsafe public void OnPackagingMasterFile(Bentley.DgnFile* dgnFileP, char* originalFileName, char* packageMasterFileName)
        {
            // The native file pointer is passed to handlers as an IntPtr and is only valid while
            // the native caller keeps that file open.
            IntPtr dgnFileIntPtr = (IntPtr)dgnFileP;
            string originalFileNameString = new string(originalFileName);
            string packageMasterFilenameString = new string(packageMasterFileName);

            raise_PackagingMasterFile(this, new PackagingFileEventArgs(dgnFileIntPtr, originalFileNameString, packageMasterFilenameString));
        }

        /// <summary>
        /// Event arguments.
        /// <see cref="EmbeddingFileDelegate"/>.
        /// </summary>
        public delegate void EmbeddingFileDelegate(object sender, PackagingFileEventArgs e);

        /// <summary>
        /// Event fired when embedding sub-files into package.
        /// </summary>
        public event EmbeddingFileDelegate EmbeddingFile;

        protected void raise_EmbeddingFile(object sender, PackagingFileEventArgs e)
        {
            EmbeddingFileDelegate handler = EmbeddingFile;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Same marshalling as OnPackagingMasterFile, but it raises EmbeddingFile, once for each
        /// sub-file embedded in the package.
        /// </summary>
        unsafe public void OnEmbeddingFile(Bentley.DgnFile* dgnFileP, char* originalFileName, char* packageMasterFileName)
        {
            IntPtr dgnFileIntPtr = (IntPtr)dgnFileP;
            string originalFileNameString = new string(originalFileName);
            string packageMasterFilenameString = new string(packageMasterFileName);

            raise_EmbeddingFile(this, new PackagingFileEventArgs(dgnFileIntPtr, originalFileNameString, packageMasterFilenameString));
        }

        /// <summary>
        /// Override the source fileURL value in the file's provenance record.
        /// </summary>
        public delegate void OverrideProvenanceSourceEventHandler(object sender, OverrideProvenanceEventArgs e);

        /// <summary>
        /// Event fired when overriding the source fileURL value of the file's provenance property.
        /// </summary>
        public event OverrideProvenanceSourceEventHandler OverrideProvenanceSource;

        protected void raise_OverrideProvenanceSource(object sender, OverrideProvenanceEventArgs e)
        {
            OverrideProvenanceSourceEventHandler handler = OverrideProvenanceSource;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// The caller's fileURL is replaced only when a handler sets FileURL; otherwise it is kept.
        /// </summary>
        unsafe public void OnOverrideProvenanceSource(ref string fileURL, string fileName)
        {
            // The event args carry only the file name, so handlers cannot see the current URL;
            // they can only supply a new one.
            OverrideProvenanceEventArgs overrideProvenanceArgs = new OverrideProvenanceEventArgs(fileName);
            raise_OverrideProvenanceSource(this, overrideProvenanceArgs);
            // If several handlers are attached, the value set by the last one to run wins.
            if (overrideProvenanceArgs.FileURL != null)
                fileURL = overrideProvenanceArgs.FileURL;
        }

        /// <summary>
        /// Override the target fileURL value of the file's provenance record.
        /// </summary>
        public delegate void OverrideProvenanceTargetEventHandler(object sender, OverrideProvenanceEventArgs e);

        /// <summary>
        /// Overrides the target fileURL value of the file's provenance property.
        /// </summary>
        public event OverrideProvenanceTargetEventHandler OverrideProvenanceTarget;

        protected void raise_OverrideProvenanceTarget(object sender, OverrideProvenanceEventArgs e)
        {
            OverrideProvenanceTargetEventHandler handler = OverrideProvenanceTarget;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Works the same way as OnOverrideProvenanceSource: with no handler, the target URL is
        /// kept.
        /// </summary>
        unsafe public void OnOverrideProvenanceTarget(ref string fileURL, string fileName)
        {
            OverrideProvenanceEventArgs overrideProvenanceArgs = new OverrideProvenanceEventArgs(fileName);
            raise_OverrideProvenanceTarget(this, overrideProvenanceArgs);
            if (overrideProvenanceArgs.FileURL != null)
                fileURL = overrideProvenanceArgs.FileURL;
        }

        /// <summary>
        /// Event arguments. 
        /// <see cref="LoadingSettingsDelegate"/>.
        /// </summary>
        public delegate void LoadingSettingsDelegate(object sender, SettingsEventArgs e);

        /// <summary>
        /// Event fired when loading settings.
        /// </summary>
        public event LoadingSettingsDelegate LoadingSettings;

        protected void raise_LoadingSettings(object sender, SettingsEventArgs e)
        {
            LoadingSettingsDelegate handler = LoadingSettings;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Forwards the SettingsManager event to this add-in's own subscribers, with this add-in as
        /// the sender in place of the original sender.
        /// </summary>
        public void OnLoadingSettings(object sender, SettingsEventArgs e)
        {
            raise_LoadingSettings(this, e);
        }

        /// <summary>
        /// Event arguments. 
        /// <see cref="SavingSettingsDelegate"/>.
        /// </summary>
        public delegate void SavingSettingsDelegate(object sender, SettingsEventArgs e);

        /// <summary>
        /// Event fired when saving settings.
        /// </summary>
        public event SavingSettingsDelegate SavingSettings;

        protected void raise_SavingSettings(object sender, SettingsEventArgs e)
        {
            SavingSettingsDelegate handler = SavingSettings;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void OnSavingSettings(object sender, SettingsEventArgs e)
        {
            raise_SavingSettings(this, e);
        }

        /// <summary>
        /// Event arguments. 
        /// <see cref="ResetUISettingsDelegate"/>.
        /// </summary>
        public delegate void ResetUISettingsDelegate(object sender, EventArgs e);

        /// <summary>
        /// Event fired when resetting UI settings.
        /// </summary>
        public event ResetUISettingsDelegate ResetUISettings;

        protected void raise_ResetUISettings(object sender, EventArgs e)
        {
            ResetUISettingsDelegate handler = ResetUISettings;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void OnResetUISettings(object sender, EventArgs e)
        {
            raise_ResetUISettings(this, e);
        }

        /// <summary>
        /// Event arguments.
        /// <see cref="ShowingPublishDialogDelegate"/>.
        /// </summary>
        public delegate void ShowingPublishDialogDelegate(object sender, ShowingPublishDialogEventArgs e);

        /// <summary>
        /// Event fired when showing the Publish dialog.
        /// </summary>
        public event ShowingPublishDialogDelegate ShowingPublishDialog;

        protected void raise_ShowingPublishDialog(object sender, ShowingPublishDialogEventArgs e)
        {
            ShowingPublishDialogDelegate handler = ShowingPublishDialog;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Cancel starts as false, so the dialog is only suppressed if a handler sets it to true;
        /// if handlers disagree, the last one to run decides.
        /// </summary>
        public void OnShowingPublishDialog(ref bool cancel)
        {
            ShowingPublishDialogEventArgs showPublishDialogArgs = new ShowingPublishDialogEventArgs();
            raise_ShowingPublishDialog(this, showPublishDialogArgs);
            cancel = showPublishDialogArgs.Cancel;
        }

        #endregion

        private IWorkFlowHelperInterface m_workflowHelperInstance;

        internal IWorkFlowHelperInterface WorkflowHelperInstance
        {
            get
            {
                return this.m_workflowHelperInstance;
            }
        }

        private SettingsManager m_settingsManager;

        /// <summary>
        /// Throws instead of returning null, so it must not be read before PopulateSettingsManager
        /// has run inside Run.
        /// </summary>
        internal SettingsManager SettingsManagerInstance
        {
            get
            {
                if (this.m_settingsManager == null)
                {
                    throw new ApplicationException("SettingsManagerInstance should not be null");
                }
                else
                {
                    return this.m_settingsManager;
                }
            }
        }

        private void PopulateSettingsManager()
        {
            // A workflow helper instance decides whether settings use a publish settings path;
            // without one, an empty path and false are passed instead.
            if (Instance.WorkflowHelperInstance != null)
            {
                string publishPath = TransformUtility.GetPublishSettingsPath();
                m_settingsManager = new SettingsManager(publishPath, null, true);
            }
            else
            {
                // If CommonFramework is not installed
                m_settingsManager = new SettingsManager("", null, false);
            }
            
             // These subscriptions are added each time this method runs, so calling it again on
             // the same manager would raise every settings event more than once.
             m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(OnLoadingSettings);
            m_settingsManager.SavingSettings += new SettingsManager.SettingsEventHandler(OnSavingSettings);
            m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(OnResetUISettings);
        }

        private MainPublishDialog m_mainPublishDialog;

        /// <summary>
        /// Has no effect until Run has created the dialog, which happens only when graphics are
        /// initialized, so panels added earlier or without graphics are dropped.
        /// </summary>
        public void AddGroupPanelToPublishDialog(string titleOfGroupPanel, System.Windows.Forms.Control controlToBeHosted)
        {
            if (m_mainPublishDialog != null)
            {
                m_mainPublishDialog.AddGroupPanel(titleOfGroupPanel, controlToBeHosted);
            }
        }

        /// <summary>
        /// Removal is keyed by the title that was used when the panel was added.
        /// </summary>
        public void RemoveGroupPanelFromPublishDialog(string titleOfGroupPanel)
        {
            if (m_mainPublishDialog != null)
            {
                m_mainPublishDialog.RemoveGroupPanel(titleOfGroupPanel);
            }
        }

        /// <summary>
        /// The base class is notified before the dialog is disposed; the dialog is never created
        /// when graphics were not initialized, hence the null check.
        /// </summary>
        protected sealed override void OnUnloaded(AddIn.UnloadedEventArgs eventArgs)
        {
            base.OnUnloaded(eventArgs);

            if (m_mainPublishDialog != null)
            {
                m_mainPublishDialog.Dispose();
            }
        }

        protected sealed override unsafe int Run(string[] commandLine)
        {
            // The native MDL main runs first, before any managed setup, using the raw arguments
            // saved in Main.
            mdlSystem.oldMdlMain(PublishDgnAddIn.s_argc, PublishDgnAddIn.s_argv);
            
            // The workflow helper has to exist before PopulateSettingsManager, which uses it to
            // pick the settings path.
            m_workflowHelperInstance = TransformUtility.CreateWorkflowHelperInstance();
            Instance.PopulateSettingsManager();

            // The publish dialog and the design-file hook are only set up when a graphical session
            // exists; otherwise the add-in starts without any UI.
            if (mdlSystem.isGraphicsInitialized() != 0)
            {
                // The dialog shares the settings manager, so PopulateSettingsManager must already
                // have succeeded or SettingsManagerInstance will throw here.
                m_mainPublishDialog = new MainPublishDialog(Instance.SettingsManagerInstance);
                
                // We want DialogBoxRun.
                m_mainPublishDialog.Modal = true;

                // Handoff to the form
                m_isInitialized = true;
                NewDesignFileEvent += new AddIn.NewDesignFileEventHandler(PublishDgnAddIn_NewDesignFileEvent);
                
            }
            else
            {
                // Handoff to TA
                m_isInitialized = true;
            }

            // Set on both paths, after initialization, before returning zero to the host.
            m_resetPackageFileName = true;
            return 0;
        }

        /// <summary>
        /// Shows the publish dialog, unless a ShowingPublishDialog subscriber cancels it.
        /// </summary>
        public static void CmdShowPublishDialog(string unparsed)
        {
            PublishDgnAddIn addIn = Instance;
            if (null == addIn || null == addIn.m_mainPublishDialog)
                return;

            bool cancel = false;
            addIn.OnShowingPublishDialog(ref cancel);
            if (cancel)
                return;

            DialogResult result = addIn.m_mainPublishDialog.ShowDialog();
            addIn.MessageCenter.ShowInfoMessage("Publish dialog: " + result, null, false);
        }

        /// <summary>
        /// A new design file is open: its schemas come from a new connection, and the package is named after it.
        /// </summary>
        private void PublishDgnAddIn_NewDesignFileEvent(AddIn sender, AddIn.NewDesignFileEventArgs eventArgs)
        {
            if (!m_isInitialized || AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen != eventArgs.WhenCode)
                return;

            TransformUtility.CloseRepositoryConnectionAndSession();
            if (m_resetPackageFileName && !string.IsNullOrEmpty(eventArgs.Name))
            {
                PackageSettings packageSettings = SettingsManagerInstance.CurrentPackageSettings;
                packageSettings.PackageFileFullPath = Path.ChangeExtension(Path.GetFullPath(eventArgs.Name), ".idgn");
                packageSettings.PackageFileDisplayName = Path.GetFileNameWithoutExtension(eventArgs.Name);
                m_mainPublishDialog.UpdateSettings();
            }
        }

        public static void CmdFeatureTrack(string unparsed)
        {
        }
    }
}
