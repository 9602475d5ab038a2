// Stand-in for the Janus controls: a date combo with a drop-down calendar, on a DateTimePicker.
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
    public class CalendarCombo : DateTimePicker
    {
        private readonly DropDownCalendar dropDownCalendar = new DropDownCalendar();
        private bool readOnly;

        public DropDownCalendar DropDownCalendar
        {
            get { return dropDownCalendar; }
        }

        public new BorderStyle BorderStyle { get; set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }

        // A read-only combo shows its date but takes no input.
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                Enabled = !value;
            }
        }
    }
}
