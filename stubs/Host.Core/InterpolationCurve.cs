// Stand-in for the host program's COM-style object model: an interpolation curve: the points it passes through.
namespace Bentley.Interop.MicroStationDGN
{
    public class InterpolationCurve
    {
        private readonly Point3d[] m_fitPoints;

        internal InterpolationCurve (Point3d[] fitPoints)
        {
            m_fitPoints = fitPoints;
        }

        public int FitPointsCount
        {
            get { return m_fitPoints.Length; }
        }

        /// <summary>The fit point of that index (from 0).</summary>
        public Point3d get_FitPoint (int index)
        {
            return m_fitPoints[index];
        }

        public Point3d[] GetFitPoints ()
        {
            return (Point3d[])m_fitPoints.Clone ();
        }
    }
}
