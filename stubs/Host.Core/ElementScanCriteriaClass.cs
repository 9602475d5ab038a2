// Stand-in for the host program's COM-style object model: the creatable scan criteria object.
namespace Bentley.Interop.MicroStationDGN
{
    public class ElementScanCriteriaClass : ElementScanCriteria
    {
    }
}
