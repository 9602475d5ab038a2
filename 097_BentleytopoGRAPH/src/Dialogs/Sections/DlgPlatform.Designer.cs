namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgPlatform
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommandBar commandBar;
        private Janus.Windows.UI.CommandBars.UICommand commandNew1;
        private Janus.Windows.UI.CommandBars.UICommand commandDelete1;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandFirst1;
        private Janus.Windows.UI.CommandBars.UICommand commandPrevious1;
        private Janus.Windows.UI.CommandBars.UICommand commandNext1;
        private Janus.Windows.UI.CommandBars.UICommand commandLast1;
        private Janus.Windows.UI.CommandBars.UICommand commandNew;
        private Janus.Windows.UI.CommandBars.UICommand commandDelete;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandFirst;
        private Janus.Windows.UI.CommandBars.UICommand commandPrevious;
        private Janus.Windows.UI.CommandBars.UICommand commandNext;
        private Janus.Windows.UI.CommandBars.UICommand commandLast;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private System.Windows.Forms.ImageList imageList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private Janus.Windows.GridEX.EditControls.NumericEditBox editHeightToGrade;
        private System.Windows.Forms.Label label9;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editDistanceToBaseline;
        private System.Windows.Forms.Label label8;
        private Janus.Windows.EditControls.UIComboBox comboGrade;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightNumber;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCenterNumber;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editSlope;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillWidth;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutWidth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIComboBox comboName;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.EditControls.UICheckBox checkPavement;
        private Janus.Windows.EditControls.UIComboBox comboPavement;
        private Janus.Windows.EditControls.UIRadioButton radioDoubleDrop;
        private Janus.Windows.EditControls.UIRadioButton radioSimpleDrop;
        private Janus.Windows.EditControls.UIComboBox comboRightShoulderUse;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightShoulderNumber;
        private System.Windows.Forms.Label label14;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightShoulderWidth;
        private System.Windows.Forms.Label label15;
        private Janus.Windows.EditControls.UICheckBox checkRightShoulder;
        private Janus.Windows.EditControls.UIComboBox comboLeftShoulderUse;
        private System.Windows.Forms.Label label12;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftShoulderNumber;
        private System.Windows.Forms.Label label11;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftShoulderWidth;
        private System.Windows.Forms.Label label10;
        private Janus.Windows.EditControls.UICheckBox checkLeftShoulder;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPlatform));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.radioDoubleDrop = new Janus.Windows.EditControls.UIRadioButton();
            this.radioSimpleDrop = new Janus.Windows.EditControls.UIRadioButton();
            this.checkPavement = new Janus.Windows.EditControls.UICheckBox();
            this.comboPavement = new Janus.Windows.EditControls.UIComboBox();
            this.checkRightShoulder = new Janus.Windows.EditControls.UICheckBox();
            this.comboRightShoulderUse = new Janus.Windows.EditControls.UIComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.editRightShoulderNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label14 = new System.Windows.Forms.Label();
            this.editRightShoulderWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label15 = new System.Windows.Forms.Label();
            this.checkLeftShoulder = new Janus.Windows.EditControls.UICheckBox();
            this.comboLeftShoulderUse = new Janus.Windows.EditControls.UIComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.editLeftShoulderNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label11 = new System.Windows.Forms.Label();
            this.editLeftShoulderWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label10 = new System.Windows.Forms.Label();
            this.editHeightToGrade = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label9 = new System.Windows.Forms.Label();
            this.editDistanceToBaseline = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboGrade = new Janus.Windows.EditControls.UIComboBox();
            this.editRightNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCenterNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.editSlope = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFillWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandNew1 = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandDelete1 = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
            this.commandCopy1 = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandEdit1 = new Janus.Windows.UI.CommandBars.UICommand("commandEdit");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandFirst1 = new Janus.Windows.UI.CommandBars.UICommand("commandFirst");
            this.commandPrevious1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrevious");
            this.commandNext1 = new Janus.Windows.UI.CommandBars.UICommand("commandNext");
            this.commandLast1 = new Janus.Windows.UI.CommandBars.UICommand("commandLast");
            this.commandNew = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandDelete = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
            this.commandCopy = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandEdit = new Janus.Windows.UI.CommandBars.UICommand("commandEdit");
            this.commandFirst = new Janus.Windows.UI.CommandBars.UICommand("commandFirst");
            this.commandPrevious = new Janus.Windows.UI.CommandBars.UICommand("commandPrevious");
            this.commandNext = new Janus.Windows.UI.CommandBars.UICommand("commandNext");
            this.commandLast = new Janus.Windows.UI.CommandBars.UICommand("commandLast");
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "package.png");
            this.imageList.Images.SetKeyName(1, "45.png");
            this.imageList.Images.SetKeyName(2, "39.png");
            this.imageList.Images.SetKeyName(3, "first_record16.ico");
            this.imageList.Images.SetKeyName(4, "last_record16.ico");
            this.imageList.Images.SetKeyName(5, "next16.ico");
            this.imageList.Images.SetKeyName(6, "previous16.ico");
            // 
            // radioDoubleDrop
            // 
            resources.ApplyResources(this.radioDoubleDrop, "radioDoubleDrop");
            this.radioDoubleDrop.Name = "radioDoubleDrop";
            this.radioDoubleDrop.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioDoubleDrop.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // radioSimpleDrop
            // 
            resources.ApplyResources(this.radioSimpleDrop, "radioSimpleDrop");
            this.radioSimpleDrop.Checked = true;
            this.radioSimpleDrop.Name = "radioSimpleDrop";
            this.radioSimpleDrop.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioSimpleDrop.TabStop = true;
            this.radioSimpleDrop.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkPavement
            // 
            resources.ApplyResources(this.checkPavement, "checkPavement");
            this.checkPavement.Name = "checkPavement";
            this.checkPavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkPavement.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkPavement.CheckedChanged += new System.EventHandler(this.checkPavement_CheckedChanged);
            // 
            // comboPavement
            // 
            resources.ApplyResources(this.comboPavement, "comboPavement");
            this.comboPavement.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboPavement.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboPavement.Name = "comboPavement";
            this.comboPavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboPavement.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkRightShoulder
            // 
            resources.ApplyResources(this.checkRightShoulder, "checkRightShoulder");
            this.checkRightShoulder.Name = "checkRightShoulder";
            this.checkRightShoulder.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkRightShoulder.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkRightShoulder.CheckedChanged += new System.EventHandler(this.checkRightShoulder_CheckedChanged);
            // 
            // comboRightShoulderUse
            // 
            resources.ApplyResources(this.comboRightShoulderUse, "comboRightShoulderUse");
            this.comboRightShoulderUse.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboRightShoulderUse.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboRightShoulderUse.Name = "comboRightShoulderUse";
            this.comboRightShoulderUse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboRightShoulderUse.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // editRightShoulderNumber
            // 
            resources.ApplyResources(this.editRightShoulderNumber, "editRightShoulderNumber");
            this.editRightShoulderNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightShoulderNumber.DecimalDigits = 0;
            this.editRightShoulderNumber.MaxLength = 6;
            this.editRightShoulderNumber.Name = "editRightShoulderNumber";
            this.editRightShoulderNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editRightShoulderNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editRightShoulderNumber.Value = null;
            this.editRightShoulderNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // editRightShoulderWidth
            // 
            resources.ApplyResources(this.editRightShoulderWidth, "editRightShoulderWidth");
            this.editRightShoulderWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightShoulderWidth.DecimalDigits = 3;
            this.editRightShoulderWidth.MaxLength = 6;
            this.editRightShoulderWidth.Name = "editRightShoulderWidth";
            this.editRightShoulderWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editRightShoulderWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editRightShoulderWidth.Value = null;
            this.editRightShoulderWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // checkLeftShoulder
            // 
            resources.ApplyResources(this.checkLeftShoulder, "checkLeftShoulder");
            this.checkLeftShoulder.Name = "checkLeftShoulder";
            this.checkLeftShoulder.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkLeftShoulder.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkLeftShoulder.CheckedChanged += new System.EventHandler(this.checkLeftShoulder_CheckedChanged);
            // 
            // comboLeftShoulderUse
            // 
            resources.ApplyResources(this.comboLeftShoulderUse, "comboLeftShoulderUse");
            this.comboLeftShoulderUse.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboLeftShoulderUse.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboLeftShoulderUse.Name = "comboLeftShoulderUse";
            this.comboLeftShoulderUse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboLeftShoulderUse.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // editLeftShoulderNumber
            // 
            resources.ApplyResources(this.editLeftShoulderNumber, "editLeftShoulderNumber");
            this.editLeftShoulderNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftShoulderNumber.DecimalDigits = 0;
            this.editLeftShoulderNumber.MaxLength = 6;
            this.editLeftShoulderNumber.Name = "editLeftShoulderNumber";
            this.editLeftShoulderNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editLeftShoulderNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLeftShoulderNumber.Value = null;
            this.editLeftShoulderNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // editLeftShoulderWidth
            // 
            resources.ApplyResources(this.editLeftShoulderWidth, "editLeftShoulderWidth");
            this.editLeftShoulderWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftShoulderWidth.DecimalDigits = 3;
            this.editLeftShoulderWidth.MaxLength = 6;
            this.editLeftShoulderWidth.Name = "editLeftShoulderWidth";
            this.editLeftShoulderWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editLeftShoulderWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLeftShoulderWidth.Value = null;
            this.editLeftShoulderWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // editHeightToGrade
            // 
            resources.ApplyResources(this.editHeightToGrade, "editHeightToGrade");
            this.editHeightToGrade.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editHeightToGrade.DecimalDigits = 3;
            this.editHeightToGrade.MaxLength = 6;
            this.editHeightToGrade.Name = "editHeightToGrade";
            this.editHeightToGrade.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editHeightToGrade.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editHeightToGrade.Value = null;
            this.editHeightToGrade.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // editDistanceToBaseline
            // 
            resources.ApplyResources(this.editDistanceToBaseline, "editDistanceToBaseline");
            this.editDistanceToBaseline.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDistanceToBaseline.DecimalDigits = 3;
            this.editDistanceToBaseline.MaxLength = 6;
            this.editDistanceToBaseline.Name = "editDistanceToBaseline";
            this.editDistanceToBaseline.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editDistanceToBaseline.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editDistanceToBaseline.Value = null;
            this.editDistanceToBaseline.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboGrade
            // 
            resources.ApplyResources(this.comboGrade, "comboGrade");
            this.comboGrade.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboGrade.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboGrade.Name = "comboGrade";
            this.comboGrade.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboGrade.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editRightNumber
            // 
            resources.ApplyResources(this.editRightNumber, "editRightNumber");
            this.editRightNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightNumber.DecimalDigits = 0;
            this.editRightNumber.MaxLength = 6;
            this.editRightNumber.Name = "editRightNumber";
            this.editRightNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editRightNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editRightNumber.Value = null;
            this.editRightNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCenterNumber
            // 
            resources.ApplyResources(this.editCenterNumber, "editCenterNumber");
            this.editCenterNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editCenterNumber.DecimalDigits = 0;
            this.editCenterNumber.MaxLength = 6;
            this.editCenterNumber.Name = "editCenterNumber";
            this.editCenterNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editCenterNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editCenterNumber.Value = null;
            this.editCenterNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLeftNumber
            // 
            resources.ApplyResources(this.editLeftNumber, "editLeftNumber");
            this.editLeftNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftNumber.DecimalDigits = 0;
            this.editLeftNumber.MaxLength = 6;
            this.editLeftNumber.Name = "editLeftNumber";
            this.editLeftNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editLeftNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLeftNumber.Value = null;
            this.editLeftNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // editSlope
            // 
            resources.ApplyResources(this.editSlope, "editSlope");
            this.editSlope.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editSlope.DecimalDigits = 2;
            this.editSlope.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.PercentageValue;
            this.editSlope.MaxLength = 6;
            this.editSlope.Name = "editSlope";
            this.editSlope.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editSlope.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editSlope.Value = null;
            this.editSlope.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFillWidth
            // 
            resources.ApplyResources(this.editFillWidth, "editFillWidth");
            this.editFillWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFillWidth.DecimalDigits = 3;
            this.editFillWidth.MaxLength = 6;
            this.editFillWidth.Name = "editFillWidth";
            this.editFillWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editFillWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editFillWidth.Value = null;
            this.editFillWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutWidth
            // 
            resources.ApplyResources(this.editCutWidth, "editCutWidth");
            this.editCutWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editCutWidth.DecimalDigits = 3;
            this.editCutWidth.MaxLength = 6;
            this.editCutWidth.Name = "editCutWidth";
            this.editCutWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editCutWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editCutWidth.Value = null;
            this.editCutWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboName
            // 
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboName.Sorted = true;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboName.SelectedIndexChanged += new System.EventHandler(this.comboName_SelectedIndexChanged);
            this.comboName.DroppingDown += new System.ComponentModel.CancelEventHandler(this.comboName_DroppingDown);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // LeftRebar1
            // 
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.CommandManager = this.commandManager;
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // commandManager
            // 
            this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNew,
            this.commandDelete,
            this.commandCopy,
            this.commandEdit,
            this.commandFirst,
            this.commandPrevious,
            this.commandNext,
            this.commandLast});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.ImageList")));
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.LargeImageList")));
            this.commandManager.Id = new System.Guid("89fe09ff-c2a4-4217-b82f-0480234b6227");
            this.commandManager.ImageList = this.imageList;
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // BottomRebar1
            // 
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.CommandManager = this.commandManager;
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandBar
            // 
            resources.ApplyResources(this.commandBar, "commandBar");
            this.commandBar.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowMerge = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.CommandManager = this.commandManager;
            this.commandBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNew1,
            this.commandDelete1,
            this.commandCopy1,
            this.commandEdit1,
            this.Separator1,
            this.commandFirst1,
            this.commandPrevious1,
            this.commandNext1,
            this.commandLast1});
            this.commandBar.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.commandBar.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.commandBar.Name = "commandBar";
            // 
            // commandNew1
            // 
            resources.ApplyResources(this.commandNew1, "commandNew1");
            this.commandNew1.Name = "commandNew1";
            // 
            // commandDelete1
            // 
            resources.ApplyResources(this.commandDelete1, "commandDelete1");
            this.commandDelete1.Name = "commandDelete1";
            // 
            // commandCopy1
            // 
            resources.ApplyResources(this.commandCopy1, "commandCopy1");
            this.commandCopy1.Name = "commandCopy1";
            // 
            // commandEdit1
            // 
            resources.ApplyResources(this.commandEdit1, "commandEdit1");
            this.commandEdit1.Name = "commandEdit1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandFirst1
            // 
            resources.ApplyResources(this.commandFirst1, "commandFirst1");
            this.commandFirst1.Name = "commandFirst1";
            // 
            // commandPrevious1
            // 
            resources.ApplyResources(this.commandPrevious1, "commandPrevious1");
            this.commandPrevious1.Name = "commandPrevious1";
            // 
            // commandNext1
            // 
            resources.ApplyResources(this.commandNext1, "commandNext1");
            this.commandNext1.Name = "commandNext1";
            // 
            // commandLast1
            // 
            resources.ApplyResources(this.commandLast1, "commandLast1");
            this.commandLast1.Name = "commandLast1";
            // 
            // commandNew
            // 
            this.commandNew.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
            resources.ApplyResources(this.commandNew, "commandNew");
            this.commandNew.Name = "commandNew";
            this.commandNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNew_Click);
            // 
            // commandDelete
            // 
            this.commandDelete.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
            resources.ApplyResources(this.commandDelete, "commandDelete");
            this.commandDelete.Name = "commandDelete";
            this.commandDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDelete_Click);
            // 
            // commandCopy
            // 
            this.commandCopy.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
            resources.ApplyResources(this.commandCopy, "commandCopy");
            this.commandCopy.Name = "commandCopy";
            this.commandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCopy_Click);
            // 
            // commandEdit
            // 
            this.commandEdit.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
            resources.ApplyResources(this.commandEdit, "commandEdit");
            this.commandEdit.Name = "commandEdit";
            this.commandEdit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEdit_Click);
            // 
            // commandFirst
            // 
            resources.ApplyResources(this.commandFirst, "commandFirst");
            this.commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandFirst.Name = "commandFirst";
            this.commandFirst.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFirst_Click);
            // 
            // commandPrevious
            // 
            resources.ApplyResources(this.commandPrevious, "commandPrevious");
            this.commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandPrevious.Name = "commandPrevious";
            this.commandPrevious.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrevious_Click);
            // 
            // commandNext
            // 
            resources.ApplyResources(this.commandNext, "commandNext");
            this.commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandNext.Name = "commandNext";
            this.commandNext.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNext_Click);
            // 
            // commandLast
            // 
            resources.ApplyResources(this.commandLast, "commandLast");
            this.commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandLast.Name = "commandLast";
            this.commandLast.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLast_Click);
            // 
            // RightRebar1
            // 
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.CommandManager = this.commandManager;
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.commandBar);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.editLeftNumber);
            this.uiGroupBox1.Controls.Add(this.label5);
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.editCenterNumber);
            this.uiGroupBox1.Controls.Add(this.editRightNumber);
            this.uiGroupBox1.Controls.Add(this.label7);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Controls.Add(this.label16);
            this.uiGroupBox3.Controls.Add(this.comboGrade);
            this.uiGroupBox3.Controls.Add(this.radioSimpleDrop);
            this.uiGroupBox3.Controls.Add(this.radioDoubleDrop);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Controls.Add(this.checkLeftShoulder);
            this.uiGroupBox4.Controls.Add(this.editLeftShoulderWidth);
            this.uiGroupBox4.Controls.Add(this.label10);
            this.uiGroupBox4.Controls.Add(this.comboLeftShoulderUse);
            this.uiGroupBox4.Controls.Add(this.label11);
            this.uiGroupBox4.Controls.Add(this.editLeftShoulderNumber);
            this.uiGroupBox4.Controls.Add(this.label12);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.Controls.Add(this.checkRightShoulder);
            this.uiGroupBox5.Controls.Add(this.editRightShoulderWidth);
            this.uiGroupBox5.Controls.Add(this.label15);
            this.uiGroupBox5.Controls.Add(this.comboRightShoulderUse);
            this.uiGroupBox5.Controls.Add(this.label14);
            this.uiGroupBox5.Controls.Add(this.editRightShoulderNumber);
            this.uiGroupBox5.Controls.Add(this.label13);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgPlatform
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.uiGroupBox5);
            this.Controls.Add(this.uiGroupBox4);
            this.Controls.Add(this.uiGroupBox3);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.checkPavement);
            this.Controls.Add(this.comboPavement);
            this.Controls.Add(this.editHeightToGrade);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.editDistanceToBaseline);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.editSlope);
            this.Controls.Add(this.editFillWidth);
            this.Controls.Add(this.editCutWidth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.TopRebar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPlatform";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgPlatform_FormClosing);
            this.Load += new System.EventHandler(this.DlgPlatform_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            this.uiGroupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
