// Stand-in for the host program: a line element; its points are the element's points.
namespace Bentley.Internal.MicroStation.Elements
{
    public class Line : Element
    {
        public Line (ModelReference model) : base (model, ElementType.LINE)
        {
        }

        public int PointCount
        {
            get { return Points.Count; }
        }

        public Bentley.Geometry.DPoint3d get_Point (int index)
        {
            return Points[index];
        }
    }
}
