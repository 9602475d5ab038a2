namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
	partial class DlgCurveFittingSpCircSpCircSp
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCurveFittingSpCircSpCircSp));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.editInR = new CPControls.CPNumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editInL = new CPControls.CPNumericEditBox();
            this.editInA = new CPControls.CPNumericEditBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editOutR = new CPControls.CPNumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.editOutL = new CPControls.CPNumericEditBox();
            this.editOutA = new CPControls.CPNumericEditBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.editIntermL = new CPControls.CPNumericEditBox();
            this.editIntermA = new CPControls.CPNumericEditBox();
            this.label7 = new System.Windows.Forms.Label();
            this.editCA1 = new CPControls.CPAngleEditBox();
            this.label10 = new System.Windows.Forms.Label();
            this.editCA2 = new CPControls.CPAngleEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.editInR);
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.editInL);
            this.uiGroupBox1.Controls.Add(this.editInA);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // editInR
            // 
            this.editInR.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInR.DecimalDigits = 5;
            this.editInR.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInR.FormatString = "0.00000 m";
            this.editInR.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editInR, "editInR");
            this.editInR.Name = "editInR";
            this.editInR.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInR.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editInR.RealValue = double.PositiveInfinity;
            this.editInR.ShowUnit = true;
            this.editInR.Value = null;
            this.editInR.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInR.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            this.editInL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInL.DecimalDigits = 5;
            this.editInL.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInL.FormatString = "0.00000 m";
            this.editInL.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editInL, "editInL");
            this.editInL.Name = "editInL";
            this.editInL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editInL.RealValue = double.PositiveInfinity;
            this.editInL.ShowUnit = true;
            this.editInL.Value = null;
            this.editInL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editInA
            // 
            this.editInA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInA.DecimalDigits = 5;
            this.editInA.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInA.FormatString = "0.00000 m";
            this.editInA.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editInA, "editInA");
            this.editInA.Name = "editInA";
            this.editInA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editInA.RealValue = double.PositiveInfinity;
            this.editInA.ShowUnit = true;
            this.editInA.Value = null;
            this.editInA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.label5);
            this.uiGroupBox2.Controls.Add(this.editOutR);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.editOutL);
            this.uiGroupBox2.Controls.Add(this.editOutA);
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editOutR
            // 
            this.editOutR.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutR.DecimalDigits = 5;
            this.editOutR.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editOutR.FormatString = "0.00000 m";
            this.editOutR.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editOutR, "editOutR");
            this.editOutR.Name = "editOutR";
            this.editOutR.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editOutR.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editOutR.RealValue = double.PositiveInfinity;
            this.editOutR.ShowUnit = true;
            this.editOutR.Value = null;
            this.editOutR.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutR.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            this.editOutL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutL.DecimalDigits = 5;
            this.editOutL.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editOutL.FormatString = "0.00000 m";
            this.editOutL.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editOutL, "editOutL");
            this.editOutL.Name = "editOutL";
            this.editOutL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editOutL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editOutL.RealValue = double.PositiveInfinity;
            this.editOutL.ShowUnit = true;
            this.editOutL.Value = null;
            this.editOutL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editOutA
            // 
            this.editOutA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutA.DecimalDigits = 5;
            this.editOutA.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editOutA.FormatString = "0.00000 m";
            this.editOutA.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editOutA, "editOutA");
            this.editOutA.Name = "editOutA";
            this.editOutA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editOutA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editOutA.RealValue = double.PositiveInfinity;
            this.editOutA.ShowUnit = true;
            this.editOutA.Value = null;
            this.editOutA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox3.Controls.Add(this.label8);
            this.uiGroupBox3.Controls.Add(this.label9);
            this.uiGroupBox3.Controls.Add(this.editIntermL);
            this.uiGroupBox3.Controls.Add(this.editIntermA);
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // editIntermL
            // 
            this.editIntermL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editIntermL.DecimalDigits = 5;
            this.editIntermL.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editIntermL.FormatString = "0.00000 m";
            this.editIntermL.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editIntermL, "editIntermL");
            this.editIntermL.Name = "editIntermL";
            this.editIntermL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editIntermL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editIntermL.RealValue = double.PositiveInfinity;
            this.editIntermL.ShowUnit = true;
            this.editIntermL.Value = null;
            this.editIntermL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editIntermL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editIntermA
            // 
            this.editIntermA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editIntermA.DecimalDigits = 5;
            this.editIntermA.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editIntermA.FormatString = "0.00000 m";
            this.editIntermA.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editIntermA, "editIntermA");
            this.editIntermA.Name = "editIntermA";
            this.editIntermA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editIntermA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editIntermA.RealValue = double.PositiveInfinity;
            this.editIntermA.ShowUnit = true;
            this.editIntermA.Value = null;
            this.editIntermA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editIntermA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // editCA1
            // 
            this.editCA1.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCA1.Decimals = 0;
            resources.ApplyResources(this.editCA1, "editCA1");
            this.editCA1.Name = "editCA1";
            this.editCA1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editCA1.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editCA1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // editCA2
            // 
            this.editCA2.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCA2.Decimals = 0;
            resources.ApplyResources(this.editCA2, "editCA2");
            this.editCA2.Name = "editCA2";
            this.editCA2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editCA2.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editCA2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DlgCurveFittingSpCircSpCircSp
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label10);
            this.Controls.Add(this.editCA2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.editCA1);
            this.Controls.Add(this.uiGroupBox3);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCurveFittingSpCircSpCircSp";
            this.Load += new System.EventHandler(this.DlgCurveFittingSpCircSpCircSp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private Janus.Windows.EditControls.UIButton buttonOk;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		private System.Windows.Forms.Label label6;
		private CPControls.CPNumericEditBox editInR;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private CPControls.CPNumericEditBox editInL;
		private CPControls.CPNumericEditBox editInA;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
		private System.Windows.Forms.Label label5;
		private CPControls.CPNumericEditBox editOutR;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private CPControls.CPNumericEditBox editOutL;
		private CPControls.CPNumericEditBox editOutA;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private CPControls.CPNumericEditBox editIntermL;
		private CPControls.CPNumericEditBox editIntermA;
		private System.Windows.Forms.Label label7;
		private CPControls.CPAngleEditBox editCA1;
		private System.Windows.Forms.Label label10;
		private CPControls.CPAngleEditBox editCA2;
	}
}
