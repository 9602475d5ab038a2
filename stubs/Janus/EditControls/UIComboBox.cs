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

        public event System.EventHandler SelectedItemChanged;

        protected override void OnSelectedIndexChanged (System.EventArgs e)
        {
            base.OnSelectedIndexChanged (e);
            if (SelectedItemChanged != null)
                SelectedItemChanged (this, e);
        }

        // Completes the typed text from the items.
        public bool AutoComplete
        {
            get { return AutoCompleteMode != AutoCompleteMode.None; }
            set
            {
                AutoCompleteMode = value ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
                AutoCompleteSource = AutoCompleteSource.ListItems;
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

        /// <summary>When set, the selection cannot be changed by the user (the list does not open, keys are ignored).</summary>
        public bool ReadOnly { get; set; }

        /// <summary>Raised before the list opens; cancelling it keeps the list closed.</summary>
        public event System.ComponentModel.CancelEventHandler DroppingDown;

        protected override void OnDropDown (System.EventArgs e)
        {
            System.ComponentModel.CancelEventArgs dropping = new System.ComponentModel.CancelEventArgs (ReadOnly);
            if (DroppingDown != null)
                DroppingDown (this, dropping);
            if (dropping.Cancel)
            {
                BeginInvoke ((MethodInvoker) delegate { DroppedDown = false; });
                return;
            }
            base.OnDropDown (e);
        }

        protected override void OnKeyDown (KeyEventArgs e)
        {
            if (ReadOnly)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown (e);
        }

        public Janus.Windows.UI.BorderStyle BorderStyle { get; set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public System.Drawing.Color OfficeCustomColor { get; set; }

        // Images the items show by their ImageIndex.
        public ImageList ImageList { get; set; }

        public VisualStyle VisualStyle { get; set; }
    }
}
