using SysaNix;
using TortaTix.General;
using TortaTix.Surveying;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Class for converting Legacy topoGRAPH Radial file into Workvion supported file.
    /// </summary>
    public partial class ConvertRadialShots : LegacyConverter<SurveyInfo<CPSurveyRadialShots>>
    {
        /// <summary>
        /// Native pointer to the legacy radial-shot document, visible to derived converters.
        /// </summary>
        protected unsafe CTgIrradiaDoc* legacyRadialShots;
        /// <summary>
        /// Convert Legacy radial points list into supported list type.
        /// </summary>
        /// <param name="legacypoints">Legacy radial points instance, subitem of radial shot file</param>
        /// <returns>Converted radial points list</returns>
        public unsafe CPSurveyRadialShotPointCollection ConvertRadialShotPoints(CObArray* legacypoints)
        {
            var points = new CPSurveyRadialShotPointCollection();
            // Items are taken by index and cast to radial points, so the array is expected to hold
            // only that type.
            var totalPoints = legacypoints->GetSize();
            for (int i = 0; i < totalPoints; i++)
            {
                var radialPoint = (CTgPontoIrrad*)legacypoints->GetItemXY(i);
                var northpoint = ConvertRadialShotPoint(radialPoint);
                points.Add(northpoint);
            }
            return points;
        }

        /// <summary>
        /// Convert Legacy radial point instance into supported type.
        /// </summary>
        /// <param name="legacypoint">Legacy radial point instance</param>
        /// <returns>Converted radial point</returns>
        public unsafe CPSurveyRadialShotPoint ConvertRadialShotPoint(CTgPontoIrrad* legacypoint)
        {
            var point = new CPSurveyRadialShotPoint();
            point.Azimuth = new CPAzimuth(Common.GetValue(legacypoint->GetRazAzim().GetValor()));
            // The direction is always set to clockwise; it is not read from the legacy point.
            point.CounterClockwise = false;
            point.Description = new string( legacypoint->GetDescr());
            point.Name = new string(legacypoint->GetName());
            point.HorizontalAngle = new CPAngle(Common.GetValue(legacypoint->GetAngHz().GetValor()));
            point.HorizontalDistance = Common.GetValue(legacypoint->GetDist());
            point.MeridianConvergence = Common.GetValue(legacypoint->GetConvergCalc());
            point.ScaleFactor = Common.GetValue(legacypoint->GetFatorEscala());
            // Coordinates are copied directly from the legacy point, so the converted point keeps
            // both the measured values and the already computed X, Y and Z.
            point.X = Common.GetValue(legacypoint->GetPonto().GetX());
            point.Y = Common.GetValue(legacypoint->GetPonto().GetY());
            point.Z = Common.GetValue(legacypoint->GetPonto().GetZ());
            point.ElevDifference = Common.GetValue(legacypoint->GetDifaltim());
            return point;
        }
    }
}
