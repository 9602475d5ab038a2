// Stand-in for the DWG library: a growable list of reals.
namespace Teigha.Geometry
{
    public class DoubleCollection : System.Collections.ObjectModel.Collection<double>
    {
        public DoubleCollection() { }

        public DoubleCollection(double[] values) { foreach (double v in values) Add(v); }

        /// <summary>Same count and each pair of values within the tolerance; two nulls are equal.</summary>
        public static bool IsEqualTo(DoubleCollection a, DoubleCollection b, double tolerance)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
                if (System.Math.Abs(a[i] - b[i]) > tolerance)
                    return false;
            return true;
        }
    }
}
