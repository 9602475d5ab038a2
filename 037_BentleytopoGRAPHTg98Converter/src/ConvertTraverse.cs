/*
 * Maps a legacy traverse's closure errors and its point list into the newer survey types.
 * PopulateTraverseErrors reads the legacyTraverse field, so that field must be assigned before the
 * call. ConvertTraversePoints instead reads the traverse passed to it.
 */
using SysaNix;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Class for converting Legacy topoGRAPH Traverse file into Workvion supported file.
    /// </summary>
    public partial class ConvertTraverse : LegacyConverter<SurveyInfo<CPSurveyTraverse>>
    {
        private unsafe CTgInfoDado* info;
        private unsafe CTgPoligonal* legacyTraverse;

        private unsafe void PopulateTraverseErrors(CPClosureError closureError)
        {
            // Most values come from the adjustment error record, but the mean azimuth error is
            // read from the traverse itself.
            var legacyTraverseErrors = legacyTraverse->GetErroAjusteFech();
            closureError.AbntLongitudinalError = Common.GetValue(legacyTraverseErrors->GetLongErroAjusta());
            closureError.AbntMeanAzimuthError = new CPAngle(Common.GetValue(legacyTraverse->GetErroAzimZ().GetValor()));
            closureError.AbntTransversalError = Common.GetValue(legacyTraverseErrors->GetTranErroAjusta());
            closureError.AltimetricalError = Common.GetValue(legacyTraverseErrors->GetErroCota());
            closureError.AngularError = new CPAngle(Common.GetValue(legacyTraverseErrors->GetErroAngul().GetValor()));
            closureError.RelativeLinearError = Common.GetValue(legacyTraverseErrors->GetErroAdimen());
            // Relative and total linear errors are both filled from the same legacy value.
            closureError.TotalLinearError = Common.GetValue(legacyTraverseErrors->GetErroAdimen());
            closureError.XLinearError = Common.GetValue(legacyTraverseErrors->GetErroAjustaX());
            closureError.YLinearError = Common.GetValue(legacyTraverseErrors->GetErroAjustaY());
        }
        private unsafe CPSurveyTraversePointCollection ConvertTraversePoints(CTgPoligonal* legacyPoints)
        {
            var points = new CPSurveyTraversePointCollection();
            // The count is read once before the loop, and each item is cast to CTgPontoPolig and
            // converted in index order.
            var totalitens = legacyPoints->GetMat()->GetCount();
            for (int i = 0; i < totalitens; i++)
            {
                var point = (CTgPontoPolig*)legacyPoints->GetMat()->GetItemXY(i);
                var northpoint = ConvertTraversePoint(point);
                points.Add(northpoint);
            }
            return points;
        }
    }
}
