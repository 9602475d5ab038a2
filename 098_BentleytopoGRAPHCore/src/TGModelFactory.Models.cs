using System;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// New models: a model of the design file made from the seed (its units and dimension), typed and cached.
    /// </summary>
    internal partial class TGModelFactory
    {
        /// <summary>
        /// The design file's default model (its first); with create, one is made when the file has none.
        /// </summary>
        internal unsafe DgnModelRef* GetDefaultModel(bool create)
        {
            ModelReference found = ModelReference.Models.FirstOrDefault(m => m.IsRoot);
            if (found == null && create)
                found = ModelReference.Active;
            return found == null ? null : (DgnModelRef*)found.DgnModelRefPtr;
        }

        private unsafe T NewModel<T>(T model, DgnModelRef* seedModel, DgnModelType type, topoGRAPH_MODELTYPE modelType) where T : TGModel
        {
            string name = model.Name;
            if (string.IsNullOrEmpty(name) || ModelReference.Models.Any(m => m.IsRoot && m.Name == name))
            {
                model.Dispose();
                return null;
            }
            ModelReference seed = ModelReference.FromHandle((IntPtr)seedModel);
            ModelReference created = new ModelReference(name) { ModelType = type };
            if (seed != null)
            {
                created.UorPerMaster = seed.UorPerMaster;
                created.Is3D = seed.Is3D;
            }
            model.CacheModelRef((DgnModelRef*)created.DgnModelRefPtr);
            model.ModelType = modelType;
            return model;
        }

        internal unsafe ITGDesignModel NewDesignModelInternal(string name, DgnModelRef* seedModel)
        {
            return NewModel(new TGDesignModel(name), seedModel, DgnModelType.Normal, topoGRAPH_MODELTYPE.DesignModel);
        }

        internal unsafe ITGProjectDataModel NewProjectDataModelInternal(string name, DgnModelRef* seedModel)
        {
            return NewModel(new TGProjectDataModel(name), seedModel, DgnModelType.Normal, topoGRAPH_MODELTYPE.ProjectDataModel);
        }

        internal unsafe ITGSheetModel NewSheetModelInternal(string name, DgnModelRef* seedModel)
        {
            return NewModel(new TGSheetModel(name), seedModel, DgnModelType.Sheet, topoGRAPH_MODELTYPE.SheetModel);
        }
    }
}
