// Stand-in for the Janus controls: a table's columns, found by key, by index or by their place on screen.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Janus.Windows.GridEX
{
    public class GridEXColumnCollection : IEnumerable
    {
        private readonly List<GridEXColumn> columns = new List<GridEXColumn> ();
        private readonly GridEXTable table;

        internal GridEXColumnCollection (GridEXTable table)
        {
            this.table = table;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public GridEXColumn this[int index]
        {
            get { return columns[index]; }
        }

        /// <summary>The column of that key, or null.</summary>
        public GridEXColumn this[string key]
        {
            get { return columns.FirstOrDefault (c => c.Key == key); }
        }

        /// <summary>Adds the column at the last place on screen.</summary>
        public GridEXColumn Add (GridEXColumn column)
        {
            column.Table = table;
            column.position = columns.Count;
            columns.Add (column);
            table.Changed ();
            return column;
        }

        public GridEXColumn Add (string key)
        {
            return Add (new GridEXColumn (key));
        }

        public void Clear ()
        {
            foreach (GridEXColumn column in columns)
                column.Table = null;
            columns.Clear ();
            table.Changed ();
        }

        /// <summary>Inserts the column at the index; it takes that place on screen, the later ones move right.</summary>
        public void Insert (int index, GridEXColumn column)
        {
            column.Table = table;
            foreach (GridEXColumn other in columns)
                if (other.position >= index)
                    other.position++;
            column.position = index;
            columns.Insert (index, column);
            table.Changed ();
        }

        public void RemoveAt (int index)
        {
            GridEXColumn column = columns[index];
            foreach (GridEXColumn other in columns)
                if (other.position > column.position)
                    other.position--;
            column.Table = null;
            columns.RemoveAt (index);
            table.Changed ();
        }

        public int IndexOf (GridEXColumn column)
        {
            return columns.IndexOf (column);
        }

        public GridEXColumn GetColumnInPosition (int position)
        {
            return columns.FirstOrDefault (c => c.position == position);
        }

        internal List<GridEXColumn> InPositionOrder ()
        {
            return columns.OrderBy (c => c.position).ToList ();
        }

        internal void Move (GridEXColumn column, int position)
        {
            List<GridEXColumn> order = InPositionOrder ();
            order.Remove (column);
            order.Insert (System.Math.Max (0, System.Math.Min (position, order.Count)), column);
            for (int i = 0; i < order.Count; i++)
                order[i].position = i;
            table.Changed ();
        }

        public IEnumerator GetEnumerator ()
        {
            return columns.ToList ().GetEnumerator ();
        }
    }
}
