// Stand-in for the host program: part 016 imports the namespace Bentley.Internal.MicroStation.SchemaMerging; this type only makes the namespace exist.
namespace Bentley.Internal.MicroStation.SchemaMerging
{
    public static class SchemaMergingNamespace
    {
    }
}
