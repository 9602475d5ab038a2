using System;
using TortaTix.General;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class Common
    {
        /// <summary>
        /// Fills a document's georeference from the legacy document's metadata: the datum, the central
        /// meridian and the hemisphere.
        /// </summary>
        public unsafe static void PopulateGeoReference(CPGeoReferenceFrame georeference, CTgMetaDocDado* docDado, CPDatum datum)
        {
            if (georeference == null || docDado == null)
                return;
            if (datum != null)
                georeference.Datum = datum;
            georeference.CentralMeridian = new CPAngle(GetValue(docDado->FusoCentral));
            georeference.NSHemisphere = docDado->Hemisferio == 0 ? Hemisphere.Northern : Hemisphere.Southern;
        }

        /// <summary>Converts a legacy date; a date the calendar doesn't hold gives DateTime.MinValue.</summary>
        public static DateTime ConvertDate(LegacyDate legacyDate)
        {
            try
            {
                return new DateTime(legacyDate.Year, legacyDate.Month, legacyDate.Day);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>A new result of the kind, not yet converted.</summary>
        public static ConvertionResult<T> CreateResult<T>(string fileName, ConvertionType type) where T : new()
        {
            ConvertionResult<T> result = new ConvertionResult<T>();
            result.FileName = fileName;
            result.Type = type;
            result.AditionalInfo = new T();
            result.Succeed = false;
            return result;
        }
    }
}
