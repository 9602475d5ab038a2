// Stand-in for the print API: the standard expressions that name a print definition.
namespace Bentley.MicroStation.Print
{
    public enum StandardPrintDefNameExpression
    {
        None = 0,
        DocumentAndModel = 1,
    }
}
