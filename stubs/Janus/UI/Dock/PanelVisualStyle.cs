// Stand-in for the Janus docking panels: the drawing style of panels.
namespace Janus.Windows.UI.Dock
{
    public enum PanelVisualStyle
    {
        Standard, English, Office2003, Office2007, Office2010, OfficeXP, OneNoteCell, OneNoteNotebook, VS2005, WhidbeyToolWindow
    }
}
