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

        private object dataSource;
        private string displayMember = "", valueMember = "";

        // Bound to a list: each of its objects is an item, its DisplayMember the item's text, its ValueMember the
        // item's value and the object itself the item's DataRow; the first is selected, as a bound combo does.
        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Bind (); }
        }

        public new string DisplayMember
        {
            get { return displayMember; }
            set { displayMember = value ?? ""; Bind (); }
        }

        public new string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value ?? ""; Bind (); }
        }

        private void Bind ()
        {
            Items.Clear ();
            System.Collections.IEnumerable rows = dataSource is System.ComponentModel.IListSource ? ((System.ComponentModel.IListSource) dataSource).GetList () : dataSource as System.Collections.IEnumerable;
            if (null == rows)
                return;
            foreach (object row in rows)
            {
                object text = Member (row, displayMember);
                Items.Add (new UIComboBoxItem (null == text ? null : text.ToString (), Member (row, valueMember)) { DataRow = row });
            }
            if (Items.Count > 0)
                SelectedIndex = 0;
        }

        private static object Member (object row, string name)
        {
            System.ComponentModel.PropertyDescriptor property = string.IsNullOrEmpty (name) ? null : System.ComponentModel.TypeDescriptor.GetProperties (row).Find (name, true);
            return null == property ? row : property.GetValue (row);
        }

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
