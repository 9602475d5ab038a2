// Stand-in for the Janus controls: the month calendar a calendar combo drops down, on a MonthCalendar.
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
    public class DropDownCalendar : MonthCalendar
    {
        public DayOfWeekAbbreviation DayOfWeekAbbreviation { get; set; }

        public new CalendarDayOfWeek FirstDayOfWeek
        {
            get { return base.FirstDayOfWeek == Day.Default ? CalendarDayOfWeek.Default : (CalendarDayOfWeek)(((int)base.FirstDayOfWeek + 1) % 7); }
            set { base.FirstDayOfWeek = value == CalendarDayOfWeek.Default ? Day.Default : (Day)(((int)value + 6) % 7); }
        }

        public string HeaderFormat { get; set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }

        public bool WeekNumbers
        {
            get { return ShowWeekNumbers; }
            set { ShowWeekNumbers = value; }
        }

        public CalendarWeekRule WeekRule { get; set; }
    }
}
