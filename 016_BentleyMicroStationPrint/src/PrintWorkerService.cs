/*
 * Hosts the print worker side of a WCF contract: a print server reaches it over a net.tcp
 * endpoint, and it forwards print engine events back through a client callback. A single service
 * instance takes concurrent calls on WCF threads. Each contract call logs its arguments, runs
 * PreServiceMethod, packs its arguments into a MarshalledCallback and hands it to the host to run
 * on the application's main thread. It then runs PostServiceMethod and returns the result the
 * callback left in IsSuccess or Returns. State shared across calls lives in static fields: the
 * loaded printer, the print set schema, a temporary work design file and an idle timer. When calls
 * stop arriving, that idle timer swaps the active design for the temporary work file.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Timers;
using Bentley.Geometry;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.XML;
using Bentley.Print;
using Bentley.SolriDor.Print;

namespace Bentley.MicroStation.Print
    {
    [ServiceBehavior (InstanceContextMode = InstanceContextMode.Single,
                      ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple,
                      UseSynchronizationContext = false)]
    internal sealed partial class PrintWorkerService : IInternalPrintWorkerContract
        {
        /// <summary>
        /// Win32 import. Combined with MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT, MoveFileEx
        /// records the move or delete and lets the system carry it out at the next restart instead
        /// of doing it now.
        /// </summary>
        [System.Runtime.InteropServices.DllImport ("kernel32.dll", SetLastError=false)]
        static internal extern bool MoveFileEx (string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);
        /// <summary>
        /// Only the delay-until-reboot flag value is declared here.
        /// </summary>
        internal enum MoveFileFlags { MOVEFILE_DELAY_UNTIL_REBOOT = 0x4 }
        //==================================================================================
        // Service management
        //==================================================================================
        //
        // establish
        //
        public static ServiceHost<PrintWorkerService> EstablishService (bool publishMetadata,
                InvokeMethodOnMainThreadDelegate invokeMethodOnMainThreadDelegate)
            {
            ServiceHost<PrintWorkerService> host = null;
            // The endpoint address is taken from the environment. When the variable is absent, no
            // host is built and the caller gets null.
            string pipeName = System.Environment.GetEnvironmentVariable ("PrintServerServiceAddress");
            if (null == pipeName)
                return null;
            try
                {
                // With metadata publishing on, the host also gets an HTTP base address on the
                // local machine, so metadata exchange can be served next to the tcp endpoint.
                if (publishMetadata)
                    {
                    string baseAddress = "http://localhost:8004/PrintWorker";
                    host = new ServiceHost<PrintWorkerService> (new string[2] {pipeName, baseAddress});
                    host.EnableMetadataExchange = true;
                    }
                else
                    {
                    host = new ServiceHost<PrintWorkerService> (new string[1] {pipeName});
                    }
                // Int32.MaxValue milliseconds is about 24.8 days, so a long print or preview
                // effectively never times out the channel. The 100,000,000 limits let byte arrays
                // and messages of roughly 100 MB through, which serialized printers, schemas,
                // design state and preview graphics may need.
                NetTcpBinding serverBinding = new NetTcpBinding ();
                serverBinding.SendTimeout = TimeSpan.FromMilliseconds (Int32.MaxValue);
                serverBinding.ReceiveTimeout = TimeSpan.FromMilliseconds (Int32.MaxValue);
                serverBinding.ReaderQuotas.MaxArrayLength = 100000000;
                serverBinding.MaxReceivedMessageSize = 100000000;
                // The contract endpoint listens on the same address string that was passed in as a
                // base address.
                host.AddServiceEndpoint (typeof (IInternalPrintWorkerContract), serverBinding, pipeName);
                // Exception details go back to the client inside faults, so a failure on the
                // server side shows the worker's message.
                host.IncludeExceptionDetailInFaults = true;
                // The host uses this delegate to get MarshalledCallbacks run on the application's
                // main thread.
                host.OnInvokeMethodOnMainThread += invokeMethodOnMainThreadDelegate;
                host.Open ();
                }
            catch (Exception ex)
                {
                // A failure while building or opening the host is logged and null is returned. The
                // static state below is reset either way.
                PrintLogger.Error ("Exception caught inside PrintWorkerService.EstablishService");
                PrintLogger.Error ("- {0}", ex.Message);
                host = null;
                }
            // The shared statics are cleared and the active design spec is forgotten, so no
            // earlier callback, printer, schema, temp file or timer carries over.
            s_contractCallback = null;
            s_printer = null;
            s_printSetSchema = null;
            s_tempWorkDgnHfs = null;
            s_unloadDesignTimer = null;
            PrintFoundation.ClearActiveDesignFspec ();
            return host;
            }
        //
        // Post service method processing
        // This is called after each service method.
        //
        public void PostServiceMethod ()
            {
            // With no design loaded there is nothing to unload, so the idle timer is left alone.
            // Otherwise the interval is 120,000 ms (2 minutes) for a read-only active model and
            // 30,000 ms otherwise. Setting Interval on a running System.Timers.Timer resets its
            // count, so every service call pushes the unload further away.
            if (null == PrintFoundation.GetActiveDesignFspec())
                {
                return;
                }
            // If the active model is read-only start the timer to take longer before unloading the temp-work
            if (Bentley.Internal.MicroStation.Session.Instance.IsActiveModelReadOnly())
                s_unloadDesignTimer.Interval = 120000;
            else
                s_unloadDesignTimer.Interval = 30000;
            // (re)start a timmer that will unload the design file if it hasn't been used (and the file isn't modified) for 30 seconds
            // normally the server will close the worker when it's done, or explicitly call CloseWorker(), but timer logic here is in case the server 
            // crashes and doesn't call CloseWorker().
            s_unloadDesignTimer.Start ();
            }
        /// <summary>
        /// Runs on a thread-pool thread when the idle interval passes.
        /// </summary>
        void UnloadDesignTimerHandler (object sender, ElapsedEventArgs e)
            {
            // An Elapsed event can still be delivered after Stop has been called, so a timer that
            // is missing or no longer enabled ends the handler here.
            if (null == s_unloadDesignTimer || false == s_unloadDesignTimer.Enabled)
                return;
            // Stopping here makes each expiry act only once, until the next PostServiceMethod
            // starts the timer again.
            s_unloadDesignTimer.Stop ();
            // The unload is done by loading the temporary work design on the main thread, which
            // replaces the design the client was using.
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_LoadTempWorkDesignFile);
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            }
        //==================================================================================
        // Delegates
        //==================================================================================
        //
        // UserMessage delegate
        //
        private static void UserMessageHandler (IUserMessage msg)
            {
            // Each forwarding handler does nothing while no client callback is registered.
            if (null == s_contractCallback)
                return;
            try
                {
                // The cast throws for an IUserMessage that is not a UserMessage. That exception,
                // like any failure of the client call, is caught and only logged, so it never
                // reaches the print engine raising the event.
                s_contractCallback.OnWorkerUserMessage ((UserMessage) msg);
                }
            catch (Exception ex)
                {
                PrintLogger.Error ("Exception caught inside PrintWorkerService.UserMessageHandler");
                PrintLogger.Error ("- {0}", ex.Message);
                }
            }
        //
        // OperationStatus delegate
        //
        private static void OperationStatusHandler (OperationStatus status)
            {
            if (null == s_contractCallback)
                return;
            try
                {
                // Status, preview graphics and terminate events follow the same pattern: forward
                // to the client, log any exception and swallow it.
                s_contractCallback.OnWorkerOperationStatus (status);
                }
            catch (Exception ex)
                {
                PrintLogger.Error ("Exception caught inside PrintWorkerService.OperationStatusHandler");
                PrintLogger.Error ("- {0}", ex.Message);
                }
            }
        //
        // Preview graphics delegate
        //
        private static void PreviewGraphicsHandler (byte[] graphics)
            {
            if (null == s_contractCallback)
                return;
            try
                {
                s_contractCallback.OnWorkerPreviewGraphics (graphics);
                }
            catch (Exception ex)
                {
                PrintLogger.Error ("Exception caught inside PrintWorkerService.PreviewGraphicsHandler");
                PrintLogger.Error ("- {0}", ex.Message);
                }
            }
        //
        // Terminate delegate
        //
        private static void TerminateHandler ()
            {
            if (null == s_contractCallback)
                return;
            try
                {
                s_contractCallback.OnTerminate ();
                }
            catch (Exception ex)
                {
                PrintLogger.Error ("Exception caught inside PrintWorkerService.TerminateHandler");
                PrintLogger.Error ("- {0}", ex.Message);
                }
            }
        //==================================================================================
        // Main app thread marshaled callbacks
        //==================================================================================
        //
        // LoadDesignFile
        //
        private static void MarshalledCallback_LoadDesignFile (object callbackStateObj)
            {
            // Args[0] holds the FileSpec exactly as LoadDesignFile packed it. The success flag is
            // read by that method once the main thread has run this.
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            FileSpec fspec = (FileSpec)marshalledCallback.Args[0];
            marshalledCallback.IsSuccess = PrintFoundation.LoadDesignFile (fspec);
            }
        //
        // LoadTempWorkDesignFile
        //
        private static void MarshalledCallback_LoadTempWorkDesignFile (object callbackStateObj)
            {
            PrintLogger.Trace ("PrintWorkerService.MarshalledCallback_LoadTempWorkDesignFile");
            // With no active design there is nothing to swap out, so no temp file is created or
            // loaded.
            FileSpec sourceFspec = PrintFoundation.GetActiveDesignFspec();
            if (null == sourceFspec)
                return;
            // The temporary work design is created once and its path is kept in s_tempWorkDgnHfs
            // for every later unload. If creation fails, the current design stays loaded.
            if (null == s_tempWorkDgnHfs)
                {
                s_tempWorkDgnHfs = PrintFoundation.CreateTempWorkDgnFile ();
                if (null == s_tempWorkDgnHfs)
                    return;
                }
            // Loading the temp file makes it the active design in place of the source file.
            PrintFoundation.LoadDesignHfs (s_tempWorkDgnHfs, true);
            }
        //
        // LoadViewGroup
        //
        private static void MarshalledCallback_LoadViewGroup (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            string name = (string)marshalledCallback.Args[0];
            marshalledCallback.IsSuccess = PrintFoundation.LoadViewGroup (name);
            }
        //
        // LoadNamedView
        //
        private static void MarshalledCallback_LoadNamedView (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            string name = (string)marshalledCallback.Args[0];
            // Arguments are read in the order LoadNamedView packed them: view name, then view
            // index.
            int viewIndex = (int)marshalledCallback.Args[1];
            marshalledCallback.IsSuccess = PrintFoundation.LoadNamedView (name, viewIndex);
            }
        //
        // LoadMasterModel
        //
        private static void MarshalledCallback_LoadMasterModel (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            string modelName = (string)marshalledCallback.Args[0];
            marshalledCallback.IsSuccess = PrintFoundation.LoadMasterModel (modelName, 0);
            }
        //
        // GetDesignState
        //
        private static void MarshalledCallback_GetDesignState (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            DesignStateOptions dgnStateOptions = (DesignStateOptions)marshalledCallback.Args[0];
            byte [] serializedState = CadPrintDefinition.GetSerializedDgnStateFromActiveDgn(dgnStateOptions);
            // Returns is filled even when serialization fails. The public GetDesignState reads
            // Returns[0] without checking and passes null on to the client.
            marshalledCallback.Returns = new object[1];
            marshalledCallback.Returns[0] = serializedState;
            marshalledCallback.IsSuccess = (null != serializedState);
            }
        //
        // GetFenceFromFitRange
        //
        private static void MarshalledCallback_GetFenceFromFitRange (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            int viewIndex = (int)marshalledCallback.Args[0];
            bool fitAll =   (bool)marshalledCallback.Args[1];
            // Returns[0] carries the fence points, or null on failure, in which case IsSuccess is
            // false.
            DPoint3d[] fence = CadPrintDefinition.GetFenceFromFitRange (viewIndex, fitAll);
            marshalledCallback.Returns = new object[1];
            marshalledCallback.Returns[0] = fence;
            marshalledCallback.IsSuccess = (null != fence);
            }
        //
        // SetPrinter
        //
        private static void MarshalledCallback_SetPrinter (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            byte[] printerArray = (byte[])marshalledCallback.Args[0];
            // The current printer is always released first, so every call ends with either the
            // newly deserialized printer or none.
            if (null != s_printer)
                {
                s_printer.Release ();
                s_printer = null;
                }
            // A null array means no printer. It counts as success and leaves s_printer null.
            if (null == printerArray)
                {
                marshalledCallback.IsSuccess = true;
                return;
                }
            // Deserialization goes through PrinterBinder, so only the types it lists can be
            // created. Any exception is swallowed, leaving s_printer null, and IsSuccess then
            // reports the failure.
            try
                {
                MemoryStream ms = new MemoryStream (printerArray);
                BinaryFormatter formatter = new BinaryFormatter ();
                formatter.Binder = new PrinterBinder ();
                s_printer = (Printer) formatter.Deserialize (ms);
                ms.Close ();
                }
            catch
                {
                }
            marshalledCallback.IsSuccess = (null != s_printer);
            }
        //
        // PrinterBinder: the printer array holds a Printer as the client serializes it (its configuration file and
        // enums); any other type is refused
        //
        private sealed class PrinterBinder : System.Runtime.Serialization.SerializationBinder
            {
            /// <summary>
            /// These are the only types the binder will resolve: the Printer and the types it
            /// holds.
            /// </summary>
            private static readonly Type[] s_types = {typeof (Printer), typeof (FileSpec), typeof (FileGetMode), typeof (PrinterDriverConfigurationType), typeof (Destination)};
            public override Type BindToType (string assemblyName, string typeName)
                {
                // Types are matched only by full name. The assembly name in the stream is ignored,
                // so a listed type is resolved to this process's copy whatever assembly the client
                // recorded.
                Type type = Array.Find (s_types, t => t.FullName == typeName);
                if (null == type)
                    throw new System.Runtime.Serialization.SerializationException (typeName);
                return type;
                }
            }
        //
        // DeserializeECInstanceHandler
        //
        private static IECInstance DeserializeECInstanceHandler (IECClass ecClass)
            {
            IECInstance ecInstanceRead;
            // Only the CadPrintDefinition class is built here. For any other class null is
            // returned and creation is left to the caller.
            if (((IECNamed)ecClass).Name != "CadPrintDefinition")
                return null;
            // Reads the schema loaded by SetPrintSetSchema, so that call has to have succeeded
            // before instances are read.
            LightweightClass lightweightClass = (LightweightClass) s_printSetSchema.GetClass ("CadPrintDefinition");
            if (null == lightweightClass)
                return null;
            CadPrintDefinition printDefinition = new CadPrintDefinition (null);
            // The definition is put into its deserializing state before the lightweight instance
            // is bound to it. Property values read afterwards land in this CadPrintDefinition.
            printDefinition.BeginDeserialize ();
            ecInstanceRead = lightweightClass.CreateInstance (printDefinition);
            if (null == ecInstanceRead)
                return null;
            // ReferenceObject links the EC instance back to its CadPrintDefinition, so code
            // holding only the instance can reach the definition.
            ecInstanceRead.ReferenceObject = printDefinition;
            return ecInstanceRead;
            }
        //==================================================================================
        // IInternalPrintWorkerContract
        //==================================================================================
        //
        // LoadDesignFile
        //
        public bool LoadDesignFile (FileSpec dgnFspec)
            {
            PrintLogger.Trace ("PrintWorkerService.LoadDesignFile ({0})", dgnFspec.Hfs); 
            // Every contract method that touches the design follows this order. IsSuccess is read
            // straight after InvokeMethodOnMainThread returns, so that call must have run the
            // callback by then.
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_LoadDesignFile, new object[1] {dgnFspec});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // GetCurrentDesignFile
        //
        public FileSpec GetCurrentDesignFile ()
            {
            // Reads the active design spec on the calling WCF thread, with no
            // Pre/PostServiceMethod, so this query does not restart the idle timer.
            FileSpec sourceFspec = PrintFoundation.GetActiveDesignFspec();
            PrintLogger.Trace ("PrintWorkerService.GetCurrentDesignFile: {0}", null == sourceFspec ? "null" : sourceFspec.Ufs);
            return sourceFspec;
            }
        //
        // LoadViewGroup
        //
        public bool LoadViewGroup (string viewGroupName)
            {
            PrintLogger.Trace ("PrintWorkerService.LoadViewGroup ({0})", viewGroupName); 
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_LoadViewGroup, new object[1] {viewGroupName});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // LoadNamedView
        //
        public bool LoadNamedView (string viewName, int viewIndex)
            {
            PrintLogger.Trace ("PrintWorkerService.LoadNamedView ({0}, {1})", viewName, viewIndex); 
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_LoadNamedView, new object[2] {viewName, viewIndex});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // LoadMasterModel
        //
        public bool LoadMasterModel (string modelName)
            {
            PrintLogger.Trace ("PrintWorkerService.LoadMasterModel ({0})", modelName); 
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_LoadMasterModel, new object[1] {modelName});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // ExpandCfgVarNoFmt
        //
        public string ExpandCfgVarNoFmt (string unexpanded)
            {
            PreServiceMethod ();
            // Expansion runs directly on the WCF thread instead of being marshalled to the main
            // thread.
            string expanded = PrintFoundation.ExpandCfgVarNoFmt (unexpanded);
            PrintLogger.Trace ("PrintWorkerService.ExpandCfgVarNoFmt ({0}) = {1}", unexpanded, expanded);
            PostServiceMethod ();
            return expanded;
            }
        //
        // GetDesignState
        //
        public byte[] GetDesignState (DesignStateOptions dgnStateOptions)
            {
            PrintLogger.Trace ("PrintWorkerService.GetDesignState");
            PrintLogger.Trace ("  Levels = {0}", dgnStateOptions.Levels);
            PrintLogger.Trace ("  FullLevels = {0}", dgnStateOptions.FullLevels);
            PrintLogger.Trace ("  References = {0}", dgnStateOptions.References);
            PrintLogger.Trace ("  RasterReferences = {0}", dgnStateOptions.RasterReferences);
            PrintLogger.Trace ("  ColorTable = {0}", dgnStateOptions.ColorTable);
            PrintLogger.Trace ("  NamedViews = {0}", dgnStateOptions.NamedViews);
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_GetDesignState, new object[1]{dgnStateOptions});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            // The design state bytes come from Returns[0], which the main-thread callback always
            // fills, possibly with null.
            return (byte[])marshalledCallback.Returns[0];
            }
        //
        // GetFenceFromFitRange
        //
        public DPoint3d[] GetFenceFromFitRange (int viewIndex, bool fitAll)
            {
            PrintLogger.Trace ("PrintWorkerService.GetFenceFromFitRange ({0}, {1})", viewIndex, fitAll);
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_GetFenceFromFitRange, new object[2] {viewIndex, fitAll});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return (DPoint3d[])marshalledCallback.Returns[0];
            }
        //
        // SetPrintSetSchema
        //
        public bool SetPrintSetSchema (byte[] printSchemaArray)
            {
            PrintLogger.Trace ("PrintWorkerService.SetPrintSetSchema");
            PrintLogger.Trace ("  printSchemaArray.Length = {0}", printSchemaArray.GetLength(0));
            PreServiceMethod ();
            // The old schema is dropped before parsing, so a failed parse leaves no schema rather
            // than the previous one. The parse runs on the WCF thread. Any exception is swallowed
            // and shows up as a false return.
            s_printSetSchema = null;
            ECSchemaXmlStreamReader reader = null;
            try
                {
                PrintSetSchemaFactory factory = new PrintSetSchemaFactory ();
                MemoryStream ms  = new MemoryStream (printSchemaArray);
                reader = new ECSchemaXmlStreamReader (ms, factory);
                s_printSetSchema = reader.Deserialize ();
                }
            catch
                {
                }
            // The reader is closed whether or not Deserialize threw, as long as it was
            // constructed.
            if (null != reader)
                reader.Close ();
            PostServiceMethod ();
            return (null != s_printSetSchema);
            }
        //
        // SetPrinter
        //
        public bool SetPrinter (byte[] printerArray)
            {
            PrintLogger.Trace ("PrintWorkerService.SetPrinter");
            // A null array is allowed and logged as length 0. On the main thread it clears the
            // printer.
            PrintLogger.Trace ("  printerArray.Length = {0}", null == printerArray ? 0 : printerArray.GetLength(0));
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_SetPrinter, new object[1] {printerArray});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // Print
        //
        public bool Print (byte[] printDefinitionArray, 
                           byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray,
                           string outputHfs, bool isPartOfPrintSet, int timeoutSec, int numCopies)
            {
            PrintLogger.Trace ("PrintWorkerService.Print");
            PreServiceMethod ();
            // The seven arguments are packed in a fixed order. The print callback reads them back
            // by index, so the two lists must stay in step.
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_Print, 
                new object[7] {printDefinitionArray, printSetSurrogateArray, printDefinitionSurrogateArray, 
                               outputHfs, isPartOfPrintSet, timeoutSec, numCopies});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // Preview
        //
        public bool Preview (byte[] printDefinitionArray, 
                             byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray,
                             DPoint2d scaleRatio, DPoint2d offset, int timeoutSec)
            {
            PrintLogger.Trace ("PrintWorkerService.Preview");
            PreServiceMethod ();
            // Preview packs six arguments in the order its main-thread callback unpacks them:
            // three serialized arrays, scale ratio, offset and timeout.
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_Preview, 
                new object[6] {printDefinitionArray, printSetSurrogateArray, printDefinitionSurrogateArray, scaleRatio, offset, timeoutSec});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            return marshalledCallback.IsSuccess;
            }
        //
        // Cancel
        //
        public void Cancel()
            {
            PrintLogger.Trace ("PrintWorkerService.Cancel");
            PreServiceMethod ();
            // Cancellation runs directly on the WCF thread and is not queued for the main thread,
            // which may still be busy with a Print or Preview.
            PrintEngine.CancelGlobal();
            PostServiceMethod ();
            }
        //
        // AutoAreaScan
        //
        public AutoAreaResult[] AutoAreaScan (byte[] printDefinitionArray, AutoAreaParams autoAreaParams)
            {
            PrintLogger.Trace ("PrintWorkerService.AutoAreaScan");
            PreServiceMethod ();
            MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_AutoAreaScan, 
                new object[2] {printDefinitionArray, autoAreaParams});
            s_host.InvokeMethodOnMainThread (marshalledCallback);
            PostServiceMethod ();
            // The scan results are whatever the main-thread callback stored in Returns[0].
            return (AutoAreaResult[])marshalledCallback.Returns[0];
            }
        //
        // CloseWorker
        //
        public void CloseWorker ()
            {
            PrintLogger.Trace ("PrintWorkerService.CloseWorker");
            // CloseWorker skips Pre/PostServiceMethod, so the idle timer is not restarted. The
            // close itself runs on the main thread.
            if (null != s_host)
                {
                MarshalledCallback marshalledCallback = new MarshalledCallback (MarshalledCallback_CloseWorker);
                s_host.InvokeMethodOnMainThread (marshalledCallback);
                }
            }
        //==================================================================================
        // Members
        //==================================================================================
        private static Printer                      s_printer;
        /// <summary>
        /// Set by SetPrintSetSchema. It is null after a failed or missing load and is read when EC
        /// instances are deserialized.
        /// </summary>
        private static IECSchema                    s_printSetSchema;
        /// <summary>
        /// Path of the temporary work design. It is created on first unload and reused afterwards.
        /// </summary>
        private static string                       s_tempWorkDgnHfs;
        /// <summary>
        /// Created elsewhere, restarted by PostServiceMethod after each call and stopped by its own
        /// handler.
        /// </summary>
        private static System.Timers.Timer          s_unloadDesignTimer;            // unloads design if not used for a while (normal close occurs when server shuts down)
        /// <summary>
        /// The host every main-thread callback is sent through.
        /// </summary>
        private static ServiceHost<PrintWorkerService> s_host;
        /// <summary>
        /// The client callback that receives worker events. While it is null, the forwarding
        /// handlers do nothing.
        /// </summary>
        private static IInternalPrintWorkerContractCallback  s_contractCallback;
        }
    }
