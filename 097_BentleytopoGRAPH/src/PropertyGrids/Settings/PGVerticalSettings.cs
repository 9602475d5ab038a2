using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The vertical alignment page of the road settings.
    /// </summary>
    public class PGVerticalSettings : PGSettingsGrid
    {

        public PGVerticalSettings(CPSettings appSettings, CPVerticalSettings settings, CPGraphView graphView, CPVerticalSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "VerticalAlignment")
        {
            FillRows();
        }
    }
}
