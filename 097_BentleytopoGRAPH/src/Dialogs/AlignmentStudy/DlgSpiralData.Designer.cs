namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    partial class DlgSpiralData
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSpiralData));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editRadius = new CPControls.CPNumericEditBox();
            this.labelRadius = new System.Windows.Forms.Label();
            this.labelPercent = new System.Windows.Forms.Label();
            this.editGradient = new CPControls.CPNumericEditBox();
            this.labelGradient = new System.Windows.Forms.Label();
            this.editLength = new CPControls.CPNumericEditBox();
            this.labelDistance = new System.Windows.Forms.Label();
            this.labelParameter = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelParameterVal = new System.Windows.Forms.Label();
            this.labelSpeedLimits = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editRadius
            // 
            resources.ApplyResources(this.editRadius, "editRadius");
            this.editRadius.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editRadius.DecimalDigits = 3;
            this.editRadius.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editRadius.FormatString = "0.000 m";
            this.editRadius.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editRadius.Name = "editRadius";
            this.editRadius.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editRadius.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editRadius.RealValue = double.PositiveInfinity;
            this.editRadius.ShowUnit = true;
            this.editRadius.Value = null;
            this.editRadius.ValueType = Janus.Windows.GridEX.NumericEditValueType.DoubleType;
            this.editRadius.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRadius.TextChanged += new System.EventHandler(this.editRadius_TextChanged);
            // 
            // labelRadius
            // 
            resources.ApplyResources(this.labelRadius, "labelRadius");
            this.labelRadius.Name = "labelRadius";
            // 
            // labelPercent
            // 
            resources.ApplyResources(this.labelPercent, "labelPercent");
            this.labelPercent.Name = "labelPercent";
            // 
            // editGradient
            // 
            resources.ApplyResources(this.editGradient, "editGradient");
            this.editGradient.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editGradient.DecimalDigits = 1;
            this.editGradient.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editGradient.FormatString = "0.000 m";
            this.editGradient.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editGradient.Name = "editGradient";
            this.editGradient.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editGradient.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editGradient.ReadOnly = true;
            this.editGradient.RealValue = double.PositiveInfinity;
            this.editGradient.ShowUnit = true;
            this.editGradient.TabStop = false;
            this.editGradient.Value = null;
            this.editGradient.ValueType = Janus.Windows.GridEX.NumericEditValueType.DoubleType;
            this.editGradient.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelGradient
            // 
            resources.ApplyResources(this.labelGradient, "labelGradient");
            this.labelGradient.Name = "labelGradient";
            // 
            // editLength
            // 
            resources.ApplyResources(this.editLength, "editLength");
            this.editLength.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editLength.DecimalDigits = 3;
            this.editLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLength.FormatString = "0.000 m";
            this.editLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLength.Name = "editLength";
            this.editLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLength.RealValue = double.PositiveInfinity;
            this.editLength.ShowUnit = true;
            this.editLength.Value = null;
            this.editLength.ValueType = Janus.Windows.GridEX.NumericEditValueType.DoubleType;
            this.editLength.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLength.TextChanged += new System.EventHandler(this.editLength_TextChanged);
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // labelParameter
            // 
            resources.ApplyResources(this.labelParameter, "labelParameter");
            this.labelParameter.Name = "labelParameter";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelParameterVal
            // 
            resources.ApplyResources(this.labelParameterVal, "labelParameterVal");
            this.labelParameterVal.Name = "labelParameterVal";
            // 
            // labelSpeedLimits
            // 
            resources.ApplyResources(this.labelSpeedLimits, "labelSpeedLimits");
            this.labelSpeedLimits.Name = "labelSpeedLimits";
            // 
            // DlgSpiralData
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelSpeedLimits);
            this.Controls.Add(this.labelParameterVal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelParameter);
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
            this.Name = "DlgSpiralData";
            this.Load += new System.EventHandler(this.DlgSpiralData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private CPControls.CPNumericEditBox editRadius;
        private System.Windows.Forms.Label labelRadius;
        private System.Windows.Forms.Label labelPercent;
        private CPControls.CPNumericEditBox editGradient;
        private System.Windows.Forms.Label labelGradient;
        private CPControls.CPNumericEditBox editLength;
        private System.Windows.Forms.Label labelDistance;
        private System.Windows.Forms.Label labelParameter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelParameterVal;
        private System.Windows.Forms.Label labelSpeedLimits;
    }
}
