/*
 * A modal form that collects a find string, a replace string and a scope choice, all read back
 * through properties after the dialog closes. Pressing F1 opens the dialog's help topic instead of
 * the default help processing. Setting the scope to all also disables the choice of applying to
 * the selection.
 */
using System.Windows.Forms;

namespace PrintOrganizer
{
    internal partial class FindReplaceDialog : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FindReplaceDialog() : base()
        {
            InitializeComponent();

            // Routes the F1 help request to the dialog's own help topic.
            HelpRequested += new HelpEventHandler(this.FindReplaceDialog_HelpRequested);
        }

        private void FindReplaceDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerFindReplaceDialog");
            // Indicate that the help event was handled and no further help processing
            // should occur.
            hlpevent.Handled = true;
        }

        public string FindString
        {
            get { return m_textBoxFind.Text; }
        }

        public string ReplaceString
        {
            get { return m_textBoxReplace.Text; }
        }

        public FindAndReplaceOption SelectionOption
        {
            // Only the "all" radio button is tested, so any state where it is unchecked reports
            // Selection.
            get 
            { 
                if (m_radioBtnApplyAll.Checked)
                    return FindAndReplaceOption.All;
                
                return FindAndReplaceOption.Selection;
            }
            set { SetSelectionOption(value); }
        }

        private void SetSelectionOption(FindAndReplaceOption value)
        {
            if (value == FindAndReplaceOption.All)
            {
                m_radioBtnApplyAll.Checked = true;
                m_radioBtnApplySelected.Checked = false;
                // With All, the user cannot switch to the selection, since that button is greyed
                // out. Setting Selection turns it back on, so callers choose whether a selection
                // scope is offered at all.
                m_radioBtnApplySelected.Enabled = false;
            }
            else
            {
                m_radioBtnApplyAll.Checked = false;
                m_radioBtnApplySelected.Checked = true;
                m_radioBtnApplySelected.Enabled = true;
            }
        }
    }
}
