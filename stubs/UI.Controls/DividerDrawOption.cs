// Stand-in for the UI control library: when an icon pop-up draws the line between its button and its arrow.
namespace Bentley.UI.Controls.WinForms
{
    public enum DividerDrawOption
    {
        WhenMouseOver = 0,
        AlwaysDraw = 1,
        NeverDraw = 2,
        OnMouseOverOrToggle = WhenMouseOver,
    }
}
