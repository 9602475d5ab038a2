/*
 * Declares the WCF duplex contract through which a client drives a print worker process, along
 * with the data-contract structs that its operations carry. The client has the worker load a
 * design file, view group, named view or master model, and hands it the print set schema and
 * printer as serialized byte arrays. Print, Preview and AutoAreaScan then run against a serialized
 * print definition. The worker reports back on the client's callback contract with user messages,
 * operation status, preview graphics and termination.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Bentley.Print;
using Bentley.MicroStation.General;
using Bentley.Geometry;

namespace Bentley.MicroStation.Print
{
    #region Supporting Classes

    /// <summary>
    /// Holds the property name under which a relationship stores an item's sort order.
    /// </summary>
    public struct InternalRelationshipPropertyName
    {
        public const string SortOrder = "SortOrder";
    }

    /// <summary>
    /// Input to AutoAreaScan. The bool arrays and string arrays act as filters on colors, weights,
    /// styles, types, levels, references, cell names and named views, and MaxResults caps how many
    /// areas are returned.
    /// </summary>
    [DataContract]
    public struct AutoAreaParams
    {
        [DataMember]
        public AutoAreaMode Mode;
        [DataMember]
        public string PrintDefinitionName;
        [DataMember]
        public bool ScanMasterModel;
        [DataMember]
        public bool ScanReferences;
        [DataMember]
        public bool UseCellOrigin;
        [DataMember]
        public bool ScanSharedCellForShape;
        [DataMember]
        public uint MaxResults;
        [DataMember]
        public bool[] Colors;
        [DataMember]
        public bool[] Weights;
        [DataMember]
        public bool[] Styles;
        [DataMember]
        public bool[] Types;
        [DataMember]
        public string[] Levels;
        [DataMember]
        public string[] References;
        [DataMember]
        public string[] CellNames;
        [DataMember]
        public string[] NamedViews;
    }

    /// <summary>
    /// One area found by AutoAreaScan. Type says whether it describes a fence, a range or a named
    /// view.
    /// </summary>
    [DataContract]
    public struct AutoAreaResult
    {
        [DataMember]
        public AutoAreaResultType Type;
        [DataMember]
        public DPoint3d[] Points;
        [DataMember]
        public string NamedView;
    }

    public enum AutoAreaResultType : int
    {
        Fence = 0,
        Range = 1,
        NamedView = 2,
    }

    /// <summary>
    /// Each flag selects one part of the design state that GetDesignState packs into its returned
    /// byte array.
    /// </summary>
    [DataContract]
    public struct DesignStateOptions
    {
        [DataMember]
        public bool Levels;
        [DataMember]
        public bool FullLevels;
        [DataMember]
        public bool References;
        [DataMember]
        public bool RasterReferences;
        [DataMember]
        public bool ColorTable;
        [DataMember]
        public bool NamedViews;
        [DataMember]
        public bool InactiveData;
    }

    #endregion

    /// <summary>
    /// The contract's wire name is set to IPrintWorkerContract. This matches the actions of the
    /// client proxy declared under that name, even though this interface is named differently.
    /// </summary>
    [System.ServiceModel.ServiceContract(Namespace = "Bentley.MicroStation.Print", Name = "IPrintWorkerContract", CallbackContract = typeof(IInternalPrintWorkerContractCallback))]
    public interface IInternalPrintWorkerContract
    {
        [OperationContract]
        bool LoadDesignFile(FileSpec dgnFspec);

        [OperationContract]
        FileSpec GetCurrentDesignFile();

        [OperationContract]
        bool LoadViewGroup(string viewGroupName);

        [OperationContract]
        bool LoadNamedView(string viewName, int viewIndex);

        [OperationContract]
        bool LoadMasterModel(string modelName);

        [OperationContract]
        string ExpandCfgVarNoFmt(string unexpanded);

        [OperationContract]
        byte[] GetDesignState(DesignStateOptions designStateOptions);

        [OperationContract]
        DPoint3d[] GetFenceFromFitRange(int viewIndex, bool fitAll);

        [OperationContract]
        bool SetPrintSetSchema(byte[] printSchemaArray);

        [OperationContract]
        bool SetPrinter(byte[] printerArray);

        /// <summary>
        /// The three byte arrays are serialized print set items. outputHfs names the output target,
        /// and timeoutSec bounds how long the worker may run.
        /// </summary>
        [OperationContract]
        bool Print(byte[] printDefinitionArray, byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray, string outputHfs, bool isPartOfPrintSet, int timeoutSec, int numCopies);

        [OperationContract]
        bool Preview(byte[] printDefinitionArray, byte[] printSetSurrogateArray, byte[] printDefinitionSurrogateArray, DPoint2d scaleRatio, DPoint2d offset, int timeoutSec);

        [OperationContract]
        void Cancel();

        [OperationContract]
        AutoAreaResult[] AutoAreaScan(byte[] printDefinitionArray, AutoAreaParams autoAreaParams);

        [OperationContract]
        void CloseWorker();
    }

    // NOTE: Name explicitly specified because of proxy change of interface name
    [System.ServiceModel.ServiceContract(Name = "IPrintWorkerContractCallback", Namespace = "Bentley.MicroStation.Print", SessionMode = SessionMode.Required)]
    public interface IInternalPrintWorkerContractCallback
    {
        /// <summary>
        /// The worker calls these operations on the client. The client's callback instance receives
        /// them within the required session.
        /// </summary>
        [OperationContract]
        void OnWorkerUserMessage(UserMessage userMessage);

        [OperationContract]
        void OnWorkerOperationStatus(OperationStatus status);

        [OperationContract]
        void OnWorkerPreviewGraphics(byte[] graphics);

        [OperationContract]
        void OnTerminate();
    }
}
