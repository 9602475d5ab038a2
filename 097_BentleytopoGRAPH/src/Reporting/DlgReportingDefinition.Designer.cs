namespace Bentley.topoGRAPH.Reporting
{
    partial class DlgReportingDefinition
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgReportingDefinition));
            this.btApply = new Janus.Windows.EditControls.UIButton();
            this.btSave = new Janus.Windows.EditControls.UIButton();
            this.btLoad = new Janus.Windows.EditControls.UIButton();
            this.panelPageSupport = new System.Windows.Forms.Panel();
            this.page = new Janus.Windows.EditControls.UIGroupBox();
            this.pictureBottomMargin = new System.Windows.Forms.PictureBox();
            this.pictureRightMargin = new System.Windows.Forms.PictureBox();
            this.pictureTopMargin = new System.Windows.Forms.PictureBox();
            this.pictureLeftMargin = new System.Windows.Forms.PictureBox();
            this.pnlFooter = new CPControls.CPDragPanelFooter();
            this.pnlHeader = new CPControls.CPDragPanelHeader();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.editPageHeight = new CPControls.CPNumericEditBox();
            this.label11 = new System.Windows.Forms.Label();
            this.editPageWidth = new CPControls.CPNumericEditBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupFont = new Janus.Windows.EditControls.UIGroupBox();
            this.labelFontSize = new System.Windows.Forms.Label();
            this.labelFontName = new System.Windows.Forms.Label();
            this.btFont = new Janus.Windows.EditControls.UIButton();
            this.groupFormat = new Janus.Windows.EditControls.UIGroupBox();
            this.comboFormat = new Janus.Windows.EditControls.UIComboBox();
            this.groupOrientation = new Janus.Windows.EditControls.UIGroupBox();
            this.radioLandscape = new Janus.Windows.EditControls.UIRadioButton();
            this.radioPortrait = new Janus.Windows.EditControls.UIRadioButton();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkShowMargins = new Janus.Windows.EditControls.UICheckBox();
            this.editMarginBottom = new CPControls.CPNumericEditBox();
            this.label7 = new System.Windows.Forms.Label();
            this.editMarginRight = new CPControls.CPNumericEditBox();
            this.label8 = new System.Windows.Forms.Label();
            this.editMarginLeft = new CPControls.CPNumericEditBox();
            this.editMarginTop = new CPControls.CPNumericEditBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.editFooterHeight = new CPControls.CPNumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.editHeaderHeight = new CPControls.CPNumericEditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkDockRight = new Janus.Windows.EditControls.UICheckBox();
            this.radioShowPrompt = new Janus.Windows.EditControls.UICheckBox();
            this.checkDockLeft = new Janus.Windows.EditControls.UICheckBox();
            this.listView = new System.Windows.Forms.ListView();
            this.groupAlignment = new Janus.Windows.EditControls.UIGroupBox();
            this.comboAlignment = new Janus.Windows.EditControls.UIComboBox();
            this.groupPosition = new Janus.Windows.EditControls.UIGroupBox();
            this.editBottom = new CPControls.CPNumericEditBox();
            this.label6 = new System.Windows.Forms.Label();
            this.editRight = new CPControls.CPNumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editLeft = new CPControls.CPNumericEditBox();
            this.editTop = new CPControls.CPNumericEditBox();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelLeftRight = new System.Windows.Forms.Label();
            this.groupSize = new Janus.Windows.EditControls.UIGroupBox();
            this.editHeight = new CPControls.CPNumericEditBox();
            this.editWidth = new CPControls.CPNumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btRestore = new Janus.Windows.EditControls.UIButton();
            this.panelPageSupport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.page)).BeginInit();
            this.page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBottomMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRightMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureTopMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeftMargin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFont)).BeginInit();
            this.groupFont.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFormat)).BeginInit();
            this.groupFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupOrientation)).BeginInit();
            this.groupOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupAlignment)).BeginInit();
            this.groupAlignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupPosition)).BeginInit();
            this.groupPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSize)).BeginInit();
            this.groupSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // btApply
            // 
            resources.ApplyResources(this.btApply, "btApply");
            this.btApply.Name = "btApply";
            this.btApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btApply.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // btSave
            // 
            resources.ApplyResources(this.btSave, "btSave");
            this.btSave.Name = "btSave";
            this.btSave.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btSave.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btLoad
            // 
            resources.ApplyResources(this.btLoad, "btLoad");
            this.btLoad.Name = "btLoad";
            this.btLoad.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btLoad.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // panelPageSupport
            // 
            resources.ApplyResources(this.panelPageSupport, "panelPageSupport");
            this.panelPageSupport.Controls.Add(this.page);
            this.panelPageSupport.Name = "panelPageSupport";
            // 
            // page
            // 
            resources.ApplyResources(this.page, "page");
            this.page.BackColor = System.Drawing.Color.LemonChiffon;
            this.page.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.page.Controls.Add(this.pictureBottomMargin);
            this.page.Controls.Add(this.pictureRightMargin);
            this.page.Controls.Add(this.pictureTopMargin);
            this.page.Controls.Add(this.pictureLeftMargin);
            this.page.Controls.Add(this.pnlFooter);
            this.page.Controls.Add(this.pnlHeader);
            this.page.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.page.Name = "page";
            this.page.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            this.page.Click += new System.EventHandler(this.page_Click);
            // 
            // pictureBottomMargin
            // 
            resources.ApplyResources(this.pictureBottomMargin, "pictureBottomMargin");
            this.pictureBottomMargin.BackColor = System.Drawing.Color.DarkGray;
            this.pictureBottomMargin.Name = "pictureBottomMargin";
            this.pictureBottomMargin.TabStop = false;
            // 
            // pictureRightMargin
            // 
            resources.ApplyResources(this.pictureRightMargin, "pictureRightMargin");
            this.pictureRightMargin.BackColor = System.Drawing.Color.DarkGray;
            this.pictureRightMargin.Name = "pictureRightMargin";
            this.pictureRightMargin.TabStop = false;
            // 
            // pictureTopMargin
            // 
            resources.ApplyResources(this.pictureTopMargin, "pictureTopMargin");
            this.pictureTopMargin.BackColor = System.Drawing.Color.DarkGray;
            this.pictureTopMargin.Name = "pictureTopMargin";
            this.pictureTopMargin.TabStop = false;
            // 
            // pictureLeftMargin
            // 
            resources.ApplyResources(this.pictureLeftMargin, "pictureLeftMargin");
            this.pictureLeftMargin.BackColor = System.Drawing.Color.DarkGray;
            this.pictureLeftMargin.Name = "pictureLeftMargin";
            this.pictureLeftMargin.TabStop = false;
            // 
            // pnlFooter
            // 
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.AllowDrop = true;
            this.pnlFooter.BackColor = System.Drawing.Color.White;
            this.pnlFooter.CurrentControl = null;
            this.pnlFooter.DisplayFont = null;
            this.pnlFooter.Dragging = false;
            this.pnlFooter.Editing = false;
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.PreviousControl = null;
            this.pnlFooter.Click += new System.EventHandler(this.pnlFooter_Click);
            // 
            // pnlHeader
            // 
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.AllowDrop = true;
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.CurrentControl = null;
            this.pnlHeader.DisplayFont = null;
            this.pnlHeader.Dragging = false;
            this.pnlHeader.Editing = false;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PreviousControl = null;
            this.pnlHeader.Click += new System.EventHandler(this.pnlHeader_Click);
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.Controls.Add(this.uiGroupBox3);
            this.uiGroupBox5.Controls.Add(this.groupFont);
            this.uiGroupBox5.Controls.Add(this.groupFormat);
            this.uiGroupBox5.Controls.Add(this.groupOrientation);
            this.uiGroupBox5.Controls.Add(this.uiGroupBox4);
            this.uiGroupBox5.Controls.Add(this.uiGroupBox1);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.uiGroupBox5.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Controls.Add(this.editPageHeight);
            this.uiGroupBox3.Controls.Add(this.label11);
            this.uiGroupBox3.Controls.Add(this.editPageWidth);
            this.uiGroupBox3.Controls.Add(this.label12);
            this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.uiGroupBox3.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // editPageHeight
            // 
            resources.ApplyResources(this.editPageHeight, "editPageHeight");
            this.editPageHeight.DecimalDigits = 0;
            this.editPageHeight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPageHeight.FormatString = "0 mm";
            this.editPageHeight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPageHeight.Name = "editPageHeight";
            this.editPageHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editPageHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editPageHeight.RealValue = double.PositiveInfinity;
            this.editPageHeight.ShowUnit = true;
            this.editPageHeight.Value = null;
            this.editPageHeight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPageHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // editPageWidth
            // 
            resources.ApplyResources(this.editPageWidth, "editPageWidth");
            this.editPageWidth.DecimalDigits = 0;
            this.editPageWidth.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPageWidth.FormatString = "0 mm";
            this.editPageWidth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPageWidth.Name = "editPageWidth";
            this.editPageWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editPageWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editPageWidth.RealValue = double.PositiveInfinity;
            this.editPageWidth.ShowUnit = true;
            this.editPageWidth.Value = null;
            this.editPageWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPageWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // groupFont
            // 
            resources.ApplyResources(this.groupFont, "groupFont");
            this.groupFont.Controls.Add(this.labelFontSize);
            this.groupFont.Controls.Add(this.labelFontName);
            this.groupFont.Controls.Add(this.btFont);
            this.groupFont.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.groupFont.Name = "groupFont";
            this.groupFont.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.groupFont.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupFont.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // labelFontSize
            // 
            resources.ApplyResources(this.labelFontSize, "labelFontSize");
            this.labelFontSize.Name = "labelFontSize";
            // 
            // labelFontName
            // 
            resources.ApplyResources(this.labelFontName, "labelFontName");
            this.labelFontName.Name = "labelFontName";
            // 
            // btFont
            // 
            resources.ApplyResources(this.btFont, "btFont");
            this.btFont.Name = "btFont";
            this.btFont.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btFont.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btFont.Click += new System.EventHandler(this.btFont_Click);
            // 
            // groupFormat
            // 
            resources.ApplyResources(this.groupFormat, "groupFormat");
            this.groupFormat.Controls.Add(this.comboFormat);
            this.groupFormat.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.groupFormat.Name = "groupFormat";
            this.groupFormat.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.groupFormat.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupFormat.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // comboFormat
            // 
            resources.ApplyResources(this.comboFormat, "comboFormat");
            this.comboFormat.ComboStyle = Janus.Windows.EditControls.ComboStyle.Standard;
            this.comboFormat.Name = "comboFormat";
            this.comboFormat.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboFormat.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.comboFormat.SelectedIndexChanged += new System.EventHandler(this.comboFormat_SelectedIndexChanged);
            // 
            // groupOrientation
            // 
            resources.ApplyResources(this.groupOrientation, "groupOrientation");
            this.groupOrientation.Controls.Add(this.radioLandscape);
            this.groupOrientation.Controls.Add(this.radioPortrait);
            this.groupOrientation.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.groupOrientation.Name = "groupOrientation";
            this.groupOrientation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.groupOrientation.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupOrientation.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // radioLandscape
            // 
            resources.ApplyResources(this.radioLandscape, "radioLandscape");
            this.radioLandscape.Name = "radioLandscape";
            this.radioLandscape.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioLandscape.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.radioLandscape.CheckedChanged += new System.EventHandler(this.radioLandscape_CheckedChanged);
            // 
            // radioPortrait
            // 
            resources.ApplyResources(this.radioPortrait, "radioPortrait");
            this.radioPortrait.Checked = true;
            this.radioPortrait.Name = "radioPortrait";
            this.radioPortrait.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioPortrait.TabStop = true;
            this.radioPortrait.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.radioPortrait.CheckedChanged += new System.EventHandler(this.radioPortrait_CheckedChanged);
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Controls.Add(this.checkShowMargins);
            this.uiGroupBox4.Controls.Add(this.editMarginBottom);
            this.uiGroupBox4.Controls.Add(this.label7);
            this.uiGroupBox4.Controls.Add(this.editMarginRight);
            this.uiGroupBox4.Controls.Add(this.label8);
            this.uiGroupBox4.Controls.Add(this.editMarginLeft);
            this.uiGroupBox4.Controls.Add(this.editMarginTop);
            this.uiGroupBox4.Controls.Add(this.label9);
            this.uiGroupBox4.Controls.Add(this.label10);
            this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.uiGroupBox4.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // checkShowMargins
            // 
            resources.ApplyResources(this.checkShowMargins, "checkShowMargins");
            this.checkShowMargins.Checked = true;
            this.checkShowMargins.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkShowMargins.Name = "checkShowMargins";
            this.checkShowMargins.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkShowMargins.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.checkShowMargins.CheckedChanged += new System.EventHandler(this.checkShowMargins_CheckedChanged);
            // 
            // editMarginBottom
            // 
            resources.ApplyResources(this.editMarginBottom, "editMarginBottom");
            this.editMarginBottom.DecimalDigits = 0;
            this.editMarginBottom.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editMarginBottom.FormatString = "0 mm";
            this.editMarginBottom.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMarginBottom.Name = "editMarginBottom";
            this.editMarginBottom.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editMarginBottom.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMarginBottom.RealValue = double.PositiveInfinity;
            this.editMarginBottom.ShowUnit = true;
            this.editMarginBottom.Value = null;
            this.editMarginBottom.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMarginBottom.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editMarginBottom.Leave += new System.EventHandler(this.editMarginBottom_Leave);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // editMarginRight
            // 
            resources.ApplyResources(this.editMarginRight, "editMarginRight");
            this.editMarginRight.DecimalDigits = 0;
            this.editMarginRight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editMarginRight.FormatString = "0 mm";
            this.editMarginRight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMarginRight.Name = "editMarginRight";
            this.editMarginRight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editMarginRight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMarginRight.RealValue = double.PositiveInfinity;
            this.editMarginRight.ShowUnit = true;
            this.editMarginRight.Value = null;
            this.editMarginRight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMarginRight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editMarginRight.Leave += new System.EventHandler(this.editMarginRight_Leave);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // editMarginLeft
            // 
            resources.ApplyResources(this.editMarginLeft, "editMarginLeft");
            this.editMarginLeft.DecimalDigits = 0;
            this.editMarginLeft.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editMarginLeft.FormatString = "0 mm";
            this.editMarginLeft.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMarginLeft.Name = "editMarginLeft";
            this.editMarginLeft.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editMarginLeft.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMarginLeft.RealValue = double.PositiveInfinity;
            this.editMarginLeft.ShowUnit = true;
            this.editMarginLeft.Value = null;
            this.editMarginLeft.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMarginLeft.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editMarginLeft.Leave += new System.EventHandler(this.editMarginLeft_Leave);
            // 
            // editMarginTop
            // 
            resources.ApplyResources(this.editMarginTop, "editMarginTop");
            this.editMarginTop.DecimalDigits = 0;
            this.editMarginTop.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editMarginTop.FormatString = "0 mm";
            this.editMarginTop.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMarginTop.Name = "editMarginTop";
            this.editMarginTop.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editMarginTop.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMarginTop.RealValue = double.PositiveInfinity;
            this.editMarginTop.ShowUnit = true;
            this.editMarginTop.Value = null;
            this.editMarginTop.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMarginTop.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editMarginTop.Leave += new System.EventHandler(this.editMarginTop_Leave);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.editFooterHeight);
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.editHeaderHeight);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.uiGroupBox1.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // editFooterHeight
            // 
            resources.ApplyResources(this.editFooterHeight, "editFooterHeight");
            this.editFooterHeight.DecimalDigits = 0;
            this.editFooterHeight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editFooterHeight.FormatString = "0 mm";
            this.editFooterHeight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editFooterHeight.Name = "editFooterHeight";
            this.editFooterHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editFooterHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editFooterHeight.RealValue = double.PositiveInfinity;
            this.editFooterHeight.ShowUnit = true;
            this.editFooterHeight.Value = null;
            this.editFooterHeight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editFooterHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editFooterHeight.Leave += new System.EventHandler(this.editFooterHeight_Leave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editHeaderHeight
            // 
            resources.ApplyResources(this.editHeaderHeight, "editHeaderHeight");
            this.editHeaderHeight.DecimalDigits = 0;
            this.editHeaderHeight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editHeaderHeight.FormatString = "0 mm";
            this.editHeaderHeight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editHeaderHeight.Name = "editHeaderHeight";
            this.editHeaderHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editHeaderHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editHeaderHeight.RealValue = double.PositiveInfinity;
            this.editHeaderHeight.ShowUnit = true;
            this.editHeaderHeight.Value = null;
            this.editHeaderHeight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editHeaderHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editHeaderHeight.Leave += new System.EventHandler(this.editHeaderHeight_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Controls.Add(this.checkDockRight);
            this.uiGroupBox2.Controls.Add(this.radioShowPrompt);
            this.uiGroupBox2.Controls.Add(this.checkDockLeft);
            this.uiGroupBox2.Controls.Add(this.listView);
            this.uiGroupBox2.Controls.Add(this.groupAlignment);
            this.uiGroupBox2.Controls.Add(this.groupPosition);
            this.uiGroupBox2.Controls.Add(this.groupSize);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.uiGroupBox2.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // checkDockRight
            // 
            resources.ApplyResources(this.checkDockRight, "checkDockRight");
            this.checkDockRight.Name = "checkDockRight";
            this.checkDockRight.CheckedChanged += new System.EventHandler(this.checkDockRight_CheckedChanged);
            // 
            // radioShowPrompt
            // 
            resources.ApplyResources(this.radioShowPrompt, "radioShowPrompt");
            this.radioShowPrompt.Checked = true;
            this.radioShowPrompt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radioShowPrompt.Name = "radioShowPrompt";
            this.radioShowPrompt.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioShowPrompt.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.radioShowPrompt.CheckedChanged += new System.EventHandler(this.radioShowPrompt_CheckedChanged);
            // 
            // checkDockLeft
            // 
            resources.ApplyResources(this.checkDockLeft, "checkDockLeft");
            this.checkDockLeft.Name = "checkDockLeft";
            this.checkDockLeft.CheckedChanged += new System.EventHandler(this.checkDockLeft_CheckedChanged);
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.AllowDrop = true;
            this.listView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items8"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items9"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items10"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView.Items11")))});
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.List;
            this.listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_ItemDrag);
            this.listView.Click += new System.EventHandler(this.listView_Click);
            // 
            // groupAlignment
            // 
            resources.ApplyResources(this.groupAlignment, "groupAlignment");
            this.groupAlignment.Controls.Add(this.comboAlignment);
            this.groupAlignment.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.groupAlignment.Name = "groupAlignment";
            this.groupAlignment.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.groupAlignment.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupAlignment.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // comboAlignment
            // 
            resources.ApplyResources(this.comboAlignment, "comboAlignment");
            this.comboAlignment.ComboStyle = Janus.Windows.EditControls.ComboStyle.Standard;
            this.comboAlignment.Name = "comboAlignment";
            this.comboAlignment.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboAlignment.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.comboAlignment.SelectedValueChanged += new System.EventHandler(this.comboAlignment_SelectedValueChanged);
            // 
            // groupPosition
            // 
            resources.ApplyResources(this.groupPosition, "groupPosition");
            this.groupPosition.Controls.Add(this.editBottom);
            this.groupPosition.Controls.Add(this.label6);
            this.groupPosition.Controls.Add(this.editRight);
            this.groupPosition.Controls.Add(this.label5);
            this.groupPosition.Controls.Add(this.editLeft);
            this.groupPosition.Controls.Add(this.editTop);
            this.groupPosition.Controls.Add(this.labelTop);
            this.groupPosition.Controls.Add(this.labelLeftRight);
            this.groupPosition.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.groupPosition.Name = "groupPosition";
            this.groupPosition.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.groupPosition.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupPosition.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // editBottom
            // 
            resources.ApplyResources(this.editBottom, "editBottom");
            this.editBottom.DecimalDigits = 0;
            this.editBottom.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editBottom.FormatString = "0 mm";
            this.editBottom.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editBottom.Name = "editBottom";
            this.editBottom.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editBottom.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editBottom.RealValue = double.PositiveInfinity;
            this.editBottom.ShowUnit = true;
            this.editBottom.Value = null;
            this.editBottom.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editBottom.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editBottom.Leave += new System.EventHandler(this.editBottom_Leave);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // editRight
            // 
            resources.ApplyResources(this.editRight, "editRight");
            this.editRight.DecimalDigits = 0;
            this.editRight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editRight.FormatString = "0 mm";
            this.editRight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editRight.Name = "editRight";
            this.editRight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editRight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editRight.RealValue = double.PositiveInfinity;
            this.editRight.ShowUnit = true;
            this.editRight.Value = null;
            this.editRight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editRight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editRight.Leave += new System.EventHandler(this.editRight_Leave);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editLeft
            // 
            resources.ApplyResources(this.editLeft, "editLeft");
            this.editLeft.DecimalDigits = 0;
            this.editLeft.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLeft.FormatString = "0 mm";
            this.editLeft.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLeft.Name = "editLeft";
            this.editLeft.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editLeft.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLeft.RealValue = double.PositiveInfinity;
            this.editLeft.ShowUnit = true;
            this.editLeft.Value = null;
            this.editLeft.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLeft.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editLeft.Leave += new System.EventHandler(this.editLeft_Leave);
            // 
            // editTop
            // 
            resources.ApplyResources(this.editTop, "editTop");
            this.editTop.DecimalDigits = 0;
            this.editTop.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editTop.FormatString = "0 mm";
            this.editTop.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editTop.Name = "editTop";
            this.editTop.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editTop.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editTop.RealValue = double.PositiveInfinity;
            this.editTop.ShowUnit = true;
            this.editTop.Value = null;
            this.editTop.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editTop.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editTop.Leave += new System.EventHandler(this.editTop_Leave);
            // 
            // labelTop
            // 
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.Name = "labelTop";
            // 
            // labelLeftRight
            // 
            resources.ApplyResources(this.labelLeftRight, "labelLeftRight");
            this.labelLeftRight.Name = "labelLeftRight";
            // 
            // groupSize
            // 
            resources.ApplyResources(this.groupSize, "groupSize");
            this.groupSize.Controls.Add(this.editHeight);
            this.groupSize.Controls.Add(this.editWidth);
            this.groupSize.Controls.Add(this.label3);
            this.groupSize.Controls.Add(this.label4);
            this.groupSize.FrameStyle = Janus.Windows.EditControls.FrameStyle.RightBottom;
            this.groupSize.Name = "groupSize";
            this.groupSize.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Default;
            this.groupSize.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupSize.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // editHeight
            // 
            resources.ApplyResources(this.editHeight, "editHeight");
            this.editHeight.DecimalDigits = 0;
            this.editHeight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editHeight.FormatString = "0 mm";
            this.editHeight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editHeight.Name = "editHeight";
            this.editHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editHeight.RealValue = double.PositiveInfinity;
            this.editHeight.ShowUnit = true;
            this.editHeight.Value = null;
            this.editHeight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editHeight.Leave += new System.EventHandler(this.editHeight_Leave);
            // 
            // editWidth
            // 
            resources.ApplyResources(this.editWidth, "editWidth");
            this.editWidth.DecimalDigits = 0;
            this.editWidth.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editWidth.FormatString = "0 mm";
            this.editWidth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editWidth.Name = "editWidth";
            this.editWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editWidth.RealValue = double.PositiveInfinity;
            this.editWidth.ShowUnit = true;
            this.editWidth.Value = null;
            this.editWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.editWidth.Leave += new System.EventHandler(this.editWidth_Leave);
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
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btRestore
            // 
            resources.ApplyResources(this.btRestore, "btRestore");
            this.btRestore.Name = "btRestore";
            this.btRestore.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btRestore.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btRestore.Click += new System.EventHandler(this.btRestore_Click);
            // 
            // DlgReportingDefinition
            // 
            this.AcceptButton = this.btApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btLoad);
            this.Controls.Add(this.panelPageSupport);
            this.Controls.Add(this.uiGroupBox5);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.btRestore);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btApply);
            this.MinimizeBox = false;
            this.Name = "DlgReportingDefinition";
            this.Load += new System.EventHandler(this.CPGridReporting_Load);
            this.Click += new System.EventHandler(this.DlgReportingDefinition_Click);
            this.Resize += new System.EventHandler(this.DlgReportingDefinition_Resize);
            this.panelPageSupport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.page)).EndInit();
            this.page.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBottomMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRightMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureTopMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeftMargin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFont)).EndInit();
            this.groupFont.ResumeLayout(false);
            this.groupFont.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFormat)).EndInit();
            this.groupFormat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupOrientation)).EndInit();
            this.groupOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupAlignment)).EndInit();
            this.groupAlignment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupPosition)).EndInit();
            this.groupPosition.ResumeLayout(false);
            this.groupPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSize)).EndInit();
            this.groupSize.ResumeLayout(false);
            this.groupSize.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private CPControls.CPDragPanelHeader pnlHeader;
        private CPControls.CPDragPanelFooter pnlFooter;
        private Janus.Windows.EditControls.UIGroupBox page;
        private Janus.Windows.EditControls.UIButton btApply;
        private Janus.Windows.EditControls.UIButton btRestore;
        private Janus.Windows.EditControls.UIButton btCancel;
        private System.Windows.Forms.ListView listView;
        private Janus.Windows.EditControls.UIGroupBox groupPosition;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelLeftRight;
        private CPControls.CPNumericEditBox editLeft;
        private CPControls.CPNumericEditBox editTop;
        private Janus.Windows.EditControls.UIGroupBox groupOrientation;
        private Janus.Windows.EditControls.UIRadioButton radioLandscape;
        private Janus.Windows.EditControls.UIRadioButton radioPortrait;
        private Janus.Windows.EditControls.UIComboBox comboAlignment;
        private Janus.Windows.EditControls.UIButton btFont;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPNumericEditBox editFooterHeight;
        private System.Windows.Forms.Label label1;
        private CPControls.CPNumericEditBox editHeaderHeight;
        private System.Windows.Forms.Label label2;
        private CPControls.CPNumericEditBox editBottom;
        private System.Windows.Forms.Label label6;
        private CPControls.CPNumericEditBox editRight;
        private System.Windows.Forms.Label label5;
        private Janus.Windows.EditControls.UIGroupBox groupSize;
        private CPControls.CPNumericEditBox editHeight;
        private CPControls.CPNumericEditBox editWidth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UIGroupBox groupAlignment;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private CPControls.CPNumericEditBox editMarginBottom;
        private System.Windows.Forms.Label label7;
        private CPControls.CPNumericEditBox editMarginRight;
        private System.Windows.Forms.Label label8;
        private CPControls.CPNumericEditBox editMarginLeft;
        private CPControls.CPNumericEditBox editMarginTop;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private Janus.Windows.EditControls.UIGroupBox groupFormat;
        private Janus.Windows.EditControls.UIComboBox comboFormat;
        private System.Windows.Forms.PictureBox pictureBottomMargin;
        private System.Windows.Forms.PictureBox pictureRightMargin;
        private System.Windows.Forms.PictureBox pictureTopMargin;
        private System.Windows.Forms.PictureBox pictureLeftMargin;
        private Janus.Windows.EditControls.UICheckBox checkShowMargins;
        private Janus.Windows.EditControls.UIGroupBox groupFont;
        private System.Windows.Forms.Label labelFontSize;
        private System.Windows.Forms.Label labelFontName;
        private System.Windows.Forms.Panel panelPageSupport;
        private Janus.Windows.EditControls.UICheckBox radioShowPrompt;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private CPControls.CPNumericEditBox editPageHeight;
        private System.Windows.Forms.Label label11;
        private CPControls.CPNumericEditBox editPageWidth;
        private System.Windows.Forms.Label label12;
        private Janus.Windows.EditControls.UICheckBox checkDockRight;
        private Janus.Windows.EditControls.UICheckBox checkDockLeft;
        private Janus.Windows.EditControls.UIButton btLoad;
        private Janus.Windows.EditControls.UIButton btSave;
    }
}
