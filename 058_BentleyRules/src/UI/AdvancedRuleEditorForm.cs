/*
 * Hosts the advanced rule editor control in a dialog with OK and Cancel buttons. OK first checks
 * the control's RuleValidationInfo. If the rule is invalid, it shows the validation messages and
 * lets the user choose whether to go on. Only then does it close with DialogResult.OK. Cancel
 * always closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using System.Workflow.Activities.Rules;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// The rule editor form
    /// </summary>
    public partial class AdvancedRuleEditorForm : Form
        {
        /// <summary>
        /// Initializes an instance of the form
        /// </summary>
        public AdvancedRuleEditorForm ()
            {
            InitializeComponent ();
            }

        /// <summary>
        /// Gets the editor control
        /// </summary>
        public AdvancedRuleEditorControl EditorControl
            {
            get { return this.m_advancedRuleEditorControl; }
            }

        private void m_okButton_Click (object sender, EventArgs e)
            {
            if (!this.EditorControl.RuleValidationInfo.ValidationSuccessful)
                {
                // Choosing OK in this message box accepts the invalid rule anyway. Choosing
                // Cancel, or dismissing the box, returns early so the form stays open for further
                // editing.
                DialogResult result = MessageBox.Show (this, this.EditorControl.RuleValidationInfo.ToString (),
                    LocalizedStrings.InvalidRule, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (result != System.Windows.Forms.DialogResult.OK)
                    {
                    return;
                    }
                }

            this.DialogResult = DialogResult.OK;
            this.Close ();
            }

        private void m_cancelButton_Click (object sender, EventArgs e)
            {
            this.DialogResult = DialogResult.Cancel;
            this.Close ();
            }

        private void AdvancedRuleEditorForm_KeyDown (object sender, KeyEventArgs e)
            {
            if (this.ActiveControl is LinkByRegexTextBox)
                {
                return;
                }
            this.m_okButton_Click (this, new EventArgs());
            }
        }
    }
