// Stand-in for the print API: the kind of a print definition; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrintDefinitionType
    {
        Undefined = 0,
        Unknown = 0,
        FP = 0,
        Cad = 1,
        CAD = 1,
        CadD = 1,
        CadPrintDefinition = 1,
        pdtCadDefinition = 1,
        Normal = 1,
        Query = 2,
        QueryDefinition = 2,
        QueryPrintDefinition = 2,
        FPQ = 2,
        Folder = 2,
        KeyedViews = 2,
        CadToClip = 1,
        DummyCad = 7,
        CadPlaceHolder = 7,
    }
}
