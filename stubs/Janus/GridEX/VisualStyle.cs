// Stand-in for the Janus controls: the drawing style of grids and edit boxes.
namespace Janus.Windows.GridEX
{
    public enum VisualStyle
    {
        Standard, Office2003, Office2007, Office2010, VS2005, OfficeXP, VisualStudio2010
    }
}
