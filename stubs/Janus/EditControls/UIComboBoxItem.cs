// Stand-in for the Janus controls: a combo item, a text shown for a value.
namespace Janus.Windows.EditControls
{
    public class UIComboBoxItem
    {
        private UIFormatStyle formatStyle;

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

        public UIComboBoxItem (object text, object value)
        {
            Text = text == null ? null : text.ToString ();
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        // The item's bound object: the value it was added with.
        public object DataRow
        {
            get { return Value; }
            set { Value = value; }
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
