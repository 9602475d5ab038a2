namespace Bentley.MicroStation.Print
{
    partial class PrintCancelForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintCancelForm));
            this.LabelPrintStatusText = new System.Windows.Forms.Label();
            this.LabelPrintStatus = new System.Windows.Forms.Label();
            this.ButtonCancelPrint = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelPrintStatusText
            // 
            this.LabelPrintStatusText.AccessibleDescription = resources.GetString("LabelPrintStatusText.AccessibleDescription");
            this.LabelPrintStatusText.AccessibleName = resources.GetString("LabelPrintStatusText.AccessibleName");
            this.LabelPrintStatusText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPrintStatusText.Anchor")));
            this.LabelPrintStatusText.AutoSize = ((bool)(resources.GetObject("LabelPrintStatusText.AutoSize")));
            this.LabelPrintStatusText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPrintStatusText.Dock")));
            this.LabelPrintStatusText.Enabled = ((bool)(resources.GetObject("LabelPrintStatusText.Enabled")));
            this.LabelPrintStatusText.Font = ((System.Drawing.Font)(resources.GetObject("LabelPrintStatusText.Font")));
            this.LabelPrintStatusText.Image = ((System.Drawing.Image)(resources.GetObject("LabelPrintStatusText.Image")));
            this.LabelPrintStatusText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatusText.ImageAlign")));
            this.LabelPrintStatusText.ImageIndex = ((int)(resources.GetObject("LabelPrintStatusText.ImageIndex")));
            this.LabelPrintStatusText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPrintStatusText.ImeMode")));
            this.LabelPrintStatusText.Location = ((System.Drawing.Point)(resources.GetObject("LabelPrintStatusText.Location")));
            this.LabelPrintStatusText.Name = "LabelPrintStatusText";
            this.LabelPrintStatusText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPrintStatusText.RightToLeft")));
            this.LabelPrintStatusText.Size = ((System.Drawing.Size)(resources.GetObject("LabelPrintStatusText.Size")));
            this.LabelPrintStatusText.TabIndex = ((int)(resources.GetObject("LabelPrintStatusText.TabIndex")));
            this.LabelPrintStatusText.Text = resources.GetString("LabelPrintStatusText.Text");
            this.LabelPrintStatusText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatusText.TextAlign")));
            this.LabelPrintStatusText.Visible = ((bool)(resources.GetObject("LabelPrintStatusText.Visible")));
            // 
            // LabelPrintStatus
            // 
            this.LabelPrintStatus.AccessibleDescription = resources.GetString("LabelPrintStatus.AccessibleDescription");
            this.LabelPrintStatus.AccessibleName = resources.GetString("LabelPrintStatus.AccessibleName");
            this.LabelPrintStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LabelPrintStatus.Anchor")));
            this.LabelPrintStatus.AutoSize = ((bool)(resources.GetObject("LabelPrintStatus.AutoSize")));
            this.LabelPrintStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LabelPrintStatus.Dock")));
            this.LabelPrintStatus.Enabled = ((bool)(resources.GetObject("LabelPrintStatus.Enabled")));
            this.LabelPrintStatus.Font = ((System.Drawing.Font)(resources.GetObject("LabelPrintStatus.Font")));
            this.LabelPrintStatus.Image = ((System.Drawing.Image)(resources.GetObject("LabelPrintStatus.Image")));
            this.LabelPrintStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatus.ImageAlign")));
            this.LabelPrintStatus.ImageIndex = ((int)(resources.GetObject("LabelPrintStatus.ImageIndex")));
            this.LabelPrintStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LabelPrintStatus.ImeMode")));
            this.LabelPrintStatus.Location = ((System.Drawing.Point)(resources.GetObject("LabelPrintStatus.Location")));
            this.LabelPrintStatus.Name = "LabelPrintStatus";
            this.LabelPrintStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LabelPrintStatus.RightToLeft")));
            this.LabelPrintStatus.Size = ((System.Drawing.Size)(resources.GetObject("LabelPrintStatus.Size")));
            this.LabelPrintStatus.TabIndex = ((int)(resources.GetObject("LabelPrintStatus.TabIndex")));
            this.LabelPrintStatus.Text = resources.GetString("LabelPrintStatus.Text");
            this.LabelPrintStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LabelPrintStatus.TextAlign")));
            this.LabelPrintStatus.Visible = ((bool)(resources.GetObject("LabelPrintStatus.Visible")));
            // 
            // ButtonCancelPrint
            // 
            this.ButtonCancelPrint.AccessibleDescription = resources.GetString("ButtonCancelPrint.AccessibleDescription");
            this.ButtonCancelPrint.AccessibleName = resources.GetString("ButtonCancelPrint.AccessibleName");
            this.ButtonCancelPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ButtonCancelPrint.Anchor")));
            this.ButtonCancelPrint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonCancelPrint.BackgroundImage")));
            this.ButtonCancelPrint.Cursor = System.Windows.Forms.Cursors.Default;
            this.ButtonCancelPrint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ButtonCancelPrint.Dock")));
            this.ButtonCancelPrint.Enabled = ((bool)(resources.GetObject("ButtonCancelPrint.Enabled")));
            this.ButtonCancelPrint.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ButtonCancelPrint.FlatStyle")));
            this.ButtonCancelPrint.Font = ((System.Drawing.Font)(resources.GetObject("ButtonCancelPrint.Font")));
            this.ButtonCancelPrint.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCancelPrint.Image")));
            this.ButtonCancelPrint.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonCancelPrint.ImageAlign")));
            this.ButtonCancelPrint.ImageIndex = ((int)(resources.GetObject("ButtonCancelPrint.ImageIndex")));
            this.ButtonCancelPrint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ButtonCancelPrint.ImeMode")));
            this.ButtonCancelPrint.Location = ((System.Drawing.Point)(resources.GetObject("ButtonCancelPrint.Location")));
            this.ButtonCancelPrint.Name = "ButtonCancelPrint";
            this.ButtonCancelPrint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ButtonCancelPrint.RightToLeft")));
            this.ButtonCancelPrint.Size = ((System.Drawing.Size)(resources.GetObject("ButtonCancelPrint.Size")));
            this.ButtonCancelPrint.TabIndex = ((int)(resources.GetObject("ButtonCancelPrint.TabIndex")));
            this.ButtonCancelPrint.Text = resources.GetString("ButtonCancelPrint.Text");
            this.ButtonCancelPrint.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ButtonCancelPrint.TextAlign")));
            this.ButtonCancelPrint.Visible = ((bool)(resources.GetObject("ButtonCancelPrint.Visible")));
            this.ButtonCancelPrint.Click += new System.EventHandler(this.ButtonCancelPrint_Click);
            // 
            // PrintCancelForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.LabelPrintStatusText);
            this.Controls.Add(this.LabelPrintStatus);
            this.Controls.Add(this.ButtonCancelPrint);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PrintCancelForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
        #endregion
        #region Private data
        private delegate void CloseFormDelegate();
        private delegate void SetStringValueDelegate(string value);
        #endregion

        private System.Windows.Forms.Label LabelPrintStatusText;
        private System.Windows.Forms.Label LabelPrintStatus;
        private System.Windows.Forms.Button ButtonCancelPrint;
        public bool IsLoaded = false;
        public event OperationCancelledDelegate OnPrintCancelled;
    }
}
