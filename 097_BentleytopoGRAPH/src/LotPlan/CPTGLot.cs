/*
 * Models one surveyed lot as a closed chain of MicroStation boundary elements, backed by a
 * serializable CPLot record, and splits it into two parts where the first has a requested area.
 * The graph-document constructor builds the shape and the record from an ordered element sequence.
 * PrepareDivision, or the copy constructor, then fills CseTraverse, ListTraverse, the bounding box
 * and MaxLength, which DivideLot and both AdjustAreas searches read. Each search bisects either a
 * line offset or a rotation angle, calls DivideLot at every step to assemble the two part
 * sequences, and measures the first one's area. UpdateDividedElement then writes a cut piece back
 * into the model.
 */
using System;
using System.Collections.Generic;
using System.IO;

//  TopoGRAPH
using Bentley.topoGRAPH.ObjectCreation;
using BD = Bentley.Interop.MicroStationDGN;
using BM = Bentley.MicroStation;
using BMI=Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>
    /// Holds drawing-side state (csElement, CseTraverse, ListTraverse, bounds) alongside the stored
    /// record in Lot. Beyond the base data, SerializeOut writes only Lot.
    /// </summary>
    public class CPTGLot : CPTGMicrostationObject
    {
        #region Declarations
        /// <summary>
        /// Closed shape built by the graph-document constructor from the lot sequence. GetExactArea
        /// and GetExactPerimeter read it; the other constructors leave it null.
        /// </summary>
        public BD.ComplexShapeElement csElement;
        #endregion
        #region Properties

        /// <summary>
        /// Open complex string rebuilt from Lot.BoundaryElements. Every intersection test in the
        /// division searches runs against it.
        /// </summary>
        public BD.ComplexStringElement CseTraverse { get; set; }
        /// <summary>
        /// Sub-elements of CseTraverse in traverse order. The indexes from GetBoundaryElementIdx,
        /// and the idxFirst and idxSecond outputs, point into this list.
        /// </summary>
        public List<BD.Element> ListTraverse { get; set; }

        /// <summary>
        /// Set by GetMaxMin. Their X and Y give the four bounding-box corners used by
        /// GetBaseLinePoint and GetLeftRightBasePoints.
        /// </summary>
        public BD.Point3d Min { get; set; }
        public BD.Point3d Max { get; set; }
        /// <summary>
        /// Position of this lot inside its block's Lots collection, found by Guid in
        /// PrepareDivision.
        /// </summary>
        public int LotCollectionIndex { get; set; }
        /// <summary>
        /// Larger of the box's X and Y extents. The searches use twice this as a scan length, so
        /// their lines reach across the whole lot.
        /// </summary>
        public double MaxLength { get; set; }

        public int SelectedLotPlanIdx { get; set; }
        public int SelectedBlockIdx { get; set; }
        #endregion
        #region Overrides
        #region Properties
        public override topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType
        {
            get
            {
                return topoGRAPH_CONSTRUCTIONDATATYPE.Lot;
            }
        }
        /// <summary>
        /// Stays null after the parameterless constructor until SerializeIn reads a version 1
        /// stream or a caller assigns it. Name, BlockName and the Str properties dereference it.
        /// </summary>
        public TortaTix.GeoReferencing.CPLot Lot
        {
            get;
            set;
        }
        public String Name
        {
            get { return Lot.Name; }
            set { Lot.Name = value; }
        }
        public string BlockName
        {
            get { return Lot.BlockName; }
            set { Lot.BlockName = value; }
        }
        /// <summary>
        /// The getter always formats the numeric Lot.Area with precision 2 and appends the unit.
        /// The setter stores into Lot.StrArea, which this getter never reads back.
        /// </summary>
        public String StrArea
        {
            get { return TGLotCreationCmd.GetDimensionString(Lot.Area, 2) + " m2."; }
            set { Lot.StrArea = value; }
        }
        /// <summary>
        /// Same split as StrArea: it reads Lot.Perimeter with precision 3 and writes
        /// Lot.StrPerimeter.
        /// </summary>
        public String StrPerimeter
        {
            get { return TGLotCreationCmd.GetDimensionString(Lot.Perimeter, 3) + " m."; }
            set { Lot.StrPerimeter = value; }
        }
        #endregion
        #endregion
        #region Constructors
        /// <summary>
        /// Passes an empty name and no document to the base. Lot and all traverse state stay null.
        /// </summary>
        public CPTGLot()
            : base("", null)
        {
        }

        /// <summary>
        /// Builds the lot from an ordered sequence of boundary elements. It flattens vertex-list
        /// elements in place, joins all elements into a closed shape for area and perimeter, and
        /// records each element's endpoints and nearest point elements in a new CPLot.
        /// </summary>
        public CPTGLot(CPGraphic.Document.CPGraphDoc graphDoc, List<BD.Element> lotSequence,
            int selectedLotPlanIdx, int selectedBlockIdx)
            : base("", graphDoc)
        {
            BD.ChainableElement[] lots = new BD.ChainableElement[lotSequence.Count];
            Bentley.Interop.MicroStationDGN.VertexList oldVertexList;
            // Rewrites each vertex with its own X and Y. Point3dFromXY sets Z to 0, so line-type
            // elements are moved onto the zero plane in the caller's own element objects.
            for (int i = 0; i < lotSequence.Count; i++)
            {
                BD.Element element = lotSequence[i];
                if (element.IsVertexList())
                {
                    oldVertexList = element.AsVertexList();
                    BD.Point3d[] points = oldVertexList.GetVertices();
                    for (int k = 0; k < oldVertexList.VerticesCount; k++)
                    {
                        BD.Point3d point = comApp.Point3dFromXY(points[k].X, points[k].Y);
                        oldVertexList.ModifyVertex(k, ref point);
                    }
                }
                // Every element must be chainable. The shape links them in list order, so each one
                // should start where the previous one ends.
                lots[i] = element.AsChainableElement();
            }    
            // Fill mode none creates an outline only. The shape is used just to measure the area
            // and perimeter.
            csElement = comApp.CreateComplexShapeElement1(ref lots, BD.MsdFillMode.msdFillModeNone);
            SelectedBlockIdx = selectedBlockIdx;
            SelectedBlockIdx = selectedBlockIdx;
            // The current model, seen as ITGElements, provides the nearest surveyed point element
            // for each boundary endpoint.
            ITGModel currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            ITGElements tGModel = currentModel as ITGElements;
            this.Lot = new TortaTix.GeoReferencing.CPLot();
            this.Lot.LotPlanIdx = selectedLotPlanIdx;
            this.Lot.BlockIdx = selectedBlockIdx;
            // Copies the block's name at creation. selectedLotPlanIdx and selectedBlockIdx must be
            // valid indexes into graphDoc.LotPlans and its Blocks.
            this.Lot.BlockName = graphDoc.LotPlans[selectedLotPlanIdx].Blocks[selectedBlockIdx].Name;
            this.Lot.Area = csElement.Area();
            this.Lot.Perimeter = csElement.Perimeter();
            this.Lot.BoundaryElements = new TortaTix.GeoReferencing.CPBoundElementCollection();
            // A second pass over the same elements. Vertex-list elements were flattened above, so
            // their stored endpoints have a Z of 0.
            foreach (BD.Element element in lotSequence)
            {
                BD.Point3d start = element.AsChainableElement().StartPoint;
                BD.Point3d end = element.AsChainableElement().EndPoint;
                TortaTix.GeoReferencing.CPBoundElement boundElement = new TortaTix.GeoReferencing.CPBoundElement();
                boundElement.ElementID = (UInt64)element.ID64;
                boundElement.StartCP3DPoint = new TortaTix.Point.CPPoint3D(start.X, start.Y,start.Z);
                boundElement.EndCP3DPoint = new TortaTix.Point.CPPoint3D(end.X, end.Y, end.Z);
                // Looks up the point element lying within 0.002 of each endpoint. The returned id
                // is stored as UInt64 as it stands.
                boundElement.StartTGPointID = (UInt64)tGModel.GetClosestPointElement(boundElement.StartCP3DPoint, 0.002);
                boundElement.EndTGPointID = (UInt64)tGModel.GetClosestPointElement(boundElement.EndCP3DPoint, 0.002);                   
                Lot.BoundaryElements.Add(boundElement);
            }
            // The traverse sense is computed from the complete ordered boundary, so it must come
            // after the loop.
            Lot.Sense = TGUtilities.GetTraverseSense(Lot.BoundaryElements);
        }
        /// <summary>
        /// Builds a working copy from another lot. CseTraverse is rebuilt from the stored boundary
        /// rather than taken from tgLot, and the record is a new CPLot built from the source's
        /// record.
        /// </summary>
        public CPTGLot(CPTGLot tgLot)
        {
            this.CseTraverse = TGUtilities.CreateComplexStringElement(tgLot.Lot.BoundaryElements);
            this.ListTraverse = new List<BD.Element>();
            BD.ElementEnumerator enumerator = this.CseTraverse.GetSubElements();
            while (enumerator.MoveNext())
            {
                BD.Element element = enumerator.Current;
                this.ListTraverse.Add(element);
            }
            // Copies the bounds, MaxLength and indexes, so the copy can be divided without calling
            // PrepareDivision.
            this.ElementId = tgLot.ElementId;
            this.Min = tgLot.Min;
            this.Max = tgLot.Max;
            this.LotCollectionIndex = tgLot.LotCollectionIndex;
            this.MaxLength = tgLot.MaxLength;
            this.SelectedLotPlanIdx = tgLot.SelectedLotPlanIdx;
            this.SelectedBlockIdx = tgLot.SelectedBlockIdx;
            this.DrawingDoc = tgLot.DrawingDoc; 

            this.Lot = new TortaTix.GeoReferencing.CPLot(tgLot.Lot);
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Must run before DivideLot or the AdjustAreas searches. It rebuilds the traverse string
        /// and its element list from the stored boundary, computes the bounds, then finds this
        /// lot's place in its block.
        /// </summary>
        public void PrepareDivision(CPGraphic.Document.CPGraphDoc graphDoc)
        {
            DrawingDoc = graphDoc;
            ListTraverse = new List<BD.Element>();
            this.CseTraverse = TGUtilities.CreateComplexStringElement(Lot.BoundaryElements);
            BD.ElementEnumerator enumerator = this.CseTraverse.GetSubElements();
            BD.Element element;
            while (enumerator.MoveNext())
            {
                element = enumerator.Current;
                this.ListTraverse.Add(element);
            }           
            // GetMaxMin enumerates CseTraverse, so it must follow the rebuild above.
            GetMaxMin();
            // The lot plan and block are chosen by the indexes stored in Lot, not by
            // SelectedLotPlanIdx or SelectedBlockIdx.
            TortaTix.GeoReferencing.CPLotCollection lots = this.DrawingDoc.LotPlans[this.Lot.LotPlanIdx].Blocks[this.Lot.BlockIdx].Lots;
            for (int i = 0; i < lots.Count; i++)
            {
                // The first lot with the same Guid wins. If none matches, LotCollectionIndex keeps
                // its earlier value.
                if (lots[i].Guid.CompareTo(Lot.Guid) == 0)
                {
                    LotCollectionIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Computes an axis-aligned box over every vertex of the vertex-list sub-elements of
        /// CseTraverse. Arcs and curves are not vertex lists, so they add nothing to the box.
        /// </summary>
        private void GetMaxMin()
        {
            BD.ElementEnumerator enumerator = this.CseTraverse.GetSubElements();

            double xMin = Double.PositiveInfinity, yMin = Double.PositiveInfinity, zMin = Double.PositiveInfinity;
            double xMax = Double.NegativeInfinity, yMax = Double.NegativeInfinity, zMax = Double.NegativeInfinity;

            while (enumerator.MoveNext())
            {
                BD.Element element = enumerator.Current;
                if (element.IsVertexList())
                {
                    BD.VertexList vl = element.AsVertexList();
                    BD.Point3d[] vlVertices = vl.GetVertices();

                    foreach (BD.Point3d vlVertice in vlVertices)
                    {
                        xMin = Math.Min(xMin, vlVertice.X); yMin = Math.Min(yMin, vlVertice.Y); zMin = Math.Min(zMin, vlVertice.Z);
                        xMax = Math.Max(xMax, vlVertice.X); yMax = Math.Max(yMax, vlVertice.Y); zMax = Math.Max(zMax, vlVertice.Z);
                    }
                    continue;
                }
            }
            // If no sub-element is a vertex list, Max keeps negative infinity and Min keeps
            // positive infinity.
            this.Max = this.comApp.Point3dFromXYZ(xMax, yMax, zMax);
            this.Min = this.comApp.Point3dFromXYZ(xMin, yMin, zMin);
            // For example, an X extent of 30 and a Y extent of 20 give a MaxLength of 30. Z is
            // ignored.
            this.MaxLength = Math.Max(xMax - xMin, yMax - yMin);
        }

        /// <summary>
        /// Returns 0 unless csElement is closed. Otherwise it returns the shape's own perimeter;
        /// GetExactArea works the same way for area.
        /// </summary>
        private double GetExactPerimeter()
        {
            double perimeter = 0.0;
            if (csElement.IsClosedElement())
            {
                perimeter = csElement.Perimeter();
            }
            return perimeter;
        }

        private double GetExactArea()
        {
            double area = 0.0;
            if (csElement.IsClosedElement())
            {
                area = csElement.Area();
            }
            return area;
        }
        /// <summary>
        /// Reads the base data first, then the lot record only when the base reports version 1. For
        /// any other version, Lot is left as it was.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (this.Version == 1)
            {
                Lot = new TortaTix.GeoReferencing.CPLot();
                this.Lot.SerializeIn(binStream);
            }
            
        }
        /// <summary>
        /// Writes the base data, then the record. The order must match SerializeIn, and Lot must be
        /// non-null here.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
           this.Lot.SerializeOut(binStream);
        }
        /// <summary>
        /// Splits the traverse along a line whose endpoints lie on the boundary. It finds the
        /// boundary element under each endpoint, cuts both, and builds two closed sequences, each
        /// ending with its own copy of the line. It then orders them so the first is the part not
        /// left of the received line. The element cut at the line's end is reported as first, and
        /// the one at its start as second.
        /// </summary>
        public bool DivideLot(BD.LineElement divLineReceived, ref List<BD.Element> firstLotSequence, ref List<BD.Element> secondLotSequence,
            ref UInt64 firstId, ref int idxFirst, ref BD.Element firstElemA, ref BD.Element firstElemB,
            ref UInt64 secondId, ref int idxSecond, ref BD.Element secondElemA, ref BD.Element secondElemB)
        {
            BD.Application app = this.comApp;
            // Works on a copy of the received line, so the caller's element is never used in the
            // sequences.
            BD.LineElement divLine = app.CreateLineElement2(null, divLineReceived.StartPoint, divLineReceived.EndPoint); 
            TortaTix.Point.CPPoint3D orgPoint, endPoint;
            
            orgPoint = divLine.StartPoint.ToCPPoint3D();     endPoint = divLine.EndPoint.ToCPPoint3D();
            TortaTix.General.CPAzimuth divAzimuth = new TortaTix.General.CPAzimuth(orgPoint, endPoint);
            TortaTix.BasicObjects.CPLine divLineCP = new TortaTix.BasicObjects.CPLine(orgPoint, endPoint);
            // Probe segments 0.1 long (from -0.05 to +0.05) straddle each end of the line, so they
            // cross the boundary element that the endpoint sits on.
            TortaTix.Point.CPPoint3D orgLineBackPoint = divLineCP.Locate3DFromStart(-0.05);
            TortaTix.Point.CPPoint3D orgLineFrontPoint = divLineCP.Locate3DFromStart(+0.05);
            TortaTix.Point.CPPoint3D endLineBackPoint = divLineCP.LocateEnd(-0.05);
            TortaTix.Point.CPPoint3D endLineFrontPoint = divLineCP.LocateEnd(+0.05);
            BD.ChainableElement ce = divLine.AsChainableElement();
            BD.Point3d bkOrg = comApp.Point3dFromXYZ(orgLineBackPoint.X, orgLineBackPoint.Y, orgLineBackPoint.Z);
            BD.Point3d frOrg = comApp.Point3dFromXYZ(orgLineFrontPoint.X, orgLineFrontPoint.Y, orgLineFrontPoint.Z);
            BD.LineElement divLineFrontA = app.CreateLineElement2(null, bkOrg, frOrg);

            BD.Point3d bkEnd = comApp.Point3dFromXYZ(endLineBackPoint.X, endLineBackPoint.Y, endLineBackPoint.Z);
            BD.Point3d frEnd = comApp.Point3dFromXYZ(endLineFrontPoint.X, endLineFrontPoint.Y, endLineFrontPoint.Z);
            BD.LineElement divLineFrontB = app.CreateLineElement2(null, bkEnd, frEnd);

            // If no element matches, the index equals ListTraverse.Count, and the indexing below
            // then fails.
            int idxStart = GetBoundaryElementIdx(divLineFrontA, divLine.StartPoint);
            int idxEnd = GetBoundaryElementIdx(divLineFrontB, divLine.EndPoint);
            // Part A and part B of each cut element come from TGUtilities on either side of the
            // endpoint.
            DivideLotElement(idxEnd, ref firstElemA, ref firstElemB, divLine.EndPoint);
            DivideLotElement(idxStart, ref secondElemA, ref secondElemB, divLine.StartPoint);
            idxFirst = idxEnd;
            idxSecond = idxStart;
            // These are the IDs of the original, uncut elements at the two ends.
            firstId = (UInt64)ListTraverse[idxFirst].ID;
            secondId = (UInt64)ListTraverse[idxSecond].ID; 

            //Segment Begin-End
            firstLotSequence = new List<BD.Element>();
            // Two branches keep the traverse order. Elements before the lower index, and after the
            // higher one, go to the first sequence; those strictly between go to the second.
            int lesserIdx = idxFirst, greaterIdx = idxSecond;
            // Start element comes before the end element. For example, with sides 0 to 3, a start
            // on side 1 and an end on side 3, the first sequence is side 0, start piece A, line,
            // end piece B. The second is start piece B, side 2, end piece A, line.
            if (idxSecond < idxFirst)
            {
                lesserIdx = idxSecond;
                greaterIdx = idxFirst;
                for (int i = 0; i < lesserIdx; i++)
                {
                    firstLotSequence.Add(ListTraverse[i]);
                }
                // Pieces 0.001 or shorter are dropped, which happens when an endpoint falls on a
                // vertex of the boundary.
                if (secondElemA.AsChainableElement().Length > 0.001)
                {
                    firstLotSequence.Add(secondElemA);
                }
                BD.LineElement newDivLine = comApp.CreateLineElement2(null, divLine.StartPoint, divLine.EndPoint);
                // The dividing line is added through AddElementToSequence rather than Add, unlike
                // the boundary pieces.
                TGUtilities.AddElementToSequence(firstLotSequence, newDivLine);
                if (firstElemB.AsChainableElement().Length > 0.001)
                {
                    firstLotSequence.Add(firstElemB);
                }               
                for (int i = greaterIdx + 1; i < ListTraverse.Count; i++)
                {
                    firstLotSequence.Add(ListTraverse[i]);
                }
                //Second part
                secondLotSequence = new List<BD.Element>();
                if (secondElemB.AsChainableElement().Length > 0.001)
                {
                    secondLotSequence.Add(secondElemB);
                }
                for (int i = lesserIdx + 1; i < greaterIdx; i++)
                {
                    secondLotSequence.Add(ListTraverse[i]);
                }
                if (firstElemA.AsChainableElement().Length > 0.001)
                {
                    secondLotSequence.Add(firstElemA);
                }
                
                // The second sequence gets its own new line element, not the one added to the
                // first.
                newDivLine = comApp.CreateLineElement2(null, divLine.StartPoint, divLine.EndPoint);
                TGUtilities.AddElementToSequence(secondLotSequence, newDivLine);
            }
            else
            {
                //First part
                for (int i = 0; i < lesserIdx; i++)
                {
                    firstLotSequence.Add(ListTraverse[i]);
                }
                // Mirror of the branch above: the end element comes first in the traverse (or both
                // ends are on one element), so end piece A leads into the line and start piece B
                // leaves it.
                if (firstElemA.AsChainableElement().Length > 0.001)
                {
                    firstLotSequence.Add(firstElemA);
                }
                //Line begin-end
                BD.LineElement newDivLine = comApp.CreateLineElement2(null, divLine.StartPoint, divLine.EndPoint);
                TGUtilities.AddElementToSequence(firstLotSequence, newDivLine);
                if (secondElemB.AsChainableElement().Length > 0.001)
                {
                    firstLotSequence.Add(secondElemB);
                }  
                for (int i = greaterIdx + 1; i < ListTraverse.Count; i++)
                {
                    firstLotSequence.Add(ListTraverse[i]);
                }
                //Second part
                secondLotSequence = new List<BD.Element>();
                if (firstElemB.AsChainableElement().Length > 0.001)
                {
                    secondLotSequence.Add(firstElemB);
                }
                for (int i = lesserIdx + 1; i < greaterIdx; i++)
                {
                    secondLotSequence.Add(ListTraverse[i]);
                }
                if (secondElemA.AsChainableElement().Length > 0.001)
                {
                    secondLotSequence.Add(secondElemA);
                }
                //Begin-End line
                newDivLine = comApp.CreateLineElement2(null, divLine.StartPoint, divLine.EndPoint);
                TGUtilities.AddElementToSequence(secondLotSequence, newDivLine);
            }
            // The centroid of the first part decides its side of the received line.
            BD.ComplexShapeElement centerSequence = TGUtilities.ComplexShapeElementFromElementList(firstLotSequence);
            BD.Point3d centroid = centerSequence.Centroid();
            SysaNix.PointPosition pointPosition = SysaNix.CPMath.Side(divLineReceived.StartPoint.X, divLineReceived.StartPoint.Y, divLineReceived.EndPoint.X, divLineReceived.EndPoint.Y, centroid.X, centroid.Y);
            // If the first part lies left of the received line, the two sequences are exchanged,
            // so the first one is never the left part.
            if (pointPosition == SysaNix.PointPosition.Left)
            {
                List<BD.Element> lst = new List<BD.Element>(firstLotSequence);
                firstLotSequence = new List<BD.Element>(secondLotSequence);
                secondLotSequence = new List<BD.Element>(lst);
            }
            // UpdateLotDivision rebuilds the first sequence from firstElemA over the dividing line to secondElemB; where the
            // first sequence holds the other piece of each cut element (a clockwise lot), the two ends trade their names.
            if ((idxSecond < idxFirst) != (pointPosition == SysaNix.PointPosition.Left))
            {
                // The IDs, indexes and both cut pieces are exchanged together, so each group of
                // outputs still describes one end.
                UInt64 id = firstId; firstId = secondId; secondId = id;
                int idx = idxFirst; idxFirst = idxSecond; idxSecond = idx;
                BD.Element piece = firstElemA; firstElemA = secondElemA; secondElemA = piece;
                piece = firstElemB; firstElemB = secondElemB; secondElemB = piece;
            }
            // Always reports success. A failure instead shows up as an exception from the indexing
            // above.
            return true;
        }
        /// <summary>
        /// Returns the index of the first traverse element that the short probe crosses within
        /// 0.001 of ptCompare. If none does, it returns ListTraverse.Count.
        /// </summary>
        private int GetBoundaryElementIdx(BD.LineElement shortLine, BD.Point3d ptCompare)
        {
            int idxFirst = -1;
            BD.Matrix3d idMatrix = BM.InteropServices.Utilities.ComApp.Matrix3dIdentity();
            for (idxFirst = 0; idxFirst < ListTraverse.Count; idxFirst++)
            {
                BD.Element boundElement = ListTraverse[idxFirst];
                BD.Point3d[] origIntersection = null;
                
                if (boundElement.IsLineElement())
                {
                    // Lines, arcs and curves are the only element types tested. Any other type
                    // leaves the intersection list null and is skipped.
                    origIntersection = boundElement.AsLineElement().GetIntersectionPointsOnIntersector(shortLine, ref idMatrix);
                }
                else if (boundElement.IsArcElement())
                {
                    origIntersection = boundElement.AsArcElement().GetIntersectionPointsOnIntersector(shortLine, ref idMatrix);
                }
                else if (boundElement.IsCurveElement())
                {
                    origIntersection = boundElement.AsCurveElement().GetIntersectionPointsOnIntersector(shortLine, ref idMatrix);
                }
                bool bCoincident = false;
                if (origIntersection != null)
                {
                    foreach (BD.Point3d pto in origIntersection)
                    {
                        // The probe may cross more than one element near a vertex. Only a hit at
                        // the line's own endpoint counts.
                        if (pto.IsCoincident(ptCompare, 0.001))
                        {
                            bCoincident = true;
                            break;
                        }
                    }
                }
                if (bCoincident)
                    break;
            }
            return idxFirst;
        }
        /// <summary>
        /// Cuts the traverse element at eleIdx at atPoint, using the splitter for its type. For
        /// other types, both ref parts are left unchanged.
        /// </summary>
        private void DivideLotElement(int eleIdx, ref BD.Element elemPart1, ref BD.Element elemPart2,
            BD.Point3d atPoint)
        {
            BD.Element receivedElement = ListTraverse[eleIdx];
            if (receivedElement.IsLineElement())
            {
                TGUtilities.DivideLineElememt(receivedElement.AsLineElement(),
                    ref elemPart1, ref elemPart2, atPoint);
            }
            else if (receivedElement.IsArcElement())
            {
                TGUtilities.DivideArcElememt(receivedElement.AsArcElement(),
                    ref elemPart1, ref elemPart2, atPoint);
            }
            else if (receivedElement.IsCurveElement())
            {
                TGUtilities.DivideCurveElememt(receivedElement.AsCurveElement(),
                    ref elemPart1, ref elemPart2, atPoint);
            }
        }
        /// <summary>
        /// Finds a dividing line parallel to the received scan line that leaves areaA in sequence
        /// A. It bisects the line's position along a base line laid perpendicular to the scan line,
        /// just beyond the lot. Each candidate is cut with DivideLot, so on success every ref
        /// output describes the final split and receivedScanLine is replaced.
        /// </summary>
        public bool AdjustAreasByAzimuth(TortaTix.General.CPAzimuth divAzimuth,
            ref BD.LineElement receivedScanLine,
            double areaA, double areaB,
            ref List<BD.Element> sequenceLotA, ref List<BD.Element> sequenceLotB,
            ref UInt64 firstId, ref int idxFirst, ref BD.Element firstElementA, ref BD.Element firstElementB,
            ref UInt64 secondId, ref int idxSecond, ref BD.Element secondElementA, ref BD.Element secondElementB)
        {
            BD.Matrix3d idMatrix = BMI.Utilities.ComApp.Matrix3dIdentity();
            // MaxLength es la longitud de la longitud mayor del BoundingBox
            // Estoy multiplicando x2 para tener la certeza de atravesar todo el espacio
            // hipotético de la solución buscada
            double halfSquareLine = 2.0 * this.MaxLength;

            // The base line runs through baseLinePoint at right angles to the scan line, 2 x
            // MaxLength each way. For example, MaxLength 30 gives a 120-long line.
            TortaTix.General.CPAzimuth infeAzimuth = receivedScanLine.TGGetAzimuth();
            TortaTix.Point.CPPoint3D baseLinePoint = GetBaseLinePoint(receivedScanLine, divAzimuth);            
            TortaTix.Point.CPPoint3D basePoint1 = new TortaTix.Point.CPPoint3D(baseLinePoint, infeAzimuth.Radian - Math.PI / 2.0, halfSquareLine);
            TortaTix.Point.CPPoint3D basePoint2 = new TortaTix.Point.CPPoint3D(baseLinePoint, infeAzimuth.Radian + Math.PI / 2.0, halfSquareLine);
            TortaTix.BasicObjects.CPLine baseLineCP = new TortaTix.BasicObjects.CPLine(basePoint1, basePoint2);
            TortaTix.Point.CPPoint3D basePtLeft = new TortaTix.Point.CPPoint3D(), basePtRight = new TortaTix.Point.CPPoint3D();

            // Narrows the base line to the projections of the box corners nearest each far side of
            // divAzimuth. These become the bracket ends orgPoint and endPoint.
            GetLeftRightBasePoints(baseLineCP, baseLinePoint, divAzimuth, ref basePtLeft, ref basePtRight);
            BD.Point3d orgPoint = this.comApp.Point3dFromXYZ(basePtLeft.X, basePtLeft.Y, basePtLeft.Z);
            BD.Point3d endPoint = this.comApp.Point3dFromXYZ(basePtRight.X, basePtRight.Y, basePtRight.Z);
            BD.LineElement baseLineMC = comApp.CreateLineElement2(null, orgPoint, endPoint);

            // The scan line's start is projected onto the base line, and that foot is where the
            // search begins.
            TortaTix.Point.CPPoint3D perpendicularPt = baseLineCP.PointProjection(receivedScanLine.StartPoint.ToCPPoint3D(), false);
            BD.Point3d perpendPoint = this.comApp.Point3dFromXYZ(perpendicularPt.X, perpendicularPt.Y, perpendicularPt.Z);
            basePoint1 = new TortaTix.Point.CPPoint3D(perpendicularPt, (double)infeAzimuth, halfSquareLine);
            basePoint2 = new TortaTix.Point.CPPoint3D(perpendicularPt, (double)infeAzimuth, -halfSquareLine);
            BD.LineElement divLineMC = comApp.CreateLineElement2(null, comApp.Point3dFromXYZ(basePoint1.X, basePoint1.Y, basePoint1.Z), 
                comApp.Point3dFromXYZ(basePoint2.X, basePoint2.Y, basePoint2.Z));

            // If a full-length line through the foot, along the scan direction, misses the
            // traverse, there is nothing to divide and the method returns false.
            BD.Point3d[] divIntersections = this.CseTraverse.GetIntersectionPointsOnIntersector(divLineMC, ref idMatrix);
            if (divIntersections.Length == 0)
            {
                return false;
            }   
            // Direction from the base line into the lot, taken toward the first crossing. Every
            // candidate line is cast along it.
            TortaTix.General.CPAzimuth azimDivisionToSquareLine = new TortaTix.General.CPAzimuth(perpendicularPt, divIntersections[0].ToCPPoint3D());

            bool blnEncontrado = false, blnOutside;
            // The bracket starts as the full corner span of the base line, with hipOrg at the
            // right end and hipEnd at the left.
            BD.Point3d hipOrg = endPoint, hipEnd = orgPoint; //Más chico, más grande            
            double estLength = this.comApp.Point3dDistanceXY(ref orgPoint, ref perpendPoint);
            // This holds the base line's azimuth, not a length. It is used to walk from orgPoint
            // along the base line.
            double returnedDivLength = (double)baseLineMC.TGGetAzimuth();
        
            sequenceLotA = new List<BD.Element>();
            sequenceLotB = new List<BD.Element>();

            // True when divAzimuth points more than 90 degrees away from the direction into the
            // lot. This flips which bracket end moves for a given area error.
            blnOutside = Math.Abs(Math.IEEERemainder(divAzimuth.Radian - azimDivisionToSquareLine.Radian, 2.0 * Math.PI)) > Math.PI / 2.0;

            //0 Build divLine
            BD.Point3d nDest = orgPoint.TGLocateFromAzimuthDistance((TortaTix.General.CPAzimuth)returnedDivLength, estLength);
            //0.1 Maybe Swap             
            int swap = 0;
            // Tolerance on the area difference, in the drawing's area units.
            double precision = 0.00005;
            while (true)
            {
                BD.Point3d scanEnd;
                BD.LineElement newDivLine;
                BD.Point3d[] origList;

                //2 Find a new divLine
                if (this.comApp.Point3dDistanceXY(ref hipOrg, ref hipEnd) < 0.0000005)
                {
                    // The bracket has shrunk below 0.0000005 in XY without a match, so the search
                    // stops and returns false.
                    break;
                }
                scanEnd = nDest.TGLocateFromAzimuthDistance(azimDivisionToSquareLine, halfSquareLine);
                baseLineMC = comApp.CreateLineElement2(null, nDest, scanEnd);
                // A candidate counts only when it crosses the traverse exactly twice. Tangent
                // lines, lines that miss, and lines with more crossings go to the miss branch.
                origList = TGLotDivisionUtil.GetIntersectionPoints(baseLineMC, this.CseTraverse);
                if (origList.Length == 2)
                {
                    //4 Verify orientation in both intersection points
                    TortaTix.General.CPAzimuth intersectionAzimuth = new TortaTix.General.CPAzimuth(origList[0].ToCPPoint3D(), origList[1].ToCPPoint3D());
                    newDivLine = null;
                    // The cut line is oriented to run within 90 degrees of divAzimuth, so
                    // DivideLot sees the same direction at every step.
                    if (Math.Abs(Math.IEEERemainder(intersectionAzimuth.Radian - divAzimuth.Radian, 2.0 * Math.PI)) > Math.PI / 2.0)
                    {
                        newDivLine = CreateLineElement(null, origList[1], origList[0]);
                    }
                    else
                    {
                        newDivLine = CreateLineElement(null, origList[0], origList[1]);
                    }
                    //5 Verify partitions areas
                    DivideLot(newDivLine, ref sequenceLotA, ref sequenceLotB,
                        ref firstId, ref idxFirst, ref firstElementA, ref firstElementB,
                        ref secondId, ref idxSecond, ref secondElementA, ref secondElementB);                    
                    double dualA = TGUtilities.GetElementSequenceArea(sequenceLotA);
                    // A match copies the cut line into receivedScanLine. The sequences and cut
                    // outputs keep the values from this DivideLot call.
                    if (Math.Abs(dualA - areaA) < precision)
                    {
                        blnEncontrado = true;
                        receivedScanLine = comApp.CreateLineElement2(null, newDivLine.StartPoint, newDivLine.EndPoint);
                        break;
                    }
                    // Moves the bracket end that keeps the target area inside it. swap records
                    // which end moved (-1 for hipOrg, 1 for hipEnd) for the miss branch to use.
                    if (blnOutside)
                    {
                        if (dualA < areaA)
                        {
                            swap = -1;
                            hipOrg = comApp.Point3dFromXYZ(nDest.X, nDest.Y, nDest.Z);
                        }
                        else if (dualA > areaA)
                        {
                            swap = 1;
                            hipEnd = comApp.Point3dFromXYZ(nDest.X, nDest.Y, nDest.Z);
                        }
                    }
                    else
                    {
                        if (dualA > areaA)
                        {
                            swap = -1;
                            hipOrg = comApp.Point3dFromXYZ(nDest.X, nDest.Y, nDest.Z);
                        }
                        else if (dualA < areaA)
                        {
                            swap = 1;
                            hipEnd = comApp.Point3dFromXYZ(nDest.X, nDest.Y, nDest.Z);
                        }
                    }
                    // The next candidate is the bracket midpoint. Z comes from hipEnd.
                    nDest = comApp.Point3dFromXYZ((hipOrg.X + hipEnd.X) / 2, (hipOrg.Y + hipEnd.Y) / 2, hipEnd.Z);
                }
                else
                {
                    // After a miss, the end opposite the last move is pulled in to the failed
                    // point. A second miss in a row, or a miss on the first try, ends the search.
                    if (swap == (-1)) hipEnd = comApp.Point3dFromXYZ(nDest.X, nDest.Y, nDest.Z);
                    else if (swap == 1) hipOrg = comApp.Point3dFromXYZ(nDest.X, nDest.Y, nDest.Z);
                    else break;
                    nDest = comApp.Point3dFromXYZ((hipOrg.X + hipEnd.X) / 2, (hipOrg.Y + hipEnd.Y) / 2, hipEnd.Z);
                    swap = 0;
                }
            } // End while

            return blnEncontrado;
        }
        /// <summary>
        /// Finds a line through a boundary vertex that leaves areaA in sequence A. It bisects the
        /// line's azimuth between the two boundary sides meeting at that vertex, calling DivideLot
        /// for each candidate. On success, receivedScanLine is replaced by the matching line.
        /// </summary>
        public bool AdjustAreasByPoint(TortaTix.Surveying.CPTopographicPoint point, TortaTix.General.CPAzimuth aziInit,
            ref BD.LineElement receivedScanLine,
            double seqAreaA, double seqAreaB, double areaA, double areaB,
            ref List<BD.Element> sequenceLotA, ref List<BD.Element> sequenceLotB,
            ref UInt64 firstId, ref int idxFirst, ref BD.Element firstElementA, ref BD.Element firstElementB,
            ref UInt64 secondId, ref int idxSecond, ref BD.Element secondElementA, ref BD.Element secondElementB)
        {
            var tg = BMI.Utilities.ComApp;
            var v = tg.CommandState.LastView();
            double angleZ = Math.Atan2(v.Rotation.RowX.Y, v.Rotation.RowX.X);
            BD.Point3d pt = comApp.Point3dFromXYZ(point.Point.X, point.Point.Y, point.Point.Z);
            TortaTix.General.CPAzimuth radLeft = null, radRight = null;
            double precAngle = 0.00005;
            double precDist = 0.001;
            int i;
            // radLeft points along the side that starts at the vertex, and radRight back along the
            // side that ends there. Both match within 0.001.
            for (i = 0; i < this.Lot.BoundaryElements.Count; i++)
            {
                if (point.Point.GetDistance(Lot.BoundaryElements[i].StartCP3DPoint) < precDist)
                {
                    radLeft = new TortaTix.General.CPAzimuth(point.Point, Lot.BoundaryElements [i].EndCP3DPoint);
                    break;
                }
            }
            for (i = 0; i < this.Lot.BoundaryElements.Count; i++)
            {
                if (point.Point.GetDistance(Lot.BoundaryElements[i].EndCP3DPoint) < precDist)
                {
                    radRight = new TortaTix.General.CPAzimuth(point.Point, Lot.BoundaryElements[i].StartCP3DPoint);
                    break;
                }
            }
            // The point must coincide with both a start and an end of boundary elements. Otherwise
            // radLeft or radRight stays null and reading Radian throws.
            double rL = radLeft.Radian, rR = radRight.Radian, r = (double)aziInit.Radian;
            // Keeps the interval increasing across north. For example, rL = 350 degrees and rR =
            // 10 degrees becomes rR = 370, with midpoint 360.
            if (rR <= rL) rR += 2 * Math.PI;
            bool foundIt = false;
            // The first bisection step uses the caller's area for sequence A at aziInit.
            double area = seqAreaA;
            int swap;
            while (true)
            {
                // Iteration code in chronological order
                // Verify area sequence, according new value of r.
                // The part right of the line from the point shrinks as the line turns right, toward radRight.
                if (area > areaA)       // Needs lesser
                {
                    // aziInit itself becomes one bound on this first pass. r must lie between the
                    // side azimuths for the interval to bracket the solution.
                    rL = r;
                    swap = 1;
                }
                else                    // Needs greater
                {
                    rR = r;
                    swap = -1;
                }
                r = (rR + rL) / 2.0;
                // The loop stops when the interval can no longer be halved in double precision.
                if (r == rL || r == rR) break;

                // The candidate ray runs 2 x MaxLength from the vertex, long enough to leave the
                // lot.
                TortaTix.Point.CPPoint3D aux1 = new TortaTix.Point.CPPoint3D(point.Point, r, MaxLength * 2.0);
                BD.Point3d aux2 = comApp.Point3dFromXYZ(aux1.X, aux1.Y, aux1.Z);
                BD.LineElement ln = comApp.CreateLineElement2(null, pt, aux2);
                BD.Point3d[] pts = TGLotDivisionUtil.GetIntersectionPoints(ln, this.CseTraverse);
                if (pts.Length == 2)
                {
                    // The line runs from the point, as the previewed line does, so sequence A is the part on its right.
                    BD.LineElement scanLine = pts[0].IsCoincident(pt, precDist) ? comApp.CreateLineElement2(null, pts[0], pts[1]) : comApp.CreateLineElement2(null, pts[1], pts[0]);
                    DivideLot(scanLine, ref sequenceLotA, ref sequenceLotB,
                        ref firstId, ref idxFirst, ref firstElementA, ref firstElementB,
                        ref secondId, ref idxSecond, ref secondElementA, ref secondElementB);
                    area = TGUtilities.GetElementSequenceArea(sequenceLotA);
                    
                    // precAngle is compared with an area difference here, so it works as a 0.00005
                    // area tolerance.
                    if (Math.Abs(area - areaA) < precAngle)
                    {
                        foundIt = true;
                        receivedScanLine = comApp.CreateLineElement2(null, scanLine.StartPoint, scanLine.EndPoint);
                        break;
                    }
                }
                else
                {
                    // On a miss after rR moved, the search ends. After rL moved, rR is pulled in
                    // to r and the search continues.
                    if (swap == -1) rL = r;
                    if (swap != 1) break;
                    rR = r;
                }
            }
            return foundIt;
            
        }

        /// <summary>
        /// Picks the bounding-box corner projection that lies farthest along divAzimuth. It tests
        /// all four corners against a point 1,000,000 away in that direction, then moves 10 units
        /// further along divAzimuth so the base line lies past the lot.
        /// </summary>
        private TortaTix.Point.CPPoint3D GetBaseLinePoint(BD.LineElement divLine, TortaTix.General.CPAzimuth divAzimuth)
        {
            //Find a suitable point far away, in a perpendicular line from divAzimuth
            BD.Point3d[] orgList = new BD.Point3d[4];
            orgList[0] = divLine.ProjectPointOnPerpendicular(comApp.Point3dFromXYZ(this.Min.X, this.Min.Y, 0),
                comApp.Matrix3dIdentity());
            orgList[1] = divLine.ProjectPointOnPerpendicular(comApp.Point3dFromXYZ(this.Min.X, this.Max.Y, 0),
                comApp.Matrix3dIdentity());
            orgList[2] = divLine.ProjectPointOnPerpendicular(comApp.Point3dFromXYZ(this.Max.X, this.Min.Y, 0),
                comApp.Matrix3dIdentity());
            orgList[3] = divLine.ProjectPointOnPerpendicular(comApp.Point3dFromXYZ(this.Max.X, this.Max.Y, 0),
                comApp.Matrix3dIdentity());
            BD.Point3d divPoint = divLine.StartPoint.TGLocateFromAzimuthDistance(divAzimuth, 1000000.0);
            BD.Point3d baseLinePoint = new BD.Point3d();
            double minDist = double.MaxValue;
            foreach (BD.Point3d orgPto in orgList)
            {
                double dist = comApp.Point3dDistanceXY(orgPto, divPoint);
                if (dist < minDist)
                {
                    baseLinePoint = orgPto;
                    minDist = dist;
                }
            }
            // Warranty outside of range.
            double factor = 10.0;
            return baseLinePoint.TGLocateFromAzimuthDistance(divAzimuth, factor).ToCPPoint3D();
        }
        /// <summary>
        /// Projects the four box corners onto the base line and returns the projection nearest each
        /// of two far points. Those points lie 1,000,000 away at divAzimuth minus and plus 90
        /// degrees.
        /// </summary>
        private void GetLeftRightBasePoints(TortaTix.BasicObjects.CPLine line, TortaTix.Point.CPPoint3D basePt,
            TortaTix.General.CPAzimuth divAzimuth, ref TortaTix.Point.CPPoint3D basePtLeft, ref TortaTix.Point.CPPoint3D basePtRight)
        {
            //Find a suitable point far away, in a perpendicular line from divAzimuth
            TortaTix.Point.CPPoint3D ptLeft = new TortaTix.Point.CPPoint3D(basePt, divAzimuth.Radian - Math.PI / 2.0, 1000000.0);
            TortaTix.Point.CPPoint3D ptRight = new TortaTix.Point.CPPoint3D(basePt, divAzimuth.Radian + Math.PI / 2.0, 1000000.0);
            TortaTix.Point.CPPoint3D[] origList = new TortaTix.Point.CPPoint3D[4];
            origList[0] = line.PointProjection(new TortaTix.Point.CPPoint3D(this.Min.X, this.Min.Y, 0), false);
            origList[1] = line.PointProjection(new TortaTix.Point.CPPoint3D(this.Min.X, this.Max.Y, 0), false);
            origList[2] = line.PointProjection(new TortaTix.Point.CPPoint3D(this.Max.X, this.Min.Y, 0), false);
            origList[3] = line.PointProjection(new TortaTix.Point.CPPoint3D(this.Max.X, this.Max.Y, 0), false);
            double minDist = double.MaxValue, minDist2 = double.MaxValue;
            foreach (TortaTix.Point.CPPoint3D orgPto in origList)
            {
                double dist1 = orgPto.GetDistance(ptLeft);
                double dist2 = orgPto.GetDistance(ptRight);
                if (dist1 < minDist)
                {
                    basePtLeft = orgPto;
                    minDist = dist1;
                } 
                if (dist2 < minDist2)
                {
                    basePtRight = orgPto;
                    minDist2 = dist2;
                }                  
            }            
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Reports whether an element with this ID bounds any lot other than currentLotGuid, across
        /// every lot plan, block and lot in the document.
        /// </summary>
        public static bool SearchElementByIdInLotPlans(Guid currentLotGuid, long elemId, CPGraphic.Document.CPGraphDoc graphDoc)
        {
            foreach (CPGraphic.Document.CPLotPlan lotPlan in graphDoc.LotPlans)
            {
                foreach (TortaTix.GeoReferencing.CPLotBlock block in lotPlan.Blocks)
                {
                    foreach (TortaTix.GeoReferencing.CPLot lot in block.Lots)
                    {
                        foreach (TortaTix.GeoReferencing.CPBoundElement boundElement in lot.BoundaryElements)
                        {
                            if (boundElement.ElementID == (ulong)elemId)
                            {
                                if (lot.Guid.CompareTo(currentLotGuid) != 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Replaces a cut boundary element with one of its pieces. If another lot shares the
        /// element, the original is left alone and a clone of the piece is added to the active
        /// model (bCloned true, orgElem now the clone). If it is unshared and both are lines, the
        /// original is reshaped in place. Otherwise it returns false without changes.
        /// </summary>
        public bool UpdateDividedElement(ref BD.Element orgElem, BD.Element pieceElem, ref bool bCloned)
        {
            if (SearchElementByIdInLotPlans(this.Lot.Guid, orgElem.ID, DrawingDoc))
            {
                orgElem = pieceElem.Clone();
                comApp.ActiveModelReference.AddElement(orgElem);
                bCloned = true;
            }
            else if (orgElem.IsLineElement() && pieceElem.IsLineElement())
            {
                // The original's vertices are overwritten by the piece's, and any extra vertices
                // are then removed.
                BD.VertexList orgVertex = orgElem.AsVertexList();
                BD.Point3d[] origVertices = orgVertex.GetVertices();
                BD.VertexList partVertex = pieceElem.AsVertexList();
                BD.Point3d[] partVertices = partVertex.GetVertices();
                int i = 0;
                for (i = 0; i < partVertex.VerticesCount; i++)
                {
                    orgVertex.ModifyVertex(i, ref partVertices[i]);
                }
                for (int j = i; j < orgVertex.VerticesCount; j++)
                {
                    orgVertex.RemoveVertex(j);
                }
                // Rewrite stores the changed geometry in the model, and Redraw refreshes the view.
                orgElem.Rewrite();
                orgElem.Redraw();
                bCloned = false;
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Copies the four string properties from the EC instance. Area and Perimeter only set the
        /// stored strings; StrArea and StrPerimeter still read back the formatted numeric values.
        /// </summary>
        public void SetFromECInstance(IECInstance instance)
        {
            this.Name = instance.GetPropertyValue("Name").StringValue;
            this.BlockName = instance.GetPropertyValue("Block").StringValue;
            this.StrArea = instance.GetPropertyValue("Area").StringValue;
            this.StrPerimeter = instance.GetPropertyValue("Perimeter").StringValue;
        }

        #endregion
    }
    
}
