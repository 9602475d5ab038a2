namespace Bentley.Rules.UI
    {
    partial class AdvancedRuleEditorForm
        {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AdvancedRuleEditorControl m_advancedRuleEditorControl;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_okButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose ();
                }
            base.Dispose (disposing);
            }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent ()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (AdvancedRuleEditorForm));
            this.m_advancedRuleEditorControl = new AdvancedRuleEditorControl ();
            this.m_cancelButton = new System.Windows.Forms.Button ();
            this.m_okButton = new System.Windows.Forms.Button ();
            this.SuspendLayout ();
            // 
            // m_advancedRuleEditorControl
            // 
            resources.ApplyResources (this.m_advancedRuleEditorControl, "m_advancedRuleEditorControl");
            this.m_advancedRuleEditorControl.MinimumSize = new System.Drawing.Size (425, 525);
            this.m_advancedRuleEditorControl.Name = "m_advancedRuleEditorControl";
            this.m_advancedRuleEditorControl.RuleValidator = null;
            // 
            // m_cancelButton
            // 
            resources.ApplyResources (this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler (this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources (this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler (this.m_okButton_Click);
            // 
            // AdvancedRuleEditorForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.m_okButton);
            this.Controls.Add (this.m_cancelButton);
            this.Controls.Add (this.m_advancedRuleEditorControl);
            this.Name = "AdvancedRuleEditorForm";
            this.ShowIcon = false;
            this.ResumeLayout (false);
            }
        }
    }
