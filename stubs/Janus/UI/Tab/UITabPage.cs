// Stand-in for the Janus controls: a tab page, on a TabPage; a page whose tab is not visible leaves the tab strip.
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public class UITabPage : TabPage
    {
        private bool tabVisible = true;

        internal UITab Tab;

        // The page's position among its tab control's pages, hidden ones included.
        public int Index
        {
            get { return Tab == null ? -1 : Tab.TabPages.IndexOf (this); }
        }

        public string Key { get; set; }

        /// <summary>Selecting a page makes it the tab control's current page.</summary>
        public bool Selected
        {
            get { return Tab != null && Tab.SelectedTab == this; }
            set
            {
                if (value && Tab != null)
                    Tab.SelectedTab = this;
            }
        }

        public bool TabVisible
        {
            get { return tabVisible; }
            set
            {
                tabVisible = value;
                if (Tab != null)
                    Tab.ShowPages ();
            }
        }
    }
}
