// Stand-in for the host program: parts import the namespace Bentley.Internal.MicroStation.WinForms and call none
// of its members here; this type only makes the namespace exist.
namespace Bentley.Internal.MicroStation.WinForms
{
    public static class InternalWinFormsNamespace
    {
    }
}
