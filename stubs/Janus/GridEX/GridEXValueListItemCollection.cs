// Stand-in for the Janus controls: the value/text pairs of a combo or drop-down list column.
using System.Collections.Generic;

namespace Janus.Windows.GridEX
{
    public class GridEXValueListItemCollection : List<KeyValuePair<object, string>>
    {
        public void Add (object value, string text)
        {
            Add (new KeyValuePair<object, string> (value, text));
        }

        public void Add (GridEXValueListItem item)
        {
            Add (item.Value, item.Text);
        }

        /// <summary>The item of that value, or null when the list has no such value.</summary>
        public GridEXValueListItem this[object value]
        {
            get
            {
                foreach (KeyValuePair<object, string> item in this)
                    if (Equals (item.Key, value))
                        return new GridEXValueListItem (item.Key, item.Value);
                return null;
            }
        }

        /// <summary>The text shown for value, or null when the list has no such value.</summary>
        internal string GetText (object value)
        {
            GridEXValueListItem item = this[value];
            return item == null ? null : item.Text;
        }
    }
}
