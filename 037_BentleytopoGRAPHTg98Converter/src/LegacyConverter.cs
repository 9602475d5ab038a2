
namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Base for converters. It holds the typed result and the raw legacy info pointer for derived
    /// classes.
    /// </summary>
    public class LegacyConverter<T>
    {

        /// <summary>
        /// The result for conversion
        /// </summary>
        public ConvertionResult<T> result;

        /// <summary>
        /// The legacy information data
        /// </summary>
        unsafe protected CTgInfoDado* LegacyInfo;
    }
}
