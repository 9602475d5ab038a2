// Stand-in for the UI control library: part 017 imports the namespace Bentley.UI.Controls.WinForms.Docking and calls none
// of its members; this type only makes the namespace exist.
namespace Bentley.UI.Controls.WinForms.Docking
{
    public static class WinFormsDockingNamespace
    {
    }
}
