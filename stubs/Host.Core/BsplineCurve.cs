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
            double total = InteropPolyline.Length (m_points);
            Point3d[] result = new Point3d[numberOfChords + 1];
            parameters = new double[numberOfChords + 1];
            for (int k = 0; k <= numberOfChords; k++)
            {
                double distance = 0 == numberOfChords ? 0 : total * k / numberOfChords;
                parameters[k] = 0 == numberOfChords ? 0 : (double)k / numberOfChords;
                result[k] = InteropPolyline.PointAtDistance (m_points, distance);
            }
            return result;
        }
    }
}
