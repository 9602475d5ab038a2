// Stand-in for the Janus controls: the common part of a docking panel and a panel group, on a Panel.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public class UIPanelBase : Panel
    {
        public Point FloatingLocation { get; set; }

        public Size FloatingSize { get; set; }

        public PanelDockState DockState { get; set; }

        public PanelDockStyle DockStyle { get; set; }

        public bool Closed { get; set; }

        public bool AutoHide { get; set; }
    }
}
