/*
 * Classifies a point against a polygon: inside, outside or on its border.
 */
namespace TortaTix.General
{
    public enum PointPolygonPosition { Inside, Outside, Border }
}
