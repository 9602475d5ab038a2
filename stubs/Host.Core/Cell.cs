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

        /// <summary>Walks the cell's components.</summary>
        public IIterator GetChildrenIterator ()
        {
            return new List (Components).GetIterator ();
        }
    }
}
