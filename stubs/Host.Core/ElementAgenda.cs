// Stand-in for the host program: the native element agenda, a native block managed code only points at.
namespace Bentley.Ustn.Element
{
    public struct ElementAgenda
    {
    }
}
