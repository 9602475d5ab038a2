using System;
using System.ServiceModel;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.MicroStation.General;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Property;
using Bentley.ECObjects.Lightweight;
using Bentley.Print;
using Bentley.MicroStation.Print;


namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// The IInternalPrintSet provides internal methods to the run-time which aren't at a public level.
    /// </summary>
    public interface IInternalPrintSet : IPrintSet, IFolder, IInternalPrintSetItem, IPrintSetItem
    {
        /// <summary>
        /// Turn on/off the HookPrintFoundationMessages.
        /// </summary>
        void HookPrintFoundationMessages(bool value);

        /// <summary>
        /// Produces a fresh Guid for each new print set item.
        /// </summary>
        Guid GetNewItemKey();

        /// <summary>
        /// Chooses whether file specs are serialized with their host file names when items are sent
        /// to the worker.
        /// </summary>
        bool IsFileSpecHfsSerialized { get; set; }

        bool IsConstantMode { get; set; }

        WorkerMicroStationProxy WorkerMicroStationProxy { get; }

        /// <summary>
        /// The worker receives the schema and the printer as byte arrays, so these must be sent
        /// before any print definition that depends on them.
        /// </summary>
        bool SendPrintSetSchemaToWorker();

        bool SendPrinterToWorker(IPrinter printer);

        /// <summary>
        /// The flag is passed through to the serializer, so the caller controls whether host file
        /// names are included in the bytes.
        /// </summary>
        byte[] SerializePrintSetItemToByteAray(IPrintSetItem printSetItem, bool isFileSpecHfsSerialized);

        byte[] SerializePrintSetSchemaToByteAray();

        void InvokeStatusEvent(OperationStatus status);

        /// <summary>
        /// wasGeometryOutput reports whether any graphics were produced, separately from the
        /// success result.
        /// </summary>
        bool Preview(IntPtr previewDriver, IPrintDefinition printDefinition, DPoint2d scaleRatio, int timeoutSec, out bool wasGeometryOutput);

        bool ReadPrintSetFile(FileSpec psetFspec, IntPtr devmode, IntPtr devnames);
    }

    /// <summary>
    /// The IInternalPrintDefinition provides internal methods to the run-time which aren't at a public level.
    /// </summary>
    public interface IInternalPrintDefinition : IPrintDefinition, IPrintSetItem
    {
        /// <summary>
        /// Override printer for this Print Definition.
        /// </summary>
        IPrinter OverridePrinter { get; set; }

        /// <summary>The output file of this definition printed to the printer.</summary>
        Bentley.Print.FileSpec GetOutputFspec(IPrinter printer, bool outputInSourceDirectory, string outputDirectory);

        /// <summary>
        /// This initializes a Cad Print Definition from a source file spec.
        /// </summary>
        /// <param name="sourceFspec">Source File Spec.</param>      
        /// <param name="settings">If provided, these settings are used instead of the saved settings.</param>
        /// <returns>Returns true if successful.</returns>
        bool InitializePrintDefinition(FileSpec sourceFspec, IPrintStyle settings);

        /// <summary>
        /// After printer change, auto fit or automatically adjust layout to be within printable area.
        /// </summary>
        void UpdatePostPrinterChange(string propertyName, bool preserveLayout);

        /// <summary>
        /// Replaces the current printset with the supplied printset and calls the ValidatePrintDefinition
        /// method on the printdefinition in order to reassign certain pieces of information (File Specs)
        /// </summary>
        bool ReassignPrintSet(IPrintSet printSet);

        /// <summary>
        /// Check that all file specs map to HFS files that exist on the local machine.
        /// If they do, add the current DGN file being used as the <b>BaseFspec</b>.
        /// </summary>
        /// <returns>Print Definition resolved all file specs to their UFS file locations.</returns>
        bool ResolveHostFileSpecs();


        /// <summary>
        /// Set the list of worker workspaces that need to be opened.
        /// </summary>
        void SetWorkerWorkspaceRequiredOptions();

    }

    /// <summary>
    /// Print definitions are created uninitialized and then expanded from a seed, so a single
    /// source file can yield several definitions.
    /// </summary>
    public interface IInternalPrintDefinitionFactory : IPrintDefinitionFactory
    {
        IInternalPrintDefinition CreateUninitializedPrintDefinition(IPrintSet printSet);

        IInternalPrintDefinition[] CreateInitializedPrintDefinitions(IInternalPrintDefinition uninitializedSeedPrintDefinition, FileSpec sourceFspec, IPrintStyle settings);

        /// <summary>
        /// Builds the lightweight class for either the public or the internal schema on top of the
        /// base print definition class.
        /// </summary>
        LightweightClass CreateLwClass(bool isPublicSchema, IECSchema schema, LightweightClass basePrintDefinitionClass);
    }

    /// <summary>
    /// Carries state through a native enumeration callback; numProcessed counts the entries handled
    /// so far.
    /// </summary>
    internal struct LoadPrintStyleDataCallbackArg
    {
        public DgnFileEntry dgnFileEntry;

        public ushort handlerIdMajor;

        public ushort handlerIdMinor;

        public System.Collections.IList tempNodeList;

        public int numProcessed;
    }

    /// <summary>
    /// Delegate for invoking a method on the MainThread.
    /// </summary>
    public delegate bool InvokeMethodOnMainThreadDelegate(MarshalledCallback callback);

    /// <summary>
    /// NativePrintEngine exposes the native engine handle and is owned by the engine.
    /// </summary>
    public interface IInternalPrintEngine
    {
        IntPtr NativePrintEngine { get; }

        /// <summary>
        /// Handlers set Status, then call InvokeStatusEvent to publish it.
        /// </summary>
        OperationStatus Status { get; set; }

        /// <summary>
        /// Invoke the StatusEvent.
        /// </summary>
        void InvokeStatusEvent();
    }

    /// <summary>
    /// The PrintEngine calls these in order: Initialize, PreDriverBeginPrint, PostDriverBeginPrint,
    /// Print, PreDriverEndPrint, PostDriverEndPrint and PrintComplete; ClosePrintHandler ends the
    /// handler's use.
    /// </summary>
    public interface IInternalPrintHandler
    {
        /// <summary>
        /// Initializes a Print Handler that is specific to its PrintEngine.
        /// </summary>
        /// <param name="printEngine">PrintEngine which will invoke the Print Handler's methods.</param>
        /// <param name="printDefinition">PrintDefinition that contains the Cad-specific information.</param>
        /// <returns>Returns true if successful.</returns>
        bool InitializePrintHandler(IInternalPrintEngine printEngine, IPrintDefinition printDefinition, bool isDefinitionReadOnly, DPoint2d scaleRatio);

        /// <summary>
        /// Called before PrintEngine calls the native print driver's BeginPrint method.
        /// </summary>
        /// <returns>Returns Success if the handler completed successfully.</returns>
        bool PreDriverBeginPrint();

        /// <summary>
        /// Called after the print driver's BeginPrint method is called.
        /// </summary>
        /// <returns>Returns Success if the handler completed successfully.</returns>
        bool PostDriverBeginPrint();

        /// <summary>
        /// Called after PostDriverBeginPrint() for printsets.
        /// Called after PreDriverBeginPrint() for other uses.
        /// </summary>
        /// <returns>Returns Success if the handler completed successfully.</returns>
        bool Print();

        /// <summary>
        /// Called before PrintEngine calls the native print driver's EndPrint method.
        /// </summary>
        /// <returns>Returns Success if the handler completed successfully.</returns>
        bool PreDriverEndPrint();

        /// <summary>
        /// Called after the print driver's EndPrint method is called.
        /// </summary>
        /// <returns>Returns Success if the handler completed successfully.</returns>
        bool PostDriverEndPrint();

        /// <summary>
        /// Called to let the handler know that everything has been completed and any final cleanup can be done.
        /// </summary>
        /// <returns>Returns Success if the handler completed successfully.</returns>
        bool PrintComplete();

        /// <summary>
        /// Invoked when the Print Driver has been aborted.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Releases what InitializePrintHandler set up.
        /// </summary>
        void ClosePrintHandler();
    }


    public interface IInternalPrintManager : IPrintManager
    {
        /// <summary>
        /// Creates the print set symbol provider and the property enabler.
        /// </summary>
        void CreatePrintSetSymbolProviderAndPropertyEnabler();
    }

    /// <summary>
    /// BeginPrintSet and EndPrintSet bracket a whole print set; PrePrintSetDefinition runs once for
    /// each definition and returns the output file name to use.
    /// </summary>
    public interface IInternalPrinterDriver
    {
        /// <summary>
        /// Call right before calling native PrnDrvrBeginPrintSet().
        /// </summary>
        bool BeginPrintSet(string outputHfs);

        /// <summary>
        /// Call before PrnDrvrBeginPrint().
        /// </summary>
        string PrePrintSetDefinition(bool isPartOfPrintSet, string outputHfs);

        /// <summary>
        /// Call right before calling native PrnDrvrEndPrintSet().
        /// </summary>
        bool EndPrintSet(bool isSuccess);

    }

    /// <summary>
    /// The print engine uses this to report progress and listen for cancel requests.
    /// </summary>
    internal interface IPrintProgressAndCancelFormContract
    {
        event OperationCancelledDelegate OnPrintCancelled;

        /// <summary>
        /// Expects a percentage to display as progress.
        /// </summary>
        void SetPercentComplete(double percentComplete);

        void SetPrintStatusText(string printStatus);

        void CloseForm();
    }

}
