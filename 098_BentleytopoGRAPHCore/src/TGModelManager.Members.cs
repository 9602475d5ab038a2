using System;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Finding the models of the design file by name or id, the type of a host model, and the model events.
    /// </summary>
    public partial class TGModelManager
    {
        /// <summary>
        /// Drops the model of that name from the manager and releases it; false when the manager holds none.
        /// </summary>
        public virtual bool DeleteModelByName(string name)
        {
            ITGModel model;
            if (name == null || !_models.TryGetValue(name, out model))
                return false;
            _models.Remove(name);
            model.ReleaseCachedModelRef();
            IDisposable disposable = model as IDisposable;
            if (disposable != null)
                disposable.Dispose();
            return true;
        }

        /// <summary>
        /// The model of the design file with that id (its index in the file); null when there is none.
        /// </summary>
        public virtual ITGModel FindModel(int modelID)
        {
            ModelReference found = ModelReference.Models.FirstOrDefault(m => m.IsRoot && m.Handle.ToInt32() - 1 == modelID);
            return found == null ? null : FindModel(found.Name);
        }

        /// <summary>
        /// The model of that name: the one already held, else the design file's model of that name, made and held;
        /// null when the file has none.
        /// </summary>
        public virtual unsafe ITGModel FindModel(string name)
        {
            ITGModel model;
            if (name != null && _models.TryGetValue(name, out model))
                return model;
            ModelReference found = ModelReference.Models.FirstOrDefault(m => m.IsRoot && m.Name == name);
            return found == null ? null : GenerateFromModelRef(name, (Bentley.Ustn.DgnModelRef*)found.DgnModelRefPtr);
        }

        /// <summary>
        /// A model that becomes active or is created is made and held; a model cleared is dropped.
        /// </summary>
        public virtual void HandleModelChangedEvent(AddIn sender, AddIn.ModelChangedEventArgs eventArgs)
        {
            ModelReference model = eventArgs.ModelReference;
            if (model == null)
                return;
            switch (eventArgs.Change)
            {
                case AddIn.ModelChangedEventArgs.ChangeType.Active:
                case AddIn.ModelChangedEventArgs.ChangeType.Create:
                    if (model.IsRoot)
                        GenerateFromModelReference(model);
                    break;
                case AddIn.ModelChangedEventArgs.ChangeType.Clear:
                    DeleteModelByName(model.Name);
                    break;
            }
        }

        protected unsafe string NameFromModelRef(Bentley.Ustn.DgnModelRef* modelRef)
        {
            ModelReference model = ModelReference.FromHandle((IntPtr)modelRef);
            return model == null ? null : model.Name;
        }

        private unsafe string NameFromModelItem(DgnIndexItem* modelItem)
        {
            return NameFromModelRef((Bentley.Ustn.DgnModelRef*)UstnNativeStatic.mdlModelItem_getModelRef(modelItem));
        }

        /// <summary>
        /// The type stored on the host model, else a sheet model for a sheet and a design model for any other model;
        /// NullType for no model.
        /// </summary>
        protected unsafe topoGRAPH_MODELTYPE GetModelType(Bentley.Ustn.DgnModelRef* modelRef)
        {
            ModelReference model = ModelReference.FromHandle((IntPtr)modelRef);
            if (model == null)
                return topoGRAPH_MODELTYPE.NullType;
            return TGModel.StoredModelType(model) ?? (model.ModelType == DgnModelType.Sheet ? topoGRAPH_MODELTYPE.SheetModel : topoGRAPH_MODELTYPE.DesignModel);
        }
    }
}
