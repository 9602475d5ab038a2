// Stand-in for the Janus controls: the colour scheme of grids and edit boxes.
namespace Janus.Windows.GridEX
{
    public enum OfficeColorScheme
    {
        Blue, Silver, Black, Gray, Custom, Managed, Office2003, Office2007, VisualStudio2005, Olive, System, Metallic, Standard, DarkGray, Office2007_Silver, VistaGlass, Wheat, Default, ExecutableBlue
    }
}
