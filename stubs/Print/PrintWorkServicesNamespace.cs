// Stand-in for the print API: part 016 imports the namespace Bentley.Print.WorkServices; this type only makes the namespace exist.
namespace Bentley.Print.WorkServices
{
    public static class PrintWorkServicesNamespace
    {
    }
}
