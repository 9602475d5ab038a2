// Stand-in for the Janus controls: how the selection shows when the grid has no focus.
namespace Janus.Windows.GridEX
{
    public enum HideSelection
    {
        Highlight, HighlightInactive, WhenUnfocused, WithoutFocus
    }
}
