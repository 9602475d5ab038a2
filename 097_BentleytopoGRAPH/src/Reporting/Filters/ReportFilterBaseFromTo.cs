using System.Windows.Forms;
using Janus.Windows.EditControls;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public partial class ReportFilterBaseFromTo : ReportFilterBase
    {
        #region constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public ReportFilterBaseFromTo()
        {
            InitializeComponent();
        }

        #endregion

        #region event handlers

        private void cboChoice_SelectedIndexChanged(object     sender, System.EventArgs e)
        {
            ChangeFilter();
        }

        protected override void ChangeFilter()
        {
            // Value 1 selects the name combos (cboFrom1, cboTo1); any other value shows the
            // numbered combos (cboFrom2, cboTo2). A value must be selected for the parse.
            bool b = ((int.Parse(cboChoice.SelectedValue.ToString()) == 1) ? true : false);

            cboFrom2.Visible = !b;
            cboTo2.Visible = !b;
            cboFrom1.Visible = b;
            cboTo1.Visible = b;
        }

        /// <summary>
        /// Rejects a key press when the resulting text of the combo
        /// is not contained in any of its string items.
        /// </summary>
        private void ComboValidationString_KeyPress(object 
            sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            UIComboBox combo = (UIComboBox)sender;

            char auxChar = e.KeyChar;
            string newKeyChar = auxChar.ToString();

            if (newKeyChar == "\b") // if backspace is pressed, then don't do nothing.
            {
                e.Handled = false;
                return;

            }

            //Create a string only with the Text + Key pressed.
            string sNom = combo.Text + e.KeyChar.ToString();

            string sNomAux = "";

            for (int ii = 0; ii < combo.Items.Count; ++ii)
            {
                // Items whose DataRow is not a string give null here and are skipped, so only
                // string items can match.
                sNomAux = combo.Items[ii].DataRow as string;

                if (!string.IsNullOrEmpty(sNomAux) && sNomAux.Contains(sNom))
                {
                    e.Handled = false;
                    return;
                }
            }

            // No item contains the typed text, so the key is swallowed. Matching is by substring:
            // typing "B" after "A" is accepted if an item is "XAB".
            e.Handled = true;
        }

        #endregion
    }
}
