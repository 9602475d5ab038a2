using System;
using System.ComponentModel;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// Fit to element range dialog.
    /// </summary>
    internal partial class FitToElementRangeDialog : Form
    {
        /// <summary>
        /// Is the data binding caused by a forced event?
        /// </summary>
        bool m_ignoreNotifications;

        /// <summary>
        /// Bit map for Style (false==don't care, true=on).
        /// </summary>
        bool[] m_styles;
        /// <summary>
        /// Bit map for Weight (false==don't care, true=on).
        /// </summary>
        bool[] m_weights;
        /// <summary>
        /// Bit map for Color (false==don't care, true=on).
        /// </summary>
        bool[] m_colors;


        /// <summary>
        /// Initializes a new instance of the FitToElementRangeDialog.
        /// </summary>
        public FitToElementRangeDialog()
        {
            InitializeComponent();

            HelpRequested += FitToElementRangeDialog_HelpRequested;

            m_ignoreNotifications = false;

            InitializeDialog();
        }

        void FitToElementRangeDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerFitToElementRangeDialog");
            // Marking the request handled keeps it from passing on to the parent form.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Initialize the property values for DataGridListView controls,
        /// populates the ListView, and passes data to UI control classes.
        /// </summary>
        void InitializeDialog()
        {
            // Using a size smaller than the constructed size destroys the dialog.
            MinimumSize = this.Size;

            // Set the property values for all DataGridListView controls.
            AutoAreaDlgUtil.MakeDataGridList(m_dataGridReferences);
            AutoAreaDlgUtil.MakeDataGridList(m_dataGridLevels);
            AutoAreaDlgUtil.MakeDataGridList(m_dataGridCells);

            // Populate the list view with all items.
            PopulateLists();

            GetData();

            SetMSIcons();
        }


        // Pass the data to the ListView controls.
        void PopulateLists()
        {
            // Pass the data through the utility library to the list view.
            AutoAreaDlgUtil.PopulateElementTypesListView(m_elementTypesListView);
        }


        void GetData()
        {
            // The flag stays raised while the default check states are set, so handlers can tell
            // these forced changes from user clicks.
            m_ignoreNotifications = true;
            // Turn on searching both the master file and the references.
            if (m_ignoreNotifications)
            {
                m_checkboxMasterFile.Checked = true;
                // Setting this box raises CheckedChanged, which enables the references grid.
                m_checkboxReferences.Checked = true;
            }

            m_ignoreNotifications = false;
        }

        void SetMSIcons()
        {
        }

        void btnOk_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes the modal form. The designer also sets it on both
            // buttons.
            DialogResult = DialogResult.OK;
        }

        void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Expose the data as an object.
        /// </summary>
        public SettingsAutoArea Settings
        {
            get
            {
                // Each read builds a new settings object from the current control state.
                SettingsAutoArea settings = new SettingsAutoArea();
                settings.Mode = AutoAreaMode.ElementRange;

                settings.SearchMasterModel = m_checkboxMasterFile.Checked;
                settings.SearchReferences = m_checkboxReferences.Checked;
                // References are copied only while references are searched, so a disabled grid
                // never reaches the settings.
                if (settings.SearchReferences)
                {
                    // Copy the list from the grid to the settings list.
                    AutoAreaDlgUtil.DataGridListToIList(m_dataGridReferences, settings.References);
                }

                settings.IsTypesDefined = AutoAreaDlgUtil.copyBoolArray(settings.Types, AutoAreaDlgUtil.GetTypesBoolArray(m_elementTypesListView));

                // Copy the list from the grid to the settings list.
                AutoAreaDlgUtil.DataGridListToIList(m_dataGridLevels, settings.Levels);

                // Copy the list from the grid to the settings list.
                AutoAreaDlgUtil.DataGridListToIList(m_dataGridCells, settings.CellNames);

                // The array is null until a range has been validated or loaded, and again after a
                // failed parse.
                settings.IsStylesDefined = AutoAreaDlgUtil.copyBoolArray(settings.Styles, m_styles);

                settings.IsWeightsDefined = AutoAreaDlgUtil.copyBoolArray(settings.Weights, m_weights);

                settings.IsColorsDefined = AutoAreaDlgUtil.copyBoolArray(settings.Colors, m_colors);

                return settings;
            }

            set
            {
                SettingsAutoArea settings = value;

                m_checkboxMasterFile.Checked = settings.SearchMasterModel;
                m_checkboxReferences.Checked = settings.SearchReferences;
                AutoAreaDlgUtil.IListToDataGridList(settings.References, m_dataGridReferences);

                // When no types are defined, the list view keeps its current check states.
                if (settings.IsTypesDefined)
                {
                    foreach (ListViewItem item in m_elementTypesListView.Items)
                    {
                        MSElemListViewItem elementTypeItem = item as MSElemListViewItem;
                        // Types is indexed by item id minus one, so ids start at 1: id 1 reads
                        // Types[0].
                        elementTypeItem.Checked = settings.Types[elementTypeItem.m_id - 1];
                    }
                }

                AutoAreaDlgUtil.IListToDataGridList(settings.Levels, m_dataGridLevels);
                AutoAreaDlgUtil.IListToDataGridList(settings.CellNames, m_dataGridCells);

                if (settings.IsStylesDefined)
                {
                    // The settings array is kept as is. Validating always swaps in a new array, so
                    // later edits never write into it.
                    m_styles = settings.Styles;
                    m_stylesTextBox.Text = RangeList.ToString(m_styles);
                }
                if (settings.IsWeightsDefined)
                {
                    m_weights = settings.Weights;
                    m_weightsTextBox.Text = RangeList.ToString(m_weights);
                }
                if (settings.IsColorsDefined)
                {
                    m_colors = settings.Colors;
                    m_colorsTextBox.Text = RangeList.ToString(m_colors);
                }
            }
        }

        void m_checkboxReferences_CheckedChanged(object sender, EventArgs e)
        {
            // The grid is usable only while references are searched, matching the Settings getter,
            // which ignores it otherwise.
            m_dataGridReferences.Enabled = m_checkboxReferences.Checked;
        }

        void m_stylesTextBox_Validating(object sender, CancelEventArgs e)
        {
            // There are 8 style slots, 32 weight slots and 256 color slots. A fresh array each
            // time keeps earlier entries from carrying over.
            m_styles = new bool[8];
            string s;
            if (!RangeList.TryParse(m_stylesTextBox.Text, m_styles, out s))
            {
                // On failure the field becomes null and e.Cancel keeps focus in the box until the
                // text parses.
                m_styles = null;
                MessageBox.Show(LocalizableStrings.MESSAGE_Invalid_range);
                m_stylesTextBox.SelectAll();
                e.Cancel = true;
                return;
            }
            // The box shows the text TryParse returns instead of what was typed.
            m_stylesTextBox.Text = s;
        }

        void m_weightsTextBox_Validating(object sender, CancelEventArgs e)
        {
            m_weights = new bool[32];
            string s;
            if (!RangeList.TryParse(m_weightsTextBox.Text, m_weights, out s))
            {
                m_weights = null;
                MessageBox.Show(LocalizableStrings.MESSAGE_Invalid_range);
                m_weightsTextBox.SelectAll();
                e.Cancel = true;
                return;
            }
            m_weightsTextBox.Text = s;
        }

        void m_colorsTextBox_Validating(object sender, CancelEventArgs e)
        {
            m_colors = new bool[256];
            string s;
            if (!RangeList.TryParse(m_colorsTextBox.Text, m_colors, out s))
            {
                m_colors = null;
                MessageBox.Show(LocalizableStrings.MESSAGE_Invalid_range);
                m_colorsTextBox.SelectAll();
                e.Cancel = true;
                return;
            }
            m_colorsTextBox.Text = s;
        }

        void FitToElementRangeDialog_Load(object sender, EventArgs e)
        {
            AutoAreaDlgUtil.MakeFlexiColumnWidth(m_dataGridReferences);
            AutoAreaDlgUtil.MakeFlexiColumnWidth(m_dataGridLevels);
            AutoAreaDlgUtil.MakeFlexiColumnWidth(m_dataGridCells);
        }
    }
}
