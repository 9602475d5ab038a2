// Stand-in for the Janus controls: a set of columns shown under one caption (a header over several columns).
using System.Collections.Generic;

namespace Janus.Windows.GridEX
{
    public class GridEXColumnSet
    {
        private readonly List<GridEXColumn> columns = new List<GridEXColumn> ();

        public string Key { get; set; }

        public string Caption { get; set; }

        public TextAlignment HeaderAlignment { get; set; }

        public int ColumnCount { get; set; }

        public int Width { get; set; }

        /// <summary>The set's columns in column order.</summary>
        public IList<GridEXColumn> Columns
        {
            get { return columns.AsReadOnly (); }
        }

        /// <summary>Places the column at (row, col) of the set.</summary>
        public void Add (GridEXColumn column, int row, int col)
        {
            columns.Insert (System.Math.Min (col, columns.Count), column);
        }
    }
}
