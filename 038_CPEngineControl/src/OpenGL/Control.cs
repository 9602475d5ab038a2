/*
 * Hosts OpenGL rendering and mouse and keyboard editing inside a Windows Forms control. Every
 * instance draws through the context of one static master control, which InitializeOpenGlControl
 * creates before any other; SetCurrentContext rebinds that context and reloads this instance's
 * viewport and matrices whenever a different instance used it last. Scene content arrives through
 * the LoadDrawables and LoadObjectDrawables events as flat drawable streams, which
 * TranslateDrawables turns into CPObjectGL objects held in a CPOpenGLData that several controls
 * may share; stored coordinates are relative to a translation point and get it added back when
 * handed to callers. Render draws rubberbands, objects, blips, fence and overlays, then swaps the
 * master's buffers. Picking uses GL selection mode with integer names for objects and mesh edges,
 * and colour-coded renders read back around the cursor for cloud points, mesh vertices and blips.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace CPEngineControl.OpenGL
{
    public delegate void CreateOpenGLControlEvent(Object sender, EventArgs e);

    /// <summary>
    /// OpenGL Control class. Derived from OpenTK GLControl.
    /// Use this class as an OpenGL control in Windows Forms
    /// </summary>
    public class CPOpenGLControl : GLControl, Interfaces.IEngineControl
    {
        #region constants
        /// <summary>
        /// Minimal fence point name.
        /// </summary>
        const int MIN_FENCE_NAME = 20;

        /// <summary>
        /// Minimal graphobject name (including symbols, texts, points etc). From 0 to 19 will be the editor objects like boundary reference points, the fence points, limit box vertices and middle reference points, the cursor etc.
        /// </summary>
        const int MIN_GRAPHOBJECT_NAME = 100;
        #endregion

        #region internal fields
        /// <summary>
        /// Static master instance for sharing current context. OGL State is independent of UI parent
        /// </summary>
        internal static CPOpenGLControl OpenGLControlMaster = null;
        #endregion

        #region public fields
        /// <summary>
        /// Load drawables event
        /// </summary>
        public event Events.LoadDrawables LoadDrawables;

        /// <summary>
        /// Load object drawables event
        /// </summary>
        public event Events.LoadObjectDrawables LoadObjectDrawables;

        /// <summary>
        /// Object selected event
        /// </summary>
        public event Events.ObjectSelected ObjectSelected;
        
        /// <summary>
        /// Triangle edge selected event
        /// </summary>
        public event Events.TriangleEdgeSelected TriangleEdgeSelected;

        /// <summary>
        /// Triangle vertex selected event
        /// </summary>
        public event Events.TriangleVertexSelected TriangleVertexSelected;

        /// <summary>
        /// Snap selection event
        /// </summary>
        public event Events.SnapSelection SnapSelection;
        
        /// <summary>
        /// Mouse over blip event
        /// </summary>
        public event Events.MouseOverBlip MouseOverBlip;

        /// <summary>
        /// Blip clicked event
        /// </summary>
        public event Events.BlipClicked BlipClicked;
        #endregion

        #region public properties
        /// <summary>
        /// Get or set the painting parent control
        /// </summary>
        public System.Windows.Forms.Control OwnerPanel { get; set; } = null;

        /// <summary>
        /// Cursor position in UCS coordinates
        /// </summary>
        public TortaTix.Point.CPPoint3D CursorPosition { get; set; } = null;

        /// <summary>
        /// Selection region pointer. Used when graphwindow command requests a selection. Will appear a "green bounding box" on screen.
        /// </summary>
        public TortaTix.Point.CPPoint3D RegionSelectionPoint { get; set; } = null;

        /// <summary>
        /// Engine type getter. Always returns CPEngineType.OpenGL
        /// </summary>
        public CPEngineType EngineType { get; private set; }

        /// <summary>
        /// Limit box OpenGL data property. Used for draw the limit box with openGL primitives
        /// </summary>
        internal CPLimitBoxGL LimitBoxGL { get; set; } = null;

        /// <summary>
        /// Limit box on/off getter and setter
        /// </summary>
        public bool LimitBoxOn
        {
            get
            {
                return this.LimitBoxGL.On;
            }

            set
            {
                this.LimitBoxGL.On = value;

                // Turning the box on while its maximum is not valid seeds both corners from the
                // current scene bounds, so a first-time box starts wrapped around everything
                // MaxMin last measured.
                if (this.LimitBoxGL.On && !this.LimitBoxGL.Max.IsValid())
                {
                    this.LimitBoxGL.Max = new TortaTix.Point.CPPoint3D(this.MaxPoint);
                    this.LimitBoxGL.Min = new TortaTix.Point.CPPoint3D(this.MinPoint);
                }

                // The box's handle blips live in the same shared blip collection as all other
                // blips, so they are added here to be drawn and hover-picked only while the box is
                // on, and removed again when it is switched off.
                if (this.LimitBoxGL.On)
                {
                    this.LimitBoxGL.AddBlips(this.OpenGlData.Blips);
                }
                else
                {
                    this.LimitBoxGL.RemoveBlips(this.OpenGlData.Blips);
                }
            }
        }

        /// <summary>
        /// Limit box getter. 
        /// </summary>
        /// <returns>LimitBox struct</returns>
        public TortaTix.PointCloud.CPLimitBox LimitBox
        {
            get
            {
                // A fresh CPLimitBox is built on every read; when the box is off, Max and Min are
                // left at whatever the CPLimitBox constructor sets.
                TortaTix.PointCloud.CPLimitBox result = new TortaTix.PointCloud.CPLimitBox();
                result.On = this.LimitBoxGL.On;

                if (this.LimitBoxGL.On)
                {
                    result.Max = new TortaTix.Point.CPPoint3D(this.LimitBoxGL.Max);
                    result.Min = new TortaTix.Point.CPPoint3D(this.LimitBoxGL.Min);
                    // LimitBoxGL keeps its corners relative to the translation point like all
                    // drawn geometry, so the translation is added back to give world coordinates;
                    // e.g. an internal Max of (10,0,0) with translation (500,200,0) is returned as
                    // (510,200,0).
                    result.Max += this.TranslationPoint;
                    result.Min += this.TranslationPoint;
                }

                return result;
            }
        }

        /// <summary>
        /// Getter and setter of fence points
        /// </summary>
        /// <returns>List of points</returns>
        public TortaTix.PointCloud.CPFence Fence
        {
            get
            {
                // Fence, bounds, blips, rubberbands, colours and the translation point come from
                // OpenGlData, which controls built with the same parentOGL share, so setting them
                // on one control changes what all of those controls draw.
                return this.OpenGlData.Fence;
            }

            set
            {
                this.OpenGlData.Fence = value;
            }
        }

        /// <summary>
        /// Maximum axes point
        /// </summary>
        public TortaTix.Point.CPPoint3D MaxPoint
        {
            get
            {
                return this.OpenGlData.MaxPoint;
            }

            set
            {
                this.OpenGlData.MaxPoint = value;
            }
        }

        /// <summary>
        /// Minimum axes point
        /// </summary>
        public TortaTix.Point.CPPoint3D MinPoint
        {
            get
            {
                return this.OpenGlData.MinPoint;
            }

            set
            {
                this.OpenGlData.MinPoint = value;
            }
        }

        /// <summary>
        /// Indicates that we are in rotation mode
        /// </summary>
        public bool Rotating { get; set; }

        /// <summary>
        /// Allows the user to rotate the camera
        /// </summary>
        public bool AllowRotate { get; set; }

        /// <summary>
        /// Allows the user to change the projection type
        /// </summary>
        public bool AllowProjectionChange { get; set; }

        /// <summary>
        /// Indicates that we are in panning mode
        /// </summary>
        public bool Translating { get; set; }

        /// <summary>
        /// Flag handle mouse left click
        /// </summary>
        public bool HandleMouseLeftClick { get; set; }

        /// <summary>
        /// Flag handle mouse right click
        /// </summary>
        public bool HandleMouseRightClick { get; set; }

        /// <summary>
        /// Objects filter getter and setter
        /// </summary>
        /// <returns>CPObjectFilter class</returns>
        public SysaNix.CPObjectFilter Filter { get; set; }

        /// <summary>
        /// Editor the active flag
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Blips picture size getter and setter
        /// </summary>
        public int BlipSize
        {
            get
            {
                return this.OpenGlData.Blips.Size;
            }

            set
            {
                this.OpenGlData.Blips.Size = value;
            }
        }

        /// <summary>
        /// Blips picture color getter and setter
        /// </summary>
        public System.Drawing.Color BlipColor
        {
            get
            {
                return this.OpenGlData.Blips.Color;
            }

            set
            {
                this.OpenGlData.Blips.Color = value;
            }
        }

        /// <summary>
        /// Shade getter and setter
        /// </summary>
        public bool Shade
        {
            get
            {
                // Shade, pixel size, camera, projection, point of view and scale factors live in
                // OpenGlConfig instead, so they follow the configuration object passed to the
                // constructor, not the shared data.
                return this.OpenGlConfig.Shade;
            }

            set
            {
                this.OpenGlConfig.Shade = value;
            }
        }

        /// <summary>
        /// Pixel size getter and settter
        /// </summary>
        public int PixelSize
        {
            get
            {
                return this.OpenGlConfig.PixelSize;
            }

            set
            {
                this.OpenGlConfig.PixelSize = value;
            }
        }

        /// <summary>
        /// Controls constructed with the same CPOpenGLConfig instance share this camera. Camera
        /// changes reach the GL matrices only when InitializeRender or SetCurrentContext next loads
        /// them.
        /// </summary>
        public CPCameraGL Camera
        {
            get
            {
                return this.OpenGlConfig.Camera;
            }

            set
            {
                this.OpenGlConfig.Camera = value;
            }
        }

        /// <summary>
        /// XYZ getter and setter
        /// </summary>
        public bool IsXYZ
        {
            get
            {
                return this.OpenGlData.Axes.IsXYZ;
            }

            set
            {
                this.OpenGlData.Axes.IsXYZ = value;
            }
        }

        /// <summary>
        /// Show axes getter and setter
        /// </summary>
        public bool ShowAxes
        {
            get
            {
                return this.OpenGlConfig.ShowAxes;
            }

            set
            {
                this.OpenGlConfig.ShowAxes = value;
            }
        }

        /// <summary>
        /// Show ArcBall getter and setter
        /// </summary>
        public bool ShowArcBall
        {
            get
            {
                return this.OpenGlConfig.ShowArcBall;
            }

            set
            {
                this.OpenGlConfig.ShowArcBall = value;
            }
        }

        /// <summary>
        /// Show cursor getter and setter
        /// </summary>
        public bool ShowCursor
        {
            get
            {
                return this.OpenGlConfig.ShowCursor;
            }

            set
            {
                // The cursor line is allowed only in the Free point of view with orthogonal
                // projection; in any other case the requested value is ignored and the flag is
                // stored as false, e.g. setting true while in the Top view stores false. The check
                // runs only on assignment, not when the view later changes.
                if (this.PointOfView != CPPointOfView.Free || this.ProjectionType != CPProjectionType.Orthogonal)
                {
                    this.OpenGlConfig.ShowCursor = false;
                }
                else
                {
                    this.OpenGlConfig.ShowCursor = value;
                }
            }
        }

        /// <summary>
        /// Flag indicating if we are on mode selecting mesh edges
        /// </summary>
        public bool SelectingEdges { get; set; }

        /// <summary>
        /// Flag indicating if we are on mode selecting mesh vertices
        /// </summary>
        public bool SelectingVertices { get; set; }

        /// <summary>
        /// Flag indicating destroying
        /// </summary>
        public bool Destroying { get; set; }

        /// <summary>
        /// Origin that drawn coordinates are measured from: points, symbols, blips, fence and
        /// rubberband vertices are stored or drawn with it subtracted, and Get2Dto3D, LimitBox and
        /// FindPointByColor add it back before returning.
        /// </summary>
        private TortaTix.Point.CPPoint3D TranslationPoint
        {
            get
            {
                return this.OpenGlData.TranslationPoint;
            }

            set
            {
                this.OpenGlData.TranslationPoint = value;
            }
        }

        /// <summary>
        /// Returns the live rubberband list from the shared data, so callers read and change the
        /// very list DrawRubberbandLines draws, until ClearTemporaryList replaces it.
        /// </summary>
        public List<CPRubberband> TemporaryList
        {
            get
            {
                return this.OpenGlData.RubberbandObjects;
            }

            set
            {

            }
        }
        /// <summary>
        /// Flag indicating that GL is loaded and ready to use
        /// </summary>
        public bool GlLoaded { get; set; }

        /// <summary>
        /// OpenGL data instance
        /// </summary>
        private CPOpenGLData OpenGlData { get; set; }

        /// <summary>
        /// OpenGL config instance
        /// </summary>
        public CPOpenGLConfig OpenGlConfig { get; set; }

        /// <summary>
        /// Mouse position of last mouse move
        /// </summary>
        public int MouseX { get; set; }

        /// <summary>
        /// Mouse position of last mouse move
        /// </summary>
        public int MouseY { get; set; }

        /// <summary>
        /// Static pointer to inform that current context belongs to instance guid
        /// </summary>
        public Guid CurrentGuid { get; set; }

        /// <summary>
        /// Get projection type
        /// </summary>
        public CPProjectionType ProjectionType
        {
            get
            {
                // There is no setter here; projection changes go through SetProjectionType so that
                // ProjectionViewChanged is raised.
                return this.OpenGlConfig.ProjectionType;
            }
        }

        /// <summary>
        /// Get and set point of view
        /// </summary>
        public CPPointOfView PointOfView
        {
            get
            {
                return this.OpenGlConfig.PointOfView;
            }

            set
            {
                // Goes through SetPointOfView, which ignores the call until GL is loaded,
                // recalculates the camera position and raises ProjectionViewChanged.
                this.SetPointOfView(value);
            }

        }

        /// <summary>
        /// Horizontal scale to apply on model
        /// </summary>
        public double ScaleX
        {
            get
            {
                return this.OpenGlConfig.ScaleX;
            }

            set
            {
                this.OpenGlConfig.ScaleX = value;
            }
        }

        /// <summary>
        /// Vertical scale to apply on model
        /// </summary>
        public double ScaleY
        {
            get
            {
                return this.OpenGlConfig.ScaleY;
            }

            set
            {
                this.OpenGlConfig.ScaleY = value;
            }
        }

        /// <summary>
        /// Scale factor applied on the model x axis
        /// </summary>
        public double ScaleFactorX
        {
            get
            {
                // ScaleFactorX and ScaleFactorY scale the model's X and Z axes in InitializeRender
                // and SetCurrentContext; the Y axis is given 1 in both places.
                return this.OpenGlConfig.ScaleFactorX;
            }

            set
            {
                this.OpenGlConfig.ScaleFactorX = value;
            }
        }

        /// <summary>
        /// Scale factor applied on the model z axis
        /// </summary>
        public double ScaleFactorY
        {
            get
            {
                return this.OpenGlConfig.ScaleFactorY;
            }

            set
            {
                this.OpenGlConfig.ScaleFactorY = value;
            }
        }

        /// <summary>
        /// Background color
        /// </summary>
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return this.OpenGlData.BackgroundColor;
            }

            set
            {
                this.OpenGlData.BackgroundColor = value;
            }
        }

        /// <summary>
        /// Gets and sets selection color property
        /// </summary>
        public System.Drawing.Color SelectionColor
        {
            get
            {
                return this.OpenGlData.SelectionColor;
            }

            set
            {
                this.OpenGlData.SelectionColor = value;
            }
        }
        #endregion

        #region public events
        /// <summary>
        /// Event sent when projection type or view has changed
        /// </summary>
        public event ProjectionViewChangedEvent ProjectionViewChanged;
        #endregion

        #region private fields
        /// <summary>
        /// Mode of engine editor
        /// </summary>
        private enum EngineMode
        {
            /// <summary>
            /// Selection is the idle mode. OnMouseDown leaves it only when a left press lands on a
            /// limit-box middle blip (resizing) or vertex blip (moving), and OnMouseClick returns
            /// to it on the next click of any button.
            /// </summary>
            Selection,
            ResizingLimitBox,
            MovingLimitBox
        }

        /// <summary>
        /// Limit box resizing normal to the segment Origin-S0 unprojected
        /// </summary>
        private Vector3 limitBoxNormalS0;

        /// <summary>
        /// Limit box resizing normal to the segment Origin-S1 unprojected
        /// </summary>
        private Vector3 limitBoxNormalS1;

        /// <summary>
        /// Limit box resizing reference point unprojected
        /// </summary>
        private Vector3 limitBoxReference;

        /// <summary>
        /// Rotation mode enum
        /// </summary>
        enum Rotation { CameraPosition, CameraRotation };

        /// <summary>
        /// Rotation mode
        /// </summary>
        private Rotation rotationMode = Rotation.CameraPosition;

        /// <summary>
        /// Guid for instance identification
        /// </summary>
        private System.Guid guid = System.Guid.NewGuid();

        /// <summary>
        /// Editor mode of this instance
        /// </summary>
        private EngineMode mode = EngineMode.Selection;

        /// <summary>
        /// Flag to indicate first rendering occurred, and now can fit to the screen if needed
        /// </summary>
        private bool RenderedOnce = false;

        /// <summary>
        /// Flas informing fit to the screen was called after object selection had made objects visible
        /// </summary>
        private bool WaitingToFit = false;

        /// <summary>
        /// Store the blip pointedt the last left click
        /// </summary>
        private CPBlip blipUnderCursor;

        /// <summary>
        /// Anchor corner of the rubber window in control pixels, copied from the last mouse
        /// position by EnableRubberWindow; DrawRubberWindow uses it as the fixed corner and the
        /// current mouse position as the opposite one.
        /// </summary>
        private System.Drawing.Point rubberWindowPosition;
        /// <summary>
        /// Render draws the rubber window only while this is set.
        /// </summary>
        private bool rubberWindowEnabled = false;
        #endregion

        #region public functions
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="creatingMaster">True if you are creating the master control</param>
        /// <param name="backColor">Initial window background color</param>
        /// <param name="selectionColor">Selection color</param>
        /// <param name="isXyz">true to paint arrow y-green, x-red, z-blue, else x-red, y-blue. Plan normal must be in positive z axis.</param>
        private CPOpenGLControl(bool creatingMaster, Color blipColor, Color backColor, Color selectionColor, bool isXyz)
        {
            // Only the master may be created before InitializeOpenGlControl has run; any other
            // instance throws here, because SetCurrentContext and Render depend on the master's
            // context.
            if (!creatingMaster)
            {
                if (OpenGLControlMaster == null)
                {
                    throw new System.Exception("Call CPOpenGLControl.InitializeOpenGlControl() method from your main");
                }
            }

            this.InitializeComponent();
            this.GlLoaded = false;
            this.CursorPosition = new TortaTix.Point.CPPoint3D();
            this.Rotating = false;
            this.AllowRotate = true;
            this.AllowProjectionChange = true;
            this.Translating = false;
            this.MouseX = -1;
            this.MouseY = -1;
            this.EngineType = CPEngineType.OpenGL;
            this.LimitBoxGL = new CPLimitBoxGL();
            this.HandleMouseLeftClick = true;
            this.HandleMouseRightClick = true;
            // Each instance starts with data of its own; the public constructor may then swap in a
            // parent's data so the two controls draw the same scene.
            this.OpenGlData = new CPOpenGLData(this, blipColor, backColor, selectionColor, isXyz);
            // Default configuration with the top view and orthogonal projection; the public
            // constructor replaces it with the caller's configuration right after this constructor
            // finishes.
            this.OpenGlConfig = new CPOpenGLConfig(1000, 1000, CPPointOfView.Top, CPProjectionType.Orthogonal, 1);
            this.Filter = new SysaNix.CPObjectFilter(false);
            this.Active = true;
            this.Shade = false;
            this.SelectingEdges = false;
            this.SelectingVertices = false;

            // Places the camera for the default top view at its existing origin-to-position
            // distance; SetPointOfView cannot do this yet because it returns early until OnLoad
            // sets GlLoaded.
            this.CalculateCameraPosition();
            this.Destroying = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="openGlConfig">CPOpenGLConfig instance</param>
        /// <param name="backColor">Initial window background color</param>
        /// <param name="selectionColor">Selection color</param>
        /// <param name="isXyz">true to paint arrow y-green, x-red, z-blue, else x-red, y-blue. Plan normal must be in positive z axis.</param>
        /// <param name="parentOGL">Parent OpenGlControl. If null, creates a new instance of OpenGL data</param>
        /// <param name="active">Active flag</param>
        public CPOpenGLControl(CPOpenGLConfig openGlConfig, Color blipColor,  Color backColor, Color selectionColor, bool isXyz, CPOpenGLControl parentOGL = null, bool active = true) : this(false, blipColor, backColor, selectionColor, isXyz)
        {
            // Runs after the private constructor, which has already checked for the master and
            // built default data and configuration; InitializeComponent is run a second time here.
            this.InitializeComponent();
            this.OpenGlConfig = openGlConfig;

            // With a parent, this control draws the parent's objects, blips, fence and
            // rubberbands, and the data just built by the private constructor is dropped.
            if (parentOGL != null)
            {
                this.OpenGlData = parentOGL.OpenGlData;
            }

            this.Active = active;
            this.SelectingEdges = false;
            this.SelectingVertices = false;
            this.Destroying = false;
        }

        /// <summary>
        /// Initialize component
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CPOpenGLControl";
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // When hosted by the designer, all GL setup is skipped and GlLoaded stays false, so
            // OnPaint falls back to a plain fill.
            if (this.DesignMode)
            {
                return;
            }

            // From here on, everything gated on GlLoaded becomes active: painting, resizing,
            // rendering, picking, symbol insertion and point-of-view or projection changes.
            this.GlLoaded = true;
            GL.Enable(EnableCap.DepthTest);
            GL.DepthMask(true);
            // Re-applies the configured point of view now that SetPointOfView no longer returns
            // early; this also raises ProjectionViewChanged.
            this.SetPointOfView(this.PointOfView);
        }

        /// <summary>
        /// Initialize the control system. Must be called from main before any OpenGL Control is created
        /// </summary>
        public static void InitializeOpenGlControl()
        {
            // The master uses fixed colours and isXyz true; its context, buffers and CurrentGuid
            // are the ones every other control uses.
            OpenGLControlMaster = new CPOpenGLControl(true, Color.Cyan, Color.Black, Color.Magenta, true);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // Base handling is skipped until GL is loaded.
            if (!this.GlLoaded)
            {
                return;
            }

            base.OnBackColorChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.GlLoaded)
            {
                // Before GL is loaded there is no context to draw with, so the client area is
                // filled with BackColor through GDI+ instead.
                e.Graphics.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width, this.Height);
                return;
            }

            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero height or a control being torn down skips the viewport update.
            if (!this.GlLoaded || Height == 0 || this.Destroying)
            {
                return;
            }

            this.Viewport(0, 0, Width, Height);
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Arrow keys (plain, with Shift or with Ctrl) and Ctrl with the numpad Add or Subtract
        /// keys would otherwise be treated by Windows Forms as navigation keys; returning true
        /// delivers them to OnKeyDown. Plain Add and Subtract are not listed.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Left | Keys.Shift:
                case Keys.Right | Keys.Shift:
                case Keys.Up | Keys.Shift:
                case Keys.Down | Keys.Shift:
                    return true;
                case Keys.Left | Keys.Control:
                case Keys.Up | Keys.Control:
                case Keys.Right | Keys.Control:
                case Keys.Down | Keys.Control:
                    return true;
                case Keys.Add | Keys.Control:
                    return true;
                case Keys.Subtract | Keys.Control:
                    return true;
            }

            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Arrow keys drive the camera: with Ctrl they call Camera.Rotate, with Shift they
            // strafe or move vertically, and alone they call Camera.RotateCamera. Rotations step
            // 0.01 per key event and happen only when AllowRotate is set and the filter is in
            // plan. Any rotation switches the point of view to Free without recomputing the camera
            // position, so the rotated view is kept. Other modifier combinations do nothing here.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                    if (e.Control)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.Rotate(+0.01f, 0);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    else if (e.Shift)
                    {
                        this.Camera.StrafeRight(+1);
                    }
                    else if (e.Modifiers == System.Windows.Forms.Keys.None)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.RotateCamera(+0.01f, 0);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    break;
                case System.Windows.Forms.Keys.Right:
                    if (e.Control)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.Rotate(-0.01f, 0);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    else if (e.Shift)
                    {
                        this.Camera.StrafeRight(-1);
                    }
                    else if (e.Modifiers == System.Windows.Forms.Keys.None)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.RotateCamera(-0.01f, 0);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    break;
                case System.Windows.Forms.Keys.Up:
                    if (e.Control)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.Rotate(0, +0.01f);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    else if (e.Shift)
                    {
                        // Shift+Up moves by -1 and Shift+Down by +1 through MoveUpward.
                        this.Camera.MoveUpward(-1);
                    }
                    else if (e.Modifiers == System.Windows.Forms.Keys.None)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.RotateCamera(0, +0.01f);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    break;
                case System.Windows.Forms.Keys.Down:
                    if (e.Control)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.Rotate(0, -0.01f);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    else if (e.Shift)
                    {
                        this.Camera.MoveUpward(+1);
                    }
                    else if (e.Modifiers == System.Windows.Forms.Keys.None)
                    {
                        if (this.AllowRotate && this.Filter.IsPlan)
                        {
                            this.Camera.RotateCamera(0, -0.01f);
                            if (this.PointOfView != CPPointOfView.Free)
                            {
                                this.SetPointOfView(CPPointOfView.Free, false);
                            }
                        }
                    }
                    break;
                case System.Windows.Forms.Keys.Add:
                    if (e.Control)
                    {
                        // Ctrl+Add and Ctrl+Subtract step the point size used when drawing clouds
                        // and objects; plain Add and Subtract move the camera forward or back by
                        // 1.
                        this.PixelSize++;
                    }
                    else if (e.Modifiers == System.Windows.Forms.Keys.None)
                    {
                        this.Camera.MoveForward(1);
                    }
                    break;
                case System.Windows.Forms.Keys.Subtract:
                    if (e.Control)
                    {
                        this.PixelSize--;
                    }
                    else if (e.Modifiers == System.Windows.Forms.Keys.None)
                    {
                        this.Camera.MoveForward(-1);
                    }
                    break;

                // F3, F5 and F6 act whatever modifiers are held.
                case System.Windows.Forms.Keys.F3:
                    this.CenterScreen();
                    break;

                case System.Windows.Forms.Keys.F5:
                    this.ZoomIn();
                    break;

                case System.Windows.Forms.Keys.F6:
                    this.ZoomOut();
                    break;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Centralizes screen on mouse last cursor position
        /// </summary>
        public void CenterScreen()
        {
            this.SetCurrentContext();
            // The camera origin is projected only to learn its window depth, so the last mouse
            // position can be unprojected at that depth; the mouse Y is flipped because GL window
            // coordinates start at the bottom.
            Vector3 ptOrigin = this.Project(this.Camera.Origin.X, this.Camera.Origin.Y, this.Camera.Origin.Z);
            TortaTix.Point.CPPoint3D ptPosition = this.UnProject(new Vector3(this.MouseX, this.Height - this.MouseY, ptOrigin.Z));
            // Moves the camera by the world offset from its origin to the point under the mouse;
            // e.g. origin (0,0,0) and mouse point (5,2,0) give a move of (5,2,0).
            this.Camera.Move((float)(ptPosition.X - this.Camera.Origin.X), (float)(ptPosition.Y - this.Camera.Origin.Y), (float)(ptPosition.Z - this.Camera.Origin.Z));
        }

        /// <summary>
        /// Zoom out
        /// </summary>
        public void ZoomOut()
        {
            // Binds this control's context before moving the camera, as CenterScreen and ZoomIn
            // do.
            this.SetCurrentContext();
            this.Camera.MoveBackward();
        }

        /// <summary>
        /// Zoom in
        /// </summary>
        public void ZoomIn()
        {
            this.SetCurrentContext();
            this.Camera.MoveForward();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // View and projection hotkeys act on key release and are ignored unless the filter is
            // in plan and, for views, AllowRotate or, for projections, AllowProjectionChange is
            // set. Unlike OnKeyDown, modifiers are not checked, so Ctrl+T also selects the top
            // view.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.T:
                    if (this.AllowRotate && this.Filter.IsPlan)
                    {
                        this.SetPointOfView(CPPointOfView.Top);
                    }
                    break;
                case System.Windows.Forms.Keys.B:
                    if (this.AllowRotate && this.Filter.IsPlan)
                    {
                        this.SetPointOfView(CPPointOfView.Bottom);
                    }
                    break;
                case System.Windows.Forms.Keys.L:
                    if (this.AllowRotate && this.Filter.IsPlan)
                    {
                        this.SetPointOfView(CPPointOfView.Left);
                    }
                    break;
                case System.Windows.Forms.Keys.R:
                    if (this.AllowRotate && this.Filter.IsPlan)
                    {
                        this.SetPointOfView(CPPointOfView.Right);
                    }
                    break;
                case System.Windows.Forms.Keys.F:
                    if (this.AllowRotate && this.Filter.IsPlan)
                    {
                        this.SetPointOfView(CPPointOfView.Front);
                    }
                    break;
                case System.Windows.Forms.Keys.K:
                    if (this.AllowRotate && this.Filter.IsPlan)
                    {
                        this.SetPointOfView(CPPointOfView.Back);
                    }
                    break;
                case System.Windows.Forms.Keys.O:
                    if (this.AllowProjectionChange && this.Filter.IsPlan)
                    {
                        this.SetProjectionType(CPProjectionType.Orthogonal);
                    }
                    break;
                case System.Windows.Forms.Keys.P:
                    if (this.AllowProjectionChange && this.Filter.IsPlan)
                    {
                        this.SetProjectionType(CPProjectionType.Perspective);
                    }
                    break;
                case System.Windows.Forms.Keys.S:
                    // The new shading state takes effect at the next Render through SetLight.
                    this.Shade = !this.Shade;
                    break;
                case System.Windows.Forms.Keys.Q:
                    // Q acts only when there is exactly one rubberband holding at least one point,
                    // and then calls that band's Remove.
                    if(this.OpenGlData.RubberbandObjects.Count == 1 && this.OpenGlData.RubberbandObjects[0].Count() > 0)
                    {
                        this.OpenGlData.RubberbandObjects[0].Remove();
                    }
                    break;
                case System.Windows.Forms.Keys.M:
                    // M flips rotationMode between its two values.
                    if(this.rotationMode == Rotation.CameraPosition)
                    {
                        this.rotationMode = Rotation.CameraRotation;
                    }
                    else
                    {
                        this.rotationMode = Rotation.CameraPosition;
                    }
                    break;
                case System.Windows.Forms.Keys.D7:
                    // Main-row keys 7, 8 and 9 set fixed scale presets: 9 restores 1000 with
                    // factor 1 on both axes, 7 sets ScaleY to 500 with factor 2, and 8 sets ScaleX
                    // to 500 with factor 0.5.
                    this.ScaleX = 1000;
                    this.ScaleFactorX = 1;
                    this.ScaleY = 500;
                    this.ScaleFactorY = 2;
                    break;
                case System.Windows.Forms.Keys.D8:
                    this.ScaleX = 500;
                    this.ScaleFactorX = 0.5;
                    this.ScaleY = 1000;
                    this.ScaleFactorY = 1;
                    break;
                case System.Windows.Forms.Keys.D9:
                    this.ScaleX = 1000;
                    this.ScaleFactorX = 1;
                    this.ScaleY = 1000;
                    this.ScaleFactorY = 1;
                    break;
                case System.Windows.Forms.Keys.X:
                    {
                        // Ctrl+X moves the limit box maximum X in by 0.5 and Shift+X moves the
                        // minimum X in by 0.5, both in translation-relative units; plain X does
                        // nothing.
                        if (e.Control)
                        {
                        this.LimitBoxGL.Max.X -= 0.5;
                        }
                        else if (e.Shift)
                        {
                        this.LimitBoxGL.Min.X += 0.5;
                        }
                    }
                    break;
            }

            base.OnKeyUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wheel zoom is blocked while a limit-box resize or move is in progress, and in that
            // case the base handler is not called either.
            if (this.mode != EngineMode.Selection)
            {
                return;
            }

            // A negative delta (wheel turned toward the user) zooms out; zero or positive zooms
            // in.
            if (e.Delta < 0)
            {
                this.Camera.ZoomOut();
            }
            else
            {
                this.Camera.ZoomIn();
            }

            base.OnMouseWheel(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The context is bound first because every branch may project, unproject or render for
            // picking.
            this.SetCurrentContext();

            if (e.Button == System.Windows.Forms.MouseButtons.Left && this.HandleMouseLeftClick)
            {
                // Resizing works in window coordinates captured at mouse down: the mouse (Y
                // flipped) and the saved screen points S0 and S1 go to ProjectPointOnTheLine,
                // giving (px, py); its distance from the grabbed middle blip is divided by half
                // the screen length of S0-S1, and that ratio is scaled by half the world length of
                // S0-S1.
                if (this.mode == EngineMode.ResizingLimitBox)
                {
                    double px, py;
                    SysaNix.CPMath.ProjectPointOnTheLine(this.limitBoxNormalS0.X, this.limitBoxNormalS0.Y, this.limitBoxNormalS1.X, this.limitBoxNormalS1.Y, e.X, this.Height - e.Y, out px, out py);
                    double h1 = SysaNix.CPMath.Hypot(px - this.limitBoxReference.X, py - this.limitBoxReference.Y);
                    double h2 = SysaNix.CPMath.Hypot((double)(this.limitBoxNormalS1.X - this.limitBoxNormalS0.X), (double)(this.limitBoxNormalS1.Y - this.limitBoxNormalS0.Y)) / 2.0;

                    // Example: S0 at (100,100), S1 at (300,100), blip at (200,100) and (px, py) at
                    // (250,100) give h1 = 50, h2 = 100 and factor 0.5; with a world S0-S1 length
                    // of 40, hy is 20 and delta 10.
                    double factor = h1 / h2;
                    double hy = (this.LimitBoxGL.S0 - this.LimitBoxGL.S1).Length / 2;
                    double delta = factor * hy;

                    double h3 = SysaNix.CPMath.Hypot(px - this.limitBoxNormalS0.X, py - this.limitBoxNormalS0.Y);
                    double h4 = SysaNix.CPMath.Hypot(px - this.limitBoxNormalS1.X, py - this.limitBoxNormalS1.Y);
                    // Nearer S0 the delta is negated: in the example h3 = 150 and h4 = 50 keep
                    // +10, while (px, py) at (150,100) gives h3 = 50, h4 = 150 and delta -10.
                    if (h3 < h4)
                    {
                        delta *= -1.0;
                    }

                    this.LimitBoxGL.SetResizingDelta(delta);
                }
                else if(this.mode == EngineMode.MovingLimitBox)
                {
                    // The mouse is unprojected at the window depth the grabbed vertex blip had at
                    // mouse down, so the box follows the cursor at that blip's depth.
                    Vector3 vecMovingReference = new Vector3(e.X, Height - e.Y, this.limitBoxReference.Z);
                    TortaTix.Point.CPPoint3D ptMovingReference = this.UnProject(vecMovingReference);
                    this.LimitBoxGL.MovingPosition = ptMovingReference;
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right && this.HandleMouseRightClick)
            {
                // Right drag with Ctrl rotates by the mouse movement since the last event divided
                // by 100, e.g. 50 pixels to the right gives 0.5; Rotating stays set so the click
                // that ends the drag is swallowed.
                if (this.AllowRotate && this.Filter.IsPlan && SysaNix.CPKeyboard.IsCtrlPressed())
                {
                    this.Rotating = true;
                    if (this.PointOfView != CPPointOfView.Free)
                    {
                        this.SetPointOfView(CPPointOfView.Free, false);
                    }

                    this.Camera.Rotate((e.X - this.MouseX) / 100f, (e.Y - this.MouseY) / 100f);
                }
                else if (SysaNix.CPKeyboard.IsShiftPressed())
                {
                    // Shift+right drag pans: the previous and current mouse positions are both
                    // unprojected at the camera origin's depth and the camera moves by previous
                    // minus current, so the scene under the cursor follows the mouse.
                    this.Translating = true;

                    Vector3 tmpVector = this.Project(this.Camera.Origin.X, this.Camera.Origin.Y, this.Camera.Origin.Z);
                    TortaTix.Point.CPPoint3D ptPreviousPosition = this.UnProject(new Vector3(this.MouseX, this.Height - this.MouseY, tmpVector.Z));
                    TortaTix.Point.CPPoint3D ptPosition = this.UnProject(new Vector3(e.X, this.Height - e.Y, tmpVector.Z));
                    tmpVector = new Vector3((float)(ptPreviousPosition - ptPosition).X, (float)(ptPreviousPosition - ptPosition).Y, (float)(ptPreviousPosition - ptPosition).Z);
                    this.Camera.Move(tmpVector);
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.None)
            {
                // With no button held, every move hover-tests the blips by colour picking.
                CPBlip blip = this.PickBlip(e.X, e.Y);
                // blipUnderCursor is kept up to date only while MouseOverBlip has a subscriber,
                // and OnMouseDown needs it to start a limit-box edit. Over a blip the event is
                // raised on each move with that blip; on leaving, it is raised once with null.
                if (this.MouseOverBlip != null)
                {
                    if (blip != null)
                    {
                        this.blipUnderCursor = blip;
                        this.MouseOverBlip(this, new Events.MouseOverBlipEvenArgs(this.blipUnderCursor));
                    }
                    else if(this.blipUnderCursor != null)
                    {
                        this.blipUnderCursor = null;
                        this.MouseOverBlip(this, new Events.MouseOverBlipEvenArgs(this.blipUnderCursor));
                    }
                }
            }

            // Stored last, so the next move measures rotation and panning deltas from this event.
            this.MouseX = e.X;
            this.MouseY = e.Y;
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // If Rotating or Translating is still set from a drag, the press only clears them and
            // returns without calling the base handler.
            if (this.Rotating || this.Translating)
            {
                this.Rotating = false;
                this.Translating = false;
                return;
            }

            this.SetCurrentContext();

            // MouseX and MouseY start at -1; a press before any move seeds them so later deltas
            // are not measured from -1.
            if (this.MouseX == -1 || this.MouseY == -1)
            {
                this.MouseX = e.X;
                this.MouseY = e.Y;
            }

            // A limit-box edit starts only from the idle mode, with a left press while the last
            // hover found a blip.
            if(this.mode == EngineMode.Selection && this.blipUnderCursor != null && e.Button == MouseButtons.Left && this.HandleMouseLeftClick)
            {
                if (CPLimitBoxGL.MiddleBlip(this.blipUnderCursor))
                {
                    this.LimitBoxGL.SetSelectedBlip(this.blipUnderCursor);
                    // S0, S1 and the blip are projected to window coordinates once here;
                    // OnMouseMove measures the whole drag against these saved values instead of
                    // reprojecting.
                    this.limitBoxNormalS0 = this.Project(this.LimitBoxGL.S0.X, this.LimitBoxGL.S0.Y, this.LimitBoxGL.S0.Z);
                    this.limitBoxNormalS1 = this.Project(this.LimitBoxGL.S1.X, this.LimitBoxGL.S1.Y, this.LimitBoxGL.S1.Z);
                    this.limitBoxReference = this.Project(this.blipUnderCursor.X, this.blipUnderCursor.Y, this.blipUnderCursor.Z);
                    this.mode = EngineMode.ResizingLimitBox;
                }
                else if (CPLimitBoxGL.VertexBlip(this.blipUnderCursor))
                {
                    // Moving needs only the grabbed blip's window position and depth; OnMouseMove
                    // unprojects the cursor at that Z.
                    this.limitBoxReference = this.Project(this.blipUnderCursor.X, this.blipUnderCursor.Y, this.blipUnderCursor.Z);
                    this.LimitBoxGL.SetSelectedBlip(this.blipUnderCursor);
                    this.mode = EngineMode.MovingLimitBox;
                }

            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            // The click ending a rotate or pan drag is swallowed: the flags are cleared and
            // nothing else happens.
            if (this.Rotating || this.Translating)
            {
                this.Rotating = false;
                this.Translating = false;
                return;
            }

            // Any click ends a limit-box edit: a left click commits it through Resize or Move, any
            // other button drops the selected blip instead, and the mode returns to Selection
            // either way.
            if (this.mode == EngineMode.ResizingLimitBox)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    this.LimitBoxGL.Resize();
                }
                else
                {
                    this.LimitBoxGL.SetSelectedBlip(null);
                }

                this.mode = EngineMode.Selection;
            }
            else if (this.mode == EngineMode.MovingLimitBox)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    this.LimitBoxGL.Move();
                }
                else
                {
                    this.LimitBoxGL.SetSelectedBlip(null);
                }

                this.mode = EngineMode.Selection;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Left clicks in the idle mode pick in priority order: mesh edges if
                // SelectingEdges is set, else mesh vertices if SelectingVertices is set, else a
                // blip, else graphic objects and cloud points.
                if (this.SelectingEdges)
                {
                    List<object> info = this.PickTriangleEdges(e.X, e.Y);
                    if (info != null && this.TriangleEdgeSelected != null)
                    {
                        // PickTriangleEdges returns the graphic object followed by the two vertex
                        // indices boxed as uint.
                        this.TriangleEdgeSelected(this, new Events.TriangleEdgeSelectedEventArgs((Interfaces.IGraphicObject)info[0], (uint)info[1], (uint)info[2]));
                    }
                }
                else if (this.SelectingVertices)
                {
                    List<object> info = this.PickTriangleVertex(e.X, e.Y);
                    if (info != null && this.TriangleVertexSelected != null)
                    {
                        // Vertex picks reuse the edge event arguments, with 0 in the second vertex
                        // slot.
                        this.TriangleVertexSelected(this, new Events.TriangleEdgeSelectedEventArgs((Interfaces.IGraphicObject)info[0], (uint)info[1], 0));
                    }
                }
                else
                {
                    CPBlip blip = this.PickBlip(e.X, e.Y);
                    // A blip under the click with no BlipClicked subscriber falls through to
                    // object selection.
                    if (blip != null && this.BlipClicked != null)
                    {
                        this.BlipClicked(this, new Events.MouseOverBlipEvenArgs(blip));
                    }
                    else
                    {
                        // Collects cloud points and named objects near the click, plus the 3D
                        // point under the cursor taken from the depth buffer.
                        CPSelectedObjectCollection selObjs = this.GetSelectedObjects(e.X, e.Y);
                        TortaTix.Point.CPPoint3D pointError = this.Get2Dto3D(e.X, e.Y);
                        TortaTix.Point.CPPoint3D lastCommandPoint = null;
                        // The last point of the last rubberband, if there is one, is passed along
                        // as the previous command point; otherwise it stays null.
                        if (this.TemporaryList.Count > 0)
                        {
                            CPRubberband rubberBand = this.TemporaryList.Last();
                            if (rubberBand.Points.Count > 0)
                            {
                                lastCommandPoint = new TortaTix.Point.CPPoint3D(rubberBand.Points.Last());
                            }
                        }

                        // SnapSelection is raised before ObjectSelected, each with its own
                        // argument instance and the Shift and Ctrl state read at that moment.
                        if (this.SnapSelection != null)
                        {
                            this.SnapSelection(this, new Events.ObjectSelectedEventArgs(selObjs, pointError, lastCommandPoint, SysaNix.CPKeyboard.IsShiftPressed(), SysaNix.CPKeyboard.IsCtrlPressed()));
                        }

                        if (this.ObjectSelected != null)
                        {
                            this.ObjectSelected(this, new Events.ObjectSelectedEventArgs(selObjs, pointError, lastCommandPoint, SysaNix.CPKeyboard.IsShiftPressed(), SysaNix.CPKeyboard.IsCtrlPressed()));
                        }
                    }
                }
            }



            base.OnMouseClick(e);
        }

        /// <summary>
        /// Inserts a vector symbol on graphwindow vector symbol library
        /// </summary>
        /// <param name="symbolName">The symbol name</param>
        /// <param name="VectorLineList">List of line paths with n lines each one</param>
        /// <param name="VectorPolylineList">List of polyline paths with n lines each one</param>
        public void InsertSymbol(string symbolName, List<List<TortaTix.Point.CPPoint3D>> VectorLineList, List<List<TortaTix.Point.CPPoint3D>> VectorPolylineList)
        {
            // Symbols become GL display lists, so the control must be loaded, active and have a
            // LoadDrawables subscriber; otherwise the name is not registered, and
            // TranslateDrawables later skips Symbol drawables that use it.
            if (this.LoadDrawables == null || !this.Active || !this.GlLoaded)
            {
                return;
            }

            this.SetCurrentContext();
            uint symbolNumber = 0;

            // Re-inserting an existing name reuses its list number after deleting the old list, so
            // objects that already hold that number draw the new shape.
            if (this.OpenGlData.SymbolList.ContainsKey(symbolName))
            {
                symbolNumber = this.OpenGlData.SymbolList[symbolName];
                GL.DeleteLists(symbolNumber, 1);
            }
            else
            {
                // A new name takes the shared counter's current value, and the counter is advanced
                // for the next one.
                symbolNumber = this.OpenGlData.NextSymbolListNumber++;
                this.OpenGlData.SymbolList.Add(symbolName, symbolNumber);
            }

            // Compiled without being executed. The list starts with one single-pixel point at the
            // symbol origin, followed by every line path as separate segments and every polyline
            // as a connected strip.
            GL.NewList(symbolNumber, ListMode.Compile);
            GL.PointSize(1);
            GL.Begin(BeginMode.Points);
            GL.Vertex3(0, 0, 0);
            GL.End();

            foreach(var vline in VectorLineList)
            {
                // GL_LINES takes points in pairs, so a path of 4 points gives 2 segments and a
                // trailing odd point is dropped by OpenGL.
                GL.Begin(BeginMode.Lines);
                foreach(var point in vline)
                {
                    GL.Vertex3(new Vector3((float)point.X, (float)point.Y, (float)point.Z));
                }
                GL.End();
            }

            foreach (var vpolyline in VectorPolylineList)
            {
                GL.Begin(BeginMode.LineStrip);
                foreach (var point in vpolyline)
                {
                    GL.Vertex3(new Vector3((float)point.X, (float)point.Y, (float)point.Z));
                }
                GL.End();
            }

            GL.EndList();
        }

        /// <summary>
        /// Calculate the OpenGl vectors
        /// </summary>
        public void CalculateVectors()
        {
            // Objects are built only when none exist; ReloadObjects and MaxMin set GlObjects to
            // null to force a rebuild.
            if (this.LoadDrawables == null)
            {
                return;
            }

            if (this.OpenGlData.GlObjects != null)
            {
                return;
            }

            // All blips are cleared before asking for drawables, limit-box handles included, so
            // after a rebuild only blips added again are drawn.
            this.ClearBlips();

            // The handler fills the args' Drawables for the current Filter, and the translated
            // result becomes GlObjects.
            var cpDrawable = new Events.CPLoadDrawablesEventArgs(this.Filter);
            this.LoadDrawables(this, cpDrawable);
            this.OpenGlData.GlObjects = this.TranslateDrawables(cpDrawable.Drawables);
        }

        /// <summary>
        /// Translating function
        /// </summary>
        /// <param name="drawables"> Drawables collection</param>
        /// <returns></returns>
        private CPObjectGLCollection TranslateDrawables(Drawable.CPDrawableCollection drawables)
        {
            // Internal glObject collection
            CPObjectGLCollection glObjects = new CPObjectGLCollection();

            // Three cursors track nesting: the open vertex sequence, the open group and the object
            // opened by the last Begin. For example Begin(obj), SetColor, Continuous,
            // Point(1,2,3), Point(4,5,6), ContinuousEnd, End gives one CPObjectGL with one
            // line-strip collection holding 1,2,3,4,5,6 (minus the translation point when it is
            // valid).
            CPVertexCollectionGL currentVertexCollection = null;
            CPObjectGL currentGroupObject = null;
            CPObjectGL currentObjectGLOfGraphicObject = null;

            foreach (var drawable in drawables)
            {
                switch (drawable.DrawableType)
                {
                    case Drawable.DrawableType.Begin:
                        {
                            // A Begin with null Info leaves the current object as it was.
                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            if (drawableFormat.Info != null)
                            {
                                currentObjectGLOfGraphicObject = new CPObjectGL((Interfaces.IGraphicObject)drawableFormat.Info);
                            }
                        }
                        break;
                    case Drawable.DrawableType.End:
                        // Closing an object while a vertex sequence is still open throws. Objects
                        // whose GraphicObject is null are dropped, and inside a group the object
                        // becomes a child of the group rather than a top-level entry.
                        if (currentObjectGLOfGraphicObject != null)
                        {
                            if (currentVertexCollection != null)
                            {
                                throw new System.Exception("Missing End sequence drawable.");
                            }

                            if (currentObjectGLOfGraphicObject.GraphicObject != null)
                            {
                                if (currentGroupObject != null)
                                {
                                    currentGroupObject.AddGroupObject(currentObjectGLOfGraphicObject);
                                }
                                else
                                {
                                    glObjects.Add(currentObjectGLOfGraphicObject);
                                }
                            }
                            currentObjectGLOfGraphicObject = null;
                        }
                        break;
                    case Drawable.DrawableType.SetColor:
                        {
                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            // Info must hold a System.Drawing.Color; a cloud already attached
                            // takes the colour too, so SetColor works before or after VertexArray.
                            currentObjectGLOfGraphicObject.Color = (System.Drawing.Color)drawableFormat.Info;
                            if (currentObjectGLOfGraphicObject.PointCloud != null)
                            {
                                currentObjectGLOfGraphicObject.PointCloud.Color = currentObjectGLOfGraphicObject.Color;
                            }
                        }
                        break;
                    case Drawable.DrawableType.SetThickness:
                        {
                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            currentObjectGLOfGraphicObject.Thickness = (float)Convert.ToDouble(drawableFormat.Info);
                        }
                        break;
                    case Drawable.DrawableType.SetTranslationPoint:
                        {
                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            // Only the first valid translation point takes effect: once
                            // TranslationPoint is valid, later ones are ignored, so every
                            // following point, symbol and blip uses the same offset.
                            TortaTix.Point.CPPoint3D tPoint = (TortaTix.Point.CPPoint3D)drawableFormat.Info;

                            // If we have a valid translation point, set it
                            if (!this.TranslationPoint.IsValid() && tPoint.IsValid())
                            {
                                this.TranslationPoint = new TortaTix.Point.CPPoint3D(tPoint);
                            }
                        }
                        break;
                    case Drawable.DrawableType.Image:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            System.Drawing.Image img = (System.Drawing.Image)drawableFormat.Info;
                            // The image is redrawn into a new Bitmap of the same width and height,
                            // which becomes the object's texture.
                            Bitmap image = new Bitmap(img, img.Width, img.Height);

                            currentObjectGLOfGraphicObject.TextureImage = image;
                        }
                        break;
                    case Drawable.DrawableType.Mark:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            Drawable.CPDrawableMark drawableMark = (Drawable.CPDrawableMark)drawable;
                            // Mark positions are stored as given, without subtracting the
                            // translation point.
                            currentObjectGLOfGraphicObject.MarkList.Add(new CPMarkGL(drawableMark.X, drawableMark.Y, drawableMark.Z, drawableMark.Text, drawableMark.MarkColor, drawableMark.MarkSize, drawableMark.NumberColor, drawableMark.TextFont, drawableMark.ShowNumber));
                        }
                        break;
                    case Drawable.DrawableType.GroupStart:
                        {
                            // Groups cannot nest: a GroupStart inside an open group throws.
                            if (currentGroupObject != null)
                            {
                                throw new System.Exception("Already inside a group");
                            }

                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            if (drawableFormat.Info != null)
                            {
                                currentGroupObject = new CPObjectGL((Interfaces.IGraphicObject)drawableFormat.Info);
                            }
                        }
                        break;
                    case Drawable.DrawableType.GroupEnd:
                        {
                            // GroupEnd adds the group itself at top level and closes both the
                            // group and any open object.
                            glObjects.Add(currentGroupObject);
                            currentGroupObject = null;
                            currentObjectGLOfGraphicObject = null;
                        }
                        break;
                    case Drawable.DrawableType.Symbol:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            Drawable.CPDrawableSymbol symbol = (Drawable.CPDrawableSymbol)drawable;
                            // Symbols whose name was never registered through InsertSymbol are
                            // skipped without error.
                            if (this.OpenGlData.SymbolList.ContainsKey(symbol.Name))
                            {
                                CPSymbolGL symbolGL = new CPSymbolGL(this.OpenGlData.SymbolList[symbol.Name], symbol.Scale, symbol.Rotation);

                                if (this.TranslationPoint.IsValid())
                                {
                                    // Positions are made translation-relative like ordinary
                                    // points, e.g. symbol X 105 with translation X 100 is placed
                                    // at 5.
                                    symbolGL.Position = new Vector3d(symbol.X - this.TranslationPoint.X, symbol.Y - this.TranslationPoint.Y, symbol.Z - this.TranslationPoint.Z);
                                }
                                else
                                {
                                    symbolGL.Position = new Vector3d(symbol.X, symbol.Y, symbol.Z);
                                }

                                currentObjectGLOfGraphicObject.VectorSymbolList.Add(symbolGL);
                            }
                        }
                        break;
                    case Drawable.DrawableType.Continuous:
                    case Drawable.DrawableType.Pair:
                    case Drawable.DrawableType.Pixel:
                    case Drawable.DrawableType.Fill:
                    case Drawable.DrawableType.PhotoFrame:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            // An object holds either vertex sequences or one vertex array, not
                            // both; opening a sequence after VertexArray throws.
                            if (currentObjectGLOfGraphicObject.PointCloud != null)
                            {
                                throw new System.Exception("Vertex sequence cannot be mixed with VertexArray");
                            }

                            // The sequence type picks the collection's draw mode: Continuous a
                            // line strip, Pair separate lines, Fill a polygon, Pixel points and
                            // PhotoFrame DrawMode.None.
                            if (drawable.DrawableType == Drawable.DrawableType.Continuous)
                            {
                                currentVertexCollection = new CPVertexCollectionGL(CPVertexCollectionGL.DrawMode.LineStrip);
                            }
                            else if (drawable.DrawableType == Drawable.DrawableType.Pair)
                            {
                                currentVertexCollection = new CPVertexCollectionGL(CPVertexCollectionGL.DrawMode.Lines);
                            }
                            else if (drawable.DrawableType == Drawable.DrawableType.Fill)
                            {
                                currentVertexCollection = new CPVertexCollectionGL(CPVertexCollectionGL.DrawMode.Polygon);
                            }
                            else if (drawable.DrawableType == Drawable.DrawableType.Pixel)
                            {
                                currentVertexCollection = new CPVertexCollectionGL(CPVertexCollectionGL.DrawMode.Points);
                            }
                            else if (drawable.DrawableType == Drawable.DrawableType.PhotoFrame)
                            {
                                currentVertexCollection = new CPVertexCollectionGL(CPVertexCollectionGL.DrawMode.None);
                            }
                        }
                        break;
                    case Drawable.DrawableType.ContinuousEnd:
                    case Drawable.DrawableType.PairEnd:
                    case Drawable.DrawableType.PixelEnd:
                    case Drawable.DrawableType.FillEnd:
                    case Drawable.DrawableType.PhotoFrameEnd:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            if (currentVertexCollection == null)
                            {
                                throw new System.Exception("Missing start sequence drawable.");
                            }
                            // The end marker must match the open sequence, e.g. a PairEnd closing
                            // a Continuous sequence throws; on success the collection is appended
                            // to VectorLineList and a new sequence may start.
                            if (drawable.DrawableType == Drawable.DrawableType.ContinuousEnd && currentVertexCollection.Mode != CPVertexCollectionGL.DrawMode.LineStrip ||
                                drawable.DrawableType == Drawable.DrawableType.PairEnd && currentVertexCollection.Mode != CPVertexCollectionGL.DrawMode.Lines ||
                                drawable.DrawableType == Drawable.DrawableType.FillEnd && currentVertexCollection.Mode != CPVertexCollectionGL.DrawMode.Polygon ||
                                drawable.DrawableType == Drawable.DrawableType.PixelEnd && currentVertexCollection.Mode != CPVertexCollectionGL.DrawMode.Points || 
                                drawable.DrawableType == Drawable.DrawableType.PhotoFrameEnd && currentVertexCollection.Mode != CPVertexCollectionGL.DrawMode.None)
                            {
                                throw new System.Exception("Existing vertices are not the same type of this format drawable.");
                            }

                            currentObjectGLOfGraphicObject.VectorLineList.Add(currentVertexCollection);
                            currentVertexCollection = null;
                        }
                        break;
                    case Drawable.DrawableType.Point:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            if (currentVertexCollection == null)
                            {
                                throw new System.Exception("Missing drawable of the start of the sequence. glObject is null");
                            }

                            Drawable.CPDrawablePoint point = (Drawable.CPDrawablePoint)drawable;
                            // A Z of positive infinity is stored as 0.
                            if (point.Z == double.PositiveInfinity)
                            {
                                point.Z = 0;
                            }

                            // Each point adds three doubles to the flat vertex list, shifted by
                            // the translation point when it is valid; e.g. (105,210,3) with
                            // translation (100,200,0) stores 5, 10, 3.
                            if (this.TranslationPoint.IsValid())
                            {
                                currentVertexCollection.Vertices.Add(point.X - this.TranslationPoint.X);
                                currentVertexCollection.Vertices.Add(point.Y - this.TranslationPoint.Y);
                                currentVertexCollection.Vertices.Add(point.Z - this.TranslationPoint.Z);
                            }
                            else
                            {
                                currentVertexCollection.Vertices.Add(point.X);
                                currentVertexCollection.Vertices.Add(point.Y);
                                currentVertexCollection.Vertices.Add(point.Z);
                            }
                        }
                        break;
                    case Drawable.DrawableType.VertexArray:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            // A vertex array is allowed once per object and only before any vertex
                            // sequence; the array is used as given, with no translation applied,
                            // and the object's current colour is copied to the cloud.
                            if (currentObjectGLOfGraphicObject.VectorLineList.Count > 0 || currentVertexCollection != null)
                            {
                                throw new System.Exception("VertexArray cannot be mixed with vertex sequence");
                            }
                            if (currentObjectGLOfGraphicObject.PointCloud != null)
                            {
                                throw new System.Exception("Only one VertexArray by graphic object is allowed");
                            }

                            currentObjectGLOfGraphicObject.PointCloud = new CPPointCloudGL();
                            currentObjectGLOfGraphicObject.PointCloud.Vertices = ((Drawable.CPDrawableDoubleArray)drawable).DoubleArray;
                            currentObjectGLOfGraphicObject.PointCloud.Color = currentObjectGLOfGraphicObject.Color;
                        }
                        break;
                    case Drawable.DrawableType.ColorArray:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            if (currentObjectGLOfGraphicObject.PointCloud == null)
                            {
                                throw new System.Exception("Missing VertexArray drawable");
                            }

                            // ColorArray, TriangleArray, QuadArray, SetShowMesh and
                            // PointCloudTranslation all attach to the cloud made by VertexArray
                            // and throw when it has not come first.
                            currentObjectGLOfGraphicObject.PointCloud.VertexColors = ((Drawable.CPDrawableColorArray)drawable).ColorArray;
                        }
                        break;
                    case Drawable.DrawableType.TriangleArray:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            if (currentObjectGLOfGraphicObject.PointCloud == null)
                            {
                                throw new System.Exception("Missing VertexArray drawable");
                            }

                            currentObjectGLOfGraphicObject.PointCloud.FaceIndexes = ((Drawable.CPDrawableMesh)drawable).Int32Array;
                            // TriangleArray and QuadArray both fill FaceIndexes; whichever comes
                            // last decides the mesh type.
                            currentObjectGLOfGraphicObject.PointCloud.MeshType = MeshType.TrianglePoints;
                        }
                        break;
                    case Drawable.DrawableType.QuadArray:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            if (currentObjectGLOfGraphicObject.PointCloud == null)
                            {
                                throw new System.Exception("Missing VertexArray drawable");
                            }

                            currentObjectGLOfGraphicObject.PointCloud.FaceIndexes = ((Drawable.CPDrawableMesh)drawable).Int32Array;
                            currentObjectGLOfGraphicObject.PointCloud.MeshType = MeshType.Squares;
                        }
                        break;
                    case Drawable.DrawableType.SetShowMesh:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            if (currentObjectGLOfGraphicObject.PointCloud == null)
                            {
                                throw new System.Exception("Missing VertexArray drawable");
                            }

                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            currentObjectGLOfGraphicObject.PointCloud.ShowMesh = (bool)(drawableFormat.Info);
                        }
                        break;
                    case Drawable.DrawableType.PointCloudTranslation:
                        {
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }
                            if (currentObjectGLOfGraphicObject.PointCloud == null)
                            {
                                throw new System.Exception("Missing VertexArray drawable");
                            }

                            Drawable.CPDrawablePoint point = (Drawable.CPDrawablePoint)drawable;
                            // The cloud keeps a translation point of its own, separate from the
                            // control's.
                            currentObjectGLOfGraphicObject.PointCloud.TranslationPoint = new TortaTix.Point.CPPoint3D(point.X, point.Y, point.Z);
                        }
                        break;
                    case Drawable.DrawableType.AlphaColor:
                        {
                            Drawable.CPDrawableFormat drawableFormat = (Drawable.CPDrawableFormat)drawable;
                            if (currentObjectGLOfGraphicObject == null)
                            {
                                throw new System.Exception("Missing Begin drawable. glObject is null");
                            }

                            // Info is scaled by 2.25 and truncated, e.g. 40 gives 90 and 100 gives
                            // 225.
                            currentObjectGLOfGraphicObject.AlphaColor = (int)(Convert.ToDouble(drawableFormat.Info) * 2.25);
                        }
                        break;
                    case Drawable.DrawableType.Separator:
                        // A section marker: nothing to draw.
                        break;
                }
            }

            // Return the glObject collection
            return glObjects;
        }

        /// <summary>
        /// Translates drawables and add glObjects to to the current globject collection 
        /// </summary>
        /// <param name="drawables">Drawables collection</param>
        public void AddObject(Drawable.CPDrawableCollection drawables)
        {
            // Appends to the existing collection, so GlObjects must already have been built by
            // CalculateVectors.
            CPObjectGLCollection glObjects = this.TranslateDrawables(drawables);
            foreach (CPObjectGL glObject in glObjects)
            {
                this.OpenGlData.GlObjects.Add(glObject);
            }
        }

        /// <summary>
        /// Translates drawables and update glObjects to to the current globject collection 
        /// </summary>
        /// <param name="drawables">Drawables collection</param>
        public void UpdateObject(Drawable.CPDrawableCollection drawables)
        {
            CPObjectGLCollection glObjects = this.TranslateDrawables(drawables);
            foreach (CPObjectGL glObject in glObjects)
            {
                // Each translated object is handed to GlObjects.Update rather than being appended.
                this.OpenGlData.GlObjects.Update(glObject);
            }
        }

        /// <summary>
        /// Remove object from the glObject collection
        /// </summary>
        /// <param name="graphicObject">The graphic object</param>
        public void DeleteObject(Interfaces.IGraphicObject graphicObject)
        {
            // Blips belonging to the object are not touched here; RemoveBlips removes them.
            this.OpenGlData.GlObjects.Remove(graphicObject);
        }

        /// <summary>
        /// Calculates maximum and minimum coordinates and translation point
        /// </summary>
        /// <param name="ptTranslation">Translation Point</param>
        /// <param name="recalculateVectors">Indicates whether the object vectors should be recalculated</param>
        public void MaxMin(TortaTix.Point.CPPoint3D ptTranslation, bool recalculateVectors = true)
        {
            // Nothing happens until objects have been built.
            if (this.OpenGlData.GlObjects == null)
            {
                return;
            }

            // If the current translation point is not fully valid or differs from the requested
            // one, and recalculation is allowed, GlObjects is dropped and rebuilt; the reset to
            // null is needed because CalculateVectors rebuilds only when GlObjects is null.
            if (!this.TranslationPoint.IsValid3D() || !this.TranslationPoint.Equals(ptTranslation))
            {
                if (recalculateVectors)
                {
                    this.OpenGlData.GlObjects = null;
                    this.CalculateVectors();
                }
            }

            // Bounds start inverted at plus and minus infinity so the first contributing object
            // sets them.
            TortaTix.Point.CPPoint3D min = new TortaTix.Point.CPPoint3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
            TortaTix.Point.CPPoint3D max = new TortaTix.Point.CPPoint3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);

            for (int i = 0; i < this.OpenGlData.GlObjects.Count; i++)
            {
				CPObjectGL glObject = this.OpenGlData.GlObjects.GetAt(i);
                if (glObject.GraphicObject.Visible)
                {
                    glObject.GraphicObject.CalculateMaxMin();

                    TortaTix.Point.CPPoint3D objectMax = glObject.GraphicObject.PtMax;
                    TortaTix.Point.CPPoint3D objectMin = glObject.GraphicObject.PtMin;

                    // Hidden objects are skipped, as are objects whose maximum X is negative
                    // infinity or NaN, which have no usable extent.
                    if (objectMax.X != double.NegativeInfinity && !double.IsNaN(objectMax.X))
                    {
                        // E.g. visible objects spanning X 0..10 and 5..20 give a minimum X of 0
                        // and a maximum X of 20.
                        min.X = min.X < objectMin.X ? min.X : objectMin.X;
                        min.Y = min.Y < objectMin.Y ? min.Y : objectMin.Y;
                        min.Z = min.Z < objectMin.Z ? min.Z : objectMin.Z;

                        max.X = max.X > objectMax.X ? max.X : objectMax.X;
                        max.Y = max.Y > objectMax.Y ? max.Y : objectMax.Y;
                        max.Z = max.Z > objectMax.Z ? max.Z : objectMax.Z;
                    }
                }
            }

            this.MinPoint = min;
            this.MaxPoint = max;

            // With a valid translation the bounds become relative to it, e.g. X 0..20 with
            // translation X 5 gives -5..15; when the minimum is not valid in 3D, a default box
            // from (0,0,0) to (1000,1000,100) is used instead.
            if (this.MinPoint.IsValid3D())
            {
                if (ptTranslation.IsValid3D())
                {
                    this.MinPoint = this.MinPoint - ptTranslation;
                    this.MaxPoint = this.MaxPoint - ptTranslation;
                }
            }
            else
            {
                this.MinPoint = new TortaTix.Point.CPPoint3D(0, 0, 0);
                this.MaxPoint = new TortaTix.Point.CPPoint3D(1000, 1000, 100);
            }
        }

        /// <summary>
        /// Clears all blips
        /// </summary>
        public void ClearBlips()
        {
            // Empties the shared blip collection, including any limit-box handles added by
            // LimitBoxOn.
            this.OpenGlData.Blips.Clear();
        }

        /// <summary>
        /// Add a blip to be drawn
        /// </summary>
        /// <param name="blip">Blip to be drawn</param>
        public void AddBlip(CPBlip blip)
        {
            // The blip's own coordinates are changed in place to be translation-relative before it
            // is stored, so the caller's blip object ends up shifted.
            if (this.OpenGlData.TranslationPoint.IsValid())
            {
                blip.X -= this.OpenGlData.TranslationPoint.X;
                blip.Y -= this.OpenGlData.TranslationPoint.Y;
                blip.Z -= this.OpenGlData.TranslationPoint.Z;
            }

            this.OpenGlData.Blips.Add(blip);
        }

        /// <summary>
        /// Add a blip list to be drawn
        /// </summary>
        /// <param name="blip">Blip list to be drawn</param>
        public void AddBlip(List<CPBlip> blip)
        {
            // A null list is ignored; otherwise every blip in it is shifted in place like the
            // single-blip overload before the list is added.
            if (blip == null)
            {
                return;
            }

            if (this.OpenGlData.TranslationPoint.IsValid())
            {
                foreach(var blp in blip)
                {
                    blp.X -= this.OpenGlData.TranslationPoint.X;
                    blp.Y -= this.OpenGlData.TranslationPoint.Y;
                    blp.Z -= this.OpenGlData.TranslationPoint.Z;
                }
            }

            this.OpenGlData.Blips.Add(blip);
        }

        /// <summary>
        /// Removes the blips of a graphic object
        /// </summary>
        /// <param name="graphicObject">The graphic object</param>
        public void RemoveBlips(Interfaces.IGraphicObject graphicObject)
        {
            this.OpenGlData.Blips.Remove(graphicObject);
        }

        /// <summary>
        /// Removes all blips of a specified type
        /// </summary>
        /// <param name="type">The blip type</param>
        public void RemoveAllBlips(CPBlipType type)
        {
            // Walks backward so removing an entry does not shift the indices still to be visited.
            for (int i = this.OpenGlData.Blips.Count - 1; i >= 0; i--)
            {
                CPBlip current = this.OpenGlData.Blips.Get(i);
                if (current.BlipType == type)
                {
                    this.OpenGlData.Blips.Remove(current);
                }
            }
        }

        /// <summary>
        /// Openg GL viewport setter
        /// </summary>
        private void Viewport(int x, int y, int w, int h)
        {
            // A zero or negative height is clamped to 1 to keep the aspect ratio finite, e.g. 800
            // by 0 gives a ratio of 800; the GL viewport is set from the control's lower-left
            // corner.
            h = h > 0 ? h : 1;

            this.Camera.AspectRatio = (float)w / h;
            GL.Viewport(0, 0, w, h);
        }

        /// <summary>
        /// Set the projection type
        /// </summary>
        public void SetProjectionType(CPProjectionType type)
        {
            if (!this.GlLoaded)
            {
                return;
            }

            // Nothing changes and no event is raised when GL is not loaded or the type is already
            // current.
            if (type == this.ProjectionType)
            {
                return;
            }

            this.OpenGlConfig.ProjectionType = type;

            if (this.ProjectionViewChanged != null)
            {
                this.ProjectionViewChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Getter for the model matrix
        /// </summary>
        /// <returns>Model matrix</returns>
        public Matrix4 GetModelMatrix()
        {
            // Unscaled view matrix, unlike the ones loaded for rendering, which apply ScaleFactorX
            // and ScaleFactorY.
            return this.Camera.GetModelMatrix(1.0f, 1.0f, 1.0f);
        }

        /// <summary>
        /// Set the point of view
        /// </summary>
        private void SetPointOfView(CPPointOfView type, bool calculateCameraPosition = true)
        {
            // Before OnLoad the call is ignored entirely, the stored point of view included.
            if (!this.GlLoaded)
            {
                return;
            }

            this.OpenGlConfig.PointOfView = type;
            // Keyboard and mouse rotations pass false, so switching to Free keeps the camera where
            // the rotation left it.
            if (calculateCameraPosition)
            {
                this.CalculateCameraPosition();
            }

            if (this.ProjectionViewChanged != null)
            {
                this.ProjectionViewChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Calculates center to fit the screen with all objects
        /// </summary>
        /// <returns>The vector center</returns>
        private Vector3 FitCenter()
        {
            // Centre of the limit box when it is on, else of the scene bounds; e.g. bounds
            // (0,0,0)-(20,10,4) give (10,5,2).
            if (this.LimitBoxOn)
            {
                return new Vector3((float)((this.LimitBoxGL.XMax + this.LimitBoxGL.XMin) / 2.0), (float)((this.LimitBoxGL.YMax + this.LimitBoxGL.YMin) / 2.0), (float)((this.LimitBoxGL.ZMax + this.LimitBoxGL.ZMin) / 2.0));
            }
            else
            {
                return new Vector3((float)((this.OpenGlData.MaxPoint.X + this.OpenGlData.MinPoint.X) / 2.0), (float)((this.OpenGlData.MaxPoint.Y + this.OpenGlData.MinPoint.Y) / 2.0), (float)((this.OpenGlData.MaxPoint.Z + this.OpenGlData.MinPoint.Z) / 2.0));
            }
        }

        /// <summary>
        /// Outer sphere radius calculation
        /// </summary>
        /// <returns>Sphere radius</returns>
        private double OuterSphereRadius()
        {
            // Half the space diagonal of the box, e.g. 30 by 40 by 0 gives a diagonal of 50 and a
            // radius of 25; the limit box replaces the scene bounds while it is on.
            double xDelta = System.Math.Abs(this.OpenGlData.MaxPoint.X - this.OpenGlData.MinPoint.X);
            double yDelta = System.Math.Abs(this.OpenGlData.MaxPoint.Y - this.OpenGlData.MinPoint.Y);
            double zDelta = System.Math.Abs(this.OpenGlData.MaxPoint.Z - this.OpenGlData.MinPoint.Z);

            if(this.LimitBoxOn)
            {
                xDelta = this.LimitBoxGL.XMax - this.LimitBoxGL.XMin;
                yDelta = this.LimitBoxGL.YMax - this.LimitBoxGL.YMin;
                zDelta = this.LimitBoxGL.ZMax - this.LimitBoxGL.ZMin;
            }

            double radius = System.Math.Sqrt((xDelta * xDelta) + (yDelta * yDelta) + (zDelta * zDelta)) / 2.0;
            return radius;
        }

        /// <summary>
        /// Calculate the camera position depending of the point of view and position reference
        /// </summary>
        private void CalculateCameraPosition()
        {
            // Keeps the current origin-to-camera distance and puts the camera on an axis through
            // the origin: Top on +Z with +Y up, Bottom on -Z with -Y up, Left and Right on -X and
            // +X, Front and Back on -Y and +Y, with +Z up for the four side views. Free has no
            // case, so only the view and right vectors are recomputed.
            float dist = (this.Camera.Origin - this.Camera.Position).Length;

            switch (this.PointOfView)
            {
                case CPPointOfView.Top:
                    this.Camera.Position = new Vector3(this.Camera.Origin.X, this.Camera.Origin.Y, this.Camera.Origin.Z + dist);
                    this.Camera.UpVector = new Vector3(0, 1, 0);
                    break;
                case CPPointOfView.Bottom:
                    this.Camera.Position = new Vector3(this.Camera.Origin.X, this.Camera.Origin.Y, this.Camera.Origin.Z - dist);
                    this.Camera.UpVector = new Vector3(0, -1, 0);
                    break;
                case CPPointOfView.Left:
                    this.Camera.Position = new Vector3(this.Camera.Origin.X - dist, this.Camera.Origin.Y, this.Camera.Origin.Z);
                    this.Camera.UpVector = new Vector3(0, 0, 1);
                    break;
                case CPPointOfView.Right:
                    this.Camera.Position = new Vector3(this.Camera.Origin.X + dist, this.Camera.Origin.Y, this.Camera.Origin.Z);
                    this.Camera.UpVector = new Vector3(0, 0, 1);
                    break;
                case CPPointOfView.Front:
                    this.Camera.Position = new Vector3(this.Camera.Origin.X, this.Camera.Origin.Y - dist, this.Camera.Origin.Z);
                    this.Camera.UpVector = new Vector3(0, 0, 1);
                    break;
                case CPPointOfView.Back:
                    this.Camera.Position = new Vector3(this.Camera.Origin.X, this.Camera.Origin.Y + dist, this.Camera.Origin.Z);
                    this.Camera.UpVector = new Vector3(0, 0, 1);
                    break;
            }

            this.Camera.CalculateViewAndRightVectors();
        }

        /// <summary>
        /// Set camera of OpenGL instance
        /// </summary>
        public void SetCamera(TortaTix.Point.CPPoint3D origin, TortaTix.Point.CPPoint3D position, TortaTix.Point.CPPoint3D upVector, double width, double height, double distance)
        {
            // World coordinates from the caller are made relative to the translation point, and
            // the projection is switched to perspective, which raises ProjectionViewChanged when
            // it was not already perspective.
            this.Camera.UpVector = new Vector3((float)upVector.X, (float)upVector.Y, (float)upVector.Z);
            this.Camera.UpVector.Normalize();
            this.Camera.Position = new Vector3((float)(position.X - this.TranslationPoint.X), (float)(position.Y - this.TranslationPoint.Y), (float)(position.Z - this.TranslationPoint.Z));
            this.Camera.Origin = new Vector3((float)(origin.X - this.TranslationPoint.X), (float)(origin.Y - this.TranslationPoint.Y), (float)(origin.Z - this.TranslationPoint.Z));
            this.Camera.CalculateViewAndRightVectors();
            this.SetProjectionType(CPProjectionType.Perspective);
        }

        /// <summary>
        /// Fit all objects to screen
        /// </summary>
        public void FitToScreen()
        {
            // Before the first Render the fit is only requested; Render runs it once the GL state
            // exists.
            if (!this.RenderedOnce)
            {
                this.WaitingToFit = true;
                return;
            }

            this.Camera.Origin = this.FitCenter();
            // The field of view is reset to pi/3 (60 degrees) for both projections; FitOrtho
            // relies on this value.
            this.Camera.Fov = MathHelper.PiOver3;
            
            // For perspective the bounding sphere must fit the view cone: distance = radius /
            // sin(fov/2), which at 60 degrees is twice the radius, e.g. radius 25 puts the camera
            // 50 back along the view direction with ZFar 101.
            if (this.ProjectionType == CPProjectionType.Perspective)
            {
                // Minimum RADIUS of the cicrle circumscribing the cuboid
                double radius = this.OuterSphereRadius();

                // Calculating the distance for the full cuboid to be visible
                double distance = radius / System.Math.Sin(this.Camera.Fov / 2.0);

                // Calculating depth
                this.Camera.ZFar = (float)(distance + distance + 1);

                // Calculating camera position
                this.Camera.Position = this.Camera.Origin - Vector3.Multiply(this.Camera.ViewDirection, (float)distance);
            }
            else
            {
                // Orthogonal projection fits the box's screen extent instead of its sphere.
                this.FitOrtho();
            }

            // Clears any pending request so Render does not fit again.
            this.WaitingToFit = false;
        }

        /// <summary>
        /// Function for fit to screen orthogonal projection
        /// </summary>
        private void FitOrtho()
        {
            // Fits the eight corners of the scene box, or of the limit box when it is on, to the
            // control.
            TortaTix.Point.CPPoint3D ptMax = new TortaTix.Point.CPPoint3D(this.MaxPoint);
            TortaTix.Point.CPPoint3D ptMin = new TortaTix.Point.CPPoint3D(this.MinPoint);

            if (this.LimitBoxOn)
            {
                ptMax = new TortaTix.Point.CPPoint3D(this.LimitBoxGL.XMax, this.LimitBoxGL.YMax, this.LimitBoxGL.ZMax);
                ptMin = new TortaTix.Point.CPPoint3D(this.LimitBoxGL.XMin, this.LimitBoxGL.YMin, this.LimitBoxGL.ZMin);
            }

            Vector4[] p = 
            {
                new Vector4((float)ptMin.X, (float)ptMin.Y, (float)ptMax.Z, 1.0f), 
                new Vector4((float)ptMax.X, (float)ptMin.Y, (float)ptMax.Z, 1.0f), 
                new Vector4((float)ptMax.X, (float)ptMax.Y, (float)ptMax.Z, 1.0f), 
                new Vector4((float)ptMin.X, (float)ptMax.Y, (float)ptMax.Z, 1.0f), 

                new Vector4((float)ptMin.X, (float)ptMin.Y, (float)ptMin.Z, 1.0f), 
                new Vector4((float)ptMax.X, (float)ptMin.Y, (float)ptMin.Z, 1.0f), 
                new Vector4((float)ptMax.X, (float)ptMax.Y, (float)ptMin.Z, 1.0f), 
                new Vector4((float)ptMin.X, (float)ptMax.Y, (float)ptMin.Z, 1.0f), 
            };

            // The camera is first placed twice the box diagonal back so all corners lie in front
            // of it while they are measured.
            double distCenter = ptMax.GetDistance3D(ptMin);

            // Set the distance in order that all scene is visible
            this.Camera.Position = this.Camera.Origin - Vector3.Multiply(this.Camera.ViewDirection, 2.0f * (float)distCenter);

            // The corners are taken into view space with the unscaled model matrix; their X and Y
            // spread is the size to fit.
            Matrix4 mat = this.Camera.GetModelMatrix(1.0f, 1.0f, 1.0f);

            // Calculate the pixel max y, min y, max x and min x
            List<Vector4> screenPt = new List<Vector4>();
            screenPt.Add(Vector4.Transform(p[0], mat));
            screenPt.Add(Vector4.Transform(p[1], mat));
            screenPt.Add(Vector4.Transform(p[2], mat));
            screenPt.Add(Vector4.Transform(p[3], mat));
            screenPt.Add(Vector4.Transform(p[4], mat));
            screenPt.Add(Vector4.Transform(p[5], mat));
            screenPt.Add(Vector4.Transform(p[6], mat));
            screenPt.Add(Vector4.Transform(p[7], mat));

            float maxX = float.MinValue;
            float minX = float.MaxValue;
            float maxY = float.MinValue;
            float minY = float.MaxValue;
            float maxZ = float.MinValue;
            float minZ = float.MaxValue;

            foreach (var pt in screenPt)
            {
                maxX = System.Math.Max(maxX, pt.X);
                minX = System.Math.Min(minX, pt.X);
                maxY = System.Math.Max(maxY, pt.Y);
                minY = System.Math.Min(minY, pt.Y);
                maxZ = System.Math.Max(maxZ, pt.Z);
                minZ = System.Math.Min(minZ, pt.Z);
            }

            double width = maxX - minX;
            double height = maxY - minY;

            // If the box is relatively wider than the control, the height is grown to match the
            // control's aspect, e.g. 200 by 50 units in an 800 by 400 control gives a height of
            // 100.
            if (width / this.Width > height / this.Height)
            {
                height = (width / this.Width) * Height;
            }

            // Adds a margin worth eight pixels, e.g. a height of 100 in a 400-pixel control grows
            // by 2 to 102.
            height += 8.0 * height / this.Height;

            // Distance at which the 60-degree field of view spans that height, plus 1; e.g. 102
            // gives 51 / tan(30°) + 1, about 89.3, and ZFar becomes that distance plus the box
            // diagonal.
            double distTan = (height / 2.0) / System.Math.Tan(this.Camera.Fov / 2.0) + 1;

            // Camera position arbitrary
            this.Camera.Position = this.Camera.Origin - Vector3.Multiply(this.Camera.ViewDirection, (float)distTan);

            // Setting zfar
            this.Camera.ZFar = (float)(distTan + distCenter);
        }

        /// <summary>
        /// Zoom into a window in screen
        /// </summary>
        /// <param name="ptOrigin">Corner Origin of the zoom window</param>
        /// <param name="ptEnd">Corner end of the zoom window</param>
        public void ZoomWindow(System.Drawing.Point ptOrigin, System.Drawing.Point ptEnd)
        {
            // Getting reference point
            Vector3 tmpVector = this.Project(this.Camera.Origin.X, this.Camera.Origin.Y, this.Camera.Origin.Z);

            // Getting view area dimensions
            int left = System.Math.Min(ptOrigin.X, ptEnd.X);
            // Window corners are turned into GL window coordinates (Y flipped) and unprojected at
            // the camera origin's depth, so width and height are measured in world units at that
            // depth.
            int right = System.Math.Max(ptOrigin.X, ptEnd.X);
            int bottom = System.Math.Min(this.Height - ptOrigin.Y, this.Height - ptEnd.Y);
            int top = System.Math.Max(this.Height - ptOrigin.Y, this.Height - ptEnd.Y);
            TortaTix.Point.CPPoint3D ptTopLeft = this.UnProject(new Vector3(left, top, tmpVector.Z));
            TortaTix.Point.CPPoint3D ptTopRight = this.UnProject(new Vector3(right, top, tmpVector.Z));
            TortaTix.Point.CPPoint3D ptBottomLeft = this.UnProject(new Vector3(left, bottom, tmpVector.Z));
            // Integer division rounds the window centre down to a whole pixel.
            TortaTix.Point.CPPoint3D ptCenter = this.UnProject(new Vector3((right + left) / 2, (top + bottom) / 2, tmpVector.Z));
            tmpVector = new Vector3((float)(ptCenter.X - this.Camera.Origin.X), (float)(ptCenter.Y - this.Camera.Origin.Y), (float)(ptCenter.Z - this.Camera.Origin.Z));

            // Calculating new fov
            double width = ptTopLeft.GetDistance3D(ptTopRight);
            double height = ptTopLeft.GetDistance3D(ptBottomLeft);
            double wRatio = width / this.Width;
            double hRatio = height / this.Height;
            // A relatively wider window grows the height to the control's aspect so the whole
            // window stays in view.
            if (wRatio > hRatio)
            {
                height = wRatio * this.Height;
            }

            // The new field of view makes that height fill the view at the current distance, fov =
            // 2·atan((h/2)/d), e.g. height 10 at distance 50 gives about 0.199 rad (11.4 degrees);
            // the camera is then moved by the offset from its origin to the window centre.
            double distOriginEye = (this.Camera.Origin - this.Camera.Position).Length;

            // Calculate new fov
            double fov = System.Math.Atan2(height / 2.0, distOriginEye) * 2.0;

            // Move Camera
            this.Camera.Move(tmpVector);

            // Zooming
            this.Camera.Fov = (float)fov;
        }

        /// <summary>
        /// Reload objects
        /// </summary>
        public void ReloadObjects()
        {
			// Only discards the objects; CalculateVectors rebuilds them on its next call, and
			// Render draws nothing until then.
			this.OpenGlData.GlObjects = null;
        }

        /// <summary>
        /// Get 2D screen position to 3D disregarding graphic objects
        /// </summary>
        /// <param name="x">Mouse x position</param>
        /// <param name="y">Mouse y position</param>
        /// <returns>The 3D CPPoint3D</returns>
        public TortaTix.Point.CPPoint3D Get2Dto3D(int x, int y)
        {
            // Returns (0,0,0) when there is nothing to read depth from.
            if (this.LoadDrawables == null || !this.Active || !this.GlLoaded)
            {
                return new TortaTix.Point.CPPoint3D(0, 0, 0);
            }

            this.SetCurrentContext();
            
            // Get depth buffer reference
            float[] zBuf = new float[1];
            // Reads the depth of the single pixel under the cursor, with Y flipped to GL window
            // coordinates.
            GL.ReadPixels<float>(x, this.Height - y, 1, 1, PixelFormat.DepthComponent, PixelType.Float, zBuf);
            ErrorCode err = GL.GetError();

            // A read error or a depth of 1 (the cleared far value, nothing drawn there) falls back
            // to the camera origin's depth, so empty areas unproject at the origin's depth.
            if (err == ErrorCode.InvalidOperation || zBuf[0] == 1)
            {
                Vector3 pt = this.Project(this.Camera.Origin.X, this.Camera.Origin.Y, this.Camera.Origin.Z);
                zBuf[0] = pt.Z;
            }

            TortaTix.Point.CPPoint3D resultPoint = this.UnProject(new Vector3(x, this.Height - y, zBuf[0]));

            // Adds the translation point back so callers get world coordinates.
            if (this.TranslationPoint.IsValid())
            {
                resultPoint.X += this.TranslationPoint.X;
                resultPoint.Y += this.TranslationPoint.Y;
                resultPoint.Z += this.TranslationPoint.Z;
            }

            return resultPoint;
        }

        /// <summary>
        /// Un project function
        /// </summary>
        /// <param name="screen"></param>
        /// <returns></returns>
        public TortaTix.Point.CPPoint3D UnProject(Vector3 screen)
        {
            // Follows the gluUnProject steps using the matrices currently loaded in GL, so this
            // control's context and matrices must be current: window X and Y are mapped over the
            // viewport to -1..1, depth from 0..1 to -1..1, then multiplied by the inverse of
            // modelview times projection (OpenTK's row-vector order). E.g. viewport 0,0,800,600
            // and screen (400,300,0.5) become (0,0,0) before the inverse is applied.
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            Matrix4 modelview;
            GL.GetFloat(GetPName.ModelviewMatrix, out modelview);

            Matrix4 projection;
            GL.GetFloat(GetPName.ProjectionMatrix, out projection);

            Matrix4 A = Matrix4.Mult(modelview, projection);
            Matrix4 m = Matrix4.Invert(A);

            Vector4 vec = new Vector4(screen);

            vec.X = (vec.X - viewport[0]) / viewport[2];
            vec.Y = (vec.Y - viewport[1]) / viewport[3];

            vec.X = vec.X * 2.0f - 1.0f;
            vec.Y = vec.Y * 2.0f - 1.0f;
            vec.Z = vec.Z * 2.0f - 1.0f;
            vec.W = 1.0f;

            Vector4 p4 = Vector4.Transform(vec, m);

            // A W of exactly 0 is replaced by 1 so the division below cannot divide by zero.
            if (p4.W == 0.0F)
            {
                p4.W = 1.0f;
            }

            p4.X = p4.X / p4.W;
            p4.Y = p4.Y / p4.W;
            p4.Z = p4.Z / p4.W;

            // The result is in translation-relative coordinates; Get2Dto3D is the caller that adds
            // the translation back.
            TortaTix.Point.CPPoint3D result = new TortaTix.Point.CPPoint3D();
            result.X = p4.X;
            result.Y = p4.Y;
            result.Z = p4.Z;

            return result;
        }

        /// <summary>
        /// Project function
        /// </summary>
        /// <param name="objx"></param>
        /// <param name="objy"></param>
        /// <param name="objz"></param>
        /// <returns></returns>
        public Vector3 Project(double objx, double objy, double objz)
        {
            //Transformation vectors
            int[] viewport = new int[4];
            Matrix4 modelviewMatrix;
            Matrix4 projectionMatrix;

            Vector4 _out;

            // Follows the gluProject steps with the currently loaded matrices: the point goes
            // through modelview, then projection, is divided by W, mapped from -1..1 to 0..1, and
            // X and Y are scaled to viewport pixels. X and Y are window coordinates with the
            // origin at the bottom; Z is depth in 0..1.
            GL.GetInteger(GetPName.Viewport, viewport);
            GL.GetFloat(GetPName.ModelviewMatrix, out modelviewMatrix);
            GL.GetFloat(GetPName.ProjectionMatrix, out projectionMatrix);

            Vector4 _in;

            _in.X = (float)objx;
            _in.Y = (float)objy;
            _in.Z = (float)objz;
            _in.W = 1.0f;

            _out = Vector4.Transform(_in, modelviewMatrix);
            _in = Vector4.Transform(_out, projectionMatrix);

            // A W of 0 yields the zero vector.
            if (_in.W == 0.0d)
            {
                return new Vector3();
            }

            _in.X = _in.X / _in.W;
            _in.Y = _in.Y / _in.W;
            _in.Z = _in.Z / _in.W;

            _in.X = _in.X * 0.5f + 0.5f;
            _in.Y = _in.Y * 0.5f + 0.5f;
            _in.Z = _in.Z * 0.5f + 0.5f;

            // E.g. a normalized X of 0 maps to 0.5 and then to pixel 400 in an 800-wide viewport
            // starting at 0.
            _in.X = _in.X * viewport[2] + viewport[0];
            _in.Y = _in.Y * viewport[3] + viewport[1];

            return new Vector3(_in.X, _in.Y, _in.Z);
        }
        #endregion

        #region private functions
        /// <summary>
        /// Assures that this instance has the active context
        /// </summary>
        private void SetCurrentContext()
        {
            try
            {
                // The master records which instance last made the shared context current; only on
                // a switch is the context bound to this control's window and this control's
                // viewport, projection and scaled model matrices reloaded. When this instance is
                // already current nothing is reloaded, so matrices changed since then stay in
                // place.
                if (OpenGLControlMaster.CurrentGuid.ToString().CompareTo(this.guid.ToString()) != 0)
                {
                    OpenGLControlMaster.Context.MakeCurrent(this.WindowInfo);
                    OpenGLControlMaster.CurrentGuid = this.guid;
                    this.Viewport(0, 0, this.Width, this.Height);
                    GL.MatrixMode(MatrixMode.Projection);
                    Matrix4 mat = this.Camera.GetProjectionMatrix(this.ProjectionType, this.PointOfView, this.Width, this.Height);
                    GL.LoadMatrix(ref mat);

                    Matrix4 mat2 = this.Camera.GetModelMatrix((float)this.ScaleFactorX, 1.0f, (float)this.ScaleFactorY);
                    GL.MatrixMode(MatrixMode.Modelview);
                    GL.LoadMatrix(ref mat2);
                    GL.Scale(this.ScaleFactorX, 1.0, this.ScaleFactorY);
                }
            }
            catch(Exception ex)
            {
                // Failures are shown to the user through SysaNix.CPUserMessage.ShowError and then
                // swallowed.
                SysaNix.CPUserMessage.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Draws the clouds' points in picking colours into the back buffer for colour picking;
        /// nothing is swapped, and the next Render overwrites the buffer.
        /// </summary>
        private void RenderSelectionPointCloud()
        {
            this.InitializeRender(false);

            // Lighting, textures, blending and fog are switched off so each point's picking colour
            // reaches the buffer unchanged.
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.Light0);
            GL.Disable(EnableCap.ColorMaterial);
            GL.Disable(EnableCap.Texture2D);
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Fog);

            // Clears to transparent black; ReadCursorPixels skips pixels whose combined colour
            // value is 0.
            GL.ClearColor(0, 0, 0, 0);
            GL.Clear(ClearBufferMask.ColorBufferBit);
            // Picking names start at 1 and the counter is passed by reference, so each cloud
            // continues numbering where the previous one stopped.
            uint name = 1;

            // With the limit box on, clipping planes keep points outside it from being drawn and
            // so from being picked, matching what DrawGraphicObjects shows.
            if (this.LimitBoxGL.On)
            {
                this.LimitBoxGL.EnableClipPlanes(true);
            }
            

            if (this.OpenGlData.GlObjects != null)
            {
                foreach (var glObject in this.OpenGlData.GlObjects.PointClouds)
                {
                    glObject.DrawPointCloudSelection(this.PixelSize, ref name);
                }
            }
            
            
            if (this.LimitBoxGL.On)
            {
                this.LimitBoxGL.EnableClipPlanes(false);
            }
        }

        private void RenderSelection()
        {
            // Runs inside GL selection mode set up by PickGraphicObjects; InitializeRender(true)
            // multiplies the projection onto the pick matrix already loaded rather than replacing
            // it.
            this.InitializeRender(true);
            this.DrawGraphicObjects(true);
        }

        private void InitializeRender(bool selection)
        {
            // Selection passes skip SetCurrentContext, since their caller has already bound the
            // context and loaded a pick matrix.
            if (!selection)
            {
                this.SetCurrentContext();
            }

            this.Viewport(0, 0, this.Width, this.Height);

            // Setup matrix mode projection
            GL.MatrixMode(MatrixMode.Projection);
            Matrix4 mat = this.Camera.GetProjectionMatrix(this.ProjectionType, this.PointOfView, this.Width, this.Height);

            if (selection)
            {
                // MultMatrix keeps the pick-region matrix the caller loaded; normal rendering
                // loads the projection outright.
                GL.MultMatrix(ref mat);
            }
            else
            {
                GL.LoadMatrix(ref mat);
            }

            // Setup matrix mode model view
            GL.MatrixMode(MatrixMode.Modelview);
            Matrix4 mat2 = this.Camera.GetModelMatrix((float)this.ScaleFactorX, 1.0f, (float)this.ScaleFactorY);

            GL.LoadMatrix(ref mat2);
            // The model matrix only places the camera at the scaled position; this scales the
            // geometry's X and Z by the same factors.
            GL.Scale(this.ScaleFactorX, 1.0, this.ScaleFactorY);

            GL.ClearColor(OpenGlData.BackgroundColor);

            // Selection passes clear only colour; normal rendering also clears depth.
            if (selection)
            {
                GL.Clear(ClearBufferMask.ColorBufferBit);
            }
            else
            {
                GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);
            }
        }

        /// <summary>
        /// Render function
        /// </summary>
        public void Render()
        {
            // Nothing is drawn while the control is being destroyed, inactive, not loaded, without
            // a LoadDrawables subscriber or before objects have been built.
            if (this.Destroying || this.OpenGlData == null || this.LoadDrawables == null || !this.Active || !this.GlLoaded || this.OpenGlData.GlObjects == null)
            {
                return;
            }

            // A fit requested before the first frame is carried out now.
            if (this.WaitingToFit)
            {
                this.FitToScreen();
            }

            // From here on FitToScreen acts at once instead of deferring.
            this.RenderedOnce = true;

            this.InitializeRender(false);

            // DRAWINGS
            this.DrawRubberbandLines();

            // Lighting is set up only around the graphic objects and taken down right after them.
            this.SetLight(true);
            this.DrawGraphicObjects(false);

            this.SetLight(false);

            // Draw selection region box
            if (this.RegionSelectionPoint != null)
            {
                GL.Color4(System.Drawing.Color.Green);
                // The region box is drawn with GL.Rect between the selection anchor and the
                // cursor, using their raw X and Y.
                GL.Rect(this.RegionSelectionPoint.X, this.RegionSelectionPoint.Y, this.CursorPosition.X, this.CursorPosition.Y);
            }

            // Blips are drawn in normal colours (false) after the objects.
            this.OpenGlData.Blips.Draw(this.BlipColor, this.BlipSize, false);

            this.DrawFence();

            // Axes and arc ball are drawn only when the filter is in plan.
            if (this.Filter.IsPlan)
            {
                if (this.ShowAxes)
                {
                    this.OpenGlData.Axes.Draw(this.Camera, this.ProjectionType);
                }

                if (this.ShowArcBall)
                {
                    this.OpenGlData.ArcBall.Draw(this.Camera, this.ProjectionType);
                }

            }

            // The rubber window is drawn last; the frame is then presented through the master's
            // SwapBuffers, since the master owns the shared context.
            this.DrawRubberWindow();

            // Swap Buffers
            OpenGLControlMaster.SwapBuffers();
        }

        /// <summary>
        /// Draw fence function
        /// </summary>
        private void DrawFence()
        {
            // Nothing is drawn when the fence is disabled or has no points.
            if (!this.Fence.Enabled || this.Fence.Count == 0)
            {
                return;
            }

            GL.Enable(EnableCap.LineStipple);
            GL.Color4(System.Drawing.Color.Yellow);
            // Factor 3 with pattern 0xAAAA gives dashes three pixels on and three off under the
            // OpenGL stipple rules.
            GL.LineStipple(3, 0xAAAA);
            GL.LineWidth(1);
            GL.Begin(BeginMode.LineStrip);
            foreach (TortaTix.Point.CPPoint3D pt in this.Fence)
            {
                GL.Vertex3(pt.X - this.TranslationPoint.X, pt.Y - this.TranslationPoint.Y, pt.Z - this.TranslationPoint.Z);
            }

            // With FollowCursor set, the open edge runs to the cursor position before the strip
            // returns to the first point.
            if (this.Fence.FollowCursor)
            {
                GL.Vertex3(this.CursorPosition.X - this.TranslationPoint.X, this.CursorPosition.Y - this.TranslationPoint.Y, this.CursorPosition.Z - this.TranslationPoint.Z);
            }

            // With more than one point the first point is repeated to close the outline; a single
            // point without FollowCursor is a one-vertex strip, which OpenGL renders as nothing.
            if (this.Fence.Count > 1)
            {
                GL.Vertex3(this.Fence[0].X - this.TranslationPoint.X, this.Fence[0].Y - this.TranslationPoint.Y, this.Fence[0].Z - this.TranslationPoint.Z);
            }

            GL.End();
            GL.Disable(EnableCap.LineStipple);
        }

        /// <summary>
        /// Draw rubberband lines
        /// </summary>
        private void DrawRubberbandLines()
        {
            // Skipped when there are no rubberbands or the first one is empty, even if later ones
            // have points.
            if(this.OpenGlData.RubberbandObjects.Count == 0 || this.OpenGlData.RubberbandObjects[0].Count() == 0)
            {
                return;
            }

            GL.LineWidth(3);
            GL.Color4(System.Drawing.Color.Magenta);
            GL.Enable(EnableCap.LineStipple);

            TortaTix.Point.CPPoint3D resultPoint = null;

            foreach (CPRubberband rubberBand in this.OpenGlData.RubberbandObjects)
            {
                // Continuous bands use the solid pattern 0xFFFF and others the dashed pattern
                // 0xAAAA, each bit repeated twice.
                if (rubberBand.IsContinuous)
                {
                    GL.LineStipple(2, 0xFFFF);
                }
                else
                {
                    GL.LineStipple(2, 0xAAAA);
                }

                // Polylines join consecutive points; otherwise points are paired into separate
                // segments.
                if (rubberBand.IsPolyline)
                {
                    GL.Begin(BeginMode.LineStrip);
                    for (int i = 0; i < rubberBand.Count(); i++)
                    {
                        if (this.TranslationPoint.IsValid())
                        {
                            GL.Vertex3(rubberBand.Points[i].X - this.TranslationPoint.X, rubberBand.Points[i].Y - this.TranslationPoint.Y, rubberBand.Points[i].Z - this.TranslationPoint.Z);
                            // Remembers the band's last point in drawn coordinates; after the loop
                            // it is the last point of the last band and anchors the cursor line.
                            if (i == rubberBand.Count() - 1)
                            {
                                resultPoint = new TortaTix.Point.CPPoint3D(rubberBand.Points[i].X - this.TranslationPoint.X, rubberBand.Points[i].Y - this.TranslationPoint.Y, rubberBand.Points[i].Z - this.TranslationPoint.Z);
                            }
                        }
                        else
                        {
                            GL.Vertex3(rubberBand.Points[i].X, rubberBand.Points[i].Y, rubberBand.Points[i].Z);
                            if (i == rubberBand.Count() - 1)
                            {
                                resultPoint = new TortaTix.Point.CPPoint3D(rubberBand.Points[i].X, rubberBand.Points[i].Y, rubberBand.Points[i].Z);
                            }
                        }
                    }
                    GL.End();
                }
                else
                {
                    GL.Begin(BeginMode.Lines);
                    for (int i = 0; i < rubberBand.Count(); i++)
                    {
                        if (this.TranslationPoint.IsValid())
                        {
                            GL.Vertex3(rubberBand.Points[i].X - this.TranslationPoint.X, rubberBand.Points[i].Y - this.TranslationPoint.Y, rubberBand.Points[i].Z - this.TranslationPoint.Z);
                            if (i == rubberBand.Count() - 1)
                            {
                                resultPoint = new TortaTix.Point.CPPoint3D(rubberBand.Points[i].X - this.TranslationPoint.X, rubberBand.Points[i].Y - this.TranslationPoint.Y, rubberBand.Points[i].Z - this.TranslationPoint.Z);
                            }
                        }
                        else
                        {
                            GL.Vertex3(rubberBand.Points[i].X, rubberBand.Points[i].Y, rubberBand.Points[i].Z);
                            if (i == rubberBand.Count() - 1)
                            {
                                resultPoint = new TortaTix.Point.CPPoint3D(rubberBand.Points[i].X, rubberBand.Points[i].Y, rubberBand.Points[i].Z);
                            }
                        }
                    }
                    GL.End();
                }
            }

            // The cursor line joins that last point to the cursor; an infinite cursor Z is set to
            // 0 on the shared CursorPosition itself.
            if (this.ShowCursor)
            {
                if(this.CursorPosition.Z == double.PositiveInfinity)
                {
                    this.CursorPosition.Z = 0;
                }

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(resultPoint.X, resultPoint.Y, resultPoint.Z);
                if(this.TranslationPoint.IsValid())
                {
                    GL.Vertex3(this.CursorPosition.X - this.TranslationPoint.X, this.CursorPosition.Y - this.TranslationPoint.Y, this.CursorPosition.Z - this.TranslationPoint.Z);
                }
                else
                {
                    GL.Vertex3(this.CursorPosition.X, this.CursorPosition.Y, this.CursorPosition.Z);
                }
                GL.End();
            }

            GL.LineWidth(1);
            GL.Disable(EnableCap.LineStipple);
        }

        private void ReloadModifiedObjects()
        {
            // Runs before every draw of graphic objects and asks the LoadObjectDrawables handler
            // for fresh drawables of each object flagged NeedReload.
            if (this.LoadObjectDrawables == null || this.OpenGlData.GlObjects == null)
            {
                return;
            }
            for (int i = 0; i < this.OpenGlData.GlObjects.Count; i++)
            {
                CPObjectGL currentObject = this.OpenGlData.GlObjects.GetAt(i);
                if (currentObject.GraphicObject.NeedReload == true)
                {
                    var cpDrawable = new Events.CPLoadObjectDrawablesEventArgs(currentObject.GraphicObject);
                    this.LoadObjectDrawables(this, cpDrawable);
                    // If the handler leaves Drawables null, the flag stays set and the object is
                    // requested again on the next pass.
                    if (cpDrawable.Drawables != null)
                    {
                        currentObject.GraphicObject.NeedReload = false;
                        CPObjectGLCollection newObjectsCollection = this.TranslateDrawables(cpDrawable.Drawables);
                        if (newObjectsCollection.Count != 0)
                        {
                            foreach (CPObjectGL glObject in newObjectsCollection)
                            {
                                // Each resulting object goes through GlObjects.Update rather than
                                // being appended.
                                this.OpenGlData.GlObjects.Update(glObject);
                            }
                        }
                    }
                }
            }
        }

        private void DrawGraphicObjects(bool selection)
        {
            // Reloads flagged objects first, so both normal and selection passes see current
            // geometry.
            this.ReloadModifiedObjects();

            if (this.OpenGlData.GlObjects == null)
            {
                return;
            }

            // Selection passes number the objects from MIN_GRAPHOBJECT_NAME (100) upward;
            // PickGraphicObjects turns a hit name back into a GlObjects index by subtracting 100,
            // and names below it belong to editor items.
            if (selection)
            {
                this.OpenGlData.GlObjects.SetNames(MIN_GRAPHOBJECT_NAME);
            }

            GL.InitNames();
            // A name-stack entry is pushed so LoadName can replace it per object; each hit record
            // then carries one name.
            GL.PushName(1);

            // Point clouds are drawn only in normal rendering, clipped to the limit box when it is
            // on; in selection passes they are picked by colour instead. The limit box itself is
            // drawn after clipping is switched off so it stays visible.
            if (!selection)
            {
                if (this.LimitBoxGL.On)
                {
                    this.LimitBoxGL.EnableClipPlanes(true);
                }

                foreach (var glObject in this.OpenGlData.GlObjects.PointClouds)
                {
                    glObject.DrawPointCloud(this.PixelSize);
                }

                if (this.LimitBoxGL.On)
                {
                    this.LimitBoxGL.EnableClipPlanes(false);
                    this.LimitBoxGL.Draw(this.OpenGlData.Blips.Size, this.OpenGlData.Blips);
                }
            }

            // Two passes: untextured objects first, then textured ones, each of which draws its
            // texture before its lines; clouds and hidden objects are skipped in both.
            for (int i = 0; i < this.OpenGlData.GlObjects.Count; i++)
            {
                CPObjectGL glObject = this.OpenGlData.GlObjects.GetAt(i);
                if (!glObject.IsPointCloud() && glObject.GraphicObject.Visible && !glObject.HasTexture())
                {
                    GL.LoadName(glObject.Name);
                    glObject.Draw(this.PixelSize, this.SelectionColor, System.Drawing.Color.Orange, true);
                }
            }

            for (int i = 0; i < this.OpenGlData.GlObjects.Count; i++)
            {
                CPObjectGL glObject = this.OpenGlData.GlObjects.GetAt(i);
                if (!glObject.IsPointCloud() && glObject.GraphicObject.Visible && glObject.HasTexture())
                {
                    GL.LoadName(glObject.Name);
                    glObject.DrawTexture();
                    glObject.Draw(this.PixelSize, this.SelectionColor, System.Drawing.Color.Orange, true);
                }
            }

            GL.PopName();
        }

        /// <summary>
        /// Get the graphic objects selected by pick
        /// </summary>
        /// <param name="x">Mouse position x</param>
        /// <param name="y">Mouse position y</param>
        /// <returns>List of selected objects</returns>
        private CPSelectedObjectCollection GetSelectedObjects(int x, int y)
        {
            // Cloud-point hits come first in the result, followed by named graphic objects.
            CPSelectedObjectCollection selectedObjects = this.PickPointCloudPoints(x, y);
            CPSelectedObjectCollection selectedObjects2 = this.PickGraphicObjects(x, y);
            selectedObjects.AddRange(selectedObjects2);

            return selectedObjects;
        }

        /// <summary>
        /// Auxiliary function to get picked Matrix4 
        /// </summary>
        /// <param name="regionX"></param>
        /// <param name="regionY"></param>
        /// <param name="dX"></param>
        /// <param name="dY"></param>
        /// <param name="vpX"></param>
        /// <param name="vpY"></param>
        /// <param name="vpWidth"></param>
        /// <param name="vpHeight"></param>
        /// <returns></returns>
        private Matrix4 PickMatrix(float regionX, float regionY, float dX, float dY, float vpX, float vpY, float vpWidth, float vpHeight)
        {
            // Maps the dX by dY region around (regionX, regionY) onto the whole clip range: scale
            // by viewport size over region size, then translate so the region's centre lands on
            // the centre.
            Matrix4 m = Matrix4.CreateTranslation((vpWidth + (vpX - regionX) * 2.0f) / dX, (vpHeight + (vpY - regionY) * 2.0f) / dY, 0.0f);
            m = Matrix4.Mult(Matrix4.Scale(vpWidth / dX, vpHeight / dY, 1.0f), m);

            return m;
        }

        /// <summary>
        /// Auxiliary function to get picked matrix
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="cursorWidth"></param>
        /// <param name="cursorHeight"></param>
        /// <param name="viewport"></param>
        /// <returns></returns>
        private Matrix4 PickMatrix(float x, float y, float cursorWidth, float cursorHeight, int[] viewport)
        {
            // Same mapping as gluPickMatrix; a non-positive region size returns the identity
            // matrix.
            Matrix4 m = Matrix4.Identity;

            if (cursorWidth <= 0 || cursorHeight <= 0)
            {
                return m;
            }

            // E.g. viewport 0,0,800,600 and a 9-pixel region at (400,300): the translation is 0
            // and the scale about 88.9 by 66.7, so that 9-pixel square fills the clip space.
            float translateX = ((viewport[2] - 2 * (x - viewport[0])) / cursorWidth);
            float translateY = ((viewport[3] - 2 * (y - viewport[1])) / cursorHeight);

            m = Matrix4.Mult(Matrix4.CreateTranslation(translateX, translateY, 0), m);

            float scaleX = viewport[2] / cursorWidth;
            float scaleY = viewport[3] / cursorHeight;

            m = Matrix4.Mult(Matrix4.Scale(scaleX, scaleY, 1.0f), m);

            return m;
        }

        /// <summary>
        /// Function to pick graphic objects in scene
        /// </summary>
        /// <param name="x">Pixel position x</param>
        /// <param name="y">Pixel position y</param>
        /// <returns>CPSelectedObjectCollection instance</returns>
        private CPSelectedObjectCollection PickGraphicObjects(int x, int y)
        {
            CPSelectedObjectCollection selectedObjects = new CPSelectedObjectCollection();

            if (this.LoadDrawables == null || !this.Active || !this.GlLoaded)
            {
                return selectedObjects;
            }

            // Hit records go into a 400-int buffer; if they do not fit, GL.RenderMode returns -1
            // and the loop below reads no hits.
            int[] selectBuffer = new int[400];
            this.SetCurrentContext();
            GL.SelectBuffer(400, selectBuffer);

            // Set the matrix so that only selected objects are drawn
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();

            // A 9 by 9 pixel square around the cursor counts as a hit.
            int cursorSensitivity = 9;

            // Avoid tilt between cursorpointer point (MouseX and MouseY) and OpenGl point (x and y)
            Matrix4 mpick = this.PickMatrix(x, viewport[3] - y, cursorSensitivity, cursorSensitivity, viewport);

            // Loads identity and then the pick matrix; RenderSelection multiplies the real
            // projection on top.
            GL.LoadIdentity();
            GL.MultMatrix(ref mpick);
            GL.RenderMode(RenderingMode.Select);

            this.RenderSelection();

            // Switching back to render mode returns the number of hit records.
            int hitCount = GL.RenderMode(RenderingMode.Render);

            GL.MatrixMode(MatrixMode.Projection);
            // Restores the projection pushed before picking.
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);

            int idx = 0;
            int ptr = 0;
            while (idx < hitCount)
            {
                // Each record is a name count, the minimum and maximum depth, then that many
                // names; skipping three lands on the first name.
                int nameCount = selectBuffer[ptr];
                ptr = ptr + 3;
                if (nameCount != 0)
                {
                    int jdx = 0;
                    while (jdx < nameCount)
                    {
                        // Names below 100 belong to editor items and are ignored.
                        if (selectBuffer[ptr] >= MIN_GRAPHOBJECT_NAME)
                        {
                            // Select only one object even if it has children
                            CPObjectGL glObject = this.OpenGlData.GlObjects.GetAt(selectBuffer[ptr] - MIN_GRAPHOBJECT_NAME);
                            Interfaces.IGraphicObject go = glObject.GraphicObject;
                            // A child object is reported as its owner so a group is selected as
                            // one; non-selectable objects and duplicates are dropped.
                            if (glObject.GraphicObject.Owner != null)
                            {
                                go = glObject.GraphicObject.Owner;
                            }

                            if (go.IsSelectable)
                            {
                                var findSelectedObject = selectedObjects.Find(go);
                                if (findSelectedObject == null)
                                {
                                    selectedObjects.Add(new CPSelectedObject(go));
                                }
                            }
                        }
                        jdx++;
                        ptr++;
                    }
                }

                idx++;
            }

            return selectedObjects;
        }

        /// <summary>
        /// Function to pick 3d point coordinates in pointcloud collection
        /// </summary>
        /// <param name="x">Pixel position x</param>
        /// <param name="y">Pixel position y</param>
        /// <returns>CPSelectedObjectCollection instance</returns>
        private CPSelectedObjectCollection PickPointCloudPoints(int x, int y)
        {
            // Returns an empty collection when the control cannot render.
            CPSelectedObjectCollection result = new CPSelectedObjectCollection();

            if (this.LoadDrawables == null || !this.Active || !this.GlLoaded)
            {
                return result;
            }

            this.SetCurrentContext();

            // Render and read
            this.RenderSelectionPointCloud();
            var colorList = this.ReadCursorPixels(x, y);

            Dictionary<Interfaces.IGraphicObject, List<TortaTix.Point.CPPoint3D>> pcPointList = new Dictionary<Interfaces.IGraphicObject, List<TortaTix.Point.CPPoint3D>>();
            for(int i = 0; i < colorList.Count; i++)
            {
                // Each non-zero colour near the cursor is looked up; hits are grouped per graphic
                // object, keeping the centre-outward order of ReadCursorPixels within each group.
                var selObj = this.FindPointByColor(colorList[i]);
                if(selObj != null)
                {
                    if(!pcPointList.ContainsKey(selObj.GraphicObject))
                    {
                        pcPointList.Add(selObj.GraphicObject, new List<TortaTix.Point.CPPoint3D>());
                    }
                    List<TortaTix.Point.CPPoint3D> selObjList = pcPointList[selObj.GraphicObject];
                    selObjList.Add((TortaTix.Point.CPPoint3D)(selObj.AdditionalInfo));
                }
            }

            foreach(var o in pcPointList)
            {
                // Each result carries the object and, in AdditionalInfo, the list of its picked
                // world points.
                var resultObj = new CPSelectedObject(o.Key);
                resultObj.AdditionalInfo = o.Value;
                result.Add(resultObj);
            }

            return result;
        }

        /// <summary>
        /// Function to read pixels on cursor position
        /// </summary>
        /// <param name="x">Mouse x position</param>
        /// <param name="y">Mouse y position </param>
        /// <returns>Color list</returns>
        private List<uint> ReadCursorPixels(int x, int y)
        {
            List<uint> result = new List<uint>();

            // determine the center square to be searched
            int cursorSensitivity = 9;
            // A 9 by 9 block of RGBA pixels, 4 bytes each, centred on the cursor.
            byte[] pix = new byte[cursorSensitivity * cursorSensitivity * 4];
            int halfSensitivity = cursorSensitivity / 2;

            // reading current render from a square on cursor position
            GL.ReadPixels(x - halfSensitivity, this.Height - y - halfSensitivity, cursorSensitivity, cursorSensitivity, PixelFormat.Rgba, PixelType.UnsignedByte, pix);

            // analysing in a circular fashion
            for (int i = 0; i <= halfSensitivity; i++)
            {
                // Visits rings around the centre: i = 0 is the centre pixel, i = 1 the 8 around
                // it, up to i = 4 on the block's border, so each of the 81 pixels is read once and
                // nearer hits come first.
                for (int j = -i; j <= i; j++)
                {
                    for (int k = -i; k <= i; k++)
                    {
                        // Only cells on the border of the current square are taken; inner cells
                        // were read on earlier rings.
                        if (Math.Abs(j) >= i || Math.Abs(k) >= i)
                        {
                            // j is the row and k the column offset; e.g. j = -4, k = 0 gives
                            // 4·(0·9 + 4) = 16, the middle pixel of the bottom row, since GL rows
                            // start at the bottom.
                            int index = 4 * ((j + halfSensitivity) * cursorSensitivity + (k + halfSensitivity));
                            byte r = pix[index];
                            byte g = pix[index + 1];
                            byte b = pix[index + 2];
                            byte a = pix[index + 3];
                            uint color = CPPointCloudGL.ColorFromRGBA(r, g, b, a);
                            // Zero means nothing was drawn at that pixel.
                            if (color != 0)
                            {
                                result.Add(color);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Find the 3d point coordinates by color
        /// </summary>
        /// <param name="color">Point color</param>
        /// <returns>CPSelection object containgin graphic object and a CPPoint3D object</returns>
        private CPSelectedObject FindPointByColor(uint color)
        {
            // The first cloud that recognises the colour wins, and its point is moved back to
            // world coordinates.
            foreach (CPObjectGL glObjPointCloud in this.OpenGlData.GlObjects.PointClouds)
            {
                TortaTix.Point.CPPoint3D point = glObjPointCloud.PointCloud.GetPointByColor(color);
                if (point != null)
                {
                    if (this.TranslationPoint.IsValid())
                    {
                        point += this.TranslationPoint;
                    }

                    CPSelectedObject result = new CPSelectedObject(glObjPointCloud.GraphicObject);
                    result.AdditionalInfo = point;
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Pick blip functoin
        /// </summary>
        /// <param name="x">Mouse x position</param>
        /// <param name="y">Mouse y position</param>
        /// <returns>The picked blip</returns>
        private CPBlip PickBlip(int x, int y)
        {
            CPBlip result = null;
            // Blips are drawn in picking colours (true) into the back buffer with the same state
            // reset as cloud picking, then the colours around the cursor are read back; nothing is
            // swapped.
            if (this.OpenGlData.Blips.Count > 0)
            {
                this.InitializeRender(false);

                GL.Disable(EnableCap.Lighting);
                GL.Disable(EnableCap.Light0);
                GL.Disable(EnableCap.ColorMaterial);
                GL.Disable(EnableCap.Texture2D);
                GL.Disable(EnableCap.Blend);
                GL.Disable(EnableCap.Fog);

                GL.ClearColor(0, 0, 0, 0);
                GL.Clear(ClearBufferMask.ColorBufferBit);

                this.OpenGlData.Blips.Draw(this.BlipColor, this.BlipSize, true);

                var colorList = this.ReadCursorPixels(x, y);
                if (colorList.Count > 0)
                {
                    // Only the first colour, the one nearest the cursor, is used.
                    result = this.OpenGlData.Blips.GetBlipByColor(colorList[0]);
                }
            }

            return result;
        }

        /// <summary>
        /// Function to pick triangle edges
        /// </summary>
        /// <param name="x">Mouse position x</param>
        /// <param name="y">Mouse position y</param>
        /// <returns>List containing the point cloud, v1 and v2</returns>
        private List<object> PickTriangleEdges(int x, int y)
        {
            // Same selection-mode setup as PickGraphicObjects, but the pass draws mesh edges named
            // from 100 upward through RenderEdges.
            int[] selectBuffer = new int[400];
            this.SetCurrentContext();
            GL.SelectBuffer(400, selectBuffer);

            // Set the matrix so that only selected objects are drawn
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();

            int cursorSensitivity = 9;

            // Avoid tilt between cursorpointer point (MouseX and MouseY) and OpenGl point (x and y)
            Matrix4 mpick = this.PickMatrix(x, viewport[3] - y, cursorSensitivity, cursorSensitivity, viewport);

            GL.LoadIdentity();
            GL.MultMatrix(ref mpick);
            GL.RenderMode(RenderingMode.Select);

            // InitializeRender(true) multiplies the projection onto the pick matrix; graphic
            // objects are not drawn in this pass.
            this.InitializeRender(true);
            this.RenderEdges();

            int hitCount = GL.RenderMode(RenderingMode.Render);

            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);

            int idx = 0;
            int ptr = 0;
            while (idx < hitCount)
            {
                int nameCount = selectBuffer[ptr];
                ptr = ptr + 3;
                if (nameCount != 0)
                {
                    int jdx = 0;
                    while (jdx < nameCount)
                    {
                        // Each hit name is offered to every cloud; the first cloud that maps it to
                        // two different vertices is returned with them.
                        if (selectBuffer[ptr] >= MIN_GRAPHOBJECT_NAME)
                        {
                            foreach (var glObject in this.OpenGlData.GlObjects.PointClouds)
                            {
                                uint v1, v2;
                                glObject.PointCloud.GetEdgeByName(selectBuffer[ptr], out v1, out v2);
                                if (v1 != v2)
                                {
                                    return new List<object>() { glObject.GraphicObject, v1, v2 };
                                }
                            }
                        }
                        jdx++;
                        ptr++;
                    }
                }

                idx++;
            }

            // null when no edge was hit.
            return null;
        }

        /// <summary>
        /// Render Edges function
        /// </summary>
        private void RenderEdges()
        {
            // Edge names start at MIN_GRAPHOBJECT_NAME and the counter runs on across clouds.
            int name = MIN_GRAPHOBJECT_NAME;
            GL.InitNames();
            GL.PushName(1);
            foreach (var pointCloud in this.OpenGlData.GlObjects.PointClouds)
            {
                // Each cloud's edge list is refreshed from its graphic object's TriangleEdges
                // value before drawing.
                pointCloud.PointCloud.SetEdgeList((List<uint>)pointCloud.GraphicObject.GetValue(Interfaces.GraphicValueType.TriangleEdges));
                pointCloud.PointCloud.DrawEdgeSelection(ref name);
            }

            GL.PopName();
        }

        /// <summary>
        /// Pick triangle function
        /// </summary>
        /// <param name="x"> Mouse position x</param>
        /// <param name="y">Mouse position y</param>
        /// <returns>List containing the graphic object and the triangle vertex pos</returns>
        private List<object> PickTriangleVertex(int x, int y)
        {
            // Returns null when the control cannot render.
            if (this.LoadDrawables == null || !this.Active || !this.GlLoaded)
            {
                return null;
            }

            this.SetCurrentContext();

            // Render and read
            this.RenderSelectionPointCloud();
            var colorList = this.ReadCursorPixels(x, y);

            // Colours are tried nearest first; the first cloud returning an index other than
            // uint.MaxValue wins.
            for (int i = 0; i < colorList.Count; i++)
            {
                foreach(var pointCloud in this.OpenGlData.GlObjects.PointClouds)
                {
                    uint index = pointCloud.PointCloud.GetPointIndexByColor(colorList[i]);
                    if(index != uint.MaxValue)
                    {
                        return new List<object>() { pointCloud.GraphicObject, index };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Enables the rubber window
        /// </summary>
        public void EnableRubberWindow()
        {
            // The anchor is the last mouse position seen by OnMouseMove; the opposite corner
            // follows MouseX and MouseY on every render.
            this.rubberWindowPosition = new System.Drawing.Point(this.MouseX, this.MouseY);
            this.rubberWindowEnabled = true;
        }

        /// <summary>
        /// Disables the rubber window
        /// </summary>
        public void DisableRubberWindow()
        {
            this.rubberWindowEnabled = false;
        }

        /// <summary>
        /// Clear temporary list
        /// </summary>
        public void ClearTemporaryList()
        {
            // Both clears the list and replaces it with a new empty one, so a list obtained
            // earlier through TemporaryList no longer reaches the drawn data.
            this.OpenGlData.RubberbandObjects.Clear();
            this.OpenGlData.RubberbandObjects = new List<CPRubberband>();
        }

        /// <summary>
        /// Add reference point into temporary list
        /// </summary>
        /// <param name="ptRef">Reference Point</param>
        /// <param name="isPolyline">Is polyline flag</param>
        public void AddTemporaryList(TortaTix.Point.CPPoint3D ptRef, bool isPolyline, bool isContinuous)
        {
            // Starts a new band from ptRef; points from AddPointTemporaryList go to the most
            // recently added band.
            this.OpenGlData.RubberbandObjects.Add(new CPRubberband(ptRef, isPolyline, isContinuous));
        }

        /// <summary>
        /// Rotate the temporary list
        /// </summary>
        /// <param name="rotRadian">Rotation angle</param>
        public void RotateTemporaryList(double rotRadian)
        {
            foreach (var po in this.OpenGlData.RubberbandObjects)
            {
                // Each band rotates itself through Rotate2D; the angle is in radians.
                po.Rotate2D(rotRadian);
            }
        }

        /// <summary>
        /// Moves the temporary list
        /// </summary>
        /// <param name="vectorDistance">The distance vector</param>
        public void MoveTemporaryList(TortaTix.Point.CPPoint3D vectorDistance)
        {
            foreach (var po in this.OpenGlData.RubberbandObjects)
            {
                po.Move(vectorDistance);
            }
        }

        /// <summary>
        /// Add a point to last polyline into list
        /// </summary>
        /// <param name="point">Point positon</param>
        public void AddPointTemporaryList(TortaTix.Point.CPPoint3D point)
        {
            // With no band yet, an empty continuous polyline band is created first.
            if (this.OpenGlData.RubberbandObjects.Count == 0)
            {
                this.OpenGlData.RubberbandObjects.Add(new CPRubberband(null, true, true));
            }

            TortaTix.Point.CPPoint3D pt = new TortaTix.Point.CPPoint3D(point);
            // An infinite Z is stored as 0 on pt before it is added.
            if (pt.Z == double.PositiveInfinity)
            {
                pt.Z = 0;
            }

            this.OpenGlData.RubberbandObjects[this.OpenGlData.RubberbandObjects.Count - 1].Add(pt);
        }

        /// <summary>
        /// Draws the rubber window
        /// </summary>
        private void DrawRubberWindow()
        {
            if (!this.rubberWindowEnabled)
            {
                return;
            }

            Matrix4d mat;
            // Saves the current projection so the 3D projection can be restored after the overlay.
            GL.GetDouble(GetPName.ProjectionMatrix, out mat);

            GL.MatrixMode(MatrixMode.Projection);
            // An orthographic projection the size of the control in pixels, centred on the origin,
            // lets vertices be given in pixels shifted by half the size, with Y flipped from
            // Windows to GL orientation.
            var projectionMatrix = Matrix4.CreateOrthographic(this.Width, this.Height, -1000, 1000);
            GL.LoadMatrix(ref projectionMatrix);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
            // Line polygon mode draws only the outline of the rectangle.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Color3(System.Drawing.Color.Green);
            GL.Begin(BeginMode.Polygon);
            // E.g. in an 800 by 600 control an anchor at (100,50) becomes (-300,250).
            GL.Vertex2(this.rubberWindowPosition.X - this.Width / 2, this.Height - (this.rubberWindowPosition.Y) - this.Height / 2);
            GL.Vertex2(this.MouseX - this.Width / 2, this.Height - (this.rubberWindowPosition.Y) - this.Height / 2);
            GL.Vertex2(this.MouseX - this.Width / 2, this.Height - this.MouseY - this.Height / 2);
            GL.Vertex2(this.rubberWindowPosition.X - this.Width / 2, this.Height - this.MouseY - this.Height / 2);
            GL.End();
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref mat);
            GL.MatrixMode(MatrixMode.Modelview);
        }

        /// <summary>
        /// Turn on Shade using OpenGL light0
        /// </summary>
        /// <param name="start">if true starts the light0, else deactivates</param>
        private void SetLight(bool start)
        {
            // Render calls this with true before the graphic objects and with false after them.
            if (this.Shade)
            {
                if (start)
                {
                    GL.Enable(EnableCap.Lighting);
                    GL.Enable(EnableCap.Light0);
                    GL.Enable(EnableCap.ColorMaterial);
                    GL.ShadeModel(ShadingModel.Flat);
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

                    float[] ambientGlobal = { 0.2f, 0.2f, 0.2f, 1.0f };
                    float[] ambientColorLight = { 0.2f, 0.2f, 0.2f, 1.0f };
                    float[] diffuseColor = { 1.0f, 1.0f, 1.0f, 1.0f };
                    float[] specularColor = { 1.0f, 1.0f, 1.0f, 1.0f };
                    float[] ambientColorModel = { 0f, 0f, 0f, 1.0f };
                    // A positional light (w = 1) placed 100 units above the scene's maximum
                    // corner.
                    float[] centralPosition = { (float)this.MaxPoint.X, (float)this.MaxPoint.Y, (float)this.MaxPoint.Z + 100, 1.0f };

                    GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, ambientColorModel);

                    GL.LightModel(LightModelParameter.LightModelAmbient, ambientGlobal);

                    GL.Light(LightName.Light0, LightParameter.Ambient, ambientColorLight);
                    GL.Light(LightName.Light0, LightParameter.Diffuse, diffuseColor);
                    GL.Light(LightName.Light0, LightParameter.Specular, specularColor);
                    GL.Light(LightName.Light0, LightParameter.Position, centralPosition);
                }
            }

            // With shading off, starting only switches polygons to outline mode, so faces render
            // as wireframe.
            if (this.Shade && !start)
            {
                GL.Disable(EnableCap.Lighting);
                GL.Disable(EnableCap.Light0);
                GL.Disable(EnableCap.Light1);
                GL.Disable(EnableCap.ColorMaterial);
            }
            else if (!this.Shade && start)
            {
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            }
        }

        /// <summary>
        /// Draws a cube with colored faces
        /// </summary>
        /// <param name="sideSize"></param>
        private void DrawCube(float sideSize)
        {
            // Each face has its own colour, and every vertex has the translation point subtracted,
            // so the cube sits centred on the world origin; e.g. side 10 gives corners at plus and
            // minus 5.
            float eSize = sideSize / 2.0f;
            Vector3 translateVector = new Vector3((float)this.TranslationPoint.X, (float)this.TranslationPoint.Y, (float)this.TranslationPoint.Z);
            // Fill mode makes the faces solid.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(BeginMode.Quads);
            GL.Color4(System.Drawing.Color.Blue);
            GL.Vertex3(new Vector3(-eSize, -eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, -eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, +eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, +eSize, +eSize) - translateVector);

            GL.Color4(System.Drawing.Color.LightBlue);
            GL.Vertex3(new Vector3(-eSize, -eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, -eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, +eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, +eSize, -eSize) - translateVector);

            GL.Color4(System.Drawing.Color.Green);
            GL.Vertex3(new Vector3(-eSize, +eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, +eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, +eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, +eSize, +eSize) - translateVector);

            GL.Color4(System.Drawing.Color.LightGreen);
            GL.Vertex3(new Vector3(-eSize, -eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, -eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, -eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, -eSize, +eSize) - translateVector);

            GL.Color4(System.Drawing.Color.Red);
            GL.Vertex3(new Vector3(+eSize, -eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, +eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, +eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(+eSize, -eSize, +eSize) - translateVector);

            GL.Color4(System.Drawing.Color.Magenta);
            GL.Vertex3(new Vector3(-eSize, -eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, +eSize, -eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, +eSize, +eSize) - translateVector);
            GL.Vertex3(new Vector3(-eSize, -eSize, +eSize) - translateVector);
            GL.End();
        }
        #endregion
    }
}
