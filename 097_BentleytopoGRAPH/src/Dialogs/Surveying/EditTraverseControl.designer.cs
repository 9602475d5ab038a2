namespace Bentley.topoGRAPH.Dialogs.Surveying
{
	partial class EditTraverseControl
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTraverseControl));

            this.traverseGrid = new CPControls.CPGridEX();
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.TraverseGridContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.CommandExportCSV1 = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandEditTraverse1 = new Janus.Windows.UI.CommandBars.UICommand("commandEditTraverse");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandsettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandsettings");
            this.CommandExportCSV = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
            this.commandEditTraverse = new Janus.Windows.UI.CommandBars.UICommand("commandEditTraverse");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportTraverse1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportTraverse");
            this.commandReportTraverse = new Janus.Windows.UI.CommandBars.UICommand("commandReportTraverse");
            this.commandTraverse = new Janus.Windows.UI.CommandBars.UICommand("commandTraverse");
            this.commandsettings = new Janus.Windows.UI.CommandBars.UICommand("commandsettings");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.traverseGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TraverseGridContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // traverseGrid
            // 
            resources.ApplyResources(this.traverseGrid, "traverseGrid");
            this.traverseGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.traverseGrid.AlternatingColors = true;
            this.traverseGrid.AutomaticSort = false;
            this.traverseGrid.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.traverseGrid.ConfigName = null;
            this.commandManager.SetContextMenu(this.traverseGrid, this.TraverseGridContextMenu);
            this.traverseGrid.GroupByBoxVisible = false;
            this.traverseGrid.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.traverseGrid.KeepRowSettings = true;
            this.traverseGrid.Name = "traverseGrid";
            this.traverseGrid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.AfterCurrentRow;
            this.traverseGrid.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.traverseGrid.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.VisibleRecordNumber;
            this.traverseGrid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.traverseGrid.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.traverseGrid.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.traverseGrid_ColumnMoved);
            this.traverseGrid.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.traverseGrid_SizingColumn);
            this.traverseGrid.SelectionChanged += new System.EventHandler(this.traverseGrid_SelectionChanged);
            this.traverseGrid.Leave += new System.EventHandler(this.traverseGrid_Leave);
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
            this.CommandExportCSV,
            this.commandEditTraverse,
            this.commandReport,
            this.commandReportTraverse,
            this.commandTraverse,
            this.commandsettings});
            this.commandManager.ContainerControl = this;
            this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.TraverseGridContextMenu});
            this.commandManager.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.ImageList")));
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.LargeImageList")));
            this.commandManager.Id = new System.Guid("2660faf4-3e04-4aec-bdcb-1d335ae2d999");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // TraverseGridContextMenu
            // 
            this.TraverseGridContextMenu.CommandManager = this.commandManager;
            this.TraverseGridContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.CommandExportCSV1});
            resources.ApplyResources(this.TraverseGridContextMenu, "TraverseGridContextMenu");
            // 
            // CommandExportCSV1
            // 
            resources.ApplyResources(this.CommandExportCSV1, "CommandExportCSV1");
            this.CommandExportCSV1.Name = "CommandExportCSV1";
            // 
            // BottomRebar1
            // 
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.CommandManager = this.commandManager;
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.CommandManager = this.commandManager;
            this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandEditTraverse1,
            this.Separator2,
            this.commandReport1,
            this.Separator1,
            this.commandsettings1});
            this.toolBar.FullRow = true;
            this.toolBar.Name = "toolBar";
            this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // commandEditTraverse1
            // 
            resources.ApplyResources(this.commandEditTraverse1, "commandEditTraverse1");
            this.commandEditTraverse1.Name = "commandEditTraverse1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandsettings1
            // 
            resources.ApplyResources(this.commandsettings1, "commandsettings1");
            this.commandsettings1.Name = "commandsettings1";
            // 
            // CommandExportCSV
            // 
            resources.ApplyResources(this.CommandExportCSV, "CommandExportCSV");
            this.CommandExportCSV.Name = "CommandExportCSV";
            this.CommandExportCSV.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandExportCSV_Click);
            // 
            // commandEditTraverse
            // 
            resources.ApplyResources(this.commandEditTraverse, "commandEditTraverse");
            this.commandEditTraverse.Name = "commandEditTraverse";
            this.commandEditTraverse.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEditTraverse_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportTraverse1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            // 
            // commandReportTraverse1
            // 
            resources.ApplyResources(this.commandReportTraverse1, "commandReportTraverse1");
            this.commandReportTraverse1.Name = "commandReportTraverse1";
            // 
            // commandReportTraverse
            // 
            resources.ApplyResources(this.commandReportTraverse, "commandReportTraverse");
            this.commandReportTraverse.Name = "commandReportTraverse";
            this.commandReportTraverse.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportTraverse_Click);
            // 
            // commandTraverse
            // 
            resources.ApplyResources(this.commandTraverse, "commandTraverse");
            this.commandTraverse.Name = "commandTraverse";
            // 
            // commandsettings
            // 
            resources.ApplyResources(this.commandsettings, "commandsettings");
            this.commandsettings.Name = "commandsettings";
            this.commandsettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandsettings_Click);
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
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.toolBar);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // EditTraverseControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.traverseGrid);
            this.Controls.Add(this.TopRebar1);
            this.MinimumSize = new System.Drawing.Size(875, 577);
            this.Name = "EditTraverseControl";
            ((System.ComponentModel.ISupportInitialize)(this.traverseGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TraverseGridContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

		private CPControls.CPGridEX traverseGrid;
		private System.DirectoryServices.DirectoryEntry directoryEntry1;
		private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV;
		private Janus.Windows.UI.CommandBars.UIContextMenu TraverseGridContextMenu;
		private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV1;
		private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
		private Janus.Windows.UI.CommandBars.UICommand commandEditTraverse1;
		private Janus.Windows.UI.CommandBars.UICommand commandReport1;
		private Janus.Windows.UI.CommandBars.UICommand commandEditTraverse;
		private Janus.Windows.UI.CommandBars.UICommand commandReport;
		private Janus.Windows.UI.CommandBars.UICommand commandReportTraverse1;
		private Janus.Windows.UI.CommandBars.UICommand commandReportTraverse;
		private Janus.Windows.UI.CommandBars.UICommand Separator2;
		private Janus.Windows.UI.CommandBars.UICommand Separator1;
		private Janus.Windows.UI.CommandBars.UICommand commandsettings1;
		private Janus.Windows.UI.CommandBars.UICommand commandTraverse;
		private Janus.Windows.UI.CommandBars.UICommand commandsettings;
	}
}
