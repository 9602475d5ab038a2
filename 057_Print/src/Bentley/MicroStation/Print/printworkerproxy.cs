using System;
using Bentley.DGNECPlugin;
using Bentley.ECObjects.Instance;
using Bentley.ECUISupport;
using Bentley.EC.Persistence.Query;
using System.ServiceModel;
using System.ServiceModel.Security;
using Microsoft.Win32;
using System.ServiceModel.Channels;
using Bentley.Logging.LogDataPublisher;
using Bentley.Geometry;
using Bentley.Logging;

[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContract(Namespace = "Bentley.MicroStation.Print", ConfigurationName = "IPrintWorkerContract", CallbackContract = typeof(IPrintWorkerContractCallback))]
internal interface IPrintWorkerContract
{
    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadDesignFile", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadDesignFileResponse")]
    bool LoadDesignFile(Bentley.Print.FileSpec dgnFspec);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/GetCurrentDesignFile", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/GetCurrentDesignFileResponse")]
    Bentley.Print.FileSpec GetCurrentDesignFile();

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadViewGroup", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadViewGroupResponse")]
    bool LoadViewGroup(string viewGroupName);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadNamedView", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadNamedViewResponse")]
    bool LoadNamedView(string viewName, int viewIndex);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadMasterModel", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/LoadMasterModelResponse")]
    bool LoadMasterModel(string modelName);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/ExpandCfgVarNoFmt", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/ExpandCfgVarNoFmtResponse")]
    string ExpandCfgVarNoFmt(string unexpanded);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/GetDesignState", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/GetDesignStateResponse")]
    byte[] GetDesignState(Bentley.MicroStation.Print.DesignStateOptions designStateOptions);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/GetFenceFromFitRange", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/GetFenceFromFitRangeResponse")]
    Bentley.Geometry.DPoint3d[] GetFenceFromFitRange(int viewIndex, bool fitAll);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/SetPrintSetSchema", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/SetPrintSetSchemaResponse")]
    bool SetPrintSetSchema(byte[] printSchemaArray);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/SetPrinter", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/SetPrinterResponse")]
    bool SetPrinter(byte[] printerArray);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/Print", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/PrintResponse")]
    bool Print(byte[] printDefinitionArray, byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray, string outputHfs, bool isPartOfPrintSet, int timeoutSec, int numCopies);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/Preview", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/PreviewResponse")]
    bool Preview(byte[] printDefinitionArray, byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray, Bentley.Geometry.DPoint2d scaleRatio, Bentley.Geometry.DPoint2d offset, int timeoutSec);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/Cancel", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/CancelResponse")]
    void Cancel();

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/AutoAreaScan", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/AutoAreaScanResponse")]
    Bentley.MicroStation.Print.AutoAreaResult[] AutoAreaScan(byte[] printDefinitionArray, Bentley.MicroStation.Print.AutoAreaParams autoAreaParams);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/CloseWorker", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/CloseWorkerResponse")]
    void CloseWorker();
}

[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
internal interface IPrintWorkerContractCallback
{
    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/OnWorkerUserMessage", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/OnWorkerUserMessageResponse")]
    void OnWorkerUserMessage(Bentley.Print.UserMessage userMessage);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/OnWorkerOperationStatus", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/OnWorkerOperationStatusResponse")]
    void OnWorkerOperationStatus(Bentley.MicroStation.Print.OperationStatus status);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/OnWorkerPreviewGraphics", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/OnWorkerPreviewGraphicsResponse")]
    void OnWorkerPreviewGraphics(byte[] graphics);

    [System.ServiceModel.OperationContract(Action = "Bentley.MicroStation.Print/IPrintWorkerContract/OnTerminate", ReplyAction = "Bentley.MicroStation.Print/IPrintWorkerContract/OnTerminateResponse")]
    void OnTerminate();
}

namespace Bentley.MicroStation.Print
{
    public struct ECClassName
    {
        public const string PrintSetSchema = "PrintSet";
        public const string PrintSetSchemaPrefix = "pset";
        public const string PrintSet = "PrintSet";
        public const string Folder = "Folder";
        public const string PrintSetItem = "PrintSetItem";
        public const string FolderEmbedsItem = "FolderEmbedsItem";
        public const string CustomProperty = "CustomProperty";
        public const string FileSpec = "FileSpec";
        public const string PrintDefinition = "PrintDefinition";
        public const string CadPrintDefinition = "CadPrintDefinition";
        public const string QueryPrintDefinition = "QueryPrintDefinition";
        public const string LevelOverride = "LevelOverride";
        public const string ReferenceOverride = "ReferenceOverride";
    }

    public struct InternalFileSpecPropertyName
    {
        public const string Ufs = "Ufs";
        public const string Hfs = "Hfs";
        public const string MonikerString = "Moniker";
    }

    public struct InternalPrinterPropertyName
    {
        public const string DeviceInfo = "DeviceInfo";
        public const string SystemPrinterName = "SystemPrinterName";
        public const string Printer = "Printer";
        public const string PrinterForm = "PrinterForm";
    }

    public interface IInternalPrinter : IPrinter, ICloneable
    {
        event PropertyValueChangedDelegate OnPropertyValueChanged;
        bool InitializeFromPrncfgFile(Bentley.Print.FileSpec prncfgFspec, IntPtr devmode, IntPtr devnames);
        bool InitializeFromPrncfgType(PrinterDriverConfigurationType prncfgType, IntPtr devmode, IntPtr devnames);
        IntPtr NativePlotter { get; }
        Destination Destination { get; }
        string SystemPrinterName { get; set; }
        Bentley.Print.FileSpec PrncfgFspec { get; }
        bool IsSystemPrinter { get; }
        int MaxCopies { get; }
        double ConvertUnits(double value, Bentley.Print.Units fromUnits, Bentley.Print.Units toUnits);
        IInternalPrinterDriver InternalPrinterDriver { get; }
    }
}

/// <summary>
/// The duplex client of the worker contract: each call goes over the channel to the worker process.
/// </summary>
internal partial class PrintWorkerContractClient : System.ServiceModel.DuplexClientBase<IPrintWorkerContract>, IPrintWorkerContract
{
    public PrintWorkerContractClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
        : base(callbackInstance, binding, remoteAddress)
    {
    }

    public bool LoadDesignFile(Bentley.Print.FileSpec dgnFspec)
    {
        return base.Channel.LoadDesignFile(dgnFspec);
    }

    public Bentley.Print.FileSpec GetCurrentDesignFile()
    {
        return base.Channel.GetCurrentDesignFile();
    }

    public bool LoadViewGroup(string viewGroupName)
    {
        return base.Channel.LoadViewGroup(viewGroupName);
    }

    public bool LoadNamedView(string viewName, int viewIndex)
    {
        return base.Channel.LoadNamedView(viewName, viewIndex);
    }

    public bool LoadMasterModel(string modelName)
    {
        return base.Channel.LoadMasterModel(modelName);
    }

    public string ExpandCfgVarNoFmt(string unexpanded)
    {
        return base.Channel.ExpandCfgVarNoFmt(unexpanded);
    }

    public byte[] GetDesignState(Bentley.MicroStation.Print.DesignStateOptions designStateOptions)
    {
        return base.Channel.GetDesignState(designStateOptions);
    }

    public Bentley.Geometry.DPoint3d[] GetFenceFromFitRange(int viewIndex, bool fitAll)
    {
        return base.Channel.GetFenceFromFitRange(viewIndex, fitAll);
    }

    public bool SetPrintSetSchema(byte[] printSchemaArray)
    {
        return base.Channel.SetPrintSetSchema(printSchemaArray);
    }

    public bool SetPrinter(byte[] printerArray)
    {
        return base.Channel.SetPrinter(printerArray);
    }

    public bool Print(byte[] printDefinitionArray, byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray, string outputHfs, bool isPartOfPrintSet, int timeoutSec, int numCopies)
    {
        return base.Channel.Print(printDefinitionArray, printSetSurrogateArray, printDefinitionSurrogateArray, outputHfs, isPartOfPrintSet, timeoutSec, numCopies);
    }

    public bool Preview(byte[] printDefinitionArray, byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray, Bentley.Geometry.DPoint2d scaleRatio, Bentley.Geometry.DPoint2d offset, int timeoutSec)
    {
        return base.Channel.Preview(printDefinitionArray, printSetSurrogateArray, printDefinitionSurrogateArray, scaleRatio, offset, timeoutSec);
    }

    /// <summary>
    /// Sent over a session of its own: the worker's service answers a session's requests one at a time, and under Mono
    /// its callbacks take the next message of their session as their reply, so a cancel sent beside the running print or
    /// preview would be taken for a callback's reply and never answered.
    /// </summary>
    public void Cancel()
    {
        PrintWorkerContractClient canceller = new PrintWorkerContractClient(InnerDuplexChannel.CallbackInstance, Endpoint.Binding, Endpoint.Address);
        try
        {
            canceller.Channel.Cancel();
        }
        finally
        {
            canceller.Abort();
        }
    }

    public Bentley.MicroStation.Print.AutoAreaResult[] AutoAreaScan(byte[] printDefinitionArray, Bentley.MicroStation.Print.AutoAreaParams autoAreaParams)
    {
        return base.Channel.AutoAreaScan(printDefinitionArray, autoAreaParams);
    }

    public void CloseWorker()
    {
        base.Channel.CloseWorker();
    }
}
