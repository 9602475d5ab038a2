// Stand-in for the Janus controls: the first day of the week in the drop-down calendar.
namespace Janus.Windows.CalendarCombo
{
    public enum CalendarDayOfWeek
    {
        Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Default
    }
}
