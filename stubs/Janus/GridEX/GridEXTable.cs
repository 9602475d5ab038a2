// Stand-in for the Janus controls: the grid's table, holding its columns.
namespace Janus.Windows.GridEX
{
    public class GridEXTable
    {
        internal GridEXTable (GridEX grid)
        {
            GridEX = grid;
            Columns = new GridEXColumnCollection (this);
        }

        public GridEX GridEX { get; private set; }

        public GridEXColumnCollection Columns { get; private set; }

        internal void Changed ()
        {
            if (GridEX != null)
                GridEX.LayoutColumns ();
        }
    }
}
