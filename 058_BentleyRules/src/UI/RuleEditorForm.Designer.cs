namespace Bentley.Rules.UI
{
    using System;
    using System.Windows.Forms;

    partial class RuleEditorForm
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel baseTable;
        private RuleEditorControl ruleEditorControl;
        private FlowLayoutPanel buttonFlowLayout;
        private Button m_okButton;
        private Button m_cancelButton;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleEditorForm));
            this.baseTable = new System.Windows.Forms.TableLayoutPanel();
            this.ruleEditorControl = new Bentley.Rules.UI.RuleEditorControl();
            this.buttonFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.baseTable.SuspendLayout();
            this.buttonFlowLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // baseTable
            // 
            resources.ApplyResources(this.baseTable, "baseTable");
            this.baseTable.Controls.Add(this.ruleEditorControl, 0, 0);
            this.baseTable.Controls.Add(this.buttonFlowLayout, 0, 1);
            this.baseTable.Name = "baseTable";
            // 
            // ruleEditorControl
            // 
            resources.ApplyResources(this.ruleEditorControl, "ruleEditorControl");
            this.ruleEditorControl.MinimumSize = new System.Drawing.Size(300, 400);
            this.ruleEditorControl.Name = "ruleEditorControl";
            this.ruleEditorControl.NewRuleFromTemplatesEnabled = true;
            this.ruleEditorControl.RuleCreationAndAdvancedEditingEnabled = true;
            this.ruleEditorControl.RuleSetEditingEnabled = true;
            this.ruleEditorControl.RuleToolStripItemDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.ruleEditorControl.ShowRuleSets = true;
            this.ruleEditorControl.ShowRuleToolStrip = true;
            this.ruleEditorControl.SimplePickerModeEnabled = false;
            // 
            // buttonFlowLayout
            // 
            resources.ApplyResources(this.buttonFlowLayout, "buttonFlowLayout");
            this.buttonFlowLayout.Controls.Add(this.m_cancelButton);
            this.buttonFlowLayout.Controls.Add(this.m_okButton);
            this.buttonFlowLayout.Name = "buttonFlowLayout";
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // RuleEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baseTable);
            this.DoubleBuffered = true;
            this.Name = "RuleEditorForm";
            this.ShowIcon = false;
            this.baseTable.ResumeLayout(false);
            this.baseTable.PerformLayout();
            this.buttonFlowLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
     }
}
