namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    partial class DlgCurveFittingSpSp
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the control.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCurveFittingSpSp));
            this.label1 = new System.Windows.Forms.Label();
            this.editInA = new CPControls.CPNumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editMinimumRadius = new CPControls.CPNumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.editOutA = new CPControls.CPNumericEditBox();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editInA
            // 
            resources.ApplyResources(this.editInA, "editInA");
            this.editInA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInA.DecimalDigits = 5;
            this.editInA.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInA.FormatString = "0.00000 m";
            this.editInA.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInA.Name = "editInA";
            this.editInA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.VistaGlass;
            this.editInA.RealValue = double.PositiveInfinity;
            this.editInA.ShowUnit = true;
            this.editInA.Value = null;
            this.editInA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editMinimumRadius
            // 
            resources.ApplyResources(this.editMinimumRadius, "editMinimumRadius");
            this.editMinimumRadius.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editMinimumRadius.DecimalDigits = 5;
            this.editMinimumRadius.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editMinimumRadius.FormatString = "0.00000 m";
            this.editMinimumRadius.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMinimumRadius.Name = "editMinimumRadius";
            this.editMinimumRadius.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editMinimumRadius.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.VistaGlass;
            this.editMinimumRadius.RealValue = double.PositiveInfinity;
            this.editMinimumRadius.ShowUnit = true;
            this.editMinimumRadius.Value = null;
            this.editMinimumRadius.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMinimumRadius.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // editOutA
            // 
            resources.ApplyResources(this.editOutA, "editOutA");
            this.editOutA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutA.DecimalDigits = 5;
            this.editOutA.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editOutA.FormatString = "0.00000 m";
            this.editOutA.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editOutA.Name = "editOutA";
            this.editOutA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editOutA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.VistaGlass;
            this.editOutA.RealValue = double.PositiveInfinity;
            this.editOutA.ShowUnit = true;
            this.editOutA.Value = null;
            this.editOutA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.VistaGlass;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.VistaGlass;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgCurveFittingSpSp
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.editOutA);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.editMinimumRadius);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editInA);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCurveFittingSpSp";
            this.Load += new System.EventHandler(this.DlgCurveFittingSpSp_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private CPControls.CPNumericEditBox editInA;
        private System.Windows.Forms.Label label5;
        private CPControls.CPNumericEditBox editMinimumRadius;
        private System.Windows.Forms.Label label3;
        private CPControls.CPNumericEditBox editOutA;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
    }

}
