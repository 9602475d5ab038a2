/*
 * Finds where two line elements intersect, as seen through the rotation of the last-used view.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using System.Windows.Forms;
namespace Bentley.topoGRAPH.ObjectCreation
{
    static public class CPTGmStationUtil
    {
        static public bool GetIntersectionPoint(LineElement line1, LineElement line2, ref Point3d intersectionPoint)
        {
            Matrix3d viewRotation = Bentley.MicroStation.InteropServices.Utilities.ComApp.CommandState.LastView().Rotation;
            Point3d[] pts2 = line1.GetIntersectionPoints(line2, ref viewRotation);
            Matrix3d identity = Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity();
            Point3d[] pts3 = line1.GetIntersectionPointsOnIntersector(line2, ref identity);

            // A point counts only when both the view-rotated search and the identity-matrix search
            // find one; the result is the first view-rotated point.
            if ((pts2 != null) && (pts2.Length > 0) && (pts3 != null) && (pts3.Length > 0))
            {
                intersectionPoint = pts2[0];
                return true;
            }


            // On failure the point becomes (+infinity, +infinity, 0) and false is returned, so
            // callers should check the return value before using it.
            intersectionPoint = Bentley.MicroStation.InteropServices.Utilities.ComApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);

            return false;
        }



    }
}
