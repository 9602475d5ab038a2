using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bentley.Windowing;
using Bentley.Windowing.Docking;

namespace Bentley.MicroStation.WinForms.Docking
{
    /// <summary>
    /// The floating form of a zone that floats. It holds the zone, is placed from the proposed bounds and closes
    /// when the content of the zone closes; closed while it holds panels (by its close button), it tells them first.
    /// </summary>
    public class MicroStationFloatingHost : Form
    {
        private Zone m_zone;

        /// <summary>
        /// With contentBounds the bounds are those of the zone, so they give the client area; otherwise they are the
        /// form's own. An empty location is left to the host unless mustUseBounds is set.
        /// </summary>
        public MicroStationFloatingHost (Zone contentZone, Rectangle approxBounds, bool contentBounds, bool mustUseBounds)
        {
            m_zone = contentZone;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Text = contentZone.Text;
            if (contentBounds)
                ClientSize = approxBounds.Size;
            else
                Size = approxBounds.Size;
            if (mustUseBounds || approxBounds.Location != Point.Empty)
            {
                StartPosition = FormStartPosition.Manual;
                Location = approxBounds.Location;
            }
            else
            {
                StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
            contentZone.Dock = DockStyle.Fill;
            Controls.Add (contentZone);
            contentZone.ControlRemoved += (sender, args) =>
            {
                if (this == contentZone.Parent && 0 == contentZone.Controls.Count)
                    Close ();
            };
        }

        protected override void OnFormClosing (FormClosingEventArgs e)
        {
            foreach (ZonePanel panel in Controls.OfType<ZonePanel> ())
                (panel.WindowContent.Content as IDockChangeListener)?.OnParentClosing (e);
            base.OnFormClosing (e);
        }

        /// <summary>
        /// The zone the form holds.
        /// </summary>
        public Zone Zone
        {
            get { return m_zone; }
        }
    }
}
