// Stand-in for the print API: the enum Units; it holds the spellings every version of the parts uses.
namespace Bentley.Print
{
    public enum Units
    {
        Centimeters = 0,
        DGN = 1,
        DPOINTS = 2,
        DPOINTS_SQUARED = 3,
        Decimeters = 4,
        Device = 5,
        Dots = 6,
        Feet = 7,
        Inch = 8,
        Inches = 9,
        MILLIMETERS = 10,
        Master = 11,
        Meters = 12,
        Millimeter = 13,
        Millimeters = 14,
        Mils = 15,
        Pixel = 16,
        Pixels = 17,
        Points = 18,
        TenthsOfMillimeters = 19,
        WorkingUnits = 20,
    }
}
