// Stand-in for the print API: where a printer's output goes; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum Destination
    {
        System = 0,
        Printer = 0,
        Device = 0,
        File = 1,
        File_Metafile = 2,
        PrintManager = 3,
        Preview = 4,
        Screen = 5,
    }
}
