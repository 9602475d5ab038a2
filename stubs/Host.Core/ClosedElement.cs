// Stand-in for the host program's COM-style object model: a closed element (shape, complex shape, ellipse) and its fill.
namespace Bentley.Interop.MicroStationDGN
{
    public interface ClosedElement
    {
        MsdFillMode FillMode { get; set; }
        int FillColor { get; set; }
        bool IsFilled { get; set; }

        /// <summary>The length around the element.</summary>
        double Perimeter ();
    }
}
