// Stand-in for the host program: part 008 imports the namespace Bentley.Interop.DesignExplorer.DomainObjects and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Interop.DesignExplorer.DomainObjects
{
    public static class InteropDomainObjectsNamespace
    {
    }
}
