// Stand-in for the EC framework: part 016 imports the namespace Bentley.ECObjects.Utility; this type only makes the namespace exist.
namespace Bentley.ECObjects.Utility
{
    public static class UtilityNamespace
    {
    }
}
