using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.Ustn.PointCloud;

namespace Bentley.PointCloud
{
    /// <summary>The intensity part of the View Attributes panel: the view's intensity ramp, brightness and contrast.</summary>
    public partial class PointCloudViewAttributesIntensityControl
    {
        public PointCloudViewAttributesIntensityControl()
        {
            InitializeComponent();
            m_brightnessScale = NewScale(m_brightnessPanel);
            m_contrastScale = NewScale(m_contrastPanel);
            m_brightnessTextBox = NewTextBox(m_brightnessNumericPanel);
            m_contrastTextBox = NewTextBox(m_contrastNumericPanel);
            m_intensityCombo.Items.AddRange(Utilities.GetColorRamps());
            m_brightnessScale.ValueChanged += OnScaleChanged;
            m_contrastScale.ValueChanged += OnScaleChanged;
        }

        private static HorizontalScale NewScale(Panel panel)
        {
            HorizontalScale scale = new HorizontalScale();
            scale.Minimum = 0;
            scale.Maximum = 100;
            scale.Dock = DockStyle.Fill;
            panel.Controls.Add(scale);
            return scale;
        }

        private static NumericTextBox NewTextBox(Panel panel)
        {
            NumericTextBox textBox = new NumericTextBox();
            textBox.ReadOnly = true;
            textBox.Dock = DockStyle.Fill;
            panel.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>Shows the view's settings; the changes this makes are not written back.</summary>
        protected void SynchItems()
        {
            PointCloudViewSettings settings = PointCloudViewSettings.Get(m_index);
            m_suppressChange = true;
            m_intensityCombo.SelectedIndex = Math.Min(settings.IntensityRamp, m_intensityCombo.Items.Count - 1);
            m_brightnessScale.Value = settings.Brightness;
            m_contrastScale.Value = settings.Contrast;
            m_brightnessTextBox.Text = settings.Brightness.ToString();
            m_contrastTextBox.Text = settings.Contrast.ToString();
            m_suppressChange = false;
        }

        private void OnRampChanged(object sender, EventArgs e)
        {
            if (!m_suppressChange)
            {
                PointCloudViewSettings.Get(m_index).IntensityRamp = m_intensityCombo.SelectedIndex;
                DisplayStyleActions.ScheduleViewUpdate(false);
            }
        }

        private void OnScaleChanged(object sender, EventArgs e)
        {
            if (m_suppressChange)
                return;
            PointCloudViewSettings settings = PointCloudViewSettings.Get(m_index);
            settings.Brightness = m_brightnessScale.Value;
            settings.Contrast = m_contrastScale.Value;
            m_brightnessTextBox.Text = settings.Brightness.ToString();
            m_contrastTextBox.Text = settings.Contrast.ToString();
            DisplayStyleActions.ScheduleViewUpdate(false);
        }
    }

    /// <summary>The location part: the axis and ramp points are coloured by, with the offset and range.</summary>
    public partial class PointCloudViewAttributesLocationControl
    {
        public PointCloudViewAttributesLocationControl()
        {
            InitializeComponent();
            m_offsetSpin = NewSpin(m_offsetSpinPanel);
            m_rangeSpin = NewSpin(m_rangeSpinPanel);
            m_axisCombo.Items.AddRange(new object[] { Utilities.GetLocalizedString("X"), Utilities.GetLocalizedString("Y"), Utilities.GetLocalizedString("Z") });
            m_planeCombo.Items.AddRange(Utilities.GetColorRamps());
        }

        private UnitNumericUpDown NewSpin(Panel panel)
        {
            UnitNumericUpDown spin = new UnitNumericUpDown();
            spin.BeginInit();
            spin.Minimum = -1.0e6;
            spin.Maximum = 1.0e6;
            spin.ModelReference = Bentley.Internal.MicroStation.ModelReference.Active;
            spin.EndInit();
            spin.Dock = DockStyle.Fill;
            spin.ValueChanged += OnSynchItem;
            panel.Controls.Add(spin);
            return spin;
        }

        /// <summary>Shows the settings of the view (0 to 7).</summary>
        public void SynchItems(int viewIndex)
        {
            m_index = viewIndex;
            PointCloudViewSettings settings = PointCloudViewSettings.Get(m_index);
            m_suppressChange = true;
            m_axisCombo.SelectedIndex = settings.LocationAxis;
            m_planeCombo.SelectedIndex = Math.Min(settings.LocationRamp, m_planeCombo.Items.Count - 1);
            m_offsetSpin.Value = settings.LocationOffset;
            m_rangeSpin.Value = settings.LocationRange;
            m_suppressChange = false;
        }

        /// <summary>The axis, offset or range changed: written to the view's settings.</summary>
        private void OnSynchItem(object sender, EventArgs e)
        {
            if (m_suppressChange)
                return;
            PointCloudViewSettings settings = PointCloudViewSettings.Get(m_index);
            settings.LocationAxis = m_axisCombo.SelectedIndex;
            settings.LocationOffset = m_offsetSpin.Value;
            settings.LocationRange = m_rangeSpin.Value;
            DisplayStyleActions.ScheduleViewUpdate(false);
        }

        private void OnRampChanged(object sender, EventArgs e)
        {
            if (!m_suppressChange)
            {
                PointCloudViewSettings.Get(m_index).LocationRamp = m_planeCombo.SelectedIndex;
                DisplayStyleActions.ScheduleViewUpdate(false);
            }
        }
    }

    /// <summary>The classification part: a row a class, with whether it is displayed and its colour.</summary>
    public partial class PointCloudViewAttributesClassificationControl
    {
        public PointCloudViewAttributesClassificationControl()
        {
            InitializeComponent();
            m_nameColumn = new DataGridViewTextBoxColumn { Name = "Name", HeaderText = Utilities.GetLocalizedString("Name"), ReadOnly = true };
            m_displayColumn = new DataGridViewCheckBoxColumn { Name = "Display", HeaderText = Utilities.GetLocalizedString("Display") };
            m_colorColumn = new DataGridViewColorColumn { Name = "Color", HeaderText = Utilities.GetLocalizedString("Color") };
            m_dataGridView.Columns.AddRange(new DataGridViewColumn[] { m_nameColumn, m_displayColumn, m_colorColumn });
            m_dataGridView.CellBeginEdit += OnCellBeginEdit;
            m_dataGridView.CellValueChanged += OnCellValueChanged;
            m_dataGridView.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
        }

        /// <summary>One row a class of the view's settings.</summary>
        protected void SynchItems()
        {
            m_suppressChange = true;
            m_dataGridView.Rows.Clear();
            foreach (PointCloudClassification classification in PointCloudViewSettings.Get(m_index).Classes)
                m_dataGridView.Rows.Add(classification.Name, classification.Checked, classification.Color);
            m_suppressChange = false;
        }

        private PointCloudClassification ClassOfRow(DataGridViewCell cell)
        {
            return PointCloudViewSettings.Get(m_index).Classes[cell.RowIndex];
        }

        private void CommitColor(DataGridViewColorCell cell)
        {
            ClassOfRow(cell).Color = Convert.ToInt32(cell.Value);
            DisplayStyleActions.ScheduleViewUpdate(false);
        }

        private void CommitCheckBox(DataGridViewCheckBoxCell cell)
        {
            ClassOfRow(cell).Checked = true.Equals(cell.Value);
            DisplayStyleActions.ScheduleViewUpdate(false);
        }
    }
}
