namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    partial class DlgReportErrors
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgReportErrors));
            this.editErrors = new Janus.Windows.GridEX.EditControls.EditBox();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // editErrors
            // 
            resources.ApplyResources(this.editErrors, "editErrors");
            this.editErrors.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrors.Multiline = true;
            this.editErrors.Name = "editErrors";
            this.editErrors.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editErrors.ReadOnly = true;
            this.editErrors.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.editErrors.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgReportErrors
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.editErrors);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgReportErrors";
            this.Load += new System.EventHandler(this.DlgReportErrors_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.GridEX.EditControls.EditBox editErrors;
        private Janus.Windows.EditControls.UIButton buttonOk;
    }
}
