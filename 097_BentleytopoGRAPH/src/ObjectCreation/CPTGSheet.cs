/*
 * Models a rectangular map sheet frame, keeps it in sync with stored data, and turns it into
 * MicroStation elements: a border polyline, an optional coordinate grid, and coordinate labels.
 * The sheet state comes from the constructor, from SetFromECInstance or UpdateFromStyle, or from a
 * binary stream through ReadConstructionData and SerializeIn. SerializeOut and
 * WriteConstructionData write it back, and UpdateFromStyle and UpdateFromTgSheet commit it to an
 * EC instance. DrawSheet and BorderForDynamics build the rotated border and recompute the shared
 * centerPoint field first, and the grid helpers read that field afterwards. DrawGrid cuts
 * axis-aligned world lines against the border with InterceptAxisWithBorder, then hands each
 * clipped line to the mesh-type drawer and to DrawAxesLabel. DrawAxesLabel uses
 * CalculateInterceptionAngle and ComputeTextCoordinate to place and keep labels.
 */
using System;
using System.Collections.Generic;
using CPGraphic;
using CPGraphic.Document;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using System.IO;
using TortaTix.BasicObjects;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using CPGraphic.Style;
using Bentley.topoGRAPH.Core;
using Bentley.Internal.MicroStation.Elements;
using GraphicElement = Bentley.Interop.MicroStationDGN.Element;
using ECInstance = Bentley.ECObjects.Instance.IECInstance;
using ECRelationshipInstance = Bentley.ECObjects.Instance.IECRelationshipInstance;
using Bentley.EC.Persistence;
using Bentley.topoGRAPH.Support;
using Bentley.ECSystem;
using Bentley.ECObjects.Instance;

namespace Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// Width and height are not stored here; they are read from the named sheet style on every
    /// access, while origin, rotation, mesh and label settings are held on the object.
    /// </summary>
    public class CPTGSheet : CPTGMicrostationObject
    {
        #region Constants

        /// <summary>
        /// These indices are the edge numbers of the border polyline built by CreateBorders, where
        /// edge i runs from vertex i+1 to vertex i+2. With zero rotation, edge 0 is the upper edge,
        /// 1 the edge at the origin X, 2 the edge at the origin Y and 3 the far-left edge.
        /// InterceptAxisWithBorder reports crossings with these numbers, and DrawAxesLabel and
        /// CalculateInterceptionAngle compare against them.
        /// </summary>
        private const int TopIndex = 0;
        private const int RightIndex = 1;
        private const int BottomIndex = 2;
        private const int LeftIndex = 3;

        #endregion
        #region Attributes

        /// <summary>
        /// Sheet centre in world coordinates, written by DrawSheet and BorderForDynamics through
        /// AdjustAndRotateCenterPoint. DrawGridTypeCross reads it to decide which half of a clipped
        /// cross arm to keep, so a drawing pass must set it before any cross is drawn.
        /// </summary>
        Point3d centerPoint;

        #endregion
        #region Properties

        /// <summary>
        /// geomtrical sheet
        /// </summary>
        public CPSheet GeomSheet { get; set; }

        /// <summary>
        /// derived from topoGRAPH_CONSTRUCTIONDATATYPE
        /// </summary>
        public override topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType
        {
            get
            {
                return topoGRAPH_CONSTRUCTIONDATATYPE.Sheet;
            }
        }

        /// <summary>
        /// Looked up by StyleName on each access, so assigning StyleName immediately changes what
        /// Height, Width and this property return.
        /// </summary>
        CPStyleSheetStyle SheetStyle
        {
            get
            {
                return (CPStyleSheetStyle)AppCfg.Instance.CurrentProjectDoc.DefaultDrawingDoc.GetStyle(StyleType.SheetStyle, StyleName);
            }
        }

        /// <summary>
        /// height
        /// </summary>
        public double Height
        {
            // The value is in paper units; DrawSheet and BorderForDynamics pass it through
            // PaperToWorld before using it as a world distance.
            get
            {
                return SheetStyle.Height;
            }
        }

        /// <summary>
        /// width
        /// </summary>
        public double Width
        {
            get
            {
                return SheetStyle.Width;
            }
        }

        /// <summary>
        /// sheet rotation
        /// </summary>
        public CPAngle SheetRotation { get; set; }

        /// <summary>
        /// type of mesh
        /// </summary>
        public SheetMeshType MeshType { get; set; }

        /// <summary>
        /// size of the cross when mash type is cross
        /// </summary>
        public double MeshCrossSize { get; set; }

        /// <summary>
        /// show the mesh
        /// </summary>
        public bool ShowMesh { get; set; }

        /// <summary>
        /// DrawAxesLabel compares these four flags with the side index of the border edge that a
        /// grid line crosses, so they decide on which sides coordinate labels may appear.
        /// </summary>
        public bool ShowTop { get; set; }
        public bool ShowBottom { get; set; }
        public bool ShowLeft { get; set; }
        public bool ShowRight { get; set; }
        /// <summary>
        /// horizontal label - top and bottom
        /// </summary>
        public string HorizontalLabel { get; set; }

        /// <summary>
        /// vertical label - left and right
        /// </summary>
        public string VerticalLabel { get; set; }

        /// <summary>
        /// name of the text style
        /// </summary>
        public string TextStyleName { get; set; }
        /// <summary>
        /// name of the line template
        /// </summary>
        public string LineTemplateName { get; set; }

        public double ma_dDimHorUtilFolha { get; set; }
        public double ma_dDimVerUtilFolha { get; set; }
        public double ma_oPtCAreaUtilX { get; set; }
        public double ma_oPtCAreaUtilY { get; set; }
        public double ma_dSpEsq { get; set; }
        public double ma_dSpDir { get; set; }
        public double ma_dSpSup { get; set; }
        public double ma_dSpInf { get; set; }
        public double ma_dLarguraCarimbo { get; set; }

        #endregion
        /// <summary>
        /// sheetRotation is in radians and is wrapped in a new CPAngle. StyleName and the drawing
        /// document go to the base class, and SheetStyle resolves Height and Width through that
        /// StyleName.
        /// </summary>
        public CPTGSheet(CPGraphDoc graphDoc, CPSheet geomSheet, double sheetRotation,
            SheetMeshType meshType, double meshCrossSize, bool showMesh,
            bool showTop, bool showBottom, bool showLeft, bool showRight, 
            string horizontalLabel, string verticalLabel,
            string styleName, string lineTemplateName, string textStyleName): base(styleName,graphDoc)
        {
            GeomSheet = geomSheet;
            SheetRotation = new CPAngle(sheetRotation);
            MeshType = meshType;
            MeshCrossSize = meshCrossSize;
            ShowMesh = showMesh;
            ShowTop = showTop;
            ShowBottom = showBottom;
            ShowLeft = showLeft;
            ShowRight = showRight;
            HorizontalLabel = horizontalLabel;
            VerticalLabel = verticalLabel;
            TextStyleName = textStyleName;
            LineTemplateName = lineTemplateName;
            // Positive infinity marks the centre as not yet computed; the drawing methods replace
            // it before it is read.
            centerPoint = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
        }//CPTGSheet

        /// <summary>
        /// Leaves GeomSheet and SheetRotation null; ReadConstructionData uses this and then fills
        /// the object through ReadFromMemory.
        /// </summary>
        public CPTGSheet() : base()
        {
        }
        /// <summary>
        /// Update the sheet origin if it has changed
        /// </summary>
        public bool UpdateIfChanged(Cell cellElement, ITGModel model)
        {
            // The interop model reference supplies UORsPerMasterUnit, which converts the cell
            // origin from internal units into the master units that GeomSheet stores.
            var modelReference = model.GetModelReference().GetInteropModelReference();
            CPPoint3D origin = DPoint3dToCPPoint3DInMasterUnits(cellElement.Origin, modelReference.UORsPerMasterUnit);

            // The comparison uses exact double equality, so any difference in a coordinate after
            // the conversion counts as a move and triggers the copy.
            if (origin.X != GeomSheet.PtOrigin.X ||
                origin.Y != GeomSheet.PtOrigin.Y ||
                origin.Z != GeomSheet.PtOrigin.Z)
            {
                GeomSheet.PtOrigin.X = origin.X;
                GeomSheet.PtOrigin.Y = origin.Y;
                GeomSheet.PtOrigin.Z = origin.Z;
                return true;
            }//if
            return false;
        }//UpdateIfChanged

        /// <summary>
        /// Check if style has changed
        /// </summary>
        public bool StyleHasChanged(ECInstance instance)
        {
            // The comparison is case-insensitive because both sides are upper-cased; for example
            // "a4" against a StyleName of "A4" returns false.
            string style = instance.GetPropertyValue("Style").StringValue.ToUpper();
            if (style.CompareTo(StyleName.ToUpper()) == 0)
            {
                return false;
            }
            return true;
        }//StyleHasChanged

        /// <summary>
        /// Flags are read as CPTGTable.ReadFlag reads them ("True"/"False" as stored). SheetRotation
        /// is updated in place, so it must already exist, either from the constructor or from
        /// SerializeIn.
        /// </summary>
        public void SetFromECInstance(ECInstance instance)
        {

            // Only StyleName is taken as text; the mesh type string is mapped to the enum by the
            // element factory, and the five flags go through CPTGTable.ReadFlag.
            StyleName = instance.GetPropertyValue("Style").StringValue;
            MeshType = TGApplicationBase.Instance.ElementFactory.GetMeshType(instance.GetPropertyValue("MeshType").StringValue);
            MeshCrossSize = instance.GetPropertyValue("MeshCrossSize").DoubleValue;
            ShowMesh = CPTGTable.ReadFlag(instance, "ShowMesh");
            ShowTop = CPTGTable.ReadFlag(instance, "ShowTop");
            ShowBottom = CPTGTable.ReadFlag(instance, "ShowBottom");
            ShowLeft = CPTGTable.ReadFlag(instance, "ShowLeft");
            ShowRight = CPTGTable.ReadFlag(instance, "ShowRight");
            SheetRotation.Radian = instance.GetPropertyValue("Rotation").DoubleValue;
            VerticalLabel = instance.GetPropertyValue("VerticalLabel").StringValue;
            HorizontalLabel = instance.GetPropertyValue("HorizontalLabel").StringValue;
            LineTemplateName = instance.GetPropertyValue("LineTemplate").StringValue;
            TextStyleName = instance.GetPropertyValue("TextStyle").StringValue;
        }//SetFromECInstance

        /// <summary>
        /// updates the TGSheet object from the selected style
        /// </summary>
        public void UpdateFromStyle(ECInstance instance, ITGModel model)
        {
            // StyleName must be assigned first: every later SheetStyle access looks the style up
            // by this name, so the remaining fields are copied from the newly chosen style.
            StyleName = instance.GetPropertyValue("Style").StringValue;
            MeshType = SheetStyle.MeshType;
            MeshCrossSize = SheetStyle.MeshCrossSize;
            ShowMesh = SheetStyle.ShowMesh;
            ShowTop = SheetStyle.ShowTop;
            ShowBottom = SheetStyle.ShowBottom;
            ShowLeft = SheetStyle.ShowLeft;
            ShowRight = SheetStyle.ShowRight;
            VerticalLabel = SheetStyle.VerticalLabel;
            HorizontalLabel = SheetStyle.HorizontalLabel;
            LineTemplateName = SheetStyle.LineElementTemplate;
            TextStyleName = SheetStyle.LabelTextStyleName;

            // The instance is then rewritten from the fields just set. Its Style property is left
            // as it was, and it already holds the name read above.
            instance.SetAsString("MeshType", TGApplicationBase.Instance.ElementFactory.GetMeshtypeString(MeshType));
            // Numbers are written with the invariant culture, so 0.5 is stored as "0.5" on any
            // locale, and bool.ToString gives "True"/"False", the form ReadFlag expects.
            instance.SetAsString("MeshCrossSize", MeshCrossSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
            instance.SetAsString("ShowMesh", ShowMesh.ToString());
            instance.SetAsString("ShowTop", ShowTop.ToString());
            instance.SetAsString("ShowBottom", ShowBottom.ToString());
            instance.SetAsString("ShowLeft", ShowLeft.ToString());
            instance.SetAsString("ShowRight", ShowRight.ToString());
            // Rotation is not part of the style; the current SheetRotation is written back
            // unchanged.
            instance.SetAsString("Rotation", SheetRotation.Radian.ToString(System.Globalization.CultureInfo.InvariantCulture));
            instance.SetAsString("VerticalLabel", VerticalLabel);
            instance.SetAsString("HorizontalLabel", HorizontalLabel);
            instance.SetAsString("LineTemplate", LineTemplateName);
            instance.SetAsString("TextStyle", TextStyleName);
            // The instance is committed as Modified through a one-element change set on the
            // model's EC connection, so the edits persist only once this call returns.
            PersistenceService service = PersistenceServiceFactory.GetService();
            ChangeSet changeSet = new ChangeSet();
            changeSet.Add(instance, ChangeSetElementState.Modified);
            service.CommitChangeSet(model.ECConnection, changeSet);
        }//UpdateFromStyle
        /// <summary>
        /// updates the EC instance from the TGSheet object
        /// </summary>
        public void UpdateFromTgSheet(ECInstance instance, ITGModel model)
        {
            // Writes the same properties as UpdateFromStyle, but from the fields as they are,
            // without consulting the style. The Style property is not touched.
            instance.SetAsString("MeshType", TGApplicationBase.Instance.ElementFactory.GetMeshtypeString(MeshType));
            instance.SetAsString("MeshCrossSize", MeshCrossSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
            instance.SetAsString("ShowMesh", ShowMesh.ToString());
            instance.SetAsString("ShowTop", ShowTop.ToString());
            instance.SetAsString("ShowBottom", ShowBottom.ToString());
            instance.SetAsString("ShowLeft", ShowLeft.ToString());
            instance.SetAsString("ShowRight", ShowRight.ToString());
            instance.SetAsString("Rotation", SheetRotation.Radian.ToString(System.Globalization.CultureInfo.InvariantCulture));
            instance.SetAsString("VerticalLabel", VerticalLabel);
            instance.SetAsString("HorizontalLabel", HorizontalLabel);
            instance.SetAsString("LineTemplate", LineTemplateName);
            instance.SetAsString("TextStyle", TextStyleName);
            PersistenceService service = PersistenceServiceFactory.GetService();
            ChangeSet changeSet = new ChangeSet();
            changeSet.Add(instance, ChangeSetElementState.Modified);
            service.CommitChangeSet(model.ECConnection, changeSet);
        }//UpdateFromTgSheet
        /// <summary>
        /// returns the border used for setup dynamics
        /// </summary>
        public LineElement BorderForDynamics(Point3d point, ITGModel model)
        {
            // The result is only the border polyline at the given point, as used while the user is
            // placing the sheet. centerPoint is still recomputed for the given point, overwriting
            // the one from the stored origin.
            double rotation = SheetRotation.Radian;
            double sheetHeight = PaperToWorld(Height);
            double sheetWidth = PaperToWorld(Width);

            Point3d originPoint = comApp.Point3dFromXYZ(point.X,point.Y,point.Z);
            //the sheet plane is always 2D.
            Point3d topLeft = comApp.Point3dFromXYZ(originPoint.X, originPoint.Y, 0);
            // The given point is the sheet's lower-right corner before rotation, and the sheet
            // extends by the width toward lower X and by the height toward higher Y; for example,
            // a point of (100,50) with width 20 and height 10 gives an opposite corner of (80,60).
            Point3d bottomRigth = comApp.Point3dFromXYZ(originPoint.X - sheetWidth, originPoint.Y + sheetHeight, 0);

            //The center point is the center of Mesh text.
            //It's always vertical and horizontal regardless of the sheet rotation
            centerPoint = comApp.Point3dFromXYZ(sheetWidth / 2, sheetHeight / 2, 0);
            // centerPoint holds half the width and height at this point; the call turns these
            // offsets into a world position around the origin.
            AdjustAndRotateCenterPoint(originPoint, rotation);

            // The opposite corner is passed as the TopLeft argument and the origin as BottomRigth,
            // which gives the vertex order that the side index constants depend on.
            return CreateBorders(originPoint, rotation, bottomRigth, topLeft);
        }//BorderForDynamics

        /// <summary>
        /// adjust the central point from the origin
        /// </summary>
        void AdjustAndRotateCenterPoint(Point3d originPoint, double rotation)
        {
            //from fron origin
            centerPoint.X = originPoint.X - centerPoint.X;
            // After these lines centerPoint is the unrotated sheet centre; with origin (100,50),
            // width 20 and height 10 it becomes (90,55).
            double newCentralPointX = centerPoint.X;
            centerPoint.Y = originPoint.Y + centerPoint.Y;
            double newCentralPointY = centerPoint.Y;

            CPPoint3D originPt = new CPPoint3D(originPoint.X, originPoint.Y, 0.0);
            CPPoint3D centralPt = new CPPoint3D(centerPoint.X, centerPoint.Y, 0.0);
            CPPoint2D rotatedPoint = CPPoint2D.Rotate(originPt, centralPt, rotation);

            //for texts, clockwise rotation due microstation internal convention
            CPMath.Rotate2DPoint(originPoint.X, originPoint.Y, ref newCentralPointX, ref newCentralPointY, -rotation);
            // The stored centre is the result of CPPoint2D.Rotate around the origin by the sheet
            // rotation, and it is the only rotated value kept by this method.
            centerPoint = comApp.Point3dFromXYZ(rotatedPoint.X, rotatedPoint.Y, 0);
        }//AdjustAndRotateCenterPoint

        /// <summary>
        /// create the borders of the sheet
        /// </summary>
        LineElement CreateBorders(Point3d originPoint, double rotation, Point3d TopLeft, Point3d BottomRigth)
        {
            //create the points and rotate them
            double x = TopLeft.X;
            // Each corner is built from the two input points and rotated around the origin by the
            // negated sheet angle. With origin (100,50) and opposite corner (80,60) at zero
            // rotation, the corners are P1 (80,60), P2 (100,60), P3 (100,50) and P4 (80,50).
            double y = TopLeft.Y;
            CPMath.Rotate2DPoint(originPoint.X, originPoint.Y,
                    ref x, ref y,
                    -rotation); //for texts, clockwise rotation due microstation internal convention
            Point3d P1 = comApp.Point3dFromXYZ(x, y, 0);

            x = BottomRigth.X;
            y = TopLeft.Y;
            CPMath.Rotate2DPoint(originPoint.X, originPoint.Y,
                    ref x, ref y,
                    -rotation); //for texts, clockwise rotation due microstation internal convention
            Point3d P2 = comApp.Point3dFromXYZ(x, y, 0);

            x = BottomRigth.X;
            y = BottomRigth.Y;
            CPMath.Rotate2DPoint(originPoint.X, originPoint.Y,
                    ref x, ref y,
                    -rotation); //for texts, clockwise rotation due microstation internal convention
            Point3d P3 = comApp.Point3dFromXYZ(x, y, 0);

            x = TopLeft.X;
            y = BottomRigth.Y;
            CPMath.Rotate2DPoint(originPoint.X, originPoint.Y,
                    ref x, ref y,
                    -rotation); //for texts, clockwise rotation due microstation internal convention
            Point3d P4 = comApp.Point3dFromXYZ(x, y, 0);

            // P1 is repeated at the end so the five vertices form a closed outline of four edges;
            // InterceptAxisWithBorder walks exactly these VerticesCount-1 edges.
            Point3d[] pointsArray = new Point3d[5] { P1, P2, P3, P4, P1 };

            // The polyline is built with the sheet's line template through the base class's
            // CreateLine1.
            return CreateLine1(LineTemplateName, pointsArray);
        }//CreateBorders

        /// <summary>
        /// creates a collection of graphic elements
        /// </summary>
        public List<GraphicElement> DrawSheet()
        {
            // Same geometry as BorderForDynamics, but the origin comes from GeomSheet.PtOrigin and
            // its Z is dropped, so the sheet always lies in the Z=0 plane.
            double sheetWidth = 0;
            double sheetHeight = 0;
            double rotation = SheetRotation.Radian;

            List<GraphicElement> sheetElementCollection = new List<GraphicElement>();

            sheetHeight = PaperToWorld(Height);
            sheetWidth = PaperToWorld(Width);

            Point3d originPoint = comApp.Point3dFromXYZ(GeomSheet.PtOrigin.X, GeomSheet.PtOrigin.Y, GeomSheet.PtOrigin.Z);
            //the sheet plane is always 2D.
            Point3d topLeft = comApp.Point3dFromXYZ(originPoint.X, originPoint.Y, 0);
            Point3d bottomRigth = comApp.Point3dFromXYZ(originPoint.X - sheetWidth, originPoint.Y + sheetHeight, 0);

            //The center point is the center of Mesh text.
            //It's always vertical and horizontal regardless of the sheet rotation
            centerPoint = comApp.Point3dFromXYZ(sheetWidth / 2, sheetHeight / 2, 0);
            AdjustAndRotateCenterPoint(originPoint, rotation);

            // The border is computed before the grid because DrawGrid clips every grid line
            // against this polyline and the cross drawing reads the centerPoint set just above.
            LineElement borderPolyline = CreateBorders(originPoint, rotation, bottomRigth, topLeft);
            sheetElementCollection.Add(borderPolyline);
            // Without ShowMesh the result holds only the border polyline; with it, grid lines and
            // labels are appended to the same list.
            if (ShowMesh)
            {
                DrawGrid(borderPolyline, ref sheetElementCollection);
            }
            return sheetElementCollection;
        }//DrawSheet

        /// <summary>
        /// Grid lines are axis-aligned in world coordinates, even for a rotated sheet. Each line is
        /// first sized to the border's bounding box and then clipped to the border. The list is
        /// filled in place through the ref parameter, and the same list is also returned.
        /// </summary>
        List<GraphicElement> DrawGrid(LineElement borderPolyline, ref List<GraphicElement> sheetElementCollection)
        {
            List<LineElement> CrossGridLines = new List<LineElement>();

            Point3d referintPoint = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
            Point3d referintPoint1 = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
            // Grid spacing is PaperToWorld(0.1), and the same step is used for both axes.
            double gridSpacingOnX = PaperToWorld(0.1);
            double maxX = double.NegativeInfinity;
            double maxY = double.NegativeInfinity;
            double minX = double.PositiveInfinity;
            double minY = double.PositiveInfinity;

            //Finding out the cells' x and y dimensions.
            for (int i = 0; i < borderPolyline.VerticesCount; i++)
            {
                // Vertex access is 1-based, hence i + 1; the loop takes the bounding box over all
                // five vertices, including the repeated first one.
                Point3d point = borderPolyline.get_Vertex(i + 1);
                if (point.X > maxX)
                {
                    maxX = point.X;
                }
                if (point.Y > maxY)
                {
                    maxY = point.Y;
                }
                if (point.X < minX)
                {
                    minX = point.X;
                }
                if (point.Y < minY)
                {
                    minY = point.Y;
                }
            }//for
            // These receive the border edge numbers crossed by each grid line, in the same
            // numbering as TopIndex through LeftIndex.
            int side1Index = -1;
            int side2Index = -1;
            // The first line is at the next multiple of the spacing strictly above minX. For
            // example, minX 83.4 with spacing 10 gives floor(8.34)+1 = 9, so x starts at 90; if
            // minX were exactly 80, the first line would also be at 90. Lines stop before maxX.
            for (double x = ((Math.Floor((double)(minX / gridSpacingOnX)) + 1.0) * gridSpacingOnX); x < maxX; x = x + gridSpacingOnX)
            {
                //Intercept with boundaries.
                InterceptAxisWithBorder(borderPolyline, comApp.Point3dFromXYZ(x, minY, 0), comApp.Point3dFromXYZ(x, maxY, 0), ref referintPoint, ref referintPoint1, ref side1Index, ref side2Index);
                // For vertical lines the ends are ordered so that referintPoint is the lower one,
                // and the side indices swap with them. DrawAxesLabel relies on this order to place
                // the first label above the lower end.
                if (referintPoint1.Y < referintPoint.Y)
                {
                    Point3d pointAux = comApp.Point3dFromXYZ(referintPoint.X, referintPoint.Y, 0);
                    int I = side1Index;
                    referintPoint = referintPoint1;
                    referintPoint1 = pointAux;
                    side1Index = side2Index;
                    side2Index = I;
                }
                //Create the base line.
                LineElement baseLn = CreateLine2(LineTemplateName, referintPoint, referintPoint1);

                // Border mode draws only short ticks at both ends, Lines draws the whole clipped
                // line, and Cross keeps the line only to intersect it later. Any other mesh type
                // draws no line, but every grid line still gets its labels.
                switch (MeshType)
                {
                    case SheetMeshType.Border:
                        {
                            DrawGridTypeBorder(baseLn, false, ref sheetElementCollection);
                            break;
                        }
                    case SheetMeshType.Lines:
                        {
                            sheetElementCollection.Add(baseLn);
                            break;
                        }
                    case SheetMeshType.Cross:
                        {
                            CrossGridLines.Add(baseLn);
                            break;
                        }
                }
                //Draw axes label
                DrawAxesLabel(borderPolyline, referintPoint, referintPoint1, side1Index, side2Index, true, ref sheetElementCollection);
            }//for

            double gridSpacingOnY = PaperToWorld(0.1);
            // The horizontal pass mirrors the vertical one, with the start at the next multiple of
            // the spacing above minY.
            for (double y = ((Math.Floor((double)(minY / gridSpacingOnY)) + 1.0) * gridSpacingOnY); y < maxY; y = y + gridSpacingOnY)
            {
                //Intercept with boundaries.
                InterceptAxisWithBorder(borderPolyline, comApp.Point3dFromXYZ(minX, y, 0), comApp.Point3dFromXYZ(maxX, y, 0), ref referintPoint, ref referintPoint1, ref side1Index, ref side2Index);
                // For horizontal lines referintPoint becomes the end with the lower X.
                if (referintPoint1.X < referintPoint.X)
                {
                    Point3d pointAux = comApp.Point3dFromXYZ(referintPoint.X, referintPoint.Y, 0);
                    int I = side1Index;
                    referintPoint = referintPoint1;
                    referintPoint1 = pointAux;
                    side1Index = side2Index;
                    side2Index = I;
                }
                //Create the base line.
                LineElement baseLn = CreateLine2(LineTemplateName, referintPoint, referintPoint1);
                switch (MeshType)
                {
                    case SheetMeshType.Border:
                        {
                            DrawGridTypeBorder(baseLn, true, ref sheetElementCollection);
                            break;
                        }
                    case SheetMeshType.Lines:
                        {
                            sheetElementCollection.Add(baseLn);
                            break;
                        }
                    case SheetMeshType.Cross:
                        {
                            CrossGridLines.Add(baseLn);
                            break;
                        }
                }
                //Draw axes label
                DrawAxesLabel(borderPolyline, referintPoint, referintPoint1, side1Index, side2Index, false, ref sheetElementCollection);
            }
            //Draw the "cross" grid
            if (MeshType == SheetMeshType.Cross)
            {
                // In Cross mode the collected vertical and horizontal lines are intersected with
                // one another, and a small cross is drawn at each intersection point reported.
                Point3d intersectionPoint = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
                foreach (LineElement ln1 in CrossGridLines)
                {
                    foreach (LineElement ln2 in CrossGridLines)
                    {
                        if (ln1 != ln2)
                        {
                            // Lines from the same pass are parallel, so intersections are expected
                            // between a vertical and a horizontal line; the call's return value
                            // decides whether a cross is drawn.
                            if (CPTGmStationUtil.GetIntersectionPoint(ln1, ln2, ref intersectionPoint))
                            {
                                DrawGridTypeCross(borderPolyline, comApp.Point3dFromXYZ(intersectionPoint.X, intersectionPoint.Y, 0), System.Drawing.Color.White, ref sheetElementCollection);
                            }
                        }
                    }
                }
            }
            return sheetElementCollection;
        }//DrawGrid

        /// <summary>
        /// Draws one plus-shaped mark at ptOrigin. Each arm is cut off where it crosses the border
        /// polyline, so a cross near the edge does not stick out of the sheet.
        /// </summary>
        void DrawGridTypeCross(LineElement polyline, Point3d ptOrigin, System.Drawing.Color color, ref List<GraphicElement> sheetElementCollection)
        {
            //Compute the horizontal line.
            double deltaX = PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
            // Each arm extends PaperToWorld(MeshCrossSize / 1000 / 2) on either side of the point;
            // for example, a MeshCrossSize of 10 gives a paper half-length of 0.005 before
            // scaling.
            double x1 = ptOrigin.X - deltaX;
            double x2 = ptOrigin.X + deltaX;

            Point3d Pt1 = comApp.Point3dFromXYZ(double.PositiveInfinity,double.PositiveInfinity,0);
            Point3d Pt2 = comApp.Point3dFromXYZ(double.PositiveInfinity,double.PositiveInfinity,0);
            int P1SideIndex = -1;
            int P2SideIndex = -1;

            InterceptAxisWithBorder(polyline, comApp.Point3dFromXYZ(x1, ptOrigin.Y, 0), 
                comApp.Point3dFromXYZ(x2, ptOrigin.Y, 0), 
                ref Pt1, ref Pt2, 
                ref P1SideIndex, 
                ref P2SideIndex);

            Point3d rightEleft,leftEright;
            // Pt1 still at its infinity starting value means the horizontal arm crossed no border
            // edge, so both ends are kept.
            if (Pt1.X == double.PositiveInfinity)
            {
                leftEright = comApp.Point3dFromXYZ(x1, ptOrigin.Y, 0);
                rightEleft = comApp.Point3dFromXYZ(x2, ptOrigin.Y, 0);
            }
            else
            {
                // A crossing right of the sheet centre keeps the part from the left end to the
                // crossing; otherwise the part from the crossing to the right end is kept. Only
                // the first crossing found is used.
                if (Pt1.X > centerPoint.X)
                {
                    leftEright = comApp.Point3dFromXYZ(x1, ptOrigin.Y, 0);
                    rightEleft = comApp.Point3dFromXYZ(Pt1.X, Pt1.Y, 0);
                }
                else
                {
                    leftEright = comApp.Point3dFromXYZ(Pt1.X, Pt1.Y, 0);
                    rightEleft = comApp.Point3dFromXYZ(x2, ptOrigin.Y, 0);
                }
            }
            //Compute the vertical line.
            double deltaY = PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
            // The vertical arm is handled the same way along Y, with the side index variables
            // reused as scratch.
            double yDown = ptOrigin.Y - deltaY;
            double yUp = ptOrigin.Y + deltaY;

            Point3d Pt3 = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
            Point3d Pt4 = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);

            InterceptAxisWithBorder(polyline,
                comApp.Point3dFromXYZ(ptOrigin.X, yDown, 0),
                comApp.Point3dFromXYZ(ptOrigin.X, yUp, 0),
                ref Pt3, ref Pt4,
                ref P1SideIndex,
                ref P2SideIndex);

            Point3d upDown, downUp;
            // An infinite Pt3.Y means no crossing; otherwise a crossing above the centre keeps the
            // lower part and one below keeps the upper part.
            if (Pt3.Y == double.PositiveInfinity)
            {
                downUp = comApp.Point3dFromXYZ(ptOrigin.X, yDown, 0);
                upDown = comApp.Point3dFromXYZ(ptOrigin.X, yUp, 0);
            }
            else
            {
                if (Pt3.Y > centerPoint.Y)
                {
                    downUp = comApp.Point3dFromXYZ(ptOrigin.X, yDown, 0);
                    upDown = comApp.Point3dFromXYZ(Pt3.X, Pt3.Y, 0);
                }
                else
                {
                    downUp = comApp.Point3dFromXYZ(Pt3.X, Pt3.Y, 0);
                    upDown = comApp.Point3dFromXYZ(ptOrigin.X, yUp, 0);
                }
            }

            // Both arms are added as separate two-point lines with the sheet's line template.
            sheetElementCollection.Add(CreateLine2(LineTemplateName, leftEright, rightEleft));
            sheetElementCollection.Add(CreateLine2(LineTemplateName, downUp, upDown));
        }//DrawGridTypeCross

        /// <summary>
        /// Produces two ticks lying along the clipped grid line, one at each end where it meets the
        /// border. Each tick runs inward by half of the scaled MeshCrossSize. The horizontal flag
        /// chooses whether X or Y is shifted.
        /// </summary>
        void DrawGridTypeBorder(LineElement line, bool horizontal, ref List<GraphicElement> sheetObjectCollection)
        {
            //Kind of grid border, left and right side or top and bottom side
            Point3d BasePt1, BasePt2;
            Point3d Pt1, Pt2;
            // The original vertices stay as the tick start points; Pt1 and Pt2 are separate copies
            // that get moved.
            BasePt1 = line.get_Vertex(1);
            BasePt2 = line.get_Vertex(2);
            Pt1 = comApp.Point3dFromXYZ(BasePt1.X,BasePt1.Y,BasePt1.Z);
            Pt2 = comApp.Point3dFromXYZ(BasePt2.X,BasePt2.Y,BasePt2.Z);

            if (horizontal)
            {
                // Each copy moves toward the other end; for example, with ends at X 100 and 80 and
                // a half size of 2, the ticks run 100→98 and 80→82.
                if (BasePt1.X > BasePt2.X)
                {
                    Pt1.X = Pt1.X - PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                    Pt2.X = Pt2.X + PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                }
                else
                {
                    Pt1.X = Pt1.X + PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                    Pt2.X = Pt2.X - PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                }
            }//if horizontal
            else
            {
                if (BasePt1.Y > BasePt2.Y)
                {
                    Pt1.Y = Pt1.Y - PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                    Pt2.Y = Pt2.Y + PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                }
                else
                {
                    Pt1.Y = Pt1.Y + PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                    Pt2.Y = Pt2.Y - PaperToWorld(MeshCrossSize / 1000.0 / 2.0);
                }
            }//if horizontal
            // Each end produces one tick line, so the two lines are added in this order.
            LineElement ln = CreateLine2(LineTemplateName, BasePt1, Pt1);
            sheetObjectCollection.Add(ln);
            LineElement ln1 = CreateLine2(LineTemplateName, BasePt2, Pt2);
            sheetObjectCollection.Add(ln1);
        }//DrawGridTypeBorder

        /// <summary>
        /// Intersects the segment Pt1Row1–Pt2Row1 with each of the border's VerticesCount-1 edges.
        /// It returns up to two crossing points and the edge numbers on which they lie. The output
        /// parameters are left untouched when nothing is found, so callers seed them with infinity
        /// to detect that case.
        /// </summary>
        void InterceptAxisWithBorder(LineElement polyline, Point3d Pt1Row1, Point3d Pt2Row1, ref Point3d Pt1OutRow, ref Point3d Pt2OutRow, ref int P1SideIndex, ref int P2SideIndex)
        {
            Point3d Pt_1 = comApp.Point3dFromXYZ(double.PositiveInfinity,double.PositiveInfinity,0);
            Point3d Pt_2 = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
            Point3d Pt_3 = comApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
            // Count records how many crossings have been stored: the first crossing sets point 1,
            // and the second sets point 2.
            int Count = 0;
            for (int i = 0; i < polyline.VerticesCount - 1; i++)
            {
                Pt_1 = polyline.get_Vertex(i + 1);
                Pt_2 = polyline.get_Vertex(i + 2);
                // Temporary line elements are built for both the edge and the test segment,
                // because GetIntersectionPoint works on line elements.
                if (CPTGmStationUtil.GetIntersectionPoint(CreateLine2(LineTemplateName, Pt_1, Pt_2), CreateLine2(LineTemplateName, Pt1Row1, Pt2Row1), ref Pt_3))
                {
                    if (Count == 0)
                    {
                        Count++;
                        Pt1OutRow = comApp.Point3dFromXYZ(Pt_3.X, Pt_3.Y, 0);
                        P1SideIndex = i;
                    }
                    else
                    {
                        if (Count == 1)
                        {
                            Pt2OutRow = comApp.Point3dFromXYZ(Pt_3.X, Pt_3.Y, 0);
                            P2SideIndex = i;
                            Count++;
                        }
                        else
                        {
                            // A third or later crossing replaces point 2 only if it differs from
                            // point 1. This handles a line through a corner, which is reported
                            // once for each of the two edges meeting there.
                            if ((Pt_3.X != Pt1OutRow.X) || (Pt_3.Y != Pt1OutRow.Y))
                            {
                                Pt2OutRow = comApp.Point3dFromXYZ(Pt_3.X, Pt_3.Y, 0);
                                P2SideIndex = i;
                                Count++;
                            }
                        }
                    }
                }
            }//for
        }//InterceptAxisWithBorder

        /// <summary>
        /// Places up to two coordinate labels for one grid line, one near each end where it meets
        /// the border. A label is kept only when the side is enabled by the Show flags and the
        /// clipped line is long enough for the text. The active text height and width are changed
        /// for the duration and restored at the end.
        /// </summary>
        void DrawAxesLabel(LineElement borderPolyline, Point3d firstPoint, Point3d secondPoint, int p1SideIndex, int p2SideIndex, bool bVertical, ref List<GraphicElement> sheetObjectCollection)
        {
            //Compute the angle between the grid line that crossing the border and one leg of the intercepted border.
            Point3d borderVertex = borderPolyline.get_Vertex(p1SideIndex + 1);
            // The edge vertices at p1SideIndex and p2SideIndex give the direction of each crossed
            // border edge, passed on as azimuths.
            Point3d referintPoint = borderPolyline.get_Vertex(p1SideIndex + 2);

            CPAzimuth borderAzimuth = new CPAzimuth(borderVertex.X, borderVertex.Y, referintPoint.X, referintPoint.Y);
            Point3d borderPt = borderPolyline.get_Vertex(p2SideIndex + 1);
            Point3d otherRef = borderPolyline.get_Vertex(p2SideIndex + 2);
            CPAzimuth otherRef2 = new CPAzimuth(borderPt.X, borderPt.Y, otherRef.X, otherRef.Y);
            // ang1 and ang2 are the angles that ComputeTextCoordinate uses to push each label
            // further along the line, clear of a slanted border.
            double ang1 = CalculateInterceptionAngle(bVertical, borderAzimuth, p1SideIndex, true);

            double ang2 = CalculateInterceptionAngle(bVertical, otherRef2, p2SideIndex, false);

            string text = "";
            if (bVertical)
            {
                // A vertical grid line is labelled with its X and a horizontal one with its Y,
                // rounded to one decimal; for example, the prefix "E" with X 1234.567 gives
                // "E1234.6".
                text = VerticalLabel + System.Math.Round(firstPoint.X, 1);
            }
            else
            {
                text = HorizontalLabel + System.Math.Round(firstPoint.Y, 1);
            }

            // The active settings are changed below so that text is created at the chosen style's
            // size, and these saved values are restored at the end of the method.
            double oldHeight = comApp.ActiveSettings.TextStyle.Height;
            double oldWidth = comApp.ActiveSettings.TextStyle.Width;
            TextStyle txtStyle = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile,this.TextStyleName);

            // If the configured text style name is not found in the design file, the active text
            // style is used instead.
            if (txtStyle == null)
            {
                txtStyle = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, comApp.ActiveSettings.TextStyle.Name);
            }

            comApp.ActiveSettings.TextStyle.Height = txtStyle.Height;
            comApp.ActiveSettings.TextStyle.Width = txtStyle.Width;

            Matrix3d textPrincipalMatrix3D = comApp.Matrix3dIdentity();

            // This element is only used to measure the label's total size; it is not added to the
            // output.
            TextElement grafLabel = CreateText(TextStyleName, text, ref firstPoint,ref textPrincipalMatrix3D);
            grafLabel.TextStyle.Font = txtStyle.Font;
            grafLabel.TextStyle.Height = txtStyle.Height;
            grafLabel.TextStyle.Width = txtStyle.Width;
            grafLabel.Color = txtStyle.Color;
            grafLabel.TextStyle.Justification = Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationLeftBottom;

            Point3d InitTextPosition1 = comApp.Point3dFromXYZ(firstPoint.X, firstPoint.Y,0);
            Point3d InitTextPosition2 = comApp.Point3dFromXYZ(secondPoint.X, secondPoint.Y,0);
            double textAngle = 0;
            double text1NecessarySpace = 0;
            double text2NecessarySpace = 0;

            // Start positions, text angle and the space each label needs along the line are all
            // returned through the ref parameters.
            ComputeTextCoordinate(grafLabel, ang1, ang2, bVertical,
                        ref InitTextPosition1, ref InitTextPosition2,
                        ref textAngle, ref text1NecessarySpace, ref text2NecessarySpace);

            // Both labels share one rotation about the Z axis, so they read in the same direction.
            Matrix3d textMatrix = comApp.Matrix3dFromAxisAndRotationAngle(2, textAngle);
            TextElement text1 = CreateText(TextStyleName, text, ref InitTextPosition1, ref textMatrix);
            text1.TextStyle.Font = txtStyle.Font;
            text1.TextStyle.Height = txtStyle.Height;
            text1.TextStyle.Width = txtStyle.Width;
            text1.Color = txtStyle.Color;
            text1.TextStyle.Justification = Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationLeftBottom;

            TextElement text2 = CreateText(TextStyleName, text, ref InitTextPosition2, ref textMatrix);
            text2.TextStyle.Font = txtStyle.Font;
            text2.TextStyle.Height = txtStyle.Height;
            text2.TextStyle.Width = txtStyle.Width;
            text2.Color = txtStyle.Color;
            text2.TextStyle.Justification = Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationLeftBottom;

            //require two texts
            bool P1ShowText = false;
            // A label is eligible when the edge it sits on, numbered as in the side index
            // constants, has its Show flag set.
            bool P2ShowText = false;
            //verify if necessary to indicate the coordinate according crossing border border option.
            if ((p1SideIndex == TopIndex && ShowTop) ||
                (p1SideIndex == RightIndex && ShowRight) ||
                (p1SideIndex == BottomIndex && ShowBottom) ||
                (p1SideIndex == LeftIndex && ShowLeft))
            {
                P1ShowText = true;
            }
            if ((p2SideIndex == TopIndex && ShowTop) ||
                (p2SideIndex == RightIndex && ShowRight) ||
                (p2SideIndex == BottomIndex && ShowBottom) ||
                (p2SideIndex == LeftIndex && ShowLeft))
            {
                P2ShowText = true;
            }

            // The gap kept between two labels on the same line is 0.002 times CurrentScale; for
            // example, a scale of 1000 gives 2 world units.
            double factor = 0.002 * CurrentScale;
            double spaceBetweenText = 0;
            double distP1P2 = comApp.Point3dDistanceXY(ref firstPoint, ref secondPoint);
            // When both labels are wanted but do not fit together, only one is kept: the first if
            // the line is longer than its required space, otherwise the second if it fits.
            if ((P1ShowText == true) && (P2ShowText == true))
            {
                spaceBetweenText = text1NecessarySpace + factor + text2NecessarySpace;
                if (distP1P2 >= spaceBetweenText)
                {
                    sheetObjectCollection.Add(text1);
                    sheetObjectCollection.Add(text2);
                }
                else
                {
                    if (distP1P2 > text1NecessarySpace)
                    {
                        sheetObjectCollection.Add(text1);
                    }
                    else
                    {
                        if (distP1P2 > text2NecessarySpace)
                        {
                            sheetObjectCollection.Add(text2);
                        }
                        else
                        {
                            P1ShowText = false;
                            P2ShowText = false;
                        }
                    }
                }
            }
            else
            {
                // With a single eligible label, it is added only if the line is longer than the
                // space it needs; otherwise no label is drawn.
                if (P1ShowText == true)
                {
                    if (distP1P2 > text1NecessarySpace)
                    {
                        sheetObjectCollection.Add(text1);
                    }
                }
                else
                {
                    if (P2ShowText == true)
                    {
                        if (distP1P2 > text2NecessarySpace)
                        {
                            sheetObjectCollection.Add(text2);
                        }
                    }
                }
            }//if
            // Restores the active text size saved at the start, so later text created in the
            // session keeps its earlier size.
            comApp.ActiveSettings.TextStyle.Height = oldHeight;
            comApp.ActiveSettings.TextStyle.Width = oldWidth;
        }//DrawAxesLabel

        /// <summary>
        /// Returns the angle between a grid line and the border edge it crosses, in radians.
        /// ComputeTextCoordinate adds a displacement only for a result strictly between 0 and π/2,
        /// so the value 0 and the larger complementary angle both mean no displacement.
        /// </summary>
        double CalculateInterceptionAngle(bool bVertical, CPAzimuth azimSide, int sideIndex, bool bIsP1)
        {
            CPAzimuth orientation = new CPAzimuth((bVertical) ? 0 : Math.PI * 0.5);
            // Only exact multiples of a right angle take this path, and the result π/2 gives no
            // displacement. A rotation that is only numerically close to them goes through the
            // table below.
            if ((SheetRotation.Radian == 0.0) ||
                (SheetRotation.Radian == (Math.PI * 2.0)) ||
                (SheetRotation.Radian == (Math.PI * 0.5)) ||
                (SheetRotation.Radian == Math.PI) ||
                (SheetRotation.Radian == (Math.PI * 1.5)))
            {
                return (Math.PI * 0.5);
            }

            double dSheetRotation;
            // The rotation is folded into the range 0 to π, since a line meets the rotated border
            // at the same angles after a half turn.
            if (SheetRotation.Radian < Math.PI)
            {
                dSheetRotation = (SheetRotation.Radian);
            }
            else
            {
                dSheetRotation = SheetRotation.Radian - Math.PI;
            }

            double anglePositive;
            // For example, a rotation of 120° gives anglePositive = |90° − 120°| = 30°, and 200°
            // folds to 20° and gives anglePositive 20°.
            if (dSheetRotation < (Math.PI * 0.5))
            {
                anglePositive = dSheetRotation;
            }
            else
            {
                anglePositive = Math.Abs((Math.PI * 0.5) - dSheetRotation);
            }

            // The supplementary angle; with anglePositive 30° this is 150°, which lies above π/2
            // and so produces no displacement.
            double angleNegative = Math.PI - anglePositive;


            // After the early return above, this can only be one of NE, SE, SW or NW.
            SheetQuadrant orientaSheet = GetSheetQuadrant();


            // The branches below pick anglePositive or angleNegative by grid direction, by which
            // end (first or second), by crossed edge and by quadrant. Any combination not listed
            // keeps 0.
            double angInRet = 0.0;
            //Compute quadrant of sheet
            if (bVertical)
            {
                //Kind of compute: Left or Right.
                if (bIsP1 == true)
                {
                    if (sideIndex == TopIndex)
                    {
                        if (orientaSheet == SheetQuadrant.SE) angInRet = anglePositive;
                        else if (orientaSheet == SheetQuadrant.SW) angInRet = angleNegative;
                    }
                    else if (sideIndex == RightIndex)
                    {
                        if (orientaSheet == SheetQuadrant.NE || orientaSheet == SheetQuadrant.SE)
                        {
                            angInRet = angleNegative;
                        }
                    }
                    else if (sideIndex == BottomIndex)
                    {
                        if (orientaSheet == SheetQuadrant.NE) angInRet = anglePositive;
                        else if (orientaSheet == SheetQuadrant.NW) angInRet = angleNegative;
                    }
                    else
                    {
                        if (orientaSheet == SheetQuadrant.SW || orientaSheet == SheetQuadrant.NW) angInRet = anglePositive;
                    }
                }
                else
                {
                    if (sideIndex == TopIndex)
                    {
                        if (orientaSheet == SheetQuadrant.NE) angInRet = angleNegative;
                        else if (orientaSheet == SheetQuadrant.NW) angInRet = anglePositive;
                    }
                    else
                    {
                        if (sideIndex == RightIndex)
                        {
                            if (orientaSheet == SheetQuadrant.SW || orientaSheet == SheetQuadrant.NW) angInRet = angleNegative;
                        }
                        else
                        {
                            if (sideIndex == BottomIndex)
                            {
                                if (orientaSheet == SheetQuadrant.SE) angInRet = angleNegative;
                                else if (orientaSheet == SheetQuadrant.SW) angInRet = anglePositive;
                            }
                            else
                            {
                                if (orientaSheet == SheetQuadrant.NE || orientaSheet == SheetQuadrant.SE) angInRet = anglePositive;
                            }
                        }
                    }
                }
            }//if bVertical
            else
            {
                if (bIsP1 == true)
                {
                    if (sideIndex == TopIndex)
                    {
                        if (orientaSheet == SheetQuadrant.SW) angInRet = anglePositive;
                        else if (orientaSheet == SheetQuadrant.NW) angInRet = angleNegative;
                    }
                    else
                    {
                        if (sideIndex == RightIndex)
                        {
                            if (orientaSheet == SheetQuadrant.SE || orientaSheet == SheetQuadrant.SW) angInRet = angleNegative;
                        }
                        else
                        {
                            if (sideIndex == BottomIndex)
                            {
                                if (orientaSheet == SheetQuadrant.NE) angInRet = angleNegative;
                                else if (orientaSheet == SheetQuadrant.SE) angInRet = anglePositive;
                            }
                            else
                            {
                                if (orientaSheet == SheetQuadrant.NE || orientaSheet == SheetQuadrant.NW) angInRet = anglePositive;
                            }
                        }
                    }
                }
                else
                {
                    if (sideIndex == TopIndex)
                    {
                        if (orientaSheet == SheetQuadrant.NE) angInRet = anglePositive;
                        else if (orientaSheet == SheetQuadrant.SE) angInRet = angleNegative;
                    }
                    else
                    {
                        if (sideIndex == RightIndex)
                        {
                            if (orientaSheet == SheetQuadrant.NE || orientaSheet == SheetQuadrant.NW) angInRet = angleNegative;
                        }
                        else
                        {
                            if (sideIndex == BottomIndex)
                            {
                                if (orientaSheet == SheetQuadrant.SW) angInRet = angleNegative;
                                else if (orientaSheet == SheetQuadrant.NW) angInRet = anglePositive;
                            }
                            else
                            {
                                if (orientaSheet == SheetQuadrant.SE || orientaSheet == SheetQuadrant.SW) angInRet = anglePositive;
                            }
                        }
                    }
                }
            }
            return angInRet;
        }//CalculateInterceptionAngle


        /// <summary>
        /// Works out where the two labels start, their common text angle, and how much length of
        /// the grid line each one needs. It starts from a base offset of 1.5e-3 times CurrentScale
        /// in X and Y, adds a further shift along the line when the border crosses at a sharp
        /// angle, then chooses offsets and angle by the sheet quadrant.
        /// </summary>
        void ComputeTextCoordinate(TextElement grafLabel, double angInP1, double angInP2, bool bVertical, ref Point3d textInitPositionP1, ref Point3d textInitPositionP2, ref double textAngle, ref double text1NecessarySpace, ref double text2NecessarySpace)
        {
            // With CurrentScale 1000, both base offsets come to 1.5 world units.
            double deltaX = 1.5 * 1.0E-3;
            double deltaY = 1.5 * 1.0E-3;
            double textWidth = 0;//final sizes computed from text size.

            textAngle = 0.0;

            double horizontalDist1Internal = deltaX * CurrentScale;
            double verticalDist1Internal = deltaY * CurrentScale;
            double displacedX = 0.0, displacedY = 0.0;

            double textHeight;
            // Width and height come from the measuring element created at the default orientation
            // in DrawAxesLabel.
            grafLabel.GetTotalTextSize(out textWidth, out textHeight);

            // The clearance is the text height plus 0.002·CurrentScale times the base offset. With
            // scale 1000 and an offset of 1.5, that is textHeight + 3.
            double totalInsertLabelLineHorizontal = textHeight + 0.0020 * CurrentScale * (bVertical ? horizontalDist1Internal : verticalDist1Internal);

            // A sharp crossing angle pushes the label further along the line by clearance /
            // tan(angle); for example, 30° multiplies the clearance by about 1.73. No shift is
            // added for 0 or for π/2 and above.
            if (angInP1 != 0.0 && angInP1 < Math.PI * 0.5)
            {
                displacedX = totalInsertLabelLineHorizontal / Math.Tan(angInP1);
            }

            // The extra shift is added to the offset that runs along the grid line: vertical for
            // vertical lines, horizontal for horizontal ones.
            if (bVertical == true)
            {
                verticalDist1Internal += displacedX;
            }
            else
            {
                horizontalDist1Internal += displacedX;
            }

            double horizontalDist2Internal = deltaX * CurrentScale;
            double verticalDist2Internal = deltaY * CurrentScale;

            if (angInP2 != 0.0 && angInP2 < Math.PI * 0.5)
            {
                displacedY = totalInsertLabelLineHorizontal / Math.Tan(angInP2);
            }
            // Copy of the text width, used for the second label's space and position.
            double text2NecessarySpaceT = textWidth;

            if (bVertical == true)
            {
                verticalDist2Internal += displacedY;
            }
            else
            {
                horizontalDist2Internal += displacedY;
            }

            // Vertical lines get a text angle of π/2 for quadrants N, NE, W and NW, and 1.5π for
            // E, SE, S and SW. Horizontal lines get 0 for N, NE, E and SE, and π/2 for S, SW, W
            // and NW.
            SheetQuadrant sheeQuadrant = GetSheetQuadrant();

            if (bVertical == true)
            {
                // The space a label needs along the line is its along-line offset plus the text
                // width; DrawAxesLabel compares this with the clipped line length.
                text1NecessarySpace = verticalDist1Internal + textWidth;
                text2NecessarySpace = text2NecessarySpaceT + verticalDist2Internal;
                // For vertical lines the first label is placed at the lower end plus the offset.
                // The second label's start is moved down past the offset by one further text
                // width.
                if (sheeQuadrant == SheetQuadrant.N || sheeQuadrant == SheetQuadrant.NE)
                {
                    textInitPositionP1.X = textInitPositionP1.X - horizontalDist1Internal;
                    textInitPositionP1.Y = textInitPositionP1.Y + verticalDist1Internal;

                    textInitPositionP2.X = textInitPositionP2.X - horizontalDist2Internal;
                    textInitPositionP2.Y = textInitPositionP2.Y - (verticalDist2Internal + text2NecessarySpaceT);

                    textAngle = Math.PI / 2.0;
                }
                else if (sheeQuadrant == SheetQuadrant.E || sheeQuadrant == SheetQuadrant.SE)
                {
                    // In this branch the first label's start is lifted by an extra text width
                    // instead, and the second label is lowered by the offset only, matching the
                    // opposite text angle.
                    textInitPositionP1.X = textInitPositionP1.X + horizontalDist1Internal;
                    textInitPositionP1.Y = textInitPositionP1.Y + (verticalDist1Internal + textWidth);

                    textInitPositionP2.X = textInitPositionP2.X + horizontalDist2Internal;
                    textInitPositionP2.Y = textInitPositionP2.Y - verticalDist2Internal;

                    textAngle = 1.5 * Math.PI;
                }
                else if (sheeQuadrant == SheetQuadrant.S || sheeQuadrant == SheetQuadrant.SW)
                {
                    textInitPositionP1.X = textInitPositionP1.X + horizontalDist1Internal;
                    textInitPositionP1.Y = textInitPositionP1.Y + (verticalDist1Internal + textWidth);

                    textInitPositionP2.X = textInitPositionP2.X + horizontalDist2Internal;
                    textInitPositionP2.Y = textInitPositionP2.Y - verticalDist2Internal;

                    textAngle = 1.5 * Math.PI;
                }
                else if (sheeQuadrant == SheetQuadrant.W || sheeQuadrant == SheetQuadrant.NW)
                {
                    textInitPositionP1.X = textInitPositionP1.X - horizontalDist1Internal;
                    textInitPositionP1.Y = textInitPositionP1.Y + verticalDist1Internal;

                    textInitPositionP2.X = textInitPositionP2.X - horizontalDist2Internal;
                    textInitPositionP2.Y = textInitPositionP2.Y - (verticalDist2Internal + text2NecessarySpaceT);

                    textAngle = Math.PI / 2.0;
                }
            }//if bVertical true
            else
            {
                // For horizontal lines the along-line offset is horizontal, so the required space
                // is measured along X.
                text1NecessarySpace = horizontalDist1Internal + textWidth;
                text2NecessarySpace = text2NecessarySpaceT + horizontalDist2Internal;

                // The first label starts right of the lower-X end. The second label's start is
                // moved left past the offset by one further text width.
                if (sheeQuadrant == SheetQuadrant.N || sheeQuadrant == SheetQuadrant.NE)
                {
                    textInitPositionP1.X = textInitPositionP1.X + horizontalDist1Internal;
                    textInitPositionP1.Y = textInitPositionP1.Y + verticalDist1Internal;

                    textInitPositionP2.X = textInitPositionP2.X - (horizontalDist2Internal + text2NecessarySpaceT);
                    textInitPositionP2.Y = textInitPositionP2.Y + verticalDist2Internal;

                    textAngle = 0.0;
                }
                else if (sheeQuadrant == SheetQuadrant.E || sheeQuadrant == SheetQuadrant.SE)
                {
                    textInitPositionP1.X = textInitPositionP1.X + horizontalDist1Internal;
                    textInitPositionP1.Y = textInitPositionP1.Y + verticalDist1Internal;

                    textInitPositionP2.X = textInitPositionP2.X - (horizontalDist2Internal + text2NecessarySpaceT);
                    textInitPositionP2.Y = textInitPositionP2.Y + verticalDist2Internal;

                    textAngle = 0.0;
                }
                else if (sheeQuadrant == SheetQuadrant.S || sheeQuadrant == SheetQuadrant.SW)
                {
                    // In this branch the first label's start is shifted right by an extra text
                    // width and moved below the line, while the second label is offset left and
                    // down by the offsets alone.
                    textInitPositionP1.X = textInitPositionP1.X + (horizontalDist1Internal + textWidth);
                    textInitPositionP1.Y = textInitPositionP1.Y - verticalDist1Internal;

                    textInitPositionP2.X = textInitPositionP2.X - horizontalDist2Internal;
                    textInitPositionP2.Y = textInitPositionP2.Y - verticalDist2Internal;

                    textAngle = Math.PI / 2.0;
                }
                else if (sheeQuadrant == SheetQuadrant.W || sheeQuadrant == SheetQuadrant.NW)
                {
                    textInitPositionP1.X = textInitPositionP1.X + (horizontalDist1Internal + textWidth);
                    textInitPositionP1.Y = textInitPositionP1.Y - verticalDist1Internal;

                    textInitPositionP2.X = textInitPositionP2.X - horizontalDist2Internal;
                    textInitPositionP2.Y = textInitPositionP2.Y - verticalDist2Internal;

                    textAngle = Math.PI / 2.0;
                }
            }//if bVertical false
        }//ComputeTextCoordinate


        /// <summary>
        /// Classifies the rotation in radians into one of eight sectors: exact multiples of π/2
        /// give N, E, S or W, and the open ranges between them give NE, SE, SW or NW.
        /// </summary>
        SheetQuadrant GetSheetQuadrant()
        {
            // Exact equality is used, so only these exact values map to N; 2π counts as N as well.
            if (SheetRotation.Radian == 0.0 || SheetRotation.Radian == (Math.PI * 2.0))
            {
                return SheetQuadrant.N;
            }
            if (SheetRotation.Radian == (Math.PI * 0.5))
            {
                return SheetQuadrant.E;
            }
            if (SheetRotation.Radian == Math.PI)
            {
                return SheetQuadrant.S;
            }
            if (SheetRotation.Radian == (Math.PI * 1.5))
            {
                return SheetQuadrant.W;
            }
            // For example, 0.3 gives NE, 2.0 gives SE and 4.0 gives SW.
            if (SheetRotation.Radian > 0.0 && SheetRotation.Radian < (Math.PI * 0.5))
            {
                return SheetQuadrant.NE;
            }
            if (SheetRotation.Radian > (Math.PI * 0.5) && SheetRotation.Radian < Math.PI)
            {
                return SheetQuadrant.SE;
            }
            if (SheetRotation.Radian > Math.PI && SheetRotation.Radian < (Math.PI * 1.5))
            {
                return SheetQuadrant.SW;
            }

            // Everything left lands here: the open range from 1.5π to 2π, but also negative angles
            // and values above 2π, for example 7.0.
            return SheetQuadrant.NW;
        }//GetSheetQuadrant
        /// <summary>
        /// deserialize
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base class reads its own data first, including the Version checked next, so the
            // read order must match SerializeOut.
            base.SerializeIn(binStream);

            // Only version 1 data is read here; for any other version the sheet fields keep the
            // values they already had.
            if (this.Version == 1)
            {   //read version 1 file
                GeomSheet = new CPSheet();
                GeomSheet.SerializeIn(binStream);
                SheetRotation = new CPAngle();
                SheetRotation.SerializeIn(binStream);
                // The field order mirrors SerializeOut exactly: geometry, rotation, mesh type as
                // Int32, the five flags, cross size, then the four strings.
                MeshType = (SheetMeshType)binStream.ReadInt32();
                ShowMesh = binStream.ReadBoolean();
                ShowTop = binStream.ReadBoolean();
                ShowBottom = binStream.ReadBoolean();
                ShowLeft = binStream.ReadBoolean();
                ShowRight = binStream.ReadBoolean();
                MeshCrossSize = binStream.ReadDouble();
                HorizontalLabel = binStream.ReadString();
                VerticalLabel = binStream.ReadString();
                TextStyleName = binStream.ReadString();
                LineTemplateName = binStream.ReadString();
            }
        }//SerializeIn
        /// <summary>
        /// serialize
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The Version written by the base is not checked here, so the layout below is what
            // SerializeIn expects under version 1.
            base.SerializeOut(binStream);

            // GeomSheet and SheetRotation must be set before writing, since their own SerializeOut
            // is called on them.
            GeomSheet.SerializeOut(binStream);
            SheetRotation.SerializeOut(binStream);
            binStream.Write((Int32)MeshType);
            binStream.Write(ShowMesh);
            binStream.Write(ShowTop);
            binStream.Write(ShowBottom);
            binStream.Write(ShowLeft);
            binStream.Write(ShowRight);
            binStream.Write(MeshCrossSize);
            // BinaryWriter.Write(string) throws ArgumentNullException for null, so the labels and
            // style names need non-null values to serialize.
            binStream.Write(HorizontalLabel);
            binStream.Write(VerticalLabel);
            binStream.Write(TextStyleName);
            binStream.Write(LineTemplateName);
        }//SerializeOut
        public void WriteConstructionData(ITGModel model, ulong sheetElementID)
        {
            // ElementId is set before SaveToMemory, so the saved buffer is produced after the
            // element id has been assigned.
            this.ElementId = sheetElementID;
            // The buffer is attached to the element with the given id, tagged with this object's
            // construction data type, Sheet.
            byte[] buffer = this.SaveToMemory();
            TGXAttribute.AddConstructionData(model, buffer, buffer.Length, sheetElementID, this.ConstructionDataType);            
        }//WriteConstructionData
        /// <summary>
        /// Returns null when the element has no construction data; otherwise builds a new sheet
        /// from the stored buffer.
        /// </summary>
        public static CPTGSheet ReadConstructionData(CPGraphDoc graphDoc,ITGModel model, ulong sheetElementID)
        {
            byte[] buffer = TGXAttribute.ReadConstructionData(model, sheetElementID);
            if (buffer == null)
            {
                return null;
            }
            else
            {
                // The parameterless constructor is used, so every sheet field comes from the
                // buffer.
                CPTGSheet retObj = new CPTGSheet();
                retObj.Model = model;
                retObj.DrawingDoc = graphDoc;
                retObj.ReadFromMemory(buffer);
                // Model and DrawingDoc are assigned both before and after ReadFromMemory, so they
                // are present during the read and hold the given values afterwards, whatever the
                // read assigned.
                retObj.DrawingDoc = graphDoc;
                retObj.Model = model;
                return retObj;
            }
                        
        }//ReadConstructionData
    }//class CPTGSheet
}//namespace
