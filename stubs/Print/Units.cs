// Stand-in for the print API: the enum Units; it holds the spellings every version of the parts uses,
// each spelling of one unit with that unit's value (Enum.ToString gives Inches, Millimeters and Pixels).
namespace Bentley.Print
{
    public enum Units
    {
        Centimeters = 0,
        DGN = 1,
        DPOINTS = 2,
        DPOINTS_SQUARED = 3,
        Decimeters = 4,
        Dots = 6,
        Feet = 7,
        Inches = 9,
        Inch = Inches,
        Master = 11,
        Meters = 12,
        MILLIMETERS = 14,
        Millimeters = MILLIMETERS,
        Millimeter = MILLIMETERS,
        Mils = 15,
        Pixels = 17,
        Device = Pixels,
        Pixel = Pixels,
        Points = 18,
        TenthsOfMillimeters = 19,
        WorkingUnits = 20,
    }
}
