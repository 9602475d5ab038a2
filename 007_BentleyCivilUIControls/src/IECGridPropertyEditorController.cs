using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// What the caller of an <see cref="ECGridPropertyEditor"/> supplies: the instances of its objects, and the
    /// handling of the editor's toolbar and menu commands.
    /// </summary>
    public interface IECGridPropertyEditorController
    {
        /// <summary>Raised when the objects change; the editor reloads its rows.</summary>
        event ObjectSpaceChangedHandler ObjectSpaceChanged;

        /// <summary>The row instance of the object; fills in the classes its columns come from and all its instances (the
        /// row instance's related ones shown in the property pane).</summary>
        IECInstance GetPropertiesForECGrid(object ecObject, IList<IECClass> ecClasses, out ECInstanceList ecInstanceList);

        /// <summary>The object a row instance stands for.</summary>
        object GetObject(LightweightInstance instance);

        Bentley.ECSystem.Session.ECSession GetECSession();

        /// <summary>New: the instance of a new object to add; null adds none.</summary>
        IECInstance OnNewItemSelected();

        /// <summary>Delete: the objects of the deleted rows.</summary>
        void DeleteItems(List<object> objects);

        /// <summary>Paste: the objects copied (the instance data of the copied rows).</summary>
        void OnPaste(object[] copiedObjects);

        /// <summary>Interactive: the column and row instance of the current cell.</summary>
        void OnInteractiveSelectionClick(string columnName, LightweightInstance instance);

        /// <summary>Instant updates turned on or off, with the instances and which rows were edited.</summary>
        void OnInstantUpdatesClick(bool instantUpdates, IList<ECInstanceList> allInstances, IList<bool> parentInstanceIsDirty);

        /// <summary>Rules: turns the rules on or off; returns whether they are now active.</summary>
        bool OnActiveDeactivateRuleClick();

        void OnGridItemsReloaded();

        PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet);

        /// <summary>Whether a related instance's property gets a column, read-only or not.</summary>
        PresentationFilterReturnValue ShouldDisplayProperty(IECPropertyValue propertyValue, ECInstanceListSet instanceListSet);
    }
}
