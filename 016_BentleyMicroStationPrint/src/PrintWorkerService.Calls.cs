using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Timers;
using Bentley.Geometry;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.Print;
using Bentley.SolriDor.Print;

namespace Bentley.MicroStation.Print
    {
    internal sealed partial class PrintWorkerService
        {
        //
        // Pre service method processing
        // This is called before each service method: it takes the host of this call and the callback channel of the
        // first caller (a cancel comes over a session of its own), and holds the unload timer while the call runs.
        //
        public void PreServiceMethod ()
            {
            OperationContext context = OperationContext.Current;
            if (null != context && null == s_contractCallback)
                {
                if (null == s_host)
                    s_host = context.Host as ServiceHost<PrintWorkerService>;
                try
                    {
                    s_contractCallback = context.GetCallbackChannel<IInternalPrintWorkerContractCallback> ();
                    }
                catch (Exception)
                    {
                    }
                }
            if (null == s_unloadDesignTimer)
                {
                s_unloadDesignTimer = new System.Timers.Timer (30000);
                s_unloadDesignTimer.AutoReset = false;
                s_unloadDesignTimer.Elapsed += new ElapsedEventHandler (UnloadDesignTimerHandler);
                }
            s_unloadDesignTimer.Stop ();
            }
        //
        // The print definition a client sent: its instance read against the print set schema the client sent before.
        //
        private static IPrintDefinition DeserializePrintDefinition (byte[] printDefinitionArray)
            {
            if (null == printDefinitionArray || null == s_printSetSchema)
                return null;
            ECInstanceXmlReader reader = new ECInstanceXmlReader (s_printSetSchema);
            IECInstance ecInstance = reader.Deserialize (new MemoryStream (printDefinitionArray), DeserializeECInstanceHandler);
            if (null == ecInstance)
                return null;
            PrintSetItem printDefinition = (PrintSetItem) ecInstance.ReferenceObject;
            printDefinition.EndDeserialize ();
            return (IPrintDefinition) printDefinition;
            }
        private static PrintSetItemSurrogate DeserializeSurrogate (byte[] surrogateArray)
            {
            if (null == surrogateArray)
                return null;
            return (PrintSetItemSurrogate) new BinaryFormatter ().Deserialize (new MemoryStream (surrogateArray));
            }
        //
        // Print
        //
        private static void MarshalledCallback_Print (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            object[] args = marshalledCallback.Args;
            IPrintDefinition printDefinition = DeserializePrintDefinition ((byte[]) args[0]);
            if (null == printDefinition || null == s_printer)
                return;
            PrintEngine printEngine = new PrintEngine ();
            printEngine.OnStatus += new OperationStatusDelegate (OperationStatusHandler);
            try
                {
                marshalledCallback.IsSuccess = printEngine.Print (s_printer, printDefinition, DeserializeSurrogate ((byte[]) args[1]), DeserializeSurrogate ((byte[]) args[2]),
                                                                 (string) args[3], (bool) args[4], (int) args[5], (int) args[6]);
                }
            finally
                {
                printEngine.Close ();
                printDefinition.Close ();
                }
            }
        //
        // Preview
        //
        private static void MarshalledCallback_Preview (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            object[] args = marshalledCallback.Args;
            IPrintDefinition printDefinition = DeserializePrintDefinition ((byte[]) args[0]);
            if (null == printDefinition || null == s_printer)
                return;
            PrintEngine printEngine = new PrintEngine ();
            printEngine.OnStatus += new OperationStatusDelegate (OperationStatusHandler);
            printEngine.OnPreviewGraphics += new PreviewGraphicsDelegate (PreviewGraphicsHandler);
            try
                {
                marshalledCallback.IsSuccess = printEngine.Preview (s_printer, true, printDefinition, true, DeserializeSurrogate ((byte[]) args[1]), DeserializeSurrogate ((byte[]) args[2]),
                                                                   (DPoint2d) args[3], (DPoint2d) args[4], (int) args[5]);
                }
            finally
                {
                printEngine.Close ();
                printDefinition.Close ();
                }
            }
        //
        // AutoAreaScan
        //
        private static void MarshalledCallback_AutoAreaScan (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            object[] args = marshalledCallback.Args;
            CadPrintDefinition printDefinition = DeserializePrintDefinition ((byte[]) args[0]) as CadPrintDefinition;
            marshalledCallback.Returns = new object[1];
            if (null == printDefinition)
                return;
            AutoAreaResult[] results = printDefinition.AutoAreaScan ((AutoAreaParams) args[1]);
            marshalledCallback.Returns[0] = results;
            marshalledCallback.IsSuccess = (null != results);
            }
        //
        // CloseWorker: the temp-work design is dropped and the worker's main loop is told to end.
        //
        private static void MarshalledCallback_CloseWorker (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback)callbackStateObj;
            if (null != s_unloadDesignTimer)
                {
                s_unloadDesignTimer.Stop ();
                s_unloadDesignTimer.Dispose ();
                s_unloadDesignTimer = null;
                }
            if (null != s_printer)
                {
                s_printer.Release ();
                s_printer = null;
                }
            TerminateHandler ();
            if (null != PrintManagerAddIn.Instance && null != PrintManagerAddIn.Instance.TerminateEvent)
                PrintManagerAddIn.Instance.TerminateEvent.Set ();
            marshalledCallback.IsSuccess = true;
            }
        }
    }
