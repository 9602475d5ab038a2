using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The stakeout page of the road settings.
    /// </summary>
    public class PGStakeoutSettings : PGSettingsGrid
    {
        private readonly bool hideProfileProperties;

        public PGStakeoutSettings(CPSettings appSettings, CPStakeoutSettings settings, CPGraphView graphView, CPStakeoutSettings defaultSettings, bool hideProfileProperties)
            : base(appSettings, settings, graphView, defaultSettings, "Stakeout")
        {
            this.hideProfileProperties = hideProfileProperties;
            FillRows();
        }

        /// <summary>
        /// Without a profile the profile and vertical colours are left out.
        /// </summary>
        protected override bool Show(string propertyName)
        {
            return !hideProfileProperties || !(propertyName.Contains("Profile") || propertyName == "VerticalColor");
        }
    }
}
