// Stand-in for the host program's COM-style object model: a curve through its points.
namespace Bentley.Interop.MicroStationDGN
{
    public class CurveElement : ChainableElement
    {
        internal CurveElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
        }
    }
}
