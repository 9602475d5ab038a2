// Stand-in for the host program: the parts import the namespace Bentley.MstnPlatformNET and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.MstnPlatformNET
{
    public static class MstnPlatformNETNamespace
    {
    }
}
