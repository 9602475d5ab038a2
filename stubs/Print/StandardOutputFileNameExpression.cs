// Stand-in for the print API: the standard expressions that name a print definition's output file.
namespace Bentley.MicroStation.Print
{
    public enum StandardOutputFileNameExpression
    {
        None = 0,
        DocumentAndModelEnvironment = 1,
    }
}
