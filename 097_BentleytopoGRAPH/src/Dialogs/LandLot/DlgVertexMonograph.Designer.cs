namespace Bentley.topoGRAPH.Dialogs.LandLot
{
  partial class DlgVertexMonograph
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgVertexMonograph));
      this.comboVertices = new Janus.Windows.EditControls.UIComboBox();
      this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
      this.editTechnician = new Janus.Windows.GridEX.EditControls.EditBox();
      this.label16 = new System.Windows.Forms.Label();
      this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
      this.editSerialNumber = new Janus.Windows.GridEX.EditControls.EditBox();
      this.label15 = new System.Windows.Forms.Label();
      this.editModel = new Janus.Windows.GridEX.EditControls.EditBox();
      this.label14 = new System.Windows.Forms.Label();
      this.editManufacturer = new Janus.Windows.GridEX.EditControls.EditBox();
      this.label13 = new System.Windows.Forms.Label();
      this.editReferenceStations = new Janus.Windows.GridEX.EditControls.EditBox();
      this.labelReferences = new System.Windows.Forms.Label();
      this.editVertexDescription = new Janus.Windows.GridEX.EditControls.EditBox();
      this.labelDescription = new System.Windows.Forms.Label();
      this.calendarCombo = new Janus.Windows.CalendarCombo.CalendarCombo();
      this.label12 = new System.Windows.Forms.Label();
      this.editCertifierCode = new Janus.Windows.GridEX.EditControls.EditBox();
      this.comboDatum = new Janus.Windows.EditControls.UIComboBox();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
      this.editErrorElevation = new CPControls.CPNumericEditBox();
      this.editErrorLongitude = new CPControls.CPAngleEditBox();
      this.editErrorLatitude = new CPControls.CPAngleEditBox();
      this.label9 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
      this.editMC = new CPControls.CPAngleEditBox();
      this.label6 = new System.Windows.Forms.Label();
      this.editEasting = new CPControls.CPNumericEditBox();
      this.editNorthing = new CPControls.CPNumericEditBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
      this.editLongitude = new CPControls.CPAngleEditBox();
      this.label1 = new System.Windows.Forms.Label();
      this.editLatitude = new CPControls.CPAngleEditBox();
      this.labelNSHemisphere = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.labelEWHemisphere = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.editElevation = new CPControls.CPNumericEditBox();
      this.labelParcelID = new System.Windows.Forms.Label();
      this.labelLocation = new System.Windows.Forms.Label();
      this.editParcelName = new Janus.Windows.GridEX.EditControls.EditBox();
      this.editLocation = new Janus.Windows.GridEX.EditControls.EditBox();
      this.editMunicipality = new Janus.Windows.GridEX.EditControls.EditBox();
      this.labelMunicipality = new System.Windows.Forms.Label();
      this.btCancel = new Janus.Windows.EditControls.UIButton();
      this.btOk = new Janus.Windows.EditControls.UIButton();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
      this.uiGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
      this.uiGroupBox5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
      this.uiGroupBox4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
      this.uiGroupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
      this.uiGroupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // comboVertices
      // 
      this.comboVertices.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
      resources.ApplyResources(this.comboVertices, "comboVertices");
      this.comboVertices.Name = "comboVertices";
      this.comboVertices.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.comboVertices.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
      this.comboVertices.SelectedValueChanged += new System.EventHandler(this.comboVertices_SelectedValueChanged);
      this.comboVertices.TextChanged += new System.EventHandler(this.comboVertices_TextChanged);
      // 
      // uiGroupBox1
      // 
      this.uiGroupBox1.Controls.Add(this.editTechnician);
      this.uiGroupBox1.Controls.Add(this.label16);
      this.uiGroupBox1.Controls.Add(this.uiGroupBox5);
      this.uiGroupBox1.Controls.Add(this.editReferenceStations);
      this.uiGroupBox1.Controls.Add(this.labelReferences);
      this.uiGroupBox1.Controls.Add(this.editVertexDescription);
      this.uiGroupBox1.Controls.Add(this.labelDescription);
      this.uiGroupBox1.Controls.Add(this.calendarCombo);
      this.uiGroupBox1.Controls.Add(this.label12);
      this.uiGroupBox1.Controls.Add(this.editCertifierCode);
      this.uiGroupBox1.Controls.Add(this.comboDatum);
      this.uiGroupBox1.Controls.Add(this.label10);
      this.uiGroupBox1.Controls.Add(this.label11);
      this.uiGroupBox1.Controls.Add(this.uiGroupBox4);
      this.uiGroupBox1.Controls.Add(this.uiGroupBox3);
      this.uiGroupBox1.Controls.Add(this.uiGroupBox2);
      this.uiGroupBox1.Controls.Add(this.comboVertices);
      resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
      this.uiGroupBox1.Name = "uiGroupBox1";
      this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
      // 
      // editTechnician
      // 
      resources.ApplyResources(this.editTechnician, "editTechnician");
      this.editTechnician.Name = "editTechnician";
      this.editTechnician.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editTechnician.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label16
      // 
      resources.ApplyResources(this.label16, "label16");
      this.label16.Name = "label16";
      // 
      // uiGroupBox5
      // 
      this.uiGroupBox5.Controls.Add(this.editSerialNumber);
      this.uiGroupBox5.Controls.Add(this.label15);
      this.uiGroupBox5.Controls.Add(this.editModel);
      this.uiGroupBox5.Controls.Add(this.label14);
      this.uiGroupBox5.Controls.Add(this.editManufacturer);
      this.uiGroupBox5.Controls.Add(this.label13);
      resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
      this.uiGroupBox5.Name = "uiGroupBox5";
      this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
      // 
      // editSerialNumber
      // 
      resources.ApplyResources(this.editSerialNumber, "editSerialNumber");
      this.editSerialNumber.Name = "editSerialNumber";
      this.editSerialNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editSerialNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label15
      // 
      resources.ApplyResources(this.label15, "label15");
      this.label15.Name = "label15";
      // 
      // editModel
      // 
      resources.ApplyResources(this.editModel, "editModel");
      this.editModel.Name = "editModel";
      this.editModel.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editModel.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label14
      // 
      resources.ApplyResources(this.label14, "label14");
      this.label14.Name = "label14";
      // 
      // editManufacturer
      // 
      resources.ApplyResources(this.editManufacturer, "editManufacturer");
      this.editManufacturer.Name = "editManufacturer";
      this.editManufacturer.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editManufacturer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label13
      // 
      resources.ApplyResources(this.label13, "label13");
      this.label13.Name = "label13";
      // 
      // editReferenceStations
      // 
      resources.ApplyResources(this.editReferenceStations, "editReferenceStations");
      this.editReferenceStations.Multiline = true;
      this.editReferenceStations.Name = "editReferenceStations";
      this.editReferenceStations.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editReferenceStations.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // labelReferences
      // 
      resources.ApplyResources(this.labelReferences, "labelReferences");
      this.labelReferences.Name = "labelReferences";
      // 
      // editVertexDescription
      // 
      resources.ApplyResources(this.editVertexDescription, "editVertexDescription");
      this.editVertexDescription.Multiline = true;
      this.editVertexDescription.Name = "editVertexDescription";
      this.editVertexDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editVertexDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // labelDescription
      // 
      resources.ApplyResources(this.labelDescription, "labelDescription");
      this.labelDescription.Name = "labelDescription";
      // 
      // calendarCombo
      // 
      this.calendarCombo.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Blue;
      this.calendarCombo.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
      resources.ApplyResources(this.calendarCombo, "calendarCombo");
      this.calendarCombo.Name = "calendarCombo";
      this.calendarCombo.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Blue;
      this.calendarCombo.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2010;
      // 
      // label12
      // 
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // 
      // editCertifierCode
      // 
      resources.ApplyResources(this.editCertifierCode, "editCertifierCode");
      this.editCertifierCode.Name = "editCertifierCode";
      this.editCertifierCode.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editCertifierCode.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // comboDatum
      // 
      this.comboDatum.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
      this.comboDatum.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
      resources.ApplyResources(this.comboDatum, "comboDatum");
      this.comboDatum.Name = "comboDatum";
      this.comboDatum.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.comboDatum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // uiGroupBox4
      // 
      this.uiGroupBox4.Controls.Add(this.editErrorElevation);
      this.uiGroupBox4.Controls.Add(this.editErrorLongitude);
      this.uiGroupBox4.Controls.Add(this.editErrorLatitude);
      this.uiGroupBox4.Controls.Add(this.label9);
      this.uiGroupBox4.Controls.Add(this.label8);
      this.uiGroupBox4.Controls.Add(this.label7);
      resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
      this.uiGroupBox4.Name = "uiGroupBox4";
      this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
      // 
      // editErrorElevation
      // 
      this.editErrorElevation.DecimalDigits = 3;
      this.editErrorElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editErrorElevation.FormatString = "0.000 m";
      this.editErrorElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
      resources.ApplyResources(this.editErrorElevation, "editErrorElevation");
      this.editErrorElevation.Name = "editErrorElevation";
      this.editErrorElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editErrorElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editErrorElevation.RealValue = double.PositiveInfinity;
      this.editErrorElevation.ShowUnit = true;
      this.editErrorElevation.Value = null;
      this.editErrorElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editErrorElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // editErrorLongitude
      // 
      this.editErrorLongitude.AngularUnit = SysaNix.AngularUnit.Degree;
      this.editErrorLongitude.Decimals = 0;
      resources.ApplyResources(this.editErrorLongitude, "editErrorLongitude");
      this.editErrorLongitude.Name = "editErrorLongitude";
      this.editErrorLongitude.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editErrorLongitude.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
      this.editErrorLongitude.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // editErrorLatitude
      // 
      this.editErrorLatitude.AngularUnit = SysaNix.AngularUnit.Degree;
      this.editErrorLatitude.Decimals = 0;
      resources.ApplyResources(this.editErrorLatitude, "editErrorLatitude");
      this.editErrorLatitude.Name = "editErrorLatitude";
      this.editErrorLatitude.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editErrorLatitude.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
      this.editErrorLatitude.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // uiGroupBox3
      // 
      this.uiGroupBox3.Controls.Add(this.editMC);
      this.uiGroupBox3.Controls.Add(this.label6);
      this.uiGroupBox3.Controls.Add(this.editEasting);
      this.uiGroupBox3.Controls.Add(this.editNorthing);
      this.uiGroupBox3.Controls.Add(this.label3);
      this.uiGroupBox3.Controls.Add(this.label2);
      resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
      this.uiGroupBox3.Name = "uiGroupBox3";
      this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
      // 
      // editMC
      // 
      this.editMC.AngularUnit = SysaNix.AngularUnit.Degree;
      this.editMC.Decimals = 0;
      resources.ApplyResources(this.editMC, "editMC");
      this.editMC.Name = "editMC";
      this.editMC.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editMC.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
      this.editMC.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // editEasting
      // 
      this.editEasting.DecimalDigits = 10;
      this.editEasting.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editEasting.FormatString = "0.00000 m";
      this.editEasting.LinearUnit = SysaNix.MeasurementSystem.Metric;
      resources.ApplyResources(this.editEasting, "editEasting");
      this.editEasting.Name = "editEasting";
      this.editEasting.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editEasting.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editEasting.RealValue = double.PositiveInfinity;
      this.editEasting.ShowUnit = true;
      this.editEasting.Value = null;
      this.editEasting.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editEasting.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // editNorthing
      // 
      this.editNorthing.DecimalDigits = 10;
      this.editNorthing.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editNorthing.FormatString = "0 m";
      this.editNorthing.LinearUnit = SysaNix.MeasurementSystem.Metric;
      resources.ApplyResources(this.editNorthing, "editNorthing");
      this.editNorthing.Name = "editNorthing";
      this.editNorthing.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editNorthing.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editNorthing.RealValue = double.PositiveInfinity;
      this.editNorthing.ShowUnit = true;
      this.editNorthing.Value = null;
      this.editNorthing.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editNorthing.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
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
      // uiGroupBox2
      // 
      this.uiGroupBox2.Controls.Add(this.editLongitude);
      this.uiGroupBox2.Controls.Add(this.label1);
      this.uiGroupBox2.Controls.Add(this.editLatitude);
      this.uiGroupBox2.Controls.Add(this.labelNSHemisphere);
      this.uiGroupBox2.Controls.Add(this.label4);
      this.uiGroupBox2.Controls.Add(this.labelEWHemisphere);
      this.uiGroupBox2.Controls.Add(this.label5);
      this.uiGroupBox2.Controls.Add(this.editElevation);
      resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
      this.uiGroupBox2.Name = "uiGroupBox2";
      this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
      // 
      // editLongitude
      // 
      this.editLongitude.AngularUnit = SysaNix.AngularUnit.Degree;
      this.editLongitude.Decimals = 0;
      resources.ApplyResources(this.editLongitude, "editLongitude");
      this.editLongitude.Name = "editLongitude";
      this.editLongitude.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editLongitude.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
      this.editLongitude.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // editLatitude
      // 
      this.editLatitude.AngularUnit = SysaNix.AngularUnit.Degree;
      this.editLatitude.Decimals = 0;
      resources.ApplyResources(this.editLatitude, "editLatitude");
      this.editLatitude.Name = "editLatitude";
      this.editLatitude.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editLatitude.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
      this.editLatitude.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // labelNSHemisphere
      // 
      resources.ApplyResources(this.labelNSHemisphere, "labelNSHemisphere");
      this.labelNSHemisphere.Name = "labelNSHemisphere";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // labelEWHemisphere
      // 
      resources.ApplyResources(this.labelEWHemisphere, "labelEWHemisphere");
      this.labelEWHemisphere.Name = "labelEWHemisphere";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // editElevation
      // 
      this.editElevation.DecimalDigits = 4;
      this.editElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
      this.editElevation.FormatString = "0 m";
      this.editElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
      resources.ApplyResources(this.editElevation, "editElevation");
      this.editElevation.Name = "editElevation";
      this.editElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
      this.editElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editElevation.RealValue = double.PositiveInfinity;
      this.editElevation.ShowUnit = true;
      this.editElevation.Value = null;
      this.editElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
      this.editElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // labelParcelID
      // 
      resources.ApplyResources(this.labelParcelID, "labelParcelID");
      this.labelParcelID.Name = "labelParcelID";
      // 
      // labelLocation
      // 
      resources.ApplyResources(this.labelLocation, "labelLocation");
      this.labelLocation.Name = "labelLocation";
      // 
      // editParcelName
      // 
      resources.ApplyResources(this.editParcelName, "editParcelName");
      this.editParcelName.Name = "editParcelName";
      this.editParcelName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editParcelName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // editLocation
      // 
      resources.ApplyResources(this.editLocation, "editLocation");
      this.editLocation.Name = "editLocation";
      this.editLocation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editLocation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // editMunicipality
      // 
      resources.ApplyResources(this.editMunicipality, "editMunicipality");
      this.editMunicipality.Name = "editMunicipality";
      this.editMunicipality.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
      this.editMunicipality.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
      // 
      // labelMunicipality
      // 
      resources.ApplyResources(this.labelMunicipality, "labelMunicipality");
      this.labelMunicipality.Name = "labelMunicipality";
      // 
      // btCancel
      // 
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btCancel, "btCancel");
      this.btCancel.Name = "btCancel";
      this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // btOk
      // 
      this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.btOk, "btOk");
      this.btOk.Name = "btOk";
      this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
      this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
      this.btOk.Click += new System.EventHandler(this.btOk_Click);
      // 
      // DlgVertexMonograph
      // 
      this.AcceptButton = this.btOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btCancel;
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.btOk);
      this.Controls.Add(this.editMunicipality);
      this.Controls.Add(this.labelMunicipality);
      this.Controls.Add(this.editLocation);
      this.Controls.Add(this.editParcelName);
      this.Controls.Add(this.labelLocation);
      this.Controls.Add(this.labelParcelID);
      this.Controls.Add(this.uiGroupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgVertexMonograph";
      this.Load += new System.EventHandler(this.DlgVertexMonograph_Load);
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
      this.uiGroupBox1.ResumeLayout(false);
      this.uiGroupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
      this.uiGroupBox5.ResumeLayout(false);
      this.uiGroupBox5.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
      this.uiGroupBox4.ResumeLayout(false);
      this.uiGroupBox4.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
      this.uiGroupBox3.ResumeLayout(false);
      this.uiGroupBox3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
      this.uiGroupBox2.ResumeLayout(false);
      this.uiGroupBox2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    private Janus.Windows.EditControls.UIComboBox comboVertices;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
    private CPControls.CPAngleEditBox editLatitude;
    private System.Windows.Forms.Label label1;
    private CPControls.CPNumericEditBox editNorthing;
    private CPControls.CPNumericEditBox editElevation;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label labelEWHemisphere;
    private CPControls.CPAngleEditBox editLongitude;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label labelNSHemisphere;
    private CPControls.CPAngleEditBox editMC;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label6;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
    private CPControls.CPNumericEditBox editErrorElevation;
    private CPControls.CPAngleEditBox editErrorLongitude;
    private CPControls.CPAngleEditBox editErrorLatitude;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label7;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
    private CPControls.CPNumericEditBox editEasting;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
    private System.Windows.Forms.Label label10;
    private Janus.Windows.EditControls.UIComboBox comboDatum;
    private Janus.Windows.GridEX.EditControls.EditBox editCertifierCode;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label labelParcelID;
    private System.Windows.Forms.Label labelLocation;
    private Janus.Windows.GridEX.EditControls.EditBox editParcelName;
    private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
    private System.Windows.Forms.Label label13;
    private Janus.Windows.GridEX.EditControls.EditBox editReferenceStations;
    private System.Windows.Forms.Label labelReferences;
    private Janus.Windows.GridEX.EditControls.EditBox editVertexDescription;
    private System.Windows.Forms.Label labelDescription;
    private Janus.Windows.CalendarCombo.CalendarCombo calendarCombo;
    private System.Windows.Forms.Label label12;
    private Janus.Windows.GridEX.EditControls.EditBox editLocation;
    private Janus.Windows.GridEX.EditControls.EditBox editMunicipality;
    private System.Windows.Forms.Label labelMunicipality;
    private Janus.Windows.GridEX.EditControls.EditBox editTechnician;
    private System.Windows.Forms.Label label16;
    private Janus.Windows.GridEX.EditControls.EditBox editSerialNumber;
    private System.Windows.Forms.Label label15;
    private Janus.Windows.GridEX.EditControls.EditBox editModel;
    private System.Windows.Forms.Label label14;
    private Janus.Windows.GridEX.EditControls.EditBox editManufacturer;
    private Janus.Windows.EditControls.UIButton btCancel;
    private Janus.Windows.EditControls.UIButton btOk;
  }
}
