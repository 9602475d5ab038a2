using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The coordinates page of the surveying settings.
    /// </summary>
    public class PGCoordinatesSettings : PGSettingsGrid
    {

        public PGCoordinatesSettings(CPSettings appSettings, CPCoordinatesSettings settings, CPGraphView graphView, CPCoordinatesSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "Coordinates")
        {
            FillRows();
        }
    }
}
