// Stand-in for the print API: asks subscribers whether a print definition made from a source file is kept.
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public delegate bool PreInitializePrintDefinitionDelegate (IPrintDefinition printDefinition, FileSpec sourceFspec);
}
