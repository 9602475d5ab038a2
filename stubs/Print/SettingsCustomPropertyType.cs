// Stand-in for the print API: the enum SettingsCustomPropertyType.
namespace Bentley.MicroStation.Print
{
    public enum SettingsCustomPropertyType
    {
        NameValue = 0,
        ColorIndex = 1,
        Literal = 2,
        SystemVariable = 3,
        Set = NameValue,
        Remove = 4,
    }
}
