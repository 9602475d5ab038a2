// Stand-in for the host program: the number of a line style; 0 to 7 are the standard styles.
namespace Bentley.Internal.MicroStation
{
    public enum LineStyleID
    {
        Solid = 0,
        InvalidStyle = 0x7ffffff0,
        StyleByCell = 0x7ffffffe,
        StyleByLevel = 0x7fffffff,
    }
}
