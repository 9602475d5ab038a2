// Stand-in for the host program: the kind of an element colour.
namespace Bentley.Internal.MicroStation.Elements
{
    public enum ColorType
    {
        Unset = 0,
        Indexed = 1,
        Invalid = 2,
    }
}
