using TortaTix.Surveying.GeoDatum;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Auxiliar class to return coorinate information
    /// </summary>
    public class CoordinateInfo
    {
        /// <summary>
        /// Datum avaliable on document
        /// </summary>
        public CPDatumCollection DatumAvaliable;

        /// <summary>
        /// The Current Document datum
        /// </summary>
        public CPDatum CurrentDatum;

        /// <summary>
        /// The Legacy datum name.
        /// </summary>
        public string LegacyDatumName;
    }
}
