// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.Properties and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjects.Properties
{
    public static class ECPropertiesNamespace
    {
    }
}
