namespace Bentley.Rules.UI
{
    partial class RuleViewReplaceControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleViewReplaceControl));
            this.m_directionsLabel = new System.Windows.Forms.Label();
            this.m_ruleViewAndEditTextBox = new Bentley.UI.Controls.WinForms.HtmlLinkRichTextBox();
            this.SuspendLayout();
            // 
            // m_directionsLabel
            // 
            resources.ApplyResources(this.m_directionsLabel, "m_directionsLabel");
            this.m_directionsLabel.Name = "m_directionsLabel";
            // 
            // m_ruleViewAndEditTextBox
            // 
            resources.ApplyResources(this.m_ruleViewAndEditTextBox, "m_ruleViewAndEditTextBox");
            this.m_ruleViewAndEditTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_ruleViewAndEditTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_ruleViewAndEditTextBox.Name = "m_ruleViewAndEditTextBox";
            this.m_ruleViewAndEditTextBox.ReadOnly = true;
            this.m_ruleViewAndEditTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.m_ruleViewAndEditTextBox_LinkClicked);
            // 
            // RuleViewReplaceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ruleViewAndEditTextBox);
            this.Controls.Add(this.m_directionsLabel);
            this.MinimumSize = new System.Drawing.Size(300, 75);
            this.Name = "RuleViewReplaceControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_directionsLabel;
        private Bentley.UI.Controls.WinForms.HtmlLinkRichTextBox m_ruleViewAndEditTextBox;
    }
}
