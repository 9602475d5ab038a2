using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The field book page of the surveying settings.
    /// </summary>
    public class PGFieldbookSettings : PGSettingsGrid
    {

        public PGFieldbookSettings(CPSettings appSettings, CPFieldbookSettings settings, CPGraphView graphView, CPFieldbookSettings defaultSettings)
            : base(appSettings, settings, graphView, defaultSettings, "Fieldbook")
        {
            FillRows();
        }
    }
}
