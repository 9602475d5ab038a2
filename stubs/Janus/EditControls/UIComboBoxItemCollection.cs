// Stand-in for the Janus controls: the items of a combo, kept in the underlying ComboBox's list.
using System.Collections;
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
    public class UIComboBoxItemCollection : IEnumerable
    {
        private readonly ComboBox.ObjectCollection items;

        internal UIComboBoxItemCollection (ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public UIComboBoxItem this[int index]
        {
            get { return (UIComboBoxItem) items[index]; }
        }

        public UIComboBoxItem Add (string text, object value)
        {
            UIComboBoxItem item = new UIComboBoxItem (text, value);
            items.Add (item);
            return item;
        }

        // A text alone is an item whose value is that text.
        public UIComboBoxItem Add (string text)
        {
            return Add (text, text);
        }

        public UIComboBoxItem Add (UIComboBoxItem item)
        {
            items.Add (item);
            return item;
        }

        public void AddRange (UIComboBoxItem[] range)
        {
            foreach (UIComboBoxItem item in range)
                items.Add (item);
        }

        public void Remove (UIComboBoxItem item)
        {
            items.Remove (item);
        }

        public void RemoveAt (int index)
        {
            items.RemoveAt (index);
        }

        public IEnumerator GetEnumerator ()
        {
            return items.GetEnumerator ();
        }

        public void Clear ()
        {
            items.Clear ();
        }
    }
}
