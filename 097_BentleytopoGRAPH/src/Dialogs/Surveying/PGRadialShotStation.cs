/*
 * Builds a property grid for a radial-shot station. When the shot set uses UTM, it first adds a
 * georeference category with the datum name, central meridian and hemisphere. It then always adds
 * a station category bound to the station's name, description and position.
 */
using System;
using SysaNix;
using TortaTix.Surveying;
using System.Windows.Forms;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public class PGRadialShotStation : Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid
    {
        CPSurveyRadialShots radialShots;

        /// <summary>
        /// This is a direct cast, so a default object of another type throws here rather than
        /// yielding null.
        /// </summary>
        CPRadialShotStation Station { get { return ((CPRadialShotStation)this.DefaultObject); } }

        public PGRadialShotStation(CPSettings settings, CPRadialShotStation station, CPSurveyRadialShots radialShots)
            : base(settings, station)
        {
            this.radialShots = radialShots;
            this.Initialize();
        }

        protected void Initialize()
        {
            // The georeference category is created only for UTM shot sets, and always before the
            // station category.
            if (this.radialShots.IsUTM)
            {
                this.CreateGeorreferenceCategory();
            }
            this.CreateStationCategory();
        }

        private void CreateGeorreferenceCategory()
        {
            // The meridian is shown as its absolute degree value plus a side letter: -3 gives "3°
            // W", while 3 and 0 give "3° E" and "0° E".
            double degree = this.radialShots.Georreference.CentralMeridian.Degree;
            string centralMeridian = Math.Abs(degree).ToString() + "° ";
            centralMeridian += (degree < 0) ? "W" : "E"; 
            string hemisphere = (this.radialShots.Georreference.NSHemisphere == TortaTix.Surveying.GeoDatum.Hemisphere.Northern) ? SurveyStringTable.Northern : SurveyStringTable.Southern;
            
            VisualHint.SmartPropertyGrid.PropertyEnumerator georrefCategory = this.CreateCategory(SurveyStringTable.Georreference, PGRadialShotStationStrings.Georrference_Properties);
            // The datum entry is bound to the georeference datum's Name member, while meridian and
            // hemisphere are passed as text computed once above.
            this.AddStringProperty(georrefCategory, this.radialShots.Georreference.Datum, SurveyStringTable.Datum, "Name", "", true);
            this.AddStringProperty(georrefCategory, SurveyStringTable.CentralMeridian, centralMeridian, "");
            this.AddStringProperty(georrefCategory, SurveyStringTable.Hemisphere, hemisphere, "");
        }

        private void CreateStationCategory()
        {
            VisualHint.SmartPropertyGrid.PropertyEnumerator stationCategory = this.CreateCategory(SurveyStringTable.Station, PGRadialShotStationStrings.Station_Properties);
            this.AddStringProperty(stationCategory, this.Station, SurveyStringTable.Name, "Name", "", true);
            this.AddStringProperty(stationCategory, this.Station, SurveyStringTable.Description, "Description", "", true);
            this.AddPoint3DProperty(stationCategory, this.Station, SurveyStringTable.Coordinates, "Position", PGRadialShotStationStrings.Coordinates_of_the_station, true);
        }

        /// <summary>
        /// Adds no handling of its own; every change is passed straight to the base grid.
        /// </summary>
        protected override void OnPropertyChanged(VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }
    }
}
