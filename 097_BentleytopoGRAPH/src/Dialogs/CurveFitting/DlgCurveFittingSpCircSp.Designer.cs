using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    partial class DlgCurveFittingSpCircSp
    {
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPNumericEditBox editInL;
        private CPControls.CPNumericEditBox editInA;
        private Label label1;
        private Label label2;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Label label3;
        private Label label4;
        private CPControls.CPNumericEditBox editOutL;
        private CPControls.CPNumericEditBox editOutA;
        private Label label5;
        private CPControls.CPNumericEditBox editRadius;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCurveFittingSpCircSp));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editInL = new CPControls.CPNumericEditBox();
            this.editInA = new CPControls.CPNumericEditBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.editOutL = new CPControls.CPNumericEditBox();
            this.editOutA = new CPControls.CPNumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editRadius = new CPControls.CPNumericEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.editInL);
            this.uiGroupBox1.Controls.Add(this.editInA);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editInL
            // 
            resources.ApplyResources(this.editInL, "editInL");
            this.editInL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInL.DecimalDigits = 5;
            this.editInL.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInL.FormatString = "0.00000 m";
            this.editInL.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInL.Name = "editInL";
            this.editInL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editInL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editInL.RealValue = double.PositiveInfinity;
            this.editInL.ShowUnit = true;
            this.editInL.Value = null;
            this.editInL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            this.editInA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editInA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editInA.RealValue = double.PositiveInfinity;
            this.editInA.ShowUnit = true;
            this.editInA.Value = null;
            this.editInA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.editOutL);
            this.uiGroupBox2.Controls.Add(this.editOutA);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // editOutL
            // 
            resources.ApplyResources(this.editOutL, "editOutL");
            this.editOutL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutL.DecimalDigits = 5;
            this.editOutL.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editOutL.FormatString = "0.00000 m";
            this.editOutL.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editOutL.Name = "editOutL";
            this.editOutL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editOutL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editOutL.RealValue = double.PositiveInfinity;
            this.editOutL.ShowUnit = true;
            this.editOutL.Value = null;
            this.editOutL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            this.editOutA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editOutA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editOutA.RealValue = double.PositiveInfinity;
            this.editOutA.ShowUnit = true;
            this.editOutA.Value = null;
            this.editOutA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editRadius
            // 
            resources.ApplyResources(this.editRadius, "editRadius");
            this.editRadius.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRadius.DecimalDigits = 5;
            this.editRadius.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editRadius.FormatString = "0.00000 m";
            this.editRadius.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editRadius.Name = "editRadius";
            this.editRadius.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editRadius.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editRadius.RealValue = double.PositiveInfinity;
            this.editRadius.ShowUnit = true;
            this.editRadius.Value = null;
            this.editRadius.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editRadius.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DlgCurveFittingSpCircSp
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.editRadius);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCurveFittingSpCircSp";
            this.Load += new System.EventHandler(this.DlgCurveFittingSpCircSp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
