using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The radial shots page of the surveying settings.
    /// </summary>
    public class PGRadialShotsSettings : PGSettingsGrid
    {

        public PGRadialShotsSettings(CPSettings appSettings, CPRadialShotsSettings settings, CPGraphView graphView, CPRadialShotsSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "RadialShots")
        {
            FillRows();
        }
    }
}
