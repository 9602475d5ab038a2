// Stand-in for the geometry library: a closed interval of reals.
namespace Bentley.Geometry
{
    public struct DInterval1d
    {
        public double Start;
        public double End;

        public DInterval1d (double start, double end) { Start = start; End = end; }

        public bool Contains (double value) { return value >= System.Math.Min (Start, End) && value <= System.Math.Max (Start, End); }
    }
}
