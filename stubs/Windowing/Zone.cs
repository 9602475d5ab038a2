// Stand-in for the windowing/docking framework: the base of every zone, a container that panels and other zones
// dock into.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public class Zone : ContainerControl
    {
        private bool m_active;

        protected Zone (WindowManager manager)
        {
            Manager = manager;
        }

        public WindowManager Manager { get; private set; }

        /// <summary>The zone this one is docked in; null when it stands alone in its form.</summary>
        public Zone ParentZone
        {
            get { return Parent as Zone; }
        }

        public string IconName { get; set; }

        public bool IsActiveZone
        {
            get { return m_active; }
        }

        /// <summary>The zone's screen rectangle, where panels dropped on it land.</summary>
        public virtual Rectangle DockingRectangle
        {
            get { return RectangleToScreen (ClientRectangle); }
        }

        /// <summary>The zones docked directly in this one, in the order they were docked.</summary>
        public List<ChildZone> ChildZones
        {
            get { return Controls.OfType<Zone> ().Select (z => new ChildZone (z)).ToList (); }
        }

        public virtual void SetActiveStatus (bool active)
        {
            m_active = active;
        }

        /// <summary>The visible zones docked directly in this one.</summary>
        public ZoneCollection GetVisibleContentZones ()
        {
            ZoneCollection zones = new ZoneCollection ();
            foreach (ChildZone child in ChildZones)
            {
                if (child.Zone.Visible)
                    zones.Add (child.Zone);
            }
            return zones;
        }
    }
}
