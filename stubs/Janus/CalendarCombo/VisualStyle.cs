// Stand-in for the Janus controls: the drawing style of the calendar combo and its drop-down calendar.
namespace Janus.Windows.CalendarCombo
{
    public enum VisualStyle
    {
        Standard, OfficeXP, Office2003, Office2007, Office2010, English
    }
}
