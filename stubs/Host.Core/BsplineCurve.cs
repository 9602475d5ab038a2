// Stand-in for the host program's COM-style object model: a B-spline curve, followed along the polyline of its points.
namespace Bentley.Interop.MicroStationDGN
{
    public class BsplineCurve
    {
        private readonly Point3d[] m_points;

        internal BsplineCurve (Point3d[] points)
        {
            m_points = points;
        }

        /// <summary>The points that cut the curve into chords of equal length (chords + 1 of them); the parameters
        /// (0 to 1) of those points go to parameters.</summary>
        public Point3d[] EvaluatePointsAtEqualLengthChords (ref double[] parameters, int numberOfChords, double tolerance = 0)
        {
            double total = 0;
            for (int i = 1; i < m_points.Length; i++)
                total += m_points[i - 1].DistanceTo (m_points[i]);
            Point3d[] result = new Point3d[numberOfChords + 1];
            parameters = new double[numberOfChords + 1];
            for (int k = 0; k <= numberOfChords; k++)
            {
                double distance = 0 == numberOfChords ? 0 : total * k / numberOfChords;
                parameters[k] = 0 == numberOfChords ? 0 : (double)k / numberOfChords;
                result[k] = m_points.Length > 0 ? m_points[m_points.Length - 1] : new Point3d ();
                for (int i = 1; i < m_points.Length; i++)
                {
                    double segment = m_points[i - 1].DistanceTo (m_points[i]);
                    if (distance <= segment && segment > 0)
                    {
                        double f = distance / segment;
                        result[k] = new Point3d { X = m_points[i - 1].X + f * (m_points[i].X - m_points[i - 1].X), Y = m_points[i - 1].Y + f * (m_points[i].Y - m_points[i - 1].Y), Z = m_points[i - 1].Z + f * (m_points[i].Z - m_points[i - 1].Z) };
                        break;
                    }
                    distance -= segment;
                }
            }
            return result;
        }
    }
}
