/*
 * Splits a lot's boundary with a straight division line and keeps the drawing, the in-memory lot
 * plan and the stored lot data in step. The search and highlight helpers map a picked element, a
 * closed shape or a point back to a lot. DivideAreaByAzimuth drives the splitting: each pass
 * places a line at the given azimuth and, if the lot's own AdjustAreasByAzimuth succeeds, calls
 * UpdateLotDivision and then CreateDividedNewLot. UpdateLotDivision rebuilds the existing lot from
 * one side and hands the new division line's element ID to CreateDividedNewLot, which builds a new
 * lot from the other side. AddNewPoint reads the point numbers that DivideAreaByAzimuth writes
 * into LotPlans[0] before each pass, and these are reset when the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SysaNix;
using TortaTix;
using TortaTix.General;
using TortaTix.GeoReferencing;
using TortaTix.Point;
using CPGraphic.Document;
using System.Runtime.InteropServices;
using MicroStationDGN = Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.LotPlan;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>
    /// Holds no state of its own apart from the cached COM application. Every change is written
    /// through the active model reference.
    /// </summary>
    internal static class TGLotDivisionUtil
    {
        /// <summary>
        /// Read once when the class is first used. It serves for building lines and points, for
        /// identity matrices and for reaching the active model.
        /// </summary>
        private static MicroStationDGN.Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;

        /// <summary>
        /// Returns the stretch of the line at the given azimuth, through the cursor, that lies
        /// between the two nearest lot boundary crossings. It returns null when the forward ray
        /// meets the traverse an even number of times or not at all, which with this parity test
        /// means the cursor is outside the lot. It also returns null when the full line crosses the
        /// traverse fewer than two times.
        /// </summary>
        public static MicroStationDGN.LineElement CalculateInteractiveDivisionLine(MicroStationDGN.Point3d pPoint,
            CPTGLot theTGLot, CPAzimuth divisionLineAzimuth)
        {
            MicroStationDGN.ComplexStringElement cseTraverse = theTGLot.CseTraverse;
            CPPoint3D myPoint = pPoint.ToCPPoint3D();
            // Each half of the test line is 1.5 times MaxLength long. For example, a MaxLength of
            // 40 gives 60 on each side of the cursor.
            double halfLength = theTGLot.MaxLength*1.5;

            CPPoint3D newPoint = new CPPoint3D(myPoint, divisionLineAzimuth, halfLength);
            MicroStationDGN.Point3d forwardEnd = Bentley.MicroStation.InteropServices.Utilities.ComApp.Point3dFromXYZ(newPoint.X, newPoint.Y, newPoint.Z);

            MicroStationDGN.LineElement tempLine = Bentley.MicroStation.InteropServices.Utilities.ComApp.CreateLineElement2(null, ref pPoint, ref forwardEnd);
            MicroStationDGN.Point3d[] points = cseTraverse.GetIntersectionPointsOnIntersector(tempLine, Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity());
            // Parity test on the forward ray: 1 or 3 crossings means the cursor is inside, so the
            // line is worth extending backwards. 0, 2 or 4 crossings end the search.
            if (points.GetLength(0) > 0 && points.GetLength(0)%2 != 0)
            {
                CPPoint3D newPoint2 = new CPPoint3D(myPoint, divisionLineAzimuth, -halfLength);
                MicroStationDGN.Point3d backwardEnd = Bentley.MicroStation.InteropServices.Utilities.ComApp.Point3dFromXYZ(newPoint2.X, newPoint2.Y, newPoint2.Z);
                // The second line runs from the backward end to the forward end, so crossings on
                // both sides of the cursor are found.
                tempLine = Bentley.MicroStation.InteropServices.Utilities.ComApp.CreateLineElement2(null, ref backwardEnd, ref forwardEnd);
                points =
                    cseTraverse.GetIntersectionPointsOnIntersector(tempLine, Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity());
                if (points.Length > 1)
                {
                    MicroStationDGN.Point3d closestCrossing;
                    MicroStationDGN.Point3d nextClosestCrossing;
                    // The two crossings returned here become the ends of the division line.
                    TGUtilities.GetTwoClosesPoint(points, pPoint, out closestCrossing, out nextClosestCrossing);
                    CPAzimuth az = new CPAzimuth(closestCrossing.ToCPPoint3D(), nextClosestCrossing.ToCPPoint3D());
                    // If the crossing-to-crossing direction differs from the requested azimuth by
                    // more than 90 degrees, the ends are swapped so the line points along the
                    // azimuth. For example, 3.64 rad against 0.5 rad differs by 3.14, so the line
                    // runs from nextClosest to closest.
                    if (Math.Abs(az.Radian - divisionLineAzimuth.Radian) > (Math.PI / 2))
                        return
                            Bentley.MicroStation.InteropServices.Utilities.ComApp.CreateLineElement2(null, ref nextClosestCrossing, ref closestCrossing);
                    else
                        return
                            Bentley.MicroStation.InteropServices.Utilities.ComApp.CreateLineElement2(null, ref closestCrossing, ref nextClosestCrossing);
                }
            }
            return null;
        }

        /// <summary>
        /// Intersects the division line with the traverse. When more than two points come back, any
        /// point within 0.001 of a point already kept is dropped. Two or fewer points are returned
        /// as they are, even if they coincide.
        /// </summary>
        public static MicroStationDGN.Point3d[] GetIntersectionPoints(MicroStationDGN.LineElement divLine, 
            MicroStationDGN.ComplexStringElement cseTraverse)
        {
            MicroStationDGN.LineElement tempLine = divLine;
            MicroStationDGN.ComplexStringElement tempCse = cseTraverse;

            MicroStationDGN.Point3d[] intPoints =
              tempLine.GetIntersectionPointsOnIntersector(tempCse, comApp.Matrix3dIdentity());
            List<MicroStationDGN.Point3d> coincidentPts = new List<MicroStationDGN.Point3d>();

            double tolerance = 0.001;
            
            if (intPoints.Length > 2)
            {

                // Keeps the first point of each coincident group and preserves the original order.
                for (int i = 0; i < intPoints.Length; i++)
                {
                    bool addPoint = true;
                        // The kept entry is a new Point3d built from the intersection's
                        // coordinates.
                        MicroStationDGN.Point3d tempPt =
                            Bentley.MicroStation.InteropServices.Utilities.ComApp.Point3dFromXYZ(intPoints[i].X, intPoints[i].Y, intPoints[i].Z);
                    for (int j = 0; j < coincidentPts.Count; j++)
                    {
                        if (tempPt.IsCoincident(coincidentPts[j], tolerance))
                        {
                            addPoint = false;
                            break;
                        }
                    }
                    if (addPoint)
                    {
                        coincidentPts.Add(tempPt);
                    }
                }
                return coincidentPts.ToArray();
            }
            return intPoints;
        }

        /// <summary>
        /// Rebuilds the original lot from the side-A elements in seqActual. It recomputes area and
        /// perimeter from a complex shape and empties and erases the lot cell. It then adds a copy
        /// of the division line to the model, rebuilds the boundary list, replaces the lot in the
        /// document and refreshes labels, EC properties and construction data. Finally it refills
        /// the cell. lineDivID receives the new division line's element ID, which the caller passes
        /// on to CreateDividedNewLot.
        /// </summary>
        public static void UpdateLotDivision(CPGraphDoc currentDrawingDoc, CPTGLot tgLot, MicroStationDGN.LineElement divLine,
            MicroStationDGN.Element lotElement, 
            List<MicroStationDGN.Element> seqActual, UInt64 firstId,
            int idxFirstElem, MicroStationDGN.Element firstElementA, MicroStationDGN.Element secondElementB,
            int idxSecondElem,
            ref UInt64 lineDivID)
        {
            // The shape is built from the flattened list, with one array entry per flattened
            // element.
            List<MicroStationDGN.Element> elementsComplexShape = TGUtilities.FlattenListElement(seqActual);
            MicroStationDGN.ChainableElement[] chnElements = new MicroStationDGN.ChainableElement[elementsComplexShape.Count];

            for (int i = 0; i < elementsComplexShape.Count; i++)
            {
                chnElements[i] = elementsComplexShape[i].AsChainableElement();
            }

            // Area and perimeter are taken from the shape before the label elements are appended
            // to seqActual further down.
            tgLot.csElement = comApp.CreateComplexShapeElement1(ref chnElements, MicroStationDGN.MsdFillMode.msdFillModeNotFilled);
            tgLot.Lot.Area = tgLot.csElement.Area();
            tgLot.Lot.Perimeter = tgLot.csElement.Perimeter();

            MicroStationDGN.CellElement cell;
            MicroStationDGN.ModelReference model = comApp.ActiveModelReference;
            // The lot cell is looked up again by ID so its model copy can be emptied and later
            // refilled.
            long lotEleId = lotElement.ID;
            cell = model.GetElementByID(ref lotEleId) as MicroStationDGN.CellElement;

            // delete the element in the model(lot cell)
            cell.ResetElementEnumeration();
            // Every sub-element is deleted. Rewrite stores the empty cell, and erase mode hides it
            // until the normal redraw at the end.
            while (cell.MoveToNextElement(false, 0))
            {
                cell.DeleteCurrentElement();
            }
            cell.Rewrite();
            cell.Redraw(MicroStationDGN.MsdDrawingMode.msdDrawingModeErase);

            TGApplication tgApp = TGApplicationBase.GetInstanceAs<TGApplication>();
            ITGModel tgModel =   tgApp.ModelManager.FindModel(currentDrawingDoc.Name);

            MicroStationDGN.LineElement existingDivisionLineElem = null;
            // Ends must agree within 1e-6 for a side of seqActual to count as the division line.
            double tolerance = 0.000001;

            for (int i = 0; i < seqActual.Count; i++)
            {
                MicroStationDGN.Element element = seqActual[i];
                if (element.IsLineElement())
                {
                    MicroStationDGN.LineElement lineElem = element.AsLineElement();
                    // && binds tighter than ||, so this matches the line in either direction:
                    // start-start with end-end, or start-end with end-start.
                    if (lineElem.StartPoint.IsCoincident(divLine.StartPoint, tolerance) &&
                        lineElem.EndPoint.IsCoincident(divLine.EndPoint, tolerance) ||
                        (lineElem.EndPoint.IsCoincident(divLine.StartPoint, tolerance) &&
                         lineElem.StartPoint.IsCoincident(divLine.EndPoint, tolerance)))
                    {
                        MicroStationDGN.Point3d lineStart = lineElem.StartPoint;
                        MicroStationDGN.Point3d lineEnd = lineElem.EndPoint;
                        // A fresh line is built from the matched ends so that the element added
                        // below gets its own model ID.
                        existingDivisionLineElem = comApp.CreateLineElement2(null, ref lineStart, ref lineEnd);
                        break;
                    }
                }
            }

            comApp.ActiveModelReference.AddElement(existingDivisionLineElem);
            // The ID exists only after AddElement. It goes back to the caller through lineDivID.
            lineDivID = (UInt64)existingDivisionLineElem.ID;

            CPPoint3D startDivisionLinePoint = new CPPoint3D(existingDivisionLineElem.StartPoint.X,
                                                             existingDivisionLineElem.StartPoint.Y,
                                                             existingDivisionLineElem.StartPoint.Z);

            CPPoint3D endDivisionLinePoint = new CPPoint3D(existingDivisionLineElem.EndPoint.X,
                                                           existingDivisionLineElem.EndPoint.Y,
                                                           existingDivisionLineElem.EndPoint.Z);
            UInt64 divStartPtId = 0;
            UInt64 divEndPtId = 0;
            // Gets IDs for points at both ends of the division line, reusing points already within
            // 0.002 or creating new ones.
            AddNewPoint(currentDrawingDoc, existingDivisionLineElem, ref divStartPtId, ref divEndPtId);

            CPBoundElementCollection newBounds = new CPBoundElementCollection();

            // Fills newBounds in ring order for side A, ending with the division line.
            UpdateLotDivisionTypePointElem_PointElem(currentDrawingDoc, tgLot, lotElement,  seqActual, existingDivisionLineElem, divStartPtId, divEndPtId, firstElementA, secondElementB, 
                                                        firstId, idxFirstElem, idxSecondElem, ref newBounds);
            tgLot.Lot.BoundaryElements = new CPBoundElementCollection(newBounds);

            // A new CPLot replaces the document's entry at the lot's plan, block and collection
            // indexes. The Guid is copied across so the entry keeps its identity.
            CPLot theCPLot = new CPLot(tgLot.Lot);

            theCPLot.Guid = tgLot.Lot.Guid;
            currentDrawingDoc.LotPlans[tgLot.Lot.LotPlanIdx].Blocks[tgLot.Lot.BlockIdx].Lots[tgLot.LotCollectionIndex] = theCPLot;

            // seqActual is passed by ref. Whatever these label calls leave in it is what
            // UpdateCellLot puts back into the cell below. The returned point positions the area
            // and perimeter text.
            MicroStationDGN.Point3d theBestPoint = TGLotCreationCmd.AddLotNumber(currentDrawingDoc, tgLot.Lot.Name, ref seqActual);
            TGLotCreationCmd.AddLotAreaPerimeter(currentDrawingDoc, tgLot.Lot, ref seqActual, theBestPoint);

            // When the schema has a Lot class, the first instance on the lot element is marked
            // Modified. Its Name, Block, Area and Perimeter are then set as strings, and the
            // change set is committed through the model's EC connection.
            IECClass lotClass = tgModel.ECSchema["Lot"];

            if (lotClass != null)
            {
                IECInstance instance = TGECHelper.GetFirstInstanceOfClassOnElement(tgModel, tgLot.ElementId, lotClass);

                PersistenceService persistenceService = PersistenceServiceFactory.GetService();
                ChangeSet changeSet = new ChangeSet();
                changeSet.Add(instance, ChangeSetElementState.Modified);
                instance.SetAsString("Name", tgLot.Name);
                instance.SetAsString("Block", tgLot.BlockName);
                instance.SetAsString("Area", tgLot.StrArea);
                instance.SetAsString("Perimeter", tgLot.StrPerimeter);
                persistenceService.CommitChangeSet(tgModel.ECConnection, changeSet);
            }

            // The lot's serialized form is written as construction data on the lot element, keyed
            // by its ID and construction data type.
            byte[] data = tgLot.SaveToMemory();

            TGXAttribute.UpdateConstructionData(tgModel, data, data.Length, (UInt64)lotElement.ID, tgLot.ConstructionDataType);

            // Refills the cell emptied above. The normal-mode redraw undoes the earlier erase.
            TGApplicationBase.Instance.ElementFactory.UpdateCellLot(seqActual.ToArray(), cell);
            cell.Rewrite();
            cell.Redraw(MicroStationDGN.MsdDrawingMode.msdDrawingModeNormal);
        }

        /// <summary>
        /// Builds side A's boundary ring in this order: the kept part of the second cut element,
        /// then the old sides strictly between the second and first cut indexes (wrapping past the
        /// end), then the trimmed first cut element, then the division line. The incoming newBounds
        /// is replaced. Example with 6 sides, idxSecondElem 4 and idxFirstElem 1: firstIdxRemove 5,
        /// secondIdxRemove 5, endIdxRemove 0. The copied range wraps, so the order is B, side 5,
        /// side 0, A, division line.
        /// </summary>
        public static void UpdateLotDivisionTypePointElem_PointElem(CPGraphDoc currentDrawingDoc, 
                                                                   CPTGLot tgLot,
                                                                   MicroStationDGN.Element lotElement,
                                                                   List<MicroStationDGN.Element> seqActual,
                                                                   MicroStationDGN.LineElement divisionLineElem,
                                                                   UInt64 divisionStartPtId, UInt64 divisionEndPtId,
                                                                   MicroStationDGN.Element firstElementA, MicroStationDGN.Element secondElementB,
                                                                   UInt64 firstId, int idxFirstElem, int idxSecondElem,
                                                                   ref CPBoundElementCollection newBounds)
        {

            /* 
             * Now we have to update our LOT in memory, adding into bounds the following:
             * from Start -> idxSecondElem == Count-> 0
             * from idxSecondElem -> idxFirstElem
             * from idxFirstElem -> Start
             */
            newBounds = new CPBoundElementCollection();

            // Despite its name, this is the last index of the old boundary list.
            int firstIdxRemove = tgLot.Lot.BoundaryElements.Count - 1;
            // The side after the second cut wraps to 0 when the cut is on the last side.
            int secondIdxRemove = (idxSecondElem == firstIdxRemove) ? 0 : idxSecondElem + 1;

            int endIdxRemove = 0;
            // The side before the first cut wraps to the last index when the cut is on side 0.
            if (idxFirstElem == 0)
            {
                endIdxRemove = firstIdxRemove;
            }
            else
            {
                endIdxRemove = idxFirstElem - 1;
            }

            CPBoundElement chainBound = null;

            // Pieces of 0.001 or shorter are skipped, as when a cut falls on a vertex.
            if (secondElementB.AsChainableElement().Length > 0.001)
            {
                comApp.ActiveModelReference.AddElement(secondElementB);
                MicroStationDGN.ChainableElement chain = secondElementB.AsChainableElement();
                chainBound = new CPBoundElement();
                chainBound.ElementID = (UInt64)secondElementB.ID;
                chainBound.StartCP3DPoint = new CPPoint3D(chain.StartPoint.X, chain.StartPoint.Y, chain.StartPoint.Z);
                chainBound.EndCP3DPoint = new CPPoint3D(chain.EndPoint.X, chain.EndPoint.Y, chain.EndPoint.Z);
                // The piece starts where the division line ends and keeps the old side's end point
                // ID.
                chainBound.StartTGPointID = divisionEndPtId;
                chainBound.EndTGPointID = tgLot.Lot.BoundaryElements[idxSecondElem].EndTGPointID;
                newBounds.Add(chainBound);
            }

            /*
             * if idxFirstElem == secondIdxRemove then we exhausted one branch without the need
             * to bridge the extremes directly
             */
            if (secondIdxRemove != idxFirstElem)
            {
                /*
                 * if endIdxRemove < secondIdxRemove then we need to make 2
                 * partial bridges from Second->Count-1 and from 0->End
                 */
                if (endIdxRemove < secondIdxRemove)
                {
                    // Wrapping case: copies from secondIdxRemove to the last index, then from 0 to
                    // endIdxRemove. For example, with 6 sides, second 5 and end 0, sides 5 then 0
                    // are copied.
                    for (int i = secondIdxRemove; i <= firstIdxRemove; i++)
                    {
                        chainBound = new CPBoundElement(tgLot.Lot.BoundaryElements[i]);
                        newBounds.Add(chainBound);
                    }

                    for (int i = 0; i <= endIdxRemove; i++)
                    {
                        chainBound = new CPBoundElement(tgLot.Lot.BoundaryElements[i]);
                        newBounds.Add(chainBound);
                    }
                }
                else
                {
                    // Plain case: with idxSecondElem 1 and idxFirstElem 4, sides 2 and 3 are
                    // copied.
                    for (int i = secondIdxRemove; i <= endIdxRemove; i++)
                    {
                        chainBound = new CPBoundElement(tgLot.Lot.BoundaryElements[i]);
                        newBounds.Add(chainBound);
                    }
                }
            }

            if (firstElementA.AsChainableElement().Length > 0.001)
            {
                MicroStationDGN.ModelReference model = comApp.ActiveModelReference;
                long firstIdLong = (long)firstId;
                // The model element behind the first cut side is fetched by firstId and may be
                // changed by UpdateDividedElement to match firstElementA.
                MicroStationDGN.Element originalToModify = model.GetElementByID(ref firstIdLong);
                bool hasChanged = false;
                tgLot.UpdateDividedElement(ref originalToModify, firstElementA, ref hasChanged);
                if (hasChanged)
                {
                    UInt64 startFirstElementID = 0;
                    UInt64 endFirstElementID = 0;
                    AddNewPoint(currentDrawingDoc, originalToModify, ref startFirstElementID, ref endFirstElementID);

                    // These writes change the original lot's boundary entry in place, reading the
                    // changed element as a line, before it is copied into newBounds.
                    tgLot.Lot.BoundaryElements[idxFirstElem].StartTGPointID = startFirstElementID;
                    tgLot.Lot.BoundaryElements[idxFirstElem].StartCP3DPoint = originalToModify.AsLineElement().StartPoint.ToCPPoint3D();
                    tgLot.Lot.BoundaryElements[idxFirstElem].EndTGPointID = endFirstElementID;
                    tgLot.Lot.BoundaryElements[idxFirstElem].EndCP3DPoint = originalToModify.AsLineElement().EndPoint.ToCPPoint3D();
                    
                }
                /*
                 * if hasChanged is false, the end is set to the start point of the division line
                 */
                else
                {
                    // Without a change, only the end of the first side is moved to the division
                    // line's start point.
                    tgLot.Lot.BoundaryElements[idxFirstElem].EndTGPointID = divisionStartPtId;
                    tgLot.Lot.BoundaryElements[idxFirstElem].EndCP3DPoint =
                        divisionLineElem.AsLineElement().StartPoint.ToCPPoint3D();
                }

                chainBound = new CPBoundElement(tgLot.Lot.BoundaryElements[idxFirstElem]);
                newBounds.Add(chainBound);
            }

            // The division line closes the ring from divisionStartPtId to divisionEndPtId and uses
            // the ID the caller got when adding it.
            chainBound = new CPBoundElement();
            chainBound.ElementID = (UInt64)divisionLineElem.ID;
            chainBound.StartCP3DPoint = divisionLineElem.StartPoint.ToCPPoint3D();
            chainBound.EndCP3DPoint = divisionLineElem.EndPoint.ToCPPoint3D();
            chainBound.StartTGPointID = divisionStartPtId;
            chainBound.EndTGPointID = divisionEndPtId;
            newBounds.Add(chainBound);
        }

        /// <summary>
        /// Builds the new lot from the side-B elements. The second cut side's model element is
        /// brought in line with firstElementB, and the matching entry of seqAreaB is swapped for
        /// it. The boundary side that matches divLine takes lineDivID, and any one remaining side
        /// without an ID is added to the model. The lot is then registered under the given plan and
        /// block. It must run after UpdateLotDivision, which supplies lineDivID.
        /// </summary>
        public static CPTGLot CreateDividedNewLot(CPGraphDoc currentDrawingDoc, CPTGLot tgLot, MicroStationDGN.LineElement divLine,
            List<MicroStationDGN.Element> seqAreaB, 
            UInt64 firstId, 
            int idxFirst, 
            MicroStationDGN.Element firstElementB,
            UInt64 lineDivID, UInt64 secondId, int selectedLotPlanIdx, int selectedBlockIdx)
        {
            MicroStationDGN.ModelReference model = comApp.ActiveModelReference;
            long secondIdLong = (long)secondId;
            MicroStationDGN.Element secondOriginalToModify = model.GetElementByID(ref secondIdLong);
            bool hasChanged = false;
            tgLot.UpdateDividedElement(ref secondOriginalToModify, firstElementB, ref hasChanged);
            if (hasChanged)
            {
                UInt64 startFirstElementID = 0;
                UInt64 endFirstElementID = 0;
                AddNewPoint(currentDrawingDoc, secondOriginalToModify, ref startFirstElementID, ref endFirstElementID);

                // This updates the original lot's entry at idxFirst, not the new lot's.
                tgLot.Lot.BoundaryElements[idxFirst].StartTGPointID = startFirstElementID;
                tgLot.Lot.BoundaryElements[idxFirst].StartCP3DPoint = secondOriginalToModify.AsLineElement().StartPoint.ToCPPoint3D();
                tgLot.Lot.BoundaryElements[idxFirst].EndTGPointID = endFirstElementID;
                tgLot.Lot.BoundaryElements[idxFirst].EndCP3DPoint = secondOriginalToModify.AsLineElement().EndPoint.ToCPPoint3D();
            }

            MicroStationDGN.ChainableElement secondElementA = secondOriginalToModify.AsChainableElement();
            double tolerance = 0.000001;
            for (int i = 0; i < seqAreaB.Count; i++)
            {
                MicroStationDGN.Element element = seqAreaB[i];
                MicroStationDGN.ChainableElement chainElement = element.AsChainableElement();
                // Same either-direction end test as in UpdateLotDivision, at 1e-6. Only the first
                // match is replaced.
                if (chainElement.StartPoint.IsCoincident(secondElementA.StartPoint, tolerance) &&
                    chainElement.EndPoint.IsCoincident(secondElementA.EndPoint, tolerance) ||
                    (chainElement.EndPoint.IsCoincident(secondElementA.StartPoint, tolerance) &&
                     chainElement.StartPoint.IsCoincident(secondElementA.EndPoint, tolerance)))
                {
                    seqAreaB[i] = secondOriginalToModify;
                    break;
                }
            }

            CPTGLot newTgLot = new CPTGLot(currentDrawingDoc, seqAreaB, selectedLotPlanIdx, selectedBlockIdx);
            // A new lot whose sense comes out Invalid takes the sense of the lot it was split
            // from.
            if (newTgLot.Lot.Sense == ParcelSense.Invalid)
            {
                newTgLot.Lot.Sense = tgLot.Lot.Sense;
            }
            newTgLot.Lot.Name = GetNewLotNumber(currentDrawingDoc, selectedLotPlanIdx, selectedBlockIdx);

            for (int i = 0; i < newTgLot.Lot.BoundaryElements.Count; i++)
            {
                CPBoundElement boundaryElement = newTgLot.Lot.BoundaryElements[i];
                MicroStationDGN.Point3d sideStart = boundaryElement.StartCP3DPoint.ToPoint3D();
                MicroStationDGN.Point3d sideEnd = boundaryElement.EndCP3DPoint.ToPoint3D();
                // Sides are compared with the division line in either direction. The first match
                // takes the existing division line's ID instead of adding a new element.
                if (sideStart.IsCoincident(divLine.StartPoint, tolerance) &&
                        sideEnd.IsCoincident(divLine.EndPoint, tolerance) ||
                        (sideEnd.IsCoincident(divLine.StartPoint, tolerance) &&
                         sideStart.IsCoincident(divLine.EndPoint, tolerance)))
                {
                    newTgLot.Lot.BoundaryElements[i].ElementID = lineDivID;
                    break;
                }
            }
            
            bool alreadyFound = false;
            for (int i = 0; i < newTgLot.Lot.BoundaryElements.Count; i++)
            {
                // seqAreaB[i] is added for boundary side i, so the two lists are expected to be in
                // the same order. More than one side still at ID 0 throws.
                if (newTgLot.Lot.BoundaryElements[i].ElementID == 0)
                {
                    if (alreadyFound)
                    {
                        // should never happen
                        throw new Exception("CreateDividedNewLot():Detected an inconsistency.");
                    }
                    comApp.ActiveModelReference.AddElement(seqAreaB[i]);
                    newTgLot.Lot.BoundaryElements[i].ElementID = (UInt64)seqAreaB[i].ID;
                    alreadyFound = true;
                }
            }
            TGLotCreationCmd.AddNewlyCreatedLot(currentDrawingDoc, newTgLot, seqAreaB, selectedLotPlanIdx, selectedBlockIdx);
            return newTgLot;
        }
      
        /// <summary>
        /// For each end of elem, read as a line, an existing point within 0.002 is reused.
        /// GetClosestPointElement returns -1 when there is none, and then a point is created. New
        /// start points take LotPlans[0].FirstOrStartPointNumber and new end points take
        /// SecondPointNumber when these are above 0; otherwise the number string is empty. The
        /// model is the project's current one, used through ITGElements.
        /// </summary>
        public static void AddNewPoint(CPGraphDoc currentDrawingDoc, MicroStationDGN.Element elem, ref UInt64 idPtStart, ref UInt64 idPtEnd)
        {
            ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            ITGElements elements = model as ITGElements;
            CPPoint3D startPoint = elem.AsLineElement().StartPoint.ToCPPoint3D();
            CPPoint3D endPoint = elem.AsLineElement().EndPoint.ToCPPoint3D();

            int idxStartPoint = elements.GetClosestPointElement(startPoint, 0.002);
            int idxEndPoint = elements.GetClosestPointElement(endPoint, 0.002);

            string sPointNumber = "";
            if (idxStartPoint != -1)
            {
                // The value returned by GetClosestPointElement is used directly as the start point
                // ID.
                idPtStart = (UInt64)idxStartPoint;
            }
            else
            {
                if (currentDrawingDoc.LotPlans[0].FirstOrStartPointNumber > 0)
                {
                    int number = currentDrawingDoc.LotPlans[0].FirstOrStartPointNumber;
                    sPointNumber = number.ToString();
                }

                CPTGPoint createdPoint1 = TGUtilities.CreateCustomTGPoint(currentDrawingDoc, sPointNumber, startPoint,
                                                                        "");
                idPtStart = createdPoint1.ElementId;
            }

            // Cleared so a new end point does not inherit the start point's number.
            sPointNumber = "";
            if (idxEndPoint != -1)
            {
                idPtEnd = (UInt64)idxEndPoint;
            }
            else
            {
                if (currentDrawingDoc.LotPlans[0].SecondPointNumber > 0)
                {
                    sPointNumber = currentDrawingDoc.LotPlans[0].SecondPointNumber.ToString();
                }

                CPTGPoint createdPoint2 = TGUtilities.CreateCustomTGPoint(currentDrawingDoc, sPointNumber, endPoint, "");
                idPtEnd = createdPoint2.ElementId;
            }
        }

        /// <summary>
        /// Derives the next lot name from the last lot in the block's collection, not from the
        /// largest number. Names "5" then "3" give "4", and "12" last gives "13".
        /// </summary>
        public static string GetNewLotNumber(CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx, int selectedBlockIdx)
        {
            CPLotCollection listOfLots = currentDrawingDoc.LotPlans[selectedLotPlanIdx].Blocks[selectedBlockIdx].Lots;
            string sLastLot = listOfLots[listOfLots.Count - 1].Name;
            // An empty name or one that CPUtils.IsNumeric rejects restarts numbering at "1".
            if (sLastLot.Length == 0 || !CPUtils.IsNumeric(sLastLot, "."))
            {
                return "1";
            }
            else
            {
                // IsNumeric accepts "." as a separator, so only the part before it is used; a
                // name such as "7.1" gives "8".
                int lastLotNum;
                // If the part before the first '.' does not parse as an int, for example when it
                // is empty, the result is also "1".
                if (!int.TryParse(sLastLot.Split('.')[0], out lastLotNum))
                {
                    return "1";
                }
                int newLotNum = lastLotNum + 1;
                return newLotNum.ToString();
            }
        }

        #region search & highlight

        /// <summary>
        /// Find the lot Element from the Lot Complex Cell
        /// </summary>
        public static MicroStationDGN.Element GetLotElementFromLotCell(CPTGLot theTGLot, MicroStationDGN.ComplexElement lotCell, MicroStationDGN.Point3d ptCursor)
        {
            // Finds the line, arc or curve sub-element nearest the cursor in XY by projecting the
            // cursor onto each one. It then looks up the boundary side whose XY ends match that
            // element's ends within 1e-5 and returns the model element with the returned ID. When
            // nothing is found, or the lookup gives 0, it returns null.
            MicroStationDGN.ElementEnumerator elements = lotCell.GetSubElements();
            double minDistance = Double.MaxValue;
            MicroStationDGN.Element nearestElement = null;

            while (elements.MoveNext())
            {
                MicroStationDGN.Point3d ptNearestInEle = new CPPoint3D().ToPoint3D();

                if (elements.Current.IsLineElement())
                {
                    ptNearestInEle = elements.Current.AsLineElement().ProjectPointOnPerpendicular(ptCursor, comApp.Matrix3dIdentity());
                }
                else if (elements.Current.IsArcElement())
                {
                    ptNearestInEle = elements.Current.AsArcElement().ProjectPointOnPerpendicular(ptCursor, comApp.Matrix3dIdentity());
                }
                else if (elements.Current.IsCurveElement())
                {
                    ptNearestInEle = elements.Current.AsCurveElement().ProjectPointOnPerpendicular(ptCursor, comApp.Matrix3dIdentity());
                }

                if (ptNearestInEle.IsValid())
                {
                    double distance = comApp.Point3dDistanceXY(ptNearestInEle, ptCursor);
                    // Strict < keeps the earlier element when two are equally near.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearestElement = elements.Current;
                    }
                }
            }

            MicroStationDGN.Element boundElement = null;

            if (nearestElement != null)
            {
                MicroStationDGN.ChainableElement chain = nearestElement.AsChainableElement();
                long res =
                    theTGLot.Lot.BoundaryElements.FindBoundEleByXYCoordinates(chain.StartPoint.X, chain.StartPoint.Y,
                                                                             chain.EndPoint.X, chain.EndPoint.Y, 0.00001);
                if (res != 0)
                {
                    MicroStationDGN.ModelReference model = comApp.ActiveModelReference;
                    long resLong = res;
                    boundElement = model.GetElementByID(ref resLong);
                }
            }
            return boundElement;
        }

        /// <summary>
        /// Find the lot Element from the Lot Complex Cell
        /// </summary>
        public static MicroStationDGN.Element GetLotElementFromCell(MicroStationDGN.ComplexElement cell, MicroStationDGN.Point3d ptCursor)
        {
            // Same nearest-sub-element search as GetLotElementFromLotCell, but it returns the
            // cell's own sub-element without looking it up in the lot's boundary.
            MicroStationDGN.ElementEnumerator elements = cell.GetSubElements();
            double minDistance = Double.MaxValue;
            MicroStationDGN.Element nearestElement = null;

            while (elements.MoveNext())
            {
                MicroStationDGN.Point3d ptNearestInEle = new CPPoint3D().ToPoint3D();

                if (elements.Current.IsLineElement())
                {
                    ptNearestInEle = elements.Current.AsLineElement().ProjectPointOnPerpendicular(ptCursor, comApp.Matrix3dIdentity());
                }
                else if (elements.Current.IsArcElement())
                {
                    ptNearestInEle = elements.Current.AsArcElement().ProjectPointOnPerpendicular(ptCursor, comApp.Matrix3dIdentity());
                }
                else if (elements.Current.IsCurveElement())
                {
                    ptNearestInEle = elements.Current.AsCurveElement().ProjectPointOnPerpendicular(ptCursor, comApp.Matrix3dIdentity());
                }

                if (ptNearestInEle.IsValid())
                {
                    double distance = comApp.Point3dDistanceXY(ptNearestInEle, ptCursor);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearestElement = elements.Current;
                    }
                }
            }
            return nearestElement;
        }

        public static Boolean BaseSenseInverted(CPTGLot theTGlot, List<MicroStationDGN.Element> baseElements)
        {
            // Only the first base element is checked. If its XY ends are found as a lot boundary
            // side within 1e-5 (nonzero result), the base is not inverted; otherwise it is.
            MicroStationDGN.Point3d startingPoint = baseElements[0].AsChainableElement().StartPoint;
            MicroStationDGN.Point3d endingPoint = baseElements[0].AsChainableElement().EndPoint;
            long ret = theTGlot.Lot.BoundaryElements.FindBoundEleByXYCoordinates(startingPoint.X, startingPoint.Y,
                                                                                 endingPoint.X, endingPoint.Y, 0.00001);
            if (ret != 0)
            {
                return false;
            }
            return true;
        }

        public static Boolean ValidateDivisionBaseLine(List<MicroStationDGN.Element> bases, ref StringBuilder sbMsg)
        {
            MicroStationDGN.Point3d pointSelectedStart = bases[0].AsChainableElement().StartPoint;
            MicroStationDGN.Point3d pointSelectedEnd = bases[bases.Count - 1].AsChainableElement().EndPoint;

            // The squared XY distance is compared with 0.001, so ends about 0.0316 apart or closer
            // count as closed. For example, a 0.03 gap gives 0.0009 and is rejected.
            if (comApp.Point3dDistanceSquaredXY(pointSelectedStart, pointSelectedEnd) < 0.001)
            {
                sbMsg.Append(DivideLotStrings.BaseCannotBeClosed);
                sbMsg.Append("\r\n");
            }

            // Any text already in sbMsg before the call also makes the validation fail.
            if (sbMsg.Length != 0)
            {
                return false;
            }
            return true;
        }

        public static MicroStationDGN.Element GetSegmentFromSelectedElement(CPGraphDoc currentDrawingDoc,
            MicroStationDGN.Point3d cursorPoint, MicroStationDGN.Element selectedElement, ref string errorMsg)
        {
            // A picked cell is replaced by its sub-element nearest the cursor.
            if (selectedElement.IsCellElement())
            {
                MicroStationDGN.Element elemTemp = GetLotElementFromCell(selectedElement.AsComplexElement(), cursorPoint);
                selectedElement = elemTemp;
            }

            errorMsg = "";
            if (selectedElement.IsLineElement())
            {
                MicroStationDGN.LineElement line = selectedElement.AsLineElement();
                // A two-vertex line is returned as picked. For a longer line, the segment nearest
                // the cursor is copied into a new line that is not added to the model. Its
                // vertices are read at the returned segment index plus one and plus two.
                if (line.AsVertexList().VerticesCount == 2)
                {
                    return line;
                }
                else
                {
                    int segIndex = line.GetClosestSegment(cursorPoint);
                    MicroStationDGN.Point3d vertexStart = line.get_Vertex(segIndex + 1);
                    MicroStationDGN.Point3d vertexEnd = line.get_Vertex(segIndex + 2);
                    MicroStationDGN.LineElement line2 =
                        comApp.CreateLineElement2(null, ref vertexStart, ref vertexEnd);
                    return line2;
                }
                
            }
            else
            {
                // Anything that is not a line element yields null and the side-must-be-a-line
                // message.
                errorMsg = DivideLotStrings.SideMustLineSmartLine;
                return null;
            }

        }

        /// <summary>
        /// Repeatedly cuts parcels of lotArea from the lot with lines at the given azimuth until
        /// the remaining area is below lotArea. Example: lot area 1000 and lotArea 300 run passes
        /// at remaining 1000, 700 and 400, then stop at 100, giving three cuts. A pass stops the
        /// loop if AdjustAreasByAzimuth fails (a message is shown) or if the adjusted line's start
        /// is not on the base.
        /// </summary>
        public static void DivideAreaByAzimuth(CPGraphDoc currentDrawingDoc, CPTGLot theTGLot, 
                    MicroStationDGN.Element lotElement, CPAzimuth azimuth,
            double lotArea, List<MicroStationDGN.Element> baseElements, int firstPointNumber, bool bInverted, ref string errorMsg)
        {
            errorMsg = "";
            List<MicroStationDGN.ChainableElement> thelistElements = new List<MicroStationDGN.ChainableElement>();
            foreach (MicroStationDGN.Element element in baseElements)
            {
                thelistElements.Add(element.AsChainableElement());
            }

            MicroStationDGN.ComplexStringElement cseBase =
                comApp.CreateComplexStringElement1(thelistElements.ToArray());
            double chainLength = cseBase.Length;
            double tgLotMaxX = theTGLot.MaxLength;

            List<MicroStationDGN.Element> seqA = new List<MicroStationDGN.Element>();
            List<MicroStationDGN.Element> seqB = new List<MicroStationDGN.Element>();

            UInt64 firstId = 0;
            int idxFirst = -1;
            MicroStationDGN.Element firstElementA = null;
            MicroStationDGN.Element firstElementB = null;

            UInt64 secondId = 0;
            int idxSecond = -1;
            MicroStationDGN.Element secondElementA = null;
            MicroStationDGN.Element secondElementB = null;

            double areaOri = theTGLot.Lot.Area;
            double partialArea = 0;

            // The search ray starts 0.01 past the middle of the base chain, so the base itself is
            // not counted as a crossing, and runs MaxLength along the azimuth.
            MicroStationDGN.Point3d middlePoint = cseBase.PointAtDistance(chainLength / 2);
            MicroStationDGN.Point3d middlePointStart = middlePoint.TGLocateFromAzimuthDistance(azimuth, 0.01);
            MicroStationDGN.Point3d middlePointEnd = middlePointStart.TGLocateFromAzimuthDistance(azimuth, tgLotMaxX);
            MicroStationDGN.LineElement elementSearch =
                comApp.CreateLineElement2(null, ref middlePointStart, ref middlePointEnd);

            MicroStationDGN.ComplexStringElement cse = theTGLot.CseTraverse;

            MicroStationDGN.Point3d[] intersectionPoints = cse.GetIntersectionPointsOnIntersector(elementSearch,
                                                                                                 Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity());

            // An even crossing count means the ray does not run into the lot, so the azimuth is
            // turned to its counter direction before any division.
            if ((intersectionPoints.Length % 2) == 0)
            {
                azimuth = azimuth.CounterAzimuth();
            }

            Boolean bLotAToAdjust = LotAToAdjust(theTGLot, baseElements, azimuth, bInverted);

            // Example: firstPointNumber 10 gives 10 and 11 for the first pass, then 12 and 13, and
            // so on.
            int indexLotPointNumber = firstPointNumber+1; //Use this number (everytime increment by 1) for first point and second point for lot cell all the time.

            while ((areaOri - partialArea) >= lotArea)
            {
                // Each pass starts the line through the centroid of the current traverse, reaching
                // MaxLength both ways, for AdjustAreasByAzimuth to move.
                MicroStationDGN.ComplexShapeElement cseId = TGUtilities.ComplexShapeElementFromElementList(theTGLot.ListTraverse);
                MicroStationDGN.Point3d middlePointId = cseId.Centroid();
                MicroStationDGN.Point3d startPointId = middlePointId.TGLocateFromAzimuthDistance(azimuth, -theTGLot.MaxLength);
                MicroStationDGN.Point3d endPointId = middlePointId.TGLocateFromAzimuthDistance(azimuth, theTGLot.MaxLength);

                MicroStationDGN.LineElement divisionLine = comApp.CreateLineElement2(null, ref startPointId, ref endPointId);
         
                seqA.Clear();
                seqB.Clear();
                // Normally the patch gets lotArea and side B gets the rest of the current lot.
                // Inverted swaps these, so with a current lot of 700 and lotArea 300 the patch
                // gets 400 and B gets 300.
                double patchArea = lotArea;
                double areaB = theTGLot.Lot.Area - lotArea;
                if (bInverted == true)
                {
                    areaB = lotArea;
                    patchArea = theTGLot.Lot.Area - lotArea;
                }

                // AddNewPoint reads these two numbers when it has to create points during this
                // pass.
                currentDrawingDoc.LotPlans[0].FirstOrStartPointNumber = firstPointNumber;
                currentDrawingDoc.LotPlans[0].SecondPointNumber = indexLotPointNumber;

                if (theTGLot.AdjustAreasByAzimuth(azimuth, ref divisionLine, patchArea, areaB, ref seqA, ref seqB,
                                                     ref firstId, ref idxFirst, ref firstElementA, ref firstElementB,
                                                     ref secondId, ref idxSecond, ref secondElementA, ref secondElementB))
                {
                    MicroStationDGN.Point3d startPointMove = divisionLine.AsLineElement().StartPoint;
                    MicroStationDGN.LineElement tempLine =
                        comApp.CreateLineElement2(null, startPointMove.TGLocateFromAzimuthDistance(azimuth, -0.005),
                                                 startPointMove.TGLocateFromAzimuthDistance(azimuth, 0.005));

                    MicroStationDGN.Point3d[] points2 = tempLine.GetIntersectionPointsOnIntersector(cseBase,
                     comApp.Matrix3dIdentity());

                    if (points2.Length == 0)
                        break;

                    UInt64 lineDivIDTemp = 0;
                    // seqA rebuilds the existing lot and seqB becomes the new one. lineDivIDTemp
                    // carries the division line's ID from the first call to the second.
                    UpdateLotDivision(currentDrawingDoc,theTGLot, divisionLine.AsLineElement(), lotElement, seqA, firstId, 
                                      idxFirst, firstElementA, secondElementB, idxSecond,
                                      ref lineDivIDTemp);

                    CPTGLot newTgLot = CreateDividedNewLot(currentDrawingDoc,
                        theTGLot, divisionLine.AsLineElement(), seqB, firstId, idxFirst, firstElementB,
                        lineDivIDTemp,
                        secondId, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);

                    // When lot A is not the one to keep adjusting, the new lot and its cell
                    // element become the target of the next pass.
                    if (!bLotAToAdjust)
                    {
                        theTGLot = new CPTGLot(newTgLot);
                        theTGLot.Lot.Guid = newTgLot.Lot.Guid;
                        MicroStationDGN.ModelReference model = comApp.ActiveModelReference;
                        long lotElementId = (long) newTgLot.ElementId;
                        lotElement = model.GetElementByID(ref lotElementId);
                    }

                    theTGLot.PrepareDivision(currentDrawingDoc);

                    firstPointNumber = indexLotPointNumber+1;
                    indexLotPointNumber = firstPointNumber + 1;

                    // partialArea counts lotArea per successful pass, not the measured area of the
                    // parcel cut.
                    partialArea += lotArea;
                }
                else
                {
                    CPUserMessage.Show(DivideLotStrings.NotPossibleToDivide);
                    break;
                }
            }
            // After the loop the point numbers are reset and the document is flagged as changed.
            currentDrawingDoc.LotPlans[0].ResetLotPointNumbers();
            currentDrawingDoc.Changed = true;
        }

        /// <summary>
        /// Returns true when bInverted equals the result of a ray test. A ray starts 0.01 from the
        /// midpoint (Z set to 0) of a base segment and runs 2 × MaxLength along the azimuth, and an
        /// odd crossing count with the traverse sets aToAdjust. Example: bInverted false and 2
        /// crossings gives true; bInverted false and 1 crossing gives false.
        /// </summary>
        public static Boolean LotAToAdjust(CPTGLot tgLot, List<MicroStationDGN.Element> baseElements, CPAzimuth azimuth, Boolean bInverted)
        {
            MicroStationDGN.LineElement lineForAzimuth = null;
            // The first line element with at least one segment decides. Within it the first
            // segment that is not parallel or antiparallel to the azimuth is used, or its last
            // segment if every one is.
            foreach (MicroStationDGN.Element elem in baseElements)
            {
                if (elem.IsLineElement())
                {
                    MicroStationDGN.LineElement lineElem = elem.AsLineElement();
                    MicroStationDGN.Point3d[] vertices = lineElem.AsVertexList().GetVertices();
                    for (int i = 0; i < vertices.Length - 1; i++)
                    {
                        lineForAzimuth = comApp.CreateLineElement2(null, ref vertices[i], ref vertices[i + 1]);
                        CPAzimuth lineAzimuth = lineForAzimuth.TGGetAzimuth();
                        double diffAzimuthRadian = Math.Abs(lineAzimuth.Radian - azimuth.Radian);
                        // Measures closeness to a half turn. For example, segment 0.2 rad against
                        // azimuth 3.3416 rad gives a diff of 3.1416 and a counter of about 0, so
                        // the segment counts as antiparallel.
                        double diffAzimuthCounterRadian = Math.Abs(diffAzimuthRadian - Math.PI);
                        if (diffAzimuthRadian > 0.001 && diffAzimuthCounterRadian > 0.001)
                            break;
                    }
                }
                if (lineForAzimuth != null)
                    break;
            }

            Boolean aToAdjust = false;
            if (lineForAzimuth != null)
            {
                MicroStationDGN.Point3d middlePointStart = comApp.Point3dFromXYZ((lineForAzimuth.StartPoint.X + lineForAzimuth.EndPoint.X)/2,
                                                                                 (lineForAzimuth.StartPoint.Y + lineForAzimuth.EndPoint.Y)/2,
                                                                                 0);
                MicroStationDGN.Point3d middlePointStart2 = middlePointStart.TGLocateFromAzimuthDistance(azimuth, 0.01);
                MicroStationDGN.Point3d middlePointEnd2 = middlePointStart.TGLocateFromAzimuthDistance(azimuth, tgLot.MaxLength*2);
                MicroStationDGN.LineElement elementSearch2 = comApp.CreateLineElement2(null, ref middlePointStart2, ref middlePointEnd2);

                MicroStationDGN.ComplexStringElement cse = tgLot.CseTraverse;
                MicroStationDGN.Point3d[] intersectionPoints = cse.GetIntersectionPointsOnIntersector(elementSearch2,
                                                                                                      Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity());

                if ((intersectionPoints.Length % 2) != 0)
                {
                    aToAdjust = true;
                }
            }
            else
            {
                // should never happen !!!
                throw new Exception("LotToAdjust(): No segment found. ");
            }
            if ((!bInverted && !aToAdjust) || (bInverted && aToAdjust))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Scans the blocks of LotPlans[0] for a lot with a boundary element whose stored ID equals
        /// the element's ID. It returns the first such lot's ElementId, or 0 when there is none.
        /// </summary>
        public static UInt64 FindLotFromElement(MicroStationDGN.Element elem, CPGraphDoc currentGraphDoc)
        {
            Boolean bFound = false;
            UInt64 lotElementID = 0;
            foreach (CPLotBlock block in currentGraphDoc.LotPlans[0].Blocks)
            {
                foreach (CPLot lot in block.Lots)
                {
                    lotElementID = lot.ElementId;
                    foreach (CPBoundElement boundElement in lot.BoundaryElements)
                    {
                        if (((long)boundElement.ElementID) == elem.ID)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (bFound)
                    {
                        return lotElementID;
                    }
                }
            }
            return 0;
        }

        public static UInt64 FindLotFromBoundary(MicroStationDGN.Element boundary, CPGraphDoc currentGraphDoc)
        {
            // Lots are first filtered by perimeter within 1e-5 and area within 1e-4 of the shape.
            double boundaryPerimeter = boundary.AsComplexShapeElement().Perimeter();
            double boundaryArea = boundary.AsComplexShapeElement().Area();
            Boolean bFound = false;
            UInt64 lotElementID = 0;
            foreach (CPLotBlock block in currentGraphDoc.LotPlans[0].Blocks)
            {
                foreach (CPLot lot in block.Lots)
                {
                    if ((Math.Abs(lot.Perimeter - boundaryPerimeter) < 0.00001) &&
                        (Math.Abs(lot.Area - boundaryArea) < 0.0001))
                    {
                        MicroStationDGN.ElementEnumerator seqElement = boundary.AsComplexElement().GetSubElements();
                        Boolean bAllElementsFound = true;
                        while (seqElement.MoveNext())
                        {
                            MicroStationDGN.ChainableElement chainElem = seqElement.Current.AsChainableElement();
                            Boolean bFoundElement = false;
                            foreach (CPBoundElement boundElement in lot.BoundaryElements)
                            {
                                // Each sub-element needs some boundary side whose two ends each
                                // lie within 0.001 of one of its ends, in either direction. The
                                // first lot where every sub-element passes wins; otherwise the
                                // result is 0.
                                if (chainElem.StartPoint.IsCoincident(boundElement.StartCP3DPoint.ToPoint3D(), 0.001)
                                    || chainElem.StartPoint.IsCoincident(boundElement.EndCP3DPoint.ToPoint3D(), 0.001))
                                {
                                    if (chainElem.EndPoint.IsCoincident(boundElement.StartCP3DPoint.ToPoint3D(), 0.001)
                                        || chainElem.EndPoint.IsCoincident(boundElement.EndCP3DPoint.ToPoint3D(), 0.001))
                                    {
                                        bFoundElement = true;
                                        break;
                                    }
                                }
                            }
                            if (!bFoundElement)
                            {
                                bAllElementsFound = false;
                                break;
                            }
                        }
                        if (bAllElementsFound)
                        {
                            bFound = true;
                            lotElementID = lot.ElementId;
                            break;
                        }
                    }
                }
                if (bFound)
                {
                    break;
                }
            }
            if (bFound)
            {
                return lotElementID;
            }
            return 0;
        }

        /// <summary>
        /// Uses an even-odd ray test from the point to a fixed far point at (50000000, 50000000).
        /// An odd number of crossings with a lot's boundary string marks the point as inside, and
        /// the first such lot in LotPlans[0] is returned, or 0 when none is. Lots whose boundary
        /// string comes back null are skipped.
        /// </summary>
        public static UInt64 FindLotFromPoint(MicroStationDGN.Point3d testPoint, CPGraphDoc currentGraphDoc)
        {
            UInt64 lotElementID = 0;
            MicroStationDGN.Point3d extremePoint = comApp.Point3dFromXY(50000000, 50000000);
            foreach (CPLotBlock block in currentGraphDoc.LotPlans[0].Blocks)
            {
                foreach (CPLot lot in block.Lots)
                {
                    var boundaryCse = TGUtilities.CreateComplexStringElement(lot.BoundaryElements);
                    if (boundaryCse != null)
                    {
                        MicroStationDGN.LineElement line =
                            comApp.CreateLineElement2(null, ref testPoint,
                                                     ref extremePoint);
                        MicroStationDGN.Point3d[] points =
                            boundaryCse.GetIntersectionPointsOnIntersector(line,
                                                                          Bentley.MicroStation.InteropServices.Utilities.ComApp.Matrix3dIdentity());

                        if (points.GetLength(0) > 0 && (points.GetLength(0) % 2) != 0)
                        {
                            lotElementID = lot.ElementId;
                            break;
                        }
                    }
                }
                if (lotElementID != 0)
                {
                    break;
                }

            }
            return lotElementID;
        }

        public static void HighlightBounds(CPTGLot selectedTGLot, Boolean highLight)
        {
            // Each boundary element is fetched from the active model by its stored ID and has its
            // highlight flag set to the given value.
            foreach (CPBoundElement boundElement in selectedTGLot.Lot.BoundaryElements)
            {
                MicroStationDGN.ModelReference model = comApp.ActiveModelReference;
                long eleId = (long)boundElement.ElementID;
                MicroStationDGN.Element e2 = model.GetElementByID(ref eleId);
                e2.IsHighlighted = highLight;
            }
        }

        #endregion
    }
}
