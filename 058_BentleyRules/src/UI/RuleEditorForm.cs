/*
 * Dialog that hosts a RuleEditorControl and lets the user confirm a rule choice. Both constructors
 * run InitializeComponent first. InitRuleForm then wires the control's parameter-link and
 * selection events so the OK button is re-evaluated whenever either fires, and it sets the
 * button's starting state. The OK button is enabled only while a rule is selected and passes
 * ECRuleValidationHelper.ValidateRule against the control's validator.
 */
namespace Bentley.Rules.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;

    public partial class RuleEditorForm : Form
    {
        public RuleEditorForm()
        {
            InitializeComponent();
            InitRuleForm();
        }

        public RuleEditorForm(IList<IECInstance> ruleInstances, Type validationType)
        {
            InitializeComponent();
            // The validation type is assigned before the rules are added, and InitRuleForm runs
            // afterward, so the first OK button state is computed with the rules already loaded.
            ruleEditorControl.ValidationType = validationType;
            ruleEditorControl.AddRules(ruleInstances);
            InitRuleForm();
        }

        private void InitRuleForm()
        {
            ruleEditorControl.ParameterLinkClicked += ruleEditorControl_RuleLinkClicked;
            ruleEditorControl.SelectedRuleIndexChanged += RuleListView_SelectedIndexChanged;
            UpdateOkButtonState();
         }

        public ECRule SelectedECRule
        {
            get { return ruleEditorControl.SelectedECRule; }
        }

        public IList<ECRule> ECRules
        {
            get { return ruleEditorControl.ECRules; }
        }

        public void AddRuleSet(IECNamedValueContainer ruleSet)
        {
            ruleEditorControl.AddRuleSet(ruleSet);
        }

        public RuleEditorControl EditorControl
        {
            get { return ruleEditorControl; }
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // Checked again at click time, and it also requires SelectedRuleHasAllParameters, so
            // an enabled button still does nothing while parameters are missing.
            if (ruleEditorControl.SelectedECRule != null && ruleEditorControl.SelectedRuleHasAllParameters)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void ruleEditorControl_RuleLinkClicked(object sender, ParameterChangeEventArgs e)
        {
            UpdateOkButtonState();
        }

        private void RuleListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOkButtonState();
        }

        private void UpdateOkButtonState()
        {
            ECRuleValidationInformation info = null;
            // The validation details returned in info are not used; only the pass or fail result
            // sets the button.
            if (ruleEditorControl.SelectedECRule != null && ECRuleValidationHelper.ValidateRule(ruleEditorControl.SelectedECRule, ruleEditorControl.RuleValidator, true, out info))
            {
                m_okButton.Enabled = true;
           }
            else
            {
                m_okButton.Enabled = false;
           }
       }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
