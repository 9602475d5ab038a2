// Stand-in for the Janus controls: a tab page, on a TabPage; a page whose tab is not visible leaves the tab strip.
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public class UITabPage : TabPage
    {
        private bool tabVisible = true;

        internal UITab Tab;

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
