// Stand-in for the windowing/docking framework: the zone that holds one panel's content. It floats in a form of its
// own or docks in a CAD zone; when it is unpinned it auto-hides, collapsing to nothing and expanding on demand, and
// its content's IAutoHideListener hears of each change and may refuse to expand or collapse.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public class ZoneContent : ZonePanel
    {
        private AutoHideState m_autoHideState = AutoHideState.Pinned;

        internal ZoneContent (WindowManager manager, WindowContent windowContent) : base (manager, windowContent)
        {
            Resizable = true;
        }

        /// <summary>The size the zone takes when it floats.</summary>
        public Size FloatingSize { get; set; }

        /// <summary>The host zone the panel is docked in; null when it floats.</summary>
        public ZoneHost OwnerZone
        {
            get { return Parent as ZoneHost; }
        }

        /// <summary>Docks a control as a new panel in a tab beside this one.</summary>
        public WindowContent TabDockPanel (Control content, string name, string caption, Size minimumSize, Size floatingMinimumSize)
        {
            WindowContent wc = Manager.AddContent (content, name, caption);
            wc.MinimumSize = minimumSize;
            wc.DockLocation = WindowContent.DockLocation;
            Control parent = null != Parent ? Parent : this;
            wc.Zone.Dock = Dock;
            parent.Controls.Add (wc.Zone);
            wc.Zone.ShowTab ();
            return wc;
        }

        /// <summary>Shows the zone as the tab in front of its place: the zones docked there alike are its tabs, hidden behind it.</summary>
        internal void ShowTab ()
        {
            if (null != Parent)
            {
                foreach (ZoneContent tab in Parent.Controls.OfType<ZoneContent> ().Where (z => z.Dock == Dock))
                    tab.Visible = tab == this;
            }
            BringToFront ();
            WindowContent.ShowContent ();
        }

        public bool Resizable { get; set; }

        public ZoneState State
        {
            get
            {
                if (Parent is Form || null == Parent)
                    return ZoneState.Floating;
                if (Parent is ZoneCadWindow)
                    return ZoneState.Filler;
                if (Parent is ZoneCadBase)
                    return ZoneState.Docked;
                return ZoneState.Nested;
            }
        }

        public AutoHideState AutoHideState
        {
            get { return m_autoHideState; }
        }

        /// <summary>The content zone that holds the control; null when none does.</summary>
        public static ZoneContent FindZoneContent (Control control)
        {
            for (Control c = control; null != c; c = c.Parent)
            {
                if (c is ZoneContent)
                    return (ZoneContent)c;
            }
            return null;
        }

        /// <summary>Docks a panel beside this zone: in the same place as a tab, or along an edge of it.</summary>
        public void DockContent (ZonePanel contentZone, Rectangle approxDestination, ZoneLocationType location)
        {
            Control parent = null != Parent ? Parent : this;
            contentZone.Dock = location == ZoneLocationType.DockBottom ? DockStyle.Bottom : location == ZoneLocationType.DockLeft ? DockStyle.Left : Dock;
            parent.Controls.Add (contentZone);
        }

        /// <summary>Expands a collapsed, unpinned zone when its content and the CAD window allow it.</summary>
        public void Expand ()
        {
            IAutoHideListener listener = WindowContent.Content as IAutoHideListener;
            ZoneCadWindow cadWindow = Manager.CadWindow;
            if (AutoHideState.Pinned == m_autoHideState || (null != listener && !listener.IsAutoHideAllowedToExpand ())
                || (null != cadWindow && !cadWindow.IsAutoHideAllowedToExpand ()))
                return;
            ChangeAutoHideState (AutoHideState.Expanded);
        }

        /// <summary>Expands the zone to the bounds given.</summary>
        public void Expand (Rectangle bounds)
        {
            Expand ();
            if (AutoHideState.Expanded == m_autoHideState)
                Bounds = bounds;
        }

        /// <summary>Collapses an expanded, unpinned zone unless its content refuses.</summary>
        public void Collapse ()
        {
            IAutoHideListener listener = WindowContent.Content as IAutoHideListener;
            if (AutoHideState.Pinned == m_autoHideState || AutoHideState.Collapsed == m_autoHideState
                || (null != listener && !listener.IsAutoHideAllowedToCollapse ()))
                return;
            ChangeAutoHideState (AutoHideState.Collapsed);
        }

        public void Pin ()
        {
            if (AutoHideState.Pinned != m_autoHideState)
                ChangeAutoHideState (AutoHideState.Pinned);
        }

        /// <summary>Unpins the zone, when its panel may auto-hide; it collapses at once.</summary>
        public void Unpin ()
        {
            if (AutoHideState.Pinned == m_autoHideState && WindowContent.CanAutoHide)
                ChangeAutoHideState (AutoHideState.Collapsed);
        }

        private void ChangeAutoHideState (AutoHideState state)
        {
            IAutoHideListener listener = WindowContent.Content as IAutoHideListener;
            if (null != listener)
                listener.OnAutoHideChanging (state);
            m_autoHideState = state;
            Visible = AutoHideState.Collapsed != state;
            if (null != listener)
                listener.OnAutoHideChanged (state);
        }
    }
}
