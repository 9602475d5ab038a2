using System.Windows.Forms;

namespace Bentley.PointCloud
{
    /// <summary>
    /// The export dialog's settings: the output format and the percentage of points kept, written straight into the
    /// native options the dialog edits.
    /// </summary>
    public unsafe class PointCloudExportPropertyPane : UserControl
    {
        private MExportOptions m_options;
        private ComboBox m_format;
        private NumericUpDown m_percent;

        public PointCloudExportPropertyPane()
        {
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            m_format = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (string format in System.Enum.GetNames(typeof(PointCloudExportOptions.ExportFormat)))
                m_format.Items.Add(format);
            m_percent = new NumericUpDown { Minimum = 0, Maximum = 100 };
            layout.Controls.Add(new Label { Text = Utilities.GetLocalizedString("Format"), AutoSize = true });
            layout.Controls.Add(m_format);
            layout.Controls.Add(new Label { Text = Utilities.GetLocalizedString("Density"), AutoSize = true });
            layout.Controls.Add(m_percent);
            Controls.Add(layout);
            m_format.SelectedIndexChanged += delegate { if (null != m_options) { m_options.Get()->Options.FormatIndex = m_format.SelectedIndex; } };
            m_percent.ValueChanged += delegate { if (null != m_options) m_options.Get()->Options.Percent = (byte)m_percent.Value; };
        }

        public void SetExportOptions(MExportOptions options)
        {
            m_options = null;
            PointCloudExportOptions* native = &options.Get()->Options;
            m_format.SelectedIndex = native->FormatIndex;
            m_percent.Value = native->Percent;
            m_options = options;
        }

        /// <summary>Whether a format is chosen: the dialog may close with OK only then.</summary>
        public bool IsComplete
        {
            get { return 0 <= m_format.SelectedIndex; }
        }
    }
}
