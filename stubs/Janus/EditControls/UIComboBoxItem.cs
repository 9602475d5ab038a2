// Stand-in for the Janus controls: a combo item, a text shown for a value.
namespace Janus.Windows.EditControls
{
    public class UIComboBoxItem
    {
        private UIFormatStyle formatStyle;
        private object dataRow;

        public UIComboBoxItem ()
        {
        }

        public UIComboBoxItem (string text)
        {
            Text = text;
        }

        public UIComboBoxItem (string text, object value)
        {
            Text = text;
            Value = value;
        }

        // An item made from a value shows the value's text; the second argument is its image index. Callers pick
        // it with an object first argument, apart from (string text, object value).
        public UIComboBoxItem (object value, object imageIndex)
        {
            Value = value;
            Text = value == null ? null : value.ToString ();
            ImageIndex = System.Convert.ToInt32 (imageIndex);
        }

        public string Text { get; set; }

        public object Value { get; set; }

        // The item's bound object: the row of a bound combo's list, else the value it was added with.
        public object DataRow
        {
            get { return dataRow ?? Value; }
            set { dataRow = value; }
        }

        public UIFormatStyle FormatStyle
        {
            get { return formatStyle ?? (formatStyle = new UIFormatStyle ()); }
        }

        public bool IsSeparator { get; set; }

        public int ImageIndex { get; set; }

        public override string ToString ()
        {
            return Text;
        }
    }
}
