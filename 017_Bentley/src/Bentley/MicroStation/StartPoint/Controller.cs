/*
 * Connects the StartPoint add-in to the MicroStation host. The constructor clears the static
 * delegate and hook fields. Run then creates the hook object, passes it the command line and
 * returns that status unchanged. Next it wraps eight static hook methods in delegates and gives
 * the host their native function pointers, sets up the raster hooks, and subscribes to
 * design-file-exit and unload. On unload the hook's own handler runs first, then every registered
 * system function is set back to null and the raster fields are cleared. The delegates live in
 * static fields so they stay reachable while the host holds their pointers.
 */
using System;
using System.Data.OleDb;
using Bentley.Windowing;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{
    [AddInAttribute(MdlTaskID = "StartPoint",
     KeyinTree = "StartPoint.xml.Deflate", Password = "YOUR_ADDIN_PASSWORD")]

    public sealed partial class Controller : AddIn
    {
        #region INITIALIZATION:

        /// <summary>
        /// Private constructor - default c'tor is enough, just get rid of the default
        /// so's we don't create instance of the task.
        /// </summary>

        private Controller(System.IntPtr mdlDescIn)
            : base(mdlDescIn)
        {
            //Initialize data members
            m_InputFileOpenDialogPreprocessDelegate = null;
            // All of these fields are static, so each constructed Controller resets the delegates
            // and hooks shared by the whole add-in.
            m_InputFileEditDialogPreprocessDelegate = null;
            m_InputCommandFilterDelegate = null;
            m_SystemFileSaveDelegate = null;
            m_SystemFileSaveAsDelegate = null;
            m_SystemFileOutDatedCheckDelegate = null;
            m_SystemReferenceAttachDelegate = null;
            m_SystemReferenceAttachedDelegate = null;
            m_SystemReferenceNestingDelegate = null;
            m_SystemReferenceModifiedDelegate = null;
            m_SystemReferenceDetachedDelegate = null;
            m_SystemBatchProcessStateDelegate = null;
            m_SystemBatchConvertStateDelegate = null;
            m_PlotUpdateDelegate = null;
            m_RasterEventAppDelegate = null;
            m_RasterEventDelegate = null;
            cPWSPUstationHooks = null;
            cRaster = null;
        }// PrivateController


        /// <summary>
        /// The add-in's start: creates the hooks, runs them over the command line and registers
        /// for the host's file, reference, batch and raster events.
        /// </summary>
        protected override int Run(string[] commandLine)
        {
            // Instance is set before the hooks are created, so it is already available while the
            // hooks run over the command line.
            Instance = this;
            cPWSPUstationHooks = new StartPointUstationHooks();
            // Registration below runs whatever status this returns; the status is only passed back
            // to the host at the end.
            int status = cPWSPUstationHooks.Run(commandLine);

            RegisterForMicroStationEvents();
            RegisterForRasterEvents();
            // The exit handler is a static method of the hooks class, so it needs no hook
            // instance.
            this.ExitDesignFileStateEvent += new AddIn.EventHandler(StartPointUstationHooks.ExitDesignFileStateHandler);
            this.UnloadedEvent += new UnloadedEventHandler(UnloadedHandler);
            return status;
        }

        #region PUBLIC:
        #region Static:
        /// <summary>
        ///Controller instance (since we don't define it)
        /// </summary>
        public static Controller Instance;

        /// <summary>
        /// Static wrapper over startPointUstationHooks; the constructor sets it to null and Run
        /// creates it.
        /// </summary>
        static public StartPointUstationHooks cPWSPUstationHooks
        {
            set
            {
                startPointUstationHooks = value;
            }
            get
            {
                return startPointUstationHooks;
            }
        }
        /// <summary>
        /// Static wrapper over raster; RegisterForRasterEvents creates the object.
        /// </summary>
        static public RasterHooks cRaster
        {
            set
            {
                raster = value;
            }
            get
            {
                return raster;
            }
        }
        #endregion  //  static

        #region PUBLIC
        /// <summary>
        ///Unloading handler
        /// </summary>
        public void UnloadedHandler(AddIn sender, AddIn.UnloadedEventArgs eventArgs)
        {
            // The hooks' unload handler runs while the host functions are still set; they are
            // cleared only after it returns.
            StartPointUstationHooks.UnloadedHandler(sender, eventArgs);
            UnRegisterForMicroStationEvents();
            UnRegisterForRasterEvents();
        }//Unloaded 
        #endregion
        #endregion
        #endregion

        #region EVENTS:

        // The host's system function types (mdlSystem_setFunction) the add-in hooks.
        const int SYSTEM_FILE_SAVE = 1;
        /// <summary>
        /// Every type registered below must also appear in the array in
        /// UnRegisterForMicroStationEvents, or its hook is left set after unload.
        /// </summary>
        const int SYSTEM_FILE_SAVEAS = 2;
        const int SYSTEM_FILE_EDIT_DIALOG_PREPROCESS = 3;
        const int SYSTEM_REFERENCE_ATTACHED = 4;
        const int SYSTEM_REFERENCE_MODIFIED = 5;
        const int SYSTEM_BATCH_PROCESS_STATE = 6;
        const int SYSTEM_BATCH_CONVERT_STATE = 7;
        const int SYSTEM_PLOT_UPDATE = 8;

        /// <summary>
        /// These signatures must match the native callbacks the host invokes. A mismatch corrupts
        /// the stack or the arguments, and the compiler cannot detect it.
        /// </summary>
        unsafe delegate void FileSaveDelegate(global::ProcessChangesWhen when, global::DgnFileChangesFlag changesFlag, global::DgnSaveReasons reason, double timestamp, Bentley.DgnFile* fileP);
        unsafe delegate int FileDialogPreprocessDelegate(void* tmp, fileeditparams* pFileEditParams, void* tmp1);
        unsafe delegate int InputCommandFilterDelegate(void* queueElement);
        unsafe delegate int FileOutDatedCheckDelegate(Bentley.DgnFile* fileP);
        unsafe delegate int ReferenceAttachDelegate(Bentley.Ustn.DgnModelRef* modelRef, int cause);
        unsafe delegate bool ReferenceNestingDelegate(int* doChange, sbyte* relativePath, referenceFile* refP);
        unsafe delegate void ReferenceModifiedDelegate(referenceFile* pOldRef, referenceFile* pNewRef, Bentley.Ustn.DgnModelRef* modelRef, int changesWritten);
        unsafe delegate int ReferenceDetachedDelegate(Bentley.Ustn.DgnModelRef* modelRef);
        delegate void BatchProcessStateDelegate(global::BatchProcessing_States state);
        unsafe delegate void BatchConvertStateDelegate(BatchConvert_Info* currentInfo);
        unsafe delegate int PlotUpdateDelegate(int type, mswindow* plotWindowP);
        unsafe delegate void RasterEventDelegate(eventAppInfo* pio_pEvent, int eventMode);

        /// <summary>
        /// Hands each hook the add-in has a handler for to the host; the others stay unset.
        /// </summary>
        unsafe static void RegisterForMicroStationEvents()
        {
            // Each delegate is stored in its static field before its pointer is handed over, so
            // the host never holds a pointer to a delegate that could be collected.
            m_SystemFileSaveDelegate = new FileSaveDelegate(StartPointUstationHooks.SystemFileSave);
            SetFunction(SYSTEM_FILE_SAVE, m_SystemFileSaveDelegate);
            // Save As uses a delegate type from Bentley.Internal.MicroStation instead of one
            // declared here, so its field (m_SystemFileSaveAsDelegate) is declared apart from the
            // others.
            m_SystemFileSaveAsDelegate = new Bentley.Internal.MicroStation.FileSaveAsDelegateUnsafe(StartPointUstationHooks.SystemFileSaveAs);
            SetFunction(SYSTEM_FILE_SAVEAS, m_SystemFileSaveAsDelegate);
            m_InputFileEditDialogPreprocessDelegate = new FileDialogPreprocessDelegate(StartPointUstationHooks.InputFileEditDialogPreprocess);
            SetFunction(SYSTEM_FILE_EDIT_DIALOG_PREPROCESS, m_InputFileEditDialogPreprocessDelegate);
            m_SystemReferenceAttachedDelegate = new ReferenceAttachDelegate(StartPointUstationHooks.SystemReferenceAttached);
            SetFunction(SYSTEM_REFERENCE_ATTACHED, m_SystemReferenceAttachedDelegate);
            m_SystemReferenceModifiedDelegate = new ReferenceModifiedDelegate(StartPointUstationHooks.SystemReferenceModified);
            SetFunction(SYSTEM_REFERENCE_MODIFIED, m_SystemReferenceModifiedDelegate);
            m_SystemBatchProcessStateDelegate = new BatchProcessStateDelegate(StartPointUstationHooks.SystemBatchProcessState);
            SetFunction(SYSTEM_BATCH_PROCESS_STATE, m_SystemBatchProcessStateDelegate);
            m_SystemBatchConvertStateDelegate = new BatchConvertStateDelegate(StartPointUstationHooks.SystemBatchConvertState);
            SetFunction(SYSTEM_BATCH_CONVERT_STATE, m_SystemBatchConvertStateDelegate);
            // Plot updates are routed to the print-to-file hook MSPrintToFilePost.
            m_PlotUpdateDelegate = new PlotUpdateDelegate(StartPointUstationHooks.MSPrintToFilePost);
            SetFunction(SYSTEM_PLOT_UPDATE, m_PlotUpdateDelegate);
        }

        unsafe static void UnRegisterForMicroStationEvents()
        {
            // Passing null for each type removes the add-in's function from that host hook.
            foreach (int type in new int[] { SYSTEM_FILE_SAVE, SYSTEM_FILE_SAVEAS, SYSTEM_FILE_EDIT_DIALOG_PREPROCESS, SYSTEM_REFERENCE_ATTACHED, SYSTEM_REFERENCE_MODIFIED, SYSTEM_BATCH_PROCESS_STATE, SYSTEM_BATCH_CONVERT_STATE, SYSTEM_PLOT_UPDATE })
                global::Module1.mdlSystem_setFunction(type, null);
        }

        unsafe static void SetFunction(int type, Delegate function)
        {
            // GetFunctionPointerForDelegate does not keep the delegate alive. The caller must hold
            // a reference, as the static fields do, for as long as the host may call the pointer.
            global::Module1.mdlSystem_setFunction(type, (void*)System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(function));
        }

        /// <summary>
        /// The raster manager's callbacks go to the raster hooks.
        /// </summary>
        unsafe static void RegisterForRasterEvents()
        {
            // The raster hooks object is created here rather than in Run, so cRaster stays null
            // until this call.
            cRaster = new RasterHooks();
            m_RasterEventDelegate = new RasterEventDelegate(RasterHooks.RasterManagerCallbackFunction);
            // Marks the raster callback as set up; UnRegisterForRasterEvents puts it back to 0.
            m_rasterEventFunctionHandle = 1;
        }

        static void UnRegisterForRasterEvents()
        {
            // Dropping the delegate and zeroing both handles returns the raster state to what the
            // constructor left.
            m_RasterEventDelegate = null;
            m_rasterEventAppFunctionHandle = 0;
            m_rasterEventFunctionHandle = 0;
        }

        #endregion

        #region DATA:

        /// <summary>
        /// The registration shown fills only eight of these fields; the others keep the null set by
        /// the constructor.
        /// </summary>
        static FileDialogPreprocessDelegate m_InputFileOpenDialogPreprocessDelegate;
        static FileDialogPreprocessDelegate m_InputFileEditDialogPreprocessDelegate;
        static InputCommandFilterDelegate m_InputCommandFilterDelegate;
        static FileSaveDelegate m_SystemFileSaveDelegate;
        static FileOutDatedCheckDelegate m_SystemFileOutDatedCheckDelegate;
        static ReferenceAttachDelegate m_SystemReferenceAttachDelegate;
        static ReferenceAttachDelegate m_SystemReferenceAttachedDelegate;
        static ReferenceNestingDelegate m_SystemReferenceNestingDelegate;
        static ReferenceModifiedDelegate m_SystemReferenceModifiedDelegate;
        static ReferenceDetachedDelegate m_SystemReferenceDetachedDelegate;
        static BatchProcessStateDelegate m_SystemBatchProcessStateDelegate;
        static BatchConvertStateDelegate m_SystemBatchConvertStateDelegate;
        static PlotUpdateDelegate m_PlotUpdateDelegate;
        static RasterEventDelegate m_RasterEventAppDelegate;
        static RasterEventDelegate m_RasterEventDelegate;

        static Bentley.Internal.MicroStation.FileSaveAsDelegateUnsafe m_SystemFileSaveAsDelegate;
        /// <summary>
        /// 0 means not registered; RegisterForRasterEvents sets the function handle to 1.
        /// </summary>
        static int m_rasterEventAppFunctionHandle = 0;
        static int m_rasterEventFunctionHandle = 0;

        //Hooks
        static StartPointUstationHooks startPointUstationHooks;
        /// <summary>
        /// Backing field for cRaster, shared with the static raster callback through the property.
        /// </summary>
        static RasterHooks raster;
        #endregion  //      
    }//class
}//namespace MicroStation.StartPoint
