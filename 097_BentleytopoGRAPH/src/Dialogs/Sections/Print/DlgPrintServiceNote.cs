using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.topoGRAPH.Reporting;
using CPControls;
using TortaTix.Roads.Sections;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.Export;
using Janus.Windows.UI.CommandBars;

namespace Bentley.topoGRAPH.Dialogs.Sections.Print
{
    public class CPServiceNoteData
    {
        [Browsable(false)]
        public TortaTix.Roads.HorizontalAlignment.CPStake Stake { get; set; }

        public string StakeName { get { return Stake.Name; } set { } }
        public double Progressive { get { return Stake.Progressive.Value;} set { } }
        public double LeftOffsetDistance { get; set; }
        public double LeftOffsetElevation { get; set;  }
        public double LeftOffsetHeight { get; set; }
        public double LeftLateralDistance { get; set; }
        public double LeftLateralElevation { get; set; }
        public double LeftBorderDistance { get; set; }
        public double LeftBorderElevation { get; set; }
        public double LeftBorderSlope { get; set; }
        public double AxisTerrainElevation { get; set; }
        public double AxisProjectElevation { get; set; }
        public double AxisRedElevation { get;set; }
        public double RightBorderDistance { get; set; }
        public double RightBorderElevation { get; set; }
        public double RightBorderSlope { get; set; }
        public double RightLateralDistance { get; set; }
        public double RightLateralElevation { get; set; }
        public double RightOffsetDistance { get; set; }
        public double RightOffsetElevation { get; set;  }
        public double RightOffsetHeight { get; set; } 

        public CPServiceNoteData(TortaTix.Roads.HorizontalAlignment.CPStake stake)
        {
            this.Stake = stake;

            LeftOffsetDistance = 0.0;
            LeftOffsetElevation = 0.0;
            LeftOffsetHeight = 0.0;
            LeftLateralDistance = 0.0;
            LeftLateralElevation = 0.0;
            LeftBorderDistance = 0.0;
            LeftBorderElevation = 0.0;
            LeftBorderSlope = 0.0;

            AxisTerrainElevation = 0.0;
            AxisProjectElevation = 0.0;
            AxisRedElevation = 0.0;

            RightBorderDistance = 0.0;
            RightBorderElevation = 0.0;
            RightBorderSlope = 0.0;
            RightLateralDistance = 0.0;
            RightLateralElevation = 0.0;
            RightOffsetDistance = 0.0;
            RightOffsetElevation = 0.0;
            RightOffsetHeight = 0.0;
        }
    }

    public class CPServiceNoteDataList:BindingList<CPServiceNoteData>
    {
    }

    public class DlgPrintServiceNote : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
        private System.ComponentModel.IContainer components;
        private CPGridEX cpGridServiceNote;
        private UICommandManager uiCommandManager1;
        private UIRebar BottomRebar1;
        private UICommand commandPrintPreview;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UIRebar TopRebar1;
        private UIContextMenu contextMenu;
        private UICommand commandPrintPreview1;
        private GridEXExporter gridEXExporter1;

        private TortaTix.Roads.Sections.CPSections Sections { get; set; }

        public DlgPrintServiceNote(TortaTix.Roads.Sections.CPSections sections)
        {
            this.Sections = sections;

            InitializeComponent();
        }

        private void DlgPrintServiceNote_Load(object sender, EventArgs e)
        {
            if (base.DesignMode)
            {
                return;
            }

            CreateGrid();
        }

        #region Load Data
        private void CreateGrid()
        {
            CPServiceNoteDataList dataList = new CPServiceNoteDataList();

            var stakes = this.Sections.Stakeout.GetStakes();

            CPServiceNoteData data;
            foreach (TortaTix.Roads.HorizontalAlignment.CPStake stake in stakes)
            {
                data = new CPServiceNoteData(stake);

                var axisProfile = (TortaTix.Roads.Sections.CPSectionProfileProject) stake.ProfileCollection.GetProfile(ProfileType.NaturalTerrain);
            
                dataList.Add(data);
            }
            cpGridServiceNote.SetDataBinding(dataList, null);
            cpGridServiceNote.RetrieveStructure();

            int distance = 4;
            int elevation = 3;
            int slope = 2;

            #region Set Columns

            {
                {
                    cpGridServiceNote.SetTextColumn("StakeName", DlgPrintServiceNoteStrings.Stake, 0, 75, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("Progressive", DlgPrintServiceNoteStrings.Progressive, 1, 75, distance, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("LeftOffsetDistance", DlgPrintServiceNoteStrings.Distance, 2, 75, distance, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("LeftOffsetElevation", DlgPrintServiceNoteStrings.Elevation, 3, 75, elevation, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("LeftOffsetHeight", DlgPrintServiceNoteStrings.Height, 4, 75, elevation, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("LeftLateralDistance", DlgPrintServiceNoteStrings.Distance, 5, 75, distance, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("LeftLateralElevation", DlgPrintServiceNoteStrings.Elevation, 6, 75, elevation, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("LeftBorderDistance", DlgPrintServiceNoteStrings.Distance, 7, 75, distance, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("LeftBorderElevation", DlgPrintServiceNoteStrings.Elevation, 8, 75, elevation, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("LeftBorderSlope", "%", 9, 35, slope, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("AxisTerrainElevation", DlgPrintServiceNoteStrings.Terrain_Elevation, 10, 75, elevation, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("AxisProjectElevation", DlgPrintServiceNoteStrings.Project_Elevation, 11, 75, elevation, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("AxisRedElevation", DlgPrintServiceNoteStrings.Red_Elevation, 12, 75, elevation, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("RightBorderDistance", DlgPrintServiceNoteStrings.Distance, 13, 75, distance, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("RightBorderElevation", DlgPrintServiceNoteStrings.Elevation, 14, 75, elevation, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("RightBorderSlope", "%", 15, 35, slope, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("RightLateralDistance", DlgPrintServiceNoteStrings.Distance, 16, 75, distance, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("RightLateralElevation", DlgPrintServiceNoteStrings.Elevation, 17, 75, elevation, true, false, EditType.NoEdit);

                    cpGridServiceNote.SetDimensionColumn("RightOffsetDistance", DlgPrintServiceNoteStrings.Distance, 18, 75, distance, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("RightOffsetElevation", DlgPrintServiceNoteStrings.Elevation, 19, 75, elevation, true, false, EditType.NoEdit);
                    cpGridServiceNote.SetDimensionColumn("RightOffsetheight", DlgPrintServiceNoteStrings.Height, 20, 75, elevation, true, false, EditType.NoEdit);
                    
                    #region Create ColumnGroup
                    cpGridServiceNote.RootTable.ColumnSetRowCount = 1;
                    cpGridServiceNote.RootTable.HeaderLines = 2;

                    cpGridServiceNote.RootTable.CellLayoutMode = CellLayoutMode.UseColumnSets;
                    {
                        List<string> columnsKeys = new List<string>();
                        columnsKeys.Add("StakeName");
                        columnsKeys.Add("Progressive");
                        CreateColumnSet("", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("LeftOffsetDistance");
                        columnsKeys.Add("LeftOffsetElevation");
                        columnsKeys.Add("LeftOffsetHeight");
                        CreateColumnSet("Left Offset", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("LeftLateralDistance");
                        columnsKeys.Add("LeftLateralElevation");
                        CreateColumnSet("Left Lateral", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("LeftBorderDistance");
                        columnsKeys.Add("LeftBorderElevation");
                        columnsKeys.Add("LeftBorderSlope");
                        CreateColumnSet("Left Border", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("AxisTerrainElevation");
                        columnsKeys.Add("AxisProjectElevation");
                        columnsKeys.Add("AxisRedElevation");
                        CreateColumnSet("Axis", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("RightBorderDistance");
                        columnsKeys.Add("RightBorderElevation");
                        columnsKeys.Add("RightBorderSlope");
                        CreateColumnSet("Right Border", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("RightLateralDistance");
                        columnsKeys.Add("RightLateralElevation");
                        CreateColumnSet("Right Lateral", columnsKeys);

                        columnsKeys.Clear();
                        columnsKeys.Add("RightOffsetDistance");
                        columnsKeys.Add("RightOffsetElevation");
                        columnsKeys.Add("RightOffsetHeight");
                        CreateColumnSet("Right Offset", columnsKeys);
                    }
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Create Columns Groups
        /// </summary>
        private void CreateColumnSet(string caption, List<string> columnsKeys)
        {
            GridEXColumnSet columnSet = cpGridServiceNote.RootTable.ColumnSets.Add();
            columnSet.Caption = caption;
            columnSet.HeaderAlignment = TextAlignment.Center;
            columnSet.ColumnCount = columnsKeys.Count;
            int columnIndex = -1;
            int totalColumnWidth = 0;

            foreach (string key in columnsKeys)
            {
                cpGridServiceNote.RootTable.Columns[key].HeaderAlignment = TextAlignment.Center;

                int columnWidth = cpGridServiceNote.RootTable.Columns[key].Width;
                totalColumnWidth += columnWidth;

                columnSet.Add(cpGridServiceNote.RootTable.Columns[key], 0, ++columnIndex);

                cpGridServiceNote.RootTable.Columns[key].Width = columnWidth;
   
            }

            columnSet.Width = totalColumnWidth;
        }

        #endregion

        private void commandPrintPreview_Click(object sender, CommandEventArgs e)
        {
            CPGridReporting rview = new CPGridReporting(cpGridServiceNote);
            rview.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPrintServiceNote));
            this.cpGridServiceNote = new CPGridEX();
            this.uiCommandManager1 = new UICommandManager(this.components);
            this.contextMenu = new UIContextMenu();
            this.commandPrintPreview1 = new UICommand("commandPrintPreview");
            this.BottomRebar1 = new UIRebar();
            this.commandPrintPreview = new UICommand("commandPrintPreview");
            this.LeftRebar1 = new UIRebar();
            this.RightRebar1 = new UIRebar();
            this.TopRebar1 = new UIRebar();
            this.gridEXExporter1 = new GridEXExporter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cpGridServiceNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // cpGridServiceNote
            // 
            resources.ApplyResources(this.cpGridServiceNote, "cpGridServiceNote");
            this.cpGridServiceNote.AlternatingColors = true;
            this.cpGridServiceNote.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.cpGridServiceNote.ConfigName = null;
            this.uiCommandManager1.SetContextMenu(this.cpGridServiceNote, this.contextMenu);
            this.cpGridServiceNote.GroupByBoxVisible = false;
            this.cpGridServiceNote.Name = "cpGridServiceNote";
            this.cpGridServiceNote.NewRowPosition = NewRowPosition.BottomRow;
            this.cpGridServiceNote.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.cpGridServiceNote.RowHeaderContent = RowHeaderContent.RowPosition;
            this.cpGridServiceNote.RowHeaders = InheritableBoolean.True;
            this.cpGridServiceNote.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiCommandManager1
            // 
            resources.ApplyResources(this.uiCommandManager1, "uiCommandManager1");
            this.uiCommandManager1.BottomRebar = this.BottomRebar1;
            this.uiCommandManager1.Commands.AddRange(new UICommand[] {
            this.commandPrintPreview});
            this.uiCommandManager1.ContainerControl = this;
            this.uiCommandManager1.ContextMenus.AddRange(new UIContextMenu[] {
            this.contextMenu});
            this.uiCommandManager1.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("uiCommandManager1.EditContextMenu.ImageList")));
            this.uiCommandManager1.EditContextMenu.Key = resources.GetString("uiCommandManager1.EditContextMenu.Key");
            this.uiCommandManager1.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("uiCommandManager1.EditContextMenu.LargeImageList")));
            this.uiCommandManager1.Id = new System.Guid("5e58b5eb-9700-4ddc-b242-35adb57a2a22");
            this.uiCommandManager1.LeftRebar = this.LeftRebar1;
            this.uiCommandManager1.RightRebar = this.RightRebar1;
            this.uiCommandManager1.TopRebar = this.TopRebar1;
            // 
            // contextMenu
            // 
            this.contextMenu.CommandManager = this.uiCommandManager1;
            this.contextMenu.Commands.AddRange(new UICommand[] {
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
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.CommandManager = this.uiCommandManager1;
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // commandPrintPreview
            // 
            resources.ApplyResources(this.commandPrintPreview, "commandPrintPreview");
            this.commandPrintPreview.Name = "commandPrintPreview";
            this.commandPrintPreview.Click += new CommandEventHandler(this.commandPrintPreview_Click);
            // 
            // LeftRebar1
            // 
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.CommandManager = this.uiCommandManager1;
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.CommandManager = this.uiCommandManager1;
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.CommandManager = this.uiCommandManager1;
            this.TopRebar1.Name = "TopRebar1";
            // 
            // DlgPrintServiceNote
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cpGridServiceNote);
            this.Name = "DlgPrintServiceNote";
            this.Load += new System.EventHandler(this.DlgPrintServiceNote_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cpGridServiceNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class DlgPrintServiceNoteStrings
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal DlgPrintServiceNoteStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Sections.Print.DlgPrintServiceNoteStrings", typeof(DlgPrintServiceNoteStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Distance
        {
            get { return ResourceManager.GetString("Distance", resourceCulture); }
        }

        internal static string Elevation
        {
            get { return ResourceManager.GetString("Elevation", resourceCulture); }
        }

        internal static string Height
        {
            get { return ResourceManager.GetString("Height", resourceCulture); }
        }

        internal static string Progressive
        {
            get { return ResourceManager.GetString("Progressive", resourceCulture); }
        }

        internal static string Project_Elevation
        {
            get { return ResourceManager.GetString("Project_Elevation", resourceCulture); }
        }

        internal static string Red_Elevation
        {
            get { return ResourceManager.GetString("Red_Elevation", resourceCulture); }
        }

        internal static string Stake
        {
            get { return ResourceManager.GetString("Stake", resourceCulture); }
        }

        internal static string Terrain_Elevation
        {
            get { return ResourceManager.GetString("Terrain_Elevation", resourceCulture); }
        }
    }
}
