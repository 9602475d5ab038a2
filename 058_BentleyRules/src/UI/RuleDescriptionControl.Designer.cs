namespace Bentley.Rules.UI
{
    partial class RuleDescriptionControl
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleDescriptionControl));
            this.m_ruleDescriptionToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_customDescriptionButton = new System.Windows.Forms.ToolStripButton();
            this.m_generatedDescriptionButton = new System.Windows.Forms.ToolStripButton();
            this.m_previewDescriptionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_editDescriptionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.m_linkByRegexTextBox = new LinkByRegexTextBox();
            this.m_descriptionContainer = new System.Windows.Forms.TableLayoutPanel();
            this.m_ruleDescriptionToolStrip.SuspendLayout();
            this.m_descriptionContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ruleDescriptionToolStrip
            // 
            resources.ApplyResources(this.m_ruleDescriptionToolStrip, "m_ruleDescriptionToolStrip");
            this.m_ruleDescriptionToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_customDescriptionButton,
            this.m_generatedDescriptionButton,
            this.m_previewDescriptionToolStripButton,
            this.m_editDescriptionToolStripButton});
            this.m_ruleDescriptionToolStrip.Name = "m_ruleDescriptionToolStrip";
            // 
            // m_customDescriptionButton
            // 
            this.m_customDescriptionButton.Checked = true;
            this.m_customDescriptionButton.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.m_customDescriptionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_customDescriptionButton, "m_customDescriptionButton");
            this.m_customDescriptionButton.Name = "m_customDescriptionButton";
            this.m_customDescriptionButton.Click += new System.EventHandler(this.m_customDescriptionButton_Click);
            // 
            // m_generatedDescriptionButton
            // 
            this.m_generatedDescriptionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_generatedDescriptionButton, "m_generatedDescriptionButton");
            this.m_generatedDescriptionButton.Name = "m_generatedDescriptionButton";
            this.m_generatedDescriptionButton.Click += new System.EventHandler(this.m_generatedDescriptionButton_Click);
            // 
            // m_previewDescriptionToolStripButton
            // 
            this.m_previewDescriptionToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_previewDescriptionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_previewDescriptionToolStripButton, "m_previewDescriptionToolStripButton");
            this.m_previewDescriptionToolStripButton.Name = "m_previewDescriptionToolStripButton";
            this.m_previewDescriptionToolStripButton.Click += new System.EventHandler(this.m_previewDescriptionToolStripButton_Click);
            // 
            // m_editDescriptionToolStripButton
            // 
            this.m_editDescriptionToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.m_editDescriptionToolStripButton.Checked = true;
            this.m_editDescriptionToolStripButton.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.m_editDescriptionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_editDescriptionToolStripButton, "m_editDescriptionToolStripButton");
            this.m_editDescriptionToolStripButton.Name = "m_editDescriptionToolStripButton";
            this.m_editDescriptionToolStripButton.Click += new System.EventHandler(this.m_editDescriptionToolStripButton_Click);
            // 
            // m_linkByRegexTextBox
            // 
            this.m_linkByRegexTextBox.AcceptsTab = true;
            this.m_linkByRegexTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.m_linkByRegexTextBox, "m_linkByRegexTextBox");
            this.m_linkByRegexTextBox.Name = "m_linkByRegexTextBox";
            this.m_linkByRegexTextBox.RegexLinkNotClickedEvent += new System.EventHandler<System.Windows.Forms.MouseEventArgs>(this.m_linkByRegexTextBox_RegexLinkNotClickedEvent);
            this.m_linkByRegexTextBox.RegexLinkClickedEvent += new System.EventHandler<RegexLinkClickedEventArgs>(this.m_linkByRegexTextBox_RegexLinkClickedEvent);
            this.m_linkByRegexTextBox.TextChanged += new System.EventHandler(this.m_linkByRegexTextBox_TextChanged);
            // 
            // m_descriptionContainer
            // 
            resources.ApplyResources(this.m_descriptionContainer, "m_descriptionContainer");
            this.m_descriptionContainer.Controls.Add(this.m_linkByRegexTextBox, 0, 0);
            this.m_descriptionContainer.Name = "m_descriptionContainer";
            // 
            // RuleDescriptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_descriptionContainer);
            this.Controls.Add(this.m_ruleDescriptionToolStrip);
            this.Name = "RuleDescriptionControl";
            this.m_ruleDescriptionToolStrip.ResumeLayout(false);
            this.m_ruleDescriptionToolStrip.PerformLayout();
            this.m_descriptionContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip m_ruleDescriptionToolStrip;
        private LinkByRegexTextBox m_linkByRegexTextBox;
        private System.Windows.Forms.ToolStripButton m_customDescriptionButton;
        private System.Windows.Forms.ToolStripButton m_generatedDescriptionButton;
        private System.Windows.Forms.TableLayoutPanel m_descriptionContainer;
        private System.Windows.Forms.ToolStripButton m_previewDescriptionToolStripButton;
        private System.Windows.Forms.ToolStripButton m_editDescriptionToolStripButton;

    }
}
