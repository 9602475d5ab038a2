// Stand-in for the Janus controls: the selected rows of the grid, in row order. Adding a row position selects that
// row in the grid.
using System.Collections.ObjectModel;

namespace Janus.Windows.GridEX
{
    public class GridEXSelectedItemCollection : Collection<GridEXSelectedItem>
    {
        private GridEX grid;

        public GridEXSelectedItemCollection ()
        {
        }

        internal GridEXSelectedItemCollection (GridEX grid)
        {
            this.grid = grid;
        }

        /// <summary>Clearing the grid's collection clears the grid's selection.</summary>
        protected override void ClearItems ()
        {
            if (grid != null)
                grid.ClearSelection ();
            base.ClearItems ();
        }

        /// <summary>Selects the row at that position.</summary>
        public GridEXSelectedItem Add (int position)
        {
            GridEXRow row = grid == null ? null : grid.GetRow (position);
            if (row == null)
                return null;
            grid.SelectRow (position, true);
            GridEXSelectedItem item = new GridEXSelectedItem (row);
            Add (item);
            return item;
        }

        /// <summary>Removing an item of the grid's collection unselects its row.</summary>
        protected override void RemoveItem (int index)
        {
            if (grid != null)
                grid.SelectRow (this[index].Position, false);
            base.RemoveItem (index);
        }
    }
}
