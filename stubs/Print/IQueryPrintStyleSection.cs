// Stand-in for the print API: interface IQueryPrintStyleSection (the members the parts call).
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IQueryPrintStyleSection : IPrintStyleSection
    {
        IList<SettingsCustomProperty> CustomProperties { get; }
        bool IsCustomPropertiesDefined { get; set; }
        string ModelName { get; set; }
        bool IsModelNameDefined { get; set; }
        string PrintStyleName { get; set; }
        bool IsPrintStyleNameDefined { get; set; }
    }
}
