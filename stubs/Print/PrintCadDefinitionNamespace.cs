// Stand-in for the print API: part 016 imports the namespace Bentley.MicroStation.PrintCadDefinition; this type only makes the namespace exist.
namespace Bentley.MicroStation.PrintCadDefinition
{
    public static class PrintCadDefinitionNamespace
    {
    }
}
