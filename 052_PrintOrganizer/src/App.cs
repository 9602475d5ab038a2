/*
 * Runs the print add-in inside MicroStation: it keeps one static instance, tracks its lifecycle
 * with flags and a reference count, loads and saves user settings as XML, and forwards host events
 * to the rest of the program. Run records whether graphics are available. StartApplication then
 * creates the logger, print manager, settings and message handler. InitializeInstance creates the
 * form and a new document, then takes a reference. CloseApplication either closes a visible form
 * or calls ExitInstance, which releases the managers and calls ShutdownApplication. Shutdown saves
 * settings and queues the unload only when the reference count reaches zero. Model and design-file
 * events maintain a list of unsaved model names, and undo/redo events on print-style XAttributes
 * make the print style editor reload.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.Internal.MicroStation;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;

namespace PrintOrganizer
{
    /// <summary>
    /// Registers the class with MicroStation as an add-in whose task id matches the name that
    /// ShutdownApplication passes to the silent unload keyin, with keyin commands taken from the
    /// named XML resource.
    /// </summary>
    [AddInAttribute(MdlTaskID = "PrintOrganizer", KeyinTree="PrintOrganizer.PrintOrganizer.commands.xml", 
        Password="YOUR_ADDIN_PASSWORD")]
    internal sealed class App : AddIn
    {
        #region beware - do not modify!
        public delegate void MstnNewDesignFileEventHandler(AddIn sender, NewDesignFileEventArgs eventArgs);
        public delegate void MstnModelChangedEventHandler(AddIn sender, ModelChangedEventArgs eventArgs);
        /// <summary>
        /// Re-raised by NewDesignFileHandler and ModelChangedHandler with the same sender and
        /// arguments, so other parts of the program can react to host events through this class.
        /// </summary>
        public event MstnNewDesignFileEventHandler MstnNewDesignFileEvent;
        public event MstnModelChangedEventHandler MstnModelChangedEvent;
        #endregion

        #region private members
        /// <summary>
        /// Combined with the per-user local application data folder by
        /// GetPersistentSettingsFilePath.
        /// </summary>
        private const string PersistentSettingsFilename = "PrintOrganizerSettings.xml";
        /// <summary>
        /// Compared with the major id of each XAttribute in PrintStyleXAttributeUndoRedo to pick
        /// out print-style changes during undo or redo.
        /// </summary>
        private const ushort PRINTSTYLE_XATTRIBUTE_MAJORID = 22298;
        /// <summary>
        /// Set by the constructor; the static accessors read through it without a null check, so
        /// they must not be used before the add-in has been constructed.
        /// </summary>
        private static App s_app = null;                // This app instance
        private MessageHandler m_msghdlr = null;        // Message handler
        private AppForm m_form = null;                  // Main dialog
        private DocumentManager m_docmgr = null;        // App document manager
        private ProviderManager m_provmgr = null;       // App provider manager
        /// <summary>
        /// Set only by StartApplication once a print manager has been obtained, and cleared by
        /// ShutdownApplication; CloseApplication does nothing while it is false.
        /// </summary>
        private bool m_isRunning = false;               // App is running or not
        /// <summary>
        /// Holds the result of DocumentManager.NewDocument from InitializeInstance and blocks a
        /// second initialization while it is true.
        /// </summary>
        private bool m_isBatchPrintAppRunning = false;  // App is initialized and running
        /// <summary>
        /// Lets ShowForm and HideForm call the form only when the state actually changes.
        /// </summary>
        private bool m_isFormVisible = false;           // True=form visible, false=form closed or hidden

        private IPrintManager m_printManager = null;    // Current print manager instance
        private Bentley.Logging.ILogger m_logger = null;// Application logger
        private BackgroundOperation m_backgroundOperation = null;// Current background operation
        private PersistentSettings m_persistentSettings = null;  // Application settings that survive MicroStation sessions
        /// <summary>
        /// Captured before a new design file opens and compared with the value read afterwards in
        /// NewDesignFileHandler to detect a change of document session.
        /// </summary>
        private string m_dmsSessionIdString = null; // MicroStation session id
        private int m_mainManagedThreadId = 0;      // ManagedThread id of the main managed thread
        /// <summary>
        /// Model names added on create, modify and info changes, and cleared after a save completes
        /// or when a new design file opens; the same name can appear more than once because
        /// additions are not checked.
        /// </summary>
        public List<string> m_unsavedModels;        // List of models with unsaved changes
        /// <summary>
        /// Native entry points in ustation.dll, called with the cdecl convention, that report
        /// graphics state and work mode and that can close the design file or exit the host.
        /// </summary>
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_fbOnly", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlSystem_fbOnly();
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_isGraphicsInitialized", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlSystem_isGraphicsInitialized();
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_closeDesignFile", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlSystem_closeDesignFile();
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_exitMicroStation", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern void mdlSystem_exitMicroStation(int status, int error, int arg);
        [DllImport("ustation.dll", EntryPoint = "mdlSystem_getWorkmode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlSystem_getWorkmode();
        /// <summary>
        /// Starts true and is replaced by Run from the native graphics checks, so code that runs
        /// before Run sees graphics mode.
        /// </summary>
        private bool m_isRunningInMstnGraphicsMode = true;
        /// <summary>
        /// Incremented by AddRef after a successful InitializeInstance and decremented by
        /// ShutdownApplication, which tears down only when the count reaches zero.
        /// </summary>
        private UInt32 m_refCount = 0;

        // All changes to the print style need to flush the print style editor
        XAttributeUndoRedoEventHandler m_printStyleXAttributeUndoRedoDelegate = null;
        /// <summary>
        /// Both delegates are kept so EnablePrintStyleEditorRefreshProcessing can unsubscribe the
        /// same instances and avoid subscribing twice.
        /// </summary>
        UndoRedoFinishedEventHandler   m_printStyleUndoRedoFinishedDelegate = null;
        /// <summary>
        /// Set by the XAttribute undo/redo handler when a print-style attribute is involved, and
        /// consumed and cleared by the undo/redo finished handler.
        /// </summary>
        static bool s_printStyleUndoRedoTriggered = false;
        #endregion

        #region private methods

        /// <summary>
        /// Private constructor
        /// </summary>
        /// <param name="mdlDesc"></param>
        internal App(IntPtr mdlDesc) : base(mdlDesc)
        {
            // Published first, so the static accessors resolve to this instance from the moment
            // the constructor runs.
            s_app = this;
            m_msghdlr = null;
            m_form = null;
            m_docmgr = null;
            m_provmgr = null;
            m_isRunning = false;
            m_isBatchPrintAppRunning = false;
            m_isFormVisible = false;
            m_printManager = null;
            m_logger = null;
            m_backgroundOperation = null;
            m_persistentSettings = null;
            m_isRunningInMstnGraphicsMode = true;
            m_refCount = 0;
            m_unsavedModels = new List<string>();
            // Records the thread that constructed the add-in, exposed through MainManagedThreadId.
            m_mainManagedThreadId = Thread.CurrentThread.ManagedThreadId;
            // The three host events are subscribed for the whole life of the instance, unlike the
            // undo/redo events, which are switched on and off separately.
            this.FileSaveEvent      += new FileSaveEventHandler(ActiveDesignFileSaveHandler);
            this.NewDesignFileEvent += new NewDesignFileEventHandler(NewDesignFileHandler);
            this.ModelChangedEvent  += new ModelChangedEventHandler(ModelChangedHandler);
            m_printStyleXAttributeUndoRedoDelegate = null;
            m_printStyleUndoRedoFinishedDelegate   = null;
        }

        /// <summary>
        /// Returns null when the local application data folder does not exist; both load and save
        /// then skip file access.
        /// </summary>
        private string GetPersistentSettingsFilePath()
        {
            string localPath = Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath;
            if (Directory.Exists(localPath))
            {
                return Path.Combine(localPath, PersistentSettingsFilename);
            }
            return null;
        }

        /// <summary>
        /// Reads the settings with DataContractSerializer and falls back to a fresh default object
        /// when there is no path or when opening or parsing fails. ApplyOverrideSettings is applied
        /// in either case.
        /// </summary>
        private PersistentSettings LoadPersistentSettings()
        {
            PersistentSettings ps;
            string filename = GetPersistentSettingsFilePath();
            if (filename == null)
            {
                ps = new PersistentSettings();
            }
            else
            {
                try
                {
                    // FileShare.ReadWrite lets the read succeed even if another handle has the
                    // file open for writing.
                    FileStream filestream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    DataContractSerializer serializer = new DataContractSerializer(typeof(PersistentSettings));
                    ps = (PersistentSettings)serializer.ReadObject(filestream);
                    filestream.Close();
                }
                catch
                {
                    ps = new PersistentSettings();
                }
            }
            ps.ApplyOverrideSettings();
            return ps;
        }

        /// <summary>
        /// Writes the current settings back to disk and silently does nothing when there is no
        /// folder or when writing fails; FileMode.Create replaces any existing file.
        /// </summary>
        private void SavePersistentSettings()
        {
            string filename = GetPersistentSettingsFilePath();
            if (filename == null)
            {
                return;
            }
            try
            {
                FileStream filestream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                DataContractSerializer serializer = new DataContractSerializer(typeof(PersistentSettings));
                // Going through the PersistentSettings property means that, if settings were never
                // loaded, they are loaded from disk first and written back unchanged.
                serializer.WriteObject(filestream, this.PersistentSettings);
                filestream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports graphics mode only when graphics are initialized and mdlSystem_fbOnly returns
        /// zero; either failed check gives false.
        /// </summary>
        bool IsMstnInGraphicsMode()
        {
            if (mdlSystem_isGraphicsInitialized() == 0 || mdlSystem_fbOnly() != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true only when the native work-mode call returns exactly 1; any other value
        /// gives false.
        /// </summary>
        public bool IsMstnInDwgWorkMode()
        {
            if (1 == mdlSystem_getWorkmode())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the main form hidden, so ShowForm is needed to display it; when the host has no
        /// graphics, the status window singleton is made visible instead.
        /// </summary>
        private bool CreateForm()
        {
            m_form = new AppForm();
            if (m_form != null)
            {
                AppStatusWindow appstatwin = AppStatusWindow.GetInstance();
                if (appstatwin != null && !m_isRunningInMstnGraphicsMode)
                {
                    appstatwin.Visible = true;
                }
                m_isFormVisible = false;
                return true;
            }
            return false;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the instance of PrintOrganizer
        /// </summary>
        /// <returns></returns>
        public static App GetInstance()
        {
            return s_app;
        }

        /// <summary>
        /// Returns the message handler
        /// </summary>
        public static MessageHandler MessageHandler
        {
            // Like the other static accessors, returns whatever StartApplication or
            // InitializeInstance stored, so it is null before those have run and after shutdown
            // clears it.
            get { return s_app.m_msghdlr; }
        }

        /// <summary>
        /// Returns the main form
        /// </summary>
        public static AppForm Form
        {
            get { return s_app.m_form; }
        }

        /// <summary>
        /// Returns the print manager instance
        /// </summary>
        public static  IPrintManager PrintManager
        {
            get { return s_app.m_printManager; }
        }

        /// <summary>
        /// Returns the print document manager
        /// </summary>
        public static DocumentManager DocumentManager
        {
            get { return s_app.m_docmgr; }
        }

        /// <summary>
        /// Returns the provider manager
        /// </summary>
        public static ProviderManager ProviderManager
        {
            get { return s_app.m_provmgr; }
        }

        /// <summary>
        /// Returns the logger
        /// </summary>
        public static Bentley.Logging.ILogger Logger
        {
            get { return s_app.m_logger; }
        }

        /// <summary>
        /// Gets or sets the background operation instance
        /// </summary>
        public static BackgroundOperation BackgroundOperation
        {
            // OnStatusHandler forwards status updates only while this holds an operation; setting
            // it to null stops the forwarding.
            get { return s_app.m_backgroundOperation; }
            set { s_app.m_backgroundOperation = value; }
        }

        /// <summary>
        /// Returns the managed thread id of the thread that created the app.
        /// </summary>
        public static int MainManagedThreadId
        {
            get { return s_app.m_mainManagedThreadId; }
        }

        /// <summary>
        /// Returns true if the OS supports themes
        /// </summary>
        public static bool IsRunningOnXpOrLater
        {
            get
            {
                // Checks for the Windows themes feature rather than reading an OS version number.
                return (System.Windows.Forms.OSFeature.Feature.IsPresent(System.Windows.Forms.OSFeature.Themes));
            }
        }

        /// <summary>
        /// Returns true if PrintOrganizer is running in graphics mode.
        /// This function must be called from the PrintOrganizer main thread. 
        /// </summary>
        public static bool IsRunningInMstnGraphicsMode
        {
            // Reflects the value Run computed, or true if Run has not been called.
            get { return s_app.m_isRunningInMstnGraphicsMode; }
        }

        /// <summary>
        /// Returns true if Print Organizer is currently running.
        /// </summary>
        public bool IsRunning
        {
            get { return this.m_isRunning; }
        }

        /// <summary>
        /// Returns true if PrintOrganizer is running and initialized.
        /// </summary>
        public bool IsBatchPrintAppRunning
        {
            get { return this.m_isBatchPrintAppRunning; }
        }

        /// <summary>
        /// Returns true if the form is visible.
        /// </summary>
        public bool IsFormVisible
        {
            get { return s_app.m_isFormVisible; }
        }

        /// <summary>
        /// Returns the global application settings.
        /// </summary>
        public PersistentSettings PersistentSettings
        {
            // Loads the settings on first access if StartApplication has not already loaded them;
            // later calls return the same object.
            get
            {
                if (s_app.m_persistentSettings == null)
                {
                    s_app.m_persistentSettings = LoadPersistentSettings();
                }
                return s_app.m_persistentSettings;
            }
        }

        /// <summary>
        /// Exposes the same list as the public m_unsavedModels field, not a copy.
        /// </summary>
        public List<string> UnsavedModels
        {
            get { return s_app.m_unsavedModels; }
        }

        /// <summary>
        /// Not thread-safe; it is a plain increment that ShutdownApplication balances with a
        /// decrement.
        /// </summary>
        public void AddRef()
        {
            m_refCount++;
        }

        /// <summary>
        /// Opens the print style dialog through a keyin that carries the current document's printer
        /// configuration path in quotes, and adds the system printer name as a second quoted
        /// argument only for system printers. For example, a non-system printer with path p gives:
        /// printorganizer printstyle dialog "p". Always returns true.
        /// </summary>
        public bool OnDefinePrintStyles()
        {
            DocumentManager docmgr = DocumentManager.GetInstance();
            IPrinter psPrinter = docmgr.GetDocument().Printer;
            FileSpec pcPrintFile = psPrinter.PrncfgFspec;
            string systemPrinterName = psPrinter.IsSystemPrinter ? psPrinter.SystemPrinterName : string.Empty;

            string keyinCommand;
            if (string.IsNullOrEmpty(systemPrinterName))
            {
                keyinCommand = string.Format("printorganizer printstyle dialog \"{0}\"", pcPrintFile.Ufs);
            }
            else
            {
                keyinCommand = string.Format("printorganizer printstyle dialog \"{0}\" \"{1}\"", pcPrintFile.Ufs, systemPrinterName);
            }

            Bentley.Internal.MicroStation.Session.Instance.Keyin(keyinCommand);
            return true;
        }

        /// <summary>
        /// MicroStation is unloading the app.
        /// </summary>
        /// <param name="eventArgs"></param>
        protected override void OnUnloading(UnloadingEventArgs eventArgs)
        {
            // Closes through the normal path, then reports response code 0 before letting the base
            // class finish unloading.
            CloseApplication(null);
            eventArgs.ResponseCode = 0;
            base.OnUnloading(eventArgs);
        }

        /// <summary>
        /// MicroStation is running the app. The app does not take over the thread.
        /// </summary>
        /// <param name="commandLine"></param>
        /// <returns></returns>
        protected override int Run(string[] commandLine)
        {
            // Does no work beyond recording graphics mode and returns 0 at once, so the host
            // thread is not held.
            m_isRunningInMstnGraphicsMode = IsMstnInGraphicsMode();
            return 0;
        }

        /// <summary>
        /// Shows the main form and restores it if minimized.
        /// </summary>
        public void ShowForm()
        {
            // Does nothing until a form exists; otherwise shows it if hidden, restores it if
            // minimized, and refreshes it in every case.
            if (m_form == null)
            {
                return;
            }
            if (!m_isFormVisible)
            {
                m_form.ShowForm();
                m_isFormVisible = true;
            }
            if (m_form.WindowState == FormWindowState.Minimized)
            {
                m_form.Restore();
            }
            m_form.Refresh();
        }

        /// <summary>
        /// Hides the main form.
        /// </summary>
        public void HideForm()
        {
            // Does nothing when there is no form or the form is already hidden.
            if (m_form == null)
            {
                return;
            }
            if (m_isFormVisible)
            {
                m_form.HideForm();
                m_isFormVisible = false;
            }
        }

        /// <summary>
        /// Gets the most recently used printer file spec.
        /// </summary>
        /// <returns>the printer file spec.</returns>
        public FileSpec GetMruPrinterFspec()
        {
            // Returns null when the saved path is empty or the file no longer exists, so callers
            // must handle a missing most recently used printer.
            string filepath = this.PersistentSettings.GetStringValue("MruPrncfgPath", "");
            if (!string.IsNullOrEmpty(filepath) && System.IO.File.Exists(filepath))
            {
                 return new FileSpec(filepath, true);
            }
            return null;
        }

        /// <summary>
        /// Gets the most recently used Windows printer name.
        /// </summary>
        /// <returns>the printer name.</returns>
        public string GetMruWindowsPrinterName()
        {
            // Returns null when no Windows printer name has been saved.
            return this.PersistentSettings.GetStringValue("WindowsPrinterName", null);
        }

        /// <summary>
        /// Updates the status bar first and then the print style editor; a null printer leaves both
        /// unchanged.
        /// </summary>
        public void PrinterChanged(IPrinter newPrinter)
        {
            if (newPrinter == null)
            {
                return;
            }
            UpdatePrinterInStatusbar(newPrinter);
            UpdatePrinterInPrintStyleEditor(newPrinter);
        }

        public void UpdatePrinterInPrintStyleEditor(IPrinter newPrinter)
        {
            if (newPrinter == null)
            {
                return;
            }
            // Builds the same two keyin shapes as OnDefinePrintStyles, but with the
            // papersizeprinter subcommand, so the editor switches printer without reopening the
            // dialog.
            string pcPrintFile = newPrinter.PrncfgFspec.Ufs;
            string systemPrinterName = newPrinter.IsSystemPrinter ? newPrinter.SystemPrinterName : string.Empty;

            string keyinCommand;
            if (string.IsNullOrEmpty(systemPrinterName))
            {
                keyinCommand = string.Format("printorganizer printstyle papersizeprinter \"{0}\"", pcPrintFile);
            }
            else
            {
                keyinCommand = string.Format("printorganizer printstyle papersizeprinter \"{0}\" \"{1}\"", pcPrintFile, systemPrinterName);
            }

            Bentley.Internal.MicroStation.Session.Instance.Keyin(keyinCommand);
        }

        /// <summary>
        /// Shows the system printer name for system printers, and otherwise the name that
        /// FUTools.GetUfsNameExt derives from the configuration file path; does nothing without a
        /// form.
        /// </summary>
        public void UpdatePrinterInStatusbar(IPrinter psPrinter)
        {
            if (psPrinter == null)
            {
                return;
            }
            if (App.Form == null)
            {
                return;
            }
            string name;
            if (psPrinter.IsSystemPrinter)
            {
                name = psPrinter.SystemPrinterName;
            }
            else
            {
                name = Bentley.Print.FUTools.GetUfsNameExt(psPrinter.PrncfgFspec.Ufs);
            }
            App.Form.UpdateStatusBar(StatusBarPanelItem.Printer, name);
        }

        /// <summary>
        /// Initializes the document and loads the application.
        /// </summary>
        /// <returns>true if successful</returns>
        public bool InitializeInstance()
        {
            // Rejects a second initialization while a document is running.
            if (m_isBatchPrintAppRunning == true)
            {
                return false; // This point should never be reached
            }

            // Get the singletons
            m_docmgr = DocumentManager.GetInstance();
            // Stored here so the static DocumentManager and ProviderManager accessors, and
            // ExitInstance, can reach them.
            m_provmgr = ProviderManager.GetInstance();

            // Create the UI
            if (!CreateForm())
            {
                // A failed form creation leaves the running flag false and takes no reference.
                return (false);
            }

            // Initialize and verify the document
            m_isBatchPrintAppRunning = m_docmgr.NewDocument();
            if (m_isBatchPrintAppRunning == true)
            {
                AddRef();
            }
            return m_isBatchPrintAppRunning;
        }

        /// <summary>
        /// Loads the app.
        /// </summary>
        internal void StartApplication()
        {
            // A repeated start request leaves the existing logger, print manager and settings
            // unchanged.
            if (m_isRunning == true)
            {
                // Must have been a duplicate request
                return;
            }
            if (s_app != null)
            {
                m_logger = Bentley.ECSystem.Logging.LoggerManager.CreateLogger("Bentley.PrintOrganizer");
                m_printManager = PrintManagerProxy.GetLocalPrintManager();
                if (m_printManager == null)
                {
                    // Returning here leaves m_isRunning false, so later CloseApplication calls do
                    // nothing.
                    return; // The app is not loadable even with minimal functionality
                }
                // Loads eagerly and replaces any settings loaded lazily through the property
                // earlier.
                m_persistentSettings = LoadPersistentSettings();
                m_msghdlr = MessageHandler.GetInstance();
                // Messages go to the message center when graphics are available and to the console
                // otherwise.
                if (m_isRunningInMstnGraphicsMode)
                {
                    m_msghdlr.Target = MessageHandler.OutputTarget.MessageCenter;
                }
                else
                {
                    m_msghdlr.Target = MessageHandler.OutputTarget.Console;
                }
                m_isRunning = true;
            }
        }

        /// <summary>
        /// Closes the provider and document managers, drops the form and clears the visibility and
        /// document flags, then releases the reference through ShutdownApplication. The logger is
        /// used before the shutdown step clears it.
        /// </summary>
        public void ExitInstance()
        {
            Logger.trace("PrintOrganizer.ExitInstance begin");
            // Shut down other singletons
            m_provmgr.Close();
            m_docmgr.Close();

            // Destroy all UI modules
            Logger.trace("PrintOrganizer.ExitInstance: m_form = null");
            m_form = null;
            m_isFormVisible = false;
            m_isBatchPrintAppRunning = false;

            // Now shut down the application
            ShutdownApplication();
        }

        /// <summary>
        /// Decrements the reference count and returns while references remain. For example, one
        /// successful InitializeInstance gives a count of 1, which becomes 0 here, so teardown
        /// runs. Teardown closes the message handler, saves settings, clears the logger and print
        /// manager, queues an unload keyin and, without graphics, exits the host.
        /// </summary>
        internal void ShutdownApplication()
        {
            if (--m_refCount > 0)
            {
                return;
            }
            m_msghdlr.Close();
            SavePersistentSettings();
            m_logger = null;
            m_printManager = null;
            m_isRunning = false;
            // Unload the app
            Session.Instance.EnqueueKeyin("mdl silentunload PrintOrganizer");

            // Without graphics, nothing else would end the host session, so the host is told to
            // exit after the unload has been queued.
            if (!m_isRunningInMstnGraphicsMode)
            {
                mdlSystem_exitMicroStation(0/*UNUSED*/, 0/*UNUSED*/, 0/*Normal exit. Do not save/restore*/);
            }
        }

        /// <summary>
        /// Closes the application
        /// </summary>
        /// <param name="cmdLineArgs">the MicroStation keyin command arguments string</param>
        internal void CloseApplication(string cmdLineArgs)
        {
            // Does nothing unless the add-in is running with an initialized document. If the form
            // is visible, it only closes the form and returns; otherwise it calls ExitInstance
            // directly.
            if (m_isRunning == false)
            {
                return;
            }

            if (m_isBatchPrintAppRunning == true)
            {
                // Start closing gracefully
                if (IsFormVisible == true)
                {
                    Form.Close();
                    return;
                }
                // ...or just do it
                ExitInstance();
            }
        }

        /// <summary>
        /// Ignores messages that arrive before the add-in exists, and uses the message handler
        /// singleton rather than the stored field.
        /// </summary>
        public static void OnUserMessageHandler(IUserMessage message)
        {
            if (s_app == null)
            {
                return;
            }
            MessageHandler.GetInstance().DisplayMessage(message);
        }

        /// <summary>
        /// Forwards status only while a background operation is registered; otherwise the status is
        /// dropped.
        /// </summary>
        public static void OnStatusHandler(OperationStatus status)
        {
            if (s_app == null)
            {
                return;
            }
            if (BackgroundOperation != null)
            {
                BackgroundOperation.UpdateStatus(status);
            }
        }

        /// <summary>
        /// Lets the provider for the print definition decide whether creation may go ahead; when no
        /// provider is registered, the answer is true.
        /// </summary>
        public bool OnPreInitializePrintDefHandler(IPrintDefinition psPrintDef, FileSpec sourceFspec)
        {
            IUiDataProvider provider = ProviderManager.GetProvider(psPrintDef);
            if (provider != null)
            {
                return provider.SetCreationOptions(psPrintDef, sourceFspec);
            }
            return true; 
        }

        public static void BeginWaitCursor()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        }

        public static void EndWaitCursor()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Uses App.Logger, which ShutdownApplication sets to null, so tracing is only valid while
        /// the add-in is running.
        /// </summary>
        public static void Trace(string message, params object[] args)
        {
            App.Logger.trace(message, args);
        }

        /// <summary>
        /// After a save completes, clears the unsaved model list. For any other phase with changes,
        /// it stops the print set's worker MicroStation only when the saved master file matches the
        /// worker's current design file by exact string comparison.
        /// </summary>
        void ActiveDesignFileSaveHandler(AddIn sender, FileSaveEventArgs eventArgs)
        {
            if (FileSaveEventArgs.When.After == eventArgs.WhenCode)
            {
                m_unsavedModels.Clear();
                return;
            }

            if (FileSaveEventArgs.Changes.Unchanged == eventArgs.ChangesCode)
            {
                // DGN regular save or save as new file, no changes, nothing to do
                return;
            }

            if (DocumentManager == null)
            {
                return;
            }

            IPrintSet printSet = DocumentManager.GetDocument();
            if (printSet == null)
            {
                return;
            }

            FileSpec currentWorkerDesignFile = printSet.GetCurrentWorkerDesignFile();
            if (currentWorkerDesignFile == null)
            {
                return;
            }

            if (currentWorkerDesignFile.Hfs != eventArgs.MasterFileName)
            {
                return;
            }
            // Update the document state
            printSet.TerminateWorkerMicroStation();
        }

        /// <summary>
        /// Re-raises the event first, then records the model name for create, modify and info
        /// changes; other change types leave the list unchanged.
        /// </summary>
        private void ModelChangedHandler(AddIn sender, ModelChangedEventArgs eventArgs)
        {
            if (this.MstnModelChangedEvent != null)
            {
                this.MstnModelChangedEvent(sender, eventArgs);
            }
            if (eventArgs.Change == ModelChangedEventArgs.ChangeType.Create
                || eventArgs.Change == ModelChangedEventArgs.ChangeType.Modify
                || eventArgs.Change == ModelChangedEventArgs.ChangeType.Info)
            {
                m_unsavedModels.Add(eventArgs.ModelReference.Name);
            }
        }

        /// <summary>
        /// Clears the unsaved list, re-raises the event, then uses the session id to decide whether
        /// the print set must be rebuilt. Before the file opens, it stores the id. After, with old
        /// A and new B, or with old A and new null, it stops the worker and starts a new document.
        /// Old A and new A change nothing, and an old null value never resets anything.
        /// </summary>
        private void NewDesignFileHandler(AddIn sender, NewDesignFileEventArgs eventArgs)
        {
            m_unsavedModels.Clear();
            if (this.MstnNewDesignFileEvent != null)
            {
                this.MstnNewDesignFileEvent(sender, eventArgs);
            }
            if (DocumentManager == null)
            {
                return;
            }
            IPrintSet printSet = DocumentManager.GetDocument();
            if (printSet == null)
            {
                return;
            }

            MSDocumentManager msdocmgr = MSDocumentManager.GetInstance();

            // Even though nothing visible changes in the UI, we still need to update the DMS session counter
            if (NewDesignFileEventArgs.When.Before == eventArgs.WhenCode)
            {
                // This occurs before the new file being opened.
                m_dmsSessionIdString = msdocmgr.GetDmsSessionIdString();
                // The Before phase only records the id; the comparison happens on the After phase.
                return; // Nothing else to do here.
            }
            else
            if (NewDesignFileEventArgs.When.After == eventArgs.WhenCode)
            {

                // This occurs after the new file is established.

                // At this point, the active model has been switched to whichever model has been designated as
                // the master model.

                string oldDmsSessionIdString = m_dmsSessionIdString;
                // Stored now so that the next After event compares against this file's session.
                m_dmsSessionIdString = msdocmgr.GetDmsSessionIdString();

                if (oldDmsSessionIdString != null) // We can only infer File-New or File-Open if there was an earlier state
                {
                    if (m_dmsSessionIdString != null) // If there is no session data, the current or last DMS file is a DGN file
                    {
                        if (m_dmsSessionIdString != oldDmsSessionIdString) // Same if there is data but the DMS session id changed
                        {
                            printSet.TerminateWorkerMicroStation();
                            DocumentManager.NewDocument();
                        }
                    }
                    else
                    {
                        // No current DMS session data.
                        // Clear out the print set cache, just to be sure.
                        printSet.TerminateWorkerMicroStation();
                        DocumentManager.NewDocument();
                        return;
                    }
                }

            }
        }

        /// <summary>
        /// Enables or disables the form and each of its direct child controls, with active-view
        /// updates on AppForm suppressed while the controls change. Nested controls follow their
        /// parent's enabled state rather than being set one by one.
        /// </summary>
        public static void EnablePrintOrganizerGui(Form form, bool enabled)
        {
            if (form != null)
            {
                if (form is AppForm)
                {
                    ((AppForm)form).IgnoreActiveViewUpdates = true;
                }
                foreach (Control c in form.Controls)
                {
                    c.Enabled = enabled;
                }
                form.Enabled = enabled;
                if (form is AppForm)
                {
                    ((AppForm)form).IgnoreActiveViewUpdates = false;
                }
            }
        }

        /// <summary>
        /// Applies to the main form and does nothing when no form exists.
        /// </summary>
        public static void EnablePrintOrganizerGui(bool enabled)
        {
            EnablePrintOrganizerGui(App.Form, enabled);
        }

        /// <summary>
        /// Runs once the whole undo or redo has finished, and reloads the open print style editor
        /// only if a print-style attribute was seen during it. It then clears the flag for the next
        /// operation.
        /// </summary>
        void PrintStyleUndoRedoFinished(AddIn sender, UndoRedoFinishedEventArgs eventArgs)
        {
            if (!s_printStyleUndoRedoTriggered)
            {
                return;
            }
            PrintOrganizer.CadProvider.MultiEditPropertySheet sheet = PrintOrganizer.CadProvider.MultiEditPropertySheet.GetPrintStyleEditorInstance();
            if (sheet != null)
            {
                sheet.ReloadPrintStyles();
            }
            s_printStyleUndoRedoTriggered = false;
        }

        /// <summary>
        /// Marks the operation on the first print-style XAttribute seen; once marked, later
        /// attributes in the same operation are skipped.
        /// </summary>
        void PrintStyleXAttributeUndoRedo(AddIn sender, XAttributeUndoRedoEventArgs eventArgs)
        {
            if (s_printStyleUndoRedoTriggered)
            {
                return;
            }
            if (PRINTSTYLE_XATTRIBUTE_MAJORID == eventArgs.XAttribute.MajorId)
            {
                s_printStyleUndoRedoTriggered = true;
            }
        }

        /// <summary>
        /// Subscribes each undo/redo handler at most once, tracked by its stored delegate.
        /// Disabling unsubscribes those same delegates and nulls them, so a later enable subscribes
        /// again.
        /// </summary>
        public void EnablePrintStyleEditorRefreshProcessing(bool enable)
        {
            if (enable)
            {
                if (m_printStyleXAttributeUndoRedoDelegate == null)
                {
                    // The assignment inside the expression stores the new delegate and subscribes
                    // it in one step, so the stored field and the subscription always match.
                    XAttributeUndoRedoEvent += m_printStyleXAttributeUndoRedoDelegate = new XAttributeUndoRedoEventHandler(PrintStyleXAttributeUndoRedo);
                }
                if (m_printStyleUndoRedoFinishedDelegate == null)
                {
                    UndoRedoFinishedEvent += m_printStyleUndoRedoFinishedDelegate = new UndoRedoFinishedEventHandler(PrintStyleUndoRedoFinished);
                }
            }
            else
            {
                if (m_printStyleXAttributeUndoRedoDelegate != null)
                {
                    XAttributeUndoRedoEvent -= m_printStyleXAttributeUndoRedoDelegate;
                    m_printStyleXAttributeUndoRedoDelegate = null;
                }
                if (m_printStyleUndoRedoFinishedDelegate != null)
                {
                    UndoRedoFinishedEvent -= m_printStyleUndoRedoFinishedDelegate;
                    m_printStyleUndoRedoFinishedDelegate = null;
                }
            }
        }
        #endregion
    }
}
