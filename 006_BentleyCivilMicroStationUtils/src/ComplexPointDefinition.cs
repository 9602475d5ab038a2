
namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public enum ComplexSubType
    {
        /// <summary>
        /// Line, Arc and Spiral each name a segment kind, and Other covers every remaining kind.
        /// </summary>
        Line = 0,
        Arc = 1,
        Spiral = 2,
        Other = 3,
    }

    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public enum ConcatLocation
    {
        /// <summary>
        /// Start is zero and End is one, since End takes the next implicit value.
        /// </summary>
        Start = 0,
        End,
    }
}
