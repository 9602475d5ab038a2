/*
 * Shows a project as a tree of fixed title nodes (surveying, coordinate tables, roads, earthworks,
 * drawings) with document nodes beneath them, each carrying a TreeViewNodeTag that sets its icon,
 * drawing, double-click action and drag rules. Nodes are found by recursive depth-first search,
 * either by tag type under a parent document or by the Guid of their DocInfo. OnDragOver checks a
 * dragged node against a table of allowed type pairs, and OnDragDrop hands both nodes to
 * PerformDragDrop. That method may first show a context menu and park the nodes in backup fields,
 * and the chosen command sets an option field and calls it again to finish. The import, merge,
 * link or transformation work is largely handed to the owner through events, and the drop ends
 * with a view refresh or a save request.
 */
namespace Bentley.topoGRAPH.Controls
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  using Bentley.topoGRAPH.Core;
  using Bentley.topoGRAPH.Dialogs;
  using Bentley.topoGRAPH.Dialogs.Sections;
  using Bentley.topoGRAPH.DTM;
  using Bentley.topoGRAPH.Resources.Icons;
  using Bentley.topoGRAPH.Resources.Strings;
  using SysaNix;
  using TortaTix.Point;
  using TortaTix.Roads.HorizontalAlignment;
  using TortaTix.Roads.Sections;
  using TortaTix.Roads.Sections.Template;
  using TortaTix.Roads.Sections.Volumes;
  using TortaTix.Roads.VerticalAlignment;
  using TortaTix.Surveying;
  using TortaTix.Surveying.Coordinates;
  using CPGraphic.Document;

  /// <summary>
  /// Tree for the Microstation project
  /// </summary>
  public class TreeViewProjectControl : TreeView
  {
    #region Constants

    /// <summary>
    /// TVM_SETBKCOLOR
    /// </summary>
    private const int TVM_SETBKCOLOR = TV_FIRST + 29;
    /// <summary>
    /// TVM_SETEXTENDEDSTYLE
    /// </summary>
    private const int TVM_SETEXTENDEDSTYLE = TV_FIRST + 44;
    /// <summary>
    /// TV_FIRST
    /// </summary>
    private const int TV_FIRST = 0x1100;
    /// <summary>
    /// TVS_EX_DOUBLEBUFFER
    /// </summary>
    private const int TVS_EX_DOUBLEBUFFER = 0x0004;
    /// <summary>
    /// WM_ERASEBKGND
    /// </summary>
    private const int WM_ERASEBKGND = 0x0014;
    /// <summary>
    /// WM_LBUTTONDBLCLK
    /// </summary>
    private const int WM_LBUTTONDBLCLK = 0x0203;
    /// <summary>
    /// WM_LBUTTONDOWN
    /// </summary>
    private const int WM_LBUTTONDOWN = 0x0201;
    #endregion

    #region Fields

    /// <summary>
    /// Owns the commands and the three context menus. The commands without a trailing 1 carry the
    /// Click handlers wired in InitializeComponent, while the ones ending in 1 are the entries
    /// placed in the menus and are built with the same key string.
    /// </summary>
    private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
    private Janus.Windows.UI.CommandBars.UICommand commandLoadSectionPoints;
    private Janus.Windows.UI.CommandBars.UICommand commandLoadSectionDrawing;
    private Janus.Windows.UI.CommandBars.UIContextMenu sectionsToDrawingContexMenu;
    private Janus.Windows.UI.CommandBars.UICommand commandLoadSectionPoints1;
    private Janus.Windows.UI.CommandBars.UICommand commandLoadSectionDrawing1;
    private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
    private Janus.Windows.UI.CommandBars.UICommand commandCreateDTM;
    private Janus.Windows.UI.CommandBars.UICommand commandCreateDTM1;
    private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
    private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
    private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
    private Janus.Windows.UI.CommandBars.UICommand commandLoadHorizontalAlignment;
    private Janus.Windows.UI.CommandBars.UICommand commandLoadHorizontalAlignment1;
    private Janus.Windows.UI.CommandBars.UICommand Separator1;
    private Janus.Windows.UI.CommandBars.UICommand commandJoin;
    private Janus.Windows.UI.CommandBars.UICommand commandMerge;
    private Janus.Windows.UI.CommandBars.UIContextMenu coordinatesContextMenu;
    private Janus.Windows.UI.CommandBars.UICommand commandJoin1;
    private Janus.Windows.UI.CommandBars.UICommand commandMerge1;
    private Janus.Windows.UI.CommandBars.UICommand commandRadialShotsDescription;
    private Janus.Windows.UI.CommandBars.UIContextMenu radialshotsToSectionsContextMenu;
    private Janus.Windows.UI.CommandBars.UICommand commandRadialShotsDescription1;
    private Janus.Windows.UI.CommandBars.UICommand commandOccupiedStation;
    private Janus.Windows.UI.CommandBars.UICommand commandOccupiedStation1;
    /// <summary>
    /// Fonts shared by all nodes: bold for title nodes, regular for document and link nodes, italic
    /// for documents whose graph document reports unsaved changes in OnDrawNode.
    /// </summary>
    private Font titleFont;
    private Font normalFont;
    private Font normalItalicFont;
    private ImageList imageList;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Screen coordinates of the last drop, kept from DragEventArgs before they are converted to
    /// client coordinates, because the context menus are shown at this point.
    /// </summary>
    private Point dropPosition;
    /// <summary>
    /// Together with destinationNodeBackup, holds the dragged and target nodes while a context menu
    /// is open, so the command handler can resume PerformDragDrop with the same pair.
    /// </summary>
    private TreeNode draggingNodeBackup;
    private TreeNode destinationNodeBackup;
    /// <summary>
    /// The three option fields are set by the menu command handlers and read by PerformDragDrop on
    /// the resumed call. Until a command sets them they hold the first enum member (Points, Join,
    /// RadialShotsDescription). PerformDragDrop also forces loadTableOption to Join in some cases,
    /// and that value stays set for later drops.
    /// </summary>
    private LoadSectionsOption loadSectionsPoints;
    private LoadTableOptions loadTableOption;
    private RadialShotsToSectionsOptions radialShotsToSectionsOption;
    #endregion

    #region Events

    /// <summary>
    /// Open item in tree event
    /// </summary>
    public event OpenItemEventHandler OpenItem;
    /// <summary>
    /// Create new item in tree event
    /// </summary>
    public event NewItemEventHandler NewItem;
    /// <summary>
    /// Save document event
    /// </summary>
    public event SaveDocumentEventHandler SaveDocument;
    /// <summary>
    /// Load document event
    /// </summary>
    public event LoadDocumentEventHandler LoadDocument;
    /// <summary>
    /// Refresh view event
    /// </summary>
    public event RefreshViewEventHandler RefreshView;
    /// <summary>
    /// Coordinate Transformation event
    /// </summary>
    public event CoordinateTransformationEventHandler CoordinateTransformation;
    /// <summary>
    /// Create drawing event
    /// </summary>
    public event CreateDrawingEventHandler CreateDrawing;
    /// <summary>
    /// Link drawing to road event
    /// </summary>
    public event LinkDrawingToRoadEventHandler LinkDrawingToRoad;
    /// <summary>
    /// Update sessions treeview event
    /// </summary>
    public event UpdateSessionsTreeViewEventHandler UpdateSessionsTreeView;
    /// <summary>
    /// Refresh stakes grid event
    /// </summary>
    public event RefreshStakesGridHandler RefreshStakesGrid;
    /// <summary>
    /// Refresh the coordinates grid event
    /// </summary>
    public event RefreshCoordinatesGridHandler RefreshCoordinatesGrid;
    /// <summary>
    /// Get the current sections profile event
    /// </summary>
    public event GetCurrentSectionsProfileHandler GetCurrentSectionsProfile;
    /// <summary>
    /// Reload Profile Types event
    /// </summary>
    public event ReloadProfileTypesHandler ReloadProfileTypes;
    #endregion

    #region Properties

    /// <summary>
    /// Indicates if the control allows multi-selection.
    /// </summary>
    [DefaultValue(false)]
    [Description("Enable Multi Selection Mode")]
    public bool MultiSelect { get; set; }
    /// <summary>
    /// Gets the Project Document of the tree.
    /// </summary>
    [Browsable(false)]
    public CPProjectDoc ProjectDoc { get; private set; }
    /// <summary>
    /// Gets the selected nodes.
    /// </summary>
    [Browsable(false)]
    [Description("Collection of selected nodes"), ReadOnly(true)]
    public List<TreeNode> SelectedNodes { get; private set; }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the TreeViewProjectControl class.
    /// </summary>
    public TreeViewProjectControl()
    {
      // Runs first so that imageList and the command objects exist before the lines below use
      // them.
      InitializeComponent();
      MultiSelect = false;
      SelectedNodes = new List<TreeNode>();
      // The fonts are built from the control's Font at construction time. OnCreateControl rebuilds
      // the bold and regular ones once the control is created.
      titleFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
      normalFont = new Font(Font.Name, Font.Size, FontStyle.Regular);
      normalItalicFont = new Font(Font.Name, Font.Size, FontStyle.Italic);
      ProjectDoc = null;
      // Attaching the list here means nodes can refer to icons by position from the first node
      // onward.
      ImageList = imageList;
      // Each Add appends, so the order of these calls decides the position of every icon.
      // IconIndex values are cast to these positions, so inserting or reordering an Add shifts
      // every icon that follows.
      imageList.Images.Add(GlobalIcons.Project16);
      imageList.Images.Add(GlobalIcons.Surveying16);
      imageList.Images.Add(GlobalIcons.Fieldbook16);
      imageList.Images.Add(GlobalIcons.Traverse16);
      imageList.Images.Add(GlobalIcons.RadialShots16);
      imageList.Images.Add(GlobalIcons.Coordinates16);
      imageList.Images.Add(GlobalIcons.Road16);
      imageList.Images.Add(GlobalIcons.Stakeout16);
      imageList.Images.Add(GlobalIcons.VerticalAlignment16);
      imageList.Images.Add(GlobalIcons.CrossSection16);
      imageList.Images.Add(GlobalIcons.Volumes16);
      imageList.Images.Add(GlobalIcons.Curves);
      imageList.Images.Add(GlobalIcons.Drawing16);
      imageList.Images.Add(GlobalIcons.Link16);
      imageList.Images.Add(GlobalIcons.Topographic16);
      imageList.Images.Add(GlobalIcons.UTM16);
      imageList.Images.Add(GlobalIcons.Cartesian16);
      imageList.Images.Add(GlobalIcons.Geodetic16);
      imageList.Images.Add(GlobalIcons.Earthworks16);
      imageList.Images.Add(GlobalIcons.Curves);
      imageList.Images.Add(GlobalIcons.Leveling16);
      imageList.ImageSize = new Size(16, 16);
      // Overrides the OwnerDrawAll set inside InitializeComponent. With OwnerDrawText the tree
      // still draws lines, expand buttons and icons, and OnDrawNode paints only the text.
      DrawMode = TreeViewDrawMode.OwnerDrawText;
      // Together with the ignored WM_ERASEBKGND in WndProc, painting everything in WM_PAINT
      // through a double buffer keeps redraws from flickering.
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
      // Needed so the control gets DragOver and DragDrop for the nodes it starts dragging itself
      // in OnItemDrag.
      AllowDrop = true;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Builds the command manager, the three context menus and their entries, and applies localized
    /// resources. Every ISupportInitialize component gets BeginInit before it is configured and
    /// EndInit once everything is wired.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewProjectControl));
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
      this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.commandLoadSectionPoints = new Janus.Windows.UI.CommandBars.UICommand("commandLoadSectionPoints");
      this.commandLoadSectionDrawing = new Janus.Windows.UI.CommandBars.UICommand("commandLoadSectionDrawing");
      this.commandCreateDTM = new Janus.Windows.UI.CommandBars.UICommand("commandCreateDTM");
      this.commandLoadHorizontalAlignment = new Janus.Windows.UI.CommandBars.UICommand("commandLoadHorizontalAlignment");
      this.commandJoin = new Janus.Windows.UI.CommandBars.UICommand("commandJoin");
      this.commandMerge = new Janus.Windows.UI.CommandBars.UICommand("commandMerge");
      this.commandRadialShotsDescription = new Janus.Windows.UI.CommandBars.UICommand("commandRadialShotsDescription");
      this.commandOccupiedStation = new Janus.Windows.UI.CommandBars.UICommand("commandOccupiedStation");
      this.sectionsToDrawingContexMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
      this.commandLoadSectionPoints1 = new Janus.Windows.UI.CommandBars.UICommand("commandLoadSectionPoints");
      this.commandLoadSectionDrawing1 = new Janus.Windows.UI.CommandBars.UICommand("commandLoadSectionDrawing");
      this.commandLoadHorizontalAlignment1 = new Janus.Windows.UI.CommandBars.UICommand("commandLoadHorizontalAlignment");
      this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
      this.commandCreateDTM1 = new Janus.Windows.UI.CommandBars.UICommand("commandCreateDTM");
      this.coordinatesContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
      this.commandJoin1 = new Janus.Windows.UI.CommandBars.UICommand("commandJoin");
      this.commandMerge1 = new Janus.Windows.UI.CommandBars.UICommand("commandMerge");
      this.radialshotsToSectionsContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
      this.commandRadialShotsDescription1 = new Janus.Windows.UI.CommandBars.UICommand("commandRadialShotsDescription");
      this.commandOccupiedStation1 = new Janus.Windows.UI.CommandBars.UICommand("commandOccupiedStation");
      this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sectionsToDrawingContexMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.coordinatesContextMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radialshotsToSectionsContextMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
      this.SuspendLayout();
      // 
      // imageList
      // 
      this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      resources.ApplyResources(this.imageList, "imageList");
      this.imageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // commandManager
      // 
      this.commandManager.BottomRebar = this.BottomRebar1;
      this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandLoadSectionPoints,
            this.commandLoadSectionDrawing,
            this.commandCreateDTM,
            this.commandLoadHorizontalAlignment,
            this.commandJoin,
            this.commandMerge,
            this.commandRadialShotsDescription,
            this.commandOccupiedStation});
      this.commandManager.ContainerControl = null;
      this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.sectionsToDrawingContexMenu,
            this.coordinatesContextMenu,
            this.radialshotsToSectionsContextMenu});
      this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
      this.commandManager.Id = new System.Guid("75a0b6c0-6b31-4052-b6ce-57fa1451b5d9");
      this.commandManager.LeftRebar = this.LeftRebar1;
      this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
      this.commandManager.RightRebar = this.RightRebar1;
      this.commandManager.TopRebar = this.TopRebar1;
      this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
      // 
      // BottomRebar1
      // 
      this.BottomRebar1.CommandManager = this.commandManager;
      resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
      this.BottomRebar1.Name = "BottomRebar1";
      // 
      // commandLoadSectionPoints
      // 
      resources.ApplyResources(this.commandLoadSectionPoints, "commandLoadSectionPoints");
      this.commandLoadSectionPoints.Name = "commandLoadSectionPoints";
      this.commandLoadSectionPoints.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLoadSectionPoints_Click);
      // 
      // commandLoadSectionDrawing
      // 
      resources.ApplyResources(this.commandLoadSectionDrawing, "commandLoadSectionDrawing");
      this.commandLoadSectionDrawing.Name = "commandLoadSectionDrawing";
      this.commandLoadSectionDrawing.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLoadSectionDrawing_Click);
      // 
      // commandCreateDTM
      // 
      resources.ApplyResources(this.commandCreateDTM, "commandCreateDTM");
      this.commandCreateDTM.Name = "commandCreateDTM";
      this.commandCreateDTM.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCreateDTM_Click);
      // 
      // commandLoadHorizontalAlignment
      // 
      resources.ApplyResources(this.commandLoadHorizontalAlignment, "commandLoadHorizontalAlignment");
      this.commandLoadHorizontalAlignment.Name = "commandLoadHorizontalAlignment";
      this.commandLoadHorizontalAlignment.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandLoadHorizontalAlignment_Click);
      // 
      // commandJoin
      // 
      resources.ApplyResources(this.commandJoin, "commandJoin");
      this.commandJoin.Name = "commandJoin";
      this.commandJoin.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandJoin_Click);
      // 
      // commandMerge
      // 
      resources.ApplyResources(this.commandMerge, "commandMerge");
      this.commandMerge.Name = "commandMerge";
      this.commandMerge.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandMerge_Click);
      // 
      // commandRadialShotsDescription
      // 
      resources.ApplyResources(this.commandRadialShotsDescription, "commandRadialShotsDescription");
      this.commandRadialShotsDescription.Name = "commandRadialShotsDescription";
      this.commandRadialShotsDescription.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRadialShotsDescription_Click);
      // 
      // commandOccupiedStation
      // 
      resources.ApplyResources(this.commandOccupiedStation, "commandOccupiedStation");
      this.commandOccupiedStation.Name = "commandOccupiedStation";
      this.commandOccupiedStation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandOccupiedStation_Click);
      // 
      // sectionsToDrawingContexMenu
      // 
      this.sectionsToDrawingContexMenu.CommandManager = this.commandManager;
      this.sectionsToDrawingContexMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandLoadSectionPoints1,
            this.commandLoadSectionDrawing1,
            this.commandLoadHorizontalAlignment1,
            this.Separator1,
            this.commandCreateDTM1});
      resources.ApplyResources(this.sectionsToDrawingContexMenu, "sectionsToDrawingContexMenu");
      // 
      // commandLoadSectionPoints1
      // 
      resources.ApplyResources(this.commandLoadSectionPoints1, "commandLoadSectionPoints1");
      this.commandLoadSectionPoints1.Name = "commandLoadSectionPoints1";
      // 
      // commandLoadSectionDrawing1
      // 
      resources.ApplyResources(this.commandLoadSectionDrawing1, "commandLoadSectionDrawing1");
      this.commandLoadSectionDrawing1.Name = "commandLoadSectionDrawing1";
      // 
      // commandLoadHorizontalAlignment1
      // 
      resources.ApplyResources(this.commandLoadHorizontalAlignment1, "commandLoadHorizontalAlignment1");
      this.commandLoadHorizontalAlignment1.Name = "commandLoadHorizontalAlignment1";
      // 
      // Separator1
      // 
      this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
      resources.ApplyResources(this.Separator1, "Separator1");
      this.Separator1.Name = "Separator1";
      // 
      // commandCreateDTM1
      // 
      resources.ApplyResources(this.commandCreateDTM1, "commandCreateDTM1");
      this.commandCreateDTM1.Name = "commandCreateDTM1";
      // 
      // coordinatesContextMenu
      // 
      this.coordinatesContextMenu.CommandManager = this.commandManager;
      this.coordinatesContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandJoin1,
            this.commandMerge1});
      resources.ApplyResources(this.coordinatesContextMenu, "coordinatesContextMenu");
      // 
      // commandJoin1
      // 
      resources.ApplyResources(this.commandJoin1, "commandJoin1");
      this.commandJoin1.Name = "commandJoin1";
      // 
      // commandMerge1
      // 
      resources.ApplyResources(this.commandMerge1, "commandMerge1");
      this.commandMerge1.Name = "commandMerge1";
      // 
      // radialshotsToSectionsContextMenu
      // 
      this.radialshotsToSectionsContextMenu.CommandManager = this.commandManager;
      this.radialshotsToSectionsContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandRadialShotsDescription1,
            this.commandOccupiedStation1});
      resources.ApplyResources(this.radialshotsToSectionsContextMenu, "radialshotsToSectionsContextMenu");
      // 
      // commandRadialShotsDescription1
      // 
      resources.ApplyResources(this.commandRadialShotsDescription1, "commandRadialShotsDescription1");
      this.commandRadialShotsDescription1.Name = "commandRadialShotsDescription1";
      // 
      // commandOccupiedStation1
      // 
      resources.ApplyResources(this.commandOccupiedStation1, "commandOccupiedStation1");
      this.commandOccupiedStation1.Name = "commandOccupiedStation1";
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
      this.TopRebar1.CommandManager = this.commandManager;
      resources.ApplyResources(this.TopRebar1, "TopRebar1");
      this.TopRebar1.Name = "TopRebar1";
      // 
      // TreeViewProjectControl
      // 
      this.BackColor = System.Drawing.Color.White;
      this.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
      resources.ApplyResources(this, "$this");
      this.HideSelection = false;
      this.ItemHeight = 16;
      this.LineColor = System.Drawing.Color.Black;
      ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sectionsToDrawingContexMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.coordinatesContextMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radialshotsToSectionsContextMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Initialize the tree with project information.
    /// </summary>
    /// <param name="projectDoc">Project Document</param>
    public void InitProjectTreeViewInfo(CPProjectDoc projectDoc)
    {
      // Must be assigned before the root node is built, because the root tag reads
      // ProjectDoc.Content.
      ProjectDoc = projectDoc;
      // Discards the whole previous tree, including document and link nodes. Those must be added
      // again through AddNode(CPDocumentInfo) after this call.
      Nodes.Clear();

      // The root is the only node added with a null parent, so it goes into the top-level Nodes
      // collection. Its tag wraps the project content instead of a title type.
      TreeNode nodeProject = AddNode(null, projectDoc.Name, IconIndex.Project, titleFont, Color.Black, new TreeViewNodeTag(ProjectDoc.Content));
      // These title nodes are what FindTitleNode later locates by tag type, for example Fieldbooks
      // when a fieldbook DocInfo arrives with no parent.
      TreeNode nodeSurveying = AddNode(nodeProject, GlobalStrings.Surveying, IconIndex.Surveying, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.SurveyingTitle));
      AddNode(nodeSurveying, GlobalStrings.Fieldbooks, IconIndex.Fieldbooks, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.FieldbooksTitle));
      TreeNode nodeCoordinates = AddNode(nodeSurveying, GlobalStrings.Coordinates, IconIndex.Coordinates, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.CoordinatesTitle));
      AddNode(nodeCoordinates, GlobalStrings.Topographic, IconIndex.Topographic, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.TopographicTitle));
      AddNode(nodeCoordinates, GlobalStrings.UTM, IconIndex.UTM, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.UTMTitle));
      AddNode(nodeCoordinates, GlobalStrings.Geodetic, IconIndex.Geodetic, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.GeodeticTitle));
      AddNode(nodeCoordinates, GlobalStrings.Cartesian, IconIndex.Cartesian, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.CartesianTitle));
      // The private AddNode expands the parent after every insert, so the groups are collapsed
      // explicitly once their children exist. The root is expanded last so that only its first
      // level shows.
      nodeSurveying.Collapse();

      TreeNode nodeRoads = AddNode(nodeProject, GlobalStrings.Roads, IconIndex.Roads, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.RoadsTitle));
      nodeRoads.Collapse();
      TreeNode nodeEarthworks = AddNode(nodeProject, GlobalStrings.Earthworks, IconIndex.Earthworks, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.EarthworksTitle));
      nodeEarthworks.Collapse();

      TreeNode nodeDrawings = AddNode(nodeProject, GlobalStrings.Drawings, IconIndex.Drawings, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.DrawingsTitle));
      nodeDrawings.Collapse();
      nodeProject.Expand();
    }

    /// <summary>
    /// Add a new node to the tree.
    /// </summary>
    /// <param name="docInfo">Document information of the node</param>
    public TreeNode AddNode(CPDocumentInfo docInfo)
    {
      // A DocInfo with no parent looks for its title across the whole tree, and one with a parent
      // looks only in that parent document's subtree. For Fieldbook, the coordinate types, Roads,
      // Earthworks and Drawing the title must already exist, since only the cases with a null
      // check create one.
      TreeNode nodeTitle = FindTitleNode(TagTitleType(docInfo.DocInfoType), docInfo.DocInfoParent == null ? Guid.Empty : docInfo.DocInfoParent.Guid);
      int imageIndex = 0;
      switch (docInfo.DocInfoType)
      {
        case DocInfoType.Fieldbook:
          imageIndex = (int)IconIndex.Fieldbooks;
          break;

        case DocInfoType.Traverse:
          // A traverse's group title is created on demand under its fieldbook node. Example: the
          // first traverse of fieldbook F finds no Traverses title under F, so one is added to F
          // and the traverse goes into it.
          if (nodeTitle == null)
          {
            TreeNode nodeFieldbook = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeFieldbook, GlobalStrings.Traverses, IconIndex.Traverses, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.TraversesTitle));
          }

          imageIndex = (int)IconIndex.Traverses;
          break;

        case DocInfoType.RadialShots:
          if (nodeTitle == null)
          {
            TreeNode nodeFieldbook = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeFieldbook, GlobalStrings.RadialShots, IconIndex.RadialShots, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.RadialShotsTitle));
          }

          imageIndex = (int)IconIndex.RadialShots;
          break;
        case DocInfoType.Topographic:
          imageIndex = (int)IconIndex.Topographic;
          break;
        case DocInfoType.UTM:
          imageIndex = (int)IconIndex.UTM;
          break;
        case DocInfoType.Cartesian:
          imageIndex = (int)IconIndex.Cartesian;
          break;
        case DocInfoType.Geodetic:
          imageIndex = (int)IconIndex.Geodetic;
          break;

        case DocInfoType.Roads:
          imageIndex = (int)IconIndex.Roads;
          break;

        case DocInfoType.Stakeout:
          // Stakeouts, vertical alignments, sections, volumes and DTMs follow the same on-demand
          // pattern, each creating its group title under the node of the parent DocInfo.
          // RemoveNode deletes such a title again once it becomes empty.
          if (nodeTitle == null)
          {
            TreeNode nodeRoad = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeRoad, GlobalStrings.Stakeouts, IconIndex.Stakeouts, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.StakeoutTitle));
          }

          imageIndex = (int)IconIndex.Stakeouts;
          break;

        case DocInfoType.Vertical:
          if (nodeTitle == null)
          {
            TreeNode nodeStakeout = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeStakeout, GlobalStrings.VerticalAlignments, IconIndex.Verticals, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.VerticalAlignmentTitle));
          }

          imageIndex = (int)IconIndex.Verticals;
          break;

        case DocInfoType.Sections:
          if (nodeTitle == null)
          {
            TreeNode nodeAlignment = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeAlignment, GlobalStrings.Sections, IconIndex.Sections, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.SectionsTitle));
          }

          imageIndex = (int)IconIndex.Sections;
          break;
        case DocInfoType.Earthworks:
          imageIndex = (int)IconIndex.Earthworks;
          break;
        case DocInfoType.Volumes:
          if (nodeTitle == null)
          {
            TreeNode nodeSection = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeSection, GlobalStrings.Volumes, IconIndex.Volumes, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.VolumesTitle));
          }

          imageIndex = (int)IconIndex.Volumes;
          break;

        case DocInfoType.PointsCloud:
          imageIndex = (int)IconIndex.PointClouds;
          break;

        case DocInfoType.Drawing:
          imageIndex = (int)IconIndex.Drawings;
          break;

        case DocInfoType.DTM:
          if (nodeTitle == null)
          {
            TreeNode nodeDrawing = FindNode(docInfo.DocInfoParent.Guid);
            nodeTitle = AddNode(nodeDrawing, GlobalStrings.DTM, IconIndex.DTM, titleFont, Color.Black, new TreeViewNodeTag(TreeViewTagType.DTMTitle));
          }

          imageIndex = (int)IconIndex.DTM;
          break;

        case DocInfoType.Leveling:
          imageIndex = (int)IconIndex.Leveling;
          break;

        default:
          // Any DocInfoType without a case here stops the add with an exception, before anything
          // is inserted into the tree.
          throw new Exception(GlobalStrings.AddNode_Type_not_defined);
      }

      // Document nodes are added straight into the title's collection, so they get no link-node
      // ordering. Name is set to the document name, which makes it the key for IndexOfKey lookups.
      TreeNode node = new TreeNode(docInfo.Name, imageIndex, imageIndex);
      TreeViewNodeTag tag = new TreeViewNodeTag(docInfo);
      node.Name = docInfo.Name;
      node.Tag = tag;
      node.NodeFont = normalFont;
      node.ForeColor = Color.Gray;
      nodeTitle.Nodes.Add(node);
      // Expanding the title makes the newly added document visible at once.
      nodeTitle.Expand();

      return node;
    }

    /// <summary>
    /// Builds a node with the given text, icon, font, colour and tag. It appends the node to the
    /// top level when the parent is null, and otherwise under the parent, which is then expanded.
    /// </summary>
    private TreeNode AddNode(TreeNode node, string text, IconIndex imageIndex, Font font, Color color, TreeViewNodeTag tag)
    {
      TreeNode nodeToAdd = new TreeNode(text, (int)imageIndex, (int)imageIndex);
      nodeToAdd.Name = text;
      nodeToAdd.Tag = tag;
      nodeToAdd.NodeFont = font;
      nodeToAdd.ForeColor = color;

      if (node == null)
      {
        Nodes.Add(nodeToAdd);
      }
      else
      {
        bool addNode = false;
        // If the parent's last child is a link node, the new node is inserted just before it so
        // link entries stay at the end. Example: children [DTM title, link] and a new Sections
        // title gives [DTM title, Sections title, link].
        if (node.Nodes.Count > 0)
        {
          // The cast assumes every node in this tree carries a TreeViewNodeTag.
          TreeViewNodeTag nodeTag = (TreeViewNodeTag)node.Nodes[node.Nodes.Count - 1].Tag;
          if (nodeTag.IsLink())
          {
            node.Nodes.Insert(node.Nodes.Count - 1, nodeToAdd);
            addNode = true;
          }
        }

        if (!addNode)
        {
          node.Nodes.Add(nodeToAdd);
        }

        node.Expand();
      }

      return nodeToAdd;
    }

    /// <summary>
    /// Find a Title node by the TagType and the Guid of his parent.
    /// </summary>
    /// <param name="tagType">Tag Type of the node</param>
    /// <param name="parentGuid">Unique identifier of the parent</param>
    public TreeNode FindTitleNode(TreeViewTagType tagType, Guid parentGuid)
    {
      // An empty Guid means the title belongs at project level, so the whole tree is searched.
      // Otherwise the parent document's node must exist, because its Nodes collection is read
      // directly.
      if (parentGuid == Guid.Empty)
      {
        return FindTitleNode(Nodes, tagType);
      }

      TreeNode nodeParent = FindNode(parentGuid);
      return FindTitleNode(nodeParent.Nodes, tagType);
    }

    /// <summary>
    /// Depth-first, pre-order search that returns the first node whose tag type matches. Titles
    /// such as Traverses exist once per fieldbook, so callers must narrow the search to a parent
    /// subtree to get the right one.
    /// </summary>
    private TreeNode FindTitleNode(TreeNodeCollection nodes, TreeViewTagType type)
    {
      foreach (TreeNode node in nodes)
      {
        TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag;
        if (tag.TagType == type)
        {
          return node;
        }

        TreeNode nodeFound = FindTitleNode(node.Nodes, type);
        if (nodeFound != null)
        {
          return nodeFound;
        }
      }

      return null;
    }

    /// <summary>
    /// Find a node given his Guid.
    /// </summary>
    /// <param name="guid">Unique identifier</param>
    public TreeNode FindNode(Guid guid)
    {
      return FindNode(Nodes, guid);
    }

    /// <summary>
    /// Depth-first search matching the DocInfo Guid. Nodes without DocInfo, such as titles, are not
    /// compared but are still descended into.
    /// </summary>
    private TreeNode FindNode(TreeNodeCollection nodes, Guid guid)
    {
      foreach (TreeNode node in nodes)
      {
        TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag;
        if (tag.DocInfo != null)
        {
          // Link nodes carry the DocInfo of the document they point to. Skipping them keeps a
          // lookup from returning a link instead of the document's own node.
          if (tag.TagType != TreeViewTagType.GraphDocLink)
          {
            if (tag.DocInfo.Guid.CompareTo(guid) == 0)
            {
              return node;
            }
          }
        }

        TreeNode nodeFound = FindNode(node.Nodes, guid);
        if (nodeFound != null)
        {
          return nodeFound;
        }
      }

      return null;
    }

    /// <summary>
    /// Set the main object of a node given a graph document.
    /// </summary>
    /// <param name="graphDoc">Specified graph document</param>
    public void SetMainObject(CPGraphDoc graphDoc)
    {
      // The document node must already be in the tree. Its DocInfo gets the loaded graph document,
      // and the per-type helpers then attach the child objects to their nodes.
      TreeNode graphDocNode = FindNode(graphDoc.Guid);
      ((TreeViewNodeTag)graphDocNode.Tag).DocInfo.MainObject = graphDoc;

      if (graphDoc.GraphDocType == GraphDocType.SurveyingFieldBook)
      {
        SetFieldbookMainObjects(graphDocNode, graphDoc as CPGraphDocSurveyFieldBook);
      }
      else if (graphDoc.GraphDocType == GraphDocType.Roads)
      {
        SetRoadMainObjects(graphDocNode, graphDoc as CPGraphDocRoad);
      }
      else if (graphDoc.GraphDocType == GraphDocType.Earthworks)
      {
        SetEarthworksMainObjects(graphDocNode, graphDoc as CPGraphDocEarthworks);
      }
      else if (graphDoc.GraphDocType == GraphDocType.Standalone)
      {
        SetDrawingMainObjects(graphDocNode, graphDoc);
      }
    }

    /// <summary>
    /// Every traverse and radial shots set in the fieldbook needs a node under the fieldbook node.
    /// The lookup result is used without a null check.
    /// </summary>
    private void SetFieldbookMainObjects(TreeNode fieldbookNode, CPGraphDocSurveyFieldBook fieldbook)
    {
      // Traverses
      foreach (CPSurveyTraverse traverse in fieldbook.Traverses)
      {
        TreeNode nodeTraverse = FindNode(fieldbookNode.Nodes, traverse.Guid);
        ((TreeViewNodeTag)nodeTraverse.Tag).DocInfo.MainObject = traverse;
      }

      // RadialShots
      foreach (CPSurveyRadialShots radShots in fieldbook.RadialShots)
      {
        TreeNode nodeRadialShots = FindNode(fieldbookNode.Nodes, radShots.Guid);
        ((TreeViewNodeTag)nodeRadialShots.Tag).DocInfo.MainObject = radShots;
      }
    }

    /// <summary>
    /// Walks stakeouts, then their vertical alignments, then sections and volumes, attaching each
    /// object to its node. Stakeout, alignment and sections nodes are searched under the stakeout
    /// node, and volumes under the sections node.
    /// </summary>
    private void SetRoadMainObjects(TreeNode roadNode, CPGraphDocRoad road)
    {
      foreach (CPStakeout stakeout in road.HAlignment.Stakeouts)
      {
        TreeNode nodeStakeout = FindNode(roadNode.Nodes, stakeout.Guid);
        ((TreeViewNodeTag)nodeStakeout.Tag).DocInfo.MainObject = stakeout;

        foreach (CPVAlignment vAlignment in stakeout.VerticalAlignCollection)
        {
          TreeNode nodeVAlignment = FindNode(nodeStakeout.Nodes, vAlignment.Guid);
          ((TreeViewNodeTag)nodeVAlignment.Tag).DocInfo.MainObject = vAlignment;

          if (vAlignment.Sections != null)
          {
            CPSections sections = vAlignment.Sections;
            // The variable is reused to hold the sections node, because the volume lookup that
            // follows searches beneath it.
            nodeVAlignment = FindNode(nodeStakeout.Nodes, sections.Guid);
            ((TreeViewNodeTag)nodeVAlignment.Tag).DocInfo.MainObject = sections;

            foreach (CPVolumes volumes in sections.Volumes)
            {
              TreeNode volNode = FindNode(nodeVAlignment.Nodes, volumes.Guid);
              ((TreeViewNodeTag)volNode.Tag).DocInfo.MainObject = volumes;
            }
          }
        }
      }
    }

    private void SetEarthworksMainObjects(TreeNode earthworkNode, CPGraphDocEarthworks earthworks)
    {
      // Only the first stakeout and its first vertical alignment are examined, and Stakeouts must
      // contain at least one element. Nothing is attached when that alignment has no sections.
      if (earthworks.HAlignment.Stakeouts[0].VerticalAlignCollection.Count > 0 && earthworks.HAlignment.Stakeouts[0].VerticalAlignCollection[0].Sections != null)
      {
        CPSections sections = earthworks.HAlignment.Stakeouts[0].VerticalAlignCollection[0].Sections;
        TreeNode nodeSection = FindNode(earthworkNode.Nodes, sections.Guid);
        ((TreeViewNodeTag)nodeSection.Tag).DocInfo.MainObject = sections;

        foreach (CPVolumes volumes in sections.Volumes)
        {
          TreeNode volNode = FindNode(nodeSection.Nodes, volumes.Guid);
          ((TreeViewNodeTag)volNode.Tag).DocInfo.MainObject = volumes;
        }
      }
    }

    /// <summary>
    /// Attaches each DTM of the drawing to its node beneath the drawing node.
    /// </summary>
    private void SetDrawingMainObjects(TreeNode drawingNode, CPGraphDoc graphDoc)
    {
      // DTMs
      foreach (CPDTM dTM in graphDoc.Dtms)
      {
        TreeNode nodeDTM = FindNode(drawingNode.Nodes, dTM.Guid);
        ((TreeViewNodeTag)nodeDTM.Tag).DocInfo.MainObject = dTM;
      }
    }

    /// <summary>
    /// Reset a Graph Document to his initial state.
    /// </summary>
    /// <param name="graphDocGuid">Unique identifier of the Graph Document</param>
    public void ResetMainObject(Guid graphDocGuid)
    {
      // Clears the loaded object from the document's DocInfo. Any filter on the node is detached
      // from its object and removed from the tag as well.
      TreeNode graphDocNode = FindNode(graphDocGuid);
      ((TreeViewNodeTag)graphDocNode.Tag).DocInfo.ResetMainObject();

      if (((TreeViewNodeTag)graphDocNode.Tag).Filter != null)
      {
        ((TreeViewNodeTag)graphDocNode.Tag).Filter.MainObject = null;
        ((TreeViewNodeTag)graphDocNode.Tag).Filter = null;
      }
    }

    /// <summary>
    /// Remove a node from tree.
    /// </summary>
    /// <param name="node">Node to remove</param>
    /// <returns>Returns true if the node was removed</returns>
    public bool RemoveNode(TreeNode node)
    {
      // A null node is rejected with an exception. The node must also have a parent, since the
      // removal goes through the parent's collection.
      if (node == null)
      {
        throw new Exception(GlobalStrings.String2);
      }

      TreeViewTagType type = ((TreeViewNodeTag)node.Tag).TagType;
      TreeNode nodeParent = node.Parent;
      nodeParent.Nodes.Remove(node);

      // When the removed node was the last child-type entry, its on-demand group title is removed
      // too. Example: deleting the last traverse of a fieldbook also deletes that fieldbook's
      // Traverses title. Fieldbooks and other project-level titles are not in this list and
      // remain.
      if (nodeParent.Nodes.Count == 0)
      {
        switch (type)
        {
          case TreeViewTagType.Traverse:
          case TreeViewTagType.RadialShots:
          case TreeViewTagType.Stakeout:
          case TreeViewTagType.VerticalAlignment:
          case TreeViewTagType.Sections:
          case TreeViewTagType.Volumes:
          case TreeViewTagType.DTM:
            nodeParent.Parent.Nodes.Remove(nodeParent);
            break;
        }
      }

      // The result is true on every path that returns normally.
      return true;
    }

    /// <summary>
    /// Remove all Nodes of type GraphDocLink of the specified node.
    /// </summary>
    /// <param name="graphDoc">Graph document to refer</param>
    public void RemoveLinkNode(CPGraphDoc graphDoc)
    {
      // Only direct children of the document node are checked. Looping from the end means RemoveAt
      // does not shift the indices still to be visited.
      TreeNode nodeParent = FindNode(graphDoc.Guid);

      for (int index = nodeParent.Nodes.Count - 1; index >= 0; index--)
      {
        TreeNode node = nodeParent.Nodes[index];
        if (((TreeViewNodeTag)node.Tag).TagType == TreeViewTagType.GraphDocLink)
        {
          nodeParent.Nodes.RemoveAt(index);
        }
      }
    }

    /// <summary>
    /// Gets the Graph document from tree node selected.
    /// </summary>
    /// <param name="node">A tree node.</param>
    public TreeNode GetGraphDocNode(TreeNode node)
    {
      if (node == null)
      {
        return null;
      }


      // Climbs parents until a tag reports IsMainDocument. Example: from a Volumes node it passes
      // the Volumes and Sections titles until it reaches the road document. It returns null if the
      // root is passed without a match.
      for (TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag; !tag.IsMainDocument(); tag = (TreeViewNodeTag)node.Tag)
      {
        if (node.Parent == null)
        {
          return null;
        }

        node = node.Parent;
      }

      return node;
    }

    /// <summary>
    /// Gets the graph docs of the specified type.
    /// </summary>
    /// <param name="graphDocType">The graph doc type.</param>
    public List<CPDocumentInfo> GetGraphDocs(GraphDocType graphDocType)
    {
      // Searches the whole tree for the first title of the mapped type and returns the DocInfo of
      // each of its direct children. For titles that exist once per parent document, only the
      // first such title is read.
      TreeNode node = FindTitleNode(Nodes, TagTitleType(CPDocumentInfo.GraphDocTypeToDocInfoType(graphDocType)));
      List<CPDocumentInfo> graphDocs = new List<CPDocumentInfo>();
      foreach (TreeNode nodeChild in node.Nodes)
      {
        TreeViewNodeTag tag = (TreeViewNodeTag)nodeChild.Tag;

        graphDocs.Add(tag.DocInfo);
      }

      return graphDocs;
    }

    /// <summary>
    /// Gets a list of all subnodes from the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    public List<TreeNode> GetItemSubNode(TreeNode node)
    {
      // Pre-order list of the node and all its descendants, leaving out title nodes but still
      // including the items beneath them.
      TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag;
      List<TreeNode> subNodes = new List<TreeNode>();
      if (!tag.IsTitle())
      {
        subNodes.Add(node);
      }

      foreach (TreeNode subNode in node.Nodes)
      {
        subNodes.AddRange(GetItemSubNode(subNode));
      }

      return subNodes;
    }

    /// <summary>
    /// Get the Title type that represents the docInfo type.
    /// </summary>
    /// <param name="docInfoType">The type of document information</param>
    private TreeViewTagType TagTitleType(DocInfoType docInfoType)
    {
      // Maps a DocInfoType to the title tag type used as its group heading. Types without a case
      // raise an exception.
      switch (docInfoType)
      {
        case DocInfoType.Project:
          return TreeViewTagType.ProjectTitle;

        case DocInfoType.Fieldbook:
          return TreeViewTagType.FieldbooksTitle;

        case DocInfoType.Traverse:
          return TreeViewTagType.TraversesTitle;

        case DocInfoType.RadialShots:
          return TreeViewTagType.RadialShotsTitle;

        case DocInfoType.Topographic:
          return TreeViewTagType.TopographicTitle;

        case DocInfoType.UTM:
          return TreeViewTagType.UTMTitle;

        case DocInfoType.Cartesian:
          return TreeViewTagType.CartesianTitle;

        case DocInfoType.Geodetic:
          return TreeViewTagType.GeodeticTitle;

        case DocInfoType.Roads:
          return TreeViewTagType.RoadsTitle;
        case DocInfoType.Earthworks:
          return TreeViewTagType.EarthworksTitle;
        case DocInfoType.Stakeout:
          return TreeViewTagType.StakeoutTitle;

        case DocInfoType.Vertical:
          return TreeViewTagType.VerticalAlignmentTitle;

        case DocInfoType.Sections:
          return TreeViewTagType.SectionsTitle;
        case DocInfoType.Volumes:
          return TreeViewTagType.VolumesTitle;
        case DocInfoType.PointsCloud:
          return TreeViewTagType.PointsCloudTitle;

        case DocInfoType.Drawing:
          return TreeViewTagType.DrawingsTitle;

        case DocInfoType.DTM:
          return TreeViewTagType.DTMTitle;

        case DocInfoType.Leveling:
          return TreeViewTagType.LevelingTitle;

        default:
          throw new Exception(GlobalStrings.String3);
      }
    }

    /// <summary>
    /// Sends TVM_SETEXTENDEDSTYLE with the double-buffer bit as the mask in wParam and the chosen
    /// styles in lParam, so only that bit changes. Nothing is sent when DoubleBuffered is false.
    /// </summary>
    private void UpdateExtendedStyles()
    {
      int extendedStyles = 0;

      if (DoubleBuffered)
      {
        extendedStyles |= TVS_EX_DOUBLEBUFFER;
      }


      if (extendedStyles != 0)
      {
        SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)extendedStyles);
      }
    }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Raises the HandleCreated event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      // The message needs a window handle, so it is sent here and sent again whenever the handle
      // is recreated.
      UpdateExtendedStyles();
    }

    /// <summary>
    /// Raises the CreateControl event.
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      // Rebuilds the bold and regular fonts from the Font in effect when the control is created.
      // Nodes added earlier keep their old font objects, and normalItalicFont keeps the one from
      // the constructor.
      titleFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
      normalFont = new Font(Font.Name, Font.Size, FontStyle.Regular);
      ImageList = imageList;
      DrawMode = TreeViewDrawMode.OwnerDrawText;
    }

    /// <summary>
    /// Raises the DrawNode event.
    /// </summary>
    /// <param name="e">An DrawTreeNodeEventArgs that contains the event data.</param>
    protected override void OnDrawNode(DrawTreeNodeEventArgs e)
    {
      Rectangle box = e.Bounds;
      // An empty bounds height leaves nothing to paint, so the node is skipped.
      if (box.Height == 0)
      {
        return;
      }

      if (e.Node.NodeFont == null)
      {
        // A node without its own font falls back to the tree's default text drawing.
        e.DrawDefault = true;
        base.OnDrawNode(e);
        return;
      }

      // The text area is cleared to the back colour before drawing, because background erase
      // messages are dropped in WndProc.
      e.Graphics.FillRectangle(new SolidBrush(BackColor), e.Bounds);

      TreeViewNodeTag tag = (TreeViewNodeTag)e.Node.Tag;
      string text = e.Node.Text;
      Font font = e.Node.NodeFont;

      // An open document with unsaved changes is drawn in italics with " *" appended. Example: a
      // changed road "Main" shows as "Main *".
      if (tag.HasMainObject() && tag.DocInfo.MainObject is CPGraphDoc && ((CPGraphDoc)tag.DocInfo.MainObject).Changed)
      {
        font = normalItalicFont;
        text += " *";
      }

      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Near;
      format.LineAlignment = StringAlignment.Center;
      format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

      SizeF size = e.Graphics.MeasureString(text, font, new PointF(0, 0), format);
      // The highlight box is as wide as the measured text plus 2 pixels, not the full row.
      Rectangle textBox = new Rectangle(e.Bounds.X, e.Bounds.Y, (int)size.Width + 2, e.Bounds.Height);

      // Document nodes, which are neither titles nor links, are painted one Indent further left,
      // after that widened strip is cleared. Example: X 60, Indent 19, text width 40 clears a
      // strip from X 41 that is 61 wide, and draws text in a box at X 41 that is 42 wide.
      if (!tag.IsTitle() && !tag.IsLink())
      {
        Rectangle bounds = new Rectangle(textBox.X - Indent, textBox.Y, textBox.Width + Indent, textBox.Height);
        e.Graphics.FillRectangle(new SolidBrush(BackColor), bounds);
        textBox = new Rectangle(textBox.X - Indent, textBox.Y, textBox.Width, textBox.Height);
      }

      // Selection uses the system highlight colours. Because HideSelection is false, the highlight
      // stays when the control loses focus.
      if (e.Node.IsSelected)
      {
        e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), textBox);
        Brush brush = new SolidBrush(SystemColors.HighlightText);
        e.Graphics.DrawString(text, font, brush, textBox, format);
      }
      else
      {
        e.Graphics.FillRectangle(new SolidBrush(BackColor), textBox);
        Brush brush = new SolidBrush(SystemColors.ControlText);
        e.Graphics.DrawString(text, font, brush, textBox, format);
      }
    }

    /// <summary>
    /// Invokes the WndProc event.
    /// </summary>
    /// <param name="m">A windows message object</param>
    protected override void WndProc(ref Message m)
    {
      if (m.Msg == WM_ERASEBKGND)
      {
        // Ignore the message so that back colour doesn't
        // flash before ondrawnode occurs.
        m.Result = IntPtr.Zero;
        return;
      }

      // Double-clicking a title asks the owner to create a new item, and double-clicking any other
      // node asks it to open that item. Base processing is skipped, so the tree's default
      // double-click handling does not run.
      if (m.Msg == WM_LBUTTONDBLCLK && SelectedNode != null)
      {
        if (((TreeViewNodeTag)SelectedNode.Tag).IsTitle())
        {
          if (NewItem != null)
          {
            NewItem(this, new TreeViewProjectEventArgs(SelectedNode));
          }
        }
        else
        {
          if (OpenItem != null)
          {
            OpenItem(this, new TreeViewProjectEventArgs(SelectedNode));
          }
        }

        m.Result = IntPtr.Zero;
        return;
      }

      // The node under the cursor is selected before base processing, so SelectedNode is already
      // set when a drag starts and OnItemDrag reads it. A click on empty space sets it to null.
      if (m.Msg == WM_LBUTTONDOWN)
      {
        Point p = PointToClient(Cursor.Position);
        TreeNode node = GetNodeAt(p.X, p.Y);
        SelectedNode = node;
        base.WndProc(ref m);
        m.Result = System.IntPtr.Zero;
        return;
      }

      base.WndProc(ref m);
    }

    /// <summary>
    /// Raises the AfterSelect event.
    /// </summary>
    /// <param name="e">A TreeViewEventArgs that contains the event data.</param>
    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
      // Selecting a drawing whose document is not loaded yet raises OpenItem at once.
      if (((TreeViewNodeTag)e.Node.Tag).TagType == TreeViewTagType.Drawing &&
          !((TreeViewNodeTag)e.Node.Tag).HasMainObject() && OpenItem != null)
      {
        OpenItem(this, new TreeViewProjectEventArgs(e.Node));
      }

      base.OnAfterSelect(e);
    }

    /// <summary>
    /// Raises the ItemDrag event.
    /// </summary>
    /// <param name="e">An ItemDragEventArgs that contains the event data.</param>
    protected override void OnItemDrag(ItemDragEventArgs e)
    {
      // Uses SelectedNode, set on mouse down, rather than e.Item. Title nodes cannot start a link
      // drag.
      TreeViewNodeTag tag = (TreeViewNodeTag)SelectedNode.Tag;

      if (!tag.IsTitle())
      {
        switch (tag.TagType)
        {
          case TreeViewTagType.Fieldbook:
          case TreeViewTagType.Traverse:
          case TreeViewTagType.RadialShots:
          case TreeViewTagType.Topographic:
          case TreeViewTagType.UTM:
          case TreeViewTagType.Cartesian:
          case TreeViewTagType.Geodetic:
          case TreeViewTagType.Stakeout:
          case TreeViewTagType.VerticalAlignment:
          case TreeViewTagType.Sections:
          case TreeViewTagType.Drawing:
          case TreeViewTagType.DTM:
            // A clone is dragged with the Link effect. Because the clone has no parent in the
            // tree, PerformDragDrop and the type checks look the real node up again by Guid.
            DoDragDrop(SelectedNode.Clone(), DragDropEffects.Link);
            break;

          case TreeViewTagType.Road:
            // Roads can only be dragged when the project licence flag is set. Without it the drag
            // does not start, and this case does not call the base handler either.
            if (TGLicensingProxy.IsProjectLicense)
            {
              DoDragDrop(SelectedNode.Clone(), DragDropEffects.Link);
            }

            break;

          default:
            base.OnItemDrag(e);
            break;
        }
      }
      else
      {
        base.OnItemDrag(e);
      }
    }

    /// <summary>
    /// Raises the DragOver event.
    /// </summary>
    /// <param name="e">A DragEventArgs that contains the event data.</param>
    protected override void OnDragOver(DragEventArgs e)
    {
      // The effect starts as None, so data that is not a TreeNode, or a pointer over empty space,
      // shows no drop.
      e.Effect = DragDropEffects.None;

      TreeNode draggingNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
      if (draggingNode != null)
      {
        Point destinationPointer = new Point(e.X, e.Y);
        destinationPointer = PointToClient(destinationPointer);
        TreeNode destinationNode = GetNodeAt(destinationPointer);

        if (destinationNode == null)
        {
          return;
        }

        TreeViewNodeTag tagDestination = (TreeViewNodeTag)destinationNode.Tag;
        TreeViewNodeTag tagDragging = (TreeViewNodeTag)draggingNode.Tag;
        bool validDragDrop = false;
        TreeViewTagType draggingType = tagDragging.TagType;
        TreeViewTagType destinationType = tagDestination.TagType;

        // With no project licence, any pair involving a road is rejected before the type table is
        // checked.
        if ((draggingType == TreeViewTagType.Road || destinationType == TreeViewTagType.Road) && !TGLicensingProxy.IsProjectLicense)
        {
          validDragDrop = false;
        }
        else
        {
          // A traverse may go to any drawing. Otherwise it may only go to the coordinate table
          // that matches its system. Example: a UTM traverse over the Topographic title is
          // refused.
          if (draggingType == TreeViewTagType.Traverse)
          {
            if (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)
            {
              validDragDrop = true;
            }
            else
            {
              // If the traverse object is not loaded yet, this check can load its fieldbook
              // through the LoadDocument event while the pointer is still hovering.
              bool utm = CheckTraverseType(draggingNode);
              if ((utm && (destinationType == TreeViewTagType.UTM || destinationType == TreeViewTagType.UTMTitle)) ||
                 (!utm && (destinationType == TreeViewTagType.Topographic || destinationType == TreeViewTagType.TopographicTitle)))
              {
                validDragDrop = true;
              }
            }
          }
          else if (draggingType == TreeViewTagType.RadialShots)
          {
            // Radial shots may also be dropped on a Sections node. PerformDragDrop then asks
            // whether the shots match stakes by description or by occupied station.
            if (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle || destinationType == TreeViewTagType.Sections)
            {
              validDragDrop = true;
            }
            else
            {
              bool utm = CheckRadiaShotsType(draggingNode);
              if ((utm && (destinationType == TreeViewTagType.UTM || destinationType == TreeViewTagType.UTMTitle)) ||
                 (!utm && (destinationType == TreeViewTagType.Topographic || destinationType == TreeViewTagType.TopographicTitle)))
              {
                validDragDrop = true;
              }
            }
          }
          else if ((draggingType == TreeViewTagType.DTM) && (destinationType == TreeViewTagType.Road || destinationType == TreeViewTagType.Earthworks) ||
                    (draggingType == TreeViewTagType.Drawing) && (destinationType == TreeViewTagType.Road || destinationType == TreeViewTagType.Earthworks))
          {
            // A DTM or drawing may be linked to a road or earthworks document only while that
            // document has no link node among its direct children.
            validDragDrop = true;

            foreach (TreeNode sonNode in destinationNode.Nodes)
            {
              TreeViewNodeTag tagsonNode = (TreeViewNodeTag)sonNode.Tag;
              if (tagsonNode.TagType == TreeViewTagType.GraphDocLink)
              {
                validDragDrop = false;
                break;
              }
            }
          }
          else if ((draggingType == TreeViewTagType.Fieldbook &&
                    (destinationType == TreeViewTagType.Fieldbook || destinationType == TreeViewTagType.FieldbooksTitle)) ||
                   (draggingType == TreeViewTagType.Topographic &&
                    (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)) ||
                   (draggingType == TreeViewTagType.Topographic && destinationType == TreeViewTagType.UTMTitle) ||
                   (draggingType == TreeViewTagType.Topographic &&
                    (destinationType == TreeViewTagType.Topographic || destinationType == TreeViewTagType.TopographicTitle)) ||
                   (draggingType == TreeViewTagType.UTM &&
                    (destinationType == TreeViewTagType.Topographic || destinationType == TreeViewTagType.TopographicTitle)) ||
                   (draggingType == TreeViewTagType.UTM &&
                    (destinationType == TreeViewTagType.Geodetic || destinationType == TreeViewTagType.GeodeticTitle)) ||
                   (draggingType == TreeViewTagType.UTM &&
                    (destinationType == TreeViewTagType.Cartesian || destinationType == TreeViewTagType.CartesianTitle)) ||
                   (draggingType == TreeViewTagType.UTM &&
                    (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)) ||
                   (draggingType == TreeViewTagType.UTM && destinationType == TreeViewTagType.UTM) ||
                   (draggingType == TreeViewTagType.Geodetic &&
                    (destinationType == TreeViewTagType.UTM || destinationType == TreeViewTagType.UTMTitle)) ||
                   (draggingType == TreeViewTagType.Geodetic &&
                    (destinationType == TreeViewTagType.Cartesian || destinationType == TreeViewTagType.CartesianTitle)) ||
                   (draggingType == TreeViewTagType.Cartesian &&
                    (destinationType == TreeViewTagType.UTM || destinationType == TreeViewTagType.UTMTitle)) ||
                   (draggingType == TreeViewTagType.Cartesian &&
                    (destinationType == TreeViewTagType.Geodetic || destinationType == TreeViewTagType.GeodeticTitle)) ||
                   (draggingType == TreeViewTagType.Road &&
                    (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)) ||
                   (draggingType == TreeViewTagType.Stakeout &&
                    (destinationType == TreeViewTagType.Topographic || destinationType == TreeViewTagType.TopographicTitle)) ||
                   (draggingType == TreeViewTagType.Stakeout &&
                    (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)) ||
                   (draggingType == TreeViewTagType.VerticalAlignment &&
                    (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)) ||
                   (draggingType == TreeViewTagType.Sections &&
                    (destinationType == TreeViewTagType.Topographic || destinationType == TreeViewTagType.TopographicTitle)) ||
                   (draggingType == TreeViewTagType.Sections &&
                    (destinationType == TreeViewTagType.Drawing || destinationType == TreeViewTagType.DrawingsTitle)) ||
                  (draggingType == TreeViewTagType.Sections && destinationType == TreeViewTagType.DTM) ||
                  (draggingType == TreeViewTagType.Sections &&
                    ((TreeViewNodeTag)this.GetGraphDocNode(this.FindNode(((TreeViewNodeTag)draggingNode.Tag).DocInfo.Guid)).Parent.Tag).TagType == TreeViewTagType.RoadsTitle &&
                    destinationType == TreeViewTagType.Sections &&
                    ((TreeViewNodeTag)this.GetGraphDocNode(this.FindNode(((TreeViewNodeTag)destinationNode.Tag).DocInfo.Guid)).Parent.Tag).TagType == TreeViewTagType.RoadsTitle))
          {
            // Pairs listed above are accepted as they are. The last pair lets sections go to
            // sections only when the documents owning both belong under the Roads title.
            validDragDrop = true;
          }
          else if (draggingType == TreeViewTagType.DTM && destinationType == TreeViewTagType.DTM)
          {
            // DTM onto DTM is allowed, and in PerformDragDrop it is the one case also accepted
            // within the same drawing, where it leads to a volume calculation.
            validDragDrop = true;
          }
        }

        if (validDragDrop)
        {
          e.Effect = DragDropEffects.Link;
          // The target is selected while hovering so it is highlighted. An invalid target clears
          // the selection.
          SelectedNode = destinationNode;
        }
        else
        {
          e.Effect = DragDropEffects.None;
          SelectedNode = null;
        }
      }

      base.OnDragOver(e);
    }

    /// <summary>
    /// Raises the DragDrop event.
    /// </summary>
    /// <param name="e">A DragEventArgs that contains the event data.</param>
    protected override void OnDragDrop(DragEventArgs e)
    {
      Point point = new Point(e.X, e.Y);
      // The screen point is kept before conversion because the context menus shown by
      // PerformDragDrop take screen coordinates.
      dropPosition = new Point(point.X, point.Y);
      point = PointToClient(point);
      TreeNode destinationNode = GetNodeAt(point);
      // The dragged node arrives as the clone made in OnItemDrag.
      PerformDragDrop((TreeNode)e.Data.GetData(typeof(TreeNode)), destinationNode, true);
      base.OnDragDrop(e);
    }

    /// <summary>
    /// Raises RefreshView with the document and the fit flag, only when a handler is attached.
    /// </summary>
    private void OnRefreshView(CPGraphDoc graphDoc, bool fit)
    {
      if (RefreshView != null)
      {
        RefreshView(graphDoc, fit);
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Perform the drag and drop operation
    /// </summary>
    private void PerformDragDrop(TreeNode draggingNode, TreeNode destinationNode, bool fromDragAndDrop)
    {
      // Called once from OnDragDrop and possibly again from a menu command with fromDragAndDrop
      // false. On the first call, cases that need a user choice save both nodes, show a menu and
      // return. Both tags are read from the arguments, which on the resumed call are the saved
      // nodes.
      TreeViewNodeTag tagDestination = (TreeViewNodeTag)destinationNode.Tag;
      TreeViewNodeTag tagDragging = (TreeViewNodeTag)draggingNode.Tag;

      // Sections dropped on a drawing always show the menu first. Loading horizontal alignment or
      // section points is disabled when the sections belong to an earthworks document, leaving
      // drawing and DTM.
      if (fromDragAndDrop && tagDragging.TagType == TreeViewTagType.Sections && (tagDestination.TagType == TreeViewTagType.Drawing || tagDestination.TagType == TreeViewTagType.DrawingsTitle))
      {
        draggingNodeBackup = draggingNode;
        destinationNodeBackup = destinationNode;
        commandLoadHorizontalAlignment.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        commandLoadSectionPoints.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        if (tagDragging.DocInfo.DocInfoParent != null && tagDragging.DocInfo.DocInfoParent.DocInfoType == DocInfoType.Earthworks)
        {
          commandLoadHorizontalAlignment.Enabled = Janus.Windows.UI.InheritableBoolean.False;
          commandLoadSectionPoints.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }

        sectionsToDrawingContexMenu.Show(dropPosition);
        return;
      }

      if (fromDragAndDrop)
      {
        if (tagDragging.TagType == TreeViewTagType.Traverse || tagDragging.TagType == TreeViewTagType.RadialShots ||
            tagDragging.TagType == TreeViewTagType.UTM || tagDragging.TagType == TreeViewTagType.Topographic)
        {
          // Only item nodes of UTM or Topographic type get the Join/Merge menu. A drop on a title
          // skips it, and the code below then forces Join.
          if (tagDestination.TagType == TreeViewTagType.UTM || tagDestination.TagType == TreeViewTagType.Topographic)
          {
            draggingNodeBackup = draggingNode;
            destinationNodeBackup = destinationNode;
            if (tagDragging.TagType == TreeViewTagType.UTM && tagDestination.TagType == TreeViewTagType.UTM)
            {
              // The first menu entry is the Join command. UTM onto UTM leaves only Merge enabled.
              coordinatesContextMenu.Commands[0].Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
              coordinatesContextMenu.Commands[0].Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }

            coordinatesContextMenu.Show(dropPosition);
            return;
          }
        }
      }

      if (fromDragAndDrop && tagDragging.TagType == TreeViewTagType.RadialShots && tagDestination.TagType == TreeViewTagType.Sections)
      {
        CPDocumentInfo docInfoDestination = ((TreeViewNodeTag)destinationNode.Tag).DocInfo;
        string keyDestination = docInfoDestination.Guid.ToString();
        // Radial shots can only be loaded into sections whose window is open, since the window key
        // is the sections' Guid. Otherwise a warning is shown and the drop ends.
        if (!TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.WindowExists(keyDestination))
        {
          CPUserMessage.Show(GlobalStrings.RadialShotsToSectionsWarningMessage, MessageType.Warning);
          return;
        }

        draggingNodeBackup = draggingNode;
        destinationNodeBackup = destinationNode;
        radialshotsToSectionsContextMenu.Show(dropPosition);
        return;
      }

      if (!fromDragAndDrop)
      {
        // On the resumed call the nodes come from the backups saved before the menu was shown.
        draggingNode = draggingNodeBackup;
        destinationNode = destinationNodeBackup;
      }

      // Replaces the clone with the live node, whose parents are needed to reach the owning graph
      // document.
      draggingNode = FindNode(tagDragging.DocInfo.Guid);
      CPGraphDoc draggingGraphDoc = GetGraphDocFromNode(draggingNode);

      DialogResult resultCheck = DialogResult.None;
      // For coordinate documents with points lacking a Z value, the user's answer is kept in
      // resultCheck. Cancel ends the drop, and Yes or No later decides whether such points are
      // kept with Z 0 or skipped.
      if (draggingGraphDoc is CPGraphDocCoordinates)
      {
        resultCheck = this.CheckCoordinatesWithNoQuota(draggingGraphDoc as CPGraphDocCoordinates);
        if (DialogResult.Cancel == resultCheck)
        {
          return;
        }
      }

      CPSectionToDTMData createTinData = null;
      // Sections dropped on a topographic table first need the profile dialog to compute points,
      // and cancelling it ends the drop. The resulting data is read again where sections are added
      // to the topographic document.
      if (tagDragging.TagType == TreeViewTagType.Sections)
      {
        if (tagDestination.TagType == TreeViewTagType.Topographic || tagDestination.TagType == TreeViewTagType.TopographicTitle)
        {
          CPSections sections = tagDragging.DocInfo.MainObject as CPSections;
          if (sections == null)
          {
            CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)draggingGraphDoc;
            sections = graphDocRoad.GetSections(tagDragging.DocInfo.Guid);
          }

          DlgProfileGroup dlg = new DlgProfileGroup(sections, sections.Stakeout.GetStakes(), draggingGraphDoc, null);
          dlg.CalculateToDTM = true;
          if (dlg.ShowDialog() != DialogResult.OK)
          {
            return;
          }

          createTinData = dlg.SectionToDTMData;
        }
      }

      // With openDocWindow true, a title destination creates a new document through NewItem, and
      // an unloaded document is opened through OpenItem. Either side missing ends the drop.
      CPGraphDoc graphDoc = GetGraphDocFromNode(destinationNode, true);
      if (graphDoc == null || draggingGraphDoc == null)
      {
        return;
      }

      // Dropping onto the same document does nothing, except DTM onto DTM, which computes volumes
      // between two DTMs of one drawing.
      if (graphDoc == draggingGraphDoc)
      {
        if (tagDragging.TagType != TreeViewTagType.DTM || tagDestination.TagType != TreeViewTagType.DTM)
        {
          return;
        }
      }

      if (tagDragging.TagType == TreeViewTagType.Fieldbook)
      {
        if (graphDoc.GraphDocType == GraphDocType.SurveyingFieldBook)
        {
          CPGraphDocSurveyFieldBook sourceFieldbook = (CPGraphDocSurveyFieldBook)draggingGraphDoc;
          CPGraphDocSurveyFieldBook destinationFieldbook = (CPGraphDocSurveyFieldBook)graphDoc;
          CPSurveySessionCollection sessionsDestinationFieldbook = destinationFieldbook.SurveySessions;

          // Each source session is added to the destination as a new session with the same
          // operator, equipment, theodolite and date, and its stations are copied one by one.
          foreach (CPSurveySession sessionSourceFieldbook in sourceFieldbook.SurveySessions)
          {
            string sessionName = sessionSourceFieldbook.Name;

            foreach (CPSurveySession sessionDestinationFieldbook in sessionsDestinationFieldbook)
            {
              // On a name clash, "_" and the source fieldbook name are appended once. Example:
              // "S1" already present, source "FB2" gives "S1_FB2". The collection checked grows as
              // sessions are added, so earlier copies count too.
              if (sessionDestinationFieldbook.Name.Equals(sessionName))
              {
                sessionName = sessionName + "_" + sourceFieldbook.Name;
                break;
              }
            }

            CPSurveySession sourceSessionWithoutStations = new CPSurveySession(sessionName, sessionSourceFieldbook.OperatorName, sessionSourceFieldbook.Equipment, sessionSourceFieldbook.Theodolite, sessionSourceFieldbook.Date);
            ((CPGraphDocSurveyFieldBook)graphDoc).SurveySessions.Add(sourceSessionWithoutStations);
            // The new session's index is looked up so its stations are added to the instance
            // stored in the destination collection.
            int index = ((CPGraphDocSurveyFieldBook)graphDoc).SurveySessions.IndexOf(sourceSessionWithoutStations);
            foreach (CPSurveyStation sourceStation in sessionSourceFieldbook.Stations)
            {
              ((CPGraphDocSurveyFieldBook)graphDoc).SurveySessions[index].Stations.Add(new CPSurveyStation(sourceStation));
            }
          }

          graphDoc.Changed = true;
          if (UpdateSessionsTreeView != null)
          {
            UpdateSessionsTreeView(graphDoc);
          }
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Traverse)
      {
        CPSurveyTraverse traverse = (CPSurveyTraverse)tagDragging.DocInfo.MainObject;
        // When the traverse node has no loaded object, the traverse is taken from its fieldbook by
        // the node's Guid.
        if (traverse == null)
        {
          CPGraphDocSurveyFieldBook graphDocFieldbook = (CPGraphDocSurveyFieldBook)draggingGraphDoc;
          traverse = graphDocFieldbook.Traverses.Get(tagDragging.DocInfo.Guid);
        }

        if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          CreateDrawing(draggingGraphDoc, traverse, graphDoc, null);
        }
        else
        {
          // A UTM traverse onto a UTM table, or any drop on the Topographic title, uses Join
          // regardless of the menu choice. That forced value stays in loadTableOption afterwards.
          if ((traverse.IsUTM && graphDoc.GraphDocType == GraphDocType.UTM) || destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.TopographicTitle)
          {
            loadTableOption = LoadTableOptions.Join;
          }

          if ((traverse.IsUTM && graphDoc.GraphDocType == GraphDocType.UTM) ||
             (!traverse.IsUTM && graphDoc.GraphDocType == GraphDocType.Topographic))
          {
            // Join imports the traverse into the table. Merge only copies Z onto existing points
            // with the same name. Example: traverse point P5 with Z 102.3 updates P5 in the table,
            // and names missing there are ignored.
            if (loadTableOption == LoadTableOptions.Join)
            {
              ((CPGraphDocCoordinates)graphDoc).ImportTraverse(traverse);
              graphDoc.Changed = true;
            }
            else if (loadTableOption == LoadTableOptions.Merge)
            {
              CPCoordinateCollection coordinatePoints = ((CPGraphDocTopographic)graphDoc).CoordinatePoints;
              CPSurveyTraversePointCollection traversePoints = traverse.Points;
              foreach (CPSurveyTraversePoint traversePoint in (List<CPSurveyTraversePoint>)traversePoints)
              {
                if (coordinatePoints.Find(traversePoint.Name) != null)
                {
                  coordinatePoints.Find(traversePoint.Name).Z = traversePoint.Z;
                }
              }

              if (RefreshCoordinatesGrid != null)
              {
                RefreshCoordinatesGrid(graphDoc);
              }

              graphDoc.Changed = true;
            }
          }
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.RadialShots)
      {
        CPSurveyRadialShots radialshots = (CPSurveyRadialShots)tagDragging.DocInfo.MainObject;
        if (radialshots == null)
        {
          CPGraphDocSurveyFieldBook graphDocFieldbook = (CPGraphDocSurveyFieldBook)draggingGraphDoc;
          radialshots = graphDocFieldbook.RadialShots.Get(tagDragging.DocInfo.Guid);
        }

        if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          CreateDrawing(draggingGraphDoc, radialshots, graphDoc, null);
        }
        else if (graphDoc.GraphDocType == GraphDocType.Roads || graphDoc.GraphDocType == GraphDocType.Earthworks)
        {
          // The profile to fill is whichever one the owner reports as current for this road or
          // earthworks document. The sections are found by the destination node's Guid.
          string currentSectionProfile = GetCurrentSectionsProfile(graphDoc);
          CPSections sectionToLoad;

          if (graphDoc.GraphDocType == GraphDocType.Roads)
          {
            CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)graphDoc;
            sectionToLoad = graphDocRoad.GetSections(tagDestination.DocInfo.Guid);
          }
          else
          {
            CPGraphDocEarthworks graphDocEarthworks = (CPGraphDocEarthworks)graphDoc;
            sectionToLoad = graphDocEarthworks.GetSections(tagDestination.DocInfo.Guid);
          }

          CPStakeCollection stakes = sectionToLoad.Stakeout.GetStakes();

          if (radialShotsToSectionsOption == RadialShotsToSectionsOptions.RadialShotsDescription)
          {
            List<CPSurveyRadialShotPoint> pointsToAdd = new List<CPSurveyRadialShotPoint>();
            foreach (CPRadialShotStation station in radialshots.Stations)
            {
              pointsToAdd.AddRange(station.RadialShots);
            }

            foreach (CPSurveyRadialShotPoint radialPoint in pointsToAdd)
            {
              // The stake name is taken from the description after its first '#'. Example:
              // "TOE#0+120" matches stake "0+120". Without a '#', IndexOf gives -1 and the whole
              // description is used.
              string description = radialPoint.Description.Substring(radialPoint.Description.IndexOf('#') + 1);
              int i = 0;
              foreach (CPStake stake in stakes)
              {
                if (stake.Name.Equals(description))
                {
                  foreach (CPSectionProfile profile in stake.ProfileCollection.Profiles)
                  {
                    if (profile.Name.Equals(currentSectionProfile))
                    {
                      double indicator = 0;
                      double distance = 0;
                      CPStake segmentStart;
                      CPStake segmentEnd;

                      // The side test uses the segment from the previous stake to this one, or
                      // from this stake to the next when it is the first. So a match on the first
                      // stake needs a second stake to exist.
                      if (i == 0)
                      {
                        segmentStart = stake;
                        segmentEnd = stakes[i + 1];
                      }
                      else
                      {
                        segmentStart = stakes[i - 1];
                        segmentEnd = stake;
                      }

                      indicator = Convert.ToDouble(CPMath.SignedSide((double)segmentStart.X, (double)segmentStart.Y, (double)segmentEnd.X, (double)segmentEnd.Y, (double)radialPoint.X, (double)radialPoint.Y));
                      indicator *= -1;

                      CPPoint2D shotPosition = new CPPoint2D((double)radialPoint.X, (double)radialPoint.Y);
                      CPPoint2D stakePosition = new CPPoint2D((double)stake.X, (double)stake.Y);
                      distance = shotPosition.GetDistance(stakePosition);

                      // The offset is the side indicator, negated above, times the plan distance
                      // from the shot to the stake. Example: distance 4.0 with indicator -1 gives
                      // offset -4.0 at the shot's Z. Points are re-sorted after each insert.
                      profile.Points.Add(new CPSectionProfilePoint(indicator * distance, (double)radialPoint.Z, TemplateCode.Point, indicator, radialPoint.Name, radialPoint.Description));
                      profile.SortPoints();

                      break;
                    }
                  }

                  break;
                }

                i++;
              }
            }

            RefreshStakesGrid(graphDoc);
            graphDoc.Changed = true;
          }
          else if (radialShotsToSectionsOption == RadialShotsToSectionsOptions.OccupiedStation)
          {
            // Here a station matches a stake by name, and every shot of that station is added to
            // the current profile of that stake. The profile is sorted once after all of them are
            // added.
            foreach (CPRadialShotStation station in radialshots.Stations)
            {
              int i = 0;
              foreach (CPStake stake in stakes)
              {
                if (station.Name.Equals(stake.Name))
                {
                  foreach (CPSectionProfile profile in stake.ProfileCollection.Profiles)
                  {
                    if (profile.Name.Equals(currentSectionProfile))
                    {
                      foreach (CPSurveyRadialShotPoint radialPoint in station.RadialShots)
                      {
                        double indicator = 0;
                        double distance = 0;
                        CPStake segmentStart;
                        CPStake segmentEnd;

                        if (i == 0)
                        {
                          segmentStart = stake;
                          segmentEnd = stakes[i + 1];
                        }
                        else
                        {
                          segmentStart = stakes[i - 1];
                          segmentEnd = stake;
                        }

                        indicator = Convert.ToDouble(CPMath.SignedSide((double)segmentStart.X, (double)segmentStart.Y, (double)segmentEnd.X, (double)segmentEnd.Y, (double)radialPoint.X, (double)radialPoint.Y));
                        indicator *= -1;

                        CPPoint2D shotPosition = new CPPoint2D((double)radialPoint.X, (double)radialPoint.Y);
                        CPPoint2D stakePosition = new CPPoint2D((double)stake.X, (double)stake.Y);
                        distance = shotPosition.GetDistance(stakePosition);

                        profile.Points.Add(new CPSectionProfilePoint(indicator * distance, (double)radialPoint.Z, TemplateCode.Point, indicator, radialPoint.Name, radialPoint.Description));
                      }

                      profile.SortPoints();

                      break;
                    }
                  }

                  break;
                }

                i++;
              }
            }

            graphDoc.Changed = true;
          }
        }
        else
        {
          // Radial shots onto coordinate tables follow the same rules as traverses: forced Join
          // for UTM onto UTM or the Topographic title, an import on Join, and Z-only updates by
          // name on Merge.
          if ((radialshots.IsUTM && graphDoc.GraphDocType == GraphDocType.UTM) || destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.TopographicTitle)
          {
            loadTableOption = LoadTableOptions.Join;
          }

          if ((radialshots.IsUTM && graphDoc.GraphDocType == GraphDocType.UTM) ||
             (!radialshots.IsUTM && graphDoc.GraphDocType == GraphDocType.Topographic))
          {
            if (loadTableOption == LoadTableOptions.Join)
            {
              ((CPGraphDocCoordinates)graphDoc).ImportRadialShots(radialshots);
              graphDoc.Changed = true;
            }
            else if (loadTableOption == LoadTableOptions.Merge)
            {
              CPRadialShotStationCollection stationPoints = radialshots.Stations;
              CPCoordinateCollection coordinatePoints = ((CPGraphDocTopographic)graphDoc).CoordinatePoints;

              foreach (CPRadialShotStation station in stationPoints)
              {
                foreach (CPSurveyRadialShotPoint radialPoint in station.RadialShots)
                {
                  if (coordinatePoints.Find(radialPoint.Name) != null)
                  {
                    coordinatePoints.Find(radialPoint.Name).Z = radialPoint.Z;
                  }
                }
              }

              if (RefreshCoordinatesGrid != null)
              {
                RefreshCoordinatesGrid(graphDoc);
              }

              graphDoc.Changed = true;
            }
          }
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Topographic)
      {
        if (graphDoc.GraphDocType == GraphDocType.UTM)
        {
          if (destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.UTMTitle)
          {
            // A drop on the UTM title always joins, whatever option was left from an earlier menu
            // choice.
            loadTableOption = LoadTableOptions.Join;
          }

          if (loadTableOption == LoadTableOptions.Join)
          {
            CPGraphDocTopographic graphdDocTopo = (CPGraphDocTopographic)draggingGraphDoc;
            CPCoordinateCollection cleanCoordinates = new CPCoordinateCollection();
            foreach (CPCoordinate topoPoint in graphdDocTopo.CoordinatePoints)
            {
              if (resultCheck == DialogResult.Yes)
              {
                topoPoint.Z = Convert.ToDouble(topoPoint.Z);
              }
              else
              {
                if (topoPoint.Z != null)
                {
                  cleanCoordinates.Add(topoPoint);
                }
              }
            }

            if (cleanCoordinates.Count > 0)
            {
                            // When some points were collected, the source document's own point
                            // collection is replaced by them before the transformation runs.
                            // Example: 10 points with 3 lacking Z and answer No leave the source
                            // with 7.
                            graphdDocTopo.CoordinatePoints = cleanCoordinates;
            }

            // The conversion itself is done by the owner's CoordinateTransformation handler.
            CoordinateTransformation(draggingGraphDoc, graphDoc);
            graphDoc.Changed = true;
          }
          else if (loadTableOption == LoadTableOptions.Merge)
          {
            CPCoordinateCollection destCoordinatePoints = ((CPGraphDocUTM)graphDoc).CoordinatePoints;
            CPCoordinateCollection sourceCoordinatePoints = ((CPGraphDocTopographic)draggingGraphDoc).CoordinatePoints;

            foreach (CPCoordinate sourceCoordinate in sourceCoordinatePoints)
            {
              if (destCoordinatePoints.Find(sourceCoordinate.Name) != null)
              {
                destCoordinatePoints.Find(sourceCoordinate.Name).Z = sourceCoordinate.Z;
              }
            }

            if (RefreshCoordinatesGrid != null)
            {
              RefreshCoordinatesGrid(graphDoc);
            }

            graphDoc.Changed = true;
          }
        }
        else if (graphDoc.GraphDocType == GraphDocType.Topographic)
        {
          if (destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.TopographicTitle)
          {
            loadTableOption = LoadTableOptions.Join;
          }

          CPGraphDocTopographic graphdDocTopo = (CPGraphDocTopographic)draggingGraphDoc;
          if (loadTableOption == LoadTableOptions.Join)
          {
            // Join copies each point into the destination table as a new coordinate. With Yes,
            // missing X, Y or Z values become 0, and otherwise points without Z are skipped.
            foreach (CPCoordinate topoPoint in graphdDocTopo.CoordinatePoints)
            {
              if (resultCheck == DialogResult.Yes)
              {
                topoPoint.X = Convert.ToDouble(topoPoint.X);
                topoPoint.Y = Convert.ToDouble(topoPoint.Y);
                topoPoint.Z = Convert.ToDouble(topoPoint.Z);
              }
              else
              {
                if (topoPoint.Z == null)
                {
                  continue;
                }
              }

              ((CPGraphDocCoordinates)graphDoc).CoordinatePoints.Add(new CPCoordinate(topoPoint.Name, topoPoint.Description, (double)topoPoint.X, (double)topoPoint.Y, (double)topoPoint.Z));
            }

            graphDoc.Changed = true;
          }
          else if (loadTableOption == LoadTableOptions.Merge)
          {
            CPCoordinateCollection destCoordinatePoints = ((CPGraphDocTopographic)graphDoc).CoordinatePoints;
            CPCoordinateCollection sourceCoordinatePoints = graphdDocTopo.CoordinatePoints;

            // Merge updates only the Z of destination points that share a name with a source
            // point. With Yes, a missing source Z is written as 0, and otherwise it is skipped.
            foreach (CPCoordinate sourceCoordinate in sourceCoordinatePoints)
            {
              if (destCoordinatePoints.Find(sourceCoordinate.Name) != null)
              {
                if (resultCheck == DialogResult.Yes)
                {
                  sourceCoordinate.Z = Convert.ToDouble(sourceCoordinate.Z);
                }
                else
                {
                  if (sourceCoordinate.Z == null)
                  {
                    continue;
                  }
                }

                destCoordinatePoints.Find(sourceCoordinate.Name).Z = sourceCoordinate.Z;
              }
            }

            if (RefreshCoordinatesGrid != null)
            {
              RefreshCoordinatesGrid(graphDoc);
            }

            graphDoc.Changed = true;
          }
        }
        else if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          try
          {
            // The drawing is created by the owner, and running out of memory there is reported as
            // a warning instead of ending the drop with an exception.
            CreateDrawing(draggingGraphDoc, draggingGraphDoc, graphDoc, resultCheck);
          }
          catch (OutOfMemoryException)
          {
            CPUserMessage.ShowWarning(GlobalStrings.OutOfMemoryExceptionMessage, GlobalStrings.OutOfMemoryExceptionMessageTitle, null, MessageBoxButtons.OK);
          }
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.UTM)
      {
        // Cartesian and geodetic targets, and the Topographic title, always use Join. So the Merge
        // branch below only handles topographic tables, which is what its cast relies on.
        if (graphDoc.GraphDocType == GraphDocType.Cartesian || graphDoc.GraphDocType == GraphDocType.Geodetic ||
           (destinationNode != null && destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.TopographicTitle))
        {
          loadTableOption = LoadTableOptions.Join;
        }

        if (graphDoc.GraphDocType == GraphDocType.Topographic || graphDoc.GraphDocType == GraphDocType.Cartesian || graphDoc.GraphDocType == GraphDocType.Geodetic)
        {
          if (loadTableOption == LoadTableOptions.Join)
          {
            CoordinateTransformation(draggingGraphDoc, graphDoc);
            graphDoc.Changed = true;
          }
          else if (loadTableOption == LoadTableOptions.Merge)
          {
            CPCoordinateCollection destCoordinatePoints = ((CPGraphDocTopographic)graphDoc).CoordinatePoints;
            CPCoordinateCollection sourceCoordinatePoints = ((CPGraphDocUTM)draggingGraphDoc).CoordinatePoints;

            foreach (CPCoordinate sourceCoordinate in sourceCoordinatePoints)
            {
              if (destCoordinatePoints.Find(sourceCoordinate.Name) != null)
              {
                destCoordinatePoints.Find(sourceCoordinate.Name).Z = sourceCoordinate.Z;
              }
            }

            if (RefreshCoordinatesGrid != null)
            {
              RefreshCoordinatesGrid(graphDoc);
            }

            graphDoc.Changed = true;
          }
        }
        else if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          CreateDrawing(draggingGraphDoc, draggingGraphDoc, graphDoc, resultCheck);
        }
        else if (graphDoc.GraphDocType == GraphDocType.UTM && loadTableOption == LoadTableOptions.Merge)
        {
          CPCoordinateCollection destCoordinatePoints = ((CPGraphDocUTM)graphDoc).CoordinatePoints;
          CPCoordinateCollection sourceCoordinatePoints = ((CPGraphDocUTM)draggingGraphDoc).CoordinatePoints;

          foreach (CPCoordinate sourceCoordinate in sourceCoordinatePoints)
          {
            if (destCoordinatePoints.Find(sourceCoordinate.Name) != null)
            {
              destCoordinatePoints.Find(sourceCoordinate.Name).Z = sourceCoordinate.Z;
            }
          }

          if (RefreshCoordinatesGrid != null)
          {
            RefreshCoordinatesGrid(graphDoc);
          }

          graphDoc.Changed = true;
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Cartesian)
      {
        // Cartesian and geodetic data can only go to the other two systems, always by
        // transformation through the owner.
        if (graphDoc.GraphDocType == GraphDocType.UTM || graphDoc.GraphDocType == GraphDocType.Geodetic)
        {
          CoordinateTransformation(draggingGraphDoc, graphDoc);
          graphDoc.Changed = true;
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Geodetic)
      {
        if (graphDoc.GraphDocType == GraphDocType.UTM || graphDoc.GraphDocType == GraphDocType.Cartesian)
        {
          CoordinateTransformation(draggingGraphDoc, graphDoc);
          graphDoc.Changed = true;
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Road)
      {
        if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          CreateDrawing(draggingGraphDoc, draggingGraphDoc, graphDoc, null);
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Stakeout)
      {
        CPStakeout stakeout = (CPStakeout)tagDragging.DocInfo.MainObject;
        if (stakeout == null)
        {
          CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)draggingGraphDoc;
          stakeout = graphDocRoad.HAlignment.Stakeouts.Get(tagDragging.DocInfo.Guid);
        }

        // A stakeout can be imported into a topographic table or turned into a drawing. Other
        // targets do nothing here.
        if (graphDoc.GraphDocType == GraphDocType.Topographic)
        {
          ((CPGraphDocCoordinates)graphDoc).ImportStakeout(stakeout);
        }
        else if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          CreateDrawing(draggingGraphDoc, stakeout, graphDoc, null);
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.VerticalAlignment)
      {
        CPVAlignment vAlignment = (CPVAlignment)tagDragging.DocInfo.MainObject;
        if (vAlignment == null)
        {
          CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)draggingGraphDoc;
          vAlignment = graphDocRoad.GetVAlignment(tagDragging.DocInfo.Guid);
        }

        if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          CreateDrawing(draggingGraphDoc, vAlignment, graphDoc, null);
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.Sections)
      {
        CPSections sections = tagDragging.DocInfo.MainObject as CPSections;
        if (sections == null)
        {
          CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)draggingGraphDoc;
          sections = graphDocRoad.GetSections(tagDragging.DocInfo.Guid);
        }

        if (graphDoc.GraphDocType == GraphDocType.Topographic)
        {
          CPGraphDocTopographic graphDocTopo = (CPGraphDocTopographic)graphDoc;
          graphDocTopo.Changed = true;
          // Adds the points computed by the profile dialog earlier in this method. Names,
          // descriptions and points are parallel lists indexed together.
          for (int i = 0; i < createTinData.Points.Count; i++)
          {
            CPCoordinate auxKpoint = new CPCoordinate(createTinData.Names[i], createTinData.Descriptions[i], createTinData.Points[i]);
            graphDocTopo.CoordinatePoints.Add(auxKpoint);
          }
        }
        else if (graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          // A drop on a DTM node always builds a DTM, whatever the menu left in
          // loadSectionsPoints.
          if (destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.DTM)
          {
            loadSectionsPoints = LoadSectionsOption.DTM;
          }

          if (loadSectionsPoints == LoadSectionsOption.Drawing || loadSectionsPoints == LoadSectionsOption.HorizontalAlignment)
          {
            CreateDrawing(draggingGraphDoc, sections, graphDoc, loadSectionsPoints);
          }
          else
          {
            // Points and DTM go through the profile dialog first, and cancelling it ends the drop.
            // For a drop on a DTM node, the result is merged into that DTM by name.
            DlgProfileGroup dlg = new DlgProfileGroup(sections, sections.Stakeout.GetStakes(), graphDoc, null);
            if (loadSectionsPoints == LoadSectionsOption.DTM)
            {
              dlg.CalculateToDTM = true;
            }

            if (dlg.ShowDialog() != DialogResult.OK)
            {
              return;
            }

            graphDoc.Changed = true;
            if (loadSectionsPoints == LoadSectionsOption.DTM)
            {
              if (destinationNode.Tag is TreeViewNodeTag && ((TreeViewNodeTag)destinationNode.Tag).TagType == TreeViewTagType.DTM)
              {
                dlg.SectionToDTMData.MergeExisting = true;
                dlg.SectionToDTMData.DTMToMergeName = tagDestination.DocInfo.Name;
              }

              CreateDrawing(draggingGraphDoc, sections, graphDoc, dlg.SectionToDTMData);
            }
            else if (loadSectionsPoints == LoadSectionsOption.Points)
            {
              CreateDrawing(draggingGraphDoc, sections, graphDoc, true);
            }
          }
        }
        else if (graphDoc.GraphDocType == GraphDocType.Roads)
        {
          CPSections sectionsSource = sections;
          CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)graphDoc;
          CPSections sectionsDest = graphDocRoad.GetSections(tagDestination.DocInfo.Guid);

          // Despite the names, stakesDest holds the dragged sections' stakes, and stakesProgList
          // holds the chainages already present in the destination.
          CPStakeCollection stakesDest = sectionsSource.VAlignment.Stakeout.GetStakes();
          List<double?> stakesProgList = new List<double?>();
          foreach (CPStake s in sectionsDest.Stakeout.GetStakes())
          {
            stakesProgList.Add(s.Progressive);
          }

          foreach (CPStake stakeDest in stakesDest)
          {
            // A source stake is used only when both chainages are known and it lies before the
            // destination's last chainage. Example: destination 0, 20, 40, 60 with source 10, 20,
            // 80 inserts 10, merges 20 and ignores 80.
            if (stakeDest.Progressive < stakesProgList[stakesProgList.Count - 1] && stakeDest.Progressive != null && stakesProgList[stakesProgList.Count - 1] != null)
            {
              if (!stakesProgList.Contains(stakeDest.Progressive))
              {
                // Stake types already in the destination stakeout are reused. Missing ones are
                // added to it with the source type and Guid.
                CPStakeTypeCollection stakeTypes = new CPStakeTypeCollection();
                foreach (CPStakeType stakeType in stakeDest.StakeTypes)
                {
                  CPStakeTypeCollection itemStakeType = sectionsDest.Stakeout.FindStakeType(stakeType.StakeType);
                  if (itemStakeType.Count == 0)
                  {
                    sectionsDest.Stakeout.AddStakeType(stakeType.StakeType, stakeType.Guid);
                    stakeTypes.Add(new CPStakeType(stakeType.StakeType, stakeType.Guid));
                  }
                  else
                  {
                    stakeTypes.AddRange(itemStakeType);
                  }
                }

                CPStake sourceStake = new CPStake(stakeDest.Position, stakeDest.Azimuth, (double)stakeDest.Progressive, null, stakeDest.Name, stakeDest.Description);
                sourceStake.StakeTypes.AddRange(stakeTypes);
                foreach (CPSectionProfile profile in stakeDest.ProfileCollection.Profiles)
                {
                  // Each profile is matched to destination profile info by type (natural terrain
                  // or project), geological category, measurement or generic name. Missing info is
                  // created and its Guid is given to the copied profile. Points are copied with
                  // the copy constructor.
                  switch (profile.ProfileType)
                  {
                    case ProfileType.NaturalTerrain:
                    case ProfileType.Project:
                      Guid guidInfo = sectionsDest.GetProfileGuid(profile.ProfileType);
                      if (guidInfo == Guid.Empty)
                      {
                        CPSectionProfileInfo infoDest = new CPSectionProfileInfo(profile.ProfileType, profile.Name, string.Empty);
                        sectionsDest.AddInfo(infoDest);
                        guidInfo = infoDest.Guid;
                      }

                      CPSectionProfile profileEqual = sourceStake.ProfileCollection.GetProfile(profile.ProfileType);
                      if (profileEqual == null)
                      {
                        profileEqual = new CPSectionProfile(profile.ProfileType);
                        profileEqual.Guid = guidInfo;
                        sourceStake.ProfileCollection.AddProfile(profileEqual);
                      }

                      foreach (CPSectionProfilePoint profilePoint in profile.Points)
                      {
                        profileEqual.Points.Add(new CPSectionProfilePoint(profilePoint));
                      }

                      break;

                    case ProfileType.GeologicalLevel:
                      guidInfo = sectionsDest.GetGeologicalProfileGuid(profile.Category);
                      if (guidInfo == Guid.Empty)
                      {
                        CPSectionProfileInfo infoDest = new CPSectionProfileInfo(profile.Category, profile.Name, string.Empty);
                        sectionsDest.AddInfo(infoDest);
                        guidInfo = infoDest.Guid;
                      }

                      profileEqual = sourceStake.ProfileCollection.GetGeologicalProfile(profile.Category);
                      if (profileEqual == null)
                      {
                        profileEqual = new CPSectionProfile(guidInfo, profile.ProfileType, profile.Name, profile.Measurement, profile.Category);
                        sourceStake.ProfileCollection.AddProfile(profileEqual);
                      }

                      foreach (CPSectionProfilePoint profilePoint in profile.Points)
                      {
                        profileEqual.Points.Add(new CPSectionProfilePoint(profilePoint));
                      }

                      break;

                    case ProfileType.Measurement:
                      guidInfo = sectionsDest.GetMeasurementProfileGuid(profile.Measurement);
                      if (guidInfo == Guid.Empty)
                      {
                        CPSectionProfileInfo infoDest = new CPSectionProfileInfo(DateTime.Today, profile.Measurement, profile.Name, string.Empty);
                        sectionsDest.AddInfo(infoDest);
                        guidInfo = infoDest.Guid;
                      }

                      profileEqual = sourceStake.ProfileCollection.GetMeasurementProfile(profile.Measurement);
                      if (profileEqual == null)
                      {
                        profileEqual = new CPSectionProfile(guidInfo, profile.ProfileType, profile.Name, profile.Measurement, profile.Category);
                        sourceStake.ProfileCollection.AddProfile(profileEqual);
                      }

                      foreach (CPSectionProfilePoint profilePoint in profile.Points)
                      {
                        profileEqual.Points.Add(new CPSectionProfilePoint(profilePoint));
                      }

                      break;

                    case ProfileType.Generic:
                      guidInfo = sectionsDest.GetGenericProfileGuid(profile.Name);
                      if (guidInfo == Guid.Empty)
                      {
                        CPSectionProfileInfo infoDest = new CPSectionProfileInfo(profile.ProfileType, profile.Name, string.Empty);
                        sectionsDest.AddInfo(infoDest);
                        guidInfo = infoDest.Guid;
                      }

                      profileEqual = sourceStake.ProfileCollection.GetGenericProfile(profile.Name);
                      if (profileEqual == null)
                      {
                        profileEqual = new CPSectionProfile(guidInfo, profile.ProfileType, profile.Name, profile.Measurement, profile.Category);
                        sourceStake.ProfileCollection.AddProfile(profileEqual);
                      }

                      foreach (CPSectionProfilePoint profilePoint in profile.Points)
                      {
                        profileEqual.Points.Add(new CPSectionProfilePoint(profilePoint));
                      }

                      break;
                  }
                }

                // The new stake is inserted into the destination stakeout, but stakesProgList is
                // not updated.
                sectionsDest.Stakeout.InsertStake(sourceStake);
              }
              else
              {
                CPStakeCollection stakesDestination = sectionsDest.Stakeout.GetStakes();

                // The chainage list is rebuilt at this point so its positions line up with the
                // current stake list, which may have grown through earlier inserts.
                List<double?> stakesProgListAux = new List<double?>();
                foreach (CPStake aux in sectionsDest.Stakeout.GetStakes())
                {
                  stakesProgListAux.Add(aux.Progressive);
                }

                int index = stakesProgListAux.IndexOf(stakeDest.Progressive);
                if (index >= 0)
                {
                  foreach (CPSectionProfile profile in stakeDest.ProfileCollection.Profiles)
                  {
                    switch (profile.ProfileType)
                    {
                      case ProfileType.NaturalTerrain:
                      case ProfileType.Project:
                        // When a matching profile already exists, the source point objects
                        // themselves are appended and the profile is re-sorted. When it is
                        // missing, it is created as in the insert path and filled with copies.
                        if (stakesDestination[index].ProfileCollection.Profiles.Exists(x => x.ProfileType == profile.ProfileType))
                        {
                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.Profiles.Find(x => x.ProfileType == profile.ProfileType);
                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(profilePoint);
                          }

                          profileDest.SortPoints();
                        }
                        else
                        {
                          Guid guidInfo = sectionsDest.GetProfileGuid(profile.ProfileType);
                          if (guidInfo == Guid.Empty)
                          {
                            CPSectionProfileInfo infoDest = new CPSectionProfileInfo(profile.ProfileType, profile.Name, string.Empty);
                            sectionsDest.AddInfo(infoDest);
                            guidInfo = infoDest.Guid;
                          }

                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.GetProfile(profile.ProfileType);
                          if (profileDest == null)
                          {
                            profileDest = new CPSectionProfile(profile.ProfileType);
                            profileDest.Guid = guidInfo;
                            stakesDestination[index].ProfileCollection.AddProfile(profileDest);
                          }

                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(new CPSectionProfilePoint(profilePoint));
                          }
                        }

                        break;

                      case ProfileType.GeologicalLevel:
                        if (stakesDestination[index].ProfileCollection.Profiles.Exists(x => x.ProfileType == profile.ProfileType && x.Category == profile.Category))
                        {
                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.Profiles.Find(x => x.ProfileType == profile.ProfileType && x.Category == profile.Category);
                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(profilePoint);
                          }

                          profileDest.SortPoints();
                        }
                        else
                        {
                          Guid guidInfo = sectionsDest.GetGeologicalProfileGuid(profile.Category);
                          if (guidInfo == Guid.Empty)
                          {
                            CPSectionProfileInfo infoDest = new CPSectionProfileInfo(profile.Category, profile.Name, string.Empty);
                            sectionsDest.AddInfo(infoDest);
                            guidInfo = infoDest.Guid;
                          }

                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.GetGeologicalProfile(profile.Category);
                          if (profileDest == null)
                          {
                            profileDest = new CPSectionProfile(guidInfo, profile.ProfileType, profile.Name, profile.Measurement, profile.Category);
                            stakesDestination[index].ProfileCollection.AddProfile(profileDest);
                          }

                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(new CPSectionProfilePoint(profilePoint));
                          }
                        }

                        break;

                      case ProfileType.Measurement:
                        if (stakesDestination[index].ProfileCollection.Profiles.Exists(x => x.ProfileType == profile.ProfileType && x.Measurement == profile.Measurement))
                        {
                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.Profiles.Find(x => x.ProfileType == profile.ProfileType && x.Measurement == profile.Measurement);
                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(profilePoint);
                          }

                          profileDest.SortPoints();
                        }
                        else
                        {
                          Guid guidInfo = sectionsDest.GetMeasurementProfileGuid(profile.Measurement);
                          if (guidInfo == Guid.Empty)
                          {
                            CPSectionProfileInfo infoDest = new CPSectionProfileInfo(DateTime.Today, profile.Measurement, profile.Name, string.Empty);
                            sectionsDest.AddInfo(infoDest);
                            guidInfo = infoDest.Guid;
                          }

                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.GetMeasurementProfile(profile.Measurement);
                          if (profileDest == null)
                          {
                            profileDest = new CPSectionProfile(guidInfo, profile.ProfileType, profile.Name, profile.Measurement, profile.Category);
                            stakesDestination[index].ProfileCollection.AddProfile(profileDest);
                          }

                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(new CPSectionProfilePoint(profilePoint));
                          }
                        }

                        break;

                      case ProfileType.Generic:
                        if (stakesDestination[index].ProfileCollection.Profiles.Exists(x => x.ProfileType == profile.ProfileType && x.Name == profile.Name))
                        {
                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.Profiles.Find(x => x.ProfileType == profile.ProfileType && x.Name == profile.Name);
                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(profilePoint);
                          }

                          profileDest.SortPoints();
                        }
                        else
                        {
                          Guid guidInfo = sectionsDest.GetGenericProfileGuid(profile.Name);
                          if (guidInfo == Guid.Empty)
                          {
                            CPSectionProfileInfo infoDest = new CPSectionProfileInfo(profile.ProfileType, profile.Name, string.Empty);
                            sectionsDest.AddInfo(infoDest);
                            guidInfo = infoDest.Guid;
                          }

                          CPSectionProfile profileDest = stakesDestination[index].ProfileCollection.GetGenericProfile(profile.Name);
                          if (profileDest == null)
                          {
                            profileDest = new CPSectionProfile(guidInfo, profile.ProfileType, profile.Name, profile.Measurement, profile.Category);
                            stakesDestination[index].ProfileCollection.AddProfile(profileDest);
                          }

                          foreach (CPSectionProfilePoint profilePoint in profile.Points)
                          {
                            profileDest.Points.Add(new CPSectionProfilePoint(profilePoint));
                          }
                        }

                        break;
                    }
                  }
                }
              }
            }
          }

          // The stakes grid and the profile-type list are refreshed through the owner, since new
          // stakes, types or profile info may have been added.
          if (RefreshStakesGrid != null)
          {
            RefreshStakesGrid(graphDoc);
          }

          if (ReloadProfileTypes != null)
          {
            ReloadProfileTypes(graphDoc);
          }

          graphDoc.Changed = true;
        }
      }
      else if (tagDragging.TagType == TreeViewTagType.DTM || tagDragging.TagType == TreeViewTagType.Drawing)
      {
        if (graphDoc.GraphDocType == GraphDocType.Roads || graphDoc.GraphDocType == GraphDocType.Earthworks)
        {
          // For a dragged DTM the link is made from the node of its drawing, and that node's
          // Filter goes to CreateGraphDocLink.
          TreeNode linkSourceNode = draggingNode;
          LinkDrawingToRoadEventArgs linkArgs = null;
          if (tagDragging.TagType == TreeViewTagType.Drawing)
          {
            linkArgs = new LinkDrawingToRoadEventArgs(draggingGraphDoc, null);
          }
          else
          {
            CPDTM dtm = (CPDTM)tagDragging.DocInfo.MainObject;
            linkArgs = new LinkDrawingToRoadEventArgs(draggingGraphDoc, dtm);
            linkSourceNode = FindNode(draggingGraphDoc.Guid);
          }

          // The owner's handler may cancel or supply the document to link. With no document
          // supplied, nothing is linked.
          LinkDrawingToRoad(this, linkArgs);
          if (linkArgs.Cancel || linkArgs.PointCloudDoc == null)
          {
            return;
          }

          draggingGraphDoc = linkArgs.PointCloudDoc;
          // A link node is added under the destination only when the graph document accepts the
          // link.
          if (graphDoc.CreateGraphDocLink(draggingGraphDoc, (linkSourceNode.Tag as TreeViewNodeTag).Filter))
          {
            CPDocumentInfo linkDocInfo = draggingGraphDoc.GetDocumentInfo();
            AddLinkNode(linkDocInfo, destinationNode);
          }
        }
        else if (draggingGraphDoc.GraphDocType == GraphDocType.Standalone && graphDoc.GraphDocType == GraphDocType.Standalone)
        {
          string strMessage = null;
          CPDTM sourceDtm = null;
          CPDTM destinationDtm = null;

          tagDragging = (TreeViewNodeTag)draggingNode.Tag;
          if (tagDragging.TagType == TreeViewTagType.DTM && tagDragging.HasMainObject())
          {
            sourceDtm = tagDragging.DocInfo.MainObject as CPDTM;
          }

          if (tagDestination.TagType == TreeViewTagType.DTM && tagDestination.HasMainObject())
          {
            destinationDtm = tagDestination.DocInfo.MainObject as CPDTM;
          }

          if (destinationDtm != null && sourceDtm != null)
          {
            // Volumes between two standalone DTMs are computed only when their IDs differ. A
            // failure is shown with the returned message.
            if (destinationDtm.ID != sourceDtm.ID)
            {
              VolumeCmd volumeCmd = new VolumeCmd(VolumeCmd.VolumeType.Dtm_X_Dtm);
              if (!volumeCmd.CalculateVolumesForCPDTM(sourceDtm, destinationDtm, ref strMessage))
              {
                CPUserMessage.ShowError(string.Format("{0}: {1}", DTMStrings.CalculateVolumeError, strMessage), string.Empty, null, MessageBoxButtons.OK);
              }
            }
          }
        }
      }

      // A destination already loaded is expanded, selected and refreshed. Otherwise, for example a
      // document just created from a title, the owner is asked to save it first, and that happens
      // only if SaveDocument has a handler.
      if (tagDestination.DocInfo != null && tagDestination.DocInfo.MainObject != null)
      {
        destinationNode.Expand();
        SelectedNode = destinationNode;
        OnRefreshView(graphDoc, true);
      }
      else
      {
        if (SaveDocument != null)
        {
          SelectedNode = destinationNode;
          SaveDocument(this, new TreeViewProjectEventArgs(destinationNode, graphDoc));
          OnRefreshView(graphDoc, true);
        }
      }
    }

    private void AddLinkNode(CPDocumentInfo docInfo, TreeNode nodeDest)
    {
      // The link text also becomes the node Name through the private AddNode, so IndexOfKey
      // detects a link to the same document under this node. A duplicate triggers a warning
      // instead.
      string text = GlobalStrings.String6 + ": " + docInfo.Name;
      if (nodeDest.Nodes.IndexOfKey(text) == -1)
      {
        TreeViewNodeTag tag = new TreeViewNodeTag(TreeViewTagType.GraphDocLink);
        tag.DocInfo = docInfo;
        AddNode(nodeDest, text, IconIndex.Link, normalFont, Color.Black, tag);
      }
      else
      {
        CPUserMessage.ShowWarning(text + " " + GlobalStrings.String5, string.Empty, null, MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Gets the graph document from node given his tag.
    /// </summary>
    /// <param name="elementNode">The node whose tag contains the document information</param>
    /// <param name="openDocWindow">Define if it needs to open the graph document in a new window or not</param>
    public CPGraphDoc GetGraphDocFromNode(TreeNode elementNode, bool openDocWindow = false)
    {
      // Titles create a new document through NewItem. Unloaded nodes are loaded through
      // LoadDocument, or opened in a window through OpenItem when openDocWindow is true. Loaded
      // nodes resolve to their owning document.
      TreeViewNodeTag tag = (TreeViewNodeTag)elementNode.Tag;

      if (tag.IsTitle())
      {
        return CreateNewDocument(elementNode);
      }

      if (!tag.HasMainObject())
      {
        if (!openDocWindow)
        {
          return OpenDocument(elementNode);
        }

        if (OpenItem != null)
        {
          OpenItem(this, new TreeViewProjectEventArgs(elementNode));
          CPGraphDoc graphDocOpened = null;
          try
          {
            // When the node's own object cannot be cast to a graph document, the owning document
            // node is found by Guid and its object is used instead.
            graphDocOpened = (CPGraphDoc)((TreeViewNodeTag)elementNode.Tag).DocInfo.MainObject;
          }
          catch
          {
            TreeNode nodeGraphDoc = this.GetGraphDocNode(this.FindNode(tag.DocInfo.Guid));
            graphDocOpened = (CPGraphDoc)((TreeViewNodeTag)nodeGraphDoc.Tag).DocInfo.MainObject;
          }

          return graphDocOpened;
        }
      }
      else
      {
        switch (tag.TagType)
        {
          case TreeViewTagType.GraphDocLink:
            // A link node resolves to the document it sits under, not the linked one. Without a
            // parent it falls through to null.
            TreeNode nodeParent = elementNode.Parent;
            if (nodeParent != null)
            {
              return (CPGraphDoc)((TreeViewNodeTag)nodeParent.Tag).DocInfo.MainObject;
            }

            break;

          default:
            // Any other loaded node maps to the graph document of the nearest ancestor marked as
            // main document.
            TreeNode node = this.GetGraphDocNode(this.FindNode(tag.DocInfo.Guid));
            return (CPGraphDoc)((TreeViewNodeTag)node.Tag).DocInfo.MainObject;
        }
      }

      return null;
    }

    /// <summary>
    /// Check if the treeview selected node with Traverse type is UTM or not
    /// </summary>
    private bool CheckTraverseType(TreeNode draggingNode)
    {
      // The node may be the drag clone, so when the traverse is not loaded the real node is found
      // by Guid and its fieldbook is loaded through LoadDocument to read the traverse.
      TreeViewNodeTag nodeTag = draggingNode.Tag as TreeViewNodeTag;

      CPSurveyTraverse traverse = (CPSurveyTraverse)nodeTag.DocInfo.MainObject;
      if (traverse == null)
      {
        draggingNode = FindNode(nodeTag.DocInfo.Guid);
        CPGraphDocSurveyFieldBook graphDocFieldbook = (CPGraphDocSurveyFieldBook)GetGraphDocFromNode(draggingNode);
        traverse = graphDocFieldbook.Traverses.Get(nodeTag.DocInfo.Guid);
      }

      return traverse.IsUTM;
    }

    /// <summary>
    /// Check if the treeview selected node with RadialShots type is UTM or not
    /// </summary>
    private bool CheckRadiaShotsType(TreeNode draggingNode)
    {
      // Same resolution as CheckTraverseType, applied to radial shots.
      TreeViewNodeTag nodeTag = draggingNode.Tag as TreeViewNodeTag;

      CPSurveyRadialShots radShots = (CPSurveyRadialShots)nodeTag.DocInfo.MainObject;
      if (radShots == null)
      {
        draggingNode = FindNode(nodeTag.DocInfo.Guid);
        CPGraphDocSurveyFieldBook graphDocFieldbook = (CPGraphDocSurveyFieldBook)GetGraphDocFromNode(draggingNode);
        radShots = graphDocFieldbook.RadialShots.Get(nodeTag.DocInfo.Guid);
      }

      return radShots.IsUTM;
    }

    /// <summary>
    /// Check if the coordinates documents has points without z value
    /// </summary>
    /// <param name="graphDoc">Coordinates graphDoc to check</param>
    /// <returns>Result</returns>
    private DialogResult CheckCoordinatesWithNoQuota(CPGraphDocCoordinates graphDoc)
    {
      // Returns None when every point has a valid Z. Otherwise the user's Yes, No or Cancel is
      // returned, with No turned into Cancel when every point is invalid, since nothing would
      // remain. Example: 5 of 5 invalid and No gives Cancel.
      DialogResult result = DialogResult.None;

      List<CPCoordinate> PointsWithoutZ = graphDoc.CoordinatePoints.GetPointsWithInvalidQuota();
      if (PointsWithoutZ.Count > 0)
      {
        result = CPUserMessage.ShowQuestionCancel(CPTG3DStrings.Invalid3DPointsWarning);

        if (PointsWithoutZ.Count == graphDoc.CoordinatePoints.Count && result == DialogResult.No)
        {
          result = DialogResult.Cancel;
        }
      }

      return result;
    }

    /// <summary>
    /// Create a new document with the object specify from the parentNode.
    /// </summary>
    /// <param name="elementNode">Tag</param>
    private CPGraphDoc CreateNewDocument(TreeNode elementNode)
    {
      CPGraphDoc graphDoc = null;
      try
      {
        // The NewItem handler is expected to create the document and select its node, because the
        // result is read from SelectedNode. Any exception, including a missing handler, yields
        // null.
        NewItem(this, new TreeViewProjectEventArgs(elementNode));
        graphDoc = (CPGraphDoc)((TreeViewNodeTag)SelectedNode.Tag).DocInfo.MainObject;
      }
      catch (Exception)
      {
        return null;
      }

      return graphDoc;
    }

    /// <summary>
    /// Open the document from the parentNode specify.
    /// </summary>
    /// <param name="elementTag">TreeViewNodeTag</param>
    private CPGraphDoc OpenDocument(TreeNode elementTag)
    {
      if (LoadDocument != null)
      {
        // The owner loads the document of the node's owning graph-document node and returns it in
        // the event arguments. Without a LoadDocument handler the result is null.
        TreeNode node = GetGraphDocNode(elementTag);
        TreeViewProjectEventArgs eventArgs = new TreeViewProjectEventArgs(node);
        LoadDocument(this, eventArgs);

        return eventArgs.GraphDoc;
      }

      return null;
    }

    /// <summary>
    /// Get all subNodes of a tree and his sons.
    /// </summary>
    /// <param name="nodes">Node Collection</param>
    public List<TreeNode> GetLinkNodes(TreeNodeCollection nodes)
    {
      // Collects link nodes at every depth in pre-order. Nodes without a tag are not checked but
      // their children still are.
      List<TreeNode> subNodes = new List<TreeNode>();
      foreach (TreeNode node in nodes)
      {
        if (node.Tag != null && ((TreeViewNodeTag)node.Tag).TagType == TreeViewTagType.GraphDocLink)
        {
          subNodes.Add(node);
        }

        subNodes.AddRange(GetLinkNodes(node.Nodes));
      }

      return subNodes;
    }

    /// <summary>
    /// Commands of menu
    /// </summary>
    private void commandLoadSectionPoints_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      // Each menu handler records the user's choice and resumes the drop saved when the menu was
      // shown, with fromDragAndDrop false so no menu is shown again.
      loadSectionsPoints = LoadSectionsOption.Points;

      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandLoadSectionDrawing_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      loadSectionsPoints = LoadSectionsOption.Drawing;
      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandLoadHorizontalAlignment_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      loadSectionsPoints = LoadSectionsOption.HorizontalAlignment;
      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandCreateDTM_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      loadSectionsPoints = LoadSectionsOption.DTM;
      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandJoin_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      loadTableOption = LoadTableOptions.Join;
      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandMerge_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      loadTableOption = LoadTableOptions.Merge;

      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandRadialShotsDescription_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      radialShotsToSectionsOption = RadialShotsToSectionsOptions.RadialShotsDescription;

      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }

    private void commandOccupiedStation_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
    {
      radialShotsToSectionsOption = RadialShotsToSectionsOptions.OccupiedStation;
      PerformDragDrop(draggingNodeBackup, destinationNodeBackup, false);
    }
    #endregion

    #region Enums

    /// <summary>
    /// Icons of TreeView nodes
    /// </summary>
    private enum IconIndex
    {
      /// <summary>
      /// These values are positions in the image list filled by the constructor, so they must
      /// follow the order of its Add calls.
      /// </summary>
      Project = 0,
      Surveying = 1,
      Fieldbooks = 2,
      Traverses = 3,
      RadialShots = 4,
      Coordinates = 5,
      Roads = 6,
      Stakeouts = 7,
      Verticals = 8,
      Sections = 9,
      Volumes = 10,
      PointClouds = 11,
      Drawings = 12,
      Link = 13,
      Topographic = 14,
      UTM = 15,
      Cartesian = 16,
      Geodetic = 17,
      Earthworks = 18,
      DTM = 19,
      Leveling = 20
    }


    /// <summary>
    /// How dropped sections are loaded into a drawing: as points, as a drawing, as a horizontal
    /// alignment, or as a DTM.
    /// </summary>
    public enum LoadSectionsOption
    {
      Points = 0,
      Drawing = 1,
      HorizontalAlignment = 2,
      DTM = 3
    }

    /// <summary>
    /// Join adds the dragged points to the target table. Merge only updates Z on points whose names
    /// already exist there.
    /// </summary>
    public enum LoadTableOptions
    {
      Join = 0,
      Merge = 1
    }

    /// <summary>
    /// Selects how radial shots are matched to stakes: by the text after '#' in the shot
    /// description, or by the name of the occupied station.
    /// </summary>
    public enum RadialShotsToSectionsOptions
    {
      RadialShotsDescription = 0,
      OccupiedStation = 1
    }
    #endregion

    #region Imports

    /// <summary>
    /// SendMessage
    /// </summary>
    /// <param name="hWnd">Window identifier</param>
    /// <param name="msg">Message</param>
    /// <param name="wParam">Windows Message parameter</param>
    /// <param name="lParam">Windows Message parameter</param>
    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    #endregion
  }
}
