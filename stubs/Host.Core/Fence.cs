// Stand-in for the host program's COM-style object model: the fence, whose vertices (units of resolution) the host's
// C API keeps (stubs/native/ustation.c); its contents are the active model's elements, scanned in the fence's range.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public class Fence
    {
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlFence_define (double[] points, int numPoints, int view, int display);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int standin_getFencePoints (double[] points);

        /// <summary>Defines the fence through the points (units of resolution) in view 1, as PLACE FENCE does.</summary>
        internal static void Define (IList<DPoint3d> points)
        {
            mdlFence_define (points.SelectMany (p => new[] { p.X, p.Y, p.Z }).ToArray (), points.Count, 0, 1);
        }

        /// <summary>The elements of the active model whose range lies inside the fence's range.</summary>
        public ElementEnumerator GetContents ()
        {
            double[] xyz = new double[3 * standin_getFencePoints (null)];
            standin_getFencePoints (xyz);
            List<DPoint3d> points = new List<DPoint3d> ();
            for (int i = 0; i < xyz.Length; i += 3)
                points.Add (Point3d.FromUors (new DPoint3d (xyz[i], xyz[i + 1], xyz[i + 2]), Bentley.Internal.MicroStation.ModelReference.Active).ToDPoint3d ());
            Range3d range = Range3d.Of (points);
            ElementScanCriteria criteria = new ElementScanCriteria ();
            criteria.IncludeOnlyWithinRange (range);
            Element[] scanned = new ModelReference (Bentley.Internal.MicroStation.ModelReference.Active).Scan (criteria).BuildArrayFromContents ();
            return new ElementEnumerator (scanned.Where (e => range.Contains (e.Range.Low) && range.Contains (e.Range.High)).ToList ());
        }
    }
}
