namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    partial class DlgGradientData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGradientData));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.label2 = new System.Windows.Forms.Label();
            this.editLength = new CPControls.CPNumericEditBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.editIncomingGrade = new CPControls.CPNumericEditBox();
            this.labelGradient = new System.Windows.Forms.Label();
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editLength
            // 
            resources.ApplyResources(this.editLength, "editLength");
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
            // 
            // labelLength
            // 
            resources.ApplyResources(this.labelLength, "labelLength");
            this.labelLength.Name = "labelLength";
            // 
            // editIncomingGrade
            // 
            resources.ApplyResources(this.editIncomingGrade, "editIncomingGrade");
            this.editIncomingGrade.DecimalDigits = 5;
            this.editIncomingGrade.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editIncomingGrade.FormatString = "0.000 m";
            this.editIncomingGrade.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editIncomingGrade.Name = "editIncomingGrade";
            this.editIncomingGrade.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editIncomingGrade.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editIncomingGrade.RealValue = double.PositiveInfinity;
            this.editIncomingGrade.ShowUnit = true;
            this.editIncomingGrade.Value = null;
            this.editIncomingGrade.ValueType = Janus.Windows.GridEX.NumericEditValueType.DoubleType;
            this.editIncomingGrade.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelGradient
            // 
            resources.ApplyResources(this.labelGradient, "labelGradient");
            this.labelGradient.Name = "labelGradient";
            // 
            // DlgGradientData
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.editLength);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.editIncomingGrade);
            this.Controls.Add(this.labelGradient);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGradientData";
            this.Load += new System.EventHandler(this.DlgGradientData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private CPControls.CPNumericEditBox editIncomingGrade;
        private System.Windows.Forms.Label labelGradient;
        private CPControls.CPNumericEditBox editLength;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.Label label2;

    }
}
