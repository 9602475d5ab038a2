// Stand-in for the host program's COM-style object model: the creatable copy context object.
namespace Bentley.Interop.MicroStationDGN
{
    public class CopyContextClass : CopyContext
    {
    }
}
