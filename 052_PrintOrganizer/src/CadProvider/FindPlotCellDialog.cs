/*
 * Lets the user set up a plot cell search: which cell names to look for, whether to search the
 * master file and the listed references, and whether to take every matching cell or only the
 * first. Callers exchange state through the Settings property, whose setter loads the controls and
 * whose getter builds a fresh SettingsAutoArea from them. The OK button stays enabled only while
 * the cell grid yields at least one name, rechecked on load, on row removal and again on click. In
 * the ModifyPrintDefinitions context the search mode radios are hidden and the getter reports the
 * single-cell mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrintOrganizer.CadProvider
    {
    //=======================================================================================
    //! FindPlotCellDialog is for making changes to plot cell properties
    //!
    //!
    //! @bsiclass
    //=======================================================================================
    internal partial class FindPlotCellDialog : Form
        {
        // Member data
        private CreatePrintStyleContext m_context;

        //-------------------------------------------------------------------------------------------
        //! FindPlotCellDialog constructor
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        public FindPlotCellDialog (CreatePrintStyleContext context)
            {
            // m_context must be set before InitializeDialog, which reads it to decide whether to
            // hide the mode radios. InitializeComponent must also run first, because it creates
            // the controls that InitializeDialog touches.
            m_context = context;

            InitializeComponent ();

            HelpRequested += new HelpEventHandler (FindPlotCellDialog_HelpRequested);

            InitializeDialog ();
            }

        //----------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void FindPlotCellDialog_HelpRequested (object sender, HelpEventArgs hlpevent)
            {
            Utilities.ShowDialogHelp (this, "PrintOrganizerFindPlotCellDialog");
            // Marking the event handled stops the help request from travelling on to parent
            // controls after this dialog's topic is shown.
            hlpevent.Handled = true;
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void InitializeDialog ()
            {
            // The laid-out size from the designer resources becomes the floor, so the dialog
            // cannot be made smaller than that.
            MinimumSize = this.Size;

            AutoAreaDlgUtil.MakeDataGridList (m_dataGridReferences);
            AutoAreaDlgUtil.MakeDataGridList (m_dataGridCells);

            // Set defaults
            m_checkboxMasterFile.Checked    = true;
            // If this changes the box's state, CheckedChanged fires and the references grid's
            // enabled state follows it.
            m_checkboxReferences.Checked    = true;

            SetMSIcons ();

            // Hide the cell search mode selection when modifying print definitions
            if (m_context == CreatePrintStyleContext.ModifyPrintDefinitions)
                {
                // Hidden radios keep their checked state, but the Settings getter ignores them in
                // this context.
                m_radioButtonAllCells.Hide ();
                m_radioButtonFirstCell.Hide ();
                }
            }
        
        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void SetMSIcons ()
            {
            }

        //-------------------------------------------------------------------------------------------
        //! @bsiproperty
        //+---------------+---------------+---------------+---------------+---------------+------*/
        public Bentley.MicroStation.Print.SettingsAutoArea Settings
            {
            get
                {
                Bentley.MicroStation.Print.SettingsAutoArea settings = new Bentley.MicroStation.Print.SettingsAutoArea ();

                // The context is tested first so that hidden radios never decide the mode. With
                // ModifyPrintDefinitions the result is FindPlotCell even if the setter checked All
                // Cells.
                if ((m_context != CreatePrintStyleContext.ModifyPrintDefinitions) && m_radioButtonAllCells.Checked)
                    settings.Mode = Bentley.MicroStation.Print.AutoAreaMode.FindPlotCells;
                else
                    settings.Mode = Bentley.MicroStation.Print.AutoAreaMode.FindPlotCell;

                settings.SearchMasterModel  = m_checkboxMasterFile.Checked;
                settings.SearchReferences   = m_checkboxReferences.Checked;

                // The references grid is read only when its checkbox is on; with it off, the
                // grid's rows are not read, whatever the grid still shows.
                if (settings.SearchReferences)
                    AutoAreaDlgUtil.DataGridListToIList (m_dataGridReferences, settings.References);

                // Cell names are read on every call, and EnableDisableOkButton and the OK click
                // both count names through this getter.
                AutoAreaDlgUtil.DataGridListToIList (m_dataGridCells, settings.CellNames);

                return settings;
                }
            set
                {
                Bentley.MicroStation.Print.SettingsAutoArea settings = value;

                // Any mode other than FindPlotCells checks the first-cell radio, even when the
                // radios are hidden.
                if (Bentley.MicroStation.Print.AutoAreaMode.FindPlotCells == settings.Mode)
                    m_radioButtonAllCells.Checked = true;
                else
                    m_radioButtonFirstCell.Checked = true;

                m_checkboxMasterFile.Checked    = settings.SearchMasterModel;
                // Setting this checkbox can raise CheckedChanged, which brings the references
                // grid's enabled state in line with the loaded value.
                m_checkboxReferences.Checked    = settings.SearchReferences;

                AutoAreaDlgUtil.IListToDataGridList (settings.References, m_dataGridReferences);

                // A null or empty cell name list leaves the cell grid as it was instead of
                // clearing it.
                if (null != settings.CellNames && settings.CellNames.Count > 0)
                    AutoAreaDlgUtil.IListToDataGridList (settings.CellNames, m_dataGridCells);
                }
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void m_checkboxReferences_CheckedChanged (object sender, EventArgs e)
            {
            m_dataGridReferences.Enabled = m_checkboxReferences.Checked;
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void FindPlotCellDialog_Load (object sender, EventArgs e)
            {
            AutoAreaDlgUtil.MakeFlexiColumnWidth (m_dataGridReferences);
            AutoAreaDlgUtil.MakeFlexiColumnWidth (m_dataGridCells);

            // Load runs when the form is first shown, so this check sees any cell names already
            // given to Settings; with none, OK starts disabled.
            EnableDisableOkButton ();
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void m_dataGridCells_RowsRemoved (object sender, DataGridViewRowsRemovedEventArgs e)
            {
            // Deleting rows may leave the cell grid without names, so the OK state is recomputed.
            EnableDisableOkButton ();
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void m_dataGridCells_CellBeginEdit (object sender, DataGridViewCellCancelEventArgs e)
            {
            // Any edit means we could potentially have a valid cell name
            m_btnOk.Enabled = true;
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void m_btnOk_Click (object sender, EventArgs e)
            {
            // CellBeginEdit enables OK as soon as an edit starts, so a name that was typed and
            // then cleared can still reach here; this is the final check.
            Bentley.MicroStation.Print.SettingsAutoArea settings = this.Settings;

            if (null == settings.CellNames || 0 == settings.CellNames.Count)
                {
                MessageBox.Show (LocalizableStrings.MESSAGE_EmptyCellName, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The button's DialogResult is OK, which would close the form. Resetting it to
                // None after the warning keeps the dialog open for correction.
                this.DialogResult = DialogResult.None;
                }
            }

        //-------------------------------------------------------------------------------------------
        //! @bsimethod
        //+---------------+---------------+---------------+---------------+---------------+------*/
        private void EnableDisableOkButton ()
            {
            // The full settings object is built only to count its cell names; a null or zero count
            // disables OK.
            Bentley.MicroStation.Print.SettingsAutoArea settings = this.Settings;

            if (null != settings.CellNames && settings.CellNames.Count > 0)
                m_btnOk.Enabled = true;
            else
                m_btnOk.Enabled = false;
            }
        }
    }
