// Stand-in for the Janus controls: how the drop-down calendar abbreviates the day names.
namespace Janus.Windows.CalendarCombo
{
    public enum DayOfWeekAbbreviation
    {
        Default, FirstLetter, FirstTwoLetters, Short, Full
    }
}
