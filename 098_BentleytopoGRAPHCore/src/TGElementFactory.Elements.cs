using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.Civil.DTM.ImportExport;
using Bentley.ECObjects.Instance;
using Bentley.EC.Persistence;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using CPGraphic.GraphObject;
using CPGraphic.Style;
using TortaTix.Point;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;
using InteropUtilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The drawing elements of the factory. Each is made in the model's host model (coordinates in master units, kept
    /// in units of resolution), takes the overrides in effect, carries its guid in an XAttribute of the handler
    /// ElementGuidHandlerId names and is listed under that guid in the model's ElementTable. Each returns the new
    /// element's id, 0 when nothing was made.
    /// </summary>
    public partial class TGElementFactory
    {
        /// <summary>The spirals made, by element id: what GetClothoidDataFromModel reads back.</summary>
        protected static readonly Dictionary<long, TortaTix.BasicObjects.CPTransitionSpiralData> s_spirals = new Dictionary<long, TortaTix.BasicObjects.CPTransitionSpiralData>();

        #region Lines
        public virtual int CreateLine(ITGModel model, CPPoint3D pt1, CPPoint3D pt2, Guid guid)
        {
            return AddElement(model, guid, HostElement.ElementType.LINE, null, pt1, pt2);
        }

        public virtual int CreateLine(ITGModel model, CPPoint2D pt1, CPPoint2D pt2, Guid guid)
        {
            return CreateLine(model, new CPPoint3D(pt1.X, pt1.Y, 0), new CPPoint3D(pt2.X, pt2.Y, 0), guid);
        }

        /// <summary>
        /// Fewer than two points make no line string.
        /// </summary>
        public virtual int CreateLineString(ITGModel model, CPPoint3DCollection points, Guid guid)
        {
            if (points == null || points.Count < 2)
                return 0;
            return AddElement(model, guid, HostElement.ElementType.LINE_STRING, null, points.ToArray());
        }
        #endregion

        #region Arcs and circles
        /// <summary>
        /// The arc runs counter-clockwise about center from start to end; its radius is the given one when useRadius
        /// is non-zero, else the distance from center to start. It is kept as its start, middle and end points.
        /// </summary>
        public virtual int CreateArc(ITGModel model, CPPoint3D start, CPPoint3D center, CPPoint3D end,
                                     int useRadius, double radius, int view, Guid guid)
        {
            double r = useRadius != 0 ? radius : center.GetDistance(start);
            double a1 = Math.Atan2(start.Y - center.Y, start.X - center.X);
            double a2 = Math.Atan2(end.Y - center.Y, end.X - center.X);
            if (a2 <= a1)
                a2 += 2 * Math.PI;
            return CreateArc(model, center, r, r, a1, a2 - a1, guid);
        }

        /// <summary>
        /// Three collinear (or repeated) points define no arc: nothing is made.
        /// </summary>
        public virtual int CreateArc(ITGModel model, CPPoint3D point1, CPPoint3D point2, CPPoint3D point3, Guid guid)
        {
            if (Collinear(point1, point2, point3))
                return 0;
            return AddElement(model, guid, HostElement.ElementType.Arc, null, point1, point2, point3);
        }

        /// <summary>
        /// An elliptic arc: axis1 along x, axis2 along y, from the start angle through the sweep (radians).
        /// </summary>
        public virtual int CreateArc(ITGModel model, CPPoint3D center, double axis1, double axis2, double start, double sweep, Guid guid)
        {
            if (axis1 <= 0 || axis2 <= 0 || sweep == 0)
                return 0;
            return AddElement(model, guid, HostElement.ElementType.Arc, null,
                              OnEllipse(center, axis1, axis2, start),
                              OnEllipse(center, axis1, axis2, start + sweep / 2),
                              OnEllipse(center, axis1, axis2, start + sweep));
        }

        public virtual int CreateCircle(ITGModel model, CPPoint3D pt1, CPPoint3D pt2, CPPoint3D pt3, Guid guid)
        {
            if (Collinear(pt1, pt2, pt3))
                return 0;
            return AddElement(model, guid, HostElement.ElementType.Ellipse, null, pt1, pt2, pt3);
        }

        /// <summary>
        /// Kept, as the three-point circle, as three points of its perimeter.
        /// </summary>
        public virtual int CreateCircle(ITGModel model, CPPoint3D center, double radius, Guid guid)
        {
            if (radius <= 0)
                return 0;
            return CreateCircle(model, OnEllipse(center, radius, radius, 0), OnEllipse(center, radius, radius, Math.PI / 2),
                                OnEllipse(center, radius, radius, Math.PI), guid);
        }
        #endregion

        #region Text
        /// <summary>
        /// A text element at position; the text style override, when on, is its style.
        /// </summary>
        public virtual int CreateText(ITGModel model, string text, CPPoint3D position, double rotation, double width, double height, Guid guid)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            return AddElement(model, guid, HostElement.ElementType.Text, text, position);
        }
        #endregion

        #region Spirals and splines
        /// <summary>
        /// A clothoid from origin: its direction turns from startAngle to endAngle (radians) while its curvature
        /// changes evenly from the start's to 1/endRadius. A start radius of 0 starts the curvature at fractionA of
        /// the end's (the part of the spiral before origin). Kept as 33 points along it.
        /// </summary>
        public virtual int CreateSpiral(ITGModel model, CPPoint3D origin, double startAngle, double startRadious,
                                        double endAngle, double endRadius, double fractionA, Guid guid)
        {
            double turn = Math.IEEERemainder(endAngle - startAngle, 2 * Math.PI);
            double k1 = endRadius > 0 ? Math.Sign(turn) / endRadius : 0;
            double k0 = startRadious > 0 ? Math.Sign(turn) / startRadious : 0;
            if (k0 + k1 == 0 || turn == 0)
                return 0;
            double length = 2 * turn / (k0 + k1);
            // From an infinite-radius origin the turn is the whole clothoid's; the part drawn starts at fractionA of it.
            double start = startRadious > 0 ? 0 : fractionA * length;
            const int steps = 32;
            CPPoint3D[] points = new CPPoint3D[steps + 1];
            double x = origin.X, y = origin.Y;
            // One step of ds along the clothoid from the arc length s, taking its direction at the step's middle.
            void Step(double s, double ds)
            {
                double middle = s + ds / 2;
                double angle = startAngle + k0 * middle + (k1 - k0) * middle * middle / (2 * length);
                x += ds * Math.Cos(angle);
                y += ds * Math.Sin(angle);
            }
            for (int i = 0; i < steps; i++)
                Step(i * start / steps, start / steps);
            points[0] = new CPPoint3D(x, y, origin.Z);
            for (int i = 1; i <= steps; i++)
            {
                Step(start + (i - 1) * (length - start) / steps, (length - start) / steps);
                points[i] = new CPPoint3D(x, y, origin.Z);
            }
            int id = AddElement(model, guid, HostElement.ElementType.BSplineCurve, null, points);
            if (id > 0)
                lock (s_spirals)
                    s_spirals[id] = new TortaTix.BasicObjects.CPTransitionSpiralData { StartPoint = new CPPoint3D(origin), StartAngle = startAngle, StartRradius = startRadious, EndAngle = endAngle, EndRadius = endRadius, FractionA = fractionA };
            return id;
        }

        /// <summary>
        /// A curve through the points; status is 0 when made, else -1 (fewer than two points).
        /// </summary>
        public virtual int CreateSpline(ITGModel model, CPPoint3D[] points, Guid guid, out int status)
        {
            if (points == null || points.Length < 2)
            {
                status = -1;
                return 0;
            }
            int id = AddElement(model, guid, HostElement.ElementType.BSplineCurve, null, points);
            status = id > 0 ? 0 : -1;
            return id;
        }

        /// <summary>
        /// A B-spline on the points as poles; status gives the order used: 4, or the number of poles when fewer.
        /// </summary>
        public virtual int CreateBSpline(ITGModel model, CPPoint3D[] points, Guid guid, out int status)
        {
            if (points == null || points.Length < 2)
            {
                status = 0;
                return 0;
            }
            status = Math.Min(4, points.Length);
            return AddElement(model, guid, HostElement.ElementType.BSplineCurve, null, points);
        }
        #endregion

        #region Cells: tables and sheets
        public virtual unsafe uint CreateTable(ITGModel model, string name, Bentley.Interop.MicroStationDGN.Element[] elements, Point3d origin, bool isPointCell,
                                               out IECInstance instance, CPStyleTableStyle tableStyle)
        {
            IECInstance ecInst;
            uint id = AddCell(model, name, elements, origin, isPointCell, GraphType.Table, TGECHelper.ECTABLE_CLASS, out ecInst);
            UpdateStyleTable(ecInst, tableStyle);
            Commit(model, ecInst);
            instance = ecInst;
            return id;
        }

        public virtual unsafe uint CreateSheet(ITGModel model, string name, Bentley.Interop.MicroStationDGN.Element[] elements, Point3d origin, double sheetRotation,
                                               bool isPointCell, out IECInstance instance, CPStyleSheetStyle sheetStyle)
        {
            IECInstance ecInst;
            uint id = AddCell(model, name, elements, origin, isPointCell, GraphType.Sheet, TGECHelper.ECSHEET_CLASS, out ecInst);
            UpdateStyleSheet(ecInst, sheetStyle);
            ecInst.SetAsString(TGECHelper.ECSHEET_PROP_ROTATION, sheetRotation.ToString(CultureInfo.InvariantCulture));
            Commit(model, ecInst);
            instance = ecInst;
            return id;
        }

        /// <summary>
        /// The sheet's style properties come from the graph sheet and the three style names given.
        /// </summary>
        public virtual unsafe uint CreateSheet(ITGModel model, string name, Bentley.Interop.MicroStationDGN.Element[] elements, Point3d origin, double sheetRotation,
                                               bool isPointCell, out IECInstance instance, string styleName, string lineStyleName,
                                               string labelStyleName, CPGraphSheet graphSheet)
        {
            IECInstance ecInst;
            uint id = AddCell(model, name, elements, origin, isPointCell, GraphType.Sheet, TGECHelper.ECSHEET_CLASS, out ecInst);
            ecInst.SetAsString(TGECHelper.EC_PROP_STYLE, styleName);
            ecInst.SetAsString(TGECHelper.ECSHEET_PROP_ROTATION, sheetRotation.ToString(CultureInfo.InvariantCulture));
            ecInst.SetAsString(TGECHelper.ECSHEET_PROP_MESHTYPE, GetMeshtypeString(graphSheet.MeshType));
            ecInst.SetAsString(TGECHelper.ECSHEET_PROP_SHOWMESH, graphSheet.ShowMesh.ToString());
            ecInst.SetAsString(TGECHelper.ECSHEET_PROP_MESHCROSSSIZE, graphSheet.MeshCrossSize.ToString(CultureInfo.InvariantCulture));
            ecInst.SetAsString(TGECHelper.EC_PROP_LINETEMPLATE, lineStyleName);
            ecInst.SetAsString(TGECHelper.EC_PROP_TEXTSTYLE, labelStyleName);
            Commit(model, ecInst);
            instance = ecInst;
            return id;
        }

        /// <summary>
        /// Adds a cell of the elements to the model, tags its type and makes its EC instance, as CreateRamp does.
        /// </summary>
        private unsafe uint AddCell(ITGModel model, string name, Bentley.Interop.MicroStationDGN.Element[] elements, Point3d origin, bool isPointCell,
                                    GraphType type, string ecClassName, out IECInstance ecInst)
        {
            if ((model == null) || (model.GetModelRef() == null) || (elements == null))
                throw new System.ArgumentNullException();

            CellElement cell = InteropUtilities.ComApp.CreateCellElement1(name, ref elements, ref origin, isPointCell);
            InteropUtilities.ComApp.MdlGetModelReferenceFromModelRefP((int)model.GetModelRef()).AddElement(cell);
            uint id = (uint)cell.ID;
            // Tagged and listed in the element table as the point symbol is, so the model's queries (GetAllSheets) find it.
            TagElement(model, Guid.NewGuid(), Bentley.Internal.MicroStation.Elements.Element.FromElementId(id));
            TGXAttribute.WriteTypeElement(model, type, id);
            ecInst = TGECHelper.CreateECInstance(model.ECConnection, model.ECSchema, ecClassName, model.GetModelRef(), id);
            return id;
        }

        private static void Commit(ITGModel model, IECInstance ecInst)
        {
            ChangeSet changeSet = new ChangeSet();
            changeSet.Add(ecInst, ChangeSetElementState.New);
            PersistenceServiceFactory.GetService().CommitChangeSet(model.ECConnection, changeSet);
        }
        #endregion

        #region Data points and terrain models
        /// <summary>
        /// The point whose element id leads uList: its name, description and elevation from its Point instance, x
        /// and y from the element's origin (master units). 0 when found, else -1 (the refs are left as they were).
        /// </summary>
        public virtual int GetDataPointInfo(ITGModel model, List<ulong> uList, ref string name, ref string desc, ref double x, ref double y, ref double z)
        {
            if (model == null || uList == null || uList.Count == 0)
                return -1;
            HostElement element = HostElement.FromElementId((long)uList[0]);
            IECInstance point = element == null ? null : TGECHelper.GetFirstInstanceOfClassOnElement(model.ECConnection, element, TGECHelper.ECPOINT_CLASS);
            if (point == null || element.Points.Count == 0)
                return -1;
            double uorPerMaster = model.ConvertMasterUnitsToUors(1);
            name = point[TGECHelper.ECPOINT_PROP_NAME].StringValue;
            desc = point[TGECHelper.ECPOINT_PROP_DESCRIPTION].StringValue;
            x = element.Points[0].X / uorPerMaster;
            y = element.Points[0].Y / uorPerMaster;
            z = double.Parse(point[TGECHelper.ECPOINT_PROP_ELEVATION].StringValue, CultureInfo.InvariantCulture);
            return 0;
        }

        /// <summary>
        /// Units of resolution per file unit: the model's per meter over the unit's per meter (numerator over
        /// denominator). An unknown unit counts as meters.
        /// </summary>
        public virtual unsafe double GetDtmScaleFactor(Bentley.Ustn.DgnModelRef* modelRef, FileUnits units)
        {
            double numerator = METERS_NUMERATOR, denominator = METERS_DENOMINATOR;
            switch (units)
            {
                case FileUnits.Millimeters: numerator = MILLIMETERS_NUMERATOR; denominator = MILLIMETERS_DENOMINATOR; break;
                case FileUnits.Centimeters: numerator = CENTIMETERS_NUMERATOR; denominator = CENTIMETERS_DENOMINATOR; break;
                case FileUnits.Kilometers: numerator = KILOMETERS_NUMERATOR; denominator = KILOMETERS_DENOMINATOR; break;
                case FileUnits.Inches: numerator = INCHES_NUMERATOR; denominator = INCHES_DENOMINATOR; break;
                case FileUnits.Feet: numerator = FEET_NUMERATOR; denominator = FEET_DENOMINATOR; break;
                case FileUnits.SurveyFeet: numerator = SURVEYFEET_NUMERATOR; denominator = SURVEYFEET_DENOMINATOR; break;
                case FileUnits.Miles: numerator = MILES_NUMERATOR; denominator = MILES_DENOMINATOR; break;
            }
            return Module1.mdlModelRef_getUorPerMeter(modelRef) * denominator / numerator;
        }

        /// <summary>
        /// Places the terrain model as a terrain element of the model (078's DTMElementManager) and returns it.
        /// </summary>
        private unsafe Bentley.DTM.Element.DTMElement createFromDtmInternal(ref Bentley.Civil.DTM.DTM dtm, Bentley.Ustn.DgnModelRef* modelRef)
        {
            Bentley.Ustn.Element.EditElemHandle handle = new Bentley.Ustn.Element.EditElemHandle { ModelRef = new IntPtr(modelRef) };
            Bentley.DTM.Element.DTMElementManager.ScheduleFromDtm(&handle, dtm, false);
            HostElement element = HostElement.FromElementId(handle.ElementId);
            return element == null ? null : Bentley.DTM.Element.DTMElement.FromElement(element);
        }
        #endregion

        #region Scanning
        /// <summary>
        /// The model's element table made again from its elements: each element that carries a guid is listed
        /// under it, in the model's order.
        /// </summary>
        public virtual unsafe Dictionary<Guid, List<ulong>> ScanForElements(ITGModel model)
        {
            Ustn.Element.XAttributeHandlerId handlerId;
            uint guidHandler = (uint)*(int*)this[&handlerId];
            Dictionary<Guid, List<ulong>> table = new Dictionary<Guid, List<ulong>>();
            foreach (HostElement element in model.GetModelReference().Elements)
                foreach (Bentley.Internal.MicroStation.Elements.XAttribute xAttribute in element.XAttributes)
                    if (xAttribute.HandlerId == guidHandler)
                    {
                        Guid guid = TGXAttribute.GetProjectGuid(xAttribute);
                        if (!table.ContainsKey(guid))
                            table.Add(guid, new List<ulong>());
                        table[guid].Add((ulong)element.ElementId);
                    }
            return table;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Adds a native element to the active model with the overrides in effect; its file position, 0 when the
        /// host refused it.
        /// </summary>
        protected unsafe int AddElementInternal(Bentley.Ustn.DgnModelRef* modelRef, Guid guid, msElementUnion* elem)
        {
            UpdateElementProperties(elem);
            return (int)Module1.mdlElement_add(elem);
        }

        /// <summary>
        /// Makes the element of the type in the model's host model from points in master units, applies the
        /// overrides, tags it with the guid and lists it in the model's ElementTable.
        /// </summary>
        protected unsafe int AddElement(ITGModel model, Guid guid, HostElement.ElementType type, string text, params CPPoint3D[] points)
        {
            if (model == null || model.GetModelRef() == null)
                throw new ArgumentNullException(nameof(model));
            HostElement element = type == HostElement.ElementType.Text
                ? new Bentley.Internal.MicroStation.Elements.Text(model.GetModelReference())
                : new HostElement(model.GetModelReference(), type);
            element.Text = text;
            foreach (CPPoint3D point in points)
            {
                _dPoint3d uors = Utilities.ConvertToDPoint3d(point, model.GetModelRef());
                element.Points.Add(new DPoint3d(uors.x, uors.y, uors.z));
            }
            UpdateElementProperties(element);
            TagElement(model, guid, element);
            return (int)element.ElementId;
        }

        /// <summary>Tags the element with the guid and lists it under the guid in the model's ElementTable.</summary>
        protected unsafe void TagElement(ITGModel model, Guid guid, HostElement element)
        {
            Ustn.Element.XAttributeHandlerId handlerId;
            element.XAttributes.Add(new Bentley.Internal.MicroStation.Elements.XAttribute((uint)*(int*)this[&handlerId], 0, guid.ToByteArray()) { ElemRefPtr = element.ElemRef });
            var elementTable = ((TGModel)model).ElementTable;
            if (elementTable != null)
            {
                if (!elementTable.ContainsKey(guid))
                    elementTable.Add(guid, new List<ulong>());
                elementTable[guid].Add((ulong)element.ElementId);
            }
        }

        /// <summary>
        /// The overrides that are on, on an element of the host model: as the native UpdateElementProperties, text
        /// takes the text style override where other elements take the line style override.
        /// </summary>
        protected void UpdateElementProperties(HostElement elem)
        {
            if (_colorOverride)
                elem.Color = new Bentley.Internal.MicroStation.Elements.ElementColor((int)_rawColor);
            if (_levelOverride)
                elem.LevelID = (Bentley.Internal.MicroStation.LevelID)_levelId;
            if (elem.Type == HostElement.ElementType.Text)
            {
                if (_textStyleOverride)
                    elem.TextStyleId = _styleId;
            }
            else if (_lineStyleOverride)
                elem.LineStyle = (Bentley.Internal.MicroStation.LineStyleID)_lineStyleId;
            elem.IsConstruction = _isConstruction;
            if (_lineWeightOverride)
                elem.Weight = _lineWeight;
        }

        private static bool Collinear(CPPoint3D a, CPPoint3D b, CPPoint3D c)
        {
            return Math.Abs(TortaTix.PointCloud.Contours.CPTriangularMesh.Side(a, b, c)) < 1e-12;
        }

        private static CPPoint3D OnEllipse(CPPoint3D center, double axis1, double axis2, double angle)
        {
            return new CPPoint3D(center.X + axis1 * Math.Cos(angle), center.Y + axis2 * Math.Sin(angle), center.Z);
        }
        #endregion
    }
}
