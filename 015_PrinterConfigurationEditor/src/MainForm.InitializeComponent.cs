using System.Windows.Forms;

namespace PrinterConfigurationEditor
{
    internal sealed partial class MainForm
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemFileNew = new System.Windows.Forms.MenuItem();
            this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
            this.menuItemFileSave = new System.Windows.Forms.MenuItem();
            this.menuItemFileSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItemFileExit = new System.Windows.Forms.MenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageBaseProperties = new System.Windows.Forms.TabPage();
            this.tabPageForms = new System.Windows.Forms.TabPage();
            this.tabPageColorMaps = new System.Windows.Forms.TabPage();
            this.tabPageWeightMaps = new System.Windows.Forms.TabPage();
            this.tabPageStyles = new System.Windows.Forms.TabPage();
            this.tabPageFontMaps = new System.Windows.Forms.TabPage();
            this.tabPagePrograms = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.labelDriverLongName = new System.Windows.Forms.Label();
            this.labelComments = new System.Windows.Forms.Label();
            this.richTextBoxComments = new System.Windows.Forms.RichTextBox();
            this.checkBoxDefineForms = new System.Windows.Forms.CheckBox();
            this.listViewForms = new System.Windows.Forms.ListView();
            this.columnHeaderFormName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFormSize = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFormMargins = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderActualName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDefaultForm = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDefaultScale = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStyleScale = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWeightScale = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAutoRotateDir = new System.Windows.Forms.ColumnHeader();
            this.buttonEditForms = new System.Windows.Forms.Button();
            this.buttonAddForm = new System.Windows.Forms.Button();
            this.buttonRemoveForm = new System.Windows.Forms.Button();
            this.buttonMoveFormUp = new System.Windows.Forms.Button();
            this.buttonMoveFormDown = new System.Windows.Forms.Button();
            this.checkBoxDefineColorMaps = new System.Windows.Forms.CheckBox();
            this.listViewColorMaps = new System.Windows.Forms.ListView();
            this.columnHeaderColorIndex = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrintColor = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrintTransparency = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrintGrayscale = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrintScreening = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrintWidth = new System.Windows.Forms.ColumnHeader();
            this.buttonEditColorMaps = new System.Windows.Forms.Button();
            this.checkBoxDefineWeightMaps = new System.Windows.Forms.CheckBox();
            this.listViewWeightMaps = new System.Windows.Forms.ListView();
            this.columnHeaderWeight = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWidth = new System.Windows.Forms.ColumnHeader();
            this.buttonEditWeightMaps = new System.Windows.Forms.Button();
            this.checkBoxDefineStyles = new System.Windows.Forms.CheckBox();
            this.listViewStyles = new System.Windows.Forms.ListView();
            this.columnHeaderStyleNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNoHardware = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOnOffPattern = new System.Windows.Forms.ColumnHeader();
            this.buttonEditStyles = new System.Windows.Forms.Button();
            this.checkBoxDefineFontMaps = new System.Windows.Forms.CheckBox();
            this.listViewFontMaps = new System.Windows.Forms.ListView();
            this.columnHeaderHwFont = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMsFont = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderHwKern = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderHwSizeRatio = new System.Windows.Forms.ColumnHeader();
            this.buttonAddFontMap = new System.Windows.Forms.Button();
            this.buttonEditFontMap = new System.Windows.Forms.Button();
            this.buttonRemoveFontMap = new System.Windows.Forms.Button();
            this.buttonMoveUpFontMap = new System.Windows.Forms.Button();
            this.buttonMoveDownFontMap = new System.Windows.Forms.Button();
            this.checkBoxDefinePrograms = new System.Windows.Forms.CheckBox();
            this.listViewPrograms = new System.Windows.Forms.ListView();
            this.columnHeaderCommand = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWhen = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWait = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAlert = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTimeout = new System.Windows.Forms.ColumnHeader();
            this.buttonAddProgram = new System.Windows.Forms.Button();
            this.buttonEditProgram = new System.Windows.Forms.Button();
            this.buttonRemoveProgram = new System.Windows.Forms.Button();
            this.buttonMoveUpProgram = new System.Windows.Forms.Button();
            this.buttonMoveDownProgram = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageBaseProperties.SuspendLayout();
            this.tabPageForms.SuspendLayout();
            this.tabPageColorMaps.SuspendLayout();
            this.tabPageWeightMaps.SuspendLayout();
            this.tabPageStyles.SuspendLayout();
            this.tabPageFontMaps.SuspendLayout();
            this.tabPagePrograms.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFileNew,
            this.menuItemFileOpen,
            this.menuItemFileSave,
            this.menuItemFileSaveAs,
            this.menuItemFileExit});
            this.menuItemFile.Text = "&File";
            // 
            // menuItemFileNew
            // 
            this.menuItemFileNew.Index = 0;
            this.menuItemFileNew.Text = "&New...";
            this.menuItemFileNew.Click += new System.EventHandler(this.menuItemFileNew_Click);
            // 
            // menuItemFileOpen
            // 
            this.menuItemFileOpen.Index = 1;
            this.menuItemFileOpen.Text = "&Open...";
            this.menuItemFileOpen.Click += new System.EventHandler(this.menuItemFileOpen_Click);
            // 
            // menuItemFileSave
            // 
            this.menuItemFileSave.Index = 2;
            this.menuItemFileSave.Text = "&Save";
            this.menuItemFileSave.Click += new System.EventHandler(this.menuItemFileSave_Click);
            // 
            // menuItemFileSaveAs
            // 
            this.menuItemFileSaveAs.Index = 3;
            this.menuItemFileSaveAs.Text = "Save &As...";
            this.menuItemFileSaveAs.Click += new System.EventHandler(this.menuItemFileSaveAs_Click);
            // 
            // menuItemFileExit
            // 
            this.menuItemFileExit.Index = 4;
            this.menuItemFileExit.Text = "E&xit";
            this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageBaseProperties);
            this.tabControl.Controls.Add(this.tabPageForms);
            this.tabControl.Controls.Add(this.tabPageColorMaps);
            this.tabControl.Controls.Add(this.tabPageWeightMaps);
            this.tabControl.Controls.Add(this.tabPageStyles);
            this.tabControl.Controls.Add(this.tabPageFontMaps);
            this.tabControl.Controls.Add(this.tabPagePrograms);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(640, 400);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.labelFileName);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.labelDriverLongName);
            this.tabPageGeneral.Controls.Add(this.labelComments);
            this.tabPageGeneral.Controls.Add(this.richTextBoxComments);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(632, 374);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            // 
            // tabPageBaseProperties
            // 
            this.tabPageBaseProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageBaseProperties.Name = "tabPageBaseProperties";
            this.tabPageBaseProperties.Size = new System.Drawing.Size(632, 374);
            this.tabPageBaseProperties.TabIndex = 1;
            this.tabPageBaseProperties.Text = "Base Properties";
            // 
            // tabPageForms
            // 
            this.tabPageForms.Controls.Add(this.checkBoxDefineForms);
            this.tabPageForms.Controls.Add(this.listViewForms);
            this.tabPageForms.Controls.Add(this.buttonEditForms);
            this.tabPageForms.Controls.Add(this.buttonAddForm);
            this.tabPageForms.Controls.Add(this.buttonRemoveForm);
            this.tabPageForms.Controls.Add(this.buttonMoveFormUp);
            this.tabPageForms.Controls.Add(this.buttonMoveFormDown);
            this.tabPageForms.Location = new System.Drawing.Point(4, 22);
            this.tabPageForms.Name = "tabPageForms";
            this.tabPageForms.Size = new System.Drawing.Size(632, 374);
            this.tabPageForms.TabIndex = 2;
            this.tabPageForms.Text = "Forms";
            // 
            // tabPageColorMaps
            // 
            this.tabPageColorMaps.Controls.Add(this.checkBoxDefineColorMaps);
            this.tabPageColorMaps.Controls.Add(this.listViewColorMaps);
            this.tabPageColorMaps.Controls.Add(this.buttonEditColorMaps);
            this.tabPageColorMaps.Location = new System.Drawing.Point(4, 22);
            this.tabPageColorMaps.Name = "tabPageColorMaps";
            this.tabPageColorMaps.Size = new System.Drawing.Size(632, 374);
            this.tabPageColorMaps.TabIndex = 3;
            this.tabPageColorMaps.Text = "Color Maps";
            // 
            // tabPageWeightMaps
            // 
            this.tabPageWeightMaps.Controls.Add(this.checkBoxDefineWeightMaps);
            this.tabPageWeightMaps.Controls.Add(this.listViewWeightMaps);
            this.tabPageWeightMaps.Controls.Add(this.buttonEditWeightMaps);
            this.tabPageWeightMaps.Location = new System.Drawing.Point(4, 22);
            this.tabPageWeightMaps.Name = "tabPageWeightMaps";
            this.tabPageWeightMaps.Size = new System.Drawing.Size(632, 374);
            this.tabPageWeightMaps.TabIndex = 4;
            this.tabPageWeightMaps.Text = "Weight Maps";
            // 
            // tabPageStyles
            // 
            this.tabPageStyles.Controls.Add(this.checkBoxDefineStyles);
            this.tabPageStyles.Controls.Add(this.listViewStyles);
            this.tabPageStyles.Controls.Add(this.buttonEditStyles);
            this.tabPageStyles.Location = new System.Drawing.Point(4, 22);
            this.tabPageStyles.Name = "tabPageStyles";
            this.tabPageStyles.Size = new System.Drawing.Size(632, 374);
            this.tabPageStyles.TabIndex = 5;
            this.tabPageStyles.Text = "Styles";
            // 
            // tabPageFontMaps
            // 
            this.tabPageFontMaps.Controls.Add(this.checkBoxDefineFontMaps);
            this.tabPageFontMaps.Controls.Add(this.listViewFontMaps);
            this.tabPageFontMaps.Controls.Add(this.buttonAddFontMap);
            this.tabPageFontMaps.Controls.Add(this.buttonEditFontMap);
            this.tabPageFontMaps.Controls.Add(this.buttonRemoveFontMap);
            this.tabPageFontMaps.Controls.Add(this.buttonMoveUpFontMap);
            this.tabPageFontMaps.Controls.Add(this.buttonMoveDownFontMap);
            this.tabPageFontMaps.Location = new System.Drawing.Point(4, 22);
            this.tabPageFontMaps.Name = "tabPageFontMaps";
            this.tabPageFontMaps.Size = new System.Drawing.Size(632, 374);
            this.tabPageFontMaps.TabIndex = 6;
            this.tabPageFontMaps.Text = "Font Maps";
            // 
            // tabPagePrograms
            // 
            this.tabPagePrograms.Controls.Add(this.checkBoxDefinePrograms);
            this.tabPagePrograms.Controls.Add(this.listViewPrograms);
            this.tabPagePrograms.Controls.Add(this.buttonAddProgram);
            this.tabPagePrograms.Controls.Add(this.buttonEditProgram);
            this.tabPagePrograms.Controls.Add(this.buttonRemoveProgram);
            this.tabPagePrograms.Controls.Add(this.buttonMoveUpProgram);
            this.tabPagePrograms.Controls.Add(this.buttonMoveDownProgram);
            this.tabPagePrograms.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrograms.Name = "tabPagePrograms";
            this.tabPagePrograms.Size = new System.Drawing.Size(632, 374);
            this.tabPagePrograms.TabIndex = 7;
            this.tabPagePrograms.Text = "Programs";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "File:";
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(96, 12);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(520, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Driver:";
            // 
            // labelDriverLongName
            // 
            this.labelDriverLongName.Location = new System.Drawing.Point(96, 40);
            this.labelDriverLongName.Name = "labelDriverLongName";
            this.labelDriverLongName.Size = new System.Drawing.Size(520, 20);
            // 
            // labelComments
            // 
            this.labelComments.Location = new System.Drawing.Point(8, 68);
            this.labelComments.Name = "labelComments";
            this.labelComments.Size = new System.Drawing.Size(120, 20);
            this.labelComments.Text = "Comments:";
            // 
            // richTextBoxComments
            // 
            this.richTextBoxComments.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.richTextBoxComments.Location = new System.Drawing.Point(8, 92);
            this.richTextBoxComments.Name = "richTextBoxComments";
            this.richTextBoxComments.Size = new System.Drawing.Size(612, 272);
            this.richTextBoxComments.TextChanged += new System.EventHandler(this.richTextBoxComments_TextChanged);
            // 
            // checkBoxDefineForms
            // 
            this.checkBoxDefineForms.Location = new System.Drawing.Point(8, 8);
            this.checkBoxDefineForms.Name = "checkBoxDefineForms";
            this.checkBoxDefineForms.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDefineForms.TabIndex = 0;
            this.checkBoxDefineForms.Text = "Define Forms";
            this.checkBoxDefineForms.CheckedChanged += new System.EventHandler(this.checkBoxDefineForms_CheckedChanged);
            // 
            // listViewForms
            // 
            this.listViewForms.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listViewForms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFormName,
            this.columnHeaderFormSize,
            this.columnHeaderFormMargins,
            this.columnHeaderActualName,
            this.columnHeaderDefaultForm,
            this.columnHeaderDefaultScale,
            this.columnHeaderStyleScale,
            this.columnHeaderWeightScale,
            this.columnHeaderAutoRotateDir});
            this.listViewForms.FullRowSelect = true;
            this.listViewForms.HideSelection = false;
            this.listViewForms.Location = new System.Drawing.Point(8, 32);
            this.listViewForms.Name = "listViewForms";
            this.listViewForms.Size = new System.Drawing.Size(524, 332);
            this.listViewForms.TabIndex = 1;
            this.listViewForms.UseCompatibleStateImageBehavior = false;
            this.listViewForms.View = System.Windows.Forms.View.Details;
            this.listViewForms.SelectedIndexChanged += new System.EventHandler(this.listViewForms_SelectedIndexChanged);
            this.listViewForms.DoubleClick += new System.EventHandler(this.listViewForms_DoubleClick);
            // 
            // buttonEditForms
            // 
            this.buttonEditForms.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditForms.Location = new System.Drawing.Point(544, 32);
            this.buttonEditForms.Name = "buttonEditForms";
            this.buttonEditForms.Size = new System.Drawing.Size(80, 23);
            this.buttonEditForms.TabIndex = 2;
            this.buttonEditForms.Text = "Edit Forms";
            this.buttonEditForms.Click += new System.EventHandler(this.buttonEditForms_Click);
            // 
            // buttonAddForm
            // 
            this.buttonAddForm.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonAddForm.Location = new System.Drawing.Point(544, 62);
            this.buttonAddForm.Name = "buttonAddForm";
            this.buttonAddForm.Size = new System.Drawing.Size(80, 23);
            this.buttonAddForm.TabIndex = 3;
            this.buttonAddForm.Text = "Add Form";
            this.buttonAddForm.Click += new System.EventHandler(this.buttonAddForm_Click);
            // 
            // buttonRemoveForm
            // 
            this.buttonRemoveForm.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonRemoveForm.Location = new System.Drawing.Point(544, 92);
            this.buttonRemoveForm.Name = "buttonRemoveForm";
            this.buttonRemoveForm.Size = new System.Drawing.Size(80, 23);
            this.buttonRemoveForm.TabIndex = 4;
            this.buttonRemoveForm.Text = "Remove Form";
            this.buttonRemoveForm.Click += new System.EventHandler(this.buttonRemoveForm_Click);
            // 
            // buttonMoveFormUp
            // 
            this.buttonMoveFormUp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonMoveFormUp.Location = new System.Drawing.Point(544, 122);
            this.buttonMoveFormUp.Name = "buttonMoveFormUp";
            this.buttonMoveFormUp.Size = new System.Drawing.Size(80, 23);
            this.buttonMoveFormUp.TabIndex = 5;
            this.buttonMoveFormUp.Text = "Move Form Up";
            this.buttonMoveFormUp.Click += new System.EventHandler(this.buttonMoveFormUp_Click);
            // 
            // buttonMoveFormDown
            // 
            this.buttonMoveFormDown.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonMoveFormDown.Location = new System.Drawing.Point(544, 152);
            this.buttonMoveFormDown.Name = "buttonMoveFormDown";
            this.buttonMoveFormDown.Size = new System.Drawing.Size(80, 23);
            this.buttonMoveFormDown.TabIndex = 6;
            this.buttonMoveFormDown.Text = "Move Form Down";
            this.buttonMoveFormDown.Click += new System.EventHandler(this.buttonMoveFormDown_Click);
            // 
            // checkBoxDefineColorMaps
            // 
            this.checkBoxDefineColorMaps.Location = new System.Drawing.Point(8, 8);
            this.checkBoxDefineColorMaps.Name = "checkBoxDefineColorMaps";
            this.checkBoxDefineColorMaps.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDefineColorMaps.TabIndex = 0;
            this.checkBoxDefineColorMaps.Text = "Define Color Maps";
            this.checkBoxDefineColorMaps.CheckedChanged += new System.EventHandler(this.checkBoxDefineColorMaps_CheckedChanged);
            // 
            // listViewColorMaps
            // 
            this.listViewColorMaps.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listViewColorMaps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderColorIndex,
            this.columnHeaderPrintColor,
            this.columnHeaderPrintTransparency,
            this.columnHeaderPrintGrayscale,
            this.columnHeaderPrintScreening,
            this.columnHeaderPrintWidth});
            this.listViewColorMaps.FullRowSelect = true;
            this.listViewColorMaps.HideSelection = false;
            this.listViewColorMaps.Location = new System.Drawing.Point(8, 32);
            this.listViewColorMaps.Name = "listViewColorMaps";
            this.listViewColorMaps.Size = new System.Drawing.Size(524, 332);
            this.listViewColorMaps.TabIndex = 1;
            this.listViewColorMaps.UseCompatibleStateImageBehavior = false;
            this.listViewColorMaps.View = System.Windows.Forms.View.Details;
            this.listViewColorMaps.SelectedIndexChanged += new System.EventHandler(this.listViewColorMaps_SelectedIndexChanged);
            this.listViewColorMaps.DoubleClick += new System.EventHandler(this.listViewColorMaps_DoubleClick);
            // 
            // buttonEditColorMaps
            // 
            this.buttonEditColorMaps.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditColorMaps.Location = new System.Drawing.Point(544, 32);
            this.buttonEditColorMaps.Name = "buttonEditColorMaps";
            this.buttonEditColorMaps.Size = new System.Drawing.Size(80, 23);
            this.buttonEditColorMaps.TabIndex = 2;
            this.buttonEditColorMaps.Text = "Edit Color Maps";
            this.buttonEditColorMaps.Click += new System.EventHandler(this.buttonEditColorMaps_Click);
            // 
            // checkBoxDefineWeightMaps
            // 
            this.checkBoxDefineWeightMaps.Location = new System.Drawing.Point(8, 8);
            this.checkBoxDefineWeightMaps.Name = "checkBoxDefineWeightMaps";
            this.checkBoxDefineWeightMaps.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDefineWeightMaps.TabIndex = 0;
            this.checkBoxDefineWeightMaps.Text = "Define Weight Maps";
            this.checkBoxDefineWeightMaps.CheckedChanged += new System.EventHandler(this.checkBoxDefineWeightMaps_CheckedChanged);
            // 
            // listViewWeightMaps
            // 
            this.listViewWeightMaps.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listViewWeightMaps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderWeight,
            this.columnHeaderWidth});
            this.listViewWeightMaps.FullRowSelect = true;
            this.listViewWeightMaps.HideSelection = false;
            this.listViewWeightMaps.Location = new System.Drawing.Point(8, 32);
            this.listViewWeightMaps.Name = "listViewWeightMaps";
            this.listViewWeightMaps.Size = new System.Drawing.Size(524, 332);
            this.listViewWeightMaps.TabIndex = 1;
            this.listViewWeightMaps.UseCompatibleStateImageBehavior = false;
            this.listViewWeightMaps.View = System.Windows.Forms.View.Details;
            this.listViewWeightMaps.SelectedIndexChanged += new System.EventHandler(this.listViewWeightMaps_SelectedIndexChanged);
            this.listViewWeightMaps.DoubleClick += new System.EventHandler(this.listViewWeightMaps_DoubleClick);
            // 
            // buttonEditWeightMaps
            // 
            this.buttonEditWeightMaps.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditWeightMaps.Location = new System.Drawing.Point(544, 32);
            this.buttonEditWeightMaps.Name = "buttonEditWeightMaps";
            this.buttonEditWeightMaps.Size = new System.Drawing.Size(80, 23);
            this.buttonEditWeightMaps.TabIndex = 2;
            this.buttonEditWeightMaps.Text = "Edit Weight Maps";
            this.buttonEditWeightMaps.Click += new System.EventHandler(this.buttonEditWeightMaps_Click);
            // 
            // checkBoxDefineStyles
            // 
            this.checkBoxDefineStyles.Location = new System.Drawing.Point(8, 8);
            this.checkBoxDefineStyles.Name = "checkBoxDefineStyles";
            this.checkBoxDefineStyles.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDefineStyles.TabIndex = 0;
            this.checkBoxDefineStyles.Text = "Define Styles";
            this.checkBoxDefineStyles.CheckedChanged += new System.EventHandler(this.checkBoxDefineStyles_CheckedChanged);
            // 
            // listViewStyles
            // 
            this.listViewStyles.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listViewStyles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderStyleNumber,
            this.columnHeaderNoHardware,
            this.columnHeaderOnOffPattern});
            this.listViewStyles.FullRowSelect = true;
            this.listViewStyles.HideSelection = false;
            this.listViewStyles.Location = new System.Drawing.Point(8, 32);
            this.listViewStyles.Name = "listViewStyles";
            this.listViewStyles.Size = new System.Drawing.Size(524, 332);
            this.listViewStyles.TabIndex = 1;
            this.listViewStyles.UseCompatibleStateImageBehavior = false;
            this.listViewStyles.View = System.Windows.Forms.View.Details;
            this.listViewStyles.SelectedIndexChanged += new System.EventHandler(this.listViewStyles_SelectedIndexChanged);
            this.listViewStyles.DoubleClick += new System.EventHandler(this.listViewStyles_DoubleClick);
            // 
            // buttonEditStyles
            // 
            this.buttonEditStyles.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditStyles.Location = new System.Drawing.Point(544, 32);
            this.buttonEditStyles.Name = "buttonEditStyles";
            this.buttonEditStyles.Size = new System.Drawing.Size(80, 23);
            this.buttonEditStyles.TabIndex = 2;
            this.buttonEditStyles.Text = "Edit Styles";
            this.buttonEditStyles.Click += new System.EventHandler(this.buttonEditStyles_Click);
            // 
            // checkBoxDefineFontMaps
            // 
            this.checkBoxDefineFontMaps.Location = new System.Drawing.Point(8, 8);
            this.checkBoxDefineFontMaps.Name = "checkBoxDefineFontMaps";
            this.checkBoxDefineFontMaps.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDefineFontMaps.TabIndex = 0;
            this.checkBoxDefineFontMaps.Text = "Define Font Maps";
            this.checkBoxDefineFontMaps.CheckedChanged += new System.EventHandler(this.checkBoxDefineFontMaps_CheckedChanged);
            // 
            // listViewFontMaps
            // 
            this.listViewFontMaps.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listViewFontMaps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderHwFont,
            this.columnHeaderMsFont,
            this.columnHeaderHwKern,
            this.columnHeaderHwSizeRatio});
            this.listViewFontMaps.FullRowSelect = true;
            this.listViewFontMaps.HideSelection = false;
            this.listViewFontMaps.Location = new System.Drawing.Point(8, 32);
            this.listViewFontMaps.Name = "listViewFontMaps";
            this.listViewFontMaps.Size = new System.Drawing.Size(524, 332);
            this.listViewFontMaps.TabIndex = 1;
            this.listViewFontMaps.UseCompatibleStateImageBehavior = false;
            this.listViewFontMaps.View = System.Windows.Forms.View.Details;
            this.listViewFontMaps.SelectedIndexChanged += new System.EventHandler(this.listViewFontMaps_SelectedIndexChanged);
            this.listViewFontMaps.DoubleClick += new System.EventHandler(this.listViewFontMaps_DoubleClick);
            // 
            // buttonAddFontMap
            // 
            this.buttonAddFontMap.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonAddFontMap.Location = new System.Drawing.Point(544, 32);
            this.buttonAddFontMap.Name = "buttonAddFontMap";
            this.buttonAddFontMap.Size = new System.Drawing.Size(80, 23);
            this.buttonAddFontMap.TabIndex = 2;
            this.buttonAddFontMap.Text = "Add Font Map";
            this.buttonAddFontMap.Click += new System.EventHandler(this.buttonAddFontMap_Click);
            // 
            // buttonEditFontMap
            // 
            this.buttonEditFontMap.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditFontMap.Location = new System.Drawing.Point(544, 62);
            this.buttonEditFontMap.Name = "buttonEditFontMap";
            this.buttonEditFontMap.Size = new System.Drawing.Size(80, 23);
            this.buttonEditFontMap.TabIndex = 3;
            this.buttonEditFontMap.Text = "Edit Font Map";
            this.buttonEditFontMap.Click += new System.EventHandler(this.buttonEditFontMap_Click);
            // 
            // buttonRemoveFontMap
            // 
            this.buttonRemoveFontMap.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonRemoveFontMap.Location = new System.Drawing.Point(544, 92);
            this.buttonRemoveFontMap.Name = "buttonRemoveFontMap";
            this.buttonRemoveFontMap.Size = new System.Drawing.Size(80, 23);
            this.buttonRemoveFontMap.TabIndex = 4;
            this.buttonRemoveFontMap.Text = "Remove Font Map";
            this.buttonRemoveFontMap.Click += new System.EventHandler(this.buttonRemoveFontMap_Click);
            // 
            // buttonMoveUpFontMap
            // 
            this.buttonMoveUpFontMap.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonMoveUpFontMap.Location = new System.Drawing.Point(544, 122);
            this.buttonMoveUpFontMap.Name = "buttonMoveUpFontMap";
            this.buttonMoveUpFontMap.Size = new System.Drawing.Size(80, 23);
            this.buttonMoveUpFontMap.TabIndex = 5;
            this.buttonMoveUpFontMap.Text = "Move Up Font Map";
            this.buttonMoveUpFontMap.Click += new System.EventHandler(this.buttonMoveUpFontMap_Click);
            // 
            // buttonMoveDownFontMap
            // 
            this.buttonMoveDownFontMap.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonMoveDownFontMap.Location = new System.Drawing.Point(544, 152);
            this.buttonMoveDownFontMap.Name = "buttonMoveDownFontMap";
            this.buttonMoveDownFontMap.Size = new System.Drawing.Size(80, 23);
            this.buttonMoveDownFontMap.TabIndex = 6;
            this.buttonMoveDownFontMap.Text = "Move Down Font Map";
            this.buttonMoveDownFontMap.Click += new System.EventHandler(this.buttonMoveDownFontMap_Click);
            // 
            // checkBoxDefinePrograms
            // 
            this.checkBoxDefinePrograms.Location = new System.Drawing.Point(8, 8);
            this.checkBoxDefinePrograms.Name = "checkBoxDefinePrograms";
            this.checkBoxDefinePrograms.Size = new System.Drawing.Size(300, 20);
            this.checkBoxDefinePrograms.TabIndex = 0;
            this.checkBoxDefinePrograms.Text = "Define Programs";
            this.checkBoxDefinePrograms.CheckedChanged += new System.EventHandler(this.checkBoxDefinePrograms_CheckedChanged);
            // 
            // listViewPrograms
            // 
            this.listViewPrograms.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listViewPrograms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCommand,
            this.columnHeaderWhen,
            this.columnHeaderWait,
            this.columnHeaderAlert,
            this.columnHeaderTimeout});
            this.listViewPrograms.FullRowSelect = true;
            this.listViewPrograms.HideSelection = false;
            this.listViewPrograms.Location = new System.Drawing.Point(8, 32);
            this.listViewPrograms.Name = "listViewPrograms";
            this.listViewPrograms.Size = new System.Drawing.Size(524, 332);
            this.listViewPrograms.TabIndex = 1;
            this.listViewPrograms.UseCompatibleStateImageBehavior = false;
            this.listViewPrograms.View = System.Windows.Forms.View.Details;
            this.listViewPrograms.SelectedIndexChanged += new System.EventHandler(this.listViewPrograms_SelectedIndexChanged);
            this.listViewPrograms.DoubleClick += new System.EventHandler(this.listViewPrograms_DoubleClick);
            // 
            // buttonAddProgram
            // 
            this.buttonAddProgram.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonAddProgram.Location = new System.Drawing.Point(544, 32);
            this.buttonAddProgram.Name = "buttonAddProgram";
            this.buttonAddProgram.Size = new System.Drawing.Size(80, 23);
            this.buttonAddProgram.TabIndex = 2;
            this.buttonAddProgram.Text = "Add Program";
            this.buttonAddProgram.Click += new System.EventHandler(this.buttonAddProgram_Click);
            // 
            // buttonEditProgram
            // 
            this.buttonEditProgram.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonEditProgram.Location = new System.Drawing.Point(544, 62);
            this.buttonEditProgram.Name = "buttonEditProgram";
            this.buttonEditProgram.Size = new System.Drawing.Size(80, 23);
            this.buttonEditProgram.TabIndex = 3;
            this.buttonEditProgram.Text = "Edit Program";
            this.buttonEditProgram.Click += new System.EventHandler(this.buttonEditProgram_Click);
            // 
            // buttonRemoveProgram
            // 
            this.buttonRemoveProgram.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonRemoveProgram.Location = new System.Drawing.Point(544, 92);
            this.buttonRemoveProgram.Name = "buttonRemoveProgram";
            this.buttonRemoveProgram.Size = new System.Drawing.Size(80, 23);
            this.buttonRemoveProgram.TabIndex = 4;
            this.buttonRemoveProgram.Text = "Remove Program";
            this.buttonRemoveProgram.Click += new System.EventHandler(this.buttonRemoveProgram_Click);
            // 
            // buttonMoveUpProgram
            // 
            this.buttonMoveUpProgram.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonMoveUpProgram.Location = new System.Drawing.Point(544, 122);
            this.buttonMoveUpProgram.Name = "buttonMoveUpProgram";
            this.buttonMoveUpProgram.Size = new System.Drawing.Size(80, 23);
            this.buttonMoveUpProgram.TabIndex = 5;
            this.buttonMoveUpProgram.Text = "Move Up Program";
            this.buttonMoveUpProgram.Click += new System.EventHandler(this.buttonMoveUpProgram_Click);
            // 
            // buttonMoveDownProgram
            // 
            this.buttonMoveDownProgram.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonMoveDownProgram.Location = new System.Drawing.Point(544, 152);
            this.buttonMoveDownProgram.Name = "buttonMoveDownProgram";
            this.buttonMoveDownProgram.Size = new System.Drawing.Size(80, 23);
            this.buttonMoveDownProgram.TabIndex = 6;
            this.buttonMoveDownProgram.Text = "Move Down Program";
            this.buttonMoveDownProgram.Click += new System.EventHandler(this.buttonMoveDownProgram_Click);
            // 
            // columnHeaderFormName
            // 
            this.columnHeaderFormName.Text = "Form Name";
            this.columnHeaderFormName.Width = 100;
            // 
            // columnHeaderFormSize
            // 
            this.columnHeaderFormSize.Text = "Form Size";
            this.columnHeaderFormSize.Width = 100;
            // 
            // columnHeaderFormMargins
            // 
            this.columnHeaderFormMargins.Text = "Form Margins";
            this.columnHeaderFormMargins.Width = 100;
            // 
            // columnHeaderActualName
            // 
            this.columnHeaderActualName.Text = "Actual Name";
            this.columnHeaderActualName.Width = 100;
            // 
            // columnHeaderDefaultForm
            // 
            this.columnHeaderDefaultForm.Text = "Default Form";
            this.columnHeaderDefaultForm.Width = 100;
            // 
            // columnHeaderDefaultScale
            // 
            this.columnHeaderDefaultScale.Text = "Default Scale";
            this.columnHeaderDefaultScale.Width = 100;
            // 
            // columnHeaderStyleScale
            // 
            this.columnHeaderStyleScale.Text = "Style Scale";
            this.columnHeaderStyleScale.Width = 100;
            // 
            // columnHeaderWeightScale
            // 
            this.columnHeaderWeightScale.Text = "Weight Scale";
            this.columnHeaderWeightScale.Width = 100;
            // 
            // columnHeaderAutoRotateDir
            // 
            this.columnHeaderAutoRotateDir.Text = "Auto Rotate Dir";
            this.columnHeaderAutoRotateDir.Width = 100;
            // 
            // columnHeaderColorIndex
            // 
            this.columnHeaderColorIndex.Text = "Color Index";
            this.columnHeaderColorIndex.Width = 100;
            // 
            // columnHeaderPrintColor
            // 
            this.columnHeaderPrintColor.Text = "Print Color";
            this.columnHeaderPrintColor.Width = 100;
            // 
            // columnHeaderPrintTransparency
            // 
            this.columnHeaderPrintTransparency.Text = "Print Transparency";
            this.columnHeaderPrintTransparency.Width = 100;
            // 
            // columnHeaderPrintGrayscale
            // 
            this.columnHeaderPrintGrayscale.Text = "Print Grayscale";
            this.columnHeaderPrintGrayscale.Width = 100;
            // 
            // columnHeaderPrintScreening
            // 
            this.columnHeaderPrintScreening.Text = "Print Screening";
            this.columnHeaderPrintScreening.Width = 100;
            // 
            // columnHeaderPrintWidth
            // 
            this.columnHeaderPrintWidth.Text = "Print Width";
            this.columnHeaderPrintWidth.Width = 100;
            // 
            // columnHeaderWeight
            // 
            this.columnHeaderWeight.Text = "Weight";
            this.columnHeaderWeight.Width = 100;
            // 
            // columnHeaderWidth
            // 
            this.columnHeaderWidth.Text = "Width";
            this.columnHeaderWidth.Width = 100;
            // 
            // columnHeaderStyleNumber
            // 
            this.columnHeaderStyleNumber.Text = "Style Number";
            this.columnHeaderStyleNumber.Width = 100;
            // 
            // columnHeaderNoHardware
            // 
            this.columnHeaderNoHardware.Text = "No Hardware";
            this.columnHeaderNoHardware.Width = 100;
            // 
            // columnHeaderOnOffPattern
            // 
            this.columnHeaderOnOffPattern.Text = "On Off Pattern";
            this.columnHeaderOnOffPattern.Width = 100;
            // 
            // columnHeaderHwFont
            // 
            this.columnHeaderHwFont.Text = "Hw Font";
            this.columnHeaderHwFont.Width = 100;
            // 
            // columnHeaderMsFont
            // 
            this.columnHeaderMsFont.Text = "Ms Font";
            this.columnHeaderMsFont.Width = 100;
            // 
            // columnHeaderHwKern
            // 
            this.columnHeaderHwKern.Text = "Hw Kern";
            this.columnHeaderHwKern.Width = 100;
            // 
            // columnHeaderHwSizeRatio
            // 
            this.columnHeaderHwSizeRatio.Text = "Hw Size Ratio";
            this.columnHeaderHwSizeRatio.Width = 100;
            // 
            // columnHeaderCommand
            // 
            this.columnHeaderCommand.Text = "Command";
            this.columnHeaderCommand.Width = 100;
            // 
            // columnHeaderWhen
            // 
            this.columnHeaderWhen.Text = "When";
            this.columnHeaderWhen.Width = 100;
            // 
            // columnHeaderWait
            // 
            this.columnHeaderWait.Text = "Wait";
            this.columnHeaderWait.Width = 100;
            // 
            // columnHeaderAlert
            // 
            this.columnHeaderAlert.Text = "Alert";
            this.columnHeaderAlert.Width = 100;
            // 
            // columnHeaderTimeout
            // 
            this.columnHeaderTimeout.Text = "Timeout";
            this.columnHeaderTimeout.Width = 100;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.tabControl);
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.Closed += new System.EventHandler(this.MainForm_Closed);
            DockListPage(this.tabPageForms, this.listViewForms, this.buttonEditForms, this.buttonAddForm, this.buttonRemoveForm, this.buttonMoveFormUp, this.buttonMoveFormDown);
            DockListPage(this.tabPageColorMaps, this.listViewColorMaps, this.buttonEditColorMaps);
            DockListPage(this.tabPageWeightMaps, this.listViewWeightMaps, this.buttonEditWeightMaps);
            DockListPage(this.tabPageStyles, this.listViewStyles, this.buttonEditStyles);
            DockListPage(this.tabPageFontMaps, this.listViewFontMaps, this.buttonAddFontMap, this.buttonEditFontMap, this.buttonRemoveFontMap, this.buttonMoveUpFontMap, this.buttonMoveDownFontMap);
            DockListPage(this.tabPagePrograms, this.listViewPrograms, this.buttonAddProgram, this.buttonEditProgram, this.buttonRemoveProgram, this.buttonMoveUpProgram, this.buttonMoveDownProgram);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageBaseProperties.ResumeLayout(false);
            this.tabPageForms.ResumeLayout(false);
            this.tabPageColorMaps.ResumeLayout(false);
            this.tabPageWeightMaps.ResumeLayout(false);
            this.tabPageStyles.ResumeLayout(false);
            this.tabPageFontMaps.ResumeLayout(false);
            this.tabPagePrograms.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Lays a list page out by docking: its buttons in a column at the right, its list filling the rest below the
        /// define box. Docking places them from the page's size when the page is shown, so the buttons stay beside the
        /// list and inside the window whatever size the window was given while the page was hidden.
        /// </summary>
        private static void DockListPage(TabPage page, ListView list, params Button[] buttons)
        {
            Panel column = new Panel();
            column.Dock = DockStyle.Right;
            column.Width = 96;
            foreach (Button button in buttons)
            {
                button.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                button.Location = new System.Drawing.Point(8, button.Top - 32);
                column.Controls.Add(button);
            }
            list.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            list.Dock = DockStyle.Fill;
            page.Padding = new Padding(8, 32, 0, 8);
            page.Controls.Add(column);
        }
    }
}
