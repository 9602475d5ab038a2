// Stand-in for the Janus controls: the column sets of a table.
using System.Collections.ObjectModel;

namespace Janus.Windows.GridEX
{
    public class GridEXColumnSetCollection : Collection<GridEXColumnSet>
    {
        /// <summary>Adds a new, empty column set and returns it.</summary>
        public GridEXColumnSet Add ()
        {
            GridEXColumnSet set = new GridEXColumnSet ();
            set.Key = "ColumnSet" + Count;
            Add (set);
            return set;
        }
    }
}
