// Stand-in for the print API: part 016 imports the namespace Bentley.Print.Resources; this type only makes the namespace exist.
namespace Bentley.Print.Resources
{
    public static class PrintResourcesNamespace
    {
    }
}
