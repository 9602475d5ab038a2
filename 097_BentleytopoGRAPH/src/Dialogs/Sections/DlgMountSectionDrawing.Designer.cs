namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgMountSectionDrawing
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMountSectionDrawing));
            Janus.Windows.GridEX.GridEXLayout comboMeasument_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout comboGeolevel_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.tabControl = new Janus.Windows.UI.Tab.UITab();
            this.pageView = new Janus.Windows.UI.Tab.UITabPage();
            this.comboMeasument = new Janus.Windows.GridEX.EditControls.CheckedComboBox();
            this.comboGeolevel = new Janus.Windows.GridEX.EditControls.CheckedComboBox();
            this.checkViewProject = new Janus.Windows.EditControls.UICheckBox();
            this.checkViewpavement = new Janus.Windows.EditControls.UICheckBox();
            this.checkViewGeolevel = new Janus.Windows.EditControls.UICheckBox();
            this.checkViewMeasurement = new Janus.Windows.EditControls.UICheckBox();
            this.checkViewTerrain = new Janus.Windows.EditControls.UICheckBox();
            this.pageMounting = new Janus.Windows.UI.Tab.UITabPage();
            this.editYDisplacement = new CPControls.CPNumericEditBox();
            this.editGap = new CPControls.CPNumericEditBox();
            this.editXDisplacement = new CPControls.CPNumericEditBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.editSectionPerSheet = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.radioSectionPerSheet = new Janus.Windows.EditControls.UIRadioButton();
            this.radioOneSectionPerLevel = new Janus.Windows.EditControls.UIRadioButton();
            this.radioAllTogether = new Janus.Windows.EditControls.UIRadioButton();
            this.comboStartInterval = new Janus.Windows.EditControls.UIComboBox();
            this.comboEndInterval = new Janus.Windows.EditControls.UIComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonOK = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.buttonMore = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pageView.SuspendLayout();
            this.pageMounting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackColor = System.Drawing.Color.Transparent;
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageView,
            this.pageMounting});
            this.tabControl.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            // 
            // pageView
            // 
            resources.ApplyResources(this.pageView, "pageView");
            this.pageView.Controls.Add(this.comboMeasument);
            this.pageView.Controls.Add(this.comboGeolevel);
            this.pageView.Controls.Add(this.checkViewProject);
            this.pageView.Controls.Add(this.checkViewpavement);
            this.pageView.Controls.Add(this.checkViewGeolevel);
            this.pageView.Controls.Add(this.checkViewMeasurement);
            this.pageView.Controls.Add(this.checkViewTerrain);
            this.pageView.Name = "pageView";
            this.pageView.TabStop = true;
            // 
            // comboMeasument
            // 
            resources.ApplyResources(this.comboMeasument, "comboMeasument");
            this.comboMeasument.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.comboMeasument.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            resources.ApplyResources(comboMeasument_DesignTimeLayout, "comboMeasument_DesignTimeLayout");
            this.comboMeasument.DesignTimeLayout = comboMeasument_DesignTimeLayout;
            this.comboMeasument.Name = "comboMeasument";
            this.comboMeasument.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.comboMeasument.SaveSettings = false;
            this.comboMeasument.ValuesDataMember = null;
            this.comboMeasument.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // comboGeolevel
            // 
            resources.ApplyResources(this.comboGeolevel, "comboGeolevel");
            this.comboGeolevel.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.comboGeolevel.ComboStyle = Janus.Windows.GridEX.ComboStyle.DropDownList;
            resources.ApplyResources(comboGeolevel_DesignTimeLayout, "comboGeolevel_DesignTimeLayout");
            this.comboGeolevel.DesignTimeLayout = comboGeolevel_DesignTimeLayout;
            this.comboGeolevel.Name = "comboGeolevel";
            this.comboGeolevel.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.comboGeolevel.SaveSettings = false;
            this.comboGeolevel.ValuesDataMember = null;
            this.comboGeolevel.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // checkViewProject
            // 
            resources.ApplyResources(this.checkViewProject, "checkViewProject");
            this.checkViewProject.BackColor = System.Drawing.Color.Transparent;
            this.checkViewProject.Name = "checkViewProject";
            // 
            // checkViewpavement
            // 
            resources.ApplyResources(this.checkViewpavement, "checkViewpavement");
            this.checkViewpavement.BackColor = System.Drawing.Color.Transparent;
            this.checkViewpavement.Name = "checkViewpavement";
            // 
            // checkViewGeolevel
            // 
            resources.ApplyResources(this.checkViewGeolevel, "checkViewGeolevel");
            this.checkViewGeolevel.BackColor = System.Drawing.Color.Transparent;
            this.checkViewGeolevel.Name = "checkViewGeolevel";
            this.checkViewGeolevel.CheckedChanged += new System.EventHandler(this.checkViewGeolevel_CheckedChanged);
            // 
            // checkViewMeasurement
            // 
            resources.ApplyResources(this.checkViewMeasurement, "checkViewMeasurement");
            this.checkViewMeasurement.BackColor = System.Drawing.Color.Transparent;
            this.checkViewMeasurement.Name = "checkViewMeasurement";
            this.checkViewMeasurement.CheckedChanged += new System.EventHandler(this.checkViewMeasurement_CheckedChanged);
            // 
            // checkViewTerrain
            // 
            resources.ApplyResources(this.checkViewTerrain, "checkViewTerrain");
            this.checkViewTerrain.BackColor = System.Drawing.Color.Transparent;
            this.checkViewTerrain.Name = "checkViewTerrain";
            // 
            // pageMounting
            // 
            resources.ApplyResources(this.pageMounting, "pageMounting");
            this.pageMounting.Controls.Add(this.editYDisplacement);
            this.pageMounting.Controls.Add(this.editGap);
            this.pageMounting.Controls.Add(this.editXDisplacement);
            this.pageMounting.Controls.Add(this.label4);
            this.pageMounting.Controls.Add(this.label5);
            this.pageMounting.Controls.Add(this.label6);
            this.pageMounting.Controls.Add(this.uiGroupBox1);
            this.pageMounting.Name = "pageMounting";
            this.pageMounting.TabStop = true;
            // 
            // editYDisplacement
            // 
            resources.ApplyResources(this.editYDisplacement, "editYDisplacement");
            this.editYDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editYDisplacement.DecimalDigits = 3;
            this.editYDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editYDisplacement.FormatString = "0.000 m";
            this.editYDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editYDisplacement.Name = "editYDisplacement";
            this.editYDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editYDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editYDisplacement.RealValue = double.PositiveInfinity;
            this.editYDisplacement.ShowUnit = true;
            this.editYDisplacement.Value = null;
            this.editYDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editYDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editGap
            // 
            resources.ApplyResources(this.editGap, "editGap");
            this.editGap.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editGap.DecimalDigits = 3;
            this.editGap.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editGap.FormatString = "0.000 m";
            this.editGap.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editGap.Name = "editGap";
            this.editGap.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editGap.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editGap.RealValue = double.PositiveInfinity;
            this.editGap.ShowUnit = true;
            this.editGap.Value = null;
            this.editGap.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editGap.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editXDisplacement
            // 
            resources.ApplyResources(this.editXDisplacement, "editXDisplacement");
            this.editXDisplacement.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editXDisplacement.DecimalDigits = 3;
            this.editXDisplacement.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editXDisplacement.FormatString = "0.000 m";
            this.editXDisplacement.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editXDisplacement.Name = "editXDisplacement";
            this.editXDisplacement.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editXDisplacement.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editXDisplacement.RealValue = double.PositiveInfinity;
            this.editXDisplacement.ShowUnit = true;
            this.editXDisplacement.Value = null;
            this.editXDisplacement.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editXDisplacement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.Controls.Add(this.editSectionPerSheet);
            this.uiGroupBox1.Controls.Add(this.label3);
            this.uiGroupBox1.Controls.Add(this.radioSectionPerSheet);
            this.uiGroupBox1.Controls.Add(this.radioOneSectionPerLevel);
            this.uiGroupBox1.Controls.Add(this.radioAllTogether);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editSectionPerSheet
            // 
            resources.ApplyResources(this.editSectionPerSheet, "editSectionPerSheet");
            this.editSectionPerSheet.Name = "editSectionPerSheet";
            this.editSectionPerSheet.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editSectionPerSheet.Value = ((uint)(1u));
            this.editSectionPerSheet.ValueType = Janus.Windows.GridEX.NumericEditValueType.UInt32;
            this.editSectionPerSheet.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // radioSectionPerSheet
            // 
            resources.ApplyResources(this.radioSectionPerSheet, "radioSectionPerSheet");
            this.radioSectionPerSheet.Name = "radioSectionPerSheet";
            this.radioSectionPerSheet.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.radioSectionPerSheet.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioSectionPerSheet.CheckedChanged += new System.EventHandler(this.radioSectionPerSheet_CheckedChanged);
            // 
            // radioOneSectionPerLevel
            // 
            resources.ApplyResources(this.radioOneSectionPerLevel, "radioOneSectionPerLevel");
            this.radioOneSectionPerLevel.Name = "radioOneSectionPerLevel";
            this.radioOneSectionPerLevel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.radioOneSectionPerLevel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // radioAllTogether
            // 
            resources.ApplyResources(this.radioAllTogether, "radioAllTogether");
            this.radioAllTogether.Name = "radioAllTogether";
            this.radioAllTogether.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.radioAllTogether.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboStartInterval
            // 
            resources.ApplyResources(this.comboStartInterval, "comboStartInterval");
            this.comboStartInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboStartInterval.Name = "comboStartInterval";
            this.comboStartInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.comboStartInterval.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboEndInterval
            // 
            resources.ApplyResources(this.comboEndInterval, "comboEndInterval");
            this.comboEndInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboEndInterval.Name = "comboEndInterval";
            this.comboEndInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.comboEndInterval.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.buttonOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // buttonMore
            // 
            resources.ApplyResources(this.buttonMore, "buttonMore");
            this.buttonMore.Name = "buttonMore";
            this.buttonMore.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.buttonMore.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonMore.Click += new System.EventHandler(this.buttonMore_Click);
            // 
            // DlgMountSectionDrawing
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonMore);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboEndInterval);
            this.Controls.Add(this.comboStartInterval);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMountSectionDrawing";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgMountSectionDrawing_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pageView.ResumeLayout(false);
            this.pageView.PerformLayout();
            this.pageMounting.ResumeLayout(false);
            this.pageMounting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Janus.Windows.UI.Tab.UITab tabControl;
        private Janus.Windows.UI.Tab.UITabPage pageView;
        private Janus.Windows.EditControls.UICheckBox checkViewProject;
        private Janus.Windows.EditControls.UICheckBox checkViewpavement;
        private Janus.Windows.EditControls.UICheckBox checkViewGeolevel;
        private Janus.Windows.EditControls.UICheckBox checkViewMeasurement;
        private Janus.Windows.EditControls.UICheckBox checkViewTerrain;
        private Janus.Windows.UI.Tab.UITabPage pageMounting;
        private Janus.Windows.GridEX.EditControls.CheckedComboBox comboMeasument;
        private Janus.Windows.GridEX.EditControls.CheckedComboBox comboGeolevel;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editSectionPerSheet;
        private System.Windows.Forms.Label label3;
        private Janus.Windows.EditControls.UIRadioButton radioSectionPerSheet;
        private Janus.Windows.EditControls.UIRadioButton radioOneSectionPerLevel;
        private Janus.Windows.EditControls.UIRadioButton radioAllTogether;
        private Janus.Windows.EditControls.UIComboBox comboStartInterval;
        private Janus.Windows.EditControls.UIComboBox comboEndInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CPControls.CPNumericEditBox editYDisplacement;
        private CPControls.CPNumericEditBox editGap;
        private CPControls.CPNumericEditBox editXDisplacement;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Janus.Windows.EditControls.UIButton buttonOK;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIButton buttonMore;
    }
}
