/*
 * Key-in handlers for the project control, covering terrain models, volumes, merging,
 * georeferencing sheets, parcels, curve fitting, curve continuity, lot plans and lots. Almost
 * every handler first records a licensing feature, then hands off to an interactive command
 * through the host's CommandState.StartLocate, a static command starter, an object constructor or
 * a modal dialog, usually bound to CurrentDrawingDoc. KeyIn_Triangulate instead does its work
 * inline. It gathers points from the current selection, plus breakline shapes and mandatory lines
 * stored in the model, builds a terrain model and registers it with the drawing. The lot and
 * lot-plan handlers return early unless IsDesignModel holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VisualHint.SmartPropertyGrid;
using Janus.Windows.UI.Dock;

using Bentley.DTM.Element;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.Windowing;
 
using SysaNix;
using CPGraphic.Document;

using Bentley.topoGRAPH.Core;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.topoGRAPH.Support;
using Bentley.topoGRAPH.LotPlan;
using Bentley.topoGRAPH.GeoReferencing;
using Bentley.topoGRAPH.ObjectCreation;
using Bentley.topoGRAPH.COGO;
using Janus.Windows.Ribbon;


namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        #region Private methods

        #region DTM keyin methods

        private void KeyIn_Triangulate()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTM_TRIANGULATE);

            // Main references
            var ba = Utilities.ComApp;
            // The topoGRAPH model is found by the name of the host's active model reference. That
            // model is then used for attribute reads, for looking up stored DTM lines and for
            // finding the drawing that receives the result.
            var model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(ba.ActiveModelReference.Name);

            // Get selection set
            var selection = ba.ActiveModelReference.GetSelectedElements();
            var elements = selection.BuildArrayFromContents();

            // Create List of points and DTM Lines
            var points = new List<Point3d>();
            // Only selected elements that stand for points are collected. Element types not named
            // in the switch are ignored, so a selected shape or arc adds nothing to the
            // triangulation.
            foreach (var element in elements)
            {
                switch (element.Type)
                {
                    case MsdElementType.Line:
                    case MsdElementType.LineString:
                        var line = (LineElement)element;
                        // A line adds its start point only when its length is exactly zero,
                        // meaning a degenerate line that marks a single location. Ordinary lines
                        // and line strings with any length are skipped here; lines reach the model
                        // only through the mandatory-line list below.
                        if (line.Length == 0)
                            points.Add(((LineElement)element).StartPoint);
                        break;
                    case MsdElementType.PointString:
                        var pointString = (PointStringElement)element;
                        // Every vertex of a point string becomes a separate triangulation point.
                        points.AddRange(pointString.GetVertices());
                        break;

                    case MsdElementType.msdElementTypeCellHeader:
                        // A cell counts only when its stored topoGRAPH attribute says it is a
                        // Point graph object; its origin is used as the location. Other cells,
                        // such as symbols or labels, are skipped even when selected.
                        if (TGXAttribute.ReadTypeElement(model, (ulong)element.ID) == CPGraphic.GraphObject.GraphType.Point)
                        {
                            points.Add(((CellElement)element).Origin);
                        }
                        break;
                }
            }

            // Each entry holds the vertex list of one breakline shape and is passed as the last
            // argument of LoadPoints.
            var bounds = new List<List<Point3d>>();
            // Breaklines come from every breakline stored in the model, not from the selection.
            // The result therefore depends on model content beyond what the user picked.
            var dtms = model.Elements.GetDTMLines(topoGRAPH_DTMLINETYPE.Breakline);
            foreach (var id in dtms)
            {
                long elementId = (long)id;
                Element element = ba.ActiveModelReference.GetElementByID(ref elementId);
                // Only elements of type Shape are used from the breakline ids; any other element
                // type found under that id is skipped.
                if (element.Type == MsdElementType.Shape)
                {
                    ShapeElement shape = (ShapeElement)element;
                    var ptsList = new List<Point3d> { };
                    // Vertex access through get_Vertex is 1-based, so the loop runs from 1 to
                    // VerticesCount inclusive. A shape with 5 vertices yields indices 1 through 5.
                    for (int i = 1; i <= shape.VerticesCount; i++)
                    {
                        ptsList.Add(shape.get_Vertex(i));
                    }
                    // A shape needs at least three vertices to be kept; a shorter list is dropped
                    // without notice.
                    if (ptsList.Count > 2)
                        bounds.Add(ptsList);
                }
            }

            var monoLines = new List<List<Point3d>>();
            // Mandatory lines also come from the whole model, independent of the selection.
            var monoIds = model.Elements.GetDTMLines(topoGRAPH_DTMLINETYPE.Mandatory);
            foreach (var id in monoIds)
            {
                // GetElementByID takes its id by reference, which is why the id is first copied
                // into a local long.
                long elementId = (long)id;
                Element element = ba.ActiveModelReference.GetElementByID(ref elementId);
                // Lines and line strings are both read through LineElement; other element types
                // stored under a mandatory-line id are ignored.
                if (element.Type == MsdElementType.Line || element.Type == MsdElementType.LineString)
                {
                    LineElement line = (LineElement)element;
                    var ptsList = new List<Point3d> { };
                    for (int i = 1; i <= line.VerticesCount; i++)
                    {
                        ptsList.Add(line.get_Vertex(i));
                    }
                    // A mandatory line must have at least two vertices to form a segment;
                    // single-vertex entries are discarded.
                    if (ptsList.Count > 1)
                        monoLines.Add(ptsList);
                }
            }

            //Execute triangulation
            ba.ActiveModelReference.UnselectAllElements();
            // Triangulation needs at least three points. With fewer, for example a selected point
            // string holding only two vertices, nothing is built and no message is shown, although
            // the selection was already cleared above.
            if (points.Count >= 3)
            {
                var curDtValidation = new TgDtm();
                // The model, the collected points, the mandatory lines and the breakline shapes
                // all go to LoadPoints, which returns the new terrain model.
                var dtm = curDtValidation.LoadPoints(model, points, monoLines, bounds);

                // The new model's name and id are recorded on the drawing that belongs to the same
                // model reference, so the project document knows about the DTM.
                var drawing = CurrentProjectDoc.GetDrawing(model.GetModelReference().ID);
                drawing.AddDTM(dtm.Name, dtm.ID);
            }
        }

        private void KeyIn_SelectMandatoryLines()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTM_SELECT_MANDATORYLINES);
            // Both select key-ins share SelectDTMLinesCmd and differ only in line type; the second
            // constructor argument is passed as null.
            Utilities.ComApp.CommandState.StartLocate(new SelectDTMLinesCmd(topoGRAPH_DTMLINETYPE.Mandatory, null));
        }

        private void KeyIn_SelectBreaklines()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTM_SELECT_BREAKLINES);
            Utilities.ComApp.CommandState.StartLocate(new SelectDTMLinesCmd(topoGRAPH_DTMLINETYPE.Breakline, null));
        }

        private void KeyIn_ProcessMandatoryLines()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTM_PROCESS_MANDATORYLINES);
            // The process commands are started as locate commands; the user then picks the
            // elements to be marked as mandatory lines, breaklines or boundary.
            Utilities.ComApp.CommandState.StartLocate(new ProcessDTMLinesCmd(topoGRAPH_DTMLINETYPE.Mandatory));
        }

        private void KeyIn_ProcessBreakLines()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTM_PROCESS_BREAKLINES);
            Utilities.ComApp.CommandState.StartLocate(new ProcessDTMLinesCmd(topoGRAPH_DTMLINETYPE.Breakline));
        }

        private void KeyIn_ProcessBoundary()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTM_PROCESS_BOUNDARY);
            Utilities.ComApp.CommandState.StartLocate(new ProcessDTMBoundaryCmd());
        }

        #endregion

        #region Volume keyin methods

        private void KeyIn_Volume2Planes()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.VOLUME_2PLANES);
            // A single VolumeCmd class serves all three volume key-ins; the VolumeType value
            // chooses which two surfaces are compared: two planes, a DTM and a plane, or two DTMs.
            Utilities.ComApp.CommandState.StartLocate(new VolumeCmd(VolumeCmd.VolumeType.Plane_X_Plane));
        }

        private void KeyIn_VolumeDtmPlane()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.VOLUME_DTM_PLANE);
            Utilities.ComApp.CommandState.StartLocate(new VolumeCmd(VolumeCmd.VolumeType.Dtm_X_Plane));
        }

        private void KeyIn_Volume2Dtms()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.VOLUME_2DTMS);
            Utilities.ComApp.CommandState.StartLocate(new VolumeCmd(VolumeCmd.VolumeType.Dtm_X_Dtm));
        }

        #endregion

        #region Misc

        private void KeyIn_DTMMerge()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.DTMMERGE);

            // Merging is left entirely to MergeDtmCmd, which runs as a locate command so the user
            // can pick the models interactively.
            Utilities.ComApp.CommandState.StartLocate(new MergeDtmCmd());
        }

        private void KeyIn_PointElevationDTM()
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.POINT_ELEVATION_DTM);
            // PointElevationCmd is started the same way as the other locate commands and needs no
            // arguments.
            Utilities.ComApp.CommandState.StartLocate(new PointElevationCmd());
        }

        #endregion

        #region GeoRef keyin methods

        private void KeyIn_CreateParcel(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_PARCEL_CREATE);

            // Parcel creation runs as a primitive command bound to the application instance and
            // the current drawing document.
            CPParcelCreationCmd.StartPrimitiveCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc);
        }

        private void KeyIn_HighlightParcel(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_PARCEL_HIGHLIGHT);

            // The parcel of the current view's document is marked in that view (its operation kept); a view
            // exists only once a document is opened from the project tree.
            if (CurrentGraphView != null)
                new EngineViewer.Managers.GeoReference.CPGeoReferenceManager(CurrentGraphView, CurrentGraphView.MouseOp).HighlightParcel();
        }

        private void KeyIn_RenumberPoints(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_RENUMBERPOINTS);

            // Point renumbering works on the current drawing document through its own static
            // starter.
            TGVerticesRenumber.StartTGVerticesRenumberCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc);
        }

        private void KeyIn_EditParcel(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_PARCEL_EDIT);

            // Parcel edit and delete differ only in the operation id passed to
            // ExecuteParcelManagement.
            ExecuteParcelManagement(TGParcelManagement.ParcelOperationId.ParcelEdition);
        }

        private void KeyIn_DeleteParcel(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_PARCEL_DELETE);

            ExecuteParcelManagement(TGParcelManagement.ParcelOperationId.ParcelDelete);
        }

        private void KeyIn_InsertSheet(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_SHEET);

            // All georeference insert key-ins from here to KeyIn_OdsSheet share one starter. Only
            // the TgGeoOperationId selects what is placed: a parcel sheet, azimuth and distances,
            // a table, orientation, metes and bounds, a data sheet, a monograph, a cartographic
            // sheet or an ODS sheet.
            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.ParceSheetCreation, CurrentDrawingDoc);
        }

        private void KeyIn_AzimutsDistances(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_AZIMUTH_DISTANCES);

            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.InsertAzimDistance, CurrentDrawingDoc);
        }

        private void KeyIn_AzDistTable(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_AZIMUTH_DISTANCETABLE);

            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.InsertAzimDistTable, CurrentDrawingDoc);
        }

        private void KeyIn_Orientation(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_ORIENTATION);

            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.InsertOrientation, CurrentDrawingDoc);
        }

        private void KeyIn_MetesAndBounds(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_METESANDBOUNDS);

            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.CreateMetesAndBounds, CurrentDrawingDoc);
        }

        private void KeyIn_DataSheet(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_SHEET_DATA);
            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.CreateDataSheet, CurrentDrawingDoc);
        }

        private void KeyIn_Monograph(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_MONOGRAPH);

            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.CreateMonograph, CurrentDrawingDoc);
        }

        private void KeyIn_CartographicSheet(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOREF_INSERT_SHEET_CARTOGRAPHIC);

            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.CreateCartographicSheet, CurrentDrawingDoc);
        }

        private void KeyIn_OdsSheet(object sender, CommandEventArgs e)
        {
            TGInsertGeoRefElementsCmd.StartInsertGeoRefElementsCommand(
                TGApplicationBase.GetInstanceAs<TGApplication>(), TgGeoOperationId.CreateOdsSheet, CurrentDrawingDoc);
        }

       
        /// <summary>
        /// The only step is to construct TGParcelManagement with the operation id and the current
        /// drawing document; the new object is not kept.
        /// </summary>
        private void ExecuteParcelManagement(TGParcelManagement.ParcelOperationId opeId)
        {
            TGParcelManagement parcelManagement = new TGParcelManagement(opeId, CurrentDrawingDoc);
        }
        #endregion


        #region COGO keylistener events

        /// <summary>
        /// Cogo CurveFitting keyins events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_CurveFitttingSpCircSp(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SPCIRCSP);

            // The curve-fitting key-ins share TGCurveFittingCmd.StartLocateLinesCommand and differ
            // only in the FitType value, which names the sequence of elements to fit between the
            // located lines.
            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.SpCircSp, CurrentDrawingDoc);

        }

        private void KeyIn_CurveFitttingSpSp(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SPCSP);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.SpSp, CurrentDrawingDoc);


        }

        private void KeyIn_CurveFitttingSp(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SP);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.Sp, CurrentDrawingDoc);


        }

        private void KeyIn_CurveFitttingSpStart(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SPSTART);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.SpStart, CurrentDrawingDoc);


        }

        private void KeyIn_CurveFitttingSpEnd(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SPEND);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.SpEnd, CurrentDrawingDoc);
        }

        private void KeyIn_CurveFitttingSpCircCircSp(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SPCIRCCIRCSP);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.SpCircCircSp, CurrentDrawingDoc);
        }

        private void KeyIn_CurveFitttingSpCircSpCircSp(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_SPCIRCSPCIRCSP);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.SpCircSpCircSp, CurrentDrawingDoc);
        }

        private void KeyIn_CurveFitttingCircSpCirc(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_CIRCSPCIRC);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.CircSpCirc, CurrentDrawingDoc);
        }

        private void KeyIn_CurveFitttingCircCirc(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CURVEFITTING_CIRCCIRC);

            TGCurveFittingCmd.StartLocateLinesCommand(TGApplicationBase.GetInstanceAs<TGApplication>(),
 FitType.CircCirc, CurrentDrawingDoc);
        }

        /// <summary>
        /// Cogo CurveContinuity keyins events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_CurveContinuityReverse(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CONTINUITY_REVERSE);

            // Continuity commands are built here with the application, drawing and continuity
            // type, then handed to StartLocate, unlike curve fitting, which uses a static starter.
            TGCurveContinuityCmd CurveContinuityCmd = new TGCurveContinuityCmd(TGApplicationBase.GetInstanceAs<TGApplication>(),CurrentDrawingDoc, TortaTix.ContinuityType.Reverse);


            Utilities.ComApp.CommandState.StartLocate(CurveContinuityCmd);


        }

        private void KeyIn_CurveContinuityContinuity(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.GEOM_COGO_CONTINUITY_CONTINUITY);

            // Same flow as the reverse key-in above, but with TangenceContinuity as the continuity
            // type.
            TGCurveContinuityCmd CurveContinuityCmd = new TGCurveContinuityCmd(TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc, TortaTix.ContinuityType.TangenceContinuity);


            Utilities.ComApp.CommandState.StartLocate(CurveContinuityCmd);

        }

        #endregion

        #region LotPlan and Lot KeyIns

        /// <summary>
        /// Create LotPlan
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_CreateLotPlan(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOTPLAN_CREATE);

            // Lot-plan and lot key-ins do nothing outside a design model and give no message.
            if (!this.IsDesignModel())
            {
                return;
            }

            // A drawing may hold only one lot plan. When one already exists, the user is told and
            // no creation starts.
            if ((this.CurrentDrawingDoc != null) && (this.CurrentDrawingDoc.LotPlans.Count > 0))
            {
                CPUserMessage.Show(CPTG3DStrings.LotPlanAlredyExists);
                return;
            }

            // Creation runs through the CPTGLotPlan constructor with the creation operation id;
            // the instance is not stored.
            new CPTGLotPlan(CurrentDrawingDoc, CPTGLotPlan.TgLotPlanOpeId.LotPlanCreation);
        }
        /// <summary>
        /// Edit a Lotplan
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_EditLotPlan(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOTPLAN_EDIT);


            if (!this.IsDesignModel())
            {
                return;
            }

            // Editing starts only when the drawing already has a lot plan; otherwise the key-in
            // ends silently.
            if ((this.CurrentDrawingDoc != null) && (this.CurrentDrawingDoc.LotPlans.Count > 0))
            {
                new CPTGLotPlan(CurrentDrawingDoc, CPTGLotPlan.TgLotPlanOpeId.LotPlanEdition);
            }
        }
        /// <summary>
        /// Delete a LotPlan
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_DeleteLotPlan(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOTPLAN_DELETE);


            if (!this.IsDesignModel())
            {
                return;
            }

            // Deletion follows the same rule as editing and needs an existing lot plan in a loaded
            // drawing.
            if ((this.CurrentDrawingDoc != null) && (this.CurrentDrawingDoc.LotPlans.Count > 0))
            {
                new CPTGLotPlan(CurrentDrawingDoc, CPTGLotPlan.TgLotPlanOpeId.LotPlanDelete);
            }
        }
        /// <summary>
        /// Creates a Lot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_CreateLot(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOT_CREATE);


            if (!this.IsDesignModel())
            {
                return;
            }
            // With no current drawing document, lot creation is skipped without a message.
            if (this.CurrentDrawingDoc != null)
            {
                // Degree and minute start at zero and are passed unchanged to the lot creation
                // command as its initial angle values.
                int degree = 0;
                int minute = 0;

                TGLotCreationCmd.StartPrimitiveCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), 
                    TGLotCreationCmd.TgLotCreationId.LotCreation,
                    CurrentDrawingDoc, degree, minute);
            }
        }
        /// <summary>
        /// Edit a Lot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_EditLot(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOT_EDIT);            

            if (!this.IsDesignModel())
            {
                return;
            }

            if (this.CurrentDrawingDoc != null)
            {
                // Index 0 is passed as the starting index for the lot edition command.
                int index = 0;
                TGLotEditionCmd.StartSelectLotEditionCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc, index);
            }
        }
        /// <summary>
        /// Delete a Lot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_DeleteLot(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOT_DELETE);
            
            if (!this.IsDesignModel())
            {
                return;
            }

            if (this.CurrentDrawingDoc != null)
            {
                int index = 0;
                // Lot exclusion follows the same pattern as editing: a select command with
                // starting index 0 on the current drawing.
                TGLotExclusionCmd.StartSelectLotExclusionCommand(TGApplicationBase.GetInstanceAs<TGApplication>(), CurrentDrawingDoc, index);
            }
        }
        /// <summary>
        /// Create Lots Metes and Bonds
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyIn_CreateLotsMetesAndBound(object sender, CommandEventArgs e)
        {
            // Check licensing
            TGLicensingProxy.MarkFeature(TGFeatureIds.LOT_METESANDBOUNDS);
            
            if (!this.IsDesignModel())
            {
                return;
            }

            if (this.CurrentDrawingDoc != null)
            {
                int index = 0;
                // The lot selection dialog receives index 0, the current drawing and a final 0.
                // ShowDialog blocks until the dialog closes, and its result is not read.
                Dialogs.LandLot.DlgLotSelection landLotSelection = new Bentley.topoGRAPH.Dialogs.LandLot.DlgLotSelection(index, CurrentDrawingDoc, 0);
                landLotSelection.ShowDialog();
            }
        }
        #endregion

        #endregion
    }
}
