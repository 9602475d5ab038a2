/*
 * Records the layout of docked panels so it can be captured from live panels, copied, and written
 * to or read from a binary stream. CPPanelStructure holds position, size, dock settings and a list
 * of grid layouts. CPGraphviewStructure adds two side panels and a list of views, and
 * CPDocViewStructure adds a control panel, a type filter and a list of graphic views. Each
 * SerializeOut first calls its base and then writes its own fields, and each SerializeIn reads
 * them back in the same order, so a subclass's data follows the panel data in the stream. Nested
 * structures write themselves through their own SerializeOut, giving a tree of panels in one
 * stream.
 */
using System;
using Janus.Windows.UI.Dock;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;
using CPEngineControl.OpenGL;

namespace CPGraphic.Document.Structure
{
    /// <summary>
    /// Stores the information of a Panel layout
    /// </summary>
    public class CPPanelStructure : CPObject
    {
        /// <summary>
        /// Reference to the live panel, set from the constructor argument. It is not written by
        /// SerializeOut and SerializeIn leaves it as it was, so a structure built with the
        /// parameterless constructor and then read from a stream has none.
        /// </summary>
        private UIPanelBase _Parent;

        private Point _Location;
        private Point _FloatingLocation;
        private Size _Size;
        private Size _FloatingSize;
        private Size _ClientSize;
        private PanelDockState _DockState;
        private PanelDockStyle _DockStyle;
        private bool _Closed;
        private bool _AutoHide;

        /// <summary>
        /// point where the panel is located in relation to its parent. If left-top then Point(0,0)
        /// </summary>
        public Point Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        /// <summary>
        /// Point where the panel is located while in floating position dock style
        /// </summary>
        public Point FloatingLocation
        {
            get { return _FloatingLocation; }
            set { _FloatingLocation = value; }
        }
        /// <summary>
        /// Size of panel including borders and controls
        /// </summary>
        public Size Size
        {
            get { return _Size; }
            set { _Size = value; }
        }
        /// <summary>
        /// Size of panel including borders and controls while in floating position dockstyle
        /// </summary>
        public Size FloatingSize
        {
            get { return _FloatingSize; }
            set { _FloatingSize = value; }
        }
        /// <summary>
        /// Size of panel without borders and control's
        /// </summary>
        public Size ClientSize
        {
            get { return _ClientSize; }
            set { _ClientSize = value; }
        }
        /// <summary>
        /// CP Panel's dock state
        /// </summary>
        public PanelDockState DockState
        {
            get { return _DockState; }
            set { _DockState = value; }
        }
        /// <summary>
        /// CP Panel's dock style
        /// </summary>
        public PanelDockStyle DockStyle
        {
            get { return _DockStyle; }
            set { _DockStyle = value; }
        }
        /// <summary>
        /// Is the Panel closed
        /// </summary>
        public bool Closed
        {
            get { return _Closed; }
            set { _Closed = value; }
        }
        /// <summary>
        /// is the Panel is auto hide
        /// </summary>
        public bool AutoHide
        {
            get { return _AutoHide; }
            set { _AutoHide = value; }
        }
        /// <summary>
        /// this structure is valid when a panel has been setted this object is true, otherwise is false
        /// </summary>
        public bool IsValid
        {
            // A structure counts as filled only when its width is above zero. The parameterless
            // constructor leaves Size at 0 by 0, so the structure stays invalid until it is built
            // from a panel of, say, width 300, or read from a stream holding a positive width.
            get { return Size.Width > 0; }
        }
        /// <summary>
        /// contains the reference to the Janus panel which is associated to this panel structure
        /// </summary>
        public UIPanelBase ParentPanel
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        private List<CPGridStructure> _Grids;
        /// <summary>
        /// List of grids structures contained in this panel
        /// </summary>
        public List<CPGridStructure> GridStructures
        {
            get { return _Grids; }
            set { _Grids = value; }
        }

        #region Constructors
        public CPPanelStructure()
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            Location = new Point(0, 0);
            // This floating position is kept whenever the panel constructors receive null or the
            // parameterless constructor is used on its own.
            FloatingLocation = new Point(200, 200);
            Size = new Size(0, 0);
            FloatingSize = new Size(0, 0);
            ClientSize = new Size(0, 0);
            DockState = default(PanelDockState);
            DockStyle = default(PanelDockStyle);
            Closed = false;
            AutoHide = false;
            ParentPanel = null;
            GridStructures = new List<CPGridStructure>();
        }

        /// <summary>
        /// construct Panel Structure component which access to tge full panel properties, enabling to build a replica 
        /// identical to that as a result of the structure operation.
        /// </summary>
        /// <param name="panel"></param>
        public CPPanelStructure(UIPanel panel)
            : this()
        {
            // With a null panel every field keeps the defaults set by the chained parameterless
            // constructor. These include the 200,200 floating location and the zero size that
            // makes IsValid false.
            if (panel != null)
            {
                FloatingLocation = new Point(panel.FloatingLocation.X, panel.FloatingLocation.Y);
                Location = new Point(panel.Location.X, panel.Location.Y);
                Size = new Size(panel.Width, panel.Height);
                FloatingSize = new Size(panel.FloatingSize.Width, panel.FloatingSize.Height);
                ClientSize = new Size(panel.ClientSize.Width, panel.ClientSize.Height);
                DockState = panel.DockState;
                DockStyle = panel.DockStyle;
                Closed = panel.Closed;
                AutoHide = panel.AutoHide;
                GridStructures = new List<CPGridStructure>();
            }
            // The grid list starts empty even when a panel is given; grid layouts are not taken
            // from the panel here.
            GridStructures = new List<CPGridStructure>();
            // The argument is stored even when null, so ParentPanel mirrors it exactly.
            ParentPanel = panel;
        }

        /// <summary>
        /// Performs the same capture as the UIPanel overload, but for a panel group. Both overloads
        /// store their panel through the shared UIPanelBase reference in ParentPanel.
        /// </summary>
        public CPPanelStructure(UIPanelGroup panel)
            : this()
        {
            if (panel != null)
            {
                FloatingLocation = new Point(panel.FloatingLocation.X, panel.FloatingLocation.Y);
                Location = new Point(panel.Location.X, panel.Location.Y);
                Size = new Size(panel.Width, panel.Height);
                FloatingSize = new Size(panel.FloatingSize.Width, panel.FloatingSize.Height);
                ClientSize = new Size(panel.ClientSize.Width, panel.ClientSize.Height);
                DockState = panel.DockState;
                DockStyle = panel.DockStyle;
                Closed = panel.Closed;
                AutoHide = panel.AutoHide;
            }
            GridStructures = new List<CPGridStructure>();
            ParentPanel = panel;
        }

        /// <summary>
        /// constructor for making a copy of Panel Structure object
        /// </summary>
        /// <param name="structure"></param>
        public CPPanelStructure(CPPanelStructure structure)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            // Point and Size are value types, so the copied positions and sizes are independent of
            // the source.
            Location = new Point(structure.Location.X, structure.Location.Y);
            FloatingLocation = new Point(structure.FloatingLocation.X, structure.FloatingLocation.Y);
            Size = new Size(structure.Size.Width, structure.Size.Height);
            FloatingSize = new Size(structure.FloatingSize.Width, structure.FloatingSize.Height);
            ClientSize = new Size(structure.ClientSize.Width, structure.ClientSize.Height);
            DockState = structure.DockState;
            DockStyle = structure.DockStyle;
            Closed = structure.Closed;
            AutoHide = structure.AutoHide;
            // ParentPanel is shared with the source, so both structures point to the same live
            // panel.
            ParentPanel = structure.ParentPanel;
            GridStructures = new List<CPGridStructure>();
            // A new list is filled with the source's grid objects. The list itself is separate,
            // but each CPGridStructure instance is shared, so editing one grid's columns shows in
            // both structures.
            foreach (CPGridStructure grid in structure.GridStructures)
            {
                GridStructures.Add(grid);
            }
        }

        #endregion

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Panel fields are read only when Version equals 1. Otherwise every property keeps its
            // current value and the stream is left right after the base data.
            if (Version == 1)
            {
                // Fields come in the order SerializeOut writes them: five X,Y or Width,Height
                // pairs as Int32, then the two enums as Int32, then two booleans, then the grid
                // count. Changing either side alone misaligns everything read after it, including
                // subclass data.
                int x = binStream.ReadInt32();
                int y = binStream.ReadInt32();
                Location = new Point(x, y);

                x = binStream.ReadInt32();
                y = binStream.ReadInt32();
                FloatingLocation = new Point(x, y);

                x = binStream.ReadInt32();
                y = binStream.ReadInt32();
                Size = new Size(x, y);

                x = binStream.ReadInt32();
                y = binStream.ReadInt32();
                FloatingSize = new Size(x, y);

                x = binStream.ReadInt32();
                y = binStream.ReadInt32();
                ClientSize = new Size(x, y);

                // Enums are stored as their Int32 values and cast back without a range check, so a
                // stored value that matches no member is kept as it is.
                DockState = (PanelDockState)binStream.ReadInt32();
                DockStyle = (PanelDockStyle)binStream.ReadInt32();
                Closed = binStream.ReadBoolean();
                AutoHide = binStream.ReadBoolean();
                // x is reused here as the number of grid records that follow.
                x = binStream.ReadInt32();
                // The grid list is replaced rather than appended to, so reading into an existing
                // structure discards its previous grids.
                GridStructures = new List<CPGridStructure>();
                for (int i = 0; i < x; i++)
                {
                    CPGridStructure grid = new CPGridStructure();
                    grid.SerializeIn(binStream);
                    GridStructures.Add(grid);
                }
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // No version is checked here. The fields are always written in the one layout that
            // SerializeIn reads when Version equals 1.
            binStream.Write(Location.X);
            binStream.Write(Location.Y);
            binStream.Write(FloatingLocation.X);
            binStream.Write(FloatingLocation.Y);
            binStream.Write(Size.Width);
            binStream.Write(Size.Height);
            binStream.Write(FloatingSize.Width);
            binStream.Write(FloatingSize.Height);
            binStream.Write(ClientSize.Width);
            binStream.Write(ClientSize.Height);
            binStream.Write((int)DockState);
            binStream.Write((int)DockStyle);
            binStream.Write(Closed);
            binStream.Write(AutoHide);
            // Writing the count first tells SerializeIn how many grid records to read. Each grid
            // then writes its own base data, name and columns.
            binStream.Write(GridStructures.Count);
            foreach (CPGridStructure grid in GridStructures)
            {
                grid.SerializeOut(binStream);
            }
        }
    }

    /// <summary>
    /// Stores the information of a Document View layout
    /// </summary>
    public class CPDocViewStructure : CPPanelStructure
    {
        private CPPanelStructure _ControlPanel;
        private SysaNix.ObjectTypeFilter _TypeFilter;
        private List<CPGraphviewStructure> _GraphViews;

        /// <summary>
        /// Control and properties panel's and subpanels structure
        /// </summary>
        public CPPanelStructure ControlPanel
        {
            get { return _ControlPanel; }
            set { _ControlPanel = value; }
        }

        public ObjectTypeFilter TypeFilter
        {
            get { return _TypeFilter; }
            set { _TypeFilter = value; }
        }

        /// <summary>
        /// Contains all graphic view's of this structure
        /// </summary>
        public List<CPGraphviewStructure> GraphViews
        {
            get { return _GraphViews; }
            set { _GraphViews = value; }
        }

        /// <summary>
        /// Constructor for the optimally show doc views
        /// </summary>
        public CPDocViewStructure(UIPanel controlPanel = null, CPGraphviewStructure planView = null, CPGraphviewStructure profileView = null, ObjectTypeFilter objectType = ObjectTypeFilter.All)
            : base((UIPanel)null)
        {
            // The base call receives a null UIPanel, so this structure's own panel fields keep
            // their defaults and ParentPanel is null. The (UIPanel) cast is what selects that
            // overload over the other single-argument base constructors.
            TypeFilter = objectType;
            // A null controlPanel still yields a ControlPanel object holding default values, so
            // ControlPanel is never null after construction.
            ControlPanel = new CPPanelStructure(controlPanel);
            GraphViews = new List<CPGraphviewStructure>();
            // GraphViews always holds two entries after construction: the plan view at index 0 and
            // the profile view at index 1.
            if (planView == null) planView = new CPGraphviewStructure();
            GraphViews.Add(planView);

            // create a default profile view
            if (profileView == null)
            {
                profileView = new CPGraphviewStructure();
                // Views[0] exists because the parameterless CPGraphviewStructure constructor adds
                // four views and leaves only the first open. That first view is set to a front
                // orthogonal projection with the scale values below.
                profileView.Views[0].EngineConfig.PointOfView = CPPointOfView.Front;
                profileView.Views[0].EngineConfig.ProjectionType = CPProjectionType.Orthogonal;
                profileView.Views[0].EngineConfig.ScaleX = 1000;
                profileView.Views[0].EngineConfig.ScaleFactorX = 1;
                profileView.Views[0].EngineConfig.ScaleY = 500;
                profileView.Views[0].EngineConfig.ScaleFactorY = 2;
            }
            // add the profile to the list of graphic views
            GraphViews.Add(profileView);
        }

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                // ControlPanel is read into the object created by the constructor rather than into
                // a new one, and that read replaces its grid list.
                ControlPanel.SerializeIn(binStream);
                // The filter follows the control panel and comes before the graph view count,
                // matching the order in SerializeOut.
                TypeFilter = (ObjectTypeFilter)binStream.ReadInt32();
                // GraphViews is rebuilt from the stream. The two views created by the constructor
                // are discarded, and the list may end up with any stored count.
                GraphViews = new List<CPGraphviewStructure>();
                int iCount = binStream.ReadInt32();
                for (int i = 0; i < iCount; i++)
                {
                    CPGraphviewStructure gs = new CPGraphviewStructure();
                    gs.SerializeIn(binStream);
                    GraphViews.Add(gs);
                }
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // The control panel is written right after this structure's own panel data and grids.
            ControlPanel.SerializeOut(binStream);
            binStream.Write((int)TypeFilter);
            binStream.Write(GraphViews.Count);
            foreach (CPGraphviewStructure gs in GraphViews)
            {
                gs.SerializeOut(binStream);
            }
        }
    }

    /// <summary>
    /// Stores the information of a Graphic View panel layout
    /// </summary>
    public class CPGraphviewStructure : CPPanelStructure
    {
        private List<CPPanelStructure> _ViewSideList;
        private List<CPViewStructure> _ViewList;

        public List<CPPanelStructure> ViewSides
        {
            get { return _ViewSideList; }
            set { _ViewSideList = value; }
        }
        public List<CPViewStructure> Views
        {
            get { return _ViewList; }
            set { _ViewList = value; }
        }

        /// <summary>
        /// Constructor for null references of document components.
        /// </summary>
        public CPGraphviewStructure()
        {
            // add two side components
            ViewSides = new List<CPPanelStructure>();
            // The parameterless base constructor runs first. Then two default side panels and four
            // default views are added, with only the first view left open.
            ViewSides.Add(new CPPanelStructure());
            ViewSides.Add(new CPPanelStructure());
            Views = new List<CPViewStructure>();
            Views.Add(new CPViewStructure());
            Views.Add(new CPViewStructure());
            Views.Add(new CPViewStructure());
            Views.Add(new CPViewStructure());
            Views[0].Closed = false;
            Views[1].Closed = true;
            Views[2].Closed = true;
            Views[3].Closed = true;
        }

        /// <summary>
        /// Constructor from the panels and engine configurations of a graphic view
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="view1"></param>
        /// <param name="view2"></param>
        /// <param name="view3"></param>
        /// <param name="view4"></param>
        /// <param name="cfg1"></param>
        /// <param name="cfg2"></param>
        /// <param name="cfg3"></param>
        /// <param name="cfg4"></param>
        public CPGraphviewStructure(CPPanelStructure parent, UIPanelGroup left, UIPanelGroup right, UIPanel view1, UIPanel view2, UIPanel view3, UIPanel view4, CPOpenGLConfig cfg1, CPOpenGLConfig cfg2, CPOpenGLConfig cfg3, CPOpenGLConfig cfg4)
            : base(parent)
        {
            // add two side components
            ViewSides = new List<CPPanelStructure>();
            // The base call copies the given parent structure, so this view shares the parent's
            // ParentPanel and grid objects. Each side and view is then captured from its live
            // panel, each CPOpenGLConfig is stored by reference, and closed states come from the
            // panels rather than from the first-open rule of the parameterless constructor.
            ViewSides.Add(new CPPanelStructure(left));
            ViewSides.Add(new CPPanelStructure(right));
            Views = new List<CPViewStructure>();
            Views.Add(new CPViewStructure(view1, cfg1));
            Views.Add(new CPViewStructure(view2, cfg2));
            Views.Add(new CPViewStructure(view3, cfg3));
            Views.Add(new CPViewStructure(view4, cfg4));
        }

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                // Sides and views are replaced with whatever counts the stream holds. A stored
                // structure with, say, one side and two views reads back with exactly those, not
                // with the default two and four.
                ViewSides = new List<CPPanelStructure>();
                int count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPPanelStructure pStructure = new CPPanelStructure();
                    pStructure.SerializeIn(binStream);
                    ViewSides.Add(pStructure);
                }
                Views = new List<CPViewStructure>();
                count = binStream.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    CPViewStructure vStructure = new CPViewStructure();
                    vStructure.SerializeIn(binStream);
                    Views.Add(vStructure);
                }
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // Sides are written before views, and each list is preceded by its Int32 count.
            binStream.Write(ViewSides.Count);
            foreach (CPPanelStructure pStructure in ViewSides)
            {
                pStructure.SerializeOut(binStream);
            }

            binStream.Write(Views.Count);
            foreach (CPViewStructure vStructure in Views)
            {
                vStructure.SerializeOut(binStream);
            }
        }
    }
}
