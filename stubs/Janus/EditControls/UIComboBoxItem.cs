// Stand-in for the Janus controls: a combo item, a text shown for a value.
namespace Janus.Windows.EditControls
{
    public class UIComboBoxItem
    {
        public UIComboBoxItem (string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString ()
        {
            return Text;
        }
    }
}
