// Stand-in for the host program's COM-style object model: an element whose geometry can be walked along (lines, arcs, curves, closed and complex elements).
namespace Bentley.Interop.MicroStationDGN
{
    public interface TraversableElement
    {
        /// <summary>The element's points, in order.</summary>
        Point3d[] GetVertices ();

        /// <summary>The point at that distance along the element from its start.</summary>
        Point3d PointAtDistance (double distance);
    }
}
