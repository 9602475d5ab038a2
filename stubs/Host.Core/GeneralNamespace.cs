// Stand-in for the host program: parts import the namespace Bentley.MicroStation.General and call none of its
// members here; this type only makes the namespace exist.
namespace Bentley.MicroStation.General
{
    public static class GeneralNamespace
    {
    }
}
