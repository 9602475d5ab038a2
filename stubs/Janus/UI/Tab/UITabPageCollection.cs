// Stand-in for the Janus controls: the pages of a tab control, hidden ones included.
using System.Collections.Generic;

namespace Janus.Windows.UI.Tab
{
    public class UITabPageCollection
    {
        private readonly List<UITabPage> pages = new List<UITabPage> ();
        private readonly UITab tab;

        internal UITabPageCollection (UITab tab)
        {
            this.tab = tab;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public UITabPage this[int index]
        {
            get { return pages[index]; }
        }

        public UITabPage this[string key]
        {
            get { return pages.Find (p => p.Key == key); }
        }

        public void Remove (UITabPage page)
        {
            pages.Remove (page);
            page.Tab = null;
            tab.ShowPages ();
        }

        public void Add (UITabPage page)
        {
            page.Tab = tab;
            pages.Add (page);
            tab.ShowPages ();
        }

        public void AddRange (UITabPage[] range)
        {
            foreach (UITabPage page in range)
                Add (page);
        }

        public int IndexOf (UITabPage page)
        {
            return pages.IndexOf (page);
        }

        internal IEnumerable<UITabPage> All
        {
            get { return pages; }
        }
    }
}
