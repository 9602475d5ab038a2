// Stand-in for the EC object framework: the parts import the namespace Bentley.ECUISupport and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECUISupport
{
    public static class ECUISupportNamespace
    {
    }
}
