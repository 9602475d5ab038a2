namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    public partial class DlgCommunicationWizard : topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCommunicationWizard));
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.buttonPrevious = new Janus.Windows.EditControls.UIButton();
            this.buttonNext = new Janus.Windows.EditControls.UIButton();
            this.buttonFinish = new Janus.Windows.EditControls.UIButton();
            this.labelFormatPath = new System.Windows.Forms.Label();
            this.chkTranslateCodesFormat = new System.Windows.Forms.CheckBox();
            this.groupAngleType = new Janus.Windows.EditControls.UIGroupBox();
            this.radioGradeUnitFormat = new Janus.Windows.EditControls.UIRadioButton();
            this.radioDegreeUnitFormat = new Janus.Windows.EditControls.UIRadioButton();
            this.btnFormatPath = new Janus.Windows.EditControls.UIButton();
            this.editFormatPath = new Janus.Windows.GridEX.EditControls.EditBox();
            this.groupFormatDataType = new Janus.Windows.EditControls.UIGroupBox();
            this.radioCoordinateFormat = new Janus.Windows.EditControls.UIRadioButton();
            this.radioFieldBookFormat = new Janus.Windows.EditControls.UIRadioButton();
            this.listViewDataFile = new System.Windows.Forms.ListView();
            this.labelSourceFile = new System.Windows.Forms.Label();
            this.NewDocGroup = new Janus.Windows.EditControls.UIGroupBox();
            this.LabelErrorMsg = new System.Windows.Forms.Label();
            this.btnNewFileBrowser = new Janus.Windows.EditControls.UIButton();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.editAuthor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelSectionName = new System.Windows.Forms.Label();
            this.editDocName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.JobGroup = new Janus.Windows.EditControls.UIGroupBox();
            this.comboBoxEquipment = new Janus.Windows.EditControls.UIComboBox();
            this.editJob = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelJob = new System.Windows.Forms.Label();
            this.editOperator = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelOperator = new System.Windows.Forms.Label();
            this.labelEquipment = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonStopTrans = new Janus.Windows.EditControls.UIButton();
            this.groupTransData = new Janus.Windows.EditControls.UIGroupBox();
            this.radioCoordinateTrans = new Janus.Windows.EditControls.UIRadioButton();
            this.radioHorizontalAlignment = new Janus.Windows.EditControls.UIRadioButton();
            this.listViewPointFiles = new System.Windows.Forms.ListView();
            this.buttonParametersTrans = new Janus.Windows.EditControls.UIButton();
            this.buttonStopRec = new Janus.Windows.EditControls.UIButton();
            this.buttonParametersRec = new Janus.Windows.EditControls.UIButton();
            this.groupFormatData = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.radioGradeUnitReception = new Janus.Windows.EditControls.UIRadioButton();
            this.radioDegreeUnitReception = new Janus.Windows.EditControls.UIRadioButton();
            this.radioFormatSetOut = new Janus.Windows.EditControls.UIRadioButton();
            this.radioFormatCoordinates = new Janus.Windows.EditControls.UIRadioButton();
            this.radioFormatFieldBook = new Janus.Windows.EditControls.UIRadioButton();
            this.checkTranslateCodes = new Janus.Windows.EditControls.UICheckBox();
            this.checkFormatData = new Janus.Windows.EditControls.UICheckBox();
            this.checkSaveDataFile = new Janus.Windows.EditControls.UICheckBox(); 
            this.groupDataType = new Janus.Windows.EditControls.UIGroupBox();
            this.radioCoordinates = new Janus.Windows.EditControls.UIRadioButton();
            this.radioFieldBook = new Janus.Windows.EditControls.UIRadioButton();
            this.labelOperation = new System.Windows.Forms.Label();
            this.listBoxOperation = new System.Windows.Forms.ListBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.labelManufacturer = new System.Windows.Forms.Label();
            this.listBoxModel = new System.Windows.Forms.ListBox();
            this.listBoxManufacturer = new System.Windows.Forms.ListBox();
            this.uiTabCommunication = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.labelReceptionMessage = new System.Windows.Forms.Label();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.labelTransmissionMessage = new System.Windows.Forms.Label();
            this.uiTabPage4 = new Janus.Windows.UI.Tab.UITabPage();
            this.labelJobsMessage = new System.Windows.Forms.Label();
            this.editJobNameTrans = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDateTrans = new System.Windows.Forms.Label();
            this.labelJobNameTrans = new System.Windows.Forms.Label();
            this.editOperatorNameTrans = new Janus.Windows.GridEX.EditControls.EditBox();
            this.calendarDateTrans = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.labelOperatorNameTrans = new System.Windows.Forms.Label();
            this.listViewJobName = new System.Windows.Forms.ListView();
            this.buttonStopTrans1 = new Janus.Windows.EditControls.UIButton();
            this.labelJobNames = new System.Windows.Forms.Label();
            this.uiTabPage5 = new Janus.Windows.UI.Tab.UITabPage();
            this.labelFileNameExport = new Janus.Windows.UI.Tab.UITabPage();
            this.buttonExportFileName = new Janus.Windows.EditControls.UIButton();
            this.labelExportFileName = new System.Windows.Forms.Label();
            this.editExportFileName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label = new System.Windows.Forms.Label();
            this.listViewExportPointFiles = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.groupAngleType)).BeginInit();
            this.groupAngleType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFormatDataType)).BeginInit();
            this.groupFormatDataType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NewDocGroup)).BeginInit();
            this.NewDocGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.JobGroup)).BeginInit();
            this.JobGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTransData)).BeginInit();
            this.groupTransData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupFormatData)).BeginInit();
            this.groupFormatData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupDataType)).BeginInit();
            this.groupDataType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTabCommunication)).BeginInit();
            this.uiTabCommunication.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            this.uiTabPage3.SuspendLayout();
            this.uiTabPage4.SuspendLayout();
            this.uiTabPage5.SuspendLayout();
            this.labelFileNameExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // labelFormatPath
            // 
            resources.ApplyResources(this.labelFormatPath, "labelFormatPath");
            this.labelFormatPath.BackColor = System.Drawing.Color.Transparent;
            this.labelFormatPath.Name = "labelFormatPath";
            // 
            // chkTranslateCodesFormat
            // 
            resources.ApplyResources(this.chkTranslateCodesFormat, "chkTranslateCodesFormat");
            this.chkTranslateCodesFormat.BackColor = System.Drawing.Color.Transparent;
            this.chkTranslateCodesFormat.Name = "chkTranslateCodesFormat";
            this.chkTranslateCodesFormat.UseVisualStyleBackColor = false;
            this.chkTranslateCodesFormat.CheckedChanged += new System.EventHandler(this.chkTranslateCode_CheckedChanged);
            // 
            // groupAngleType
            // 
            resources.ApplyResources(this.groupAngleType, "groupAngleType");
            this.groupAngleType.BackColor = System.Drawing.Color.Transparent;
            this.groupAngleType.Controls.Add(this.radioGradeUnitFormat);
            this.groupAngleType.Controls.Add(this.radioDegreeUnitFormat);
            this.groupAngleType.Name = "groupAngleType";
            this.groupAngleType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.groupAngleType.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // radioGradeUnitFormat
            // 
            resources.ApplyResources(this.radioGradeUnitFormat, "radioGradeUnitFormat");
            this.radioGradeUnitFormat.Name = "radioGradeUnitFormat";
            this.radioGradeUnitFormat.CheckedChanged += new System.EventHandler(this.radioGradeUnit_CheckedChanged);
            // 
            // radioDegreeUnitFormat
            // 
            resources.ApplyResources(this.radioDegreeUnitFormat, "radioDegreeUnitFormat");
            this.radioDegreeUnitFormat.Checked = true;
            this.radioDegreeUnitFormat.Name = "radioDegreeUnitFormat";
            this.radioDegreeUnitFormat.TabStop = true;
            this.radioDegreeUnitFormat.CheckedChanged += new System.EventHandler(this.radioDegreeUnit_CheckedChanged);
            // 
            // btnFormatPath
            // 
            resources.ApplyResources(this.btnFormatPath, "btnFormatPath");
            this.btnFormatPath.Name = "btnFormatPath";
            this.btnFormatPath.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.btnFormatPath.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnFormatPath.Click += new System.EventHandler(this.btnFormatPath_Click);
            // 
            // editFormatPath
            // 
            resources.ApplyResources(this.editFormatPath, "editFormatPath");
            this.editFormatPath.Name = "editFormatPath";
            this.editFormatPath.ReadOnly = true;
            // 
            // groupFormatDataType
            // 
            resources.ApplyResources(this.groupFormatDataType, "groupFormatDataType");
            this.groupFormatDataType.BackColor = System.Drawing.Color.Transparent;
            this.groupFormatDataType.Controls.Add(this.radioCoordinateFormat);
            this.groupFormatDataType.Controls.Add(this.radioFieldBookFormat);
            this.groupFormatDataType.Name = "groupFormatDataType";
            this.groupFormatDataType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.groupFormatDataType.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // radioCoordinateFormat
            // 
            resources.ApplyResources(this.radioCoordinateFormat, "radioCoordinateFormat");
            this.radioCoordinateFormat.Name = "radioCoordinateFormat";
            this.radioCoordinateFormat.CheckedChanged += new System.EventHandler(this.radioCoordinateFormat_CheckedChanged);
            // 
            // radioFieldBookFormat
            // 
            resources.ApplyResources(this.radioFieldBookFormat, "radioFieldBookFormat");
            this.radioFieldBookFormat.Checked = true;
            this.radioFieldBookFormat.Name = "radioFieldBookFormat";
            this.radioFieldBookFormat.TabStop = true;
            this.radioFieldBookFormat.CheckedChanged += new System.EventHandler(this.radioFieldBookFormat_CheckedChanged);
            // 
            // listViewDataFile
            // 
            resources.ApplyResources(this.listViewDataFile, "listViewDataFile");
            this.listViewDataFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewDataFile.GridLines = true;
            this.listViewDataFile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewDataFile.HideSelection = false;
            this.listViewDataFile.MultiSelect = false;
            this.listViewDataFile.Name = "listViewDataFile";
            this.listViewDataFile.ShowGroups = false;
            this.listViewDataFile.UseCompatibleStateImageBehavior = false;
            this.listViewDataFile.View = System.Windows.Forms.View.Details;
            this.listViewDataFile.SelectedIndexChanged += new System.EventHandler(this.listViewDataFile_SelectedIndexChanged);
            // 
            // labelSourceFile
            // 
            resources.ApplyResources(this.labelSourceFile, "labelSourceFile");
            this.labelSourceFile.BackColor = System.Drawing.Color.Transparent;
            this.labelSourceFile.Name = "labelSourceFile";
            // 
            // NewDocGroup
            // 
            resources.ApplyResources(this.NewDocGroup, "NewDocGroup");
            this.NewDocGroup.BackColor = System.Drawing.Color.Transparent;
            this.NewDocGroup.Controls.Add(this.LabelErrorMsg);
            this.NewDocGroup.Controls.Add(this.btnNewFileBrowser);
            this.NewDocGroup.Controls.Add(this.editDescription);
            this.NewDocGroup.Controls.Add(this.labelDescription);
            this.NewDocGroup.Controls.Add(this.calendarDate);
            this.NewDocGroup.Controls.Add(this.labelAuthor);
            this.NewDocGroup.Controls.Add(this.labelDate);
            this.NewDocGroup.Controls.Add(this.editAuthor);
            this.NewDocGroup.Controls.Add(this.labelSectionName);
            this.NewDocGroup.Controls.Add(this.editDocName);
            this.NewDocGroup.Name = "NewDocGroup";
            // 
            // LabelErrorMsg
            // 
            resources.ApplyResources(this.LabelErrorMsg, "LabelErrorMsg");
            this.LabelErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.LabelErrorMsg.Name = "LabelErrorMsg";
            // 
            // btnNewFileBrowser
            // 
            resources.ApplyResources(this.btnNewFileBrowser, "btnNewFileBrowser");
            this.btnNewFileBrowser.Name = "btnNewFileBrowser";
            this.btnNewFileBrowser.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.btnNewFileBrowser.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnNewFileBrowser.Click += new System.EventHandler(this.btnNewFileBrowser_Click);
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.MaxLength = 500;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editDescription.TextChanged += new System.EventHandler(this.editDescription_TextChanged);
            this.editDescription.Leave += new System.EventHandler(this.editDescription_Leave);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Name = "labelDescription";
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.FlatThin;
            // 
            // 
            // 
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
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Office2007;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Office2007;
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.ValueChanged += new System.EventHandler(this.calendarDate_ValueChanged);
            this.calendarDate.Leave += new System.EventHandler(this.calendarDate_Leave);
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            this.labelAuthor.BackColor = System.Drawing.Color.Transparent;
            this.labelAuthor.Name = "labelAuthor";
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            this.editAuthor.MaxLength = 255;
            this.editAuthor.Name = "editAuthor";
            this.editAuthor.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editAuthor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editAuthor.TextChanged += new System.EventHandler(this.editAuthor_TextChanged);
            this.editAuthor.Leave += new System.EventHandler(this.editAuthor_Leave);
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            this.labelSectionName.BackColor = System.Drawing.Color.Transparent;
            this.labelSectionName.Name = "labelSectionName";
            // 
            // editDocName
            // 
            resources.ApplyResources(this.editDocName, "editDocName");
            this.editDocName.MaxLength = 50;
            this.editDocName.Name = "editDocName";
            this.editDocName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editDocName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editDocName.TextChanged += new System.EventHandler(this.editDocName_TextChanged);
            this.editDocName.Leave += new System.EventHandler(this.editDocName_Leave);
            // 
            // JobGroup
            // 
            resources.ApplyResources(this.JobGroup, "JobGroup");
            this.JobGroup.BackColor = System.Drawing.Color.Transparent;
            this.JobGroup.Controls.Add(this.comboBoxEquipment);
            this.JobGroup.Controls.Add(this.editJob);
            this.JobGroup.Controls.Add(this.labelJob);
            this.JobGroup.Controls.Add(this.editOperator);
            this.JobGroup.Controls.Add(this.labelOperator);
            this.JobGroup.Controls.Add(this.labelEquipment);
            this.JobGroup.Name = "JobGroup";
            // 
            // comboBoxEquipment
            // 
            resources.ApplyResources(this.comboBoxEquipment, "comboBoxEquipment");
            this.comboBoxEquipment.BorderStyle = Janus.Windows.UI.BorderStyle.FlatThin;
            this.comboBoxEquipment.Name = "comboBoxEquipment";
            this.comboBoxEquipment.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.comboBoxEquipment.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboBoxEquipment.SelectedItemChanged += new System.EventHandler(this.comboBoxEquipment_SelectedItemChanged);
            this.comboBoxEquipment.TextChanged += new System.EventHandler(this.comboBoxEquipment_TextChanged);
            this.comboBoxEquipment.Leave += new System.EventHandler(this.comboBoxEquipment_Leave);
            // 
            // editJob
            // 
            resources.ApplyResources(this.editJob, "editJob");
            this.editJob.Name = "editJob";
            this.editJob.TextChanged += new System.EventHandler(this.EditJob_TextChanged);
            this.editJob.Leave += new System.EventHandler(this.EditJob_Leave);
            // 
            // labelJob
            // 
            resources.ApplyResources(this.labelJob, "labelJob");
            this.labelJob.BackColor = System.Drawing.Color.Transparent;
            this.labelJob.Name = "labelJob";
            // 
            // editOperator
            // 
            resources.ApplyResources(this.editOperator, "editOperator");
            this.editOperator.Name = "editOperator";
            this.editOperator.TextChanged += new System.EventHandler(this.editBox2_TextChanged);
            this.editOperator.Leave += new System.EventHandler(this.editBox2_Leave);
            // 
            // labelOperator
            // 
            resources.ApplyResources(this.labelOperator, "labelOperator");
            this.labelOperator.BackColor = System.Drawing.Color.Transparent;
            this.labelOperator.Name = "labelOperator";
            // 
            // labelEquipment
            // 
            resources.ApplyResources(this.labelEquipment, "labelEquipment");
            this.labelEquipment.BackColor = System.Drawing.Color.Transparent;
            this.labelEquipment.Name = "labelEquipment";
            // 
            // labelFileName
            // 
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.BackColor = System.Drawing.Color.Transparent;
            this.labelFileName.Name = "labelFileName";
            // 
            // buttonStopTrans
            // 
            resources.ApplyResources(this.buttonStopTrans, "buttonStopTrans");
            this.buttonStopTrans.Name = "buttonStopTrans";
            this.buttonStopTrans.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonStopTrans.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonStopTrans.Click += new System.EventHandler(this.buttonStopTrans_Click);
            // 
            // groupTransData
            // 
            resources.ApplyResources(this.groupTransData, "groupTransData");
            this.groupTransData.BackColor = System.Drawing.Color.Transparent;
            this.groupTransData.Controls.Add(this.radioCoordinateTrans);
            this.groupTransData.Controls.Add(this.radioHorizontalAlignment);
            this.groupTransData.Name = "groupTransData";
            // 
            // radioCoordinateTrans
            // 
            resources.ApplyResources(this.radioCoordinateTrans, "radioCoordinateTrans");
            this.radioCoordinateTrans.BackColor = System.Drawing.Color.Transparent;
            this.radioCoordinateTrans.Checked = true;
            this.radioCoordinateTrans.Name = "radioCoordinateTrans";
            this.radioCoordinateTrans.TabStop = true;
            this.radioCoordinateTrans.CheckedChanged += new System.EventHandler(this.radioCoordinateTrans_CheckedChanged);
            // 
            // radioHorizontalAlignment
            // 
            resources.ApplyResources(this.radioHorizontalAlignment, "radioHorizontalAlignment");
            this.radioHorizontalAlignment.BackColor = System.Drawing.Color.Transparent;
            this.radioHorizontalAlignment.Name = "radioHorizontalAlignment";
            // 
            // listViewPointFiles
            // 
            resources.ApplyResources(this.listViewPointFiles, "listViewPointFiles");
            this.listViewPointFiles.HideSelection = false;
            this.listViewPointFiles.MultiSelect = false;
            this.listViewPointFiles.Name = "listViewPointFiles";
            this.listViewPointFiles.UseCompatibleStateImageBehavior = false;
            this.listViewPointFiles.View = System.Windows.Forms.View.List;
            this.listViewPointFiles.SelectedIndexChanged += new System.EventHandler(this.listViewPointFiles_SelectedIndexChanged);
            // 
            // buttonParametersTrans
            // 
            resources.ApplyResources(this.buttonParametersTrans, "buttonParametersTrans");
            this.buttonParametersTrans.Name = "buttonParametersTrans";
            this.buttonParametersTrans.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonParametersTrans.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonParametersTrans.Click += new System.EventHandler(this.buttonParametersTrans_Click);
            // 
            // buttonStopRec
            // 
            resources.ApplyResources(this.buttonStopRec, "buttonStopRec");
            this.buttonStopRec.Name = "buttonStopRec";
            this.buttonStopRec.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonStopRec.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonStopRec.Click += new System.EventHandler(this.buttonStopRec_Click);
            // 
            // buttonParametersRec
            // 
            resources.ApplyResources(this.buttonParametersRec, "buttonParametersRec");
            this.buttonParametersRec.Name = "buttonParametersRec";
            this.buttonParametersRec.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonParametersRec.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonParametersRec.Click += new System.EventHandler(this.buttonParametersRec_Click);
            // 
            // groupFormatData
            // 
            resources.ApplyResources(this.groupFormatData, "groupFormatData");
            this.groupFormatData.BackColor = System.Drawing.Color.Transparent;
            this.groupFormatData.Controls.Add(this.uiGroupBox1);
            this.groupFormatData.Controls.Add(this.radioFormatSetOut);
            this.groupFormatData.Controls.Add(this.radioFormatCoordinates);
            this.groupFormatData.Controls.Add(this.radioFormatFieldBook);
            this.groupFormatData.Name = "groupFormatData";
            this.groupFormatData.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.groupFormatData.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.Controls.Add(this.radioGradeUnitReception);
            this.uiGroupBox1.Controls.Add(this.radioDegreeUnitReception);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // radioGradeUnitReception
            // 
            resources.ApplyResources(this.radioGradeUnitReception, "radioGradeUnitReception");
            this.radioGradeUnitReception.Name = "radioGradeUnitReception";
            // 
            // radioDegreeUnitReception
            // 
            resources.ApplyResources(this.radioDegreeUnitReception, "radioDegreeUnitReception");
            this.radioDegreeUnitReception.Name = "radioDegreeUnitReception";
            // 
            // radioFormatSetOut
            // 
            resources.ApplyResources(this.radioFormatSetOut, "radioFormatSetOut");
            this.radioFormatSetOut.Name = "radioFormatSetOut";
            // 
            // radioFormatCoordinates
            // 
            resources.ApplyResources(this.radioFormatCoordinates, "radioFormatCoordinates");
            this.radioFormatCoordinates.Name = "radioFormatCoordinates";
            // 
            // radioFormatFieldBook
            // 
            resources.ApplyResources(this.radioFormatFieldBook, "radioFormatFieldBook");
            this.radioFormatFieldBook.Name = "radioFormatFieldBook";
            // 
            // checkTranslateCodes
            // 
            resources.ApplyResources(this.checkTranslateCodes, "checkTranslateCodes");
            this.checkTranslateCodes.BackColor = System.Drawing.Color.Transparent;
            this.checkTranslateCodes.Name = "checkTranslateCodes";
            // 
            // checkFormatData
            // 
            resources.ApplyResources(this.checkFormatData, "checkFormatData");
            this.checkFormatData.BackColor = System.Drawing.Color.Transparent;
            this.checkFormatData.Name = "checkFormatData";
            this.checkFormatData.CheckedChanged += new System.EventHandler(this.checkFormatData_CheckedChanged);
            // 
            // checkSaveDataFile
            // 
            resources.ApplyResources(this.checkSaveDataFile, "checkSaveDataFile");
            this.checkSaveDataFile.BackColor = System.Drawing.Color.Transparent;
            this.checkSaveDataFile.Name = "checkSaveDataFile";
            // 
            // groupDataType
            // 
            resources.ApplyResources(this.groupDataType, "groupDataType");
            this.groupDataType.BackColor = System.Drawing.Color.Transparent;
            this.groupDataType.Controls.Add(this.radioCoordinates);
            this.groupDataType.Controls.Add(this.radioFieldBook);
            this.groupDataType.Name = "groupDataType";
            this.groupDataType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.groupDataType.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // radioCoordinates
            // 
            resources.ApplyResources(this.radioCoordinates, "radioCoordinates");
            this.radioCoordinates.Name = "radioCoordinates";
            this.radioCoordinates.CheckedChanged += new System.EventHandler(this.radioCoordinates_CheckedChanged);
            // 
            // radioFieldBook
            // 
            resources.ApplyResources(this.radioFieldBook, "radioFieldBook");
            this.radioFieldBook.Name = "radioFieldBook";
            this.radioFieldBook.CheckedChanged += new System.EventHandler(this.radioFieldBook_CheckedChanged);
            // 
            // labelOperation
            // 
            resources.ApplyResources(this.labelOperation, "labelOperation");
            this.labelOperation.BackColor = System.Drawing.Color.Transparent;
            this.labelOperation.Name = "labelOperation";
            // 
            // listBoxOperation
            // 
            resources.ApplyResources(this.listBoxOperation, "listBoxOperation");
            this.listBoxOperation.FormattingEnabled = true;
            this.listBoxOperation.Name = "listBoxOperation";
            this.listBoxOperation.SelectedIndexChanged += new System.EventHandler(this.listBoxOperation_SelectedIndexChanged);
            // 
            // labelModel
            // 
            resources.ApplyResources(this.labelModel, "labelModel");
            this.labelModel.BackColor = System.Drawing.Color.Transparent;
            this.labelModel.Name = "labelModel";
            // 
            // labelManufacturer
            // 
            resources.ApplyResources(this.labelManufacturer, "labelManufacturer");
            this.labelManufacturer.BackColor = System.Drawing.Color.Transparent;
            this.labelManufacturer.Name = "labelManufacturer";
            // 
            // listBoxModel
            // 
            resources.ApplyResources(this.listBoxModel, "listBoxModel");
            this.listBoxModel.FormattingEnabled = true;
            this.listBoxModel.Name = "listBoxModel";
            this.listBoxModel.SelectedIndexChanged += new System.EventHandler(this.listBoxModel_SelectedIndexChanged);
            // 
            // listBoxManufacturer
            // 
            resources.ApplyResources(this.listBoxManufacturer, "listBoxManufacturer");
            this.listBoxManufacturer.FormattingEnabled = true;
            this.listBoxManufacturer.Items.AddRange(new object[] {
            resources.GetString("listBoxManufacturer.Items"),
            resources.GetString("listBoxManufacturer.Items1"),
            resources.GetString("listBoxManufacturer.Items2"),
            resources.GetString("listBoxManufacturer.Items3"),
            resources.GetString("listBoxManufacturer.Items4"),
            resources.GetString("listBoxManufacturer.Items5"),
            resources.GetString("listBoxManufacturer.Items6"),
            resources.GetString("listBoxManufacturer.Items7"),
            resources.GetString("listBoxManufacturer.Items8"),
            resources.GetString("listBoxManufacturer.Items9"),
            resources.GetString("listBoxManufacturer.Items10"),
            resources.GetString("listBoxManufacturer.Items11"),
            resources.GetString("listBoxManufacturer.Items12"),
            resources.GetString("listBoxManufacturer.Items13"),
            resources.GetString("listBoxManufacturer.Items14"),
            resources.GetString("listBoxManufacturer.Items15"),
            resources.GetString("listBoxManufacturer.Items16"),
            resources.GetString("listBoxManufacturer.Items17"),
            resources.GetString("listBoxManufacturer.Items18")});
            this.listBoxManufacturer.Name = "listBoxManufacturer";
            this.listBoxManufacturer.Sorted = true;
            this.listBoxManufacturer.SelectedIndexChanged += new System.EventHandler(this.listBoxManufacturer_SelectedIndexChanged);
            // 
            // uiTabCommunication
            // 
            resources.ApplyResources(this.uiTabCommunication, "uiTabCommunication");
            this.uiTabCommunication.BackColor = System.Drawing.Color.Transparent;
            this.uiTabCommunication.Name = "uiTabCommunication";
            this.uiTabCommunication.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiTabCommunication.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2,
            this.uiTabPage3,
            this.uiTabPage4,
            this.uiTabPage5, this.labelFileNameExport});
            this.uiTabCommunication.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2010;
            this.uiTabCommunication.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.uiTabCommunication_SelectedTabChanged);
            // 
            // uiTabPage1
            // 
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Controls.Add(this.labelOperation);
            this.uiTabPage1.Controls.Add(this.listBoxOperation);
            this.uiTabPage1.Controls.Add(this.labelModel);
            this.uiTabPage1.Controls.Add(this.labelManufacturer);
            this.uiTabPage1.Controls.Add(this.listBoxModel);
            this.uiTabPage1.Controls.Add(this.listBoxManufacturer);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // uiTabPage2
            // 
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            this.uiTabPage2.Controls.Add(this.labelReceptionMessage);
            this.uiTabPage2.Controls.Add(this.buttonStopRec);
            this.uiTabPage2.Controls.Add(this.buttonParametersRec);
            this.uiTabPage2.Controls.Add(this.groupFormatData);
            this.uiTabPage2.Controls.Add(this.checkTranslateCodes);
            this.uiTabPage2.Controls.Add(this.checkFormatData);
            this.uiTabPage2.Controls.Add(this.checkSaveDataFile);
            this.uiTabPage2.Controls.Add(this.groupDataType);
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.TabStop = true;
            // 
            // labelReceptionMessage
            // 
            resources.ApplyResources(this.labelReceptionMessage, "labelReceptionMessage");
            this.labelReceptionMessage.Name = "labelReceptionMessage";
            // 
            // uiTabPage3
            // 
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            this.uiTabPage3.Controls.Add(this.labelTransmissionMessage);
            this.uiTabPage3.Controls.Add(this.labelFileName);
            this.uiTabPage3.Controls.Add(this.buttonStopTrans);
            this.uiTabPage3.Controls.Add(this.groupTransData);
            this.uiTabPage3.Controls.Add(this.listViewPointFiles);
            this.uiTabPage3.Controls.Add(this.buttonParametersTrans);
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.TabStop = true;
            // 
            // labelTransmissionMessage
            // 
            resources.ApplyResources(this.labelTransmissionMessage, "labelTransmissionMessage");
            this.labelTransmissionMessage.Name = "labelTransmissionMessage";
            // 
            // uiTabPage4
            // 
            resources.ApplyResources(this.uiTabPage4, "uiTabPage4");
            this.uiTabPage4.Controls.Add(this.labelJobsMessage);
            this.uiTabPage4.Controls.Add(this.editJobNameTrans);
            this.uiTabPage4.Controls.Add(this.labelDateTrans);
            this.uiTabPage4.Controls.Add(this.labelJobNameTrans);
            this.uiTabPage4.Controls.Add(this.editOperatorNameTrans);
            this.uiTabPage4.Controls.Add(this.calendarDateTrans);
            this.uiTabPage4.Controls.Add(this.labelOperatorNameTrans);
            this.uiTabPage4.Controls.Add(this.listViewJobName);
            this.uiTabPage4.Controls.Add(this.buttonStopTrans1);
            this.uiTabPage4.Controls.Add(this.labelJobNames);
            this.uiTabPage4.Name = "uiTabPage4";
            this.uiTabPage4.TabStop = true;
            // 
            // labelJobsMessage
            // 
            resources.ApplyResources(this.labelJobsMessage, "labelJobsMessage");
            this.labelJobsMessage.Name = "labelJobsMessage";
            // 
            // editJobNameTrans
            // 
            resources.ApplyResources(this.editJobNameTrans, "editJobNameTrans");
            this.editJobNameTrans.Name = "editJobNameTrans";
            this.editJobNameTrans.TextChanged += new System.EventHandler(this.editJobNameTrans_TextChanged);
            // 
            // labelDateTrans
            // 
            resources.ApplyResources(this.labelDateTrans, "labelDateTrans");
            this.labelDateTrans.BackColor = System.Drawing.Color.Transparent;
            this.labelDateTrans.Name = "labelDateTrans";
            // 
            // labelJobNameTrans
            // 
            resources.ApplyResources(this.labelJobNameTrans, "labelJobNameTrans");
            this.labelJobNameTrans.BackColor = System.Drawing.Color.Transparent;
            this.labelJobNameTrans.Name = "labelJobNameTrans";
            // 
            // editOperatorNameTrans
            // 
            resources.ApplyResources(this.editOperatorNameTrans, "editOperatorNameTrans");
            this.editOperatorNameTrans.Name = "editOperatorNameTrans";
            this.editOperatorNameTrans.TextChanged += new System.EventHandler(this.editOperatorNameTrans_TextChanged);
            // 
            // calendarDateTrans
            // 
            resources.ApplyResources(this.calendarDateTrans, "calendarDateTrans");
            this.calendarDateTrans.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.FlatThin;
            // 
            // 
            // 
            this.calendarDateTrans.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDateTrans.DropDownCalendar.AccessibleDescription");
            this.calendarDateTrans.DropDownCalendar.AccessibleName = resources.GetString("calendarDateTrans.DropDownCalendar.AccessibleName");
            this.calendarDateTrans.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDateTrans.DropDownCalendar.Anchor")));
            this.calendarDateTrans.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDateTrans.DropDownCalendar.BackgroundImage")));
            this.calendarDateTrans.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDateTrans.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDateTrans.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDateTrans.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDateTrans.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDateTrans.DropDownCalendar.Dock")));
            this.calendarDateTrans.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDateTrans.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDateTrans.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDateTrans.DropDownCalendar.Font")));
            this.calendarDateTrans.DropDownCalendar.HeaderFormat = resources.GetString("calendarDateTrans.DropDownCalendar.HeaderFormat");
            this.calendarDateTrans.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDateTrans.DropDownCalendar.ImeMode")));
            this.calendarDateTrans.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDateTrans.DropDownCalendar.MaximumSize")));
            this.calendarDateTrans.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Office2007;
            this.calendarDateTrans.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDateTrans.DropDownCalendar.RightToLeft")));
            this.calendarDateTrans.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDateTrans.DropDownCalendar.Visible")));
            this.calendarDateTrans.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDateTrans.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDateTrans.DropDownCalendar.WeekNumbers")));
            this.calendarDateTrans.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDateTrans.DropDownCalendar.WeekRule")));
            this.calendarDateTrans.Name = "calendarDateTrans";
            this.calendarDateTrans.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Office2007;
            this.calendarDateTrans.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDateTrans.ValueChanged += new System.EventHandler(this.calendarDateTrans_ValueChanged);
            // 
            // labelOperatorNameTrans
            // 
            resources.ApplyResources(this.labelOperatorNameTrans, "labelOperatorNameTrans");
            this.labelOperatorNameTrans.BackColor = System.Drawing.Color.Transparent;
            this.labelOperatorNameTrans.Name = "labelOperatorNameTrans";
            // 
            // listViewJobName
            // 
            resources.ApplyResources(this.listViewJobName, "listViewJobName");
            this.listViewJobName.GridLines = true;
            this.listViewJobName.MultiSelect = false;
            this.listViewJobName.Name = "listViewJobName";
            this.listViewJobName.UseCompatibleStateImageBehavior = false;
            this.listViewJobName.View = System.Windows.Forms.View.List;
            // 
            // buttonStopTrans1
            // 
            resources.ApplyResources(this.buttonStopTrans1, "buttonStopTrans1");
            this.buttonStopTrans1.Name = "buttonStopTrans1";
            this.buttonStopTrans1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonStopTrans1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonStopTrans1.Click += new System.EventHandler(this.buttonStopTrans1_Click);
            // 
            // labelJobNames
            // 
            resources.ApplyResources(this.labelJobNames, "labelJobNames");
            this.labelJobNames.BackColor = System.Drawing.Color.Transparent;
            this.labelJobNames.Name = "labelJobNames";
            // 
            // uiTabPage5
            // 
            resources.ApplyResources(this.uiTabPage5, "uiTabPage5");
            this.uiTabPage5.Controls.Add(this.labelFormatPath);
            this.uiTabPage5.Controls.Add(this.chkTranslateCodesFormat);
            this.uiTabPage5.Controls.Add(this.groupAngleType);
            this.uiTabPage5.Controls.Add(this.btnFormatPath);
            this.uiTabPage5.Controls.Add(this.editFormatPath);
            this.uiTabPage5.Controls.Add(this.groupFormatDataType);
            this.uiTabPage5.Controls.Add(this.listViewDataFile);
            this.uiTabPage5.Controls.Add(this.labelSourceFile);
            this.uiTabPage5.Controls.Add(this.NewDocGroup);
            this.uiTabPage5.Controls.Add(this.JobGroup);
            this.uiTabPage5.Name = "uiTabPage5";
            this.uiTabPage5.TabStop = true;
            // 
            // labelFileNameExport
            // 
            resources.ApplyResources(this.labelFileNameExport, "labelFileNameExport");
            this.labelFileNameExport.Controls.Add(this.buttonExportFileName);
            this.labelFileNameExport.Controls.Add(this.labelExportFileName);
            this.labelFileNameExport.Controls.Add(this.editExportFileName);
            this.labelFileNameExport.Controls.Add(this.label);
            this.labelFileNameExport.Controls.Add(this.listViewExportPointFiles);
            this.labelFileNameExport.Name = "labelFileNameExport";
            this.labelFileNameExport.TabStop = true;
            // 
            // buttonExportFileName
            // 
            resources.ApplyResources(this.buttonExportFileName, "buttonExportFileName");
            this.buttonExportFileName.Name = "buttonExportFileName";
            this.buttonExportFileName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonExportFileName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonExportFileName.Click += new System.EventHandler(this.buttonExportFileName_Click);
            // 
            // labelExportFileName
            // 
            resources.ApplyResources(this.labelExportFileName, "labelExportFileName");
            this.labelExportFileName.BackColor = System.Drawing.Color.Transparent;
            this.labelExportFileName.Name = "labelExportFileName";
            // 
            // editExportFileName
            // 
            resources.ApplyResources(this.editExportFileName, "editExportFileName");
            this.editExportFileName.MaxLength = 50;
            this.editExportFileName.Name = "editExportFileName";
            this.editExportFileName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editExportFileName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editExportFileName.TextChanged += new System.EventHandler(this.editExportFileName_TextChanged);
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.BackColor = System.Drawing.Color.Transparent;
            this.label.Name = "label";
            // 
            // listViewExportPointFiles
            // 
            resources.ApplyResources(this.listViewExportPointFiles, "listViewExportPointFiles");
            this.listViewExportPointFiles.MultiSelect = false;
            this.listViewExportPointFiles.Name = "listViewExportPointFiles";
            this.listViewExportPointFiles.UseCompatibleStateImageBehavior = false;
            this.listViewExportPointFiles.View = System.Windows.Forms.View.List;
            this.listViewExportPointFiles.SelectedIndexChanged += new System.EventHandler(this.listViewExportPointFiles_SelectedIndexChanged);
            // 
            // DlgCommunicationWizard
            // 
            this.AcceptButton = this.buttonFinish;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.uiTabCommunication);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCommunicationWizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgCommunicationWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupAngleType)).EndInit();
            this.groupAngleType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupFormatDataType)).EndInit();
            this.groupFormatDataType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NewDocGroup)).EndInit();
            this.NewDocGroup.ResumeLayout(false);
            this.NewDocGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.JobGroup)).EndInit();
            this.JobGroup.ResumeLayout(false);
            this.JobGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupTransData)).EndInit();
            this.groupTransData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupFormatData)).EndInit();
            this.groupFormatData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupDataType)).EndInit();
            this.groupDataType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTabCommunication)).EndInit();
            this.uiTabCommunication.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage1.PerformLayout();
            this.uiTabPage2.ResumeLayout(false);
            this.uiTabPage2.PerformLayout();
            this.uiTabPage3.ResumeLayout(false);
            this.uiTabPage3.PerformLayout();
            this.uiTabPage4.ResumeLayout(false);
            this.uiTabPage4.PerformLayout();
            this.uiTabPage5.ResumeLayout(false);
            this.uiTabPage5.PerformLayout();
            this.labelFileNameExport.ResumeLayout(false);
            this.labelFileNameExport.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
