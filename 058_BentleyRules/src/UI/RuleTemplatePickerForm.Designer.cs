namespace Bentley.Rules.UI
{
    using System.Windows.Forms;

    partial class RuleTemplatePickerForm
    {
        private System.ComponentModel.IContainer components;
        private RuleEditorControl m_ruleEditorControl;
        private Button m_cancelButton;
        private Button m_createRuleButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            AdvancedRuleEditorConfiguration advancedRuleEditorConfiguration1 = new AdvancedRuleEditorConfiguration();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleTemplatePickerForm));
            this.m_ruleEditorControl = new Bentley.Rules.UI.RuleEditorControl();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_createRuleButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_ruleEditorControl
            // 
            advancedRuleEditorConfiguration1.AllowCustomContextStrings = true;
            advancedRuleEditorConfiguration1.DuplicateConditionsAndActions = false;
            advancedRuleEditorConfiguration1.ParseOtherRulesForComponents = true;
            advancedRuleEditorConfiguration1.ParseTemplateRulesForComponents = true;
            advancedRuleEditorConfiguration1.Rule = null;
            advancedRuleEditorConfiguration1.RuleValidator = null;
            advancedRuleEditorConfiguration1.ShowAllowChainingCheckBox = false;
            advancedRuleEditorConfiguration1.ShowContextEditor = false;
            this.m_ruleEditorControl.AdvancedEditorConfiguration = advancedRuleEditorConfiguration1;
            resources.ApplyResources(this.m_ruleEditorControl, "m_ruleEditorControl");
            this.m_ruleEditorControl.DeleteRuleWarningText = null;
            this.m_ruleEditorControl.MinimumSize = new System.Drawing.Size(300, 400);
            this.m_ruleEditorControl.Name = "m_ruleEditorControl";
            this.m_ruleEditorControl.NewRuleFromTemplatesEnabled = true;
            this.m_ruleEditorControl.RuleCreationAndAdvancedEditingEnabled = false;
            this.m_ruleEditorControl.RuleSetEditingEnabled = false;
            this.m_ruleEditorControl.RuleToolStripItemDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.m_ruleEditorControl.ShowRuleSets = false;
            this.m_ruleEditorControl.ShowRuleToolStrip = true;
            this.m_ruleEditorControl.SimplePickerModeEnabled = false;
            this.m_ruleEditorControl.TemplatePickerWindowTitle = null;
            this.m_ruleEditorControl.SelectedRuleIndexChanged += new System.EventHandler<System.EventArgs>(this.m_ruleEditorControl_SelectedRuleIndexChanged);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_createRuleButton
            // 
            resources.ApplyResources(this.m_createRuleButton, "m_createRuleButton");
            this.m_createRuleButton.Name = "m_createRuleButton";
            this.m_createRuleButton.UseVisualStyleBackColor = true;
            this.m_createRuleButton.Click += new System.EventHandler(this.m_createRuleButton_Click);
            // 
            // RuleTemplatePickerForm
            // 
            this.AcceptButton = this.m_createRuleButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_createRuleButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_ruleEditorControl);
            this.Name = "RuleTemplatePickerForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);

        }
        #endregion
     }
}
