// Stand-in for the UI control library: part 008 imports the namespace Bentley.UI.WinForms and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.UI.WinForms
{
    public static class UIWinFormsNamespace
    {
    }
}
