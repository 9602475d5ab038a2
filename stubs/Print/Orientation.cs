// Stand-in for the print API: the enum Orientation; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum Orientation
    {
        Landscape = 0,
        Portrait = 1,
    }
}
