// Stand-in for the Janus controls: a group of docking panels. Tabbed styles show one tab per
// panel; tiles stack the panels (the last one fills).
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public class UIPanelGroup : UIPanelBase
    {
        private PanelGroupStyle groupStyle;

        public UIPanelGroup()
        {
            Panels = new UIPanelCollection(this, null);
        }

        public UIPanelCollection Panels { get; private set; }

        public bool StaticGroup { get; set; }

        public TabAlignment TabAlignment { get; set; }

        public PanelGroupStyle GroupStyle
        {
            get { return groupStyle; }
            set { groupStyle = value; Arrange(); }
        }

        internal void Arrange()
        {
            SuspendLayout();
            foreach (Control c in new System.Collections.ArrayList(Controls))
                if (c is TabControl)
                    Controls.Remove(c);
            bool tabbed = groupStyle == PanelGroupStyle.Tab || groupStyle == PanelGroupStyle.Tabbed || groupStyle == PanelGroupStyle.TabGroup
                || groupStyle == PanelGroupStyle.Document || groupStyle == PanelGroupStyle.OutlookNavBar;
            if (tabbed)
            {
                TabControl tabs = new TabControl { Dock = System.Windows.Forms.DockStyle.Fill };
                if (TabAlignment == TabAlignment.Left)
                    tabs.Alignment = System.Windows.Forms.TabAlignment.Left;
                else if (TabAlignment == TabAlignment.Right)
                    tabs.Alignment = System.Windows.Forms.TabAlignment.Right;
                else if (TabAlignment == TabAlignment.Bottom)
                    tabs.Alignment = System.Windows.Forms.TabAlignment.Bottom;
                foreach (UIPanelBase panel in Panels)
                {
                    TabPage page = new TabPage(panel.Text);
                    panel.Dock = System.Windows.Forms.DockStyle.Fill;
                    page.Controls.Add(panel);
                    tabs.TabPages.Add(page);
                }
                Controls.Add(tabs);
            }
            else
            {
                bool horizontal = groupStyle == PanelGroupStyle.HorizontalTiles;
                for (int i = Panels.Count - 1; i >= 0; i--)
                {
                    UIPanelBase panel = Panels[i];
                    if (i == Panels.Count - 1)
                        panel.Dock = System.Windows.Forms.DockStyle.Fill;
                    else
                    {
                        panel.Dock = horizontal ? System.Windows.Forms.DockStyle.Top : System.Windows.Forms.DockStyle.Left;
                        if (panel.TileSize > 0)
                        {
                            if (horizontal) panel.Height = panel.TileSize; else panel.Width = panel.TileSize;
                        }
                    }
                    if (panel.Parent != this)
                        Controls.Add(panel);
                    panel.BringToFront();
                }
            }
            ResumeLayout(true);
        }
    }
}
