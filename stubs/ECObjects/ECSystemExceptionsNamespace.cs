// Stand-in for the EC framework: the parts import the namespace Bentley.ECSystem.Exceptions and call none of its
// members here; this type only makes the namespace exist.
namespace Bentley.ECSystem.Exceptions
{
    public static class ECSystemExceptionsNamespace
    {
    }
}
