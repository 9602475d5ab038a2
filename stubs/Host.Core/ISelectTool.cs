// Stand-in for the host program: the native selection tool interface, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct ISelectTool
    {
    }
}
