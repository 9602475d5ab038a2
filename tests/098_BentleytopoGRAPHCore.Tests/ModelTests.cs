using System;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Xunit;

namespace TopographCoreTests
{
    /// <summary>Models: made by the factory in the design file, found, scanned, activated and dropped by the manager.</summary>
    public class ModelTests
    {
        private static ModelReference HostModel (string name)
        {
            return ModelReference.Models.Single (m => m.Name == name);
        }

        [Fact]
        public void FactoryMakesModelsTheManagerFindsActivatesAndDeletes ()
        {
            ITGModelManager manager = TestApplication.Load ().ModelManager;
            string name = "Design " + Guid.NewGuid ();
            ITGDesignModel design = manager.Factory.NewDesignModel (name);
            ITGSheetModel sheet = manager.Factory.NewSheetModel ("Sheet " + name);

            Assert.Equal (topoGRAPH_MODELTYPE.DesignModel, design.ModelType);
            Assert.Same (HostModel (name), design.GetModelReference ());
            Assert.Equal (DgnModelType.Sheet, HostModel ("Sheet " + name).ModelType);
            Assert.Null (manager.Factory.NewDesignModel (name));

            manager.ScanForModels ();
            ITGModel found = manager.FindModel (name);
            Assert.IsType<TGDesignModel> (found);
            Assert.IsType<TGSheetModel> (manager.FindModel ("Sheet " + name));
            Assert.Same (found, manager.FindModel (HostModel (name).Handle.ToInt32 () - 1));

            Assert.True (manager.SetActive (found));
            Assert.Same (HostModel (name), ModelReference.Active);
            // A model the manager does not hold is taken in as it becomes active; one with no host model is refused.
            ModelReference other = new ModelReference ("Activated " + name);
            Assert.True (manager.SetActive (new TGModelManager ().GenerateFromModelReference (other)));
            Assert.True (manager.Models.ContainsKey (other.Name));
            Assert.False (manager.SetActive (new TGDesignModel ("Not cached")));

            Assert.True (manager.DeleteModelByName (name));
            Assert.False (manager.Models.ContainsKey (name));
            Assert.False (manager.DeleteModelByName (name));
        }

        [Fact]
        public void TheStoredTypeDecidesTheModelAFileModelBecomes ()
        {
            TGModelManager manager = new TGModelManager ();
            ModelReference plain = new ModelReference ("Plain " + Guid.NewGuid ());
            ModelReference sheet = new ModelReference ("Sheet " + Guid.NewGuid ()) { ModelType = DgnModelType.Sheet };
            ModelReference data = new ModelReference ("Data " + Guid.NewGuid ());
            ITGModel typed = manager.GenerateFromModelReference (data);
            typed.ModelType = topoGRAPH_MODELTYPE.ProjectDataModel;
            manager.DeleteModelByName (data.Name);

            Assert.IsType<TGDesignModel> (manager.GenerateFromModelReference (plain));
            Assert.IsType<TGSheetModel> (manager.GenerateFromModelReference (sheet));
            Assert.IsType<TGProjectDataModel> (manager.GenerateFromModelReference (data));
            // A model already held is given back as it is.
            Assert.Same (manager.FindModel (plain.Name), manager.GenerateFromModelReference (plain));
            Assert.Null (manager.FindModel ("No such model"));
        }
    }
}
