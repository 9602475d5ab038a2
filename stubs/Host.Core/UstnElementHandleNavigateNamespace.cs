// Stand-in for the host program: part 008 imports the namespace Bentley.Ustn.UstnElementHandleNavigate and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Ustn.UstnElementHandleNavigate
{
    public static class UstnElementHandleNavigateNamespace
    {
    }
}
