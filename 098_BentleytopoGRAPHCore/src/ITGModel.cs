/*
 * Declares the contract for a topoGRAPH model: which kind it is, its elements, its name and
 * annotation scale, an EC repository connection with its schema, and the underlying MicroStation
 * model reference in either managed or raw pointer form.
 */
using Bentley.Ustn;
using Bentley.UI;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.ECSystem.Repository;
using Bentley.ECObjects.Schema;
using Bentley.DTM.Element;
using CPEngineControl;
using TortaTix;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Each member has an explicit value, so the numbers stay fixed even if the members are
    /// reordered.
    /// </summary>
    public enum topoGRAPH_MODELTYPE
    {
        NullType = 4,
        SheetModel = 3,
        ProjectDataModel = 2,
        DesignModel = 1
    }

    public interface ITGModel
    {
        topoGRAPH_MODELTYPE ModelType { get; set;}
        ITGElements Elements { get; }
        string Name { get; }
        double AnnotationScale { get; }
        RepositoryConnection ECConnection { get; }
        IECSchema ECSchema { get; }
        unsafe void CacheModelRef(DgnModelRef* modelRef);
        void ReleaseCachedModelRef();
        ModelReference GetModelReference();
        unsafe DgnModelRef* GetModelRef();
        bool InitECConnection();
        void CloseECConnection();
        double ConvertMasterUnitsToUors(double masterUnits);
        int SetName(string newName);
    }
}
