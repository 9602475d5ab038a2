// Stand-in for the Janus command bars: the strip along a side of a container that holds bars.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    public class UIRebar : Panel, System.ComponentModel.ISupportInitialize
    {
        // The designer brackets its settings with these; the strip applies each setting as it is made.
        public void BeginInit() { }

        public void EndInit() { }

        public UIRebar()
        {
            this.CommandBars = new UICommandBarCollection(this);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public UICommandBarCollection CommandBars { get; private set; }
        public UICommandManager CommandManager { get; set; }
        public OfficeColorScheme OfficeColorScheme { get; set; }
        public VisualStyle VisualStyle { get; set; }
    }

    /// <summary>Stand-in for the Janus command bars: bars of a manager or a rebar.</summary>
    public class UICommandBarCollection : List<UICommandBar>
    {
        private readonly Control host;

        internal UICommandBarCollection(Control host)
        {
            this.host = host;
        }

        public UICommandBar this[string key]
        {
            get { return this.Find(b => b.Key == key); }
        }

        public new void Add(UICommandBar bar)
        {
            base.Add(bar);
            if (this.host != null)
            {
                bar.Dock = DockStyle.Top;
                this.host.Controls.Add(bar);
            }
        }

        public new void AddRange(IEnumerable<UICommandBar> bars)
        {
            foreach (UICommandBar bar in bars)
                this.Add(bar);
        }
    }
}
