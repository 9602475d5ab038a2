namespace Bentley.topoGRAPH.Dialogs
{
    partial class EditSurveyingFieldBook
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSurveyingFieldBook));
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory1 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel0Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.panelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.SessionGroupPanel = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.SessionExplorer = new Janus.Windows.UI.Dock.UIPanel();
            this.SessionExplorerContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.treeviewSessions = new System.Windows.Forms.TreeView();
            this.PropertyGrid = new Janus.Windows.UI.Dock.UIPanel();
            this.PropertyGridContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.cmdNewTraverse = new Janus.Windows.UI.CommandBars.UICommand("cmdCalculateTraverse");
            this.gridSightedPoints = new CPControls.CPGridEX();
            this.commandManagerFieldbook = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.contextMenuTreeView = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandNewSession1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewSession");
            this.commandNewStation1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewStation");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandDeleteSession1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteSession");
            this.commandDeleteStation1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteStation");
            this.contextMenuSightedPointsGrid = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandInsertPoint1 = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
            this.commandDeletePoint1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoint");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.CommandExportCSV1 = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandCopy1 = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandPaste1 = new Janus.Windows.UI.CommandBars.UICommand("commandPaste");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandGridColumns1 = new Janus.Windows.UI.CommandBars.UICommand("commandGridColumns");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandPreliminaryCalculation1 = new Janus.Windows.UI.CommandBars.UICommand("commandPreliminaryCalculation");
            this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandNewStation3 = new Janus.Windows.UI.CommandBars.UICommand("commandNewStation");
            this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandNewTraverse1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewTraverse");
            this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandNewRadialShots1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewRadialShots");
            this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandIntersection1 = new Janus.Windows.UI.CommandBars.UICommand("commandIntersection");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandNewSession = new Janus.Windows.UI.CommandBars.UICommand("commandNewSession");
            this.commandNewStation = new Janus.Windows.UI.CommandBars.UICommand("commandNewStation");
            this.commandDeleteSession = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteSession");
            this.commandDeleteStation = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteStation");
            this.commandInsertPoint = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
            this.commandDeletePoint = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoint");
            this.commandGridColumns = new Janus.Windows.UI.CommandBars.UICommand("commandGridColumns");
            this.CommandExportCSV = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
            this.commandCopy = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandPaste = new Janus.Windows.UI.CommandBars.UICommand("commandPaste");
            this.commandPreliminaryCalculation = new Janus.Windows.UI.CommandBars.UICommand("commandPreliminaryCalculation");
            this.commandIntersectionBack = new Janus.Windows.UI.CommandBars.UICommand("commandIntersectionBack");
            this.commandIntersectionForward = new Janus.Windows.UI.CommandBars.UICommand("commandIntersectionForward");
            this.commandNewTraverse = new Janus.Windows.UI.CommandBars.UICommand("commandNewTraverse");
            this.commandIntersection = new Janus.Windows.UI.CommandBars.UICommand("commandIntersection");
            this.commandIntersectionBack1 = new Janus.Windows.UI.CommandBars.UICommand("commandIntersectionBack");
            this.commandIntersectionForward1 = new Janus.Windows.UI.CommandBars.UICommand("commandIntersectionForward");
            this.commandNewRadialShots = new Janus.Windows.UI.CommandBars.UICommand("commandNewRadialShots");
            this.commandReportDocument = new Janus.Windows.UI.CommandBars.UICommand("commandReportDocument");
            this.commandReportCurrent = new Janus.Windows.UI.CommandBars.UICommand("commandReportCurrent");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportDocument1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportDocument");
            this.commandReportCurrent1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportCurrent");
            this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.contextMenuStationGrid = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandNewStation2 = new Janus.Windows.UI.CommandBars.UICommand("commandNewStation");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandDeleteStation2 = new Janus.Windows.UI.CommandBars.UICommand("commandDeleteStation");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebarFieldbook = new Janus.Windows.UI.CommandBars.UIRebar();
            this.gridStation = new CPControls.CPGridEX();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SessionGroupPanel)).BeginInit();
            this.SessionGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SessionExplorer)).BeginInit();
            this.SessionExplorer.SuspendLayout();
            this.SessionExplorerContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PropertyGrid)).BeginInit();
            this.PropertyGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSightedPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManagerFieldbook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuTreeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuSightedPointsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuStationGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebarFieldbook)).BeginInit();
            this.TopRebarFieldbook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStation)).BeginInit();
            this.SuspendLayout();
            // 
            // uiPanel0
            // 
            this.uiPanel0.InnerContainer = this.uiPanel0Container;
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.Name = "uiPanel0";
            // 
            // uiPanel0Container
            // 
            resources.ApplyResources(this.uiPanel0Container, "uiPanel0Container");
            this.uiPanel0Container.Name = "uiPanel0Container";
            // 
            // panelManager
            // 
            this.panelManager.ContainerControl = this;
            this.panelManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.panelManager.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            this.SessionGroupPanel.Id = new System.Guid("2df42f71-e9ae-434f-95d0-d72fdd0979eb");
            this.SessionGroupPanel.StaticGroup = true;
            this.SessionExplorer.Id = new System.Guid("42951037-9b84-40e9-a35e-ae1278f047f1");
            this.SessionGroupPanel.Panels.Add(this.SessionExplorer);
            this.PropertyGrid.Id = new System.Guid("c3b37f2c-b270-476a-b0a8-932910a017fb");
            this.SessionGroupPanel.Panels.Add(this.PropertyGrid);
            this.panelManager.Panels.Add(this.SessionGroupPanel);
            // 
            // Design Time Panel Info
            // 
            this.panelManager.BeginPanelInfo();
            this.panelManager.AddDockPanelInfo(new System.Guid("2df42f71-e9ae-434f-95d0-d72fdd0979eb"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, Janus.Windows.UI.Dock.PanelDockStyle.Left, true, new System.Drawing.Size(248, 483), true);
            this.panelManager.AddDockPanelInfo(new System.Guid("42951037-9b84-40e9-a35e-ae1278f047f1"), new System.Guid("2df42f71-e9ae-434f-95d0-d72fdd0979eb"), 240, true);
            this.panelManager.AddDockPanelInfo(new System.Guid("c3b37f2c-b270-476a-b0a8-932910a017fb"), new System.Guid("2df42f71-e9ae-434f-95d0-d72fdd0979eb"), 239, true);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("2df42f71-e9ae-434f-95d0-d72fdd0979eb"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("42951037-9b84-40e9-a35e-ae1278f047f1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("5080ad25-e65f-4472-a399-6cae506eb9d4"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("c3b37f2c-b270-476a-b0a8-932910a017fb"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.EndPanelInfo();
            // 
            // SessionGroupPanel
            // 
            this.SessionGroupPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.SessionGroupPanel, "SessionGroupPanel");
            this.SessionGroupPanel.Name = "SessionGroupPanel";
            // 
            // SessionExplorer
            // 
            this.SessionExplorer.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.SessionExplorer.InnerContainer = this.SessionExplorerContainer;
            resources.ApplyResources(this.SessionExplorer, "SessionExplorer");
            this.SessionExplorer.Name = "SessionExplorer";
            // 
            // SessionExplorerContainer
            // 
            this.SessionExplorerContainer.Controls.Add(this.treeviewSessions);
            resources.ApplyResources(this.SessionExplorerContainer, "SessionExplorerContainer");
            this.SessionExplorerContainer.Name = "SessionExplorerContainer";
            // 
            // treeviewSessions
            // 
            this.treeviewSessions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.commandManagerFieldbook.SetContextMenu(this.treeviewSessions, this.contextMenuTreeView);
            resources.ApplyResources(this.treeviewSessions, "treeviewSessions");
            this.treeviewSessions.HideSelection = false;
            this.treeviewSessions.Name = "treeviewSessions";
            this.treeviewSessions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeviewSessions_AfterSelect);
            this.treeviewSessions.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeviewSessions_NodeMouseClick);
            this.treeviewSessions.Enter += new System.EventHandler(this.treeviewSessions_Enter);
            this.treeviewSessions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeviewSessions_KeyDown);
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.InnerContainer = this.PropertyGridContainer;
            resources.ApplyResources(this.PropertyGrid, "PropertyGrid");
            this.PropertyGrid.Name = "PropertyGrid";
            // 
            // PropertyGridContainer
            // 
            resources.ApplyResources(this.PropertyGridContainer, "PropertyGridContainer");
            this.PropertyGridContainer.Name = "PropertyGridContainer";
            // 
            // cmdNewTraverse
            // 
            resources.ApplyResources(this.cmdNewTraverse, "cmdNewTraverse");
            this.cmdNewTraverse.Name = "cmdNewTraverse";
            // 
            // gridSightedPoints
            // 
            this.gridSightedPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridSightedPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridSightedPoints.AlternatingColors = true;
            this.gridSightedPoints.AutomaticSort = false;
            this.gridSightedPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridSightedPoints.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.gridSightedPoints.ConfigName = null;
            this.commandManagerFieldbook.SetContextMenu(this.gridSightedPoints, this.contextMenuSightedPointsGrid);
            resources.ApplyResources(this.gridSightedPoints, "gridSightedPoints");
            this.gridSightedPoints.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.gridSightedPoints.GroupByBoxVisible = false;
            this.gridSightedPoints.Name = "gridSightedPoints";
            this.gridSightedPoints.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddRowAndStayInNewRow;
            this.gridSightedPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridSightedPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridSightedPoints.RecordNavigator = true;
            this.gridSightedPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridSightedPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridSightedPoints.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridSightedPoints.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridSightedPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridSightedPoints.ColumnVisibleChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridSightedPoints_ColumnVisibleChanged);
            this.gridSightedPoints.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridSightedPoints_GetNewRow);
            this.gridSightedPoints.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridSightedPoints_ColumnMoved);
            this.gridSightedPoints.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridSightedPoints_CellUpdated);
            this.gridSightedPoints.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridSightedPoints_UpdatingCell);
            this.gridSightedPoints.RecordsDeleted += new System.EventHandler(this.gridSightedPoints_RecordsDeleted);
            this.gridSightedPoints.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridSightedPoints_SizingColumn);
            this.gridSightedPoints.SelectionChanged += new System.EventHandler(this.gridSightedPoints_SelectionChanged);
            this.gridSightedPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridSightedPoints_KeyDown);
            // 
            // commandManagerFieldbook
            // 
            resources.ApplyResources(this.commandManagerFieldbook, "commandManagerFieldbook");
            this.commandManagerFieldbook.BottomRebar = this.BottomRebar1;
            this.commandManagerFieldbook.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {
            uiCommandCategory1});
            this.commandManagerFieldbook.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.commandManagerFieldbook.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNewSession,
            this.commandNewStation,
            this.commandDeleteSession,
            this.commandDeleteStation,
            this.commandInsertPoint,
            this.commandDeletePoint,
            this.commandGridColumns,
            this.CommandExportCSV,
            this.commandCopy,
            this.commandPaste,
            this.commandPreliminaryCalculation,
            this.commandIntersectionBack,
            this.commandIntersectionForward,
            this.commandNewTraverse,
            this.commandIntersection,
            this.commandNewRadialShots,
            this.commandReportDocument,
            this.commandReportCurrent,
            this.commandReport,
            this.commandSettings,
            this.commandUndo,
            this.commandRedo});
            this.commandManagerFieldbook.ContainerControl = this;
            this.commandManagerFieldbook.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.contextMenuTreeView,
            this.contextMenuSightedPointsGrid,
            this.contextMenuStationGrid});
            this.commandManagerFieldbook.EditContextMenu.Key = resources.GetString("commandManagerFieldbook.EditContextMenu.Key");
            this.commandManagerFieldbook.Id = new System.Guid("82c170f4-3180-4c8d-8d86-43404d3a964b");
            this.commandManagerFieldbook.LeftRebar = this.LeftRebar1;
            this.commandManagerFieldbook.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.commandManagerFieldbook.RightRebar = this.RightRebar1;
            this.commandManagerFieldbook.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManagerFieldbook.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManagerFieldbook.TopRebar = this.TopRebarFieldbook;
            this.commandManagerFieldbook.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // contextMenuTreeView
            // 
            this.contextMenuTreeView.CommandManager = this.commandManagerFieldbook;
            this.contextMenuTreeView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNewSession1,
            this.commandNewStation1,
            this.Separator1,
            this.commandDeleteSession1,
            this.commandDeleteStation1});
            resources.ApplyResources(this.contextMenuTreeView, "contextMenuTreeView");
            this.contextMenuTreeView.Popup += new System.EventHandler(this.contextMenuTreeView_Popup);
            // 
            // commandNewSession1
            // 
            resources.ApplyResources(this.commandNewSession1, "commandNewSession1");
            this.commandNewSession1.Name = "commandNewSession1";
            // 
            // commandNewStation1
            // 
            resources.ApplyResources(this.commandNewStation1, "commandNewStation1");
            this.commandNewStation1.Name = "commandNewStation1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandDeleteSession1
            // 
            resources.ApplyResources(this.commandDeleteSession1, "commandDeleteSession1");
            this.commandDeleteSession1.Name = "commandDeleteSession1";
            // 
            // commandDeleteStation1
            // 
            resources.ApplyResources(this.commandDeleteStation1, "commandDeleteStation1");
            this.commandDeleteStation1.Name = "commandDeleteStation1";
            // 
            // contextMenuSightedPointsGrid
            // 
            this.contextMenuSightedPointsGrid.CommandManager = this.commandManagerFieldbook;
            this.contextMenuSightedPointsGrid.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertPoint1,
            this.commandDeletePoint1,
            this.Separator2,
            this.CommandExportCSV1,
            this.Separator4,
            this.commandCopy1,
            this.commandPaste1,
            this.Separator5,
            this.commandGridColumns1});
            resources.ApplyResources(this.contextMenuSightedPointsGrid, "contextMenuSightedPointsGrid");
            this.contextMenuSightedPointsGrid.Popup += new System.EventHandler(this.contextMenuSightedPointsGrid_Popup);
            // 
            // commandInsertPoint1
            // 
            resources.ApplyResources(this.commandInsertPoint1, "commandInsertPoint1");
            this.commandInsertPoint1.Name = "commandInsertPoint1";
            // 
            // commandDeletePoint1
            // 
            resources.ApplyResources(this.commandDeletePoint1, "commandDeletePoint1");
            this.commandDeletePoint1.Name = "commandDeletePoint1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // CommandExportCSV1
            // 
            resources.ApplyResources(this.CommandExportCSV1, "CommandExportCSV1");
            this.CommandExportCSV1.Name = "CommandExportCSV1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandCopy1
            // 
            resources.ApplyResources(this.commandCopy1, "commandCopy1");
            this.commandCopy1.Name = "commandCopy1";
            // 
            // commandPaste1
            // 
            resources.ApplyResources(this.commandPaste1, "commandPaste1");
            this.commandPaste1.Name = "commandPaste1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // 
            // commandGridColumns1
            // 
            resources.ApplyResources(this.commandGridColumns1, "commandGridColumns1");
            this.commandGridColumns1.Name = "commandGridColumns1";
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManagerFieldbook;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // toolBar
            // 
            this.toolBar.CommandManager = this.commandManagerFieldbook;
            this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo1,
            this.commandRedo1,
            this.Separator11,
            this.commandPreliminaryCalculation1,
            this.Separator10,
            this.commandNewStation3,
            this.Separator12,
            this.commandNewTraverse1,
            this.Separator9,
            this.commandNewRadialShots1,
            this.Separator8,
            this.commandIntersection1,
            this.Separator6,
            this.commandReport1,
            this.Separator7,
            this.commandSettings1});
            this.toolBar.FullRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Name = "toolBar";
            this.toolBar.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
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
            // Separator11
            // 
            this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator11, "Separator11");
            this.Separator11.Name = "Separator11";
            // 
            // commandPreliminaryCalculation1
            // 
            resources.ApplyResources(this.commandPreliminaryCalculation1, "commandPreliminaryCalculation1");
            this.commandPreliminaryCalculation1.Name = "commandPreliminaryCalculation1";
            // 
            // Separator10
            // 
            this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator10, "Separator10");
            this.Separator10.Name = "Separator10";
            // 
            // commandNewStation3
            // 
            resources.ApplyResources(this.commandNewStation3, "commandNewStation3");
            this.commandNewStation3.Name = "commandNewStation3";
            // 
            // Separator12
            // 
            this.Separator12.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator12, "Separator12");
            this.Separator12.Name = "Separator12";
            // 
            // commandNewTraverse1
            // 
            resources.ApplyResources(this.commandNewTraverse1, "commandNewTraverse1");
            this.commandNewTraverse1.Name = "commandNewTraverse1";
            // 
            // Separator9
            // 
            this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator9, "Separator9");
            this.Separator9.Name = "Separator9";
            // 
            // commandNewRadialShots1
            // 
            resources.ApplyResources(this.commandNewRadialShots1, "commandNewRadialShots1");
            this.commandNewRadialShots1.Name = "commandNewRadialShots1";
            // 
            // Separator8
            // 
            this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator8, "Separator8");
            this.Separator8.Name = "Separator8";
            // 
            // commandIntersection1
            // 
            resources.ApplyResources(this.commandIntersection1, "commandIntersection1");
            this.commandIntersection1.Name = "commandIntersection1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // commandSettings1
            // 
            resources.ApplyResources(this.commandSettings1, "commandSettings1");
            this.commandSettings1.Name = "commandSettings1";
            // 
            // commandNewSession
            // 
            resources.ApplyResources(this.commandNewSession, "commandNewSession");
            this.commandNewSession.Name = "commandNewSession";
            this.commandNewSession.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewSession_Click);
            // 
            // commandNewStation
            // 
            resources.ApplyResources(this.commandNewStation, "commandNewStation");
            this.commandNewStation.Name = "commandNewStation";
            this.commandNewStation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewStation_Click);
            // 
            // commandDeleteSession
            // 
            resources.ApplyResources(this.commandDeleteSession, "commandDeleteSession");
            this.commandDeleteSession.Name = "commandDeleteSession";
            this.commandDeleteSession.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeleteSession_Click);
            // 
            // commandDeleteStation
            // 
            resources.ApplyResources(this.commandDeleteStation, "commandDeleteStation");
            this.commandDeleteStation.Name = "commandDeleteStation";
            this.commandDeleteStation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeleteStation_Click);
            // 
            // commandInsertPoint
            // 
            resources.ApplyResources(this.commandInsertPoint, "commandInsertPoint");
            this.commandInsertPoint.Name = "commandInsertPoint";
            this.commandInsertPoint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInsertPoint_Click);
            // 
            // commandDeletePoint
            // 
            resources.ApplyResources(this.commandDeletePoint, "commandDeletePoint");
            this.commandDeletePoint.Name = "commandDeletePoint";
            this.commandDeletePoint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeletePoint_Click);
            // 
            // commandGridColumns
            // 
            resources.ApplyResources(this.commandGridColumns, "commandGridColumns");
            this.commandGridColumns.Name = "commandGridColumns";
            this.commandGridColumns.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandGridColumns_Click);
            // 
            // CommandExportCSV
            // 
            resources.ApplyResources(this.CommandExportCSV, "CommandExportCSV");
            this.CommandExportCSV.Name = "CommandExportCSV";
            this.CommandExportCSV.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandExportCSV_Click);
            // 
            // commandCopy
            // 
            resources.ApplyResources(this.commandCopy, "commandCopy");
            this.commandCopy.Name = "commandCopy";
            this.commandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCopy_Click);
            // 
            // commandPaste
            // 
            resources.ApplyResources(this.commandPaste, "commandPaste");
            this.commandPaste.Name = "commandPaste";
            this.commandPaste.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPaste_Click);
            // 
            // commandPreliminaryCalculation
            // 
            resources.ApplyResources(this.commandPreliminaryCalculation, "commandPreliminaryCalculation");
            this.commandPreliminaryCalculation.Name = "commandPreliminaryCalculation";
            this.commandPreliminaryCalculation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPreliminaryCalculation_Click);
            // 
            // commandIntersectionBack
            // 
            resources.ApplyResources(this.commandIntersectionBack, "commandIntersectionBack");
            this.commandIntersectionBack.Name = "commandIntersectionBack";
            this.commandIntersectionBack.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandIntersectionBack_Click);
            // 
            // commandIntersectionForward
            // 
            resources.ApplyResources(this.commandIntersectionForward, "commandIntersectionForward");
            this.commandIntersectionForward.Name = "commandIntersectionForward";
            this.commandIntersectionForward.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandIntersectionForward_Click);
            // 
            // commandNewTraverse
            // 
            resources.ApplyResources(this.commandNewTraverse, "commandNewTraverse");
            this.commandNewTraverse.Name = "commandNewTraverse";
            this.commandNewTraverse.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewTraverse_Click);
            // 
            // commandIntersection
            // 
            this.commandIntersection.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandIntersectionBack1,
            this.commandIntersectionForward1});
            resources.ApplyResources(this.commandIntersection, "commandIntersection");
            this.commandIntersection.Name = "commandIntersection";
            // 
            // commandIntersectionBack1
            // 
            resources.ApplyResources(this.commandIntersectionBack1, "commandIntersectionBack1");
            this.commandIntersectionBack1.Name = "commandIntersectionBack1";
            // 
            // commandIntersectionForward1
            // 
            resources.ApplyResources(this.commandIntersectionForward1, "commandIntersectionForward1");
            this.commandIntersectionForward1.Name = "commandIntersectionForward1";
            // 
            // commandNewRadialShots
            // 
            resources.ApplyResources(this.commandNewRadialShots, "commandNewRadialShots");
            this.commandNewRadialShots.Name = "commandNewRadialShots";
            this.commandNewRadialShots.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewRadialShots_Click);
            // 
            // commandReportDocument
            // 
            resources.ApplyResources(this.commandReportDocument, "commandReportDocument");
            this.commandReportDocument.Name = "commandReportDocument";
            this.commandReportDocument.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportDocument_Click);
            // 
            // commandReportCurrent
            // 
            resources.ApplyResources(this.commandReportCurrent, "commandReportCurrent");
            this.commandReportCurrent.Name = "commandReportCurrent";
            this.commandReportCurrent.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportCurrent_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportDocument1,
            this.commandReportCurrent1});
            this.commandReport.CommandType = Janus.Windows.UI.CommandBars.CommandType.SplitDropDown;
            this.commandReport.DropDownButtonStyle = Janus.Windows.UI.CommandBars.DropDownButtonStyle.Normal;
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            this.commandReport.Name = "commandReport";
            this.commandReport.Popup += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReport_Popup);
            // 
            // commandReportDocument1
            // 
            resources.ApplyResources(this.commandReportDocument1, "commandReportDocument1");
            this.commandReportDocument1.Name = "commandReportDocument1";
            // 
            // commandReportCurrent1
            // 
            resources.ApplyResources(this.commandReportCurrent1, "commandReportCurrent1");
            this.commandReportCurrent1.Name = "commandReportCurrent1";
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
            // contextMenuStationGrid
            // 
            this.contextMenuStationGrid.CommandManager = this.commandManagerFieldbook;
            this.contextMenuStationGrid.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNewStation2,
            this.Separator3,
            this.commandDeleteStation2});
            resources.ApplyResources(this.contextMenuStationGrid, "contextMenuStationGrid");
            // 
            // commandNewStation2
            // 
            resources.ApplyResources(this.commandNewStation2, "commandNewStation2");
            this.commandNewStation2.Name = "commandNewStation2";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandDeleteStation2
            // 
            resources.ApplyResources(this.commandDeleteStation2, "commandDeleteStation2");
            this.commandDeleteStation2.Name = "commandDeleteStation2";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManagerFieldbook;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManagerFieldbook;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebarFieldbook
            // 
            this.TopRebarFieldbook.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.TopRebarFieldbook.CommandManager = this.commandManagerFieldbook;
            this.TopRebarFieldbook.Controls.Add(this.toolBar);
            resources.ApplyResources(this.TopRebarFieldbook, "TopRebarFieldbook");
            this.TopRebarFieldbook.Name = "TopRebarFieldbook";
            this.TopRebarFieldbook.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // gridStation
            // 
            this.gridStation.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridStation.AlternatingColors = true;
            this.gridStation.AutomaticSort = false;
            this.gridStation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridStation.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.gridStation.ConfigName = null;
            this.commandManagerFieldbook.SetContextMenu(this.gridStation, this.contextMenuStationGrid);
            resources.ApplyResources(this.gridStation, "gridStation");
            this.gridStation.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.gridStation.GroupByBoxVisible = false;
            this.gridStation.Name = "gridStation";
            this.gridStation.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddRowAndMoveToAddedRow;
            this.gridStation.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridStation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridStation.RecordNavigator = true;
            this.gridStation.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridStation.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridStation.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridStation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridStation.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.gridStation_DeletingRecord);
            this.gridStation.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.gridStation_RowDoubleClick);
            this.gridStation.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridStation_ColumnMoved);
            this.gridStation.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridStation_SizingColumn);
            this.gridStation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridStation_KeyDown);
            // 
            // EditSurveyingFieldBook
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridStation);
            this.Controls.Add(this.gridSightedPoints);
            this.Controls.Add(this.SessionGroupPanel);
            this.Controls.Add(this.TopRebarFieldbook);
            this.Name = "EditSurveyingFieldBook";
            this.Load += new System.EventHandler(this.EditSurveyingFieldBook_Load);
            this.Leave += new System.EventHandler(this.EditSurveyingFieldBook_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SessionGroupPanel)).EndInit();
            this.SessionGroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SessionExplorer)).EndInit();
            this.SessionExplorer.ResumeLayout(false);
            this.SessionExplorerContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PropertyGrid)).EndInit();
            this.PropertyGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSightedPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManagerFieldbook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuTreeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuSightedPointsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuStationGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebarFieldbook)).EndInit();
            this.TopRebarFieldbook.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.UI.Dock.UIPanel uiPanel0;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel0Container;
        private Janus.Windows.UI.Dock.UIPanelManager panelManager;
        private Janus.Windows.UI.Dock.UIPanelGroup SessionGroupPanel;
        private Janus.Windows.UI.Dock.UIPanel SessionExplorer;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer SessionExplorerContainer;
        private System.Windows.Forms.TreeView treeviewSessions;
        private CPControls.CPGridEX gridSightedPoints;
        private Janus.Windows.UI.CommandBars.UICommand cmdNewTraverse;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManagerFieldbook;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewSession;
        private Janus.Windows.UI.CommandBars.UICommand commandNewStation;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteSession;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteStation;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoint;
        private Janus.Windows.UI.CommandBars.UICommand commandGridColumns;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuTreeView;
        private Janus.Windows.UI.CommandBars.UICommand commandNewSession1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewStation1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteSession1;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuSightedPointsGrid;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint1;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoint1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand commandGridColumns1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebarFieldbook;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteStation1;
        private CPControls.CPGridEX gridStation;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuStationGrid;
        private Janus.Windows.UI.CommandBars.UICommand commandNewStation2;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandDeleteStation2;
        private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV;
        private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV1;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandPaste;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy1;
        private Janus.Windows.UI.CommandBars.UICommand commandPaste1;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandPreliminaryCalculation1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewTraverse1;
        private Janus.Windows.UI.CommandBars.UICommand commandIntersection1;
        private Janus.Windows.UI.CommandBars.UICommand commandPreliminaryCalculation;
        private Janus.Windows.UI.CommandBars.UICommand commandIntersectionBack;
        private Janus.Windows.UI.CommandBars.UICommand commandIntersectionForward;
        private Janus.Windows.UI.CommandBars.UICommand commandNewTraverse;
        private Janus.Windows.UI.CommandBars.UICommand commandIntersection;
        private Janus.Windows.UI.CommandBars.UICommand commandIntersectionBack1;
        private Janus.Windows.UI.CommandBars.UICommand commandIntersectionForward1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewRadialShots1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewRadialShots;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportDocument;
        private Janus.Windows.UI.CommandBars.UICommand commandReportCurrent;
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
        private Janus.Windows.UI.CommandBars.UICommand commandReportDocument1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportCurrent1;
        private Janus.Windows.UI.CommandBars.UICommand Separator10;
        private Janus.Windows.UI.CommandBars.UICommand Separator9;
        private Janus.Windows.UI.CommandBars.UICommand Separator8;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings1;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings;
        private Janus.Windows.UI.Dock.UIPanel PropertyGrid;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer PropertyGridContainer;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.CommandBars.UICommand commandNewStation3;
        private Janus.Windows.UI.CommandBars.UICommand Separator12;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator11;
    }
}
