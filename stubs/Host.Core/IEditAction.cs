// Stand-in for the host program: a native edit action offered in an element's context menu, opaque to managed code.
namespace Bentley.Ustn
{
    public struct IEditAction
    {
    }
}
