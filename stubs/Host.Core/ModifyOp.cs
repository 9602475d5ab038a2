// Stand-in for the host program: the native element modify operation, a native block managed code only points at.
namespace Bentley.Ustn.Element
{
    public struct ModifyOp
    {
    }
}
