// Stand-in for the Janus controls: a date combo with a drop-down calendar, on a DateTimePicker.
using System;
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
    public class CalendarCombo : DateTimePicker
    {
        private readonly DropDownCalendar dropDownCalendar = new DropDownCalendar();
        private bool readOnly;
        private DateTime? outOfRange;

        // The combo shows the date in the short format by default (the picker's own default, the long one, does
        // not fit the combo's width).
        public CalendarCombo()
        {
            Format = DateTimePickerFormat.Short;
        }

        // The combo takes any date (the default one clears it); the picker holds only those within its range.
        public new DateTime Value
        {
            get { return outOfRange ?? base.Value; }
            set
            {
                outOfRange = value < MinDate || value > MaxDate ? value : null;
                if (null == outOfRange)
                    base.Value = value;
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            outOfRange = null;
            base.OnValueChanged(e);
        }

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
