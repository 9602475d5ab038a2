/*
 * Shows one open document as a docked layout: a left control panel for the editing controls and a
 * tabbed group with a plan view and a profile view. The constructor only stores the document,
 * filter and point of view. The Load handler builds the first graph view, and the host then calls
 * one Create...Controls method to build the editor, dock it, mark the document opened and refresh.
 * Graph view events update whichever editor is first in the control panel, then are raised again
 * to the host, while editor events select or delete objects in the views. All editors share one
 * undo manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Janus.Windows.UI;
using Janus.Windows.UI.Dock;

using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.Coordinates;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Dialogs.Sections;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.topoGRAPH.Dialogs.Surveying.Leveling;
using Bentley.topoGRAPH.Dialogs.UndoRedo;

using SysaNix;

using CPControls;
using CPControls.UndoRedo;

using CPEngineControl;

using TortaTix;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;

using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Structure;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.Layer;


namespace Bentley.topoGRAPH.EngineViewer
{
    public partial class CPDocView : UserControl
    {
        #region Properties

        /// <summary>
        /// These events are raised by the private On... helpers, in most cases after this control
        /// has already updated its own editor, so a host handler sees the grid and model already
        /// changed.
        /// </summary>
        public event OpenItemWindowEventHandler OpenItemWindow;
        public event ObjectCreationEndedEventHandler EndObjectCreation;
        public event ObjectSelectedEventHandler ObjectSelected;
        public event ObjectCreatedEventHandler ObjectCreated;
        public event ObjectMovedEventHandler ObjectMoved;
        public event ObjectRemovedEventHandler ObjectRemoved;
        public event ObjectRotatedEventHandler ObjectRotated;
        public event VerticalStudyCreatedEventHandler VerticalStudyCreated;
        /// <summary>
        /// Raised with the editor's original sender and arguments when a field book or stakes
        /// editor asks for an existing document.
        /// </summary>
        public event GetExistingDocEventHandler GetExistingDoc;
        public event DocumentCreatedEventHandler DocumentCreated;
        /// <summary>
        /// Shared by every graph view and editor built here. The Create...Controls methods cast it
        /// to one document subtype each, so the document passed to the constructor must match the
        /// method the host later calls.
        /// </summary>
        public CPGraphDoc GraphDoc { get; set; }
        /// <summary>
        /// Null from construction until GetDocViewStructure builds a fresh snapshot, which then
        /// replaces it on each call.
        /// </summary>
        CPDocViewStructure DocViewStructure { get; set; }
        /// <summary>
        /// Stays null until CreateGraphView builds a view for a filter that is not vertical
        /// alignment, section or stakeout. Methods that focus, select on or reset the mouse
        /// operation of this view require it to exist.
        /// </summary>
        public CPGraphView GraphViewPlan { get; set; }
        /// <summary>
        /// Set only by CreateGraphView for vertical alignment, section and stakeout filters; the
        /// profile-side handlers require it.
        /// </summary>
        public CPGraphView GraphViewProfile { get; set; }
        /// <summary>
        /// When false, Load skips building a view for the start filter, so the caller must create
        /// any view it needs through CreateGraphView.
        /// </summary>
        private bool createGraphView;
        /// <summary>
        /// Kept from construction only so Load can pass it to CreateGraphView.
        /// </summary>
        private CPEngineControl.CPPointOfView initialPointOfView;
        /// <summary>
        /// Passed to every CPGraphView this control creates, so plan and profile views share one
        /// engine type.
        /// </summary>
        private CPEngineControl.CPEngineType engineType;

        /// <summary>
        /// Exposes the left docked panel that FirstPanel fills; GetDocViewStructure stores this
        /// panel in the structure it returns.
        /// </summary>
        public UIPanel ControlPanel => panelControl;

        /// <summary>
        /// The editor that graph events are routed to. Every handler below picks its action from
        /// this object's runtime type.
        /// </summary>
        public Control Control
        {
            get
            {
                // Returns null before FirstPanel has added an editor. Editors added by InsertPanel
                // or AddPanel live in their own containers and are never returned here.
                if (this.panelControlContainer.Controls.Count == 0)
                    return null;
                return this.panelControlContainer.Controls[0];
            }
        }

        /// <summary>
        /// Holds the object type filter and main object given at construction; Load, MainObject and
        /// GetDocViewStructure read it.
        /// </summary>
        private CPObjectFilter Filter { get; set; }

        private CPEngineControl.CPPointOfView InitialPointOfView { get { return this.initialPointOfView; } set { this.initialPointOfView = value; } }

        /// <summary>
        /// Load reads this to decide whether to enable drag and drop, so Filter must be set before
        /// the control loads.
        /// </summary>
        public CPObject MainObject
        {
            get { return Filter.MainObject; }
        }

        /// <summary>
        /// Created by InsertPanel and reused by AddPanel, so a third or later editor can only be
        /// added after a second one has formed the group; InsertControls keeps that order.
        /// </summary>
        private UIPanelGroup controlGroupPanel;

        /// <summary>
        /// Each Create...Controls method appends the grids of the editor it builds, in creation
        /// order.
        /// </summary>
        public List<CPGridEX> Grids { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Shared by every editor hosted here: they push entries through the push handlers, and the
        /// undo and redo handlers read HasUndo and HasRedo from it to set the editor's buttons.
        /// </summary>
        public CPUndoManager UndoManager { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Creates an instance of the control
        /// </summary>
        private CPDocView()
        {
            // Must run first, because it creates panelManager and the panels that the settings
            // below and the public constructor rely on.
            this.InitializeComponent();

            // Initialize undo manager
            UndoManager = new CPUndoManager();

            // Set panels not draggable
            this.panelManager.AllowPanelDrag = false;
            // With drag and drop of panels switched off, users cannot rearrange the docked layout
            // that FirstPanel and InsertPanel build.
            this.panelManager.AllowPanelDrop = false;
        }

        /// <summary>
        /// Creates an instance of the control
        /// </summary>
        public CPDocView(CPEngineControl.CPEngineType engType, CPGraphDoc doc, CPObjectFilter filter, CPEngineControl.CPPointOfView pointOfView, string caption, 
            bool createGraphView = true) 
            : this()
        {
            // Fills the host container so the dock manager can spread the control panel and the
            // views over the whole area.
            this.Dock = DockStyle.Fill;

            #region Create class' variables

            // The private constructor has already run through the this() chain, so all designer
            // panels exist before any field is stored.
            this.GraphDoc = doc;
            this.engineType = engType;
            this.Caption = caption;

            // Avoid engine creation
            this.GraphViewPlan = null;
            // Both views start null; they are built later, in Load or by CreateGraphView, into
            // panels that Load first hides.
            this.GraphViewProfile = null;
            this.DocViewStructure = null;

            // Store values for engine creation after load
            this.Filter = filter;
            // Views are not built in the constructor; Load uses the filter and point of view once
            // the control is loaded.
            this.InitialPointOfView = pointOfView;
            this.createGraphView = createGraphView;
            // Each instance gets its own list, so grids from different document views are never
            // mixed.
            this.Grids = new List<CPGridEX>();

            // Initialize undo manager
            this.UndoManager = new CPUndoManager();

            #endregion Create class' variables
        }

        #endregion Constructors

        #region Windows Form Designer generated code

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on an explicit Dispose are the designer components released; during
            // finalization the base call alone runs, following the standard dispose pattern.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(CPDocView));
            this.panelManager = new global::Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.panelControl = new global::Janus.Windows.UI.Dock.UIPanel();
            this.panelControlContainer = new global::Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.panelViews = new global::Janus.Windows.UI.Dock.UIPanelGroup();
            this.panelPlan = new global::Janus.Windows.UI.Dock.UIPanel();
            this.panelPlanContainer = new global::Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.panelProfile = new global::Janus.Windows.UI.Dock.UIPanel();
            this.panelProfileContainer = new global::Janus.Windows.UI.Dock.UIPanelInnerContainer();
            ((global::System.ComponentModel.ISupportInitialize)(this.panelManager)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.panelViews)).BeginInit();
            this.panelViews.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.panelPlan)).BeginInit();
            this.panelPlan.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.panelProfile)).BeginInit();
            this.panelProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelManager
            // 
            this.panelManager.ContainerControl = this;
            this.panelManager.OfficeColorScheme = global::Janus.Windows.UI.OfficeColorScheme.Custom;
            this.panelManager.VisualStyle = global::Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // _UIPanelManager_Container_0
            // 
            this.panelControl.Id = new global::System.Guid("2c073f2d-5165-46d2-8842-90f0e17893c5");
            this.panelManager.Panels.Add(this.panelControl);
            // 
            // panelManager_Container_0
            // 
            this.panelViews.Id = new global::System.Guid("123d4ad3-0ed8-4b06-856a-295b2cd7d627");
            this.panelViews.StaticGroup = true;
            // 
            // panelPlan
            // 
            this.panelPlan.Id = new global::System.Guid("a43c84c6-a548-4f3d-84ff-a5253c832a12");
            this.panelViews.Panels.Add(this.panelPlan);
            // 
            // panelProfile
            // 
            this.panelProfile.Id = new global::System.Guid("4449c727-53ca-4c09-87cf-e65d4ca51ba1");
            this.panelViews.Panels.Add(this.panelProfile);
            this.panelManager.Panels.Add(this.panelViews);
            this.panelManager.BeginPanelInfo();
            this.panelManager.AddDockPanelInfo(new System.Guid("2c073f2d-5165-46d2-8842-90f0e17893c5"), global::Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(200, 688), true);
            this.panelManager.AddDockPanelInfo(new System.Guid("123d4ad3-0ed8-4b06-856a-295b2cd7d627"), global::Janus.Windows.UI.Dock.PanelGroupStyle.Tabbed, global::Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(976, 688), true);
            this.panelManager.AddDockPanelInfo(new System.Guid("a43c84c6-a548-4f3d-84ff-a5253c832a12"), new System.Guid("123d4ad3-0ed8-4b06-856a-295b2cd7d627"), 688, true);
            this.panelManager.AddDockPanelInfo(new System.Guid("4449c727-53ca-4c09-87cf-e65d4ca51ba1"), new System.Guid("123d4ad3-0ed8-4b06-856a-295b2cd7d627"), 666, true);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("2c073f2d-5165-46d2-8842-90f0e17893c5"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("b729aaaa-45d9-40e2-a85e-fd2185230466"), global::Janus.Windows.UI.Dock.PanelGroupStyle.Tabbed, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("123d4ad3-0ed8-4b06-856a-295b2cd7d627"), global::Janus.Windows.UI.Dock.PanelGroupStyle.Tabbed, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("a43c84c6-a548-4f3d-84ff-a5253c832a12"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.AddFloatingPanelInfo(new System.Guid("4449c727-53ca-4c09-87cf-e65d4ca51ba1"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.panelManager.EndPanelInfo();
            // 
            // panelControl
            // 
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.panelControl.InnerContainer = this.panelControlContainer;
            this.panelControl.Name = "panelControl";
            // 
            // panelControlContainer
            // 
            resources.ApplyResources(this.panelControlContainer, "panelControlContainer");
            this.panelControlContainer.Name = "panelControlContainer";
            // 
            // panelViews
            // 
            this.panelViews.BackColor = global::System.Drawing.SystemColors.Control;
            this.panelViews.CaptionVisible = global::Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.panelViews, "panelViews");
            this.panelViews.Name = "panelViews";
            // 
            // panelPlan
            // 
            this.panelPlan.CaptionVisible = global::Janus.Windows.UI.InheritableBoolean.False;
            this.panelPlan.InnerContainer = this.panelPlanContainer;
            resources.ApplyResources(this.panelPlan, "panelPlan");
            this.panelPlan.Name = "panelPlan";
            // 
            // panelPlanContainer
            // 
            resources.ApplyResources(this.panelPlanContainer, "panelPlanContainer");
            this.panelPlanContainer.Name = "panelPlanContainer";
            // 
            // panelProfile
            // 
            this.panelProfile.CaptionVisible = global::Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.panelProfile, "panelProfile");
            this.panelProfile.InnerContainer = this.panelProfileContainer;
            this.panelProfile.Name = "panelProfile";
            // 
            // panelProfileContainer
            // 
            resources.ApplyResources(this.panelProfileContainer, "panelProfileContainer");
            this.panelProfileContainer.Name = "panelProfileContainer";
            // 
            // CPDocView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelViews);
            this.Controls.Add(this.panelControl);
            this.Name = "CPDocView";
            this.Load += new System.EventHandler(this.CPDocView_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.panelManager)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.panelViews)).EndInit();
            this.panelViews.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.panelPlan)).EndInit();
            this.panelPlan.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.panelProfile)).EndInit();
            this.panelProfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        private IContainer components;
        private UIPanelManager panelManager;
        /// <summary>
        /// The left docked panel. Its inner container holds the primary editor, which the Control
        /// property returns.
        /// </summary>
        private UIPanel panelControl;
        private UIPanelInnerContainer panelControlContainer;
        /// <summary>
        /// A static tabbed group holding the plan and profile panels. FirstPanel removes it from
        /// the manager when an editor is meant to fill the whole control.
        /// </summary>
        private UIPanelGroup panelViews;
        /// <summary>
        /// Hosts GraphViewPlan once CreateGraphView builds a plan view.
        /// </summary>
        private UIPanel panelPlan;
        private UIPanelInnerContainer panelPlanContainer;
        /// <summary>
        /// Hosts GraphViewProfile for vertical alignment, section and stakeout filters.
        /// </summary>
        private UIPanel panelProfile;
        private UIPanelInnerContainer panelProfileContainer;

        #endregion Windows Form Designer generated code

        #region Main events

        /// <summary>
        /// Both view panels are closed and hidden first, and CreateGraphView reopens only the one
        /// it fills. A document with only a profile view therefore shows no empty plan tab. Drag
        /// and drop is then enabled when the main object is a CPSections, which needs the profile
        /// view created just before.
        /// </summary>
        private void CPDocView_Load(object sender, EventArgs e)
        {
            // Hide panels
            this.panelPlan.Closed = true;
            // Closed and Visible are both cleared, and CreateGraphView sets both back when it uses
            // a panel.
            this.panelPlan.Visible = false;
            this.panelProfile.Closed = true;
            this.panelProfile.Visible = false;

            // Create graphview for start filter 
            if(this.createGraphView)
                this.CreateGraphView(this.Filter, this.InitialPointOfView);

            // Create graphviews, add events
            if (this.MainObject is CPSections)
                this.AllowDragDrop();
        }

        /// <summary>
        /// Gets the structure of the DocView
        /// </summary>
        public CPDocViewStructure GetDocViewStructure()
        {
            // Get structure of the GraphView
            CPGraphviewStructure graphPlanStructure = null;
            // A view that was never built adds null in place of its structure, so a document with
            // only one view still yields a structure.
            if (this.GraphViewPlan != null)
                graphPlanStructure = this.GraphViewPlan.GetGraphviewStructure();
            // The new structure also keeps the live control panel and the filter's object type,
            // and it replaces any structure built by an earlier call.
            CPGraphviewStructure graphProfileStructure = null;
            if (this.GraphViewProfile != null)
                graphProfileStructure = this.GraphViewProfile.GetGraphviewStructure();

            // Get ControlPanel
            this.DocViewStructure = new CPDocViewStructure(this.ControlPanel,
                                                            graphPlanStructure,
                                                            graphProfileStructure,
                                                            this.Filter.ObjectTypeFilter);

            // Return structure
            return this.DocViewStructure;
        }

        #endregion Main events

        #region Events

        /// <summary>
        /// The On... helpers check for subscribers before raising, so a view without a host handler
        /// raises nothing and throws nothing.
        /// </summary>
        private void OnOpenItemWindow(CPObject mainObject)
        {
            if (this.OpenItemWindow != null)
                this.OpenItemWindow(mainObject);
        }

        private void OnEndObjectCreationEvent()
        {
            if (this.EndObjectCreation != null)
                this.EndObjectCreation();
        }

        private void OnObjectSelectedEvent(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            if (this.ObjectSelected != null)
                this.ObjectSelected(objs);
        }

        private void OnObjectCreated(CPGraphObject obj)
        {
            if (this.ObjectCreated != null)
                this.ObjectCreated(obj);
        }

        private void OnObjectMoved(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            if (this.ObjectMoved != null)
                this.ObjectMoved(objs);
        }

        private void OnObjectRemoved(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            if (this.ObjectRemoved != null)
                this.ObjectRemoved(objs);
        }

        private void OnObjectRotated(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            if (this.ObjectRotated != null)
                this.ObjectRotated(objs);
        }

        /// <summary>
        /// Raised by graphview_VerticalStudyCreated with the alignment saved by the dialog.
        /// </summary>
        private void OnVerticalStudyCreated(CPVAlignment vAlingment)
        {
            if (this.VerticalStudyCreated != null)
                this.VerticalStudyCreated(vAlingment);
        }

        #endregion Events

        #region Graphview

        /// <summary>
        /// Vertical alignment, section and stakeout filters get a profile view; every other filter
        /// gets a plan view. For example, a FieldBook filter builds a plan view and stores it in
        /// GraphViewPlan. After the common events are wired, a few are wired only for some filters.
        /// FieldBook adds the traverse-sequence event. Stakeout adds the carriageway event only for
        /// dual carriageways. Section adds the show-points and volume events.
        /// </summary>
        public CPGraphView CreateGraphView(SysaNix.CPObjectFilter filter, CPEngineControl.CPPointOfView pointOfView)
        {
            // Create a graphview
            CPGraphView graphview = null;

            // Create the graph view depending of the kind of object
            if ((filter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) ||
                (filter.ObjectTypeFilter == ObjectTypeFilter.VerticalAlignment) ||
                (filter.ObjectTypeFilter == ObjectTypeFilter.Section) ||
                (filter.ObjectTypeFilter == ObjectTypeFilter.Stakeout))
            {
                // Create the graph view depending of the kind of object or if it does not exist, a new panel
                graphview = new CPGraphView(this.engineType, this.GraphDoc, filter, this.panelProfile, this, pointOfView);

                // Show panel
                this.panelProfile.Closed = false;
                // Undoes the hiding done in Load so the new view becomes visible in its tab.
                this.panelProfile.Visible = true;

                // Add graph view to panel
                this.panelProfile.InnerContainer.Controls.Add(graphview);
                // Stores the new view so later handlers, such as the section and stakeout ones,
                // can reach the profile view.
                this.panelProfile.Closed = false;
                this.GraphViewProfile = graphview;
            }
            else
            {
                // Create the graph view depending of the kind of object or if it does not exist, a new panel
                graphview = new CPGraphView(this.engineType, this.GraphDoc, filter, this.panelPlan, this, pointOfView);

                // Show panel
                this.panelPlan.Closed = false;
                // Undoes the hiding done in Load for the plan tab.
                this.panelPlan.Visible = true;

                // Add graph view to panel
                this.panelPlanContainer.Controls.Add(graphview);
                this.panelPlan.Closed = false;
                // Stores the new view so focus, selection, undo and refresh calls can reach the
                // plan view.
                this.GraphViewPlan = graphview;
            }

            // Add events of graphview
            graphview.ObjectCreationEnded += new ObjectCreationEndedEventHandler(this.graphview_EndObjectCreation);
            // Each graph event is handled here first, so the matching grid row is updated before
            // the event is raised to the host.
            graphview.ObjectCreated += new ObjectCreatedEventHandler(this.graphview_ObjectCreated);
            graphview.ObjectSelected += new ObjectSelectedEventHandler(this.graphview_ObjectSelected);
            graphview.ObjectChanged += new ObjectChangedEventHandler(this.graphview_ObjectChanged);
            graphview.ObjectMoved += new ObjectMovedEventHandler(this.graphview_ObjectMoved);
            graphview.ObjectRotated += new ObjectRotatedEventHandler(this.graphview_ObjectRotated);
            graphview.ObjectRemoved += new ObjectRemovedEventHandler(this.graphview_ObjectRemoved);
            graphview.PHICreated += new PHICreatedEventHandler(this.graphview_PHICreated);
            graphview.HorizontalStudyCreated += new HorizontalStudyCreatedEventHandler(this.graphview_HorizontalStudyCreated);
            graphview.VerticalStudyCreated += new VerticalStudyCreatedEventHandler(this.graphview_VerticalStudyCreated);

            // Only a field book view reports the end of a traverse sequence, which opens the
            // traverse wizard.
            if (filter.ObjectTypeFilter == ObjectTypeFilter.FieldBook)
                graphview.TraverseSequenceEnded += new TraverseSequenceEndedEventHandler(this.graphview_TraverseSequenceEnded);
            else if (filter.ObjectTypeFilter == ObjectTypeFilter.Stakeout)
            {
                // A stakeout filter needs GraphDoc to be a CPGraphDocRoad. The side-change event
                // is wired only when its horizontal alignment is a dual carriageway, since a
                // single carriageway has no side to switch.
                if (((CPGraphDocRoad)this.GraphDoc).HAlignment.DualCarriageway)
                    graphview.CarriagewaySideChanged += new CarriagewaySideChangedEventHandler(this.graphview_CarriagewaySideChanged);
            }
            else if(filter.ObjectTypeFilter == ObjectTypeFilter.Section)
            {
                // Section views report point visibility and volume choices, which are written back
                // into the sections model of the editor.
                graphview.ShowPointsSideChanged += new ShowPointsChangedEventHandler(this.graphview_ShowPointsChanged);
                graphview.VolumeChanged += new VolumeChangedEventHandler(this.graphview_VolumeChanged);
            }

            // Return the view
            return graphview;
        }

        /// <summary>
        /// Removes only the idle handlers of the views that exist; the views stay in their panels
        /// and keep their other subscriptions.
        /// </summary>
        public void DestroyGraphViews()
        {
            if (this.GraphViewPlan != null)
                this.GraphViewPlan.RemoveIdleEvent();
            if (this.GraphViewProfile != null)
                this.GraphViewProfile.RemoveIdleEvent();
        }

        /// <summary>
        /// The flag is passed through to RefreshScreen on each existing view. Handlers that update
        /// a model after a drag or a volume choice pass false, while Create...Controls methods use
        /// the default true.
        /// </summary>
        public void RefreshViews(bool fit = true)
        {
            if (this.GraphViewPlan != null)
            {
                this.GraphViewPlan.RefreshScreen(fit);
                this.GraphViewPlan.ShowStatusBars();
            }

            if (this.GraphViewProfile != null)
            {
                this.GraphViewProfile.RefreshScreen(fit);
                this.GraphViewProfile.ShowStatusBars();
            }
        }

        /// <summary>
        /// Maximize or minimize the profile window
        /// </summary>
        public void MaxMinProfile(Guid guid)
        {
            // Does nothing when there is no profile view; the guid is handed to the profile view's
            // EngineMaxMin.
            if (this.GraphViewProfile != null)
                this.GraphViewProfile.EngineMaxMin(guid);
        }

        /// <summary>
        /// Maps a graph selection onto the hosted editor's grid. An empty or null selection clears
        /// the selection in the coordinates and sections editors and leaves the alignment editors
        /// as they are. For a non-empty selection, the alignment, traverse, radial shot and stakes
        /// editors use only the first object, the coordinates editor collects every coordinate
        /// reference, and the sections editor gets the whole collection. ObjectSelected is raised
        /// at the end in every case, including null.
        /// </summary>
        private void graphview_ObjectSelected(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            // Select control
            if (objs == null || objs.Count == 0)
            {
                if (this.Control is EditHAlignmentControl)
                {
                }
                else if (this.Control is EditVAlignmentControl)
                {
                }
                else if (this.Control is EditCoordinates)
                {
                    EditCoordinates edit = (EditCoordinates)this.Control;
                    edit.SelectCoordinate(null);
                }
                else if (this.Control is EditSectionsControl)
                {
                    EditSectionsControl edit = (EditSectionsControl)this.Control;
                    edit.SelectPoint(null);
                }
            }
            else if (objs != null && objs.Count > 0)
            {
                // Both alignment branches need the first selected object to be a
                // CPExtendedGraphObject, since its Reference is read through that cast.
                if (this.Control is EditHAlignmentControl)
                {
                    // Get reference
                    CPObject reference = ((CPExtendedGraphObject)objs[0]).Reference;
                    if (reference != null)
                    {
                        // Set in grid
                        EditHAlignmentControl edit = (EditHAlignmentControl)this.Control;
                        // A horizontal reference is either a PIH or a horizontal curve; any other
                        // reference type selects nothing in the grid.
                        if (reference is CPPhi)
                        {
                            edit.SelectPih((CPPhi)reference);
                        }
                        else if (reference is CPCurveH)
                        {
                            edit.SelectCurveH((CPCurveH)reference);
                        }
                    }
                }
                else if (this.Control is EditVAlignmentControl)
                {
                    // Get reference
                    CPObject reference = ((CPExtendedGraphObject)objs[0]).Reference;
                    if (reference != null)
                    {
                        // Set in grid
                        EditVAlignmentControl edit = (EditVAlignmentControl)this.Control;
                        // Same dispatch as the horizontal case, but for PIVs and vertical curves.
                        if (reference is CPPiv)
                        {
                            edit.SelectPiv((CPPiv)reference);
                        }
                        else if (reference is CPCurveV)
                        {
                            edit.SelectCurveV((CPCurveV)reference);
                        }
                    }
                }
                else
                {
                    // Get references
                    if(this.Control is EditCoordinates)
                    {
                        // Get grid
                        EditCoordinates edit = (EditCoordinates)this.Control;
                        List<CPCoordinate> coordRefs = new List<CPCoordinate>();
                        // References that are not coordinates are skipped. If two points and a
                        // line are selected, and the line's reference is not a CPCoordinate, only
                        // the two point rows are selected.
                        foreach (CPGraphObject obj in objs)
                        {
                            CPObject reference = ((CPExtendedGraphObject)obj).Reference;
                            if (reference is CPCoordinate)
                                coordRefs.Add((CPCoordinate)reference);
                        }

                        // Select row
                        edit.SelectSeveralCoordinates(coordRefs);
                    }
                    else if(this.Control is EditSectionsControl)
                    {
                        // Get grid
                        EditSectionsControl edit = (EditSectionsControl)this.Control;
                        edit.SelectedGraphObjects(objs);
                    }
                    else if (this.Control is EditTraverseControl)
                    {
                        // Get grid
                        EditTraverseControl edit = (EditTraverseControl)this.Control;
                        CPGraphObject obj = objs[0];

                        // A point must reference a CPSurveyTraversePoint. Any other graph type is
                        // treated as a CPGraphPolyline, whose end points identify the traverse
                        // line row to select.
                        if (obj.GraphType == GraphType.Point)
                        {
                            CPSurveyTraversePoint reference = (CPSurveyTraversePoint)obj.Reference;

                            // Select row
                            edit.SelectPoint(reference);
                        }
                        else // Polyline
                        {
                            CPGraphPolyline reference = (CPGraphPolyline)obj;

                            // Select row
                            edit.SelectLine(reference.LineStartPoint, reference.LineEndPoint);
                        }
                    }
                    else if(this.Control is EditRadialShot)
                    {
                        // Get grid
                        EditRadialShot edit = (EditRadialShot)this.Control;
                        CPGraphObject obj = objs[0];

                        // A radial shot reference is either a shot point or a station; any other
                        // reference leaves the grid unchanged.
                        if (obj.Reference is CPSurveyRadialShotPoint)
                        {
                            // Select row
                            edit.SelectRadialShotPoint((CPSurveyRadialShotPoint)obj.Reference);
                        }
                        else if (obj.Reference is CPRadialShotStation)
                        {
                            // Select row
                            edit.SelectRadialShotStation((CPRadialShotStation)obj.Reference);
                        }
                    }
                    else if(this.Control is EditStakesControl)
                    {
                        EditStakesControl edit = (EditStakesControl)this.Control;
                        CPGraphObject obj = objs[0];
                        // The first selected object must reference a CPStake, because the cast has
                        // no type check.
                        edit.SelectStake((CPStake)obj.Reference);
                    }
                }
            }

            // Raise control event
            this.OnObjectSelectedEvent(objs);
        }

        /// <summary>
        /// When a point is created in the engine, inserts into the grid.
        /// </summary>
        private void graphview_ObjectCreated(CPGraphObject obj)
        {
            // Only the coordinates editor gets a new row, since it is the only editor here whose
            // rows map one-to-one to created graph points. The view is expected to create a
            // CPGraphPoint in this case.
            if(obj!= null && this.panelControlContainer.Controls.Count > 0 && this.Control != null)
            {
                if (this.Control is EditCoordinates)
                {
                    EditCoordinates edit = this.Control as EditCoordinates;
                    CPGraphPoint graphPoint = obj as CPGraphPoint;

                    // Create new object from graph object
                    CPCoordinate coord = new CPCoordinate(graphPoint.Name,
                                                            graphPoint.Description,
                                                            new CPPoint3D(graphPoint.PtOrigin));
                    // The coordinate and the graph point reference each other. The move and remove
                    // handlers later rely on this when they cast graphPoint.Reference back to
                    // CPCoordinate.
                    coord.Reference = graphPoint;

                    // Set reference in graph object
                    graphPoint.Reference = coord;

                    // Add point
                    edit.AddPoint(coord);
                }
            }

            // Raised for every created object, even when no editor row was added.
            this.OnObjectCreated(obj);
        }

        /// <summary>
        /// Acts only for road documents. A changed PHI requires the horizontal editor and a changed
        /// PIV requires the vertical editor to be in the control panel, because both casts are
        /// unchecked. The event is not raised again to the host.
        /// </summary>
        private void graphview_ObjectChanged(CPGraphObject obj)
        {
            if (obj != null && this.GraphDoc is CPGraphDocRoad)
            {
                if (obj is CPGraphPhi)
                {
                    // Update grid point
                    EditHAlignmentControl edit = (EditHAlignmentControl)this.Control;
                    CPGraphPhi graphPhi = obj as CPGraphPhi;
                    edit.pgPih_PihChanged(graphPhi.Pih.PihType, graphPhi.Pih);
                }
                else if(obj is CPGraphPiv)
                {
                    // Update grid point
                    EditVAlignmentControl edit = (EditVAlignmentControl)this.Control;
                    CPGraphPiv graphPiv = obj as CPGraphPiv;
                    edit.PivChanged(graphPiv.Piv.PivType, graphPiv.Piv);
                }
            }
        }

        private void graphview_EndObjectCreation()
        {
            this.OnEndObjectCreationEvent();
        }

        /// <summary>
        /// Writes dragged positions back into the linked model objects, then refreshes the grid.
        /// Coordinates take the full X, Y and Z of the graph point. Section profile points take X
        /// as distance and Y as elevation, so a point dropped at (12.5, 101.3) gets Distance 12.5
        /// and Elevation 101.3. ObjectMoved is raised afterwards in every case.
        /// </summary>
        private void graphview_ObjectMoved(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            if(objs != null && this.panelControlContainer.Controls.Count > 0 && this.Control != null)
            {
                if (this.Control is EditCoordinates)
                {
                    EditCoordinates edit = this.Control as EditCoordinates;
                    foreach (CPGraphObject obj in objs)
                    {
                        // Convert from graphobject to reference
                        CPGraphPoint graphPoint = obj as CPGraphPoint;

                        // Update reference point
                        CPCoordinate coord = (CPCoordinate)graphPoint.Reference;
                        // Each moved object must be a CPGraphPoint whose Reference is the
                        // CPCoordinate linked when it was created or loaded.
                        coord.Point.X = graphPoint.PtOrigin.X;
                        coord.Point.Y = graphPoint.PtOrigin.Y;
                        coord.Point.Z = graphPoint.PtOrigin.Z;
                        // Assigning the reference again keeps the two-way link to the same graph
                        // point after the update.
                        coord.Reference = graphPoint;
                    }

                    // Update grid values
                    edit.Refetch();

                    // Update views
                    this.RefreshViews(false);
                }
                else if(this.Control is EditSectionsControl)
                {
                    EditSectionsControl edit = this.Control as EditSectionsControl;
                    foreach (CPGraphObject obj in objs)
                    {
                        // Convert from graphobject to reference
                        CPGraphPoint graphPoint = obj as CPGraphPoint;

                        // Update reference point
                        CPSectionProfilePoint point = (CPSectionProfilePoint)graphPoint.Reference;
                        // The profile view plots distance along the section horizontally and
                        // elevation vertically, so only X and Y are copied and Z is ignored.
                        point.Distance = graphPoint.PtOrigin.X;
                        point.Elevation = graphPoint.PtOrigin.Y;
                        point.Reference = graphPoint;
                    }

                    // Update grid values
                    edit.RefreshGridPoints(true, false);
                }
            }

            this.OnObjectMoved(objs);
        }

        private void graphview_ObjectRotated(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            this.OnObjectRotated(objs);
        }

        /// <summary>
        /// Collects the model objects behind the removed graph objects and hands them to the editor
        /// in one call, so its grid and undo handling see one removal. Coordinates and section
        /// points come from CPGraphPoint references; for the horizontal editor every removed object
        /// must be a CPGraphPhi.
        /// </summary>
        private void graphview_ObjectRemoved(CPGraphic.GraphObject.CPGraphObjCollection objs)
        {
            if (objs != null && this.panelControlContainer.Controls.Count > 0)
            {
                // Editors other than these three get no grid update, but ObjectRemoved is still
                // raised below.
                if ((this.Control != null && this.Control is EditCoordinates) ||
                     (this.Control != null && this.Control is EditSectionsControl) ||
                     (this.Control != null && this.Control is EditHAlignmentControl))
                {
                    if (this.Control is EditCoordinates)
                    {
                        EditCoordinates edit = this.Control as EditCoordinates;
                        List<CPCoordinate> coordinates = new List<CPCoordinate>();
                        foreach (CPGraphObject obj in objs)
                        {
                            // Convert from graphobject to reference
                            CPGraphPoint graphPoint = obj as CPGraphPoint;
                            CPCoordinate coord = (CPCoordinate)graphPoint.Reference;

                            // Add the coordinate
                            coordinates.Add(coord);
                        }

                        // Update grid
                        edit.RemoveSeveralPoints(coordinates);
                    }
                    else if (this.Control is EditSectionsControl)
                    {
                        EditSectionsControl edit = this.Control as EditSectionsControl;
                        List<CPSectionProfilePoint> points = new List<CPSectionProfilePoint>();
                        foreach (CPGraphObject obj in objs)
                        {
                            // Convert from graphobject to reference
                            CPGraphPoint graphPoint = obj as CPGraphPoint;
                            CPSectionProfilePoint point = (CPSectionProfilePoint)graphPoint.Reference;

                            // Add the coordinate
                            points.Add(point);
                        }

                        // Update grid
                        edit.RemoveSeveralPoints(points);
                    }
                    else
                    {
                        EditHAlignmentControl edit = this.Control as EditHAlignmentControl;
                        List<CPPhi> phis = new List<CPPhi>();
                        foreach (CPGraphObject obj in objs)
                        {
                            // Convert from graphobject to reference
                            CPGraphPhi graphPhi = obj as CPGraphPhi;
                            CPPhi phi = (CPPhi)graphPhi.Reference;

                            // Add the coordinate
                            phis.Add(phi);
                        }

                        // Update grid
                        edit.RemoveSeveralPhis(phis);
                    }
                }
            }

            this.OnObjectRemoved(objs);
        }

        /// <summary>
        /// The plan view leaves its interactive mode and clears its prompt before the wizard opens
        /// modally, so the view no longer waits for clicks while the dialog is up. The dialog
        /// receives the station names collected by the view; its result is not checked here.
        /// </summary>
        private void graphview_TraverseSequenceEnded(List<string> stationList)
        {
            // Finish events
            this.GraphViewPlan.Prompt = "";
            this.GraphViewPlan.MouseOp = MouseOperation.None;

            // It gets here after right-clicking in the last point of the traverse is inserted
            // or after all radial shots have been performed
            DlgTraverseWizard traverseDlg = new DlgTraverseWizard(this.GraphDoc as CPGraphDocSurveyFieldBook, null);
            traverseDlg.GraphicStationList = stationList;

            // Show the dialog box to complete the info
            traverseDlg.ShowDialog();
        }

        /// <summary>
        /// Passes the chosen side to the stakes editor; when another editor is hosted, nothing
        /// happens.
        /// </summary>
        private void graphview_CarriagewaySideChanged(CarriagewaySideChangedEventArgs e)
        {
            if (this.Control is EditStakesControl)
            {
                EditStakesControl edit = (EditStakesControl)this.Control;
                edit.SetCarriagewaySide(e.SelectedSide);
            }
        }
        /// <summary>
        /// A null point is ignored. Otherwise the hosted editor must be the horizontal alignment
        /// editor, because the cast has no type check.
        /// </summary>
        private void graphview_PHICreated(CPPoint3D point)
        {
            // Se asegura que se regrese el punto para saber en donde se insertará la espiral de transición
            if (point != null)
            {
                EditHAlignmentControl editControl = (EditHAlignmentControl)this.Control;
                editControl.GraphPihCreated(point);
            }
        }

        /// <summary>
        /// Needs the horizontal alignment editor to be hosted; it is told that the graphic study
        /// alignment now exists.
        /// </summary>
        private void graphview_HorizontalStudyCreated()
        {
            EditHAlignmentControl editControl = (EditHAlignmentControl)this.Control;
            editControl.GraphHorizontalStudyAlignmentCreated();
        }

        /// <summary>
        /// Needs the stakes editor to be hosted. A single carriageway, or a dual carriageway viewed
        /// on side 0, uses the left or single lists; otherwise the right lists are used. For
        /// example, a dual carriageway viewed on side 1 fills RightPivs from RightCurves. An empty
        /// log after CalculatePiv means success, and the study is then offered for saving. A
        /// non-empty log is shown, and no event is raised.
        /// </summary>
        private void graphview_VerticalStudyCreated(CPVAlignment vAlignment)
        {
            CPStakeout stakeout = ((EditStakesControl)this.Control).Stakeout;

            // Calculate pivs
            string log = "";
            if (!stakeout.HAlignment.DualCarriageway || stakeout.ViewCarriagewaySide == 0)
                vAlignment.LeftOrSinglePivs = vAlignment.LeftOrSingleCurves.CalculatePiv(ref log);
            else
                vAlignment.RightPivs = vAlignment.RightCurves.CalculatePiv(ref log);

            // Sets the object in the dialog
            if (log.Length == 0)
            {
                // Obtain the previously newly created name
                List<string> existingNames = stakeout.ExistingVAlignmentNames();

                // Edit latest alignment properties
                DlgSaveVerticalStudy dlgNewStudy = new DlgSaveVerticalStudy(stakeout,
                                                                            vAlignment,
                                                                            AppCfg.Instance.CurrentProjectDoc.Folder,
                                                                            existingNames);

                // On OK the points of the saved alignment are recalculated with the same side rule
                // as above, and any message left in the log is shown to the user.
                if (dlgNewStudy.ShowDialog() == DialogResult.OK)
                {
                    // Calculate points
                    if (!stakeout.HAlignment.DualCarriageway || stakeout.ViewCarriagewaySide == 0)
                        dlgNewStudy.SavedVAlignment.LeftOrSinglePivs.Calculate(dlgNewStudy.SavedVAlignment.LeftOrSingleCurves, ref log);
                    else
                        dlgNewStudy.SavedVAlignment.RightPivs.Calculate(dlgNewStudy.SavedVAlignment.RightCurves, ref log);

                    if (log.Length > 0)
                    {
                        // Show log
                        CPUserMessage.Show(log);
                    }
                }
                else
                    vAlignment = null; // User said "No"

                // Raised whether or not the dialog returned OK, with whatever SavedVAlignment the
                // dialog holds.
                this.OnVerticalStudyCreated(dlgNewStudy.SavedVAlignment);
            }
            else
            {
                CPUserMessage.Show(log);
            }
        }

        /// <summary>
        /// Mirrors grid selection into the profile view. Earlier selection is cleared first, so the
        /// view shows exactly the given objects. Null entries are skipped, and a null or empty list
        /// just clears the selection.
        /// </summary>
        private void editSections_SectionPointSelected(List<CPGraphObject> graphObjects)
        {
            if (this.GraphViewProfile == null)
                return;

            // Unselect objects
            this.GraphViewProfile.SelectionManager.UnselectAllObjects();

            if (graphObjects != null && graphObjects.Count > 0)
            {
                // Set points in graphview
                foreach (CPGraphObject obj in graphObjects)
                {
                    // Select object
                    if (obj != null)
                        this.GraphViewProfile.SelectionManager.AddObject(obj, this.GraphViewProfile.EngineFilter);
                }
            }
        }

        /// <summary>
        /// Deletes the given points from the profile view; nothing happens when there is no profile
        /// view.
        /// </summary>
        public void editSections_PointsDeleted(List<CPGraphPoint> graphPoints)
        {
            if (this.GraphViewProfile == null)
                return;

            this.GraphViewProfile.DeletePoints(graphPoints);
        }

        /// <summary>
        /// Stores the flag in the hosted sections model and refreshes the grid points, so the grid
        /// and the view agree on point visibility.
        /// </summary>
        private void graphview_ShowPointsChanged(ShowPointsChangedEventArgs e)
        {
            EditSectionsControl editControl = (EditSectionsControl)this.Control;
            editControl.Sections.ShowPoints = e.ShowPoints;
            editControl.RefreshGridPoints(true, true);
        }

        /// <summary>
        /// The chosen volumes are stored in the sections model first, so the views redraw with them
        /// without changing the zoom.
        /// </summary>
        private void graphview_VolumeChanged(VolumeChangedEventArgs e)
        {
            EditSectionsControl editControl = (EditSectionsControl)this.Control;
            editControl.Sections.SelectedVolumes = e.Volumes;
            this.RefreshViews(false);
        }
        #endregion Graphview

        #region Create controls

        /// <summary>
        /// Docks the primary editor using the layout that the document keeps for this filter, if
        /// any. The saved dock style, state, location, closed and auto-hide settings are used, and
        /// any proportion other than 1 is recalculated from the saved panel size. For example, a
        /// saved left panel 300 wide on a control 1200 wide gives 300 / 1200 = 0.25. Without a
        /// saved layout the panel floats at fixed default positions, docked at the bottom for
        /// sections and on the left otherwise.
        /// </summary>
        private void CreateFirstPanel(Control control, CPGraphDoc graphDoc, float proportion, string caption, ObjectTypeFilter objectFilter,
                                        InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible)
        {
            CPDocViewStructure structure = graphDoc.GetDocViewStructure(objectFilter);
            if (structure != null)
            {
                // A proportion of exactly 1 means the editor fills the whole control, so it is
                // kept even when a saved layout exists.
                if (proportion != 1)
                {
                    if (structure.ControlPanel.DockStyle == PanelDockStyle.Left ||
                        structure.ControlPanel.DockStyle == PanelDockStyle.Right)
                    {
                        Size size = structure.ControlPanel.Size;
                        // The divisor is cast to float so the division is not done in integers,
                        // which would give 0 for any panel narrower than the control.
                        proportion = size.Width / ((float)this.Width);
                    }
                    else
                        proportion = structure.ControlPanel.Size.Height / ((float)this.Height);
                }

                FirstPanel(control,
                            caption,
                            proportion,
                            structure.ControlPanel.Location,
                            structure.ControlPanel.FloatingLocation,
                            autoHideButtonVisible,
                            captionVisible,
                            structure.ControlPanel.DockState,
                            structure.ControlPanel.DockStyle,
                            structure.ControlPanel.Closed,
                            structure.ControlPanel.AutoHide);
            }
            else
            {
                Point floatLocation = new Point(3, 3);
                Point location = new Point(200, 200);

                // Sections default to a bottom dock, which leaves the full width for the profile
                // view.
                if (objectFilter == ObjectTypeFilter.Section)
                {
                    FirstPanel(control,
                                caption,
                                proportion,
                                floatLocation,
                                location,
                                autoHideButtonVisible,
                                captionVisible,
                                PanelDockState.Floating,
                                PanelDockStyle.Bottom,
                                false,
                                false);
                }
                else
                {
                    FirstPanel(control, caption, proportion, floatLocation, location, autoHideButtonVisible, captionVisible,
                        PanelDockState.Floating, PanelDockStyle.Left, false, false);
                }
            }
        }

        /// <summary>
        /// Same layout lookup as CreateFirstPanel, but for several editors. Here the proportion is
        /// always recalculated from the saved size, so a passed value of 1 is not kept. Without a
        /// saved layout, the editors float and dock on the left.
        /// </summary>
        private void InsertPanels(List<Control> controls, CPGraphDoc graphDoc,
                                    float proportion, List<string> captions, ObjectTypeFilter objectFilter,
                                    InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible)
        {
            CPDocViewStructure structure = graphDoc.GetDocViewStructure(objectFilter);

            if (structure != null)
            {
                if (structure.ControlPanel.DockStyle == PanelDockStyle.Left ||
                    structure.ControlPanel.DockStyle == PanelDockStyle.Right)
                {
                    Size size = structure.ControlPanel.Size;
                    proportion = size.Width / ((float)this.Width);
                }
                else
                    proportion = structure.ControlPanel.Size.Height / ((float)this.Height);

                this.InsertControls(controls,
                                    captions,
                                    proportion,
                                    autoHideButtonVisible,
                                    captionVisible,
                                    structure.ControlPanel.DockState,
                                    structure.ControlPanel.DockStyle,
                                    structure.ControlPanel.Closed,
                                    structure.ControlPanel.AutoHide);
            }
            else
            {
                this.InsertControls(controls, captions, proportion, autoHideButtonVisible, captionVisible,
                    PanelDockState.Floating, PanelDockStyle.Left, false, false);
            }
        }

        /// <summary>
        /// The first control goes into the main control panel through FirstPanel and becomes the
        /// one Control returns. The second one forms the tab group with it through InsertPanel, and
        /// each later one is added to that group by AddPanel. The captions list needs at least as
        /// many entries as the controls list. For example, a least-squares traverse passes three
        /// controls: data, info and statistics.
        /// </summary>
        private void InsertControls(List<Control> controls, List<string> captions, float proportion,
                                        InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible, 
                                        PanelDockState dockState = PanelDockState.Floating, PanelDockStyle dockStyle = PanelDockStyle.Left
                                        , bool closed = false, bool autoHide = false)
        {
            // These fixed positions are used only for the first panel; panels made by CreatePanel
            // get their own fixed location.
            Point floatLocation = new Point(3, 3);
            Point location = new Point(200, 200);

            for (int i = 0; i < controls.Count; i++)
            {
                if (i == 0)
                {
                    this.FirstPanel(controls[i],
                                captions[i],
                                proportion,
                                floatLocation,
                                location,
                                autoHideButtonVisible,
                                captionVisible,
                                dockState,
                                dockStyle,
                                closed,
                                autoHide);
                }
                else if (i == 1)
                {
                    this.InsertPanel(controls[i],
                            captions[i],
                            proportion,
                            autoHideButtonVisible,
                            captionVisible,
                            dockState,
                            dockStyle,
                            closed,
                            autoHide);
                }
                else
                {
                    this.AddPanel(i,
                        controls[i],
                        captions[i],
                        proportion,
                        autoHideButtonVisible,
                        captionVisible,
                        dockState,
                        dockStyle,
                        closed,
                        autoHide);
                }
            }
        }

        /// <summary>
        /// Puts the editor into the main container and applies the docking settings. A proportion
        /// of 1 switches the panel to Fill and removes the views group from the manager, so the
        /// editor covers the whole control and no graph tabs remain visible. The size is then set
        /// along the axis of the dockStyle argument, not the Fill style set for proportion 1.
        /// </summary>
        private void FirstPanel(Control control, string caption, float proportion, Point location, Point floatLocation,
                                    InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible,
                                    PanelDockState dockState = PanelDockState.Floating, PanelDockStyle dockStyle = PanelDockStyle.Left, 
                                    bool closed = false, bool autoHide = false)
        {
            // Add control to panel container
            this.panelControlContainer.Controls.Add(control);

            // Format panel
            this.panelControl.Text = caption;
            this.panelControl.FloatingLocation = new Point(floatLocation.X, floatLocation.Y);
            this.panelControl.Location = new Point(location.X, location.Y);
            this.panelControl.Closed = closed;
            this.panelControl.AutoHide = autoHide;
            this.panelControl.DockState = dockState;
            this.panelControl.DockStyle = dockStyle;
            this.panelControl.CloseButtonVisible = InheritableBoolean.False;
            this.panelControl.AutoHideButtonVisible = autoHideButtonVisible;
            this.panelControl.CaptionVisible = InheritableBoolean.False;
            // The caller's value is the one that remains for the main panel's caption.
            this.panelControl.CaptionVisible = captionVisible;

            // Exact float comparison works because callers pass the literal 1, and
            // CreateFirstPanel keeps it unchanged.
            if (proportion == 1)
            {
                this.panelControl.DockStyle = PanelDockStyle.Fill;
                this.panelManager.Panels.Remove(this.panelViews);
            }

            // Format control
            control.Dock = DockStyle.Fill;

            // Set panel width
            if (dockStyle == PanelDockStyle.Left || dockStyle == PanelDockStyle.Right)
                this.ControlWidth(this.panelControl, proportion);
            else
                this.ControlHeight(this.panelControl, proportion);
        }

        /// <summary>
        /// Needs the main panel to already hold the first editor. CreateGroup moves the main panel
        /// and the new panel into one navigation-bar group. The group is stored so AddPanel can
        /// append further editors, and it is added to the manager so it is docked.
        /// </summary>
        private void InsertPanel(Control control, string caption, float proportion, InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible,
                                    PanelDockState dockState = PanelDockState.Floating, PanelDockStyle dockStyle = PanelDockStyle.Left,
                                    bool closed = false, bool autoHide = false)
        {
            // Create second panel
            UIPanel secondPanel = this.CreatePanel(1, control, caption, proportion, autoHideButtonVisible, captionVisible, dockState, dockStyle, closed, autoHide);

            // Create tabbed panel
            // create a new panel group, add the first panel as a child
            // the return value is the new panel group
            // the panels are automatically removed from existing parent groups when they are added
            this.controlGroupPanel = this.panelControl.CreateGroup(PanelGroupStyle.OutlookNavBar, secondPanel);
            // set the new groups properties. The ID is used for retreiving existing
            // panel group info and for identifying user created panel groups
            this.controlGroupPanel.Text = "Control group";
            // The group is identified by this name and text only; no saved layout is read for it.
            this.controlGroupPanel.Name = "ControlPanel";
            this.controlGroupPanel.TabAlignment = Janus.Windows.UI.Dock.TabAlignment.Left;
            this.panelManager.Panels.Add(this.controlGroupPanel);
        }

        /// <summary>
        /// Requires InsertPanel to have created controlGroupPanel; the index only makes the new
        /// panel and container names unique.
        /// </summary>
        private void AddPanel(int idxPanel, Control control, string caption, float proportion, InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible,
                                PanelDockState dockState = PanelDockState.Floating, PanelDockStyle dockStyle = PanelDockStyle.Left, bool closed = false, bool autoHide = false)
        {
            UIPanel newPanel = this.CreatePanel(idxPanel, control, caption, proportion, autoHideButtonVisible, captionVisible, dockState, dockStyle, closed, autoHide);

            this.controlGroupPanel.Panels.Add(newPanel);
        }

        /// <summary>
        /// Builds a detached panel with its own inner container whose name includes the index. The
        /// fixed sizes are placeholders: ControlWidth or ControlHeight then sets the size along the
        /// docking axis from the proportion.
        /// </summary>
        private UIPanel CreatePanel(int idxPanel, Control control, string caption, float proportion, 
                                        InheritableBoolean autoHideButtonVisible, InheritableBoolean captionVisible,
                                        PanelDockState dockState = PanelDockState.Floating, PanelDockStyle dockStyle = PanelDockStyle.Fill,
                                        bool closed = false, bool autoHide = false)
        {
            UIPanelInnerContainer container = new global::Janus.Windows.UI.Dock.UIPanelInnerContainer();
            container.Location = new global::System.Drawing.Point(1, 23);
            container.Name = "panelControlContainer" + idxPanel.ToString();
            container.Size = new global::System.Drawing.Size(290, 453);
            container.TabIndex = 0;
            UIPanel panel = new global::Janus.Windows.UI.Dock.UIPanel();
            // Panels accept drops but cannot be dragged or dropped as panels, matching the fixed
            // layout set in the private constructor.
            panel.AllowDrop = true;
            panel.AllowPanelDrag = global::Janus.Windows.UI.InheritableBoolean.False;
            panel.AllowPanelDrop = global::Janus.Windows.UI.InheritableBoolean.False;
            panel.AllowResize = global::Janus.Windows.UI.InheritableBoolean.True;
            panel.BorderPanel = global::Janus.Windows.UI.InheritableBoolean.True;
            panel.CloseButtonVisible = global::Janus.Windows.UI.InheritableBoolean.False;
            panel.Closed = closed;
            panel.InnerContainer = container;
            panel.Location = new global::System.Drawing.Point(3, 3);
            panel.Name = "newPanel" + idxPanel.ToString();
            panel.Size = new global::System.Drawing.Size(296, 477);
            panel.TabIndex = 4;
            panel.Text = caption;
            panel.DockStyle = dockStyle;
            panel.DockState = dockState;
            panel.CloseButtonVisible = InheritableBoolean.False;
            panel.AutoHideButtonVisible = autoHideButtonVisible;
            panel.CaptionVisible = captionVisible;

            // Add control to panel container
            container.Controls.Add(control);
            // Filling the container lets the editor follow any resize of its panel.
            control.Dock = DockStyle.Fill;

            // Set panel width
            if (dockStyle == PanelDockStyle.Left || dockStyle == PanelDockStyle.Right)
                this.ControlWidth(panel, proportion);
            else
                this.ControlHeight(panel, proportion);

            // Return the panel
            return panel;
        }

        /// <summary>
        /// The width is this control's width times the proportion, truncated. For example, 1000 *
        /// 0.7 gives 700, and 1000 * 0.333 gives 333. The result is only sensible once this control
        /// has its final size.
        /// </summary>
        public void ControlWidth(UIPanel panel, float proportion)
        {
            int width = this.Width;
            float percentage = width * proportion;
            panel.Width = (int)percentage;

            panel.Refresh();
        }
        /// <summary>
        /// Same rule vertically: 688 * 0.5 gives 344 for a panel docked at the top or bottom.
        /// </summary>
        public void ControlHeight(UIPanel panel, float proportion)
        {
            int height = this.Height;
            float percentage = height * proportion;
            panel.Height = (int)percentage;

            panel.Refresh();
        }

        /// <summary>
        /// Same result as Control when an editor is present, but it indexes directly and so needs
        /// the main container to be non-empty.
        /// </summary>
        public Control GetControl()
        {
            // Get first control
            return this.panelControl.InnerContainer.Controls[0];
        }

        #endregion Create controls

        #region Create objects - CoordinatesDoc - Topographic

        /// <summary>
        /// GraphDoc must be a CPGraphDocSurveyFieldBook, and a plan view must already exist, since
        /// it is focused at the end. Grid edits and property grid edits are both pushed through the
        /// same undo handler.
        /// </summary>
        public void CreateFieldbookControls()
        {
            // Set events
            EditSurveyingFieldBook edit = new EditSurveyingFieldBook((CPGraphDocSurveyFieldBook)this.GraphDoc, this);
            edit.GetExistingDocs += new GetExistingDocEventHandler(this.edit_GetExistingDoc);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushPropertyGridEvent += new Dialogs.DlgBasic.EditControlParent.PushPropertyGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushBasicUndoEvent += new Dialogs.DlgBasic.EditControlParent.PushBasicUndoEventHandler(this.editControl_PushBasicUndoEvent);
            // The field book editor exposes one grid, which is added to the shared list.
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 0.7f, CPTG3DStrings.String21, ObjectTypeFilter.FieldBook, InheritableBoolean.True, InheritableBoolean.True);

            // Open graph
            this.GraphDoc.Opened = true;
            // The document is marked opened before the plan view takes focus and is refreshed with
            // fitting.
            this.GraphViewPlan.Focus();
            this.RefreshViews();
        }

        /// <summary>
        /// Passes the request on to the host unchanged; with no subscriber nothing opens.
        /// </summary>
        private void edit_GetExistingDoc(object sender, GetExistingDocsEventArgs e)
        {
            // Open form to select a folder and doc to reference
            if (this.GetExistingDoc != null)
                this.GetExistingDoc(sender, e);
        }

        /// <summary>
        /// Builds up to three tabbed editors for one traverse. The info and statistics controls
        /// reload when the traverse editor raises TraverseReloaded. The statistics tab is docked
        /// only for least-squares traverses, so other traverses show two tabs. Selecting rows in
        /// the traverse grid selects the matching points in the plan view.
        /// </summary>
        public void CreateTraverseControls(CPSurveyTraverse traverse)
        {
            CPGraphDocSurveyFieldBook graphDocFieldBook = (CPGraphDocSurveyFieldBook)this.GraphDoc;

            // Create edit control
            EditTraverseControl editTraverse = new EditTraverseControl(graphDocFieldBook, traverse, this);
            editTraverse.PointsSelected += new Dialogs.DlgBasic.EditControlParent.PointsSelectedEventHandler(editControl_CoordinatesSelected);
            this.Grids.Add(editTraverse.Grid);

            // Create info control
            EditTraverseInfoControl editInfo = new EditTraverseInfoControl(graphDocFieldBook, traverse);
            editTraverse.TraverseReloaded += new EditTraverseControl.TraverseReloadedEventHandler(editInfo.editTraverseInfo_TraverseReloaded);

            // Create statistics control
            EditTraverseStatistics editStatistics = new EditTraverseStatistics(graphDocFieldBook, traverse);
            editTraverse.TraverseReloaded += new EditTraverseControl.TraverseReloadedEventHandler(editStatistics.editTraverseStatistics_TraverseReloaded);

            // Set controls
            List<Control> controls = new List<Control>();
            List<string> captions = new List<string>();
            controls.Add(editTraverse); captions.Add(CPTG3DStrings.Data);
            controls.Add(editInfo); captions.Add(CPTG3DStrings.String31);
            // The statistics control is created and subscribed either way; only its tab depends on
            // the least-squares flag.
            if (traverse.IsLeastSquare)
            {
                controls.Add(editStatistics); captions.Add(CPTG3DStrings.String32);
            }

            // Create panels
            this.InsertPanels(controls, graphDocFieldBook, 0.7f, captions, ObjectTypeFilter.FieldBook, InheritableBoolean.True, InheritableBoolean.True);

            // Open graph
            this.GraphDoc.Opened = true;
            this.GraphViewPlan.Focus();
            this.RefreshViews();
        }

        /// <summary>
        /// GraphDoc must be a field book and a plan view must exist. Grid selection is mirrored
        /// into the plan view. Once the layout is built, the first station is selected when there
        /// is one, so the view opens with it highlighted.
        /// </summary>
        public void CreateRadialShotsControls(CPSurveyRadialShots radialShots)
        {
            CPGraphDocSurveyFieldBook graphDocFieldBook = (CPGraphDocSurveyFieldBook)this.GraphDoc;

            // Create edit control
            EditRadialShot edit = new EditRadialShot(graphDocFieldBook, radialShots, this);
            edit.PointsSelected += new Dialogs.DlgBasic.EditControlParent.PointsSelectedEventHandler(this.editControl_CoordinatesSelected);
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, graphDocFieldBook, 0.7f, CPTG3DStrings.String33, ObjectTypeFilter.RadialShots, InheritableBoolean.True, InheritableBoolean.True);

            // Open graph
            this.GraphDoc.Opened = true;
            this.GraphViewPlan.Focus();
            this.RefreshViews();

            // Select first station if exists
            if (radialShots.Stations.Count > 0)
                edit.SelectFirstStation();
        }

        /// <summary>
        /// Mirrors a set of grid points into the plan view's selection; it needs a plan view.
        /// </summary>
        private void editRadialShots_SelectedRowChanged(List<CPGraphPoint> graphPoints)
        {
            this.GraphViewPlan.SelectPoints(graphPoints);
        }

        /// <summary>
        /// Coordinates editor sharing the layout with the views. All its grid events are wired:
        /// selection, deletion, addition and update reach the plan view, and document creation goes
        /// to the host. Half of the width goes to the editor.
        /// </summary>
        public void CreateTopographicControls()
        {
            EditCoordinates edit = new EditCoordinates((CPGraphDocCoordinates)this.GraphDoc, this);
            edit.PointsSelected += new Dialogs.DlgBasic.EditControlParent.PointsSelectedEventHandler(this.editControl_CoordinatesSelected);
            edit.PointsDeleted += new Dialogs.DlgBasic.EditControlParent.PointsDeletedEventHandler(this.editControl_CoordinatesDeleted);
            edit.PointsAdded += new Dialogs.DlgBasic.EditControlParent.PointsAddedEventHandler(this.editControl_CoordinatesAdded);
            edit.PointsUpdated += new Dialogs.DlgBasic.EditControlParent.PointsUpdatedEventHandler(this.editControl_CoordinatesUpdated);
            edit.DocumentCreated += new DocumentCreatedEventHandler(this.editCoordinate_DocumentCreated);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushBasicUndoEvent += new Dialogs.DlgBasic.EditControlParent.PushBasicUndoEventHandler(this.editControl_PushBasicUndoEvent);
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 0.5f, CPTG3DStrings.String22, ObjectTypeFilter.PointsCloud, InheritableBoolean.True, InheritableBoolean.True);

            // Components
            this.GraphDoc.Opened = true;
            this.GraphViewPlan.Focus();
            this.RefreshViews();
        }

        #endregion Create objects - CoordinatesDoc - Topographic

        #region Create objects - CoordinatesDoc - UTM

        /// <summary>
        /// Coordinates editor with a proportion of 1, so it fills the whole control with no caption
        /// or auto-hide button. Only selection and undo events are wired, and no plan view is
        /// focused or refreshed.
        /// </summary>
        public void CreateUTMControls()
        {
            EditCoordinates edit = new EditCoordinates((CPGraphDocCoordinates)this.GraphDoc, this);
            edit.PointsSelected += new Dialogs.DlgBasic.EditControlParent.PointsSelectedEventHandler(this.editControl_CoordinatesSelected);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushBasicUndoEvent += new Dialogs.DlgBasic.EditControlParent.PushBasicUndoEventHandler(this.editControl_PushBasicUndoEvent);
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 1, CPTG3DStrings.String23, ObjectTypeFilter.PointsCloud, InheritableBoolean.False, InheritableBoolean.False);

            // Components
            this.GraphDoc.Opened = true;
        }

        #endregion Create objects - AlignmentsDoc - UTM

        #region Create objects - CoordinatesDoc - Cartesian

        /// <summary>
        /// Same full-size coordinates layout as the UTM variant, with a different caption.
        /// </summary>
        public void CreateCartesianControls()
        {
            EditCoordinates edit = new EditCoordinates((CPGraphDocCoordinates)this.GraphDoc, this);
            edit.PointsSelected += new Dialogs.DlgBasic.EditControlParent.PointsSelectedEventHandler(this.editControl_CoordinatesSelected);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushBasicUndoEvent += new Dialogs.DlgBasic.EditControlParent.PushBasicUndoEventHandler(this.editControl_PushBasicUndoEvent);
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 1, CPTG3DStrings.String24, ObjectTypeFilter.PointsCloud, InheritableBoolean.False, InheritableBoolean.False);

            // Components
            this.GraphDoc.Opened = true;
        }

        #endregion Create objects - AlignmentsDoc - Cartesian

        #region Create objects - CoordinatesDoc - Geodetic

        /// <summary>
        /// GraphDoc must be a CPGraphDocGeodetic. The editor fills the control, and only undo
        /// events are wired, so grid selection is not mirrored into any view.
        /// </summary>
        public void CreateGeodeticControls()
        {
            EditGeodetic edit = new EditGeodetic((CPGraphDocGeodetic)this.GraphDoc, this);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushBasicUndoEvent += new Dialogs.DlgBasic.EditControlParent.PushBasicUndoEventHandler(this.editControl_PushBasicUndoEvent);
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 1, CPTG3DStrings.String25, ObjectTypeFilter.PointsCloud, InheritableBoolean.False, InheritableBoolean.False);

            // Open graph
            this.GraphDoc.Opened = true;
        }

        #endregion Create objects - AlignmentsDoc - Geodetic

        #region Create objects - LevelingDoc

        /// <summary>
        /// A full-size leveling editor with no undo or selection events wired here. An `as` cast is
        /// used, so another document type reaches the editor as null.
        /// </summary>
        public void CreateLevelingControls()
        {
            EditLevelingControl edit = new EditLevelingControl(this.GraphDoc as CPGraphDocLeveling, this);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 1, CPTG3DStrings.Leveling, ObjectTypeFilter.PointsCloud, InheritableBoolean.False, InheritableBoolean.False);

            // Open graph
            this.GraphDoc.Opened = true;
        }

        #endregion Create objects - LevelingDoc

        #region CoordinatesDoc - Common events

        /// <summary>
        /// Selects the desired points from the grid
        /// </summary>
        public void editControl_CoordinatesSelected(List<CPGraphPoint> graphPoints)
        {
            // Does nothing when there is no plan view, so editors docked without a plan view can
            // still raise the event.
            if (this.GraphViewPlan == null)
                return;

            this.GraphViewPlan.SelectPoints(graphPoints);
        }

        /// <summary>
        /// Grid deletions are applied to the plan view through DeletePoints; nothing happens when
        /// there is no plan view.
        /// </summary>
        public void editControl_CoordinatesDeleted(List<CPGraphPoint> graphPoints)
        {
            if (this.GraphViewPlan == null)
                return;

            this.GraphViewPlan.DeletePoints(graphPoints);
        }

        /// <summary>
        /// Added or updated rows trigger a full refresh with fitting, so new points outside the
        /// current extent become visible.
        /// </summary>
        private void editControl_CoordinatesAdded()
        {
            this.RefreshViews();
        }

        private void editControl_CoordinatesUpdated()
        {
            this.RefreshViews();
        }

        /// <summary>
        /// After undoing, the calling editor's buttons follow the shared manager's state, and the
        /// views are redrawn to show the restored model.
        /// </summary>
        public void editControl_CoordinatesUndo(EditControlParent editControl)
        {
            this.UndoManager.Undo();
            editControl.CheckUndoRedoButtons(this.UndoManager.HasUndo, this.UndoManager.HasRedo);
            this.RefreshViews();
        }

        /// <summary>
        /// Mirror of the undo handler: redo, sync the buttons, then refresh the views.
        /// </summary>
        public void editControl_CoordinatesRedo(EditControlParent editControl)
        {
            this.UndoManager.Redo();
            editControl.CheckUndoRedoButtons(this.UndoManager.HasUndo, this.UndoManager.HasRedo);
            this.RefreshViews();
        }

        /// <summary>
        /// Grid entries are given the plan view before they are stored, so undoing them later can
        /// update that view. Every other entry is pushed as it is. The editor's buttons are then
        /// set from the shared manager.
        /// </summary>
        public void editControl_CoordinatesPush(EditControlParent editControl, CPUndoType undoType)
        {
            // Pass the graphview to the grid undo types
            if (undoType.UndoType == UndoType.Grid)
            {
                // An entry whose UndoType is Grid is expected to be a CPUndoTypeGrid, since the
                // `as` result is used without a check.
                CPUndoTypeGrid undoGrid = undoType as CPUndoTypeGrid;
                undoGrid.GraphView = this.GraphViewPlan;
            }

            // Push into the stack
            this.UndoManager.Push(undoType);
            editControl.CheckUndoRedoButtons(this.UndoManager.HasUndo, this.UndoManager.HasRedo);
        }

        /// <summary>
        /// Wraps the editor's basic undo object in a CPUndoTypeBasic so the shared stack holds only
        /// undo types.
        /// </summary>
        private void editControl_PushBasicUndoEvent(EditControlParent editControl, CPUndoBasic undoObject)
        {
            CPUndoTypeBasic undoType = new CPUndoTypeBasic(undoObject);
            this.UndoManager.Push(undoType);
            editControl.CheckUndoRedoButtons(this.UndoManager.HasUndo, this.UndoManager.HasRedo);
        }

        /// <summary>
        /// Empties both stacks of the shared manager, then updates the calling editor's buttons.
        /// </summary>
        private void editControl_ClearUndoRedo(EditControlParent editControl)
        {
            this.UndoManager.ClearStacks();
            editControl.CheckUndoRedoButtons(this.UndoManager.HasUndo, this.UndoManager.HasUndo);
        }

        /// <summary>
        /// Passes a document created in the coordinates editor on to the host, keeping the original
        /// sender.
        /// </summary>
        private void editCoordinate_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            // Raise events
            if (this.DocumentCreated != null)
                this.DocumentCreated(sender, e);
        }

        /// <summary>
        /// The manager is shared, so clearing it once is enough. The loop stops at the first
        /// EditControlParent in the main container, only to update that editor's buttons. If the
        /// container holds no such editor, the stacks are left as they are.
        /// </summary>
        public void ClearUndoStacks()
        {
            foreach (Control control in this.panelControlContainer.Controls)
            {
                if (control is EditControlParent)
                {
                    // Clear undo manager
                    this.UndoManager.ClearStacks();
                    (control as EditControlParent).CheckUndoRedoButtons(this.UndoManager.HasUndo, this.UndoManager.HasRedo);

                    // Do it only for one control
                    break;
                }
            }
        }
        #endregion CoordinatesDoc - Common events

        #region Create objects - RoadDoc - Horizontal

        /// <summary>
        /// GraphDoc must be a CPGraphDocRoad, and a plan view must exist. Rotation and projection
        /// changes are switched off on the plan view's first engine. The horizontal study button is
        /// enabled only while the alignment has no curves: with 0 curves it is enabled, and after
        /// the first curve the count-change handler disables it.
        /// </summary>
        public void CreateRoadControls()
        {
            CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)this.GraphDoc;
            // Create horizontal alignment edit
            EditHAlignmentControl edit = new EditHAlignmentControl(graphDocRoad.HAlignment, graphDocRoad.CurrentProjectDoc, this);
            edit.PihSelected += new Bentley.topoGRAPH.Dialogs.Roads.EditHAlignmentControl.PihSelectedEventHandler(this.editRoad_PihSelected);
            edit.PihCreated += new PHICreatedEventHandler(this.editRoad_PihCreated);
            edit.CurveSelected += new Bentley.topoGRAPH.Dialogs.Roads.EditHAlignmentControl.CurveSelectedEventHandler(this.editRoad_CurveSelected);
            edit.HorizontalStudyCreated += new HorizontalStudyCreatedEventHandler(this.editRoad_HorizontalStudyCreated);
            edit.HorizontalCurveCountChanged += new HorizontalCurveCountChangedEventHandler(this.editRoad_HorizontalCurveCountChanged);
            edit.OpenStakeoutWindow += new OpenItemWindowEventHandler(this.edit_OpenDocumentWindow);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushPropertyGridEvent += new Dialogs.DlgBasic.EditControlParent.PushPropertyGridEventHandler(this.editControl_CoordinatesPush);
            this.Grids.Add(edit.GridPIH);
            this.Grids.Add(edit.GridCurves);

            // Create panel
            CreateFirstPanel(edit, graphDocRoad, 0.5f, CPTG3DStrings.String26, ObjectTypeFilter.PointsCloud, InheritableBoolean.True, InheritableBoolean.True);

            // Open graph for processes
            graphDocRoad.Opened = true;
            this.GraphViewPlan.Focus();

            // The plan view must have at least one engine, because index 0 is read without a
            // check.
            this.GraphViewPlan.Engines[0].AllowRotate = false;

            // Avoid projection change
            this.GraphViewPlan.Engines[0].AllowProjectionChange = false;

            this.GraphViewPlan.EnableHStudyButton(graphDocRoad.HAlignment.Curves.Count == 0);
            this.RefreshViews();
        }

        /// <summary>
        /// Keeps the study button in step with the curve count reported by the editor: enabled at
        /// 0, disabled otherwise.
        /// </summary>
        private void editRoad_HorizontalCurveCountChanged(int curveCount)
        {
            this.GraphViewPlan.EnableHStudyButton(curveCount == 0);
        }

        /// <summary>
        /// After the editor places a PIH, the plan view stops its interactive mode and clears its
        /// prompt.
        /// </summary>
        private void editRoad_PihCreated(CPPoint3D point)
        {
            this.GraphViewPlan.MouseOp = MouseOperation.None;

            // Update
            this.GraphViewPlan.Prompt = "";
        }

        /// <summary>
        /// Same reset as for a PIH, and EndObjectCreation is also raised so the host knows creation
        /// is over.
        /// </summary>
        private void editRoad_HorizontalStudyCreated()
        {
            this.GraphViewPlan.MouseOp = MouseOperation.None;

            this.GraphViewPlan.Prompt = "";
            this.OnEndObjectCreationEvent();
        }

        /// <summary>
        /// Clears the plan selection, then scans every layer for the CPGraphPhi whose Pih matches
        /// with ==. The first match is selected and the scan ends. A null PIH, or a document that
        /// is not a road document, just leaves the selection empty.
        /// </summary>
        private void editRoad_PihSelected(CPPhi pih)
        {
            // Deselect all
            this.GraphViewPlan.SelectionManager.UnselectAllObjects();
            if (pih != null && this.GraphDoc is CPGraphDocRoad)
            {
                // Set pih in Graph
                EditHAlignmentControl edit = (EditHAlignmentControl)this.Control;

                // Search Pih in graph
                foreach (CPLayer layer in this.GraphDoc.LayerCollection.Layers)
                {
                    foreach (CPGraphObject graphObj in layer.ObjectCollection)
                    {
                        if (graphObj is CPGraphPhi)
                        {
                            CPGraphPhi graphPhi = graphObj as CPGraphPhi;
                            if (graphPhi.Pih == pih)
                            {
                                // Marks object
                                this.GraphViewPlan.SelectionManager.AddObject(graphPhi, this.GraphViewPlan.EngineFilter);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scan for horizontal curves, matched through the Curve property; only the first
        /// match is selected.
        /// </summary>
        private void editRoad_CurveSelected(CPCurveH curve)
        {
            // Deselect all
            this.GraphViewPlan.SelectionManager.UnselectAllObjects();
            if (curve != null && this.GraphDoc is CPGraphDocRoad)
            {
                // Set curve in Graph
                EditHAlignmentControl edit = (EditHAlignmentControl)this.Control;

                // Search curve in graph
                foreach (CPLayer layer in this.GraphDoc.LayerCollection.Layers)
                {
                    foreach (CPGraphObject graphObj in layer.ObjectCollection)
                    {
                        if (graphObj is CPGraphCurveH)
                        {
                            CPGraphCurveH graphCurve = graphObj as CPGraphCurveH;
                            if (graphCurve.Curve == curve)
                            {
                                // Marks object
                                this.GraphViewPlan.SelectionManager.AddObject(graphCurve, this.GraphViewPlan.EngineFilter);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works on the profile view, so a profile view must exist. PIVs are matched through the
        /// Piv property, and the first match is selected.
        /// </summary>
        private void editRoad_PivSelected(CPPiv piv)
        {
            // Deselect all
            this.GraphViewProfile.SelectionManager.UnselectAllObjects();
            if (piv != null && this.GraphDoc is CPGraphDocRoad)
            {
                // Set piv in Graph
                EditVAlignmentControl edit = (EditVAlignmentControl)this.Control;

                // Search Piv in graph
                foreach (CPLayer layer in this.GraphDoc.LayerCollection.Layers)
                {
                    foreach (CPGraphObject graphObj in layer.ObjectCollection)
                    {
                        if (graphObj is CPGraphPiv)
                        {
                            CPGraphPiv graphPiv = graphObj as CPGraphPiv;
                            if (graphPiv.Piv == piv)
                            {
                                // Marks object
                                this.GraphViewProfile.SelectionManager.AddObject(graphPiv, this.GraphViewProfile.EngineFilter);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other searches, vertical curves are matched through the graph object's
        /// Reference rather than a curve property.
        /// </summary>
        private void editRoad_CurveVSelected(CPCurveV curve)
        {
            // Deselect all
            this.GraphViewProfile.SelectionManager.UnselectAllObjects();
            if (curve != null && this.GraphDoc is CPGraphDocRoad)
            {
                // Set curve in Graph
                EditVAlignmentControl edit = (EditVAlignmentControl)this.Control;

                // Search curve in graph
                foreach (CPLayer layer in this.GraphDoc.LayerCollection.Layers)
                {
                    foreach (CPGraphObject graphObj in layer.ObjectCollection)
                    {
                        if (graphObj is CPGraphCurveV)
                        {
                            CPGraphCurveV graphCurve = graphObj as CPGraphCurveV;
                            if (graphCurve.Reference == curve)
                            {
                                // Marks object
                                this.GraphViewProfile.SelectionManager.AddObject(graphCurve, this.GraphViewProfile.EngineFilter);
                                return;
                            }
                        }
                    }
                }
            }
        }

        #endregion Create objects - RoadDoc - Horizontal

        #region Create objects - RoadDoc - Stakeout

        /// <summary>
        /// Builds the profile view here from the stakeout and its profile guid, before the editor
        /// is created. The saved layout is looked up with the HorizontalAlignment filter, and a
        /// plan view must already exist for the focus call. The views refresh whenever stakes are
        /// inserted into the stakeout.
        /// </summary>
        public void CreateStakeoutControls(CPStakeout stakeout)
        {
            // Create panel for graph
            this.CreateGraphView(new CPObjectFilter(ObjectTypeFilter.Stakeout, stakeout, stakeout.GuidProfile), CPEngineControl.CPPointOfView.Free);

            // Create panel
            EditStakesControl edit = new EditStakesControl(stakeout, this);
            edit.GetExistingDocs += new GetExistingDocEventHandler(this.edit_GetExistingDoc);
            edit.OpenVerticalAlignmentWindow += new OpenItemWindowEventHandler(this.edit_OpenDocumentWindow);
            edit.OpenSectionsWindow += new OpenItemWindowEventHandler(this.edit_OpenDocumentWindow);
            edit.StakeSelected += new EditStakesControl.StakeSelectedEventHandler(this.editStake_StakeSelected);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            this.Grids.Add(edit.Grid);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 0.5f, CPTG3DStrings.String27, ObjectTypeFilter.HorizontalAlignment, InheritableBoolean.True, InheritableBoolean.True);

            // Components
            this.GraphViewPlan.Focus();
            this.RefreshViews();
            // Subscribes to the model itself, so stakes inserted by any code path trigger a
            // refresh of both views.
            stakeout.StakesInserted += new CPStakeout.StakesInsertedEventHandler(this.docView_StakesInserted);
            this.GraphDoc.Opened = true;
        }

        /// <summary>
        /// Vertical alignment, sections and stakeout window requests from the editors are all
        /// raised to the host through OpenItemWindow.
        /// </summary>
        private void edit_OpenDocumentWindow(CPObject mainObject)
        {
            this.OnOpenItemWindow(mainObject);
        }

        /// <summary>
        /// The inserted stakes are not examined; both views are redrawn with fitting.
        /// </summary>
        public void docView_StakesInserted(List<CPStake> stakes)
        {
            this.RefreshViews();
        }

        /// <summary>
        /// Needs both views. Both selections are cleared, then the layer named Stakeout is searched
        /// for the first polyline or label that references the stake, which is selected in the plan
        /// view. The layer named Profile is then searched the same way for the profile view. The
        /// found flag also ends the outer loop, so each view selects at most one object.
        /// </summary>
        private void editStake_StakeSelected(CPStake stake)
        {
            // Deselect all
            this.GraphViewPlan.SelectionManager.UnselectAllObjects();
            this.GraphViewProfile.SelectionManager.UnselectAllObjects();
            if (stake != null && this.GraphDoc is CPGraphDocRoad)
            {
                EditStakesControl edit = (EditStakesControl)this.Control;

                // Search stake in plan
                bool found = false;
                foreach (CPLayer layer in this.GraphDoc.LayerCollection.Layers)
                {
                    // Layers are matched by name against the localized strings, so a layer is only
                    // searched when its name equals the string exactly.
                    if (layer.Name == CPTG3DStrings.Stakeout)
                    {
                        foreach (CPGraphObject graphObj in layer.ObjectCollection)
                        {
                            if (graphObj is CPGraphPolyline || graphObj is CPGraphLabel)
                            {
                                if (graphObj.Reference == stake)
                                {
                                    // Marks object
                                    this.GraphViewPlan.SelectionManager.AddObject(graphObj, this.GraphViewPlan.EngineFilter);
                                    found = true;
                                    break;
                                }
                            }
                        }

                        if (found)
                            break;
                    }
                }

                // Search stake in profile
                found = false;
                foreach (CPLayer layer in this.GraphDoc.LayerCollection.Layers)
                {
                    if (layer.Name == CPTG3DStrings.Profile)
                    {
                        foreach (CPGraphObject graphObj in layer.ObjectCollection)
                        {
                            if (graphObj is CPGraphPolyline || graphObj is CPGraphLabel)
                            {
                                if (graphObj.Reference == stake)
                                {
                                    // Marks object
                                    this.GraphViewProfile.SelectionManager.AddObject(graphObj, this.GraphViewProfile.EngineFilter);
                                    found = true;
                                    break;
                                }
                            }
                        }

                        if (found)
                            break;
                    }
                }
            }
        }
        #endregion Create objects - RoadDoc - Stakeout

        #region Create objects - RoadDoc - Vertical

        /// <summary>
        /// The profile view must exist, since it is the one focused, so the document view has to be
        /// built with a vertical alignment filter. The PIV, curve and grade grids are all added,
        /// and PIV and curve selection is mirrored into the profile view.
        /// </summary>
        public void CreateVAlignmentControls(CPVAlignment vAlignment)
        {
            EditVAlignmentControl edit = new EditVAlignmentControl(vAlignment, this.GraphDoc.CurrentProjectDoc, this);
            edit.OpenSectionsWindow += new OpenItemWindowEventHandler(this.edit_OpenDocumentWindow);
            edit.PivSelected += new Bentley.topoGRAPH.Dialogs.Roads.EditVAlignmentControl.PivSelectedEventHandler(this.editRoad_PivSelected);
            edit.CurveSelected += new Bentley.topoGRAPH.Dialogs.Roads.EditVAlignmentControl.CurveSelectedEventHandler(this.editRoad_CurveVSelected);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushPropertyGridEvent += new Dialogs.DlgBasic.EditControlParent.PushPropertyGridEventHandler(this.editControl_CoordinatesPush);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            this.Grids.Add(edit.GridPIV);
            this.Grids.Add(edit.GridCurves);
            this.Grids.Add(edit.GridGrade);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 0.5f, CPTG3DStrings.String28, ObjectTypeFilter.VerticalAlignment, InheritableBoolean.True, InheritableBoolean.True);

            // Open graph to avoid problem of first graph
            this.GraphDoc.Opened = true;
            this.GraphViewProfile.Focus();
            this.RefreshViews();
        }

        #endregion Create objects - AlignmentsDoc - Vertical

        #region Create objects - RoadDoc - Sections

        /// <summary>
        /// Grid selection and deletion in the sections editor act on the profile view, which must
        /// exist for the focus call. The editor can also clear the shared undo stacks.
        /// ShowGraphProfile is called only after the layout is built and the document is marked
        /// opened.
        /// </summary>
        public void CreateSectionControls(CPSections sections)
        {
            EditSectionsControl edit = new EditSectionsControl(sections, this.GraphDoc.CurrentProjectDoc, this);
            edit.SelectObjects += new EditSectionsControl.SelectPointsEventHandler(this.editSections_SectionPointSelected);
            edit.PointsDeleted += new EditSectionsControl.DeletePointsEventHandler(this.editSections_PointsDeleted);
            edit.UndoEvent += new Dialogs.DlgBasic.EditControlParent.UndoEventHandler(this.editControl_CoordinatesUndo);
            edit.RedoEvent += new Dialogs.DlgBasic.EditControlParent.RedoEventHandler(this.editControl_CoordinatesRedo);
            edit.PushGridEvent += new Dialogs.DlgBasic.EditControlParent.PushGridEventHandler(this.editControl_CoordinatesPush);
            edit.ClearStacksEvent += new Dialogs.DlgBasic.EditControlParent.ClearStacksEventHandler(this.editControl_ClearUndoRedo);
            this.Grids.Add(edit.GridStakes);
            this.Grids.Add(edit.GridPoints);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 0.5f, CPTG3DStrings.String29, ObjectTypeFilter.Section, InheritableBoolean.True, InheritableBoolean.True);

            // Components
            this.GraphDoc.Opened = true;
            this.GraphViewProfile.Focus();
            edit.ShowGraphProfile(true);
        }

        /// <summary>
        /// Needs the profile view. Load calls this only for CPSections main objects, after their
        /// profile view has been created.
        /// </summary>
        public void AllowDragDrop()
        {
            this.GraphViewProfile.AllowDragDrop();
            this.GraphViewProfile.DragEnter += GraphViewPlan_DragEnter;
            this.GraphViewProfile.DragDrop += GraphViewPlan_DragDrop;
        }

        private void GraphViewPlan_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void GraphViewPlan_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag entering the profile view is shown with the copy effect.
            e.Effect = DragDropEffects.Copy;
        }

        #endregion Create objects - AlignmentsDoc - Sections

        #region Create objects - RoadDoc - Volumes

        /// <summary>
        /// The volumes editor fills the whole control with no caption and no undo events; its
        /// stakes grid is added and the views are refreshed with fitting.
        /// </summary>
        public void CreateVolumesControls(CPVolumes volumes)
        {
            EditVolumesControl edit = new EditVolumesControl(volumes);
            edit.Dock = DockStyle.Fill;
            this.Grids.Add(edit.GridStakes);

            // Create panel
            CreateFirstPanel(edit, this.GraphDoc, 1, CPTG3DStrings.Volumes, ObjectTypeFilter.Volumes, InheritableBoolean.False, InheritableBoolean.False);

            // Open graph to avoid problem of first graph
            this.GraphDoc.Opened = true;
            this.RefreshViews();
        }

        #endregion Create objects - RoadDoc - Volumes
    }
}
