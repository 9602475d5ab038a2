/*
 * Keeps a name-keyed cache of topoGRAPH model wrappers built over native MicroStation model
 * references, and makes those models active either globally or in one view. GenerateFromModelRef
 * is the central path: it returns the wrapper already cached under a name, or builds a sheet,
 * project-data or design wrapper from the reference's model type. It then caches the reference in
 * that wrapper, registers it and opens its EC connection. The factory is created on first use and
 * supplies the default model reference. Disposing releases the model reference cached in every
 * registered wrapper.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation;
using Bentley.ECObjects.Instance;
using Bentley.EC.Persistence.Operations;

namespace Bentley.topoGRAPH.Core
{
    public partial class TGModelManager: ITGModelManager, IDisposable
    {

        /// <summary>
        /// Created on first use by either Factory or GetDefaultModel, which both fill this same
        /// field.
        /// </summary>
        private TGModelFactory _modelFactory;

        /// <summary>
        /// Registered wrappers keyed by model name, so a name maps to at most one wrapper.
        /// </summary>
        private Dictionary<string, ITGModel> _models;

        private string _cachedName;

        public TGModelManager()
        {
            _modelFactory = null;
            _models = new Dictionary<string, ITGModel>();
        }

        private void ReleaseManagedResources()
        {
            ReleaseAllCachedModels();
        }

        public virtual ITGModelFactory Factory
        {
            get
            {
                if (_modelFactory == null)
                {
                    _modelFactory = new TGModelFactory();
                }
                return _modelFactory;
            }
        }

        public virtual Dictionary<string, ITGModel> Models { get { return _models; } }

        public virtual int DesignModelCount
        {
            get
            {
                return 0;
            }
        }

        public virtual int SheetModelCount
        {
            get
            {
                return 0;
            }
        }

        ///   Callback called when the host application tells us that an element has
        ///   changed in the model.
        public virtual void HandleElementChangedEvent(MicroStation.AddIn sender, MicroStation.AddIn.ElementChangedEventArgs eventArgs)
        {
            return;
        }

        public virtual void AddModel(ITGModel model, string name)
        {
            // The replaced wrapper releases its cached model reference before removal, and
            // removing it first keeps Add from throwing on a duplicate key.
            if (_models.ContainsKey(name) == true)
            {
                _models[name].ReleaseCachedModelRef();
                _models.Remove(name);
            }
            _models.Add(name, model);
        }

        public virtual bool DeleteModel(ITGModel model)
        {
            // Lookup goes by the model's Name, so whatever wrapper is registered under that name
            // is the one deleted.
            return DeleteModelByName(model.Name);
        }

        public virtual unsafe bool SetActive(ITGModel model)
        {
            Bentley.Ustn.DgnModelRef* res = model.GetModelRef();
            if (res == null)
                return false;

            // Succeeds only when the native activation returns 0; a model with no cached reference
            // returns false without making the call.
            return UstnNativeStatic.mdlModelRef_activateAndDisplay(res) == 0;
        }

        public virtual unsafe bool SetActiveInView(ITGModel model, int viewNum)
        {
            ViewInfo* viewInfoPtr;
            Viewport* viewportPtr;
                                  
            Bentley.Ustn.DgnModelRef* aBuffer = model.GetModelRef();
            // The viewport and its view info must both exist and the model-ref assignment must
            // return 0 before the view is refreshed; any other outcome returns false with no
            // refresh.
            viewportPtr = UstnNativeStatic.mdlView_getViewport(viewNum);
            if (viewportPtr != null)
            {
                viewInfoPtr = UstnNativeStatic.viewport_getViewInfo(viewportPtr);
                if (viewInfoPtr != null && UstnNativeStatic.mdlViewInfo_setModelRef(viewInfoPtr, aBuffer) == 0)
                {
                    TGApplicationBase.Instance.ViewManager.RefreshView(viewNum);
                    return true;
                }
            }
            return false;
        }

        public unsafe ITGModel GenerateFromModelRef(string name, Bentley.Ustn.DgnModelRef* modeRef)
        {
            // A cached name short-circuits the rest, so a different modeRef passed under an
            // existing name is ignored and the earlier wrapper is returned.
            if(_models.ContainsKey(name) == true)
            {
                return _models[name];
            }

            ITGModel tgModel = new TGModel(name);
            tgModel.SetName(name);
      
            topoGRAPH_MODELTYPE modelType = GetModelType(modeRef);

            // The generic wrapper built above is disposed here, before the switch replaces it with
            // a type-specific one.
            IDisposable disposableModelRef = tgModel as IDisposable;
            if (disposableModelRef != null) disposableModelRef.Dispose();

            switch (modelType)
            {
                case topoGRAPH_MODELTYPE.SheetModel:
                    tgModel = new TGSheetModel(name);
                    break;
                case topoGRAPH_MODELTYPE.ProjectDataModel:
                    tgModel = new TGProjectDataModel(name);
                    break;
                case topoGRAPH_MODELTYPE.DesignModel:
                    tgModel = new TGDesignModel(name);
                    break;
                // A NullType reference yields null, and nothing is added to the cache.
                case topoGRAPH_MODELTYPE.NullType:
                    return null;
            }

            // The reference is cached and the wrapper registered before the EC connection is
            // initialized.
            tgModel.CacheModelRef(modeRef);
            _models.Add(name, tgModel);

            tgModel.InitECConnection();

            return tgModel;
        }

        public unsafe ITGModel GenerateFromModelRef(Bentley.Ustn.DgnModelRef* modeRef)
        {
            // The derived name becomes the cache key, so repeated calls for the same reference
            // return the same wrapper.
            string name = NameFromModelRef(modeRef);
            return GenerateFromModelRef(name, modeRef);
        }

        public virtual unsafe ITGModel GenerateFromModelReference(Bentley.Internal.MicroStation.ModelReference modelReference)
        {
            return GenerateFromModelRef((Bentley.Ustn.DgnModelRef*)modelReference.DgnModelRefPtr);
        }

        public virtual unsafe ITGModel GetDefaultModel()
        {
            if (_modelFactory == null)
            {
                _modelFactory = new TGModelFactory();
            }
            // The factory's default reference goes through the same caching path, so repeated
            // calls return the cached wrapper.
            return GenerateFromModelRef(_modelFactory.GetDefaultModel(true));
        }

        public virtual unsafe void ScanForModels()
        {
            DgnIndexItem* pModelItem;

            // for every model index item of the active file, we'll try to locate our model
            DgnIndexIterator* mdlIterator = UstnNativeStatic.mdlModelIterator_create(UstnNativeStatic.mdlModelRef_getDgnFile(UstnNativeStatic.mdlModelRef_getActive()));
            pModelItem = UstnNativeStatic.mdlModelIterator_getNext(mdlIterator);
            if (null != pModelItem)
            {
                do
                {
                    string name = NameFromModelItem(pModelItem);

                    // Each index item's name is passed to FindModel, and the result is discarded.
                    FindModel(name);                    
                    pModelItem = UstnNativeStatic.mdlModelIterator_getNext(mdlIterator);
                }
                while (null != pModelItem);
            }

            // clean up
            UstnNativeStatic.mdlModelIterator_free(mdlIterator);
        }

        protected void ReleaseAllCachedModels()
        {
            // Only the cached references are released; the entries remain in the dictionary.
            if (_models.GetEnumerator().MoveNext() == true)
            {
                foreach (ITGModel model in _models.Values)
                {
                    model.ReleaseCachedModelRef();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) does nothing, as only managed resources are cleaned up.
            if (disposing)
            {
                ReleaseManagedResources();
                return;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
