// Stand-in for the host program: part 017 imports the namespace BentleyECFields and calls none of its members here; this type only
// makes the namespace exist.
namespace BentleyECFields
{
    public static class BentleyECFieldsNamespace
    {
    }
}
