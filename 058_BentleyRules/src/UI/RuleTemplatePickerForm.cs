/*
 * Dialog that lets the user pick a rule from template rule sets and hands back a copy of it.
 * InitForm builds the designer layout and switches the editor control into simple picker mode with
 * picker texts. It also makes a double-click on the inner rule list act like the create button.
 * The create button closes the dialog with OK only when a rule is selected, and it is enabled or
 * disabled as the selection changes.
 */
namespace Bentley.Rules.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Bentley.EC.Persistence;
    using Bentley.ECObjects.Schema;
    using Bentley.Exceptions;

    public partial class RuleTemplatePickerForm : Form
    {
        public RuleTemplatePickerForm()
        {
            InitForm();
        }

        public RuleTemplatePickerForm(IEnumerable<ECRuleSet> ruleSets)
        {
            // A null sequence is rejected through ThrowingPolicy before any controls are built.
            if (ruleSets == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSets"));

            InitForm();

            // Any rule sets already in the control are removed so that only the given sets are
            // shown; the first one is selected when there is at least one.
            m_ruleEditorControl.RemoveAllRuleSets();
            foreach (ECRuleSet ruleSet in ruleSets)
            {
                m_ruleEditorControl.AddRuleSet(ruleSet);
            }

            if (m_ruleEditorControl.ECRuleSets.Count > 0)
            {
                m_ruleEditorControl.SelectRuleSet(0);
            }

            if (m_ruleEditorControl.ECRuleSets.Count > 0)
            {
                m_ruleEditorControl.ShowRuleSets = true;
            }
        }

        private void InitForm()
        {
            InitializeComponent();

            m_ruleEditorControl.SimplePickerModeEnabled = true;
            m_ruleEditorControl.ShowRuleSets = true;
            m_ruleEditorControl.RuleDescriptionText = LocalizedStrings.TemplatePicker_RuleDescription;
            m_ruleEditorControl.RuleListText = LocalizedStrings.TemplatePicker_RuleListText;

            Control[] c = Controls.Find("m_ruleListView", true);
            // The rule list is looked up by name across all child controls and is hooked only if
            // exactly one match is found.
            if (c != null && c.Length == 1)
            {
                ListView view = c[0] as ListView;
                if (view != null)
                {
                    view.MouseDoubleClick += m_createRuleButton_Click;
                }
            }
        }

        public ECRule SelectedECRuleCopy
        {
            get
            {
                // Each read makes a new copy through CopySelectedRule.
                return m_ruleEditorControl.CopySelectedRule(false);
            }
        }

        private void m_ruleEditorControl_SelectedRuleIndexChanged(object sender, EventArgs e)
        {
            m_createRuleButton.Enabled = (m_ruleEditorControl.SelectedIndex != -1);
        }

        private void m_createRuleButton_Click(object sender, EventArgs e)
        {
            if (m_ruleEditorControl.SelectedECRule != null)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
