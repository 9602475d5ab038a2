// Stand-in for the Janus controls: a selected row of the grid.
namespace Janus.Windows.GridEX
{
    public class GridEXSelectedItem
    {
        private readonly GridEXRow row;

        internal GridEXSelectedItem (GridEXRow row)
        {
            this.row = row;
        }

        public int Position
        {
            get { return row.Position; }
        }

        public GridEXRow GetRow ()
        {
            return row;
        }
    }
}
