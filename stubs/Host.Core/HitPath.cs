// Stand-in for the host program: the native located-element path, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct HitPath
    {
    }
}
