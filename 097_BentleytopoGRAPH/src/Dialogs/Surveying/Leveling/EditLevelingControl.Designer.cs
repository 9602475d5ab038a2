namespace Bentley.topoGRAPH.Dialogs.Surveying.Leveling
{
    partial class EditLevelingControl
    {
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

        #region Kod generowany przez Menedżera składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditLevelingControl));
            this.gridPoints = new CPControls.CPGridEX();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandCalculate1 = new Janus.Windows.UI.CommandBars.UICommand("commandCalculate");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandPrint1 = new Janus.Windows.UI.CommandBars.UICommand("commandPrint");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.commandCalculate = new Janus.Windows.UI.CommandBars.UICommand("commandCalculate");
            this.commandPrint = new Janus.Windows.UI.CommandBars.UICommand("commandPrint");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridPoints
            // 
            this.gridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.AllowCardSizing = false;
            this.gridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.AlternatingColors = true;
            resources.ApplyResources(this.gridPoints, "gridPoints");
            this.gridPoints.AutomaticSort = false;
            this.gridPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridPoints.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.ExtendedSelect;
            this.gridPoints.ConfigName = null;
            this.gridPoints.GroupByBoxVisible = false;
            this.gridPoints.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddOnLastCell;
            this.gridPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.gridPoints.RecordNavigator = true;
            this.gridPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridPoints.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridPoints.SettingsKey = "gridPoints";
            this.gridPoints.UpdateMode = Janus.Windows.GridEX.UpdateMode.Default;
            this.gridPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridPoints.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridPoints_GetNewRow);
            this.gridPoints.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPoints_ColumnMoved);
            this.gridPoints.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridPoints_CellUpdated);
            this.gridPoints.RecordsDeleted += new System.EventHandler(this.gridPoints_RecordsDeleted);
            this.gridPoints.RecordUpdated += new System.EventHandler(this.gridPoints_RecordUpdated);
            this.gridPoints.RecordAdded += new System.EventHandler(this.gridPoints_RecordAdded);
            this.gridPoints.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridPoints_SizingColumn);
            this.gridPoints.Leave += new System.EventHandler(this.gridPoints_Leave);
            // 
            // commandManager
            // 
            this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo,
            this.commandRedo,
            this.commandCalculate,
            this.commandPrint});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("1cc2d11a-d309-46b3-b4ae-8542a23f2fac");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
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
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandManager = this.commandManager;
            this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo1,
            this.commandRedo1,
            this.Separator1,
            this.commandCalculate1,
            this.Separator2,
            this.commandPrint1});
            resources.ApplyResources(this.uiCommandBar1, "uiCommandBar1");
            this.uiCommandBar1.Name = "uiCommandBar1";
            this.uiCommandBar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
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
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandCalculate1
            // 
            resources.ApplyResources(this.commandCalculate1, "commandCalculate1");
            this.commandCalculate1.Name = "commandCalculate1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandPrint1
            // 
            resources.ApplyResources(this.commandPrint1, "commandPrint1");
            this.commandPrint1.Name = "commandPrint1";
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
            // commandCalculate
            // 
            resources.ApplyResources(this.commandCalculate, "commandCalculate");
            this.commandCalculate.Name = "commandCalculate";
            this.commandCalculate.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCalculate_Click);
            // 
            // commandPrint
            // 
            resources.ApplyResources(this.commandPrint, "commandPrint");
            this.commandPrint.Name = "commandPrint";
            this.commandPrint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPrint_Click);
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
            this.uiCommandBar1});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // EditLevelingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridPoints);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditLevelingControl";
            this.Load += new System.EventHandler(this.EditLevelingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CPControls.CPGridEX gridPoints;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandCalculate1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand commandPrint1;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.CommandBars.UICommand commandCalculate;
        private Janus.Windows.UI.CommandBars.UICommand commandPrint;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
    }
}
