// Stand-in for the host program: the native 3D input event, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct Mstn3DInputEvent
    {
    }
}
