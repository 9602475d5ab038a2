// Stand-in for the host program's COM-style object model: how the lines of a text node are spaced.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdTextNodeLineSpacingType
    {
        msdTextNodeLineSpacingTypeExact = 0,
        msdTextNodeLineSpacingTypeAutomatic = 1,
        msdTextNodeLineSpacingTypeFromLineSpacing = 2,
        msdTextNodeLineSpacingTypeAtLeast = 3,
    }
}
