#pragma warning disable 1591

namespace Bentley.topoGRAPH.Dialogs.Surveying {
    using Bentley.topoGRAPH.Support;
    using System;
    using System.ComponentModel;
    using Bentley.topoGRAPH.Dialogs;
    using Bentley.Interop.MicroStationDGN;
    using SysaNix;
    using CPControls;
    using TortaTix;
    using Janus.Windows.GridEX;
    using System.Collections.Generic;
    using Bentley.topoGRAPH.Dialogs.DlgBasic;
    using Bentley.topoGRAPH.Dialogs.DTM;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.XML;
    using System.Windows.Forms;
    using System.Drawing;
    using Telerik.ReportViewer.WinForms;
    using System.DirectoryServices;
    using Bentley.topoGRAPH.Reporting.Reports;
    using Janus.Windows.UI.CommandBars;
    using Janus.Windows.UI;
    using Janus.Windows.EditControls;
    using Janus.Windows.CalendarCombo;
    using Janus.Windows.UI.Tab;
    using Janus.Windows.UI.Dock;

    public partial class DlgTraverseWizard {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTraverseWizard));
            Janus.Windows.GridEX.GridEXLayout gridResultsAdjusted_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout gridAreaPerimeterAdjusted_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.uiTabTraverse = new Janus.Windows.UI.Tab.UITab();
            this.pageName = new Janus.Windows.UI.Tab.UITabPage();
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.editAuthor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSectionName = new System.Windows.Forms.Label();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.pageSequence = new Janus.Windows.UI.Tab.UITabPage();
            this.label45 = new System.Windows.Forms.Label();
            this.gridSequence = new CPControls.CPGridEX();
            this.pageStation = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.editElevationFinish = new CPControls.CPNumericEditBox();
            this.editEYFinish = new CPControls.CPNumericEditBox();
            this.editNXFinish = new CPControls.CPNumericEditBox();
            this.editElevationFinishReference = new CPControls.CPNumericEditBox();
            this.editEYFinishReference = new CPControls.CPNumericEditBox();
            this.editNXFinishReference = new CPControls.CPNumericEditBox();
            this.editAzimFinishReference = new CPControls.CPAngleEditBox();
            this.label10 = new System.Windows.Forms.Label();
            this.labelEYFinish = new System.Windows.Forms.Label();
            this.labelNXFinish = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelEYFinishReference = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelNXFinishReference = new System.Windows.Forms.Label();
            this.buttonFindFinishReeference = new Janus.Windows.EditControls.UIButton();
            this.comboFinishReference = new Janus.Windows.EditControls.UIComboBox();
            this.buttonFindFinish = new Janus.Windows.EditControls.UIButton();
            this.comboFinish = new Janus.Windows.EditControls.UIComboBox();
            this.referenceGroupBox = new Janus.Windows.EditControls.UIGroupBox();
            this.editElevationStart = new CPControls.CPNumericEditBox();
            this.editEYStart = new CPControls.CPNumericEditBox();
            this.editNXStart = new CPControls.CPNumericEditBox();
            this.editNXStartReference = new CPControls.CPNumericEditBox();
            this.editEYStartReference = new CPControls.CPNumericEditBox();
            this.editElevationStartReference = new CPControls.CPNumericEditBox();
            this.editAzimStartReference = new CPControls.CPAngleEditBox();
            this.labelElevStart = new System.Windows.Forms.Label();
            this.labelEYStart = new System.Windows.Forms.Label();
            this.labelNXStart = new System.Windows.Forms.Label();
            this.labelAzStart = new System.Windows.Forms.Label();
            this.labelElevStartReference = new System.Windows.Forms.Label();
            this.labelEYStartReference = new System.Windows.Forms.Label();
            this.labelNXStartReference = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonFindStartReeference = new Janus.Windows.EditControls.UIButton();
            this.comboStartReference = new Janus.Windows.EditControls.UIComboBox();
            this.buttonFindStart = new Janus.Windows.EditControls.UIButton();
            this.comboStart = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox11 = new Janus.Windows.EditControls.UIGroupBox();
            this.cpNumericEditBox1 = new CPControls.CPNumericEditBox();
            this.cpNumericEditBox2 = new CPControls.CPNumericEditBox();
            this.cpNumericEditBox3 = new CPControls.CPNumericEditBox();
            this.cpNumericEditBox4 = new CPControls.CPNumericEditBox();
            this.cpNumericEditBox5 = new CPControls.CPNumericEditBox();
            this.cpNumericEditBox6 = new CPControls.CPNumericEditBox();
            this.cpAngleEditBox1 = new CPControls.CPAngleEditBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.uiButton1 = new Janus.Windows.EditControls.UIButton();
            this.uiButton2 = new Janus.Windows.EditControls.UIButton();
            this.pageTolerances = new Janus.Windows.UI.Tab.UITabPage();
            this.checkABNT = new Janus.Windows.EditControls.UICheckBox();
            this.labelCoordSystem = new System.Windows.Forms.Label();
            this.comboCoordinateSystem = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox8 = new Janus.Windows.EditControls.UIGroupBox();
            this.editRelativeLinear = new CPControls.CPNumericEditBox();
            this.editAltimetricalTolerance = new CPControls.CPNumericEditBox();
            this.editAngularTolerance = new CPControls.CPAngleEditBox();
            this.label13 = new System.Windows.Forms.Label();
            this.lblTolUnit = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.pageABNT = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox7 = new Janus.Windows.EditControls.UIGroupBox();
            this.comboClass = new Janus.Windows.EditControls.UIComboBox();
            this.editReferenceElevation = new CPControls.CPNumericEditBox();
            this.labelClass = new System.Windows.Forms.Label();
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.labelReferenceElevation = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.lblBUnit = new System.Windows.Forms.Label();
            this.lblAUnit = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.editCoefficienta = new CPControls.CPAngleEditBox();
            this.editCoefficientb = new CPControls.CPAngleEditBox();
            this.editCoefficientc = new CPControls.CPNumericEditBox();
            this.editCoefficientd = new CPControls.CPNumericEditBox();
            this.editCoefficiente = new CPControls.CPNumericEditBox();
            this.editCoefficientf = new CPControls.CPNumericEditBox();
            this.pageDatum = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox9 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelDatum = new System.Windows.Forms.Label();
            this.comboEWHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.comboDatum = new Janus.Windows.EditControls.UIComboBox();
            this.editCentralMeridian = new CPControls.CPAngleEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lebelHemisphere = new System.Windows.Forms.Label();
            this.comboHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.pageMethod = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox6 = new Janus.Windows.EditControls.UIGroupBox();
            this.radioLeastSquare = new Janus.Windows.EditControls.UIRadioButton();
            this.radioCoventional = new Janus.Windows.EditControls.UIRadioButton();
            this.groupCriteria = new Janus.Windows.EditControls.UIGroupBox();
            this.lblTimes = new System.Windows.Forms.Label();
            this.lblMaxIteraion = new System.Windows.Forms.Label();
            this.lblStops = new System.Windows.Forms.Label();
            this.editMaximumIteration = new CPControls.CPNumericEditBox();
            this.editMinorCorrection = new CPControls.CPNumericEditBox();
            this.groupEquipment = new Janus.Windows.EditControls.UIGroupBox();
            this.editNumberRepetitionSE = new CPControls.CPNumericEditBox();
            this.lblRepetitionNumber = new System.Windows.Forms.Label();
            this.checkEquipSE = new Janus.Windows.EditControls.UICheckBox();
            this.lblPpm = new System.Windows.Forms.Label();
            this.lblMm = new System.Windows.Forms.Label();
            this.lblDistance = new System.Windows.Forms.Label();
            this.lblVertAngUnit = new System.Windows.Forms.Label();
            this.lblHorizAngleUnit = new System.Windows.Forms.Label();
            this.lblVertAng = new System.Windows.Forms.Label();
            this.lblHorizAng = new System.Windows.Forms.Label();
            this.editPpmSE = new CPControls.CPNumericEditBox();
            this.editMmSE = new CPControls.CPNumericEditBox();
            this.editVertAngleSE = new CPControls.CPNumericEditBox();
            this.editHorizAngleSE = new CPControls.CPNumericEditBox();
            this.pageAltimetricalError = new Janus.Windows.UI.Tab.UITabPage();
            this.groupElevationClosure = new Janus.Windows.EditControls.UIGroupBox();
            this.checkDistributeAltimetrical = new Janus.Windows.EditControls.UICheckBox();
            this.labelTextElevationError = new System.Windows.Forms.Label();
            this.labelTextElevationTolerance = new System.Windows.Forms.Label();
            this.lblAltimetricalMisclosure = new System.Windows.Forms.Label();
            this.lblAltimetricalTolerance = new System.Windows.Forms.Label();
            this.lblAltimetricalNotification = new System.Windows.Forms.Label();
            this.groupAngularClosure = new Janus.Windows.EditControls.UIGroupBox();
            this.checkDistributeAngular = new Janus.Windows.EditControls.UICheckBox();
            this.labelTextAngularError = new System.Windows.Forms.Label();
            this.labelTextAngularTolerance = new System.Windows.Forms.Label();
            this.lblAngularMisclosure = new System.Windows.Forms.Label();
            this.lblAngularTolerance = new System.Windows.Forms.Label();
            this.lblAngleNotification = new System.Windows.Forms.Label();
            this.pageLinearError = new Janus.Windows.UI.Tab.UITabPage();
            this.groupLinearClosure = new Janus.Windows.EditControls.UIGroupBox();
            this.labelTextErrorTotal = new System.Windows.Forms.Label();
            this.lblLinearMisclosure = new System.Windows.Forms.Label();
            this.labelTextErrorY = new System.Windows.Forms.Label();
            this.lblYMisclosure = new System.Windows.Forms.Label();
            this.labelTextErrorX = new System.Windows.Forms.Label();
            this.lblXMisclosure = new System.Windows.Forms.Label();
            this.checkDistributeLinear = new Janus.Windows.EditControls.UICheckBox();
            this.labelTextRelativeError = new System.Windows.Forms.Label();
            this.labelTextLinearTolerance = new System.Windows.Forms.Label();
            this.lblRelativeMisclosure = new System.Windows.Forms.Label();
            this.lblLinearTolerance = new System.Windows.Forms.Label();
            this.lblLinearNotification = new System.Windows.Forms.Label();
            this.pageABNTError = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.lblTransversalTolerance = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.lblLongitudinalTolerance = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.LongTransNotification = new System.Windows.Forms.Label();
            this.lblLongitudinalMisclosure = new System.Windows.Forms.Label();
            this.lblTransversalMisclosure = new System.Windows.Forms.Label();
            this.pageErrors = new Janus.Windows.UI.Tab.UITabPage();
            this.gridResultsAdjusted = new CPControls.CPGridEX();
            this.gridAreaPerimeterAdjusted = new CPControls.CPGridEX();
            this.pageAdjustment = new Janus.Windows.UI.Tab.UITabPage();
            this.groupAltimetrical = new Janus.Windows.EditControls.UIGroupBox();
            this.label46 = new System.Windows.Forms.Label();
            this.nUpDownAltAlpha = new System.Windows.Forms.NumericUpDown();
            this.lblAltUpperTail = new System.Windows.Forms.Label();
            this.lblAltChiQuad = new System.Windows.Forms.Label();
            this.lblAltLowerTail = new System.Windows.Forms.Label();
            this.lblAltDegreeOfFreedon = new System.Windows.Forms.Label();
            this.lblAltRefVariance = new System.Windows.Forms.Label();
            this.lblAltPassed = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.grouPlanimetric = new Janus.Windows.EditControls.UIGroupBox();
            this.label44 = new System.Windows.Forms.Label();
            this.nUpDownPlanAlpha = new System.Windows.Forms.NumericUpDown();
            this.lblPlanUpperTail = new System.Windows.Forms.Label();
            this.lblPlanChiQuad = new System.Windows.Forms.Label();
            this.lblPlanLowerTail = new System.Windows.Forms.Label();
            this.lblPlanDegreeOfFreedon = new System.Windows.Forms.Label();
            this.lblPlanRefVariance = new System.Windows.Forms.Label();
            this.lblPlanPassed = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonPrevious = new Janus.Windows.EditControls.UIButton();
            this.buttonNext = new Janus.Windows.EditControls.UIButton();
            this.buttonFinish = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.stationContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandInsertStation1 = new Janus.Windows.UI.CommandBars.UICommand("commandInsertStation");
            this.commandDeleteStation1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteStation");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSelectAllStations1 = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAllStations");
            this.commandUnselectStations1 = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectStations");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.commandInsertStation = new Janus.Windows.UI.CommandBars.UICommand("commandInsertStation");
            this.commandDeleteStation = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteStation");
            this.commandSelectAllStations = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAllStations");
            this.commandUnselectStations = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectStations");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.uiTabTraverse)).BeginInit();
            this.uiTabTraverse.SuspendLayout();
            this.pageName.SuspendLayout();
            this.pageSequence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSequence)).BeginInit();
            this.pageStation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.referenceGroupBox)).BeginInit();
            this.referenceGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox11)).BeginInit();
            this.uiGroupBox11.SuspendLayout();
            this.pageTolerances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox8)).BeginInit();
            this.uiGroupBox8.SuspendLayout();
            this.pageABNT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox7)).BeginInit();
            this.uiGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.pageDatum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox9)).BeginInit();
            this.uiGroupBox9.SuspendLayout();
            this.pageMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).BeginInit();
            this.uiGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCriteria)).BeginInit();
            this.groupCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupEquipment)).BeginInit();
            this.groupEquipment.SuspendLayout();
            this.pageAltimetricalError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupElevationClosure)).BeginInit();
            this.groupElevationClosure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupAngularClosure)).BeginInit();
            this.groupAngularClosure.SuspendLayout();
            this.pageLinearError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLinearClosure)).BeginInit();
            this.groupLinearClosure.SuspendLayout();
            this.pageABNTError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            this.pageErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResultsAdjusted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAreaPerimeterAdjusted)).BeginInit();
            this.pageAdjustment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupAltimetrical)).BeginInit();
            this.groupAltimetrical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAltAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grouPlanimetric)).BeginInit();
            this.grouPlanimetric.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownPlanAlpha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // uiTabTraverse
            // 
            resources.ApplyResources(this.uiTabTraverse, "uiTabTraverse");
            this.uiTabTraverse.BackColor = System.Drawing.SystemColors.Control;
            this.uiTabTraverse.Name = "uiTabTraverse";
            this.uiTabTraverse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiTabTraverse.PageBorder = Janus.Windows.UI.Tab.PageBorder.Solid;
            this.uiTabTraverse.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageName,
            this.pageSequence,
            this.pageStation,
            this.pageTolerances,
            this.pageABNT,
            this.pageDatum,
            this.pageMethod,
            this.pageAltimetricalError,
            this.pageLinearError,
            this.pageABNTError,
            this.pageErrors,
            this.pageAdjustment});
            this.uiTabTraverse.UseThemes = false;
            this.uiTabTraverse.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.uiTabTraverse_SelectedTabChanged);
            this.uiTabTraverse.ChangingSelectedTab += new Janus.Windows.UI.Tab.TabCancelEventHandler(this.uiTabTraverse_ChangingSelectedTab);
            // 
            // pageName
            // 
            resources.ApplyResources(this.pageName, "pageName");
            this.pageName.Controls.Add(this.calendarDate);
            this.pageName.Controls.Add(this.editDescription);
            this.pageName.Controls.Add(this.labelDate);
            this.pageName.Controls.Add(this.labelAuthor);
            this.pageName.Controls.Add(this.editAuthor);
            this.pageName.Controls.Add(this.labelDescription);
            this.pageName.Controls.Add(this.labelSectionName);
            this.pageName.Controls.Add(this.editName);
            this.pageName.Key = "PageName";
            this.pageName.Name = "pageName";
            this.pageName.TabStop = true;
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Silver;
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.MaxLength = 500;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editDescription.TextChanged += new System.EventHandler(this.editDescription_TextChanged);
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            this.labelAuthor.BackColor = System.Drawing.Color.Transparent;
            this.labelAuthor.Name = "labelAuthor";
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            this.editAuthor.MaxLength = 255;
            this.editAuthor.Name = "editAuthor";
            this.editAuthor.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editAuthor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAuthor.TextChanged += new System.EventHandler(this.editAuthor_TextChanged);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Name = "labelDescription";
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            this.labelSectionName.BackColor = System.Drawing.Color.Transparent;
            this.labelSectionName.Name = "labelSectionName";
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.MaxLength = 50;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editName.TextChanged += new System.EventHandler(this.editName_TextChanged);
            // 
            // pageSequence
            // 
            resources.ApplyResources(this.pageSequence, "pageSequence");
            this.pageSequence.Controls.Add(this.label45);
            this.pageSequence.Controls.Add(this.gridSequence);
            this.pageSequence.Key = "PageSequence";
            this.pageSequence.Name = "pageSequence";
            this.pageSequence.TabStop = true;
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // gridSequence
            // 
            resources.ApplyResources(this.gridSequence, "gridSequence");
            this.gridSequence.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridSequence.AllowColumnDrag = false;
            this.gridSequence.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridSequence.AlternatingColors = true;
            this.gridSequence.AutoEdit = true;
            this.gridSequence.AutomaticSort = false;
            this.gridSequence.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.gridSequence.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.Standard;
            this.gridSequence.ConfigName = null;
            this.commandManager.SetContextMenu(this.gridSequence, this.stationContextMenu);
            this.gridSequence.GroupByBoxVisible = false;
            this.gridSequence.Name = "gridSequence";
            this.gridSequence.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridSequence.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridSequence.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridSequence.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridSequence.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridSequence.SettingsKey = "SequenceGrid";
            this.gridSequence.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridSequence.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridSequence_GetNewRow);
            this.gridSequence.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridSequence_CellUpdated);
            this.gridSequence.SelectionChanged += new System.EventHandler(this.gridSequence_SelectionChanged);
            this.gridSequence.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridSequence_KeyDown);
            // 
            // pageStation
            // 
            resources.ApplyResources(this.pageStation, "pageStation");
            this.pageStation.Controls.Add(this.uiGroupBox3);
            this.pageStation.Controls.Add(this.referenceGroupBox);
            this.pageStation.Controls.Add(this.uiGroupBox11);
            this.pageStation.Key = "PageStation";
            this.pageStation.Name = "pageStation";
            this.pageStation.TabStop = true;
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox3.Controls.Add(this.editElevationFinish);
            this.uiGroupBox3.Controls.Add(this.editEYFinish);
            this.uiGroupBox3.Controls.Add(this.editNXFinish);
            this.uiGroupBox3.Controls.Add(this.editElevationFinishReference);
            this.uiGroupBox3.Controls.Add(this.editEYFinishReference);
            this.uiGroupBox3.Controls.Add(this.editNXFinishReference);
            this.uiGroupBox3.Controls.Add(this.editAzimFinishReference);
            this.uiGroupBox3.Controls.Add(this.label10);
            this.uiGroupBox3.Controls.Add(this.labelEYFinish);
            this.uiGroupBox3.Controls.Add(this.labelNXFinish);
            this.uiGroupBox3.Controls.Add(this.label6);
            this.uiGroupBox3.Controls.Add(this.label5);
            this.uiGroupBox3.Controls.Add(this.label7);
            this.uiGroupBox3.Controls.Add(this.labelEYFinishReference);
            this.uiGroupBox3.Controls.Add(this.label4);
            this.uiGroupBox3.Controls.Add(this.labelNXFinishReference);
            this.uiGroupBox3.Controls.Add(this.buttonFindFinishReeference);
            this.uiGroupBox3.Controls.Add(this.comboFinishReference);
            this.uiGroupBox3.Controls.Add(this.buttonFindFinish);
            this.uiGroupBox3.Controls.Add(this.comboFinish);
            this.uiGroupBox3.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // editElevationFinish
            // 
            resources.ApplyResources(this.editElevationFinish, "editElevationFinish");
            this.editElevationFinish.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editElevationFinish.DecimalDigits = 3;
            this.editElevationFinish.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editElevationFinish.FormatString = "0.000 m";
            this.editElevationFinish.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editElevationFinish.Name = "editElevationFinish";
            this.editElevationFinish.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editElevationFinish.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editElevationFinish.RealValue = Double.PositiveInfinity;
            this.editElevationFinish.ShowUnit = true;
            this.editElevationFinish.Value = null;
            this.editElevationFinish.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editElevationFinish.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editElevationFinish.Leave += new System.EventHandler(this.editElevationFinish_Leave);
            // 
            // editEYFinish
            // 
            resources.ApplyResources(this.editEYFinish, "editEYFinish");
            this.editEYFinish.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editEYFinish.DecimalDigits = 3;
            this.editEYFinish.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEYFinish.FormatString = "0.000 m";
            this.editEYFinish.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEYFinish.Name = "editEYFinish";
            this.editEYFinish.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editEYFinish.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editEYFinish.RealValue = Double.PositiveInfinity;
            this.editEYFinish.ShowUnit = true;
            this.editEYFinish.Value = null;
            this.editEYFinish.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEYFinish.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editEYFinish.ValueChanged += new System.EventHandler(this.editEYFinish_ValueChanged);
            this.editEYFinish.Leave += new System.EventHandler(this.editEYFinish_Leave);
            // 
            // editNXFinish
            // 
            resources.ApplyResources(this.editNXFinish, "editNXFinish");
            this.editNXFinish.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editNXFinish.DecimalDigits = 3;
            this.editNXFinish.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editNXFinish.FormatString = "0.000 m";
            this.editNXFinish.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNXFinish.Name = "editNXFinish";
            this.editNXFinish.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editNXFinish.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNXFinish.RealValue = Double.PositiveInfinity;
            this.editNXFinish.ShowUnit = true;
            this.editNXFinish.Value = null;
            this.editNXFinish.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNXFinish.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editNXFinish.ValueChanged += new System.EventHandler(this.editNXFinish_ValueChanged);
            this.editNXFinish.Leave += new System.EventHandler(this.editNXFinish_Leave);
            // 
            // editElevationFinishReference
            // 
            resources.ApplyResources(this.editElevationFinishReference, "editElevationFinishReference");
            this.editElevationFinishReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editElevationFinishReference.DecimalDigits = 3;
            this.editElevationFinishReference.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editElevationFinishReference.FormatString = "0.000 m";
            this.editElevationFinishReference.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editElevationFinishReference.Name = "editElevationFinishReference";
            this.editElevationFinishReference.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editElevationFinishReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editElevationFinishReference.RealValue = Double.PositiveInfinity;
            this.editElevationFinishReference.ShowUnit = true;
            this.editElevationFinishReference.Value = null;
            this.editElevationFinishReference.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editElevationFinishReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editElevationFinishReference.Leave += new System.EventHandler(this.editElevationFinishReference_Leave);
            // 
            // editEYFinishReference
            // 
            resources.ApplyResources(this.editEYFinishReference, "editEYFinishReference");
            this.editEYFinishReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editEYFinishReference.DecimalDigits = 3;
            this.editEYFinishReference.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEYFinishReference.FormatString = "0.000 m";
            this.editEYFinishReference.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEYFinishReference.Name = "editEYFinishReference";
            this.editEYFinishReference.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editEYFinishReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editEYFinishReference.RealValue = Double.PositiveInfinity;
            this.editEYFinishReference.ShowUnit = true;
            this.editEYFinishReference.Value = null;
            this.editEYFinishReference.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEYFinishReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editEYFinishReference.TextChanged += new System.EventHandler(this.editEYFinishReference_TextChanged);
            this.editEYFinishReference.Leave += new System.EventHandler(this.editEYFinishReference_Leave);
            // 
            // editNXFinishReference
            // 
            resources.ApplyResources(this.editNXFinishReference, "editNXFinishReference");
            this.editNXFinishReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editNXFinishReference.DecimalDigits = 3;
            this.editNXFinishReference.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editNXFinishReference.FormatString = "0.000 m";
            this.editNXFinishReference.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNXFinishReference.Name = "editNXFinishReference";
            this.editNXFinishReference.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editNXFinishReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNXFinishReference.RealValue = Double.PositiveInfinity;
            this.editNXFinishReference.ShowUnit = true;
            this.editNXFinishReference.Value = null;
            this.editNXFinishReference.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNXFinishReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editNXFinishReference.TextChanged += new System.EventHandler(this.editNXFinishReference_TextChanged);
            this.editNXFinishReference.Leave += new System.EventHandler(this.editNXFinishReference_Leave);
            // 
            // editAzimFinishReference
            // 
            resources.ApplyResources(this.editAzimFinishReference, "editAzimFinishReference");
            this.editAzimFinishReference.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimFinishReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editAzimFinishReference.Decimals = 0;
            this.editAzimFinishReference.Name = "editAzimFinishReference";
            this.editAzimFinishReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editAzimFinishReference.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editAzimFinishReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAzimFinishReference.Leave += new System.EventHandler(this.editAzimFinishReference_Leave);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // labelEYFinish
            // 
            resources.ApplyResources(this.labelEYFinish, "labelEYFinish");
            this.labelEYFinish.Name = "labelEYFinish";
            // 
            // labelNXFinish
            // 
            resources.ApplyResources(this.labelNXFinish, "labelNXFinish");
            this.labelNXFinish.Name = "labelNXFinish";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // labelEYFinishReference
            // 
            resources.ApplyResources(this.labelEYFinishReference, "labelEYFinishReference");
            this.labelEYFinishReference.Name = "labelEYFinishReference";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelNXFinishReference
            // 
            resources.ApplyResources(this.labelNXFinishReference, "labelNXFinishReference");
            this.labelNXFinishReference.Name = "labelNXFinishReference";
            // 
            // buttonFindFinishReeference
            // 
            resources.ApplyResources(this.buttonFindFinishReeference, "buttonFindFinishReeference");
            this.buttonFindFinishReeference.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonFindFinishReeference.Icon")));
            this.buttonFindFinishReeference.Name = "buttonFindFinishReeference";
            this.buttonFindFinishReeference.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonFindFinishReeference.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFindFinishReeference.Click += new System.EventHandler(this.buttonFindFinishReeference_Click);
            // 
            // comboFinishReference
            // 
            resources.ApplyResources(this.comboFinishReference, "comboFinishReference");
            this.comboFinishReference.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboFinishReference.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboFinishReference.Name = "comboFinishReference";
            this.comboFinishReference.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboFinishReference.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboFinishReference.SelectedIndexChanged += new System.EventHandler(this.comboFinishReference_SelectedIndexChanged);
            // 
            // buttonFindFinish
            // 
            resources.ApplyResources(this.buttonFindFinish, "buttonFindFinish");
            this.buttonFindFinish.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonFindFinish.Icon")));
            this.buttonFindFinish.Name = "buttonFindFinish";
            this.buttonFindFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonFindFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFindFinish.Click += new System.EventHandler(this.buttonFindFinish_Click);
            // 
            // comboFinish
            // 
            resources.ApplyResources(this.comboFinish, "comboFinish");
            this.comboFinish.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboFinish.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboFinish.Name = "comboFinish";
            this.comboFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboFinish.SelectedIndexChanged += new System.EventHandler(this.comboFinish_SelectedIndexChanged);
            // 
            // referenceGroupBox
            // 
            resources.ApplyResources(this.referenceGroupBox, "referenceGroupBox");
            this.referenceGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.referenceGroupBox.Controls.Add(this.editElevationStart);
            this.referenceGroupBox.Controls.Add(this.editEYStart);
            this.referenceGroupBox.Controls.Add(this.editNXStart);
            this.referenceGroupBox.Controls.Add(this.editNXStartReference);
            this.referenceGroupBox.Controls.Add(this.editEYStartReference);
            this.referenceGroupBox.Controls.Add(this.editElevationStartReference);
            this.referenceGroupBox.Controls.Add(this.editAzimStartReference);
            this.referenceGroupBox.Controls.Add(this.labelElevStart);
            this.referenceGroupBox.Controls.Add(this.labelEYStart);
            this.referenceGroupBox.Controls.Add(this.labelNXStart);
            this.referenceGroupBox.Controls.Add(this.labelAzStart);
            this.referenceGroupBox.Controls.Add(this.labelElevStartReference);
            this.referenceGroupBox.Controls.Add(this.labelEYStartReference);
            this.referenceGroupBox.Controls.Add(this.labelNXStartReference);
            this.referenceGroupBox.Controls.Add(this.label3);
            this.referenceGroupBox.Controls.Add(this.label2);
            this.referenceGroupBox.Controls.Add(this.buttonFindStartReeference);
            this.referenceGroupBox.Controls.Add(this.comboStartReference);
            this.referenceGroupBox.Controls.Add(this.buttonFindStart);
            this.referenceGroupBox.Controls.Add(this.comboStart);
            this.referenceGroupBox.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.referenceGroupBox.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.referenceGroupBox.Name = "referenceGroupBox";
            this.referenceGroupBox.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.referenceGroupBox.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // editElevationStart
            // 
            resources.ApplyResources(this.editElevationStart, "editElevationStart");
            this.editElevationStart.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editElevationStart.DecimalDigits = 3;
            this.editElevationStart.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editElevationStart.FormatString = "0.000 m";
            this.editElevationStart.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editElevationStart.Name = "editElevationStart";
            this.editElevationStart.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editElevationStart.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editElevationStart.RealValue = Double.PositiveInfinity;
            this.editElevationStart.ShowUnit = true;
            this.editElevationStart.Value = null;
            this.editElevationStart.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editElevationStart.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editElevationStart.Leave += new System.EventHandler(this.editElevationStart_Leave);
            // 
            // editEYStart
            // 
            resources.ApplyResources(this.editEYStart, "editEYStart");
            this.editEYStart.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editEYStart.DecimalDigits = 3;
            this.editEYStart.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEYStart.FormatString = "0.000 m";
            this.editEYStart.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEYStart.Name = "editEYStart";
            this.editEYStart.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editEYStart.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editEYStart.RealValue = Double.PositiveInfinity;
            this.editEYStart.ShowUnit = true;
            this.editEYStart.Value = null;
            this.editEYStart.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEYStart.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editEYStart.TextChanged += new System.EventHandler(this.editEYStart_TextChanged);
            this.editEYStart.Leave += new System.EventHandler(this.editEYStart_Leave);
            // 
            // editNXStart
            // 
            resources.ApplyResources(this.editNXStart, "editNXStart");
            this.editNXStart.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editNXStart.DecimalDigits = 3;
            this.editNXStart.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editNXStart.FormatString = "0.000 m";
            this.editNXStart.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNXStart.Name = "editNXStart";
            this.editNXStart.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editNXStart.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNXStart.RealValue = Double.PositiveInfinity;
            this.editNXStart.ShowUnit = true;
            this.editNXStart.Value = null;
            this.editNXStart.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNXStart.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editNXStart.TextChanged += new System.EventHandler(this.editNXStart_TextChanged);
            this.editNXStart.Leave += new System.EventHandler(this.editNXStart_Leave);
            // 
            // editNXStartReference
            // 
            resources.ApplyResources(this.editNXStartReference, "editNXStartReference");
            this.editNXStartReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editNXStartReference.DecimalDigits = 3;
            this.editNXStartReference.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editNXStartReference.FormatString = "0.000 m";
            this.editNXStartReference.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNXStartReference.Name = "editNXStartReference";
            this.editNXStartReference.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editNXStartReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNXStartReference.RealValue = Double.PositiveInfinity;
            this.editNXStartReference.ShowUnit = true;
            this.editNXStartReference.Value = null;
            this.editNXStartReference.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNXStartReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editNXStartReference.TextChanged += new System.EventHandler(this.editNXStartReference_TextChanged);
            this.editNXStartReference.Leave += new System.EventHandler(this.editNXStartReference_Leave);
            // 
            // editEYStartReference
            // 
            resources.ApplyResources(this.editEYStartReference, "editEYStartReference");
            this.editEYStartReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editEYStartReference.DecimalDigits = 3;
            this.editEYStartReference.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEYStartReference.FormatString = "0.000 m";
            this.editEYStartReference.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEYStartReference.Name = "editEYStartReference";
            this.editEYStartReference.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editEYStartReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editEYStartReference.RealValue = Double.PositiveInfinity;
            this.editEYStartReference.ShowUnit = true;
            this.editEYStartReference.Value = null;
            this.editEYStartReference.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEYStartReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editEYStartReference.TextChanged += new System.EventHandler(this.editEYStartReference_TextChanged);
            this.editEYStartReference.Leave += new System.EventHandler(this.editEYStartReference_Leave);
            // 
            // editElevationStartReference
            // 
            resources.ApplyResources(this.editElevationStartReference, "editElevationStartReference");
            this.editElevationStartReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editElevationStartReference.DecimalDigits = 3;
            this.editElevationStartReference.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editElevationStartReference.FormatString = "0.000 m";
            this.editElevationStartReference.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editElevationStartReference.Name = "editElevationStartReference";
            this.editElevationStartReference.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editElevationStartReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editElevationStartReference.RealValue = Double.PositiveInfinity;
            this.editElevationStartReference.ShowUnit = true;
            this.editElevationStartReference.Value = null;
            this.editElevationStartReference.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editElevationStartReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editElevationStartReference.TextChanged += new System.EventHandler(this.editElevationStartReference_Leave);
            this.editElevationStartReference.Leave += new System.EventHandler(this.editElevationStartReference_Leave);
            // 
            // editAzimStartReference
            // 
            resources.ApplyResources(this.editAzimStartReference, "editAzimStartReference");
            this.editAzimStartReference.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimStartReference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editAzimStartReference.Decimals = 0;
            this.editAzimStartReference.Name = "editAzimStartReference";
            this.editAzimStartReference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editAzimStartReference.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editAzimStartReference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAzimStartReference.Leave += new System.EventHandler(this.editAzimStartReference_Leave);
            // 
            // labelElevStart
            // 
            resources.ApplyResources(this.labelElevStart, "labelElevStart");
            this.labelElevStart.Name = "labelElevStart";
            // 
            // labelEYStart
            // 
            resources.ApplyResources(this.labelEYStart, "labelEYStart");
            this.labelEYStart.Name = "labelEYStart";
            // 
            // labelNXStart
            // 
            resources.ApplyResources(this.labelNXStart, "labelNXStart");
            this.labelNXStart.Name = "labelNXStart";
            // 
            // labelAzStart
            // 
            resources.ApplyResources(this.labelAzStart, "labelAzStart");
            this.labelAzStart.Name = "labelAzStart";
            // 
            // labelElevStartReference
            // 
            resources.ApplyResources(this.labelElevStartReference, "labelElevStartReference");
            this.labelElevStartReference.Name = "labelElevStartReference";
            // 
            // labelEYStartReference
            // 
            resources.ApplyResources(this.labelEYStartReference, "labelEYStartReference");
            this.labelEYStartReference.Name = "labelEYStartReference";
            // 
            // labelNXStartReference
            // 
            resources.ApplyResources(this.labelNXStartReference, "labelNXStartReference");
            this.labelNXStartReference.Name = "labelNXStartReference";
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
            // buttonFindStartReeference
            // 
            resources.ApplyResources(this.buttonFindStartReeference, "buttonFindStartReeference");
            this.buttonFindStartReeference.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonFindStartReeference.Icon")));
            this.buttonFindStartReeference.Name = "buttonFindStartReeference";
            this.buttonFindStartReeference.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonFindStartReeference.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFindStartReeference.Click += new System.EventHandler(this.buttonFindStartReeference_Click);
            // 
            // comboStartReference
            // 
            resources.ApplyResources(this.comboStartReference, "comboStartReference");
            this.comboStartReference.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboStartReference.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboStartReference.Name = "comboStartReference";
            this.comboStartReference.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboStartReference.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboStartReference.SelectedIndexChanged += new System.EventHandler(this.comboStartReference_SelectedIndexChanged);
            // 
            // buttonFindStart
            // 
            resources.ApplyResources(this.buttonFindStart, "buttonFindStart");
            this.buttonFindStart.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonFindStart.Icon")));
            this.buttonFindStart.Name = "buttonFindStart";
            this.buttonFindStart.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonFindStart.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFindStart.Click += new System.EventHandler(this.buttonFindStart_Click);
            // 
            // comboStart
            // 
            resources.ApplyResources(this.comboStart, "comboStart");
            this.comboStart.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboStart.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboStart.Name = "comboStart";
            this.comboStart.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboStart.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboStart.SelectedIndexChanged += new System.EventHandler(this.comboStart_SelectedIndexChanged);
            // 
            // uiGroupBox11
            // 
            resources.ApplyResources(this.uiGroupBox11, "uiGroupBox11");
            this.uiGroupBox11.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox11.Controls.Add(this.cpNumericEditBox1);
            this.uiGroupBox11.Controls.Add(this.cpNumericEditBox2);
            this.uiGroupBox11.Controls.Add(this.cpNumericEditBox3);
            this.uiGroupBox11.Controls.Add(this.cpNumericEditBox4);
            this.uiGroupBox11.Controls.Add(this.cpNumericEditBox5);
            this.uiGroupBox11.Controls.Add(this.cpNumericEditBox6);
            this.uiGroupBox11.Controls.Add(this.cpAngleEditBox1);
            this.uiGroupBox11.Controls.Add(this.label52);
            this.uiGroupBox11.Controls.Add(this.label53);
            this.uiGroupBox11.Controls.Add(this.label54);
            this.uiGroupBox11.Controls.Add(this.label55);
            this.uiGroupBox11.Controls.Add(this.label56);
            this.uiGroupBox11.Controls.Add(this.label57);
            this.uiGroupBox11.Controls.Add(this.label58);
            this.uiGroupBox11.Controls.Add(this.label59);
            this.uiGroupBox11.Controls.Add(this.label60);
            this.uiGroupBox11.Controls.Add(this.uiButton1);
            this.uiGroupBox11.Controls.Add(this.uiButton2);
            this.uiGroupBox11.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox11.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox11.Name = "uiGroupBox11";
            this.uiGroupBox11.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox11.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // cpNumericEditBox1
            // 
            resources.ApplyResources(this.cpNumericEditBox1, "cpNumericEditBox1");
            this.cpNumericEditBox1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpNumericEditBox1.DecimalDigits = 3;
            this.cpNumericEditBox1.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.cpNumericEditBox1.FormatString = "0.000 m";
            this.cpNumericEditBox1.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.cpNumericEditBox1.Name = "cpNumericEditBox1";
            this.cpNumericEditBox1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.cpNumericEditBox1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpNumericEditBox1.RealValue = Double.PositiveInfinity;
            this.cpNumericEditBox1.ShowUnit = true;
            this.cpNumericEditBox1.Value = null;
            this.cpNumericEditBox1.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.cpNumericEditBox1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpNumericEditBox1.Leave += new System.EventHandler(this.editElevationStart_Leave);
            // 
            // cpNumericEditBox2
            // 
            resources.ApplyResources(this.cpNumericEditBox2, "cpNumericEditBox2");
            this.cpNumericEditBox2.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpNumericEditBox2.DecimalDigits = 3;
            this.cpNumericEditBox2.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.cpNumericEditBox2.FormatString = "0.000 m";
            this.cpNumericEditBox2.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.cpNumericEditBox2.Name = "cpNumericEditBox2";
            this.cpNumericEditBox2.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.cpNumericEditBox2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpNumericEditBox2.RealValue = Double.PositiveInfinity;
            this.cpNumericEditBox2.ShowUnit = true;
            this.cpNumericEditBox2.Value = null;
            this.cpNumericEditBox2.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.cpNumericEditBox2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpNumericEditBox2.TextChanged += new System.EventHandler(this.editEYStart_TextChanged);
            this.cpNumericEditBox2.Leave += new System.EventHandler(this.editEYStart_Leave);
            // 
            // cpNumericEditBox3
            // 
            resources.ApplyResources(this.cpNumericEditBox3, "cpNumericEditBox3");
            this.cpNumericEditBox3.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpNumericEditBox3.DecimalDigits = 3;
            this.cpNumericEditBox3.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.cpNumericEditBox3.FormatString = "0.000 m";
            this.cpNumericEditBox3.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.cpNumericEditBox3.Name = "cpNumericEditBox3";
            this.cpNumericEditBox3.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.cpNumericEditBox3.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpNumericEditBox3.RealValue = Double.PositiveInfinity;
            this.cpNumericEditBox3.ShowUnit = true;
            this.cpNumericEditBox3.Value = null;
            this.cpNumericEditBox3.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.cpNumericEditBox3.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpNumericEditBox3.TextChanged += new System.EventHandler(this.editNXStart_TextChanged);
            this.cpNumericEditBox3.Leave += new System.EventHandler(this.editNXStart_Leave);
            // 
            // cpNumericEditBox4
            // 
            resources.ApplyResources(this.cpNumericEditBox4, "cpNumericEditBox4");
            this.cpNumericEditBox4.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpNumericEditBox4.DecimalDigits = 3;
            this.cpNumericEditBox4.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.cpNumericEditBox4.FormatString = "0.000 m";
            this.cpNumericEditBox4.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.cpNumericEditBox4.Name = "cpNumericEditBox4";
            this.cpNumericEditBox4.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.cpNumericEditBox4.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpNumericEditBox4.RealValue = Double.PositiveInfinity;
            this.cpNumericEditBox4.ShowUnit = true;
            this.cpNumericEditBox4.Value = null;
            this.cpNumericEditBox4.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.cpNumericEditBox4.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpNumericEditBox4.TextChanged += new System.EventHandler(this.editNXStartReference_TextChanged);
            this.cpNumericEditBox4.Leave += new System.EventHandler(this.editNXStartReference_Leave);
            // 
            // cpNumericEditBox5
            // 
            resources.ApplyResources(this.cpNumericEditBox5, "cpNumericEditBox5");
            this.cpNumericEditBox5.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpNumericEditBox5.DecimalDigits = 3;
            this.cpNumericEditBox5.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.cpNumericEditBox5.FormatString = "0.000 m";
            this.cpNumericEditBox5.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.cpNumericEditBox5.Name = "cpNumericEditBox5";
            this.cpNumericEditBox5.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.cpNumericEditBox5.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpNumericEditBox5.RealValue = Double.PositiveInfinity;
            this.cpNumericEditBox5.ShowUnit = true;
            this.cpNumericEditBox5.Value = null;
            this.cpNumericEditBox5.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.cpNumericEditBox5.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpNumericEditBox5.TextChanged += new System.EventHandler(this.editEYStartReference_TextChanged);
            this.cpNumericEditBox5.Leave += new System.EventHandler(this.editEYStartReference_Leave);
            // 
            // cpNumericEditBox6
            // 
            resources.ApplyResources(this.cpNumericEditBox6, "cpNumericEditBox6");
            this.cpNumericEditBox6.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpNumericEditBox6.DecimalDigits = 3;
            this.cpNumericEditBox6.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.cpNumericEditBox6.FormatString = "0.000 m";
            this.cpNumericEditBox6.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.cpNumericEditBox6.Name = "cpNumericEditBox6";
            this.cpNumericEditBox6.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.cpNumericEditBox6.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpNumericEditBox6.RealValue = Double.PositiveInfinity;
            this.cpNumericEditBox6.ShowUnit = true;
            this.cpNumericEditBox6.Value = null;
            this.cpNumericEditBox6.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.cpNumericEditBox6.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpNumericEditBox6.TextChanged += new System.EventHandler(this.editElevationStartReference_Leave);
            this.cpNumericEditBox6.Leave += new System.EventHandler(this.editElevationStartReference_Leave);
            // 
            // cpAngleEditBox1
            // 
            resources.ApplyResources(this.cpAngleEditBox1, "cpAngleEditBox1");
            this.cpAngleEditBox1.AngularUnit = SysaNix.AngularUnit.Degree;
            this.cpAngleEditBox1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpAngleEditBox1.Decimals = 0;
            this.cpAngleEditBox1.Name = "cpAngleEditBox1";
            this.cpAngleEditBox1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpAngleEditBox1.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.cpAngleEditBox1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpAngleEditBox1.Leave += new System.EventHandler(this.editAzimStartReference_Leave);
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.Name = "label57";
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.Name = "label58";
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.Name = "label59";
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.Name = "label60";
            // 
            // uiButton1
            // 
            resources.ApplyResources(this.uiButton1, "uiButton1");
            this.uiButton1.Icon = ((System.Drawing.Icon)(resources.GetObject("uiButton1.Icon")));
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiButton1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.uiButton1.Click += new System.EventHandler(this.buttonFindStartReeference_Click);
            // 
            // uiButton2
            // 
            resources.ApplyResources(this.uiButton2, "uiButton2");
            this.uiButton2.Icon = ((System.Drawing.Icon)(resources.GetObject("uiButton2.Icon")));
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiButton2.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.uiButton2.Click += new System.EventHandler(this.buttonFindStart_Click);
            // 
            // pageTolerances
            // 
            resources.ApplyResources(this.pageTolerances, "pageTolerances");
            this.pageTolerances.Controls.Add(this.checkABNT);
            this.pageTolerances.Controls.Add(this.labelCoordSystem);
            this.pageTolerances.Controls.Add(this.comboCoordinateSystem);
            this.pageTolerances.Controls.Add(this.uiGroupBox8);
            this.pageTolerances.Key = "PageTolerance";
            this.pageTolerances.Name = "pageTolerances";
            this.pageTolerances.TabStop = true;
            // 
            // checkABNT
            // 
            resources.ApplyResources(this.checkABNT, "checkABNT");
            this.checkABNT.BackColor = System.Drawing.Color.Transparent;
            this.checkABNT.Name = "checkABNT";
            this.checkABNT.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkABNT.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkABNT.CheckedChanged += new System.EventHandler(this.checkABNT_CheckedChanged);
            // 
            // labelCoordSystem
            // 
            resources.ApplyResources(this.labelCoordSystem, "labelCoordSystem");
            this.labelCoordSystem.BackColor = System.Drawing.Color.Transparent;
            this.labelCoordSystem.Name = "labelCoordSystem";
            // 
            // comboCoordinateSystem
            // 
            resources.ApplyResources(this.comboCoordinateSystem, "comboCoordinateSystem");
            this.comboCoordinateSystem.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboCoordinateSystem.Name = "comboCoordinateSystem";
            this.comboCoordinateSystem.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboCoordinateSystem.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboCoordinateSystem.SelectedIndexChanged += new System.EventHandler(this.comboCoordinateSystem_SelectedIndexChanged);
            this.comboCoordinateSystem.TextChanged += new System.EventHandler(this.comboCoordinateSystem_TextChanged);
            // 
            // uiGroupBox8
            // 
            resources.ApplyResources(this.uiGroupBox8, "uiGroupBox8");
            this.uiGroupBox8.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox8.Controls.Add(this.editRelativeLinear);
            this.uiGroupBox8.Controls.Add(this.editAltimetricalTolerance);
            this.uiGroupBox8.Controls.Add(this.editAngularTolerance);
            this.uiGroupBox8.Controls.Add(this.label13);
            this.uiGroupBox8.Controls.Add(this.lblTolUnit);
            this.uiGroupBox8.Controls.Add(this.label15);
            this.uiGroupBox8.Controls.Add(this.label16);
            this.uiGroupBox8.Controls.Add(this.label17);
            this.uiGroupBox8.Controls.Add(this.label18);
            this.uiGroupBox8.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox8.Name = "uiGroupBox8";
            this.uiGroupBox8.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox8.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // editRelativeLinear
            // 
            resources.ApplyResources(this.editRelativeLinear, "editRelativeLinear");
            this.editRelativeLinear.DecimalDigits = 3;
            this.editRelativeLinear.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editRelativeLinear.FormatString = "0.000 m";
            this.editRelativeLinear.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editRelativeLinear.Name = "editRelativeLinear";
            this.editRelativeLinear.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editRelativeLinear.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editRelativeLinear.RealValue = Double.PositiveInfinity;
            this.editRelativeLinear.ShowUnit = true;
            this.editRelativeLinear.Value = null;
            this.editRelativeLinear.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editRelativeLinear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRelativeLinear.TextChanged += new System.EventHandler(this.editRelativeLinear_TextChanged);
            // 
            // editAltimetricalTolerance
            // 
            resources.ApplyResources(this.editAltimetricalTolerance, "editAltimetricalTolerance");
            this.editAltimetricalTolerance.DecimalDigits = 3;
            this.editAltimetricalTolerance.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editAltimetricalTolerance.FormatString = "0.000";
            this.editAltimetricalTolerance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editAltimetricalTolerance.Name = "editAltimetricalTolerance";
            this.editAltimetricalTolerance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editAltimetricalTolerance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editAltimetricalTolerance.RealValue = Double.PositiveInfinity;
            this.editAltimetricalTolerance.ShowUnit = true;
            this.editAltimetricalTolerance.Value = null;
            this.editAltimetricalTolerance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editAltimetricalTolerance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAltimetricalTolerance.TextChanged += new System.EventHandler(this.editAltimetricalTolerance_TextChanged);
            // 
            // editAngularTolerance
            // 
            resources.ApplyResources(this.editAngularTolerance, "editAngularTolerance");
            this.editAngularTolerance.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAngularTolerance.Decimals = 0;
            this.editAngularTolerance.Name = "editAngularTolerance";
            this.editAngularTolerance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editAngularTolerance.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editAngularTolerance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAngularTolerance.TextChanged += new System.EventHandler(this.editAngularTolerance_TextChanged);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // lblTolUnit
            // 
            resources.ApplyResources(this.lblTolUnit, "lblTolUnit");
            this.lblTolUnit.Name = "lblTolUnit";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // pageABNT
            // 
            resources.ApplyResources(this.pageABNT, "pageABNT");
            this.pageABNT.Controls.Add(this.uiGroupBox7);
            this.pageABNT.Controls.Add(this.uiGroupBox2);
            this.pageABNT.Key = "PageABNT";
            this.pageABNT.Name = "pageABNT";
            this.pageABNT.TabStop = true;
            // 
            // uiGroupBox7
            // 
            resources.ApplyResources(this.uiGroupBox7, "uiGroupBox7");
            this.uiGroupBox7.Controls.Add(this.comboClass);
            this.uiGroupBox7.Controls.Add(this.editReferenceElevation);
            this.uiGroupBox7.Controls.Add(this.labelClass);
            this.uiGroupBox7.Controls.Add(this.comboType);
            this.uiGroupBox7.Controls.Add(this.labelReferenceElevation);
            this.uiGroupBox7.Controls.Add(this.labelType);
            this.uiGroupBox7.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox7.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox7.Name = "uiGroupBox7";
            this.uiGroupBox7.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox7.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // comboClass
            // 
            resources.ApplyResources(this.comboClass, "comboClass");
            this.comboClass.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboClass.Name = "comboClass";
            this.comboClass.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboClass.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboClass.SelectedIndexChanged += new System.EventHandler(this.comboClass_SelectedIndexChanged);
            // 
            // editReferenceElevation
            // 
            resources.ApplyResources(this.editReferenceElevation, "editReferenceElevation");
            this.editReferenceElevation.DecimalDigits = 3;
            this.editReferenceElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editReferenceElevation.FormatString = "0.000 m";
            this.editReferenceElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editReferenceElevation.Name = "editReferenceElevation";
            this.editReferenceElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editReferenceElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editReferenceElevation.RealValue = Double.PositiveInfinity;
            this.editReferenceElevation.ShowUnit = true;
            this.editReferenceElevation.Value = null;
            this.editReferenceElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editReferenceElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editReferenceElevation.TextChanged += new System.EventHandler(this.editReferenceElevation_TextChanged);
            // 
            // labelClass
            // 
            resources.ApplyResources(this.labelClass, "labelClass");
            this.labelClass.BackColor = System.Drawing.Color.Transparent;
            this.labelClass.Name = "labelClass";
            // 
            // comboType
            // 
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // labelReferenceElevation
            // 
            resources.ApplyResources(this.labelReferenceElevation, "labelReferenceElevation");
            this.labelReferenceElevation.BackColor = System.Drawing.Color.Transparent;
            this.labelReferenceElevation.Name = "labelReferenceElevation";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.BackColor = System.Drawing.Color.Transparent;
            this.labelType.Name = "labelType";
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.lblBUnit);
            this.uiGroupBox2.Controls.Add(this.lblAUnit);
            this.uiGroupBox2.Controls.Add(this.label19);
            this.uiGroupBox2.Controls.Add(this.label20);
            this.uiGroupBox2.Controls.Add(this.label21);
            this.uiGroupBox2.Controls.Add(this.label22);
            this.uiGroupBox2.Controls.Add(this.label23);
            this.uiGroupBox2.Controls.Add(this.label24);
            this.uiGroupBox2.Controls.Add(this.label25);
            this.uiGroupBox2.Controls.Add(this.label26);
            this.uiGroupBox2.Controls.Add(this.label27);
            this.uiGroupBox2.Controls.Add(this.label28);
            this.uiGroupBox2.Controls.Add(this.editCoefficienta);
            this.uiGroupBox2.Controls.Add(this.editCoefficientb);
            this.uiGroupBox2.Controls.Add(this.editCoefficientc);
            this.uiGroupBox2.Controls.Add(this.editCoefficientd);
            this.uiGroupBox2.Controls.Add(this.editCoefficiente);
            this.uiGroupBox2.Controls.Add(this.editCoefficientf);
            this.uiGroupBox2.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox2.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // lblBUnit
            // 
            resources.ApplyResources(this.lblBUnit, "lblBUnit");
            this.lblBUnit.Name = "lblBUnit";
            // 
            // lblAUnit
            // 
            resources.ApplyResources(this.lblAUnit, "lblAUnit");
            this.lblAUnit.Name = "lblAUnit";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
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
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // editCoefficienta
            // 
            resources.ApplyResources(this.editCoefficienta, "editCoefficienta");
            this.editCoefficienta.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCoefficienta.Decimals = 0;
            this.editCoefficienta.Name = "editCoefficienta";
            this.editCoefficienta.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCoefficienta.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editCoefficienta.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCoefficienta.TextChanged += new System.EventHandler(this.editCoefficienta_TextChanged);
            // 
            // editCoefficientb
            // 
            resources.ApplyResources(this.editCoefficientb, "editCoefficientb");
            this.editCoefficientb.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCoefficientb.Decimals = 0;
            this.editCoefficientb.Name = "editCoefficientb";
            this.editCoefficientb.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCoefficientb.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editCoefficientb.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCoefficientb.TextChanged += new System.EventHandler(this.editCoefficientb_TextChanged);
            // 
            // editCoefficientc
            // 
            resources.ApplyResources(this.editCoefficientc, "editCoefficientc");
            this.editCoefficientc.DecimalDigits = 3;
            this.editCoefficientc.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editCoefficientc.FormatString = "0.000 m";
            this.editCoefficientc.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editCoefficientc.Name = "editCoefficientc";
            this.editCoefficientc.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editCoefficientc.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCoefficientc.RealValue = Double.PositiveInfinity;
            this.editCoefficientc.ShowUnit = true;
            this.editCoefficientc.Value = null;
            this.editCoefficientc.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editCoefficientc.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCoefficientc.TextChanged += new System.EventHandler(this.editCoefficientc_TextChanged);
            // 
            // editCoefficientd
            // 
            resources.ApplyResources(this.editCoefficientd, "editCoefficientd");
            this.editCoefficientd.DecimalDigits = 3;
            this.editCoefficientd.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editCoefficientd.FormatString = "0.000 m";
            this.editCoefficientd.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editCoefficientd.Name = "editCoefficientd";
            this.editCoefficientd.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editCoefficientd.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCoefficientd.RealValue = Double.PositiveInfinity;
            this.editCoefficientd.ShowUnit = true;
            this.editCoefficientd.Value = null;
            this.editCoefficientd.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editCoefficientd.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCoefficientd.TextChanged += new System.EventHandler(this.editCoefficientd_TextChanged);
            // 
            // editCoefficiente
            // 
            resources.ApplyResources(this.editCoefficiente, "editCoefficiente");
            this.editCoefficiente.DecimalDigits = 3;
            this.editCoefficiente.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editCoefficiente.FormatString = "0.000 m";
            this.editCoefficiente.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editCoefficiente.Name = "editCoefficiente";
            this.editCoefficiente.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editCoefficiente.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCoefficiente.RealValue = Double.PositiveInfinity;
            this.editCoefficiente.ShowUnit = true;
            this.editCoefficiente.Value = null;
            this.editCoefficiente.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editCoefficiente.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCoefficiente.TextChanged += new System.EventHandler(this.editCoefficiente_TextChanged);
            // 
            // editCoefficientf
            // 
            resources.ApplyResources(this.editCoefficientf, "editCoefficientf");
            this.editCoefficientf.DecimalDigits = 3;
            this.editCoefficientf.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editCoefficientf.FormatString = "0.000 m";
            this.editCoefficientf.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editCoefficientf.Name = "editCoefficientf";
            this.editCoefficientf.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editCoefficientf.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCoefficientf.RealValue = Double.PositiveInfinity;
            this.editCoefficientf.ShowUnit = true;
            this.editCoefficientf.Value = null;
            this.editCoefficientf.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editCoefficientf.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCoefficientf.TextChanged += new System.EventHandler(this.editCoefficientf_TextChanged);
            // 
            // pageDatum
            // 
            resources.ApplyResources(this.pageDatum, "pageDatum");
            this.pageDatum.Controls.Add(this.uiGroupBox9);
            this.pageDatum.Key = "PageDatum";
            this.pageDatum.Name = "pageDatum";
            this.pageDatum.TabStop = true;
            // 
            // uiGroupBox9
            // 
            resources.ApplyResources(this.uiGroupBox9, "uiGroupBox9");
            this.uiGroupBox9.Controls.Add(this.labelDatum);
            this.uiGroupBox9.Controls.Add(this.comboEWHemisphere);
            this.uiGroupBox9.Controls.Add(this.comboDatum);
            this.uiGroupBox9.Controls.Add(this.editCentralMeridian);
            this.uiGroupBox9.Controls.Add(this.label1);
            this.uiGroupBox9.Controls.Add(this.lebelHemisphere);
            this.uiGroupBox9.Controls.Add(this.comboHemisphere);
            this.uiGroupBox9.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox9.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox9.Name = "uiGroupBox9";
            this.uiGroupBox9.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox9.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // labelDatum
            // 
            resources.ApplyResources(this.labelDatum, "labelDatum");
            this.labelDatum.BackColor = System.Drawing.Color.Transparent;
            this.labelDatum.Name = "labelDatum";
            // 
            // comboEWHemisphere
            // 
            resources.ApplyResources(this.comboEWHemisphere, "comboEWHemisphere");
            this.comboEWHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboEWHemisphere.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboEWHemisphere.Name = "comboEWHemisphere";
            this.comboEWHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboEWHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboEWHemisphere.SelectedIndexChanged += new System.EventHandler(this.comboEWHemisphere_SelectedIndexChanged);
            // 
            // comboDatum
            // 
            resources.ApplyResources(this.comboDatum, "comboDatum");
            this.comboDatum.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboDatum.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboDatum.Name = "comboDatum";
            this.comboDatum.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboDatum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboDatum.SelectedIndexChanged += new System.EventHandler(this.comboDatum_SelectedIndexChanged);
            // 
            // editCentralMeridian
            // 
            resources.ApplyResources(this.editCentralMeridian, "editCentralMeridian");
            this.editCentralMeridian.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCentralMeridian.Decimals = 0;
            this.editCentralMeridian.Name = "editCentralMeridian";
            this.editCentralMeridian.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCentralMeridian.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.editCentralMeridian.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCentralMeridian.TextChanged += new System.EventHandler(this.editCentralMeridian_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // lebelHemisphere
            // 
            resources.ApplyResources(this.lebelHemisphere, "lebelHemisphere");
            this.lebelHemisphere.BackColor = System.Drawing.Color.Transparent;
            this.lebelHemisphere.Name = "lebelHemisphere";
            // 
            // comboHemisphere
            // 
            resources.ApplyResources(this.comboHemisphere, "comboHemisphere");
            this.comboHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboHemisphere.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboHemisphere.Name = "comboHemisphere";
            this.comboHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboHemisphere.SelectedIndexChanged += new System.EventHandler(this.comboHemisphere_SelectedIndexChanged);
            // 
            // pageMethod
            // 
            resources.ApplyResources(this.pageMethod, "pageMethod");
            this.pageMethod.Controls.Add(this.uiGroupBox6);
            this.pageMethod.Controls.Add(this.groupCriteria);
            this.pageMethod.Controls.Add(this.groupEquipment);
            this.pageMethod.Key = "PageMethod";
            this.pageMethod.Name = "pageMethod";
            this.pageMethod.TabStop = true;
            // 
            // uiGroupBox6
            // 
            resources.ApplyResources(this.uiGroupBox6, "uiGroupBox6");
            this.uiGroupBox6.Controls.Add(this.radioLeastSquare);
            this.uiGroupBox6.Controls.Add(this.radioCoventional);
            this.uiGroupBox6.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox6.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox6.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // radioLeastSquare
            // 
            resources.ApplyResources(this.radioLeastSquare, "radioLeastSquare");
            this.radioLeastSquare.Name = "radioLeastSquare";
            this.radioLeastSquare.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.radioLeastSquare.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioLeastSquare.CheckedChanged += new System.EventHandler(this.radioLeastSquare_CheckedChanged);
            // 
            // radioCoventional
            // 
            resources.ApplyResources(this.radioCoventional, "radioCoventional");
            this.radioCoventional.Checked = true;
            this.radioCoventional.Name = "radioCoventional";
            this.radioCoventional.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.radioCoventional.TabStop = true;
            this.radioCoventional.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioCoventional.CheckedChanged += new System.EventHandler(this.radioCoventional_CheckedChanged);
            // 
            // groupCriteria
            // 
            resources.ApplyResources(this.groupCriteria, "groupCriteria");
            this.groupCriteria.BackColor = System.Drawing.Color.Transparent;
            this.groupCriteria.Controls.Add(this.lblTimes);
            this.groupCriteria.Controls.Add(this.lblMaxIteraion);
            this.groupCriteria.Controls.Add(this.lblStops);
            this.groupCriteria.Controls.Add(this.editMaximumIteration);
            this.groupCriteria.Controls.Add(this.editMinorCorrection);
            this.groupCriteria.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.groupCriteria.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.groupCriteria.Name = "groupCriteria";
            this.groupCriteria.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupCriteria.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // lblTimes
            // 
            resources.ApplyResources(this.lblTimes, "lblTimes");
            this.lblTimes.Name = "lblTimes";
            // 
            // lblMaxIteraion
            // 
            resources.ApplyResources(this.lblMaxIteraion, "lblMaxIteraion");
            this.lblMaxIteraion.Name = "lblMaxIteraion";
            // 
            // lblStops
            // 
            resources.ApplyResources(this.lblStops, "lblStops");
            this.lblStops.Name = "lblStops";
            // 
            // editMaximumIteration
            // 
            resources.ApplyResources(this.editMaximumIteration, "editMaximumIteration");
            this.editMaximumIteration.DecimalDigits = 0;
            this.editMaximumIteration.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editMaximumIteration.FormatString = "0";
            this.editMaximumIteration.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMaximumIteration.Name = "editMaximumIteration";
            this.editMaximumIteration.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editMaximumIteration.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editMaximumIteration.RealValue = 20D;
            this.editMaximumIteration.ShowUnit = false;
            this.editMaximumIteration.Value = 20D;
            this.editMaximumIteration.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMaximumIteration.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editMaximumIteration.TextChanged += new System.EventHandler(this.editMaximumIteration_TextChanged);
            // 
            // editMinorCorrection
            // 
            resources.ApplyResources(this.editMinorCorrection, "editMinorCorrection");
            this.editMinorCorrection.DecimalDigits = 9;
            this.editMinorCorrection.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editMinorCorrection.FormatString = "0.000000000";
            this.editMinorCorrection.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMinorCorrection.Name = "editMinorCorrection";
            this.editMinorCorrection.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editMinorCorrection.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editMinorCorrection.RealValue = 1E-05D;
            this.editMinorCorrection.ShowUnit = false;
            this.editMinorCorrection.Value = 1E-05D;
            this.editMinorCorrection.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMinorCorrection.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editMinorCorrection.TextChanged += new System.EventHandler(this.editMinorCorrection_TextChanged);
            // 
            // groupEquipment
            // 
            resources.ApplyResources(this.groupEquipment, "groupEquipment");
            this.groupEquipment.BackColor = System.Drawing.Color.Transparent;
            this.groupEquipment.Controls.Add(this.editNumberRepetitionSE);
            this.groupEquipment.Controls.Add(this.lblRepetitionNumber);
            this.groupEquipment.Controls.Add(this.checkEquipSE);
            this.groupEquipment.Controls.Add(this.lblPpm);
            this.groupEquipment.Controls.Add(this.lblMm);
            this.groupEquipment.Controls.Add(this.lblDistance);
            this.groupEquipment.Controls.Add(this.lblVertAngUnit);
            this.groupEquipment.Controls.Add(this.lblHorizAngleUnit);
            this.groupEquipment.Controls.Add(this.lblVertAng);
            this.groupEquipment.Controls.Add(this.lblHorizAng);
            this.groupEquipment.Controls.Add(this.editPpmSE);
            this.groupEquipment.Controls.Add(this.editMmSE);
            this.groupEquipment.Controls.Add(this.editVertAngleSE);
            this.groupEquipment.Controls.Add(this.editHorizAngleSE);
            this.groupEquipment.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.groupEquipment.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.groupEquipment.Name = "groupEquipment";
            this.groupEquipment.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupEquipment.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editNumberRepetitionSE
            // 
            resources.ApplyResources(this.editNumberRepetitionSE, "editNumberRepetitionSE");
            this.editNumberRepetitionSE.DecimalDigits = 3;
            this.editNumberRepetitionSE.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editNumberRepetitionSE.FormatString = "0";
            this.editNumberRepetitionSE.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNumberRepetitionSE.Name = "editNumberRepetitionSE";
            this.editNumberRepetitionSE.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editNumberRepetitionSE.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNumberRepetitionSE.RealValue = Double.PositiveInfinity;
            this.editNumberRepetitionSE.ShowUnit = false;
            this.editNumberRepetitionSE.Value = null;
            this.editNumberRepetitionSE.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNumberRepetitionSE.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editNumberRepetitionSE.TextChanged += new System.EventHandler(this.editNumberRepetitionSE_TextChanged);
            // 
            // lblRepetitionNumber
            // 
            resources.ApplyResources(this.lblRepetitionNumber, "lblRepetitionNumber");
            this.lblRepetitionNumber.Name = "lblRepetitionNumber";
            // 
            // checkEquipSE
            // 
            resources.ApplyResources(this.checkEquipSE, "checkEquipSE");
            this.checkEquipSE.Name = "checkEquipSE";
            this.checkEquipSE.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkEquipSE.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkEquipSE.CheckedChanged += new System.EventHandler(this.checkEquipSE_CheckedChanged);
            // 
            // lblPpm
            // 
            resources.ApplyResources(this.lblPpm, "lblPpm");
            this.lblPpm.Name = "lblPpm";
            // 
            // lblMm
            // 
            resources.ApplyResources(this.lblMm, "lblMm");
            this.lblMm.Name = "lblMm";
            // 
            // lblDistance
            // 
            resources.ApplyResources(this.lblDistance, "lblDistance");
            this.lblDistance.Name = "lblDistance";
            // 
            // lblVertAngUnit
            // 
            resources.ApplyResources(this.lblVertAngUnit, "lblVertAngUnit");
            this.lblVertAngUnit.Name = "lblVertAngUnit";
            // 
            // lblHorizAngleUnit
            // 
            resources.ApplyResources(this.lblHorizAngleUnit, "lblHorizAngleUnit");
            this.lblHorizAngleUnit.Name = "lblHorizAngleUnit";
            // 
            // lblVertAng
            // 
            resources.ApplyResources(this.lblVertAng, "lblVertAng");
            this.lblVertAng.Name = "lblVertAng";
            // 
            // lblHorizAng
            // 
            resources.ApplyResources(this.lblHorizAng, "lblHorizAng");
            this.lblHorizAng.Name = "lblHorizAng";
            // 
            // editPpmSE
            // 
            resources.ApplyResources(this.editPpmSE, "editPpmSE");
            this.editPpmSE.DecimalDigits = 3;
            this.editPpmSE.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editPpmSE.FormatString = "0";
            this.editPpmSE.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPpmSE.Name = "editPpmSE";
            this.editPpmSE.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editPpmSE.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editPpmSE.RealValue = Double.PositiveInfinity;
            this.editPpmSE.ShowUnit = false;
            this.editPpmSE.Value = null;
            this.editPpmSE.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPpmSE.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editPpmSE.TextChanged += new System.EventHandler(this.editPpmSE_TextChanged);
            // 
            // editMmSE
            // 
            resources.ApplyResources(this.editMmSE, "editMmSE");
            this.editMmSE.DecimalDigits = 3;
            this.editMmSE.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editMmSE.FormatString = "0";
            this.editMmSE.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMmSE.Name = "editMmSE";
            this.editMmSE.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editMmSE.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editMmSE.RealValue = Double.PositiveInfinity;
            this.editMmSE.ShowUnit = false;
            this.editMmSE.Value = null;
            this.editMmSE.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMmSE.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editMmSE.TextChanged += new System.EventHandler(this.editMmSE_TextChanged);
            // 
            // editVertAngleSE
            // 
            resources.ApplyResources(this.editVertAngleSE, "editVertAngleSE");
            this.editVertAngleSE.DecimalDigits = 3;
            this.editVertAngleSE.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editVertAngleSE.FormatString = "0.00";
            this.editVertAngleSE.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editVertAngleSE.Name = "editVertAngleSE";
            this.editVertAngleSE.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editVertAngleSE.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editVertAngleSE.RealValue = Double.PositiveInfinity;
            this.editVertAngleSE.ShowUnit = false;
            this.editVertAngleSE.Value = null;
            this.editVertAngleSE.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editVertAngleSE.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editVertAngleSE.TextChanged += new System.EventHandler(this.editVertAngleSE_TextChanged);
            // 
            // editHorizAngleSE
            // 
            resources.ApplyResources(this.editHorizAngleSE, "editHorizAngleSE");
            this.editHorizAngleSE.DecimalDigits = 3;
            this.editHorizAngleSE.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editHorizAngleSE.FormatString = "0.00";
            this.editHorizAngleSE.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editHorizAngleSE.Name = "editHorizAngleSE";
            this.editHorizAngleSE.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editHorizAngleSE.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editHorizAngleSE.RealValue = Double.PositiveInfinity;
            this.editHorizAngleSE.ShowUnit = false;
            this.editHorizAngleSE.Value = null;
            this.editHorizAngleSE.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editHorizAngleSE.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editHorizAngleSE.TextChanged += new System.EventHandler(this.editHorizAngleSE_TextChanged);
            // 
            // pageAltimetricalError
            // 
            resources.ApplyResources(this.pageAltimetricalError, "pageAltimetricalError");
            this.pageAltimetricalError.Controls.Add(this.groupElevationClosure);
            this.pageAltimetricalError.Controls.Add(this.groupAngularClosure);
            this.pageAltimetricalError.Key = "PageAltError";
            this.pageAltimetricalError.Name = "pageAltimetricalError";
            this.pageAltimetricalError.TabStop = true;
            // 
            // groupElevationClosure
            // 
            resources.ApplyResources(this.groupElevationClosure, "groupElevationClosure");
            this.groupElevationClosure.BackColor = System.Drawing.Color.Transparent;
            this.groupElevationClosure.Controls.Add(this.checkDistributeAltimetrical);
            this.groupElevationClosure.Controls.Add(this.labelTextElevationError);
            this.groupElevationClosure.Controls.Add(this.labelTextElevationTolerance);
            this.groupElevationClosure.Controls.Add(this.lblAltimetricalMisclosure);
            this.groupElevationClosure.Controls.Add(this.lblAltimetricalTolerance);
            this.groupElevationClosure.Controls.Add(this.lblAltimetricalNotification);
            this.groupElevationClosure.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.groupElevationClosure.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.groupElevationClosure.Name = "groupElevationClosure";
            this.groupElevationClosure.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupElevationClosure.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // checkDistributeAltimetrical
            // 
            resources.ApplyResources(this.checkDistributeAltimetrical, "checkDistributeAltimetrical");
            this.checkDistributeAltimetrical.BackColor = System.Drawing.Color.Transparent;
            this.checkDistributeAltimetrical.Name = "checkDistributeAltimetrical";
            this.checkDistributeAltimetrical.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkDistributeAltimetrical.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelTextElevationError
            // 
            resources.ApplyResources(this.labelTextElevationError, "labelTextElevationError");
            this.labelTextElevationError.BackColor = System.Drawing.Color.Transparent;
            this.labelTextElevationError.Name = "labelTextElevationError";
            // 
            // labelTextElevationTolerance
            // 
            resources.ApplyResources(this.labelTextElevationTolerance, "labelTextElevationTolerance");
            this.labelTextElevationTolerance.BackColor = System.Drawing.Color.Transparent;
            this.labelTextElevationTolerance.Name = "labelTextElevationTolerance";
            // 
            // lblAltimetricalMisclosure
            // 
            resources.ApplyResources(this.lblAltimetricalMisclosure, "lblAltimetricalMisclosure");
            this.lblAltimetricalMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblAltimetricalMisclosure.Name = "lblAltimetricalMisclosure";
            // 
            // lblAltimetricalTolerance
            // 
            resources.ApplyResources(this.lblAltimetricalTolerance, "lblAltimetricalTolerance");
            this.lblAltimetricalTolerance.BackColor = System.Drawing.Color.Transparent;
            this.lblAltimetricalTolerance.Name = "lblAltimetricalTolerance";
            // 
            // lblAltimetricalNotification
            // 
            resources.ApplyResources(this.lblAltimetricalNotification, "lblAltimetricalNotification");
            this.lblAltimetricalNotification.BackColor = System.Drawing.Color.Transparent;
            this.lblAltimetricalNotification.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAltimetricalNotification.Name = "lblAltimetricalNotification";
            // 
            // groupAngularClosure
            // 
            resources.ApplyResources(this.groupAngularClosure, "groupAngularClosure");
            this.groupAngularClosure.BackColor = System.Drawing.Color.Transparent;
            this.groupAngularClosure.Controls.Add(this.checkDistributeAngular);
            this.groupAngularClosure.Controls.Add(this.labelTextAngularError);
            this.groupAngularClosure.Controls.Add(this.labelTextAngularTolerance);
            this.groupAngularClosure.Controls.Add(this.lblAngularMisclosure);
            this.groupAngularClosure.Controls.Add(this.lblAngularTolerance);
            this.groupAngularClosure.Controls.Add(this.lblAngleNotification);
            this.groupAngularClosure.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.groupAngularClosure.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.groupAngularClosure.Name = "groupAngularClosure";
            this.groupAngularClosure.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupAngularClosure.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // checkDistributeAngular
            // 
            resources.ApplyResources(this.checkDistributeAngular, "checkDistributeAngular");
            this.checkDistributeAngular.BackColor = System.Drawing.Color.Transparent;
            this.checkDistributeAngular.Name = "checkDistributeAngular";
            this.checkDistributeAngular.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkDistributeAngular.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelTextAngularError
            // 
            resources.ApplyResources(this.labelTextAngularError, "labelTextAngularError");
            this.labelTextAngularError.BackColor = System.Drawing.Color.Transparent;
            this.labelTextAngularError.Name = "labelTextAngularError";
            // 
            // labelTextAngularTolerance
            // 
            resources.ApplyResources(this.labelTextAngularTolerance, "labelTextAngularTolerance");
            this.labelTextAngularTolerance.BackColor = System.Drawing.Color.Transparent;
            this.labelTextAngularTolerance.Name = "labelTextAngularTolerance";
            // 
            // lblAngularMisclosure
            // 
            resources.ApplyResources(this.lblAngularMisclosure, "lblAngularMisclosure");
            this.lblAngularMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblAngularMisclosure.Name = "lblAngularMisclosure";
            // 
            // lblAngularTolerance
            // 
            resources.ApplyResources(this.lblAngularTolerance, "lblAngularTolerance");
            this.lblAngularTolerance.BackColor = System.Drawing.Color.Transparent;
            this.lblAngularTolerance.Name = "lblAngularTolerance";
            // 
            // lblAngleNotification
            // 
            resources.ApplyResources(this.lblAngleNotification, "lblAngleNotification");
            this.lblAngleNotification.BackColor = System.Drawing.Color.Transparent;
            this.lblAngleNotification.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAngleNotification.Name = "lblAngleNotification";
            // 
            // pageLinearError
            // 
            resources.ApplyResources(this.pageLinearError, "pageLinearError");
            this.pageLinearError.Controls.Add(this.groupLinearClosure);
            this.pageLinearError.Key = "pageLinearError";
            this.pageLinearError.Name = "pageLinearError";
            this.pageLinearError.TabStop = true;
            // 
            // groupLinearClosure
            // 
            resources.ApplyResources(this.groupLinearClosure, "groupLinearClosure");
            this.groupLinearClosure.BackColor = System.Drawing.Color.Transparent;
            this.groupLinearClosure.Controls.Add(this.labelTextErrorTotal);
            this.groupLinearClosure.Controls.Add(this.lblLinearMisclosure);
            this.groupLinearClosure.Controls.Add(this.labelTextErrorY);
            this.groupLinearClosure.Controls.Add(this.lblYMisclosure);
            this.groupLinearClosure.Controls.Add(this.labelTextErrorX);
            this.groupLinearClosure.Controls.Add(this.lblXMisclosure);
            this.groupLinearClosure.Controls.Add(this.checkDistributeLinear);
            this.groupLinearClosure.Controls.Add(this.labelTextRelativeError);
            this.groupLinearClosure.Controls.Add(this.labelTextLinearTolerance);
            this.groupLinearClosure.Controls.Add(this.lblRelativeMisclosure);
            this.groupLinearClosure.Controls.Add(this.lblLinearTolerance);
            this.groupLinearClosure.Controls.Add(this.lblLinearNotification);
            this.groupLinearClosure.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.groupLinearClosure.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.groupLinearClosure.Name = "groupLinearClosure";
            this.groupLinearClosure.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupLinearClosure.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // labelTextErrorTotal
            // 
            resources.ApplyResources(this.labelTextErrorTotal, "labelTextErrorTotal");
            this.labelTextErrorTotal.BackColor = System.Drawing.Color.Transparent;
            this.labelTextErrorTotal.Name = "labelTextErrorTotal";
            // 
            // lblLinearMisclosure
            // 
            resources.ApplyResources(this.lblLinearMisclosure, "lblLinearMisclosure");
            this.lblLinearMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblLinearMisclosure.Name = "lblLinearMisclosure";
            // 
            // labelTextErrorY
            // 
            resources.ApplyResources(this.labelTextErrorY, "labelTextErrorY");
            this.labelTextErrorY.BackColor = System.Drawing.Color.Transparent;
            this.labelTextErrorY.Name = "labelTextErrorY";
            // 
            // lblYMisclosure
            // 
            resources.ApplyResources(this.lblYMisclosure, "lblYMisclosure");
            this.lblYMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblYMisclosure.Name = "lblYMisclosure";
            // 
            // labelTextErrorX
            // 
            resources.ApplyResources(this.labelTextErrorX, "labelTextErrorX");
            this.labelTextErrorX.BackColor = System.Drawing.Color.Transparent;
            this.labelTextErrorX.Name = "labelTextErrorX";
            // 
            // lblXMisclosure
            // 
            resources.ApplyResources(this.lblXMisclosure, "lblXMisclosure");
            this.lblXMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblXMisclosure.Name = "lblXMisclosure";
            // 
            // checkDistributeLinear
            // 
            resources.ApplyResources(this.checkDistributeLinear, "checkDistributeLinear");
            this.checkDistributeLinear.BackColor = System.Drawing.Color.Transparent;
            this.checkDistributeLinear.Name = "checkDistributeLinear";
            this.checkDistributeLinear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkDistributeLinear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkDistributeLinear.CheckedChanged += new System.EventHandler(this.checkDistributeLinear_CheckedChanged);
            // 
            // labelTextRelativeError
            // 
            resources.ApplyResources(this.labelTextRelativeError, "labelTextRelativeError");
            this.labelTextRelativeError.BackColor = System.Drawing.Color.Transparent;
            this.labelTextRelativeError.Name = "labelTextRelativeError";
            // 
            // labelTextLinearTolerance
            // 
            resources.ApplyResources(this.labelTextLinearTolerance, "labelTextLinearTolerance");
            this.labelTextLinearTolerance.BackColor = System.Drawing.Color.Transparent;
            this.labelTextLinearTolerance.Name = "labelTextLinearTolerance";
            // 
            // lblRelativeMisclosure
            // 
            resources.ApplyResources(this.lblRelativeMisclosure, "lblRelativeMisclosure");
            this.lblRelativeMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblRelativeMisclosure.Name = "lblRelativeMisclosure";
            // 
            // lblLinearTolerance
            // 
            resources.ApplyResources(this.lblLinearTolerance, "lblLinearTolerance");
            this.lblLinearTolerance.BackColor = System.Drawing.Color.Transparent;
            this.lblLinearTolerance.Name = "lblLinearTolerance";
            // 
            // lblLinearNotification
            // 
            resources.ApplyResources(this.lblLinearNotification, "lblLinearNotification");
            this.lblLinearNotification.BackColor = System.Drawing.Color.Transparent;
            this.lblLinearNotification.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblLinearNotification.Name = "lblLinearNotification";
            // 
            // pageABNTError
            // 
            resources.ApplyResources(this.pageABNTError, "pageABNTError");
            this.pageABNTError.Controls.Add(this.uiGroupBox4);
            this.pageABNTError.Key = "PageABNTError";
            this.pageABNTError.Name = "pageABNTError";
            this.pageABNTError.TabStop = true;
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox4.Controls.Add(this.label34);
            this.uiGroupBox4.Controls.Add(this.lblTransversalTolerance);
            this.uiGroupBox4.Controls.Add(this.label32);
            this.uiGroupBox4.Controls.Add(this.lblLongitudinalTolerance);
            this.uiGroupBox4.Controls.Add(this.label31);
            this.uiGroupBox4.Controls.Add(this.label30);
            this.uiGroupBox4.Controls.Add(this.LongTransNotification);
            this.uiGroupBox4.Controls.Add(this.lblLongitudinalMisclosure);
            this.uiGroupBox4.Controls.Add(this.lblTransversalMisclosure);
            this.uiGroupBox4.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.BackColor = System.Drawing.Color.Transparent;
            this.label34.Name = "label34";
            // 
            // lblTransversalTolerance
            // 
            resources.ApplyResources(this.lblTransversalTolerance, "lblTransversalTolerance");
            this.lblTransversalTolerance.BackColor = System.Drawing.Color.Transparent;
            this.lblTransversalTolerance.Name = "lblTransversalTolerance";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.BackColor = System.Drawing.Color.Transparent;
            this.label32.Name = "label32";
            // 
            // lblLongitudinalTolerance
            // 
            resources.ApplyResources(this.lblLongitudinalTolerance, "lblLongitudinalTolerance");
            this.lblLongitudinalTolerance.BackColor = System.Drawing.Color.Transparent;
            this.lblLongitudinalTolerance.Name = "lblLongitudinalTolerance";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Name = "label31";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.BackColor = System.Drawing.Color.Transparent;
            this.label30.Name = "label30";
            // 
            // LongTransNotification
            // 
            resources.ApplyResources(this.LongTransNotification, "LongTransNotification");
            this.LongTransNotification.BackColor = System.Drawing.Color.Transparent;
            this.LongTransNotification.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LongTransNotification.Name = "LongTransNotification";
            // 
            // lblLongitudinalMisclosure
            // 
            resources.ApplyResources(this.lblLongitudinalMisclosure, "lblLongitudinalMisclosure");
            this.lblLongitudinalMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblLongitudinalMisclosure.Name = "lblLongitudinalMisclosure";
            // 
            // lblTransversalMisclosure
            // 
            resources.ApplyResources(this.lblTransversalMisclosure, "lblTransversalMisclosure");
            this.lblTransversalMisclosure.BackColor = System.Drawing.Color.Transparent;
            this.lblTransversalMisclosure.Name = "lblTransversalMisclosure";
            // 
            // pageErrors
            // 
            resources.ApplyResources(this.pageErrors, "pageErrors");
            this.pageErrors.Controls.Add(this.gridResultsAdjusted);
            this.pageErrors.Controls.Add(this.gridAreaPerimeterAdjusted);
            this.pageErrors.Key = "PageErrors";
            this.pageErrors.Name = "pageErrors";
            this.pageErrors.TabStop = true;
            // 
            // gridResultsAdjusted
            // 
            resources.ApplyResources(this.gridResultsAdjusted, "gridResultsAdjusted");
            this.gridResultsAdjusted.AllowColumnDrag = false;
            this.gridResultsAdjusted.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridResultsAdjusted.AlternatingColors = true;
            this.gridResultsAdjusted.AutomaticSort = false;
            this.gridResultsAdjusted.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.gridResultsAdjusted.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridResultsAdjusted.ConfigName = null;
            resources.ApplyResources(gridResultsAdjusted_DesignTimeLayout, "gridResultsAdjusted_DesignTimeLayout");
            this.gridResultsAdjusted.DesignTimeLayout = gridResultsAdjusted_DesignTimeLayout;
            this.gridResultsAdjusted.GroupByBoxVisible = false;
            this.gridResultsAdjusted.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridResultsAdjusted.Name = "gridResultsAdjusted";
            this.gridResultsAdjusted.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridResultsAdjusted.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridResultsAdjusted.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridResultsAdjusted.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridResultsAdjusted.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // gridAreaPerimeterAdjusted
            // 
            resources.ApplyResources(this.gridAreaPerimeterAdjusted, "gridAreaPerimeterAdjusted");
            this.gridAreaPerimeterAdjusted.AllowColumnDrag = false;
            this.gridAreaPerimeterAdjusted.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridAreaPerimeterAdjusted.AlternatingColors = true;
            this.gridAreaPerimeterAdjusted.AutomaticSort = false;
            this.gridAreaPerimeterAdjusted.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.gridAreaPerimeterAdjusted.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridAreaPerimeterAdjusted.ConfigName = null;
            resources.ApplyResources(gridAreaPerimeterAdjusted_DesignTimeLayout, "gridAreaPerimeterAdjusted_DesignTimeLayout");
            this.gridAreaPerimeterAdjusted.DesignTimeLayout = gridAreaPerimeterAdjusted_DesignTimeLayout;
            this.gridAreaPerimeterAdjusted.GroupByBoxVisible = false;
            this.gridAreaPerimeterAdjusted.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridAreaPerimeterAdjusted.Name = "gridAreaPerimeterAdjusted";
            this.gridAreaPerimeterAdjusted.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridAreaPerimeterAdjusted.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridAreaPerimeterAdjusted.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridAreaPerimeterAdjusted.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridAreaPerimeterAdjusted.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // pageAdjustment
            // 
            resources.ApplyResources(this.pageAdjustment, "pageAdjustment");
            this.pageAdjustment.Controls.Add(this.groupAltimetrical);
            this.pageAdjustment.Controls.Add(this.grouPlanimetric);
            this.pageAdjustment.Key = "PageAdjustment";
            this.pageAdjustment.Name = "pageAdjustment";
            this.pageAdjustment.TabStop = true;
            // 
            // groupAltimetrical
            // 
            resources.ApplyResources(this.groupAltimetrical, "groupAltimetrical");
            this.groupAltimetrical.BackColor = System.Drawing.Color.Transparent;
            this.groupAltimetrical.Controls.Add(this.label46);
            this.groupAltimetrical.Controls.Add(this.nUpDownAltAlpha);
            this.groupAltimetrical.Controls.Add(this.lblAltUpperTail);
            this.groupAltimetrical.Controls.Add(this.lblAltChiQuad);
            this.groupAltimetrical.Controls.Add(this.lblAltLowerTail);
            this.groupAltimetrical.Controls.Add(this.lblAltDegreeOfFreedon);
            this.groupAltimetrical.Controls.Add(this.lblAltRefVariance);
            this.groupAltimetrical.Controls.Add(this.lblAltPassed);
            this.groupAltimetrical.Controls.Add(this.label43);
            this.groupAltimetrical.Controls.Add(this.label41);
            this.groupAltimetrical.Controls.Add(this.label39);
            this.groupAltimetrical.Controls.Add(this.label35);
            this.groupAltimetrical.Controls.Add(this.label37);
            this.groupAltimetrical.Controls.Add(this.label29);
            this.groupAltimetrical.Controls.Add(this.pictureBox6);
            this.groupAltimetrical.Controls.Add(this.pictureBox4);
            this.groupAltimetrical.Controls.Add(this.pictureBox2);
            this.groupAltimetrical.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.groupAltimetrical.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.groupAltimetrical.Name = "groupAltimetrical";
            this.groupAltimetrical.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.groupAltimetrical.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // nUpDownAltAlpha
            // 
            resources.ApplyResources(this.nUpDownAltAlpha, "nUpDownAltAlpha");
            this.nUpDownAltAlpha.Name = "nUpDownAltAlpha";
            this.nUpDownAltAlpha.ValueChanged += new System.EventHandler(this.nUpDownAltAlpha_ValueChanged);
            // 
            // lblAltUpperTail
            // 
            resources.ApplyResources(this.lblAltUpperTail, "lblAltUpperTail");
            this.lblAltUpperTail.Name = "lblAltUpperTail";
            // 
            // lblAltChiQuad
            // 
            resources.ApplyResources(this.lblAltChiQuad, "lblAltChiQuad");
            this.lblAltChiQuad.Name = "lblAltChiQuad";
            // 
            // lblAltLowerTail
            // 
            resources.ApplyResources(this.lblAltLowerTail, "lblAltLowerTail");
            this.lblAltLowerTail.Name = "lblAltLowerTail";
            // 
            // lblAltDegreeOfFreedon
            // 
            resources.ApplyResources(this.lblAltDegreeOfFreedon, "lblAltDegreeOfFreedon");
            this.lblAltDegreeOfFreedon.Name = "lblAltDegreeOfFreedon";
            // 
            // lblAltRefVariance
            // 
            resources.ApplyResources(this.lblAltRefVariance, "lblAltRefVariance");
            this.lblAltRefVariance.Name = "lblAltRefVariance";
            // 
            // lblAltPassed
            // 
            resources.ApplyResources(this.lblAltPassed, "lblAltPassed");
            this.lblAltPassed.Name = "lblAltPassed";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // pictureBox6
            // 
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox6.Image = global::Bentley.topoGRAPH.Resources.Images.GlobalImages.Chiquad;
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::Bentley.topoGRAPH.Resources.Images.GlobalImages.ChiquadColon;
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::Bentley.topoGRAPH.Resources.Images.GlobalImages.Chiquad;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // grouPlanimetric
            // 
            resources.ApplyResources(this.grouPlanimetric, "grouPlanimetric");
            this.grouPlanimetric.BackColor = System.Drawing.Color.Transparent;
            this.grouPlanimetric.Controls.Add(this.label44);
            this.grouPlanimetric.Controls.Add(this.nUpDownPlanAlpha);
            this.grouPlanimetric.Controls.Add(this.lblPlanUpperTail);
            this.grouPlanimetric.Controls.Add(this.lblPlanChiQuad);
            this.grouPlanimetric.Controls.Add(this.lblPlanLowerTail);
            this.grouPlanimetric.Controls.Add(this.lblPlanDegreeOfFreedon);
            this.grouPlanimetric.Controls.Add(this.lblPlanRefVariance);
            this.grouPlanimetric.Controls.Add(this.lblPlanPassed);
            this.grouPlanimetric.Controls.Add(this.label42);
            this.grouPlanimetric.Controls.Add(this.label40);
            this.grouPlanimetric.Controls.Add(this.label38);
            this.grouPlanimetric.Controls.Add(this.label36);
            this.grouPlanimetric.Controls.Add(this.label33);
            this.grouPlanimetric.Controls.Add(this.label14);
            this.grouPlanimetric.Controls.Add(this.pictureBox5);
            this.grouPlanimetric.Controls.Add(this.pictureBox3);
            this.grouPlanimetric.Controls.Add(this.pictureBox1);
            this.grouPlanimetric.FormatStyle.FontBold = Janus.Windows.UI.TriState.Inherit;
            this.grouPlanimetric.FrameStyle = Janus.Windows.EditControls.FrameStyle.Group;
            this.grouPlanimetric.Name = "grouPlanimetric";
            this.grouPlanimetric.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.grouPlanimetric.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // nUpDownPlanAlpha
            // 
            resources.ApplyResources(this.nUpDownPlanAlpha, "nUpDownPlanAlpha");
            this.nUpDownPlanAlpha.Name = "nUpDownPlanAlpha";
            this.nUpDownPlanAlpha.ValueChanged += new System.EventHandler(this.nUpDownPlanAlpha_ValueChanged);
            // 
            // lblPlanUpperTail
            // 
            resources.ApplyResources(this.lblPlanUpperTail, "lblPlanUpperTail");
            this.lblPlanUpperTail.Name = "lblPlanUpperTail";
            // 
            // lblPlanChiQuad
            // 
            resources.ApplyResources(this.lblPlanChiQuad, "lblPlanChiQuad");
            this.lblPlanChiQuad.Name = "lblPlanChiQuad";
            // 
            // lblPlanLowerTail
            // 
            resources.ApplyResources(this.lblPlanLowerTail, "lblPlanLowerTail");
            this.lblPlanLowerTail.Name = "lblPlanLowerTail";
            // 
            // lblPlanDegreeOfFreedon
            // 
            resources.ApplyResources(this.lblPlanDegreeOfFreedon, "lblPlanDegreeOfFreedon");
            this.lblPlanDegreeOfFreedon.Name = "lblPlanDegreeOfFreedon";
            // 
            // lblPlanRefVariance
            // 
            resources.ApplyResources(this.lblPlanRefVariance, "lblPlanRefVariance");
            this.lblPlanRefVariance.Name = "lblPlanRefVariance";
            this.lblPlanRefVariance.Tag = "";
            // 
            // lblPlanPassed
            // 
            resources.ApplyResources(this.lblPlanPassed, "lblPlanPassed");
            this.lblPlanPassed.Name = "lblPlanPassed";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.Image = global::Bentley.topoGRAPH.Resources.Images.GlobalImages.Chiquad;
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = global::Bentley.topoGRAPH.Resources.Images.GlobalImages.ChiquadColon;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Bentley.topoGRAPH.Resources.Images.GlobalImages.Chiquad;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // commandManager
            // 
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertStation,
            this.commandDeleteStation,
            this.commandSelectAllStations,
            this.commandUnselectStations});
            this.commandManager.ContainerControl = this;
            this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.stationContextMenu});
            this.commandManager.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.ImageList")));
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.LargeImageList")));
            this.commandManager.Id = new System.Guid("02221092-8a26-4306-8070-6c1529183368");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // stationContextMenu
            // 
            this.stationContextMenu.CommandManager = this.commandManager;
            this.stationContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertStation1,
            this.commandDeleteStation1,
            this.Separator1,
            this.commandSelectAllStations1,
            this.commandUnselectStations1});
            resources.ApplyResources(this.stationContextMenu, "stationContextMenu");
            // 
            // commandInsertStation1
            // 
            resources.ApplyResources(this.commandInsertStation1, "commandInsertStation1");
            this.commandInsertStation1.Name = "commandInsertStation1";
            // 
            // commandDeleteStation1
            // 
            resources.ApplyResources(this.commandDeleteStation1, "commandDeleteStation1");
            this.commandDeleteStation1.Name = "commandDeleteStation1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandSelectAllStations1
            // 
            resources.ApplyResources(this.commandSelectAllStations1, "commandSelectAllStations1");
            this.commandSelectAllStations1.Name = "commandSelectAllStations1";
            // 
            // commandUnselectStations1
            // 
            resources.ApplyResources(this.commandUnselectStations1, "commandUnselectStations1");
            this.commandUnselectStations1.Name = "commandUnselectStations1";
            // 
            // BottomRebar1
            // 
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.CommandManager = this.commandManager;
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandInsertStation
            // 
            resources.ApplyResources(this.commandInsertStation, "commandInsertStation");
            this.commandInsertStation.Name = "commandInsertStation";
            this.commandInsertStation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInsertStation_Click);
            // 
            // commandDeleteStation
            // 
            resources.ApplyResources(this.commandDeleteStation, "commandDeleteStation");
            this.commandDeleteStation.Name = "commandDeleteStation";
            this.commandDeleteStation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeleteStation_Click);
            // 
            // commandSelectAllStations
            // 
            resources.ApplyResources(this.commandSelectAllStations, "commandSelectAllStations");
            this.commandSelectAllStations.Name = "commandSelectAllStations";
            this.commandSelectAllStations.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSelectAllStations_Click);
            // 
            // commandUnselectStations
            // 
            resources.ApplyResources(this.commandUnselectStations, "commandUnselectStations");
            this.commandUnselectStations.Name = "commandUnselectStations";
            this.commandUnselectStations.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUnselectStations_Click);
            // 
            // LeftRebar1
            // 
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.CommandManager = this.commandManager;
            this.LeftRebar1.Name = "LeftRebar1";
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
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Name = "TopRebar1";
            // 
            // DlgTraverseWizard
            // 
            this.AcceptButton = this.buttonNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.uiTabTraverse);
            this.Controls.Add(this.LeftRebar1);
            this.Controls.Add(this.RightRebar1);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.BottomRebar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgTraverseWizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgTraverseWizard_FormClosing);
            this.Load += new System.EventHandler(this.DlgTraverseWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiTabTraverse)).EndInit();
            this.uiTabTraverse.ResumeLayout(false);
            this.pageName.ResumeLayout(false);
            this.pageName.PerformLayout();
            this.pageSequence.ResumeLayout(false);
            this.pageSequence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSequence)).EndInit();
            this.pageStation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.referenceGroupBox)).EndInit();
            this.referenceGroupBox.ResumeLayout(false);
            this.referenceGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox11)).EndInit();
            this.uiGroupBox11.ResumeLayout(false);
            this.uiGroupBox11.PerformLayout();
            this.pageTolerances.ResumeLayout(false);
            this.pageTolerances.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox8)).EndInit();
            this.uiGroupBox8.ResumeLayout(false);
            this.uiGroupBox8.PerformLayout();
            this.pageABNT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox7)).EndInit();
            this.uiGroupBox7.ResumeLayout(false);
            this.uiGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            this.pageDatum.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox9)).EndInit();
            this.uiGroupBox9.ResumeLayout(false);
            this.uiGroupBox9.PerformLayout();
            this.pageMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).EndInit();
            this.uiGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupCriteria)).EndInit();
            this.groupCriteria.ResumeLayout(false);
            this.groupCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupEquipment)).EndInit();
            this.groupEquipment.ResumeLayout(false);
            this.groupEquipment.PerformLayout();
            this.pageAltimetricalError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupElevationClosure)).EndInit();
            this.groupElevationClosure.ResumeLayout(false);
            this.groupElevationClosure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupAngularClosure)).EndInit();
            this.groupAngularClosure.ResumeLayout(false);
            this.groupAngularClosure.PerformLayout();
            this.pageLinearError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupLinearClosure)).EndInit();
            this.groupLinearClosure.ResumeLayout(false);
            this.groupLinearClosure.PerformLayout();
            this.pageABNTError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            this.pageErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridResultsAdjusted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAreaPerimeterAdjusted)).EndInit();
            this.pageAdjustment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupAltimetrical)).EndInit();
            this.groupAltimetrical.ResumeLayout(false);
            this.groupAltimetrical.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownAltAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grouPlanimetric)).EndInit();
            this.grouPlanimetric.ResumeLayout(false);
            this.grouPlanimetric.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nUpDownPlanAlpha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stationContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
