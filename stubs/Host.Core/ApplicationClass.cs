// Stand-in for the host program's COM-style object model: the application object. Every instance is the one
// session: the attached cell library is the session's, the active model the in-memory active model.
namespace Bentley.Interop.MicroStationDGN
{
    public class ApplicationClass : Application
    {
        private static CellLibrary s_attachedLibrary;

        public ModelReference ActiveModelReference
        {
            get { return new ModelReference (Bentley.Internal.MicroStation.ModelReference.Active); }
        }

        private static readonly MessageCenter s_messageCenter = new MessageCenter ();

        public MessageCenter MessageCenter
        {
            get { return s_messageCenter; }
        }

        public Workspace ActiveWorkspace
        {
            get { return new Workspace (); }
        }

        public bool HasActiveDesignFile
        {
            get { return null != Bentley.Internal.MicroStation.ModelReference.Active; }
        }

        public Point3d Point3dFromXYZ (double x, double y, double z)
        {
            return new Point3d { X = x, Y = y, Z = z };
        }

        public Point3d Point3dFromXY (double x, double y)
        {
            return new Point3d { X = x, Y = y };
        }

        public double Point3dDistanceXY (ref Point3d point1, ref Point3d point2)
        {
            return System.Math.Sqrt (Point3dDistanceSquaredXY (ref point1, ref point2));
        }

        public double Point3dDistanceSquaredXY (ref Point3d point1, ref Point3d point2)
        {
            return (point1.X - point2.X) * (point1.X - point2.X) + (point1.Y - point2.Y) * (point1.Y - point2.Y);
        }

        /// <summary>True when no coordinate differs by more than the tolerance.</summary>
        public bool Point3dEqualTolerance (ref Point3d point1, ref Point3d point2, double tolerance)
        {
            return System.Math.Abs (point1.X - point2.X) <= tolerance && System.Math.Abs (point1.Y - point2.Y) <= tolerance && System.Math.Abs (point1.Z - point2.Z) <= tolerance;
        }

        public Matrix3d Matrix3dIdentity ()
        {
            return Matrix3d.Identity;
        }

        /// <summary>The rotation by the angle about the axis (0 x, 1 y, 2 z).</summary>
        public Matrix3d Matrix3dFromAxisAndRotationAngle (int axis, double radians)
        {
            double c = System.Math.Cos (radians), s = System.Math.Sin (radians);
            switch (axis)
            {
                case 0:
                    return new Matrix3d { RowX = new Point3d { X = 1 }, RowY = new Point3d { Y = c, Z = -s }, RowZ = new Point3d { Y = s, Z = c } };
                case 1:
                    return new Matrix3d { RowX = new Point3d { X = c, Z = s }, RowY = new Point3d { Y = 1 }, RowZ = new Point3d { X = -s, Z = c } };
                default:
                    return new Matrix3d { RowX = new Point3d { X = c, Y = -s }, RowY = new Point3d { X = s, Y = c }, RowZ = new Point3d { Z = 1 } };
            }
        }

        public Matrix3d Matrix3dFromAxisAndRotationAngle (MsdRotationAxis axis, double radians)
        {
            return Matrix3dFromAxisAndRotationAngle ((int)axis, radians);
        }

        // The elements made here belong to no model until a model reference adds them; a template lends them its
        // symbology.
        public LineElement CreateLineElement1 (Element template, ref Point3d[] vertices)
        {
            return WithTemplate (new LineElement (vertices), template);
        }

        public LineElement CreateLineElement2 (Element template, ref Point3d startPoint, ref Point3d endPoint)
        {
            return WithTemplate (new LineElement (new[] { startPoint, endPoint }), template);
        }

        /// <summary>The arc from the start about the center to the end's direction.</summary>
        public ArcElement CreateArcElement1 (Element template, ref Point3d startPoint, ref Point3d centerPoint, ref Point3d endPoint)
        {
            return WithTemplate (ArcElement.FromStartCenterEnd (startPoint, centerPoint, endPoint), template);
        }

        public ArcElement CreateArcElement2 (Element template, ref Point3d centerPoint, double primaryRadius, double secondaryRadius, ref Matrix3d rotation, double startAngle, double sweepAngle)
        {
            return WithTemplate (new ArcElement (centerPoint, primaryRadius, secondaryRadius, rotation, startAngle, sweepAngle), template);
        }

        /// <summary>The arc through three points; null when they lie on a line.</summary>
        public ArcElement CreateArcElement3 (Element template, ref Point3d startPoint, ref Point3d middlePoint, ref Point3d endPoint)
        {
            return WithTemplate (ArcElement.ThroughPoints (startPoint, middlePoint, endPoint), template);
        }

        public EllipseElement CreateEllipseElement2 (Element template, ref Point3d origin, double primaryRadius, double secondaryRadius, ref Matrix3d rotation, MsdFillMode fillMode)
        {
            EllipseElement ellipse = WithTemplate (new EllipseElement (origin, primaryRadius, secondaryRadius, rotation), template);
            ellipse.FillMode = fillMode;
            return ellipse;
        }

        public ShapeElement CreateShapeElement1 (Element template, ref Point3d[] vertices, MsdFillMode fillMode)
        {
            ShapeElement shape = WithTemplate (new ShapeElement (vertices), template);
            shape.FillMode = fillMode;
            return shape;
        }

        public ComplexShapeElement CreateComplexShapeElement1 (ref ChainableElement[] elements, MsdFillMode fillMode)
        {
            return new ComplexShapeElement (elements, fillMode);
        }

        public ComplexStringElement CreateComplexStringElement1 (ref ChainableElement[] elements)
        {
            return new ComplexStringElement (elements);
        }

        public TextElement CreateTextElement1 (Element template, string text, ref Point3d origin, ref Matrix3d rotation)
        {
            return WithTemplate (new TextElement (text, origin, rotation), template);
        }

        /// <summary>The library cell of that name at the origin, turned; null when the attached library has none.</summary>
        public CellElement CreateCellElement2 (string cellName, ref Point3d origin, ref Point3d scale, bool trueScale, ref Matrix3d rotation)
        {
            CellElement cell = CreateCellElement3 (cellName, ref origin, trueScale);
            if (null != cell)
                cell.Rotate (ref origin, 0, 0, rotation.AngleXY);
            return cell;
        }

        /// <summary>The smallest closed element of the active model around the point, as a new element; null when
        /// none holds it.</summary>
        public Element GetFloodBoundary (ref Element[] interiorElements, ElementEnumerator candidates, ref Point3d point, int view, bool findHoles, double maxGap = 0, MsdFillMode fillMode = MsdFillMode.msdFillModeUseActive)
        {
            Element found = null;
            double foundArea = double.MaxValue;
            Element[] elements = ActiveModelReference.Scan ().BuildArrayFromContents ();
            foreach (Element element in elements)
            {
                if (element is ClosedElement && Encloses (((TraversableElement)element).GetVertices (), point, ref foundArea))
                    found = element;
            }
            interiorElements = new Element[0];
            if (null != found)
                return found.Clone ();
            // Else the loop of open lines and arcs whose ends meet around the point, as a complex shape of copies run end to
            // start: walked from the nearest one crossed right of the point, keeping the point on the left (the sharpest
            // left turn where ends meet).
            System.Collections.Generic.List<ChainableElement> open = new System.Collections.Generic.List<ChainableElement> ();
            ChainableElement current = null;
            bool forward = true;
            double nearest = double.MaxValue, tolerance = System.Math.Max (maxGap, 1e-4);
            foreach (Element element in elements)
            {
                Point3d[] v = element is ChainableElement && !(element is ComplexElement) ? ((ChainableElement)element).GetVertices () : new Point3d[0];
                if (v.Length > 1)
                    open.Add ((ChainableElement)element);
                for (int i = 1; i < v.Length; i++)
                {
                    double x = CrossingX (v[i - 1], v[i], point);
                    if (x > point.X && x < nearest)
                    {
                        nearest = x;
                        current = (ChainableElement)element;
                        forward = v[i].Y > v[i - 1].Y;
                    }
                }
            }
            System.Collections.Generic.List<ChainableElement> loop = new System.Collections.Generic.List<ChainableElement> ();
            while (null != current && loop.Count < open.Count)
            {
                ChainableElement copy = (ChainableElement)current.Clone ();
                if (!forward)
                    copy.Reverse ();
                loop.Add (copy);
                Point3d[] last = copy.GetVertices ();
                Point3d end = last[last.Length - 1], start = loop[0].StartPoint;
                if (loop.Count > 2 && Point3dEqualTolerance (ref end, ref start, tolerance))
                {
                    System.Collections.Generic.List<Point3d> vertices = new System.Collections.Generic.List<Point3d> ();
                    foreach (ChainableElement part in loop)
                        vertices.AddRange (part.GetVertices ());
                    double smallest = double.MaxValue;
                    ChainableElement[] parts = loop.ToArray ();
                    return Encloses (vertices.ToArray (), point, ref smallest) ? CreateComplexShapeElement1 (ref parts, fillMode) : null;
                }
                double back = System.Math.Atan2 (last[last.Length - 2].Y - end.Y, last[last.Length - 2].X - end.X), sharpest = double.MaxValue;
                ChainableElement previous = current;
                current = null;
                foreach (ChainableElement candidate in open)
                {
                    Point3d[] v = candidate.GetVertices ();
                    bool ahead = Point3dEqualTolerance (ref end, ref v[0], tolerance);
                    if (candidate == previous || !ahead && !Point3dEqualTolerance (ref end, ref v[v.Length - 1], tolerance))
                        continue;
                    Point3d next = ahead ? v[1] : v[v.Length - 2];
                    double turn = back - System.Math.Atan2 (next.Y - end.Y, next.X - end.X);
                    turn = (turn % (2 * System.Math.PI) + 2 * System.Math.PI) % (2 * System.Math.PI);
                    // A copy lying back along the element is no turn.
                    if (turn > 1e-9 && turn < sharpest)
                    {
                        sharpest = turn;
                        current = candidate;
                        forward = ahead;
                    }
                }
            }
            return null;
        }

        /// <summary>Whether the polygon of the vertices holds the point and is smaller than the smallest so far (which it then becomes).</summary>
        private static bool Encloses (Point3d[] vertices, Point3d point, ref double smallest)
        {
            double area = 0;
            bool inside = false;
            for (int i = 0, j = vertices.Length - 1; i < vertices.Length; j = i++)
            {
                area += vertices[j].X * vertices[i].Y - vertices[i].X * vertices[j].Y;
                double x = CrossingX (vertices[j], vertices[i], point);
                if (x < double.MaxValue && point.X < x)
                    inside = !inside;
            }
            if (!inside || System.Math.Abs (area) >= smallest)
                return false;
            smallest = System.Math.Abs (area);
            return true;
        }

        /// <summary>Where the segment crosses the horizontal through the point; double.MaxValue where it does not.</summary>
        private static double CrossingX (Point3d a, Point3d b, Point3d point)
        {
            return (a.Y > point.Y) != (b.Y > point.Y) ? a.X + (point.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y) : double.MaxValue;
        }

        /// <summary>The element a descriptor handle (Element.MdlElementDescrP) names; null for none.</summary>
        public Element MdlCreateElementFromElementDescrP (int elementDescriptor)
        {
            return Element.FromDescriptor (elementDescriptor);
        }

        private static T WithTemplate<T> (T element, Element template) where T : Element
        {
            if (null != element)
                element.TakeSymbology (template);
            return element;
        }

        /// <summary>The design file of the active model.</summary>
        public DesignFile ActiveDesignFile
        {
            get { return new DesignFile (Bentley.Internal.MicroStation.ModelReference.Active); }
        }

        public Settings ActiveSettings
        {
            get { return new Settings (); }
        }

        public bool IsCellLibraryAttached
        {
            get { return null != s_attachedLibrary; }
        }

        public CellLibrary AttachedCellLibrary
        {
            get { return s_attachedLibrary; }
        }

        /// <summary>Attaches the library of that file; a file that holds no library leaves none attached.</summary>
        public void AttachCellLibrary (string cellLibraryName, MsdConversionMode convertFromV7)
        {
            s_attachedLibrary = CellLibrary.Open (cellLibraryName);
        }

        public void DetachCellLibrary ()
        {
            s_attachedLibrary = null;
        }

        public CellInformationEnumerator GetCellInformationEnumerator (bool includePointCells, bool includeGraphicCells)
        {
            return new CellInformationEnumerator (null == s_attachedLibrary ? new string[0] : s_attachedLibrary.CellNames);
        }

        /// <summary>The cell of that name in the attached library, its origin at the point; null when there is none.</summary>
        public CellElement CreateCellElement3 (string cellName, ref Point3d origin, bool trueScale)
        {
            Bentley.Internal.MicroStation.ModelReference cell = null == s_attachedLibrary ? null : s_attachedLibrary.GetCell (cellName);
            cell = cell ?? CellLibrary.FindInCellList (cellName);
            return null == cell ? null : new CellElement (cellName, cell, origin);
        }

        /// <summary>A cell of the elements, its origin at origin (not yet in any model).</summary>
        public CellElement CreateCellElement1 (string cellName, ref Element[] elements, ref Point3d origin, bool isPointCell)
        {
            return new CellElement (cellName, elements, origin, isPointCell);
        }

        /// <summary>The model of a native model reference (DgnModelRef*); null for none.</summary>
        public ModelReference MdlGetModelReferenceFromModelRefP (int modelRefP)
        {
            return MdlGetModelReferenceFromModelRefP (new System.IntPtr (modelRefP));
        }

        public ModelReference MdlGetModelReferenceFromModelRefP (System.IntPtr modelRefP)
        {
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.FromHandle (modelRefP);
            return null == model ? null : new ModelReference (model);
        }

        private static readonly CommandState s_commandState = new CommandState ();

        public CommandState CommandState
        {
            get { return s_commandState; }
        }

        /// <summary>The command name shows in the status bar: printed.</summary>
        public void ShowCommand (string command)
        {
            if (!string.IsNullOrEmpty (command))
                System.Console.Out.WriteLine ("Command: " + command);
        }

        public void ShowPrompt (string prompt)
        {
            if (!string.IsNullOrEmpty (prompt))
                System.Console.Out.WriteLine ("Prompt: " + prompt);
        }

        private static readonly CadInputQueue s_cadInputQueue = new CadInputQueue ();

        public CadInputQueue CadInputQueue
        {
            get { return s_cadInputQueue; }
        }

        private static readonly System.Collections.Generic.Dictionary<IEnterIdleEvent, System.EventHandler> s_idleHandlers = new System.Collections.Generic.Dictionary<IEnterIdleEvent, System.EventHandler> ();

        /// <summary>The handler runs each time the window message loop goes idle.</summary>
        public void AddEnterIdleEventHandler (IEnterIdleEvent handler)
        {
            if (null == handler || s_idleHandlers.ContainsKey (handler))
                return;
            System.EventHandler onIdle = delegate { handler.EnterIdle (0); };
            s_idleHandlers[handler] = onIdle;
            System.Windows.Forms.Application.Idle += onIdle;
        }

        public void RemoveEnterIdleEventHandler (IEnterIdleEvent handler)
        {
            System.EventHandler onIdle;
            if (null != handler && s_idleHandlers.TryGetValue (handler, out onIdle))
            {
                System.Windows.Forms.Application.Idle -= onIdle;
                s_idleHandlers.Remove (handler);
            }
        }
    }
}
