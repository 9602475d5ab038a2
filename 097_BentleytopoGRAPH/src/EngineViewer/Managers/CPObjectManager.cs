/*
 * Turns mouse and keyboard input on a graph view into object edits. When an object-creation helper
 * is set, input goes to it; otherwise a left-button drag with the copy or move cursor previews the
 * selection in the engine's temporary list and commits on release. Clicks on section or coordinate
 * views select points inside a rubber window, and Delete removes selected points after a
 * confirmation. MouseDown, MouseMove and LeftButtonUp share OriginalSelecteds (the selection at
 * press), SelectedObjects (the working copies), OriginPoint and ReferencePoint, so they must run
 * in that order. Road and coordinate documents drag only PIs and points; other documents drag any
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation;
using SysaNix;
using CPEngineControl;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.GraphObject.CurveV;
using CPGraphic.Layer;
using CPGraphic.Document;
using TortaTix;
using CPGraphic.Style;
using TortaTix.Roads.Sections;
using Bentley.topoGRAPH;
using Bentley.topoGRAPH.CustomCursors;
using Bentley.topoGRAPH.EngineViewer;
namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    public class CPObjectManager : CPGraphManager
    {
        /// <summary>
        /// Raised after a window selection, with the view's selected objects, and only when at
        /// least one object was selected.
        /// </summary>
        public event ObjectSelectedEventHandler ObjectSelected;
        /// <summary>
        /// Raised with a moved horizontal or vertical PI; the PI is moved only when a handler is
        /// attached.
        /// </summary>
        public event ObjectChangedEventHandler ObjectChanged;
        /// <summary>
        /// Raised with the moved copies of points in road or coordinate documents, or with the
        /// original selection after a move or copy in other documents.
        /// </summary>
        public event ObjectMovedEventHandler ObjectMoved;
        /// <summary>
        /// Raised with the selection before selected points are deleted, so handlers still see the
        /// objects.
        /// </summary>
        public event ObjectRemovedEventHandler ObjectRemoved;
        /// <summary>
        /// Worked out again on each read from the first item of OriginalSelecteds, so it follows
        /// whatever MouseDown last captured; Invalid when nothing was captured.
        /// </summary>
        public GraphType SelectedObjectType
        {
            get
            {
                return GetTypeFromObjects(OriginalSelecteds);
            }
        }

        /// <summary>
        /// When not null, mouse, wheel and key events go to this helper first; right-button cancel
        /// and the end of a window selection set it back to null.
        /// </summary>
        public CPObjectCreation ObjectCreation { get; set; }

        public Collection<CPGraphObject> ObjectsToBeAddedToBlock { get; set; }
        public bool Locked { get; set; }

        /// <summary>
        /// Press point of a copy or move drag; the prompt totals and the final offset are measured
        /// from it.
        /// </summary>
        protected CPPoint3D OriginPoint { get; set; }
        /// <summary>
        /// Last mouse position seen; each preview step moves the temporary list by the offset from
        /// here, then MouseMove resets it to the current point.
        /// </summary>
        private CPPoint3D ReferencePoint { get; set; }
        /// <summary>
        /// In these documents only PI and point selections can be dragged; any other selection
        /// gives Invalid and nothing moves.
        /// </summary>
        private bool IsRoadOrCoordinateDoc
        {
            get
            {
                return this.GraphView.GraphDoc is CPGraphDocRoad || this.GraphView.GraphDoc is CPGraphDocCoordinates;
            }
        }

        public CPObjectManager(CPGraphView GraphView)
            : base(GraphView)
        {
            this.Locked = false;
            this.ObjectCreation = null;
        }

        /// <summary>
        /// Casts every selected object to CPGraphPolyline, so a selection holding any other kind
        /// throws InvalidCastException. Each object is marked for reload so the new flag is
        /// redrawn, and the selection is cleared at the end.
        /// </summary>
        public void SetBreakLines(bool create)
        {
            CPGraphObjCollection collection = this.GraphView.SelectionManager.SelectedObjects;
            foreach (CPGraphObject obj in collection)
            {
                ((CPGraphPolyline)obj).IsBreakLine = create;
                obj.NeedReload = true;
            }
            this.GraphView.SelectionManager.UnselectAllObjects();
        }

        /// <summary>
        /// Works like SetBreakLines but sets the boundary flag; every selected object must be a
        /// polyline.
        /// </summary>
        public void SetBoundaryLines(bool create)
        {
            CPGraphObjCollection collection = this.GraphView.SelectionManager.SelectedObjects;
            foreach (CPGraphObject obj in collection)
            {
                ((CPGraphPolyline)obj).IsBoundaryLine = create;
                obj.NeedReload = true;
            }
            this.GraphView.SelectionManager.UnselectAllObjects();
        }
        /// <summary>
        /// Works like SetBreakLines but sets the mandatory flag; every selected object must be a
        /// polyline.
        /// </summary>
        public void SetMandatoryLines(bool create)
        {
            CPGraphObjCollection collection = this.GraphView.SelectionManager.SelectedObjects;
            foreach (CPGraphObject obj in collection)
            {
                ((CPGraphPolyline)obj).IsMandatoryLine = create;
                obj.NeedReload = true;
            }
            this.GraphView.SelectionManager.UnselectAllObjects();
        }
        /// <summary>
        /// Scans every layer, visible or hidden, and stops at the first polyline flagged as a
        /// boundary; a document with no such polyline gives false.
        /// </summary>
        public bool ExistsBoundary()
        {
            foreach (CPLayer l in GraphDoc.LayerCollection.Layers)
            {
                foreach (CPGraphObject obj in l.ObjectCollection)
                {
                    if ((obj.GraphType == GraphType.Polyline) && (((CPGraphPolyline)obj).IsBoundaryLine))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Only clears the current selection.
        /// </summary>
        public void PositionCameraView()
        {
            CPGraphObjCollection collection = this.GraphView.SelectionManager.SelectedObjects;
            this.GraphView.SelectionManager.UnselectAllObjects();
        }

        public override void MouseMove(MouseEventArgs e, CPPoint3D worldPt2)
        {
            // Returns before ReferencePoint is updated and before the base call, so the base class
            // does not see moves during a cogo operation.
            if (this.GraphView.IsCogoOperation)
            {
                return;
            }
            // The helper's cursor position is set in real world coordinates, while its MouseMove
            // gets the raw view point.
            if (this.ObjectCreation != null)
            {
                this.ObjectCreation.CursorPosition = this.GraphView.ReturnWorldCoordinates(worldPt2);
                this.ObjectCreation.MouseMove(e, worldPt2);
            }
            else
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        if (this.GraphView.CustomCursor.Operation == CursorOperation.MoveObject || this.GraphView.CustomCursor.Operation == CursorOperation.Copy)
                        {
                            // Offset since the last move, not since the press, because the preview
                            // is shifted step by step. Example: press at (10,10), then moves to
                            // (12,10) and (15,14) shift the preview by (2,0) and then (3,4).
                            CPPoint3D realDistance = this.GraphView.CalculateDeltas(worldPt2.X - this.ReferencePoint.X, worldPt2.Y - this.ReferencePoint.Y, true);
                            if (this.IsRoadOrCoordinateDoc && this.SelectedObjectType != GraphType.Invalid)
                            {
                                // A PI preview is a set of rubber lines from the cursor to the
                                // neighbouring PIs, rebuilt after clearing the list on every move.
                                // A PI with no neighbours shows no lines. SelectedObjects[0] is
                                // the pixel built in MouseDown, and its Reference is the PI
                                // itself.
                                if (this.SelectedObjectType == GraphType.PIH)
                                {
                                    this.GraphView.CurrentEngine.ClearTemporaryList();
                                    CPGraphPhi pi = this.SelectedObjects[0].Reference as CPGraphPhi;
                                    if (pi.PreviousPih != null)
                                    {
                                        CPLine line = new CPLine(new CPPoint3D(worldPt2), new CPPoint3D(pi.PreviousPih.Position));
                                        CPGraphPolyline normalGraphPolyline = new CPGraphPolyline(null, this.GraphDoc.CurrentStyleCollection[StyleType.HorizontalPIAssistance], line, false);
                                        this.UpdateTemporaryList(normalGraphPolyline, true);
                                    }
                                    if (pi.NextPih != null)
                                    {
                                        CPLine line = new CPLine(new CPPoint3D(worldPt2), new CPPoint3D(pi.NextPih.Position));
                                        CPGraphPolyline normalGraphPolyline = new CPGraphPolyline(null, this.GraphDoc.CurrentStyleCollection[StyleType.HorizontalPIAssistance], line, false);
                                        this.UpdateTemporaryList(normalGraphPolyline, true);
                                    }
                                }
                                else if (this.SelectedObjectType == GraphType.PIV)
                                {
                                    this.GraphView.CurrentEngine.ClearTemporaryList();
                                    // The neighbours' station and elevation are brought into
                                    // distorted view space, as the cursor point is, so the lines
                                    // meet the cursor on an exaggerated profile.
                                    CPPoint3D p = this.GraphView.DistortWorldCoordinates(worldPt2);
                                    CPGraphPiv Piv = this.SelectedObjects[0].Reference as CPGraphPiv;
                                    if (Piv.PreviousPiv != null)
                                    {
                                        CPPoint3D qPt = this.GraphView.DistortWorldCoordinates(new CPPoint3D(Piv.PreviousPiv.Station, Piv.PreviousPiv.Elevation));
                                        CPLine line = new CPLine(p, qPt);
                                        CPGraphPolyline normalGraphPolyline = new CPGraphPolyline(null, this.GraphDoc.CurrentStyleCollection[StyleType.HorizontalPIAssistance], line, false);
                                        this.UpdateTemporaryList(normalGraphPolyline, true);
                                    }
                                    if (Piv.NextPiv != null)
                                    {
                                        CPPoint3D qPt = this.GraphView.DistortWorldCoordinates(new CPPoint3D(Piv.NextPiv.Station, Piv.NextPiv.Elevation));
                                        CPLine line = new CPLine(p, qPt);
                                        CPGraphPolyline normalGraphPolyline = new CPGraphPolyline(null, this.GraphDoc.CurrentStyleCollection[StyleType.HorizontalPIAssistance], line, false);
                                        this.UpdateTemporaryList(normalGraphPolyline, true);
                                    }
                                }
                                else if (this.SelectedObjectType == GraphType.Point)
                                {
                                    // The point preview is built once from the working copies on
                                    // the first move, then only shifted.
                                    if (this.GraphView.CurrentEngine.TemporaryList.Count == 0)
                                    {
                                        this.CreateTemporaryList(this.SelectedObjects);
                                    }
                                    this.GraphView.CurrentEngine.MoveTemporaryList(realDistance);
                                }
                            }
                            else if (!this.IsRoadOrCoordinateDoc)
                            {
                                // Outside road and coordinate documents any selection is previewed
                                // the same way as points.
                                if (this.GraphView.CurrentEngine.TemporaryList.Count == 0)
                                {
                                    this.CreateTemporaryList(this.SelectedObjects);
                                }
                                this.GraphView.CurrentEngine.MoveTemporaryList(realDistance);
                            }

                            // Total offset from the press point, used only for the prompt. In the
                            // example above it is (5,4) in plain view units.
                            CPPoint3D dDistance = this.GraphView.CalculateDeltas(worldPt2.X - this.OriginPoint.X, worldPt2.Y - this.OriginPoint.Y, false);
                            String promptValue = "";
                            if (this.GraphView.CustomCursor.Operation == CursorOperation.MoveObject)
                            {
                                promptValue += ManagersStrings.String7 + " ";
                            }
                            else if (this.GraphView.CustomCursor.Operation == CursorOperation.Copy)
                            {
                                promptValue += ManagersStrings.String8 + " ";
                            }
                            // The first number in the prompt is the Z of the offset, followed by
                            // DX and DY, all at the document's linear precision.
                            promptValue += CPFormatter.FormatValue(dDistance.Z, this.GraphDoc.Settings.LinearPrecision);
                            promptValue += "     DX: " + CPFormatter.FormatValue(dDistance.X, this.GraphDoc.Settings.LinearPrecision);
                            promptValue += "   DY: " + CPFormatter.FormatValue(dDistance.Y, this.GraphDoc.Settings.LinearPrecision);
                            this.GraphView.Prompt = promptValue;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Runs on every move, dragging or not, so the next preview step starts from here.
            ReferencePoint = worldPt2;
            base.MouseMove(e, worldPt2);
        }

        /// <summary>
        /// Every object is cast to CPExtendedGraphObject, so an object of another kind throws.
        /// Points, labels, crosshatches, pixels, railroads and spiral-coordinate polylines are
        /// added with showSelected false; all others are added with it true.
        /// </summary>
        private void CreateTemporaryList(CPGraphObjCollection selecteds)
        {
            bool showSelected = true;
            foreach (CPGraphObject graphObject in selecteds)
            {
                // Reset for each object so one hidden kind does not carry over to the next object.
                showSelected = true;
                if (graphObject.GraphType == GraphType.Point ||
                    graphObject.GraphType == GraphType.Label ||
                    graphObject.GraphType == GraphType.Crosshatch ||
                    graphObject.GraphType == GraphType.Pixel ||
                    graphObject.GraphType == GraphType.RailRoad ||
                    (graphObject.GraphType == GraphType.Polyline && ((CPGraphPolyline)graphObject).PolylineType == PolylineType.SpiralCoordinate)
                    )
                {
                    showSelected = false;
                }
                UpdateTemporaryList((CPExtendedGraphObject)graphObject, showSelected);
            }
        }

        public override void MouseDown(MouseEventArgs e, CPPoint3D worldPt2)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (this.ObjectCreation == null)
                    {
                        // Clears any preview left from an earlier drag, unless a creation helper
                        // owns the view.
                        this.GraphView.CurrentEngine.ClearTemporaryList();
                    }
                    if (this.GraphView.CustomCursor.Operation == CursorOperation.Copy || this.GraphView.CustomCursor.Operation == CursorOperation.MoveObject)
                    {
                        // Captures the selection as it is at the press; LeftButtonUp commits
                        // against these objects.
                        this.OriginalSelecteds = this.GraphView.SelectionManager.SelectedObjects;
                        if (this.OriginalSelecteds.Count==0)
                        {
                            // With nothing selected, no drag starts, and this return also skips
                            // base.MouseDown.
                            return;
                        }
                        this.SelectedObjects = new CPGraphObjCollection(null, 1);
                        if (this.IsRoadOrCoordinateDoc)
                        {
                            if (this.SelectedObjectType == GraphType.Invalid)
                            {
                                // An unsupported selection in a road or coordinate document starts
                                // no drag and also skips the base call.
                                return;
                            }
                            if (this.SelectedObjectType == GraphType.PIH ||
                                this.SelectedObjectType == GraphType.PIV)
                            {
                                // Only the first selected PI is dragged, even when more are
                                // selected; a pixel at its origin whose Reference is that PI is
                                // the only working object.
                                CPGraphPixel pixel = new CPGraphPixel(null, null, null, true);
                                pixel.PtOrigin = new CPPoint3D((this.OriginalSelecteds[0] as CPExtendedGraphObject).PtOrigin);
                                pixel.Reference = this.OriginalSelecteds[0];
                                this.SelectedObjects.Add(pixel);
                            }
                            else if (this.SelectedObjectType == GraphType.Point)
                            {
                                // Only the point items are copied; the type is decided from the
                                // first item only.
                                foreach (CPGraphObject gObj in this.OriginalSelecteds)
                                {
                                    CPGraphPoint gPoint = gObj as CPGraphPoint;
                                    if (gPoint == null)
                                    {
                                        continue;
                                    }
                                    this.SelectedObjects.Add(new CPGraphPoint(gPoint));
                                }
                            }
                        }
                        else
                        {
                            // Outside road and coordinate documents the whole selection is copied
                            // into the working collection, whatever its kinds.
                            this.SelectedObjects.Duplicate(this.OriginalSelecteds);
                        }

                        // MouseOp tells the view that a copy or move is in progress; LeftButtonUp
                        // and RightButtonUp reset it to None.
                        if (this.GraphView.CustomCursor.Operation == CursorOperation.Copy)
                        {
                            this.GraphView.MouseOp = MouseOperation.CopyObject;
                        }
                        else if (this.GraphView.CustomCursor.Operation == CursorOperation.MoveObject)
                        {
                            this.GraphView.MouseOp = MouseOperation.MoveObject;
                        }
                        
                        // Both points start at the press, so the first preview step and the total
                        // are both measured from here.
                        this.ReferencePoint = worldPt2;
                        this.OriginPoint = this.ReferencePoint;

                        // The cursor stays hidden during the drag; LeftButtonUp shows it again.
                        this.GraphView.CurrentEngine.ShowCursor = false;
                        this.GraphView.CurrentEngine.ClearTemporaryList();
                    }
                    break;
                default:
                    break;
            }
            base.MouseDown(e, worldPt2);
        }

        /// <summary>
        /// Only the first item decides the type, and the checks run PI, vertical PI, then point.
        /// Example: [point, polyline] gives Point, while [polyline, point], an empty collection or
        /// null give Invalid.
        /// </summary>
        private GraphType GetTypeFromObjects(CPGraphObjCollection objs)
        {
            GraphType objType = GraphType.Invalid;
            if (objs != null && objs.Count > 0)
            {
                if (objs[0] is CPGraphPhi)
                {
                    objType = GraphType.PIH;
                }
                else if (objs[0] is CPGraphPiv)
                {
                    objType = GraphType.PIV;
                }
                else if (objs[0] is CPGraphPoint)
                {
                    objType = GraphType.Point;
                }
            }
            return objType;
        }
    
        protected override void LeftButtonUp(MouseEventArgs e, CPPoint3D worldPt2)
        {
            if (this.ObjectCreation != null)
            {
                // The helper gets the release only when the snap manager has a snap point. With an
                // active snap type, an invalid snap point drops the release and returns before the
                // base call; a valid one replaces the release point with the snap position in
                // distorted view space.
                if (this.GraphView.SnapManager.SnapPoint != null)
                {
                    if (this.GraphView.SnapManager.SnapType != SnapType.None)
                    {
                        if (this.GraphView.SnapManager.SnapPoint != null && !GraphView.SnapManager.SnapPoint.IsValid())
                        {
                            return;
                        }
                        worldPt2 = this.GraphView.DistortWorldCoordinates(this.GraphView.SnapManager.SnapPoint);
                    }
                    this.ObjectCreation.MouseUp(e, worldPt2);
                }
            }
            else if (this.GraphView.CustomCursor.Operation == CursorOperation.Copy || this.GraphView.CustomCursor.Operation == CursorOperation.MoveObject)
            {
                // A commit needs a snap point and a press recorded by MouseDown; otherwise the
                // preview is only cleared.
                if (this.GraphView.SnapManager.SnapPoint != null &&
                    this.OriginPoint != null)
                {
                    this.GraphView.CurrentEngine.ClearTemporaryList();
                    if (this.IsRoadOrCoordinateDoc && this.SelectedObjectType!=GraphType.Invalid)
                    {
                        if (this.SelectedObjectType == GraphType.PIH)
                        {
                            // The PI is moved only when a handler is attached. Its origin is set
                            // to the release point in real world coordinates, and the handler runs
                            // before the PI is marked for reload.
                            if (this.ObjectChanged != null)
                            {
                                CPGraphPhi pi = this.SelectedObjects[0].Reference as CPGraphPhi;
                                pi.PtOrigin = this.GraphView.ReturnWorldCoordinates(worldPt2);
                                this.ObjectChanged(pi);
                                pi.NeedReload = true;
                            }
                        }
                        else if (this.SelectedObjectType == GraphType.PIV)
                        {
                            if (this.ObjectChanged != null)
                            {
                                CPGraphPiv Piv = this.SelectedObjects[0].Reference as CPGraphPiv;
                                // The release point's view X becomes the station and its view Y
                                // the elevation.
                                Piv.Piv.Station = (double)worldPt2.X;
                                Piv.Piv.Elevation = (double)worldPt2.Y;
                                this.ObjectChanged(Piv);
                                Piv.NeedReload = true;
                            }
                        }
                        else if (this.SelectedObjectType == GraphType.Point)
                        {
                            // Road and coordinate documents do not move the original points here.
                            // They build moved copies and hand them to ObjectMoved, and nothing
                            // happens without a handler. Example: a point at (100,200,35) dragged
                            // by (5,-3) in view space gives a copy shifted by (5,-3) there, with
                            // elevation 35.
                            if (this.ObjectMoved != null)
                            {
                                CPGraphObjCollection objs = new CPGraphObjCollection(null, 1);
                                CPPoint3D realDistance = this.GraphView.CalculateDeltas(worldPt2.X - this.OriginPoint.X, worldPt2.Y - this.OriginPoint.Y, false);
                                foreach (CPGraphObject gObj in this.OriginalSelecteds)
                                {
                                    CPGraphPoint gPoint = gObj as CPGraphPoint;
                                    if (gPoint == null)
                                    {
                                        continue;
                                    }
                                    CPGraphPoint ngPoint = new CPGraphPoint(gPoint);
                                    // Each copy is first brought into distorted view space so the
                                    // offset, measured in that space, lines up with the preview.
                                    // That space keeps no elevation and the offset's Z is the drag's
                                    // length, so the copy takes back the point's own elevation.
                                    ngPoint.PtOrigin = this.GraphView.DistortWorldCoordinates(ngPoint.PtOrigin);
                                    ngPoint.PtOrigin.Move(realDistance);
                                    ngPoint.PtOrigin.Z = gPoint.PtOrigin.Z;
                                    objs.Add(ngPoint);
                                }
                                this.ObjectMoved(objs);
                            }
                        }
                    }
                    else if(!this.IsRoadOrCoordinateDoc)
                    {
                        if (this.GraphView.CustomCursor.Operation == CursorOperation.MoveObject)
                        {
                            // The preview moved only the working copies, so the objects take the
                            // total offset from the press point (only X and Y: CalculateDeltas puts
                            // the drag's length in Z), are marked for reload and their blips rebuilt
                            // at the new place.
                            CPPoint3D realDistance = this.GraphView.CalculateDeltas(worldPt2.X - this.OriginPoint.X, worldPt2.Y - this.OriginPoint.Y, true);
                            foreach (CPGraphObject obj in this.OriginalSelecteds)
                            {
                                obj.MoveObject(new CPPoint3D(realDistance.X, realDistance.Y, 0));
                                obj.NeedReload = true;
                            }
                            // Blips are cleared once and rebuilt from all moved objects so none
                            // stay at the old places.
                            this.GraphView.CurrentEngine.ClearBlips();
                            foreach (CPGraphObject obj in this.OriginalSelecteds)
                            {
                                List<CPBlip> blips = obj.GetBlips(null);
                                this.GraphView.CurrentEngine.AddBlip(blips);
                            }
                            if (this.OriginalSelecteds.Count > 0)
                            {
                                this.GraphDoc.Changed = true;
                            }
                        }
                        else
                        {
                            // In a copy the working copies become new objects on the current layer
                            // and in the engine; the originals stay where they were.
                            foreach (CPGraphObject obj in this.SelectedObjects)
                            {
                                this.GraphDoc.LayerCollection.CurrentLayer.AddGraphObject(obj, true);
                                this.GraphView.CurrentEngine.AddObject(obj.PopulateDrawableCollection(null, false));
                                obj.NeedReload = true;
                            }
                        }
                        // Handlers get the original objects for both a move and a copy, not the
                        // new copies.
                        if (this.ObjectMoved != null)
                        {
                            this.ObjectMoved(this.OriginalSelecteds);
                        }
                    }
                                       
                    // Empties the working collection so the next drag starts fresh; objects
                    // already added to a layer stay there.
                    this.SelectedObjects.Clear();
                }
                else
                {
                    this.GraphView.CurrentEngine.ClearTemporaryList();
                }
                // Prompt, mouse operation and cursor are reset whether or not anything was
                // committed.
                GraphView.Prompt = "";
                this.GraphView.MouseOp = MouseOperation.None;
                this.GraphView.CurrentEngine.ShowCursor = true;
            }
            base.LeftButtonUp(e, worldPt2);
        }

        protected override void RightButtonUp(MouseEventArgs e, CPPoint3D worldPt2)
        {
            if (this.ObjectCreation != null)
            {
                this.ObjectCreation.MouseUp(e, worldPt2);
            }
            else
            {
                // Cancels an active mouse operation, but not during cogo or study operations,
                // which keep their state.
                if (this.GraphView.MouseOp != MouseOperation.None &&
                    !this.GraphView.IsCogoOperation &&
                    !this.GraphView.IsStudyOperation)
                {
                    this.GraphView.CurrentEngine.ClearTemporaryList();
                    this.GraphView.Prompt = "";
                    bool showCursor = true;
                    // Cancelling a rotation in progress marks it as cancelled and shows the
                    // cursor; a rotation not yet rotating leaves the cursor hidden.
                    if (this.GraphView.MouseOp == MouseOperation.RotateObject)
                    {
                        if (this.GraphView.OpStatus == OperationStatus.Rotating)
                        {
                            this.GraphView.OpStatus = OperationStatus.OperationCanceled;
                        }
                        else
                        {
                            showCursor = false;
                        }
                    }
                    this.GraphView.MouseOp = MouseOperation.None;
                    this.ObjectCreation = null;
                    this.GraphView.CurrentEngine.ShowCursor = showCursor;
                }
            }
            // Runs in every case, so the next drag step is measured from the right-click point.
            this.ReferencePoint = worldPt2;
            base.RightButtonUp(e, worldPt2);
        }

        public override void MouseClick(MouseEventArgs e, CPPoint3D worldPt2)
        {
            // Window selection works only when the engine's main object is a set of sections or a
            // coordinate document.
            if (!(GraphView.CurrentEngine.Filter.MainObject is CPSections) && 
                !(GraphView.CurrentEngine.Filter.MainObject is CPGraphDocCoordinates))
            {
                return;
            }
            if (this.GraphView.MouseOp == MouseOperation.CreateObject)
            {
                return;
            }
            // With an empty selection, the first click starts a rubber window and sets
            // SelectRegion, and the next click finishes it. With a selection present nothing is
            // done here.
            if (this.GraphView.SelectionManager.SelectedObjects.Count == 0)
            {
                if (this.ObjectCreation == null)
                {
                    this.ObjectCreation = new CPOpenWindowCreation(this.GraphView);
                    this.GraphView.MouseOp = MouseOperation.SelectRegion;
                }
                else
                {
                    if (this.GraphView.MouseOp == MouseOperation.SelectRegion)
                    {
                        CPOpenWindowCreation obj = this.ObjectCreation as CPOpenWindowCreation;
                        // Sections need the left button to finish the window; coordinate documents
                        // accept any button.
                        if ((e.Button == MouseButtons.Left && this.GraphView.CurrentEngine.Filter.MainObject is CPSections) ||
                            this.GraphView.CurrentEngine.Filter.MainObject is CPGraphDocCoordinates)
                        {
                            CPGraphDoc graphDoc = null;
                            //Evitar points particionados no terreno (aqueles que nao pertecem ao roadway)
                            if (this.GraphView.CurrentEngine.Filter.MainObject is CPSections)
                            {
                                CPSections section = this.GraphView.CurrentEngine.Filter.MainObject as CPSections;
                                graphDoc = section.Stakeout.HAlignment.Parent as CPGraphDocRoad;
                            }
                            else
                            {
                                graphDoc = this.GraphView.CurrentEngine.Filter.MainObject as CPGraphDocCoordinates;
                            }
                            Point p1 = obj.WindowOrigin;
                            Point p2 = obj.WindowEnd;
                            // The window corners go from screen to world and then into distorted
                            // view space, the same space as the point origins they are compared
                            // with.
                            CPPoint3D windowOrigin = this.GraphView.CurrentEngine.Get2Dto3D(p1.X, p1.Y);
                            CPPoint3D windowEnd = this.GraphView.CurrentEngine.Get2Dto3D(p2.X, p2.Y);
                            windowOrigin = this.GraphView.DistortWorldCoordinates(windowOrigin);
                            windowEnd = this.GraphView.DistortWorldCoordinates(windowEnd);
                            // Taking min and max lets the window be dragged in any direction.
                            // Example: origin (50,10) and end (20,40) give X from 20 to 50 and Y
                            // from 10 to 40, with edges included.
                            double maxX = (windowOrigin.X > windowEnd.X) ? windowOrigin.X : windowEnd.X;
                            double maxY = (windowOrigin.Y > windowEnd.Y) ? windowOrigin.Y : windowEnd.Y;
                            double minX = (windowOrigin.X < windowEnd.X) ? windowOrigin.X : windowEnd.X;
                            double minY = (windowOrigin.Y < windowEnd.Y) ? windowOrigin.Y : windowEnd.Y;
                            foreach (CPLayer layer in graphDoc.LayerCollection.Layers)
                            {
                                // Hidden layers are skipped, and only points are added to the
                                // selection.
                                if (!layer.Visible)
                                {
                                    continue;
                                }
                                foreach (CPGraphObject obiect in layer.ObjectCollection)
                                {
                                    if (obiect is CPGraphPoint)
                                    {
                                        CPPoint3D pointObject = this.GraphView.DistortWorldCoordinates(obiect.PtOrigin);
                                        if (pointObject.X >= minX && pointObject.X <= maxX &&
                                            pointObject.Y >= minY && pointObject.Y <= maxY)
                                        {
                                            this.GraphView.SelectionManager.AddObject(obiect, this.GraphView.EngineFilter);
                                        }
                                    }
                                }
                            }
                        }
                        if (this.GraphView.SelectionManager.SelectedObjects.Count > 0 &&
                            this.ObjectSelected != null)
                        {
                            this.ObjectSelected(this.GraphView.SelectionManager.SelectedObjects);
                        }
                        // Ends the rubber window and the helper before leaving SelectRegion.
                        this.GraphView.CurrentEngine.DisableRubberWindow();
                        obj.EndOperation();
                        this.GraphView.MouseOp = MouseOperation.None;
                    }
                    // The helper is dropped even when the mouse operation was not SelectRegion, so
                    // a stray helper does not linger.
                    this.ObjectCreation = null;
                }
            }
            base.MouseClick(e, worldPt2);
        }

        public override void MouseWheel(MouseEventArgs e)
        {
            // The wheel goes to the helper first, then to the base class.
            if (this.ObjectCreation != null)
            {
                this.ObjectCreation.MouseWheel(e);
            }
            base.MouseWheel(e);
        }

        public override void KeyDown(KeyEventArgs e)
        {
            // Keys go to the helper first, then to the base class.
            if (this.ObjectCreation != null)
            {
                this.ObjectCreation.KeyDown(e);
            }
            base.KeyDown(e);
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if (this.ObjectCreation != null)
            {
                this.ObjectCreation.KeyUp(e);
            }
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    // Read-only views ignore Delete.
                    if (!this.GraphView.ReadOnly)
                    {
                        String message = ManagersStrings.String10;
                        // Only a selection whose first item is a point can be deleted; any other
                        // selection, including an empty one, returns here and skips base.KeyUp.
                        // Example: [point, polyline] passes, and DeleteSelected then removes both.
                        if (GetTypeFromObjects(this.GraphView.SelectionManager.SelectedObjects) == GraphType.Point)
                        {
                            message = ManagersStrings.AreYouSureDeletePoints;
                        }
                        else
                        {
                            return;
                        }
                        // The user's No answer cancels the delete and also skips the base call.
                        if ((this.GraphView.SelectionManager.SelectedObjects.Count == 0) || CPUserMessage.ShowQuestion(message) == DialogResult.No)
                        {
                            return;
                        }
                        // Handlers are told before the delete so they still see the selected
                        // objects.
                        if (this.ObjectRemoved != null)
                        {
                            this.ObjectRemoved(this.GraphView.SelectionManager.SelectedObjects);
                        }
                        this.GraphView.SelectionManager.DeleteSelected();
                        this.GraphView.RefreshScreen(false);
                    }
                    break;
                default:
                    break;
            }
            base.KeyUp(e);
        }
    }
}
