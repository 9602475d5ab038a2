using System.IO;
using CPGraphic.Document;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertCoordinates
    {
        /// <summary>
        /// Converts the legacy coordinates file "tg98Path/filePath" (the extension of the type when
        /// filePath has none; a rooted filePath stands alone) into a coordinates document whose kind
        /// (UTM, geodetic, cartesian, topographic) the file's header names; the file's datum goes to
        /// AditionalInfo. Succeed is false when the engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<CoordinateInfo> ConvertFile(string tg98Path, string filePath, Common.ConvertionType type)
        {
            string name = Common.RemoveExtension(Path.GetFileName(filePath));
            result = Common.CreateResult<CoordinateInfo>(filePath, type);
            CTgCoordenadasDoc* doc = (CTgCoordenadasDoc*)Module1.LoadDocument(tg98Path, filePath, type);
            if (doc == null)
                return result;
            try
            {
                docDado = &doc->Meta;
                info = &doc->Meta.Info;
                Common.ConvertionType docType = (Common.ConvertionType)info->Tipo;
                if (docType != Common.ConvertionType.UTM && docType != Common.ConvertionType.Geodetic
                    && docType != Common.ConvertionType.Cartesian && docType != Common.ConvertionType.Topographic)
                    return result;
                result.Type = docType;
                result.GraphDoc = Common.CreateGrafDocInstance(name, string.Empty, string.Empty, docType);
                legacyDatum = docDado->Datum;
                if (legacyDatum != null && legacyDatum->Datum != null)
                {
                    result.AditionalInfo.CurrentDatum = ConvertDatum.ConvertLegacyDatum(legacyDatum->Datum);
                    result.AditionalInfo.LegacyDatumName = result.AditionalInfo.CurrentDatum.Name;
                    docDatumName = result.AditionalInfo.LegacyDatumName;
                }
                if (docType != Common.ConvertionType.Topographic)
                    LoadGeorefence();
                CPGraphDocCoordinates coordinates = result.GraphDoc as CPGraphDocCoordinates;
                if (coordinates != null && doc->Pontos != null)
                {
                    if (coordinates.CoordinatePoints == null)
                        coordinates.CoordinatePoints = new CPCoordinateCollection();
                    for (int i = 0; i < doc->Pontos->Count; i++)
                    {
                        CTgPontoDesenho* point = doc->Pontos->Itens + i;
                        coordinates.CoordinatePoints.Add(new CPCoordinate(new string(point->Elemento.Nome.To_string()), new string(point->Elemento.Descr.To_string()),
                            Common.GetValue(point->Ponto.X), Common.GetValue(point->Ponto.Y), Common.GetValue(point->Ponto.Z)));
                    }
                }
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(doc);
                docDado = null;
                info = null;
                legacyDatum = null;
            }
            return result;
        }
    }
}
