// Stand-in for the EC framework: the parts import the namespace Bentley.EC.ElementWrapperServices and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.EC.ElementWrapperServices
{
    public static class ECElementWrapperServicesNamespace
    {
    }
}
