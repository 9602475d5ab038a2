// Stand-in for the Janus controls: the drawing style of a tab control.
namespace Janus.Windows.UI.Tab
{
    public enum TabVisualStyle
    {
        Standard, Office2003, Office2007, Office2010, VS2005, OfficeXP, Visio2013
    }
}
