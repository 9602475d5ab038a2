namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgEmbankment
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgEmbankment));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.editFillLastNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutLastNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label16 = new System.Windows.Forms.Label();
            this.editFillFirstNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.editFillMaxHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutFirstNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label20 = new System.Windows.Forms.Label();
            this.editFillDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label13 = new System.Windows.Forms.Label();
            this.editFillDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label21 = new System.Windows.Forms.Label();
            this.editCutBankSlope = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label22 = new System.Windows.Forms.Label();
            this.editCutMaxHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFillBankSlope = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label12 = new System.Windows.Forms.Label();
            this.editCutMaxBanks = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkFillBanks = new Janus.Windows.EditControls.UICheckBox();
            this.groupCutBanks = new Janus.Windows.EditControls.UIGroupBox();
            this.checkCutBanks = new Janus.Windows.EditControls.UICheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editFillBankNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutLastDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkFill = new Janus.Windows.EditControls.UICheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupCut = new Janus.Windows.EditControls.UIGroupBox();
            this.checkCut = new Janus.Windows.EditControls.UICheckBox();
            this.editCutMinHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFillBankWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editCutBankNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.editCutLastDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboIntersection = new Janus.Windows.EditControls.UIComboBox();
            this.editCutBankWidth = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.editCutBankHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFillBankHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label9 = new System.Windows.Forms.Label();
            this.editFillMinHeight = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.label25 = new System.Windows.Forms.Label();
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
            this.label19 = new System.Windows.Forms.Label();
            this.editFillLastDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFillLastDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.editFillMaxBanks = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label28 = new System.Windows.Forms.Label();
            this.labelGeological = new System.Windows.Forms.Label();
            this.editGeological = new Janus.Windows.GridEX.EditControls.EditBox();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCutBanks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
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
            // buttonApply
            // 
            this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editFillLastNumber
            // 
            this.editFillLastNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillLastNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editFillLastNumber, "editFillLastNumber");
            this.editFillLastNumber.MaxLength = 6;
            this.editFillLastNumber.Name = "editFillLastNumber";
            this.editFillLastNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillLastNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillLastNumber.Value = null;
            this.editFillLastNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutLastNumber
            // 
            this.editCutLastNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutLastNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editCutLastNumber, "editCutLastNumber");
            this.editCutLastNumber.MaxLength = 6;
            this.editCutLastNumber.Name = "editCutLastNumber";
            this.editCutLastNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutLastNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutLastNumber.Value = null;
            this.editCutLastNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // editFillFirstNumber
            // 
            this.editFillFirstNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillFirstNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editFillFirstNumber, "editFillFirstNumber");
            this.editFillFirstNumber.MaxLength = 6;
            this.editFillFirstNumber.Name = "editFillFirstNumber";
            this.editFillFirstNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillFirstNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillFirstNumber.Value = null;
            this.editFillFirstNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // editFillMaxHeight
            // 
            this.editFillMaxHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillMaxHeight.DecimalDigits = 3;
            resources.ApplyResources(this.editFillMaxHeight, "editFillMaxHeight");
            this.editFillMaxHeight.MaxLength = 10;
            this.editFillMaxHeight.Name = "editFillMaxHeight";
            this.editFillMaxHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillMaxHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillMaxHeight.Value = null;
            this.editFillMaxHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutFirstNumber
            // 
            this.editCutFirstNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutFirstNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editCutFirstNumber, "editCutFirstNumber");
            this.editCutFirstNumber.MaxLength = 6;
            this.editCutFirstNumber.Name = "editCutFirstNumber";
            this.editCutFirstNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutFirstNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutFirstNumber.Value = null;
            this.editCutFirstNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // editFillDy
            // 
            this.editFillDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillDy.DecimalDigits = 3;
            resources.ApplyResources(this.editFillDy, "editFillDy");
            this.editFillDy.Name = "editFillDy";
            this.editFillDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillDy.Value = null;
            this.editFillDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // editFillDx
            // 
            this.editFillDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillDx.DecimalDigits = 3;
            resources.ApplyResources(this.editFillDx, "editFillDx");
            this.editFillDx.Name = "editFillDx";
            this.editFillDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillDx.Value = null;
            this.editFillDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // editCutBankSlope
            // 
            this.editCutBankSlope.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutBankSlope.DecimalDigits = 3;
            resources.ApplyResources(this.editCutBankSlope, "editCutBankSlope");
            this.editCutBankSlope.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.NP;
            this.editCutBankSlope.MaxLength = 7;
            this.editCutBankSlope.Name = "editCutBankSlope";
            this.editCutBankSlope.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutBankSlope.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutBankSlope.Value = null;
            this.editCutBankSlope.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // editCutMaxHeight
            // 
            this.editCutMaxHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutMaxHeight.DecimalDigits = 3;
            resources.ApplyResources(this.editCutMaxHeight, "editCutMaxHeight");
            this.editCutMaxHeight.MaxLength = 10;
            this.editCutMaxHeight.Name = "editCutMaxHeight";
            this.editCutMaxHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutMaxHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutMaxHeight.Value = null;
            this.editCutMaxHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFillBankSlope
            // 
            this.editFillBankSlope.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillBankSlope.DecimalDigits = 3;
            resources.ApplyResources(this.editFillBankSlope, "editFillBankSlope");
            this.editFillBankSlope.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.NP;
            this.editFillBankSlope.MaxLength = 7;
            this.editFillBankSlope.Name = "editFillBankSlope";
            this.editFillBankSlope.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillBankSlope.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillBankSlope.Value = null;
            this.editFillBankSlope.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // editCutMaxBanks
            // 
            this.editCutMaxBanks.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutMaxBanks.DecimalDigits = 0;
            resources.ApplyResources(this.editCutMaxBanks, "editCutMaxBanks");
            this.editCutMaxBanks.MaxLength = 6;
            this.editCutMaxBanks.Name = "editCutMaxBanks";
            this.editCutMaxBanks.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutMaxBanks.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutMaxBanks.Value = null;
            this.editCutMaxBanks.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutDy
            // 
            this.editCutDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutDy.DecimalDigits = 3;
            resources.ApplyResources(this.editCutDy, "editCutDy");
            this.editCutDy.Name = "editCutDy";
            this.editCutDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutDy.Value = null;
            this.editCutDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutDx
            // 
            this.editCutDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutDx.DecimalDigits = 3;
            resources.ApplyResources(this.editCutDx, "editCutDx");
            this.editCutDx.Name = "editCutDx";
            this.editCutDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutDx.Value = null;
            this.editCutDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // checkFillBanks
            // 
            resources.ApplyResources(this.checkFillBanks, "checkFillBanks");
            this.checkFillBanks.Name = "checkFillBanks";
            this.checkFillBanks.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkFillBanks.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkFillBanks.CheckedChanged += new System.EventHandler(this.checkFillBanks_CheckedChanged);
            // 
            // groupCutBanks
            // 
            this.groupCutBanks.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            resources.ApplyResources(this.groupCutBanks, "groupCutBanks");
            this.groupCutBanks.Name = "groupCutBanks";
            this.groupCutBanks.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupCutBanks.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // checkCutBanks
            // 
            resources.ApplyResources(this.checkCutBanks, "checkCutBanks");
            this.checkCutBanks.Name = "checkCutBanks";
            this.checkCutBanks.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkCutBanks.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkCutBanks.CheckedChanged += new System.EventHandler(this.checkCutBanks_CheckedChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editFillBankNumber
            // 
            this.editFillBankNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillBankNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editFillBankNumber, "editFillBankNumber");
            this.editFillBankNumber.MaxLength = 6;
            this.editFillBankNumber.Name = "editFillBankNumber";
            this.editFillBankNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillBankNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillBankNumber.Value = null;
            this.editFillBankNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutLastDx
            // 
            this.editCutLastDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutLastDx.DecimalDigits = 3;
            resources.ApplyResources(this.editCutLastDx, "editCutLastDx");
            this.editCutLastDx.MaxLength = 6;
            this.editCutLastDx.Name = "editCutLastDx";
            this.editCutLastDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutLastDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutLastDx.Value = null;
            this.editCutLastDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // checkFill
            // 
            resources.ApplyResources(this.checkFill, "checkFill");
            this.checkFill.Name = "checkFill";
            this.checkFill.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkFill.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkFill.CheckedChanged += new System.EventHandler(this.checkFill_CheckedChanged);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // groupCut
            // 
            this.groupCut.FrameStyle = Janus.Windows.EditControls.FrameStyle.Etched;
            resources.ApplyResources(this.groupCut, "groupCut");
            this.groupCut.Name = "groupCut";
            this.groupCut.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupCut.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // checkCut
            // 
            resources.ApplyResources(this.checkCut, "checkCut");
            this.checkCut.Name = "checkCut";
            this.checkCut.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkCut.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkCut.CheckedChanged += new System.EventHandler(this.checkCut_CheckedChanged);
            // 
            // editCutMinHeight
            // 
            this.editCutMinHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutMinHeight.DecimalDigits = 3;
            resources.ApplyResources(this.editCutMinHeight, "editCutMinHeight");
            this.editCutMinHeight.MaxLength = 10;
            this.editCutMinHeight.Name = "editCutMinHeight";
            this.editCutMinHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutMinHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutMinHeight.Value = null;
            this.editCutMinHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFillBankWidth
            // 
            this.editFillBankWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillBankWidth.DecimalDigits = 3;
            resources.ApplyResources(this.editFillBankWidth, "editFillBankWidth");
            this.editFillBankWidth.MaxLength = 10;
            this.editFillBankWidth.Name = "editFillBankWidth";
            this.editFillBankWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillBankWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillBankWidth.Value = null;
            this.editFillBankWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCutBankNumber
            // 
            this.editCutBankNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutBankNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editCutBankNumber, "editCutBankNumber");
            this.editCutBankNumber.MaxLength = 6;
            this.editCutBankNumber.Name = "editCutBankNumber";
            this.editCutBankNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutBankNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutBankNumber.Value = null;
            this.editCutBankNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editCutLastDy
            // 
            this.editCutLastDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutLastDy.DecimalDigits = 3;
            resources.ApplyResources(this.editCutLastDy, "editCutLastDy");
            this.editCutLastDy.MaxLength = 6;
            this.editCutLastDy.Name = "editCutLastDy";
            this.editCutLastDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutLastDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutLastDy.Value = null;
            this.editCutLastDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboIntersection
            // 
            this.comboIntersection.BorderStyle = Janus.Windows.UI.BorderStyle.Sunken;
            this.comboIntersection.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboIntersection, "comboIntersection");
            this.comboIntersection.Name = "comboIntersection";
            this.comboIntersection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboIntersection.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboIntersection.SelectedIndexChanged += new System.EventHandler(this.comboIntersection_SelectedIndexChanged);
            // 
            // editCutBankWidth
            // 
            this.editCutBankWidth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutBankWidth.DecimalDigits = 3;
            resources.ApplyResources(this.editCutBankWidth, "editCutBankWidth");
            this.editCutBankWidth.MaxLength = 10;
            this.editCutBankWidth.Name = "editCutBankWidth";
            this.editCutBankWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutBankWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutBankWidth.Value = null;
            this.editCutBankWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editCutBankHeight
            // 
            this.editCutBankHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editCutBankHeight.DecimalDigits = 3;
            resources.ApplyResources(this.editCutBankHeight, "editCutBankHeight");
            this.editCutBankHeight.MaxLength = 10;
            this.editCutBankHeight.Name = "editCutBankHeight";
            this.editCutBankHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editCutBankHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCutBankHeight.Value = null;
            this.editCutBankHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFillBankHeight
            // 
            this.editFillBankHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillBankHeight.DecimalDigits = 3;
            resources.ApplyResources(this.editFillBankHeight, "editFillBankHeight");
            this.editFillBankHeight.MaxLength = 10;
            this.editFillBankHeight.Name = "editFillBankHeight";
            this.editFillBankHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillBankHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillBankHeight.Value = null;
            this.editFillBankHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // editFillMinHeight
            // 
            this.editFillMinHeight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillMinHeight.DecimalDigits = 3;
            resources.ApplyResources(this.editFillMinHeight, "editFillMinHeight");
            this.editFillMinHeight.MaxLength = 10;
            this.editFillMinHeight.Name = "editFillMinHeight";
            this.editFillMinHeight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillMinHeight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillMinHeight.Value = null;
            this.editFillMinHeight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // comboName
            // 
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Sunken;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboName.Sorted = true;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboName.SelectedValueChanged += new System.EventHandler(this.comboName_SelectedValueChanged);
            this.comboName.DroppingDown += new System.ComponentModel.CancelEventHandler(this.comboName_DroppingDown);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // commandManager
            // 
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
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
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("c7a53332-0e7b-4727-b795-ded923003327");
            this.commandManager.ImageList = this.imageList;
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandBar
            // 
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
            this.commandBar.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            resources.ApplyResources(this.commandBar, "commandBar");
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
            this.commandNew.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandNew.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandNew, "commandNew");
            this.commandNew.Name = "commandNew";
            this.commandNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNew_Click);
            // 
            // commandDelete
            // 
            this.commandDelete.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandDelete.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandDelete, "commandDelete");
            this.commandDelete.Name = "commandDelete";
            this.commandDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDelete_Click);
            // 
            // commandCopy
            // 
            this.commandCopy.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandCopy.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandCopy, "commandCopy");
            this.commandCopy.Name = "commandCopy";
            this.commandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCopy_Click);
            // 
            // commandEdit
            // 
            this.commandEdit.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandEdit, "commandEdit");
            this.commandEdit.Name = "commandEdit";
            this.commandEdit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEdit_Click);
            // 
            // commandFirst
            // 
            this.commandFirst.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandFirst, "commandFirst");
            this.commandFirst.Name = "commandFirst";
            this.commandFirst.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFirst_Click);
            // 
            // commandPrevious
            // 
            this.commandPrevious.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandPrevious, "commandPrevious");
            this.commandPrevious.Name = "commandPrevious";
            this.commandPrevious.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrevious_Click);
            // 
            // commandNext
            // 
            this.commandNext.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandNext, "commandNext");
            this.commandNext.Name = "commandNext";
            this.commandNext.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNext_Click);
            // 
            // commandLast
            // 
            this.commandLast.AllowCustomizeCommands = Janus.Windows.UI.InheritableBoolean.False;
            this.commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandLast, "commandLast");
            this.commandLast.Name = "commandLast";
            this.commandLast.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLast_Click);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.commandBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.commandBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // editFillLastDy
            // 
            this.editFillLastDy.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillLastDy.DecimalDigits = 3;
            resources.ApplyResources(this.editFillLastDy, "editFillLastDy");
            this.editFillLastDy.MaxLength = 6;
            this.editFillLastDy.Name = "editFillLastDy";
            this.editFillLastDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillLastDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillLastDy.Value = null;
            this.editFillLastDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFillLastDx
            // 
            this.editFillLastDx.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillLastDx.DecimalDigits = 3;
            resources.ApplyResources(this.editFillLastDx, "editFillLastDx");
            this.editFillLastDx.MaxLength = 6;
            this.editFillLastDx.Name = "editFillLastDx";
            this.editFillLastDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillLastDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillLastDx.Value = null;
            this.editFillLastDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // editFillMaxBanks
            // 
            this.editFillMaxBanks.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFillMaxBanks.DecimalDigits = 0;
            resources.ApplyResources(this.editFillMaxBanks, "editFillMaxBanks");
            this.editFillMaxBanks.MaxLength = 6;
            this.editFillMaxBanks.Name = "editFillMaxBanks";
            this.editFillMaxBanks.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFillMaxBanks.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editFillMaxBanks.Value = null;
            this.editFillMaxBanks.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // labelGeological
            // 
            resources.ApplyResources(this.labelGeological, "labelGeological");
            this.labelGeological.Name = "labelGeological";
            // 
            // editGeological
            // 
            resources.ApplyResources(this.editGeological, "editGeological");
            this.editGeological.Name = "editGeological";
            this.editGeological.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editGeological.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgEmbankment
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.editGeological);
            this.Controls.Add(this.labelGeological);
            this.Controls.Add(this.checkFill);
            this.Controls.Add(this.checkFillBanks);
            this.Controls.Add(this.checkCutBanks);
            this.Controls.Add(this.checkCut);
            this.Controls.Add(this.editFillLastNumber);
            this.Controls.Add(this.editCutLastNumber);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.editFillFirstNumber);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.editFillMaxHeight);
            this.Controls.Add(this.editCutFirstNumber);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.editFillDy);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.editFillDx);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.editCutBankSlope);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.editCutMaxHeight);
            this.Controls.Add(this.editFillBankSlope);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.editCutMaxBanks);
            this.Controls.Add(this.editCutDy);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.editCutDx);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.groupCutBanks);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.editFillBankNumber);
            this.Controls.Add(this.editCutLastDx);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.groupCut);
            this.Controls.Add(this.editCutMinHeight);
            this.Controls.Add(this.editFillBankWidth);
            this.Controls.Add(this.editCutBankNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.editCutLastDy);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboIntersection);
            this.Controls.Add(this.editCutBankWidth);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editCutBankHeight);
            this.Controls.Add(this.editFillBankHeight);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.editFillMinHeight);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.editFillLastDy);
            this.Controls.Add(this.editFillLastDx);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.editFillMaxBanks);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.TopRebar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgEmbankment";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgEmbankment_FormClosing);
            this.Load += new System.EventHandler(this.DlgEmbankment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCutBanks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIComboBox comboName;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UIComboBox comboIntersection;
        private Janus.Windows.EditControls.UIGroupBox groupCut;
        private Janus.Windows.EditControls.UICheckBox checkCut;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutDx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.EditControls.UICheckBox checkCutBanks;
        private Janus.Windows.EditControls.UIGroupBox groupCutBanks;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutMinHeight;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutMaxHeight;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutBankSlope;
        private System.Windows.Forms.Label label10;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutBankWidth;
        private System.Windows.Forms.Label label9;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutBankHeight;
        private System.Windows.Forms.Label label8;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutLastDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutLastDx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutMaxBanks;
        private System.Windows.Forms.Label label7;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutLastNumber;
        private System.Windows.Forms.Label label15;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutBankNumber;
        private System.Windows.Forms.Label label14;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editCutFirstNumber;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillLastNumber;
        private System.Windows.Forms.Label label16;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillBankNumber;
        private System.Windows.Forms.Label label17;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillFirstNumber;
        private System.Windows.Forms.Label label18;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillMinHeight;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillMaxHeight;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillDx;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private Janus.Windows.EditControls.UICheckBox checkFill;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillBankSlope;
        private System.Windows.Forms.Label label23;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillBankWidth;
        private System.Windows.Forms.Label label24;
        private Janus.Windows.EditControls.UICheckBox checkFillBanks;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillBankHeight;
        private System.Windows.Forms.Label label25;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillLastDy;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillLastDx;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFillMaxBanks;
        private System.Windows.Forms.Label label28;
        private Janus.Windows.EditControls.UIButton buttonApply;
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
        private Janus.Windows.UI.CommandBars.UICommand commandEdit;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit1;
        private System.Windows.Forms.Label labelGeological;
        private Janus.Windows.GridEX.EditControls.EditBox editGeological;
        private Janus.Windows.EditControls.UIButton buttonCancel;
    }
}
