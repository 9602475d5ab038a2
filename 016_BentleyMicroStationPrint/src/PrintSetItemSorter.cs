namespace Bentley.MicroStation.Print
{
    using System.Collections.Generic;

    /// <summary>
    /// A comparer used to sort the set of print items in the print set
    /// </summary>
    internal class PrintSetItemSorter : IComparer<IPrintSetItem>
    {
        #region Methods
        #region IComparer<PrintSetItem> Members

        /// <summary>
        /// Compares two print set items for the purposes of sorting them into an order.
        /// </summary>
        /// <param name="item1">The first print set item to compare</param>
        /// <param name="item2">The second print set item to compare</param>
        /// <remarks>Implicit from the IComparer interface.
        /// Returns a number indicating if item1 is less than, equal to, or greater than item2.
        /// -1 = item1 is less than item2
        ///  0 = item1 is equal to item2
        ///  1 = item1 is greater than item2
        /// </remarks>
        public int Compare(IPrintSetItem item1, IPrintSetItem item2)
        {
            // Both items must implement IInternalPrintSetItem; any other IPrintSetItem makes these
            // casts throw InvalidCastException, and a null item throws NullReferenceException.
            int sortOrder1 = ((IInternalPrintSetItem)item1).SortOrder;
            int sortOrder2 = ((IInternalPrintSetItem)item2).SortOrder;

            // Items are compared only by SortOrder, so equal SortOrder values compare as equal and
            // their order is left to the sort algorithm.
            if (sortOrder1 == sortOrder2)
                return (0);

            // Comparing with less-than instead of subtracting keeps the result right even when the
            // difference of two Int32 values would overflow.
            if (sortOrder1 < sortOrder2)
                return (-1);

            return (1);
        }

        #endregion // IComparer<PrintSetItem> Members
        #endregion // Methods
    }
}
