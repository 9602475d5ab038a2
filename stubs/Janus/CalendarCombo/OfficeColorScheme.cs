// Stand-in for the Janus controls: the colour scheme of the calendar combo and its drop-down calendar.
namespace Janus.Windows.CalendarCombo
{
    public enum OfficeColorScheme
    {
        Blue, Silver, Black, Gray, DarkGray, Olive, Wheat, Custom, Managed, Office2003, Office2007,
        Managed_Custom
    }
}
