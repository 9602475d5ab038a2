// Stand-in for the host program: a cell element: a named complex element.
namespace Bentley.Internal.MicroStation.Elements
{
    public class Cell : ComplexElement
    {
        public Cell (ModelReference model, string cellName) : base (model, ElementType.CellHeader)
        {
            CellName = cellName;
        }

        public string CellName { get; set; }

        public enum CellDisplayType
        {
            GraphicCell = 0,
            PointCell = 1,
        }

        public CellDisplayType CellType { get; set; }

        /// <summary>An annotation cell is drawn at the annotation scale.</summary>
        public bool IsAnnotation { get; set; }

        public Scale AnnotationScale { get; set; }

        /// <summary>The cell's origin: its first point (units of resolution).</summary>
        public Bentley.Geometry.DPoint3d Origin
        {
            get { return Points.Count > 0 ? Points[0] : new Bentley.Geometry.DPoint3d (0, 0, 0); }
        }

        /// <summary>Walks the cell's components.</summary>
        public IIterator GetChildrenIterator ()
        {
            return new List (Components).GetIterator ();
        }
    }
}
