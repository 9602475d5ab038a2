using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The cross-sections page of the road settings.
    /// </summary>
    public class PGSectionSettings : PGSettingsGrid
    {
        private readonly bool showOnlySectionPlatform;

        public PGSectionSettings(CPSettings appSettings, CPSectionSettings settings, CPGraphView graphView, CPSectionSettings defaultSettings, bool showOnlySectionPlatform)
            : base(appSettings, settings, graphView, defaultSettings, "Sections")
        {
            this.showOnlySectionPlatform = showOnlySectionPlatform;
            FillRows();
        }

        /// <summary>
        /// For a platform only its values are shown.
        /// </summary>
        protected override bool Show(string propertyName)
        {
            return !showOnlySectionPlatform || propertyName.Contains("Platform");
        }
    }
}
