namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
	partial class DlgTangentData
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTangentData));
			this.buttonOk = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.labelPercent = new System.Windows.Forms.Label();
			this.editGradient = new CPControls.CPNumericEditBox();
			this.labelGradient = new System.Windows.Forms.Label();
			this.editLength = new CPControls.CPNumericEditBox();
			this.labelDistance = new System.Windows.Forms.Label();
			this.editAzimuth = new CPControls.CPAngleEditBox();
			this.labelAzimuth = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
			this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
			this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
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
			this.editGradient.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editGradient.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
			this.editGradient.ReadOnly = true;
			this.editGradient.RealValue = double.PositiveInfinity;
			this.editGradient.ShowUnit = false;
			this.editGradient.TabStop = false;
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
			resources.ApplyResources(this.editLength, "editLength");
			this.editLength.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
			this.editLength.DecimalDigits = 3;
			this.editLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editLength.FormatString = "0.000 m";
			this.editLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editLength.Name = "editLength";
			this.editLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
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
			// editAzimuth
			// 
			resources.ApplyResources(this.editAzimuth, "editAzimuth");
			this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
			this.editAzimuth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
			this.editAzimuth.Decimals = 0;
			this.editAzimuth.Name = "editAzimuth";
			this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
			this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
			this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// labelAzimuth
			// 
			resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
			this.labelAzimuth.Name = "labelAzimuth";
			// 
			// DlgTangentData
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.labelPercent);
			this.Controls.Add(this.editGradient);
			this.Controls.Add(this.labelGradient);
			this.Controls.Add(this.editLength);
			this.Controls.Add(this.labelDistance);
			this.Controls.Add(this.editAzimuth);
			this.Controls.Add(this.labelAzimuth);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgTangentData";
			this.Load += new System.EventHandler(this.DlgTangentData_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Janus.Windows.EditControls.UIButton buttonOk;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private System.Windows.Forms.Label labelAzimuth;
		private CPControls.CPAngleEditBox editAzimuth;
		private System.Windows.Forms.Label labelDistance;
		private CPControls.CPNumericEditBox editLength;
		private System.Windows.Forms.Label labelGradient;
		private CPControls.CPNumericEditBox editGradient;
		private System.Windows.Forms.Label labelPercent;
	}
}
