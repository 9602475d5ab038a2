// Stand-in for the windowing/docking framework: the manager of dockable panels. The host's manager takes its CAD
// zones, CAD window and floating forms from the loaders of the host's docking assembly; panels float in those forms
// or dock into the CAD zones around the host's main window, a plain WinForms form here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Windowing.Docking;

namespace Bentley.Windowing
{
    public class WindowManager : IDisposable
    {
        /// <summary>The host's docking assembly, which holds its ICadLoader and ICadWindowLoader.</summary>
        public const string CadLoaderAssembly = "Bentley.MicroStation.WinForms.Docking";

        private static WindowManager s_forMicroStation;

        private readonly ICadLoader m_cadLoader;
        private readonly ICadWindowLoader m_windowLoader;
        private readonly List<WindowContent> m_contents = new List<WindowContent> ();
        private readonly Dictionary<DockLocation, ZoneCadBase> m_cadZones = new Dictionary<DockLocation, ZoneCadBase> ();
        private Form m_mainForm;
        private ZoneCadWindow m_cadWindow;

        public WindowManager (ICadLoader cadLoader, ICadWindowLoader windowLoader)
        {
            m_cadLoader = cadLoader;
            m_windowLoader = windowLoader;
        }

        /// <summary>The host's manager, made on first use with the loaders its docking assembly holds.</summary>
        public static WindowManager GetForMicroStation ()
        {
            if (null == s_forMicroStation)
            {
                Type[] types = Assembly.Load (CadLoaderAssembly).GetTypes ();
                Func<Type, object> create = t => null == t ? null : Activator.CreateInstance (t);
                s_forMicroStation = new WindowManager (
                    (ICadLoader)create (types.FirstOrDefault (t => typeof (ICadLoader).IsAssignableFrom (t) && !t.IsAbstract)),
                    (ICadWindowLoader)create (types.FirstOrDefault (t => typeof (ICadWindowLoader).IsAssignableFrom (t) && !t.IsAbstract)));
            }
            return s_forMicroStation;
        }

        internal ZoneCadWindow CadWindow
        {
            get { return m_cadWindow; }
        }

        /// <summary>Docks the panel under the name the object gives.</summary>
        public WindowContent DockPanel (Control content, object name, string caption, DockLocation location)
        {
            return DockPanel (content, null == name ? null : name.ToString (), caption, location);
        }

        /// <summary>
        /// Docks a control as a panel, or moves the panel it already is to the location. The dock listener of the
        /// content hears of each change to and from a docked state.
        /// </summary>
        public WindowContent DockPanel (Control content, string name, string caption, DockLocation location)
        {
            WindowContent wc = AddContent (content, name, caption);
            bool wasDocked = null != wc.Zone.Parent && !(wc.Zone.Parent is Form);
            IDockChangeListener listener = content as IDockChangeListener;
            if (DockLocation.Floating == location || DockLocation.Undocked == location)
            {
                if (wasDocked && null != listener)
                    listener.OnUndocking (null);
                Form old = wc.Zone.FindForm ();
                Form host = (null != m_windowLoader ? m_windowLoader.GetCadForm (wc.Zone, new Rectangle (Point.Empty, wc.Zone.FloatingSize), true, false)
                                                    : m_cadLoader.GetCadForm (wc.Zone, new Rectangle (Point.Empty, wc.Zone.FloatingSize), true, false));
                if (null != m_cadWindow)
                    m_cadWindow.SetTopFormAsOwner (host);
                wc.DockLocation = location;
                if (null != old && old != host && old != m_mainForm)
                    old.Close ();
                host.Show ();
                wc.ShowContent ();
                if (wasDocked && null != listener)
                    listener.OnUndocked (host);
                return wc;
            }
            ZoneCadBase cadZone = GetCadZone (location);
            DockStyle style = ToDockStyle (location);
            if (null != listener)
                listener.OnDocking (cadZone, style);
            Form floating = wc.Zone.Parent as Form;
            if (null != m_cadWindow)
                m_cadWindow.NotifyChildDocking (wc.Zone, true);
            cadZone.DockZone (wc.Zone, cadZone.DockingRectangle, location);
            wc.DockLocation = location;
            if (null != floating)
                floating.Close ();
            if (null != m_cadWindow)
                m_cadWindow.NotifyChildDocked (wc.Zone, true);
            // The host's print worker (057 starts it with MSPrintServer set) runs behind the scenes: its main window stays hidden.
            if (null == System.Environment.GetEnvironmentVariable ("MSPrintServer"))
                m_mainForm.Show ();
            wc.ShowContent ();
            if (null != listener)
                listener.OnDocked (cadZone, style);
            return wc;
        }

        /// <summary>Docks a control as a panel with the minimum size it keeps docked (and floating).</summary>
        public WindowContent DockPanel (Control content, string name, string caption, DockLocation location, Size minimumSize, Size floatingMinimumSize)
        {
            WindowContent wc = AddContent (content, name, caption);
            wc.MinimumSize = minimumSize;
            return DockPanel (content, name, caption, location);
        }

        /// <summary>The panel of the control, made and listed when it has none yet.</summary>
        internal WindowContent AddContent (Control content, string name, string caption)
        {
            WindowContent wc = m_contents.FirstOrDefault (c => c.Content == content);
            if (null == wc)
            {
                wc = new WindowContent (this, content, name, caption);
                m_contents.Add (wc);
                content.Disposed += (s, e) => m_contents.Remove (wc);
            }
            return wc;
        }

        /// <summary>The panels by name: a copy, so it may be walked while panels close.</summary>
        public System.Collections.Hashtable Windows
        {
            get
            {
                System.Collections.Hashtable windows = new System.Collections.Hashtable ();
                foreach (WindowContent wc in m_contents)
                    windows[wc.Name] = wc;
                return windows;
            }
        }

        /// <summary>Takes the panel out of the manager's list; it stays where it is until closed.</summary>
        public void RemoveContent (WindowContent content)
        {
            m_contents.Remove (content);
        }

        /// <summary>The panel that holds the control, or whose zone holds it; null when none does.</summary>
        public WindowContent FindWindowContentFromControl (Control control)
        {
            for (Control c = control; null != c; c = c.Parent)
            {
                WindowContent wc = m_contents.FirstOrDefault (w => w.Content == c || w.Zone == c);
                if (null != wc)
                    return wc;
            }
            return null;
        }

        /// <summary>Lays out every zone again, as after a layout was loaded.</summary>
        public void RefreshAfterXmlLoad ()
        {
            foreach (WindowContent wc in m_contents)
                wc.Zone.PerformLayout ();
            if (null != m_mainForm)
                m_mainForm.PerformLayout ();
        }

        /// <summary>Takes the docking system out of the host window: the CAD zones and their form go.</summary>
        public void RemoveFromCad ()
        {
            foreach (WindowContent wc in m_contents.ToArray ())
            {
                if (wc.Zone.Parent is ZoneCadBase)
                    wc.Zone.Parent.Controls.Remove (wc.Zone);
            }
            if (null != m_mainForm)
                m_mainForm.Dispose ();
            m_mainForm = null;
            m_cadWindow = null;
            m_cadZones.Clear ();
        }

        public void RedrawVisible ()
        {
            foreach (WindowContent wc in m_contents.Where (c => c.Zone.Visible))
                wc.Zone.Refresh ();
        }

        /// <summary>The active panel loses its active state; the host window takes the focus back.</summary>
        public void InactivateActiveZone ()
        {
            foreach (WindowContent wc in m_contents.Where (c => c.Zone.IsActiveZone))
            {
                if (null != m_cadWindow)
                    m_cadWindow.RemoveFocus (wc.Zone);
                wc.Zone.SetActiveStatus (false);
            }
        }

        /// <summary>In each tab group the panel selected last comes to the front again.</summary>
        public void ReselectTabsFromLastSession ()
        {
            foreach (WindowContent wc in m_contents.Where (c => c.Tabbed && c.Selected))
                wc.Zone.ShowTab ();
        }

        public void Dispose ()
        {
            foreach (WindowContent wc in m_contents.ToArray ())
            {
                Form form = wc.Zone.FindForm ();
                if (null != form && form != m_mainForm)
                    form.Dispose ();
            }
            m_contents.Clear ();
            RemoveFromCad ();
            if (this == s_forMicroStation)
                s_forMicroStation = null;
        }

        /// <summary>The CAD zone of an edge; the host's main window and its zones are built on first need.</summary>
        private ZoneCadBase GetCadZone (DockLocation location)
        {
            if (null == m_mainForm)
            {
                m_mainForm = new Form { Text = "CAD", Size = new Size (1024, 768) };
                m_cadWindow = null == m_windowLoader ? null : m_windowLoader.GetCadWindow (this);
                if (null != m_cadWindow)
                    m_mainForm.Controls.Add (m_cadWindow);
                foreach (DockLocation edge in new[] { DockLocation.Top, DockLocation.Bottom, DockLocation.Left, DockLocation.Right })
                {
                    ZoneCadBase zone = m_cadLoader.GetCadZone (this, ToCadZoneLocation (edge));
                    zone.Dock = ToDockStyle (edge);
                    m_cadZones[edge] = zone;
                    m_mainForm.Controls.Add (zone);
                }
            }
            ZoneCadBase found;
            if (m_cadZones.TryGetValue (location, out found))
                return found;
            return (ZoneCadBase)m_cadWindow ?? m_cadZones[DockLocation.Top];
        }

        private static CadZoneLocation ToCadZoneLocation (DockLocation location)
        {
            switch (location)
            {
                case DockLocation.Top: return CadZoneLocation.TopCadZone;
                case DockLocation.Bottom: return CadZoneLocation.BottomCadZone;
                case DockLocation.Left: return CadZoneLocation.LeftCadZone;
                case DockLocation.Right: return CadZoneLocation.RightCadZone;
                default: return CadZoneLocation.Content;
            }
        }

        internal static DockStyle ToDockStyle (DockLocation location)
        {
            switch (location)
            {
                case DockLocation.Top: return DockStyle.Top;
                case DockLocation.Bottom: return DockStyle.Bottom;
                case DockLocation.Left:
                case DockLocation.DockLeft: return DockStyle.Left;
                case DockLocation.Right: return DockStyle.Right;
                default: return DockStyle.Fill;
            }
        }
    }
}
