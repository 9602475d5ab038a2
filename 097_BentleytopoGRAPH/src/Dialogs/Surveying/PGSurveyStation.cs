/*
 * Shows a survey station in a single expanded property category with its name, description,
 * instrument height, point and back azimuth, each added against the grid's default object.
 */
using SysaNix;
using TortaTix.Surveying;
using System.Windows.Forms;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public class PGSurveyStation : Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid
    {
        /// <summary>
        /// Uses as, so it is null when the default object is not a CPSurveyStation; the properties
        /// below use DefaultObject directly and do not go through it.
        /// </summary>
        public CPSurveyStation SurveyStation { get { return this.DefaultObject as CPSurveyStation; } }

        public PGSurveyStation(CPSettings settings, CPSurveyStation surveyStation)
            : base(settings, surveyStation)
        {
            this.Initialize();
        }

        protected void Initialize()
        {
            this.BuildInfoCategory();
            // Expanding runs after the category exists, so its entries are open when the grid
            // appears.
            this.ExpandAllProperties(true);
        }

        private void BuildInfoCategory()
        {
            VisualHint.SmartPropertyGrid.PropertyEnumerator stationCategory = this.CreateCategory(PGSurveyStationStrings.String1, PGSurveyStationStrings.String2);
            this.AddStringProperty(stationCategory, this.DefaultObject, PGSurveyStationStrings.String3, "Name", PGSurveyStationStrings.String4, false);
            this.AddStringProperty(stationCategory, this.DefaultObject, PGSurveyStationStrings.String5, "Description", PGSurveyStationStrings.String6, false);
            // Instrument height gets a double editor and back azimuth an azimuth editor, both on
            // the same default object as the text and point entries.
            this.AddDoubleProperty(stationCategory, this.DefaultObject, PGSurveyStationStrings.String7, "PGInstrumentHeight", PGSurveyStationStrings.String8, false);
            this.AddPoint3DProperty(stationCategory, this.DefaultObject, PGSurveyStationStrings.String9, "Point", PGSurveyStationStrings.String10, false);            
            this.AddAzimuthProperty(stationCategory, this.DefaultObject, PGSurveyStationStrings.String11, "BackAzimuth", PGSurveyStationStrings.String12, false);
        }
    }
}
