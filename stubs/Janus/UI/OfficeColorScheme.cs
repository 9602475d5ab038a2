// Stand-in for the Janus controls: the colour scheme of buttons, check boxes, combos and tabs.
namespace Janus.Windows.UI
{
    public enum OfficeColorScheme
    {
        Blue, Silver, Black, Gray, Olive, Custom, Managed, Office2003, Office2007,
        Default, DarkGray, System, ExecutableBlue, Managed2010, Metallic, Office2007_Silver, Wheat, Standard, VistaGlass,
        Managed_Custom,
        Orange
    }
}
