// Stand-in for the EC framework: part 016 imports the namespace Bentley.ECObjects.ValueProviders; this type only makes the namespace exist.
namespace Bentley.ECObjects.ValueProviders
{
    public static class ValueProvidersNamespace
    {
    }
}
