/*
 * Element and curve type codes for the TG document parser, all with explicit values.
 */
namespace TortaTix.Roads.Exchange.DocParser.TG
{
    internal enum CPTgVElementType
    {
        /// <summary>
        /// Values are not contiguous, so an int cast to any other number compiles and runs but
        /// matches no member.
        /// </summary>
        Circular = 67,
        Gradient = 76,
        Parabola = 80
    }

    internal enum TghCurveType
    {
        FinalPoint = 0,
        Tangent = 1,
        IncomingSpiralToRight = 2,
        CircularToRight = 3,
        OutgoingSpiralToRight = 4,
        IncomingSpiralToLeft = 5,
        CircularToLeft = 6,
        OutgoingSpiralToLeft = 7,
        MiddleSpiralToLeft = 8,
        MiddleSpiralToRight = 9,
        /// <summary>
        /// AuxiliarLine is 99, which leaves 10 to 98 unused.
        /// </summary>
        AuxiliarLine = 99
    }

    internal enum TghElementType
    {
        Arc = 65,
        Spiral = 69,
        Tangent = 76
    }
}
