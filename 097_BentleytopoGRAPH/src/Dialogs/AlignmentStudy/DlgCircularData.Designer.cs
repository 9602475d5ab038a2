namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    partial class DlgCircularData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label labelPercent;
        private CPControls.CPNumericEditBox editGradient;
        private System.Windows.Forms.Label labelGradient;
        private CPControls.CPNumericEditBox editLength;
        private System.Windows.Forms.Label labelDistance;
        private CPControls.CPNumericEditBox editRadius;
        private System.Windows.Forms.Label labelRadius;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCircularData));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.labelPercent = new System.Windows.Forms.Label();
            this.editGradient = new CPControls.CPNumericEditBox();
            this.labelGradient = new System.Windows.Forms.Label();
            this.editLength = new CPControls.CPNumericEditBox();
            this.labelDistance = new System.Windows.Forms.Label();
            this.editRadius = new CPControls.CPNumericEditBox();
            this.labelRadius = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelPercent
            // 
            resources.ApplyResources(this.labelPercent, "labelPercent");
            this.labelPercent.Name = "labelPercent";
            // 
            // editGradient
            // 
            this.editGradient.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editGradient.DecimalDigits = 1;
            this.editGradient.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editGradient.FormatString = "0.000 m";
            this.editGradient.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editGradient, "editGradient");
            this.editGradient.Name = "editGradient";
            this.editGradient.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editGradient.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editGradient.ReadOnly = true;
            this.editGradient.RealValue = double.PositiveInfinity;
            this.editGradient.ShowUnit = true;
            this.editGradient.Value = null;
            this.editGradient.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editGradient.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelGradient
            // 
            resources.ApplyResources(this.labelGradient, "labelGradient");
            this.labelGradient.Name = "labelGradient";
            // 
            // editLength
            // 
            this.editLength.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLength.DecimalDigits = 3;
            this.editLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLength.FormatString = "0.000 m";
            this.editLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editLength, "editLength");
            this.editLength.Name = "editLength";
            this.editLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLength.RealValue = double.PositiveInfinity;
            this.editLength.ShowUnit = true;
            this.editLength.Value = null;
            this.editLength.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLength.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // editRadius
            // 
            this.editRadius.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRadius.DecimalDigits = 3;
            this.editRadius.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editRadius.FormatString = "0.000 m";
            this.editRadius.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editRadius, "editRadius");
            this.editRadius.Name = "editRadius";
            this.editRadius.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRadius.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRadius.RealValue = double.PositiveInfinity;
            this.editRadius.ShowUnit = true;
            this.editRadius.Value = null;
            this.editRadius.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editRadius.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelRadius
            // 
            resources.ApplyResources(this.labelRadius, "labelRadius");
            this.labelRadius.Name = "labelRadius";
            // 
            // DlgCircularData
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editRadius);
            this.Controls.Add(this.labelRadius);
            this.Controls.Add(this.labelPercent);
            this.Controls.Add(this.editGradient);
            this.Controls.Add(this.labelGradient);
            this.Controls.Add(this.editLength);
            this.Controls.Add(this.labelDistance);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCircularData";
            this.Load += new System.EventHandler(this.DlgCircularData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
