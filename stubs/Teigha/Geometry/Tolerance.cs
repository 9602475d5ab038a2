// Stand-in for the DWG library: the two tolerances geometric comparisons use (point equality and vector equality).
namespace Teigha.Geometry
{
    public struct Tolerance
    {
        internal readonly double m_equalVector;
        internal readonly double m_equalPoint;

        public Tolerance(double equalVector, double equalPoint)
        {
            m_equalVector = equalVector;
            m_equalPoint = equalPoint;
        }

        /// <summary>The library's default: 1e-10 for both.</summary>
        public static Tolerance Global { get; set; } = new Tolerance(1.0e-10, 1.0e-10);

        public double EqualVector { get { return m_equalVector; } }
        public double EqualPoint { get { return m_equalPoint; } }
    }
}
