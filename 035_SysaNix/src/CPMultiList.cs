/*
 * Extends List<T> with a copy constructor and in-place swapping of two items by index.
 */
using System.Collections.Generic;

namespace SysaNix   //Common Project Basic Namespace
{
    public class CPMultiList<T> : List<T>
    {
        public CPMultiList() : base() { }               //Base constructor

        public CPMultiList(CPMultiList<T> multiList)    //Copy Constructor
        {
            // Capacity is set once so the adds below never regrow, and reference-type items end up
            // shared with the source list.
            Capacity = multiList.Count;
            foreach (T entity in multiList)
                Add(entity);
        }
        public void Pack()
        {

        }

        public void Swap(int first, int second)
        {
            // An index outside the list makes the List indexer throw.
            T temp = base[first];
            base[first] = base[second];
            base[second] = temp;
        }
    }
}
