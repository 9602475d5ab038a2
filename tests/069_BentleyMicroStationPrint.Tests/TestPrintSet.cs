// A print set for the tests, standing in for the print organizer's print set: it holds the printer, finds source
// files on a search path and keeps the messages its items raise.
using System;
using System.Collections.Generic;
using System.IO;
using Bentley.Geometry;
using Bentley.MicroStation.Print;
using Bentley.Print;

namespace Bentley.MicroStation.Print.Tests
{
    public sealed class TestPrintSet : IInternalPrintSet, IFileManager
    {
        public readonly List<IUserMessage> Messages = new List<IUserMessage>();

        public bool SearchForHfs(FileSpec fspec) { return SearchForHfs(fspec, null); }
        public IFolder CreateFolder(string folderName) { throw new NotSupportedException(); }
        public bool InitializeFromPrinter(IPrinter printer) { throw new NotSupportedException(); }
        public bool WritePrintSetFile(FileSpec psetFspec, bool incremental) { throw new NotSupportedException(); }
        public bool ReadPrintSetFile(FileSpec psetFspec) { throw new NotSupportedException(); }
        public bool BuildAndCreateHfs(FileSpec fileSpec) { throw new NotSupportedException(); }
        public bool FindFile(FileSpec fileSpec, FolderSpec parentFolder) { throw new NotSupportedException(); }
        public bool FindFileParentFolder(FileSpec fileSpec, FolderSpec parentFolder) { throw new NotSupportedException(); }
        public Bentley.Internal.MicroStation.MSDocument FindCreateDMSDocument(Bentley.Internal.MicroStation.MSFolder msFolder, FileSpec filespec) { throw new NotSupportedException(); }
        public void AddFileSpecToDocumentList(Bentley.Internal.MicroStation.MSDocumentList documentList, FileSpec fileSpec) { throw new NotSupportedException(); }
        public void CheckInDocumentList(Bentley.Internal.MicroStation.MSDocumentList documentList, Bentley.Internal.MicroStation.MSDocumentPutOptions documentPutOptions) { throw new NotSupportedException(); }
        public bool IsValidFileSpecification(string fileSpecUfs) { throw new NotSupportedException(); }
        public bool IsValidFileSpecification(FileSpec fileSpec) { throw new NotSupportedException(); }
        public bool IsValidFolderSpecification(string folderspecUfs) { throw new NotSupportedException(); }
        public bool IsValidFolderSpecification(FolderSpec folderSpec) { throw new NotSupportedException(); }
        public void MoveFromFolder(IFolder sourceFolder, int destinationInsertIndex, IPrintSetItem item) { throw new NotSupportedException(); }
        public void MoveWithinFolder(int sourceIndex, int destinationInsertIndex) { throw new NotSupportedException(); }
        public void Cancel() { throw new NotSupportedException(); }
        public void Close() { throw new NotSupportedException(); }
        public IList<IPrintDefinition> CreateCadDefinitionsFromQueryDefinition(IQueryPrintDefinition queryDefinition, IList<IPrintStyle> printStyles) { throw new NotSupportedException(); }
        public IPrintDefinition CreatePrintDefinition(IPrintDefinition sourcePrintDefinition) { throw new NotSupportedException(); }
        public IPrintDefinition[] CreatePrintDefinitions(FileSpec sourceFspec, IPrintStyle printStyle) { throw new NotSupportedException(); }
        public IPrintStyle DefaultPrintStyle { get; set; }
        public bool EnableUserMessageEvent { get; set; }
        public FileSpec GetCurrentWorkerDesignFile() { throw new NotSupportedException(); }
        public event PreInitializePrintDefinitionDelegate OnPreInitializePrintDefinition { add { } remove { } }
        public event SelectFileDelegate OnSelectPltcfgFile { add { } remove { } }
        public event OperationStatusDelegate OnStatus { add { } remove { } }
        public event UserMessageDelegate OnUserMessage { add { } remove { } }
        public bool Preview(PreviewGraphicsDelegate previewGraphicsDelegate, IPrintDefinition printDefinition, DPoint2d scaleRatio, DPoint2d offset, int timeoutSec, FileSpec printSetFspec) { throw new NotSupportedException(); }
        public IPrintDefinitionFactory[] PrintDefinitionFactories { get { throw new NotSupportedException(); } }
        public bool Publish(PublishingParams publishingParams) { throw new NotSupportedException(); }
        public bool ReadBatchPrintJobFile(FileSpec jobFspec) { throw new NotSupportedException(); }
        public void TerminateWorkerMicroStation() { throw new NotSupportedException(); }
        public MicroStationEngineOptions WorkerMicroStationRequiredOptions { get { throw new NotSupportedException(); } }

        public bool SearchForHfs(FileSpec fspec, string searchPath)
        {
            foreach (string directory in (searchPath ?? string.Empty).Split(Path.PathSeparator))
            {
                string candidate = Path.Combine(directory, Path.GetFileName(fspec.Ufs));
                if (!string.IsNullOrEmpty(directory) && File.Exists(candidate))
                {
                    fspec.Hfs = candidate;
                    return true;
                }
            }
            return File.Exists(fspec.Ufs);
        }

        public void InvokeUserMessageEvent(IUserMessage userMessage) { Messages.Add(userMessage); }
        public IFileManager FileManager { get { return this; } }
        public IPrinter Printer { get; set; }
        public WorkerMicroStationProxy WorkerMicroStationProxy { get { return null; } }
        public string Name { get; set; }
        public Guid Key { get; } = Guid.NewGuid();
        public bool IsModified { get; set; }
        public IInternalPrintSet InternalPrintSet { get { return this; } set { } }
        public IPrintSet PrintSet { get { return this; } }
        public Guid GetNewItemKey() { return Guid.NewGuid(); }
        public bool IsFileSpecHfsSerialized { get; set; }
        public bool IsConstantMode { get; set; }
        public int SortOrder { get; set; }
        public IDictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();
        public string GetFullName(string separator) { return Name; }
        public event PropertyValueChangedDelegate OnPropertyValueChanged { add { } remove { } }

        // The rest of a print set is not used by the definitions under test.
        public PrintSetItemType ItemType { get { throw new NotSupportedException(); } }
        public IFolder ParentFolder { get { throw new NotSupportedException(); } }
        public IPrintSetItem Copy(bool generateUniqueKey) { throw new NotSupportedException(); }
        public object GetPropertyValue(string accessString) { throw new NotSupportedException(); }
        public bool SetPropertyValue(string accessString, object propertyValue) { throw new NotSupportedException(); }
        public IPrintSetItems Items { get { throw new NotSupportedException(); } }
        public int GetPrintDefinitionCount(bool recurseFolders) { throw new NotSupportedException(); }
        public IList<IPrintDefinition> GetPrintDefinitionList(IList<IPrintDefinition> seedList, bool recurseFolders) { throw new NotSupportedException(); }
        public OutputFileNameExpression OutputFileNameExpression { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public PrintDefNameExpression PrintDefNameExpression { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IInternalPrinter InternalPrinter { get { throw new NotSupportedException(); } }
        public bool IsDeserializeActive { get { throw new NotSupportedException(); } }
        public int CurrentSchemaMajorVersion { get { throw new NotSupportedException(); } }
        public int CurrentSchemaMinorVersion { get { throw new NotSupportedException(); } }
        public void SetKey(Guid key) { throw new NotSupportedException(); }
        public void SetParentFolder(IFolder parentFolder) { throw new NotSupportedException(); }
        public void BeginSerialize() { throw new NotSupportedException(); }
        public void EndSerialize() { throw new NotSupportedException(); }
        public void BeginDeserialize() { throw new NotSupportedException(); }
        public bool EndDeserialize() { throw new NotSupportedException(); }
        public void InvokePropertyValueChangedEvent(string accessString) { }
        public void InvokePropertyValueChangedEvent(IPrintSetItem printSetItem, string accessString) { }
        public void HookPrintFoundationMessages(bool value) { throw new NotSupportedException(); }
        public bool SendPrintSetSchemaToWorker() { throw new NotSupportedException(); }
        public bool SendPrinterToWorker(IPrinter printer) { throw new NotSupportedException(); }
        public byte[] SerializePrintSetItemToByteAray(IPrintSetItem printSetItem, bool isFileSpecHfsSerialized) { throw new NotSupportedException(); }
        public byte[] SerializePrintSetSchemaToByteAray() { throw new NotSupportedException(); }
        public void InvokeStatusEvent(OperationStatus status) { throw new NotSupportedException(); }
        public bool Preview(IntPtr previewDriver, IPrintDefinition printDefinition, DPoint2d scaleRatio, int timeoutSec, out bool wasGeometryOutput) { throw new NotSupportedException(); }
        public bool ReadPrintSetFile(FileSpec psetFspec, IntPtr devmode, IntPtr devnames) { throw new NotSupportedException(); }
    }
}
