using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// Form used to display the properties of Auto Area settings.
    /// </summary>
    internal partial class FindPlotShapeDialog : Form
    {
        //  Private member declarations
        private CreatePrintStyleContext m_context;
        private bool m_ignoreNotifications;

        /// <summary>
        /// Constructor
        /// </summary>
        public FindPlotShapeDialog(CreatePrintStyleContext context)
        {
            //  Set context
            m_context = context;

            //  Required to initialize variables
            InitializeComponent();

            //  Hook up to F1 key
            this.HelpRequested += new HelpEventHandler(FindPlotShapeDialog_HelpRequested);

            //  Initialize the member variables
            m_ignoreNotifications = false;

            //  Initialize controls with setings
            InitializeDialog();
        }

        private void FindPlotShapeDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerFindPlotShapeDialog");
            // Marking the request handled keeps WinForms from passing the F1 request on to the
            // parent control.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Initializes the dialog with the current settings.
        /// </summary>
        private void InitializeDialog()
        {
            //  Set the minimum size of the dialog box to the size requested by the dialog box at design time
            this.MinimumSize = this.Size;

            //  Initialize Levels and Reference list
            AutoAreaDlgUtil.MakeDataGridList(this.m_dataGridReferences);
            AutoAreaDlgUtil.MakeDataGridList(this.m_dataGridLevels);

            //  Copy options used to init dialog controls.
            GetData();

            //  Setup MicroStation style icons.

            this.SetMSIcons();

            //  If Print Definition app, disable all shapes radio button; enable first shape radio button
            if (m_context == CreatePrintStyleContext.ModifyPrintDefinitions)
            {
                // When modifying print definitions both mode buttons are hidden and disabled, so
                // the Settings getter always reports SingleShape in this context, whatever a
                // Settings assignment chose.
                this.m_radioButtonAllShapes.Enabled = false;
                this.m_radioButtonAllShapes.Hide();
                this.m_radioButtonFirstShape.Enabled = false;
                this.m_radioButtonFirstShape.Hide();
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        private void GetData()
        {
            m_ignoreNotifications = true;

            //  Initialize the search file check boxes
            if (m_ignoreNotifications)
            {
                // Both search sources start checked; assigning Settings afterwards replaces these
                // defaults.
                this.m_checkboxMasterFile.Checked = true;
                this.m_checkboxReferences.Checked = true;
            }

            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Set up icons that may be used in a MicroStation programmers look and feel
        /// </summary>
        private void SetMSIcons()
        {
        }

        //  Uses the values in the controls to return the auto area settings
        public SettingsAutoArea Settings
        {
            get
            {
                // A new settings object is built on each read. The style, weight and color arrays
                // filled below belong to it, and each copy's result becomes the matching defined
                // flag.
                SettingsAutoArea autoAreaSettings = new SettingsAutoArea();

                //  Always update Mode if not print organizer. Just accept what is in the dialog
                if ((m_context != CreatePrintStyleContext.ModifyPrintDefinitions) && (this.m_radioButtonAllShapes.Checked))
                    autoAreaSettings.Mode = AutoAreaMode.GroupAllShapes;
                else
                    autoAreaSettings.Mode = AutoAreaMode.SingleShape;
                autoAreaSettings.SearchMasterModel = this.m_checkboxMasterFile.Checked;

                //  Update referenced attachments only if search is requested
                autoAreaSettings.SearchReferences = this.m_checkboxReferences.Checked;
                // References are copied only while that search is on; otherwise the new object's
                // list is left as constructed.
                if (autoAreaSettings.SearchReferences)
                    AutoAreaDlgUtil.DataGridListToIList(this.m_dataGridReferences, autoAreaSettings.References);

                //  Update shape constraint list
                AutoAreaDlgUtil.DataGridListToIList(this.m_dataGridLevels, autoAreaSettings.Levels);
                autoAreaSettings.IsStylesDefined = AutoAreaDlgUtil.copyBoolArray(autoAreaSettings.Styles, m_styles);
                autoAreaSettings.IsWeightsDefined = AutoAreaDlgUtil.copyBoolArray(autoAreaSettings.Weights, m_weights);
                autoAreaSettings.IsColorsDefined = AutoAreaDlgUtil.copyBoolArray(autoAreaSettings.Colors, m_colors);

                return autoAreaSettings;
            }
            set
            {
                SettingsAutoArea autoAreaSettings = value;
                if (autoAreaSettings.Mode == AutoAreaMode.GroupAllShapes)
                    this.m_radioButtonAllShapes.Checked = true;
                else
                    this.m_radioButtonFirstShape.Checked = true;
                this.m_checkboxMasterFile.Checked = autoAreaSettings.SearchMasterModel;
                // CheckedChanged fires only when the value changes, and its handler makes the
                // references grid follow the box, so a false setting here also disables the grid.
                this.m_checkboxReferences.Checked = autoAreaSettings.SearchReferences;
                // Both grids are loaded even when the reference search is off, so their rows are
                // still there if the user turns it back on.
                AutoAreaDlgUtil.IListToDataGridList(autoAreaSettings.References, this.m_dataGridReferences);
                AutoAreaDlgUtil.IListToDataGridList(autoAreaSettings.Levels, this.m_dataGridLevels);
                // An undefined set leaves the array field and text box holding whatever they had
                // before. A defined set makes the field refer to the settings object's own array,
                // not a copy.
                if (autoAreaSettings.IsStylesDefined)
                {
                    m_styles = autoAreaSettings.Styles;
                    this.m_stylesTextBox.Text = RangeList.ToString(m_styles);
                }
                if (autoAreaSettings.IsWeightsDefined)
                {
                    m_weights = autoAreaSettings.Weights;
                    this.m_weightsTextBox.Text = RangeList.ToString(m_weights);
                }
                if (autoAreaSettings.IsColorsDefined)
                {
                    m_colors = autoAreaSettings.Colors;
                    this.m_colorsTextBox.Text = RangeList.ToString(m_colors);
                }
            }
        }

        private void m_checkboxReferences_CheckedChanged(object sender, EventArgs e)
        {
            this.m_dataGridReferences.Enabled = this.m_checkboxReferences.Checked;
        }

        /// <summary>
        /// Null until a text box validates or Settings supplies a defined set; a failed validation
        /// sets the matching field back to null.
        /// </summary>
        bool[] m_styles;
        bool[] m_weights;
        bool[] m_colors;

        private void m_stylesTextBox_Validating(object sender, CancelEventArgs e)
        {
            //  Its is a reasonable assumption that style ranges will not exceed eight.
            m_styles = new bool[8];
            string text = null;
            if (!RangeList.TryParse(this.m_stylesTextBox.Text, m_styles, out text))
            {
                m_styles = null;
                MessageBox.Show(LocalizableStrings.MESSAGE_Invalid_range);
                this.m_stylesTextBox.SelectAll();
                // Cancelling Validating keeps focus in the box until its text parses.
                e.Cancel = true;
                return;
            }
            // Shows the text returned by TryParse in place of what the user typed.
            this.m_stylesTextBox.Text = text;
        }

        private void m_weightsTextBox_Validating(object sender, CancelEventArgs e)
        {
            //  Its is a reasonable assumption that line width ranges will not exceed 32 range values.
            m_weights = new bool[32];
            string text = null;
            if (!RangeList.TryParse(this.m_weightsTextBox.Text, m_weights, out text))
            {
                m_weights = null;
                MessageBox.Show(LocalizableStrings.MESSAGE_Invalid_range);
                this.m_weightsTextBox.SelectAll();
                e.Cancel = true;
                return;
            }
            this.m_weightsTextBox.Text = text;
        }

        private void m_colorsTextBox_Validating(object sender, CancelEventArgs e)
        {
            //  Its is a reasonable assumption that color ranges will not exceed 256 range values.
            m_colors = new bool[256];
            string text = null;
            if (!RangeList.TryParse(this.m_colorsTextBox.Text, m_colors, out text))
            {
                m_colors = null;
                MessageBox.Show(LocalizableStrings.MESSAGE_Invalid_range);
                this.m_colorsTextBox.SelectAll();
                e.Cancel = true;
                return;
            }
            this.m_colorsTextBox.Text = text;
        }

        private void FindPlotShapeDialog_Load(object sender, EventArgs e)
        {
            AutoAreaDlgUtil.MakeFlexiColumnWidth(this.m_dataGridReferences);
            AutoAreaDlgUtil.MakeFlexiColumnWidth(this.m_dataGridLevels);
        }
    }
}
