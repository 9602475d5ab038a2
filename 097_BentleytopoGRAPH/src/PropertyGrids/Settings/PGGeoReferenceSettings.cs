using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The georeferencing page of the drawing settings (descriptive model, precisions).
    /// </summary>
    public class PGGeoReferenceSettings : PGSettingsGrid
    {

        public PGGeoReferenceSettings(CPSettings appSettings, CPGeoReferenceSettings settings, CPGraphView graphView, CPGeoReferenceSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "GeoReference")
        {
            FillRows();
        }
    }
}
