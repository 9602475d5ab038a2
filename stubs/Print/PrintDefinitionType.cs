// Stand-in for the print API: the enum PrintDefinitionType; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrintDefinitionType
    {
        CAD = 0,
        Cad = 1,
        CadD = 2,
        CadPlaceHolder = 3,
        CadPrintDefinition = 4,
        CadToClip = 5,
        DummyCad = 6,
        FP = 7,
        FPQ = 8,
        Folder = 9,
        KeyedViews = 10,
        Normal = 11,
        Query = 12,
        QueryDefinition = 13,
        QueryPrintDefinition = 14,
        Undefined = 15,
        Unknown = 16,
        pdtCadDefinition = 17,
    }
}
