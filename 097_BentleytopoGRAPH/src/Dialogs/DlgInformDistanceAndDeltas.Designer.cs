namespace Bentley.topoGRAPH.Dialogs
{
    partial class DlgInformDistanceAndDeltas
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInformDistanceAndDeltas));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOK = new Janus.Windows.EditControls.UIButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.radioDistance = new Janus.Windows.EditControls.UIRadioButton();
            this.radioDeltas = new Janus.Windows.EditControls.UIRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.radioCoordinates = new Janus.Windows.EditControls.UIRadioButton();
            this.editDistance = new CPControls.CPNumericEditBox();
            this.editDX = new CPControls.CPNumericEditBox();
            this.editDY = new CPControls.CPNumericEditBox();
            this.editX = new CPControls.CPNumericEditBox();
            this.editY = new CPControls.CPNumericEditBox();
            this.editZ = new CPControls.CPNumericEditBox();
            this.editAzimuth = new CPControls.CPAngleEditBox();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.btOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // radioDistance
            // 
            resources.ApplyResources(this.radioDistance, "radioDistance");
            this.radioDistance.Name = "radioDistance";
            this.radioDistance.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.radioDistance.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioDistance.CheckedChanged += new System.EventHandler(this.radioDistance_CheckedChanged);
            // 
            // radioDeltas
            // 
            resources.ApplyResources(this.radioDeltas, "radioDeltas");
            this.radioDeltas.Name = "radioDeltas";
            this.radioDeltas.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.radioDeltas.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioDeltas.CheckedChanged += new System.EventHandler(this.radioDeltas_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // radioCoordinates
            // 
            resources.ApplyResources(this.radioCoordinates, "radioCoordinates");
            this.radioCoordinates.Name = "radioCoordinates";
            this.radioCoordinates.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.radioCoordinates.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioCoordinates.CheckedChanged += new System.EventHandler(this.radioCoordinates_CheckedChanged);
            // 
            // editDistance
            // 
            resources.ApplyResources(this.editDistance, "editDistance");
            this.editDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editDistance.DecimalDigits = 3;
            this.editDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDistance.FormatString = "0.000 m";
            this.editDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDistance.Name = "editDistance";
            this.editDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editDistance.RealValue = double.PositiveInfinity;
            this.editDistance.ShowUnit = true;
            this.editDistance.Value = null;
            this.editDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editDistance.Leave += new System.EventHandler(this.editDistance_Leave);
            // 
            // editDX
            // 
            resources.ApplyResources(this.editDX, "editDX");
            this.editDX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editDX.DecimalDigits = 3;
            this.editDX.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDX.FormatString = "0.000 m";
            this.editDX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDX.Name = "editDX";
            this.editDX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editDX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editDX.RealValue = double.PositiveInfinity;
            this.editDX.ShowUnit = true;
            this.editDX.Value = null;
            this.editDX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editDX.Leave += new System.EventHandler(this.editDX_Leave);
            // 
            // editDY
            // 
            resources.ApplyResources(this.editDY, "editDY");
            this.editDY.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editDY.DecimalDigits = 3;
            this.editDY.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDY.FormatString = "0.000 m";
            this.editDY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDY.Name = "editDY";
            this.editDY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editDY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editDY.RealValue = double.PositiveInfinity;
            this.editDY.ShowUnit = true;
            this.editDY.Value = null;
            this.editDY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editDY.Leave += new System.EventHandler(this.editDY_Leave);
            // 
            // editX
            // 
            resources.ApplyResources(this.editX, "editX");
            this.editX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editX.DecimalDigits = 3;
            this.editX.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editX.FormatString = "0.000 m";
            this.editX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editX.Name = "editX";
            this.editX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editX.RealValue = double.PositiveInfinity;
            this.editX.ShowUnit = true;
            this.editX.Value = null;
            this.editX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editX.Leave += new System.EventHandler(this.editX_Leave);
            // 
            // editY
            // 
            resources.ApplyResources(this.editY, "editY");
            this.editY.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editY.DecimalDigits = 3;
            this.editY.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editY.FormatString = "0.000 m";
            this.editY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editY.Name = "editY";
            this.editY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editY.RealValue = double.PositiveInfinity;
            this.editY.ShowUnit = true;
            this.editY.Value = null;
            this.editY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editY.Leave += new System.EventHandler(this.editY_Leave);
            // 
            // editZ
            // 
            resources.ApplyResources(this.editZ, "editZ");
            this.editZ.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editZ.DecimalDigits = 3;
            this.editZ.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editZ.FormatString = "0.000 m";
            this.editZ.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editZ.Name = "editZ";
            this.editZ.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editZ.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editZ.RealValue = double.PositiveInfinity;
            this.editZ.ShowUnit = true;
            this.editZ.Value = null;
            this.editZ.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editZ.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editZ.Leave += new System.EventHandler(this.editZ_Leave);
            // 
            // editAzimuth
            // 
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Grade;
            this.editAzimuth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editAzimuth.Decimals = 0;
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Black;
            this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editAzimuth.Leave += new System.EventHandler(this.editAzimuth_Leave);
            // 
            // DlgInformDistanceAndDeltas
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.editAzimuth);
            this.Controls.Add(this.editZ);
            this.Controls.Add(this.editY);
            this.Controls.Add(this.editX);
            this.Controls.Add(this.editDY);
            this.Controls.Add(this.editDX);
            this.Controls.Add(this.editDistance);
            this.Controls.Add(this.radioCoordinates);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radioDeltas);
            this.Controls.Add(this.radioDistance);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgInformDistanceAndDeltas";
            this.Load += new System.EventHandler(this.DlgInformDistanceAndDeltas_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOK;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UIRadioButton radioDistance;
        private Janus.Windows.EditControls.UIRadioButton radioDeltas;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private Janus.Windows.EditControls.UIRadioButton radioCoordinates;
        private CPControls.CPNumericEditBox editDistance;
        private CPControls.CPNumericEditBox editDX;
        private CPControls.CPNumericEditBox editDY;
        private CPControls.CPNumericEditBox editX;
        private CPControls.CPNumericEditBox editY;
        private CPControls.CPNumericEditBox editZ;
        private CPControls.CPAngleEditBox editAzimuth;
    }
}
