// Stand-in for the UI control library: how an icon control is drawn: as a tool (flat until the mouse is over it) or
// as a button.
namespace Bentley.UI.Controls.WinForms
{
    public enum PresentationMode
    {
        Tool = 0,
        Button = 1,
    }
}
