using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    /// <summary>
    /// The road page of the road settings (staking notation, units, horizontal alignment display).
    /// </summary>
    public class PGRoadSettings : PGSettingsGrid
    {
        private readonly bool hideHAlignmentProperties;

        public PGRoadSettings(CPSettings appSettings, CPRoadSettings settings, CPGraphView graphView, CPRoadSettings defaultSettings, bool hideHAlignmentProperties)
            : base(appSettings, settings, graphView, defaultSettings, "General")
        {
            this.hideHAlignmentProperties = hideHAlignmentProperties;
            FillRows();
        }

        /// <summary>
        /// Without the horizontal alignment values only the staking notation and the progressive unit stay.
        /// </summary>
        protected override bool Show(string propertyName)
        {
            return !hideHAlignmentProperties || propertyName == "StakingNotation" || propertyName == "ProgressiveUnit";
        }
    }
}
