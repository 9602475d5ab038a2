using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.Print.OutputTasks;
using Bentley.Print.Put;
using Bentley.Print.PuttingTasks;

/*==============================================================================*/
/// <summary>
/// The Print Manager Managed Add-In.
/// </summary>
/*=====+=========+=========+=========+=========+=========+=========+=========+==*/
[Bentley.MicroStation.AddInAttribute(MdlTaskID = "PRINTMANAGERAPP", KeyinTree = @"PrintManager.commands.xml.Deflate",
    Password = @"ADDIN_PASSWORD_PLACEHOLDER")]
public sealed partial class PrintManagerAddIn : Bentley.MicroStation.AddIn
    {
    private ManualResetEvent m_readyEvent;
    private ManualResetEvent m_errorEvent;
    private ManualResetEvent m_terminateEvent;

    private Process m_clientProcess;

    private static PrintManagerAddIn s_instance;
    private void IndicateReadiness ()
        {
        // When no ready event is held, signalling is skipped rather than failing.
        if (null != m_readyEvent)
            {
            PrintLogger.Trace ("PrintManagerAddIn: Signaling ready event");
            m_readyEvent.Set ();
            }
        }
    private void Close ()
        {
        // The events are dropped without being set, so nothing waiting on them is released here.
        m_readyEvent = null;
        m_errorEvent = null;
        m_terminateEvent = null;

        if (null != m_clientProcess)
            {
            // Process.Close frees this object's handle to the client process; it does not end that
            // process.
            m_clientProcess.Close();
            m_clientProcess = null;
            }
        }
    private static void ClientProcessExitedHandler (Object sender, EventArgs e)
        {
        PrintLogger.Trace ("PrintManagerAddIn.ClientProcessExitedHandler: Signaling terminate event");
        // The handler is static and reaches the add-in through Instance, so TerminateEvent must be
        // non-null by the time the client exits.
        Instance.TerminateEvent.Set ();
        }
    internal PrintManagerAddIn (System.IntPtr mdlDesc) : base (mdlDesc)
        {
        // The most recently constructed add-in becomes Instance, and the static entry points
        // depend on it being set before they run.
        s_instance = this;
        }
    protected override sealed void OnUnloading (Bentley.MicroStation.AddIn.UnloadingEventArgs eventArgs)
        {
        // Continue lets the unload go ahead.
        eventArgs.ResponseCode = Bentley.MicroStation.AddIn.UnloadingEventArgs.Response.Allow;
        base.OnUnloading (eventArgs);
        }
    /*-----------------------------------------------------------------------------**//**
    * @param       args    command line argument for this Add-In
    *                       (string array passed to .NET Main () entry point).
    *                       If this parameter is null, the program acts more or less as an Add-In
    *                       to the MicroStation program itself.  The command window input line is
    *                       not available until Run () returns, and the managed Application
    *                       component has not yet been set.
    * @return      Final exit code of this Add-In program
    +---------------+---------------+---------------+---------------+-------------*/
    protected override sealed int Run (String[] commandLine)
        {
        // Run does no work and returns exit code 0; the servers start through the static
        // PrintWorkerService and PrintServer entry points instead.
        return 0;
        }
    public static PrintManagerAddIn Instance {get{return s_instance;}}
    public ManualResetEvent TerminateEvent {get{return m_terminateEvent;}}

    public void SetErrorEvent ()
        {
        if (null != m_errorEvent)
            {
            PrintLogger.Trace ("PrintManagerAddIn: Signaling error event");
            m_errorEvent.Set ();
            }
        }
    /*-----------------------------------------------------------------------------**//**
    * Entry point for the PMM PrintWorkerService server.
    *
    * @param       argument        (=>IN) Command line argument ("metadata", or null)
    * @bsimethod
    +---------------+---------------+---------------+---------------+-------------*/
    public static void PrintWorkerService (System.String argument)
        {
        Instance.Initialize ();

        PrintWorkerServiceManager printWorkerServiceManager = new PrintWorkerServiceManager ();

        // The match ignores case, so "Metadata" or "METADATA" also enables metadata publishing. A
        // null argument or any other text disables it.
        bool publishMetadata = (null != argument) && (0 == String.Compare (argument, "metadata", true));

        if (printWorkerServiceManager.EstablishServices (publishMetadata))
            {
            /*-------------------------------------------------------------------------------------------*/
            // The PMM.App's has now finished its initialization procedure, so indicate readiness.
            
            Instance.IndicateReadiness ();

            // Run is entered only after the services are open and readiness has been signalled. If
            // establishing fails, the error event has already been set and this block is skipped.
            printWorkerServiceManager.Run ();
            }
        
        // Close runs on both the success and the failure path, so the manager is always closed
        // before the entry point returns.
        printWorkerServiceManager.Close ();

        // Once this runs, the add-in's event references are dropped, so later calls to
        // IndicateReadiness or SetErrorEvent do nothing.
        Instance.Close ();

        PrintLogger.Trace ("PrintManagerAddIn.PrintWorkerService: exiting");
        }
    /*-----------------------------------------------------------------------------**//**
    * Entry point for the PMM PrintServerService server.
    *
    * @param       argument        (=>IN) Command line argument ("metadata", or null)
    * @bsimethod
    +---------------+---------------+---------------+---------------+-------------*/
    public static void PrintServer (System.String argument)
        {
        Instance.Initialize ();

        PrintServerServiceManager printServerServiceManager = new PrintServerServiceManager ();

        // The same case-insensitive "metadata" rule applies as in PrintWorkerService.
        bool publishMetadata = (null != argument) && (0 == String.Compare (argument, "metadata", true));

        if (printServerServiceManager.EstablishServices (publishMetadata))
            {
            /*-------------------------------------------------------------------------------------------*/
            // The PMM.App's has now finished its initialization procedure, so indicate readiness.

            Instance.IndicateReadiness ();

            // Readiness is signalled before Run, so a waiter sees the server as ready only once
            // its endpoint is open.
            printServerServiceManager.Run ();
            }

        printServerServiceManager.Close ();

        Instance.Close ();

        PrintLogger.Trace ("PrintManagerAddIn.PrintServer: exiting");
        }
    }

namespace Bentley.MicroStation.Print
{
//__PUBLISH_CLASS_VIEW_CLASS__Bentley_MicroStation_Print_PrintServerJobDefinition

    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    /// <summary>
    /// The definition of a print job to be processed in the PrintServer service.
    /// </summary>
    /// <remarks>
    /// This is normally generated by the PrintAPI process in the client machine,
    /// serialized with DataContractSerializer, moved to the PrintServer server machine,
    /// deserialized, and passed to the PrintService service.
    /// </remarks>
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    [DataContract]
    public sealed class PrintServerJobDefinition : MarshalByRefObject
        {
        /// <summary>
        /// Each DataMember is serialized under its field name, so renaming or removing a field
        /// changes the data exchanged with clients that already send this type.
        /// </summary>
        [DataMember]
        public Boolean  Print;
        [DataMember]
        public Boolean  Archive;
        [DataMember]
        public Boolean  PrintAsSet;
        [DataMember]
        public Boolean  UseReverseOrder;
        [DataMember]
        public Boolean  Collate;
        [DataMember]
        public Int32    NumCopies;
        [DataMember]
        public String   JobName;
        [DataMember]
        public String   ClientUserName;
        [DataMember]
        public String   ClientMachineName;
        [DataMember]
        public String   Printer;
        [DataMember]
        public String   UserWorkspace;
        [DataMember]
        public String   ProjectWorkspace;
        [DataMember]
        public String   Datasource;
        [DataMember]
        public String   PrintSetUfs;
        [DataMember]
        public String   IpsFile;
        [DataMember]
        public String   PsetFile;
        [DataMember]
        public String   ArchiveName;
        [DataMember]
        public String   QueryName;
        [DataMember]
        public String   OutputFile;

        /// <summary>
        /// When the sender omits an array member, DataContractSerializer leaves it at its default,
        /// which is null, so readers must allow for null arrays.
        /// </summary>
        [DataMember]
        public Guid[]   PrintDefinitionKeys;
        [DataMember]
        public String[] PrintDefinitionNames;
        [DataMember]
        public Byte[]   Devmode;
        [DataMember]
        public Byte[]   Devnames;
        [DataMember]
        public String[] SourceFiles;
        }

//__PUBLISH_CLASS_VIEW_CLASS__Bentley_MicroStation_Print_PrintManagerPrintServer
    #region PrintManagerPrintServer
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    /// <summary>
    /// Class to run in-process print jobs with identical semantics to out-of-process print jobs.
    /// No message status file is produced. Use the OnUserMessage event handler to get the
    /// message and completion status of the in-process print job.
    /// </summary>
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    public sealed partial class PrintManagerPrintServer
        {
        #region PrintManagerServiceUser

        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        /// <summary>
        /// Delegate for the status message handler.
        /// </summary>
        /// <param name="status"> (=>IN) The status message</param> 
        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        private static void OnStatusHandler (OperationStatus status)
            {
            // Status messages are ignored until the singleton exists. Reading s_instance directly,
            // rather than Instance, avoids creating the singleton here.
            if (null != s_instance)
                {
                PublishingStatus publishingStatus;

                String printDefinitionIndex = null;

                // Only a publishing status that carries a definition name gets an index, for
                // example PublishIndex 2, PublishCount 5 and name "Plan" give "2.5.Plan". Every
                // other status passes a null index.
                if ((null != (publishingStatus = status as PublishingStatus)) && (null != publishingStatus.PrintDefinitionName))
                    printDefinitionIndex = String.Format ("{0}.{1}.{2}", publishingStatus.PublishIndex, publishingStatus.PublishCount, publishingStatus.PrintDefinitionName);

                // Every status is reported as a Progress message tagged "<STATUS>".
                OnUserMessageHandler (new UserMessage (UserMessageSeverity.Progress, status.StatusText, null, "<STATUS>", printDefinitionIndex, false));
                }
            }
        #endregion // PrintManagerServiceUser

        #region PrintManagerPrintServer
        private bool         m_isInitialized;
        private bool         m_isCancelled;
        private String       m_cancelEventName;
        private Thread       m_cancelThread;
        private AutoResetEvent m_endCancelThreadEvent;
        private String       m_msgStatusHfs;
        private unsafe MessageStatusFile* m_msgStatusFile;
        private String       m_workDgnHfs;

        private IPrintManager              m_printManager;
        private IInternalPrintSet          m_printSet;

        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        /// <summary>
        /// Singleton instance.
        /// </summary>
        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        private static PrintManagerPrintServer s_instance;

        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        /// <summary>
        /// Get or set the IsCancelled flag.
        /// </summary>
        /// <see cref="Bentley.MicroStation.Print.PrintManagerPrintServer.Instance" />
        /// <property name="Bentley.MicroStation.Print.PrintManagerPrintServer.IsCancelled" />
        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        private bool IsCancelled {[return:MarshalAs (UnmanagedType.U1)]get{return m_isCancelled;} [param:MarshalAs (UnmanagedType.U1)]set{m_isCancelled=value;}}
        /*----------------------------------------------------------------------------------**//**
        * The Instance is the singleton instance of class type PrintManagerPrintServer.
        * <p>
        * It is an error if the Instance is null (ie not Exists).
        * @bsimethod
        +---------------+---------------+------+---------------+---------------+--------------*/
        public static PrintManagerPrintServer Instance
            {
            // Reading Instance creates the singleton on first access, so Exists is the way to test
            // for it without creating one.
            get
                {
                if (null == s_instance)
                    s_instance = new PrintManagerPrintServer ();

                return s_instance;
                }
            }
        /*----------------------------------------------------------------------------------**//**
        * Returns true if the class type PrintManagerPrintServer has a well-defined singleton
        * @bsimethod
        +---------------+---------------+------+---------------+---------------+--------------*/
        public static Boolean Exists {[return:MarshalAs (UnmanagedType.U1)] get {return null != s_instance;}}
        #endregion PrintManagerPrintServer
        }
    #endregion PrintManagerPrintServer

    #region PrintServerService
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    /// <summary>
    /// Implements IPrintServerContract.
    /// </summary>
    /// <remarks>
    /// The .NET instantiates an instance of this class PER THREAD, as specified
    /// by the service behavior attribute, and the constructors/destructors are called
    /// BEFORE/AFTER EVERY INVOCATION OF EVERY SERVICE METHOD.
    /// Therefore, no data should be stored in this class.
    /// All references to a singleton instance of this class in the PMM Managed.App
    /// are to the initial instance, so those instances are effectively just no-ops.
    /// All managed processing actually occurs in the new instances via the
    /// WCF interface sent in EstablishService.
    /// </remarks>
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    [ServiceBehavior (InstanceContextMode = InstanceContextMode.PerCall)]
    public sealed partial class PrintServerService : IPrintServerContract
        {
        /*-----------------------------------------------------------------------------**//**
        * Establish the .NET PrintServerService server.
        * @returns     A new ServiceHost instance or null for failure
        * @param       publishMetadata (=>IN) true if the service is to publish metadata
        * @param       invokeMethodOnMainThreadDelegate    (IN) callback method
        * @bsimethod
        +---------------+---------------+---------------+---------------+-------------*/
        public static ServiceHost <PrintServerService> EstablishService ([MarshalAs (UnmanagedType.U1)] System.Boolean publishMetadata, InvokeMethodOnMainThreadDelegate invokeMethodOnMainThreadDelegate)
            {
            String metadataUri = null;

            Exception exception = null;

            ServiceHost <PrintServerService> printServerServiceHost = null;

            // The PrintServerServiceAddress configuration variable overrides the address. When it
            // is unset, the local net.tcp address below is used.
            String serviceAddress = Bentley.Print.PrintTools.CFGetenv ("PrintServerServiceAddress");

            if (null == serviceAddress)
                serviceAddress = "net.tcp://localhost:8005/MSPrintServer";

            try
                {
                if (publishMetadata)
                    {
                    // With metadata enabled, a second base address on HTTP port 8004 is added for
                    // metadata exchange.
                    metadataUri = "http://localhost:8004/MSPrintServer";

                    String [] arguments = {serviceAddress, metadataUri};

                    printServerServiceHost                      = new ServiceHost <PrintServerService> (arguments);

                    printServerServiceHost.EnableMetadataExchange           = true;
                    }
                else
                    {
                    String [] arguments = {serviceAddress};

                    printServerServiceHost                      = new ServiceHost <PrintServerService> (arguments);
                    }

                // net.tcp carries the duplex session (named pipes do not under Mono).
                NetTcpBinding namedPipeBinding                      = new NetTcpBinding ();

                /*-----------------------------------------------------------------------------**//**
                * NOTE: Never timeout the call with an exception!
                * The server has already printed the job, so delivery needs to be successful on the client.
                * If the network is slow, we just have to wait longer. Users can always cancel the print job.
                * @bsiwip
                +---------------+---------------+---------------+---------------+-------------*/
                namedPipeBinding.SendTimeout                        = TimeSpan.FromMilliseconds (Int32.MaxValue);

                // The endpoint uses the same address as the first base address, so clients connect
                // to serviceAddress exactly.
                printServerServiceHost.AddServiceEndpoint (typeof (IPrintServerContract), namedPipeBinding, serviceAddress);

                // Exception details from service methods are returned to clients inside faults.
                printServerServiceHost.IncludeExceptionDetailInFaults = true;
                // The main-thread handler is attached before Open, so calls that arrive as soon as
                // the host opens can already be marshalled.
                printServerServiceHost.OnInvokeMethodOnMainThread   += invokeMethodOnMainThreadDelegate;

                printServerServiceHost.Open ();
                }
            catch (Exception exc)
                {
                exception               = exc;

                PrintLogger.Error ("Exception caught inside PrintServerService.EstablishService");
                PrintLogger.Error ("- {0}", exception.Message);

                // Any failure yields null, and callers treat null as "service not established".
                printServerServiceHost  = null;
                }
    
            return printServerServiceHost;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsiMethod
        +---------------+---------------+---------------+---------------+-------------*/
        [return:MarshalAs(UnmanagedType.U1)]
        public Boolean PerformJob (PrintServerJobDefinition jobDefinition, System.String msgStatusFile, System.String acctFile, System.String cancelEventName)
            {
            // jobDefinition must not be null, because its JobName is read while logging.
            PrintLogger.Trace ("PrintServerService.PerformJob ({0}, {1}, {2}, {3})", jobDefinition.JobName, msgStatusFile, acctFile, cancelEventName);

            // The cast holds because EstablishService always creates the host as
            // ServiceHost<PrintServerService>. With PerCall instancing, the host, not this
            // instance, is what persists between calls.
            ServiceHost <PrintServerService> printServerServiceHost = (ServiceHost <PrintServerService>)OperationContext.Current.Host;

            // The job's arguments are carried in the callback object, since this per-call instance
            // must not keep data.
            MarshalledCallback marshalledCallback = new MarshalledCallback (new SendOrPostCallback (PerformJobCoCallback), jobDefinition, msgStatusFile, acctFile, cancelEventName);

            // The job itself runs on the host's main thread, not on the WCF call thread.
            printServerServiceHost.InvokeMethodOnMainThread (marshalledCallback);

            // The result is read from the callback object after InvokeMethodOnMainThread has
            // returned.
            return marshalledCallback.IsSuccess;
            }
        }
    #endregion PrintServerService

    #region PrintServerServiceManager
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    /// <summary>
    /// Class to manage the MS print server svc communications.
    /// </summary>
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    public class PrintServerServiceManager : PrintServiceManager
        {
        private ServiceHost <PrintServerService> m_printServerService;
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+-------------*/
        [return:MarshalAs(UnmanagedType.U1)]
        public override Boolean EstablishServices ([MarshalAs(UnmanagedType.U1)] System.Boolean publishMetadata)
            {
            PrintLogger.Trace ("PrintServerServiceManager.EstablishServices, publishMetadata={0}", publishMetadata);

            try
                {
                InvokeMethodOnMainThreadDelegate invokeMethodOnMainThreadDelegate = InvokeMethodOnMainThreadHandler;

                ServiceHost <PrintServerService> printServerService = PrintServerService.EstablishService (publishMetadata, invokeMethodOnMainThreadDelegate);
            
                // The field is stored even when it is null, so a failed attempt leaves no earlier
                // host referenced.
                m_printServerService = printServerService;

                if (null == printServerService)
                    {
                    // Setting the error event lets whoever waits on the add-in's events see the
                    // failure as well as this false return.
                    PrintManagerAddIn.Instance.SetErrorEvent ();

                    return false;
                    }
                else
                    {
                    return true;
                    }
                }
            catch (Exception exception)
                {
                PrintLogger.Error ("Exception caught inside PrintServerServiceManager.EstablishServices");
                PrintLogger.Error ("- {0}", exception.Message);

                PrintManagerAddIn.Instance.SetErrorEvent ();

                return false;
                }
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+-------------*/
        public override void Close ()
            {
            CloseHost (m_printServerService);
            m_printServerService = null;
            }
        }
    #endregion PrintServerServiceManager

    #region PrintWorkerServiceManager
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    /// <summary>
    /// Class to manage the MS print server worker svc communications.
    /// </summary>
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    public class PrintWorkerServiceManager : PrintServiceManager
        {
        private ServiceHost <PrintWorkerService> m_printWorkerService;
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+-------------*/
        [return:MarshalAs(UnmanagedType.U1)]
        public override Boolean EstablishServices ([MarshalAs(UnmanagedType.U1)] System.Boolean publishMetadata)
            {
            PrintLogger.Trace ("PrintWorkerServiceManager.EstablishServices, publishMetadata={0}", publishMetadata);

            try
                {
                InvokeMethodOnMainThreadDelegate invokeMethodOnMainThreadDelegate = InvokeMethodOnMainThreadHandler;

                // This follows the same pattern as PrintServerServiceManager. A null host or an
                // exception sets the error event and returns false.
                ServiceHost <PrintWorkerService> printWorkerService = PrintWorkerService.EstablishService (publishMetadata, invokeMethodOnMainThreadDelegate);

                // The field is stored even when it is null.
                m_printWorkerService = printWorkerService;

                if (null == printWorkerService)
                    {
                    PrintManagerAddIn.Instance.SetErrorEvent ();

                    return false;
                    }
                else
                    {
                    return true;
                    }
                }
            catch (Exception exception)
                {
                PrintLogger.Error ("Exception caught inside PrintWorkerServiceManager.EstablishServices");
                PrintLogger.Error ("- {0}", exception.Message);

                PrintManagerAddIn.Instance.SetErrorEvent ();

                return false;
                }
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+-------------*/
        public override void Close ()
            {
            CloseHost (m_printWorkerService);
            m_printWorkerService = null;
            }
        }
    #endregion PrintWorkerServiceManager

    #region PrintDefinitionFactories
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    /// <summary>
    /// List the supported print definition factories.
    /// </summary>
    /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
    sealed class PrintDefinitionFactories
        {
        private IInternalPrintDefinitionFactory[] m_printDefinitionFactories;

        /*-----------------------------------------------------------------------------**//**
        * @bsimethod
        +---------------+---------------+---------------+---------------+-------------*/
        public PrintDefinitionFactories ()
            {
            // The array length must equal the number of factories assigned below. Index 0 is the
            // CAD factory and index 1 is the query factory.
            m_printDefinitionFactories          = new IInternalPrintDefinitionFactory[2];

            m_printDefinitionFactories [0]      = new CadPrintDefinitionFactory ();
            m_printDefinitionFactories [1]      = new QueryPrintDefinitionFactory ();
            }
        /// <summary>
        /// The same array instance is returned on every call, so any change a caller makes to it is
        /// seen by all later readers.
        /// </summary>
        public IInternalPrintDefinitionFactory[] Factories  {get {return m_printDefinitionFactories;}}
        }
    #endregion PrintDefinitionFactories
    } //NAMESPACE Bentley.MicroStation.Print
