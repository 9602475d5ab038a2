using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The traverse page of the surveying settings.
    /// </summary>
    public class PGTraverseSettings : PGSettingsGrid
    {

        public PGTraverseSettings(CPSettings appSettings, CPTraverseSettings settings, CPGraphView graphView, CPTraverseSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "Traverse")
        {
            FillRows();
        }
    }
}
