// Stand-in for the print API: interface IPrintSet (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSet : IFolder
    {
        IPrinter Printer { get; set; }
        IFileManager FileManager { get; }
        OutputFileNameExpression OutputFileNameExpression { get; set; }
        PrintDefNameExpression PrintDefNameExpression { get; set; }
        IFolder CreateFolder(string folderName);
        bool InitializeFromPrinter(IPrinter printer);
        bool WritePrintSetFile(FileSpec psetFspec, bool incremental);
        bool ReadPrintSetFile(FileSpec psetFspec);
        void Cancel();
        void Close();
        IList<IPrintDefinition> CreateCadDefinitionsFromQueryDefinition(IQueryPrintDefinition queryDefinition, IList<IPrintStyle> printStyles);
        IPrintDefinition CreatePrintDefinition(IPrintDefinition sourcePrintDefinition);
        IPrintDefinition[] CreatePrintDefinitions(FileSpec sourceFspec, IPrintStyle printStyle);
        IPrintStyle DefaultPrintStyle { get; set; }
        bool EnableUserMessageEvent { get; set; }
        FileSpec GetCurrentWorkerDesignFile();
        event PreInitializePrintDefinitionDelegate OnPreInitializePrintDefinition;
        event SelectFileDelegate OnSelectPltcfgFile;
        event OperationStatusDelegate OnStatus;
        event UserMessageDelegate OnUserMessage;
        bool Preview(PreviewGraphicsDelegate previewGraphicsDelegate, IPrintDefinition printDefinition, Bentley.Geometry.DPoint2d scaleRatio, Bentley.Geometry.DPoint2d offset, int timeoutSec, FileSpec printSetFspec);
        IPrintDefinitionFactory[] PrintDefinitionFactories { get; }
        bool Publish(PublishingParams publishingParams);
        bool ReadBatchPrintJobFile(FileSpec jobFspec);
        void TerminateWorkerMicroStation();
        MicroStationEngineOptions WorkerMicroStationRequiredOptions { get; }
    }
}
