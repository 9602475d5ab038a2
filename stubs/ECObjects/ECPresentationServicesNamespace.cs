// Stand-in for the EC framework: the parts import the namespace Bentley.EC.PresentationServices and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.EC.PresentationServices
{
    public static class ECPresentationServicesNamespace
    {
    }
}
