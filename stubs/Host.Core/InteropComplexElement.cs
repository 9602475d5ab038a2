// Stand-in for the host program's COM-style object model: an element made of other elements (cell, complex string, complex shape).
namespace Bentley.Interop.MicroStationDGN
{
    public interface ComplexElement
    {
        ElementEnumerator GetSubElements ();
    }
}
