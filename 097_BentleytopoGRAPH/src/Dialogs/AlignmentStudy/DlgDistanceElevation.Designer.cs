namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    partial class DlgDistanceElevation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CPControls.CPNumericEditBox editElevation;
        private System.Windows.Forms.Label labelEloevation;
        private CPControls.CPNumericEditBox editDistance;
        private System.Windows.Forms.Label labelDistance;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDistanceElevation));
            this.editElevation = new CPControls.CPNumericEditBox();
            this.labelEloevation = new System.Windows.Forms.Label();
            this.editDistance = new CPControls.CPNumericEditBox();
            this.labelDistance = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // editElevation
            // 
            resources.ApplyResources(this.editElevation, "editElevation");
            this.editElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editElevation.DecimalDigits = 3;
            this.editElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editElevation.FormatString = "0.000 m";
            this.editElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editElevation.Name = "editElevation";
            this.editElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editElevation.RealValue = double.PositiveInfinity;
            this.editElevation.ShowUnit = true;
            this.editElevation.Value = null;
            this.editElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelEloevation
            // 
            resources.ApplyResources(this.labelEloevation, "labelEloevation");
            this.labelEloevation.Name = "labelEloevation";
            // 
            // editDistance
            // 
            resources.ApplyResources(this.editDistance, "editDistance");
            this.editDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDistance.DecimalDigits = 3;
            this.editDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDistance.FormatString = "0.000 m";
            this.editDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDistance.Name = "editDistance";
            this.editDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDistance.RealValue = double.PositiveInfinity;
            this.editDistance.ShowUnit = true;
            this.editDistance.Value = null;
            this.editDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgDistanceElevation
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editElevation);
            this.Controls.Add(this.labelEloevation);
            this.Controls.Add(this.editDistance);
            this.Controls.Add(this.labelDistance);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDistanceElevation";
            this.Load += new System.EventHandler(this.DlgDistanceElevation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
