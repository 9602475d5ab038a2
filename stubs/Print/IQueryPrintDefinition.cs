// Stand-in for the print API: a print definition that stands for the results of a query.
using System.Collections.Generic;
namespace Bentley.MicroStation.Print
{
    public interface IQueryPrintDefinition : IPrintDefinition
    {
        string PrintStyleName { get; set; }
        string ModelName { get; set; }
        bool AssociatePrintStyle(IPrintStyle inputStyle);
        IPrintDefinition CreateDummyPrintDefinition(string masterModelName, string sheetName);
        IList<string> DGNFileModelNames { get; }
    }
}
