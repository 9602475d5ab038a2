using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Globalization;
using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix.GeoReferencing;
using CPGraphic;
using CPGraphic.Layer;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Style;
using System.Windows.Forms;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Configurations;

namespace CPGraphic.GraphObject.LandLot
{
    /// <summary>
    /// CPGraphParcel class represents a land parcel defined by a set of graph objects of a graph document.
    /// </summary>
    public class CPGraphParcel : CPObject 
    {
        // Attributes
        #region Attributes

        /// <summary>
        /// Reference to the graph document this parcel is associated to.
        /// </summary>
        public CPGraphDoc GraphDoc
        {
            get;
            set;
        }

        /// <summary>
        /// The parcel's geometric object.
        /// </summary>
        public CPParcel Parcel
        {
            get;
            set;
        }

        /// <summary>
        /// Parcel frame reference.
        /// </summary>
        public CPGeoReferenceFrame GeoRefFrame
        {
            get;
            set;
        }

        /// <summary>
        /// The list of graph objects that define the parcel.
        /// </summary>
        public CPGraphObjCollection TraverseObjects
        {
            get;
            set;
        }

        /// <summary>
        /// The ordered list of the points on the parcel in Acadian sense.
        /// </summary>
        public CPGraphObjCollection TraversePoints
        {
            get;
            set;
        }

        /// <summary>
        /// The list of boundaries found on the parcel's descriptive text.
        /// </summary>
        public CPBoundaryCollection Boundaries
        {
            get;
            set;
        }

        /// <summary>
        /// The parcel's sense. Clockwise or counter-clockwise.
        /// </summary>
        public ParcelSense Sense
        {
            get;
            set;
        }

        /// <summary>
        /// The parcel's starting point defines the measurement starting point.
        /// </summary>
        public CPGraphPoint GraphStartPoint
        {
            get;
            set;
        }

        /// <summary>
        /// The parcel's reference point used for the projection process.
        /// </summary>
        public CPGraphPoint GraphGeoReferencedPoint
        {
            get;
            set;
        }

        /// <summary>
        /// The parcel's point of beggining location type
        /// </summary>
        public StartPointLocationType StartPointPosition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the geometric tolerance to be used in checking objects near.
        /// </summary>
        public double Tolerance
        {
            get
            {
                if (Settings != null)
                {
                    // The tolerance follows the coordinate display precision: 1.5 units of the
                    // last shown decimal. For example, precision 3 gives 0.0015. Without a
                    // document the tolerance is a near-exact 1E-10.
                    return 1.5 / Math.Pow(10, Settings.GeoRefUTMCoordPrecision);

                }
                return (1E-10);
            }
        }

        /// <summary>
        /// Gets or sets the path to the folder to save the Bounds and DataSheet files.
        /// </summary>
        public string FolderRoot
        {
            get;
            set;
        }

        public CPGeoReferenceSettings Settings
        {
            get
            {
                if (GraphDoc != null)
                {
                    return GraphDoc.Settings.GeoRefSettings;
                }
                return null;
            }
        }

        /// <summary>
        /// Return the area approximated and signed for the parcel.
        /// </summary>
        public double AproximatedSignedArea
        {
            get 
            {
                return GetApproximatedSignedArea();
            }
        }

        /// <summary>
        /// Gets the parcel area calculated using exaclty the arcs. The area is set in to the Parcel object property.
        /// </summary>
        public double ExactArea
        {
            get 
            {
                // Reading this property has a side effect: it writes the result into Parcel.Area,
                // which StrAreaM2 and StrAreaAH prefer over recomputing.
                Parcel.Area = Math.Abs(GetExactArea());
                return Parcel.Area;
            }
        }

        /// <summary>
        /// Gets the parcel exact perimeter.
        /// </summary>
        public double ExactPerimeter
        {
            get 
            {
                Parcel.Perimeter = GetExactPerimeter(); 
                return Parcel.Perimeter;
            }
        }
        /// <summary>
        /// Gets the string for the central meridian
        /// </summary>
        public string StrCentralMeridian
        {
            get
            {
                string strCMGr = Math.Abs(Parcel.CentralMeridian).ToString();

                if (Parcel.EWHemisphere == EWHemisphere.West)
                {
                    strCMGr += " WGr";
                }
                else
                {
                    strCMGr += " EGr";
                }

                return strCMGr;
            }
        }
        /// <summary>
        /// Gets the string for parcel area in square meters
        /// </summary>
        public string StrAreaM2
        {
            get
            {
                double area = Parcel.Area;
                // An area of zero means it has not been computed, so the value falls back to the
                // approximate area.
                if (area == 0.0)
                {
                    area = Math.Abs(AproximatedSignedArea);
                }

                return GetDimensionString(area, this.Settings.GeoRefAreaHaPrecision) + " m2.";
            }
        }
        /// <summary>
        /// Gets the string for parcel area in hectare
        /// </summary>
        public string StrAreaAH
        {
            get
            {
                double area = Parcel.Area;
                if (area == 0.0)
                {
                    area = Math.Abs(AproximatedSignedArea);
                }

                // 1 ha = 10 000 m². For example, 25 000 m² is 2.5 Ha. Note that both area strings
                // use the area-in-hectares precision.
                return GetDimensionString(area / 10000.0, this.Settings.GeoRefAreaHaPrecision) + " Ha.";
            }
        }
        /// <summary>
        /// Gets the string for parcel perimeter in meters
        /// </summary>
        public string StrPerimeter
        {
            get
            {
                double perim = Parcel.Perimeter;
                if (perim == 0.0)
                {
                    // ExactPerimeter also stores the value into Parcel.Perimeter.
                    perim = Math.Abs(ExactPerimeter);
                }

                return GetDimensionString(perim, this.Settings.GeoRefLinearPrecision) + " m.";
            }
        }
        /// <summary>
        /// Gets the string for the name of the first vertex in the parcel description
        /// </summary>
        public string StrFirstVertexName
        {
            get
            {
                // This needs at least one traverse point, and the points must be CPGraphPoint.
                return ((CPGraphPoint)(this.TraversePoints[0])).Name;
            }
        }
        /// <summary>
        /// Gets the string for the value of the northern coordinate of the first vertex in the parcel description
        /// </summary>
        public string StrFirstVertexNorth
        {
            get
            {
                // The format always uses '.' as the decimal separator, whatever the culture. For
                // example, precision 2 prints 7456123.45.
                string strFormat = "{0:0." + new string('0', this.Settings.GeoRefUTMCoordPrecision) + "}";
                NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                return String.Format(nfi, strFormat, ((CPGraphPoint)(TraversePoints[0])).PtOrigin.Y);
            }
        }
        /// <summary>
        /// Gets the string for the value of the eastern coordinate of the first point in the parcel
        /// </summary>
        public string StrFirstVertexEast
        {
            get
            {
                string strFormat = "{0:0." + new string('0', this.Settings.GeoRefUTMCoordPrecision) + "}";
                NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                return String.Format(nfi, strFormat, ((CPGraphPoint)(TraversePoints[0])).PtOrigin.X);

            }
        }

        /// <summary>
        /// Gets the string for the neighbor his first parcel vertex
        /// </summary>
        public string StrFirstNeighborName
        {
            get
            {
                // The first vertex's neighbour is taken from the last boundary, which ends at the
                // starting vertex. This needs at least one boundary.
                return this.Boundaries[this.Boundaries.Count - 1].Owner;
            }
        }

        /// <summary>
        /// Gets the string for the SNCR of the neighbor at the first parcel vertex
        /// </summary>
        public string StrFirstSNCR
        {
            get
            {
                return this.Boundaries[this.Boundaries.Count - 1].CodeSNCR;
            }
        }
        #endregion

        // Operations
        #region Initialization

        /// <summary>
        /// The default parameterless constructor for the CPGraphParcel class. 
        /// Initializes a new empty instance of the CPGraphParcel class.
        /// </summary>
        public CPGraphParcel()
            : base (SysaNix.ObjectType.Undefined, 1)
        {
            GraphDoc = null;
            Parcel = new CPParcel();
            GeoRefFrame = new CPGeoReferenceFrame();
            TraverseObjects = new CPGraphObjCollection();
            TraversePoints = new CPGraphObjCollection();
            Boundaries = new CPBoundaryCollection();
            Sense = ParcelSense.Clockwise;
            GraphStartPoint = null;
            // The placeholder point has no coordinates; ValidateParcelData checks IsValid on it to
            // detect that no reference point was chosen.
            GraphGeoReferencedPoint = new CPGraphPoint(null, null, null, null, null, true);
            StartPointPosition = StartPointLocationType.NorthernMost;
            FolderRoot = "";
        }

        /// <summary>
        /// The parameterized constructor for the CPGraphParcel class. Initializes a new instance of the CPGraphParcel class.
        /// </summary>
        /// <param name="gDoc">The graph document this parcel belongs to.</param>
        public CPGraphParcel(CPGraphDoc gDoc)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            // GraphDoc is always null at this point in a new instance, so gDoc is always taken.
            if (GraphDoc == null)
            {
                GraphDoc = gDoc;
            }
            Parcel = new CPParcel();
            GeoRefFrame = new CPGeoReferenceFrame();
            TraverseObjects = new CPGraphObjCollection();
            TraversePoints = new CPGraphObjCollection();
            Boundaries = new CPBoundaryCollection();
            Sense = ParcelSense.Clockwise;
            GraphStartPoint = new CPGraphPoint(null, null, null, null, null, true);
            GraphGeoReferencedPoint = new CPGraphPoint(null, null, null, null, null, true);
            StartPointPosition = StartPointLocationType.NorthernMost;
            FolderRoot = "";
        }

        /// <summary>
        /// The copy constructor for the CPGraphParcel class. 
        /// This constructor creates a copy of the given parcel.
        /// </summary>
        /// <param name="gParcel">The CPGraphParcel used in the copy.</param>
        public CPGraphParcel(CPGraphParcel gParcel)
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            this.GraphDoc = gParcel.GraphDoc;
            this.Parcel = new CPParcel(gParcel.Parcel);
            this.GeoRefFrame = new CPGeoReferenceFrame(gParcel.GeoRefFrame);
            this.TraverseObjects = new CPGraphObjCollection(gParcel.TraverseObjects);
            this.TraversePoints = new CPGraphObjCollection(gParcel.TraversePoints);
            this.Boundaries = new CPBoundaryCollection(gParcel.Boundaries);
            this.Sense = gParcel.Sense;
            this.GraphStartPoint = new CPGraphPoint(gParcel.GraphStartPoint);
            this.GraphGeoReferencedPoint = new CPGraphPoint(gParcel.GraphGeoReferencedPoint);
            this.StartPointPosition = gParcel.StartPointPosition;
            this.FolderRoot = gParcel.FolderRoot;
        }
        #endregion

        // Validation etc 	

        #region Operations
        /// <summary>
        /// Determines if the objects that create the parcel form a valid traverse.
        /// </summary>
        /// <returns>True if it is valid, False otherwise.</returns>
        public bool TraverseIsValid()
        {
            if (this.TraversePoints.Count < 2)
            {
                return false;
            }

            // The first and last traverse points must coincide within Tolerance;
            // FillTraversePoints closes the list by appending a copy of the first point.
            if (TraversePoints[0].PtOrigin.GetDistance(TraversePoints[TraversePoints.Count - 1].PtOrigin) > this.Tolerance)
            {
                return false;
            }

            if (!ObjectsConnection())
            {
                return false;
            }

            if (CrossingObjects())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines if the first and last TraverseObjects are connected.
        /// </summary>
        /// <returns>true if connected, false otherwhise.</returns>
        public bool ObjectsConnection()
        {
            // A single object must close on itself. Polyline and rectangle are the cases that
            // FillTraversePoints handles for one object.
            if (this.TraverseObjects.Count == 1)
            {
                CPExtendedGraphObject obj = (CPExtendedGraphObject)this.TraverseObjects[0];
                Collection<CPPoint3D> points = obj.GetPoints();
                if (points[points.Count - 1].GetDistance(points[0]) > this.Tolerance)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            // SequenceIsConnected checks neighbouring objects only; the wrap from last back to
            // first is checked separately below.
            if (!this.TraverseObjects.SequenceIsConnected(this.Tolerance))
            {
                return false;
            }

            CPExtendedGraphObject firstObject = (CPExtendedGraphObject)this.TraverseObjects[0];
            CPExtendedGraphObject lastObject = (CPExtendedGraphObject)this.TraverseObjects[this.TraverseObjects.Count - 1];
            if (!Connected(firstObject, lastObject))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Verifies if two graph objects are connected.
        /// </summary>
        /// <param name="obj0">The first graph object.</param>
        /// <param name="obj1">The last graph object.</param>
        /// <returns>True if connected, False otherwise.</returns>
        public bool Connected(CPExtendedGraphObject obj0, CPExtendedGraphObject obj1)
        {
            Collection<CPPoint3D> points = obj0.GetPoints();
            CPPoint3D obj0First = points[0];
            CPPoint3D obj0Last = points[points.Count - 1];

            points = obj1.GetPoints();
            CPPoint3D obj1First = points[0];
            CPPoint3D obj1Last = points[points.Count - 1];

            // Any pairing of endpoints counts, because the objects may be drawn in either
            // direction.
            if (obj0Last.GetDistance(obj1First) < this.Tolerance
                || obj0Last.GetDistance(obj1Last) < this.Tolerance
                || obj0First.GetDistance(obj1Last) < this.Tolerance
                || obj0First.GetDistance(obj1First) < this.Tolerance)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Verifies if parcel objects cross each other. Currently no crossing is detected.
        /// </summary>
        /// <returns>True if crossing, False otherwise.</returns>
        public bool CrossingObjects()
        {
            return false;
        }

        /// <summary>
        /// Gets the perimeter of the gaph parcel contour, calculated with exactly the arcs (point objects without break)
        /// </summary>
        /// <returns>Returns the perimeter value</returns>
        private double GetExactPerimeter()
        {
            double dPerimeter = 0.0;
            
            // Points are walked in pairs ending at i. A point typed as an arc marks an arc from
            // the previous point to the next one, and i is advanced past the arc's end point. An
            // arc marker must therefore never be the last point, or the indexing runs past the
            // end.
            for (int i = 1; i < TraversePoints.Count; i++)
            {
                CPGraphPoint GraphPoint0 = (CPGraphPoint)TraversePoints[i];
                CPGraphPoint GraphPoint1 = (CPGraphPoint)TraversePoints[i - 1];
                if (GraphPoint0.PtOrigin.GeometricType == GeometricType.CenterPointCCW
                    || GraphPoint0.PtOrigin.GeometricType == GeometricType.CenterPointCW)
                {
                    //Arcs are point objects without breaking, with the constructor you can do the arc from the direction of the point representing start and of the point representing the arc end
                    i++;
                    CPGraphPoint Graphinext = (CPGraphPoint)TraversePoints[i];
                    CPArc cpPerimeterArc = null;
                    // gtArcCC builds a Clockwise arc and gtArcC a CounterClockwise one. Area uses
                    // the same mapping, and ChangeParcelSense swaps the two types when the list is
                    // reversed.
                    if (GraphPoint0.PtOrigin.GeometricType == GeometricType.CenterPointCCW)
                        cpPerimeterArc = new CPArc(GraphPoint0.PtOrigin, GraphPoint1.PtOrigin, Graphinext.PtOrigin, ArcSense.Clockwise);
                    else
                        cpPerimeterArc = new CPArc(GraphPoint0.PtOrigin, GraphPoint1.PtOrigin, Graphinext.PtOrigin, ArcSense.CounterClockwise);
                    dPerimeter += cpPerimeterArc.Length;
                }
                else
                {
                    dPerimeter += GraphPoint1.PtOrigin.GetDistance(GraphPoint0.PtOrigin);
                }
            }

            return dPerimeter;
        }

        /// <summary>
        /// Gets the aproximated area of the parcel with arcs divided into points. It has no good results with geographic coordinate systems (lat, long)
        /// </summary>
        /// <returns>Returns the area value</returns>
        private double GetExactArea()
        {
            return GetApproximatedSignedArea();
        }

        /// <summary>
        /// Gets the aproximated area of the parcel with arcs divided into points. It has no good results with geographic coordinate systems (lat, long)
        /// </summary>
        /// <returns>Returns the area value</returns>
        private double GetApproximatedSignedArea()
        {
            double dArea = 0.0;
            // This is the shoelace (trapezoid) sum over the edges, (x1 - x0)(y1 + y0), with arcs
            // broken into the points GetPoints returns. The sign depends on traversal direction.
            // For example, the square (0,0),(0,1),(1,1),(1,0),(0,0) sums to 2, which gives area 1.
            for (int i = 1; i < TraversePoints.Count; i++)
            {
                CPGraphPoint GraphPoint0 = (CPGraphPoint)TraversePoints[i];
                double dSumPoints = 0.0;
                CPGraphPoint GraphPoint1 = (CPGraphPoint)TraversePoints[i - 1];
                if (GraphPoint0.PtOrigin.GeometricType == GeometricType.CenterPointCCW
                    || GraphPoint0.PtOrigin.GeometricType == GeometricType.CenterPointCW)
                {
                    //Arcs are point objects without breaking, with the constructor you can do the arc from the direction of the point representing start and of the point representing the arc end
                    i++;
                    CPGraphPoint Graphinext = (CPGraphPoint)TraversePoints[i];
                    CPArc cpPerimeterArc = null;
                    if (GraphPoint0.PtOrigin.GeometricType == GeometricType.CenterPointCCW)
                        cpPerimeterArc = new CPArc(GraphPoint0.PtOrigin, GraphPoint1.PtOrigin, Graphinext.PtOrigin, ArcSense.Clockwise);
                    else
                        cpPerimeterArc = new CPArc(GraphPoint0.PtOrigin, GraphPoint1.PtOrigin, Graphinext.PtOrigin, ArcSense.CounterClockwise);
                    CPGraphArc GraphArc = new CPGraphArc(null, null, cpPerimeterArc);
                    Collection<CPPoint3D> arcPoints = GraphArc.GetPoints();
                    for (int inext = 1; inext < arcPoints.Count; inext++)
                    {
                        CPPoint3D ExactAreaPoint0 = arcPoints[inext];
                        CPPoint3D ExactAreaPoint1 = arcPoints[inext - 1];
                        dSumPoints += (ExactAreaPoint0.X - ExactAreaPoint1.X) * (ExactAreaPoint0.Y + ExactAreaPoint1.Y);
                    }
                }
                else
                {
                    dSumPoints += (GraphPoint0.PtOrigin.X - GraphPoint1.PtOrigin.X) * (GraphPoint0.PtOrigin.Y + GraphPoint1.PtOrigin.Y);
                }
                dArea += dSumPoints;
            }

            // The result is signed; callers use Math.Abs when displaying it.
            return dArea / 2;
        }

        /// <summary>
        /// Gets the point southern or the eastern or the northern or the western of the parcel without considering the graph points into the break points
        /// </summary>
        /// <param name="type">StartPointLocationType</param>
        /// <returns>CPGraphPoint</returns>
        public CPGraphPoint GetLocationTypePoint(StartPointLocationType type)
        {
            // The seeds start at the opposite infinity, so the first real point always replaces
            // them. An empty list, or one holding only arc markers, returns the seed point with
            // infinite coordinates.
            CPGraphPoint NorthernPoint = new CPGraphPoint(null, null, new CPPoint3D(0.0,Double.NegativeInfinity, 0.0), null, null, false);
            CPGraphPoint EastPoint = new CPGraphPoint(null, null, new CPPoint3D(Double.NegativeInfinity, 0.0, 0.0), null, null, false);
            CPGraphPoint SouthernPoint = new CPGraphPoint(null, null, new CPPoint3D(0.0, Double.PositiveInfinity, 0.0), null, null, false);
            CPGraphPoint WestPoint = new CPGraphPoint(null, null, new CPPoint3D(Double.PositiveInfinity, 0.0, 0.0), null, null, false);
            foreach (CPGraphPoint GraphPoint in this.TraversePoints)
            {
                // Arc marker points are not real vertices, so they can never be chosen as the
                // start point.
                if (GraphPoint.PtOrigin.GeometricType != GeometricType.CenterPointCCW
                    && GraphPoint.PtOrigin.GeometricType != GeometricType.CenterPointCW)
                {
                    // Any type other than North, East or South falls through to western.
                    if (type == StartPointLocationType.NorthernMost)
                    {
                        if (GraphPoint.PtOrigin.Y > NorthernPoint.PtOrigin.Y)
                        {
                            // A copy is returned, not the traverse point itself.
                            NorthernPoint = new CPGraphPoint(GraphPoint);
                        }
                    }
                    else if (type == StartPointLocationType.EasternMost)
                    {
                        if (GraphPoint.PtOrigin.X > EastPoint.PtOrigin.X)
                        {
                            EastPoint = new CPGraphPoint(GraphPoint);
                        }
                    }
                    else if (type == StartPointLocationType.SouthernMost)
                    {
                        if (GraphPoint.PtOrigin.Y < SouthernPoint.PtOrigin.Y)
                        {
                            SouthernPoint = new CPGraphPoint(GraphPoint);
                        }
                    }
                    else
                    {
                        if (GraphPoint.PtOrigin.X < WestPoint.PtOrigin.X)
                        {
                            WestPoint = new CPGraphPoint(GraphPoint);
                        }
                    }
                }
            }
            if (type == StartPointLocationType.NorthernMost)
                return NorthernPoint;
            else if (type == StartPointLocationType.EasternMost)
                return EastPoint;
            else if (type == StartPointLocationType.SouthernMost)
                return SouthernPoint;
            else
                return WestPoint;
        }

        /// <summary>
        /// Changes the parcel sense, reversing the list of TraversePoints and changing the direction of the point
        /// </summary>
        public void ChangeParcelSense()
        {
            // The copy holds the same point objects, so the arc-type flips below change the shared
            // points, which the document also uses.
            CPGraphObjCollection ReverseTraversePoints = new CPGraphObjCollection(this.TraversePoints);
            this.TraversePoints.Clear();
            for (int i = ReverseTraversePoints.Count - 1; i >= 0; i--)
            {
                CPGraphObject GraphObj = ReverseTraversePoints[i];
                // The turn direction of each arc is swapped, so the arc drawn between the same
                // neighbours stays the same after reversal.
                if (((CPGraphPoint)GraphObj).PtOrigin.GeometricType == GeometricType.CenterPointCCW)
                {
                    ((CPGraphPoint)GraphObj).PtOrigin.GeometricType = GeometricType.CenterPointCW;
                }
                else if (((CPGraphPoint)GraphObj).PtOrigin.GeometricType == GeometricType.CenterPointCW)
                {
                    ((CPGraphPoint)GraphObj).PtOrigin.GeometricType = GeometricType.CenterPointCCW;
                }
                this.TraversePoints.Add(GraphObj);
            }
            this.Sense = this.Sense == ParcelSense.Clockwise ? ParcelSense.CounterClockwise : ParcelSense.Clockwise;
        }

        /// <summary>
        /// Changes the boundaries sense, reversing the list of Boundaries and swapping the StarPoint and EndPoint
        /// </summary>
        public void ChangeBoundariesSense()
        {
            CPBoundaryCollection ReverseBoundaries = new CPBoundaryCollection(this.Boundaries);
            this.Boundaries.Clear();
            // The boundary objects are reused and changed in place, so the start and end names in
            // the shared instances are swapped.
            foreach (CPBoundary boundary in ReverseBoundaries.Reverse<CPBoundary>())
            {
                string StartPoint = boundary.StartPoint;
                boundary.StartPoint = boundary.EndPoint;
                boundary.EndPoint = StartPoint;
                this.Boundaries.Add(boundary);
            }
        }

        /// <summary>
        /// Fills the list of traverse points.
        /// </summary>
        public void FillTraversePoints()
        {
            CPPoint3DCollection geomPointList = new CPPoint3DCollection();
            switch (this.TraverseObjects.Count)
            {
                case 1:
                    CPExtendedGraphObject graphObj = (CPExtendedGraphObject)this.TraverseObjects[0];
                    switch (graphObj.GraphType)
                    {
                        case GraphType.Polyline:
                            CPGraphPolyline graphPolyline = (CPGraphPolyline)graphObj;
                            CPPolyline objPolyline = graphPolyline.Polyline;
                            geomPointList = objPolyline.Points;
                            break;
                        case GraphType.Rectangle:
                            CPGraphRectangle graphRectangle = (CPGraphRectangle)graphObj;
                            CPRectangle objRectangle = graphRectangle.Rectangle;
                            geomPointList.AddRange(objRectangle.GetPoints());
                            break;
                    }
                    break;
                default:
                    // With several objects, the collection chains their points using Tolerance.
                    geomPointList = this.TraverseObjects.GetPoint3DList(this.Tolerance);
                    break;
            }
            // Always reset the polygon initial point for it matchs the last one. Otherwise it would form three points, instead of four.
            // For instance, the coordinates of a quadrilateral can be written as ABCDA without considering "A" twice. So, it is needed to have 4 points.
            if (geomPointList.Count > 1)
            {
                CPPoint3D last = geomPointList[geomPointList.Count - 1];
                if (geomPointList[0].GetDistance(last) > this.Tolerance)
                {
                    geomPointList.Add(new CPPoint3D(geomPointList[0]));
                }
            }

            // GraphDoc must be set here; the parameterless constructor leaves it null. The
            // document maps the geometric points back to its graph points and returns null when
            // one has no match.
            this.TraversePoints = this.GraphDoc.GetGraphPoints(geomPointList);
            if (this.TraversePoints == null)
            {
                throw new Exception("Geometric object without graphic point found!");
            }
        }

        #region Conversion string of dimensions

        /// <summary>
        /// Converts a double value to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="value">The double value to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetDimensionString(double value, int nPrec)
        {
            string format = "{0:0." + new string('0', nPrec) + "}";
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            return String.Format(nfi, format, value);
        }

        /// <summary>
        /// Converts a double value to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="value">The double value to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetFormattedDistance(double dist)
        {
            string format = "{0:0." + new string('0', Settings.GeoRefLinearPrecision) + "}";
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            return String.Format(nfi, format, dist);
        }

        /// <summary>
        /// Converts a CPAzimuth object to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="azim">The CPAzimuth object to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetFormattedAzimuth(CPAzimuth azim)
        {
            return azim.ToString(Settings.GeoRefAngleAziPrecision, AngularUnit.Degree);
        }

        /// <summary>
        /// Converts a double value of a UTM coordinate to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="coordVal">The double value to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetFormattedUTMCoord(double coordVal)
        {
            string format = "{0:0." + new string('0', Settings.GeoRefUTMCoordPrecision) + "}";
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            return String.Format(nfi, format, coordVal);
        }

        /// <summary>
        /// Converts a double value of a elevation to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="elevationVal">The double value to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetFormattedElevation(double elevationVal)
        {
            string format = "{0:0." + new string('0', Settings.GeoRefElevationPrecision) + "}";
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            return String.Format(nfi, format, elevationVal);
        }

        /// <summary>
        /// Converts a CPAngle value of a geodetic coordinate to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="coordVal">The double value to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetFormattedGeodeticCoord(CPAngle coordVal, char ch)
        {        
            string format = "";
            string strCoord = "";
            if (ch == 'E')
            {
                // The 'E' selector yields an N/S suffix, meaning the value is a latitude, and any
                // other selector yields E/W. The sign is cleared in the passed angle itself, so
                // the caller's CPAngle is left positive.
                format = (coordVal.Radian < 0 ? " S" : " N");
                coordVal.Radian = Math.Abs(coordVal.Radian);
                strCoord = coordVal.ToString(Settings.GeoRefGeodeticCoordPrecision, AngularUnit.Degree);
            }
            else
            {
                format = (coordVal.Radian < 0 ? " W" : " E");
                coordVal.Radian = Math.Abs(coordVal.Radian);
                strCoord = coordVal.ToString(Settings.GeoRefGeodeticCoordPrecision, AngularUnit.Degree);
            }
            return (strCoord + format);
        }

        /// <summary>
        /// Converts a CPAngle value of a geodetic coordinate to the string format used in the parcel's descriptive text.
        /// </summary>
        /// <param name="coordVal">The double value to be converted to string.</param>
        /// <returns>The formatted string.</returns>
        public string GetFormattedGeodeticCoord1(CPAngle coordVal, char ch)
        {
            string format = "";
            string fra = "";
            if (ch == 'E')
            {
                format = (coordVal.Radian < 0 ? "-" : "");
                coordVal.Radian = Math.Abs(coordVal.Radian);
                fra = coordVal.ToString(Settings.GeoRefGeodeticCoordPrecision, AngularUnit.Degree);
            }
            else
            {
                format = (coordVal.Radian < 0 ? "-" : "");
                coordVal.Radian = Math.Abs(coordVal.Radian);
                fra = coordVal.ToString(Settings.GeoRefGeodeticCoordPrecision, AngularUnit.Degree);
            }
            // The degree, minute and second symbols are replaced by comma separators, and a
            // leading '-' marks a negative value; this form is used by the "&M&" and "&O&"
            // variables.
            fra = fra.Replace("°", ", ");
            fra = fra.Replace("'", ", ");
            fra = fra.Replace("\"", ", ");
            return (format + fra);
        }

        /// <summary>
        /// Creates the metes and bounds text from the given template by substituting 
        /// variables with values taken from the parcel's physical attributes.
        /// </summary>
        /// <param name="strTemplate">The input template.</param>
        /// <returns>The string representing the parcel's metes and bounds text.</returns>
        public string CreateMetesAndBounds(string strTemplate)
        {
            string strMetesAndBounds = ExpandeTranslateTraverseDescription(strTemplate);

            return strMetesAndBounds;
        }

        /// <summary>
        /// Copies segments into the template's text, and as a result it builds the Metes and bounds parcel's description.
        /// </summary>
        /// <param name="strContent">The template text.</param>
        /// <returns>The Metes and Bounds descriptive text</returns>
        private string ExpandeTranslateTraverseDescription(string strContent)
        {
            int findLastPoint = -1;
            string outText = "";

            // The repeated per-boundary segment lies between "&:" and "&;". The text before it and
            // the text after it get parcel variables once, and the segment gets boundary variables
            // once for each boundary, in list order. If either marker is missing, the result is an
            // empty string.
            int findFirstPoint = strContent.IndexOf("&:");
            if (findFirstPoint != -1)
            {
                findLastPoint = strContent.IndexOf("&;", findFirstPoint + 1);

                if (findLastPoint != -1)
                {
                    string strLeft = strContent.Substring(0, findFirstPoint);
                    string sTranslatedLeft = TranslateParcelVariables(strLeft);
                    // The right side starts just after the two-character "&;" marker. For example,
                    // with length 20 and "&;" at 15, sizeRight = 3, which is characters 17 to 19.
                    int sizeRight = strContent.Length - findLastPoint - 2;
                    string strRight = strContent.Substring(strContent.Length - sizeRight, sizeRight);
                    string sTranslatedRight = TranslateParcelVariables(strRight);

                    // The segment excludes both two-character markers.
                    string segment = strContent.Substring(findFirstPoint + 2, findLastPoint - findFirstPoint - 2);

                    string StrRepeatSegment = "";

                    for (int i = 0; i < this.Boundaries.Count; i++)
                    {
                        string sTranslatedMid = TranslateBoundVariables(segment, this.Boundaries[i]);
                        StrRepeatSegment += sTranslatedMid;
                    }
                    outText = sTranslatedLeft + StrRepeatSegment + sTranslatedRight;

                }
            }
            return outText;
        }

        public static void CleanUpVariable(ref string strVariable)
        {
            return;
        }
        #endregion

        #region Method Edit and Save .rtf File

        /// <summary>
        /// Parses a given text, if any translatable variable is found, replaces with the coresponding value 
        /// taken from the parcel's attributes.
        /// </summary>
        /// <param name="strText">The parsed text.</param>
        /// <returns></returns>
        private string TranslateParcelVariables(string strText)
        {
            // Template variables have the form &NAME&, a pair of '&' with the name between them.
            // An '&' followed by a space is skipped as a literal, and a closing '&' with a space
            // on both sides is skipped in favour of the next one. The text must not end in '&',
            // because strText[i + 1] or strText[j + 1] would then run past the end and throw.
            for (int i = strText.IndexOf('&'); i != -1; i = strText.IndexOf('&', i))
            {
                if (i != -1)
                {
                    if (strText[i + 1] == ' ')
                    {
                        i = strText.IndexOf('&', i + 1);
                    }
                }

                int j = strText.IndexOf('&', i + 1);
                if (j != -1)
                {
                    if (strText[j - 1] == ' ' && strText[j + 1] == ' ')
                    {
                        j = strText.IndexOf('&', j + 1);
                    }
                }

                if (i == -1 || j == -1)
                {
                    break;
                }
                string strVariable = strText.Substring(i, j - i + 1);

                string sTranslated = GetParcelVariableValue(strVariable);

                // Replace swaps every occurrence of the same variable in one pass, and the search
                // resumes from i, so a translated value that contains '&' is scanned again.
                strText = strText.Replace(strVariable, sTranslated.ToString());
            }
            return strText;
        }

        /// <summary>
        /// Unlike the parcel version, this one resumes the search after j, so '&amp;' characters
        /// inside a substituted value are not re-read as a variable start. bReticence false turns
        /// the "......." placeholder into blanks of the same width.
        /// </summary>
        private string TranslateBoundVariables(string strText, CPBoundary boundInfo, CPDatumClass datumClass = null, bool bReticence = true)
        {
            int i = strText.IndexOf('&');
            while (i != -1)
            {
                if (i != -1)
                {
                    if (strText[i + 1] == ' ')
                    {
                        i = strText.IndexOf('&', i + 1);
                    }
                }

                int j = strText.IndexOf('&', i + 1);
                if (j != -1)
                {
                    if (strText[j - 1] == ' ' && strText[j + 1] == ' ')
                    {
                        j = strText.IndexOf('&', j + 1);
                    }
                }

                if (i == -1 || j == -1)
                {
                    break;
                }
                string strVariable = strText.Substring(i, j - i + 1);

                string sTranslated = GetBoundsVariableValue(strVariable, boundInfo, datumClass);

                if (!bReticence)
                {
                    if (sTranslated == ".......")
                        sTranslated = "       ";
                }
                strText = strText.Replace(strVariable, sTranslated.ToString());

                // The search restarts after the old closing position in the rewritten text. If the
                // replacement is shorter than the variable, the next variable may begin before j +
                // 1 and be skipped.
                i = strText.IndexOf('&', j + 1);
            }

            return strText;
        }

        /// <summary>
        /// Gets the value for the template variable given.
        /// </summary>
        /// <param name="variable">string</param>
        /// <returns>string</returns>
        private string GetParcelVariableValue(string variable)
        {
            string sRet = "";
            if (string.Equals(variable, GeoRefVariablesStrings.varParcelName, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Name.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varOwner, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Owner.Name.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varDistrict, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.SiteLocation.District.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varCircumscription, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.SiteLocation.Circumscription.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varRegisteringNumber, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.RegisteringNumber.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varAreaM2, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrAreaM2.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varAreaHa, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrAreaAH.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varMunicipality, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.SiteLocation.Municipality.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varState, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.SiteLocation.State.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varSNCRCode, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.SNCRCode.Trim();
            }
            
            // This branch is not chained to the ones above by else, so it is always tested, even
            // after an earlier match. The result is the same because only one name can match.
            if (string.Equals(variable, GeoRefVariablesStrings.varCertifierCode, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Certifier.Code.Trim();
            }else

            if (string.Equals(variable, GeoRefVariablesStrings.varPerimeter, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrPerimeter.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varTecnicalResponsible, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Certifier.Techinician.Name.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varProfession, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Certifier.Techinician.Profession.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varCrea, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Certifier.Techinician.CREA.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varArt, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.Certifier.Techinician.ART.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varDatum, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.DatumName.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varCentralMeridian, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrCentralMeridian.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varIniVertex, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrFirstVertexName.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varIniNorth, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrFirstVertexNorth.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varIniEast, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrFirstVertexEast.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varIniNeighbor, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrFirstNeighborName.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varIniSNCR, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.StrFirstSNCR.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varCPFCNPJ, StringComparison.OrdinalIgnoreCase))
            {
                if (this.Parcel.Owner.Cpf.Trim().Length != 0)
                {
                    sRet = this.Parcel.Owner.Cpf.Trim();
                }
                else if (this.Parcel.Owner.Cnpj.Trim().Length != 0)
                {
                    sRet = this.Parcel.Owner.Cnpj.Trim();
                }
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varMunicipalityFU, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.Parcel.SiteLocation.Municipality.Trim();
                if (sRet.Length > 0)
                {
                    // GetFederationUnit indexes the dictionary directly, so a state name not
                    // spelled exactly as a key throws KeyNotFoundException; the lookup is case and
                    // accent sensitive.
                    sRet = sRet + " - " + GetFederationUnit(this.Parcel.SiteLocation.State.Trim());
                }
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varLongDate, StringComparison.OrdinalIgnoreCase))
            {
                DateTime date = DateTime.Now;

                // The long date is always in Portuguese, for example "5 de Março de 2024",
                // whatever the user's culture.
                CultureInfo ci = new CultureInfo("pt-BR");
                DateTimeFormatInfo dtf = ci.DateTimeFormat;

                string sMon = ci.TextInfo.ToTitleCase(dtf.GetMonthName(date.Month));
                string sDay, sYear;
                int dato = date.Day;
                sDay = dato.ToString();
                int yearo= date.Year;
                sYear = yearo.ToString();
                sRet = sDay + " de " + sMon + " de " + sYear;
            }

            // An empty or unknown variable gives the "......." placeholder, so the blanks stay
            // visible in the legal text instead of vanishing.
            if (sRet.Length == 0)
            {
                sRet = ".......";
            }
            return sRet;
        }

        /// <summary>
        /// Gets the translated value according to the given variable.
        /// </summary>
        /// <param name="variable">The given variable.</param>
        /// <returns>The translated value.</returns>
        private string GetBoundsVariableValue(string variable, CPBoundary boundInfo, CPDatumClass datumClass = null)
        {
            string sRet = "";

            if (string.Equals(variable, GeoRefVariablesStrings.varInitialVertex, StringComparison.OrdinalIgnoreCase))
            {
                sRet = boundInfo.StartPoint.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varVertex, StringComparison.OrdinalIgnoreCase))
            {
                sRet = boundInfo.EndPoint.Trim();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varAzimuth, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.GetFormattedAzimuth(boundInfo.GetAzimuth());
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varDistance, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.GetFormattedDistance(boundInfo.GetDistance());
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varType, StringComparison.OrdinalIgnoreCase))
            {
                sRet = boundInfo.GetBoundTypeString();
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varNeighbor, StringComparison.OrdinalIgnoreCase))
            {
                sRet = boundInfo.Owner;
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varNeighborCode, StringComparison.OrdinalIgnoreCase))
            {
                sRet = boundInfo.CodeSNCR;
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varNorthing, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.GetFormattedUTMCoord(boundInfo.GetEndCoordinate('N'));
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varEasting, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.GetFormattedUTMCoord(boundInfo.GetEndCoordinate('E'));
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varK, StringComparison.OrdinalIgnoreCase))
            {
                sRet = boundInfo.GetKFactor(datumClass, this.Settings.GeoRefScaleFactorPrecision);
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varLatitude, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.GetFormattedGeodeticCoord(boundInfo.GetGeodetic(datumClass,'E'),'E');
            }else
            
            if (string.Equals(variable, GeoRefVariablesStrings.varLongitude, StringComparison.OrdinalIgnoreCase))
            {
                sRet = this.GetFormattedGeodeticCoord(boundInfo.GetGeodetic(datumClass, 'N'),'N');
            }else if (variable == "&K&")
            {
                sRet = "&K&";
            }else if (variable == "&L&")
            {
                sRet = boundInfo.StartPoint.Trim();
            }else if (variable == "&M&")
            {
                // Note the crossed letters: 'N' asks GetGeodetic for one axis and 'E' for the
                // other, matching the latitude and longitude branches above. The ch argument only
                // picks the hemisphere suffix.
                sRet = this.GetFormattedGeodeticCoord1(boundInfo.GetGeodetic(datumClass, 'N'), 'N');
            }
            else if (variable == "&O&")
            {
                sRet = this.GetFormattedGeodeticCoord1(boundInfo.GetGeodetic(datumClass, 'E'), 'E');
            }else if (variable == "&T&")
            {
                sRet = boundInfo.CodeSNCR;
            }else if (variable == "&W&")
            {
                sRet = boundInfo.Owner;
            }

            if (sRet.Length == 0)
            {
                sRet = ".......";
            }
            return sRet;
        }

        /// <summary>
        /// Saves the translated text into an RTF file.
        /// </summary>
        /// <param name="strContent">The translated text.</param>
        private void SaveToRtf(string strContent)
        {
            string strFilePath = "C:\\testeCartografico.rtf";

            using (StreamWriter oStreamWriter = new StreamWriter(strFilePath, false, System.Text.Encoding.Default))
            {
                oStreamWriter.Write(strContent);
            }
        }

        // DEBUT: Trecho para gerar a ficha cadastral    

        /// <summary>
        /// Gets a DatumClass object reference, used in the computation of K factor.
        /// </summary>
        /// <param name="datum">The datum defined for the parcel.</param>
        /// <returns></returns>
        private CPDatumClass GetDatumClass(CPDatum datum)
        {
            CPDatumClass datumClass = null;
            if (datum != null)
            {
                datumClass = new CPDatumClass();
                datumClass.Datum = datum;

                // The central meridian is stored unsigned with a separate E/W flag; west is turned
                // negative here. For example, 45 with West becomes -45. The value is converted from
                // degrees to radians before it is assigned.
                double dblValue = Parcel.EWHemisphere == EWHemisphere.West ? Math.Abs(Parcel.CentralMeridian) * -1 : Math.Abs(Parcel.CentralMeridian);
                CPAngle cpa = new CPAngle();
                // AcceptSign is set before Radian so that the negative western value is kept.
                cpa.AcceptSign = true;
                cpa.Radian = dblValue * Math.PI / 180.0;
                datumClass.SetMeridian(cpa);
                datumClass.SetHemisphere(Parcel.NSHemisphere);
            }
            return datumClass;
        }

        /// <summary>
        /// Creates the metes and bounds text from the given template by substituting 
        /// variables with values taken from the parcel's physical attributes.
        /// </summary>
        /// <param name="strTemplate">The input template.</param>
        /// <param name="datum">The associated datum.</param>
        /// <returns>The string representing the parcel's metes and bounds text.</returns>
        public string CreateBoundsDataSheet(string strTemplate, CPDatum datum)
        {
            CPDatumClass datumClass = GetDatumClass(datum);
            string strTemplateText = ExpandeTranslateDataSheet(strTemplate, datumClass);

            // The datum object's meridian and hemisphere are set only for this sheet in
            // GetDatumClass and are reset here once the text is built; a null datum makes
            // datumClass null and these calls throw.
            datumClass.ResetHemisphere();
            datumClass.ResetMeridian();

            return strTemplateText;
        }

        /// <summary>
        /// Copies segments into the template's text, and as a result it builds the Registry Data Sheet text.
        /// </summary>
        /// <param name="strContent">The template text.</param>
        /// <returns>The Registry Data Sheet text</returns>
        private string ExpandeTranslateDataSheet(string strContent,CPDatumClass datumClass)
        {
            int findLastPoint = -1;
            string outText = "";
            int findFirstPoint = strContent.IndexOf("~");
            if (findFirstPoint != -1)
            {
                findLastPoint = strContent.IndexOf("~", findFirstPoint + 1);
                if (findLastPoint != -1)
                {
                    string strLeft = strContent.Substring(0, findFirstPoint);
                    string sTranslatedLeft = TranslateParcelVariables(strLeft);
                    // The right side starts two characters after the closing '~' although the
                    // marker is one character long, so the first character after it is dropped;
                    // the cut up to the first '}' below also removes everything through that
                    // brace, and if no '}' follows, IndexOf gives -1 and Remove(0, 0) leaves the
                    // text unchanged.
                    int sizeRight = strContent.Length - findLastPoint - 2;
                    string strRight = strContent.Substring(strContent.Length - sizeRight, sizeRight);

                    int endV = strRight.IndexOf("}");
                    strRight = strRight.Remove(0, endV + 1);

                    string sTranslatedRight = TranslateParcelVariables(strRight);

                    string segment = strContent.Substring(findFirstPoint + 1, findLastPoint - findFirstPoint - 1);

                    string StrRepeatSegment = "";

                    for (int i = 0; i < this.Boundaries.Count; i++)
                    {
                        string sTranslatedMid = TranslateBoundVariables(segment, this.Boundaries[i],datumClass,true);
                        StrRepeatSegment += sTranslatedMid;
                    }
                    outText = sTranslatedLeft + StrRepeatSegment + sTranslatedRight;
                }
            }
            return outText;
        }

        // FIM: Trecho para gerar a ficha cadastral

        // DEBUT: Trecho para gerar a memoria cartografica

        /// <summary>
        /// Creates the metes and bounds text from the given template by substituting 
        /// variables with values taken from the parcel's physical attributes.
        /// </summary>
        /// <param name="strTemplate">The input template.</param>
        /// <param name="datum">The associated datum.</param>
        /// <returns>The string representing the parcel's metes and bounds text.</returns>
        public string CreateCartographicDataSheet(string strTemplate, CPDatum datum)
        {
            string strTemplateText = ExpandeTranslateCartographicDataSheet(strTemplate, datum);

            return strTemplateText;
        }

        /// <summary>
        /// Copies segments into the template's text, and as a result it builds the Cartographic Data Sheet text.
        /// </summary>
        /// <param name="strContent">The template text.</param>
        /// <returns>The Registry Data Sheet text</returns>
        private string ExpandeTranslateCartographicDataSheet(string strContent, CPDatum datum)
        {
            CPDatumClass datumClass = GetDatumClass(datum);

            int findLastPoint = -1;
            string outText = "";

            int findFirstPoint = strContent.IndexOf('#');
            if (findFirstPoint != -1)
            {
                findLastPoint = strContent.IndexOf('#', findFirstPoint + 1);

                if (findLastPoint != -1)
                {
                    string strLeft = strContent.Substring(0, findFirstPoint);
                    string sTranslatedLeft = TranslateParcelVariables(strLeft);
                    int sizeRight = strContent.Length - findLastPoint - 2;
                    string strRight = strContent.Substring(strContent.Length - sizeRight, sizeRight); 

                    // The repeated segment keeps both '#' markers and one more character after the
                    // closing one. Each boundary's copy therefore carries its own '#' pair, and
                    // the loop below uses the first remaining '#' as the insertion point for the
                    // next copy.
                    string segments = strContent.Substring(findFirstPoint , findLastPoint - findFirstPoint +2);

                    string sTranslatedMid = sTranslatedLeft;

                    // Boundaries[0] is read without a count check, so this needs at least one
                    // boundary when the template holds a '#' pair. With bReticence false, an empty
                    // value prints as blanks instead of dots.
                    string sTranslatedFPrimeiro = TranslateBoundVariables(segments, this.Boundaries[0], datumClass, false);
                    // "&K&" translates to itself in GetBoundsVariableValue, so it survives
                    // translation and is replaced here by the boundary's 1-based number: the first
                    // copy gets "1" and the copy for index i gets i + 1.
                    sTranslatedFPrimeiro = sTranslatedFPrimeiro.Replace("&K&", "1");

                    sTranslatedMid += sTranslatedFPrimeiro;
                    sTranslatedMid += strRight;

                    // Removes one '#' from the text, which includes the first boundary's copy; if
                    // the text held no '#', IndexOf returns -1 and Remove throws.
                    int FRremove = sTranslatedMid.IndexOf('#',0);
                    sTranslatedMid = sTranslatedMid.Remove(FRremove, 1);
                    for (int i = 1; i < this.Boundaries.Count; i++)
                    {
                        // Each pass inserts the next boundary's copy at the first remaining '#'
                        // and then removes one more '#', so the copies are chained in boundary
                        // order.
                        FRremove = sTranslatedMid.IndexOf('#', 0);
                        string sTranslatedF = TranslateBoundVariables(segments, this.Boundaries[i], datumClass, false);
                        sTranslatedF = sTranslatedF.Replace("&K&", (i + 1).ToString());

                        // Inserir linha no around
                        sTranslatedMid = sTranslatedMid.Insert(FRremove,sTranslatedF);                        
                        FRremove = sTranslatedMid.IndexOf('#', 0);
                        sTranslatedMid = sTranslatedMid.Remove(FRremove, 1);
                    }

                    outText = sTranslatedMid;
                }
            }

            // Any '#' left after the chaining is stripped, so stray markers never reach the
            // output.
            string newString = outText.Replace("#", "");

            // GetDatumClass returns null when datum is null, and these calls then throw; a datum
            // must be given for this sheet.
            datumClass.ResetHemisphere();
            datumClass.ResetMeridian();

            return newString;
        }

        // FIM: Trecho para gerar a memoria cartografica
        #endregion

        /// <summary>
        /// Gets the state abbreviation
        /// </summary>
        /// <param name="stateName">The full name of the state</param>
        /// <returns>The abbreviation for the state, for instance, SP for São Paulo</returns>
        public static string GetFederationUnit(string stateName){
            return statesOfBrazil[stateName];
        }

        public static Dictionary<string, string> statesOfBrazil = new Dictionary<string, string>()
        {
            { "Acre"                        ,"AC" }
            , {"Alagoas"                    ,"AL" } 
            , {"Amapá"                      ,"AP" } 
            , {"Amazonas"                   ,"AM" }
            , {"Bahia"                      ,"BA" } 
            , {"Ceará"                      ,"CE" } 
            , {"Distrito Federal"           ,"DF" }
            , {"Goiás"                      ,"GO" } 
            , {"Espírito Santo"             ,"ES" } 
            , {"Maranhão"                   ,"MA" }
            , {"Mato Grosso"                ,"MT" } 
            , {"Mato Grosso do Sul"         ,"MS" } 
            , {"Minas Gerais"               ,"MG" }
            , {"Pará"                       ,"PA" } 
            , {"Paraiba"                    ,"PB" } 
            , {"Paraná"                     ,"PR" }
            , {"Pernambuco"                 ,"PE" } 
            , {"Piauí"                      ,"PI" } 
            , {"Rio de Janeiro"             ,"RJ" }
            , {"Rio Grande do Norte"        ,"RN" } 
            , {"Rio Grande do Sul"          ,"RS" } 
            , {"Rondônia"                   ,"RO" }
            , {"Rorâima"                    ,"RR" } 
            , {"São Paulo"                  ,"SP" } 
            , {"Santa Catarina"             ,"SC" }
            , {"Sergipe"                    ,"SE" } 
            , {"Tocantins"                  ,"TO" } 
        };
          
        /// <summary>
        /// Validates all input parameter before any method that uses the parcel data is executed.
        /// </summary>
        /// <returns></returns>
        public bool ValidateParcelData()
        {
            //Constroi string própria
            StringBuilder sbErrorMsg = new StringBuilder();

            //Validações
            if (this.Parcel.Name.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.ParcelIDNotInformed + "\n\r");
            }

            if (this.Parcel.SiteLocation.Municipality.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.MunicipalityNotInformed + "\n\r");
            }

            if (this.Parcel.SiteLocation.StreetName.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.LocationNotInformed + "\n\r"); 
            }

            if (this.Parcel.SiteLocation.State.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.StateNotInformed + "\n\r");
            }

            if (this.Parcel.SNCRCode.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.SNCRNotInformed + "\n\r");
            }

            if (this.Parcel.RegisteringNumber.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.RegistryNumberNotInformed + "\n\r");
            }

            if (this.Parcel.Owner.Name.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.OwnerNotInformed + "\n\r");
            }

            if (this.Parcel.Owner.Cpf.Trim().Length == 0 && this.Parcel.Owner.Cnpj.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.OwnerCPFCNPJNotInformed + "\n\r");
            }           

            if (this.Parcel.Certifier.Name.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.CertifierNotInformed + "\n\r");
            }

            if (this.Parcel.Certifier.Code.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.CertifierCodeNotInformed + "\n\r");
            }

            if (this.Parcel.Certifier.Techinician.Name.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.TechnicianNotInformed + "\n\r");
            }

            if (this.Parcel.Certifier.Techinician.Profession.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.TecnicianProfessionNotInformed + "\n\r");
            }

            if (this.Parcel.Certifier.Techinician.CREA.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.TechnicianCREANotInformed + "\n\r");
            }

            if (this.Parcel.Certifier.Techinician.ART.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.TechnicianARTNotInformed + "\n\r");
            }

            if (this.Parcel.DatumName.Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.GeoRefDatumNotInformed + "\n\r");
            }

            // -1 is taken as the central meridian not being set.
            if (this.Parcel.CentralMeridian == -1)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.GeoRefCMNotInformed + "\n\r");
            }

            if (!this.GraphGeoReferencedPoint.PtOrigin.IsValid())
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.GeoRefReferencePointNotInformed + "\n\r");
            }

            if (this.FolderRoot.Trim().Length == 0)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.GeoRefEditFolderNotInformed + "\n\r");
            }

            bool bName = false;
            bool bRegistry = false;
            bool bDescriptiveText = false;
            bool bCode = false;
            foreach (CPBoundary boundInfo in this.Boundaries)
            {
                if (boundInfo.Owner.Trim().Length > 0)
                {
                    bName = true;
                    // The flags are cumulative across neighbours and not reset for each one. Once
                    // an earlier neighbour had a code or registry, later ones pass; the first
                    // failure adds one message and stops the loop.
                    if (boundInfo.CodeCNS.Trim().Length > 0)
                    {
                        bCode = true;
                    }
                    if (boundInfo.Registry.Trim().Length > 0)
                    {
                        bRegistry = true;
                    }
                    if (boundInfo.DescritiveText.Trim().Length > 0)
                    {
                        // Descriptive text counts in place of a registry number for the check
                        // below.
                        bDescriptiveText = true;
                    }
                    if (!bCode)
                    {
                        sbErrorMsg.Append(GeoRefVariablesStrings.CNSNotInformed + "\n\r");
                        break;
                    }
                    if (!(bRegistry || bDescriptiveText))
                    {
                        sbErrorMsg.Append(GeoRefVariablesStrings.NeighborRegistryNotInformed + "\n\r");
                        break;
                    }
                }
            }
            if (!bName)
            {
                sbErrorMsg.Append(GeoRefVariablesStrings.NeighborOwnerNotInformed + "\n\r");
            }

            // Messages are collected so the user sees every missing item at once; each is followed
            // by "\n\r".
            if (sbErrorMsg.Length > 0)
            {
                CPUserMessage.Show(sbErrorMsg.ToString(), MessageType.Error);
                return false;
            }

            return true;
        }
        #endregion

        #region Serialize

        /// <summary>
        /// Gets the serialized version of the operation.
        /// </summary>
        /// <param name="binStream">The serialization info object.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            this.Parcel.SerializeIn(binStream);
            UInt32 count = binStream.ReadUInt32();
            for (UInt32 cont = 0; cont < count; cont++)
            {
                // Objects are stored by Guid and resolved through the document, so GraphDoc must
                // be set and the objects loaded before this runs. Any Guid not found adds whatever
                // FindGraphObject returns.
                Guid guid = new Guid(binStream.ReadString());
                this.TraverseObjects.Add(this.GraphDoc.FindGraphObject(guid));
            }

            count = binStream.ReadUInt32();
            for (UInt32 cont = 0; cont < count; cont++)
            {
                Guid guid = new Guid(binStream.ReadString());
                this.TraversePoints.Add(this.GraphDoc.FindGraphObject(guid));
            }

            this.Boundaries.SerializeIn(binStream);
            this.Sense = (ParcelSense)binStream.ReadInt32();
            this.GraphStartPoint = (CPGraphPoint)this.GraphDoc.FindGraphObject(new Guid(binStream.ReadString()));
            this.GraphGeoReferencedPoint = (CPGraphPoint)this.GraphDoc.FindGraphObject(new Guid(binStream.ReadString()));
            this.StartPointPosition = (StartPointLocationType)binStream.ReadInt32();
            this.FolderRoot = binStream.ReadString();
        }

            /// <summary>
            /// Saves the serialized version of the operation.
            /// </summary>
            /// <param name="binStream">The serialization info object.</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            this.Parcel.SerializeOut(binStream);
            // Counts are written with Write(int) and read back with ReadUInt32. Both are four
            // bytes, so the layout matches for counts that are not negative.
            binStream.Write(this.TraverseObjects.Count);
            foreach (CPGraphObject graphObj in this.TraverseObjects)
            {
                binStream.Write(graphObj.Guid.ToString());
            }

            binStream.Write(this.TraversePoints.Count);
            foreach (CPGraphObject graphObj in this.TraversePoints)
            {
                binStream.Write(graphObj.Guid.ToString());
            }

            // The write order must match SerializeIn field for field: parcel, objects, points,
            // boundaries, sense, start point, reference point, start position, folder.
            this.Boundaries.SerializeOut(binStream);
            binStream.Write((int)this.Sense);
            // GraphStartPoint must not be null here; the parameterless constructor leaves it null.
            binStream.Write(this.GraphStartPoint.Guid.ToString());
            binStream.Write(this.GraphGeoReferencedPoint.Guid.ToString());
            binStream.Write((int)this.StartPointPosition);
            binStream.Write(this.FolderRoot);
        }
        #endregion
    }
}
