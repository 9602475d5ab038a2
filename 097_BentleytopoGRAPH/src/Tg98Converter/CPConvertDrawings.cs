/*
 * Declares an internal class with no state and only an empty constructor.
 */
namespace Bentley.topoGRAPH.Tg98Converter
{
    class CPConvertDrawings
    {
        public CPConvertDrawings()
        { }

    }
}
