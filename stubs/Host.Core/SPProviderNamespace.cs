// Stand-in for the host program: part 017 imports the namespace Bentley.Ustn.SPProvider and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Ustn.SPProvider
{
    public static class SPProviderNamespace
    {
    }
}
