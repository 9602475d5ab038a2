// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by id.

namespace Bentley.MicroStation
{
    public enum IconType
    {
        UI = 0,
        CompressedResource = 1,
        Icon = 2,
        WinIcon = 3,
        CommandTable = 4,
        bitmap = 4,
        BMP = 4,
        Symbol = 5,
        Pcx = 6,
        Stream = 7,
        NULL_IMAGE = 8,
        Png = 9,
    }
}
