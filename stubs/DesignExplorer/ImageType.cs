// Stand-in for the UI control library (design-explorer framework's tree): which image of a node is asked for.
namespace Bentley.UI.Controls.WinForms
{
    public enum ImageType
    {
        Normal = 0,
        Selected = 1,
    }
}
