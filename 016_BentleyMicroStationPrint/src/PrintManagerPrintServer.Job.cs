using System;
using System.IO;
using System.Threading;
using Bentley.Print;

/*==============================================================================*/
/// <summary>
/// The Print Manager Managed Add-In: the events the services signal.
/// </summary>
/*=====+=========+=========+=========+=========+=========+=========+=========+==*/
public sealed partial class PrintManagerAddIn
    {
    /*-----------------------------------------------------------------------------**//**
    * Makes the ready, error and terminate events a service entry point signals; the terminate event ends
    * the service manager's main loop.
    +---------------+---------------+---------------+---------------+-------------*/
    internal void Initialize ()
        {
        PrintLogger.Trace ("PrintManagerAddIn.Initialize");
        m_readyEvent = new ManualResetEvent (false);
        m_errorEvent = new ManualResetEvent (false);
        m_terminateEvent = new ManualResetEvent (false);
        }
    }

namespace Bentley.MicroStation.Print
{
    public sealed partial class PrintManagerPrintServer
        {
        private PrintManagerPrintServer ()
            {
            m_printManager = PrintManager.Singleton;
            }

        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        /// <summary>
        /// Delegate for user messages: each is appended to the job's message status file as one line,
        /// "severity|key|tag|text".
        /// </summary>
        /*=====+=========+=========+=========+=========+=========+=========+=========+==*/
        private static void OnUserMessageHandler (IUserMessage message)
            {
            if (null == s_instance || null == s_instance.m_msgStatusHfs)
                return;
            try
                {
                File.AppendAllText (s_instance.m_msgStatusHfs, String.Format ("{0}|{1}|{2}|{3}{4}", message.Severity, message.Key, message.Tag, message.Text, System.Environment.NewLine));
                }
            catch (Exception ex)
                {
                PrintLogger.Error ("PrintManagerPrintServer.OnUserMessageHandler: {0}", ex.Message);
                }
            }

        /*-----------------------------------------------------------------------------**//**
        * Prints a job: the job's print set file is read, printed to its output file and the result
        * written to the status file; the accounting file gets one line per print definition. A job whose
        * print set or printer file can't be read fails and prints nothing.
        +---------------+---------------+---------------+---------------+-------------*/
        internal bool PerformJob (PrintServerJobDefinition jobDefinition, String msgStatusFile, String acctFile, String cancelEventName)
            {
            m_msgStatusHfs = msgStatusFile;
            m_cancelEventName = cancelEventName;
            m_isCancelled = false;
            bool isSuccess = false;

            IPrintSet printSet = m_printManager.CreatePrintSet ();
            m_printSet = (IInternalPrintSet) printSet;
            ((PrintSet) printSet).OnUserMessage += new UserMessageDelegate (OnUserMessageHandler);
            ((PrintSet) printSet).OnStatus += new OperationStatusDelegate (OnStatusHandler);
            try
                {
                if (null == jobDefinition.PsetFile || !((PrintSet) printSet).ReadPrintSetFile (new FileSpec (jobDefinition.PsetFile)))
                    {
                    OnUserMessageHandler (PrintTools.BuildErrorMessage ("CantFindFile", jobDefinition.PsetFile));
                    return false;
                    }
                if (!String.IsNullOrEmpty (jobDefinition.Printer))
                    {
                    IPrinter printer = m_printManager.CreatePrinter ();
                    bool isPrinterRead = printer.InitializeFromPrncfgFile (new FileSpec (jobDefinition.Printer));
                    if (isPrinterRead)
                        printSet.Printer = printer;
                    printer.Release ();
                    if (!isPrinterRead)
                        {
                        OnUserMessageHandler (PrintTools.BuildErrorMessage ("CantFindFile", jobDefinition.Printer));
                        return false;
                        }
                    }
                PublishingParams publishingParams = new PublishingParams ();
                publishingParams.PrintSetFspec = new FileSpec (jobDefinition.PsetFile);
                publishingParams.NumCopies = jobDefinition.NumCopies > 0 ? jobDefinition.NumCopies : 1;
                publishingParams.UseReverseOrder = jobDefinition.UseReverseOrder;
                publishingParams.UseSeparateJobs = !jobDefinition.PrintAsSet;
                if (!String.IsNullOrEmpty (jobDefinition.OutputFile))
                    publishingParams.OutputFspec = new FileSpec (jobDefinition.OutputFile);
                publishingParams.AccountingData = new PrintSetAccountingData ();
                publishingParams.AccountingData.JobName = jobDefinition.JobName;

                isSuccess = ((PrintSet) printSet).Publish (publishingParams);

                if (null != acctFile)
                    publishingParams.AccountingData.WriteToFile (acctFile);
                }
            finally
                {
                OnUserMessageHandler (new UserMessage (isSuccess ? UserMessageSeverity.Info : UserMessageSeverity.Error, isSuccess ? "Success" : "Failure", null, "<COMPLETE>", jobDefinition.JobName, false));
                ((PrintSet) printSet).Close ();
                m_printSet = null;
                m_msgStatusHfs = null;
                }
            return isSuccess;
            }
        }

    public sealed partial class PrintServerService
        {
        /*-----------------------------------------------------------------------------**//**
        * The job of a PerformJob call, run on the host's main thread.
        +---------------+---------------+---------------+---------------+-------------*/
        private static void PerformJobCoCallback (object callbackStateObj)
            {
            MarshalledCallback marshalledCallback = (MarshalledCallback) callbackStateObj;
            object[] args = marshalledCallback.Args;
            marshalledCallback.IsSuccess = PrintManagerPrintServer.Instance.PerformJob ((PrintServerJobDefinition) args[0], (string) args[1], (string) args[2], (string) args[3]);
            }
        }
}
