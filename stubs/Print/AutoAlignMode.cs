// Stand-in for the print API: the enum AutoAlignMode; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum AutoAlignMode
    {
        AlignX = 0,
        BottomLeft = 1,
        Horizontal = 2,
        HorizontalLandscape = 3,
        None = 4,
        TopLeft = 5,
        Vertical = 6,
        VerticalPortrait = 7,
    }
}
