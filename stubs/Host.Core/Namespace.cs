// Stand-in for the host program: the parts import the namespace ustn and call none of its members
// here; this type only makes the namespace exist.
namespace ustn
{
    public static class UstnNamespace
    {
    }
}
