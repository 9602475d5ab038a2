// Stand-in for the EC object framework: how a schema's version must match the one asked for.
namespace Bentley.ECObjects.Schema
{
    public enum SchemaMatchType
    {
        Identical = 0,
        Exact = 1,
        LatestCompatible = 2,
        Latest = 3,
        LatestWriteable = 4,
    }
}
