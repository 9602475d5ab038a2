// Stand-in for the Janus controls: a combo of text/value items, on a ComboBox. SelectedValue is the selected item's
// value.
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.EditControls
{
    public class UIComboBox : ComboBox
    {
        private ComboStyle comboStyle;

        public UIComboBox ()
        {
            Items = new UIComboBoxItemCollection (base.Items);
        }

        public new UIComboBoxItemCollection Items { get; private set; }

        public new UIComboBoxItem SelectedItem
        {
            get { return base.SelectedItem as UIComboBoxItem; }
            set { base.SelectedItem = value; }
        }

        public new object SelectedValue
        {
            get { return SelectedItem == null ? null : SelectedItem.Value; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    if (Equals (Items[i].Value, value))
                        SelectedIndex = i;
            }
        }

        public ComboStyle ComboStyle
        {
            get { return comboStyle; }
            set
            {
                comboStyle = value;
                DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public Janus.Windows.UI.BorderStyle BorderStyle { get; set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }
    }
}
