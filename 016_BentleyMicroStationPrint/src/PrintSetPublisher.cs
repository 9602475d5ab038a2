using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Bentley.Designlinks;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Print;
using Bentley.SolriDor.Print;
using Bentley.Print.Resources;
using Bentley.Print.WorkServices;
namespace Bentley.MicroStation.Print
{
  /// <summary>
  /// Class for encapsulating printing PrintSets.
  /// </summary>
  /// <remarks>
  /// Depending on the property "UseWorkerMicroStation" of the PrintSet a different print
  /// engine will be used. If "UseWorkerMicroStation" is false, PrintEngine will be
  /// instantiated to print. If "UseWorkerMicroStation" is true, a worker instance of
  /// MicroStation will do the print processing.
  /// </remarks>
  public sealed class PrintSetPublisher
  {
    internal PrintSetPublisher(PrintSet printSet)
    {
      m_printSet = printSet;
    }

    /// <summary>
    /// Creates a publishing job.
    /// </summary>
    /// <param name="publishingParams">Parameters controlling publishing</param>
    /// <returns>true if success, false if error</returns>
    public bool Publish(PublishingParams publishingParams)
    {
      bool printSucceeded = false;
      bool mayNeedToEndPrintSet = false;
      PrintSetAccountingData accountingData = publishingParams.AccountingData;;
      PrintLogger.Trace("PrintSetPublisher.Publish begin");
      m_publishingParams = publishingParams;
                
      if (m_printSet.UseWorkerMicroStation)
        m_printWorker = m_printSet.WorkerMicroStationProxy;
      else
        m_printWorker  = null;

      // Nothing can be published when the worker MicroStation is not available
      if (!m_printSet.UseWorkerMicroStation || null != m_printWorker)
      {
        m_documentList = new Bentley.Internal.MicroStation.MSDocumentList();
        m_documentListCount = 0;
        try
        {
          // Allow MicroStation to display status when Preview or Print is called
          // from Batch Processing Toolset.
          ConditionallyReleaseMstnCriticalSection();
                    
          // Double check the selected printer and build the PrintDefinition list to print.
          if (PrepareForPrinting())
          {
            // Build and print the PrintSet
            if (PublishPrintDefinitions(out mayNeedToEndPrintSet))
            {
              printSucceeded = true;
            }
          }
        }
        finally
        {
          RestoreMstnCriticalSection();
        }
      }

      // EndPrintSet must pair with a successful BeginPrintSet. A failure here turns the overall
      // result into a failure.
      if (mayNeedToEndPrintSet)
      {
        m_printSet.PublishingStatus.StatusText = PrintFoundationResources.GetLocalizedString("PrintStatusEndPrintSet");
        m_printSet.PublishingStatus.PrintDefinitionName = null;
        m_printSet.InvokeStatusEvent(m_printSet.PublishingStatus);
                    
        // Close off the PrintSet
        if (!m_printer.InternalPrinterDriver.EndPrintSet(printSucceeded))
          printSucceeded = false;
      }

      // Close off any MS files that may have been opened
      if (null != m_documentList)
      {
        if (m_documentListCount > 0)
        {
          m_printSet.PublishingStatus.StatusText = PrintFoundationResources.GetLocalizedString("PrintStatusCheckingIn");
          m_printSet.PublishingStatus.PercentComplete = 100;
          m_printSet.PublishingStatus.PrintDefinitionName = null;
          m_printSet.InvokeStatusEvent(m_printSet.PublishingStatus);
          // The pause gives status listeners a chance to show the check-in message before a
          // possibly long check-in.
          Thread.Sleep(100);

          MSDocumentPutOptions docPutOptions;
          // After a failed publish the documents are still checked in, but without saving.
          if (!printSucceeded)
          {
            docPutOptions = MSDocumentPutOptions.MSDocumentPutOptionsSuppressSave;
          }
          else
          {
            docPutOptions = MSDocumentPutOptions.MSDocumentPutOptionsNone;
          }

          m_printSet.FileManager.CheckInDocumentList(m_documentList, docPutOptions);
        }

        m_documentList.Dispose();
        m_documentList = null;
        m_documentListCount = 0;
      }

      // cleanup any temporary data stored in MicroStation
      CleanupAfterPublishing();
      m_publishingParams = null;
      m_printWorker = null;
      // AccountingData must be non-null because it is dereferenced here unconditionally.
      accountingData.IsSuccess = printSucceeded;
      PrintLogger.Trace("PrintSetPublisher.Publish return {0}", printSucceeded);
      return printSucceeded;
    }

    private void EnterMstnCriticalSection()
    {
      mdlWin32_enterCoreCriticalSection(s_coreSectionCaller);
    }

    private void LeaveMstnCriticalSection()
    {
      mdlWin32_leaveCoreCriticalSection(s_coreSectionCaller);
    }

    private void ConditionallyReleaseMstnCriticalSection()
    {
      // The returned count is what must be handed back to restore the section. A value of 0 means
      // nothing was released and nothing will be restored.
      m_coreCritialSectionCalls = mdlWin32_conditionallyReleaseCoreCriticalSection(s_coreSectionCaller);
    }

    private void RestoreMstnCriticalSection()
    {
      // The count is cleared after restoring so that a second call does nothing.
      if (0 != m_coreCritialSectionCalls)
      {
        mdlWin32_restoreCoreCriticalSection(s_coreSectionCaller, m_coreCritialSectionCalls);
        m_coreCritialSectionCalls = 0;
      }
    }

    /// <summary>
    /// Preview a print definition at a given scale ratio.
    /// </summary>
    /// <remarks>
    /// This creates a simulated preview of how the PrintDefinition will print on the selected
    /// printer at a given resolution taking into account the printer driver being used.
    /// The preview is done by the worker MicroStation. This method will only work
    /// when PrintSet.UseWorkerMicroStation is true
    /// </remarks>
    /// <param name="printDefinition">preview this print definition</param>
    /// <param name="scaleRatio">scale ratio X and Y</param>
    /// <param name="offset">preview origin offset</param>
    /// <param name="timeoutSec">number seconds before this job should time out</param>
    /// <param name="printSetFspec">FileSpec or null to get printSetFspec from the print file</param>
    /// <returns>true if success, false if error</returns>
    public bool Preview(IPrintDefinition printDefinition, DPoint2d scaleRatio,
                        DPoint2d offset, int timeoutSec, FileSpec printSetFspec)
    {
      bool printSucceeded = false;
      PrintLogger.Trace("PrintSetPublisher.Preview");

      // This overload needs the worker; the IntPtr overload is for the in-process engine.
      if (!m_printSet.UseWorkerMicroStation)
        throw ThrowingPolicy.Apply(new ApplicationException());

      // see if the user had selected another printer for this print set
      m_printer = m_printSet.InternalPrinter;

      // Host files are resolved before a worker is requested, so an unresolved source returns
      // false without contacting the worker.
      if (((IInternalPrintDefinition)printDefinition).ResolveHostFileSpecs())
      {
        m_printWorker = m_printSet.WorkerMicroStationProxy;
        if (null != m_printWorker)
        {
          ((IInternalPrintDefinition)printDefinition).SetWorkerWorkspaceRequiredOptions();
                    
          // Cancel may run during any step, so the flag is checked between each exchange with the
          // worker.
          if (!m_abortPrintingLoop)
          {
            m_printWorker.SetProjectWiseManagedWorkspaceOptionsFromDgnUfs(printDefinition.SourceFspec.Ufs);
            if (!m_abortPrintingLoop && m_printSet.SendPrintSetSchemaToWorker())
            {
              if (!m_abortPrintingLoop && m_printSet.SendPrinterToWorker(m_printer) && !m_abortPrintingLoop)
              {
                byte[] printData = m_printSet.SerializePrintSetItemToByteAray(printDefinition, true);
                if (null != printData)
                {                        
                  // fake up the PrintSet data for the new job
                  IECSchema printSetSchema = PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema;
                  PrintSetItemSurrogate printSetSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintSet);
                  printSetSurrogate.SetSurrogateValues(printDefinition.PrintSet, printSetSchema);
                  // A given printSetFspec overrides the print set's File property in the preview
                  // data.
                  if (null != printSetFspec)
                    printSetSurrogate.SetSurrogatePropertyValue("File", printSetFspec.Ufs);
                                        
                  byte[] printSetData = printSetSurrogate.SerializeToByteAray();

                  // build a surrogate for this job
                  PrintSetItemSurrogate printDefSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintDefinition);
                  printDefSurrogate.SetSurrogateValues(printDefinition, printSetSchema);
                  byte[] printDefData = printDefSurrogate.SerializeToByteAray();
                                         
                  if (!m_abortPrintingLoop)
                  {
                    printSucceeded = m_printWorker.Preview(printData, printSetData, printDefData, 
                                                           scaleRatio, offset, timeoutSec);
                                        m_printWorker.IncrementNumTasksCompleted();
                  }
                }
              }
            }
          }
        }
      }

      m_printer = null;
      m_printWorker = null;
      return printSucceeded;
    }

    /// <summary>
    /// Preview a print definition at a given scale ratio with PrintEngine
    /// </summary>
    /// <remarks>
    /// This creates a simulated preview using PrintEngine.Preview().
    /// </remarks>
    /// <param name="previewDriver">PrintDriver preview instance or null if not interested in receiving copies of calls</param>
    /// <param name="printDefinition">preview this print definition</param>
    /// <param name="scaleRatio">scale ratio X and Y</param>
    /// <param name="timeoutSec">number seconds before this job should time out</param>
    /// <param name="wasGeometryOutput">true if output was made</param>
    /// <returns>true if success, false if error</returns>
    public bool Preview(IntPtr previewDriver, IPrintDefinition printDefinition, DPoint2d scaleRatio,
                        int timeoutSec, out bool wasGeometryOutput)
    {
      PrintLogger.Trace("PrintSetPublisher.Preview");

      // This overload is the in-process counterpart and refuses worker print sets.
      if (m_printSet.UseWorkerMicroStation)
        throw ThrowingPolicy.Apply(new ApplicationException());

      PrintEngine printEngine = new PrintEngine();

      IECSchema printSetSchema = PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema;
      PrintSetItemSurrogate printSetSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintSet);
      printSetSurrogate.SetSurrogateValues(printDefinition.PrintSet, printSetSchema);
      PrintSetItemSurrogate printDefSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintDefinition);
      printDefSurrogate.SetSurrogateValues(printDefinition, printSetSchema);

      bool printSucceeded =  printEngine.Preview(previewDriver, printDefinition, printSetSurrogate, 
                                                 printDefSurrogate, scaleRatio, timeoutSec, out wasGeometryOutput);
      printEngine.Close();
      printEngine = null;
      return printSucceeded;
    }

    /// <summary>
    /// Cancels the currently running print.
    /// </summary>
    public void Cancel()
    {
      PrintLogger.Trace("PrintSetPublisher.Cancel");
      // Both flags are set so that the preparation thread and the publishing loop stop at their
      // next check.
      m_abortPrepareForPrintingThread = true;
      m_abortPrintingLoop = true;
      if (null != m_printWorker)
        m_printWorker.Cancel();
      else
        PrintEngine.CancelGlobal();
    }
    /// <summary>
    /// Do initialization of an Outbox Service style print set
    /// </summary>
    /// <param name="printer">IPrinter to get IInternalPrinterDriver from</param>
    /// <param name="outputLfs">Local file spec used as a template for generating output file names</param>
    /// <returns>return true if success, false if error</returns>
    public static bool BeginBatchPrintSet(IInternalPrinter printer,
                                          string outputLfs)
    {
      PrintLogger.Trace("PrintSetPublisher.BeginBatchPrintSet");
      // The flag is static, so it affects every publisher in the process until EndBatchPrintSet is
      // called.
      s_isInsideBatchPrintSet = true;
      return printer.InternalPrinterDriver.BeginPrintSet(outputLfs);
    }

    /// <summary>
    /// Do finish of an Outbox Service style print set
    /// </summary>
    /// <param name="printer">IPrinter to get IInternalPrinterDriver from</param>
    /// <returns>return true if success, false if error</returns>
    public static bool EndBatchPrintSet(IInternalPrinter printer)
    {
      PrintLogger.Trace("PrintSetPublisher.EndBatchPrintSet");
      s_isInsideBatchPrintSet = false;
      // EndBatchPrintSet always reports success to the driver.
      return printer.InternalPrinterDriver.EndPrintSet(true);
    }

    [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl, EntryPoint = "mdlWin32_enterCoreCriticalSection")]
    private static extern int mdlWin32_enterCoreCriticalSection(string caller);
    [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl, EntryPoint = "mdlWin32_leaveCoreCriticalSection")]
    private static extern void mdlWin32_leaveCoreCriticalSection(string caller);
    [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl, EntryPoint = "mdlWin32_conditionallyReleaseCoreCriticalSection")]
    private static extern int mdlWin32_conditionallyReleaseCoreCriticalSection(string caller);
    [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl, EntryPoint = "mdlWin32_restoreCoreCriticalSection")]
    private static extern void mdlWin32_restoreCoreCriticalSection(string caller, int calls);

    // Prepares the PrintDefinitionsToPublish list and the output locations for publishing.
    private bool PrepareForPrinting()
    {
      PrintLogger.Trace("PrintSetPublisher.PrepareForPrinting");

      // see if the user had selected another printer for this job
      m_printer = null;
      if (null != m_publishingParams.Printer)
        m_printer = (IInternalPrinter)m_publishingParams.Printer;
      else
        m_printer = m_printSet.InternalPrinter;

      // A missing or uninitialized printer is an exception, not a false return.
      if ((null == m_printer) || !m_printer.IsInitialized)
        throw ThrowingPolicy.Apply(new ObjectNotInitializedException((null != m_printer) ? m_printer.GetType() : typeof(IInternalPrinter)));

      // limit the number of copies to what the printer supports
      int printerMaximumCopies;
      // A single job always prints one copy. Separate jobs are capped at the printer's maximum,
      // for example 10 requested on a printer that allows 5 gives 5.
      if (m_publishingParams.UseSeparateJobs)
      {
        printerMaximumCopies = m_printer.MaxCopies;
        if (m_publishingParams.NumCopies > printerMaximumCopies)
          m_publishingParams.NumCopies = printerMaximumCopies;
      }
      else
        m_publishingParams.NumCopies = 1;

      m_printSet.PublishingStatus = new PublishingStatus
      {
        StatusText = PrintFoundationResources.GetLocalizedString("PrintStatusPrepareToPrint")
      };

      m_printSet.InvokeStatusEvent(m_printSet.PublishingStatus);

      m_abortPrintingLoop = false;
      m_lastIndexProcessed = -1;
      m_abortPrepareForPrintingThread = false;
            
      m_printDefinitionsToPublishAreClones = false; 
      m_printDefinitionsToPublish = new List<PrintDefinitionPublishInfo>();

      if (m_publishingParams.PrintDefinitions != null)
      {
        // make sure the user did not pass in an empty list
        if (0 >= m_publishingParams.PrintDefinitions.Count)
          return false;

        // Create publish info for all user specified definitions
        foreach (KeyValuePair<IPrintDefinition,FileSpec> kvp in m_publishingParams.PrintDefinitions)
        {
          PrintDefinitionPublishInfo pdi = new PrintDefinitionPublishInfo();
          pdi.PrintDefinition = (IInternalPrintDefinition)kvp.Key;
          pdi.OutputFspec     = kvp.Value;
          m_printDefinitionsToPublish.Add(pdi);
        }
      }
      else
      {
        // Build a list of all included PrintDefinitions
        ICollection<IPrintDefinition> printDefs = m_printSet.GetPrintDefinitionList(null, true);
        if (0 >= printDefs.Count)
          return false;

        foreach (IPrintDefinition printDef in printDefs)
        {
          PrintDefinitionPublishInfo pdi = new PrintDefinitionPublishInfo();
          pdi.PrintDefinition = (IInternalPrintDefinition)printDef; 
          m_printDefinitionsToPublish.Add(pdi);
        }
      }

      // This is a reference comparison: any printer passed in the parameters other than the print
      // set's own counts as a change.
      bool printerHasChanged = !(m_printer == (m_printSet.InternalPrinter));

      // Tell our worker MicroStation that we no longer want to use its local printer
      if (printerHasChanged && (null != m_printWorker))
        m_printWorker.SetPrinter((IPrinter) null);

      // reverse order for batch processing output list
      if (m_publishingParams.UseReverseOrder)
        m_printDefinitionsToPublish.Reverse();

      m_outputDirectory = null;

      MSDocumentManager dmsKernel = MSDocumentManager.GetInstance();
      m_msFolder = null;
      if (!m_publishingParams.UseSeparateJobs)
      {
        // Single Job to printer or file
        if (m_printer.Destination != Destination.PrintManager)
        {
          m_outputDirectory = null;

          if (null == m_publishingParams.OutputFspec)
            return false;

          // Pseudo files and outputs without a moniker are not tracked for check-in.
          if (!FUTools.IsPseudoFile(m_publishingParams.OutputFspec.Ufs))
          {
            if (null != m_publishingParams.OutputFspec.MonikerString)
            {
              m_printSet.FileManager.AddFileSpecToDocumentList(m_documentList, m_publishingParams.OutputFspec);
              ++m_documentListCount;
            }
          }
        }
      }
      else
      {
        // Multiple Jobs to File or DMS
        if (m_printer.Destination != Destination.PrintManager)
        {
          if (null != m_publishingParams.OutputFolderspec)
          {
            m_outputDirectory = m_publishingParams.OutputFolderspec.Ufs;

            if (null != m_publishingParams.OutputFolderspec.MonikerString)
            {
              MSFolderMoniker msFolderMoniker = dmsKernel.CreateFolderMoniker(m_publishingParams.OutputFolderspec.MonikerString,
                                                                              null, null, true);
              if (null != msFolderMoniker)
              {
                // For a document-management folder, the host path replaces the universal path as
                // the output directory.
                m_outputDirectory = m_publishingParams.OutputFolderspec.Hfs;
                m_msFolder = dmsKernel.FolderFromMoniker(msFolderMoniker);
                msFolderMoniker.Dispose();
              }
            }
          }
        }
      }

      if (!PrepareDefinitionsForPublishing())
        return false;

      return true;
    }

    private void CleanupAfterPublishing()
    {
      PrintLogger.Trace("PrintSetPublisher.CleanupAfterPublishing");

      // Close off all cloned PrintDefinitions
      if (m_printDefinitionsToPublishAreClones)
      {
        if (null != m_printDefinitionsToPublish)
        {
          foreach (PrintDefinitionPublishInfo pdi in m_printDefinitionsToPublish)
          {
            pdi.PrintDefinition.Close();
          }
        }
      }

      m_printDefinitionsToPublish = null;
      m_printDefinitionsToPublishAreClones = false;
                       
      m_printer = null;

      if (m_msFolder != null)
        m_msFolder.Dispose();

      if (null != m_printSet.PublishingStatus)
      {
        m_printSet.PublishingStatus.StatusText = PrintFoundationResources.GetLocalizedString("PrintStatusPrintComplete");
        m_printSet.PublishingStatus.PercentComplete = 100;
        m_printSet.PublishingStatus.PrintDefinitionName = null;
        m_printSet.InvokeStatusEvent(m_printSet.PublishingStatus);
        m_printSet.PublishingStatus = null;
      }
    }
                
    // Starts preparing the PrintDefinitionsToPublish for publishing.
    // Performs tasks necessary for output to the printer driver, i.e. resolves host file
    // specs and output file specs.
    private bool PrepareDefinitionsForPublishing()
    {
      // An empty list fails here as well, so PublishPrintDefinitions is never reached with nothing
      // to do.
      if (0 == m_printDefinitionsToPublish.Count)
        return false;
            
      m_abortPrepareForPrintingThread = false;
      m_definitionProcessedEvent = new AutoResetEvent(false);

      // A single definition is prepared synchronously on the calling thread. In that case
      // m_prepareForPrintingThread is null, and the wait loops below rely on IsReady or IsError
      // already being set when they start.
      bool startPrepareForPrintingThread = (m_printDefinitionsToPublish.Count > 1);
      if (startPrepareForPrintingThread)
      {
        // Start the execution of the prepare for printing thread.
        m_prepareForPrintingThread = new Thread(PrintDefinitionPrepareForPrintingThread);
        m_prepareForPrintingThread.Name = "PrintDefPrepForPublish";
        // The worker thread copies the caller's cultures so that localized status text and
        // file-name formatting match the UI thread.
        m_prepareForPrintingThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        m_prepareForPrintingThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        m_prepareForPrintingThread.Start();
      }
      else
      {
        m_prepareForPrintingThread = null;
        PrintDefinitionPrepareForPrintingThread();
      }

      return true;
    }
        
    private void PrintDefinitionPrepareForPrintingThread()
    {
      PrintLogger.Trace("PrintSetPublisher.PrintDefinitionPrepareForPrintingThread begin"); 
      
      bool atLeastOneErrorOccurred = false;

      // We may have already prepared some of the print definitions.
      // Continue with the first unprepared print definition in the list.
      int fromIndex = m_lastIndexProcessed + 1;
      int upperIndex = m_printDefinitionsToPublish.Count;
      if (fromIndex >= 0 && fromIndex < m_printDefinitionsToPublish.Count)
      {
        try
        {
          EnterMstnCriticalSection();

          // Prepare PrintDefinitions until all have been processed
          foreach (PrintDefinitionPublishInfo pdi in m_printDefinitionsToPublish.GetRange(fromIndex, upperIndex - fromIndex))
          {
            if (m_abortPrepareForPrintingThread)
              break;

            IInternalPrintDefinition printDefinition = pdi.PrintDefinition;
            // A folder entry stops this pass without incrementing m_lastIndexProcessed. The
            // publishing loop replaces the folder with its collected definitions, and the next
            // call picks up at that same index.
            if (PrintDefinitionType.Folder == printDefinition.PrintDefinitionType)
            {
              // The publishing loop expands this definition and restarts the preparation afterwards.
              pdi.IsReady = true;
              // Signal even on a folder so that a publishing loop waiting on this entry's IsReady
              // wakes up. AutoResetEvent releases one waiter per Set.
              m_definitionProcessedEvent.Set();
              break;
            }

                        // Assign unique "Sequence" number.
                        // Note: if this publish operation is asynchronous then each publish operation
                        // will be given its own "Sequence" numbers.  We are not looking to track the
                        // exact order of prints as they will print on the plotter (sequences will
                        // overlap on printers) but rather to match up the print data items with the print
                        // definition items generated in MicroStation level data logger.
                        printDefinition.SetPropertyValue("Sequence", ++m_sequence);

            // determine the output spec if we are doing separate jobs and user hasn't
            // specified an output spec for this print definition
            FileSpec outputFspec = null;
            if (    (Destination.PrintManager != m_printer.Destination)
                 && (m_publishingParams.UseSeparateJobs)
                 && (null == pdi.OutputFspec) 
               )
            {
              // When no output folder was given and output is not next to the source, separate
              // jobs default to the system temp path.
              if (false == m_publishingParams.OutputInSourceDirectory && string.IsNullOrEmpty(m_outputDirectory))
              {
                m_outputDirectory = System.IO.Path.GetTempPath();
              }
              outputFspec = printDefinition.GetOutputFspec(m_printer, 
                                                           m_publishingParams.OutputInSourceDirectory, 
                                                           m_outputDirectory);
              pdi.OutputFspec = outputFspec;

              bool isDmsFolder = (m_msFolder != null && m_msFolder.IsDMSDocument());
              // Source-parent output applies only when no target folder was resolved and the
              // source itself is a document-management document.
              bool useSourceParentFolder = (m_msFolder == null && m_publishingParams.OutputInSourceDirectory && FUTools.IsDmsDocument(printDefinition.SourceFspec.Ufs));

              if (isDmsFolder || useSourceParentFolder)
              {
                if (useSourceParentFolder)
                {
                  // in this scneario our m_msFolder is null but source is in ProjectWise hence 
                  // we need to obtain its parent folder to properly save the output in
                  FileSpec documentFilespec = new FileSpec(printDefinition.SourceFspec.Ufs);
                  FolderSpec parentFolder = new FolderSpec();
                  m_printSet.FileManager.FindFileParentFolder(documentFilespec, parentFolder);

                  if (!String.IsNullOrEmpty(parentFolder.Ufs))
                  {
                    MSDocumentManager dmsKernel = MSDocumentManager.GetInstance();
                    MSFolderMoniker msFolderMoniker = null;
                    msFolderMoniker = dmsKernel.MonikerFromFolderName(parentFolder.Ufs, null, null);
                    if (null != msFolderMoniker)
                    {
                      m_msFolder = dmsKernel.FolderFromMoniker(msFolderMoniker);
                      msFolderMoniker.Dispose();
                    }
                  }
                }
                             
                if (null != m_msFolder)
                {
                  bool doCheckIn = true;
                  // if output is saved to folder that has been replicated and source is not in DMS then
                  // there is no need to check the file in - we are merely copying from one to other, we're not creating 
                  // a new document in DMS - users have replicated the document's folder at their discretion
                  // and the plotdef will be saved in that location - and that location is DMS
                  if (!FUTools.IsDmsDocument(printDefinition.SourceFspec.Ufs) && m_publishingParams.OutputInSourceDirectory)
                  {
                    doCheckIn = false;
                  }

                  if (doCheckIn)
                  {
                    MSDocument dmsDocument = m_printSet.FileManager.FindCreateDMSDocument(m_msFolder, outputFspec);
                    if (null != dmsDocument)
                    {
                      // Keep track of all opened documents, so they can be checked back in at end of session.
                      m_documentList.Add(dmsDocument);
                      ++m_documentListCount;
                      dmsDocument.Dispose();
                    }
                  }
                }
              }
            }

            // User can override the printer associated with the print set
            bool printerHasChanged = !(m_printer == (m_printSet.InternalPrinter));
            if (printerHasChanged)
            {
              // Overriding the printer works on a copy, so the print set's own definition keeps
              // its printer. The copies must be closed later, which
              // m_printDefinitionsToPublishAreClones tells CleanupAfterPublishing.
              pdi.PrintDefinition = (IInternalPrintDefinition)printDefinition.Copy(false);
              printDefinition = pdi.PrintDefinition;
              printDefinition.OverridePrinter = m_printer;
              printDefinition.UpdatePostPrinterChange("Printer", true);
              m_printDefinitionsToPublishAreClones = true;
            }

            bool success = false;
            try
            {
              // The abort check sits inside the try, before resolving, so a cancel that arrives
              // after output setup skips the possibly slow ResolveHostFileSpecs call.
              if (m_abortPrepareForPrintingThread)
                break;
              if (pdi.PrintDefinition.ResolveHostFileSpecs())
                success = true;
            }
            catch
            {
              // just declare a failure
            }

            // m_lastIndexProcessed counts entries in list order and is incremented once per
            // attempted definition, so a failed entry still counts as processed and is not
            // retried.
            ++m_lastIndexProcessed;

            if (success)
              pdi.IsReady = true;
            else
            {
              PrintLogger.Error("PrintDefinition.ResolveHostFileSpecs failed for {0}", pdi.PrintDefinition.Name);
              pdi.IsError = true;
              atLeastOneErrorOccurred = true;
              if (m_publishingParams.StopOnError)
              {
                m_definitionProcessedEvent.Set();
                break;
              }
            }

            // Set after IsReady or IsError has been written, so the publishing loop never wakes up
            // to see a stale state.
            m_definitionProcessedEvent.Set();
          }
        }
        finally
        {
          LeaveMstnCriticalSection();
        }
      }

      PrintLogger.Trace("PrintSetPublisher.PrintDefinitionPrepareForPrintingThread " 
                       +"end (atLeastOneErrorOccurred={0})", atLeastOneErrorOccurred);
    }

    // Loops over each print definition in the m_printDefinitionsToPublish list and sends it
    // to the printer, while the definitions are prepared on a separate thread.
    private bool PublishPrintDefinitions(out bool calledBeginPrintSet)
    {
      PrintLogger.Trace("PrintSetPublisher.PublishPrintDefinitions begin");
      bool publishSucceeded = true;
      calledBeginPrintSet = false;
      bool printerHasChanged = !(m_printer == m_printSet.InternalPrinter);
      IInternalPrinterDriver printerDriver = m_printer.InternalPrinterDriver;
      IFileManager fileManager = m_printSet.FileManager;

      List<IPrintDefinition> expandedFolderItemsToRemove = new List<IPrintDefinition>(); 

      // The publish queue for expanding folders that have been encountered
      Queue<DefinitionLocator> expandedFoldersToRemove = new Queue<DefinitionLocator>();

      // In a batch print set, begin and end are owned by BeginBatchPrintSet and EndBatchPrintSet,
      // so each definition is treated as part of one print set.
      bool processInSinglePrintSetAndSinglePublish = s_isInsideBatchPrintSet || !(m_publishingParams.UseSeparateJobs);

      int publishIndex = -1;
      m_printSet.PublishingStatus.PublishIndex = publishIndex;

      PrintSetItemSurrogate printSetSurrogate = UpdatePrintSetAndSurrogate();

      if (s_isInsideBatchPrintSet)
      {

        // if this is the batch processing manager, use the document set counts
        int tmpNum = 1;
        // If the variable does not parse, TryParse writes 0 into tmpNum, so the value sent is then
        // 0 rather than the initial 1.
        Int32.TryParse(PrintFoundation.ExpandCfgVarNoFmt("$(MS_PLT_DOCSET_NUMSETDOCS)"), out tmpNum);
        printSetSurrogate.SetSurrogatePropertyValue("PrintDefCount", tmpNum);
        printSetSurrogate.SetSurrogatePropertyValue("PrintDefCountR", tmpNum);
      }

      // Serialize it to a byte array. We will send it to MicroStation worker later.
      byte[] rawPrintSetData = null;
      if (m_printSet.UseWorkerMicroStation)
      {
        rawPrintSetData = printSetSurrogate.SerializeToByteAray();
        if (null == rawPrintSetData)
        {
          publishSucceeded = false;
        }
        // Make sure we start with no printer selected
        else if (printerHasChanged)
          m_printWorker.SetPrinter((IPrinter) null);
      }

      if (publishSucceeded)
      {
        PrintSetAccountingData accountingData = m_publishingParams.AccountingData;
        accountingData.NumPrintDefinitions = m_printDefinitionsToPublish.Count;
        accountingData.NumCopies = m_publishingParams.NumCopies;

        Bentley.Print.FileSpec printerDriverConfigurationFspec = m_printer.PrncfgFspec;
        if (null != printerDriverConfigurationFspec)
          accountingData.PrinterDriverConfiguration = FUTools.GetUfsNameExt(printerDriverConfigurationFspec.Ufs);

        if (m_printer.IsSystemPrinter)
          accountingData.Printer = m_printer.SystemPrinterName;
        else
          accountingData.Printer = null;

        foreach (PrintDefinitionPublishInfo pdi in m_printDefinitionsToPublish)
        {
          IInternalPrintDefinition pd = pdi.PrintDefinition;
          if (PrintDefinitionType.Folder == pd.PrintDefinitionType)
          {
            // Folder positions are recorded before any expansion so that the folders can be put
            // back at the same index afterwards.
            IPrintSetItems items = pd.ParentFolder.Items;
            int indexOfFolderWithIterPatternExpandingChildItemsToRemove = items.IndexOf(pd);
            expandedFoldersToRemove.Enqueue(new DefinitionLocator(indexOfFolderWithIterPatternExpandingChildItemsToRemove, pd));
          }
        }

        int printDefinitionCount = m_printDefinitionsToPublish.Count;
        // We change m_printDefinitionsToPublish dynamically while iterating thru it.
        // So we use list size instead of enumeration.
        for (int index = 0; index < printDefinitionCount; ++index, printDefinitionCount = m_printDefinitionsToPublish.Count)
        {
          PrintDefinitionPublishInfo pdi = m_printDefinitionsToPublish[index];
          IInternalPrintDefinition pd = pdi.PrintDefinition;
          if (PrintDefinitionType.Folder == pd.PrintDefinitionType)
          {
            bool prepareThreadDied = false;
            bool enteredMstnCriticalSection = false;
            try
            {
              // safely wait until the PrintDefinition is ready or there was a print definition that
              // could not be prepared. We must do this since we will be replacing query print definition.
              while (!pdi.IsReady)
              {
                // Need to check if prepare thread is dead and still not ready.
                if (null != m_prepareForPrintingThread && !m_prepareForPrintingThread.IsAlive)
                {
                  prepareThreadDied = true;
                  break;
                }

                // Every Set from the prepare thread wakes this loop once, and the loop then
                // re-checks IsReady for this particular entry.
                m_definitionProcessedEvent.WaitOne();
              }

              if (prepareThreadDied)
              {
                publishSucceeded = false;
                break;
              }

              EnterMstnCriticalSection();
              enteredMstnCriticalSection = true;
                                
              // Remove items from IPrintDefinitionCollection that represent query
              // PrintDefinitions. They will be replaced by the collected definitions.
              int tmpIndex = index;
              // The post-decrement removes the folder at the current position and leaves index one
              // lower. The loop's ++index then lands on the same slot, which now holds the first
              // collected definition, or the next original entry if the query returned nothing.
              m_printDefinitionsToPublish.RemoveAt(index--);

              // Find index of pd in parent folder.
              IPrintSetItems items = pd.ParentFolder.Items;
              int printDefinitionIndex = items.IndexOf(pd);
              if (0 > printDefinitionIndex)
              {
                publishSucceeded = false;
              }
              else
              {
                // remove it from the parent folder
                items.RemoveAt(printDefinitionIndex);
                                
                // Resolve host files for query print definition, so its sheet models exist.
                if (!pd.ResolveHostFileSpecs())
                {
                  publishSucceeded = false;
                }
                else
                {
                  // Create collection of cad definitions by querying.
                  ICollection<IPrintDefinition> collectedPrintDefinitions =
                    m_printSet.CreateCadDefinitionsFromQueryDefinition((IQueryPrintDefinition)pd, m_publishingParams.AvailablePrintStyles);

                  if (null == collectedPrintDefinitions || null == pd.ParentFolder)
                  {
                    publishSucceeded = false;
                  }
                  else
                  {
                    //replace by the new definitions in the parent folder and track those for later removal
                    foreach (IPrintDefinition collectedPd in collectedPrintDefinitions)
                    {
                      // Add this PrintDefinition to the collection of PrintDefinitions to publish
                      pd.ParentFolder.Items.Insert(printDefinitionIndex++, collectedPd);
                                
                      PrintDefinitionPublishInfo collectedPdi = new PrintDefinitionPublishInfo();
                      collectedPdi.PrintDefinition = (IInternalPrintDefinition)collectedPd;
                      collectedPdi.OutputFspec = pdi.OutputFspec; //inherit the output spec of the query definition
                      collectedPdi.IsReady = false;
                      collectedPdi.IsError = false;
                      if (m_publishingParams.UseReverseOrder)
                      {
                        // In reverse order every collected definition is inserted at the same
                        // slot, so later ones push earlier ones forward. For example, collected A,
                        // B, C end up as C, B, A, which matches the list reversed in
                        // PrepareForPrinting.
                        m_printDefinitionsToPublish.Insert(tmpIndex, collectedPdi);
                      }
                      else
                      {
                        m_printDefinitionsToPublish.Insert(tmpIndex++, collectedPdi);
                      }
                  
                      expandedFolderItemsToRemove.Add(collectedPd);
                    }
                                
                    // Re-collect PrintSet information that changes as result of query.
                    if (collectedPrintDefinitions.Count > 0)
                    {
                      // Print-set properties such as the definition counts depend on the expanded
                      // list, so the surrogate and its serialized bytes are rebuilt.
                      printSetSurrogate = UpdatePrintSetAndSurrogate();
                      if (m_printSet.UseWorkerMicroStation)
                      {
                        rawPrintSetData = printSetSurrogate.SerializeToByteAray();
                      }
                    }

                    // Adjust printDefinitionCount for previous line of code
                    printDefinitionCount = m_printDefinitionsToPublish.Count;
                    // If the expansion collected nothing and the folder was the last entry, no
                    // definition is left at this index.
                    if (index >= printDefinitionCount)
                    {
                      publishSucceeded = false;
                      break;
                    }
                  }
                }
              }
            }
            finally
            {
              // The finally block always re-runs preparation for the entries after the expansion,
              // even when expansion failed. The exception is when worker data could not be
              // regenerated, in which case the loop's exit condition stops publishing anyway.
              if (enteredMstnCriticalSection)
                LeaveMstnCriticalSection();

              // Prepare the remaining print definitions again, unless the PrintSet data
              // needed by the worker could not be regenerated.
              if (!m_printSet.UseWorkerMicroStation  ||   // Not using PrintWorker hence no data needed by the worker
                   (null != rawPrintSetData))             // or there is data regenerated 
              {
                // Update the accounting data
                accountingData.NumPrintDefinitions = m_printDefinitionsToPublish.Count;
                accountingData.NumCopies = m_publishingParams.NumCopies;
                PrepareDefinitionsForPublishing();
              }
            }
          }
          else if (PrintDefinitionType.CAD == pd.PrintDefinitionType)
          {
            // safely wait until the PrintDefinition is ready or there was a print definition that
            // could not be prepared.
            bool prepareThreadDied = false;
            while (!pdi.IsReady && !pdi.IsError)
            {
              // Need to check if prepare thread is dead and still not ready.
              if (null != m_prepareForPrintingThread && !m_prepareForPrintingThread.IsAlive)
              {
                prepareThreadDied = true;
                break;
              }

              m_definitionProcessedEvent.WaitOne();
            }

            if (prepareThreadDied)
            {
              publishSucceeded = false;
              break;
            }

            if (m_abortPrintingLoop)
            {
              publishSucceeded = false;
              break;
            }

            if (pdi.IsError)
            {
              // Without StopOnError a definition that failed preparation is skipped, and
              // publishSucceeded is left unchanged by the skip.
              if (!m_publishingParams.StopOnError)
                continue;
              publishSucceeded = false;
              break;
            }
                            
            m_printSet.PublishingStatus.PublishIndex++;

            // We have been waiting in the loop above so we need
            // to grab the current time now
            PrintDefinitionAccountingData pdad = new PrintDefinitionAccountingData();
            accountingData.PrintDefAcctDataList.Add(pdad);
            pdad.StartTime = System.DateTime.Now;

            pdad.PrintDefinitionName = pd.Name;
            pdad.SourceFile = Bentley.Print.FUTools.GetUfsNameExt(pd.SourceFspec.Ufs);

            ICadPrintDefinition cadPD = (ICadPrintDefinition)pd;
            pdad.SourceModel = cadPD.MasterModelName;
            pdad.FormName = cadPD.PrinterForm.Name;

            pdad.PrintScaleMU = cadPD.ScaleMU;
            pdad.PrintScalePU = cadPD.ScalePU;

            if ((Bentley.Print.Units.DPOINTS == cadPD.Units) ||
                (Bentley.Print.Units.DPOINTS_SQUARED == cadPD.Units))
            {
              pdad.IsMillimeters = false;
              pdad.FormSizeX = m_printer.ConvertUnits(cadPD.FormTotalSize.x,
                                                            cadPD.Units, Bentley.Print.Units.DPOINTS);
              pdad.FormSizeY = m_printer.ConvertUnits(cadPD.FormTotalSize.y,
                                                            cadPD.Units, Bentley.Print.Units.DPOINTS);

              pdad.PrintSizeX = m_printer.ConvertUnits(cadPD.Size.x,
                                                             cadPD.Units, Bentley.Print.Units.DPOINTS);
              pdad.PrintSizeY = m_printer.ConvertUnits(cadPD.Size.y,
                                                             cadPD.Units, Bentley.Print.Units.DPOINTS);

              pdad.PrintOriginX = m_printer.ConvertUnits(cadPD.Origin.x,
                                                               cadPD.Units, Bentley.Print.Units.DPOINTS);
              pdad.PrintOriginY = m_printer.ConvertUnits(cadPD.Origin.y,
                                                               cadPD.Units, Bentley.Print.Units.DPOINTS);
            }
            else
            {
              pdad.IsMillimeters = true;
              pdad.FormSizeX = m_printer.ConvertUnits(cadPD.FormTotalSize.x,
                                                            cadPD.Units, Bentley.Print.Units.MILLIMETERS);
              pdad.FormSizeY = m_printer.ConvertUnits(cadPD.FormTotalSize.y,
                                                            cadPD.Units, Bentley.Print.Units.MILLIMETERS);

              pdad.PrintSizeX = m_printer.ConvertUnits(cadPD.Size.x,
                                                             cadPD.Units, Bentley.Print.Units.MILLIMETERS);
              pdad.PrintSizeY = m_printer.ConvertUnits(cadPD.Size.y,
                                                             cadPD.Units, Bentley.Print.Units.MILLIMETERS);

              pdad.PrintOriginX = m_printer.ConvertUnits(cadPD.Origin.x,
                                                               cadPD.Units, Bentley.Print.Units.MILLIMETERS);
              pdad.PrintOriginY = m_printer.ConvertUnits(cadPD.Origin.y,
                                                               cadPD.Units, Bentley.Print.Units.MILLIMETERS);
            }

            if (m_printSet.UseWorkerMicroStation)
            {
              pd.SetWorkerWorkspaceRequiredOptions();
              m_printWorker.SetProjectWiseManagedWorkspaceOptionsFromDgnUfs(pd.SourceFspec.Ufs);

              if (!m_printSet.SendPrintSetSchemaToWorker())
              {
                publishSucceeded = false;
                break;
              }
              if (!m_printSet.SendPrinterToWorker(m_printer))
              {
                publishSucceeded = false;
                break;
              }
            }

            // Open the PrintDefinition collection and write beginning tags if this
            // is the first PrintDefinition to be printed.
            if(!m_publishingParams.UseSeparateJobs && !calledBeginPrintSet)
            {
              string filespecParm = null;

              if (null != m_publishingParams.OutputFspec)
              {
                // For a document-management output the driver is given the host path rather than
                // the universal spec.
                if ((null != m_publishingParams.OutputFspec.Ufs) &&
                    FUTools.IsDmsDocument(m_publishingParams.OutputFspec.Ufs))
                {
                  filespecParm = m_publishingParams.OutputFspec.Hfs;
                }
                else
                {
                  filespecParm = m_publishingParams.OutputFspec.GetHfsOrUfs();
                }
              }

              if (!printerDriver.BeginPrintSet(filespecParm))
              {
                publishSucceeded = false;
                break;
              }

              calledBeginPrintSet = true;
            }

            m_printSet.PublishingStatus.PrintDefinitionName = pd.Name;

            string userPreferredFilespec = null;

            if (null != pdi.OutputFspec && pdi.OutputFspec.Hfs != null)
            {
              userPreferredFilespec = pdi.OutputFspec.Hfs;
            }
            else if ( (processInSinglePrintSetAndSinglePublish) && 
                    ( PrinterDriver.PDFPrinterDriver == m_printer.Driver))
            {
              userPreferredFilespec = pd.GetFullName("\\");
            }
            else
              userPreferredFilespec = null;

            userPreferredFilespec = printerDriver.PrePrintSetDefinition(processInSinglePrintSetAndSinglePublish, userPreferredFilespec);

            // For separate jobs into document management, the host path of the prepared output
            // spec overrides whatever the driver returned.
            if( m_publishingParams.UseSeparateJobs && null != pdi.OutputFspec && 
                null != pdi.OutputFspec.Ufs && FUTools.IsDmsDocument(pdi.OutputFspec.Ufs))
            {
              userPreferredFilespec = pdi.OutputFspec.Hfs;
            }

            IECSchema printSetSchema = PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema;

            PrintSetItemSurrogate printDefSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintDefinition);
            printDefSurrogate.SetSurrogateValues(pd, printSetSchema);
            if (s_isInsideBatchPrintSet)
            {
              int tmpNum = 1;
              // Batch numbering comes from configuration variables rather than from the local list
              // position.
              Int32.TryParse(PrintFoundation.ExpandCfgVarNoFmt("$(MS_PLT_DOCSET_CURRENT_SETDOC)"), out tmpNum);
              printSetSurrogate.SetSurrogatePropertyValue("SetPrintDefNumber", tmpNum);
              printSetSurrogate.SetSurrogatePropertyValue("FolderPrintDefNumber", tmpNum);
              printSetSurrogate.SetSurrogatePropertyValue("FolderPrintDefCount", tmpNum);
              printSetSurrogate.SetSurrogatePropertyValue("FolderPrintDefCountR", tmpNum);
              tmpNum = 1;
              Int32.TryParse(PrintFoundation.ExpandCfgVarNoFmt("$(MS_PLT_DOCSET_CURRENT_PRINTDOC)"), out tmpNum);
              printDefSurrogate.SetSurrogatePropertyValue("Sequence", tmpNum);
            }

            if (m_printSet.UseWorkerMicroStation)
            {
              byte[]rawPrintDefData = m_printSet.SerializePrintSetItemToByteAray(pd, true);
              if (null == rawPrintDefData)
              {
                publishSucceeded = false;
                // continue skips the accounting times and the StopOnError check of this pass, but
                // publishSucceeded stays false, so the final result is still a failure.
                continue;
              }

              byte[] printDefData = printDefSurrogate.SerializeToByteAray();
              if (null == printDefData)
              {
                publishSucceeded = false;
                continue;
              }

              if (!m_printWorker.Print(rawPrintDefData, rawPrintSetData, printDefData,  
                                      userPreferredFilespec, processInSinglePrintSetAndSinglePublish, 
                                      m_publishingParams.TimeoutSec, m_publishingParams.NumCopies))
              {
                publishSucceeded = false;
              }
                            m_printWorker.IncrementNumTasksCompleted();
            }
            else
            {
              PrintEngine printEngine = new PrintEngine(); 
              printEngine.OnStatus += new OperationStatusDelegate(OperationStatusHandler);
              if (!printEngine.Print(m_printer, pd, printSetSurrogate, printDefSurrogate,
                                     userPreferredFilespec, processInSinglePrintSetAndSinglePublish,
                                     m_publishingParams.TimeoutSec, m_publishingParams.NumCopies))
              {
                publishSucceeded = false;
              }
              // The handler must be removed with an equal delegate; delegates of the same method
              // and target compare equal, so this detaches the one added above.
              printEngine.OnStatus -= new OperationStatusDelegate(OperationStatusHandler);
              printEngine.Close();
              printEngine = null;
            }

            pdad.IsSuccess = publishSucceeded;
            pdad.EndTime = System.DateTime.Now;
            pdad.ElapsedTime = pdad.EndTime - pdad.StartTime;
          }

          // break out of the for loop if this scenario has yielded a failed publish or has been aborted
          if (m_abortPrintingLoop || ((m_printSet.UseWorkerMicroStation && (null == rawPrintSetData)) || ((!publishSucceeded) && m_publishingParams.StopOnError)))
          {
            m_abortPrepareForPrintingThread = true;
            publishSucceeded = false;
            break;
          }
        }
      }

      // make sure the sequence numbers are removed and the expanded folders are restored
      foreach (PrintDefinitionPublishInfo pdi in m_printDefinitionsToPublish)
      {
        if (null != pdi.PrintDefinition)
        {
          pdi.PrintDefinition.SetPropertyValue("Sequence", 0);
        }
      }

      // Remove query default iteration result items added to cached PrintDefinition from collection
      foreach (IPrintDefinition pd in expandedFolderItemsToRemove)
      {
        if (null != pd.ParentFolder)
        {
          pd.ParentFolder.Items.Remove(pd);
          pd.Close();
        }
      }

      // Reinsert iteration folders that we expanded to temporarily remove.
      while (expandedFoldersToRemove.Count > 0)
      {
        DefinitionLocator def = expandedFoldersToRemove.Dequeue();

        // Restore iteration folder to its previous position, so it appears as if it was never altered.
        if (null != def && 0 <= def.m_index && null != def.m_definition && null != def.m_definition.ParentFolder)
        {
          IFolder fd = def.m_definition.ParentFolder;
          if (!fd.Items.Contains(def.m_definition))
          {
            // If the folder shrank, an index past the end falls back to Add.
            if (def.m_index >= fd.Items.Count)
            {
              fd.Items.Add(def.m_definition);
            }
            else
            {
              fd.Items.Insert(def.m_index, def.m_definition);
            }
          }
        }
      }

      if (m_printSet.UseWorkerMicroStation)
      {
        // Make sure we end up with no printer selected state
        m_printWorker.SetPrinter((IPrinter) null);
      }

      // The loop waits for the prepare thread to exit before returning, because it still uses the
      // list and the critical section. The flag is re-set on each pass in case preparation was
      // restarted.
      while (null != m_prepareForPrintingThread && m_prepareForPrintingThread.IsAlive)
      {
        m_abortPrepareForPrintingThread = true;
        Thread.Sleep(1000);
      }

      PrintLogger.Trace("PrintSetPublisher.PublishPrintDefinitions return {0}" , publishSucceeded);
      return publishSucceeded;
    }

    private PrintSetItemSurrogate UpdatePrintSetAndSurrogate()
    {
      IECSchema printSetSchema = PrintSetPropertyEnabler.Instance.PrintSetPublicSchema.CurrentECSchema;

      // The publish count follows the current list size, so it also changes after expansion.
      m_printSet.PublishingStatus.PublishCount = m_printDefinitionsToPublish.Count;

      PrintSetItemSurrogate printSetSurrogate = new PrintSetItemSurrogate(PrintSetItemType.PrintSet);
      printSetSurrogate.SetSurrogateValues(m_printSet, printSetSchema);
      if (null != m_publishingParams.PrintSetFspec)
        printSetSurrogate.SetSurrogatePropertyValue("File", m_publishingParams.PrintSetFspec.Ufs);
      return printSetSurrogate;
    }

    private void OperationStatusHandler(OperationStatus status)
    {
      m_printSet.InvokeStatusEvent(status);
    }

    // Definition of a private class to hold information about PrintDefinitions that should be published
    private sealed class PrintDefinitionPublishInfo
    {
      /// <summary>
      /// IsReady and IsError are written by the preparation thread and read by the publishing loop;
      /// at most one of them is set for a CAD definition.
      /// </summary>
      public IInternalPrintDefinition PrintDefinition;
      public FileSpec               OutputFspec;
      public bool                   IsReady;
      public bool                   IsError;
    }

    private PrintSet m_printSet;
    private PublishingParams m_publishingParams;
    private List<PrintDefinitionPublishInfo> m_printDefinitionsToPublish;
    private bool m_printDefinitionsToPublishAreClones;
    private bool m_abortPrepareForPrintingThread;
    private bool m_abortPrintingLoop;
    private IInternalPrinter m_printer;
    private Thread m_prepareForPrintingThread;
    private AutoResetEvent m_definitionProcessedEvent;
    private WorkerMicroStationProxy m_printWorker;
    private static string s_coreSectionCaller = "PrintSetPublisher";

    private Bentley.Internal.MicroStation.MSDocumentList m_documentList;
    private int m_documentListCount;
    private string m_outputDirectory;
    private Bentley.Internal.MicroStation.MSFolder m_msFolder;

    private int m_coreCritialSectionCalls = 0;
    private int m_sequence = 0;
    /// <summary>
    /// The value -1 makes the first preparation start at index 0.
    /// </summary>
    private int m_lastIndexProcessed = -1; // no PrintDefinition has ever been prepared.
    private static bool s_isInsideBatchPrintSet = false;
  }
}
