namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class EditVolumesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditVolumesControl));
            this.cpGridStakes = new CPControls.CPGridEX();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.contextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandPrintPreview1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrintPreview");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandPrintPreview = new Janus.Windows.UI.CommandBars.UICommand("commandPrintPreview");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportVolumes1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportVolumes");
            this.commandReportVolumes = new Janus.Windows.UI.CommandBars.UICommand("commandReportVolumes");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.labelVolumeDescription = new System.Windows.Forms.Label();
            this.labelFillFirst = new System.Windows.Forms.Label();
            this.labelFillFirstValue = new System.Windows.Forms.Label();
            this.labelThird = new System.Windows.Forms.Label();
            this.labelThirdValue = new System.Windows.Forms.Label();
            this.labelFill = new System.Windows.Forms.Label();
            this.labelCut = new System.Windows.Forms.Label();
            this.labelFillValue = new System.Windows.Forms.Label();
            this.labelCutValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cpGridStakes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cpGridStakes
            // 
            this.cpGridStakes.AllowCardSizing = false;
            this.cpGridStakes.AllowColumnDrag = false;
            this.cpGridStakes.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.cpGridStakes.AlternatingColors = true;
            resources.ApplyResources(this.cpGridStakes, "cpGridStakes");
            this.cpGridStakes.AutomaticSort = false;
            this.cpGridStakes.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.cpGridStakes.ConfigName = null;
            this.cpGridStakes.GroupByBoxVisible = false;
            this.cpGridStakes.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.cpGridStakes.Name = "cpGridStakes";
            this.cpGridStakes.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddRowAndMoveToAddedRow;
            this.cpGridStakes.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.cpGridStakes.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.cpGridStakes.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.cpGridStakes.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.cpGridStakes.SettingsKey = "cpGridCoordinates";
            this.cpGridStakes.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.cpGridStakes.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpGridStakes.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.cpGridStakes_SizingColumn);
            this.cpGridStakes.Leave += new System.EventHandler(this.cpGridStakes_Leave);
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
            this.commandPrintPreview,
            this.commandReport,
            this.commandReportVolumes});
            this.commandManager.ContainerControl = this;
            this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.contextMenu});
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("0c944e72-f6b4-47d6-af92-1f573dc8a345");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // contextMenu
            // 
            this.contextMenu.CommandManager = this.commandManager;
            this.contextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandPrintPreview1});
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // commandPrintPreview1
            // 
            resources.ApplyResources(this.commandPrintPreview1, "commandPrintPreview1");
            this.commandPrintPreview1.Name = "commandPrintPreview1";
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
            this.commandReport1});
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.FullRow = true;
            this.toolBar.Name = "toolBar";
            this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // commandPrintPreview
            // 
            resources.ApplyResources(this.commandPrintPreview, "commandPrintPreview");
            this.commandPrintPreview.Name = "commandPrintPreview";
            this.commandPrintPreview.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrintPreview_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportVolumes1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            // 
            // commandReportVolumes1
            // 
            resources.ApplyResources(this.commandReportVolumes1, "commandReportVolumes1");
            this.commandReportVolumes1.Name = "commandReportVolumes1";
            // 
            // commandReportVolumes
            // 
            resources.ApplyResources(this.commandReportVolumes, "commandReportVolumes");
            this.commandReportVolumes.Name = "commandReportVolumes";
            this.commandReportVolumes.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportVolumes_Click);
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
            this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelVolumeDescription
            // 
            resources.ApplyResources(this.labelVolumeDescription, "labelVolumeDescription");
            this.labelVolumeDescription.Name = "labelVolumeDescription";
            // 
            // labelFillFirst
            // 
            resources.ApplyResources(this.labelFillFirst, "labelFillFirst");
            this.labelFillFirst.BackColor = System.Drawing.Color.White;
            this.labelFillFirst.Name = "labelFillFirst";
            // 
            // labelFillFirstValue
            // 
            this.labelFillFirstValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelFillFirstValue, "labelFillFirstValue");
            this.labelFillFirstValue.ForeColor = System.Drawing.Color.Black;
            this.labelFillFirstValue.Name = "labelFillFirstValue";
            // 
            // labelThird
            // 
            resources.ApplyResources(this.labelThird, "labelThird");
            this.labelThird.BackColor = System.Drawing.Color.White;
            this.labelThird.Name = "labelThird";
            // 
            // labelThirdValue
            // 
            this.labelThirdValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelThirdValue, "labelThirdValue");
            this.labelThirdValue.ForeColor = System.Drawing.Color.Maroon;
            this.labelThirdValue.Name = "labelThirdValue";
            // 
            // labelFill
            // 
            resources.ApplyResources(this.labelFill, "labelFill");
            this.labelFill.BackColor = System.Drawing.Color.White;
            this.labelFill.Name = "labelFill";
            // 
            // labelCut
            // 
            resources.ApplyResources(this.labelCut, "labelCut");
            this.labelCut.BackColor = System.Drawing.Color.White;
            this.labelCut.Name = "labelCut";
            // 
            // labelFillValue
            // 
            this.labelFillValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelFillValue, "labelFillValue");
            this.labelFillValue.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelFillValue.Name = "labelFillValue";
            // 
            // labelCutValue
            // 
            this.labelCutValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelCutValue, "labelCutValue");
            this.labelCutValue.ForeColor = System.Drawing.Color.DarkGreen;
            this.labelCutValue.Name = "labelCutValue";
            // 
            // EditVolumesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelFillFirst);
            this.Controls.Add(this.labelFillFirstValue);
            this.Controls.Add(this.labelThird);
            this.Controls.Add(this.labelThirdValue);
            this.Controls.Add(this.labelFill);
            this.Controls.Add(this.labelCut);
            this.Controls.Add(this.labelFillValue);
            this.Controls.Add(this.labelCutValue);
            this.Controls.Add(this.labelVolumeDescription);
            this.Controls.Add(this.cpGridStakes);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditVolumesControl";
            this.Load += new System.EventHandler(this.EditVolumesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cpGridStakes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CPControls.CPGridEX cpGridStakes;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandPrintPreview;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenu;
        private Janus.Windows.UI.CommandBars.UICommand commandPrintPreview1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private System.Windows.Forms.Label labelVolumeDescription;
        private System.Windows.Forms.Label labelFillFirst;
        private System.Windows.Forms.Label labelFillFirstValue;
        private System.Windows.Forms.Label labelThird;
        private System.Windows.Forms.Label labelThirdValue;
        private System.Windows.Forms.Label labelFill;
        private System.Windows.Forms.Label labelCut;
        private System.Windows.Forms.Label labelFillValue;
        private System.Windows.Forms.Label labelCutValue;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
        private Janus.Windows.UI.CommandBars.UICommand commandReportVolumes1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportVolumes;

        #endregion
    }
}
