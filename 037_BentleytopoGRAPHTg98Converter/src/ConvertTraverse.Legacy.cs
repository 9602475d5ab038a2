using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertTraverse
    {
        /// <summary>
        /// Converts the legacy traverse "path/name.pnt" into a traverse (AditionalInfo.AssociatedElement)
        /// owned by the field book it names. Succeed is false when the engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<SurveyInfo<CPSurveyTraverse>> ConvertFile(string path, string name)
        {
            result = Common.CreateResult<SurveyInfo<CPSurveyTraverse>>(name, Common.ConvertionType.Traverses);
            legacyTraverse = (CTgPoligonal*)Module1.LoadDocument(path, name, Common.ConvertionType.Traverses);
            if (legacyTraverse == null)
                return result;
            try
            {
                CPSurveyTraverse traverse = new CPSurveyTraverse(name, string.Empty);
                traverse.Points = legacyTraverse->GetMat() != null ? ConvertTraversePoints(legacyTraverse) : new CPSurveyTraversePointCollection();
                if (traverse.Errors == null)
                    traverse.Errors = new CPClosureError();
                PopulateTraverseErrors(traverse.Errors);
                result.AditionalInfo.AssociatedElement = traverse;
                result.AditionalInfo.FileOwner = Common.RemoveExtension(new string(legacyTraverse->Caderneta.To_string()));
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(legacyTraverse);
                legacyTraverse = null;
            }
            return result;
        }

        private unsafe CPSurveyTraversePoint ConvertTraversePoint(CTgPontoPolig* legacyPoint)
        {
            CTgPonto p = legacyPoint->GetPonto();
            return new CPSurveyTraversePoint(new string(legacyPoint->Elemento.Nome.To_string()), new string(legacyPoint->Elemento.Descr.To_string()),
                new CPPoint3D(Common.GetValue(p.GetX()), Common.GetValue(p.GetY()), Common.GetValue(p.GetZ())));
        }
    }
}
