namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    partial class DlgLotPlan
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLotPlan));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.tabControlLotPlan = new Janus.Windows.UI.Tab.UITab();
            this.tabPageLotPlanDefinition = new Janus.Windows.UI.Tab.UITabPage();
            this.editTract = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelTract = new System.Windows.Forms.Label();
            this.editProperty = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelProperty = new System.Windows.Forms.Label();
            this.editLocation = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelLocation = new System.Windows.Forms.Label();
            this.labelState = new System.Windows.Forms.Label();
            this.comboState = new Janus.Windows.EditControls.UIComboBox();
            this.editMunicipality = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelMunicipality = new System.Windows.Forms.Label();
            this.editLotPlanContractor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelContractor = new System.Windows.Forms.Label();
            this.editLotPlanlName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelParcelName = new System.Windows.Forms.Label();
            this.tabPageLotPlanGeoreferencing = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.comboNSHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.labelDatum = new System.Windows.Forms.Label();
            this.labelHemisphere = new System.Windows.Forms.Label();
            this.comboEWHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.labelCentralMeridian = new System.Windows.Forms.Label();
            this.comboDatum = new Janus.Windows.EditControls.UIComboBox();
            this.editCentralMeridian = new CPControls.CPAngleEditBox();
            this.tabPageLotPlanGeneralInfo = new Janus.Windows.UI.Tab.UITabPage();
            this.chooseButton = new Janus.Windows.EditControls.UIButton();
            this.editFolder = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelFolder = new System.Windows.Forms.Label();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkCircle = new Janus.Windows.EditControls.UICheckBox();
            this.checkNumber = new Janus.Windows.EditControls.UICheckBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.comboSheetStyleNames = new Janus.Windows.EditControls.UIComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkMeridienConvergence = new Janus.Windows.EditControls.UICheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.editMinLength = new CPControls.CPNumericEditBox();
            this.editScale = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.checkAdjustScale = new Janus.Windows.EditControls.UICheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboMetesBounds = new Janus.Windows.EditControls.UIComboBox();
            this.groupAreaPerimeterVisualization = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkPerimeterSheets = new Janus.Windows.EditControls.UICheckBox();
            this.checkAreaSheets = new Janus.Windows.EditControls.UICheckBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.checkPerimeterLots = new Janus.Windows.EditControls.UICheckBox();
            this.checkAreaLots = new Janus.Windows.EditControls.UICheckBox();
            this.groupOrientation = new Janus.Windows.EditControls.UIGroupBox();
            this.radioBearing = new Janus.Windows.EditControls.UIRadioButton();
            this.radioAzimuth = new Janus.Windows.EditControls.UIRadioButton();
            this.groupArea = new Janus.Windows.EditControls.UIGroupBox();
            this.radioHectare = new Janus.Windows.EditControls.UIRadioButton();
            this.radioSquareMeter = new Janus.Windows.EditControls.UIRadioButton();
            this.tabPageLotPlanDimensioning = new Janus.Windows.UI.Tab.UITabPage();
            this.groupIncludedAreas = new Janus.Windows.EditControls.UIGroupBox();
            this.checkNetArea = new Janus.Windows.EditControls.UICheckBox();
            this.checkPermanentPreservation = new Janus.Windows.EditControls.UICheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.legalReservePercentage = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.checkLegalReserve = new Janus.Windows.EditControls.UICheckBox();
            this.checkDeduction = new Janus.Windows.EditControls.UICheckBox();
            this.checkShowPerimeterUnit = new Janus.Windows.EditControls.UICheckBox();
            this.checkShowAreaUnit = new Janus.Windows.EditControls.UICheckBox();
            this.gropupPrecision = new Janus.Windows.EditControls.UIGroupBox();
            this.labelAreaHa = new System.Windows.Forms.Label();
            this.nUpDownAreaHaPrecision = new System.Windows.Forms.NumericUpDown();
            this.labelPerimeter = new System.Windows.Forms.Label();
            this.nUpDownPerimeterPrecision = new System.Windows.Forms.NumericUpDown();
            this.labelAreaM2 = new System.Windows.Forms.Label();
            this.nUpDownAreaM2Precision = new System.Windows.Forms.NumericUpDown();
            this.labelMeridConv = new System.Windows.Forms.Label();
            this.nUpDownMeridConvPrecision = new System.Windows.Forms.NumericUpDown();
            this.labelAngleAzimuth = new System.Windows.Forms.Label();
            this.nUpDownAnglePrecision = new System.Windows.Forms.NumericUpDown();
            this.labelGeodetic = new System.Windows.Forms.Label();
            this.nUpDownGeodeticPrecision = new System.Windows.Forms.NumericUpDown();
            this.labelCoordinates = new System.Windows.Forms.Label();
            this.nUpDownCoordinatePrecision = new System.Windows.Forms.NumericUpDown();
            this.CheckShowLength = new Janus.Windows.EditControls.UICheckBox();
            this.checkShowRadius = new Janus.Windows.EditControls.UICheckBox();
            this.CheckShowTable = new Janus.Windows.EditControls.UICheckBox();
            this.checkShowSmartLineAziDist = new Janus.Windows.EditControls.UICheckBox();
            this.tabPageLotPlanDrawingSettings = new Janus.Windows.UI.Tab.UITabPage();
            this.groupLineStyle = new Janus.Windows.EditControls.UIGroupBox();
            this.labelCircle = new System.Windows.Forms.Label();
            this.comboCircleTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.labelLine = new System.Windows.Forms.Label();
            this.comboLineTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.uiTextGroup = new Janus.Windows.EditControls.UIGroupBox();
            this.labelAzimuthDistance = new System.Windows.Forms.Label();
            this.comboAzimuthDistanceStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelAreaPerimeter = new System.Windows.Forms.Label();
            this.comboAreaPerimeterStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelNeighbor = new System.Windows.Forms.Label();
            this.comboNeighborNameStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelLotName = new System.Windows.Forms.Label();
            this.comboLotNameStyle = new Janus.Windows.EditControls.UIComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlLotPlan)).BeginInit();
            this.tabControlLotPlan.SuspendLayout();
            this.tabPageLotPlanDefinition.SuspendLayout();
            this.tabPageLotPlanGeoreferencing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.tabPageLotPlanGeneralInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupAreaPerimeterVisualization)).BeginInit();
            this.groupAreaPerimeterVisualization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupOrientation)).BeginInit();
            this.groupOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupArea)).BeginInit();
            this.groupArea.SuspendLayout();
            this.tabPageLotPlanDimensioning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupIncludedAreas)).BeginInit();
            this.groupIncludedAreas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gropupPrecision)).BeginInit();
            this.gropupPrecision.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaHaPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownPerimeterPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaM2Precision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMeridConvPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAnglePrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownGeodeticPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownCoordinatePrecision)).BeginInit();
            this.tabPageLotPlanDrawingSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLineStyle)).BeginInit();
            this.groupLineStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTextGroup)).BeginInit();
            this.uiTextGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // tabControlLotPlan
            // 
            resources.ApplyResources(this.tabControlLotPlan, "tabControlLotPlan");
            this.tabControlLotPlan.BackColor = System.Drawing.Color.Transparent;
            this.tabControlLotPlan.Name = "tabControlLotPlan";
            this.tabControlLotPlan.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.tabControlLotPlan.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabPageLotPlanDefinition,
            this.tabPageLotPlanGeoreferencing,
            this.tabPageLotPlanGeneralInfo,
            this.tabPageLotPlanDimensioning,
            this.tabPageLotPlanDrawingSettings});
            this.tabControlLotPlan.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            // 
            // tabPageLotPlanDefinition
            // 
            resources.ApplyResources(this.tabPageLotPlanDefinition, "tabPageLotPlanDefinition");
            this.tabPageLotPlanDefinition.Controls.Add(this.editTract);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelTract);
            this.tabPageLotPlanDefinition.Controls.Add(this.editProperty);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelProperty);
            this.tabPageLotPlanDefinition.Controls.Add(this.editLocation);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelLocation);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelState);
            this.tabPageLotPlanDefinition.Controls.Add(this.comboState);
            this.tabPageLotPlanDefinition.Controls.Add(this.editMunicipality);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelMunicipality);
            this.tabPageLotPlanDefinition.Controls.Add(this.editLotPlanContractor);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelContractor);
            this.tabPageLotPlanDefinition.Controls.Add(this.editLotPlanlName);
            this.tabPageLotPlanDefinition.Controls.Add(this.labelParcelName);
            this.tabPageLotPlanDefinition.Name = "tabPageLotPlanDefinition";
            this.tabPageLotPlanDefinition.TabStop = true;
            // 
            // editTract
            // 
            resources.ApplyResources(this.editTract, "editTract");
            this.editTract.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editTract.MaxLength = 50;
            this.editTract.Name = "editTract";
            this.editTract.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editTract.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelTract
            // 
            resources.ApplyResources(this.labelTract, "labelTract");
            this.labelTract.BackColor = System.Drawing.Color.Transparent;
            this.labelTract.Name = "labelTract";
            // 
            // editProperty
            // 
            resources.ApplyResources(this.editProperty, "editProperty");
            this.editProperty.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editProperty.MaxLength = 50;
            this.editProperty.Name = "editProperty";
            this.editProperty.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editProperty.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelProperty
            // 
            resources.ApplyResources(this.labelProperty, "labelProperty");
            this.labelProperty.BackColor = System.Drawing.Color.Transparent;
            this.labelProperty.Name = "labelProperty";
            // 
            // editLocation
            // 
            resources.ApplyResources(this.editLocation, "editLocation");
            this.editLocation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editLocation.MaxLength = 50;
            this.editLocation.Name = "editLocation";
            this.editLocation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLocation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.BackColor = System.Drawing.Color.Transparent;
            this.labelLocation.Name = "labelLocation";
            // 
            // labelState
            // 
            resources.ApplyResources(this.labelState, "labelState");
            this.labelState.BackColor = System.Drawing.Color.Transparent;
            this.labelState.Name = "labelState";
            // 
            // comboState
            // 
            resources.ApplyResources(this.comboState, "comboState");
            this.comboState.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboState.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboState.Name = "comboState";
            this.comboState.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboState.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editMunicipality
            // 
            resources.ApplyResources(this.editMunicipality, "editMunicipality");
            this.editMunicipality.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editMunicipality.MaxLength = 50;
            this.editMunicipality.Name = "editMunicipality";
            this.editMunicipality.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMunicipality.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelMunicipality
            // 
            resources.ApplyResources(this.labelMunicipality, "labelMunicipality");
            this.labelMunicipality.BackColor = System.Drawing.Color.Transparent;
            this.labelMunicipality.Name = "labelMunicipality";
            // 
            // editLotPlanContractor
            // 
            resources.ApplyResources(this.editLotPlanContractor, "editLotPlanContractor");
            this.editLotPlanContractor.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editLotPlanContractor.MaxLength = 50;
            this.editLotPlanContractor.Name = "editLotPlanContractor";
            this.editLotPlanContractor.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLotPlanContractor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelContractor
            // 
            resources.ApplyResources(this.labelContractor, "labelContractor");
            this.labelContractor.BackColor = System.Drawing.Color.Transparent;
            this.labelContractor.Name = "labelContractor";
            // 
            // editLotPlanlName
            // 
            resources.ApplyResources(this.editLotPlanlName, "editLotPlanlName");
            this.editLotPlanlName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editLotPlanlName.MaxLength = 50;
            this.editLotPlanlName.Name = "editLotPlanlName";
            this.editLotPlanlName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLotPlanlName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelParcelName
            // 
            resources.ApplyResources(this.labelParcelName, "labelParcelName");
            this.labelParcelName.BackColor = System.Drawing.Color.Transparent;
            this.labelParcelName.Name = "labelParcelName";
            // 
            // tabPageLotPlanGeoreferencing
            // 
            resources.ApplyResources(this.tabPageLotPlanGeoreferencing, "tabPageLotPlanGeoreferencing");
            this.tabPageLotPlanGeoreferencing.Controls.Add(this.uiGroupBox1);
            this.tabPageLotPlanGeoreferencing.Name = "tabPageLotPlanGeoreferencing";
            this.tabPageLotPlanGeoreferencing.TabStop = true;
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.Controls.Add(this.comboNSHemisphere);
            this.uiGroupBox1.Controls.Add(this.labelDatum);
            this.uiGroupBox1.Controls.Add(this.labelHemisphere);
            this.uiGroupBox1.Controls.Add(this.comboEWHemisphere);
            this.uiGroupBox1.Controls.Add(this.labelCentralMeridian);
            this.uiGroupBox1.Controls.Add(this.comboDatum);
            this.uiGroupBox1.Controls.Add(this.editCentralMeridian);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // comboNSHemisphere
            // 
            resources.ApplyResources(this.comboNSHemisphere, "comboNSHemisphere");
            this.comboNSHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboNSHemisphere.Name = "comboNSHemisphere";
            this.comboNSHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboNSHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelDatum
            // 
            resources.ApplyResources(this.labelDatum, "labelDatum");
            this.labelDatum.BackColor = System.Drawing.Color.Transparent;
            this.labelDatum.Name = "labelDatum";
            // 
            // labelHemisphere
            // 
            resources.ApplyResources(this.labelHemisphere, "labelHemisphere");
            this.labelHemisphere.BackColor = System.Drawing.Color.Transparent;
            this.labelHemisphere.Name = "labelHemisphere";
            // 
            // comboEWHemisphere
            // 
            resources.ApplyResources(this.comboEWHemisphere, "comboEWHemisphere");
            this.comboEWHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboEWHemisphere.Name = "comboEWHemisphere";
            this.comboEWHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboEWHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelCentralMeridian
            // 
            resources.ApplyResources(this.labelCentralMeridian, "labelCentralMeridian");
            this.labelCentralMeridian.BackColor = System.Drawing.Color.Transparent;
            this.labelCentralMeridian.Name = "labelCentralMeridian";
            // 
            // comboDatum
            // 
            resources.ApplyResources(this.comboDatum, "comboDatum");
            this.comboDatum.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboDatum.Name = "comboDatum";
            this.comboDatum.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboDatum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editCentralMeridian
            // 
            resources.ApplyResources(this.editCentralMeridian, "editCentralMeridian");
            this.editCentralMeridian.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCentralMeridian.Decimals = 0;
            this.editCentralMeridian.Name = "editCentralMeridian";
            this.editCentralMeridian.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editCentralMeridian.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editCentralMeridian.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // tabPageLotPlanGeneralInfo
            // 
            resources.ApplyResources(this.tabPageLotPlanGeneralInfo, "tabPageLotPlanGeneralInfo");
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.chooseButton);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.editFolder);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.labelFolder);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.uiGroupBox5);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.uiGroupBox2);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.label2);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.comboMetesBounds);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.groupAreaPerimeterVisualization);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.groupOrientation);
            this.tabPageLotPlanGeneralInfo.Controls.Add(this.groupArea);
            this.tabPageLotPlanGeneralInfo.Name = "tabPageLotPlanGeneralInfo";
            this.tabPageLotPlanGeneralInfo.TabStop = true;
            // 
            // chooseButton
            // 
            resources.ApplyResources(this.chooseButton, "chooseButton");
            this.chooseButton.Name = "chooseButton";
            this.chooseButton.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.chooseButton.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chooseButton.Click += new System.EventHandler(this.chooseButton_Click);
            // 
            // editFolder
            // 
            resources.ApplyResources(this.editFolder, "editFolder");
            this.editFolder.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editFolder.MaxLength = 50;
            this.editFolder.Name = "editFolder";
            this.editFolder.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editFolder.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelFolder
            // 
            resources.ApplyResources(this.labelFolder, "labelFolder");
            this.labelFolder.BackColor = System.Drawing.Color.Transparent;
            this.labelFolder.Name = "labelFolder";
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox5.Controls.Add(this.checkCircle);
            this.uiGroupBox5.Controls.Add(this.checkNumber);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // checkCircle
            // 
            resources.ApplyResources(this.checkCircle, "checkCircle");
            this.checkCircle.Name = "checkCircle";
            this.checkCircle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkCircle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkNumber
            // 
            resources.ApplyResources(this.checkNumber, "checkNumber");
            this.checkNumber.Name = "checkNumber";
            this.checkNumber.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkNumber.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkNumber.CheckedChanged += new System.EventHandler(this.checkNumber_CheckedChanged);
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.comboSheetStyleNames);
            this.uiGroupBox2.Controls.Add(this.label5);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.checkMeridienConvergence);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.editMinLength);
            this.uiGroupBox2.Controls.Add(this.editScale);
            this.uiGroupBox2.Controls.Add(this.checkAdjustScale);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // comboSheetStyleNames
            // 
            resources.ApplyResources(this.comboSheetStyleNames, "comboSheetStyleNames");
            this.comboSheetStyleNames.Name = "comboSheetStyleNames";
            this.comboSheetStyleNames.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboSheetStyleNames.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // checkMeridienConvergence
            // 
            resources.ApplyResources(this.checkMeridienConvergence, "checkMeridienConvergence");
            this.checkMeridienConvergence.BackColor = System.Drawing.Color.Transparent;
            this.checkMeridienConvergence.Name = "checkMeridienConvergence";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // editMinLength
            // 
            resources.ApplyResources(this.editMinLength, "editMinLength");
            this.editMinLength.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editMinLength.DecimalDigits = 2;
            this.editMinLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editMinLength.FormatString = "0.00";
            this.editMinLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMinLength.Name = "editMinLength";
            this.editMinLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editMinLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMinLength.RealValue = double.PositiveInfinity;
            this.editMinLength.ShowUnit = false;
            this.editMinLength.Value = null;
            this.editMinLength.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMinLength.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editScale
            // 
            resources.ApplyResources(this.editScale, "editScale");
            this.editScale.DecimalDigits = 0;
            this.editScale.Name = "editScale";
            this.editScale.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editScale.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editScale.Value = null;
            this.editScale.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // checkAdjustScale
            // 
            resources.ApplyResources(this.checkAdjustScale, "checkAdjustScale");
            this.checkAdjustScale.BackColor = System.Drawing.Color.Transparent;
            this.checkAdjustScale.Name = "checkAdjustScale";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // comboMetesBounds
            // 
            resources.ApplyResources(this.comboMetesBounds, "comboMetesBounds");
            this.comboMetesBounds.Name = "comboMetesBounds";
            this.comboMetesBounds.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboMetesBounds.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // groupAreaPerimeterVisualization
            // 
            resources.ApplyResources(this.groupAreaPerimeterVisualization, "groupAreaPerimeterVisualization");
            this.groupAreaPerimeterVisualization.BackColor = System.Drawing.Color.Transparent;
            this.groupAreaPerimeterVisualization.Controls.Add(this.uiGroupBox4);
            this.groupAreaPerimeterVisualization.Controls.Add(this.uiGroupBox3);
            this.groupAreaPerimeterVisualization.Name = "groupAreaPerimeterVisualization";
            this.groupAreaPerimeterVisualization.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.groupAreaPerimeterVisualization.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox4.Controls.Add(this.checkPerimeterSheets);
            this.uiGroupBox4.Controls.Add(this.checkAreaSheets);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // checkPerimeterSheets
            // 
            resources.ApplyResources(this.checkPerimeterSheets, "checkPerimeterSheets");
            this.checkPerimeterSheets.Name = "checkPerimeterSheets";
            this.checkPerimeterSheets.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkPerimeterSheets.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkAreaSheets
            // 
            resources.ApplyResources(this.checkAreaSheets, "checkAreaSheets");
            this.checkAreaSheets.Name = "checkAreaSheets";
            this.checkAreaSheets.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkAreaSheets.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox3.Controls.Add(this.checkPerimeterLots);
            this.uiGroupBox3.Controls.Add(this.checkAreaLots);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // checkPerimeterLots
            // 
            resources.ApplyResources(this.checkPerimeterLots, "checkPerimeterLots");
            this.checkPerimeterLots.Name = "checkPerimeterLots";
            this.checkPerimeterLots.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkPerimeterLots.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkAreaLots
            // 
            resources.ApplyResources(this.checkAreaLots, "checkAreaLots");
            this.checkAreaLots.Name = "checkAreaLots";
            this.checkAreaLots.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkAreaLots.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // groupOrientation
            // 
            resources.ApplyResources(this.groupOrientation, "groupOrientation");
            this.groupOrientation.BackColor = System.Drawing.Color.Transparent;
            this.groupOrientation.Controls.Add(this.radioBearing);
            this.groupOrientation.Controls.Add(this.radioAzimuth);
            this.groupOrientation.Name = "groupOrientation";
            this.groupOrientation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.groupOrientation.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // radioBearing
            // 
            resources.ApplyResources(this.radioBearing, "radioBearing");
            this.radioBearing.Name = "radioBearing";
            this.radioBearing.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioBearing.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // radioAzimuth
            // 
            resources.ApplyResources(this.radioAzimuth, "radioAzimuth");
            this.radioAzimuth.Name = "radioAzimuth";
            this.radioAzimuth.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioAzimuth.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // groupArea
            // 
            resources.ApplyResources(this.groupArea, "groupArea");
            this.groupArea.BackColor = System.Drawing.Color.Transparent;
            this.groupArea.Controls.Add(this.radioHectare);
            this.groupArea.Controls.Add(this.radioSquareMeter);
            this.groupArea.Name = "groupArea";
            this.groupArea.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.groupArea.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // radioHectare
            // 
            resources.ApplyResources(this.radioHectare, "radioHectare");
            this.radioHectare.Name = "radioHectare";
            this.radioHectare.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioHectare.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // radioSquareMeter
            // 
            resources.ApplyResources(this.radioSquareMeter, "radioSquareMeter");
            this.radioSquareMeter.Name = "radioSquareMeter";
            this.radioSquareMeter.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.radioSquareMeter.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // tabPageLotPlanDimensioning
            // 
            resources.ApplyResources(this.tabPageLotPlanDimensioning, "tabPageLotPlanDimensioning");
            this.tabPageLotPlanDimensioning.Controls.Add(this.groupIncludedAreas);
            this.tabPageLotPlanDimensioning.Controls.Add(this.checkShowPerimeterUnit);
            this.tabPageLotPlanDimensioning.Controls.Add(this.checkShowAreaUnit);
            this.tabPageLotPlanDimensioning.Controls.Add(this.gropupPrecision);
            this.tabPageLotPlanDimensioning.Controls.Add(this.CheckShowLength);
            this.tabPageLotPlanDimensioning.Controls.Add(this.checkShowRadius);
            this.tabPageLotPlanDimensioning.Controls.Add(this.CheckShowTable);
            this.tabPageLotPlanDimensioning.Controls.Add(this.checkShowSmartLineAziDist);
            this.tabPageLotPlanDimensioning.Name = "tabPageLotPlanDimensioning";
            this.tabPageLotPlanDimensioning.TabStop = true;
            // 
            // groupIncludedAreas
            // 
            resources.ApplyResources(this.groupIncludedAreas, "groupIncludedAreas");
            this.groupIncludedAreas.BackColor = System.Drawing.Color.Transparent;
            this.groupIncludedAreas.Controls.Add(this.checkNetArea);
            this.groupIncludedAreas.Controls.Add(this.checkPermanentPreservation);
            this.groupIncludedAreas.Controls.Add(this.label1);
            this.groupIncludedAreas.Controls.Add(this.legalReservePercentage);
            this.groupIncludedAreas.Controls.Add(this.checkLegalReserve);
            this.groupIncludedAreas.Controls.Add(this.checkDeduction);
            this.groupIncludedAreas.Name = "groupIncludedAreas";
            this.groupIncludedAreas.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.groupIncludedAreas.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteNotebook;
            // 
            // checkNetArea
            // 
            resources.ApplyResources(this.checkNetArea, "checkNetArea");
            this.checkNetArea.Name = "checkNetArea";
            this.checkNetArea.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkNetArea.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkPermanentPreservation
            // 
            resources.ApplyResources(this.checkPermanentPreservation, "checkPermanentPreservation");
            this.checkPermanentPreservation.Name = "checkPermanentPreservation";
            this.checkPermanentPreservation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkPermanentPreservation.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // legalReservePercentage
            // 
            resources.ApplyResources(this.legalReservePercentage, "legalReservePercentage");
            this.legalReservePercentage.Name = "legalReservePercentage";
            this.legalReservePercentage.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.legalReservePercentage.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.legalReservePercentage.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // checkLegalReserve
            // 
            resources.ApplyResources(this.checkLegalReserve, "checkLegalReserve");
            this.checkLegalReserve.Name = "checkLegalReserve";
            this.checkLegalReserve.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkLegalReserve.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkDeduction
            // 
            resources.ApplyResources(this.checkDeduction, "checkDeduction");
            this.checkDeduction.Name = "checkDeduction";
            this.checkDeduction.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkDeduction.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkShowPerimeterUnit
            // 
            resources.ApplyResources(this.checkShowPerimeterUnit, "checkShowPerimeterUnit");
            this.checkShowPerimeterUnit.BackColor = System.Drawing.Color.Transparent;
            this.checkShowPerimeterUnit.Name = "checkShowPerimeterUnit";
            this.checkShowPerimeterUnit.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkShowPerimeterUnit.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkShowAreaUnit
            // 
            resources.ApplyResources(this.checkShowAreaUnit, "checkShowAreaUnit");
            this.checkShowAreaUnit.BackColor = System.Drawing.Color.Transparent;
            this.checkShowAreaUnit.Name = "checkShowAreaUnit";
            this.checkShowAreaUnit.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkShowAreaUnit.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // gropupPrecision
            // 
            resources.ApplyResources(this.gropupPrecision, "gropupPrecision");
            this.gropupPrecision.BackColor = System.Drawing.Color.Transparent;
            this.gropupPrecision.Controls.Add(this.labelAreaHa);
            this.gropupPrecision.Controls.Add(this.nUpDownAreaHaPrecision);
            this.gropupPrecision.Controls.Add(this.labelPerimeter);
            this.gropupPrecision.Controls.Add(this.nUpDownPerimeterPrecision);
            this.gropupPrecision.Controls.Add(this.labelAreaM2);
            this.gropupPrecision.Controls.Add(this.nUpDownAreaM2Precision);
            this.gropupPrecision.Controls.Add(this.labelMeridConv);
            this.gropupPrecision.Controls.Add(this.nUpDownMeridConvPrecision);
            this.gropupPrecision.Controls.Add(this.labelAngleAzimuth);
            this.gropupPrecision.Controls.Add(this.nUpDownAnglePrecision);
            this.gropupPrecision.Controls.Add(this.labelGeodetic);
            this.gropupPrecision.Controls.Add(this.nUpDownGeodeticPrecision);
            this.gropupPrecision.Controls.Add(this.labelCoordinates);
            this.gropupPrecision.Controls.Add(this.nUpDownCoordinatePrecision);
            this.gropupPrecision.Name = "gropupPrecision";
            this.gropupPrecision.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.gropupPrecision.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteNotebook;
            // 
            // labelAreaHa
            // 
            resources.ApplyResources(this.labelAreaHa, "labelAreaHa");
            this.labelAreaHa.Name = "labelAreaHa";
            // 
            // nUpDownAreaHaPrecision
            // 
            resources.ApplyResources(this.nUpDownAreaHaPrecision, "nUpDownAreaHaPrecision");
            this.nUpDownAreaHaPrecision.Name = "nUpDownAreaHaPrecision";
            // 
            // labelPerimeter
            // 
            resources.ApplyResources(this.labelPerimeter, "labelPerimeter");
            this.labelPerimeter.Name = "labelPerimeter";
            // 
            // nUpDownPerimeterPrecision
            // 
            resources.ApplyResources(this.nUpDownPerimeterPrecision, "nUpDownPerimeterPrecision");
            this.nUpDownPerimeterPrecision.Name = "nUpDownPerimeterPrecision";
            // 
            // labelAreaM2
            // 
            resources.ApplyResources(this.labelAreaM2, "labelAreaM2");
            this.labelAreaM2.Name = "labelAreaM2";
            // 
            // nUpDownAreaM2Precision
            // 
            resources.ApplyResources(this.nUpDownAreaM2Precision, "nUpDownAreaM2Precision");
            this.nUpDownAreaM2Precision.Name = "nUpDownAreaM2Precision";
            // 
            // labelMeridConv
            // 
            resources.ApplyResources(this.labelMeridConv, "labelMeridConv");
            this.labelMeridConv.Name = "labelMeridConv";
            // 
            // nUpDownMeridConvPrecision
            // 
            resources.ApplyResources(this.nUpDownMeridConvPrecision, "nUpDownMeridConvPrecision");
            this.nUpDownMeridConvPrecision.Name = "nUpDownMeridConvPrecision";
            // 
            // labelAngleAzimuth
            // 
            resources.ApplyResources(this.labelAngleAzimuth, "labelAngleAzimuth");
            this.labelAngleAzimuth.Name = "labelAngleAzimuth";
            // 
            // nUpDownAnglePrecision
            // 
            resources.ApplyResources(this.nUpDownAnglePrecision, "nUpDownAnglePrecision");
            this.nUpDownAnglePrecision.Name = "nUpDownAnglePrecision";
            // 
            // labelGeodetic
            // 
            resources.ApplyResources(this.labelGeodetic, "labelGeodetic");
            this.labelGeodetic.Name = "labelGeodetic";
            // 
            // nUpDownGeodeticPrecision
            // 
            resources.ApplyResources(this.nUpDownGeodeticPrecision, "nUpDownGeodeticPrecision");
            this.nUpDownGeodeticPrecision.Name = "nUpDownGeodeticPrecision";
            // 
            // labelCoordinates
            // 
            resources.ApplyResources(this.labelCoordinates, "labelCoordinates");
            this.labelCoordinates.Name = "labelCoordinates";
            // 
            // nUpDownCoordinatePrecision
            // 
            resources.ApplyResources(this.nUpDownCoordinatePrecision, "nUpDownCoordinatePrecision");
            this.nUpDownCoordinatePrecision.Name = "nUpDownCoordinatePrecision";
            // 
            // CheckShowLength
            // 
            resources.ApplyResources(this.CheckShowLength, "CheckShowLength");
            this.CheckShowLength.BackColor = System.Drawing.Color.Transparent;
            this.CheckShowLength.Name = "CheckShowLength";
            this.CheckShowLength.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.CheckShowLength.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkShowRadius
            // 
            resources.ApplyResources(this.checkShowRadius, "checkShowRadius");
            this.checkShowRadius.BackColor = System.Drawing.Color.Transparent;
            this.checkShowRadius.Name = "checkShowRadius";
            this.checkShowRadius.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkShowRadius.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // CheckShowTable
            // 
            resources.ApplyResources(this.CheckShowTable, "CheckShowTable");
            this.CheckShowTable.BackColor = System.Drawing.Color.Transparent;
            this.CheckShowTable.Name = "CheckShowTable";
            this.CheckShowTable.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.CheckShowTable.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // checkShowSmartLineAziDist
            // 
            resources.ApplyResources(this.checkShowSmartLineAziDist, "checkShowSmartLineAziDist");
            this.checkShowSmartLineAziDist.BackColor = System.Drawing.Color.Transparent;
            this.checkShowSmartLineAziDist.Name = "checkShowSmartLineAziDist";
            this.checkShowSmartLineAziDist.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.checkShowSmartLineAziDist.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // tabPageLotPlanDrawingSettings
            // 
            resources.ApplyResources(this.tabPageLotPlanDrawingSettings, "tabPageLotPlanDrawingSettings");
            this.tabPageLotPlanDrawingSettings.Controls.Add(this.groupLineStyle);
            this.tabPageLotPlanDrawingSettings.Controls.Add(this.uiTextGroup);
            this.tabPageLotPlanDrawingSettings.Name = "tabPageLotPlanDrawingSettings";
            this.tabPageLotPlanDrawingSettings.TabStop = true;
            // 
            // groupLineStyle
            // 
            resources.ApplyResources(this.groupLineStyle, "groupLineStyle");
            this.groupLineStyle.BackColor = System.Drawing.Color.Transparent;
            this.groupLineStyle.Controls.Add(this.labelCircle);
            this.groupLineStyle.Controls.Add(this.comboCircleTemplate);
            this.groupLineStyle.Controls.Add(this.labelLine);
            this.groupLineStyle.Controls.Add(this.comboLineTemplate);
            this.groupLineStyle.Name = "groupLineStyle";
            this.groupLineStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.groupLineStyle.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // labelCircle
            // 
            resources.ApplyResources(this.labelCircle, "labelCircle");
            this.labelCircle.BackColor = System.Drawing.Color.Transparent;
            this.labelCircle.Name = "labelCircle";
            // 
            // comboCircleTemplate
            // 
            resources.ApplyResources(this.comboCircleTemplate, "comboCircleTemplate");
            this.comboCircleTemplate.Name = "comboCircleTemplate";
            this.comboCircleTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboCircleTemplate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelLine
            // 
            resources.ApplyResources(this.labelLine, "labelLine");
            this.labelLine.BackColor = System.Drawing.Color.Transparent;
            this.labelLine.Name = "labelLine";
            // 
            // comboLineTemplate
            // 
            resources.ApplyResources(this.comboLineTemplate, "comboLineTemplate");
            this.comboLineTemplate.Name = "comboLineTemplate";
            this.comboLineTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboLineTemplate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiTextGroup
            // 
            resources.ApplyResources(this.uiTextGroup, "uiTextGroup");
            this.uiTextGroup.BackColor = System.Drawing.Color.Transparent;
            this.uiTextGroup.Controls.Add(this.labelAzimuthDistance);
            this.uiTextGroup.Controls.Add(this.comboAzimuthDistanceStyle);
            this.uiTextGroup.Controls.Add(this.labelAreaPerimeter);
            this.uiTextGroup.Controls.Add(this.comboAreaPerimeterStyle);
            this.uiTextGroup.Controls.Add(this.labelNeighbor);
            this.uiTextGroup.Controls.Add(this.comboNeighborNameStyle);
            this.uiTextGroup.Controls.Add(this.labelLotName);
            this.uiTextGroup.Controls.Add(this.comboLotNameStyle);
            this.uiTextGroup.Name = "uiTextGroup";
            this.uiTextGroup.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.uiTextGroup.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OneNoteCell;
            // 
            // labelAzimuthDistance
            // 
            resources.ApplyResources(this.labelAzimuthDistance, "labelAzimuthDistance");
            this.labelAzimuthDistance.BackColor = System.Drawing.Color.Transparent;
            this.labelAzimuthDistance.Name = "labelAzimuthDistance";
            // 
            // comboAzimuthDistanceStyle
            // 
            resources.ApplyResources(this.comboAzimuthDistanceStyle, "comboAzimuthDistanceStyle");
            this.comboAzimuthDistanceStyle.Name = "comboAzimuthDistanceStyle";
            this.comboAzimuthDistanceStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboAzimuthDistanceStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelAreaPerimeter
            // 
            resources.ApplyResources(this.labelAreaPerimeter, "labelAreaPerimeter");
            this.labelAreaPerimeter.BackColor = System.Drawing.Color.Transparent;
            this.labelAreaPerimeter.Name = "labelAreaPerimeter";
            // 
            // comboAreaPerimeterStyle
            // 
            resources.ApplyResources(this.comboAreaPerimeterStyle, "comboAreaPerimeterStyle");
            this.comboAreaPerimeterStyle.Name = "comboAreaPerimeterStyle";
            this.comboAreaPerimeterStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboAreaPerimeterStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelNeighbor
            // 
            resources.ApplyResources(this.labelNeighbor, "labelNeighbor");
            this.labelNeighbor.BackColor = System.Drawing.Color.Transparent;
            this.labelNeighbor.Name = "labelNeighbor";
            // 
            // comboNeighborNameStyle
            // 
            resources.ApplyResources(this.comboNeighborNameStyle, "comboNeighborNameStyle");
            this.comboNeighborNameStyle.Name = "comboNeighborNameStyle";
            this.comboNeighborNameStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboNeighborNameStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelLotName
            // 
            resources.ApplyResources(this.labelLotName, "labelLotName");
            this.labelLotName.BackColor = System.Drawing.Color.Transparent;
            this.labelLotName.Name = "labelLotName";
            // 
            // comboLotNameStyle
            // 
            resources.ApplyResources(this.comboLotNameStyle, "comboLotNameStyle");
            this.comboLotNameStyle.Name = "comboLotNameStyle";
            this.comboLotNameStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.comboLotNameStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgLotPlan
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.tabControlLotPlan);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLotPlan";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgLotPlan_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlLotPlan)).EndInit();
            this.tabControlLotPlan.ResumeLayout(false);
            this.tabPageLotPlanDefinition.ResumeLayout(false);
            this.tabPageLotPlanDefinition.PerformLayout();
            this.tabPageLotPlanGeoreferencing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.tabPageLotPlanGeneralInfo.ResumeLayout(false);
            this.tabPageLotPlanGeneralInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupAreaPerimeterVisualization)).EndInit();
            this.groupAreaPerimeterVisualization.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupOrientation)).EndInit();
            this.groupOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupArea)).EndInit();
            this.groupArea.ResumeLayout(false);
            this.tabPageLotPlanDimensioning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupIncludedAreas)).EndInit();
            this.groupIncludedAreas.ResumeLayout(false);
            this.groupIncludedAreas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gropupPrecision)).EndInit();
            this.gropupPrecision.ResumeLayout(false);
            this.gropupPrecision.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaHaPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownPerimeterPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaM2Precision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMeridConvPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAnglePrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownGeodeticPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownCoordinatePrecision)).EndInit();
            this.tabPageLotPlanDrawingSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupLineStyle)).EndInit();
            this.groupLineStyle.ResumeLayout(false);
            this.groupLineStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTextGroup)).EndInit();
            this.uiTextGroup.ResumeLayout(false);
            this.uiTextGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private Janus.Windows.UI.Tab.UITab tabControlLotPlan;
        private Janus.Windows.UI.Tab.UITabPage tabPageLotPlanDefinition;
        private Janus.Windows.GridEX.EditControls.EditBox editLotPlanContractor;
        private System.Windows.Forms.Label labelContractor;
        private Janus.Windows.GridEX.EditControls.EditBox editLotPlanlName;
        private System.Windows.Forms.Label labelParcelName;
        private Janus.Windows.GridEX.EditControls.EditBox editMunicipality;
        private System.Windows.Forms.Label labelMunicipality;
        private System.Windows.Forms.Label labelState;
        private Janus.Windows.EditControls.UIComboBox comboState;
        private Janus.Windows.GridEX.EditControls.EditBox editProperty;
        private System.Windows.Forms.Label labelProperty;
        private Janus.Windows.GridEX.EditControls.EditBox editLocation;
        private System.Windows.Forms.Label labelLocation;
        private Janus.Windows.GridEX.EditControls.EditBox editTract;
        private System.Windows.Forms.Label labelTract;
        private Janus.Windows.UI.Tab.UITabPage tabPageLotPlanGeoreferencing;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIComboBox comboNSHemisphere;
        private System.Windows.Forms.Label labelDatum;
        private System.Windows.Forms.Label labelHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboEWHemisphere;
        private System.Windows.Forms.Label labelCentralMeridian;
        private Janus.Windows.EditControls.UIComboBox comboDatum;
        private CPControls.CPAngleEditBox editCentralMeridian;
        private Janus.Windows.UI.Tab.UITabPage tabPageLotPlanGeneralInfo;
        private Janus.Windows.EditControls.UIGroupBox groupAreaPerimeterVisualization;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private Janus.Windows.EditControls.UICheckBox checkPerimeterSheets;
        private Janus.Windows.EditControls.UICheckBox checkAreaSheets;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private Janus.Windows.EditControls.UICheckBox checkPerimeterLots;
        private Janus.Windows.EditControls.UICheckBox checkAreaLots;
        private Janus.Windows.EditControls.UIGroupBox groupOrientation;
        private Janus.Windows.EditControls.UIRadioButton radioBearing;
        private Janus.Windows.EditControls.UIRadioButton radioAzimuth;
        private Janus.Windows.EditControls.UIGroupBox groupArea;
        private Janus.Windows.EditControls.UIRadioButton radioHectare;
        private Janus.Windows.EditControls.UIRadioButton radioSquareMeter;
        private Janus.Windows.EditControls.UIComboBox comboMetesBounds;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UICheckBox checkMeridienConvergence;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editScale;
        private Janus.Windows.EditControls.UICheckBox checkAdjustScale;
        private Janus.Windows.UI.Tab.UITabPage tabPageLotPlanDimensioning;
        private Janus.Windows.EditControls.UICheckBox CheckShowLength;
        private Janus.Windows.EditControls.UICheckBox checkShowRadius;
        private Janus.Windows.EditControls.UICheckBox CheckShowTable;
        private Janus.Windows.EditControls.UICheckBox checkShowSmartLineAziDist;
        private Janus.Windows.EditControls.UIGroupBox gropupPrecision;
        private System.Windows.Forms.NumericUpDown nUpDownCoordinatePrecision;
        private System.Windows.Forms.Label labelCoordinates;
        private Janus.Windows.EditControls.UICheckBox checkShowPerimeterUnit;
        private Janus.Windows.EditControls.UICheckBox checkShowAreaUnit;
        private System.Windows.Forms.Label labelPerimeter;
        private System.Windows.Forms.NumericUpDown nUpDownPerimeterPrecision;
        private System.Windows.Forms.Label labelAreaM2;
        private System.Windows.Forms.NumericUpDown nUpDownAreaM2Precision;
        private System.Windows.Forms.Label labelMeridConv;
        private System.Windows.Forms.NumericUpDown nUpDownMeridConvPrecision;
        private System.Windows.Forms.Label labelAngleAzimuth;
        private System.Windows.Forms.NumericUpDown nUpDownAnglePrecision;
        private System.Windows.Forms.Label labelGeodetic;
        private System.Windows.Forms.NumericUpDown nUpDownGeodeticPrecision;
        private System.Windows.Forms.Label labelAreaHa;
        private System.Windows.Forms.NumericUpDown nUpDownAreaHaPrecision;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private Janus.Windows.EditControls.UICheckBox checkCircle;
        private Janus.Windows.EditControls.UICheckBox checkNumber;
        private Janus.Windows.EditControls.UIGroupBox groupIncludedAreas;
        private Janus.Windows.EditControls.UICheckBox checkNetArea;
        private Janus.Windows.EditControls.UICheckBox checkPermanentPreservation;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox legalReservePercentage;
        private Janus.Windows.EditControls.UICheckBox checkLegalReserve;
        private Janus.Windows.EditControls.UICheckBox checkDeduction;
        private Janus.Windows.UI.Tab.UITabPage tabPageLotPlanDrawingSettings;
        private Janus.Windows.EditControls.UIGroupBox groupLineStyle;
        private System.Windows.Forms.Label labelCircle;
        private Janus.Windows.EditControls.UIComboBox comboCircleTemplate;
        private System.Windows.Forms.Label labelLine;
        private Janus.Windows.EditControls.UIComboBox comboLineTemplate;
        private Janus.Windows.EditControls.UIGroupBox uiTextGroup;
        private System.Windows.Forms.Label labelAzimuthDistance;
        private Janus.Windows.EditControls.UIComboBox comboAzimuthDistanceStyle;
        private System.Windows.Forms.Label labelAreaPerimeter;
        private Janus.Windows.EditControls.UIComboBox comboAreaPerimeterStyle;
        private System.Windows.Forms.Label labelNeighbor;
        private Janus.Windows.EditControls.UIComboBox comboNeighborNameStyle;
        private System.Windows.Forms.Label labelLotName;
        private Janus.Windows.EditControls.UIComboBox comboLotNameStyle;
        private System.Windows.Forms.Label labelFolder;
        private Janus.Windows.GridEX.EditControls.EditBox editFolder;
        private Janus.Windows.EditControls.UIButton chooseButton;
        private System.Windows.Forms.Label label3;
        private CPControls.CPNumericEditBox editMinLength;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.EditControls.UIComboBox comboSheetStyleNames;
        private System.Windows.Forms.Label label5;
    }
}
