// Stand-in for the UI control library: when an icon toggle draws its border.
namespace Bentley.UI.Controls.WinForms
{
    public enum BorderDrawOption
    {
        AllBorders = 0,
        EmbellishmentOnly = 1,
        WhenMouseOver = 2,
        OnMouseEnter = WhenMouseOver,
        MouseTracking = WhenMouseOver,
        /// <summary>The background is filled (hover, pressed, checked) only when needed, with no border.</summary>
        FilleDrawnIfNecessary = 3,
        OnMouseOverOrToggle = WhenMouseOver,
        Checked = 4,
    }
}
