namespace Bentley.Rules.UI
{
    using System.Windows.Forms;

    partial class RuleSetEditor
    {        
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleSetEditor));
            this.m_ruleSetListBox = new System.Windows.Forms.ListBox();
            this.m_newRuleSetButton = new System.Windows.Forms.Button();
            this.m_deleteRuleSetButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_nameLabel = new System.Windows.Forms.Label();
            this.m_ruleSetNameTextBox = new System.Windows.Forms.TextBox();
            this.m_descriptionLabel = new System.Windows.Forms.Label();
            this.m_ruleSetDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_chainingLabel = new System.Windows.Forms.Label();
            this.m_ruleSetChainingBehaviorComboBox = new System.Windows.Forms.ComboBox();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_baseQueryButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_ruleSetListBox
            // 
            resources.ApplyResources(this.m_ruleSetListBox, "m_ruleSetListBox");
            this.m_ruleSetListBox.FormattingEnabled = true;
            this.m_ruleSetListBox.Name = "m_ruleSetListBox";
            this.m_ruleSetListBox.SelectedIndexChanged += new System.EventHandler(this.m_ruleSetListBox_SelectedIndexChanged);
            // 
            // m_newRuleSetButton
            // 
            resources.ApplyResources(this.m_newRuleSetButton, "m_newRuleSetButton");
            this.m_newRuleSetButton.Name = "m_newRuleSetButton";
            this.m_newRuleSetButton.UseVisualStyleBackColor = true;
            this.m_newRuleSetButton.Click += new System.EventHandler(this.m_newRuleSetButton_Click);
            // 
            // m_deleteRuleSetButton
            // 
            resources.ApplyResources(this.m_deleteRuleSetButton, "m_deleteRuleSetButton");
            this.m_deleteRuleSetButton.Name = "m_deleteRuleSetButton";
            this.m_deleteRuleSetButton.UseVisualStyleBackColor = true;
            this.m_deleteRuleSetButton.Click += new System.EventHandler(this.m_deleteRuleSetButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_nameLabel
            // 
            resources.ApplyResources(this.m_nameLabel, "m_nameLabel");
            this.m_nameLabel.Name = "m_nameLabel";
            // 
            // m_ruleSetNameTextBox
            // 
            resources.ApplyResources(this.m_ruleSetNameTextBox, "m_ruleSetNameTextBox");
            this.m_ruleSetNameTextBox.Name = "m_ruleSetNameTextBox";
            this.m_ruleSetNameTextBox.TextChanged += new System.EventHandler(this.m_ruleSetNameTextBox_TextChanged);
            // 
            // m_descriptionLabel
            // 
            resources.ApplyResources(this.m_descriptionLabel, "m_descriptionLabel");
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            // 
            // m_ruleSetDescriptionTextBox
            // 
            resources.ApplyResources(this.m_ruleSetDescriptionTextBox, "m_ruleSetDescriptionTextBox");
            this.m_ruleSetDescriptionTextBox.Name = "m_ruleSetDescriptionTextBox";
            this.m_ruleSetDescriptionTextBox.TextChanged += new System.EventHandler(this.m_ruleSetDescriptionTextBox_TextChanged);
            // 
            // m_chainingLabel
            // 
            resources.ApplyResources(this.m_chainingLabel, "m_chainingLabel");
            this.m_chainingLabel.Name = "m_chainingLabel";
            // 
            // m_ruleSetChainingBehaviorComboBox
            // 
            resources.ApplyResources(this.m_ruleSetChainingBehaviorComboBox, "m_ruleSetChainingBehaviorComboBox");
            this.m_ruleSetChainingBehaviorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ruleSetChainingBehaviorComboBox.FormattingEnabled = true;
            this.m_ruleSetChainingBehaviorComboBox.Name = "m_ruleSetChainingBehaviorComboBox";
            this.m_ruleSetChainingBehaviorComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_ruleSetChainingBehaviorComboBox_SelectionChangeCommitted);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_baseQueryButton
            // 
            resources.ApplyResources(this.m_baseQueryButton, "m_baseQueryButton");
            this.m_baseQueryButton.Name = "m_baseQueryButton";
            this.m_baseQueryButton.UseVisualStyleBackColor = true;
            this.m_baseQueryButton.Click += new System.EventHandler(this.m_baseQueryButton_Click);
            // 
            // RuleSetEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_baseQueryButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_ruleSetChainingBehaviorComboBox);
            this.Controls.Add(this.m_chainingLabel);
            this.Controls.Add(this.m_ruleSetDescriptionTextBox);
            this.Controls.Add(this.m_descriptionLabel);
            this.Controls.Add(this.m_ruleSetNameTextBox);
            this.Controls.Add(this.m_nameLabel);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_deleteRuleSetButton);
            this.Controls.Add(this.m_newRuleSetButton);
            this.Controls.Add(this.m_ruleSetListBox);
            this.Name = "RuleSetEditor";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ListBox m_ruleSetListBox;
        private Button m_newRuleSetButton;
        private Button m_deleteRuleSetButton;
        private Button m_cancelButton;
        private Label m_nameLabel;
        private TextBox m_ruleSetNameTextBox;
        private Label m_descriptionLabel;
        private TextBox m_ruleSetDescriptionTextBox;
        private Label m_chainingLabel;
        private ComboBox m_ruleSetChainingBehaviorComboBox;
        private Button m_okButton;
        private Button m_baseQueryButton;
    }
}
