using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.Tab;
using CPControls;
namespace Bentley.topoGRAPH.Dialogs.Roads
{
    partial class EditHAlignmentControl
    {
        /// <summary> 
        /// Variable de diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditHAlignmentControl));
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl = new Janus.Windows.UI.Tab.UITab();
            this.pagePIH = new Janus.Windows.UI.Tab.UITabPage();
            this.contextMenuPih = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemPihAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPihInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPihDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemCalculateAlignment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExportPihCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.gridPih = new CPGridEX();
            this.pageCurves = new Janus.Windows.UI.Tab.UITabPage();
            this.gridCurves = new CPGridEX();
            this.contextMenuCurveH = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemExportCurveCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.editInitialProgressive = new CPControls.CPNumericEditBox();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandCalculateCurves1 = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateCurves");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandCalculateStakeout1 = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateStakeout");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSuperElevation1 = new Janus.Windows.UI.CommandBars.UICommand("commandSuperElevation");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandWidening1 = new Janus.Windows.UI.CommandBars.UICommand("commandWidening");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandCalculateCurves = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateCurves");
            this.commandCalculateStakeout = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateStakeout");
            this.commandSuperElevation = new Janus.Windows.UI.CommandBars.UICommand("commandSuperElevation");
            this.commandWidening = new Janus.Windows.UI.CommandBars.UICommand("commandWidening");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportHorizontalAlignment1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportHorizontalAlignment");
            this.commandReportPhi1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportPhi");
            this.commandReportPhiCurves1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportPhiCurves");
            this.commandReportHorzontalCurves1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportHorizontalCurves");
            this.commandReportHorizontalAlignment = new Janus.Windows.UI.CommandBars.UICommand("commandReportHorizontalAlignment");
            this.commandReportPhi = new Janus.Windows.UI.CommandBars.UICommand("commandReportPhi");
            this.commandReportPhiCurves = new Janus.Windows.UI.CommandBars.UICommand("commandReportPhiCurves");
            this.commandReportHorizontalCurves = new Janus.Windows.UI.CommandBars.UICommand("commandReportHorizontalCurves");
            this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.panelGroup = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.panelProperties = new Janus.Windows.UI.Dock.UIPanel();
            this.panelPropertiesContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.panelGrid = new Janus.Windows.UI.Dock.UIPanel();
            this.panelGridContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pagePIH.SuspendLayout();
            this.contextMenuPih.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPih)).BeginInit();
            this.pageCurves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCurves)).BeginInit();
            this.contextMenuCurveH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGroup)).BeginInit();
            this.panelGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).BeginInit();
            this.panelProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGrid)).BeginInit();
            this.panelGrid.SuspendLayout();
            this.panelGridContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pagePIH,
            this.pageCurves});
            this.tabControl.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            this.tabControl.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabControl_SelectedTabChanged);
            this.tabControl.Click += new System.EventHandler(this.tabControl_Click);
            this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // pagePIH
            // 
            this.pagePIH.ContextMenuStrip = this.contextMenuPih;
            this.pagePIH.Controls.Add(this.gridPih);
            this.pagePIH.Key = "Pih";
            resources.ApplyResources(this.pagePIH, "pagePIH");
            this.pagePIH.Name = "pagePIH";
            this.pagePIH.TabStop = true;
            this.pagePIH.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // contextMenuPih
            // 
            this.contextMenuPih.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemPihAdd,
            this.menuItemPihInsert,
            this.menuItemPihDelete,
            this.toolStripSeparator1,
            this.menuItemCalculateAlignment,
            this.toolStripSeparator3,
            this.menuItemExportPihCSV});
            this.contextMenuPih.Name = "contextMenuPih";
            resources.ApplyResources(this.contextMenuPih, "contextMenuPih");
            this.contextMenuPih.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuPih_Opening);
            // 
            // menuItemPihAdd
            // 
            this.menuItemPihAdd.Name = "menuItemPihAdd";
            resources.ApplyResources(this.menuItemPihAdd, "menuItemPihAdd");
            this.menuItemPihAdd.Click += new System.EventHandler(this.menuItemAddPih_Click);
            // 
            // menuItemPihInsert
            // 
            this.menuItemPihInsert.Name = "menuItemPihInsert";
            resources.ApplyResources(this.menuItemPihInsert, "menuItemPihInsert");
            this.menuItemPihInsert.Click += new System.EventHandler(this.menuItemInsertPih_Click);
            // 
            // menuItemPihDelete
            // 
            this.menuItemPihDelete.Name = "menuItemPihDelete";
            resources.ApplyResources(this.menuItemPihDelete, "menuItemPihDelete");
            this.menuItemPihDelete.Click += new System.EventHandler(this.menuItemDeletePih_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItemCalculateAlignment
            // 
            this.menuItemCalculateAlignment.Name = "menuItemCalculateAlignment";
            resources.ApplyResources(this.menuItemCalculateAlignment, "menuItemCalculateAlignment");
            this.menuItemCalculateAlignment.Click += new System.EventHandler(this.menuItemCalculateAlignment_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuItemExportPihCSV
            // 
            this.menuItemExportPihCSV.Name = "menuItemExportPihCSV";
            resources.ApplyResources(this.menuItemExportPihCSV, "menuItemExportPihCSV");
            this.menuItemExportPihCSV.Click += new System.EventHandler(this.menuItemExportPihCSV_Click);
            // 
            // gridPih
            // 
            this.gridPih.AlternatingColors = true;
            this.gridPih.AutomaticSort = false;
            this.gridPih.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridPih.ConfigName = null;
            resources.ApplyResources(this.gridPih, "gridPih");
            this.gridPih.GroupByBoxVisible = false;
            this.gridPih.HideSelection = Janus.Windows.GridEX.HideSelection.WhenUnfocused;
            this.gridPih.Name = "gridPih";
            this.gridPih.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddOnly;
            this.gridPih.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.AtBottom;
            this.gridPih.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.gridPih.RecordNavigator = true;
            this.gridPih.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.CurrentPosition;
            this.gridPih.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPih.UpdateMode = Janus.Windows.GridEX.UpdateMode.Immediately;
            this.gridPih.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridPih.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPih_ColumnMoved);
            this.gridPih.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.gridPih_DeletingRecords);
            this.gridPih.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridPih_SizingColumn);
            this.gridPih.SelectionChanged += new System.EventHandler(this.gridPih_SelectionChanged);
            this.gridPih.Enter += new System.EventHandler(this.gridPih_Enter);
            this.gridPih.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridPih_KeyUp);
            this.gridPih.Leave += new System.EventHandler(this.gridPih_Leave);
            this.gridPih.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // pageCurves
            // 
            this.pageCurves.Controls.Add(this.gridCurves);
            this.pageCurves.Key = "CurveH";
            resources.ApplyResources(this.pageCurves, "pageCurves");
            this.pageCurves.Name = "pageCurves";
            this.pageCurves.TabStop = true;
            this.pageCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridCurves
            // 
            this.gridCurves.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridCurves.AlternatingColors = true;
            this.gridCurves.AutomaticSort = false;
            this.gridCurves.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridCurves.ConfigName = null;
            this.gridCurves.ContextMenuStrip = this.contextMenuCurveH;
            resources.ApplyResources(this.gridCurves, "gridCurves");
            this.gridCurves.GroupByBoxVisible = false;
            this.gridCurves.HideSelection = Janus.Windows.GridEX.HideSelection.WhenUnfocused;
            this.gridCurves.Name = "gridCurves";
            this.gridCurves.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddOnly;
            this.gridCurves.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.AtBottom;
            this.gridCurves.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.gridCurves.RecordNavigator = true;
            this.gridCurves.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.CurrentPosition;
            this.gridCurves.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridCurves.UpdateMode = Janus.Windows.GridEX.UpdateMode.Immediately;
            this.gridCurves.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridCurves.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridCurves_ColumnMoved);
            this.gridCurves.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridCurves_SizingColumn);
            this.gridCurves.SelectionChanged += new System.EventHandler(this.gridCurves_SelectionChanged);
            this.gridCurves.Enter += new System.EventHandler(this.gridCurves_Enter);
            this.gridCurves.Leave += new System.EventHandler(this.gridCurves_Leave);
            this.gridCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // contextMenuCurveH
            // 
            this.contextMenuCurveH.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemExportCurveCSV});
            this.contextMenuCurveH.Name = "contextMenuCurveH";
            resources.ApplyResources(this.contextMenuCurveH, "contextMenuCurveH");
            // 
            // menuItemExportCurveCSV
            // 
            this.menuItemExportCurveCSV.Name = "menuItemExportCurveCSV";
            resources.ApplyResources(this.menuItemExportCurveCSV, "menuItemExportCurveCSV");
            this.menuItemExportCurveCSV.Click += new System.EventHandler(this.menuItemExportCurveCSV_Click);
            // 
            // editInitialProgressive
            // 
            this.editInitialProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInitialProgressive.DecimalDigits = ((short)(3));
            this.editInitialProgressive.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInitialProgressive.FormatString = "0.000 m";
            this.editInitialProgressive.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editInitialProgressive, "editInitialProgressive");
            this.editInitialProgressive.Name = "editInitialProgressive";
            this.editInitialProgressive.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editInitialProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editInitialProgressive.RealValue = double.PositiveInfinity;
            this.editInitialProgressive.ShowUnit = true;
            this.editInitialProgressive.Value = null;
            this.editInitialProgressive.ValueType = Janus.Windows.GridEX.NumericEditValueType.UnitConverterValue;
            this.editInitialProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.editInitialProgressive.ValueChanged += new System.EventHandler(this.editInitialProgressive_ValueChanged);
            this.editInitialProgressive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // commandManager
            // 
            this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandCalculateCurves,
            this.commandCalculateStakeout,
            this.commandSuperElevation,
            this.commandWidening,
            this.commandReport,
            this.commandReportHorizontalAlignment,
            this.commandReportPhi,
            this.commandReportPhiCurves,
            this.commandReportHorizontalCurves,
            this.commandSettings,
            this.commandUndo,
            this.commandRedo});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("cd8fadbe-6f33-4135-bb1d-fbbc6cd4f9d8");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // toolBar
            // 
            this.toolBar.CommandManager = this.commandManager;
            this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo1,
            this.commandRedo1,
            this.Separator2,
            this.commandCalculateCurves1,
            this.Separator7,
            this.commandCalculateStakeout1,
            this.Separator1,
            this.commandSuperElevation1,
            this.Separator4,
            this.commandWidening1,
            this.Separator5,
            this.commandReport1,
            this.Separator6,
            this.commandSettings1});
            this.toolBar.FullRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Name = "toolBar";
            this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // commandCalculateCurves1
            // 
            resources.ApplyResources(this.commandCalculateCurves1, "commandCalculateCurves1");
            this.commandCalculateCurves1.Name = "commandCalculateCurves1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // commandCalculateStakeout1
            // 
            resources.ApplyResources(this.commandCalculateStakeout1, "commandCalculateStakeout1");
            this.commandCalculateStakeout1.Name = "commandCalculateStakeout1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandSuperElevation1
            // 
            resources.ApplyResources(this.commandSuperElevation1, "commandSuperElevation1");
            this.commandSuperElevation1.Name = "commandSuperElevation1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandWidening1
            // 
            resources.ApplyResources(this.commandWidening1, "commandWidening1");
            this.commandWidening1.Name = "commandWidening1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // commandSettings1
            // 
            resources.ApplyResources(this.commandSettings1, "commandSettings1");
            this.commandSettings1.Name = "commandSettings1";
            // 
            // commandCalculateCurves
            // 
            resources.ApplyResources(this.commandCalculateCurves, "commandCalculateCurves");
            this.commandCalculateCurves.Name = "commandCalculateCurves";
            this.commandCalculateCurves.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCalculateCurves_Click);
            // 
            // commandCalculateStakeout
            // 
            resources.ApplyResources(this.commandCalculateStakeout, "commandCalculateStakeout");
            this.commandCalculateStakeout.Name = "commandCalculateStakeout";
            this.commandCalculateStakeout.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCalculateStakeout_Click);
            // 
            // commandSuperElevation
            // 
            resources.ApplyResources(this.commandSuperElevation, "commandSuperElevation");
            this.commandSuperElevation.Name = "commandSuperElevation";
            this.commandSuperElevation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSuperElevation_Click);
            // 
            // commandWidening
            // 
            resources.ApplyResources(this.commandWidening, "commandWidening");
            this.commandWidening.Name = "commandWidening";
            this.commandWidening.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandWidening_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportHorizontalAlignment1,
            this.commandReportPhi1,
            this.commandReportPhiCurves1,
            this.commandReportHorzontalCurves1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            this.commandReport.Popup += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReport_Popup);
            // 
            // commandReportHorizontalAlignment1
            // 
            resources.ApplyResources(this.commandReportHorizontalAlignment1, "commandReportHorizontalAlignment1");
            this.commandReportHorizontalAlignment1.Name = "commandReportHorizontalAlignment1";
            // 
            // commandReportPhi1
            // 
            resources.ApplyResources(this.commandReportPhi1, "commandReportPhi1");
            this.commandReportPhi1.Name = "commandReportPhi1";
            // 
            // commandReportPhiCurves1
            // 
            resources.ApplyResources(this.commandReportPhiCurves1, "commandReportPhiCurves1");
            this.commandReportPhiCurves1.Name = "commandReportPhiCurves1";
            // 
            // commandReportHorzontalCurves1
            // 
            resources.ApplyResources(this.commandReportHorzontalCurves1, "commandReportHorzontalCurves1");
            this.commandReportHorzontalCurves1.Name = "commandReportHorzontalCurves1";
            // 
            // commandReportHorizontalAlignment
            // 
            resources.ApplyResources(this.commandReportHorizontalAlignment, "commandReportHorizontalAlignment");
            this.commandReportHorizontalAlignment.Name = "commandReportHorizontalAlignment";
            this.commandReportHorizontalAlignment.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportHorizontalAlignment_Click);
            // 
            // commandReportPhi
            // 
            resources.ApplyResources(this.commandReportPhi, "commandReportPhi");
            this.commandReportPhi.Name = "commandReportPhi";
            this.commandReportPhi.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportPhi_Click);
            // 
            // commandReportPhiCurves
            // 
            resources.ApplyResources(this.commandReportPhiCurves, "commandReportPhiCurves");
            this.commandReportPhiCurves.Name = "commandReportPhiCurves";
            this.commandReportPhiCurves.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportPhiCurves_Click);
            // 
            // commandReportHorizontalCurves
            // 
            resources.ApplyResources(this.commandReportHorizontalCurves, "commandReportHorizontalCurves");
            this.commandReportHorizontalCurves.Name = "commandReportHorizontalCurves";
            this.commandReportHorizontalCurves.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportHorzontalCurves_Click);
            // 
            // commandSettings
            // 
            resources.ApplyResources(this.commandSettings, "commandSettings");
            this.commandSettings.Name = "commandSettings";
            this.commandSettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSettings_Click);
            // 
            // commandUndo
            // 
            resources.ApplyResources(this.commandUndo, "commandUndo");
            this.commandUndo.Name = "commandUndo";
            this.commandUndo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUndo_Click);
            // 
            // commandRedo
            // 
            resources.ApplyResources(this.commandRedo, "commandRedo");
            this.commandRedo.Name = "commandRedo";
            this.commandRedo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRedo_Click);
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
            this.toolBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.toolBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiPanelManager1
            // 
            this.uiPanelManager1.ContainerControl = this;
            this.uiPanelManager1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiPanelManager1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // panelGroup
            // 
            this.panelGroup.Id = new System.Guid("09ba8d20-c363-4ac2-a3f9-22e5c64b7618");
            this.panelGroup.StaticGroup = true;
            this.panelProperties.Id = new System.Guid("a44c0d50-c767-4752-95cf-089418d65759");
            this.panelGroup.Panels.Add(this.panelProperties);
            this.panelGrid.Id = new System.Guid("f83a5f4f-9b09-4062-9dae-df6919cd3cff");
            this.panelGroup.Panels.Add(this.panelGrid);
            this.uiPanelManager1.Panels.Add(this.panelGroup);
            // 
            // Design Time Panel Info:
            // 
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("09ba8d20-c363-4ac2-a3f9-22e5c64b7618"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, Janus.Windows.UI.Dock.PanelDockStyle.Right, true, new System.Drawing.Size(769, 430), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("a44c0d50-c767-4752-95cf-089418d65759"), new System.Guid("09ba8d20-c363-4ac2-a3f9-22e5c64b7618"), 150, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("f83a5f4f-9b09-4062-9dae-df6919cd3cff"), new System.Guid("09ba8d20-c363-4ac2-a3f9-22e5c64b7618"), 553, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("09ba8d20-c363-4ac2-a3f9-22e5c64b7618"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("a44c0d50-c767-4752-95cf-089418d65759"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("f83a5f4f-9b09-4062-9dae-df6919cd3cff"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            // 
            // panelGroup
            // 
            this.panelGroup.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelGroup.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.Document;
            resources.ApplyResources(this.panelGroup, "panelGroup");
            this.panelGroup.Name = "panelGroup";
            // 
            // panelProperties
            // 
            this.panelProperties.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProperties.InnerContainer = this.panelPropertiesContainer;
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.panelProperties.Name = "panelProperties";
            // 
            // panelPropertiesContainer
            // 
            resources.ApplyResources(this.panelPropertiesContainer, "panelPropertiesContainer");
            this.panelPropertiesContainer.Name = "panelPropertiesContainer";
            // 
            // panelGrid
            // 
            this.panelGrid.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelGrid.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelGrid.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelGrid.InnerContainer = this.panelGridContainer;
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.Name = "panelGrid";
            // 
            // panelGridContainer
            // 
            this.panelGridContainer.Controls.Add(this.tabControl);
            this.panelGridContainer.Controls.Add(this.editInitialProgressive);
            this.panelGridContainer.Controls.Add(this.label1);
            resources.ApplyResources(this.panelGridContainer, "panelGridContainer");
            this.panelGridContainer.Name = "panelGridContainer";
            // 
            // commandUndo1
            // 
            resources.ApplyResources(this.commandUndo1, "commandUndo1");
            this.commandUndo1.Name = "commandUndo1";
            // 
            // commandRedo1
            // 
            resources.ApplyResources(this.commandRedo1, "commandRedo1");
            this.commandRedo1.Name = "commandRedo1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelGroup);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditHAlignmentControl";
            this.Load += new System.EventHandler(this.EditHAlignmentControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pagePIH.ResumeLayout(false);
            this.contextMenuPih.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPih)).EndInit();
            this.pageCurves.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCurves)).EndInit();
            this.contextMenuCurveH.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGroup)).EndInit();
            this.panelGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).EndInit();
            this.panelProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelGrid)).EndInit();
            this.panelGrid.ResumeLayout(false);
            this.panelGridContainer.ResumeLayout(false);
            this.panelGridContainer.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region UI Components
        private System.Windows.Forms.Label label1;
        private UITabPage pagePIH;
        private UITabPage pageCurves;
        private CPControls.CPNumericEditBox editInitialProgressive;
        private CPGridEX gridPih;
        private CPGridEX gridCurves;
        private UITab tabControl;
        private System.Windows.Forms.ContextMenuStrip contextMenuPih;
        private System.Windows.Forms.ToolStripMenuItem menuItemPihInsert;
        private System.Windows.Forms.ToolStripMenuItem menuItemPihAdd;
        private System.Windows.Forms.ToolStripMenuItem menuItemPihDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemCalculateAlignment;
        private System.Windows.Forms.ContextMenuStrip contextMenuCurveH;
        private System.Windows.Forms.ToolStripMenuItem menuItemExportPihCSV;
        private System.Windows.Forms.ToolStripMenuItem menuItemExportCurveCSV;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private UICommandManager commandManager;
        private UIRebar BottomRebar1;
        private UICommandBar toolBar;
        private UICommand commandCalculateCurves1;
        private UICommand commandCalculateStakeout1;
        private UICommand commandSuperElevation1;
        private UICommand commandWidening1;
        private UICommand commandCalculateCurves;
        private UICommand commandCalculateStakeout;
        private UICommand commandSuperElevation;
        private UICommand commandWidening;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UICommand commandReport1;
        private UICommand commandReport;
        private UICommand commandReportHorizontalAlignment1;
        private UICommand commandReportPhi1;
        private UICommand commandReportPhiCurves1;
        private UICommand commandReportHorzontalCurves1;
        private UICommand commandReportHorizontalAlignment;
        private UICommand commandReportPhi;
        private UICommand commandReportPhiCurves;
        private UICommand commandReportHorizontalCurves;
        private UICommand Separator7;
        private UICommand Separator1;
        private UICommand Separator4;
        private UICommand Separator5;
        private UICommand Separator6;
        private UICommand commandSettings1;
        private UICommand commandSettings;
        private UICommand commandUndo;
        private UICommand commandRedo;
        private UIPanelGroup panelGroup;
        private UIPanelManager uiPanelManager1;
        private UIPanel panelProperties;
        private UIPanelInnerContainer panelPropertiesContainer;
        private UIPanel panelGrid;
        private UIPanelInnerContainer panelGridContainer;
        private UICommand commandUndo1;
        private UICommand commandRedo1;
        private UICommand Separator2;
        #endregion UI Components

    }
}
