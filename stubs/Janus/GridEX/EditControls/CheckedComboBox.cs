// Stand-in for the Janus controls: a drop-down list of checkable items (the items of a bound list, one per row of its
// drop-down grid); CheckedItems are the checked items, CheckedValues their values (the DropDownValueMember property),
// null when none is checked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
    public class CheckedComboBox : UserControl
    {
        private readonly CheckedListBox list = new CheckedListBox ();

        public CheckedComboBox ()
        {
            list.Dock = DockStyle.Fill;
            list.CheckOnClick = true;
            Controls.Add (list);
            DropDownList = new GridEX ();
        }

        public new BorderStyle BorderStyle { get; set; }

        public ComboStyle ComboStyle { get; set; }

        public GridEXLayout DesignTimeLayout { get; set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }

        public bool SaveSettings { get; set; }

        public string ValuesDataMember { get; set; }

        public string DropDownValueMember { get; set; }

        public string DropDownDisplayMember { get; set; }

        /// <summary>The grid of the drop-down: its columns are the items' properties.</summary>
        public GridEX DropDownList { get; private set; }

        public void SetDataBinding (object source, string member)
        {
            DropDownList.SetDataBinding (source, member);
            list.Items.Clear ();
            IList items = ListBindingHelper.GetList (source, member) as IList;
            if (items != null)
                foreach (object item in items)
                    list.Items.Add (new Entry (item, Read (item, DropDownDisplayMember)));
        }

        public void RetrieveStructure ()
        {
            DropDownList.RetrieveStructure ();
        }

        public object[] CheckedItems
        {
            get { return list.CheckedItems.Cast<Entry> ().Select (e => e.Item).ToArray (); }
            set
            {
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked (i, value != null && value.Contains (((Entry) list.Items[i]).Item));
            }
        }

        public object[] CheckedValues
        {
            get
            {
                object[] values = CheckedItems.Select (item => Read (item, DropDownValueMember)).ToArray ();
                return values.Length == 0 ? null : values;
            }
        }

        private static object Read (object item, string member)
        {
            if (item == null || string.IsNullOrEmpty (member))
                return item;
            PropertyDescriptor property = TypeDescriptor.GetProperties (item).Find (member, true);
            return property == null ? item : property.GetValue (item);
        }

        private class Entry
        {
            public Entry (object item, object text)
            {
                Item = item;
                Text = Convert.ToString (text);
            }

            public object Item { get; private set; }

            public string Text { get; private set; }

            public override string ToString ()
            {
                return Text;
            }
        }
    }
}
