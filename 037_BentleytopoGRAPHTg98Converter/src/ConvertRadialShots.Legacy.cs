using TortaTix.Surveying;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertRadialShots
    {
        /// <summary>
        /// Converts the legacy radial shots "path/name.grd" into radial shots (one station holding the
        /// points) owned by the field book it names. Succeed is false when the engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<SurveyInfo<CPSurveyRadialShots>> ConvertFile(string path, string name)
        {
            result = Common.CreateResult<SurveyInfo<CPSurveyRadialShots>>(name, Common.ConvertionType.RadialShots);
            legacyRadialShots = (CTgIrradiaDoc*)Module1.LoadDocument(path, name, Common.ConvertionType.RadialShots);
            if (legacyRadialShots == null)
                return result;
            try
            {
                CPSurveyRadialShots radialShots = new CPSurveyRadialShots(name, string.Empty);
                CPRadialShotStation station = new CPRadialShotStation();
                station.Name = name;
                station.RadialShots = legacyRadialShots->Pontos != null ? ConvertRadialShotPoints(legacyRadialShots->Pontos) : new CPSurveyRadialShotPointCollection();
                if (radialShots.Stations == null)
                    radialShots.Stations = new CPRadialShotStationCollection();
                radialShots.Stations.Add(station);
                result.AditionalInfo.AssociatedElement = radialShots;
                result.AditionalInfo.FileOwner = Common.RemoveExtension(new string(legacyRadialShots->Caderneta.To_string()));
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(legacyRadialShots);
                legacyRadialShots = null;
            }
            return result;
        }
    }
}
