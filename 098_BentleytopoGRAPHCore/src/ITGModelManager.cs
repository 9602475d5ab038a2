/*
 * Declares a registry of topoGRAPH models held in a string-keyed dictionary, with a factory for
 * new models, lookups, deletion, activation in views, scanning, and handlers for MicroStation
 * AddIn model and element change events.
 */
using System.Collections.Generic;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using TortaTix;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Core
{
    public interface ITGModelManager
    {
        ITGModelFactory Factory { get; }
        Dictionary<string, ITGModel> Models { get; }
    int DesignModelCount { get; } 
	int SheetModelCount { get; }
    void HandleModelChangedEvent(AddIn sender, AddIn.ModelChangedEventArgs eventArgs);
	void HandleElementChangedEvent(AddIn sender, AddIn.ElementChangedEventArgs eventArgs);
    void AddModel(ITGModel model, string name);
    bool DeleteModel(ITGModel model);
    bool DeleteModelByName(string name);
    /// <summary>
    /// A model can be found by an int id or by a string, though the dictionary itself is keyed only
    /// by string.
    /// </summary>
    ITGModel FindModel(int modelID);
    ITGModel FindModel(string name);
    bool SetActive(ITGModel model);
    bool SetActiveInView(ITGModel model, int viewNum);
    ITGModel GenerateFromModelReference(ModelReference modelReference);
    ITGModel GetDefaultModel();
    void ScanForModels();
    }
}
