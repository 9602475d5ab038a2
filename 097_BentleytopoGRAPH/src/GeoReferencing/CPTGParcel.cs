/*
 * Turns an ordered set of MicroStation line, arc and B-spline elements into a land parcel
 * traverse, then draws and writes its outputs. FillTraversePoints collapses the elements into 3D
 * vertices, and GetGraphPoints matches each vertex to a named survey point, filling
 * Parcel.TraversePoints and RenamingDictionary. ConvertToTopographical then derives geodetic and
 * local topographic vertices. Later steps read Parcel.TraversePoints, Parcel.TraverseTopogPoints
 * and Parcel.TraverseGeodeticPoints at the same index, so those lists must stay aligned. Datum
 * work uses a CPDatumClass that gets the parcel's meridian and hemisphere and is reset afterwards.
 * Template documents are filled by expanding &-delimited variables with parcel and boundary
 * values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Bentley.Interop.MicroStationDGN;

using Bentley.MicroStation;

using Bentley.topoGRAPH.Support;

using SysaNix;

using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Style;

using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;

using TortaTix.General;
using TortaTix.GeoReferencing;
using TortaTix.Surveying.GeoDatum;

using Bentley.topoGRAPH.Commands;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.Dialogs.LandLot;

using Bentley.topoGRAPH.EngineViewer.Managers;

namespace Bentley.topoGRAPH.GeoReferencing
{
    /// <summary>
    /// Represents a land lot on the toographical project.
    /// </summary>
    public class CPTGParcel : CPTGMicrostationObject
    {
        /// <summary>
        /// Unfilled complex shape chained from the traverse elements. Only the two-argument
        /// document constructor builds it, and GetExactArea and GetExactPerimeter read it.
        /// </summary>
        ComplexShapeElement csElement;

        /// <summary>
        /// Retrieves the construction data type.
        /// </summary>
        public override topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType
        {
            get {
                return topoGRAPH_CONSTRUCTIONDATATYPE.Parcel;
            }
        }

        /// <summary>
        /// Gets or sets the rural property.
        /// </summary>
        public CPParcel Parcel {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the georeference settings.
        /// </summary>
        public CPGeoReferenceSettings GeoRefSettings { get; set; }


        /// <summary>
        /// Gets or sets the georeference frame.
        /// </summary>
        public CPGeoReferenceFrame GeoRefFrame { get; set; }


        /// <summary>
        /// Ordered elements that make up the traverse. FillTraversePoints, FillTraverseIDs,
        /// GetElementsIds, GetBoundaryInfo and GetParcelSense all walk it in list order, so list
        /// order is boundary order.
        /// </summary>
        public List<Element> TraverseObjects { get; set; }

        /// <summary>
        /// Tolerance derived from the georeference UTM coordinate decimal places 
        /// </summary>
        public double Tolerance { get { return 1.5 / Math.Pow(10, GeoRefUTMCoordPrecision); } }


        /// <summary>
        /// Gets or sets the language used in the metes and bounds description.
        /// </summary>
        public MetesAndBoundsModelType DescriptiveModel { get; set; }

        /// <summary>
        /// Gets or sets the traverse description file.
        /// </summary>
        public string DescryptiveFile { get; set; }

        /// <summary>
        /// Georeference UTM coordinate decimal places 
        /// </summary>
        public int GeoRefUTMCoordPrecision {
            // Tolerance is derived from this value as 1.5 / 10^precision. Three decimal places
            // give 0.0015, the distance FillTraversePoints uses to decide whether the traverse
            // already closes.
            get { return GeoRefSettings.GeoRefUTMCoordPrecision; }
        }

        /// <summary>
        /// Geodetics coordinate decimal places 
        /// </summary>
        public int GeoRefGeodeticCoordPrecision {
            get { return GeoRefSettings.GeoRefGeodeticCoordPrecision; }
        }

        /// <summary>
        /// Azimuth angles decimal places 
        /// </summary>
        public int GeoRefAziAnglePrecision {
            get { return GeoRefSettings.GeoRefAngleAziPrecision; }
        }

        /// <summary>
        /// Merid. convergence angles decimal places 
        /// </summary>
        public int GeoRefMeridianConvergencePrecision {
            get { return GeoRefSettings.GeoRefMeridianConvergencePrecision; }
        }

        /// <summary>
        /// Scale factor decimal places 
        /// </summary>
        public int GeoRefScaleFactorPrecision {
            get { return GeoRefSettings.GeoRefScaleFactorPrecision; }
        }

        /// <summary>
        /// Area m2 decimal places 
        /// </summary>
        public int GeoRefAreaM2Precision {
            get { return GeoRefSettings.GeoRefAreaM2Precision; }
        }

        /// <summary>
        /// Area Ha decimal places 
        /// </summary>
        public int GeoRefAreaHaPrecision {
            get { return GeoRefSettings.GeoRefAreaHaPrecision; }
        }

        /// <summary>
        /// Distances decimal places 
        /// </summary>
        public int GeoRefLinearPrecision {
            get { return GeoRefSettings.GeoRefLinearPrecision; }
        }

        /// <summary>
        /// Elevation and spot height decimal places 
        /// </summary>
        public int GeoRefElevationPrecision {
            get { return GeoRefSettings.GeoRefElevationPrecision; }
        }

        /// <summary>
        /// Angular measure unit
        /// </summary>
        public AngularUnit GetAngularUnit {
            get { return GeoRefSettings.AngUnit; }
        }

        /// <summary>
        /// Gets or sets the renaming dictionary.
        /// </summary>
        public Dictionary<string, ulong> RenamingDictionary { get; set; }

        /// <summary>
        /// Indicates the type of azimuth precision to be used.
        /// </summary>
        public AziPrecisionType GeoRefAziPrecisionType {
            // GetFormattedAzimuth uses degree formatting with GeoRefAziAnglePrecision decimals
            // when this is Unit and passes any other value straight to TGUtilities.
            // GetTableRowData tests separately for Degree.
            get { return this.GeoRefSettings.GeoRefAziPrecisionType; }
        }

        #region DataProperties
        /// <summary>
        /// Retrieves the exact area of the legal rural property.
        /// </summary>
        public double ExactArea {
            // Recomputed from csElement on every read. Returns 0 while the shape is not closed.
            get { return this.GetExactArea(); }
        }

        /// <summary>
        /// Retrieves the exact perimeter of the legal rural property.
        /// </summary>
        public double ExactPerimeter {
            get { return this.GetExactPerimeter(); }
        }

        /// <summary>
        /// Retrieves the topographic area of the legal rural property.
        /// </summary>
        public double TopographicArea {
            // Recomputed on each read from Parcel.TraverseTopogPoints. Stays 0 until that list has
            // more than three points.
            get { return this.GetTopographicArea(); }
        }

        /// <summary>
        /// Retrieves the topographic perimeter of the legal rural property.
        /// </summary>
        public double TopographicPerimeter {
            get { return this.GetTopographicPerimeter(); }
        }

        /// <summary>
        /// Retrieves a string with the area of the legal rural property in square meters.
        /// </summary>
        public string StrAreaM2 {
            get {
                // A non-zero Parcel.Area is used first. Zero falls back to the absolute exact
                // area, so an unset area still prints. For example, 12345.678 at 2 decimals gives
                // "12345.68 m2.".
                double area = Parcel.Area;
                if (area == 0) {
                    area = Math.Abs(ExactArea);
                }

                return GetDimensionString(area, GeoRefAreaM2Precision) + " m2.";
            }
        }

        /// <summary>
        /// Retrieves a string with the local area of the legal rural property in square meters.
        /// </summary>
        public string StrLocalAreaM2 {
            get {
                // The local topographic area is used first. It falls back to the absolute exact
                // area only when exactly 0, as it is before any topographic points exist.
                double area = TopographicArea;
                if (area == 0) {
                    area = Math.Abs(ExactArea);
                }

                return GetDimensionString(area, GeoRefAreaM2Precision) + " m2.";
            }
        }

        /// <summary>
        /// Retrieves a string with the area of the legal rural property in hectares.
        /// </summary>
        public string StrAreaHA {
            get {
                double area = Parcel.Area;
                if (area == 0) {
                    area = Math.Abs(ExactArea);
                }

                // Square meters are divided by 10000. For example, 25000 m2 with 4 hectare
                // decimals prints "2.5000 Ha.".
                return GetDimensionString(area / 10000, GeoRefAreaHaPrecision) + " Ha.";
            }
        }

        /// <summary>
        /// Retrieves a string with the local area of the legal rural property in hectares.
        /// </summary>
        public string StrLocalAreaHA {
            get {
                double area = TopographicArea;
                if (area == 0) {
                    area = Math.Abs(ExactArea);
                }

                return GetDimensionString(area / 10000, GeoRefAreaHaPrecision) + " Ha.";
            }
        }

        /// <summary>
        /// Retrieves a string with the perimeter of the legal rural property.
        /// </summary>
        public string StrPerimeter {
            get {
                // Same fallback as the area strings: a zero Parcel.Perimeter is replaced by the
                // absolute exact perimeter of the complex shape.
                double perimeter = Parcel.Perimeter;
                if (perimeter == 0) {
                    perimeter = Math.Abs(ExactPerimeter);
                }

                return GetDimensionString(perimeter, GeoRefLinearPrecision) + " m.";
            }
        }

        /// <summary>
        /// Retrieves a string with the local perimeter of the legal rural property.
        /// </summary>
        public string StrLocalPerimeter {
            get {
                // The local perimeter is computed from the topographic points. It falls back to
                // the exact shape perimeter only when exactly 0.
                double perimeter = TopographicPerimeter;
                if (perimeter == 0) {
                    perimeter = Math.Abs(ExactPerimeter);
                }

                return GetDimensionString(perimeter, GeoRefLinearPrecision) + " m.";
            }
        }

        #region StrCentralMeridian
        public string StrCentralMeridian {
            get {
                // The sign is dropped and the hemisphere is given as a suffix instead. For
                // example, -45 with West prints "45 WGr", and any non-West hemisphere gets " EGr".
                string strMC = Math.Abs(Parcel.CentralMeridian).ToString();
                if (Parcel.EWHemisphere == EWHemisphere.West) {
                    strMC = strMC + " WGr";
                } else {
                    strMC = strMC + " EGr";
                }
                return strMC;
            }
        }
        #endregion

        #region FirstVertexName
        public string StrFirstVertexName {
            // Needs at least one traverse point. Index 0 is the starting vertex that the
            // description templates refer to.
            get { return Parcel.TraversePoints[0].Name; }
        }
        #endregion

        #region FirstVertexNorth
        public string StrFirstVertexNorth {
            get {
                // Builds a custom format with as many zeros as GeoRefUTMCoordPrecision and a '.'
                // separator that ignores the thread culture. Precision 2 turns 7456123.456 into
                // "7456123.46". Northing is the Y coordinate.
                string strFormat = "{0:0." + new string('0', GeoRefUTMCoordPrecision) + "}";
                System.Globalization.NumberFormatInfo f = new System.Globalization.NumberFormatInfo();
                f.NumberDecimalSeparator = ".";
                return String.Format(f, strFormat, Parcel.TraversePoints[0].Y);
            }
        }
        #endregion

        #region FirstVertexEast
        public string StrFirstVertexEast {
            get {
                // Easting is the X coordinate of the first traverse point, formatted the same way
                // as StrFirstVertexNorth.
                string strFormat = "{0:0." + new string('0', GeoRefUTMCoordPrecision) + "}";
                System.Globalization.NumberFormatInfo f = new System.Globalization.NumberFormatInfo();
                f.NumberDecimalSeparator = ".";
                return String.Format(f, strFormat, Parcel.TraversePoints[0].X);
            }
        }
        #endregion

        #region FirstNeighborName
        public string StrFirstNeighborName {
            // Reads the Owner of the last entry in Parcel.Boundaries, so at least one boundary
            // must exist.
            get { return Parcel.Boundaries[Parcel.Boundaries.Count - 1].Owner; }
        }
        #endregion

        #region FirstSNCR
        public string StrFirstSNCR {
            // Also taken from the last entry in Parcel.Boundaries, like StrFirstNeighborName.
            get { return Parcel.Boundaries[Parcel.Boundaries.Count - 1].CodeSNCR; }
        }
        #endregion

        #endregion

        #region Data

        MetesAndBoundsModelType MBType {
            // CreateMetesAndBounds branches on this value. AttachmentII reads the
            // Model2TemplatePath template, and any other value goes to CreateTable.
            get { return this.GeoRefSettings.DescriptiveModel; }
        }

        string Model2TemplatePath {
            // The template is chosen by GeoRefSettings.DescryptiveFile plus the .rtf extension,
            // inside the application configuration folder.
            get { return AppCfg.Instance.ConfigPath + "\\" + this.GeoRefSettings.DescryptiveFile + ".rtf"; }
        }

        string DataSheetTemplatePath {
            // Fixed-name template used by CreateBoundsDataSheet and by OpenTemplate for
            // CreateDataSheet.
            get { return AppCfg.Instance.ConfigPath + "\\" + "ModeloPlanilha.rtf"; }
        }

        string MonographSheetTemplatePath {
            // Fixed-name template read by OpenTemplate for CreateMonograph. The next property
            // serves CreateCartographicSheet in the same way.
            get { return AppCfg.Instance.ConfigPath + "\\" + "ModeloMonografia.rtf"; }
        }

        string CartographicDataSheetTemplatePath {
            get { return AppCfg.Instance.ConfigPath + "\\" + "ModeloPlanilhaCartográfica.rtf"; }
        }

        #endregion


        #region CPTGParcel

        #region Construction

        /// <summary>
        /// Builds an unattached instance with no drawing document, no model, default settings and
        /// an empty traverse. csElement and RenamingDictionary are left unset here.
        /// </summary>
        public CPTGParcel() : base("", null)
        {
            this.DrawingDoc = null;
            this.Parcel = new CPParcel();
            this.GeoRefSettings = new CPGeoReferenceSettings(null);
            this.GeoRefFrame = new CPGeoReferenceFrame();
            this.TraverseObjects = new List<Element>();
            this.Model = null;
        }

        /// <summary>
        /// Main constructor for a traced boundary. It keeps the element list as the traverse,
        /// resolves the model by document name, and chains the elements into csElement for the
        /// exact area and perimeter.
        /// </summary>
        public CPTGParcel(CPGraphDoc graphDoc, List<Element> parcelSequence) :
            base("", graphDoc)
        {
            this.Parcel = new CPParcel();
            this.GeoRefSettings = new CPGeoReferenceSettings(this.DrawingDoc.Settings);
            this.GeoRefFrame = new CPGeoReferenceFrame();

            this.TraverseObjects = parcelSequence;
            this.Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDoc.Name);

            // Nested element groups are flattened so that each chain link is a single element. The
            // array keeps list order, which is the order the complex shape chains them in.
            List<Element> elements = TGUtilities.FlattenListElement(parcelSequence);
            ChainableElement[] chainableElements = new ChainableElement[elements.Count];
            for (int i = 0; i < elements.Count; i++) {
                chainableElements[i] = elements[i].AsChainableElement();
            }

            this.csElement = this.comApp.CreateComplexShapeElement1(ref chainableElements, MsdFillMode.msdFillModeNotFilled);

            // Starts empty. GetGraphPoints fills it with pairs of vertex name and point element
            // ID.
            this.RenamingDictionary = new Dictionary<string, ulong>();
        }

        /// <summary>
        /// Same as the two-argument constructor except that no complex shape is built, and settings
        /// come directly from graphDoc.Settings.
        /// </summary>
        public CPTGParcel(CPGraphDoc graphDoc, List<Element> parcelSequence, bool temporary) :
            base("", graphDoc)
        {
            this.Parcel = new CPParcel();
            this.GeoRefSettings = new CPGeoReferenceSettings(graphDoc.Settings);
            this.GeoRefFrame = new CPGeoReferenceFrame();

            this.TraverseObjects = parcelSequence;

            this.RenamingDictionary = new Dictionary<string, ulong>();
            this.Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDoc.Name);
        }

        /// <summary>
        /// Parcel, settings and frame go through their own copy constructors. The traverse list and
        /// renaming map are new containers holding the same elements. csElement is not carried
        /// over.
        /// </summary>
        public CPTGParcel(CPTGParcel gParcel) : base("", gParcel.DrawingDoc)
        {
            this.Parcel = new CPParcel(gParcel.Parcel);
            this.GeoRefSettings = new CPGeoReferenceSettings(gParcel.DrawingDoc.Settings, gParcel.GeoRefSettings);
            this.GeoRefFrame = new CPGeoReferenceFrame(gParcel.GeoRefFrame);
            this.TraverseObjects = new List<Element>(gParcel.TraverseObjects);
            this.RenamingDictionary = new Dictionary<string, ulong>(gParcel.RenamingDictionary);
            this.Model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(gParcel.DrawingDoc.Name);
        }

        #endregion


        // returns the sense the of polygon defined by the traverse
        public ParcelSense GetParcelSense()
        {
            // Computed fresh from TraverseObjects on every call, not read from Parcel.Sense.
            // ChangeTgParcelSense reorders only Parcel.TraversePoints, so this result does not
            // change after that call.
            ParcelSense sense = TGUtilities.GetTraverseSense(TraverseObjects);

            return sense;
        }

        #region TraverseIsValid
        public bool TraverseIsValid()
        {
            // A side needs two points, so fewer than two can never form a traverse.
            if (this.Parcel.TraversePoints.Count < 2) {
                return false;
            }

            if (this.CrossingObjects()) {
                return false;
            }

            return true;
        }
        #endregion

        #region CrossedObjects
        public bool CrossingObjects()
        {
            return false;
        }
        #endregion

        #region GetDimensionString
        public string GetDimensionString(double value, int nPrec)
        {
            // Builds a format such as "{0:0.000}" for nPrec 3. A NumberFormatInfo with '.' as
            // separator keeps the output the same under any culture, so 12.3456 becomes "12.346".
            string strFormat = "{0:0." + new string('0', nPrec) + "}";
            System.Globalization.NumberFormatInfo f = new System.Globalization.NumberFormatInfo();
            f.NumberDecimalSeparator = ".";
            return String.Format(f, strFormat, value);
        }
        #endregion

        #region FillTraverseIDs
        public void FillTraverseIDs()
        {
            // Rebuilt from scratch so that the ID list mirrors TraverseObjects one for one, in the
            // same order.
            Parcel.ElementIDList.Clear();
            for (int i = 0; i < TraverseObjects.Count; i++) {
                Parcel.ElementIDList.Add((ulong)TraverseObjects[i].ID64);
            }
        }
        #endregion

        #region FillTraversePoints
        public void FillTraversePoints()
        {
            CPPoint3DCollection TraverseP3DList = new CPPoint3DCollection();

            // A single shape or polyline carries every vertex itself, so its vertices are read
            // directly. Vertex indexes run from 1 to VerticesCount here, hence i + 1.
            if (TraverseObjects.Count == 1) {
                Element element = TraverseObjects[0];

                if (element is ShapeElement) {
                    ShapeElement shapeElement = element as ShapeElement;
                    for (int i = 0; i < shapeElement.VerticesCount; i++) {
                        Point3d coord = shapeElement.get_Vertex(i + 1);
                        CPPoint3D p3d = new CPPoint3D(coord.X, coord.Y, coord.Z);
                        TraverseP3DList.Add(p3d);
                    }
                }

                if (element is LineElement) {
                    LineElement lineElement = element as LineElement;
                    for (int i = 0; i < lineElement.VerticesCount; i++) {
                        Point3d coord = lineElement.get_Vertex(i + 1);
                        CPPoint3D p3d = new CPPoint3D(coord.X, coord.Y, coord.Z);
                        TraverseP3DList.Add(p3d);
                    }
                }
            }
            else {
                // Several elements go through GetPoint3DList, which drops repeated shared
                // endpoints and re-closes the ring.
                TraverseP3DList = GetPoint3DList(TraverseObjects, Tolerance);
            }

            // Closing step, skipped when there is only one point. The first point is appended
            // again when the last lies farther than Tolerance from it. With Tolerance 0.0015, a
            // last point 0.001 away counts as closed, and one 0.01 away gets the first point
            // added.
            if (TraverseP3DList.Count != 1) {
                CPPoint3D lastPoint = TraverseP3DList[TraverseP3DList.Count - 1];
                if (TraverseP3DList[0].GetDistance(lastPoint) > Tolerance) {
                    TraverseP3DList.Add(TraverseP3DList[0]);
                }
            }

            // Each vertex is resolved to a named point element. GetGraphPoints returns null if any
            // vertex has no point, and that null is stored as is.
            Parcel.TraversePoints = GetGraphPoints(TraverseP3DList);
        }
        #endregion

        /// <summary>
        /// Merges the coordinates of every element into one vertex list. Points already collected
        /// are skipped, and the end of the last element is appended when needed so that the ring
        /// closes.
        /// </summary>
        public CPPoint3DCollection GetPoint3DList(List<Element> traverseObjects, double dTolerance)
        {
            CPPoint3DCollection point3dList = new CPPoint3DCollection();

            CPPoint3D ptLastElemEnd = null;
            for (int i = 0; i < traverseObjects.Count; i++) {
                Element graphObj = traverseObjects[i];

                CPPoint3DCollection points = GetGraphObjectCoordinateList(graphObj);

                if (points != null) {
                    // there is a duplication between the last element and this element
                    foreach (CPPoint3D pt in points) {
                        // addPoint set to true marks pt as a duplicate of any point already
                        // collected, not only the previous element's end. Such points are skipped.
                        bool addPoint = false;
                        foreach (CPPoint3D itemPt in point3dList) {
                            if (itemPt.GetSquaredDistance(pt) < 0.00001) { //i.e : 0.00316
                                addPoint = true;
                                break;
                            }
                        }

                        if (!addPoint)
                            point3dList.Add(pt);
                    }

                    // Records where this element ended. After the loop it holds the end of the
                    // last element, which is used for the closing check.
                    ptLastElemEnd = points[points.Count - 1];
                }
            }

            //verifica se existe a linha de fechamento da seqência
            if (ptLastElemEnd.IsValid() && point3dList[point3dList.Count - 1].GetSquaredDistance(ptLastElemEnd) > 0.00001)
                point3dList.Add(ptLastElemEnd);

            // For a square traced as lines AB, BC, CD and DA, the loop collects A, B, C, D and
            // drops DA's endpoints as duplicates. The last end, A, differs from the last collected
            // point, D, so A is appended, giving A, B, C, D, A.
            return point3dList;
        }

        #region GetGraphPoints
        /// <summary>
        /// Converts 3D vertices into named topographic points by finding the survey point element
        /// under each vertex. Arc centers are kept unnamed. Returns null, and stops at the first
        /// failure, when the model is missing or a vertex has no point element or construction
        /// data.
        /// </summary>
        public CPTopographicPointCollection GetGraphPoints(CPPoint3DCollection TraverseP3DList)
        {
            // Point elements are searched in the project's current model, which is cast to
            // ITGElements for the closest-point query.
            ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            ITGElements elements = model as ITGElements;

            CPTopographicPointCollection traverseVertexList = new CPTopographicPointCollection();
            bool success = true;
            if (model == null) {
                CPUserMessage.ShowError(this.DrawingDoc.Name + " model is not valid", "");
                return null;
            }

            //Find all point elements in the network
            foreach (CPPoint3D pt3d in TraverseP3DList) {
                // Works on a new point built from pt3d, and sets GeometricType on it explicitly so
                // the arc-center tag travels with it.
                CPPoint3D pt = new CPPoint3D(pt3d);
                pt.GeometricType = pt3d.GeometricType;


                // verifica se existe um ponto nas coordenadas do vertice
                int pointId = 0;
                CPTopographicPoint topoPointItem = null;

                // Arc centers never have a point element. They become unnamed topographic points
                // at the center coordinates, so later code can still recognise them by the point's
                // GeometricType.
                if (pt.GeometricType == GeometricType.CenterPointCW || pt.GeometricType == GeometricType.CenterPointCCW) {
                    topoPointItem = new CPTopographicPoint("", "", pt);
                }
                else {
                    // Any point element within 0.002 of the vertex counts. A result of 0 means
                    // none was found, which leaves topoPointItem null and aborts the whole
                    // conversion.
                    pointId = elements.GetClosestPointElement(pt, 0.002);
                    if (pointId != 0) {
                        // The stored construction data links the point to its cell, name,
                        // description and elevation elements by element ID.
                        CPTGPoint tgPoint = TGXAttribute.ReadConstructionDataIntoObject<CPTGPoint>(model, (ulong)pointId);

                        if (tgPoint == null) {
                            CPUserMessage.Show(ManagersStrings.VertexWithoutPoint, MessageType.Error);
                            return null;
                        }

                        CellElement commentElement = this.comApp.ActiveModelReference.GetElementByID((long)tgPoint.ElementId) as CellElement;

                        TextElement tName = this.comApp.ActiveModelReference.GetElementByID((long)tgPoint.NameElementId) as TextElement;
                        TextElement tDescription = this.comApp.ActiveModelReference.GetElementByID((long)tgPoint.DescriptionElementId) as TextElement;

                        TextElement tElevation = this.comApp.ActiveModelReference.GetElementByID((long)tgPoint.ElevationElementId) as TextElement;

                        // The vertex takes its name and description from the text elements and its
                        // coordinates from the cell origin. Stored coordinates therefore snap to
                        // the point cell rather than to the traced vertex.
                        topoPointItem = new CPTopographicPoint(tName.Text, tDescription.Text,
                            new CPPoint3D(commentElement.Origin.X, commentElement.Origin.Y, commentElement.Origin.Z));
                    }
                }

                // The first occurrence of a name wins. A repeated name, such as a closing vertex
                // equal to the first, keeps its earlier ID. Arc centers go in once, under an empty
                // name with ID 0.
                if (topoPointItem != null) {
                    //coloca na lista
                    traverseVertexList.Add(topoPointItem);

                    //coloca no dicionário para sincronizar as alterações nos Nomes
                    if (!RenamingDictionary.ContainsKey(topoPointItem.Name))
                        RenamingDictionary.Add(topoPointItem.Name, (ulong)pointId);
                }
                else {
                    // One unresolved vertex fails the whole traverse rather than leaving a gap in
                    // the vertex list.
                    success = false;
                    break;
                }
            }

            if (!success) {
                return null;
            }

            return traverseVertexList;
        }
        #endregion

        /// <summary>
        /// Turns one element into ordered coordinates: polyline vertices, arc start/center/end, or
        /// B-spline fit points. Any other element type yields an empty collection, which
        /// GetPoint3DList then adds nothing from.
        /// </summary>
        private CPPoint3DCollection GetGraphObjectCoordinateList(Element graphObj)
        {
            CPPoint3DCollection points = new CPPoint3DCollection();

            if (graphObj is LineElement) {
                LineElement graphLine = graphObj as LineElement;

                // get points from the line
                for (int iVertex = 0; iVertex < graphLine.VerticesCount; iVertex++) {
                    Point3d vertex = graphLine.get_Vertex(iVertex + 1);

                    points.Add(new CPPoint3D(vertex.X, vertex.Y, vertex.Z));
                }
            }
            else if (graphObj is ArcElement) {
                ArcElement arcGraph = graphObj as ArcElement;

                // An arc contributes three points. The middle one is the center, tagged so that
                // later steps treat it as a center and not as a boundary vertex.
                points.Add(new CPPoint3D(arcGraph.StartPoint.X, arcGraph.StartPoint.Y, arcGraph.StartPoint.Z));
                CPPoint3D centerPoint = new CPPoint3D(arcGraph.CenterPoint.X, arcGraph.CenterPoint.Y, arcGraph.CenterPoint.Z);
                centerPoint.GeometricType = GeometricType.CenterPointCCW;

                points.Add(centerPoint);

                // A center to the right of the chord from start to end tags the arc CW, otherwise
                // CCW. centerPoint is already in the list by reference, so the updated tag shows
                // there too.
                PointPosition side = CPMath.Side(arcGraph.StartPoint.X, arcGraph.StartPoint.Y,
                                                 arcGraph.EndPoint.X, arcGraph.EndPoint.Y,
                                                 centerPoint.X, centerPoint.Y);

                centerPoint.GeometricType = (side == PointPosition.Right) ? GeometricType.CenterPointCW : GeometricType.CenterPointCCW;

                points.Add(new CPPoint3D(arcGraph.EndPoint.X, arcGraph.EndPoint.Y, arcGraph.EndPoint.Z));
            }
            else if (graphObj is BsplineCurveElement) {
                BsplineCurveElement curveGraph = graphObj as BsplineCurveElement;

                // Only curves that yield an interpolation curve contribute points, read through
                // fit points 0 to FitPointsCount - 1. A null result leaves this element without
                // points.
                InterpolationCurve interpolationCurve = curveGraph.ExtractInterpolationCurve();
                if (interpolationCurve != null) {

                    for (int iVertex = 0; iVertex < interpolationCurve.FitPointsCount; iVertex++) {
                        Point3d vertex = interpolationCurve.get_FitPoint(iVertex);

                        points.Add(new CPPoint3D(vertex.X, vertex.Y, vertex.Z));
                    }
                }
            }

            return points;
        }


        #region Methods



        #region GetExactPerimeter
        /// <summary>
        /// Returns the polygon perimeter defined by the complex shape.
        /// </summary>
        /// <returns>Return check CPGeometry compatibility, see ExactPerimeter for further details.</returns>
        double GetExactPerimeter()
        {
            // An open shape gives 0, so ExactPerimeter and the string fallbacks read 0 until the
            // traverse chains into a closed shape.
            double perimeter = 0;

            if (csElement.IsClosedElement()) {
                perimeter = this.csElement.Perimeter();
            }

            return perimeter;
        }
        #endregion

        #region GetExactArea
        /// <summary>
        /// Returns the polygon enclosed by the complex shape.
        /// </summary>
        /// <returns>Return in check the CPGeometry compatibility, see ExactArea for further details.</returns>
        double GetExactArea()
        {
            // As with the perimeter, an open complex shape reports an area of 0.
            double area = 0;

            if (csElement.IsClosedElement()) {
                area = this.csElement.Area();
            }

            return area;
        }
        #endregion

        #region GetTopographicArea
        /// <summary>
        /// Retrieves the local area of the polygon.
        /// </summary>
        /// <returns></returns>
        public double GetTopographicArea()
        {
            double area = 0;

            // More than three points means at least a triangle plus the repeated closing vertex.
            // Smaller lists report 0.
            if (Parcel.TraverseTopogPoints.Count > 3) {
                area = Parcel.TraverseTopogPoints.GetArea();
            }

            return area;
        }
        #endregion

        #region GetTopographicPerimeter
        /// <summary>
        /// Retrieves the local perimeter of the polygon.
        /// </summary>
        /// <returns></returns>
        public double GetTopographicPerimeter()
        {
            double perimeter = 0;

            // Same threshold as the topographic area. GetPerimeter is called with argument 2 on
            // the topographic point collection.
            if (Parcel.TraverseTopogPoints.Count > 3) {
                perimeter = Parcel.TraverseTopogPoints.GetPerimeter(2);
            }

            return perimeter;
        }
        #endregion

        #region ChangeTgParcelSense
        /// <summary>
        /// Reverses the vertex order and swaps CW and CCW on arc centers, because an arc walked
        /// backwards turns the other way. Parcel.Sense is toggled to match. For example, A, C(CW),
        /// B becomes B, C(CCW), A. TraverseObjects and the topographic lists are left unchanged.
        /// </summary>
        public void ChangeTgParcelSense()
        {
            CPTopographicPointCollection newTraverse = new CPTopographicPointCollection(Parcel.TraversePoints);
            Parcel.TraversePoints.Clear();

            for (int i = newTraverse.Count - 1; i >= 0; i--) {
                CPTopographicPoint newPt = newTraverse[i];

                if (newPt.Point.GeometricType == GeometricType.CenterPointCW) {
                    newPt.Point.GeometricType = GeometricType.CenterPointCCW;
                }
                else if (newPt.Point.GeometricType == GeometricType.CenterPointCCW) {
                    newPt.Point.GeometricType = GeometricType.CenterPointCW;
                }

                Parcel.TraversePoints.Add(newPt);
            }

            Parcel.Sense = Parcel.Sense == ParcelSense.Clockwise ? ParcelSense.CounterClockwise : ParcelSense.Clockwise;
        }
        #endregion

        /// <summary>
        /// Yields the same IDs as FillTraverseIDs, but returned as a new list instead of stored in
        /// Parcel.
        /// </summary>
        public List<ulong> GetElementsIds()
        {
            List<ulong> list = new List<ulong>();
            foreach (Element element in this.TraverseObjects) {
                list.Add((ulong)element.ID64);
            }

            return list;
        }

        #region GetBoundaryInfo
        /// <summary>
        /// Retrieves information about the traverse showing the topographic point coordinate in the model space.
        /// </summary>
        /// <returns>List of boundaries</returns>
        public CPBoundaryCollection GetBoundaryInfo()
        {
            // Builds one boundary per polyline segment, per arc and per B-spline fit-point span,
            // naming each end after the traverse point it sits on. Azimuth and distance texts are
            // filled only when the datum is found and both topographic and geodetic lists are
            // populated.
            CPDatum datum = this.GetReferenceDatum();
            TortaTix.Surveying.GeoDatum.CPDatumClass datumClass = null;

            if (datum != null) {
                // GetDatumClass already sets meridian and hemisphere. They are set here again,
                // with the meridian taken from Parcel.CentralMeridian as stored, and both are
                // reset before returning.
                datumClass = this.GetDatumClass(datum);

                datumClass.SetHemisphere(this.Parcel.NSHemisphere);

                CPAngle centralMeridian = new CPAngle();
                centralMeridian.AcceptSign = true;
                centralMeridian.Radian = CPAngle.DegreeToRadian(this.Parcel.CentralMeridian);
                datumClass.SetMeridian(centralMeridian);
            }

            CPBoundaryCollection boundList = new CPBoundaryCollection();
            for (int i = 0; i < this.TraverseObjects.Count; i++) {
                Element element = this.TraverseObjects[i];
                string strAzimuth = "";
                string strDistance = "";

                double startGeoLatitude = 0, startGeoLongitude = 0, endGeoLatitude = 0, endGeoLongitude = 0;
                double xtopo_start = 0, ytopo_start = 0, xtopo_end = 0, ytopo_end = 0;

                if (element is LineElement) {
                    LineElement line = element as LineElement;
                    List<Point3d> points = line.GetVertices().ToList();

                    // Each consecutive pair of polyline vertices is one side, so 4 vertices give 3
                    // boundaries.
                    for (int ivertex = 1; ivertex < points.Count; ivertex++) {
                        CPPoint3D sp = new CPPoint3D(points[ivertex - 1].X, points[ivertex - 1].Y, points[ivertex - 1].Z);
                        CPPoint3D ep = new CPPoint3D(points[ivertex].X, points[ivertex].Y, points[ivertex].Z);

                        double distance = double.PositiveInfinity;
                        CPAzimuth azimuth = null;
                        strAzimuth = "";
                        strDistance = "";

                        // Without a datum or converted coordinates, the texts stay empty while the
                        // boundary itself is still recorded.
                        if (datumClass != null && this.Parcel.TraverseTopogPoints.Count > 0
                            && this.Parcel.TraverseGeodeticPoints.Count > 0) {
                            // Positions are matched to traverse points by coordinate. When nothing
                            // matches, the ref outputs keep their previous values, which here may
                            // be the previous segment's.
                            this.GetTopogAndGeodetic(sp, ref xtopo_start, ref ytopo_start, ref startGeoLatitude, ref startGeoLongitude);
                            this.GetTopogAndGeodetic(ep, ref xtopo_end, ref ytopo_end, ref endGeoLatitude, ref endGeoLongitude);

                            // Side length uses the local topographic coordinates, while the
                            // azimuth comes from the ellipsoid. azi1 is in degrees and is
                            // converted to radians for CPAzimuth.
                            distance = CPMath.Hypot(xtopo_end - xtopo_start, ytopo_end - ytopo_start);

                            double a12 = 0, s12 = 0, azi1 = double.PositiveInfinity, azi2 = double.PositiveInfinity;
                            datumClass.CalculateEllipsoidalAziDist(startGeoLatitude, startGeoLongitude,
                                                                   endGeoLatitude, endGeoLongitude, ref a12, ref azi1, ref azi2, false);

                            azimuth = new CPAzimuth(azi1 * Math.PI / 180);
                            strAzimuth = string.Format("Az: {0}", azimuth.ToString("D0"));
                            strDistance = string.Format("{0} {1:0.###} m", CPUserMessage.GetResource("LNLENGTH"), distance);
                        }

                        CPBoundary boundInfo = new CPBoundary("", "", BoundaryType.Unknown, "", "", "", "", "", "", "");

                        CPPoint3D pIni = new CPPoint3D(points[ivertex - 1].X, points[ivertex - 1].Y, points[ivertex - 1].Z);
                        CPPoint3D pEnd = new CPPoint3D(points[ivertex].X, points[ivertex].Y, points[ivertex].Z);

                        // GetParcelPointName requires each vertex to coincide with a traverse
                        // point within 0.001 in both X and Y.
                        boundInfo.StartPoint = GetParcelPointName(points[ivertex - 1]);
                        boundInfo.Start = pIni;
                        boundInfo.EndPoint = GetParcelPointName(points[ivertex]);
                        boundInfo.AuxText = strAzimuth;
                        boundInfo.End = pEnd;
                        boundInfo.DistanceText = strDistance;

                        // pIni and pEnd are already stored in boundInfo, so setting Z here updates
                        // the boundary's points. The elevation is that of a traverse point within
                        // 0.01, or 0 when there is none.
                        pIni.Z = this.GetElevation(pIni.X, pIni.Y);
                        pEnd.Z = this.GetElevation(pEnd.X, pEnd.Y);

                        boundList.Add(boundInfo);
                    }
                }
                else if (element is ArcElement) {
                    ArcElement arc = element as ArcElement;

                    CPBoundary boundInfo = new CPBoundary("", "", BoundaryType.Unknown, "", "", "", "", "", "", "");

                    // An arc is one boundary whose AuxText carries the primary radius and whose
                    // distance text carries the arc length, both to three decimals.
                    strAzimuth = string.Format("R: {0:0.###} m", arc.PrimaryRadius);
                    strDistance = string.Format("{0} {1:0.###} m", CPUserMessage.GetResource("CCLENGTH"), arc.Length);

                    boundInfo.StartPoint = GetParcelPointName(arc.StartPoint);
                    boundInfo.Start = new CPPoint3D(arc.StartPoint.X, arc.StartPoint.Y, arc.StartPoint.Z);
                    boundInfo.EndPoint = GetParcelPointName(arc.EndPoint);
                    boundInfo.AuxText = strAzimuth;
                    boundInfo.End = new CPPoint3D(arc.EndPoint.X, arc.EndPoint.Y, arc.EndPoint.Z);
                    boundInfo.DistanceText = strDistance;
                    boundInfo.BoundType = BoundaryType.Arc;

                    boundList.Add(boundInfo);
                }
                else if (element is BsplineCurveElement) {
                    BsplineCurveElement curve = element as BsplineCurveElement;

                    InterpolationCurve interpolationCurve = curve.ExtractInterpolationCurve();
                    if (interpolationCurve != null) {

                        // B-spline spans are handled like polyline segments: each pair of
                        // consecutive fit points becomes one side with its own azimuth and
                        // distance.
                        for (int ivertex = 1; ivertex < interpolationCurve.FitPointsCount; ivertex++) {
                            Point3d ptStart = interpolationCurve.get_FitPoint(ivertex - 1);
                            Point3d ptEnd = interpolationCurve.get_FitPoint(ivertex);

                            CPPoint3D sp = new CPPoint3D(ptStart.X, ptStart.Y, ptStart.Z);
                            CPPoint3D ep = new CPPoint3D(ptEnd.X, ptEnd.Y, ptEnd.Z);

                            double distance = double.PositiveInfinity;
                            CPAzimuth azimuth = null;
                            strAzimuth = "";
                            strDistance = "";

                            if (datumClass != null && this.Parcel.TraverseTopogPoints.Count > 0
                                && this.Parcel.TraverseGeodeticPoints.Count > 0) {
                                this.GetTopogAndGeodetic(sp, ref xtopo_start, ref ytopo_start, ref startGeoLatitude, ref startGeoLongitude);
                                this.GetTopogAndGeodetic(ep, ref xtopo_end, ref ytopo_end, ref endGeoLatitude, ref endGeoLongitude);

                                distance = CPMath.Hypot(xtopo_end - xtopo_start, ytopo_end - ytopo_start);

                                double a12 = 0, s12 = 0, azi1 = double.PositiveInfinity, azi2 = double.PositiveInfinity;
                                datumClass.CalculateEllipsoidalAziDist(startGeoLatitude, startGeoLongitude,
                                                                       endGeoLatitude, endGeoLongitude, ref a12, ref azi1, ref azi2, false);

                                azimuth = new CPAzimuth(azi1 * Math.PI / 180);
                                strAzimuth = string.Format("Az: {0}", azimuth.ToString("D0"));
                                strDistance = string.Format("{0} {1:0.###} m", CPUserMessage.GetResource("LNLENGTH"), distance);
                            }

                            CPBoundary boundInfo = new CPBoundary("", "", BoundaryType.Unknown, "", "", "", "", "", "", "");

                            boundInfo.StartPoint = GetParcelPointName(ptStart);
                            boundInfo.Start = sp;
                            boundInfo.EndPoint = GetParcelPointName(ptEnd);
                            boundInfo.AuxText = strAzimuth;
                            boundInfo.End = ep;
                            boundInfo.DistanceText = strDistance;

                            boundList.Add(boundInfo);
                        }
                    }
                }
            }

            // Resets the meridian and hemisphere set at the start, so a later user of the datum
            // starts clean.
            if (datumClass != null) {
                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();
            }

            return boundList;
        }

        /// <summary>
        /// Linear search in which the first traverse point within 0.01 in both X and Y wins.
        /// Returns 0 when none matches, the same value as a real zero elevation.
        /// </summary>
        public double GetElevation(double X, double Y)
        {

            foreach (CPTopographicPoint pt in this.Parcel.TraversePoints) {
                if (Math.Abs(pt.X.Value - X) < 0.01
                    && Math.Abs(pt.Y.Value - Y) < 0.01) {

                    return (double)pt.Z;
                }
            }

            return 0;
        }
        #endregion

        #region GetEllipsoidalAzimuth
        /// <summary>
        /// Both ends are first matched to traverse points to get their geodetic coordinates. The
        /// forward azimuth at the start comes back in degrees and is converted to radians, so 90
        /// becomes about 1.5708.
        /// </summary>
        public CPAzimuth GetEllipsoidalAzimuth(CPDatumClass datumClass, CPPoint3D start, CPPoint3D end)
        {
            double startGeoLatitude = 0, startGeoLongitude = 0, endGeoLatitude = 0, endGeoLongitude = 0;
            double xtopo_start = 0, ytopo_start = 0, xtopo_end = 0, ytopo_end = 0;

            this.GetTopogAndGeodetic(start, ref xtopo_start, ref ytopo_start, ref startGeoLatitude, ref startGeoLongitude);
            this.GetTopogAndGeodetic(end, ref xtopo_end, ref ytopo_end, ref endGeoLatitude, ref endGeoLongitude);

            double a12 = 0, s12 = 0, azi1 = double.PositiveInfinity, azi2 = double.PositiveInfinity;
            datumClass.CalculateEllipsoidalAziDist(startGeoLatitude, startGeoLongitude,
                                                   endGeoLatitude, endGeoLongitude, ref a12, ref azi1, ref azi2, false);

            return new CPAzimuth(azi1 * (Math.PI / 180));
        }
        #endregion

        #region GetTopographicalDistance
        /// <summary>
        /// Planar distance in local topographic coordinates of the matched traverse points. For
        /// example, (0,0) to (3,4) gives 5.
        /// </summary>
        public double GetTopographicalDistance(CPPoint3D start, CPPoint3D end)
        {
            double startGeoLatitude = 0, startGeoLongitude = 0, endGeoLatitude = 0, endGeoLongitude = 0;
            double xtopo_start = 0, ytopo_start = 0, xtopo_end = 0, ytopo_end = 0;

            this.GetTopogAndGeodetic(start, ref xtopo_start, ref ytopo_start, ref startGeoLatitude, ref startGeoLongitude);
            this.GetTopogAndGeodetic(end, ref xtopo_end, ref ytopo_end, ref endGeoLatitude, ref endGeoLongitude);

            return CPMath.Hypot(xtopo_end - xtopo_start, ytopo_end - ytopo_start);
        }
        #endregion

        #region GetTopogAndGeodetic
        public void GetTopogAndGeodetic(CPPoint3D cpp3d0,
            ref double xtopog, ref double ytopog, ref double latit, ref double longit)
        {
            // Index i of TraversePoints must match index i in TraverseTopogPoints and
            // TraverseGeodeticPoints. Geodetic X holds latitude and Y holds longitude, in the
            // radians that ConvertToTopographical stores.
            for (int i = 0; i < this.Parcel.TraversePoints.Count; i++) {
                CPTopographicPoint pt = this.Parcel.TraversePoints[i];

                // The match radius is 0.01 in the plane. The first match wins, and with no match
                // the ref arguments are left untouched.
                if (CPMath.Hypot(pt.Point.X - cpp3d0.X, pt.Point.Y - cpp3d0.Y) < 0.01) {
                    xtopog = (double)this.Parcel.TraverseTopogPoints[i].X;
                    ytopog = (double)this.Parcel.TraverseTopogPoints[i].Y;

                    latit = (double)this.Parcel.TraverseGeodeticPoints[i].X;
                    longit = (double)this.Parcel.TraverseGeodeticPoints[i].Y;

                    return;
                }
            }
        }
        #endregion

        #region GetParcelPointName
        /// <summary>
        /// Returns the name of the first traverse point within 0.001 in X and Y. Every queried
        /// point must coincide with a traverse vertex, since item is null when nothing matches.
        /// </summary>
        private string GetParcelPointName(Point3d pt)
        {
            CPTopographicPoint item = this.Parcel.TraversePoints.FirstOrDefault(
                CPTopographicPoint => Math.Abs(CPTopographicPoint.Point.X - pt.X) < 0.001
                    && Math.Abs(CPTopographicPoint.Point.Y - pt.Y) < 0.001);

            return item.Name;
        }
        #endregion

        #region CleanUpVariable
        public static void CleanUpVariable(ref string strVariable)
        {
        }
        #endregion

        #region GetFederationUnit
        public static string GetFederationUnit(string stateName)
        {
            // Looks up the full state name in CPUtils.statesOfBrazil. The municipality-with-state
            // template variable uses it.
            return SysaNix.CPUtils.statesOfBrazil[stateName];
        }
        #endregion

        #region GetFormattedDistance
        public string GetFormattedDistance(double dist)
        {
            return TGUtilities.GetFormattedDistance(dist, this.GeoRefLinearPrecision);
        }
        #endregion

        #region GetFormattedAzimuth
        public string GetFormattedAzimuth(CPAzimuth azim)
        {
            // Unit precision formats in degrees with GeoRefAziAnglePrecision decimals. Every other
            // precision type lets TGUtilities choose the format from the type.
            if (GeoRefAziPrecisionType == AziPrecisionType.Unit)
                return TGUtilities.GetFormattedAzimuth(azim, GeoRefAziAnglePrecision, AngularUnit.Degree);

            return TGUtilities.GetFormattedAzimuth(azim, GeoRefAziPrecisionType);
        }
        #endregion

        #region GetFormattedUTMCoord
        public string GetFormattedUTMCoord(double coordVal)
        {
            return TGUtilities.GetFormattedUTMCoord(coordVal, GeoRefUTMCoordPrecision);
        }
        #endregion

        #region GetFormattedElevation
        public string GetFormattedElevation(double elevationVal)
        {
            // Same format scheme as GetDimensionString, using GeoRefElevationPrecision. With 2
            // decimals, 812.345 prints as "812.35" under any culture.
            string strFormat = "{0:0." + new string('0', GeoRefElevationPrecision) + "}";
            System.Globalization.NumberFormatInfo f = new System.Globalization.NumberFormatInfo();
            f.NumberDecimalSeparator = ".";

            return String.Format(f, strFormat, elevationVal);
        }
        #endregion

        #region GetFormattedGeodeticCoord
        public string GetFormattedGeodeticCoord(CPAngle coordVal, char ch)
        {
            return TGUtilities.GetFormattedGeodeticCoord(coordVal, ch, GeoRefGeodeticCoordPrecision);
        }
        #endregion

        #region GetFormattedGeodeticCoord1
        public string GetFormattedGeodeticCoord1(CPAngle coordVal, char ch)
        {
            return TGUtilities.GetFormattedGeodeticCoord1(coordVal, ch, GeoRefGeodeticCoordPrecision);
        }
        #endregion


        
        /// <summary>
        /// Draw Azimuth and Distance, includes the lines.
        /// </summary>
        public void DrawAzimuthsAndDistances()
        {
            // Walks the traverse as consecutive sides starting at point 0. An ordinary point
            // closes a straight side labelled with azimuth and distance. An arc center consumes
            // the next point as the arc end. For A, B, C(CCW), D, it draws line A-B, then the arc
            // from B around C to D.
            this.Model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.DrawingDoc.Name);

            CPTopographicPoint firstPoint = this.Parcel.TraversePoints[0];
            

            for (int i = 1; i < Parcel.TraversePoints.Count; i++) {
                CPTopographicPoint topoPoint = this.Parcel.TraversePoints[i];

                if (topoPoint.Point.GeometricType == GeometricType.CenterPointCW ||
                    topoPoint.Point.GeometricType == GeometricType.CenterPointCCW) { //Caso encontre um arco->

                    //verifica o próximo indice da trave
                    i++;
                    // The loop index has moved onto the arc end, so that point is not also drawn
                    // as a line.
                    CPTopographicPoint secondPoint = this.Parcel.TraversePoints[i];

                    CPArc arc = null;
                    if (topoPoint.Point.GeometricType == GeometricType.CenterPointCCW) {
                        arc = new CPArc(topoPoint.Point, firstPoint.Point, secondPoint.Point, ArcSense.CounterClockwise, false);
                    }
                    else {
                        arc = new CPArc(topoPoint.Point, firstPoint.Point, secondPoint.Point, ArcSense.Clockwise, false);
                    }

                    DrawArcDimension(arc);
                }
                else {
                    CPLine line = new CPLine(firstPoint.Point, topoPoint.Point);

                    DrawLineDimension(line);
                }

                // After an arc, i points at the arc end, so the next side starts from there.
                firstPoint = this.Parcel.TraversePoints[i];
            }
        }

        private void DrawArcDimension(CPArc arc)
        {
            // The label angle is the start angle minus half the central angle for CCW arcs, or the
            // end angle minus half for CW arcs. For example, start 90° with a central angle of 60°
            // on a CCW arc gives 60°.
            double angle = arc.Sense == ArcSense.CounterClockwise ?
                arc.StartAngle.Radian - arc.CentralAngle.Radian / 2 :
                arc.EndAngle.Radian - arc.CentralAngle.Radian / 2;

            CPAngle arcBissectAngle = new CPAngle(angle);

            // ptAux is one radius away from the center along that angle read as an azimuth. The
            // texts are then rotated from the azimuth turned by CPConstants.MPI.
            CPPoint3D ptAux = new CPPoint3D(arc.Center, arcBissectAngle.ToAzimuth(), arc.Radius);


            CreateArcDimensionTexts(ptAux, arcBissectAngle.ToAzimuth() - CPConstants.MPI,
                arc.Length, arc.Radius);
        }

        private void DrawLineDimension(CPLine line)
        {
            double angleAux = line.Azimuth.Radian;

            // Labels anchor at the side's midpoint, so (0,0) to (10,4) gives (5,2).
            CPPoint3D ptAux = new CPPoint3D(
                (line.StartPoint.X + line.EndPoint.X) / 2,
                (line.StartPoint.Y + line.EndPoint.Y) / 2);

            CreateLineDimensionTexts(ptAux, line.Azimuth, line.Length2D, line.Length3D);
        }

        /// <summary>
        /// Adds two text elements around ptOrigin. The azimuth text sits 1.5 text heights to one
        /// side and the distance text half a height to the other, both scaled by CurrentScale.
        /// Height 2 at scale 500 gives offsets of 1500 and 500.
        /// </summary>
        private void CreateLineDimensionTexts(CPPoint3D ptOrigin, CPAzimuth azimuth, double len2D, double len3D)
        {
            ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(DrawingDoc.Name);
            // draftingAzimuth keeps the original value for the printed text. azimuth may be
            // replaced by its counter azimuth, which affects only placement and rotation.
            CPAzimuth draftingAzimuth = azimuth;

            // Azimuths beyond CPConstants.PI are swapped for the counter azimuth before the text
            // angle and offsets are derived.
            if (azimuth.Radian > CPConstants.PI) {
                azimuth = azimuth.CounterAzimuth();
            }

            //asigna o text style selecionado
            TextStyle txStyle = TextStyleHelper.GetTextStyle(this.comApp.ActiveDesignFile, GeoRefSettings.AzimuthDistanceTextStyleName);
            double textSize = txStyle.Height;

            //azimute     
            CPPoint3D ptAzimuth = new CPPoint3D(ptOrigin, (azimuth - CPConstants.MPI), 1.5 * textSize * this.CurrentScale);
            Point3d posAzimuth = this.comApp.Point3dFromXYZ(ptAzimuth.X, ptAzimuth.Y, 0.0);

            string strLinePropAzimuth = this.DrawingDoc.Settings.DrawingSettings.AzimuthDimensionPrompt + draftingAzimuth.ToString(this.DrawingDoc.Settings.AngularPrecision,
                    this.DrawingDoc.Settings.AngularUnits);

            string strLinePropDist = this.DrawingDoc.Settings.DrawingSettings.DistanceDimensionPrompt
                                + CPFormatter.FormatValue(len2D, this.DrawingDoc.Settings.LinearPrecision);

            CPAngle da = azimuth.ToAngle();
            TextElement t1 = CreateTextElement(strLinePropAzimuth, posAzimuth, da.Radian, null);
            // Justification is set on the shared style before both texts receive it, so t1 and t2
            // both end up center-top.
            txStyle.Justification = MsdTextJustification.msdTextJustificationCenterTop;
            t1.TextStyle = txStyle;
            this.comApp.ActiveModelReference.AddElement(t1);

            //distância
            CPPoint3D ptDistance = new CPPoint3D(ptOrigin, (azimuth + CPConstants.MPI), textSize / 2 * this.CurrentScale);
            Point3d posDistance = this.comApp.Point3dFromXYZ(ptDistance.X, ptDistance.Y, 0.0);
            TextElement t2 = CreateTextElement(strLinePropDist, posDistance, da.Radian, null);
            t2.TextStyle = txStyle;
            this.comApp.ActiveModelReference.AddElement(t2);

            // Registers both added texts with the model under the configured azimuth and distance
            // style name.
            TGUtilities.SetTextStyle(t1.ID, model, GeoRefSettings.AzimuthDistanceTextStyleName);
            TGUtilities.SetTextStyle(t2.ID, model, GeoRefSettings.AzimuthDistanceTextStyleName);
        }

        /// <summary>
        /// Mirrors CreateLineDimensionTexts with the offsets swapped: the arc length sits half a
        /// text height to one side and the radius 1.5 heights to the other.
        /// </summary>
        private void CreateArcDimensionTexts(CPPoint3D ptOrigin, CPAzimuth azimuth, double length, double radius)
        {
            ITGModel model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(DrawingDoc.Name);
            if (azimuth.Radian > CPConstants.PI) {
                azimuth = azimuth.CounterAzimuth();
            }

            //asigna o text style selecionado
            TextStyle textStyle = TextStyleHelper.GetTextStyle(this.comApp.ActiveDesignFile, GeoRefSettings.AzimuthDistanceTextStyleName);
            double textSize = textStyle.Height;
            //desenvolvimento     
            CPPoint3D ptDevelopment = new CPPoint3D(ptOrigin, (azimuth - CPConstants.MPI), (textSize / 2) * this.CurrentScale);
            Point3d posDevelopment = this.comApp.Point3dFromXYZ(ptDevelopment.X, ptDevelopment.Y, 0.0);

            string strLinePropDevelopment = DrawingDoc.Settings.DrawingSettings.DevelopmentDimensionPrompt
                                + CPFormatter.FormatValue(length, this.DrawingDoc.Settings.LinearPrecision);

            string strLinePropRadius = DrawingDoc.Settings.DrawingSettings.RadiusDimensionPrompt
                                              + CPFormatter.FormatValue(radius, this.DrawingDoc.Settings.LinearPrecision);

            CPAngle da = azimuth.ToAngle();
            TextElement t1 = CreateTextElement(strLinePropDevelopment, posDevelopment, da.Radian, null);
            textStyle.Justification = MsdTextJustification.msdTextJustificationCenterTop;
            t1.TextStyle = textStyle;

            //Raio
            CPPoint3D ptRadius = new CPPoint3D(ptOrigin, (azimuth + CPConstants.MPI), textSize * 1.5 * this.CurrentScale);
            Point3d posRadius = this.comApp.Point3dFromXYZ(ptRadius.X, ptRadius.Y, 0.0);
            TextElement t2 = CreateTextElement(strLinePropRadius, posRadius, da.Radian, null);
            t2.TextStyle = textStyle;

            // Both texts are added only after each has its style, then registered under the same
            // style name as the line labels.
            this.comApp.ActiveModelReference.AddElement(t1);
            this.comApp.ActiveModelReference.AddElement(t2);

            TGUtilities.SetTextStyle(t1.ID, model, GeoRefSettings.AzimuthDistanceTextStyleName);
            TGUtilities.SetTextStyle(t2.ID, model, GeoRefSettings.AzimuthDistanceTextStyleName);
        }


        /// <summary>
        /// Ensures that a fixed set of georeference levels exists. One of them is named by
        /// substituting the registering number into GeoRefLevelStrings.Matricula_xxxxx. Existing
        /// levels are left as they are.
        /// </summary>
        public void CreateGeoreferenceLevels()
        {
            // These are raw color, line and weight indexes passed to CreateGeoReferenceLevel.
            int icolor_white = 0;
            int icolor_yellow = 7;

            int icolor_red = 6;
            int icolor_green = 3;
            int icolor_blue = 1;
            int icolor_orange = 2;

            int line_code = 0;
            int line_coarse = 1;
            int line_medium = 2;
            int line_thick = 4;

            int pen_0 = 0;
            int pen_1 = 1;
            int pen_2 = 2;


            // desenho
            CreateGeoReferenceLevel(GeoRefLevelStrings.Confrontantes, "", icolor_white, line_thick, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Cursos_dagua, "", icolor_yellow, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Estradas_nao_pavimentadas, "", icolor_red, line_code, pen_1);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Estradas_pavimentadas, "", icolor_green, line_code, pen_2);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Faixa_de_dominio, "", icolor_green, line_coarse, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Grid, "", icolor_white, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Informacoes_cartograficas, "", icolor_white, line_code, pen_1);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Layout, "", icolor_white, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Legenda, "", icolor_white, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Logotipos, "", icolor_white, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Mapa_de_localizacao, "", icolor_white, line_code, pen_0);

            string strItem;
            // The placeholder "xxxxx" is replaced with Parcel.RegisteringNumber.
            // DeleteGeoreferenceLevels rebuilds the same name, so it finds this level only while
            // the number is unchanged.
            strItem = GeoRefLevelStrings.Matricula_xxxxx;
            strItem = strItem.Replace("xxxxx", Parcel.RegisteringNumber);
            CreateGeoReferenceLevel(strItem, "", icolor_blue, line_code, pen_0);

            CreateGeoReferenceLevel(GeoRefLevelStrings.Perimetro, "", icolor_white, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Reserva_legal, "", icolor_orange, line_code, pen_0);
            CreateGeoReferenceLevel(GeoRefLevelStrings.Vertices_tipo_m, "", icolor_white, line_code, pen_0); //M de medição
            CreateGeoReferenceLevel(GeoRefLevelStrings.Vertices_tipo_o, "", icolor_white, line_code, pen_0); //O de geodesic
            CreateGeoReferenceLevel(GeoRefLevelStrings.Vertices_tipo_p, "", icolor_white, line_code, pen_0); //P de planimetrico
            CreateGeoReferenceLevel(GeoRefLevelStrings.Vertices_tipo_v, "", icolor_white, line_code, pen_0); //V de vertice
        }

        /// <summary>
        /// Callers pass the line_* values as pattern and the pen_* values as lineWeight.
        /// Description, color and weight are set only when the level is created here. The result is
        /// true on every path.
        /// </summary>
        private bool CreateGeoReferenceLevel(string name, string description, int mstnColor, int pattern, int lineWeight)
        {
            Level level = LevelHelper.GetLevel(this.comApp.ActiveDesignFile, name);

            if (level == null) {
                level = LevelHelper.CreateLevel(this.comApp.ActiveDesignFile, name);
                level.Description = description;
                level.ElementColor = mstnColor;

                level.ElementLineWeight = lineWeight;
            }

            return true;
        }


        /// <summary>
        /// Deletes the same level names that CreateGeoreferenceLevels creates, including the one
        /// built from the current registering number.
        /// </summary>
        public void DeleteGeoreferenceLevels()
        {
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Confrontantes);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Cursos_dagua);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Estradas_nao_pavimentadas);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Estradas_pavimentadas);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Faixa_de_dominio);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Grid);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Informacoes_cartograficas);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Layout);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Legenda);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Logotipos);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Mapa_de_localizacao);

            string strItem;
            strItem = GeoRefLevelStrings.Matricula_xxxxx;
            strItem = strItem.Replace("xxxxx", Parcel.RegisteringNumber);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, strItem);

            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Perimetro);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Reserva_legal);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Vertices_tipo_m);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Vertices_tipo_o);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Vertices_tipo_p);
            LevelHelper.DeleteLevel(comApp.ActiveDesignFile, GeoRefLevelStrings.Vertices_tipo_v);
        }


        #region DrawTableAzimuthDistance

        /// <summary>
        /// Places a point 100 units to the right of the traverse at its lowest Y. Points spanning X
        /// 10 to 50 and Y 5 to 30 give (150, 5).
        /// </summary>
        private Point3d GetInsertionPoint()
        {
            double maxX = double.MinValue;
            double minY = double.MaxValue;

            foreach (CPTopographicPoint pt in this.Parcel.TraversePoints) {
                maxX = Math.Max(maxX, pt.Point.X);
                minY = Math.Min(minY, pt.Point.Y);
            }

            return this.comApp.Point3dFromXYZ(maxX + 100, minY, 0);
        }

        /// <summary>
        /// Draws the side table as a single cell at point. It measures the title, header and data
        /// texts to size six columns, fills a DataSet for CPTable, builds the grid, adds three
        /// header bands of lines and texts, and adds the cell to the active model.
        /// </summary>
        public void DrawTableAzimuthDistance(Point3d point)
        {
            int GrefPreC = this.GeoRefUTMCoordPrecision;
            int GrefPreA = this.GeoRefAziAnglePrecision;
            int GrefPreD = this.GeoRefLinearPrecision;

            int LinesPerTable = 20;
            this.Model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(DrawingDoc.Name);

            // Fill in column headers, widths, alignment and data format
            List<List<string>> rowsData = this.GetTableRowData();

            // There is one data row per side from GetTableRowData. An empty list, as when the
            // datum is not found, still produces the headers.
            int TotalLines = rowsData.Count;

            string strSpaceA = "  ";        // espaços para Alignment 'Center' 
            string strSpaceB = "          ";

            string strTableTitle = strSpaceA + ManagersStrings.TableTitle + strSpaceA;

            string colstr0 = strSpaceA + ManagersStrings.Sides + strSpaceA;
            string colstr1 = strSpaceA + ManagersStrings.Vertices + strSpaceA;
            string colstr2 = ManagersStrings.AzimuthGeodetic;
            string colstr3 = ManagersStrings.DistanceLocal;
            string colstr4 = strSpaceA + ManagersStrings.CoordinatesLocal + strSpaceA;
            string colstr5 = strSpaceA + ManagersStrings.Emeters + strSpaceA;
            string colstr6 = strSpaceA + ManagersStrings.Nmeters + strSpaceA;
            string strLinearUnit = strSpaceB + ManagersStrings.LinearUnit + ' ';

            // get text style defined in Drawinon Settings
            CPStyleTableStyle tableStyle = (CPStyleTableStyle)this.DrawingDoc.Settings.DrawingSettings.StyleCollection.
                GetStyle(StyleType.TableStyle, GeoRefSettings.TableScaleStyleName);

            // Font, size and color come from the label text style named by the table style.
            // Measuring and all header texts share it.
            TextStyle tableTextStyle = TextStyleHelper.
                GetTextStyle(this.comApp.ActiveDesignFile, tableStyle.LabelTextStyleName);

            string szFontName = tableTextStyle.Font.Name;
            double heigth = tableTextStyle.Height;
            double width = tableTextStyle.Width;
            int tablecolor = tableTextStyle.Color;

            double dMaxWidth = 0.0;
            double dTextCenterToBaseline = 0.0, dTextTopToBaseLine = 0.0;
            double dLngColumnWidth;

            List<double> lstColumnLenght = new List<double>();
            Point3d pt3d = this.comApp.Point3dFromXYZ(0, 0, 0);
            GetTextDimensions(strTableTitle, MsdFontType.msdFontTypeWindowsTrueType, szFontName,
                null, tablecolor, heigth, width, pt3d, 0.0,
                MsdTextJustification.msdTextJustificationLeftBottom,
                out dMaxWidth, out dTextCenterToBaseline);

            // dMaxWidth is the measured title width. dTextCenterToBaseline, from the same call,
            // later sets the heights of the header bands.
            double dTextWidth = 0.0;
            this.GetTextDimensions(colstr1, MsdFontType.msdFontTypeWindowsTrueType,
                szFontName, null, tablecolor, heigth, width, pt3d, 0.0, MsdTextJustification.msdTextJustificationLeftBottom, out dTextWidth, out dTextTopToBaseLine);

            // The Vertices header width seeds both the start and end vertex columns. Azimuth,
            // distance, E and N follow, giving six widths for six data columns. CoordinatesLocal
            // spans two columns and is not measured.
            lstColumnLenght.Add(dTextWidth);
            lstColumnLenght.Add(dTextWidth);

            this.GetTextDimensions(colstr2, MsdFontType.msdFontTypeWindowsTrueType, szFontName,
                        null, tablecolor, heigth, width, pt3d, 0.0, MsdTextJustification.msdTextJustificationLeftBottom, out dTextWidth, out dTextTopToBaseLine);

            lstColumnLenght.Add(dTextWidth);
            this.GetTextDimensions(colstr3, MsdFontType.msdFontTypeWindowsTrueType, szFontName,
                                   null, tablecolor, heigth, width, pt3d, 0.0, MsdTextJustification.msdTextJustificationLeftBottom, out dTextWidth, out dTextTopToBaseLine);

            lstColumnLenght.Add(dTextWidth);


            this.GetTextDimensions(colstr5, MsdFontType.msdFontTypeWindowsTrueType, szFontName,
                                    null, tablecolor, heigth, width, pt3d, 0.0, MsdTextJustification.msdTextJustificationLeftBottom, out dTextWidth, out dTextTopToBaseLine);
            lstColumnLenght.Add(dTextWidth);

            this.GetTextDimensions(colstr6, MsdFontType.msdFontTypeWindowsTrueType, szFontName,
                                null, tablecolor, heigth, width, pt3d, 0.0, MsdTextJustification.msdTextJustificationLeftBottom, out dTextWidth, out dTextTopToBaseLine);
            lstColumnLenght.Add(dTextWidth);

            int ColumnsWidth = lstColumnLenght.Count;

            double dLine = 0.0;

            // Each column widens to its longest data text. row[i] uses the same six positions as
            // lstColumnLenght.
            foreach (List<string> row in rowsData) {
                for (int i = 0; i < row.Count; i++) {
                    string colstr = row[i];
                    this.GetTextDimensions(colstr, MsdFontType.msdFontTypeWindowsTrueType, szFontName,
                        null, tablecolor, heigth, width, pt3d, 0.0, MsdTextJustification.msdTextJustificationLeftBottom, out dTextWidth, out dLine);
                    if (dTextWidth > lstColumnLenght[i])
                        lstColumnLenght[i] = dTextWidth;
                }
            }

            double dTotalWidth = lstColumnLenght.Sum();
            double dAux;
            // The difference is spread evenly. Columns totalling 60 against a title 40 wide each
            // gain (60 - 40) / 6 ≈ 3.33.
            if (dTotalWidth > dMaxWidth) {
                dAux = (dTotalWidth - dMaxWidth) / lstColumnLenght.Count;
                for (int i = 0; i < lstColumnLenght.Count; i++) {
                    lstColumnLenght[i] += dAux;
                }
            }

            dLngColumnWidth = 0.5;

            // Number of 20-row tables the rows would fill, rounded up. 45 rows give 2 full tables
            // with a remainder of 5, so 3.
            int nTables, iR = TotalLines % LinesPerTable;
            nTables = TotalLines / LinesPerTable;
            if (iR > 0)
                nTables++;

            CPPoint3D ptOrig = new CPPoint3D(point.X, point.Y, point.Z);

            // create DataTable
            using (DataSet ds = new DataSet()) {

                // MainTable holds the cell strings. ParametersTable holds one row per column with
                // the alignment, width, type, precision and angle unit that CPTable reads.
                DataTable dt = new DataTable("MainTable");
                DataTable dtParameters = new DataTable("ParametersTable");

                dtParameters.Columns.Add("ColumnAlignment");
                dtParameters.Columns.Add("ColumnWidth");
                dtParameters.Columns.Add("ColumnType");
                dtParameters.Columns.Add("ColumnPrecision");
                dtParameters.Columns.Add("ColumnAngleUnit");

                ds.Tables.Add(dt);
                ds.Tables.Add(dtParameters);

                // Create columns
                for (int icolumn = 0; icolumn < ColumnsWidth; icolumn++) {
                    // Columns and parameter rows are created in step, so parameter row n describes
                    // column n.
                    ds.Tables["MainTable"].Columns.Add();
                    ds.Tables["ParametersTable"].Rows.Add();
                }

                // Create rows
                for (int irow = 0; irow < TotalLines; irow++) {
                    ds.Tables["MainTable"].Rows.Add();
                }

                string[] s = new string[] { ManagersStrings.StartPoint, ManagersStrings.EndPoint,
                    ManagersStrings.Azimuth, ManagersStrings.Distance, ManagersStrings.Easting, ManagersStrings.Northing };

                int[] nHorAlig = new int[] { 1, 1, 3, 3, 3, 3 }; // align Right
                int[] nDataType = new int[] { 0, 0, 2, 1, 1, 1 }; // string=0, numeric=1, azimuth=2
                int[] nPrecis = new int[6] { 0, 0, GrefPreA, GrefPreD, GrefPreC, GrefPreC }; // NumericPrecisionDecimals

                //ColumnsWidth É O NUMERO DE COLUNAS.
                int icolcnt = 0;
                foreach (DataColumn c in ds.Tables["MainTable"].Columns) {
                    // Widths are stored divided by CurrentScale and multiplied by 1000, and the
                    // grid code below reverses this. A width of 2.5 at scale 500 is stored as 5
                    // and read back as 2.5.
                    double dColWidth = lstColumnLenght[icolcnt] / CurrentScale * 1000.0;
                    string strValue = s[icolcnt];
                    int nAl = nHorAlig[icolcnt];
                    int nDt = nDataType[icolcnt];
                    int iPrec = nPrecis[icolcnt];
                    int iAngUnit = 0;

                    ds.Tables["ParametersTable"].Rows[icolcnt]["ColumnWidth"] = dColWidth;
                    ds.Tables["MainTable"].Columns[icolcnt].ColumnName = strValue;

                    ds.Tables["ParametersTable"].Rows[icolcnt]["ColumnAlignment"] = nAl;
                    ds.Tables["ParametersTable"].Rows[icolcnt]["ColumnType"] = nDt;
                    ds.Tables["ParametersTable"].Rows[icolcnt]["ColumnPrecision"] = iPrec;
                    ds.Tables["ParametersTable"].Rows[icolcnt]["ColumnAngleUnit"] = iAngUnit;

                    // Fills this column in every row from the same position of each row list, so
                    // every row must have six entries.
                    for (int irow = 0; irow < ds.Tables["MainTable"].Rows.Count; irow++) {
                        DataRow row = ds.Tables["MainTable"].Rows[irow];
                        List<string> lstData = rowsData[irow];
                        string strData = lstData[icolcnt];

                        row[icolcnt] = strData;
                    }
                    icolcnt++;

                }

                CPTable cpTable = new CPTable(ds, ptOrig);
                cpTable.NumColumns = ds.Tables["MainTable"].Columns.Count;
                cpTable.NumRows = ds.Tables["MainTable"].Rows.Count;

                CPTGTable tgTable = new CPTGTable(this.DrawingDoc, cpTable, true, false, 0.001, 0.001, 0.001, 0.001,
                    tableStyle.Name, tableStyle.LineElementTemplate, tableStyle.LabelTextStyleName);

                Point3d ptOrigAux = this.comApp.Point3dFromXYZ(cpTable.PtOrigin.X, cpTable.PtOrigin.Y, cpTable.PtOrigin.Z);

                // CreateGrid returns the grid elements. The header lines and texts below are
                // appended to the same list so that all of them end up in one cell.
                List<Element> itemList = tgTable.CreateGrid();

                // Build column positions (vertical lines)
                double dTotal = 0.0;
                // dw holds the seven column boundaries. dw[0] is the table origin and each further
                // entry adds one column width, so widths 10, 10 and 20 give boundaries 0, 10, 20
                // and 40.
                double[] dw = new double[7];
                int icol = 0, iL = 0;
                dw[0] = tgTable.PtOrigin.X;
                foreach (DataColumn c in ds.Tables["MainTable"].Columns) {
                    double dcw = double.Parse(ds.Tables["ParametersTable"].Rows[iL]["ColumnWidth"].ToString());
                    dcw = (double)CurrentScale * (dcw / 1000.0);
                    dTotal += dcw;
                    icol++;
                    iL++;

                    dw[icol] = tgTable.PtOrigin.X + dTotal;
                }

                // Header bands stack upward from the grid top. With dTextCenterToBaseline 3,
                // textRowWidth is 1 and each band is 5 high. A top of 100 gives bands ending at
                // 105, 110 and 115.
                double textRowWidth = dTextCenterToBaseline / 3.0;
                double ytop_1 = dTextCenterToBaseline + 2.0 * textRowWidth;
                double ytop_2 = tgTable.TopY;
                double ytop_3 = ytop_2 + ytop_1;
                double ytop_4 = ytop_3 + ytop_1;
                double ytop_5 = ytop_4 + ytop_1;
                double ztop_1 = ptOrig.Z;

                // The title is centered over all columns in the top band. Sides spans the two
                // vertex columns and the coordinates header spans E and N. The bottom band holds
                // the per-column labels.
                Point3d cellCenter1 = comApp.Point3dFromXYZ((dw[0] + dw[6]) / 2, ytop_4 + textRowWidth, ztop_1);
                Point3d cellCenter2 = comApp.Point3dFromXYZ((dw[0] + dw[2]) / 2, ytop_3 + textRowWidth, ztop_1);
                Point3d cellCenter3 = comApp.Point3dFromXYZ((dw[2] + dw[3]) / 2, ytop_3, ztop_1);
                Point3d cellCenter4 = comApp.Point3dFromXYZ((dw[3] + dw[4]) / 2, ytop_3, ztop_1);
                Point3d cellCenter5 = comApp.Point3dFromXYZ((dw[3] + dw[4]) / 2, ytop_2 + textRowWidth, ztop_1); // azimuth e distancia
                Point3d cellCenter6 = comApp.Point3dFromXYZ((dw[4] + dw[6]) / 2, ytop_3 + textRowWidth, ztop_1);
                Point3d cellCenter7 = comApp.Point3dFromXYZ((dw[0] + dw[1]) / 2, ytop_2 + textRowWidth, ztop_1); // code
                Point3d cellCenter8 = comApp.Point3dFromXYZ((dw[1] + dw[2]) / 2, ytop_2 + textRowWidth, ztop_1); // name                    
                Point3d cellCenter9 = comApp.Point3dFromXYZ((dw[4] + dw[5]) / 2, ytop_2 + textRowWidth, ztop_1);
                Point3d cellCenter10 = comApp.Point3dFromXYZ((dw[5] + dw[6]) / 2, ytop_2 + textRowWidth, ztop_1);


                // Create container rectangle for the table
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[0], ytop_5, ztop_1), comApp.Point3dFromXYZ(dw[6], ytop_5, ztop_1));
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[0], ytop_5, ztop_1), comApp.Point3dFromXYZ(dw[6], ytop_5, ztop_1)); //horizontal outer line
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[0], ytop_4, ztop_1), comApp.Point3dFromXYZ(dw[6], ytop_4, ztop_1));//horizontal line middle row
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[0], ytop_3, ztop_1), comApp.Point3dFromXYZ(dw[2], ytop_3, ztop_1)); //horizontal left collumns
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[4], ytop_3, ztop_1), comApp.Point3dFromXYZ(dw[6], ytop_3, ztop_1)); //horizontal right collumns
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[0], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[0], ytop_5, ztop_1)); //vertical line left
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[1], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[1], ytop_3, ztop_1)); //vertical line Code
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[2], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[2], ytop_4, ztop_1)); //vertical line name
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[3], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[3], ytop_4, ztop_1)); //vertical line azimuth
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[4], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[4], ytop_4, ztop_1)); //vertical line distance
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[5], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[5], ytop_3, ztop_1)); //vertical line easting
                this.CreateTableLine(ref itemList, comApp.Point3dFromXYZ(dw[6], ytop_2, ztop_1), comApp.Point3dFromXYZ(dw[6], ytop_5, ztop_1)); //vertical line Northing

                // Create text elements for the table
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter1, ManagersStrings.TableTitle);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter2, ManagersStrings.Sides);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter3, ManagersStrings.AzimuthGeodetic);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter4, ManagersStrings.DistanceLocal);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter5, ManagersStrings.LinearUnit);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter6, ManagersStrings.CoordinatesLocal);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter7, ManagersStrings.Vertices);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter8, ManagersStrings.Vertices);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter9, ManagersStrings.Emeters);
                this.CreateTableText(tableTextStyle, ref itemList, cellCenter10, ManagersStrings.Nmeters);

                // Create the cell element that contains all the earlier generated elements
                Element[] tableItems = itemList.ToArray();
                // All grid, line and text elements become one named cell at the table origin. It
                // is added to the active model and then given the configured element template and
                // text style.
                CellElement tableElement =
                    this.comApp.CreateCellElement1("Table_Element",
                                               ref tableItems,
                                               ref ptOrigAux, false);

                comApp.ActiveModelReference.AddElement(tableElement);
                ITGModel newModel = TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
                SetElementTemplateAndTextStyle(tableElement.ID, newModel, GeoRefSettings.OrientationElementTemplateName, GeoRefSettings.OrientationTextStyleName);
            }
        }


        private void CreateTableLine(ref List<Element> tableElements, Point3d p1, Point3d p2)
        {
            LineElement newElement = this.CreateLineElement(null, p1, p2);
            tableElements.Add(newElement);
        }

        private void CreateTableText(TextStyle tableTextStyle, ref List<Element> tableElements, Point3d txtPos, string text)
        {
            // Center-bottom justification centers the text horizontally on txtPos with its
            // baseline there.
            TextElement newElement = this.CreateTextElementWithTextStyle(text, tableTextStyle, txtPos, 0.0,
                MsdTextJustification.msdTextJustificationCenterBottom, null);
            tableElements.Add(newElement);
        }

        /// <summary>
        /// Generates the rows of the table that will be displayed on the model.
        /// </summary>
        /// <returns>For each side: start vertex, end vertex, azimuth, distance, easting and northing</returns>
        private List<List<string>> GetTableRowData()
        {
            // Returns an empty list when no datum named Parcel.DatumName exists.
            CPDatum datum = this.GetReferenceDatum();
            CPDatumClass datumClass = this.GetDatumClass(datum);
            List<List<string>> lstVertexArray = new List<List<string>>();

            if (datumClass == null) {
                return lstVertexArray;
            }

            System.Globalization.NumberFormatInfo f = new System.Globalization.NumberFormatInfo();
            f.NumberDecimalSeparator = ".";

            // Each side runs from one topographic vertex to the next. Topographic and geodetic
            // lists are read at the same index as TraversePoints, so they must be at least as
            // long.
            CPTopographicPoint topoVertexStart = Parcel.TraverseTopogPoints[0];
            double startLat = (double)Parcel.TraverseGeodeticPoints[0].X;
            double startLongi = (double)Parcel.TraverseGeodeticPoints[0].Y;

            int GrefPreC = this.GeoRefUTMCoordPrecision;
            int GrefPreA = this.GeoRefAziAnglePrecision;
            int GrefPreD = this.GeoRefLinearPrecision;

            // The azimuth uses the angle precision through CPAzimuth formatting. Distances and
            // coordinates use zero-padded custom formats, so 2 decimals give "{0:0.00}".
            string strAngFormat = "D" + GrefPreA;
            string strLinFormat = "{0:0." + new string('0', GrefPreD) + "}";
            string strCoordFormat = "{0:0." + new string('0', GrefPreC) + "}";

            for (int i = 1; i < this.Parcel.TraversePoints.Count; i++) {
                CPTopographicPoint topoVertexEnd = this.Parcel.TraverseTopogPoints[i];

                double endLat = (double)Parcel.TraverseGeodeticPoints[i].X;
                double endLongi = (double)Parcel.TraverseGeodeticPoints[i].Y;

                // Distance is planar in local topographic coordinates, so (0,0) to (30,40) gives
                // 50.
                double hormDist = CPMath.Hypot((double)(topoVertexEnd.X - topoVertexStart.X), (double)(topoVertexEnd.Y - topoVertexStart.Y));

                double a12 = 0, azi1 = 0, azi2 = 0, s12 = 0;
                // azi2 is the value printed. Azimuth and distance are computed toward the current
                // point even when it is an arc center. The skip below changes only which point the
                // row names and ends at.
                datumClass.CalculateEllipsoidalAziDist(startLat, startLongi, endLat, endLongi, ref a12, ref azi1, ref azi2, false);

                if (topoVertexEnd.Point.GeometricType == GeometricType.CenterPointCW ||
                    topoVertexEnd.Point.GeometricType == GeometricType.CenterPointCCW) { //Caso encontre um arco->
                    // An arc center is stepped over, so the row ends at the arc's end point and
                    // the next side starts there.
                    i++;
                    topoVertexEnd = this.Parcel.TraverseTopogPoints[i];
                }

                List<string> cArray = new List<string>();
                cArray.Add(topoVertexStart.Name);
                cArray.Add(topoVertexEnd.Name);
                String szVertex = "";

                if (GeoRefAziPrecisionType == AziPrecisionType.Degree) {
                    szVertex = new CPAzimuth(azi2 * Math.PI / 180).ToString(strAngFormat);
                }
                else {
                    szVertex = GetFormattedAzimuth(new CPAzimuth(azi2 * Math.PI / 180));
                }

                // Forces '.' as the decimal separator in the azimuth text, whatever the formatter
                // produced.
                szVertex = szVertex.Replace(',', '.');
                cArray.Add(szVertex);
                szVertex = String.Format(f, strLinFormat, (hormDist));
                cArray.Add(szVertex);
                // The E and N columns print the end vertex's point coordinates with the UTM
                // precision.
                szVertex = String.Format(f, strCoordFormat, (topoVertexEnd.Point.X));
                cArray.Add(szVertex);
                szVertex = String.Format(f, strCoordFormat, (topoVertexEnd.Point.Y));
                cArray.Add(szVertex);

                lstVertexArray.Add(cArray);

                // Advances the start to the point just used as the end, which after an arc is the
                // arc end.
                topoVertexStart = this.Parcel.TraverseTopogPoints[i];

                startLat = endLat;
                startLongi = endLongi;
            }

            // Clears the meridian and hemisphere that GetDatumClass set.
            if (datumClass != null) {
                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();
            }

            return lstVertexArray;
        }
        #endregion

        #region Descriptive

        /// <summary>
        /// Creates a descriptive metes and bounds file based. 
        /// </summary>
        public void CreateMetesAndBounds()
        {
            // Stops and shows the validation messages when the parcel data is incomplete.
            StringBuilder strMensagensErro = this.Parcel.ValidateParcelFillData();

            if (strMensagensErro.Length > 0) {
                CPUserMessage.Show(strMensagensErro.ToString(), MessageType.Error);
                return;
            }

            if (this.MBType == MetesAndBoundsModelType.AttachmentII) {
                if (!File.Exists(this.Model2TemplatePath)) {
                    CPUserMessage.Show(ManagersStrings.TemplateFileNotFound, MessageType.Error);
                    return;
                }

                StreamReader sr = null;
                String strContent = "";
                // Only non-empty lines are kept, and they are concatenated without line breaks, so
                // the expander sees the template as one string.
                using (sr = new System.IO.StreamReader(this.Model2TemplatePath, Encoding.Default)) {
                    string line = "";
                    while ((line = sr.ReadLine()) != null) {
                        if (line.Length > 0)
                            strContent += line;
                    }
                }

                this.CreateMB(strContent);
            }
            else {
                this.CreateTable();
            }
        }

        private void CreateMB(string strTemplate)
        {
            // Output goes to the Memoriais subfolder of the parcel folder. That folder must
            // already exist, since this path does not create it.
            String strPath = Path.Combine(this.Parcel.FolderRoot, LandLotStrings.Memoriais);

            if (Directory.Exists(strPath)) {
                string strFile = strPath + "\\" + this.Parcel.Name + ".rtf";

                // Criacao do texto para o Dialog de edição
                string strDescrProv = this.CreateMetesAndBounds(strTemplate);

                // The expanded text is shown for editing first. Only OK writes the edited RTF,
                // overwriting any file of the same name, and a write failure returns without a
                // message.
                DlgRichText dialog = new DlgRichText(strFile, strDescrProv);

                if (dialog.ShowDialog() == DialogResult.OK) {
                    try {
                        using (StreamWriter sw = new StreamWriter(strFile, false, Encoding.Default)) {
                            sw.Write(dialog.RtfText);
                        }
                    }
                    catch {
                        return;
                    }

                    CPUserMessage.Show(ManagersStrings.MBSavedAt + strFile, MessageType.Error);
                    return;
                }
            }
            else {
                CPUserMessage.Show(ManagersStrings.FolderStructNotCreated, MessageType.Error);
            }
        }

        /// <summary>
        /// Creates a descriptive table.
        /// </summary>
        /// <returns></returns>
        public string CreateTable()
        {
            return "";
        }

        /// <summary>
        /// Generates an string with the description of metes and bounds of a convencional legal rual property.
        /// </summary>
        /// <param name="strTemplate"></param>
        /// <returns></returns>
        public string CreateMetesAndBounds(string strTemplate)
        {
            //save the current UI Culture in order to set it to pt-BR
            CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
            // The UI culture is switched to pt-BR only for the expansion, so localized resources
            // read during it come out in that language. The previous culture is restored
            // afterwards.
            CultureInfo newCulture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentUICulture = newCulture;

            string strContent = this.ExpandeTranslateTraverseDescription(strTemplate);

            //restores the current UICulture
            Thread.CurrentThread.CurrentUICulture = currentCulture;

            return strContent;
        }

        /// <summary>
        /// The template is split at "&amp;:" and "&amp;;". The text before is filled with parcel
        /// variables, the block between is repeated once per boundary with boundary variables, and
        /// the text after is filled with parcel variables. Returns "" when the datum or either
        /// marker is missing.
        /// </summary>
        private string ExpandeTranslateTraverseDescription(string strContent)
        {
            int idxFim = -1;
            String strTemp = "";

            CPDatum datum = this.GetReferenceDatum();
            CPDatumClass datumClass = this.GetDatumClass(datum);
            if (datumClass != null) {
                int idIni = strContent.IndexOf("&:");
                if (idIni != -1) {
                    idxFim = strContent.IndexOf("&;", idIni + 1);

                    if (idxFim != -1) {
                        string strIni = strContent.Substring(0, idIni);
                        string TempIni = this.TranslateParcelVariables(strIni);

                        // iTam is the length after "&;". With length 100, "&:" at 10 and "&;" at
                        // 50, the prefix is characters 0 to 9, the block starts at 12 with length
                        // 38, and the suffix is the last 48 characters.
                        int iTam = strContent.Length - idxFim - 2;
                        string strFim = strContent.Substring(strContent.Length - iTam, iTam);
                        string TempFim = this.TranslateParcelVariables(strFim);

                        string strMeio = strContent.Substring(idIni + 2, idxFim - idIni - 2);

                        // segunda busca: '&' nas partes repetitivas(confrontantes)
                        string TempMeio = "";
                        // Each boundary gets its own copy of the block, in Parcel.Boundaries
                        // order, and the copies are concatenated.
                        for (int i = 0; i < this.Parcel.Boundaries.Count; i++) {
                            string strMeioAux = this.TranslateBoundVariables(strMeio, this.Parcel.Boundaries[i], datumClass, true);
                            TempMeio += strMeioAux;
                        }

                        strTemp = TempIni + TempMeio + TempFim;
                    }
                }

                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();
            }

            return strTemp;
        }

        /// <summary>
        /// Replaces each &amp;-delimited token, such as "&amp;NAME&amp;", with its parcel value.
        /// The search restarts at the same index because the value now sits where the token was. An
        /// '&amp;' followed by a space, or one with spaces on both sides, is not treated as a
        /// delimiter.
        /// </summary>
        private string TranslateParcelVariables(string strText)
        {
            for (int idBusca = strText.IndexOf('&'); idBusca != -1; idBusca = strText.IndexOf('&', idBusca)) {
                // não processa &' '. Necessário quando há repetição de '&' numa mesma linha
                if (idBusca != -1 && strText[idBusca + 1] == ' ')
                    idBusca = strText.IndexOf('&', idBusca + 1);

                // The closing '&' is the next '&' after the opening one. The token therefore
                // includes both delimiters, as the GeoRefVariablesStrings values are matched.
                int idxLim = strText.IndexOf('&', idBusca + 1);
                // não processa ' '&' '. Necessários caso esteja antes ou depois da variável
                if (idxLim != -1 && (strText[idxLim - 1] == ' ') && (strText[idxLim + 1] == ' '))
                    idxLim = strText.IndexOf('&', idxLim + 1);

                if ((idBusca == -1) || (idxLim == -1))
                    break;

                string strBusca = strText.Substring(idBusca, idxLim - idBusca + 1);

                // A sigla '&' com espaço em branco não é uma variável
                string strValor = this.GetParcelVariableValue(strBusca);
                // Replace swaps every occurrence of the token at once, so a variable used twice is
                // filled in a single pass.
                strText = strText.Replace(strBusca, strValor);
            }

            return strText;
        }

        /// <summary>
        /// Same token scan as TranslateParcelVariables, but values come from one boundary. Scanning
        /// resumes just past the inserted value, so an '&amp;' inside a value is never read as a
        /// token.
        /// </summary>
        private string TranslateBoundVariables(string strText, CPBoundary boundInfo,
                    CPDatumClass datumClass = null, bool bReticence = true)
        {
            int idBusca = strText.IndexOf('&');
            while (idBusca != -1) {
                // não processa &'espaço em branco'. Necessários quando há mais de um '&' numa linha
                if (idBusca != -1 && strText[idBusca + 1] == ' ')
                    idBusca = strText.IndexOf('&', idBusca + 1);

                int idxLim = strText.IndexOf('&', idBusca + 1);
                // não processa 'espaço em branco'&'espaço em branco'. Necessários caso esteja antes ou depois da variável
                if (idxLim != -1 && (strText[idxLim - 1] == ' ') && (strText[idxLim + 1] == ' '))
                    idxLim = strText.IndexOf('&', idxLim + 1);

                if ((idBusca == -1) || (idxLim == -1))
                    break;

                string strBusca = strText.Substring(idBusca, idxLim - idBusca + 1);

                // A sigla '&' com espaço em branco não é uma variável
                string strValor = this.GetBoundsVariableValue(strBusca, boundInfo, datumClass);

                // With bReticence false, the "......." placeholder becomes seven spaces, as the
                // cartographic sheet requests.
                if (!bReticence && strValor == ".......")
                    strValor = "       ";

                strText = strText.Replace(strBusca, strValor);
                // Shifts the end index by the change in length. In "A&V&B", with "&V&" replaced by
                // "P-12", idxLim moves from 3 to 4, the last character of "P-12", and the search
                // resumes at 5.
                int iTamExp = strValor.Length - strBusca.Length;
                idxLim += iTamExp;
                idBusca = strText.IndexOf('&', idxLim + 1);
            }

            return strText;
        }

        /// <summary>
        /// Matches the whole token, delimiters included and ignoring case, against
        /// GeoRefVariablesStrings. Unknown tokens and empty values both come back as ".......".
        /// </summary>
        private string GetParcelVariableValue(string variable)
        {
            string strValue = "";

            if (string.Equals(variable, GeoRefVariablesStrings.varParcelName, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Name.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varOwner, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Owner.Name.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varDistrict, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.SiteLocation.District.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varCircumscription, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.SiteLocation.Circumscription.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varRegisteringNumber, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.RegisteringNumber.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varAreaM2, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrLocalAreaM2.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varAreaHa, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrLocalAreaHA.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varMunicipality, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.SiteLocation.Municipality.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varState, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.SiteLocation.State.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varSNCRCode, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.SNCRCode.Trim();

            // This second chain of tests runs even after a match above, and a match here would
            // overwrite strValue.
            if (string.Equals(variable, GeoRefVariablesStrings.varCertifierCode, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Certifier.Code.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varPerimeter, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrLocalPerimeter.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varTecnicalResponsible, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Certifier.Techinician.Name.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varProfession, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Certifier.Techinician.Profession.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varCrea, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Certifier.Techinician.CREA.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varArt, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.Certifier.Techinician.ART.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varDatum, StringComparison.OrdinalIgnoreCase))
                strValue = this.Parcel.DatumName.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varCentralMeridian, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrCentralMeridian.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniVertex, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrFirstVertexName.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniNorth, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrFirstVertexNorth.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniEast, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrFirstVertexEast.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniNeighbor, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrFirstNeighborName.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varIniSNCR, StringComparison.OrdinalIgnoreCase))
                strValue = this.StrFirstSNCR.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varCPFCNPJ, StringComparison.OrdinalIgnoreCase)) {
                // CPF is preferred when it is non-blank. CNPJ is used only otherwise, and with
                // both blank the placeholder is used.
                if (this.Parcel.Owner.Cpf.Trim().Length != 0) {
                    strValue = this.Parcel.Owner.Cpf.Trim();
                }
                else if (this.Parcel.Owner.Cnpj.Trim().Length != 0) {
                    strValue = this.Parcel.Owner.Cnpj.Trim();
                }
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varMunicipalityFU, StringComparison.OrdinalIgnoreCase)) {
                // Gives the municipality, then " - ", then the federation unit for the state. An
                // empty municipality leaves the value empty, so it becomes the placeholder.
                strValue = this.Parcel.SiteLocation.Municipality.Trim();
                if (strValue.Length > 0) {
                    strValue += " - " + GetFederationUnit(this.Parcel.SiteLocation.State.Trim());
                }
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varLongDate, StringComparison.OrdinalIgnoreCase)) {
                // Builds "day de Month de year" from the current date, with the pt-BR month name
                // title-cased.
                DateTime d = DateTime.Now;
                CultureInfo cult_info = new CultureInfo("pt-BR");
                System.Globalization.DateTimeFormatInfo dtfi = cult_info.DateTimeFormat;
                string m = cult_info.TextInfo.ToTitleCase(dtfi.GetMonthName(d.Month));

                strValue = d.Day.ToString() + " de " + m + " de " + d.Year.ToString();
            }

            if (strValue.Length == 0)
                strValue = ".......";

            return strValue;
        }

        /// <summary>
        /// Resolves one token for a boundary. Azimuth and distance come from the traverse-matched
        /// geodetic and topographic coordinates, while coordinates and the K factor come from the
        /// boundary itself. "&amp;K&amp;" is returned unchanged so that the cartographic sheet can
        /// number the block. Unknown tokens and empty values become ".......".
        /// </summary>
        private string GetBoundsVariableValue(string variable, CPBoundary boundInfo,
            CPDatumClass datumClass = null)
        {
            string strValue = "";

            if (string.Equals(variable, GeoRefVariablesStrings.varInitialVertex, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.StartPoint.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varVertex, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.EndPoint.Trim();
            else if (string.Equals(variable, GeoRefVariablesStrings.varAzimuth, StringComparison.OrdinalIgnoreCase)) {

                // The boundary ends are matched to traverse points, and the azimuth is formatted
                // by the settings' azimuth precision type.
                CPAzimuth azimuth = this.GetEllipsoidalAzimuth(datumClass, boundInfo.Start, boundInfo.End);
                strValue = this.GetFormattedAzimuth(azimuth);
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varDistance, StringComparison.OrdinalIgnoreCase)) {
                double distance = this.GetTopographicalDistance(boundInfo.Start, boundInfo.End);
                strValue = this.GetFormattedDistance(distance);
            }
            else if (string.Equals(variable, GeoRefVariablesStrings.varType, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.GetBoundTypeString();
            else if (string.Equals(variable, GeoRefVariablesStrings.varNeighbor, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.Owner;
            else if (string.Equals(variable, GeoRefVariablesStrings.varNeighborCode, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.CodeSNCR;
            else if (string.Equals(variable, GeoRefVariablesStrings.varNorthing, StringComparison.OrdinalIgnoreCase))
                strValue = this.GetFormattedUTMCoord(boundInfo.GetEndCoordinate('N'));
            else if (string.Equals(variable, GeoRefVariablesStrings.varEasting, StringComparison.OrdinalIgnoreCase))
                strValue = this.GetFormattedUTMCoord(boundInfo.GetEndCoordinate('E'));
            else if (string.Equals(variable, GeoRefVariablesStrings.varK, StringComparison.OrdinalIgnoreCase))
                strValue = boundInfo.GetKFactor(datumClass, this.GeoRefScaleFactorPrecision);
            else if (string.Equals(variable, GeoRefVariablesStrings.varLatitude, StringComparison.OrdinalIgnoreCase))
                strValue = this.GetFormattedGeodeticCoord(boundInfo.GetGeodetic(datumClass, 'E'), 'E');
            else if (string.Equals(variable, GeoRefVariablesStrings.varLongitude, StringComparison.OrdinalIgnoreCase))
                strValue = this.GetFormattedGeodeticCoord(boundInfo.GetGeodetic(datumClass, 'N'), 'N');
            else if (variable == "&K&")
                strValue = "&K&";
            else if (variable == "&L&")
                strValue = boundInfo.StartPoint.Trim();
            else if (variable == "&M&")
                strValue = this.GetFormattedGeodeticCoord1(boundInfo.GetGeodetic(datumClass, 'N'), 'N');
            else if (variable == "&O&")
                strValue = this.GetFormattedGeodeticCoord1(boundInfo.GetGeodetic(datumClass, 'E'), 'E');
            else if (variable == "&T&")
                strValue = boundInfo.CodeSNCR;
            else if (variable == "&W&")
                strValue = boundInfo.Owner;

            // The placeholder marks unfilled fields. TranslateBoundVariables can turn it into
            // blanks when bReticence is false.
            if (strValue.Length == 0)
                strValue = ".......";

            return strValue;
        }

        private void SaveToRtf(string strContent)
        {
            string strFile = "C:\\testeCartografico.rtf";
            using (StreamWriter sw = new StreamWriter(strFile, false, Encoding.Default)) {
                sw.Write(strContent);
            }
        }

        /// <summary>
        /// Creates a formated data sheet based on datum treatment and areas computational.
        /// </summary>
        public void CreateBoundsDataSheet()
        {
            // Returns silently when validation fails, whereas CreateMetesAndBounds shows the
            // messages.
            StringBuilder strMensagensErro = this.Parcel.ValidateParcelFillData();

            if (strMensagensErro.Length > 0) {
                return;
            }

            StreamReader sr = null;
            String strContent = "";

            if (!File.Exists(this.DataSheetTemplatePath)) {
                CPUserMessage.Show(LandLotStrings.DataSheetTemplateNotDefined, MessageType.Error);
                return;
            }

            // Non-empty template lines are concatenated without line breaks, as in
            // CreateMetesAndBounds.
            using (sr = new System.IO.StreamReader(this.DataSheetTemplatePath, Encoding.Default)) {
                String line;
                while ((line = sr.ReadLine()) != null) {
                    if (line.Length > 0)
                        strContent += line;
                }
            }

            this.CreateDataSheet(strContent);
        }

        private void CreateDataSheet(string strTemplate)
        {
            CPDatum datum = this.GetReferenceDatum();

            // The sheet goes to a calculation folder under the parcel folder built from two
            // LandLotStrings names. That folder must already exist.
            String strPath = Path.Combine(Parcel.FolderRoot, LandLotStrings.Relatorios_de_Calculo, LandLotStrings.Calculo_de_Area);

            if (Directory.Exists(strPath)) {
                string strFile = strPath + "\\" + this.Parcel.Name + ".rtf";



                // Criacao do texto para o Dialog de edição
                string strDescrProv = this.CreateBoundsDataSheet(strTemplate, datum);

                DlgRichText dialog = new DlgRichText(strFile, strDescrProv);

                if (dialog.ShowDialog() == DialogResult.OK) {
                    try {
                        using (StreamWriter sw = new StreamWriter(strFile, false, Encoding.Default)) {
                            sw.Write(dialog.RtfText);
                        }
                    }
                    catch {
                        return;
                    }

                    CPUserMessage.Show(ManagersStrings.MBSavedAt + strFile, MessageType.Error);
                    return;
                }
            }
            else {
                CPUserMessage.Show(ManagersStrings.FolderStructNotCreated, MessageType.Error);
            }
        }

        /// <summary>
        /// Reloads the datum file on every call and returns the first datum whose name equals
        /// Parcel.DatumName exactly, or null if there is none.
        /// </summary>
        private CPDatum GetReferenceDatum()
        {
            CPDatumCollection datumList =
                CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);

            foreach (CPDatum item in datumList) {
                if (item.Name == this.Parcel.DatumName) {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the description for bounds.
        /// </summary>
        /// <param name="strTemplate"></param>
        /// <param name="datum"></param>
        /// <returns></returns>
        public string CreateBoundsDataSheet(string strTemplate, CPDatum datum)
        {
            // Returns "" when the datum is null. Otherwise it expands under the pt-BR UI culture
            // and resets the datum class afterwards.
            CPDatumClass datumClass = this.GetDatumClass(datum);

            if (datumClass != null) {
                //save the current UI Culture in order to set it to pt-BR
                CultureInfo currentCulture = Thread.CurrentThread.CurrentUICulture;
                CultureInfo newCulture = new CultureInfo("pt-BR");
                Thread.CurrentThread.CurrentUICulture = newCulture;

                string strContent = ExpandeTranslateDataSheet(strTemplate, datumClass);

                //restores the current UICulture
                Thread.CurrentThread.CurrentUICulture = currentCulture;

                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();

                return strContent;

            }
            return "";
        }

        /// <summary>
        /// The repeated block sits between two '~' characters, and its copies are joined for every
        /// boundary. The suffix starts two characters after the second '~' and is cut through its
        /// first '}'. Returns "" when either '~' is missing.
        /// </summary>
        private string ExpandeTranslateDataSheet(string strContent, CPDatumClass datumClass)
        {
            int idxFim = -1;
            String strTemp = "";

            int idIni = strContent.IndexOf("~");
            if (idIni != -1) {
                idxFim = strContent.IndexOf("~", idIni + 1);

                if (idxFim != -1) {
                    string strIni = strContent.Substring(0, idIni);
                    string TempIni = this.TranslateParcelVariables(strIni);

                    int iTam = strContent.Length - idxFim - 2;
                    string strFim = strContent.Substring(strContent.Length - iTam, iTam);
                    int idx = strFim.IndexOf("}");

                    // Drops everything up to and including the suffix's first '}'. With no '}',
                    // IndexOf gives -1 and Remove(0, 0) leaves the suffix intact.
                    strFim = strFim.Remove(0, idx + 1);

                    string TempFim = this.TranslateParcelVariables(strFim);
                    string strMeio = strContent.Substring(idIni + 1, idxFim - idIni - 1);

                    // segunda busca: '&' nas partes repetitivas(confrontantes)
                    string TempMeio = "";
                    for (int i = 0; i < this.Parcel.Boundaries.Count; i++) {
                        string strMeioAux = this.TranslateBoundVariables(strMeio, this.Parcel.Boundaries[i], datumClass, true);
                        TempMeio += strMeioAux;
                    }

                    strTemp = TempIni + TempMeio + TempFim;
                }
            }

            return strTemp;
        }
        #endregion

        #region GetDatumClass_mineTest
        /// <summary>
        /// Creates a datum class with the parcel's meridian and hemisphere. The meridian sign
        /// follows the EW hemisphere, so 45 with West becomes -45° and 45 with East stays +45°.
        /// Returns null for a null datum, and callers reset the meridian and hemisphere when done.
        /// </summary>
        private TortaTix.Surveying.GeoDatum.CPDatumClass GetDatumClass(CPDatum datum)
        {
            CPDatumClass datumClass = null;
            if (datum != null) {
                datumClass = new CPDatumClass();
                datumClass.Datum = datum;

                double centralMeridian = 0;

                centralMeridian = (Parcel.EWHemisphere == EWHemisphere.West)
                    ? Math.Abs(this.Parcel.CentralMeridian) * (-1) : Math.Abs(this.Parcel.CentralMeridian);

                CPAngle angle = new CPAngle();
                angle.AcceptSign = true;
                angle.Radian = CPAngle.DegreeToRadian(centralMeridian);
                datumClass.SetMeridian(angle);
                datumClass.SetHemisphere(this.Parcel.NSHemisphere);
            }

            return datumClass;
        }

        #endregion //GetDatumClass_mineTest

        /// <summary>
        /// Create orientation frame Atlas/PLAT.
        /// </summary>
        /// <param name="oPtoOrgRet">Return base point</param>
        public void CreateOrientationFrame(Point3d oPtoOrgRet)
        {
            TextStyle textStyle = TextStyleHelper.GetTextStyle(this.comApp.ActiveDesignFile, GeoRefSettings.OrientationTextStyleName);

            StringBuilder strMensagensErro = new StringBuilder();
            // Georeferencing data is validated first, and any message stops the frame before
            // anything is drawn.
            Parcel.ValidateGeoReferencingData(ref strMensagensErro);

            if (strMensagensErro.Length > 0) {
                CPUserMessage.Show(strMensagensErro.ToString(), MessageType.Error);
                return;
            }

            Element graphelem = null;

            CPDatum datum = this.GetReferenceDatum();
            CPDatumClass datumClass = this.GetDatumClass(datum);

            CPAngle latitude = new CPAngle();
            CPAngle longitude = new CPAngle();

            // The georeferenced point's UTM coordinates give latitude and longitude. Their
            // absolute values feed the convergence, the scale factor and the printed texts, and
            // the hemisphere letters are appended separately.
            datumClass.UTMToGeodetic(ref latitude, ref longitude, Parcel.GraphGeoReferencedPoint.Point.X, Parcel.GraphGeoReferencedPoint.Point.Y);
            latitude.Radian = Math.Abs(latitude.Radian);
            longitude.Radian = Math.Abs(longitude.Radian);

            double mc = datumClass.CalculateConvergence(latitude.Radian, longitude.Radian);
            double sf = datumClass.ScaleFactor(Parcel.GraphGeoReferencedPoint.Point.X, latitude.Radian);

            // Reset as soon as mc and sf are known, because the rest of the frame uses only those
            // values.
            datumClass.ResetHemisphere();
            datumClass.ResetMeridian();

            this.Model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(DrawingDoc.Name);

            // Desenha um rectangle (call before create cell)
            double Xint = this.CurrentScale * 0.045; //altura do quadrado
            // Frame sizes are fractions of CurrentScale. At scale 1000 the rectangle is 80 by 45
            // units and the north arrows are 26 long.
            double Xext = this.CurrentScale * 0.080; //comprimento do quadrado

            Point3d[] points = new Point3d[5];

            List<Element> listElemCellElem = new List<Element>();

            points[0] = oPtoOrgRet;
            points[1] = this.comApp.Point3dFromXYZ(oPtoOrgRet.X + Xext, oPtoOrgRet.Y, 0.0);
            points[2] = this.comApp.Point3dFromXYZ(points[1].X, points[1].Y + Xint, 0.0);
            points[3] = this.comApp.Point3dFromXYZ(points[2].X - Xext, points[2].Y, 0.0);
            points[4] = oPtoOrgRet;

            Element tElem = null;

            //create rectangle
            Element shapeElement = this.comApp.CreateShapeElement1(tElem, ref points, MsdFillMode.msdFillModeNotFilled);
            listElemCellElem.Add(shapeElement);

            // sinal NQ (Norte Quadrº)
            double compNQ = 0.026 * this.CurrentScale;
            double mcRef = 0.0;
            // The sign of mc picks the geographic-north tilt. mc below 0 gives a NG line at
            // azimuth 15°, an arc from 75° to 90° and text at 7.5°. mc above 0 mirrors this with
            // 345°, 90° to 105° and 352.5°. Exactly 0 gives no tilt.
            double mcAux = mcRef - mc;
            double ainc = 0.0, anin = 0.0, anfi = 0.0, tex = 0.0;

            Point3d ptBase = comApp.Point3dFromXYZ(oPtoOrgRet.X + 0.01 * this.CurrentScale, oPtoOrgRet.Y + 0.01 * this.CurrentScale, 0);

            if (mcAux > mcRef) {
                ainc = 15;
                anin = 75;
                anfi = 90;
                tex = 7.5;
            }
            else if (mcAux < mcRef) {
                ainc = 345;
                anin = 90;
                anfi = 105;
                tex = 352.5;
            }
            else {
                ainc = 0;
                anin = 90;
                anfi = 90;
            }

            // Degree values are converted to radians here, so 15 becomes about 0.2618.
            ainc *= Math.PI / 180;
            tex *= Math.PI / 180;
            anin *= Math.PI / 180;
            anfi *= Math.PI / 180;

            CPAngle arcStartAngle = new CPAngle(anin);
            CPAngle arcEndAngle = new CPAngle(anfi);
            CPAzimuth azimuthNorth = new CPAzimuth(ainc);

            CPPoint3D ptCenter = new CPPoint3D(ptBase.X, ptBase.Y, 0);
            CPPoint3D ptNQ = new CPPoint3D(ptCenter, new CPAzimuth(0.0), compNQ);
            CPPoint3D ptNG = new CPPoint3D(ptCenter, azimuthNorth, compNQ);

            // primeiro traço (NQ)
            Point3d lineStart = comApp.Point3dFromXYZ(ptBase.X, ptBase.Y, 0);
            Point3d lineEnd = comApp.Point3dFromXYZ(ptNQ.X, ptNQ.Y, 0);

            List<Point3d> lstPoint = new List<Point3d>();
            lstPoint.Add(lineStart);
            lstPoint.Add(lineEnd);

            // Adds two arrow-head points after the NQ line end, so the line element becomes a
            // polyline ending in a barb.
            this.DesenharSeta(ref lstPoint, lineEnd, new CPAzimuth(0.0), this.CurrentScale);

            Point3d[] linePoints = lstPoint.ToArray();
            LineElement line = this.comApp.CreateLineElement1(graphelem, ref linePoints);
            listElemCellElem.Add(line);

            ITGModel tgModel = TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;

            string strSig = "NQ";
            // When convergence is exactly 0, both norths coincide. A single "NQ=NG" label is
            // drawn, and the NG label and the convergence arc below are skipped.
            if (mc == 0) {
                strSig = "NQ=NG";
            }

            Point3d positionText = comApp.Point3dFromXYZ(ptNQ.X, ptNQ.Y + 0.001 * this.CurrentScale, 0);
            TextElement text = this.CreateTextElementWithTextStyle(strSig, textStyle, positionText,
                0.0, MsdTextJustification.msdTextJustificationCenterBottom, null);
            listElemCellElem.Add(text);

            //segundo traço (NG)
            lstPoint.Clear();
            lineStart = comApp.Point3dFromXYZ(ptBase.X, ptBase.Y, 0);
            Point3d lineEndNG = comApp.Point3dFromXYZ(ptNG.X, ptNG.Y, 0);
            lstPoint.Add(lineStart);
            lstPoint.Add(lineEndNG);
            DesenharSeta(ref lstPoint, lineEndNG, azimuthNorth, this.CurrentScale);

            linePoints = lstPoint.ToArray();
            line = this.comApp.CreateLineElement1(graphelem, ref linePoints);
            listElemCellElem.Add(line);

            strSig = "NG";
            if (mc != 0) {
                positionText.X = ptNG.X;
                positionText.Y = ptNG.Y + 0.001 * this.CurrentScale;

                // The NG text is rotated from the NG azimuth turned by CPConstants.MPI.
                CPAzimuth azimuthText = new CPAzimuth(azimuthNorth.Radian + CPConstants.MPI);
                CPAngle angleText = azimuthText.ToAngle();

                text = this.CreateTextElementWithTextStyle(strSig, textStyle, positionText, angleText.Radian,
                    MsdTextJustification.msdTextJustificationCenterBottom, null);
                listElemCellElem.Add(text);
            }

            // arco da convergência meridiana
            if (mc != 0) {
                CPPoint3D arcCenter = new CPPoint3D(ptBase.X, ptBase.Y, 0);

                // The arc marks the convergence between the two north lines, 0.018 × CurrentScale
                // in radius, using the start and end angles chosen above.
                CPArc arcMC = new CPArc(arcCenter, arcStartAngle, arcEndAngle, 0.018 * this.CurrentScale, ArcSense.Clockwise, false);

                Point3d arcStart = comApp.Point3dFromXYZ(arcMC.StartPoint.X, arcMC.StartPoint.Y, 0);
                Point3d arcCenterPt = comApp.Point3dFromXYZ(arcMC.Center.X, arcMC.Center.Y, 0);
                Point3d arcEnd = comApp.Point3dFromXYZ(arcMC.EndPoint.X, arcMC.EndPoint.Y, 0);

                ArcElement arc1 = this.comApp.CreateArcElement1(graphelem, ref arcStart, ref arcCenterPt, ref arcEnd);
                listElemCellElem.Add(arc1);
            }

            CPAzimuth azimuthMeridianConvergence_ToText = new CPAzimuth(tex);
            CPPoint3D pt = new CPPoint3D(ptCenter, azimuthMeridianConvergence_ToText, 0.017 * this.CurrentScale);
            // Projection and datum texts stack downward from this point, and each line lowers Y by
            // a multiple of CurrentScale.
            Point3d textPos = comApp.Point3dFromXYZ(oPtoOrgRet.X + 0.025 * this.CurrentScale, oPtoOrgRet.Y + 0.039 * this.CurrentScale, 0.0);

            String szProjecao = "PROJEÇÃO UNIVERSAL TRANSVERSA";

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00, MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            textPos.Y = textPos.Y - 0.003 * this.CurrentScale;
            szProjecao = "DE MERCATOR - UTM";

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            textPos.Y = textPos.Y - 0.003 * this.CurrentScale;

            // The datum name is reduced to uppercase letters and digits for the "SGR - " line.
            String szDatumArq = this.DatumNameTreatment(this.Parcel.DatumName);
            szProjecao = string.Format("SGR - {0}", szDatumArq);

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            textPos.Y = textPos.Y - 0.003 * this.CurrentScale;
            szProjecao = ("MC: " + this.Parcel.CentralMeridian.ToString("D0"));

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            textPos.Y = textPos.Y - 0.009 * this.CurrentScale;

            // Convergence is printed with the meridian convergence precision taken from the
            // drawing document's georeference settings.
            CPAngle lMedGraus = new CPAngle(mc);
            string szToFormat = "D" + this.DrawingDoc.Settings.GeoRefSettings.GeoRefMeridianConvergencePrecision.ToString();
            szProjecao = "CM " + lMedGraus.ToString(szToFormat);

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            // desenha a linha da MC
            points = new Point3d[3];

            // Leader from the convergence text azimuth near the arrows to just under the "CM" text
            // line.
            points[0] = comApp.Point3dFromXYZ(pt.X, pt.Y, 0);
            points[1] = comApp.Point3dFromXYZ(oPtoOrgRet.X + 0.019 * this.CurrentScale, textPos.Y - 0.0005 * this.CurrentScale, 0);
            points[2] = comApp.Point3dFromXYZ(oPtoOrgRet.X + 0.043 * this.CurrentScale, textPos.Y - 0.0005 * this.CurrentScale, 0);

            LineElement lineMC = this.comApp.CreateLineElement1(graphelem, ref points);
            listElemCellElem.Add(lineMC);

            //imprime o K da origem da trave
            textPos.Y = textPos.Y - 0.004 * this.CurrentScale;
            // The scale factor at the georeferenced point is printed with the scale factor
            // precision.
            String fs = FormatKValue(sf);
            szProjecao = "K: " + fs;

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            // imprimir nome Vertex             
            textPos.Y = textPos.Y - 0.006 * this.CurrentScale;
            szProjecao = "VÉRTICE: " + this.Parcel.GraphGeoReferencedPoint.Name;

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            // imprimir georeferenciado Lat georeferenciada
            textPos.Y = textPos.Y - 0.003 * this.CurrentScale;
            szToFormat = "D" + this.DrawingDoc.Settings.GeoRefSettings.GeoRefGeodeticCoordPrecision.ToString();
            szProjecao = "Lat: " + latitude.ToString(szToFormat);

            // Latitude was made absolute above, so the hemisphere letter comes from the parcel's
            // NS setting.
            if (this.Parcel.NSHemisphere == Hemisphere.Southern) {
                szProjecao = szProjecao + " S";
            }
            else {
                szProjecao = szProjecao + " N";
            }

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);
            listElemCellElem.Add(text);

            textPos.Y = textPos.Y - 0.003 * this.CurrentScale;
            szProjecao = "Lon: " + longitude.ToString(szToFormat);

            if (this.Parcel.EWHemisphere == EWHemisphere.East) {
                szProjecao = szProjecao + " E";
            }
            else {
                szProjecao = szProjecao + " W";
            }

            text = this.CreateTextElementWithTextStyle(szProjecao, textStyle, textPos, 0.00,
                MsdTextJustification.msdTextJustificationLeftBottom, null);

            listElemCellElem.Add(text);

            // Every frame element becomes one cell at oPtoOrgRet. The cell is added to the active
            // model and given the orientation element template and text style.
            Element[] cellItems = listElemCellElem.ToArray();
            Point3d cellOrigin = oPtoOrgRet;
            CellElement graph2 =
                this.comApp.CreateCellElement1("Orientation_Cell", ref cellItems, ref cellOrigin, false);

            this.comApp.ActiveModelReference.AddElement(graph2);

            SetElementTemplateAndTextStyle(graph2.ID, tgModel, GeoRefSettings.OrientationElementTemplateName, GeoRefSettings.OrientationTextStyleName);

            if (datumClass != null) {
                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();
            }
        }

        /// <summary>
        /// Trims, uppercases and keeps only A to Z and 0 to 9, so " abc-12 x " becomes "ABC12X".
        /// </summary>
        private string DatumNameTreatment(string oszDatum)
        {

            string szDatumArq = "";
            oszDatum = oszDatum.Trim();
            oszDatum = oszDatum.ToUpper();

            for (int i = 0; i < oszDatum.Length; i++) {
                var ch = oszDatum[i];
                if ((ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9'))
                    szDatumArq += ch;
            }

            return szDatumArq;
        }

        private string FormatKValue(double dValor)
        {
            return this.FormatValue(dValor, DrawingDoc.Settings.GeoRefSettings.GeoRefScaleFactorPrecision);
        }

        private string FormatValue(double dValor, int nCasas, bool bMemorial = false)
        {
            // Zero-padded custom format with a '.' separator. nCasas 6 turns 0.99961234 into
            // "0.999612".
            string strFormat = "{0:0." + new string('0', nCasas) + "}";
            System.Globalization.NumberFormatInfo f = new System.Globalization.NumberFormatInfo();
            f.NumberDecimalSeparator = ".";
            return String.Format(f, strFormat, dValor);
        }

        /// <summary>
        /// Appends two points to the polyline to form a barb. The first lies 0.0045 × dEscala from
        /// the tip at the azimuth plus 15° minus 180°. The second lies 0.0023 × dEscala further on,
        /// after turning 65° minus 180° more. For an azimuth of 0 the turns give 195° and then 80°.
        /// </summary>
        private void DesenharSeta(ref List<Point3d> pt3dList, Point3d oPt3dNM, CPAzimuth oAzi, double dEscala)
        {
            double az = oAzi.Radian + 15 * Math.PI / 180 - Math.PI;
            double azc = az + (65.0 * Math.PI) / 180.0 - Math.PI;

            CPPoint3D devptAux = new CPPoint3D(oPt3dNM.X, oPt3dNM.Y, 0);
            CPPoint3D brgptAux = new CPPoint3D(devptAux, new CPAzimuth(az), 0.0045 * dEscala);
            pt3dList.Add(this.comApp.Point3dFromXYZ(brgptAux.X, brgptAux.Y, 0));

            CPPoint3D maniptAux = new CPPoint3D(brgptAux, new CPAzimuth(azc), 0.0023 * dEscala);
            pt3dList.Add(this.comApp.Point3dFromXYZ(maniptAux.X, maniptAux.Y, 0));
        }
        #endregion

        #region Serialization
        public override void SerializeIn(BinaryReader binStream)
        {
            // Base data comes first. Parcel and settings follow only when the base version is 1,
            // mirroring the order SerializeOut writes.
            base.SerializeIn(binStream);

            if (base.Version == 1) {
                this.Parcel.SerializeIn(binStream);
                this.GeoRefSettings.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Writes base, parcel and settings in that order on every call. SerializeIn reads them
            // back in the same order.
            base.SerializeOut(binStream);
            this.Parcel.SerializeOut(binStream);
            this.GeoRefSettings.SerializeOut(binStream);
        }
        #endregion

        #region monografia

        public void CreateVetertxMonograph()
        {
            // Returns silently when the parcel data is incomplete.
            StringBuilder strMensagensErro = this.Parcel.ValidateParcelFillData();
            if (strMensagensErro.Length > 0) {
                return;
            }
            // An empty result, from a missing template or an empty file, skips the monograph.
            String strContent = this.OpenTemplate(TgGeoOperationId.CreateMonograph);

            if ((strContent.Length > 0)) {
                this.CreateMonograph(strContent);
            }
        }

        private void CreateMonograph(string strTemplate)
        {
            CPDatum datum = this.GetReferenceDatum();

            String strPath = Parcel.FolderRoot;

            // Unlike the metes-and-bounds path, the parcel folder is created when it is missing. A
            // creation error is reported and stops the monograph.
            if (!Directory.Exists(strPath)) {
                try {
                    Directory.CreateDirectory(strPath);
                }
                catch (System.Exception) {
                    CPUserMessage.Show(string.Format(ManagersStrings.ErrorFolderCreation, strPath), MessageType.Error);
                    return;
                }
            }

            // The dialog builds the monograph and chooses the file name. Only OK writes it, and a
            // write failure returns without a message.
            DlgVertexMonograph dialog = new DlgVertexMonograph(DrawingDoc.Settings.GeoRefSettings, this.Parcel, strTemplate, datum, strPath);

            if (dialog.ShowDialog() == DialogResult.OK) {
                try {
                    using (StreamWriter sw = new StreamWriter(dialog.RtfFileName, false, Encoding.Default)) {
                        sw.Write(dialog.RtfText);
                    }
                }
                catch {
                    return;
                }

                CPUserMessage.Show(ManagersStrings.MonographSavedAt + dialog.RtfFileName, MessageType.Error);
            }
        }

        #endregion

        #region monografia Cartográfica
        public void CreateCartographicSheet()
        {
            // Returns silently when the parcel data is incomplete.
            StringBuilder strMensagensErro = this.Parcel.ValidateParcelFillData();

            if (strMensagensErro.Length > 0) {
                return;
            }

            String strContent = this.OpenTemplate(TgGeoOperationId.CreateCartographicSheet);

            if (strContent.Length != 0) {
                this.CreateCartographicDataSheet(strContent);
            }
        }

        private void CreateCartographicDataSheet(string strTemplate)
        {
            CPDatum datum = this.GetReferenceDatum();

            String strPath = Parcel.FolderRoot;

            if (!Directory.Exists(strPath)) {
                try {
                    Directory.CreateDirectory(strPath);
                }
                catch (System.Exception) {
                    CPUserMessage.Show(string.Format(ManagersStrings.ErrorFolderCreation, strPath), MessageType.Error);
                    return;
                }
            }

            // The sheet is written directly without an editing dialog, named from a resource
            // prefix plus the parcel name.
            string strFile = strPath + "\\" + ManagersStrings.CartographiDataSheetText + this.Parcel.Name + ".rtf";

            // Criacao do texto para o Dialog de edição
            string StrTextToMemoria = this.ExpandeTranslateCartographicDataSheet(strTemplate, datum);

            try {
                using (StreamWriter sw = new StreamWriter(strFile, false, Encoding.Default)) {
                    sw.Write(StrTextToMemoria);
                }
            }
            catch {
                return;
            }

            CPUserMessage.Show(ManagersStrings.CartographicDataSheetSavedAt + strFile, MessageType.Error);
        }

        /// <summary>
        /// The '#' pair delimits the per-boundary block. Each boundary's copy is inserted in order
        /// with "&amp;K&amp;" replaced by its 1-based number, and placeholders become blanks.
        /// Leftover '#' characters are removed at the end. At least one boundary is required, since
        /// Boundaries[0] is always used.
        /// </summary>
        private string ExpandeTranslateCartographicDataSheet(string strContent, CPDatum datum)
        {

            CPDatumClass datumClass = this.GetDatumClass(datum);
            String strTemp = "";

            if (datumClass != null) {
                int idxFim = -1;

                // tratamento das variaveis gerais do cabeçalho
                int idIni = strContent.IndexOf('#');
                if (idIni != -1) {
                    idxFim = strContent.IndexOf('#', idIni + 1);

                    if (idxFim != -1) {
                        string strIni = strContent.Substring(0, idIni);
                        string TempIni = this.TranslateParcelVariables(strIni);

                        // tratamento dos confrontantes
                        int iTam = strContent.Length - idxFim - 2;
                        string strFim = strContent.Substring(strContent.Length - iTam, iTam);
                        // The block keeps its opening '#', its closing '#' and one character after
                        // it. The inserts below use the remaining '#' characters as insertion
                        // marks.
                        string strMeio = strContent.Substring(idIni, idxFim - idIni + 2);

                        string TempMeio = TempIni;
                        String strMeioAux = TranslateBoundVariables(strMeio, Parcel.Boundaries[0], datumClass, false);
                        strMeioAux = strMeioAux.Replace("&K&", "1");
                        TempMeio += strMeioAux;
                        TempMeio += strFim;
                        // After the first copy, the first '#' is removed. The next '#' is the
                        // first copy's closing one, where the second copy is inserted.
                        idIni = TempMeio.IndexOf('#', 0);
                        TempMeio = TempMeio.Remove(idIni, 1);

                        // Each pass inserts the next boundary's copy at the first remaining '#'
                        // and removes its opening '#', so copies appear in boundary order.
                        for (int i = 1; i < Parcel.Boundaries.Count; i++) {
                            idIni = TempMeio.IndexOf('#', 0);
                            strMeioAux = TranslateBoundVariables(strMeio, Parcel.Boundaries[i], datumClass, false);
                            strMeioAux = strMeioAux.Replace("&K&", (i + 1).ToString());
                            TempMeio = TempMeio.Insert(idIni, strMeioAux);
                            idIni = TempMeio.IndexOf('#', 0);
                            TempMeio = TempMeio.Remove(idIni, 1);
                        }

                        strTemp = TempMeio;
                    }
                }

                // Removes every '#' left over from the insertion marks.
                strTemp = strTemp.Replace("#", "");
                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();
            }

            return strTemp;
        }
        #endregion

        #region odsSequencial
        public void CreateOdsSheet()
        {
            StringBuilder strMensagensErro = this.Parcel.ValidateParcelFillData();
            // Side, lot number, lot name and validation problems are each reported with a message.
            if (Parcel.SideInfo == WhatSide.None) {
                CPUserMessage.Show(ManagersStrings.SideNotInformed, MessageType.Error);
            }

            if (Parcel.LotNumber == -1) {
                CPUserMessage.Show(ManagersStrings.LotNumberNotInformed, MessageType.Error);
            }

            if (Parcel.LotName.Trim().Length == 0) {
                CPUserMessage.Show(ManagersStrings.LotNameNotInformed, MessageType.Error);
            }

            if (strMensagensErro.Length > 0) {
                CPUserMessage.Show(strMensagensErro.ToString(), MessageType.Error);
            }

            CPGeoRefFods geoRefFods = new CPGeoRefFods();

            // The flat ODS is assembled in this order: header with the formatted document number,
            // area identification, parcel identification, column titles, one row per boundary, and
            // the final part.
            StringBuilder textIdent = this.GetAreaIdentification();
            StringBuilder textDef = this.GetParcelIdentification();
            StringBuilder textRow = this.GetRowDefinition();

            StringBuilder strTempFile = new StringBuilder();

            StringBuilder strInitial = geoRefFods.GetInitial(Parcel.Owner.EntityType == TypeOfEntity.Individual);
            string strDoc = this.FormatCnpjCPF();
            strInitial = strInitial.Replace("VAR_NUMERO_CPF_CNPJ", strDoc);

            strTempFile.Append(strInitial);
            strTempFile.Append(textIdent);
            strTempFile.Append(textDef);
            strTempFile.Append(geoRefFods.GetColumnTitles());
            strTempFile.Append(textRow);
            strTempFile.Append(geoRefFods.GetFinalPart());

            string fileContent = strTempFile.ToString();
            string ParcelPath = Parcel.FolderRoot;

            // An empty FolderRoot falls back to a folder named after the parcel at the drive root.
            // The folder is created if missing.
            if (ParcelPath.Length == 0) {
                ParcelPath = "C:\\" + Parcel.Name;
            }

            if (!Directory.Exists(ParcelPath)) {
                try {
                    Directory.CreateDirectory(ParcelPath);
                }
                catch (System.Exception) {
                    CPUserMessage.Show(string.Format(ManagersStrings.ErrorFolderCreation, ParcelPath), MessageType.Error);
                    return;
                }
            }

            // save as Fods
            string strFile = ParcelPath + "\\" + Parcel.Name + ".fods";

            try {
                using (StreamWriter sw = new StreamWriter(strFile, false, Encoding.GetEncoding(1252))) {// may raise IO; ConvertToXML's texts are UTF-8 bytes as cp1252 letters
                    sw.Write(fileContent);
                }
            }
            catch {
                return;
            }

            CPUserMessage.Show(ManagersStrings.FlatOdsSavedAt + strFile, MessageType.Error);
        }

        /// <summary>
        /// Returns the formatted taxpayer ID.
        /// </summary>
        /// <returns></returns>
        public string FormatCnpjCPF()
        {
            // Inserts dots into the raw number: positions 2 and 6 for a legal entity and 3 and 7
            // otherwise. "12345678" becomes "12.345.678", and "123456789" becomes "123.456.789".
            // The number must be long enough for both inserts.
            StringBuilder formatedDoc = null;

            if (this.Parcel.Owner.EntityType == TypeOfEntity.Legal) {
                formatedDoc = new StringBuilder(this.Parcel.Owner.Cnpj);

                formatedDoc.Insert(2, '.');
                formatedDoc.Insert(6, '.');
            }
            else {
                formatedDoc = new StringBuilder(this.Parcel.Owner.Cpf);

                formatedDoc.Insert(3, '.');
                formatedDoc.Insert(7, '.');
            }

            return formatedDoc.ToString();
        }

        public StringBuilder GetAreaIdentification()
        {
            // The label arrays are indexed by the enum's integer value, and index 0 is the empty
            // label. Every enum value used must stay within its array's length.
            string[] aServNature = new string[] {"", LandLotStrings.Particular,
                LandLotStrings.PublicAdministration }; //array with ServNature used to format data

            string[] aTipoPessoa = new string[] {"", LandLotStrings.Legal, LandLotStrings.Individual}; //arrays with TypeOfEntity used to format data

            string[] aSituationArea = new string[] {"", LandLotStrings.Registered, LandLotStrings.OwnedNotRegistered, LandLotStrings.NotOwned }; //array with AreaSituation used to format data            

            string[] aNatureArea = new string[] {"",LandLotStrings.Settlement, LandLotStrings.Road, LandLotStrings.Railway,
                LandLotStrings.PublicForest, LandLotStrings.PublicTract, LandLotStrings.Particular, LandLotStrings.UrbanPerimeter,
                LandLotStrings.IndianProperty, LandLotStrings.MarineProperty, LandLotStrings.MarginalTerrain, LandLotStrings.QuilombolaTerrain,
                LandLotStrings.ConservationUnit}; //array with AreaNature used to format data

            CPGeoRefFods geoRefFods = new CPGeoRefFods();

            StringBuilder strAux = geoRefFods.GetPart2_Identification();
            // Free texts go through CPUtils.ConvertToXML before replacing their template
            // placeholders in the sheet markup.
            strAux.Replace("VAR_NATUREZA_SERVICO", CPUtils.ConvertToXML(aServNature[(int)Parcel.ServiceNature]));
            strAux.Replace("VAR_TIPO_PESSOA", CPUtils.ConvertToXML(aTipoPessoa[(int)Parcel.Owner.EntityType]));
            strAux.Replace("VAR_NOME_DETENTOR", CPUtils.ConvertToXML(this.Parcel.Owner.Name));

            String formatedDoc = this.FormatCnpjCPF();
            if (this.Parcel.Owner.EntityType == TypeOfEntity.Legal) {
                strAux.Replace("VAR_TIPO_CPF_CNPJ", "CNPJ");
            }
            else {
                strAux.Replace("VAR_TIPO_CPF_CNPJ", "CPF");
            }

            strAux.Replace("VAR_NUMERO_CPF_CNPJ", formatedDoc.ToString());
            strAux.Replace("VAR_DENOMINACAO_AREA", CPUtils.ConvertToXML(this.Parcel.Name));
            strAux.Replace("VAR_SITUACAO_IMOVEL", CPUtils.ConvertToXML(aSituationArea[(int)Parcel.AreaSituation]));
            strAux.Replace("VAR_NATUREZA_AREA", CPUtils.ConvertToXML(aNatureArea[(int)Parcel.AreaNature]));
            strAux.Replace("VAR_CODIGO_SNCR_INCRA", CPUtils.ConvertToXML(Parcel.SNCRCode));
            strAux.Replace("VAR_CODIGO_CNS", CPUtils.ConvertToXML(Parcel.RegOfficeCode));
            strAux.Replace("VAR_NUMERO_MATRICULA", CPUtils.ConvertToXML(Parcel.RegisteringNumber));
            strAux.Replace("VAR_LISTA_MUNICIPIO", CPUtils.ConvertToXML(Parcel.SiteLocation.Municipality));
            strAux.Replace("VAR_NOME_MUNICIPIO", CPUtils.ConvertToXML(Parcel.SiteLocation.Municipality));

            return strAux;
        }

        public StringBuilder GetParcelIdentification()
        {
            string[] aWhatSide = new string[] { "", LandLotStrings.Inside, LandLotStrings.Outside };

            CPGeoRefFods geoRefFods = new CPGeoRefFods();

            StringBuilder strAux = geoRefFods.GetPart3_ParcelIdentification();

            //Substituição das variáveis do template
            strAux.Replace("VAR_NOME_PARCELA", CPUtils.ConvertToXML(Parcel.LotName));
            // The lot number is padded to three digits, so 7 becomes "007".
            strAux.Replace("VAR_NUMERO_PARCELA", Parcel.LotNumber.ToString("000"));
            strAux.Replace("VAR_LADO", aWhatSide[(int)Parcel.SideInfo]);
            strAux.Replace("VAR_TIPO_COORDENADA", "UTM");

            string strMC = "";
            // The central meridian is printed with a minus sign for the West hemisphere of the
            // parcel's georeference frame, so 45 becomes "-45".
            if (this.Parcel.GeoRefFrame.EWHemisphere == EWHemisphere.West) {
                int value = Math.Abs(this.Parcel.CentralMeridian) * (-1);
                strMC = value.ToString();
            }
            else {
                strMC = Math.Abs(this.Parcel.CentralMeridian).ToString();
            }
            strAux.Replace("VAR_MERIDIANO_CENTRAL", strMC);

            string strHemisf = this.Parcel.NSHemisphere == Hemisphere.Northern ? "Norte" : "Sul";
            strAux.Replace("VAR_HEMISFERIO", strHemisf);

            return strAux;
        }

        public StringBuilder GetRowDefinition()
        {
            CPGeoRefFods geoRefFods = new CPGeoRefFods();
            // The row template is copied once per boundary, filled, and appended in boundary
            // order.
            String strRow = geoRefFods.GetRowDefinition().ToString();
            StringBuilder strRowDefinitionGroup = new StringBuilder();

            for (int i = 0; i < Parcel.Boundaries.Count; i++) {
                CPBoundary item = Parcel.Boundaries[i];


                StringBuilder strAux = new StringBuilder(strRow);

                strAux.Replace("VAR_VERTICE", CPUtils.ConvertToXML(item.StartPoint));

                // Start coordinates go through CPMath.Fix with 2 and the UTM precision, then '.'
                // becomes ',' for the sheet's decimal format.
                string value = GetFormattedUTMCoord(CPMath.Fix(item.Start.X, 2));
                value = value.Replace('.', ',');
                strAux.Replace("VAR_ESTE_LONGITUDE", value);
                strAux.Replace("VAR_SIGMA_ESTE", "");

                value = GetFormattedUTMCoord(CPMath.Fix(item.Start.Y, 2));
                value = value.Replace('.', ',');
                strAux.Replace("VAR_NORTE_LATITUDE", value);
                strAux.Replace("VAR_SIGMA_NORTE", "");

                value = GetFormattedUTMCoord(CPMath.Fix(item.Start.Z, 2));
                value = value.Replace('.', ',');
                strAux.Replace("VAR_H", value);
                strAux.Replace("VAR_SIGMA_H", "");
                strAux.Replace("VAR_METODO_POSICIONAMENTO", "");

                string strTemp;
                // Each boundary type maps to a fixed sheet code, and unlisted types leave the
                // field empty.
                switch (item.BoundType) {
                    case BoundaryType.InedifiableLimitSurrounding:
                        strTemp = "LA1";
                        break;

                    case BoundaryType.CurvedLimitSurrounding:
                        strTemp = "LA2";
                        break;

                    case BoundaryType.OldFence:
                        strTemp = "LA3";
                        break;

                    case BoundaryType.OldStoneWall:
                        strTemp = "LA4";
                        break;

                    case BoundaryType.OldWall:
                        strTemp = "LA5";
                        break;

                    case BoundaryType.VanishedObjectReferencePoints:
                        strTemp = "LA6";
                        break;

                    case BoundaryType.OldMeanderCourse:
                        strTemp = "LA7";
                        break;

                    case BoundaryType.DeterminableLimitSurrounding:
                        strTemp = "LN1";
                        break;

                    case BoundaryType.AssumedBoundary_SpaceLine:
                        strTemp = "LN2";
                        break;

                    case BoundaryType.Splashing_WaterLine:
                        strTemp = "LN3";
                        break;

                    case BoundaryType.WaterlogBoundary_withoutConvention:
                        strTemp = "LN4";
                        break;

                    case BoundaryType.RemainingBoundaryCourse:
                        strTemp = "LN5";
                        break;

                    case BoundaryType.PhysicalBoundary:
                        strTemp = "LN6";
                        break;

                    default: strTemp = "";
                        break;
                }

                strAux.Replace("VAR_TIPO_LIMITE_CONFRONTANTE", CPUtils.ConvertToXML(strTemp));
                strAux.Replace("VAR_CNS_CONFRONTANTE", CPUtils.ConvertToXML(item.CodeCNS));
                strAux.Replace("VAR_MATRICULA_CONFRONTANTE", CPUtils.ConvertToXML(item.Registry));
                string strText = item.DescritiveText;

                // A non-blank neighbor owner replaces the boundary's descriptive text in the
                // description column.
                if (item.Owner.Trim() != "")
                    strText = item.Owner;

                strAux.Replace("VAR_DESCRITIVO", CPUtils.ConvertToXML(strText));

                strRowDefinitionGroup.Append(strAux);
            }
            return strRowDefinitionGroup;
        }
        #endregion


        /// <summary>
        /// Picks the template path and missing-file message for the operation. Non-empty lines are
        /// joined without line breaks. Returns "" after showing the message when the file is
        /// missing; an unlisted operation leaves the path empty and takes this branch.
        /// </summary>
        public string OpenTemplate(TgGeoOperationId operation)
        {
            StreamReader sr = null;
            String strSourceFile = "";
            String strMensagemError = "";

            switch (operation) {
                case TgGeoOperationId.CreateDataSheet:
                    strSourceFile = this.DataSheetTemplatePath;
                    strMensagemError = topoGRAPH.Dialogs.LandLot.LandLotStrings.DataSheetTemplateNotDefined;
                    break;
                case TgGeoOperationId.CreateMonograph:
                    strSourceFile = this.MonographSheetTemplatePath;
                    strMensagemError = topoGRAPH.Dialogs.LandLot.LandLotStrings.MonographTemplateNotDefined;
                    break;
                case TgGeoOperationId.CreateCartographicSheet:
                    strSourceFile = this.CartographicDataSheetTemplatePath;
                    strMensagemError = topoGRAPH.Dialogs.LandLot.LandLotStrings.CartographicDataSheetTemplateNotDefined;
                    break;
            }

            String strContent = "";
            if (!File.Exists(strSourceFile)) {
                CPUserMessage.Show(strMensagemError, MessageType.Error);
            }
            else {
                using (sr = new StreamReader(strSourceFile, Encoding.Default)) {
                    String line;
                    while ((line = sr.ReadLine()) != null) {
                        if (line.Length > 0)
                            strContent += line;
                    }
                }
            }

            return strContent;
        }


        public CPTopographicPointCollection ConvertToTopographical(ref CPTopographicPointCollection traverseGeodetic)
        {

            CPDatum datum = this.GetReferenceDatum();
            CPTopographicPointCollection traverseTopog = new CPTopographicPointCollection();
            // Returns an empty collection for a missing datum, a central meridian of -1, or one
            // that CPGeoReferenceFrame rejects.
            if (datum == null || Parcel.CentralMeridian == -1)
                return traverseTopog;

            if (!CPGeoReferenceFrame.ValidateCentralMeridian(this.Parcel.CentralMeridian)) {
                return traverseTopog;
            }

            CPDatumClass datumClass = this.GetDatumClass(datum);
            if (datumClass == null)
                return traverseTopog;

            // Stores the sign in Parcel.CentralMeridian itself, so a West parcel keeps a negative
            // meridian after this call.
            if (Parcel.EWHemisphere == EWHemisphere.West) {
                Parcel.CentralMeridian = Math.Abs(Parcel.CentralMeridian) * (-1);
            }

            CPAngle lMedian = new CPAngle();
            lMedian.AcceptSign = true;
            lMedian.Radian = CPAngle.DegreeToRadian(Parcel.CentralMeridian);
            datumClass.SetMeridian(lMedian);
            datumClass.SetHemisphere(Parcel.NSHemisphere);

            double sumX = 0, sumY = 0, sumZ = 0;
            int vtcnt = 0;

            //caso parcel ou ParvertexArray não esteja inicializado então...
            if (Parcel == null || Parcel.TraversePoints.Count == 0) {
                datumClass.ResetHemisphere();
                datumClass.ResetMeridian();
                return traverseTopog;
            }

            // para calcular as coordenadas com origem rural no centro da área
            bool bCalcAreaIsOpen = (Parcel.TraversePoints[0].X == Parcel.TraversePoints[Parcel.TraversePoints.Count - 1].X
                && Parcel.TraversePoints[0].Y == Parcel.TraversePoints[Parcel.TraversePoints.Count - 1].Y)
                ? false : true;

            // A closed traverse repeats its first point, so the last point is left out of the
            // centroid. Five points with the last equal to the first average the first four.
            int start = (bCalcAreaIsOpen == false) ? Parcel.TraversePoints.Count - 1 : Parcel.TraversePoints.Count;

            for (int i = 0; i < start; i++) {
                CPTopographicPoint vertex = this.Parcel.TraversePoints[i];

                // Arc centers are not boundary vertices and are left out of the centroid.
                // Coordinates pass through CPMath.Fix with 2 before summing.
                if (vertex.Point.GeometricType != GeometricType.CenterPointCW
                    && vertex.Point.GeometricType != GeometricType.CenterPointCCW) {

                    double x = CPMath.Fix((double)vertex.Point.X, 2);
                    double y = CPMath.Fix((double)vertex.Point.Y, 2);
                    double z = CPMath.Fix((double)vertex.Point.Z, 2);

                    sumX += x;
                    sumY += y;
                    sumZ += z;
                    vtcnt++;
                }
            }

            // The centroid of the counted vertices is the origin of the local topographic system.
            double medX = sumX / vtcnt;
            double medY = sumY / vtcnt;
            double medZ = sumZ / vtcnt;

            CPAngle latitude = new CPAngle(), longitude = new CPAngle();
            // The centroid's geodetic position is the reference for every vertex's local
            // coordinates below.
            datumClass.UTMToGeodetic(ref latitude, ref longitude, medX, medY);

            for (int i = 0; i < Parcel.TraversePoints.Count; i++) {
                CPTopographicPoint item = Parcel.TraversePoints[i];

                double xReal = double.PositiveInfinity, yReal = double.PositiveInfinity, xAto = double.PositiveInfinity, yAto = double.PositiveInfinity;

                CPAngle latitudeVertex = new CPAngle(), longitudeVertex = new CPAngle();
                // Every point, arc centers included, yields one geodetic and one topographic
                // entry, which keeps both lists index-aligned with TraversePoints.
                double x = CPMath.Fix((double)item.Point.X, 2);
                double y = CPMath.Fix((double)item.Point.Y, 2);
                datumClass.UTMToGeodetic(ref latitudeVertex, ref longitudeVertex, x, y);

                CPTopographicPoint ptGeoPointGeodVertex = new CPTopographicPoint(item);

                // Geodetic X holds latitude and Y holds longitude, in radians. GetTopogAndGeodetic
                // and GetTableRowData read them that way.
                ptGeoPointGeodVertex.X = latitudeVertex.Radian;
                ptGeoPointGeodVertex.Y = longitudeVertex.Radian;

                // Signs are forced from the parcel's hemispheres: southern latitudes and western
                // longitudes become negative.
                if (this.Parcel.NSHemisphere == Hemisphere.Southern) {
                    ptGeoPointGeodVertex.X = (-Math.Abs((double)ptGeoPointGeodVertex.X));
                }

                if (this.Parcel.EWHemisphere == EWHemisphere.West) {
                    ptGeoPointGeodVertex.Y = (-Math.Abs((double)ptGeoPointGeodVertex.Y));
                }

                // Appends to the caller's collection without clearing it first, so callers pass an
                // empty collection to keep indexes aligned.
                traverseGeodetic.Add(ptGeoPointGeodVertex);
                // Local coordinates are computed from the centroid's and the vertex's
                // decimal-degree positions, with the centroid's UTM Y, X and mean Z as origin. The
                // outputs come back as Y then X.
                datumClass.UTMToTopoGraphicalAbnt(latitude.DecimalDegree, longitude.DecimalDegree, latitudeVertex.DecimalDegree, longitudeVertex.DecimalDegree, medY, medX, medZ, 0.0,
                    ref yReal, ref xReal, ref xAto, ref yAto);

                CPTopographicPoint ptTopogPointAuxTopog = new CPTopographicPoint(item);
                ptTopogPointAuxTopog.Y = yReal;
                ptTopogPointAuxTopog.X = xReal;
                traverseTopog.Add(ptTopogPointAuxTopog);
            }

            if (traverseTopog[0].X != traverseTopog[traverseTopog.Count - 1].X ||
                traverseTopog[0].Y != traverseTopog[traverseTopog.Count - 1].Y) {
                CPTopographicPoint ptTopogPointAux = new CPTopographicPoint(traverseTopog[traverseTopog.Count - 1]);

                traverseTopog.Add(ptTopogPointAux);
            }

            datumClass.ResetHemisphere();
            datumClass.ResetMeridian();

            return traverseTopog;
        }
    }
    #endregion
}
