// Stand-in for the Janus controls: a tab control, on a TabControl, showing the pages whose tab is visible.
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public class UITab : TabControl, ISupportInitialize
    {
        public UITab ()
        {
            TabPages = new UITabPageCollection (this);
        }

        public new UITabPageCollection TabPages { get; private set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public TabVisualStyle VisualStyle { get; set; }

        internal void ShowPages ()
        {
            base.TabPages.Clear ();
            foreach (UITabPage page in TabPages.All)
                if (page.TabVisible)
                    base.TabPages.Add (page);
        }

        public void BeginInit ()
        {
        }

        public void EndInit ()
        {
        }
    }
}
