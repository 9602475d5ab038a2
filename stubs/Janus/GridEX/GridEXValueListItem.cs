// Stand-in for the Janus controls: one value of a column's value list and the text shown for it.
namespace Janus.Windows.GridEX
{
    public class GridEXValueListItem
    {
        public GridEXValueListItem ()
        {
        }

        public GridEXValueListItem (object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; set; }

        public string Text { get; set; }
    }
}
