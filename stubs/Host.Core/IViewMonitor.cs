// Stand-in for the host program: the native view monitor interface, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct IViewMonitor
    {
    }
}
