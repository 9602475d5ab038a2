using System.Windows.Forms;
namespace Bentley.topoGRAPH.Dialogs.Interpolation
{
  partial class DlgInterpolateSectionProfiles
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
        typeof(DlgInterpolateSectionProfiles));
      this.label3 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.groupInterval = new Janus.Windows.EditControls.UIGroupBox();
      this.comboFromSection = new Janus.Windows.EditControls.UIComboBox();
      this.comboToSection = new Janus.Windows.EditControls.UIComboBox();
      this.editStripWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.checkSide = new Janus.Windows.EditControls.UICheckBox();
      this.editDistance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.checkContours = new Janus.Windows.EditControls.UICheckBox();
      this.checkDistance = new Janus.Windows.EditControls.UICheckBox();
      this.buttonInterpolate = new Janus.Windows.EditControls.UIButton();
      this.buttonClose = new Janus.Windows.EditControls.UIButton();
      this.editPointsPerSquareMeter = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.label9 = new System.Windows.Forms.Label();
      this.editPointsDistance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.label2 = new System.Windows.Forms.Label();
      this.checkFilter = new Janus.Windows.EditControls.UICheckBox();
      this.progress = new Janus.Windows.EditControls.UIProgressBar();
      this.comboPointsCloud = new Janus.Windows.EditControls.UIComboBox();
      this.labelPointsCloud = new System.Windows.Forms.Label();
      this.buttonNext = new Janus.Windows.EditControls.UIButton();
      this.buttonPrevious = new Janus.Windows.EditControls.UIButton();
      this.tabControl = new Janus.Windows.UI.Tab.UITab();
      this.tabPageInit = new Janus.Windows.UI.Tab.UITabPage();
      this.groupMethod = new Janus.Windows.EditControls.UIGroupBox();
      this.radioProjection = new Janus.Windows.EditControls.UIRadioButton();
      this.radioTriangulation = new Janus.Windows.EditControls.UIRadioButton();
      this.tabPagetriangulation = new Janus.Windows.UI.Tab.UITabPage();
      this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.editLeftWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.editRightWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
      this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
      this.tabPageProjection = new Janus.Windows.UI.Tab.UITabPage();
      ((System.ComponentModel.ISupportInitialize)(this.groupInterval)).BeginInit();
      this.groupInterval.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabPageInit.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupMethod)).BeginInit();
      this.groupMethod.SuspendLayout();
      this.tabPagetriangulation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
      this.uiGroupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
      this.uiGroupBox1.SuspendLayout();
      this.tabPageProjection.SuspendLayout();
      this.SuspendLayout();
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.BackColor = System.Drawing.Color.Transparent;
      this.label3.Name = "label3";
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
      // groupInterval
      // 
      resources.ApplyResources(this.groupInterval, "groupInterval");
      this.groupInterval.BackColor = System.Drawing.Color.Transparent;
      this.groupInterval.Controls.Add(this.comboFromSection);
      this.groupInterval.Controls.Add(this.comboToSection);
      this.groupInterval.Controls.Add(this.label6);
      this.groupInterval.Controls.Add(this.label5);
      this.groupInterval.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
      this.groupInterval.Name = "groupInterval";
      this.groupInterval.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.groupInterval.OfficeCustomColor = System.Drawing.Color.Black;
      this.groupInterval.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
      // 
      // comboFromSection
      // 
      resources.ApplyResources(this.comboFromSection, "comboFromSection");
      this.comboFromSection.BorderStyle = Janus.Windows.UI.BorderStyle.RoundedThin;
      this.comboFromSection.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
      this.comboFromSection.Name = "comboFromSection";
      this.comboFromSection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.comboFromSection.OfficeCustomColor = System.Drawing.Color.Black;
      this.comboFromSection.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      // 
      // comboToSection
      // 
      resources.ApplyResources(this.comboToSection, "comboToSection");
      this.comboToSection.BorderStyle = Janus.Windows.UI.BorderStyle.RoundedThin;
      this.comboToSection.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
      this.comboToSection.Name = "comboToSection";
      this.comboToSection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.comboToSection.OfficeCustomColor = System.Drawing.Color.Black;
      this.comboToSection.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      // 
      // editStripWidth
      // 
      resources.ApplyResources(this.editStripWidth, "editStripWidth");
      this.editStripWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.RoundedThin;
      this.editStripWidth.DecimalDigits = 2;
      this.editStripWidth.Name = "editStripWidth";
      this.editStripWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
      this.editStripWidth.OfficeCustomColor = System.Drawing.Color.Black;
      this.editStripWidth.Value = 0D;
      this.editStripWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editStripWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // checkSide
      // 
      resources.ApplyResources(this.checkSide, "checkSide");
      this.checkSide.BackColor = System.Drawing.Color.Transparent;
      this.checkSide.Name = "checkSide";
      this.checkSide.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.checkSide.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.checkSide.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
      // 
      // editDistance
      // 
      resources.ApplyResources(this.editDistance, "editDistance");
      this.editDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.RoundedThin;
      this.editDistance.DecimalDigits = 2;
      this.editDistance.Name = "editDistance";
      this.editDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
      this.editDistance.Value = 0D;
      this.editDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // checkContours
      // 
      resources.ApplyResources(this.checkContours, "checkContours");
      this.checkContours.BackColor = System.Drawing.Color.Transparent;
      this.checkContours.Name = "checkContours";
      this.checkContours.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.checkContours.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.checkContours.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
      // 
      // checkDistance
      // 
      resources.ApplyResources(this.checkDistance, "checkDistance");
      this.checkDistance.BackColor = System.Drawing.Color.Transparent;
      this.checkDistance.Checked = true;
      this.checkDistance.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkDistance.Name = "checkDistance";
      this.checkDistance.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.checkDistance.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.checkDistance.CheckedChanged += new System.EventHandler(this.checkDistance_CheckedChanged);
      // 
      // buttonInterpolate
      // 
      resources.ApplyResources(this.buttonInterpolate, "buttonInterpolate");
      this.buttonInterpolate.Name = "buttonInterpolate";
      this.buttonInterpolate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.buttonInterpolate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.buttonInterpolate.Click += new System.EventHandler(this.buttonInterpolate_Click);
      // 
      // buttonClose
      // 
      resources.ApplyResources(this.buttonClose, "buttonClose");
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      // 
      // editPointsPerSquareMeter
      // 
      resources.ApplyResources(this.editPointsPerSquareMeter, "editPointsPerSquareMeter");
      this.editPointsPerSquareMeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.RoundedThin;
      this.editPointsPerSquareMeter.Name = "editPointsPerSquareMeter";
      this.editPointsPerSquareMeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
      this.editPointsPerSquareMeter.OfficeCustomColor = System.Drawing.Color.Black;
      this.editPointsPerSquareMeter.Value = 0u;
      this.editPointsPerSquareMeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.UInt32;
      this.editPointsPerSquareMeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.BackColor = System.Drawing.Color.Transparent;
      this.label9.Name = "label9";
      // 
      // editPointsDistance
      // 
      resources.ApplyResources(this.editPointsDistance, "editPointsDistance");
      this.editPointsDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.RoundedThin;
      this.editPointsDistance.DecimalDigits = 2;
      this.editPointsDistance.Name = "editPointsDistance";
      this.editPointsDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
      this.editPointsDistance.Value = 0D;
      this.editPointsDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editPointsDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Name = "label2";
      // 
      // checkFilter
      // 
      resources.ApplyResources(this.checkFilter, "checkFilter");
      this.checkFilter.BackColor = System.Drawing.Color.Transparent;
      this.checkFilter.Name = "checkFilter";
      this.checkFilter.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.checkFilter.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.checkFilter.CheckedChanged += new System.EventHandler(this.checkFilter_CheckedChanged);
      // 
      // progress
      // 
      resources.ApplyResources(this.progress, "progress");
      this.progress.Name = "progress";
      this.progress.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.progress.ShowPercentage = true;
      this.progress.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      // 
      // comboPointsCloud
      // 
      resources.ApplyResources(this.comboPointsCloud, "comboPointsCloud");
      this.comboPointsCloud.BorderStyle = Janus.Windows.UI.BorderStyle.RoundedThin;
      this.comboPointsCloud.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
      this.comboPointsCloud.Name = "comboPointsCloud";
      this.comboPointsCloud.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.comboPointsCloud.OfficeCustomColor = System.Drawing.Color.Black;
      this.comboPointsCloud.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.comboPointsCloud.SelectedIndexChanged += new System.EventHandler(this.comboPointsCloud_SelectedIndexChanged);
      // 
      // labelPointsCloud
      // 
      resources.ApplyResources(this.labelPointsCloud, "labelPointsCloud");
      this.labelPointsCloud.BackColor = System.Drawing.Color.Transparent;
      this.labelPointsCloud.Name = "labelPointsCloud";
      // 
      // buttonNext
      // 
      resources.ApplyResources(this.buttonNext, "buttonNext");
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonPrevious
      // 
      resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
      this.buttonPrevious.Name = "buttonPrevious";
      this.buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
      // 
      // tabControl
      // 
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.BackColor = System.Drawing.SystemColors.Control;
      this.tabControl.Name = "tabControl";
      this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.tabControl.PageBorder = Janus.Windows.UI.Tab.PageBorder.Custom;
      this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabPageInit,
            this.tabPagetriangulation,
            this.tabPageProjection});
      this.tabControl.UseThemes = false;
      // 
      // tabPageInit
      // 
      resources.ApplyResources(this.tabPageInit, "tabPageInit");
      this.tabPageInit.Controls.Add(this.groupMethod);
      this.tabPageInit.Controls.Add(this.groupInterval);
      this.tabPageInit.Controls.Add(this.labelPointsCloud);
      this.tabPageInit.Controls.Add(this.comboPointsCloud);
      this.tabPageInit.Name = "tabPageInit";
      this.tabPageInit.TabStop = true;
      this.tabPageInit.Tag = "Init";
      // 
      // groupMethod
      // 
      resources.ApplyResources(this.groupMethod, "groupMethod");
      this.groupMethod.BackColor = System.Drawing.Color.Transparent;
      this.groupMethod.Controls.Add(this.radioProjection);
      this.groupMethod.Controls.Add(this.radioTriangulation);
      this.groupMethod.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
      this.groupMethod.Name = "groupMethod";
      this.groupMethod.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.groupMethod.OfficeCustomColor = System.Drawing.Color.Black;
      this.groupMethod.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
      // 
      // radioProjection
      // 
      resources.ApplyResources(this.radioProjection, "radioProjection");
      this.radioProjection.Name = "radioProjection";
      // 
      // radioTriangulation
      // 
      resources.ApplyResources(this.radioTriangulation, "radioTriangulation");
      this.radioTriangulation.Checked = true;
      this.radioTriangulation.Name = "radioTriangulation";
      this.radioTriangulation.TabStop = true;
      // 
      // tabPagetriangulation
      // 
      resources.ApplyResources(this.tabPagetriangulation, "tabPagetriangulation");
      this.tabPagetriangulation.Controls.Add(this.uiGroupBox2);
      this.tabPagetriangulation.Controls.Add(this.uiGroupBox1);
      this.tabPagetriangulation.Name = "tabPagetriangulation";
      this.tabPagetriangulation.TabStop = true;
      this.tabPagetriangulation.Tag = "Triangulation";
      // 
      // uiGroupBox2
      // 
      resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
      this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
      this.uiGroupBox2.Controls.Add(this.label1);
      this.uiGroupBox2.Controls.Add(this.label8);
      this.uiGroupBox2.Controls.Add(this.editLeftWidth);
      this.uiGroupBox2.Controls.Add(this.editRightWidth);
      this.uiGroupBox2.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
      this.uiGroupBox2.Name = "uiGroupBox2";
      this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.uiGroupBox2.OfficeCustomColor = System.Drawing.Color.Black;
      this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Name = "label1";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.BackColor = System.Drawing.Color.Transparent;
      this.label8.Name = "label8";
      // 
      // editLeftWidth
      // 
      resources.ApplyResources(this.editLeftWidth, "editLeftWidth");
      this.editLeftWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.RoundedThin;
      this.editLeftWidth.DecimalDigits = 2;
      this.editLeftWidth.Name = "editLeftWidth";
      this.editLeftWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
      this.editLeftWidth.Value = 0D;
      this.editLeftWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editLeftWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // editRightWidth
      // 
      resources.ApplyResources(this.editRightWidth, "editRightWidth");
      this.editRightWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.RoundedThin;
      this.editRightWidth.DecimalDigits = 2;
      this.editRightWidth.Name = "editRightWidth";
      this.editRightWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
      this.editRightWidth.OfficeCustomColor = System.Drawing.Color.Black;
      this.editRightWidth.Value = 0D;
      this.editRightWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editRightWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // uiGroupBox1
      // 
      resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
      this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
      this.uiGroupBox1.Controls.Add(this.checkSide);
      this.uiGroupBox1.Controls.Add(this.editDistance);
      this.uiGroupBox1.Controls.Add(this.checkDistance);
      this.uiGroupBox1.Controls.Add(this.checkContours);
      this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
      this.uiGroupBox1.Name = "uiGroupBox1";
      this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
      this.uiGroupBox1.OfficeCustomColor = System.Drawing.Color.Black;
      this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
      // 
      // tabPageProjection
      // 
      resources.ApplyResources(this.tabPageProjection, "tabPageProjection");
      this.tabPageProjection.Controls.Add(this.editStripWidth);
      this.tabPageProjection.Controls.Add(this.editPointsDistance);
      this.tabPageProjection.Controls.Add(this.editPointsPerSquareMeter);
      this.tabPageProjection.Controls.Add(this.label9);
      this.tabPageProjection.Controls.Add(this.checkFilter);
      this.tabPageProjection.Controls.Add(this.label3);
      this.tabPageProjection.Controls.Add(this.label2);
      this.tabPageProjection.Name = "tabPageProjection";
      this.tabPageProjection.TabStop = true;
      this.tabPageProjection.Tag = "Projection";
      // 
      // DlgInterpolateSectionProfiles
      // 
      this.AcceptButton = this.buttonInterpolate;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.buttonNext);
      this.Controls.Add(this.buttonPrevious);
      this.Controls.Add(this.progress);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonInterpolate);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgInterpolateSectionProfiles";
      this.Load += new System.EventHandler(this.DlgInterpolateSections_Load);
      ((System.ComponentModel.ISupportInitialize)(this.groupInterval)).EndInit();
      this.groupInterval.ResumeLayout(false);
      this.groupInterval.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabPageInit.ResumeLayout(false);
      this.tabPageInit.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupMethod)).EndInit();
      this.groupMethod.ResumeLayout(false);
      this.tabPagetriangulation.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
      this.uiGroupBox2.ResumeLayout(false);
      this.uiGroupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
      this.uiGroupBox1.ResumeLayout(false);
      this.uiGroupBox1.PerformLayout();
      this.tabPageProjection.ResumeLayout(false);
      this.tabPageProjection.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private Janus.Windows.EditControls.UIGroupBox groupInterval;
    private Janus.Windows.EditControls.UIComboBox comboFromSection;
    private Janus.Windows.EditControls.UIComboBox comboToSection;
    private Janus.Windows.GridEX.EditControls.NumericEditBox editStripWidth;
    private Janus.Windows.EditControls.UICheckBox checkSide;
    private Janus.Windows.GridEX.EditControls.NumericEditBox editDistance;
    private Janus.Windows.EditControls.UICheckBox checkContours;
    private Janus.Windows.EditControls.UICheckBox checkDistance;
    private Janus.Windows.EditControls.UIButton buttonInterpolate;
    private Janus.Windows.EditControls.UIButton buttonClose;
    private System.Windows.Forms.Label label3;
    private Janus.Windows.GridEX.EditControls.NumericEditBox editPointsPerSquareMeter;
    private System.Windows.Forms.Label label9;
    private Janus.Windows.GridEX.EditControls.NumericEditBox editPointsDistance;
    private System.Windows.Forms.Label label2;
    private Janus.Windows.EditControls.UICheckBox checkFilter;
    private Janus.Windows.EditControls.UIProgressBar progress;
    private Janus.Windows.EditControls.UIComboBox comboPointsCloud;
    private System.Windows.Forms.Label labelPointsCloud;
    private Janus.Windows.EditControls.UIButton buttonNext;
    private Janus.Windows.EditControls.UIButton buttonPrevious;
    private Janus.Windows.UI.Tab.UITab tabControl;
    private Janus.Windows.UI.Tab.UITabPage tabPageInit;
    private Janus.Windows.UI.Tab.UITabPage tabPagetriangulation;
    private Janus.Windows.UI.Tab.UITabPage tabPageProjection;
    private Janus.Windows.EditControls.UIGroupBox groupMethod;
    private Janus.Windows.EditControls.UIRadioButton radioProjection;
    private Janus.Windows.EditControls.UIRadioButton radioTriangulation;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
    private Label label1;
    private Label label8;
    private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftWidth;
    private Janus.Windows.GridEX.EditControls.NumericEditBox editRightWidth;
  }
}
