using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace PrintOrganizer
    {
    /// <summary>
    /// Comparer event class for Compare() subitems
    /// </summary>
    internal sealed class ListViewCompareItemsEventArgs : EventArgs
        {
        public readonly int ColumnIndex;    // index of the column being clicked to initiate the sort
        public readonly ListViewItem Item1;             // item to compare
        public readonly ListViewItem Item2;             // item to compare

        private int m_result;       // for returning the sort result
        private bool m_handled;     // indicates whether the subitem compare has been taken care of

        /// <summary>
        /// Comparer constructor
        /// </summary>
        /// <param name="columnIndex">index of the column being clicked to initiate the sort</param>
        /// <param name="item1">item to compare</param>
        /// <param name="item2">item to compare</param>
        public ListViewCompareItemsEventArgs(int columnIndex, ListViewItem item1, ListViewItem item2)
            {
            ColumnIndex = columnIndex;
            Item1 = item1;
            Item2 = item2;
            m_result = 0;
            m_handled = false;
            }

        /// <summary>
        /// Compare() sub item sorting result. 
        /// </summary>
        public int Result
            {
            get {return m_result;}
            set {m_result = value;}
            }

        /// <summary>
        /// Compare() property value indicates whether Compare() event handler has taken care of subitem.
        /// </summary>
        /// <value>
        /// <c>true</c> if handled; otherwise, <c>false</c>.
        /// </value>
        public bool Handled
            {
            get {return m_handled;}
            set {m_handled = value;}
            }
        }
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    internal sealed class ListViewItemsComparer : IComparer
        {
        /// <summary>
        /// Compare event for each ListViewItem to be sorted
        /// </summary>
        public delegate void CompareHandler(object comparer, ListViewCompareItemsEventArgs e);
        /// <summary>
        /// A subscriber can take over a comparison by setting Handled and Result. Result is still
        /// negated for Descending and ignored for None.
        /// </summary>
        public event CompareHandler CompareItemsEvent;

        private ListView m_listview;
        private int m_columnToSort;
        private SortOrder m_sortOrder;
        /// <summary>
        /// Default comparisons use culture-sensitive ordering of the subitem text under the current
        /// culture.
        /// </summary>
        private Comparer m_comparer;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        /// <param name="listview">The listview to which items are being added</param>
        public ListViewItemsComparer (ListView listview)
            {
            m_listview = listview;
            m_columnToSort = 0;
            // With order None, Compare returns 0 for every pair until a caller sets Ascending or
            // Descending.
            m_sortOrder = SortOrder.None;
            m_comparer = new Comparer(CultureInfo.CurrentCulture);
            }

        /// <summary>
        /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        /// </summary>
        /// <value>The sort column.</value>
        public int SortColumn
            {
            set
                {
                m_columnToSort = value;
                }
            get
                {
                return m_columnToSort;
                }
            }

        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        /// <value>The sort order.</value>
        public SortOrder SortingOrder
            {
            set
                {
                m_sortOrder = value;
                }
            get
                {
                return m_sortOrder;
                }
            }

        /// <summary>
        /// Perform Compare() sort on two ListViewItems
        /// </summary>
        /// <param name="obj1">ListViewItem to compare</param>
        /// <param name="obj2">ListViewItem to compare</param>
        /// <returns>-1 or 0 or 1</returns>
        public int Compare(object obj1, object obj2)
            {
            // Every item must have a subitem at SortColumn. Otherwise the default comparison
            // throws. In ApplyPrintStyleDialog each item has the name plus one file-name subitem,
            // so columns 0 and 1 are valid.
            int result = 0;
            ListViewItem item1 = (ListViewItem)obj1;
            ListViewItem item2 = (ListViewItem)obj2;
            bool doDefaultCompare = true;

            if (CompareItemsEvent != null)
                {
                ListViewCompareItemsEventArgs e = new ListViewCompareItemsEventArgs(m_columnToSort, item1, item2);
                CompareItemsEvent(this, e); 
                result = e.Result;
                // When no handler sets Handled, Result is discarded and overwritten by the default
                // comparison.
                doDefaultCompare = !e.Handled;
                }
            if( doDefaultCompare ) 
                result = m_comparer.Compare(item1.SubItems[m_columnToSort].Text, item2.SubItems[m_columnToSort].Text);

            // Ascending returns the result unchanged and Descending negates it. None treats all
            // items as equal.
            if (m_sortOrder == SortOrder.Ascending)
                {
                return result;
                }
            else
                {
                if (m_sortOrder == SortOrder.Descending)
                    return (-result);
                else
                    return 0;
                }
            }
        }
    }
