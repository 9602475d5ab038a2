using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;
using CPGraphic.Document;
using TortaTix;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class EditSectionsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSectionsControl));
            Janus.Windows.GridEX.GridEXLayout cpGridStakes_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.labelProgressive = new System.Windows.Forms.Label();
            this.editProgressive = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelAzimuth = new System.Windows.Forms.Label();
            this.editAzimuth = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelStake = new System.Windows.Forms.Label();
            this.uiPanelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.panelStakes = new Janus.Windows.UI.Dock.UIPanel();
            this.panelStakesContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.cpGridStakes = new CPControls.CPGridEX();
            this.panelInfoStake = new Janus.Windows.UI.Dock.UIPanel();
            this.panelInfoStakeContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.comboStake = new Janus.Windows.EditControls.UIComboBox();
            this.panelProfileInfo = new Janus.Windows.UI.Dock.UIPanel();
            this.panelSectionInfoContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.checkShowPavement = new Janus.Windows.EditControls.UICheckBox();
            this.comboCategory = new Janus.Windows.EditControls.UIComboBox();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.comboNumber = new Janus.Windows.EditControls.UIComboBox();
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelDesc = new System.Windows.Forms.Label();
            this.editDesc = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelCategory = new System.Windows.Forms.Label();
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.panelProfilePoints = new Janus.Windows.UI.Dock.UIPanel();
            this.panelProfilePointsContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.cpGridPoints = new CPControls.CPGridEX();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandInterpolate1 = new Janus.Windows.UI.CommandBars.UICommand("commandInterpolate");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandGroup1 = new Janus.Windows.UI.CommandBars.UICommand("commandGroup");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandProject1 = new Janus.Windows.UI.CommandBars.UICommand("commandProject");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandVolumes1 = new Janus.Windows.UI.CommandBars.UICommand("commandVolumes");
            this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandVegetalLayer1 = new Janus.Windows.UI.CommandBars.UICommand("commandVegetalLayer");
            this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandInterferences1 = new Janus.Windows.UI.CommandBars.UICommand("commandInterferences");
            this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandServiceNote1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNote");
            this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.CommandDeleteLine = new Janus.Windows.UI.CommandBars.UICommand("CommandDeleteLine");
            this.CommandDeleteAllLines = new Janus.Windows.UI.CommandBars.UICommand("CommandDeleteAllLines");
            this.commandExportCSV = new Janus.Windows.UI.CommandBars.UICommand("commandExportCSV");
            this.commandInterpolate = new Janus.Windows.UI.CommandBars.UICommand("commandInterpolate");
            this.commandGroup = new Janus.Windows.UI.CommandBars.UICommand("commandGroup");
            this.commandGroupNew1 = new Janus.Windows.UI.CommandBars.UICommand("commandGroupNew");
            this.commandGroupEdit1 = new Janus.Windows.UI.CommandBars.UICommand("commandGroupEdit");
            this.commandGroupCopy1 = new Janus.Windows.UI.CommandBars.UICommand("commandGroupCopy");
            this.commandGroupDelete1 = new Janus.Windows.UI.CommandBars.UICommand("commandGroupDelete");
            this.commandGroupNew = new Janus.Windows.UI.CommandBars.UICommand("commandGroupNew");
            this.commandGroupEdit = new Janus.Windows.UI.CommandBars.UICommand("commandGroupEdit");
            this.commandGroupCopy = new Janus.Windows.UI.CommandBars.UICommand("commandGroupCopy");
            this.commandGroupDelete = new Janus.Windows.UI.CommandBars.UICommand("commandGroupDelete");
            this.commandCalculateProject = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateProject");
            this.commandVolumes = new Janus.Windows.UI.CommandBars.UICommand("commandVolumes");
            this.commandVegetalLayer = new Janus.Windows.UI.CommandBars.UICommand("commandVegetalLayer");
            this.commandInterferences = new Janus.Windows.UI.CommandBars.UICommand("commandInterferences");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportSections1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportSections");
            this.commandReportSections = new Janus.Windows.UI.CommandBars.UICommand("commandReportSections");
            this.commandServiceNote = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNote");
            this.commandServiceNotePlatform1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNotePlatform");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandServiceNoteSingleCWOffset1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteSingleCWOffset");
            this.commandServiceNoteLeftCWOffset1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteLeftCWOffset");
            this.commandServiceNoteRightCWOffset1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteRightCWOffset");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandServiceNoteSingleCWEarthwork1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteSingleCWEarthwork");
            this.commandServiceNoteLeftCWEarthwork1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteLeftCWEarthwork");
            this.commandServiceNoteRightCWErathwork1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteRightCWErathwork");
            this.Separator13 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandServiceNoteUser1 = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteUser");
            this.commandServiceNotePlatform = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNotePlatform");
            this.commandServiceNoteSingleCWOffset = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteSingleCWOffset");
            this.commandServiceNoteLeftCWOffset = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteLeftCWOffset");
            this.commandServiceNoteRightCWOffset = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteRightCWOffset");
            this.commandServiceNoteSingleCWEarthwork = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteSingleCWEarthwork");
            this.commandServiceNoteLeftCWEarthwork = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteLeftCWEarthwork");
            this.commandServiceNoteRightCWErathwork = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteRightCWErathwork");
            this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.commandProjectSequence = new Janus.Windows.UI.CommandBars.UICommand("commandProjectSequence");
            this.commandProject = new Janus.Windows.UI.CommandBars.UICommand("commandProject");
            this.commandProjectSequence1 = new Janus.Windows.UI.CommandBars.UICommand("commandProjectSequence");
            this.commandCalculateProject1 = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateProject");
            this.commandServiceNoteUser = new Janus.Windows.UI.CommandBars.UICommand("commandServiceNoteUser");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.CommandDeleteLine1 = new Janus.Windows.UI.CommandBars.UICommand("CommandDeleteLine");
            this.CommandDeleteAllLines1 = new Janus.Windows.UI.CommandBars.UICommand("CommandDeleteAllLines");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandExportCSV1 = new Janus.Windows.UI.CommandBars.UICommand("commandExportCSV");
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelStakes)).BeginInit();
            this.panelStakes.SuspendLayout();
            this.panelStakesContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpGridStakes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInfoStake)).BeginInit();
            this.panelInfoStake.SuspendLayout();
            this.panelInfoStakeContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelProfileInfo)).BeginInit();
            this.panelProfileInfo.SuspendLayout();
            this.panelSectionInfoContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelProfilePoints)).BeginInit();
            this.panelProfilePoints.SuspendLayout();
            this.panelProfilePointsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpGridPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelProgressive
            // 
            resources.ApplyResources(this.labelProgressive, "labelProgressive");
            this.labelProgressive.BackColor = System.Drawing.Color.Transparent;
            this.labelProgressive.Name = "labelProgressive";
            // 
            // editProgressive
            // 
            resources.ApplyResources(this.editProgressive, "editProgressive");
            this.editProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editProgressive.Name = "editProgressive";
            this.editProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editProgressive.ReadOnly = true;
            this.editProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelAzimuth
            // 
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.BackColor = System.Drawing.Color.Transparent;
            this.labelAzimuth.Name = "labelAzimuth";
            // 
            // editAzimuth
            // 
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editAzimuth.ReadOnly = true;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelStake
            // 
            resources.ApplyResources(this.labelStake, "labelStake");
            this.labelStake.BackColor = System.Drawing.Color.Transparent;
            this.labelStake.Name = "labelStake";
            // 
            // uiPanelManager
            // 
            this.uiPanelManager.ContainerControl = this;
            this.uiPanelManager.DefaultPanelSettings.AutoHideButtonVisible = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.AutoHideButtonVisible")));
            this.uiPanelManager.DefaultPanelSettings.BorderCaption = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.BorderCaption")));
            this.uiPanelManager.DefaultPanelSettings.CaptionHeight = ((int)(resources.GetObject("uiPanelManager.DefaultPanelSettings.CaptionHeight")));
            this.uiPanelManager.DefaultPanelSettings.CaptionVisible = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.CaptionVisible")));
            this.uiPanelManager.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("uiPanelManager.DefaultPanelSettings.CloseButtonVisible")));
            resources.ApplyResources(this.uiPanelManager, "uiPanelManager");
            this.uiPanelManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiPanelManager.TabbedMdiSettings.AllowDrag = ((bool)(resources.GetObject("uiPanelManager.TabbedMdiSettings.AllowDrag")));
            this.uiPanelManager.TabbedMdiSettings.MaxTabSize = ((int)(resources.GetObject("uiPanelManager.TabbedMdiSettings.MaxTabSize")));
            this.uiPanelManager.TabbedMdiSettings.ShowCloseButton = ((bool)(resources.GetObject("uiPanelManager.TabbedMdiSettings.ShowCloseButton")));
            this.uiPanelManager.TabbedMdiSettings.TabCaptionTrimming = ((System.Drawing.StringTrimming)(resources.GetObject("uiPanelManager.TabbedMdiSettings.TabCaptionTrimming")));
            this.uiPanelManager.TabbedMdiSettings.UseFormIcons = ((bool)(resources.GetObject("uiPanelManager.TabbedMdiSettings.UseFormIcons")));
            this.uiPanelManager.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            this.panelStakes.Id = new System.Guid("fa57e59d-ada4-420e-a778-89396f8815c5");
            this.uiPanelManager.Panels.Add(this.panelStakes);
            this.panelInfoStake.Id = new System.Guid("7a7c3a22-188c-443b-8ef5-1484732a2766");
            this.uiPanelManager.Panels.Add(this.panelInfoStake);
            this.panelProfileInfo.Id = new System.Guid("63f6cd7c-5702-44b1-b475-2ffef3287006");
            this.uiPanelManager.Panels.Add(this.panelProfileInfo);
            this.panelProfilePoints.Id = new System.Guid("f3cc9a34-7b37-4cb2-92ef-26f93489b15e");
            this.uiPanelManager.Panels.Add(this.panelProfilePoints);
            this.uiPanelManager.BeginPanelInfo();
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("fa57e59d-ada4-420e-a778-89396f8815c5"), Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(254, 510), true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("7a7c3a22-188c-443b-8ef5-1484732a2766"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(850, 81), true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("63f6cd7c-5702-44b1-b475-2ffef3287006"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(850, 136), true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("f3cc9a34-7b37-4cb2-92ef-26f93489b15e"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(850, 293), true);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("977108c4-45bf-4c91-9e88-744945c46e91"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, true, new System.Drawing.Point(108, 314), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("7a7c3a22-188c-443b-8ef5-1484732a2766"), new System.Drawing.Point(444, 210), new System.Drawing.Size(194, 66), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("63f6cd7c-5702-44b1-b475-2ffef3287006"), new System.Drawing.Point(379, 363), new System.Drawing.Size(200, 115), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("fa57e59d-ada4-420e-a778-89396f8815c5"), new System.Drawing.Point(55, 393), new System.Drawing.Size(200, 200), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("3d9e8208-8027-4457-8f89-aaf9da17bd60"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, false, new System.Drawing.Point(479, 492), new System.Drawing.Size(200, 200), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("2e75f315-f35d-4e6e-a963-84b76623caea"), new System.Guid("3d9e8208-8027-4457-8f89-aaf9da17bd60"), -1, false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("f3cc9a34-7b37-4cb2-92ef-26f93489b15e"), new System.Guid("3d9e8208-8027-4457-8f89-aaf9da17bd60"), -1, false);
            this.uiPanelManager.EndPanelInfo();
            // 
            // panelStakes
            // 
            resources.ApplyResources(this.panelStakes, "panelStakes");
            this.panelStakes.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.panelStakes.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.panelStakes.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
            this.panelStakes.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.panelStakes.AutoHideTabDisplay = Janus.Windows.UI.Dock.TabDisplayMode.IconAndText;
            this.panelStakes.CaptionDisplayMode = Janus.Windows.UI.Dock.PanelCaptionDisplayMode.AutoHideButton;
            this.panelStakes.CaptionDoubleClickAction = Janus.Windows.UI.Dock.CaptionDoubleClickAction.Maximize;
            this.panelStakes.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.VS2003;
            this.panelStakes.CaptionVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.panelStakes.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelStakes.FloatingLocation = new System.Drawing.Point(55, 393);
            this.panelStakes.InnerContainer = this.panelStakesContainer;
            this.panelStakes.Name = "panelStakes";
            // 
            // panelStakesContainer
            // 
            resources.ApplyResources(this.panelStakesContainer, "panelStakesContainer");
            this.panelStakesContainer.Controls.Add(this.cpGridStakes);
            this.panelStakesContainer.Name = "panelStakesContainer";
            // 
            // cpGridStakes
            // 
            resources.ApplyResources(this.cpGridStakes, "cpGridStakes");
            this.cpGridStakes.AllowCardSizing = false;
            this.cpGridStakes.AllowColumnDrag = false;
            this.cpGridStakes.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.cpGridStakes.AlternatingColors = true;
            this.cpGridStakes.AutomaticSort = false;
            this.cpGridStakes.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.cpGridStakes.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.cpGridStakes.ConfigName = null;
            resources.ApplyResources(cpGridStakes_DesignTimeLayout, "cpGridStakes_DesignTimeLayout");
            this.cpGridStakes.DesignTimeLayout = cpGridStakes_DesignTimeLayout;
            this.cpGridStakes.FocusCellFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.FlatCovered;
            this.cpGridStakes.FocusCellFormatStyle.BackColor = System.Drawing.Color.LightGray;
            this.cpGridStakes.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.cpGridStakes.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Dotted;
            this.cpGridStakes.GroupByBoxVisible = false;
            this.cpGridStakes.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.cpGridStakes.Name = "cpGridStakes";
            this.cpGridStakes.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.cpGridStakes.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpGridStakes.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.cpGridStakes.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.cpGridStakes.SelectedFormatStyle.BackColor = System.Drawing.Color.LightGray;
            this.cpGridStakes.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.LightGray;
            this.cpGridStakes.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpGridStakes.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.cpGridStakes_FormattingRow);
            this.cpGridStakes.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.cpGridStakes_SizingColumn);
            this.cpGridStakes.SelectionChanged += new System.EventHandler(this.cpGridStakes_SelectionChanged);
            this.cpGridStakes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.cpGridStakes.Leave += new System.EventHandler(this.cpGridStakes_Leave);
            // 
            // panelInfoStake
            // 
            resources.ApplyResources(this.panelInfoStake, "panelInfoStake");
            this.panelInfoStake.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.panelInfoStake.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.panelInfoStake.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.panelInfoStake.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelInfoStake.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
            this.panelInfoStake.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.None;
            this.panelInfoStake.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelInfoStake.FloatingLocation = new System.Drawing.Point(444, 210);
            this.panelInfoStake.FloatingSize = new System.Drawing.Size(194, 66);
            this.panelInfoStake.InnerContainer = this.panelInfoStakeContainer;
            this.panelInfoStake.Name = "panelInfoStake";
            this.panelInfoStake.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // panelInfoStakeContainer
            // 
            resources.ApplyResources(this.panelInfoStakeContainer, "panelInfoStakeContainer");
            this.panelInfoStakeContainer.Controls.Add(this.comboStake);
            this.panelInfoStakeContainer.Controls.Add(this.labelStake);
            this.panelInfoStakeContainer.Controls.Add(this.editProgressive);
            this.panelInfoStakeContainer.Controls.Add(this.editAzimuth);
            this.panelInfoStakeContainer.Controls.Add(this.labelAzimuth);
            this.panelInfoStakeContainer.Controls.Add(this.labelProgressive);
            this.panelInfoStakeContainer.Name = "panelInfoStakeContainer";
            this.panelInfoStakeContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // comboStake
            // 
            resources.ApplyResources(this.comboStake, "comboStake");
            this.comboStake.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboStake.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboStake.Name = "comboStake";
            this.comboStake.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboStake.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboStake.SelectedIndexChanged += new System.EventHandler(this.comboStake_SelectedIndexChanged);
            // 
            // panelProfileInfo
            // 
            resources.ApplyResources(this.panelProfileInfo, "panelProfileInfo");
            this.panelProfileInfo.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfileInfo.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfileInfo.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfileInfo.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfileInfo.BorderCaption = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfileInfo.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfileInfo.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.None;
            this.panelProfileInfo.CaptionVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfileInfo.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfileInfo.FloatingLocation = new System.Drawing.Point(379, 363);
            this.panelProfileInfo.FloatingSize = new System.Drawing.Size(200, 115);
            this.panelProfileInfo.InnerContainer = this.panelSectionInfoContainer;
            this.panelProfileInfo.Name = "panelProfileInfo";
            this.panelProfileInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // panelSectionInfoContainer
            // 
            resources.ApplyResources(this.panelSectionInfoContainer, "panelSectionInfoContainer");
            this.panelSectionInfoContainer.Controls.Add(this.checkShowPavement);
            this.panelSectionInfoContainer.Controls.Add(this.comboCategory);
            this.panelSectionInfoContainer.Controls.Add(this.comboName);
            this.panelSectionInfoContainer.Controls.Add(this.comboNumber);
            this.panelSectionInfoContainer.Controls.Add(this.comboType);
            this.panelSectionInfoContainer.Controls.Add(this.labelName);
            this.panelSectionInfoContainer.Controls.Add(this.labelType);
            this.panelSectionInfoContainer.Controls.Add(this.labelDesc);
            this.panelSectionInfoContainer.Controls.Add(this.editDesc);
            this.panelSectionInfoContainer.Controls.Add(this.labelCategory);
            this.panelSectionInfoContainer.Controls.Add(this.calendarDate);
            this.panelSectionInfoContainer.Controls.Add(this.labelNumber);
            this.panelSectionInfoContainer.Controls.Add(this.labelDate);
            this.panelSectionInfoContainer.Name = "panelSectionInfoContainer";
            this.panelSectionInfoContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // checkShowPavement
            // 
            resources.ApplyResources(this.checkShowPavement, "checkShowPavement");
            this.checkShowPavement.BackColor = System.Drawing.Color.Transparent;
            this.checkShowPavement.Checked = true;
            this.checkShowPavement.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkShowPavement.Name = "checkShowPavement";
            this.checkShowPavement.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkShowPavement.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkShowPavement.CheckedChanged += new System.EventHandler(this.checkShowPavement_CheckedChanged);
            // 
            // comboCategory
            // 
            resources.ApplyResources(this.comboCategory, "comboCategory");
            this.comboCategory.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboCategory.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboCategory.Name = "comboCategory";
            this.comboCategory.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboCategory.ReadOnly = true;
            this.comboCategory.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboName
            // 
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboName.ReadOnly = true;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboName.SelectedIndexChanged += new System.EventHandler(this.comboName_SelectedIndexChanged);
            // 
            // comboNumber
            // 
            resources.ApplyResources(this.comboNumber, "comboNumber");
            this.comboNumber.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboNumber.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboNumber.Name = "comboNumber";
            this.comboNumber.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboNumber.ReadOnly = true;
            this.comboNumber.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // comboType
            // 
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Name = "labelName";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.BackColor = System.Drawing.Color.Transparent;
            this.labelType.Name = "labelType";
            // 
            // labelDesc
            // 
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.BackColor = System.Drawing.Color.Transparent;
            this.labelDesc.Name = "labelDesc";
            // 
            // editDesc
            // 
            resources.ApplyResources(this.editDesc, "editDesc");
            this.editDesc.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDesc.Name = "editDesc";
            this.editDesc.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editDesc.ReadOnly = true;
            this.editDesc.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelCategory
            // 
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.BackColor = System.Drawing.Color.Transparent;
            this.labelCategory.Name = "labelCategory";
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.FlatTrack;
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
            this.calendarDate.ReadOnly = true;
            this.calendarDate.Value = new System.DateTime(2011, 1, 18, 0, 0, 0, 0);
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelNumber.Name = "labelNumber";
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // panelProfilePoints
            // 
            resources.ApplyResources(this.panelProfilePoints, "panelProfilePoints");
            this.panelProfilePoints.AllowDrop = true;
            this.panelProfilePoints.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfilePoints.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfilePoints.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfilePoints.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfilePoints.BorderCaption = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfilePoints.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfilePoints.CaptionStyle = Janus.Windows.UI.Dock.PanelCaptionStyle.None;
            this.panelProfilePoints.CaptionVisible = Janus.Windows.UI.InheritableBoolean.True;
            this.panelProfilePoints.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProfilePoints.InnerContainer = this.panelProfilePointsContainer;
            this.panelProfilePoints.Name = "panelProfilePoints";
            this.panelProfilePoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // panelProfilePointsContainer
            // 
            resources.ApplyResources(this.panelProfilePointsContainer, "panelProfilePointsContainer");
            this.panelProfilePointsContainer.Controls.Add(this.cpGridPoints);
            this.panelProfilePointsContainer.Name = "panelProfilePointsContainer";
            this.panelProfilePointsContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // cpGridPoints
            // 
            resources.ApplyResources(this.cpGridPoints, "cpGridPoints");
            this.cpGridPoints.AllowCardSizing = false;
            this.cpGridPoints.AllowColumnDrag = false;
            this.cpGridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.cpGridPoints.AlternatingColors = true;
            this.cpGridPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.cpGridPoints.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.CurrentRowOnly;
            this.cpGridPoints.ConfigName = null;
            this.cpGridPoints.GroupByBoxVisible = false;
            this.cpGridPoints.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.cpGridPoints.Name = "cpGridPoints";
            this.cpGridPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.cpGridPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.cpGridPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.cpGridPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.cpGridPoints.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.cpGridPoints.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.cpGridPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.cpGridPoints.PushUndoEvent += new CPControls.CPGridEX.GridPushUndoEventHandler(this.gridControl_PushUndo);
            this.cpGridPoints.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.cpGridPoints_GetNewRow);
            this.cpGridPoints.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.cpGridPoints_CellUpdated);
            this.cpGridPoints.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.cpGridPoints_UpdatingCell);
            this.cpGridPoints.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.cpGridPoints_DeletingRecords);
            this.cpGridPoints.RecordsDeleted += new System.EventHandler(this.cpGridPoints_RecordsDeleted);
            this.cpGridPoints.RecordAdded += new System.EventHandler(this.cpGridPoints_RecordAdded);
            this.cpGridPoints.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.cpGridPoints_SizingColumn);
            this.cpGridPoints.SelectionChanged += new System.EventHandler(this.cpGridPoints_SelectionChanged);
            this.cpGridPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.cpGridPoints.Leave += new System.EventHandler(this.cpGridPoints_Leave);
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
            this.CommandDeleteLine,
            this.CommandDeleteAllLines,
            this.commandExportCSV,
            this.commandInterpolate,
            this.commandGroup,
            this.commandGroupNew,
            this.commandGroupEdit,
            this.commandGroupCopy,
            this.commandGroupDelete,
            this.commandCalculateProject,
            this.commandVolumes,
            this.commandVegetalLayer,
            this.commandInterferences,
            this.commandReport,
            this.commandReportSections,
            this.commandServiceNote,
            this.commandServiceNotePlatform,
            this.commandServiceNoteSingleCWOffset,
            this.commandServiceNoteLeftCWOffset,
            this.commandServiceNoteRightCWOffset,
            this.commandServiceNoteSingleCWEarthwork,
            this.commandServiceNoteLeftCWEarthwork,
            this.commandServiceNoteRightCWErathwork,
            this.commandSettings,
            this.commandUndo,
            this.commandRedo,
            this.commandProjectSequence,
            this.commandProject,
            this.commandServiceNoteUser});
            this.commandManager.ContainerControl = this;
            // 
            // 
            // 
            this.commandManager.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.ImageList")));
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.LargeImageList")));
            this.commandManager.Id = new System.Guid("f57c8add-7d84-4dbe-b115-fa6a48f1197a");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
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
            this.commandUndo1,
            this.commandRedo1,
            this.Separator4,
            this.commandInterpolate1,
            this.Separator5,
            this.commandGroup1,
            this.Separator6,
            this.commandProject1,
            this.Separator7,
            this.commandVolumes1,
            this.Separator8,
            this.commandVegetalLayer1,
            this.Separator9,
            this.commandInterferences1,
            this.Separator12,
            this.commandServiceNote1,
            this.Separator10,
            this.commandReport1,
            this.Separator11,
            this.commandSettings1});
            this.toolBar.FullRow = true;
            this.toolBar.Name = "toolBar";
            this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.WindowsXP;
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
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandInterpolate1
            // 
            resources.ApplyResources(this.commandInterpolate1, "commandInterpolate1");
            this.commandInterpolate1.Name = "commandInterpolate1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // 
            // commandGroup1
            // 
            resources.ApplyResources(this.commandGroup1, "commandGroup1");
            this.commandGroup1.Name = "commandGroup1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // commandProject1
            // 
            resources.ApplyResources(this.commandProject1, "commandProject1");
            this.commandProject1.Name = "commandProject1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // commandVolumes1
            // 
            resources.ApplyResources(this.commandVolumes1, "commandVolumes1");
            this.commandVolumes1.Name = "commandVolumes1";
            // 
            // Separator8
            // 
            this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator8, "Separator8");
            this.Separator8.Name = "Separator8";
            // 
            // commandVegetalLayer1
            // 
            resources.ApplyResources(this.commandVegetalLayer1, "commandVegetalLayer1");
            this.commandVegetalLayer1.Name = "commandVegetalLayer1";
            // 
            // Separator9
            // 
            this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator9, "Separator9");
            this.Separator9.Name = "Separator9";
            // 
            // commandInterferences1
            // 
            resources.ApplyResources(this.commandInterferences1, "commandInterferences1");
            this.commandInterferences1.Name = "commandInterferences1";
            // 
            // Separator12
            // 
            this.Separator12.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator12, "Separator12");
            this.Separator12.Name = "Separator12";
            // 
            // commandServiceNote1
            // 
            resources.ApplyResources(this.commandServiceNote1, "commandServiceNote1");
            this.commandServiceNote1.Name = "commandServiceNote1";
            // 
            // Separator10
            // 
            this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator10, "Separator10");
            this.Separator10.Name = "Separator10";
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // Separator11
            // 
            this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator11, "Separator11");
            this.Separator11.Name = "Separator11";
            // 
            // commandSettings1
            // 
            resources.ApplyResources(this.commandSettings1, "commandSettings1");
            this.commandSettings1.Name = "commandSettings1";
            // 
            // CommandDeleteLine
            // 
            resources.ApplyResources(this.CommandDeleteLine, "CommandDeleteLine");
            this.CommandDeleteLine.Name = "CommandDeleteLine";
            this.CommandDeleteLine.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandDeleteLine_Click);
            // 
            // CommandDeleteAllLines
            // 
            resources.ApplyResources(this.CommandDeleteAllLines, "CommandDeleteAllLines");
            this.CommandDeleteAllLines.Name = "CommandDeleteAllLines";
            this.CommandDeleteAllLines.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandDeleteAllLines_Click);
            // 
            // commandExportCSV
            // 
            resources.ApplyResources(this.commandExportCSV, "commandExportCSV");
            this.commandExportCSV.Name = "commandExportCSV";
            this.commandExportCSV.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandExportCSV_Click);
            // 
            // commandInterpolate
            // 
            resources.ApplyResources(this.commandInterpolate, "commandInterpolate");
            this.commandInterpolate.Name = "commandInterpolate";
            this.commandInterpolate.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInterpolate_Click);
            // 
            // commandGroup
            // 
            this.commandGroup.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandGroupNew1,
            this.commandGroupEdit1,
            this.commandGroupCopy1,
            this.commandGroupDelete1});
            resources.ApplyResources(this.commandGroup, "commandGroup");
            this.commandGroup.Name = "commandGroup";
            // 
            // commandGroupNew1
            // 
            resources.ApplyResources(this.commandGroupNew1, "commandGroupNew1");
            this.commandGroupNew1.Name = "commandGroupNew1";
            // 
            // commandGroupEdit1
            // 
            resources.ApplyResources(this.commandGroupEdit1, "commandGroupEdit1");
            this.commandGroupEdit1.Name = "commandGroupEdit1";
            // 
            // commandGroupCopy1
            // 
            resources.ApplyResources(this.commandGroupCopy1, "commandGroupCopy1");
            this.commandGroupCopy1.Name = "commandGroupCopy1";
            // 
            // commandGroupDelete1
            // 
            resources.ApplyResources(this.commandGroupDelete1, "commandGroupDelete1");
            this.commandGroupDelete1.Name = "commandGroupDelete1";
            // 
            // commandGroupNew
            // 
            resources.ApplyResources(this.commandGroupNew, "commandGroupNew");
            this.commandGroupNew.Name = "commandGroupNew";
            this.commandGroupNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandGroupNew_Click);
            // 
            // commandGroupEdit
            // 
            resources.ApplyResources(this.commandGroupEdit, "commandGroupEdit");
            this.commandGroupEdit.Name = "commandGroupEdit";
            this.commandGroupEdit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandGroupEdit_Click);
            // 
            // commandGroupCopy
            // 
            resources.ApplyResources(this.commandGroupCopy, "commandGroupCopy");
            this.commandGroupCopy.Name = "commandGroupCopy";
            this.commandGroupCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandGroupCopy_Click);
            // 
            // commandGroupDelete
            // 
            resources.ApplyResources(this.commandGroupDelete, "commandGroupDelete");
            this.commandGroupDelete.Name = "commandGroupDelete";
            this.commandGroupDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandGroupDelete_Click);
            // 
            // commandCalculateProject
            // 
            resources.ApplyResources(this.commandCalculateProject, "commandCalculateProject");
            this.commandCalculateProject.Name = "commandCalculateProject";
            this.commandCalculateProject.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandProject_Click);
            // 
            // commandVolumes
            // 
            resources.ApplyResources(this.commandVolumes, "commandVolumes");
            this.commandVolumes.Name = "commandVolumes";
            this.commandVolumes.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandVolumes_Click);
            // 
            // commandVegetalLayer
            // 
            resources.ApplyResources(this.commandVegetalLayer, "commandVegetalLayer");
            this.commandVegetalLayer.Name = "commandVegetalLayer";
            this.commandVegetalLayer.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandVegetalLayer_Click);
            // 
            // commandInterferences
            // 
            resources.ApplyResources(this.commandInterferences, "commandInterferences");
            this.commandInterferences.Name = "commandInterferences";
            this.commandInterferences.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInterferences_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportSections1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            // 
            // commandReportSections1
            // 
            resources.ApplyResources(this.commandReportSections1, "commandReportSections1");
            this.commandReportSections1.Name = "commandReportSections1";
            // 
            // commandReportSections
            // 
            resources.ApplyResources(this.commandReportSections, "commandReportSections");
            this.commandReportSections.Name = "commandReportSections";
            this.commandReportSections.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportSections_Click);
            // 
            // commandServiceNote
            // 
            this.commandServiceNote.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandServiceNotePlatform1,
            this.Separator2,
            this.commandServiceNoteSingleCWOffset1,
            this.commandServiceNoteLeftCWOffset1,
            this.commandServiceNoteRightCWOffset1,
            this.Separator3,
            this.commandServiceNoteSingleCWEarthwork1,
            this.commandServiceNoteLeftCWEarthwork1,
            this.commandServiceNoteRightCWErathwork1,
            this.Separator13,
            this.commandServiceNoteUser1});
            resources.ApplyResources(this.commandServiceNote, "commandServiceNote");
            this.commandServiceNote.Name = "commandServiceNote";
            this.commandServiceNote.Popup += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNote_Popup);
            // 
            // commandServiceNotePlatform1
            // 
            resources.ApplyResources(this.commandServiceNotePlatform1, "commandServiceNotePlatform1");
            this.commandServiceNotePlatform1.Name = "commandServiceNotePlatform1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandServiceNoteSingleCWOffset1
            // 
            resources.ApplyResources(this.commandServiceNoteSingleCWOffset1, "commandServiceNoteSingleCWOffset1");
            this.commandServiceNoteSingleCWOffset1.Name = "commandServiceNoteSingleCWOffset1";
            // 
            // commandServiceNoteLeftCWOffset1
            // 
            resources.ApplyResources(this.commandServiceNoteLeftCWOffset1, "commandServiceNoteLeftCWOffset1");
            this.commandServiceNoteLeftCWOffset1.Name = "commandServiceNoteLeftCWOffset1";
            // 
            // commandServiceNoteRightCWOffset1
            // 
            resources.ApplyResources(this.commandServiceNoteRightCWOffset1, "commandServiceNoteRightCWOffset1");
            this.commandServiceNoteRightCWOffset1.Name = "commandServiceNoteRightCWOffset1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandServiceNoteSingleCWEarthwork1
            // 
            resources.ApplyResources(this.commandServiceNoteSingleCWEarthwork1, "commandServiceNoteSingleCWEarthwork1");
            this.commandServiceNoteSingleCWEarthwork1.Name = "commandServiceNoteSingleCWEarthwork1";
            // 
            // commandServiceNoteLeftCWEarthwork1
            // 
            resources.ApplyResources(this.commandServiceNoteLeftCWEarthwork1, "commandServiceNoteLeftCWEarthwork1");
            this.commandServiceNoteLeftCWEarthwork1.Name = "commandServiceNoteLeftCWEarthwork1";
            // 
            // commandServiceNoteRightCWErathwork1
            // 
            resources.ApplyResources(this.commandServiceNoteRightCWErathwork1, "commandServiceNoteRightCWErathwork1");
            this.commandServiceNoteRightCWErathwork1.Name = "commandServiceNoteRightCWErathwork1";
            // 
            // Separator13
            // 
            this.Separator13.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator13, "Separator13");
            this.Separator13.Name = "Separator13";
            // 
            // commandServiceNoteUser1
            // 
            resources.ApplyResources(this.commandServiceNoteUser1, "commandServiceNoteUser1");
            this.commandServiceNoteUser1.Name = "commandServiceNoteUser1";
            // 
            // commandServiceNotePlatform
            // 
            resources.ApplyResources(this.commandServiceNotePlatform, "commandServiceNotePlatform");
            this.commandServiceNotePlatform.Name = "commandServiceNotePlatform";
            this.commandServiceNotePlatform.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNotePlatform_Click);
            // 
            // commandServiceNoteSingleCWOffset
            // 
            resources.ApplyResources(this.commandServiceNoteSingleCWOffset, "commandServiceNoteSingleCWOffset");
            this.commandServiceNoteSingleCWOffset.Name = "commandServiceNoteSingleCWOffset";
            this.commandServiceNoteSingleCWOffset.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteSingleCWOffset_Click);
            // 
            // commandServiceNoteLeftCWOffset
            // 
            resources.ApplyResources(this.commandServiceNoteLeftCWOffset, "commandServiceNoteLeftCWOffset");
            this.commandServiceNoteLeftCWOffset.Name = "commandServiceNoteLeftCWOffset";
            this.commandServiceNoteLeftCWOffset.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteLeftCWOffset_Click);
            // 
            // commandServiceNoteRightCWOffset
            // 
            resources.ApplyResources(this.commandServiceNoteRightCWOffset, "commandServiceNoteRightCWOffset");
            this.commandServiceNoteRightCWOffset.Name = "commandServiceNoteRightCWOffset";
            this.commandServiceNoteRightCWOffset.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteRightCWOffset_Click);
            // 
            // commandServiceNoteSingleCWEarthwork
            // 
            resources.ApplyResources(this.commandServiceNoteSingleCWEarthwork, "commandServiceNoteSingleCWEarthwork");
            this.commandServiceNoteSingleCWEarthwork.Name = "commandServiceNoteSingleCWEarthwork";
            this.commandServiceNoteSingleCWEarthwork.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteSingleCWEarthwork_Click);
            // 
            // commandServiceNoteLeftCWEarthwork
            // 
            resources.ApplyResources(this.commandServiceNoteLeftCWEarthwork, "commandServiceNoteLeftCWEarthwork");
            this.commandServiceNoteLeftCWEarthwork.Name = "commandServiceNoteLeftCWEarthwork";
            this.commandServiceNoteLeftCWEarthwork.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteLeftCWEarthwork_Click);
            // 
            // commandServiceNoteRightCWErathwork
            // 
            resources.ApplyResources(this.commandServiceNoteRightCWErathwork, "commandServiceNoteRightCWErathwork");
            this.commandServiceNoteRightCWErathwork.Name = "commandServiceNoteRightCWErathwork";
            this.commandServiceNoteRightCWErathwork.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteRightCWErathwork_Click);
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
            this.commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandUndo.Name = "commandUndo";
            this.commandUndo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUndo_Click);
            // 
            // commandRedo
            // 
            resources.ApplyResources(this.commandRedo, "commandRedo");
            this.commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandRedo.Name = "commandRedo";
            this.commandRedo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRedo_Click);
            // 
            // commandProjectSequence
            // 
            resources.ApplyResources(this.commandProjectSequence, "commandProjectSequence");
            this.commandProjectSequence.Name = "commandProjectSequence";
            this.commandProjectSequence.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandProjectSequence_Click);
            // 
            // commandProject
            // 
            this.commandProject.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandProjectSequence1,
            this.commandCalculateProject1});
            resources.ApplyResources(this.commandProject, "commandProject");
            this.commandProject.Name = "commandProject";
            // 
            // commandProjectSequence1
            // 
            resources.ApplyResources(this.commandProjectSequence1, "commandProjectSequence1");
            this.commandProjectSequence1.Name = "commandProjectSequence1";
            // 
            // commandCalculateProject1
            // 
            resources.ApplyResources(this.commandCalculateProject1, "commandCalculateProject1");
            this.commandCalculateProject1.Name = "commandCalculateProject1";
            // 
            // commandServiceNoteUser
            // 
            resources.ApplyResources(this.commandServiceNoteUser, "commandServiceNoteUser");
            this.commandServiceNoteUser.Name = "commandServiceNoteUser";
            this.commandServiceNoteUser.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandServiceNoteUser_Click);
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
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // CommandDeleteLine1
            // 
            resources.ApplyResources(this.CommandDeleteLine1, "CommandDeleteLine1");
            this.CommandDeleteLine1.Name = "CommandDeleteLine1";
            // 
            // CommandDeleteAllLines1
            // 
            resources.ApplyResources(this.CommandDeleteAllLines1, "CommandDeleteAllLines1");
            this.CommandDeleteAllLines1.Name = "CommandDeleteAllLines1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandExportCSV1
            // 
            resources.ApplyResources(this.commandExportCSV1, "commandExportCSV1");
            this.commandExportCSV1.Name = "commandExportCSV1";
            // 
            // EditSectionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelProfilePoints);
            this.Controls.Add(this.panelProfileInfo);
            this.Controls.Add(this.panelInfoStake);
            this.Controls.Add(this.panelStakes);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditSectionsControl";
            this.Load += new EventHandler(this.DlgSections_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelStakes)).EndInit();
            this.panelStakes.ResumeLayout(false);
            this.panelStakesContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpGridStakes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInfoStake)).EndInit();
            this.panelInfoStake.ResumeLayout(false);
            this.panelInfoStakeContainer.ResumeLayout(false);
            this.panelInfoStakeContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelProfileInfo)).EndInit();
            this.panelProfileInfo.ResumeLayout(false);
            this.panelSectionInfoContainer.ResumeLayout(false);
            this.panelSectionInfoContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelProfilePoints)).EndInit();
            this.panelProfilePoints.ResumeLayout(false);
            this.panelProfilePointsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cpGridPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void SaveRoadsGridExColumnsProperties()
        {
            if (this.cpGridPointsChanged)
            {
                this.RoadDoc.CurrentProjectDoc.SaveGridExColumnsProperties(
                    this.Sections.Guid.ToString() + "_cpGridPoints",
                    this.cpGridPoints.GetGridColumnsProperties());
                this.cpGridPointsChanged = false;
            }

            if (this.cpGridStakesChanged)
            {
                this.RoadDoc.CurrentProjectDoc.SaveGridExColumnsProperties(
                    this.Sections.Guid.ToString() + "_cpGridStakes",
                    this.cpGridStakes.GetGridColumnsProperties());
                this.cpGridStakesChanged = false;
            }
        }

        private System.Windows.Forms.Label labelAzimuth;
        private Janus.Windows.GridEX.EditControls.EditBox editAzimuth;
        private System.Windows.Forms.Label labelStake;
        private CPControls.CPGridEX cpGridStakes;
        private CPControls.CPGridEX cpGridPoints;
        private System.Windows.Forms.Label labelProgressive;
        private EditBox editProgressive;
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager;
        private Janus.Windows.UI.Dock.UIPanel panelStakes;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelStakesContainer;
        private Janus.Windows.UI.Dock.UIPanel panelProfileInfo;
        private Janus.Windows.UI.Dock.UIPanel panelInfoStake;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelInfoStakeContainer;
        private Janus.Windows.UI.Dock.UIPanel panelProfilePoints;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelProfilePointsContainer;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelSectionInfoContainer;
        private Janus.Windows.EditControls.UIComboBox comboCategory;
        private Janus.Windows.EditControls.UIComboBox comboName;
        private Janus.Windows.EditControls.UIComboBox comboNumber;
        private Janus.Windows.EditControls.UIComboBox comboType;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelDesc;
        private EditBox editDesc;
        private System.Windows.Forms.Label labelCategory;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDate;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.Label labelDate;
        private Janus.Windows.EditControls.UIComboBox comboStake;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UICommand CommandDeleteLine;
        private Janus.Windows.UI.CommandBars.UICommand CommandDeleteAllLines;
        private Janus.Windows.UI.CommandBars.UICommand CommandDeleteLine1;
        private Janus.Windows.UI.CommandBars.UICommand CommandDeleteAllLines1;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.EditControls.UICheckBox checkShowPavement;
        private Janus.Windows.UI.CommandBars.UICommand commandExportCSV;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandExportCSV1;

        private Janus.Windows.UI.CommandBars.UICommand commandInterpolate;

        #region Events

        public delegate void DeletePointsEventHandler(
            List<CPGraphic.GraphObject.CPGraphPoint> graphObjects);

        public delegate void SelectPointsEventHandler(
            List<CPGraphic.GraphObject.CPGraphObject> graphObjects);

        public event SelectPointsEventHandler SelectObjects;

        public event DeletePointsEventHandler PointsDeleted;

        public event PushGridEventHandler PushGridEvent;

        public new event UndoEventHandler UndoEvent;

        public new event RedoEventHandler RedoEvent;

        public event PushBasicUndoEventHandler PushBasicUndoEvent;

        public event ClearStacksEventHandler ClearStacksEvent;

        #endregion
        private Janus.Windows.UI.CommandBars.UICommand commandGroup;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupNew;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupEdit;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupDelete;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupNew1;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupEdit1;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupCopy1;
        private Janus.Windows.UI.CommandBars.UICommand commandGroupDelete1;
        private Janus.Windows.UI.CommandBars.UICommand commandCalculateProject;
        private Janus.Windows.UI.CommandBars.UICommand commandVolumes;
        private Janus.Windows.UI.CommandBars.UICommand commandVegetalLayer;
        private Janus.Windows.UI.CommandBars.UICommand commandInterferences;
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
        private Janus.Windows.UI.CommandBars.UICommand commandReportSections;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNote;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNotePlatform1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteSingleCWOffset1;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteLeftCWOffset1;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteRightCWOffset1;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteSingleCWEarthwork1;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteLeftCWEarthwork1;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteRightCWErathwork1;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNotePlatform;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteSingleCWOffset;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteLeftCWOffset;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteRightCWOffset;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteSingleCWEarthwork;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteLeftCWEarthwork;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteRightCWErathwork;
        private Janus.Windows.UI.CommandBars.UICommand commandReportSections1;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.CommandBars.UICommand commandProjectSequence;
        private Janus.Windows.UI.CommandBars.UICommand commandProject;
        private Janus.Windows.UI.CommandBars.UICommand commandProjectSequence1;
        private Janus.Windows.UI.CommandBars.UICommand commandCalculateProject1;
        private Janus.Windows.UI.CommandBars.UICommand Separator13;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteUser1;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNoteUser;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand commandInterpolate1;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand commandGroup1;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand commandProject1;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand commandVolumes1;
        private Janus.Windows.UI.CommandBars.UICommand Separator8;
        private Janus.Windows.UI.CommandBars.UICommand commandVegetalLayer1;
        private Janus.Windows.UI.CommandBars.UICommand Separator9;
        private Janus.Windows.UI.CommandBars.UICommand commandInterferences1;
        private Janus.Windows.UI.CommandBars.UICommand Separator12;
        private Janus.Windows.UI.CommandBars.UICommand commandServiceNote1;
        private Janus.Windows.UI.CommandBars.UICommand Separator10;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand Separator11;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings1;
    }
}
