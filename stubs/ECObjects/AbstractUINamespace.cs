// Stand-in for the EC object framework: the parts import the namespace Bentley.EC.AbstractUI and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.EC.AbstractUI
{
    public static class AbstractUINamespace
    {
    }
}
