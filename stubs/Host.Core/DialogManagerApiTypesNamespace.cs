// Stand-in for the host program: the parts import the namespace Bentley.MicroStation.InteropServices.DialogManagerApiTypes
// and call none of its members here; this type only makes the namespace exist.
namespace Bentley.MicroStation.InteropServices.DialogManagerApiTypes
{
    public static class DialogManagerApiTypesNamespace
    {
    }
}
