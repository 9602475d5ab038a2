// Stand-in for the print API: part 016 imports the namespace Bentley.MicroStation.PrintFoundation; this type only makes the namespace exist.
namespace Bentley.MicroStation.PrintFoundation
{
    public static class PrintFoundationNamespace
    {
    }
}
