// Stand-in for the host program: the native detailing symbol interface, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct IDetailingSymbol
    {
    }
}
