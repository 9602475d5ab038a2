// Stand-in for the Janus controls: the common part of a docking panel and a panel group, on a Panel.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public class UIPanelBase : Panel, System.ComponentModel.ISupportInitialize
    {
        // The designer brackets its settings with these; the panel applies each setting as it is made.
        public void BeginInit() { }

        public void EndInit() { }

        public Point FloatingLocation { get; set; }

        public Size FloatingSize { get; set; }

        public PanelDockState DockState { get; set; }

        public PanelDockStyle DockStyle { get; set; }

        public bool Closed { get; set; }

        public bool AutoHide { get; set; }

        public System.Guid Id { get; set; }

        public InheritableBoolean CaptionVisible { get; set; }

        public InheritableBoolean AllowResize { get; set; }

        public InheritableBoolean AllowPanelDrop { get; set; }

        public InheritableBoolean AllowPanelDrag { get; set; }

        public InheritableBoolean BorderPanel { get; set; }

        public InheritableBoolean AutoHideButtonVisible { get; set; }

        /// <summary>The group holding the panel, null for a top panel.</summary>
        public UIPanelGroup ParentGroup { get; internal set; }

        /// <summary>Height or width of the panel among its group's tiles.</summary>
        internal int TileSize { get; set; }
    }
}
