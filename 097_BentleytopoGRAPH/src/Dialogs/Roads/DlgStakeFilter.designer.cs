namespace Bentley.topoGRAPH.Dialogs.Roads {
    partial class DlgStakeFilter {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStakeFilter));
            this.checkSubdivision = new Janus.Windows.EditControls.UICheckBox();
            this.checkVertical = new Janus.Windows.EditControls.UICheckBox();
            this.checkSuperElevation = new Janus.Windows.EditControls.UICheckBox();
            this.checkWidening = new Janus.Windows.EditControls.UICheckBox();
            this.checkHorizontal = new Janus.Windows.EditControls.UICheckBox();
            this.btnApply = new Janus.Windows.EditControls.UIButton();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // checkSubdivision
            // 
            resources.ApplyResources(this.checkSubdivision, "checkSubdivision");
            this.checkSubdivision.Name = "checkSubdivision";
            this.checkSubdivision.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkSubdivision.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            // 
            // checkVertical
            // 
            resources.ApplyResources(this.checkVertical, "checkVertical");
            this.checkVertical.Name = "checkVertical";
            this.checkVertical.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkVertical.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            // 
            // checkSuperElevation
            // 
            resources.ApplyResources(this.checkSuperElevation, "checkSuperElevation");
            this.checkSuperElevation.Name = "checkSuperElevation";
            this.checkSuperElevation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkSuperElevation.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            // 
            // checkWidening
            // 
            resources.ApplyResources(this.checkWidening, "checkWidening");
            this.checkWidening.Name = "checkWidening";
            this.checkWidening.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkWidening.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            // 
            // checkHorizontal
            // 
            resources.ApplyResources(this.checkHorizontal, "checkHorizontal");
            this.checkHorizontal.Name = "checkHorizontal";
            this.checkHorizontal.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkHorizontal.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btnApply.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            // 
            // DlgStakeFilter
            // 
            this.AcceptButton = this.btnApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.checkHorizontal);
            this.Controls.Add(this.checkWidening);
            this.Controls.Add(this.checkSuperElevation);
            this.Controls.Add(this.checkVertical);
            this.Controls.Add(this.checkSubdivision);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgStakeFilter";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgStakeFilter_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.EditControls.UICheckBox checkSubdivision;
        private Janus.Windows.EditControls.UICheckBox checkVertical;
        private Janus.Windows.EditControls.UICheckBox checkSuperElevation;
        private Janus.Windows.EditControls.UICheckBox checkWidening;
        private Janus.Windows.EditControls.UICheckBox checkHorizontal;
        private Janus.Windows.EditControls.UIButton btnApply;
        private Janus.Windows.EditControls.UIButton btnCancel;
    }
}
