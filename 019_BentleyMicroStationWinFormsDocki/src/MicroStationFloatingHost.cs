using System.Drawing;
using System.Windows.Forms;
using Bentley.Windowing.Docking;

namespace Bentley.MicroStation.WinForms.Docking
{
    /// <summary>
    /// The floating form of a zone that floats. It holds the zone, is placed from the proposed bounds and closes
    /// when the content of the zone closes.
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

        /// <summary>
        /// The zone the form holds.
        /// </summary>
        public Zone Zone
        {
            get { return m_zone; }
        }
    }
}
