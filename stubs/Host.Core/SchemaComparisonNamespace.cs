// Stand-in for the host program: part 016 imports the namespace Bentley.Internal.MicroStation.SchemaComparison; this type only makes the namespace exist.
namespace Bentley.Internal.MicroStation.SchemaComparison
{
    public static class SchemaComparisonNamespace
    {
    }
}
