using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The drawing page of the drawing settings for a design model.
    /// </summary>
    public class PGModelSettings : PGSettingsGrid
    {

        public PGModelSettings(CPSettings appSettings, CPDrawingSettings settings, CPGraphView graphView, CPDrawingSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "Display")
        {
            FillRows();
        }

        /// <summary>
        /// A design model has no graphic view of its own: the view's colours, axes and arc ball are left out.
        /// </summary>
        protected override bool Show(string propertyName)
        {
            switch (propertyName)
            {
                case "CursorColor":
                case "ViewBackColor":
                case "ViewSelColor":
                case "BlipColor":
                case "ShowArcBall":
                case "ShowAxes":
                case "AlphaColorForLinks":
                    return false;
                default:
                    return true;
            }
        }
    }
}
