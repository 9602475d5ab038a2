// Stand-in for the EC framework: the parts import the namespace Bentley.EC.PresentationDesign and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.EC.PresentationDesign
{
    public static class ECPresentationDesignNamespace
    {
    }
}
