// Stand-in for the host program: the parts import the namespace Bentley.Ustn.ExceptionHandling and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.Ustn.ExceptionHandling
{
    public static class UstnExceptionHandlingNamespace
    {
    }
}
