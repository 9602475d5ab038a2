// Stand-in for the general library: part 016 imports the namespace Bentley.OSLegacy; this type only makes the namespace exist.
namespace Bentley.OSLegacy
{
    public static class OSLegacyNamespace
    {
    }
}
