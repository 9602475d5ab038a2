// Stand-in for the print API: the kind of a print style; a style of a lower kind gives way to one of a higher
// kind when styles are merged.
namespace Bentley.MicroStation.Print
{
    public enum PrintStyleType
    {
        Simple = 0,
        Printer = 1,
        Saved = 2,
        RuleSet = 3,
        psModelAttributes = 4,
        BatchPrintStyle = 5,
        Execution = 6,
    }
}
