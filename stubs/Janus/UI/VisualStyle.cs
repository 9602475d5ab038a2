// Stand-in for the Janus controls: the drawing style of buttons, check boxes and combos.
namespace Janus.Windows.UI
{
    public enum VisualStyle
    {
        Standard, OfficeXP, Office2003, Office2007, Office2010, VS2005,
        WindowsXP, VS2008, VisualStudio2010, Visio2013
    }
}
