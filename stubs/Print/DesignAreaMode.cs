// Stand-in for the print API: the enum DesignAreaMode; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum DesignAreaMode
    {
        Clip = 0,
        Drawing = 1,
        Fence = 2,
        Full = 3,
        Sheet = 4,
        View = 5,
    }
}
