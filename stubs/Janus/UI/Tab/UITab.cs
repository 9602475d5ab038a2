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

        public event TabEventHandler SelectedTabChanged;

        public event TabCancelEventHandler ChangingSelectedTab;

        public bool UseThemes { get; set; }

        public PageBorder PageBorder { get; set; }

        public System.Drawing.Color FlatBorderColor { get; set; }

        public TabsStateStyles TabsStateStyles { get; } = new TabsStateStyles ();

        private bool showTabs = true;

        /// <summary>
        /// Without tabs only the selected page shows (the strip is squeezed out of sight).
        /// </summary>
        public bool ShowTabs
        {
            get { return showTabs; }
            set
            {
                showTabs = value;
                if (value)
                {
                    Appearance = System.Windows.Forms.TabAppearance.Normal;
                    ItemSize = new System.Drawing.Size (0, 0);
                    SizeMode = TabSizeMode.Normal;
                }
                else
                {
                    Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
                    ItemSize = new System.Drawing.Size (0, 1);
                    SizeMode = TabSizeMode.Fixed;
                }
            }
        }

        public new UITabPage SelectedTab
        {
            get { return (UITabPage)base.SelectedTab; }
            set { base.SelectedTab = value; }
        }

        protected override void OnSelecting (TabControlCancelEventArgs e)
        {
            base.OnSelecting (e);
            if (ChangingSelectedTab != null && e.TabPage != null)
            {
                TabCancelEventArgs args = new TabCancelEventArgs ((UITabPage)e.TabPage) { PreviousPage = SelectedTab };
                ChangingSelectedTab (this, args);
                e.Cancel = args.Cancel;
            }
        }

        protected override void OnSelectedIndexChanged (System.EventArgs e)
        {
            base.OnSelectedIndexChanged (e);
            UITabPage previous = lastSelectedTab;
            lastSelectedTab = SelectedTab;
            if (SelectedTabChanged != null)
                SelectedTabChanged (this, new TabEventArgs (SelectedTab) { PreviousPage = previous });
        }

        private UITabPage lastSelectedTab;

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
