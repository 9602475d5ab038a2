namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    partial class DlgGraphParcel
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGraphParcel));
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.tabPageGeoreference = new Janus.Windows.UI.Tab.UITab();
            this.tabPageSiteParcel = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox9 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelAreaTopogAH = new System.Windows.Forms.Label();
            this.labelLocalArea = new System.Windows.Forms.Label();
            this.labelLocalPerimeter = new System.Windows.Forms.Label();
            this.editLocalArea = new CPControls.CPNumericEditBox();
            this.editLocalPerimeter = new CPControls.CPNumericEditBox();
            this.uiGroupBox8 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelAreaAH = new System.Windows.Forms.Label();
            this.labelPerimeter = new System.Windows.Forms.Label();
            this.labelArea = new System.Windows.Forms.Label();
            this.editArea = new CPControls.CPNumericEditBox();
            this.editPerimeter = new CPControls.CPNumericEditBox();
            this.uiGroupBox7 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelNatureOfService = new System.Windows.Forms.Label();
            this.comboNatureOfService = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox6 = new Janus.Windows.EditControls.UIGroupBox();
            this.editRegOfficeCode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label = new System.Windows.Forms.Label();
            this.labelParcelName = new System.Windows.Forms.Label();
            this.editParcelName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelSituation = new System.Windows.Forms.Label();
            this.comboMunicipality = new Janus.Windows.EditControls.UIComboBox();
            this.comboSituation = new Janus.Windows.EditControls.UIComboBox();
            this.labelMunicipality = new System.Windows.Forms.Label();
            this.labelAreaType = new System.Windows.Forms.Label();
            this.editRegistryNumber = new Janus.Windows.GridEX.EditControls.EditBox();
            this.comboAreaType = new Janus.Windows.EditControls.UIComboBox();
            this.editSNCRCode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelSNCRCode = new System.Windows.Forms.Label();
            this.labelRegistryNumber = new System.Windows.Forms.Label();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelSide = new System.Windows.Forms.Label();
            this.comboSide = new Janus.Windows.EditControls.UIComboBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.editLotNumber = new CPControls.CPNumericEditBox();
            this.labelLotName = new System.Windows.Forms.Label();
            this.editLotName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabPageSite = new Janus.Windows.UI.Tab.UITabPage();
            this.labelState = new System.Windows.Forms.Label();
            this.comboState = new Janus.Windows.EditControls.UIComboBox();
            this.editLocation = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelLocation = new System.Windows.Forms.Label();
            this.editCircumscription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelCircumscription = new System.Windows.Forms.Label();
            this.editDistrict = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editMunicipality = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDistrict = new System.Windows.Forms.Label();
            this.label_Municipality = new System.Windows.Forms.Label();
            this.tabePageOwner = new Janus.Windows.UI.Tab.UITabPage();
            this.labelEntity = new System.Windows.Forms.Label();
            this.comboEntity = new Janus.Windows.EditControls.UIComboBox();
            this.editOwnerCNPJ = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editOwnerCPF = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelOwnerState = new System.Windows.Forms.Label();
            this.comboOwnerState = new Janus.Windows.EditControls.UIComboBox();
            this.editOwnerCity = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelOwnerCity = new System.Windows.Forms.Label();
            this.editOwnerAddress = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelCNPJ = new System.Windows.Forms.Label();
            this.labelCPF = new System.Windows.Forms.Label();
            this.editOwnerName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelOwnerName = new System.Windows.Forms.Label();
            this.tabPageCertifier = new Janus.Windows.UI.Tab.UITabPage();
            this.editCertifierCode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelCertifierCode = new System.Windows.Forms.Label();
            this.editCertifierName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelCertifierName = new System.Windows.Forms.Label();
            this.tabPageTechnician = new Janus.Windows.UI.Tab.UITabPage();
            this.editTechnicianName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelTechnicianName = new System.Windows.Forms.Label();
            this.editTechnicianART = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelART = new System.Windows.Forms.Label();
            this.editTechnicianCREA = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editTechnicianProfession = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelCREA = new System.Windows.Forms.Label();
            this.labelTechnicianProfession = new System.Windows.Forms.Label();
            this.tabPageGeoRef = new Janus.Windows.UI.Tab.UITabPage();
            this.checkCreateLayers = new Janus.Windows.EditControls.UICheckBox();
            this.checkCreateFolders = new Janus.Windows.EditControls.UICheckBox();
            this.chooseButton = new Janus.Windows.EditControls.UIButton();
            this.editFolder = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelFolder = new System.Windows.Forms.Label();
            this.comboReferencePoint = new Janus.Windows.EditControls.UIComboBox();
            this.labelReferencePoint = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.comboNSHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.labelDatum = new System.Windows.Forms.Label();
            this.labelHemisphere = new System.Windows.Forms.Label();
            this.comboEWHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.labelCentralMeridian = new System.Windows.Forms.Label();
            this.comboDatum = new Janus.Windows.EditControls.UIComboBox();
            this.editCentralMeridian = new CPControls.CPAngleEditBox();
            this.tabPageBounds = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.comboLocalType = new Janus.Windows.EditControls.UIComboBox();
            this.comboStartPoint = new Janus.Windows.EditControls.UIComboBox();
            this.comboSense = new Janus.Windows.EditControls.UIComboBox();
            this.labelSense = new System.Windows.Forms.Label();
            this.gridBoundaries = new CPControls.CPGridEX();
            this.tabPagePrecision = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox10 = new Janus.Windows.EditControls.UIGroupBox();
            this.radioTypeSeconds = new Janus.Windows.EditControls.UIRadioButton();
            this.radioTypeMinutes = new Janus.Windows.EditControls.UIRadioButton();
            this.radioTypeDegrees = new Janus.Windows.EditControls.UIRadioButton();
            this.comboMetesBoundsTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboMetesBoundsType = new Janus.Windows.EditControls.UIComboBox();
            this.groupDrawingStyle = new Janus.Windows.EditControls.UIGroupBox();
            this.labelTable = new System.Windows.Forms.Label();
            this.comboTableStyle = new Janus.Windows.EditControls.UIComboBox();
            this.grouElementTemplate = new Janus.Windows.EditControls.UIGroupBox();
            this.labelOrientation1 = new System.Windows.Forms.Label();
            this.comboOrientationElementTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.labelCartographicInfo1 = new System.Windows.Forms.Label();
            this.comboCartographicInfoElementTemplate = new Janus.Windows.EditControls.UIComboBox();
            this.groupTextStyles = new Janus.Windows.EditControls.UIGroupBox();
            this.labelOrientation = new System.Windows.Forms.Label();
            this.comboOrientationTextStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelAziDist = new System.Windows.Forms.Label();
            this.ComboAzimithDistanceTextStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelInfoFrame = new System.Windows.Forms.Label();
            this.comboInfoFrameTextStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelCartographicInfo = new System.Windows.Forms.Label();
            this.comboCartographicInfoTextStyle = new Janus.Windows.EditControls.UIComboBox();
            this.labelNeighbors = new System.Windows.Forms.Label();
            this.comboNeighborTextStyle = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.radioGradians = new Janus.Windows.EditControls.UIRadioButton();
            this.radioDegree = new Janus.Windows.EditControls.UIRadioButton();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nUpDownElevationPrecision = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nUpDownScaleFactor = new System.Windows.Forms.NumericUpDown();
            this.labelAreaHa = new System.Windows.Forms.Label();
            this.nUpDownAreaHaPrecision = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nUpDownLinearPrecision = new System.Windows.Forms.NumericUpDown();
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
            ((System.ComponentModel.ISupportInitialize)(this.tabPageGeoreference)).BeginInit();
            this.tabPageGeoreference.SuspendLayout();
            this.tabPageSiteParcel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox9)).BeginInit();
            this.uiGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox8)).BeginInit();
            this.uiGroupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox7)).BeginInit();
            this.uiGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).BeginInit();
            this.uiGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            this.tabPageSite.SuspendLayout();
            this.tabePageOwner.SuspendLayout();
            this.tabPageCertifier.SuspendLayout();
            this.tabPageTechnician.SuspendLayout();
            this.tabPageGeoRef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.tabPageBounds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridBoundaries)).BeginInit();
            this.tabPagePrecision.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox10)).BeginInit();
            this.uiGroupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupDrawingStyle)).BeginInit();
            this.groupDrawingStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grouElementTemplate)).BeginInit();
            this.grouElementTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTextStyles)).BeginInit();
            this.groupTextStyles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownElevationPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownScaleFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaHaPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownLinearPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaM2Precision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMeridConvPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAnglePrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownGeodeticPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownCoordinatePrecision)).BeginInit();
            this.SuspendLayout();
            // 
            // uiTabPage1
            // 
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // tabPageGeoreference
            // 
            resources.ApplyResources(this.tabPageGeoreference, "tabPageGeoreference");
            this.tabPageGeoreference.BackColor = System.Drawing.Color.Transparent;
            this.tabPageGeoreference.Name = "tabPageGeoreference";
            this.tabPageGeoreference.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.tabPageGeoreference.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabPageSiteParcel,
            this.tabPageSite,
            this.tabePageOwner,
            this.tabPageCertifier,
            this.tabPageTechnician,
            this.tabPageGeoRef,
            this.tabPageBounds,
            this.tabPagePrecision});
            this.tabPageGeoreference.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            this.tabPageGeoreference.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabPageGeoreference_SelectedTabChanged);
            // 
            // tabPageSiteParcel
            // 
            resources.ApplyResources(this.tabPageSiteParcel, "tabPageSiteParcel");
            this.tabPageSiteParcel.Controls.Add(this.uiGroupBox9);
            this.tabPageSiteParcel.Controls.Add(this.uiGroupBox8);
            this.tabPageSiteParcel.Controls.Add(this.uiGroupBox7);
            this.tabPageSiteParcel.Controls.Add(this.uiGroupBox6);
            this.tabPageSiteParcel.Controls.Add(this.uiGroupBox5);
            this.tabPageSiteParcel.Name = "tabPageSiteParcel";
            this.tabPageSiteParcel.TabStop = true;
            // 
            // uiGroupBox9
            // 
            resources.ApplyResources(this.uiGroupBox9, "uiGroupBox9");
            this.uiGroupBox9.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox9.Controls.Add(this.labelAreaTopogAH);
            this.uiGroupBox9.Controls.Add(this.labelLocalArea);
            this.uiGroupBox9.Controls.Add(this.labelLocalPerimeter);
            this.uiGroupBox9.Controls.Add(this.editLocalArea);
            this.uiGroupBox9.Controls.Add(this.editLocalPerimeter);
            this.uiGroupBox9.Name = "uiGroupBox9";
            this.uiGroupBox9.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox9.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelAreaTopogAH
            // 
            resources.ApplyResources(this.labelAreaTopogAH, "labelAreaTopogAH");
            this.labelAreaTopogAH.BackColor = System.Drawing.Color.Transparent;
            this.labelAreaTopogAH.Name = "labelAreaTopogAH";
            // 
            // labelLocalArea
            // 
            resources.ApplyResources(this.labelLocalArea, "labelLocalArea");
            this.labelLocalArea.BackColor = System.Drawing.Color.Transparent;
            this.labelLocalArea.Name = "labelLocalArea";
            // 
            // labelLocalPerimeter
            // 
            resources.ApplyResources(this.labelLocalPerimeter, "labelLocalPerimeter");
            this.labelLocalPerimeter.BackColor = System.Drawing.Color.Transparent;
            this.labelLocalPerimeter.Name = "labelLocalPerimeter";
            // 
            // editLocalArea
            // 
            resources.ApplyResources(this.editLocalArea, "editLocalArea");
            this.editLocalArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLocalArea.DecimalDigits = 2;
            this.editLocalArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLocalArea.FormatString = "0.00";
            this.editLocalArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLocalArea.Name = "editLocalArea";
            this.editLocalArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLocalArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLocalArea.RealValue = double.PositiveInfinity;
            this.editLocalArea.ShowUnit = false;
            this.editLocalArea.Value = null;
            this.editLocalArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLocalArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editLocalPerimeter
            // 
            resources.ApplyResources(this.editLocalPerimeter, "editLocalPerimeter");
            this.editLocalPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLocalPerimeter.DecimalDigits = 3;
            this.editLocalPerimeter.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLocalPerimeter.FormatString = "0.000 m";
            this.editLocalPerimeter.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLocalPerimeter.Name = "editLocalPerimeter";
            this.editLocalPerimeter.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLocalPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLocalPerimeter.RealValue = double.PositiveInfinity;
            this.editLocalPerimeter.ShowUnit = true;
            this.editLocalPerimeter.Value = null;
            this.editLocalPerimeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLocalPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox8
            // 
            resources.ApplyResources(this.uiGroupBox8, "uiGroupBox8");
            this.uiGroupBox8.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox8.Controls.Add(this.labelAreaAH);
            this.uiGroupBox8.Controls.Add(this.labelPerimeter);
            this.uiGroupBox8.Controls.Add(this.labelArea);
            this.uiGroupBox8.Controls.Add(this.editArea);
            this.uiGroupBox8.Controls.Add(this.editPerimeter);
            this.uiGroupBox8.Name = "uiGroupBox8";
            this.uiGroupBox8.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox8.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelAreaAH
            // 
            resources.ApplyResources(this.labelAreaAH, "labelAreaAH");
            this.labelAreaAH.BackColor = System.Drawing.Color.Transparent;
            this.labelAreaAH.Name = "labelAreaAH";
            // 
            // labelPerimeter
            // 
            resources.ApplyResources(this.labelPerimeter, "labelPerimeter");
            this.labelPerimeter.BackColor = System.Drawing.Color.Transparent;
            this.labelPerimeter.Name = "labelPerimeter";
            // 
            // labelArea
            // 
            resources.ApplyResources(this.labelArea, "labelArea");
            this.labelArea.BackColor = System.Drawing.Color.Transparent;
            this.labelArea.Name = "labelArea";
            // 
            // editArea
            // 
            resources.ApplyResources(this.editArea, "editArea");
            this.editArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editArea.DecimalDigits = 2;
            this.editArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editArea.FormatString = "0.00";
            this.editArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editArea.Name = "editArea";
            this.editArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editArea.RealValue = double.PositiveInfinity;
            this.editArea.ShowUnit = false;
            this.editArea.Value = null;
            this.editArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editPerimeter
            // 
            resources.ApplyResources(this.editPerimeter, "editPerimeter");
            this.editPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editPerimeter.DecimalDigits = 3;
            this.editPerimeter.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPerimeter.FormatString = "0.000 m";
            this.editPerimeter.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPerimeter.Name = "editPerimeter";
            this.editPerimeter.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editPerimeter.RealValue = double.PositiveInfinity;
            this.editPerimeter.ShowUnit = true;
            this.editPerimeter.Value = null;
            this.editPerimeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox7
            // 
            resources.ApplyResources(this.uiGroupBox7, "uiGroupBox7");
            this.uiGroupBox7.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox7.Controls.Add(this.labelNatureOfService);
            this.uiGroupBox7.Controls.Add(this.comboNatureOfService);
            this.uiGroupBox7.Name = "uiGroupBox7";
            this.uiGroupBox7.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox7.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelNatureOfService
            // 
            resources.ApplyResources(this.labelNatureOfService, "labelNatureOfService");
            this.labelNatureOfService.BackColor = System.Drawing.Color.Transparent;
            this.labelNatureOfService.Name = "labelNatureOfService";
            // 
            // comboNatureOfService
            // 
            resources.ApplyResources(this.comboNatureOfService, "comboNatureOfService");
            this.comboNatureOfService.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNatureOfService.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboNatureOfService.Name = "comboNatureOfService";
            this.comboNatureOfService.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboNatureOfService.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiGroupBox6
            // 
            resources.ApplyResources(this.uiGroupBox6, "uiGroupBox6");
            this.uiGroupBox6.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox6.Controls.Add(this.editRegOfficeCode);
            this.uiGroupBox6.Controls.Add(this.label);
            this.uiGroupBox6.Controls.Add(this.labelParcelName);
            this.uiGroupBox6.Controls.Add(this.editParcelName);
            this.uiGroupBox6.Controls.Add(this.labelSituation);
            this.uiGroupBox6.Controls.Add(this.comboMunicipality);
            this.uiGroupBox6.Controls.Add(this.comboSituation);
            this.uiGroupBox6.Controls.Add(this.labelMunicipality);
            this.uiGroupBox6.Controls.Add(this.labelAreaType);
            this.uiGroupBox6.Controls.Add(this.editRegistryNumber);
            this.uiGroupBox6.Controls.Add(this.comboAreaType);
            this.uiGroupBox6.Controls.Add(this.editSNCRCode);
            this.uiGroupBox6.Controls.Add(this.labelSNCRCode);
            this.uiGroupBox6.Controls.Add(this.labelRegistryNumber);
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox6.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editRegOfficeCode
            // 
            resources.ApplyResources(this.editRegOfficeCode, "editRegOfficeCode");
            this.editRegOfficeCode.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRegOfficeCode.MaxLength = 50;
            this.editRegOfficeCode.Name = "editRegOfficeCode";
            this.editRegOfficeCode.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRegOfficeCode.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.BackColor = System.Drawing.Color.Transparent;
            this.label.Name = "label";
            // 
            // labelParcelName
            // 
            resources.ApplyResources(this.labelParcelName, "labelParcelName");
            this.labelParcelName.BackColor = System.Drawing.Color.Transparent;
            this.labelParcelName.Name = "labelParcelName";
            // 
            // editParcelName
            // 
            resources.ApplyResources(this.editParcelName, "editParcelName");
            this.editParcelName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editParcelName.MaxLength = 50;
            this.editParcelName.Name = "editParcelName";
            this.editParcelName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editParcelName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editParcelName.TextChanged += new System.EventHandler(this.editParcelName_TextChanged);
            // 
            // labelSituation
            // 
            resources.ApplyResources(this.labelSituation, "labelSituation");
            this.labelSituation.BackColor = System.Drawing.Color.Transparent;
            this.labelSituation.Name = "labelSituation";
            // 
            // comboMunicipality
            // 
            resources.ApplyResources(this.comboMunicipality, "comboMunicipality");
            this.comboMunicipality.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboMunicipality.Name = "comboMunicipality";
            this.comboMunicipality.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboMunicipality.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboSituation
            // 
            resources.ApplyResources(this.comboSituation, "comboSituation");
            this.comboSituation.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboSituation.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboSituation.Name = "comboSituation";
            this.comboSituation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboSituation.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelMunicipality
            // 
            resources.ApplyResources(this.labelMunicipality, "labelMunicipality");
            this.labelMunicipality.BackColor = System.Drawing.Color.Transparent;
            this.labelMunicipality.Name = "labelMunicipality";
            // 
            // labelAreaType
            // 
            resources.ApplyResources(this.labelAreaType, "labelAreaType");
            this.labelAreaType.BackColor = System.Drawing.Color.Transparent;
            this.labelAreaType.Name = "labelAreaType";
            // 
            // editRegistryNumber
            // 
            resources.ApplyResources(this.editRegistryNumber, "editRegistryNumber");
            this.editRegistryNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRegistryNumber.MaxLength = 50;
            this.editRegistryNumber.Name = "editRegistryNumber";
            this.editRegistryNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRegistryNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // comboAreaType
            // 
            resources.ApplyResources(this.comboAreaType, "comboAreaType");
            this.comboAreaType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboAreaType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboAreaType.Name = "comboAreaType";
            this.comboAreaType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboAreaType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editSNCRCode
            // 
            resources.ApplyResources(this.editSNCRCode, "editSNCRCode");
            this.editSNCRCode.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editSNCRCode.MaxLength = 50;
            this.editSNCRCode.Name = "editSNCRCode";
            this.editSNCRCode.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editSNCRCode.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelSNCRCode
            // 
            resources.ApplyResources(this.labelSNCRCode, "labelSNCRCode");
            this.labelSNCRCode.BackColor = System.Drawing.Color.Transparent;
            this.labelSNCRCode.Name = "labelSNCRCode";
            // 
            // labelRegistryNumber
            // 
            resources.ApplyResources(this.labelRegistryNumber, "labelRegistryNumber");
            this.labelRegistryNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelRegistryNumber.Name = "labelRegistryNumber";
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox5.Controls.Add(this.labelSide);
            this.uiGroupBox5.Controls.Add(this.comboSide);
            this.uiGroupBox5.Controls.Add(this.labelNumber);
            this.uiGroupBox5.Controls.Add(this.editLotNumber);
            this.uiGroupBox5.Controls.Add(this.labelLotName);
            this.uiGroupBox5.Controls.Add(this.editLotName);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelSide
            // 
            resources.ApplyResources(this.labelSide, "labelSide");
            this.labelSide.BackColor = System.Drawing.Color.Transparent;
            this.labelSide.Name = "labelSide";
            // 
            // comboSide
            // 
            resources.ApplyResources(this.comboSide, "comboSide");
            this.comboSide.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboSide.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboSide.Name = "comboSide";
            this.comboSide.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboSide.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelNumber.Name = "labelNumber";
            // 
            // editLotNumber
            // 
            resources.ApplyResources(this.editLotNumber, "editLotNumber");
            this.editLotNumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLotNumber.DecimalDigits = 0;
            this.editLotNumber.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLotNumber.FormatString = "0";
            this.editLotNumber.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLotNumber.Name = "editLotNumber";
            this.editLotNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLotNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLotNumber.RealValue = double.PositiveInfinity;
            this.editLotNumber.ShowUnit = false;
            this.editLotNumber.Value = null;
            this.editLotNumber.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLotNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelLotName
            // 
            resources.ApplyResources(this.labelLotName, "labelLotName");
            this.labelLotName.BackColor = System.Drawing.Color.Transparent;
            this.labelLotName.Name = "labelLotName";
            // 
            // editLotName
            // 
            resources.ApplyResources(this.editLotName, "editLotName");
            this.editLotName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLotName.MaxLength = 50;
            this.editLotName.Name = "editLotName";
            this.editLotName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLotName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // tabPageSite
            // 
            resources.ApplyResources(this.tabPageSite, "tabPageSite");
            this.tabPageSite.Controls.Add(this.labelState);
            this.tabPageSite.Controls.Add(this.comboState);
            this.tabPageSite.Controls.Add(this.editLocation);
            this.tabPageSite.Controls.Add(this.labelLocation);
            this.tabPageSite.Controls.Add(this.editCircumscription);
            this.tabPageSite.Controls.Add(this.labelCircumscription);
            this.tabPageSite.Controls.Add(this.editDistrict);
            this.tabPageSite.Controls.Add(this.editMunicipality);
            this.tabPageSite.Controls.Add(this.labelDistrict);
            this.tabPageSite.Controls.Add(this.label_Municipality);
            this.tabPageSite.Name = "tabPageSite";
            this.tabPageSite.TabStop = true;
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
            this.comboState.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboState.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboState.Name = "comboState";
            this.comboState.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboState.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboState.SelectedItemChanged += new System.EventHandler(this.comboState_SelectedItemChanged);
            // 
            // editLocation
            // 
            resources.ApplyResources(this.editLocation, "editLocation");
            this.editLocation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLocation.MaxLength = 50;
            this.editLocation.Name = "editLocation";
            this.editLocation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLocation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.BackColor = System.Drawing.Color.Transparent;
            this.labelLocation.Name = "labelLocation";
            // 
            // editCircumscription
            // 
            resources.ApplyResources(this.editCircumscription, "editCircumscription");
            this.editCircumscription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editCircumscription.MaxLength = 50;
            this.editCircumscription.Name = "editCircumscription";
            this.editCircumscription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editCircumscription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelCircumscription
            // 
            resources.ApplyResources(this.labelCircumscription, "labelCircumscription");
            this.labelCircumscription.BackColor = System.Drawing.Color.Transparent;
            this.labelCircumscription.Name = "labelCircumscription";
            // 
            // editDistrict
            // 
            resources.ApplyResources(this.editDistrict, "editDistrict");
            this.editDistrict.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDistrict.MaxLength = 50;
            this.editDistrict.Name = "editDistrict";
            this.editDistrict.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDistrict.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editMunicipality
            // 
            resources.ApplyResources(this.editMunicipality, "editMunicipality");
            this.editMunicipality.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editMunicipality.MaxLength = 50;
            this.editMunicipality.Name = "editMunicipality";
            this.editMunicipality.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editMunicipality.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDistrict
            // 
            resources.ApplyResources(this.labelDistrict, "labelDistrict");
            this.labelDistrict.BackColor = System.Drawing.Color.Transparent;
            this.labelDistrict.Name = "labelDistrict";
            // 
            // label_Municipality
            // 
            resources.ApplyResources(this.label_Municipality, "label_Municipality");
            this.label_Municipality.BackColor = System.Drawing.Color.Transparent;
            this.label_Municipality.Name = "label_Municipality";
            // 
            // tabePageOwner
            // 
            resources.ApplyResources(this.tabePageOwner, "tabePageOwner");
            this.tabePageOwner.Controls.Add(this.labelEntity);
            this.tabePageOwner.Controls.Add(this.comboEntity);
            this.tabePageOwner.Controls.Add(this.editOwnerCNPJ);
            this.tabePageOwner.Controls.Add(this.editOwnerCPF);
            this.tabePageOwner.Controls.Add(this.labelOwnerState);
            this.tabePageOwner.Controls.Add(this.comboOwnerState);
            this.tabePageOwner.Controls.Add(this.editOwnerCity);
            this.tabePageOwner.Controls.Add(this.labelOwnerCity);
            this.tabePageOwner.Controls.Add(this.editOwnerAddress);
            this.tabePageOwner.Controls.Add(this.label1);
            this.tabePageOwner.Controls.Add(this.labelCNPJ);
            this.tabePageOwner.Controls.Add(this.labelCPF);
            this.tabePageOwner.Controls.Add(this.editOwnerName);
            this.tabePageOwner.Controls.Add(this.labelOwnerName);
            this.tabePageOwner.Name = "tabePageOwner";
            this.tabePageOwner.TabStop = true;
            // 
            // labelEntity
            // 
            resources.ApplyResources(this.labelEntity, "labelEntity");
            this.labelEntity.BackColor = System.Drawing.Color.Transparent;
            this.labelEntity.Name = "labelEntity";
            // 
            // comboEntity
            // 
            resources.ApplyResources(this.comboEntity, "comboEntity");
            this.comboEntity.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboEntity.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboEntity.Name = "comboEntity";
            this.comboEntity.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboEntity.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboEntity.SelectedValueChanged += new System.EventHandler(this.comboEntity_SelectedValueChanged);
            // 
            // editOwnerCNPJ
            // 
            resources.ApplyResources(this.editOwnerCNPJ, "editOwnerCNPJ");
            this.editOwnerCNPJ.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOwnerCNPJ.MaxLength = 50;
            this.editOwnerCNPJ.Name = "editOwnerCNPJ";
            this.editOwnerCNPJ.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editOwnerCNPJ.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editOwnerCNPJ.Leave += new System.EventHandler(this.editOwnerCNPJ_Leave);
            // 
            // editOwnerCPF
            // 
            resources.ApplyResources(this.editOwnerCPF, "editOwnerCPF");
            this.editOwnerCPF.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOwnerCPF.MaxLength = 50;
            this.editOwnerCPF.Name = "editOwnerCPF";
            this.editOwnerCPF.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editOwnerCPF.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editOwnerCPF.Leave += new System.EventHandler(this.editOwnerCPF_Leave);
            // 
            // labelOwnerState
            // 
            resources.ApplyResources(this.labelOwnerState, "labelOwnerState");
            this.labelOwnerState.BackColor = System.Drawing.Color.Transparent;
            this.labelOwnerState.Name = "labelOwnerState";
            // 
            // comboOwnerState
            // 
            resources.ApplyResources(this.comboOwnerState, "comboOwnerState");
            this.comboOwnerState.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboOwnerState.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboOwnerState.Name = "comboOwnerState";
            this.comboOwnerState.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboOwnerState.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editOwnerCity
            // 
            resources.ApplyResources(this.editOwnerCity, "editOwnerCity");
            this.editOwnerCity.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOwnerCity.MaxLength = 50;
            this.editOwnerCity.Name = "editOwnerCity";
            this.editOwnerCity.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editOwnerCity.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelOwnerCity
            // 
            resources.ApplyResources(this.labelOwnerCity, "labelOwnerCity");
            this.labelOwnerCity.BackColor = System.Drawing.Color.Transparent;
            this.labelOwnerCity.Name = "labelOwnerCity";
            // 
            // editOwnerAddress
            // 
            resources.ApplyResources(this.editOwnerAddress, "editOwnerAddress");
            this.editOwnerAddress.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOwnerAddress.MaxLength = 50;
            this.editOwnerAddress.Name = "editOwnerAddress";
            this.editOwnerAddress.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editOwnerAddress.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // labelCNPJ
            // 
            resources.ApplyResources(this.labelCNPJ, "labelCNPJ");
            this.labelCNPJ.BackColor = System.Drawing.Color.Transparent;
            this.labelCNPJ.Name = "labelCNPJ";
            // 
            // labelCPF
            // 
            resources.ApplyResources(this.labelCPF, "labelCPF");
            this.labelCPF.BackColor = System.Drawing.Color.Transparent;
            this.labelCPF.Name = "labelCPF";
            // 
            // editOwnerName
            // 
            resources.ApplyResources(this.editOwnerName, "editOwnerName");
            this.editOwnerName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOwnerName.MaxLength = 50;
            this.editOwnerName.Name = "editOwnerName";
            this.editOwnerName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editOwnerName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelOwnerName
            // 
            resources.ApplyResources(this.labelOwnerName, "labelOwnerName");
            this.labelOwnerName.BackColor = System.Drawing.Color.Transparent;
            this.labelOwnerName.Name = "labelOwnerName";
            // 
            // tabPageCertifier
            // 
            resources.ApplyResources(this.tabPageCertifier, "tabPageCertifier");
            this.tabPageCertifier.Controls.Add(this.editCertifierCode);
            this.tabPageCertifier.Controls.Add(this.labelCertifierCode);
            this.tabPageCertifier.Controls.Add(this.editCertifierName);
            this.tabPageCertifier.Controls.Add(this.labelCertifierName);
            this.tabPageCertifier.Name = "tabPageCertifier";
            this.tabPageCertifier.TabStop = true;
            // 
            // editCertifierCode
            // 
            resources.ApplyResources(this.editCertifierCode, "editCertifierCode");
            this.editCertifierCode.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editCertifierCode.MaxLength = 4;
            this.editCertifierCode.Name = "editCertifierCode";
            this.editCertifierCode.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editCertifierCode.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelCertifierCode
            // 
            resources.ApplyResources(this.labelCertifierCode, "labelCertifierCode");
            this.labelCertifierCode.BackColor = System.Drawing.Color.Transparent;
            this.labelCertifierCode.Name = "labelCertifierCode";
            // 
            // editCertifierName
            // 
            resources.ApplyResources(this.editCertifierName, "editCertifierName");
            this.editCertifierName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editCertifierName.MaxLength = 50;
            this.editCertifierName.Name = "editCertifierName";
            this.editCertifierName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editCertifierName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelCertifierName
            // 
            resources.ApplyResources(this.labelCertifierName, "labelCertifierName");
            this.labelCertifierName.BackColor = System.Drawing.Color.Transparent;
            this.labelCertifierName.Name = "labelCertifierName";
            // 
            // tabPageTechnician
            // 
            resources.ApplyResources(this.tabPageTechnician, "tabPageTechnician");
            this.tabPageTechnician.Controls.Add(this.editTechnicianName);
            this.tabPageTechnician.Controls.Add(this.labelTechnicianName);
            this.tabPageTechnician.Controls.Add(this.editTechnicianART);
            this.tabPageTechnician.Controls.Add(this.labelART);
            this.tabPageTechnician.Controls.Add(this.editTechnicianCREA);
            this.tabPageTechnician.Controls.Add(this.editTechnicianProfession);
            this.tabPageTechnician.Controls.Add(this.labelCREA);
            this.tabPageTechnician.Controls.Add(this.labelTechnicianProfession);
            this.tabPageTechnician.Name = "tabPageTechnician";
            this.tabPageTechnician.TabStop = true;
            // 
            // editTechnicianName
            // 
            resources.ApplyResources(this.editTechnicianName, "editTechnicianName");
            this.editTechnicianName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editTechnicianName.MaxLength = 50;
            this.editTechnicianName.Name = "editTechnicianName";
            this.editTechnicianName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editTechnicianName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelTechnicianName
            // 
            resources.ApplyResources(this.labelTechnicianName, "labelTechnicianName");
            this.labelTechnicianName.BackColor = System.Drawing.Color.Transparent;
            this.labelTechnicianName.Name = "labelTechnicianName";
            // 
            // editTechnicianART
            // 
            resources.ApplyResources(this.editTechnicianART, "editTechnicianART");
            this.editTechnicianART.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editTechnicianART.MaxLength = 50;
            this.editTechnicianART.Name = "editTechnicianART";
            this.editTechnicianART.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editTechnicianART.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelART
            // 
            resources.ApplyResources(this.labelART, "labelART");
            this.labelART.BackColor = System.Drawing.Color.Transparent;
            this.labelART.Name = "labelART";
            // 
            // editTechnicianCREA
            // 
            resources.ApplyResources(this.editTechnicianCREA, "editTechnicianCREA");
            this.editTechnicianCREA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editTechnicianCREA.MaxLength = 50;
            this.editTechnicianCREA.Name = "editTechnicianCREA";
            this.editTechnicianCREA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editTechnicianCREA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editTechnicianProfession
            // 
            resources.ApplyResources(this.editTechnicianProfession, "editTechnicianProfession");
            this.editTechnicianProfession.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editTechnicianProfession.MaxLength = 50;
            this.editTechnicianProfession.Name = "editTechnicianProfession";
            this.editTechnicianProfession.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editTechnicianProfession.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelCREA
            // 
            resources.ApplyResources(this.labelCREA, "labelCREA");
            this.labelCREA.BackColor = System.Drawing.Color.Transparent;
            this.labelCREA.Name = "labelCREA";
            // 
            // labelTechnicianProfession
            // 
            resources.ApplyResources(this.labelTechnicianProfession, "labelTechnicianProfession");
            this.labelTechnicianProfession.BackColor = System.Drawing.Color.Transparent;
            this.labelTechnicianProfession.Name = "labelTechnicianProfession";
            // 
            // tabPageGeoRef
            // 
            resources.ApplyResources(this.tabPageGeoRef, "tabPageGeoRef");
            this.tabPageGeoRef.Controls.Add(this.checkCreateLayers);
            this.tabPageGeoRef.Controls.Add(this.checkCreateFolders);
            this.tabPageGeoRef.Controls.Add(this.chooseButton);
            this.tabPageGeoRef.Controls.Add(this.editFolder);
            this.tabPageGeoRef.Controls.Add(this.labelFolder);
            this.tabPageGeoRef.Controls.Add(this.comboReferencePoint);
            this.tabPageGeoRef.Controls.Add(this.labelReferencePoint);
            this.tabPageGeoRef.Controls.Add(this.uiGroupBox1);
            this.tabPageGeoRef.Name = "tabPageGeoRef";
            this.tabPageGeoRef.TabStop = true;
            // 
            // checkCreateLayers
            // 
            resources.ApplyResources(this.checkCreateLayers, "checkCreateLayers");
            this.checkCreateLayers.BackColor = System.Drawing.Color.Transparent;
            this.checkCreateLayers.Name = "checkCreateLayers";
            // 
            // checkCreateFolders
            // 
            resources.ApplyResources(this.checkCreateFolders, "checkCreateFolders");
            this.checkCreateFolders.BackColor = System.Drawing.Color.Transparent;
            this.checkCreateFolders.Name = "checkCreateFolders";
            // 
            // chooseButton
            // 
            resources.ApplyResources(this.chooseButton, "chooseButton");
            this.chooseButton.Name = "chooseButton";
            this.chooseButton.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.chooseButton.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chooseButton.Click += new System.EventHandler(this.chooseButton_Click);
            // 
            // editFolder
            // 
            resources.ApplyResources(this.editFolder, "editFolder");
            this.editFolder.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFolder.MaxLength = 50;
            this.editFolder.Name = "editFolder";
            this.editFolder.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFolder.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelFolder
            // 
            resources.ApplyResources(this.labelFolder, "labelFolder");
            this.labelFolder.BackColor = System.Drawing.Color.Transparent;
            this.labelFolder.Name = "labelFolder";
            // 
            // comboReferencePoint
            // 
            resources.ApplyResources(this.comboReferencePoint, "comboReferencePoint");
            this.comboReferencePoint.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboReferencePoint.Name = "comboReferencePoint";
            this.comboReferencePoint.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboReferencePoint.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboReferencePoint.SelectedValueChanged += new System.EventHandler(this.comboReferencePoint_SelectedValueChanged);
            // 
            // labelReferencePoint
            // 
            resources.ApplyResources(this.labelReferencePoint, "labelReferencePoint");
            this.labelReferencePoint.BackColor = System.Drawing.Color.Transparent;
            this.labelReferencePoint.Name = "labelReferencePoint";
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
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // comboNSHemisphere
            // 
            resources.ApplyResources(this.comboNSHemisphere, "comboNSHemisphere");
            this.comboNSHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNSHemisphere.Name = "comboNSHemisphere";
            this.comboNSHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboNSHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboNSHemisphere.SelectedIndexChanged += new System.EventHandler(this.comboNSHemisphere_SelectedIndexChanged);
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
            this.comboEWHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboEWHemisphere.Name = "comboEWHemisphere";
            this.comboEWHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboEWHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboEWHemisphere.SelectedIndexChanged += new System.EventHandler(this.comboEWHemisphere_SelectedIndexChanged);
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
            this.comboDatum.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboDatum.Name = "comboDatum";
            this.comboDatum.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboDatum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboDatum.SelectedValueChanged += new System.EventHandler(this.comboDatum_SelectedValueChanged);
            // 
            // editCentralMeridian
            // 
            resources.ApplyResources(this.editCentralMeridian, "editCentralMeridian");
            this.editCentralMeridian.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCentralMeridian.Decimals = 0;
            this.editCentralMeridian.Name = "editCentralMeridian";
            this.editCentralMeridian.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editCentralMeridian.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editCentralMeridian.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCentralMeridian.TextChanged += new System.EventHandler(this.editCentralMeridian_TextChanged);
            this.editCentralMeridian.Leave += new System.EventHandler(this.editCentralMeridian_Leave);
            // 
            // tabPageBounds
            // 
            resources.ApplyResources(this.tabPageBounds, "tabPageBounds");
            this.tabPageBounds.Controls.Add(this.uiGroupBox2);
            this.tabPageBounds.Controls.Add(this.comboSense);
            this.tabPageBounds.Controls.Add(this.labelSense);
            this.tabPageBounds.Controls.Add(this.gridBoundaries);
            this.tabPageBounds.Name = "tabPageBounds";
            this.tabPageBounds.TabStop = true;
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.comboLocalType);
            this.uiGroupBox2.Controls.Add(this.comboStartPoint);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // comboLocalType
            // 
            resources.ApplyResources(this.comboLocalType, "comboLocalType");
            this.comboLocalType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboLocalType.Name = "comboLocalType";
            this.comboLocalType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboLocalType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboLocalType.SelectedValueChanged += new System.EventHandler(this.comboLocalType_SelectedValueChanged);
            // 
            // comboStartPoint
            // 
            resources.ApplyResources(this.comboStartPoint, "comboStartPoint");
            this.comboStartPoint.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboStartPoint.Name = "comboStartPoint";
            this.comboStartPoint.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboStartPoint.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboStartPoint.SelectedValueChanged += new System.EventHandler(this.comboStartPoint_SelectedValueChanged);
            // 
            // comboSense
            // 
            resources.ApplyResources(this.comboSense, "comboSense");
            this.comboSense.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboSense.Name = "comboSense";
            this.comboSense.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboSense.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboSense.SelectedValueChanged += new System.EventHandler(this.comboSense_SelectedValueChanged);
            // 
            // labelSense
            // 
            resources.ApplyResources(this.labelSense, "labelSense");
            this.labelSense.BackColor = System.Drawing.Color.Transparent;
            this.labelSense.Name = "labelSense";
            // 
            // gridBoundaries
            // 
            resources.ApplyResources(this.gridBoundaries, "gridBoundaries");
            this.gridBoundaries.AlternatingColors = true;
            this.gridBoundaries.AutomaticSort = false;
            this.gridBoundaries.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridBoundaries.ConfigName = null;
            this.gridBoundaries.GroupByBoxVisible = false;
            this.gridBoundaries.Name = "gridBoundaries";
            this.gridBoundaries.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridBoundaries.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridBoundaries.RecordNavigator = true;
            this.gridBoundaries.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridBoundaries.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridBoundaries.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridBoundaries.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // tabPagePrecision
            // 
            resources.ApplyResources(this.tabPagePrecision, "tabPagePrecision");
            this.tabPagePrecision.Controls.Add(this.uiGroupBox10);
            this.tabPagePrecision.Controls.Add(this.comboMetesBoundsTemplate);
            this.tabPagePrecision.Controls.Add(this.label5);
            this.tabPagePrecision.Controls.Add(this.comboMetesBoundsType);
            this.tabPagePrecision.Controls.Add(this.groupDrawingStyle);
            this.tabPagePrecision.Controls.Add(this.grouElementTemplate);
            this.tabPagePrecision.Controls.Add(this.groupTextStyles);
            this.tabPagePrecision.Controls.Add(this.uiGroupBox4);
            this.tabPagePrecision.Controls.Add(this.uiGroupBox3);
            this.tabPagePrecision.Name = "tabPagePrecision";
            this.tabPagePrecision.TabStop = true;
            // 
            // uiGroupBox10
            // 
            resources.ApplyResources(this.uiGroupBox10, "uiGroupBox10");
            this.uiGroupBox10.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox10.Controls.Add(this.radioTypeSeconds);
            this.uiGroupBox10.Controls.Add(this.radioTypeMinutes);
            this.uiGroupBox10.Controls.Add(this.radioTypeDegrees);
            this.uiGroupBox10.Name = "uiGroupBox10";
            this.uiGroupBox10.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox10.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // radioTypeSeconds
            // 
            resources.ApplyResources(this.radioTypeSeconds, "radioTypeSeconds");
            this.radioTypeSeconds.Name = "radioTypeSeconds";
            // 
            // radioTypeMinutes
            // 
            resources.ApplyResources(this.radioTypeMinutes, "radioTypeMinutes");
            this.radioTypeMinutes.Name = "radioTypeMinutes";
            // 
            // radioTypeDegrees
            // 
            resources.ApplyResources(this.radioTypeDegrees, "radioTypeDegrees");
            this.radioTypeDegrees.Name = "radioTypeDegrees";
            // 
            // comboMetesBoundsTemplate
            // 
            resources.ApplyResources(this.comboMetesBoundsTemplate, "comboMetesBoundsTemplate");
            this.comboMetesBoundsTemplate.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboMetesBoundsTemplate.Name = "comboMetesBoundsTemplate";
            this.comboMetesBoundsTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboMetesBoundsTemplate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // comboMetesBoundsType
            // 
            resources.ApplyResources(this.comboMetesBoundsType, "comboMetesBoundsType");
            this.comboMetesBoundsType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboMetesBoundsType.Name = "comboMetesBoundsType";
            this.comboMetesBoundsType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboMetesBoundsType.ReadOnly = true;
            this.comboMetesBoundsType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboMetesBoundsType.SelectedValueChanged += new System.EventHandler(this.comboMetesBoundsType_SelectedValueChanged);
            // 
            // groupDrawingStyle
            // 
            resources.ApplyResources(this.groupDrawingStyle, "groupDrawingStyle");
            this.groupDrawingStyle.BackColor = System.Drawing.Color.Transparent;
            this.groupDrawingStyle.Controls.Add(this.labelTable);
            this.groupDrawingStyle.Controls.Add(this.comboTableStyle);
            this.groupDrawingStyle.Name = "groupDrawingStyle";
            this.groupDrawingStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.groupDrawingStyle.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelTable
            // 
            resources.ApplyResources(this.labelTable, "labelTable");
            this.labelTable.Name = "labelTable";
            // 
            // comboTableStyle
            // 
            resources.ApplyResources(this.comboTableStyle, "comboTableStyle");
            this.comboTableStyle.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboTableStyle.Name = "comboTableStyle";
            this.comboTableStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboTableStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // grouElementTemplate
            // 
            resources.ApplyResources(this.grouElementTemplate, "grouElementTemplate");
            this.grouElementTemplate.BackColor = System.Drawing.Color.Transparent;
            this.grouElementTemplate.Controls.Add(this.labelOrientation1);
            this.grouElementTemplate.Controls.Add(this.comboOrientationElementTemplate);
            this.grouElementTemplate.Controls.Add(this.labelCartographicInfo1);
            this.grouElementTemplate.Controls.Add(this.comboCartographicInfoElementTemplate);
            this.grouElementTemplate.Name = "grouElementTemplate";
            this.grouElementTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.grouElementTemplate.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelOrientation1
            // 
            resources.ApplyResources(this.labelOrientation1, "labelOrientation1");
            this.labelOrientation1.Name = "labelOrientation1";
            // 
            // comboOrientationElementTemplate
            // 
            resources.ApplyResources(this.comboOrientationElementTemplate, "comboOrientationElementTemplate");
            this.comboOrientationElementTemplate.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboOrientationElementTemplate.Name = "comboOrientationElementTemplate";
            this.comboOrientationElementTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboOrientationElementTemplate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelCartographicInfo1
            // 
            resources.ApplyResources(this.labelCartographicInfo1, "labelCartographicInfo1");
            this.labelCartographicInfo1.Name = "labelCartographicInfo1";
            // 
            // comboCartographicInfoElementTemplate
            // 
            resources.ApplyResources(this.comboCartographicInfoElementTemplate, "comboCartographicInfoElementTemplate");
            this.comboCartographicInfoElementTemplate.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCartographicInfoElementTemplate.Name = "comboCartographicInfoElementTemplate";
            this.comboCartographicInfoElementTemplate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboCartographicInfoElementTemplate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // groupTextStyles
            // 
            resources.ApplyResources(this.groupTextStyles, "groupTextStyles");
            this.groupTextStyles.BackColor = System.Drawing.Color.Transparent;
            this.groupTextStyles.Controls.Add(this.labelOrientation);
            this.groupTextStyles.Controls.Add(this.comboOrientationTextStyle);
            this.groupTextStyles.Controls.Add(this.labelAziDist);
            this.groupTextStyles.Controls.Add(this.ComboAzimithDistanceTextStyle);
            this.groupTextStyles.Controls.Add(this.labelInfoFrame);
            this.groupTextStyles.Controls.Add(this.comboInfoFrameTextStyle);
            this.groupTextStyles.Controls.Add(this.labelCartographicInfo);
            this.groupTextStyles.Controls.Add(this.comboCartographicInfoTextStyle);
            this.groupTextStyles.Controls.Add(this.labelNeighbors);
            this.groupTextStyles.Controls.Add(this.comboNeighborTextStyle);
            this.groupTextStyles.Name = "groupTextStyles";
            this.groupTextStyles.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.groupTextStyles.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // labelOrientation
            // 
            resources.ApplyResources(this.labelOrientation, "labelOrientation");
            this.labelOrientation.Name = "labelOrientation";
            // 
            // comboOrientationTextStyle
            // 
            resources.ApplyResources(this.comboOrientationTextStyle, "comboOrientationTextStyle");
            this.comboOrientationTextStyle.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboOrientationTextStyle.Name = "comboOrientationTextStyle";
            this.comboOrientationTextStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboOrientationTextStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelAziDist
            // 
            resources.ApplyResources(this.labelAziDist, "labelAziDist");
            this.labelAziDist.Name = "labelAziDist";
            // 
            // ComboAzimithDistanceTextStyle
            // 
            resources.ApplyResources(this.ComboAzimithDistanceTextStyle, "ComboAzimithDistanceTextStyle");
            this.ComboAzimithDistanceTextStyle.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.ComboAzimithDistanceTextStyle.Name = "ComboAzimithDistanceTextStyle";
            this.ComboAzimithDistanceTextStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.ComboAzimithDistanceTextStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelInfoFrame
            // 
            resources.ApplyResources(this.labelInfoFrame, "labelInfoFrame");
            this.labelInfoFrame.Name = "labelInfoFrame";
            // 
            // comboInfoFrameTextStyle
            // 
            resources.ApplyResources(this.comboInfoFrameTextStyle, "comboInfoFrameTextStyle");
            this.comboInfoFrameTextStyle.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboInfoFrameTextStyle.Name = "comboInfoFrameTextStyle";
            this.comboInfoFrameTextStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboInfoFrameTextStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelCartographicInfo
            // 
            resources.ApplyResources(this.labelCartographicInfo, "labelCartographicInfo");
            this.labelCartographicInfo.Name = "labelCartographicInfo";
            // 
            // comboCartographicInfoTextStyle
            // 
            resources.ApplyResources(this.comboCartographicInfoTextStyle, "comboCartographicInfoTextStyle");
            this.comboCartographicInfoTextStyle.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCartographicInfoTextStyle.Name = "comboCartographicInfoTextStyle";
            this.comboCartographicInfoTextStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboCartographicInfoTextStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelNeighbors
            // 
            resources.ApplyResources(this.labelNeighbors, "labelNeighbors");
            this.labelNeighbors.Name = "labelNeighbors";
            // 
            // comboNeighborTextStyle
            // 
            resources.ApplyResources(this.comboNeighborTextStyle, "comboNeighborTextStyle");
            this.comboNeighborTextStyle.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNeighborTextStyle.Name = "comboNeighborTextStyle";
            this.comboNeighborTextStyle.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboNeighborTextStyle.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox4.Controls.Add(this.radioGradians);
            this.uiGroupBox4.Controls.Add(this.radioDegree);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // radioGradians
            // 
            resources.ApplyResources(this.radioGradians, "radioGradians");
            this.radioGradians.Name = "radioGradians";
            // 
            // radioDegree
            // 
            resources.ApplyResources(this.radioDegree, "radioDegree");
            this.radioDegree.Name = "radioDegree";
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox3.Controls.Add(this.label4);
            this.uiGroupBox3.Controls.Add(this.nUpDownElevationPrecision);
            this.uiGroupBox3.Controls.Add(this.label3);
            this.uiGroupBox3.Controls.Add(this.nUpDownScaleFactor);
            this.uiGroupBox3.Controls.Add(this.labelAreaHa);
            this.uiGroupBox3.Controls.Add(this.nUpDownAreaHaPrecision);
            this.uiGroupBox3.Controls.Add(this.label2);
            this.uiGroupBox3.Controls.Add(this.nUpDownLinearPrecision);
            this.uiGroupBox3.Controls.Add(this.labelAreaM2);
            this.uiGroupBox3.Controls.Add(this.nUpDownAreaM2Precision);
            this.uiGroupBox3.Controls.Add(this.labelMeridConv);
            this.uiGroupBox3.Controls.Add(this.nUpDownMeridConvPrecision);
            this.uiGroupBox3.Controls.Add(this.labelAngleAzimuth);
            this.uiGroupBox3.Controls.Add(this.nUpDownAnglePrecision);
            this.uiGroupBox3.Controls.Add(this.labelGeodetic);
            this.uiGroupBox3.Controls.Add(this.nUpDownGeodeticPrecision);
            this.uiGroupBox3.Controls.Add(this.labelCoordinates);
            this.uiGroupBox3.Controls.Add(this.nUpDownCoordinatePrecision);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // nUpDownElevationPrecision
            // 
            resources.ApplyResources(this.nUpDownElevationPrecision, "nUpDownElevationPrecision");
            this.nUpDownElevationPrecision.Name = "nUpDownElevationPrecision";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nUpDownScaleFactor
            // 
            resources.ApplyResources(this.nUpDownScaleFactor, "nUpDownScaleFactor");
            this.nUpDownScaleFactor.Name = "nUpDownScaleFactor";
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nUpDownLinearPrecision
            // 
            resources.ApplyResources(this.nUpDownLinearPrecision, "nUpDownLinearPrecision");
            this.nUpDownLinearPrecision.Name = "nUpDownLinearPrecision";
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
            // DlgGraphParcel
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.tabPageGeoreference);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGraphParcel";
            this.Load += new System.EventHandler(this.DlgGraphParcel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabPageGeoreference)).EndInit();
            this.tabPageGeoreference.ResumeLayout(false);
            this.tabPageSiteParcel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox9)).EndInit();
            this.uiGroupBox9.ResumeLayout(false);
            this.uiGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox8)).EndInit();
            this.uiGroupBox8.ResumeLayout(false);
            this.uiGroupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox7)).EndInit();
            this.uiGroupBox7.ResumeLayout(false);
            this.uiGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).EndInit();
            this.uiGroupBox6.ResumeLayout(false);
            this.uiGroupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            this.uiGroupBox5.PerformLayout();
            this.tabPageSite.ResumeLayout(false);
            this.tabPageSite.PerformLayout();
            this.tabePageOwner.ResumeLayout(false);
            this.tabePageOwner.PerformLayout();
            this.tabPageCertifier.ResumeLayout(false);
            this.tabPageCertifier.PerformLayout();
            this.tabPageTechnician.ResumeLayout(false);
            this.tabPageTechnician.PerformLayout();
            this.tabPageGeoRef.ResumeLayout(false);
            this.tabPageGeoRef.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.tabPageBounds.ResumeLayout(false);
            this.tabPageBounds.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridBoundaries)).EndInit();
            this.tabPagePrecision.ResumeLayout(false);
            this.tabPagePrecision.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox10)).EndInit();
            this.uiGroupBox10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupDrawingStyle)).EndInit();
            this.groupDrawingStyle.ResumeLayout(false);
            this.groupDrawingStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grouElementTemplate)).EndInit();
            this.grouElementTemplate.ResumeLayout(false);
            this.grouElementTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTextStyles)).EndInit();
            this.groupTextStyles.ResumeLayout(false);
            this.groupTextStyles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownElevationPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownScaleFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaHaPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownLinearPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAreaM2Precision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownMeridConvPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAnglePrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownGeodeticPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownCoordinatePrecision)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.UI.Tab.UITab tabPageGeoreference;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.UI.Tab.UITabPage tabPageSite;
        private System.Windows.Forms.Label labelDistrict;
        private System.Windows.Forms.Label label_Municipality;
        private Janus.Windows.UI.Tab.UITabPage tabPageCertifier;
        private Janus.Windows.UI.Tab.UITabPage tabPageGeoRef;
        private Janus.Windows.UI.Tab.UITabPage tabPageTechnician;
        private Janus.Windows.UI.Tab.UITabPage tabePageOwner;
        private System.Windows.Forms.Label labelCircumscription;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.Label labelState;
        private Janus.Windows.EditControls.UIComboBox comboState;
        private System.Windows.Forms.Label labelCPF;
        private System.Windows.Forms.Label labelOwnerName;
        private System.Windows.Forms.Label labelOwnerState;
        private Janus.Windows.EditControls.UIComboBox comboOwnerState;
        private System.Windows.Forms.Label labelOwnerCity;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCNPJ;
        private System.Windows.Forms.Label labelCertifierCode;
        private System.Windows.Forms.Label labelCertifierName;
        private System.Windows.Forms.Label labelTechnicianName;
        private System.Windows.Forms.Label labelART;
        private System.Windows.Forms.Label labelCREA;
        private System.Windows.Forms.Label labelTechnicianProfession;
        private System.Windows.Forms.Label labelDatum;
        private Janus.Windows.EditControls.UIComboBox comboEWHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboDatum;
        private CPControls.CPAngleEditBox editCentralMeridian;
        private System.Windows.Forms.Label labelCentralMeridian;
        private System.Windows.Forms.Label labelHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboNSHemisphere;
        private Janus.Windows.UI.Tab.UITabPage tabPageBounds;
        private Janus.Windows.GridEX.EditControls.EditBox editMunicipality;
        private Janus.Windows.GridEX.EditControls.EditBox editDistrict;
        private Janus.Windows.GridEX.EditControls.EditBox editCircumscription;
        private Janus.Windows.GridEX.EditControls.EditBox editLocation;
        private Janus.Windows.GridEX.EditControls.EditBox editOwnerName;
        private Janus.Windows.GridEX.EditControls.EditBox editOwnerCity;
        private Janus.Windows.GridEX.EditControls.EditBox editOwnerAddress;
        private Janus.Windows.GridEX.EditControls.EditBox editCertifierCode;
        private Janus.Windows.GridEX.EditControls.EditBox editCertifierName;
        private Janus.Windows.GridEX.EditControls.EditBox editTechnicianName;
        private Janus.Windows.GridEX.EditControls.EditBox editTechnicianART;
        private Janus.Windows.GridEX.EditControls.EditBox editTechnicianCREA;
        private Janus.Windows.GridEX.EditControls.EditBox editTechnicianProfession;
        private Janus.Windows.GridEX.EditControls.EditBox editOwnerCNPJ;
        private Janus.Windows.GridEX.EditControls.EditBox editOwnerCPF;
        private CPControls.CPGridEX gridBoundaries;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIComboBox comboReferencePoint;
        private System.Windows.Forms.Label labelReferencePoint;
        private Janus.Windows.EditControls.UIComboBox comboStartPoint;
        private Janus.Windows.EditControls.UIComboBox comboSense;
        private System.Windows.Forms.Label labelSense;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UIComboBox comboLocalType;
        private Janus.Windows.EditControls.UIButton chooseButton;
        private Janus.Windows.GridEX.EditControls.EditBox editFolder;
        private System.Windows.Forms.Label labelFolder;
        private Janus.Windows.EditControls.UICheckBox checkCreateLayers;
        private Janus.Windows.EditControls.UICheckBox checkCreateFolders;
        private Janus.Windows.UI.Tab.UITabPage tabPagePrecision;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nUpDownElevationPrecision;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nUpDownScaleFactor;
        private System.Windows.Forms.Label labelAreaHa;
        private System.Windows.Forms.NumericUpDown nUpDownAreaHaPrecision;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nUpDownLinearPrecision;
        private System.Windows.Forms.Label labelAreaM2;
        private System.Windows.Forms.NumericUpDown nUpDownAreaM2Precision;
        private System.Windows.Forms.Label labelMeridConv;
        private System.Windows.Forms.NumericUpDown nUpDownMeridConvPrecision;
        private System.Windows.Forms.Label labelAngleAzimuth;
        private System.Windows.Forms.NumericUpDown nUpDownAnglePrecision;
        private System.Windows.Forms.Label labelGeodetic;
        private System.Windows.Forms.NumericUpDown nUpDownGeodeticPrecision;
        private System.Windows.Forms.Label labelCoordinates;
        private System.Windows.Forms.NumericUpDown nUpDownCoordinatePrecision;
        private Janus.Windows.EditControls.UIGroupBox groupTextStyles;
        private Janus.Windows.EditControls.UIComboBox comboNeighborTextStyle;
        private System.Windows.Forms.Label labelNeighbors;
        private System.Windows.Forms.Label labelInfoFrame;
        private Janus.Windows.EditControls.UIComboBox comboInfoFrameTextStyle;
        private System.Windows.Forms.Label labelCartographicInfo;
        private Janus.Windows.EditControls.UIComboBox comboCartographicInfoTextStyle;
        private System.Windows.Forms.Label labelOrientation;
        private Janus.Windows.EditControls.UIComboBox comboOrientationTextStyle;
        private System.Windows.Forms.Label labelAziDist;
        private Janus.Windows.EditControls.UIComboBox ComboAzimithDistanceTextStyle;
        private Janus.Windows.EditControls.UIGroupBox groupDrawingStyle;
        private System.Windows.Forms.Label labelTable;
        private Janus.Windows.EditControls.UIComboBox comboTableStyle;
        private Janus.Windows.EditControls.UIGroupBox grouElementTemplate;
        private System.Windows.Forms.Label labelOrientation1;
        private Janus.Windows.EditControls.UIComboBox comboOrientationElementTemplate;
        private System.Windows.Forms.Label labelCartographicInfo1;
        private Janus.Windows.EditControls.UIComboBox comboCartographicInfoElementTemplate;
        private Janus.Windows.EditControls.UIComboBox comboMetesBoundsTemplate;
        private System.Windows.Forms.Label label5;
        private Janus.Windows.EditControls.UIComboBox comboMetesBoundsType;
        private Janus.Windows.UI.Tab.UITabPage tabPageSiteParcel;
        private Janus.Windows.EditControls.UIComboBox comboMunicipality;
        private System.Windows.Forms.Label labelMunicipality;
        private Janus.Windows.GridEX.EditControls.EditBox editRegistryNumber;
        private Janus.Windows.GridEX.EditControls.EditBox editSNCRCode;
        private System.Windows.Forms.Label labelRegistryNumber;
        private System.Windows.Forms.Label labelSNCRCode;
        private Janus.Windows.EditControls.UIComboBox comboAreaType;
        private System.Windows.Forms.Label labelAreaType;
        private Janus.Windows.EditControls.UIComboBox comboSituation;
        private System.Windows.Forms.Label labelSituation;
        private Janus.Windows.GridEX.EditControls.EditBox editParcelName;
        private System.Windows.Forms.Label labelParcelName;
        private Janus.Windows.EditControls.UIComboBox comboNatureOfService;
        private System.Windows.Forms.Label labelNatureOfService;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox7;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox6;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private System.Windows.Forms.Label labelNumber;
        private CPControls.CPNumericEditBox editLotNumber;
        private System.Windows.Forms.Label labelLotName;
        private Janus.Windows.GridEX.EditControls.EditBox editLotName;
        private System.Windows.Forms.Label labelEntity;
        private Janus.Windows.EditControls.UIComboBox comboEntity;
        private Janus.Windows.GridEX.EditControls.EditBox editRegOfficeCode;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Label labelSide;
        private Janus.Windows.EditControls.UIComboBox comboSide;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox9;
        private System.Windows.Forms.Label labelAreaTopogAH;
        private System.Windows.Forms.Label labelLocalArea;
        private System.Windows.Forms.Label labelLocalPerimeter;
        private CPControls.CPNumericEditBox editLocalArea;
        private CPControls.CPNumericEditBox editLocalPerimeter;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox8;
        private System.Windows.Forms.Label labelAreaAH;
        private System.Windows.Forms.Label labelPerimeter;
        private System.Windows.Forms.Label labelArea;
        private CPControls.CPNumericEditBox editArea;
        private CPControls.CPNumericEditBox editPerimeter;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox10;
        private Janus.Windows.EditControls.UIRadioButton radioTypeSeconds;
        private Janus.Windows.EditControls.UIRadioButton radioTypeMinutes;
        private Janus.Windows.EditControls.UIRadioButton radioTypeDegrees;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private Janus.Windows.EditControls.UIRadioButton radioGradians;
        private Janus.Windows.EditControls.UIRadioButton radioDegree;
    }
}
