// Stand-in for the host program: the native mouse-wheel event, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct MstnMouseWheelEvent
    {
    }
}
