using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// Fills a host form with the properties of a coordinate system (a property grid) and its OK/Cancel buttons.
    /// Edits reach the system only while it may be edited.
    /// </summary>
    public class PropertiesFormContents
        {
        private readonly PropertyGrid m_grid;

        /// <summary>A row for the bottom of the form with its OK and Cancel buttons, which close it with their result.</summary>
        internal static Panel CreateButtonRow (Form form, out Button ok)
            {
            Panel bottom = new Panel ();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 36;
            ok = new Button ();
            ok.Text = GeoCoordinateLocalization.GetLocalizedString ("Ok");
            ok.DialogResult = DialogResult.OK;
            ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ok.Location = new Point (bottom.Width - 170, 6);
            Button cancel = new Button ();
            cancel.Text = GeoCoordinateLocalization.GetLocalizedString ("Cancel");
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancel.Location = new Point (bottom.Width - 85, 6);
            bottom.Controls.Add (ok);
            bottom.Controls.Add (cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return bottom;
            }

        public PropertiesFormContents (Form form, BaseGeoCoordinateSystem gcs, bool editCSMapData, bool showButtons, bool editNonCSMapData)
            {
            m_grid = new PropertyGrid ();
            m_grid.Dock = DockStyle.Fill;
            m_grid.ToolbarVisible = false;
            m_grid.HelpVisible = true;
            m_grid.SelectedObject = gcs;
            m_grid.Enabled = editCSMapData || editNonCSMapData || !showButtons;

            form.SuspendLayout ();
            form.Controls.Add (m_grid);
            if (showButtons)
                {
                Button ok;
                form.Controls.Add (CreateButtonRow (form, out ok));
                }
            form.Size = new Size (420, 560);
            form.ResumeLayout ();
            }

        public PropertyGrid Grid { get { return m_grid; } }
        }
    }
