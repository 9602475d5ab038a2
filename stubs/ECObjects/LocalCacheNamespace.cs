// Stand-in for the EC framework: part 017 imports the namespace Bentley.EC.Persistence.LocalCache and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.EC.Persistence.LocalCache
{
    public static class LocalCacheNamespace
    {
    }
}
