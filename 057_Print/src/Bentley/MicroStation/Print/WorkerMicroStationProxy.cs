/*
 * Drives a separate worker MicroStation process over a duplex WCF net.tcp channel. Engine requests
 * are forwarded to the worker, and status, user-message, preview-graphics and termination
 * callbacks from the worker are relayed to local event handlers. Activate picks a loopback
 * address, exports it through an environment variable, lets the base class start the process and
 * then builds the client. TerminateMicroStation closes the channel and resets all per-worker
 * state. Most request methods lock m_instanceContext, restart a worker that is active but no
 * longer usable, and pass any channel exception to HandleServiceMethodException, which reports it
 * and tears the worker down.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using Bentley.Windowing;
using Bentley.UI;
using Bentley.UI.Threading;
//---ProjectWise---
using Bentley.Geometry;
using Bentley.Print;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.Serialization.Formatters.Binary;


namespace Bentley.MicroStation.Print
    {

    //--------------------------------------------------------------
    // A WorkerMicroStationProxy is a Bentley.Print.MicroStationEngine, which:
    // - Launches a dedicated instance of the 'worker' MicroStation process
    // - Sends work requests to the 'worker' MicroStation process
    // - Receives messages for delivery to parallel glue logic in the 'worker' MicroStation
    // - Shuts down the  'worker' MicroStation process when appropriate
    //--------------------------------------------------------------
    [System.ServiceModel.CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class WorkerMicroStationProxy : Bentley.Print.MicroStationEngine, IInternalPrintWorkerContract, IInternalPrintWorkerContractCallback, IPrintWorkerContractCallback
    {
        //---fields---
        PrintWorkerContractClient m_printWorkerContractClient = null;
        /// <summary>
        /// Serves two roles: the WCF callback context that routes worker callbacks to this object,
        /// and the lock that serializes the request methods. The callback methods and Cancel do not
        /// take it, so they still run while a long Print or Preview call holds it.
        /// </summary>
        InstanceContext m_instanceContext;
        /// <summary>
        /// True once the worker has accepted a print set schema, after which SetPrintSetSchema
        /// skips resending. Cleared whenever a worker is started or terminated.
        /// </summary>
        bool m_printSetSchemaHasBeenSent = false;
        /// <summary>
        /// Printer last accepted by the worker. SetPrinter compares against it by reference so the
        /// same object is not serialized and sent twice. It is null after a failed send or a
        /// restart.
        /// </summary>
        IPrinter m_workerPrinter = null;
        /// <summary>
        /// Set by the OnTerminate callback. While it is true, HandleServiceMethodException does not
        /// report channel exceptions as errors, because the worker announced it was going away.
        /// </summary>
        bool m_workerHasIndicatedSelfTermination = false;
        /// <summary>
        /// True only while Print or Preview is inside its worker call. Cancel does nothing at any
        /// other time.
        /// </summary>
        bool m_isCancelValid = false;
        /// <summary>
        /// Backing fields for the OnStatus and OnPreviewGraphics events. InvokeStatusEvent and
        /// InvokePreviewGraphicsEvent test them for null before calling them.
        /// </summary>
        OperationStatusDelegate OnStatusNotify = null;
        PreviewGraphicsDelegate OnPreviewGraphicsNotify = null;
        //---ProjectWise---
        private string m_pwWorkspaceRoot = null;
        /// <summary>
        /// These workspace values are cleared at the start of each GetPWWorkspaceInfoForDesignFile
        /// call and refilled from the document's workspace info, storing only non-empty strings.
        /// The exception is the full command line, which is always copied and which
        /// ConfigureMicroStationProcessWithPWWorkspaceInfo appends to the worker's arguments.
        /// </summary>
        private string m_userPWWorkspace = null;
        private string m_projectPWWorkspace = null;
        private string m_pwExtraCommandLineArgs = null;
        /// <summary>
        /// Generator arguments built in SetProjectWiseManagedWorkspaceOptionsFromDgnUfs and passed
        /// to every document-manager workspace query.
        /// </summary>
        private string m_pwGeneratorArgs = null;
        private string m_pwUserInterfaceFile = null;
        private string m_pwFullCommandLinePath = null;
        /// <summary>
        /// Set when the next design's ProjectWise workspace differs from the one the running worker
        /// was started with. IsUsable then reports false, so the load methods restart the worker.
        /// Activate clears it.
        /// </summary>
        private bool m_pwWorkspaceIsDifferent = false;
        /// <summary>
        /// True when the required options name a DMS connection id of 0 or more and no SharePoint
        /// server. It is recomputed on each SetProjectWiseManagedWorkspaceOptionsFromDgnUfs call.
        /// </summary>
        private bool m_isPwMode = false;
        /// <summary>
        /// Holds one of the s_PWOpt values below, read from MS_PLT_PWWORKSPACE_OPTIMIZATION in the
        /// constructor.
        /// </summary>
        private int m_pwWorkspaceOptimization = s_PWOptGetWorkspaceIfDifferent;
        /// <summary>
        /// Design last used for a workspace decision. Null means the next design gets the full
        /// workspace lookup instead of the cheaper assignment check.
        /// </summary>
        private string m_dgnUfsUsedForPwCompareWorkspaces;
        private MSDocumentManager m_docMgrInstance = null;
        /// <summary>
        /// None fetches full workspace info for every new design. GetWorkspaceIfDifferent checks
        /// only the assignment, compares with the last design, and fetches full info only when the
        /// two differ. AssumeSameWorkspace skips the comparison and treats any assigned workspace
        /// as unchanged.
        /// </summary>
        private static int s_PWOptNone = 0;
        private static int s_PWOptGetWorkspaceIfDifferent = 1;
        private static int s_PWOptAssumeSameWorkspace = 2;

        //---events---
        public event OperationStatusDelegate OnStatus
            {
            // The custom accessors keep handlers in private delegate fields, so the Invoke helpers
            // can test for null and call them directly.
            add { OnStatusNotify = (OperationStatusDelegate)Delegate.Combine(OnStatusNotify, value); }
            remove { OnStatusNotify = (OperationStatusDelegate)Delegate.Remove(OnStatusNotify, value); }
            }
        public event PreviewGraphicsDelegate OnPreviewGraphics
            {
            add { OnPreviewGraphicsNotify = (PreviewGraphicsDelegate)Delegate.Combine(OnPreviewGraphicsNotify, value); }
            remove { OnPreviewGraphicsNotify = (PreviewGraphicsDelegate)Delegate.Remove(OnPreviewGraphicsNotify, value); }
            }

        //---ProjectWise---
        private bool IsPWWorkspaceAssignedToDesignFile(string dgnUfs)
            {
            // If called during global initialization, the document manager may be null.
            if (dgnUfs == null || string.IsNullOrEmpty(dgnUfs) || m_docMgrInstance == null)
                return false;
            // This cheap check is used after the first design. It asks only whether a workspace is
            // assigned, fills no workspace details and leaves the m_pw fields untouched. It
            // returns false when no moniker can be made for the file.
            MSDocumentMoniker pwMoniker = m_docMgrInstance.MonikerFromFileName(dgnUfs, null, null);
            bool assigned = false;
            string tempGeneratorArgs = "";
            if (pwMoniker != null)
                {
                m_docMgrInstance.GetWorkspaceAssignment(ref assigned, pwMoniker, tempGeneratorArgs);
                pwMoniker.Dispose();
                }
            return assigned;
            }
        private bool GetPWWorkspaceInfoForDesignFile(string pwdgnFspecUfs)
            {
            MSDocumentMoniker pwdgnMoniker = null;
            ValueType workspaceInfo = null;
            bool assigned = false;
            MSWorkspaceInfo tempWorkspaceInfo = new MSWorkspaceInfo();
            // Clearing the cached values first means a failed or unassigned lookup leaves them
            // null rather than holding the previous design's workspace.
            m_pwWorkspaceRoot = null;
            m_userPWWorkspace = null;
            m_projectPWWorkspace = null;
            m_pwExtraCommandLineArgs = null;
            m_pwFullCommandLinePath = null;
            m_pwUserInterfaceFile = null;
            if (m_docMgrInstance != null && pwdgnFspecUfs != null)
                {
                pwdgnMoniker = m_docMgrInstance.MonikerFromFileName(pwdgnFspecUfs, null, null);
                if (pwdgnMoniker != null)
                    {
                    // The first call passes no info holder and only learns whether a workspace is
                    // assigned. If one is, the second call receives a boxed MSWorkspaceInfo to
                    // fill, and its unboxed copy is read below. When no workspace is assigned,
                    // tempWorkspaceInfo keeps its default values and no non-empty string is
                    // stored.
                    m_docMgrInstance.GetDocumentWorkspace(ref assigned, ref workspaceInfo, pwdgnMoniker, m_pwGeneratorArgs);
                    if (assigned)
                        {
                        workspaceInfo = tempWorkspaceInfo;
                        m_docMgrInstance.GetDocumentWorkspace(ref assigned, ref workspaceInfo, pwdgnMoniker, m_pwGeneratorArgs);
                        tempWorkspaceInfo = (MSWorkspaceInfo)workspaceInfo;
                        }
                    if (!string.IsNullOrEmpty(tempWorkspaceInfo.workspaceRoot))
                        m_pwWorkspaceRoot = tempWorkspaceInfo.workspaceRoot;
                    if (!string.IsNullOrEmpty(tempWorkspaceInfo.userCfgFilePath))
                        m_userPWWorkspace = tempWorkspaceInfo.userCfgFilePath;
                    if (!string.IsNullOrEmpty(tempWorkspaceInfo.projectCfgPath))
                        m_projectPWWorkspace = tempWorkspaceInfo.projectCfgPath;
                    if (!string.IsNullOrEmpty(tempWorkspaceInfo.userInterface))
                        m_pwUserInterfaceFile = tempWorkspaceInfo.userInterface;
                    if (!string.IsNullOrEmpty(tempWorkspaceInfo.extraCommandLine))
                        m_pwExtraCommandLineArgs = tempWorkspaceInfo.extraCommandLine;
                    // Unlike the other values, the full command line is copied even when it is
                    // empty or null.
                    m_pwFullCommandLinePath = tempWorkspaceInfo.fullCommandLine;
                    pwdgnMoniker.Dispose();
                    }
                }
            return assigned;
            }

        private bool ArePwWorkspacesDifferent(string documentCurrent, string documentRequired, string pwGeneratorArgs)
            {
            MSDocumentMoniker pwMonikerCurrent = null;
            MSDocumentMoniker pwMonikerRequired = null;
            // Starts as true, so a missing manager, a null document or a moniker that cannot be
            // made all count as different workspaces. Callers then refetch the workspace and
            // restart the worker instead of reusing it.
            bool different = true;
            if (m_docMgrInstance != null && documentCurrent != null && documentRequired != null)
                {
                pwMonikerCurrent = m_docMgrInstance.MonikerFromFileName(documentCurrent, null, null);
                pwMonikerRequired = m_docMgrInstance.MonikerFromFileName(documentRequired, null, null);
                if (pwMonikerCurrent != null && pwMonikerRequired != null)
                    {
                    if (m_docMgrInstance != null)
                        {
                        bool areEqual = false;
                        m_docMgrInstance.CompareDocumentWorkspaces(ref areEqual, pwMonikerCurrent, pwMonikerRequired, pwGeneratorArgs);
                        different = !areEqual;
                        }
                    pwMonikerCurrent.Dispose();
                    pwMonikerRequired.Dispose();
                    }
                }
            return different;
            }

        //---constructor---
        //---------------------------------------------------------------------------------------------
        public WorkerMicroStationProxy()
            {
            // Passing this object makes it the target of the worker's callbacks on the duplex
            // channel. The same context object later serves as the lock for the request methods.
            m_instanceContext = new InstanceContext(this);

            // The worker's print server name is fixed here. QV_LOGFILE is forwarded only when the
            // host process has PrintServerQvLogFile set.
            AddEnvironmentVariable("MSPrintServer", "PrintManagerServiceHost");

            string varValue = System.Environment.GetEnvironmentVariable("PrintServerQvLogFile");
            if (!string.IsNullOrEmpty(varValue))
                AddEnvironmentVariable("QV_LOGFILE", varValue);

            //---ProjectWise---
            varValue = MdlConfigVar.GetExpandedConfigVar("PWDIR");
            // PWDIR and PW_WORKDIR come from expanded configuration variables, not from the
            // process environment, and are forwarded only when non-empty.
            if (!string.IsNullOrEmpty(varValue))
                AddEnvironmentVariable("PWDIR", varValue);
            varValue = MdlConfigVar.GetExpandedConfigVar("PW_WORKDIR");
            if (!string.IsNullOrEmpty(varValue))
                AddEnvironmentVariable("PW_WORKDIR", varValue);

            //---test for configuration variable controlling how much optimization is used for determining when the PW Workspace has changed
            //   Assume we are getting the Workspace until proven otherwise.
            m_pwWorkspaceOptimization = s_PWOptGetWorkspaceIfDifferent;
            // A value that int.TryParse rejects, such as "abc", sets the option to 0, which is
            // s_PWOptNone. A number outside 0 to 2 matches none of the constants, so later designs
            // are compared but their workspace info is never refetched.
            varValue = MdlConfigVar.GetExpandedConfigVar("MS_PLT_PWWORKSPACE_OPTIMIZATION");
            if (!string.IsNullOrEmpty(varValue))
                int.TryParse(varValue, out m_pwWorkspaceOptimization);

            //---checkin option for documents that are checked out; defaults to 2
            varValue = MdlConfigVar.GetExpandedConfigVar("MS_PLT_SP_SFM_CHECKINOPT");
            // If MS_PLT_SP_SFM_CHECKINOPT is unset or empty, the worker receives the value 2.
            if (!string.IsNullOrEmpty(varValue))
                AddEnvironmentVariable("SP_SFM_CHECKINOPT", varValue);
            else
                AddEnvironmentVariable("SP_SFM_CHECKINOPT", "2");

            // Every ProjectWise helper checks this for null. With no manager, a design counts as
            // unassigned and any two workspaces count as different.
            m_docMgrInstance = MSDocumentManager.GetInstance();
            }

        //---properties---
        bool IsWorkerResponsive { get { if (!IsActive) return false;
                                        // Responsive means the base reports an active process and
                                        // a client exists whose channel has not faulted. A channel
                                        // in any other state, opening or closed included, passes
                                        // this check.
                                        if (m_printWorkerContractClient == null) return false;
                                        if (m_printWorkerContractClient.State == CommunicationState.Faulted) return false;
                                        return true; }}
        //---------------------------------------------------------------------------------------------
        public override bool IsUsable
            {
            get
                {
                    // The checks run in order: base usability, then a ProjectWise workspace
                    // mismatch, then channel health. A false result makes the load methods
                    // terminate and restart an active worker, and makes Print, Preview and
                    // AutoAreaScan return without work.
                    if (base.IsUsable == false)
                        return false;

                    //if the "RequiredPwWorkspaceAssigned" is true as set by the UFS' MDL and the information that the UFS' ProjectWise Workspace is Different.
                    if ((m_isPwMode) && (RequiredOptions.IsRequiredPwWorkspaceAssigned) && (m_pwWorkspaceIsDifferent))
                        return false;

                    if (!IsWorkerResponsive)
                        return false;

                    return true;
                }
            }
        //---------------------------------------------------------------------------------------------
        public bool PrintSetSchemaHasBeenSent
            {
            get
                {
                // Reading this property has a side effect. An unusable worker is terminated, which
                // also clears the flag, before false is returned.
                if (!IsUsable)
                    {
                    TerminateMicroStation();
                    return false;
                    }
                return m_printSetSchemaHasBeenSent;
                }
            }

        //---workers---
        //---------------------------------------------------------------------------------------------
        void InvokeStatusEvent (OperationStatus status)
            {
            // Handler exceptions are swallowed so a failing subscriber cannot abort the worker
            // request or callback that raised the status.
            if (OnStatusNotify == null)
                return;
            try
                {
                OnStatusNotify (status);
                }
            catch
                {
                }
            }
        void InvokePreviewGraphicsEvent(byte[] graphics)
            {
            if (OnPreviewGraphicsNotify == null)
                return;
            // Follows the same pattern as InvokeStatusEvent: a null event is skipped and any
            // handler exception is ignored.
            try
                {
                OnPreviewGraphicsNotify(graphics);
                }
            catch
                {
                }
            }
        //---------------------------------------------------------------------------------------------
        protected override void TerminateMicroStation()
            {
            PrintLogger.Trace("WorkerMicroStationProxy.TerminateMicroStation");
            // The worker is asked to close only over a healthy channel; with a faulted or missing
            // client, only the local cleanup below runs. Errors while closing are ignored because
            // the worker is discarded either way.
            if (IsWorkerResponsive)
                try
                    {
                    //---ask the worker to close itself
                    m_printWorkerContractClient.CloseWorker();

                    //---then close the client side channel
                    // (Mono's duplex client Close waits a minute for an end signal it never sets, whatever the close timeout:
                    // the worker has been told to close, so the channel is dropped.)
                    if (Type.GetType("Mono.Runtime") != null)
                        m_printWorkerContractClient.Abort();
                    else
                        m_printWorkerContractClient.Close();
                    }
                catch
                    {
                    }
            // Per-worker caches are reset so the next Activate starts clean: the schema and
            // printer must be sent again, and a new self-termination notice is awaited. The base
            // termination follows this cleanup.
            m_printWorkerContractClient = null;
            m_printSetSchemaHasBeenSent = false;
            m_workerPrinter = null;
            m_workerHasIndicatedSelfTermination = false;
            base.TerminateMicroStation();
            }
        //---------------------------------------------------------------------------------------------
        private void ConfigureMicroStationProcessWithPWWorkspaceInfo ()
        {
            // Only a ProjectWise design with an assigned workspace changes the arguments. Every
            // other case keeps the arguments set by the base configuration.
            if (!m_isPwMode)
                return;

            if (!RequiredOptions.IsRequiredPwWorkspaceAssigned)
                return;

            StringBuilder fullWorkspaceArgs = new StringBuilder();

            // Required Assigned PW args.
            string currentArgs = MicroStationProcess.StartInfo.Arguments;

            // The full command line from GetPWWorkspaceInfoForDesignFile is appended, plus the
            // workspace lock switch unless the current arguments already contain it. For example,
            // arguments "-a" and a command line "-wcX" become "-a -wcX -ws_MCM_WORKSPACE_LOCK=1".
            // With an empty command line, only a trailing space is added.
            if ((!string.IsNullOrEmpty(m_pwFullCommandLinePath)) && (m_pwFullCommandLinePath.Length != 0))
                {
                    fullWorkspaceArgs.Append(m_pwFullCommandLinePath);

                    if (currentArgs.IndexOf("-ws_MCM_WORKSPACE_LOCK=1") < 0)
                        fullWorkspaceArgs.Append(" -ws_MCM_WORKSPACE_LOCK=1");
                }

            string newArgs = currentArgs + " " + fullWorkspaceArgs.ToString();
            MicroStationProcess.StartInfo.Arguments = newArgs;
            return;
        }

        private string GetArgsFromCurrentSessionCmdLine()
            {
            // Setting MS_PLT_ENGINE_ACTIVESESSION_ARGS to "0", or to "false" in any letter case,
            // turns off copying arguments from this session.
            string varConfigSession = MdlConfigVar.GetExpandedConfigVar("MS_PLT_ENGINE_ACTIVESESSION_ARGS");
            if (!String.IsNullOrEmpty(varConfigSession) &&
                ((System.String.Compare(varConfigSession, "0") == 0) || (System.String.Compare(varConfigSession, "false", true) == 0)))
                return String.Empty;

            int index;
            StringBuilder argsBuilder = new StringBuilder("");
            string  cmdTok, cmdRemove;

            //---Skip arg[0] which is the exe-path, strip off whitespace and quotes
            string[] commandLineArray = System.Environment.GetCommandLineArgs();
            // Only workspace-root switches are carried over. Any argument that begins with -wr in
            // either case, after trimming quotes and spaces, is replaced by the expanded
            // _USTN_WORKSPACEROOT with trailing backslashes removed, and all other arguments are
            // dropped. Each matching argument appends one copy, and an empty variable adds
            // nothing. For example, a root that expands to X\ yields -wr"X".
            for (index = 1; index < commandLineArray.GetLength(0); index++)
                {
                if (String.IsNullOrEmpty(commandLineArray[index]))
                    continue;

                cmdTok = commandLineArray[index].Trim(new char[2]{ '\"', ' ' }).Trim();
                if (cmdTok.Length >= 3 && cmdTok[0] == '-' && ((cmdTok.ToUpper())[1] == 'W') && ((cmdTok.ToUpper())[2] == 'R'))
                    {
                    // Use the expanded workspace root if it's defined.
                    cmdRemove = MdlConfigVar.GetExpandedConfigVar("_USTN_WORKSPACEROOT");
                    if (!String.IsNullOrEmpty(cmdRemove))
                        {
                        if (argsBuilder.Length > 0)
                            argsBuilder.Append(" ");
                        argsBuilder.Append(String.Format("-wr\"{0}\"", cmdRemove.TrimEnd('\\')));
                        }
                    } 
                }

            // Returns an empty string, never null, when no argument matched.
            if (argsBuilder.Length <= 0)
                return String.Empty;

            return argsBuilder.ToString();
            }

        //---------------------------------------------------------------------------------------------
        protected override bool ConfigureMicroStationProcess()
            {
            // Base configuration runs first, so everything added here comes after the base's own
            // arguments.
            if (!base.ConfigureMicroStationProcess())
                return false;

            bool honorWorkspaces = false;
            string tmpStr;

            if (RequiredOptions.HonorWorkspaces)
                honorWorkspaces = true;

            // ProjectWise workspace arguments are appended before any of the options below.
            if (m_isPwMode)
                ConfigureMicroStationProcessWithPWWorkspaceInfo();

            // Extra arguments are skipped only for a ProjectWise design with an assigned workspace
            // while workspaces are not honored. Otherwise MS_PLT_ENGINE_CMDLINE_ARGS takes
            // priority. Outside ProjectWise mode, MS_CONFIG as a -wc switch comes next, and this
            // session's workspace-root switches are the last fallback. In ProjectWise mode without
            // MS_PLT_ENGINE_CMDLINE_ARGS, nothing is added.
            if (!(m_isPwMode) || (honorWorkspaces) || !RequiredOptions.IsRequiredPwWorkspaceAssigned)
                {
                tmpStr = PrintTools.CFGetenv("MS_PLT_ENGINE_CMDLINE_ARGS");
                if (!string.IsNullOrEmpty(tmpStr))
                    {
                    StringBuilder cmdLine = new StringBuilder(MicroStationProcess.StartInfo.Arguments);
                    if (cmdLine.Length > 0)
                        cmdLine.Append(" ");
                    cmdLine.Append(tmpStr);
                    MicroStationProcess.StartInfo.Arguments = cmdLine.ToString();
                    }
                else if (!m_isPwMode)
                    {
                    //---if executing behind the scenes rather than within a primary mstn process, MS_CONFIG may not be set
                    tmpStr = PrintTools.CFGetenv("MS_CONFIG");
                    if (!string.IsNullOrEmpty(tmpStr))
                        {
                        StringBuilder cmdLine = new StringBuilder(MicroStationProcess.StartInfo.Arguments);
                        if (cmdLine.Length > 0)
                            cmdLine.Append(" ");
                        cmdLine.Append(String.Format("-wc\"{0}\"", tmpStr));
                        MicroStationProcess.StartInfo.Arguments = cmdLine.ToString();
                        }
                    else
                        {
                            string argsFromSession = GetArgsFromCurrentSessionCmdLine();
                            if (!string.IsNullOrEmpty(argsFromSession))
                            {
                                StringBuilder cmdLine = new StringBuilder(MicroStationProcess.StartInfo.Arguments);
                                if (cmdLine.Length > 0)
                                    cmdLine.Append(" ");
                                cmdLine.Append(argsFromSession);
                                MicroStationProcess.StartInfo.Arguments = cmdLine.ToString();
                            }
                        }
                    }
                }

            //---set process path - including application name
            Process current = Process.GetCurrentProcess();
            // The worker runs the same executable as the current process.
            MicroStationProcess.StartInfo.FileName = current.MainModule.FileName;
            // Under Mono the main module is the runtime: it is given the launcher beside this assembly and the worker keyin.
            if (Type.GetType("Mono.Runtime") != null)
                MicroStationProcess.StartInfo.Arguments = String.Format("\"{0}\" -k \"printmanager workerservice\" {1}", Path.Combine(Path.GetDirectoryName(typeof(WorkerMicroStationProxy).Assembly.Location), "Host.exe"), MicroStationProcess.StartInfo.Arguments);

            return true;
            }
        //---------------------------------------------------------------------------------------------
        protected override bool Activate()
            {
            // An already usable worker is reused as is, so repeated calls cost little. A client
            // left over from an unusable worker is torn down before a new worker is started.
            if (IsUsable)
                return true;

            PrintLogger.Trace ("WorkerMicroStationProxy.Activate");

            if (m_printWorkerContractClient != null)
                TerminateMicroStation();

            OperationStatus status = new OperationStatus();
            status.StatusText = PrintFoundationResources.GetLocalizedString("PrintStatusStartingWorker");
            InvokeStatusEvent(status);

            // Duplex channels need net.tcp (Mono has no named-pipe duplex session): a free local port is taken.
            System.Net.Sockets.TcpListener portFinder = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the operating system choose a free loopback port, and the listener is
            // stopped at once so that port is free again. A new GUID path segment makes each
            // worker's address distinct.
            portFinder.Start();
            string serviceUrl = "net.tcp://localhost:" + ((System.Net.IPEndPoint)portFinder.LocalEndpoint).Port + "/{0}";
            portFinder.Stop();
            String full_serviceUrl = String.Format(serviceUrl, Guid.NewGuid().ToString());
            // The same address goes to the client built below and, through this environment
            // variable, to the worker. It is recorded before base.Activate is called.
            AddEnvironmentVariable("PrintServerServiceAddress", full_serviceUrl);

            // set up transfer settings to allow for the large chunks of data passing to be accommodated
            NetTcpBinding binding = new NetTcpBinding();
            // Longest timeouts Mono accepts (about 24 days) let long print or preview calls block without the channel
            // faulting. Message and array limits of 100,000,000 bytes allow large schema and
            // graphics payloads.
            binding.SendTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
            binding.ReceiveTimeout = TimeSpan.FromMilliseconds(Int32.MaxValue);
            binding.ReaderQuotas.MaxArrayLength = 100000000;
            binding.MaxReceivedMessageSize = 100000000;   // 100 mb in increments of bytes

            //// set up endpoint for the client to talk to the server
            EndpointAddress endPointURL = new EndpointAddress(full_serviceUrl);

            // The base call comes after the address and binding are ready but before the client is
            // built. If it fails, no client exists and false is returned.
            if (!base.Activate())
                return false;

            try
                {
                // The client is bound to m_instanceContext, so callbacks from the worker arrive at
                // this object's OnWorker and OnTerminate methods.
                m_printWorkerContractClient = new PrintWorkerContractClient(m_instanceContext, binding, endPointURL);
                }
            catch (Exception caught)
                {
                IUserMessage userMessage;
                userMessage = PrintTools.BuildErrorMessage ("Exception", "PrintWorkerContractClient constructor");
                userMessage.Details = caught.Message;
                InvokeUserMessageEvent (userMessage);
                m_printWorkerContractClient = null;
                }
            // A failed construction has already been reported. The freshly started worker is then
            // terminated so that no process is left running without a channel.
            if (m_printWorkerContractClient == null)
                {
                TerminateMicroStation();
                return false;
                }

            // A new worker has no schema or printer yet and has sent no termination notice.
            m_printSetSchemaHasBeenSent = false;
            m_workerPrinter = null;
            m_workerHasIndicatedSelfTermination = false;

            // Clearing the mismatch flag accepts the workspace this worker was just started with.
            // If the flag stayed set, IsUsable would keep returning false and each load would
            // restart the worker again.
            m_pwWorkspaceIsDifferent = false;
            //---reset the PW UFS so that we go back through the SetProjectWiseManagedWorkspaceOptionsFromDgnUfs check if LoadDesignFile is called again
            if (!m_isPwMode)
                m_dgnUfsUsedForPwCompareWorkspaces = null;

            return true;
            }
        //---------------------------------------------------------------------------------------------
        public void TerminateWorkerMicroStation()
            {
            // Holding the lock makes an outside termination wait for any locked request in
            // progress rather than closing the channel beneath it.
            Monitor.Enter(m_instanceContext);
            try
                {
                TerminateMicroStation();
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---------------------------------------------------------------------------------------------
        public void OnWorkerUserMessage (UserMessage userMessage)
            {
            // With ConcurrencyMode.Multiple and no synchronization context, callbacks may run on
            // any thread. Because they take no lock, they are delivered even while a request holds
            // m_instanceContext.
            InvokeUserMessageEvent(userMessage);
            }
        //---------------------------------------------------------------------------------------------
        public void OnWorkerOperationStatus(OperationStatus status)
        {
            InvokeStatusEvent(status);
        }
        //---------------------------------------------------------------------------------------------
        public void OnWorkerPreviewGraphics(byte[] graphics)
            {
            InvokePreviewGraphicsEvent(graphics);
            }
        //---------------------------------------------------------------------------------------------
        public void OnTerminate()
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.OnTerminate");
            // This only records the notice. The channel is torn down by
            // HandleServiceMethodException when the next call fails, or by TerminateMicroStation.
            m_workerHasIndicatedSelfTermination = true;
            }
        //---------------------------------------------------------------------------------------------
        private void HandleServiceMethodException(Exception ex, String methodName)
            {
            // When the worker has announced its own termination, the resulting channel exception
            // is expected and is not reported. The worker is terminated in every case, so later
            // requests find an inactive worker.
            if (!m_workerHasIndicatedSelfTermination)
                {
                string desc = "WorkerMicroStationProxy."+methodName;
                IUserMessage userMessage = PrintTools.BuildErrorMessage("Exception", desc);
                // Details hold the exception message, joined with the inner message when that is
                // non-empty, as in "A; B".
                if (ex.InnerException == null || string.IsNullOrEmpty(ex.InnerException.Message))
                    userMessage.Details = ex.Message;
                else
                    userMessage.Details = string.Format("{0}; {1}", ex.Message, ex.InnerException.Message);
                InvokeUserMessageEvent(userMessage);
                }
            TerminateMicroStation();
            }

        /// <summary>
        /// Optimization for evaluating if the PW Workspace for another DGN is the same as the last DGN.
        /// </summary>
        ///
        /// <param name="dgnUfs">The DGN UFS for which to evaluate the PW Workspace.</param>
        public void SetProjectWiseManagedWorkspaceOptionsFromDgnUfs (string dgnUfs)
            {
            // ProjectWise mode requires a DMS connection id of 0 or more and no SharePoint server
            // name.
            m_isPwMode = RequiredOptions.DmsConnectionID >= 0 && string.IsNullOrEmpty(RequiredOptions.SharePointServerName);
            if (RequiredOptions.HonorWorkspaces)
                {
                // Honoring workspaces turns off ProjectWise workspace handling and forgets the
                // last design, so a later call without HonorWorkspaces does a full lookup.
                m_dgnUfsUsedForPwCompareWorkspaces = null;
                RequiredOptions.IsRequiredPwWorkspaceAssigned = false;
                return;
                }

            //---if this dgn is the same as this Proxy's worker was initialized with, just return.
            if (!m_isPwMode || m_dgnUfsUsedForPwCompareWorkspaces == dgnUfs)
                return;

            // Outside ProjectWise mode, or for the same design again, the method has already
            // returned without changing any state. These generator arguments go with every
            // workspace query below.
            StringBuilder generatorArgsBuilder = new StringBuilder();
            generatorArgsBuilder.Append("-wsMSPrintServer=PrintManagerServiceHost");
            generatorArgsBuilder.Append(" ");
            generatorArgsBuilder.Append("-ws_CONSOLEAPP=TRUE");
            m_pwGeneratorArgs = generatorArgsBuilder.ToString();

            //---is this a Workspace generated by ProjectWise?
            if (m_dgnUfsUsedForPwCompareWorkspaces == null || (s_PWOptNone == m_pwWorkspaceOptimization))
                RequiredOptions.IsRequiredPwWorkspaceAssigned = GetPWWorkspaceInfoForDesignFile(dgnUfs);
            else
                RequiredOptions.IsRequiredPwWorkspaceAssigned = IsPWWorkspaceAssignedToDesignFile(dgnUfs);

            // A comparison needs both an earlier design and an assigned workspace for the new one.
            // Example with s_PWOptGetWorkspaceIfDifferent: design A gets a full lookup. For design
            // B the assignment check passes and A is compared with B. If they differ, B's
            // workspace info is fetched and m_pwWorkspaceIsDifferent becomes true, so
            // LoadDesignFile restarts the worker.
            if (RequiredOptions.IsRequiredPwWorkspaceAssigned && m_dgnUfsUsedForPwCompareWorkspaces != null)
                {
                if (s_PWOptAssumeSameWorkspace == m_pwWorkspaceOptimization)
                    m_pwWorkspaceIsDifferent = false;
                else
                    {
                    m_pwWorkspaceIsDifferent = ArePwWorkspacesDifferent(m_dgnUfsUsedForPwCompareWorkspaces, dgnUfs, m_pwGeneratorArgs);
                    if (m_pwWorkspaceIsDifferent && s_PWOptGetWorkspaceIfDifferent == m_pwWorkspaceOptimization)
                        RequiredOptions.IsRequiredPwWorkspaceAssigned = GetPWWorkspaceInfoForDesignFile(dgnUfs);
                    }
                }
            // The design is recorded even when no workspace is assigned, so loading the same
            // design again returns early.
            m_dgnUfsUsedForPwCompareWorkspaces = dgnUfs;
            }
        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public bool LoadDesignFile(FileSpec dgnFspec)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.LoadDesignFile");
            Monitor.Enter(m_instanceContext);
            try
                {
                // The workspace decision comes first because it can make IsUsable false and so
                // trigger the restart below.
                SetProjectWiseManagedWorkspaceOptionsFromDgnUfs(dgnFspec.Ufs);

                //---the design file may require a different PW Workspace chain.
                if (!IsUsable && IsActive)
                    TerminateMicroStation();
                // Activate does nothing for a usable worker and otherwise starts a new one. If no
                // worker can be started, false is returned and the lock is still released in
                // finally.
                if (!Activate())
                    return false;
                try
                    {
                    OperationStatus status = new OperationStatus();
                    status.StatusText = PrintFoundationResources.FormatString("PrintStatusLoadingDesign", dgnFspec.Ufs);
                    InvokeStatusEvent(status);
                    // A false reply forgets the compared design, so the next load repeats the full
                    // ProjectWise workspace lookup.
                    if (!m_printWorkerContractClient.LoadDesignFile(dgnFspec))
                        {
                        //---the dgn associated with this proxy is dead
                        m_dgnUfsUsedForPwCompareWorkspaces = null;
                        return false;
                        }

                    return true;
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "LoadDesignFile");
                    return false;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }
        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public FileSpec GetCurrentDesignFile()
            {
            // Unlike the load methods, this never starts or restarts a worker. It returns null
            // when the worker is not usable, and that check runs before the lock is taken.
            if (!IsUsable)
                return null;

            Monitor.Enter(m_instanceContext);
            try
                {
                return m_printWorkerContractClient.GetCurrentDesignFile();
                }
            catch (System.Exception ex)
                {
                HandleServiceMethodException(ex, "GetCurrentDesignFile");
                return null;
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }
        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public bool LoadViewGroup(string viewGroupName)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.LoadViewGroup");
            Monitor.Enter(m_instanceContext);
            try
                {
                // Uses the same restart pattern as LoadDesignFile but skips the workspace step: an
                // active but unusable worker is terminated, and Activate then starts a new one.
                if (!IsUsable && IsActive)
                    TerminateMicroStation();
                if (!Activate())
                    return false;
                try
                    {
                    OperationStatus status = new OperationStatus();
                    status.StatusText = PrintFoundationResources.FormatString("PrintStatusLoadingViewGroup", viewGroupName);
                    InvokeStatusEvent(status);
                    return m_printWorkerContractClient.LoadViewGroup(viewGroupName);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "LoadViewGroup");
                    return false;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public bool LoadNamedView(string viewName, int viewIndex)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.LoadViewName ({0}, {1})",
                                    viewName, viewIndex);
            Monitor.Enter(m_instanceContext);
            try
                {
                // Follows the restart pattern of the other load methods. The view index goes to
                // the worker unchecked.
                if (!IsUsable && IsActive)
                    TerminateMicroStation();
                if (!Activate())
                    return false;
                try
                    {
                    OperationStatus status = new OperationStatus();
                    status.StatusText = PrintFoundationResources.FormatString("PrintStatusLoadingNamedView", viewName);
                    InvokeStatusEvent(status);
                    return m_printWorkerContractClient.LoadNamedView(viewName, viewIndex);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "LoadNamedView");
                    return false;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public bool LoadMasterModel(string modelName)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.LoadMasterModel");
            Monitor.Enter(m_instanceContext);
            try
                {
                // An active but unusable worker is replaced before the model name is sent, so a
                // mismatched workspace never serves this request.
                if (!IsUsable && IsActive)
                    TerminateMicroStation();
                if (!Activate())
                    return false;
                try
                    {
                    OperationStatus status = new OperationStatus();
                    status.StatusText = PrintFoundationResources.FormatString("PrintStatusLoadingModel", modelName);
                    InvokeStatusEvent(status);
                    return m_printWorkerContractClient.LoadMasterModel(modelName);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "LoadMasterModel");
                    return false;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }
        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public string ExpandCfgVarNoFmt(string unexpanded)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.ExpandCfgVarNoFmt ({0})", unexpanded);
            Monitor.Enter(m_instanceContext);
            try
                {
                if (!IsUsable && IsActive)
                    TerminateMicroStation();
                // Returns null, not the unexpanded text, when no worker can be started or when the
                // call fails.
                if (!Activate())
                    return null;
                try
                    {
                    return m_printWorkerContractClient.ExpandCfgVarNoFmt(unexpanded);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "ExpandCfgVarNoFmt");
                    return null;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public byte[] GetDesignState(DesignStateOptions designStateOptions)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.GetDesignState");
            Monitor.Enter(m_instanceContext);
            try
                {
                if (!IsUsable && IsActive)
                    TerminateMicroStation();
                // The design state comes back from the worker as a byte array. Null signals either
                // that no worker could be started or that the call failed.
                if (!Activate())
                    return null;
                try
                    {
                    OperationStatus status = new OperationStatus();
                    status.StatusText = PrintFoundationResources.GetLocalizedString ("PrintStatusDgnState");
                    InvokeStatusEvent(status);
                    return m_printWorkerContractClient.GetDesignState(designStateOptions);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "GetDesignState");
                    return null;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }
        //---API-to-WorkerMicroStation-----------------------------------------------------------
        // Gets the picture range from the worker
        //---------------------------------------------------------------------------------------------
        public DPoint3d[] GetFenceFromFitRange(int viewIndex, bool fitAll)
            {
            PrintLogger.Trace ("WorkerMicroStationProxy.GetFenceFromFitRange");
            Monitor.Enter(m_instanceContext);
            try
                {
                // Unlike the load methods, an unusable worker is not restarted: it is terminated
                // if active and null is returned. Activate below therefore runs only for a usable
                // worker and returns at once.
                if (!IsUsable)
                    {
                    if (IsActive)
                        TerminateMicroStation();
                    return null;
                    }

                if (!Activate())
                    return null;
                try
                    {
                    return m_printWorkerContractClient.GetFenceFromFitRange(viewIndex, fitAll);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "GetFenceFromFitRange");
                    return null;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-----------------------------------------------------------
        // Set the PrintSetSchema used subsquently in most operations
        //---------------------------------------------------------------------------------------------
        public bool SetPrintSetSchema(byte[] printSchemaArray)
            {
            PrintLogger.Trace("WorkerMicroStationProxy.SetPrintSetSchema");
            Monitor.Enter(m_instanceContext);
            try
                {
                if (!IsUsable && IsActive)
                    TerminateMicroStation();

                // Once a schema has been accepted, later calls return true without sending,
                // whatever bytes they carry, until a terminate or restart clears the flag. The
                // termination just above has already cleared it for an unusable worker.
                if (m_printSetSchemaHasBeenSent)
                    return true;

                if (!Activate())
                    return false;
                try
                    {
                    bool result = m_printWorkerContractClient.SetPrintSetSchema(printSchemaArray);
                    // Only a true reply marks the schema as sent, so a refused schema is sent
                    // again on the next call.
                    if (result)
                        m_printSetSchemaHasBeenSent = true;
                    return result;
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "SetPrintSetSchema");
                    return false;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public bool SetPrinter(byte[] printerArray)
            {
            try
                {
                // This overload takes no lock and does no activation or usability check. It relies
                // on the caller holding a live client, as SetPrinter(IPrinter) does after
                // Activate. A null array is passed through unchanged, and any exception terminates
                // the worker through HandleServiceMethodException.
                return m_printWorkerContractClient.SetPrinter(printerArray);
                }
            catch (Exception ex)
                {
                HandleServiceMethodException(ex, "SetPrinter");
                return false;
                }
            }
        /// <summary>
        /// The explicit interface member forwards to the public byte-array overload.
        /// </summary>
        bool IInternalPrintWorkerContract.SetPrinter(byte[] printerArray)
            {
            return SetPrinter(printerArray);
            }

        //---API-to-WorkerMicroStation-----------------------------------------------------------
        public bool SetPrinter(IPrinter printer)
            {
            if (printer != null)
                PrintLogger.Trace("WorkerMicroStationProxy.SetPrinter");
            else
                PrintLogger.Trace("WorkerMicroStationProxy.SetPrinter (null)");

            Monitor.Enter(m_instanceContext);
            try
                {
                // Clearing the printer on an unusable worker succeeds without starting a new one.
                // For a non-null printer, Activate below starts a fresh worker.
                if (!IsUsable)
                    {
                    if (IsActive)
                        TerminateMicroStation();
                    if (null == printer)
                        {
                        m_workerPrinter = null;
                        return true;
                        }
                    }
                // If no worker can be started, the cache is cleared and only a null printer counts
                // as success.
                if (!Activate())
                    {
                    m_workerPrinter = null;
                    return (null == printer);
                    }

                // The comparison is by reference: the same printer object is not sent again, but
                // an equal copy is.
                if (printer == m_workerPrinter)
                    return true;

                //---serialize the printer to a byte array for the worker
                MemoryStream buffer = null;
                byte[] array = null;
                // A null printer is sent as a null array. Any other printer is serialized with
                // BinaryFormatter, so its runtime type must be serializable.
                if (null != printer)
                    {
                    buffer = new MemoryStream();
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(buffer, printer);
                    array = buffer.ToArray();
                    }

                bool result = SetPrinter(array);

                // On failure the cache is cleared, so the next call sends the printer again.
                m_workerPrinter = (!result) ? null : printer;

                if (null != buffer)
                    buffer.Close();

                return result;
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-------------------------------
        public bool Print(byte[] printDefinitionArray,
             byte[] printSetSurrogateArray,
             byte[] printDefinitionSurrogateArray,
             string outputHfs,
             bool isPartOfPrintSet,
             int timeoutSec,
             int numCopies)
            {
            bool result = false;

            PrintLogger.Trace("WorkerMicroStationProxy.Print");
            // Print never starts a worker. An unusable one is terminated if active and false is
            // returned, and this check runs before the lock is taken.
            if (!IsUsable)
                {
                if (IsActive)
                    TerminateMicroStation();
                return false;
                }

            Monitor.Enter(m_instanceContext);
            try
                {
                // The flag is raised only around the blocking worker call. Cancel, which takes no
                // lock, can therefore reach the worker while this method holds m_instanceContext.
                m_isCancelValid = true;
                //-------------------------------------------------------
                // actually launch the print workflow
                //-------------------------------------------------------
                
                try
                    {
                    result = m_printWorkerContractClient.Print(printDefinitionArray,
                                                    printSetSurrogateArray,
                                                    printDefinitionSurrogateArray,
                                                    outputHfs,
                                                    isPartOfPrintSet,
                                                    timeoutSec,
                                                    numCopies);
                    }
                catch (System.Exception ex)
                    {
                    // A failed call leaves result false. The flag is still lowered after the
                    // handler has terminated the worker.
                    HandleServiceMethodException(ex, "Print");
                    }
                m_isCancelValid = false;
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            return result;
            }

        //---API-to-WorkerMicroStation-------------------------------
        public bool Preview(byte[] printDefinitionArray,
                                                byte[] printSetSurrogateArray,
                                                byte[] printDefinitionSurrogateArray,
                                                DPoint2d scaleRatio,
                                                DPoint2d offset,
                                                int timeoutSec)
            {
            bool result = false;

            PrintLogger.Trace("WorkerMicroStationProxy.Preview");
            if (!IsUsable)
                {
                if (IsActive)
                    TerminateMicroStation();
                return false;
                }

            Monitor.Enter(m_instanceContext);
            try
                {
                // Uses the same cancel window as Print. Preview graphics can arrive through
                // OnWorkerPreviewGraphics while this call blocks, because callbacks do not wait
                // for the lock.
                m_isCancelValid = true;
                //-------------------------------------------------------
                // actually launch the preview workflow
                //-------------------------------------------------------

                try
                    {
                    result = m_printWorkerContractClient.Preview(printDefinitionArray,
                                                    printSetSurrogateArray,
                                                    printDefinitionSurrogateArray,
                                                    scaleRatio,
                                                    offset,
                                                    timeoutSec);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "Preview");
                    }
                m_isCancelValid = false;
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            return result;
            }

        //---API-to-WorkerMicroStation-------------------------------
        public void Cancel()
            {
            PrintLogger.Trace("WorkerMicroStationProxy.Cancel");
            // Outside a Print or Preview call there is nothing to cancel, so the request is
            // dropped. Because it takes no lock, Cancel can run on another thread while the print
            // call holds m_instanceContext.
            if (!m_isCancelValid)
                return;
            if (!IsUsable)
                {
                if (IsActive)
                    TerminateMicroStation();
                return;
                }

            try
                {
                m_printWorkerContractClient.Cancel();
                }
            catch (System.Exception ex)
                {
                HandleServiceMethodException(ex, "Cancel");
                }
            }


        //---API-to-WorkerMicroStation-------------------------------
        public AutoAreaResult[] AutoAreaScan(byte[] printDefinitionArray,
                                             AutoAreaParams autoAreaParams)
            {
            PrintLogger.Trace("WorkerMicroStationProxy.AutoAreaScan");
            // Like Print, it needs an already usable worker and never starts one. Null means
            // either that there is no usable worker or that the scan failed.
            if (!IsUsable)
                {
                if (IsActive)
                    TerminateMicroStation();
                return null;
                }


            Monitor.Enter(m_instanceContext);
            try
                {
                try
                    {
                    OperationStatus status = new OperationStatus();
                    status.StatusText = PrintFoundationResources.GetLocalizedString("PrintStatusAutoArea");
                    InvokeStatusEvent(status);
                    return m_printWorkerContractClient.AutoAreaScan(printDefinitionArray, autoAreaParams);
                    }
                catch (System.Exception ex)
                    {
                    HandleServiceMethodException(ex, "AutoAreaScan");
                    return null;
                    }
                }
            finally
                {
                Monitor.Exit(m_instanceContext);
                }
            }

        //---API-to-WorkerMicroStation-------------------------------
        public void CloseWorker()
            {
            PrintLogger.Trace("WorkerMicroStationProxy.CloseWorker");
            // Asks the worker to close but, unlike TerminateMicroStation, keeps the client and the
            // cached state, and takes no lock.
            if (!IsUsable)
                {
                if (IsActive)
                    TerminateMicroStation();
                return;
                }
            try
                {
                m_printWorkerContractClient.CloseWorker();
                }
            catch (System.Exception ex)
                {
                HandleServiceMethodException(ex, "CloseWorker");
                return;
                }
            }
        }
    }
