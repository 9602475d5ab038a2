// Stand-in for the EC framework: part 016 imports the namespace Bentley.ECObjects.Validation; this type only makes the namespace exist.
namespace Bentley.ECObjects.Validation
{
    public static class ValidationNamespace
    {
    }
}
