// Stand-in for the print API: a print definition that stands for the results of a query.
namespace Bentley.MicroStation.Print
{
    public interface IQueryPrintDefinition : IPrintDefinition
    {
        string PrintStyleName { get; set; }
        string ModelName { get; set; }
    }
}
