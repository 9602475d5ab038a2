namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgPavement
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
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridLayers_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPavement));
            this.gridLayers = new CPControls.CPGridEX();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.infoToolItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelView = new System.Windows.Forms.Panel();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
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
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.label1 = new System.Windows.Forms.Label();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.groupStartEnd = new Janus.Windows.EditControls.UIGroupBox();
            this.radioBorder = new Janus.Windows.EditControls.UIRadioButton();
            this.radioShoulder = new Janus.Windows.EditControls.UIRadioButton();
            this.radioFormula = new Janus.Windows.EditControls.UIRadioButton();
            this.radioParallel = new Janus.Windows.EditControls.UIRadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.editFormulaPlataform1 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFormulaSubgrade = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editFormulaPlataform0 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkEPoint = new Janus.Windows.EditControls.UICheckBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.editRightCutHeightConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightCutWidth2Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightCutWidth1Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightCutSlopeConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftCutHeightConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftCutWidth2Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftCutWidth1Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftCutSlopeConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.editRightFillHeightConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightFillWidth2Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightFillWidth1Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightFillSlopeConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftFillHeightConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftFillWidth2Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftFillWidth1Concordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftFillSlopeConcordance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.buttonClear = new Janus.Windows.EditControls.UIButton();
            this.buttonCopy = new Janus.Windows.EditControls.UIButton();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.editLeftVegetal = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editLeftDistance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightVegetal = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightDistance = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.buttonView = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox8 = new Janus.Windows.EditControls.UIGroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayers)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupStartEnd)).BeginInit();
            this.groupStartEnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox8)).BeginInit();
            this.uiGroupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridLayers
            // 
            this.gridLayers.AlternatingColors = true;
            this.gridLayers.AutomaticSort = false;
            this.gridLayers.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridLayers.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridLayers.ConfigName = null;
            this.gridLayers.ContextMenuStrip = this.contextMenu;
            resources.ApplyResources(gridLayers_DesignTimeLayout, "gridLayers_DesignTimeLayout");
            this.gridLayers.DesignTimeLayout = gridLayers_DesignTimeLayout;
            resources.ApplyResources(this.gridLayers, "gridLayers");
            this.gridLayers.GroupByBoxVisible = false;
            this.gridLayers.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridLayers.Name = "gridLayers";
            this.gridLayers.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridLayers.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridLayers.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridLayers.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLayers.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.gridLayers.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.grid_FormattingRow);
            this.gridLayers.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            this.gridLayers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addLineItem,
            this.insertLineItem,
            this.deleteLineItem,
            this.deleteAllItem,
            this.toolStripSeparator1,
            this.infoToolItem});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // addLineItem
            // 
            this.addLineItem.Name = "addLineItem";
            resources.ApplyResources(this.addLineItem, "addLineItem");
            this.addLineItem.Click += new System.EventHandler(this.addLineItem_Click);
            // 
            // insertLineItem
            // 
            resources.ApplyResources(this.insertLineItem, "insertLineItem");
            this.insertLineItem.Name = "insertLineItem";
            this.insertLineItem.Click += new System.EventHandler(this.insertLineItem_Click);
            // 
            // deleteLineItem
            // 
            resources.ApplyResources(this.deleteLineItem, "deleteLineItem");
            this.deleteLineItem.Name = "deleteLineItem";
            this.deleteLineItem.Click += new System.EventHandler(this.deleteLineItem_Click);
            // 
            // deleteAllItem
            // 
            resources.ApplyResources(this.deleteAllItem, "deleteAllItem");
            this.deleteAllItem.Name = "deleteAllItem";
            this.deleteAllItem.Click += new System.EventHandler(this.deleteAllItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // infoToolItem
            // 
            resources.ApplyResources(this.infoToolItem, "infoToolItem");
            this.infoToolItem.Name = "infoToolItem";
            this.infoToolItem.Click += new System.EventHandler(this.infoToolItem_Click);
            // 
            // panelView
            // 
            this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelView, "panelView");
            this.panelView.Name = "panelView";
            // 
            // buttonApply
            // 
            this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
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
            // commandManager
            // 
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
            this.commandManager.Id = new System.Guid("70a99af4-646e-4f25-bb76-c4fee27e7efc");
            this.commandManager.ImageList = this.imageList;
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandBar
            // 
            this.commandBar.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandBar.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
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
            this.commandBar.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.commandBar.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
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
            this.commandNew.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandNew, "commandNew");
            this.commandNew.Name = "commandNew";
            this.commandNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNew_Click);
            // 
            // commandDelete
            // 
            this.commandDelete.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            resources.ApplyResources(this.commandDelete, "commandDelete");
            this.commandDelete.Name = "commandDelete";
            this.commandDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDelete_Click);
            // 
            // commandCopy
            // 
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
            this.commandFirst.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandFirst, "commandFirst");
            this.commandFirst.Name = "commandFirst";
            this.commandFirst.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFirst_Click);
            // 
            // commandPrevious
            // 
            this.commandPrevious.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandPrevious, "commandPrevious");
            this.commandPrevious.Name = "commandPrevious";
            this.commandPrevious.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrevious_Click);
            // 
            // commandNext
            // 
            this.commandNext.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandNext, "commandNext");
            this.commandNext.Name = "commandNext";
            this.commandNext.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNext_Click);
            // 
            // commandLast
            // 
            this.commandLast.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandLast, "commandLast");
            this.commandLast.Name = "commandLast";
            this.commandLast.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLast_Click);
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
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
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboName
            // 
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboName.SelectedValueChanged += new System.EventHandler(this.comboName_SelectedValueChanged);
            this.comboName.DroppingDown += new System.ComponentModel.CancelEventHandler(this.comboName_DroppingDown);
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.panelView);
            this.uiGroupBox1.Controls.Add(this.gridLayers);
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.groupStartEnd);
            this.uiGroupBox2.Controls.Add(this.radioFormula);
            this.uiGroupBox2.Controls.Add(this.radioParallel);
            this.uiGroupBox2.Controls.Add(this.label14);
            this.uiGroupBox2.Controls.Add(this.label13);
            this.uiGroupBox2.Controls.Add(this.label5);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.editFormulaPlataform1);
            this.uiGroupBox2.Controls.Add(this.editFormulaSubgrade);
            this.uiGroupBox2.Controls.Add(this.editFormulaPlataform0);
            this.uiGroupBox2.Controls.Add(this.label2);
            this.uiGroupBox2.Controls.Add(this.label6);
            this.uiGroupBox2.Controls.Add(this.checkEPoint);
            this.uiGroupBox2.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // groupStartEnd
            // 
            this.groupStartEnd.Controls.Add(this.radioBorder);
            this.groupStartEnd.Controls.Add(this.radioShoulder);
            this.groupStartEnd.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.groupStartEnd, "groupStartEnd");
            this.groupStartEnd.Name = "groupStartEnd";
            this.groupStartEnd.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.groupStartEnd.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.groupStartEnd.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // radioBorder
            // 
            resources.ApplyResources(this.radioBorder, "radioBorder");
            this.radioBorder.Name = "radioBorder";
            // 
            // radioShoulder
            // 
            this.radioShoulder.Checked = true;
            resources.ApplyResources(this.radioShoulder, "radioShoulder");
            this.radioShoulder.Name = "radioShoulder";
            this.radioShoulder.TabStop = true;
            this.radioShoulder.CheckedChanged += new System.EventHandler(this.radioShoulder_CheckedChanged);
            // 
            // radioFormula
            // 
            resources.ApplyResources(this.radioFormula, "radioFormula");
            this.radioFormula.Name = "radioFormula";
            this.radioFormula.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioFormula.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioFormula.CheckedChanged += new System.EventHandler(this.radioFormula_CheckedChanged);
            // 
            // radioParallel
            // 
            resources.ApplyResources(this.radioParallel, "radioParallel");
            this.radioParallel.Name = "radioParallel";
            this.radioParallel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioParallel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.radioParallel.CheckedChanged += new System.EventHandler(this.radioParallel_CheckedChanged);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // editFormulaPlataform1
            // 
            this.editFormulaPlataform1.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFormulaPlataform1.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editFormulaPlataform1, "editFormulaPlataform1");
            this.editFormulaPlataform1.Name = "editFormulaPlataform1";
            this.editFormulaPlataform1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editFormulaPlataform1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFormulaPlataform1.ReadOnly = true;
            this.editFormulaPlataform1.Value = null;
            this.editFormulaPlataform1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFormulaSubgrade
            // 
            this.editFormulaSubgrade.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFormulaSubgrade.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editFormulaSubgrade, "editFormulaSubgrade");
            this.editFormulaSubgrade.Name = "editFormulaSubgrade";
            this.editFormulaSubgrade.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editFormulaSubgrade.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFormulaSubgrade.Value = null;
            this.editFormulaSubgrade.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editFormulaSubgrade.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editFormulaPlataform0
            // 
            this.editFormulaPlataform0.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFormulaPlataform0.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editFormulaPlataform0, "editFormulaPlataform0");
            this.editFormulaPlataform0.Name = "editFormulaPlataform0";
            this.editFormulaPlataform0.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editFormulaPlataform0.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFormulaPlataform0.Value = null;
            this.editFormulaPlataform0.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editFormulaPlataform0.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // checkEPoint
            // 
            resources.ApplyResources(this.checkEPoint, "checkEPoint");
            this.checkEPoint.Name = "checkEPoint";
            this.checkEPoint.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.checkEPoint.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.label15);
            this.uiGroupBox3.Controls.Add(this.label3);
            this.uiGroupBox3.Controls.Add(this.editRightCutHeightConcordance);
            this.uiGroupBox3.Controls.Add(this.editRightCutWidth2Concordance);
            this.uiGroupBox3.Controls.Add(this.editRightCutWidth1Concordance);
            this.uiGroupBox3.Controls.Add(this.editRightCutSlopeConcordance);
            this.uiGroupBox3.Controls.Add(this.editLeftCutHeightConcordance);
            this.uiGroupBox3.Controls.Add(this.editLeftCutWidth2Concordance);
            this.uiGroupBox3.Controls.Add(this.editLeftCutWidth1Concordance);
            this.uiGroupBox3.Controls.Add(this.editLeftCutSlopeConcordance);
            this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox3.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // editRightCutHeightConcordance
            // 
            this.editRightCutHeightConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightCutHeightConcordance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightCutHeightConcordance, "editRightCutHeightConcordance");
            this.editRightCutHeightConcordance.Name = "editRightCutHeightConcordance";
            this.editRightCutHeightConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightCutHeightConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightCutHeightConcordance.Value = null;
            this.editRightCutHeightConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightCutHeightConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightCutWidth2Concordance
            // 
            this.editRightCutWidth2Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightCutWidth2Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightCutWidth2Concordance, "editRightCutWidth2Concordance");
            this.editRightCutWidth2Concordance.Name = "editRightCutWidth2Concordance";
            this.editRightCutWidth2Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightCutWidth2Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightCutWidth2Concordance.Value = null;
            this.editRightCutWidth2Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightCutWidth2Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightCutWidth1Concordance
            // 
            this.editRightCutWidth1Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightCutWidth1Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightCutWidth1Concordance, "editRightCutWidth1Concordance");
            this.editRightCutWidth1Concordance.Name = "editRightCutWidth1Concordance";
            this.editRightCutWidth1Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightCutWidth1Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightCutWidth1Concordance.Value = null;
            this.editRightCutWidth1Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightCutWidth1Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightCutSlopeConcordance
            // 
            this.editRightCutSlopeConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightCutSlopeConcordance.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editRightCutSlopeConcordance, "editRightCutSlopeConcordance");
            this.editRightCutSlopeConcordance.Name = "editRightCutSlopeConcordance";
            this.editRightCutSlopeConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightCutSlopeConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightCutSlopeConcordance.Value = null;
            this.editRightCutSlopeConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightCutSlopeConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftCutHeightConcordance
            // 
            this.editLeftCutHeightConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftCutHeightConcordance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftCutHeightConcordance, "editLeftCutHeightConcordance");
            this.editLeftCutHeightConcordance.Name = "editLeftCutHeightConcordance";
            this.editLeftCutHeightConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftCutHeightConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftCutHeightConcordance.Value = null;
            this.editLeftCutHeightConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftCutHeightConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftCutWidth2Concordance
            // 
            this.editLeftCutWidth2Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftCutWidth2Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftCutWidth2Concordance, "editLeftCutWidth2Concordance");
            this.editLeftCutWidth2Concordance.Name = "editLeftCutWidth2Concordance";
            this.editLeftCutWidth2Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftCutWidth2Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftCutWidth2Concordance.Value = null;
            this.editLeftCutWidth2Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftCutWidth2Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftCutWidth1Concordance
            // 
            this.editLeftCutWidth1Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftCutWidth1Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftCutWidth1Concordance, "editLeftCutWidth1Concordance");
            this.editLeftCutWidth1Concordance.Name = "editLeftCutWidth1Concordance";
            this.editLeftCutWidth1Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftCutWidth1Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftCutWidth1Concordance.Value = null;
            this.editLeftCutWidth1Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftCutWidth1Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftCutSlopeConcordance
            // 
            this.editLeftCutSlopeConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftCutSlopeConcordance.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editLeftCutSlopeConcordance, "editLeftCutSlopeConcordance");
            this.editLeftCutSlopeConcordance.Name = "editLeftCutSlopeConcordance";
            this.editLeftCutSlopeConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftCutSlopeConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftCutSlopeConcordance.Value = null;
            this.editLeftCutSlopeConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftCutSlopeConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.label16);
            this.uiGroupBox4.Controls.Add(this.label17);
            this.uiGroupBox4.Controls.Add(this.editRightFillHeightConcordance);
            this.uiGroupBox4.Controls.Add(this.editRightFillWidth2Concordance);
            this.uiGroupBox4.Controls.Add(this.editRightFillWidth1Concordance);
            this.uiGroupBox4.Controls.Add(this.editRightFillSlopeConcordance);
            this.uiGroupBox4.Controls.Add(this.editLeftFillHeightConcordance);
            this.uiGroupBox4.Controls.Add(this.editLeftFillWidth2Concordance);
            this.uiGroupBox4.Controls.Add(this.editLeftFillWidth1Concordance);
            this.uiGroupBox4.Controls.Add(this.editLeftFillSlopeConcordance);
            this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox4.TextAlignment = Janus.Windows.EditControls.TextAlignment.Center;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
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
            // editRightFillHeightConcordance
            // 
            this.editRightFillHeightConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightFillHeightConcordance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightFillHeightConcordance, "editRightFillHeightConcordance");
            this.editRightFillHeightConcordance.Name = "editRightFillHeightConcordance";
            this.editRightFillHeightConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightFillHeightConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightFillHeightConcordance.Value = null;
            this.editRightFillHeightConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightFillHeightConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightFillWidth2Concordance
            // 
            this.editRightFillWidth2Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightFillWidth2Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightFillWidth2Concordance, "editRightFillWidth2Concordance");
            this.editRightFillWidth2Concordance.Name = "editRightFillWidth2Concordance";
            this.editRightFillWidth2Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightFillWidth2Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightFillWidth2Concordance.Value = null;
            this.editRightFillWidth2Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightFillWidth2Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightFillWidth1Concordance
            // 
            this.editRightFillWidth1Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightFillWidth1Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightFillWidth1Concordance, "editRightFillWidth1Concordance");
            this.editRightFillWidth1Concordance.Name = "editRightFillWidth1Concordance";
            this.editRightFillWidth1Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightFillWidth1Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightFillWidth1Concordance.Value = null;
            this.editRightFillWidth1Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightFillWidth1Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightFillSlopeConcordance
            // 
            this.editRightFillSlopeConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightFillSlopeConcordance.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editRightFillSlopeConcordance, "editRightFillSlopeConcordance");
            this.editRightFillSlopeConcordance.Name = "editRightFillSlopeConcordance";
            this.editRightFillSlopeConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightFillSlopeConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightFillSlopeConcordance.Value = null;
            this.editRightFillSlopeConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightFillSlopeConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftFillHeightConcordance
            // 
            this.editLeftFillHeightConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftFillHeightConcordance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftFillHeightConcordance, "editLeftFillHeightConcordance");
            this.editLeftFillHeightConcordance.Name = "editLeftFillHeightConcordance";
            this.editLeftFillHeightConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftFillHeightConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftFillHeightConcordance.Value = null;
            this.editLeftFillHeightConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftFillHeightConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftFillWidth2Concordance
            // 
            this.editLeftFillWidth2Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftFillWidth2Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftFillWidth2Concordance, "editLeftFillWidth2Concordance");
            this.editLeftFillWidth2Concordance.Name = "editLeftFillWidth2Concordance";
            this.editLeftFillWidth2Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftFillWidth2Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftFillWidth2Concordance.Value = null;
            this.editLeftFillWidth2Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftFillWidth2Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftFillWidth1Concordance
            // 
            this.editLeftFillWidth1Concordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftFillWidth1Concordance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftFillWidth1Concordance, "editLeftFillWidth1Concordance");
            this.editLeftFillWidth1Concordance.Name = "editLeftFillWidth1Concordance";
            this.editLeftFillWidth1Concordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftFillWidth1Concordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftFillWidth1Concordance.Value = null;
            this.editLeftFillWidth1Concordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftFillWidth1Concordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftFillSlopeConcordance
            // 
            this.editLeftFillSlopeConcordance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftFillSlopeConcordance.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
            resources.ApplyResources(this.editLeftFillSlopeConcordance, "editLeftFillSlopeConcordance");
            this.editLeftFillSlopeConcordance.Name = "editLeftFillSlopeConcordance";
            this.editLeftFillSlopeConcordance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftFillSlopeConcordance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftFillSlopeConcordance.Value = null;
            this.editLeftFillSlopeConcordance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftFillSlopeConcordance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // uiGroupBox5
            // 
            this.uiGroupBox5.Controls.Add(this.buttonClear);
            this.uiGroupBox5.Controls.Add(this.buttonCopy);
            this.uiGroupBox5.Controls.Add(this.label10);
            this.uiGroupBox5.Controls.Add(this.label9);
            this.uiGroupBox5.Controls.Add(this.label8);
            this.uiGroupBox5.Controls.Add(this.label7);
            this.uiGroupBox5.Controls.Add(this.uiGroupBox3);
            this.uiGroupBox5.Controls.Add(this.uiGroupBox4);
            this.uiGroupBox5.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCopy
            // 
            resources.ApplyResources(this.buttonCopy, "buttonCopy");
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCopy.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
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
            // editLeftVegetal
            // 
            this.editLeftVegetal.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftVegetal.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftVegetal, "editLeftVegetal");
            this.editLeftVegetal.Name = "editLeftVegetal";
            this.editLeftVegetal.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftVegetal.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftVegetal.Value = null;
            this.editLeftVegetal.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftVegetal.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editLeftDistance
            // 
            this.editLeftDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editLeftDistance.DecimalDigits = 3;
            resources.ApplyResources(this.editLeftDistance, "editLeftDistance");
            this.editLeftDistance.Name = "editLeftDistance";
            this.editLeftDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editLeftDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editLeftDistance.Value = null;
            this.editLeftDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editLeftDistance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightVegetal
            // 
            this.editRightVegetal.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightVegetal.DecimalDigits = 3;
            resources.ApplyResources(this.editRightVegetal, "editRightVegetal");
            this.editRightVegetal.Name = "editRightVegetal";
            this.editRightVegetal.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightVegetal.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightVegetal.Value = null;
            this.editRightVegetal.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightVegetal.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // editRightDistance
            // 
            this.editRightDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editRightDistance.DecimalDigits = 3;
            resources.ApplyResources(this.editRightDistance, "editRightDistance");
            this.editRightDistance.Name = "editRightDistance";
            this.editRightDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editRightDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editRightDistance.Value = null;
            this.editRightDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editRightDistance.Leave += new System.EventHandler(this.editLeftCutSlopeConcordance_Leave);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // buttonView
            // 
            this.buttonView.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonView, "buttonView");
            this.buttonView.Name = "buttonView";
            this.buttonView.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonView.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
            // 
            // uiGroupBox8
            // 
            this.uiGroupBox8.Controls.Add(this.editLeftVegetal);
            this.uiGroupBox8.Controls.Add(this.editRightVegetal);
            this.uiGroupBox8.Controls.Add(this.editLeftDistance);
            this.uiGroupBox8.Controls.Add(this.label18);
            this.uiGroupBox8.Controls.Add(this.editRightDistance);
            this.uiGroupBox8.Controls.Add(this.label19);
            this.uiGroupBox8.Controls.Add(this.label12);
            this.uiGroupBox8.Controls.Add(this.label11);
            this.uiGroupBox8.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            resources.ApplyResources(this.uiGroupBox8, "uiGroupBox8");
            this.uiGroupBox8.Name = "uiGroupBox8";
            this.uiGroupBox8.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox8.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // DlgPavement
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.uiGroupBox8);
            this.Controls.Add(this.buttonView);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.TopRebar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "DlgPavement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgPavement_FormClosing);
            this.Load += new System.EventHandler(this.DlgPavement_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DlgPavement_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.gridLayers)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupStartEnd)).EndInit();
            this.groupStartEnd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            this.uiGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox8)).EndInit();
            this.uiGroupBox8.ResumeLayout(false);
            this.uiGroupBox8.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonApply;
        private System.Windows.Forms.ImageList imageList;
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
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIComboBox comboName;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPGridEX gridLayers;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFormulaPlataform1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFormulaSubgrade;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editFormulaPlataform0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftVegetal;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftDistance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightVegetal;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightDistance;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightCutHeightConcordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightCutWidth2Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightCutWidth1Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightCutSlopeConcordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftCutHeightConcordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftCutWidth2Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftCutWidth1Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftCutSlopeConcordance;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightFillHeightConcordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightFillWidth2Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightFillWidth1Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightFillSlopeConcordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftFillHeightConcordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftFillWidth2Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftFillWidth1Concordance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftFillSlopeConcordance;
        private Janus.Windows.EditControls.UICheckBox checkEPoint;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem addLineItem;
        private System.Windows.Forms.ToolStripMenuItem insertLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem infoToolItem;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.EditControls.UIRadioButton radioFormula;
        private Janus.Windows.EditControls.UIRadioButton radioParallel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private Janus.Windows.EditControls.UIButton buttonClear;
        private Janus.Windows.EditControls.UIButton buttonCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit1;
        private Janus.Windows.UI.CommandBars.UICommand commandEdit;
        private Janus.Windows.EditControls.UIButton buttonView;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox8;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private Janus.Windows.EditControls.UIGroupBox groupStartEnd;
        private Janus.Windows.EditControls.UIRadioButton radioBorder;
        private Janus.Windows.EditControls.UIRadioButton radioShoulder;
    }
}
