using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The drawing page of the drawing settings, with the graphic view's values (colours, axes, arc ball).
    /// </summary>
    public class PGDrawingSettings : PGSettingsGrid
    {

        public PGDrawingSettings(CPSettings appSettings, CPDrawingSettings settings, CPGraphView graphView, CPDrawingSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "GraphicView")
        {
            FillRows();
        }
    }
}
