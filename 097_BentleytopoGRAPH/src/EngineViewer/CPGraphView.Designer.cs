namespace Bentley.topoGRAPH.EngineViewer {
  partial class CPGraphView {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Janus.Windows.UI.CommandBars.UICommandCategory commandManager_Category = new Janus.Windows.UI.CommandBars.UICommandCategory();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPGraphView));
			this.panels = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.stausPanel = new Janus.Windows.UI.Dock.UIPanel();
			this.stausPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.textPrompt = new Janus.Windows.GridEX.EditControls.EditBox();
			this.ZEPanel = new Janus.Windows.GridEX.EditControls.EditBox();
			this.YEPanel = new Janus.Windows.GridEX.EditControls.EditBox();
			this.XNPanel = new Janus.Windows.GridEX.EditControls.EditBox();
			this.mainPanel = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.panelView = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.panelLeft = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.panelView1 = new Janus.Windows.UI.Dock.UIPanel();
			this.panelView1Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.panelView3 = new Janus.Windows.UI.Dock.UIPanel();
			this.panelView3Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.panelRight = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.panelView2 = new Janus.Windows.UI.Dock.UIPanel();
			this.panelView2Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.panelView4 = new Janus.Windows.UI.Dock.UIPanel();
			this.panelView4Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.comboCarriagewaySide = new Janus.Windows.EditControls.UIComboBox();
			this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.commandZoomOut1 = new Janus.Windows.UI.CommandBars.UICommand("commandZoomOut");
			this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandZoomIn1 = new Janus.Windows.UI.CommandBars.UICommand("commandZoomIn");
			this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandZoomWindow1 = new Janus.Windows.UI.CommandBars.UICommand("commandZoomWindow");
			this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandFitToScreen1 = new Janus.Windows.UI.CommandBars.UICommand("commandFitToScreen");
			this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandScale2 = new Janus.Windows.UI.CommandBars.UICommand("commandScale");
			this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandStudyTangent = new Janus.Windows.UI.CommandBars.UICommand("commandStudyTangent");
			this.commandStudyCirular = new Janus.Windows.UI.CommandBars.UICommand("commandStudyCirular");
			this.commandStudyCircularPreviousRadius = new Janus.Windows.UI.CommandBars.UICommand("commandStudyCircularPreviousRadius");
			this.commandStudyIncomingSpiral = new Janus.Windows.UI.CommandBars.UICommand("commandStudyIncomingSpiral");
			this.commandStudyOutgoingSpiral = new Janus.Windows.UI.CommandBars.UICommand("commandStudyOutgoingSpiral");
			this.commandStudyOutgoingSpiralPreviousRadius = new Janus.Windows.UI.CommandBars.UICommand("commandStudyOutgoingSpiralPreviousRadius");
			this.commandStudyRamp = new Janus.Windows.UI.CommandBars.UICommand("commandStudyRamp");
			this.commandStudyParabola = new Janus.Windows.UI.CommandBars.UICommand("commandStudyParabola");
			this.commandStudyRemoveLast = new Janus.Windows.UI.CommandBars.UICommand("commandStudyRemoveLast");
			this.commandStudyFinish = new Janus.Windows.UI.CommandBars.UICommand("commandStudyFinish");
			this.commandRotate = new Janus.Windows.UI.CommandBars.UICommand("commandRotate");
			this.commandScale = new Janus.Windows.UI.CommandBars.UICommand("commandScale");
			this.commandDelete = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
			this.commandCreateBlock = new Janus.Windows.UI.CommandBars.UICommand("commandCreateBlock");
			this.commandExplodeBlock = new Janus.Windows.UI.CommandBars.UICommand("commandExplodeBlock");
			this.commnadSaveBlock = new Janus.Windows.UI.CommandBars.UICommand("commnadSaveBlock");
			this.commandSelectAll = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
			this.commandUnselectAll = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
			this.commandZoomOut = new Janus.Windows.UI.CommandBars.UICommand("commandZoomOut");
			this.commandZoomIn = new Janus.Windows.UI.CommandBars.UICommand("commandZoomIn");
			this.commandZoomWindow = new Janus.Windows.UI.CommandBars.UICommand("commandZoomWindow");
			this.commandCenter = new Janus.Windows.UI.CommandBars.UICommand("commandCenter");
			this.commandFitToScreen = new Janus.Windows.UI.CommandBars.UICommand("commandFitToScreen");
			this.commandVStudyStart = new Janus.Windows.UI.CommandBars.UICommand("commandVStudyStart");
			this.commandHStudyStart = new Janus.Windows.UI.CommandBars.UICommand("commandHStudyStart");
			this.commandCreatePIH = new Janus.Windows.UI.CommandBars.UICommand("commandCreatePIH");
			this.commandTraverseSequence = new Janus.Windows.UI.CommandBars.UICommand("commandTraverseSequence");
			this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
			this.comboSide = new Janus.Windows.UI.CommandBars.UICommand("comboSide");
			this.commandShowPoints = new Janus.Windows.UI.CommandBars.UICommand("commandShowPoints");
			this.checkShowPoints = new Janus.Windows.EditControls.UICheckBox();
			this.studyContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandStudyTangent1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyTangent");
			this.commandStudyRamp1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyRamp");
			this.commandStudyCirular1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyCirular");
			this.commandStudyCircularPreviousRadius1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyCircularPreviousRadius");
			this.commandStudyIncomingSpiral1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyIncomingSpiral");
			this.commandStudyOutgoingSpiral1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyOutgoingSpiral");
			this.commandStudyOutgoingSpiralPreviousRadius1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyOutgoingSpiralPreviousRadius");
			this.commandStudyParabola1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyParabola");
			this.commandStudySeparator1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudySeparator1");
			this.commandStudyRemoveLast1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyRemoveLast");
			this.commandStudySeparator2 = new Janus.Windows.UI.CommandBars.UICommand("commandStudySeparator2");
			this.commandStudyFinish1 = new Janus.Windows.UI.CommandBars.UICommand("commandStudyFinish");
			this.graphviewContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandRotate1 = new Janus.Windows.UI.CommandBars.UICommand("commandRotate");
			this.commandScale1 = new Janus.Windows.UI.CommandBars.UICommand("commandScale");
			this.commandDelete1 = new Janus.Windows.UI.CommandBars.UICommand("commandDelete");
			this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandSelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
			this.commandUnselectAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.comboVolumes = new Janus.Windows.EditControls.UIComboBox();
			this.commandVolumesCombo = new Janus.Windows.UI.CommandBars.UICommand("commandVolumesCombo");
			((System.ComponentModel.ISupportInitialize)(this.panels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stausPanel)).BeginInit();
			this.stausPanel.SuspendLayout();
			this.stausPanelContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
			this.mainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelView)).BeginInit();
			this.panelView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelLeft)).BeginInit();
			this.panelLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelView1)).BeginInit();
			this.panelView1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelView3)).BeginInit();
			this.panelView3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelRight)).BeginInit();
			this.panelRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelView2)).BeginInit();
			this.panelView2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelView4)).BeginInit();
			this.panelView4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.studyContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.graphviewContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
			this.TopRebar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panels
			// 
			this.panels.ContainerControl = this;
			this.panels.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007_Silver;
			this.panels.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			this.stausPanel.Id = new System.Guid("1639f955-512a-43f9-bb0b-4e929cc34223");
			this.panels.Panels.Add(this.stausPanel);
			this.mainPanel.Id = new System.Guid("04de7644-c87c-44cf-8dfd-9c5ef4e6a405");
			this.mainPanel.StaticGroup = true;
			this.panelView.Id = new System.Guid("0747ecc1-66de-4449-a2a5-a465a2e12dee");
			this.panelView.StaticGroup = true;
			this.panelLeft.Id = new System.Guid("8171f631-7eb2-4297-b2b3-c34fc123c446");
			this.panelLeft.StaticGroup = true;
			this.panelView1.Id = new System.Guid("1e863080-3a17-42be-8af5-0d3431621330");
			this.panelLeft.Panels.Add(this.panelView1);
			this.panelView3.Id = new System.Guid("af605cc6-c202-4d15-b740-6bd07570cac8");
			this.panelLeft.Panels.Add(this.panelView3);
			this.panelView.Panels.Add(this.panelLeft);
			this.panelRight.Id = new System.Guid("910875c3-18c1-49e8-804f-c7130d6e0272");
			this.panelRight.StaticGroup = true;
			this.panelView2.Id = new System.Guid("feb22b1e-e1ea-49c7-a7a8-9f7e51f94438");
			this.panelRight.Panels.Add(this.panelView2);
			this.panelView4.Id = new System.Guid("7f2f0a6b-e7c3-4973-8f2b-b9e658a3a988");
			this.panelRight.Panels.Add(this.panelView4);
			this.panelView.Panels.Add(this.panelRight);
			this.mainPanel.Panels.Add(this.panelView);
			this.panels.Panels.Add(this.mainPanel);
			this.panels.BeginPanelInfo();
			this.panels.AddDockPanelInfo(new System.Guid("04de7644-c87c-44cf-8dfd-9c5ef4e6a405"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(585, 421), true);
			this.panels.AddDockPanelInfo(new System.Guid("0747ecc1-66de-4449-a2a5-a465a2e12dee"), new System.Guid("04de7644-c87c-44cf-8dfd-9c5ef4e6a405"), Janus.Windows.UI.Dock.PanelGroupStyle.TabGroup, true, 421, true);
			this.panels.AddDockPanelInfo(new System.Guid("8171f631-7eb2-4297-b2b3-c34fc123c446"), new System.Guid("0747ecc1-66de-4449-a2a5-a465a2e12dee"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, true, 343, true);
			this.panels.AddDockPanelInfo(new System.Guid("1e863080-3a17-42be-8af5-0d3431621330"), new System.Guid("8171f631-7eb2-4297-b2b3-c34fc123c446"), 443, true);
			this.panels.AddDockPanelInfo(new System.Guid("af605cc6-c202-4d15-b740-6bd07570cac8"), new System.Guid("8171f631-7eb2-4297-b2b3-c34fc123c446"), 155, true);
			this.panels.AddDockPanelInfo(new System.Guid("910875c3-18c1-49e8-804f-c7130d6e0272"), new System.Guid("0747ecc1-66de-4449-a2a5-a465a2e12dee"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, true, 356, true);
			this.panels.AddDockPanelInfo(new System.Guid("feb22b1e-e1ea-49c7-a7a8-9f7e51f94438"), new System.Guid("910875c3-18c1-49e8-804f-c7130d6e0272"), 155, true);
			this.panels.AddDockPanelInfo(new System.Guid("7f2f0a6b-e7c3-4973-8f2b-b9e658a3a988"), new System.Guid("910875c3-18c1-49e8-804f-c7130d6e0272"), 155, true);
			this.panels.AddDockPanelInfo(new System.Guid("1639f955-512a-43f9-bb0b-4e929cc34223"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(585, 30), true);
			this.panels.AddDockPanelInfo(new System.Guid("0b1c2e40-5d6c-4ddf-ad16-14da81da9638"), Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(200, 200), false);
			this.panels.AddDockPanelInfo(new System.Guid("773f2e95-9211-4217-8c1c-d591bb3cb7eb"), Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(200, 236), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("04de7644-c87c-44cf-8dfd-9c5ef4e6a405"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("0747ecc1-66de-4449-a2a5-a465a2e12dee"), Janus.Windows.UI.Dock.PanelGroupStyle.TabGroup, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("a96b64db-6211-4af8-8b4d-ceb05b856a92"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("8171f631-7eb2-4297-b2b3-c34fc123c446"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("1e863080-3a17-42be-8af5-0d3431621330"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("af605cc6-c202-4d15-b740-6bd07570cac8"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("910875c3-18c1-49e8-804f-c7130d6e0272"), Janus.Windows.UI.Dock.PanelGroupStyle.Document, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("feb22b1e-e1ea-49c7-a7a8-9f7e51f94438"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("7f2f0a6b-e7c3-4973-8f2b-b9e658a3a988"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("437ac74e-fdb2-4de3-9243-3259b3872bcd"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("d24ba906-b39e-425e-84f6-164caeb09514"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.AddFloatingPanelInfo(new System.Guid("1639f955-512a-43f9-bb0b-4e929cc34223"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panels.EndPanelInfo();
			// 
			// stausPanel
			// 
			this.stausPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.stausPanel.InnerContainer = this.stausPanelContainer;
			resources.ApplyResources(this.stausPanel, "stausPanel");
			this.stausPanel.Name = "stausPanel";
			// 
			// stausPanelContainer
			// 
			this.stausPanelContainer.Controls.Add(this.textPrompt);
			this.stausPanelContainer.Controls.Add(this.ZEPanel);
			this.stausPanelContainer.Controls.Add(this.YEPanel);
			this.stausPanelContainer.Controls.Add(this.XNPanel);
			resources.ApplyResources(this.stausPanelContainer, "stausPanelContainer");
			this.stausPanelContainer.Name = "stausPanelContainer";
			// 
			// textPrompt
			// 
			resources.ApplyResources(this.textPrompt, "textPrompt");
			this.textPrompt.Name = "textPrompt";
			this.textPrompt.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007_Silver;
			this.textPrompt.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
			// 
			// ZEPanel
			// 
			resources.ApplyResources(this.ZEPanel, "ZEPanel");
			this.ZEPanel.Name = "ZEPanel";
			this.ZEPanel.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007_Silver;
			this.ZEPanel.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
			// 
			// YEPanel
			// 
			resources.ApplyResources(this.YEPanel, "YEPanel");
			this.YEPanel.Name = "YEPanel";
			this.YEPanel.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007_Silver;
			this.YEPanel.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
			// 
			// XNPanel
			// 
			resources.ApplyResources(this.XNPanel, "XNPanel");
			this.XNPanel.Name = "XNPanel";
			this.XNPanel.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007_Silver;
			this.XNPanel.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
			// 
			// mainPanel
			// 
			this.mainPanel.AllowDrop = true;
			this.mainPanel.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.mainPanel.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.mainPanel.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.mainPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.mainPanel, "mainPanel");
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Tag = "";
			// 
			// panelView
			// 
			this.panelView.AllowDrop = true;
			this.panelView.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.panelView.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.TabGroup;
			resources.ApplyResources(this.panelView, "panelView");
			this.panelView.Name = "panelView";
			// 
			// panelLeft
			// 
			this.panelLeft.AllowDrop = true;
			this.panelLeft.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelLeft.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelLeft.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelLeft.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.panelLeft.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			this.panelLeft.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.panelLeft, "panelLeft");
			this.panelLeft.Name = "panelLeft";
			// 
			// panelView1
			// 
			this.panelView1.AllowDrop = true;
			this.panelView1.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView1.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView1.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView1.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView1.InnerContainer = this.panelView1Container;
			resources.ApplyResources(this.panelView1, "panelView1");
			this.panelView1.Name = "panelView1";
			this.panelView1.Tag = "View1";
			// 
			// panelView1Container
			// 
			resources.ApplyResources(this.panelView1Container, "panelView1Container");
			this.panelView1Container.Name = "panelView1Container";
			// 
			// panelView3
			// 
			this.panelView3.AllowDrop = true;
			this.panelView3.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView3.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView3.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView3.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			resources.ApplyResources(this.panelView3, "panelView3");
			this.panelView3.InnerContainer = this.panelView3Container;
			this.panelView3.Name = "panelView3";
			this.panelView3.Tag = "View3";
			// 
			// panelView3Container
			// 
			resources.ApplyResources(this.panelView3Container, "panelView3Container");
			this.panelView3Container.Name = "panelView3Container";
			// 
			// panelRight
			// 
			this.panelRight.AllowDrop = true;
			this.panelRight.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelRight.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelRight.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelRight.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			this.panelRight.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.panelRight, "panelRight");
			this.panelRight.Name = "panelRight";
			// 
			// panelView2
			// 
			this.panelView2.AllowDrop = true;
			this.panelView2.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView2.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView2.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView2.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView2.InnerContainer = this.panelView2Container;
			resources.ApplyResources(this.panelView2, "panelView2");
			this.panelView2.Name = "panelView2";
			this.panelView2.Tag = "View2";
			// 
			// panelView2Container
			// 
			resources.ApplyResources(this.panelView2Container, "panelView2Container");
			this.panelView2Container.Name = "panelView2Container";
			// 
			// panelView4
			// 
			this.panelView4.AllowDrop = true;
			this.panelView4.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView4.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView4.AllowResize = Janus.Windows.UI.InheritableBoolean.True;
			this.panelView4.BorderPanel = Janus.Windows.UI.InheritableBoolean.True;
			resources.ApplyResources(this.panelView4, "panelView4");
			this.panelView4.InnerContainer = this.panelView4Container;
			this.panelView4.Name = "panelView4";
			this.panelView4.Tag = "View4";
			// 
			// panelView4Container
			// 
			resources.ApplyResources(this.panelView4Container, "panelView4Container");
			this.panelView4Container.Name = "panelView4Container";
			// 
			// comboCarriagewaySide
			// 
			this.comboCarriagewaySide.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
			this.comboCarriagewaySide.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboCarriagewaySide, "comboCarriagewaySide");
			this.comboCarriagewaySide.Name = "comboCarriagewaySide";
			this.comboCarriagewaySide.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007_Silver;
			this.comboCarriagewaySide.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			this.comboCarriagewaySide.SelectedValueChanged += new System.EventHandler(this.comboCarriagewaySide_SelectedValueChanged);
			// 
			// commandManager
			// 
			this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.commandManager, "commandManager");
			this.commandManager.BottomRebar = this.BottomRebar1;
			this.commandManager.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {
            commandManager_Category});
			this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
			this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandStudyTangent,
            this.commandStudyCirular,
            this.commandStudyCircularPreviousRadius,
            this.commandStudyIncomingSpiral,
            this.commandStudyOutgoingSpiral,
            this.commandStudyOutgoingSpiralPreviousRadius,
            this.commandStudyRamp,
            this.commandStudyParabola,
            this.commandStudyRemoveLast,
            this.commandStudyFinish,
            this.commandRotate,
            this.commandScale,
            this.commandDelete,
            this.commandCreateBlock,
            this.commandExplodeBlock,
            this.commnadSaveBlock,
            this.commandSelectAll,
            this.commandUnselectAll,
            this.commandZoomOut,
            this.commandZoomIn,
            this.commandZoomWindow,
            this.commandCenter,
            this.commandFitToScreen,
            this.commandVStudyStart,
            this.commandHStudyStart,
            this.commandCreatePIH,
            this.commandTraverseSequence,
            this.commandSettings,
            this.comboSide,
            this.commandShowPoints,
            this.commandVolumesCombo});
			this.commandManager.ContainerControl = this;
			this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.studyContextMenu,
            this.graphviewContextMenu});
			// 
			// 
			// 
			this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
			this.commandManager.Id = new System.Guid("e8314326-2b26-448c-9fe4-6b7ed5519a61");
			this.commandManager.LeftRebar = this.LeftRebar1;
			this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007_Silver;
			this.commandManager.RightRebar = this.RightRebar1;
			this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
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
			// toolBar
			// 
			this.toolBar.CommandManager = this.commandManager;
			this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandZoomOut1,
            this.Separator10,
            this.commandZoomIn1,
            this.Separator7,
            this.commandZoomWindow1,
            this.Separator8,
            this.commandFitToScreen1,
            this.Separator4,
            this.commandScale2,
            this.Separator9});
			this.toolBar.FullRow = true;
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Name = "toolBar";
			this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
			this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
			// 
			// commandZoomOut1
			// 
			resources.ApplyResources(this.commandZoomOut1, "commandZoomOut1");
			this.commandZoomOut1.Name = "commandZoomOut1";
			// 
			// Separator10
			// 
			this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator10, "Separator10");
			this.Separator10.Name = "Separator10";
			// 
			// commandZoomIn1
			// 
			resources.ApplyResources(this.commandZoomIn1, "commandZoomIn1");
			this.commandZoomIn1.Name = "commandZoomIn1";
			// 
			// Separator7
			// 
			this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator7, "Separator7");
			this.Separator7.Name = "Separator7";
			// 
			// commandZoomWindow1
			// 
			resources.ApplyResources(this.commandZoomWindow1, "commandZoomWindow1");
			this.commandZoomWindow1.Name = "commandZoomWindow1";
			// 
			// Separator8
			// 
			this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator8, "Separator8");
			this.Separator8.Name = "Separator8";
			// 
			// commandFitToScreen1
			// 
			resources.ApplyResources(this.commandFitToScreen1, "commandFitToScreen1");
			this.commandFitToScreen1.Name = "commandFitToScreen1";
			// 
			// Separator4
			// 
			this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator4, "Separator4");
			this.Separator4.Name = "Separator4";
			// 
			// commandScale2
			// 
			resources.ApplyResources(this.commandScale2, "commandScale2");
			this.commandScale2.Name = "commandScale2";
			// 
			// Separator9
			// 
			this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator9, "Separator9");
			this.Separator9.Name = "Separator9";
			// 
			// commandStudyTangent
			// 
			resources.ApplyResources(this.commandStudyTangent, "commandStudyTangent");
			this.commandStudyTangent.Name = "commandStudyTangent";
			this.commandStudyTangent.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyTangent_Click);
			// 
			// commandStudyCirular
			// 
			resources.ApplyResources(this.commandStudyCirular, "commandStudyCirular");
			this.commandStudyCirular.Name = "commandStudyCirular";
			this.commandStudyCirular.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyCirular_Click);
			// 
			// commandStudyCircularPreviousRadius
			// 
			resources.ApplyResources(this.commandStudyCircularPreviousRadius, "commandStudyCircularPreviousRadius");
			this.commandStudyCircularPreviousRadius.Name = "commandStudyCircularPreviousRadius";
			this.commandStudyCircularPreviousRadius.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyCircularPreviousRadius_Click);
			// 
			// commandStudyIncomingSpiral
			// 
			resources.ApplyResources(this.commandStudyIncomingSpiral, "commandStudyIncomingSpiral");
			this.commandStudyIncomingSpiral.Name = "commandStudyIncomingSpiral";
			this.commandStudyIncomingSpiral.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyIncomingSpiral_Click);
			// 
			// commandStudyOutgoingSpiral
			// 
			resources.ApplyResources(this.commandStudyOutgoingSpiral, "commandStudyOutgoingSpiral");
			this.commandStudyOutgoingSpiral.Name = "commandStudyOutgoingSpiral";
			this.commandStudyOutgoingSpiral.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyOutgoingSpiral_Click);
			// 
			// commandStudyOutgoingSpiralPreviousRadius
			// 
			resources.ApplyResources(this.commandStudyOutgoingSpiralPreviousRadius, "commandStudyOutgoingSpiralPreviousRadius");
			this.commandStudyOutgoingSpiralPreviousRadius.Name = "commandStudyOutgoingSpiralPreviousRadius";
			this.commandStudyOutgoingSpiralPreviousRadius.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyOutgoingSpiralPreviousRadius_Click);
			// 
			// commandStudyRamp
			// 
			resources.ApplyResources(this.commandStudyRamp, "commandStudyRamp");
			this.commandStudyRamp.Name = "commandStudyRamp";
			this.commandStudyRamp.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyRamp_Click);
			// 
			// commandStudyParabola
			// 
			resources.ApplyResources(this.commandStudyParabola, "commandStudyParabola");
			this.commandStudyParabola.Name = "commandStudyParabola";
			this.commandStudyParabola.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyParabola_Click);
			// 
			// commandStudyRemoveLast
			// 
			resources.ApplyResources(this.commandStudyRemoveLast, "commandStudyRemoveLast");
			this.commandStudyRemoveLast.Name = "commandStudyRemoveLast";
			this.commandStudyRemoveLast.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyRemoveLast_Click);
			// 
			// commandStudyFinish
			// 
			resources.ApplyResources(this.commandStudyFinish, "commandStudyFinish");
			this.commandStudyFinish.Name = "commandStudyFinish";
			this.commandStudyFinish.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandStudyFinish_Click);
			// 
			// commandRotate
			// 
			resources.ApplyResources(this.commandRotate, "commandRotate");
			this.commandRotate.Name = "commandRotate";
			// 
			// commandScale
			// 
			this.commandScale.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextOnly;
			resources.ApplyResources(this.commandScale, "commandScale");
			this.commandScale.Name = "commandScale";
			this.commandScale.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandScale_Click);
			// 
			// commandDelete
			// 
			resources.ApplyResources(this.commandDelete, "commandDelete");
			this.commandDelete.Name = "commandDelete";
			this.commandDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDelete_Click);
			// 
			// commandCreateBlock
			// 
			resources.ApplyResources(this.commandCreateBlock, "commandCreateBlock");
			this.commandCreateBlock.Name = "commandCreateBlock";
			// 
			// commandExplodeBlock
			// 
			resources.ApplyResources(this.commandExplodeBlock, "commandExplodeBlock");
			this.commandExplodeBlock.Name = "commandExplodeBlock";
			// 
			// commnadSaveBlock
			// 
			resources.ApplyResources(this.commnadSaveBlock, "commnadSaveBlock");
			this.commnadSaveBlock.Name = "commnadSaveBlock";
			// 
			// commandSelectAll
			// 
			resources.ApplyResources(this.commandSelectAll, "commandSelectAll");
			this.commandSelectAll.Name = "commandSelectAll";
			this.commandSelectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSelectAll_Click);
			// 
			// commandUnselectAll
			// 
			resources.ApplyResources(this.commandUnselectAll, "commandUnselectAll");
			this.commandUnselectAll.Name = "commandUnselectAll";
			this.commandUnselectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUnselectAll_Click);
			// 
			// commandZoomOut
			// 
			resources.ApplyResources(this.commandZoomOut, "commandZoomOut");
			this.commandZoomOut.Name = "commandZoomOut";
			this.commandZoomOut.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandZoomOut_Click);
			// 
			// commandZoomIn
			// 
			resources.ApplyResources(this.commandZoomIn, "commandZoomIn");
			this.commandZoomIn.Name = "commandZoomIn";
			this.commandZoomIn.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandZoomIn_Click);
			// 
			// commandZoomWindow
			// 
			resources.ApplyResources(this.commandZoomWindow, "commandZoomWindow");
			this.commandZoomWindow.Name = "commandZoomWindow";
			this.commandZoomWindow.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandZoomWindow_Click);
			// 
			// commandCenter
			// 
			resources.ApplyResources(this.commandCenter, "commandCenter");
			this.commandCenter.Name = "commandCenter";
			this.commandCenter.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCenter_Click);
			// 
			// commandFitToScreen
			// 
			resources.ApplyResources(this.commandFitToScreen, "commandFitToScreen");
			this.commandFitToScreen.Name = "commandFitToScreen";
			this.commandFitToScreen.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFitToScreen_Click);
			// 
			// commandVStudyStart
			// 
			resources.ApplyResources(this.commandVStudyStart, "commandVStudyStart");
			this.commandVStudyStart.Name = "commandVStudyStart";
			this.commandVStudyStart.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandVStudyStart_Click);
			// 
			// commandHStudyStart
			// 
			resources.ApplyResources(this.commandHStudyStart, "commandHStudyStart");
			this.commandHStudyStart.Name = "commandHStudyStart";
			this.commandHStudyStart.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandHStudyStart_Click);
			// 
			// commandCreatePIH
			// 
			resources.ApplyResources(this.commandCreatePIH, "commandCreatePIH");
			this.commandCreatePIH.Name = "commandCreatePIH";
			this.commandCreatePIH.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCreatePIH_Click);
			// 
			// commandTraverseSequence
			// 
			resources.ApplyResources(this.commandTraverseSequence, "commandTraverseSequence");
			this.commandTraverseSequence.Name = "commandTraverseSequence";
			this.commandTraverseSequence.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandTraverseSequence_Click);
			// 
			// commandSettings
			// 
			resources.ApplyResources(this.commandSettings, "commandSettings");
			this.commandSettings.Name = "commandSettings";
			// 
			// comboSide
			// 
			this.comboSide.CommandType = Janus.Windows.UI.CommandBars.CommandType.Control;
			this.comboSide.Control = this.comboCarriagewaySide;
			resources.ApplyResources(this.comboSide, "comboSide");
			this.comboSide.Name = "comboSide";
			// 
			// commandShowPoints
			// 
			this.commandShowPoints.CommandType = Janus.Windows.UI.CommandBars.CommandType.Control;
			this.commandShowPoints.Control = this.checkShowPoints;
			resources.ApplyResources(this.commandShowPoints, "commandShowPoints");
			this.commandShowPoints.Name = "commandShowPoints";
			// 
			// checkShowPoints
			// 
			resources.ApplyResources(this.checkShowPoints, "checkShowPoints");
			this.checkShowPoints.BackColor = System.Drawing.Color.Transparent;
			this.checkShowPoints.Name = "checkShowPoints";
			this.checkShowPoints.CheckedChanged += new System.EventHandler(this.checkShowPoints_CheckedChanged);
			// 
			// studyContextMenu
			// 
			this.studyContextMenu.CommandManager = this.commandManager;
			this.studyContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandStudyTangent1,
            this.commandStudyRamp1,
            this.commandStudyCirular1,
            this.commandStudyCircularPreviousRadius1,
            this.commandStudyIncomingSpiral1,
            this.commandStudyOutgoingSpiral1,
            this.commandStudyOutgoingSpiralPreviousRadius1,
            this.commandStudyParabola1,
            this.commandStudySeparator1,
            this.commandStudyRemoveLast1,
            this.commandStudySeparator2,
            this.commandStudyFinish1});
			resources.ApplyResources(this.studyContextMenu, "studyContextMenu");
			this.studyContextMenu.Popup += new System.EventHandler(this.studyContextMenu_Popup);
			// 
			// commandStudyTangent1
			// 
			resources.ApplyResources(this.commandStudyTangent1, "commandStudyTangent1");
			this.commandStudyTangent1.Name = "commandStudyTangent1";
			// 
			// commandStudyRamp1
			// 
			resources.ApplyResources(this.commandStudyRamp1, "commandStudyRamp1");
			this.commandStudyRamp1.Name = "commandStudyRamp1";
			// 
			// commandStudyCirular1
			// 
			resources.ApplyResources(this.commandStudyCirular1, "commandStudyCirular1");
			this.commandStudyCirular1.Name = "commandStudyCirular1";
			// 
			// commandStudyCircularPreviousRadius1
			// 
			resources.ApplyResources(this.commandStudyCircularPreviousRadius1, "commandStudyCircularPreviousRadius1");
			this.commandStudyCircularPreviousRadius1.Name = "commandStudyCircularPreviousRadius1";
			// 
			// commandStudyIncomingSpiral1
			// 
			resources.ApplyResources(this.commandStudyIncomingSpiral1, "commandStudyIncomingSpiral1");
			this.commandStudyIncomingSpiral1.Name = "commandStudyIncomingSpiral1";
			// 
			// commandStudyOutgoingSpiral1
			// 
			resources.ApplyResources(this.commandStudyOutgoingSpiral1, "commandStudyOutgoingSpiral1");
			this.commandStudyOutgoingSpiral1.Name = "commandStudyOutgoingSpiral1";
			// 
			// commandStudyOutgoingSpiralPreviousRadius1
			// 
			resources.ApplyResources(this.commandStudyOutgoingSpiralPreviousRadius1, "commandStudyOutgoingSpiralPreviousRadius1");
			this.commandStudyOutgoingSpiralPreviousRadius1.Name = "commandStudyOutgoingSpiralPreviousRadius1";
			// 
			// commandStudyParabola1
			// 
			resources.ApplyResources(this.commandStudyParabola1, "commandStudyParabola1");
			this.commandStudyParabola1.Name = "commandStudyParabola1";
			// 
			// commandStudySeparator1
			// 
			this.commandStudySeparator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.commandStudySeparator1, "commandStudySeparator1");
			this.commandStudySeparator1.Name = "commandStudySeparator1";
			// 
			// commandStudyRemoveLast1
			// 
			resources.ApplyResources(this.commandStudyRemoveLast1, "commandStudyRemoveLast1");
			this.commandStudyRemoveLast1.Name = "commandStudyRemoveLast1";
			// 
			// commandStudySeparator2
			// 
			this.commandStudySeparator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.commandStudySeparator2, "commandStudySeparator2");
			this.commandStudySeparator2.Name = "commandStudySeparator2";
			// 
			// commandStudyFinish1
			// 
			resources.ApplyResources(this.commandStudyFinish1, "commandStudyFinish1");
			this.commandStudyFinish1.Name = "commandStudyFinish1";
			// 
			// graphviewContextMenu
			// 
			this.graphviewContextMenu.CommandManager = this.commandManager;
			this.graphviewContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandRotate1,
            this.commandScale1,
            this.commandDelete1,
            this.Separator3,
            this.commandSelectAll1,
            this.commandUnselectAll1});
			resources.ApplyResources(this.graphviewContextMenu, "graphviewContextMenu");
			this.graphviewContextMenu.Popup += new System.EventHandler(this.graphviewContextMenu_Popup);
			// 
			// commandRotate1
			// 
			resources.ApplyResources(this.commandRotate1, "commandRotate1");
			this.commandRotate1.Name = "commandRotate1";
			// 
			// commandScale1
			// 
			resources.ApplyResources(this.commandScale1, "commandScale1");
			this.commandScale1.Name = "commandScale1";
			// 
			// commandDelete1
			// 
			resources.ApplyResources(this.commandDelete1, "commandDelete1");
			this.commandDelete1.Name = "commandDelete1";
			// 
			// Separator3
			// 
			this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator3, "Separator3");
			this.Separator3.Name = "Separator3";
			// 
			// commandSelectAll1
			// 
			resources.ApplyResources(this.commandSelectAll1, "commandSelectAll1");
			this.commandSelectAll1.Name = "commandSelectAll1";
			// 
			// commandUnselectAll1
			// 
			resources.ApplyResources(this.commandUnselectAll1, "commandUnselectAll1");
			this.commandUnselectAll1.Name = "commandUnselectAll1";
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
			this.TopRebar1.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this.TopRebar1, "TopRebar1");
			this.TopRebar1.Name = "TopRebar1";
			// 
			// Separator1
			// 
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator1, "Separator1");
			this.Separator1.Name = "Separator1";
			// 
			// Separator2
			// 
			this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator2, "Separator2");
			this.Separator2.Name = "Separator2";
			// 
			// comboVolumes
			// 
			this.comboVolumes.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
			this.comboVolumes.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboVolumes, "comboVolumes");
			this.comboVolumes.Name = "comboVolumes";
			this.comboVolumes.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007_Silver;
			this.comboVolumes.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
			this.comboVolumes.SelectedValueChanged += new System.EventHandler(this.comboVolumes_SelectedValueChanged);
			// 
			// commandVolumesCombo
			// 
			this.commandVolumesCombo.CommandType = Janus.Windows.UI.CommandBars.CommandType.Control;
			this.commandVolumesCombo.Control = this.comboVolumes;
			resources.ApplyResources(this.commandVolumesCombo, "commandVolumesCombo");
			this.commandVolumesCombo.Name = "commandVolumesCombo";
			// 
			// CPGraphView
			// 
			this.Controls.Add(this.comboVolumes);
			this.Controls.Add(this.checkShowPoints);
			this.Controls.Add(this.comboCarriagewaySide);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.stausPanel);
			this.Controls.Add(this.TopRebar1);
			this.Name = "CPGraphView";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.CPGraphView_Load);
			this.Enter += new System.EventHandler(this.CPGraphView_Enter);
			((System.ComponentModel.ISupportInitialize)(this.panels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stausPanel)).EndInit();
			this.stausPanel.ResumeLayout(false);
			this.stausPanelContainer.ResumeLayout(false);
			this.stausPanelContainer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
			this.mainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelView)).EndInit();
			this.panelView.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelLeft)).EndInit();
			this.panelLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelView1)).EndInit();
			this.panelView1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelView3)).EndInit();
			this.panelView3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelRight)).EndInit();
			this.panelRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelView2)).EndInit();
			this.panelView2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelView4)).EndInit();
			this.panelView4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.studyContextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.graphviewContextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
			this.TopRebar1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
    #endregion    

    private Janus.Windows.UI.Dock.UIPanelManager panels;
    private Janus.Windows.UI.Dock.UIPanelGroup mainPanel;
    private Janus.Windows.UI.Dock.UIPanelGroup panelView;
    private Janus.Windows.UI.Dock.UIPanelGroup panelLeft;
    private Janus.Windows.UI.Dock.UIPanelGroup panelRight;
    private Janus.Windows.UI.Dock.UIPanel panelView1;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer panelView1Container;
    private Janus.Windows.UI.Dock.UIPanel panelView3;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer panelView3Container;
    private Janus.Windows.UI.Dock.UIPanel panelView2;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer panelView2Container;
    private Janus.Windows.UI.Dock.UIPanel panelView4;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer panelView4Container;
    private Janus.Windows.UI.Dock.UIPanel stausPanel;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer stausPanelContainer;
    private Janus.Windows.GridEX.EditControls.EditBox textPrompt;
    private Janus.Windows.GridEX.EditControls.EditBox ZEPanel;
    private Janus.Windows.GridEX.EditControls.EditBox YEPanel;
    private Janus.Windows.GridEX.EditControls.EditBox XNPanel;
    private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
    private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
    private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyTangent;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyCirular;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyCircularPreviousRadius;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyIncomingSpiral;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyOutgoingSpiral;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyOutgoingSpiralPreviousRadius;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyRamp;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyParabola;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyRemoveLast;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyFinish;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyTangent1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyRamp1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyCirular1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyCircularPreviousRadius1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyIncomingSpiral1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyOutgoingSpiral1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyOutgoingSpiralPreviousRadius1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyParabola1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudySeparator1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyRemoveLast1;
    private Janus.Windows.UI.CommandBars.UICommand commandStudySeparator2;
    private Janus.Windows.UI.CommandBars.UICommand commandStudyFinish1;
    private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
    private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
    private Janus.Windows.UI.CommandBars.UICommand Separator1;
    private Janus.Windows.UI.CommandBars.UICommand Separator2;
    private Janus.Windows.UI.CommandBars.UIContextMenu studyContextMenu;
    private Janus.Windows.UI.CommandBars.UICommand commandRotate;
    private Janus.Windows.UI.CommandBars.UICommand commandScale;
    private Janus.Windows.UI.CommandBars.UICommand commandDelete;
    private Janus.Windows.UI.CommandBars.UICommand commandCreateBlock;
    private Janus.Windows.UI.CommandBars.UICommand commandExplodeBlock;
    private Janus.Windows.UI.CommandBars.UICommand commnadSaveBlock;
    private Janus.Windows.UI.CommandBars.UICommand commandSelectAll;
    private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll;
    private Janus.Windows.UI.CommandBars.UIContextMenu graphviewContextMenu;
    private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
    private Janus.Windows.UI.CommandBars.UICommand commandZoomOut;
    private Janus.Windows.UI.CommandBars.UICommand commandZoomIn;
    private Janus.Windows.UI.CommandBars.UICommand commandZoomWindow;
    private Janus.Windows.UI.CommandBars.UICommand commandCenter;
    private Janus.Windows.UI.CommandBars.UICommand commandFitToScreen;
    private Janus.Windows.UI.CommandBars.UICommand commandZoomOut1;
    private Janus.Windows.UI.CommandBars.UICommand Separator10;
    private Janus.Windows.UI.CommandBars.UICommand commandZoomIn1;
    private Janus.Windows.UI.CommandBars.UICommand Separator7;
    private Janus.Windows.UI.CommandBars.UICommand commandZoomWindow1;
    private Janus.Windows.UI.CommandBars.UICommand Separator8;
    private Janus.Windows.UI.CommandBars.UICommand commandFitToScreen1;
    private Janus.Windows.UI.CommandBars.UICommand commandVStudyStart;
    private Janus.Windows.UI.CommandBars.UICommand commandHStudyStart;
    private Janus.Windows.UI.CommandBars.UICommand commandCreatePIH;
    private Janus.Windows.UI.CommandBars.UICommand commandTraverseSequence;
    private Janus.Windows.UI.CommandBars.UICommand Separator4;
    private Janus.Windows.UI.CommandBars.UICommand commandScale2;
    private Janus.Windows.UI.CommandBars.UICommand commandSettings;
    private Janus.Windows.UI.CommandBars.UICommand Separator9;
    private Janus.Windows.UI.CommandBars.UICommand commandRotate1;
    private Janus.Windows.UI.CommandBars.UICommand commandScale1;
    private Janus.Windows.UI.CommandBars.UICommand commandDelete1;
    private Janus.Windows.UI.CommandBars.UICommand Separator3;
    private Janus.Windows.UI.CommandBars.UICommand commandSelectAll1;
    private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll1;
    private Janus.Windows.UI.CommandBars.UICommand comboSide;
    private Janus.Windows.EditControls.UIComboBox comboCarriagewaySide;
    private Janus.Windows.EditControls.UICheckBox checkShowPoints;
    private Janus.Windows.UI.CommandBars.UICommand commandShowPoints;
    private Janus.Windows.EditControls.UIComboBox comboVolumes;
    private Janus.Windows.UI.CommandBars.UICommand commandVolumesCombo;
  }
}
