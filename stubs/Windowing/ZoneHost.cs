// Stand-in for the windowing/docking framework: a zone that hosts other zones, of a kind.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public class ZoneHost : Zone
    {
        protected ZoneHost (WindowManager manager, ZoneHostType hostType) : base (manager)
        {
            HostType = hostType;
        }

        public ZoneHostType HostType { get; private set; }

        /// <summary>The host zone this one is docked in; null at the top.</summary>
        public ZoneHost OwnerZone
        {
            get { return Parent as ZoneHost; }
        }

        /// <summary>Docks a panel into this host: filling it, or along an edge of it.</summary>
        public void DockContent (ZonePanel contentZone, Rectangle approxDestination, ZoneLocationType location)
        {
            contentZone.Dock = location == ZoneLocationType.DockBottom ? DockStyle.Bottom : location == ZoneLocationType.DockLeft ? DockStyle.Left : DockStyle.Fill;
            Controls.Add (contentZone);
        }
    }
}
