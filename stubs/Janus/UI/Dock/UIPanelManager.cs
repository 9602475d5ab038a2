// Stand-in for the Janus docking panels: docks its panels in the container control, by the dock
// side and size the designer's panel info gives (floating panels are docked where they were).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public class UIPanelManager : Component, ISupportInitialize
    {
        private Control containerControl;

        public UIPanelManager()
        {
            this.Panels = new UIPanelCollection(null, this);
            this.DefaultPanelSettings = new PanelSettings();
            this.TabbedMdiSettings = new TabbedMdiSettings();
        }

        public UIPanelManager(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public UIPanelCollection Panels { get; private set; }
        public PanelSettings DefaultPanelSettings { get; private set; }
        public TabbedMdiSettings TabbedMdiSettings { get; private set; }
        public PanelVisualStyle VisualStyle { get; set; }
        public OfficeColorScheme OfficeColorScheme { get; set; }
        public bool AllowPanelDrop { get; set; }
        public bool AllowPanelDrag { get; set; }

        public Control ContainerControl
        {
            get { return this.containerControl; }
            set { this.containerControl = value; this.Arrange(); }
        }

        public void BeginInit() { }

        public void EndInit() { this.Arrange(); }

        public void BeginPanelInfo() { }

        public void EndPanelInfo() { this.Arrange(); }

        public void AddDockPanelInfo(Guid id, PanelGroupStyle groupStyle, PanelDockStyle dockStyle, bool visible, Size size, bool unused)
        {
            UIPanelBase panel = this.Find(id);
            if (panel == null)
                return;
            if (panel is UIPanelGroup)
                ((UIPanelGroup)panel).GroupStyle = groupStyle;
            this.AddDockPanelInfo(id, dockStyle, size, visible);
        }

        public void AddDockPanelInfo(Guid id, PanelDockStyle dockStyle, Size size, bool visible)
        {
            UIPanelBase panel = this.Find(id);
            if (panel == null)
                return;
            panel.DockState = PanelDockState.Docked;
            panel.DockStyle = dockStyle;
            panel.Size = size;
        }

        public void AddDockPanelInfo(Guid id, Guid parentId, PanelGroupStyle groupStyle, bool visible, int size, bool unused)
        {
            UIPanelBase panel = this.Find(id);
            if (panel is UIPanelGroup)
                ((UIPanelGroup)panel).GroupStyle = groupStyle;
            this.AddDockPanelInfo(id, parentId, size, visible);
        }

        public void AddDockPanelInfo(Guid id, Guid parentId, int size, bool visible)
        {
            UIPanelBase panel = this.Find(id);
            if (panel != null)
                panel.TileSize = size;
        }

        public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool visible)
        {
            UIPanelBase panel = this.Find(id);
            if (panel != null)
            {
                panel.FloatingLocation = location;
                panel.FloatingSize = size;
            }
        }

        public void AddFloatingPanelInfo(Guid id, PanelGroupStyle groupStyle, bool visible, Point location, Size size, bool unused)
        {
            UIPanelBase panel = this.Find(id);
            if (panel is UIPanelGroup)
                ((UIPanelGroup)panel).GroupStyle = groupStyle;
            this.AddFloatingPanelInfo(id, location, size, visible);
        }

        public void AddFloatingPanelInfo(Guid id, Guid parentId, int size, bool visible)
        {
            this.AddDockPanelInfo(id, parentId, size, visible);
        }

        private UIPanelBase Find(Guid id)
        {
            return Find(this.Panels, id);
        }

        private static UIPanelBase Find(IEnumerable<UIPanelBase> panels, Guid id)
        {
            foreach (UIPanelBase panel in panels)
            {
                if (panel.Id == id)
                    return panel;
                UIPanelGroup group = panel as UIPanelGroup;
                UIPanelBase found = group != null ? Find(group.Panels, id) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Docks the top panels in the container: the filling one first, so the sides dock around it.</summary>
        internal void Arrange()
        {
            if (this.containerControl == null)
                return;
            this.containerControl.SuspendLayout();
            List<UIPanelBase> order = new List<UIPanelBase>(this.Panels);
            order.Sort((a, b) => (b.DockStyle == PanelDockStyle.Fill).CompareTo(a.DockStyle == PanelDockStyle.Fill));
            foreach (UIPanelBase panel in order)
            {
                panel.Dock = ToDock(panel.DockStyle);
                panel.Visible = !panel.Closed;
                if (panel.Parent != this.containerControl)
                    this.containerControl.Controls.Add(panel);
                panel.SendToBack();
            }
            this.containerControl.ResumeLayout(true);
        }

        internal static DockStyle ToDock(PanelDockStyle style)
        {
            switch (style)
            {
                case PanelDockStyle.Right: return System.Windows.Forms.DockStyle.Right;
                case PanelDockStyle.Top: return System.Windows.Forms.DockStyle.Top;
                case PanelDockStyle.Bottom: return System.Windows.Forms.DockStyle.Bottom;
                case PanelDockStyle.Fill: return System.Windows.Forms.DockStyle.Fill;
                default: return System.Windows.Forms.DockStyle.Left;
            }
        }
    }

    /// <summary>Stand-in for the Janus docking panels: defaults of the manager's panels.</summary>
    public class PanelSettings
    {
        public bool AutoHideButtonVisible { get; set; }
        public bool BorderCaption { get; set; }
        public int CaptionHeight { get; set; }
        public bool CaptionVisible { get; set; }
        public bool CloseButtonVisible { get; set; }
    }

    /// <summary>Stand-in for the Janus docking panels: settings of tabbed documents.</summary>
    public class TabbedMdiSettings
    {
        public bool AllowDrag { get; set; }
        public int MaxTabSize { get; set; }
        public bool ShowCloseButton { get; set; }
        public StringTrimming TabCaptionTrimming { get; set; }
        public bool UseFormIcons { get; set; }
    }
}
