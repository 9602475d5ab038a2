namespace Bentley.topoGRAPH.Dialogs.Roads
{
    partial class DlgNewRoadDocument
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewRoadDocument));
            this.editRightDisplacement = new CPControls.CPNumericEditBox();
            this.editLeftDisplacement = new CPControls.CPNumericEditBox();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.radioSingleCarriageway = new Janus.Windows.EditControls.UIRadioButton();
            this.radioDualCarriageway = new Janus.Windows.EditControls.UIRadioButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.editSingleDisplacement = new CPControls.CPNumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Blue;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // editRightDisplacement
            // 
            this.editRightDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightDisplacement.DecimalDigits = 2;
            this.editRightDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editRightDisplacement.FormatString = "0.00 m";
            this.editRightDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editRightDisplacement, "editRightDisplacement");
            this.editRightDisplacement.Name = "editRightDisplacement";
            this.editRightDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightDisplacement.RealValue = 0D;
            this.editRightDisplacement.ShowUnit = true;
            this.editRightDisplacement.Value = 0D;
            this.editRightDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editRightDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLeftDisplacement
            // 
            this.editLeftDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftDisplacement.DecimalDigits = 2;
            this.editLeftDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLeftDisplacement.FormatString = "0.00 m";
            this.editLeftDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editLeftDisplacement, "editLeftDisplacement");
            this.editLeftDisplacement.Name = "editLeftDisplacement";
            this.editLeftDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftDisplacement.RealValue = 0D;
            this.editLeftDisplacement.ShowUnit = true;
            this.editLeftDisplacement.Value = 0D;
            this.editLeftDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLeftDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelRight
            // 
            resources.ApplyResources(this.labelRight, "labelRight");
            this.labelRight.Name = "labelRight";
            // 
            // labelLeft
            // 
            resources.ApplyResources(this.labelLeft, "labelLeft");
            this.labelLeft.Name = "labelLeft";
            // 
            // radioSingleCarriageway
            // 
            resources.ApplyResources(this.radioSingleCarriageway, "radioSingleCarriageway");
            this.radioSingleCarriageway.Name = "radioSingleCarriageway";
            this.radioSingleCarriageway.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioSingleCarriageway.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioSingleCarriageway.CheckedChanged += new System.EventHandler(this.radioSingleCarriageway_CheckedChanged);
            // 
            // radioDualCarriageway
            // 
            resources.ApplyResources(this.radioDualCarriageway, "radioDualCarriageway");
            this.radioDualCarriageway.Name = "radioDualCarriageway";
            this.radioDualCarriageway.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioDualCarriageway.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.editRightDisplacement);
            this.uiGroupBox1.Controls.Add(this.labelRight);
            this.uiGroupBox1.Controls.Add(this.editSingleDisplacement);
            this.uiGroupBox1.Controls.Add(this.editLeftDisplacement);
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.labelLeft);
            this.uiGroupBox1.Controls.Add(this.radioDualCarriageway);
            this.uiGroupBox1.Controls.Add(this.radioSingleCarriageway);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editSingleDisplacement
            // 
            this.editSingleDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editSingleDisplacement.DecimalDigits = 2;
            this.editSingleDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editSingleDisplacement.FormatString = "0.00 m";
            this.editSingleDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editSingleDisplacement, "editSingleDisplacement");
            this.editSingleDisplacement.Name = "editSingleDisplacement";
            this.editSingleDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editSingleDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editSingleDisplacement.RealValue = 0D;
            this.editSingleDisplacement.ShowUnit = true;
            this.editSingleDisplacement.Value = 0D;
            this.editSingleDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editSingleDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DlgNewRoadDocument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uiGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DlgNewRoadDocument";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this.uiGroupBox1, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CPControls.CPNumericEditBox editRightDisplacement;
        private CPControls.CPNumericEditBox editLeftDisplacement;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelLeft;
        private Janus.Windows.EditControls.UIRadioButton radioSingleCarriageway;
        private Janus.Windows.EditControls.UIRadioButton radioDualCarriageway;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPNumericEditBox editSingleDisplacement;
        private System.Windows.Forms.Label label1;
    }
}
