// Stand-in for the Janus controls: the items of a combo, kept in the underlying ComboBox's list.
using System.Windows.Forms;

namespace Janus.Windows.EditControls
{
    public class UIComboBoxItemCollection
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

        public void Clear ()
        {
            items.Clear ();
        }
    }
}
