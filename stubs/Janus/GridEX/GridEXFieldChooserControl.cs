// Stand-in for the Janus controls: the list of a grid's hidden columns; checking one shows it in the grid.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public class GridEXFieldChooserControl : CheckedListBox
    {
        private GridEX grid;

        public GridEXFieldChooserControl ()
        {
            CheckOnClick = true;
        }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public GridEX GridEX
        {
            get { return grid; }
            set
            {
                grid = value;
                Items.Clear ();
                if (grid != null)
                    foreach (GridEXColumn column in grid.RootTable.Columns)
                        if (column.ShowInFieldChooser)
                            Items.Add (column.Key, column.Visible);
            }
        }

        protected override void OnItemCheck (ItemCheckEventArgs ice)
        {
            if (grid != null)
                grid.RootTable.Columns[Convert.ToString (Items[ice.Index])].Visible = ice.NewValue == CheckState.Checked;
            base.OnItemCheck (ice);
        }
    }
}
