/*
 * A dialog that shows text in a read-only text box, nested in two panels, above a panel whose OK
 * button closes it with DialogResult.OK; sizes, docking and captions come from the form's
 * resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Expressions
    {
    /// <summary>
    /// A message box with sufficient space to allow scrolling big pieces of text
    /// </summary>
    public class ScrollableMessageBox : Bentley.MicroStation.WinForms.Adapter
        {
        /// <summary>
        /// Get or set the text shows in the writable area of the dialog box.
        /// </summary>
        public string MessageText
            {
            get
                {
                return this.m_textBox.Text;
                }
            set
                {
                // Setting replaces the whole displayed text; the box is read-only, so users cannot
                // edit it and the text changes only through this setter.
                this.m_textBox.Text = value;
                }
            }

        public ScrollableMessageBox()
            {
            InitializeComponent();
            }

        #region InitializeComponents
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        private IContainer components;
        private Panel m_buttonPanel;
        private Button m_OKButton;
        private Panel m_TopPanel;
        private Panel m_textPanel;
        private TextBox m_textBox;

        /// <summary>
        /// Layout is suspended while children are added and resources applied, then resumed, so
        /// controls are arranged in one pass.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScrollableMessageBox));

            this.m_buttonPanel = new Panel();
            this.m_OKButton = new Button();
            this.m_TopPanel = new Panel();
            this.m_textPanel = new Panel();
            this.m_textBox = new TextBox();
            this.m_buttonPanel.SuspendLayout();
            this.m_TopPanel.SuspendLayout();
            this.m_textPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // m_buttonPanel
            //
            this.m_buttonPanel.Controls.Add(this.m_OKButton);
            resources.ApplyResources(this.m_buttonPanel, "m_buttonPanel");
            this.m_buttonPanel.Name = "m_buttonPanel";
            //
            // m_OKButton
            //
            this.m_OKButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            //
            // m_TopPanel
            //
            this.m_TopPanel.Controls.Add(this.m_textPanel);
            resources.ApplyResources(this.m_TopPanel, "m_TopPanel");
            this.m_TopPanel.Name = "m_TopPanel";
            //
            // m_textPanel
            //
            this.m_textPanel.Controls.Add(this.m_textBox);
            resources.ApplyResources(this.m_textPanel, "m_textPanel");
            this.m_textPanel.Name = "m_textPanel";
            //
            // m_textBox
            //
            resources.ApplyResources(this.m_textBox, "m_textBox");
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.ReadOnly = true;
            //
            // ScrollableMessageBox
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_TopPanel);
            this.Controls.Add(this.m_buttonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScrollableMessageBox";
            this.m_buttonPanel.ResumeLayout(false);
            this.m_TopPanel.ResumeLayout(false);
            this.m_textPanel.ResumeLayout(false);
            this.m_textPanel.PerformLayout();
            this.ResumeLayout(false);

            }
        #endregion InitializeComponents
        }
    }
