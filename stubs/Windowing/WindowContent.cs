// Stand-in for the windowing/docking framework: one dockable panel, the control it shows and its settings. Its zone
// (a ZoneContent) holds the control; a form given as content is shown inside the zone without its own frame.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bentley.Windowing.Docking;

namespace Bentley.Windowing
{
    public class WindowContent
    {
        private readonly WindowManager m_manager;
        private readonly ZoneContent m_zone;
        private string m_caption;

        internal WindowContent (WindowManager manager, Control content, string name, string caption)
        {
            m_manager = manager;
            Content = content;
            Name = name;
            CanAutoHide = true;
            Closeable = true;
            CanDockVertically = true;
            m_zone = new ZoneContent (manager, this);
            Form form = content as Form;
            if (null != form)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
            }
            m_zone.FloatingSize = content.Size;
            content.Dock = DockStyle.Fill;
            m_zone.Controls.Add (content);
            Caption = caption;
        }

        public Control Content { get; private set; }

        /// <summary>Shows a form content once its zone is in place: a child form that gets its window while its
        /// zone is being parented to a shown window makes Mono's form window manager map it over and over.</summary>
        internal void ShowContent ()
        {
            Form form = Content as Form;
            if (null != form && !form.TopLevel)
                form.Visible = true;
        }

        public string Name { get; private set; }

        public ZoneContent Zone
        {
            get { return m_zone; }
        }

        /// <summary>How its zone is placed.</summary>
        public Docking.ZoneState State
        {
            get { return m_zone.State; }
        }

        /// <summary>The form that holds it while it floats; null while docked.</summary>
        public Form FloatingHostForm
        {
            get { return Docking.ZoneState.Floating == m_zone.State ? m_zone.FindForm () : null; }
        }

        internal DockLocation DockLocation { get; set; }

        /// <summary>The title its zone and floating form show.</summary>
        public string Caption
        {
            get { return m_caption; }
            set
            {
                m_caption = value;
                m_zone.Text = value;
                Form host = m_zone.Parent as Form;
                if (null != host)
                    host.Text = value;
            }
        }

        /// <summary>True when the panel shares its place with other panels, one tab each.</summary>
        public bool Tabbed
        {
            get { return null != m_zone.Parent && m_zone.Parent.Controls.OfType<ZoneContent> ().Count () > 1; }
        }

        /// <summary>True while the panel is the active one.</summary>
        public bool Active
        {
            get { return m_zone.IsActiveZone; }
        }

        /// <summary>True when the panel was the last one selected of its tab group.</summary>
        internal bool Selected { get; set; }

        public Size MinimumSize
        {
            get { return m_zone.MinimumSize; }
            set { m_zone.MinimumSize = value; }
        }

        public bool CanAutoHide { get; set; }

        public bool Undockable { get; set; }

        public bool Closeable { get; set; }

        public bool CanDockVertically { get; set; }

        public bool CanDockHorizontally { get; set; } = true;

        public Icon Icon { get; set; }

        public string IconName { get; set; }

        /// <summary>What the panel holds: always a window here.</summary>
        public WindowContentType ContentType
        {
            get { return WindowContentType.Window; }
        }

        /// <summary>True when the floating form that holds the panel is minimized.</summary>
        public bool Minimized
        {
            get
            {
                Form host = m_zone.Parent as Form;
                return null != host && FormWindowState.Minimized == host.WindowState;
            }
        }

        public bool AutoHideCollapsed
        {
            get { return AutoHideState.Collapsed == m_zone.AutoHideState; }
        }

        public bool AutoHideExpanded
        {
            get { return AutoHideState.Expanded == m_zone.AutoHideState; }
        }

        public void AutoHideExpand ()
        {
            m_zone.Expand ();
        }

        public void AutoHideCollapse ()
        {
            m_zone.Collapse ();
        }

        /// <summary>Closes the panel: its zone leaves its place, a floating form holding it closes, the content closes.</summary>
        private bool m_closed;

        /// <summary>Closes the panel and its content; a panel closed already (its content closing it again) stays closed.</summary>
        /// <summary>Raised before the panel closes; a handler answering DoNotClose keeps it open.</summary>
        public event ContentCloseEventHandler ContentCloseQuery;

        public void Close ()
        {
            if (m_closed)
                return;
            if (null != ContentCloseQuery)
            {
                ContentCloseEventArgs query = new ContentCloseEventArgs (false);
                ContentCloseQuery (this, query);
                if (ContentCloseAction.DoNotClose == query.CloseAction)
                    return;
            }
            m_closed = true;
            Control place = m_zone.Parent;
            Form floating = place as Form;
            if (null != place)
            {
                place.Controls.Remove (m_zone);
                // The tab now in front of its place shows, when the closed one was the tab shown.
                ZoneContent next = place.Controls.OfType<ZoneContent> ().FirstOrDefault (z => z.Dock == m_zone.Dock);
                if (null != next && m_zone.Visible)
                    next.ShowTab ();
            }
            if (null != floating && floating != Content)
                floating.Close ();
            Form form = Content as Form;
            if (null != form)
                form.Close ();
            else
                Content.Dispose ();
        }

        /// <summary>Brings the panel forward and makes it the active one.</summary>
        public void Focus ()
        {
            Form host = m_zone.FindForm ();
            if (null != host && host.Visible)
                host.Activate ();
            m_zone.ShowTab ();
            m_zone.SetActiveStatus (true);
            Content.Focus ();
        }
    }
}
