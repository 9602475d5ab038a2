// Stand-in for the windowing/docking framework: a CAD zone, one edge of the host window (or its centre) that panels
// dock into. The host's loader makes each one; the zone sizes itself to what it holds and lets the host constrain it.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public class ZoneCadBase : ZoneHost
    {
        public ZoneCadBase (WindowManager manager, string cadZoneExtraName, CadZoneLocation cadZoneLocation) : base (manager, ZoneHostType.CadHost)
        {
            CadZoneExtraName = cadZoneExtraName;
            CadZoneLocation = cadZoneLocation;
        }

        public string CadZoneExtraName { get; private set; }

        public CadZoneLocation CadZoneLocation { get; private set; }

        /// <summary>The smallest width or height the zone is given.</summary>
        protected virtual int MinimumDimension
        {
            get { return 20; }
        }

        internal void DockZone (ZonePanel contentZone, Rectangle approxDestination, DockLocation dockLocation)
        {
            DockContent (contentZone, approxDestination, dockLocation);
            Size wanted = contentZone is ZoneContent ? ((ZoneContent)contentZone).FloatingSize : contentZone.Size;
            if (DockStyle.Top == Dock || DockStyle.Bottom == Dock)
                Height = System.Math.Max (Height, System.Math.Max (wanted.Height, MinimumDimension));
            else if (DockStyle.Left == Dock || DockStyle.Right == Dock)
                Width = System.Math.Max (Width, System.Math.Max (wanted.Width, MinimumDimension));
            InternalUpdateSize ();
        }

        /// <summary>Places a panel in the zone: the first fills it, later ones go beside it as tabs.</summary>
        protected virtual void DockContent (ZonePanel contentZone, Rectangle approxDestination, DockLocation dockLocation)
        {
            contentZone.Dock = DockStyle.Fill;
            Controls.Add (contentZone);
        }

        /// <summary>Called after the zone's size changed, for the host to fit its window to it.</summary>
        protected virtual void InternalUpdateSize ()
        {
        }
    }
}
