/*
 * Extends a hit path with snap results: snapped and adjusted points, screen position, divisor and
 * association permission.
 */
using System.Drawing;
using Bentley.Geometry;

namespace Bentley.Civil.CadSystem
{
    public interface ISnapPath : IHitPath
    {

        DPoint3d AdjustedPoint { get;}

        DPoint3d SnapPoint { get;}

        int SnapDivisor { get;}

        double MinimumScreenDistance { get;}

        Point ScreenPoint { get;}

        bool AllowAssociations { get;}
    }
}
