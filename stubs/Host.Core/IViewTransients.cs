// Stand-in for the host program's C API: a native object (ustation.c) that managed code only points at.
namespace Bentley.Ustn
{
    public struct IViewTransients
    {
    }
}
