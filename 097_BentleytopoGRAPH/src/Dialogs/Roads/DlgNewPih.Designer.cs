namespace Bentley.topoGRAPH.Dialogs.Roads
{
    partial class DlgNewPih
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewPih));
            this.editEY = new CPControls.CPNumericEditBox();
            this.labelEY = new System.Windows.Forms.Label();
            this.editNX = new CPControls.CPNumericEditBox();
            this.labelNX = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboInsert = new Janus.Windows.EditControls.UIComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.SuspendLayout();
            // 
            // editEY
            // 
            this.editEY.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEY.DecimalDigits = 3;
            this.editEY.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editEY.FormatString = "0.000 m";
            this.editEY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editEY, "editEY");
            this.editEY.Name = "editEY";
            this.editEY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editEY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editEY.RealValue = double.PositiveInfinity;
            this.editEY.ShowUnit = true;
            this.editEY.Value = null;
            this.editEY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelEY
            // 
            resources.ApplyResources(this.labelEY, "labelEY");
            this.labelEY.Name = "labelEY";
            // 
            // editNX
            // 
            this.editNX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNX.DecimalDigits = 3;
            this.editNX.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editNX.FormatString = "0.000 m";
            this.editNX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editNX, "editNX");
            this.editNX.Name = "editNX";
            this.editNX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editNX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editNX.RealValue = double.PositiveInfinity;
            this.editNX.ShowUnit = true;
            this.editNX.Value = null;
            this.editNX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelNX
            // 
            resources.ApplyResources(this.labelNX, "labelNX");
            this.labelNX.Name = "labelNX";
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
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboInsert
            // 
            this.comboInsert.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboInsert.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboInsert, "comboInsert");
            this.comboInsert.Name = "comboInsert";
            this.comboInsert.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboInsert.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editName
            // 
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editName, "editName");
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // DlgNewPih
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboInsert);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editEY);
            this.Controls.Add(this.labelEY);
            this.Controls.Add(this.editNX);
            this.Controls.Add(this.labelNX);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgNewPih";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgNewPih_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CPControls.CPNumericEditBox editEY;
        private System.Windows.Forms.Label labelEY;
        private CPControls.CPNumericEditBox editNX;
        private System.Windows.Forms.Label labelNX;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIComboBox comboInsert;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
    }
}
