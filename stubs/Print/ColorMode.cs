// Stand-in for the print API: the enum ColorMode; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum ColorMode
    {
        Bitmask = 0,
        Color = 1,
        Grayscale = 2,
        Monochrome = 3,
        TrueColor = 4,
        WhiteOnBlack = 5,
    }
}
