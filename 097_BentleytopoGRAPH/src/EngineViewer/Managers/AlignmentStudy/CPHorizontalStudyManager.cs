/*
 * Runs an interactive horizontal alignment study in a graph view, building a chain of tangent,
 * circular and spiral elements from mouse input. The first left click, confirmed in a coordinate
 * dialog, fixes the start point and switches the study to rubberbanding. After that, MouseMove
 * redraws a preview of the selected element type from the chain's end to the cursor. Each later
 * left click opens a data dialog for that type and, on OK, appends the element to
 * graphObjCollection, outgoingAzimuthList and hAlignment.Curves. The running incomingAzimuth
 * carries the direction at the chain's end into the next element. The selection methods change the
 * element type, RemoveLastElementSelected undoes one step, and FinishSelected closes the chain and
 * raises HorizontalStudyCreated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.Dialogs.AlignmentStudy;
using CPGraphic.Style;
using TortaTix.PointCloud.Contours;

namespace Bentley.topoGRAPH.EngineViewer.Managers.AlignmentStudy
{
    /// <summary>
    /// Signature of HorizontalStudyCreated, which FinishSelected raises after it appends the
    /// closing end point to the alignment.
    /// </summary>
    public delegate void HorizontalStudyCreatedEventHandler();

    public class CPHorizontalStudyManager : CPStudyManager
    {

        #region Event

        /// <summary>
        /// Raised only from FinishSelected. The closing CPCurveHEndPoint is added only when at
        /// least one handler is attached.
        /// </summary>
        public event HorizontalStudyCreatedEventHandler HorizontalStudyCreated;

        #endregion


        #region Attributes

        /// <summary>
        /// Direction at the current end of the chain. It starts invalid, is set from the first two
        /// clicks, and is replaced by the exit direction of each confirmed element.
        /// </summary>
        private CPAzimuth incomingAzimuth = new CPAzimuth();
        /// <summary>
        /// One exit azimuth per confirmed element. It is removed at the same index as
        /// graphObjCollection and hAlignment.Curves, so undo can restore the previous element's
        /// exit direction.
        /// </summary>
        private List<CPAzimuth> outgoingAzimuthList = new List<CPAzimuth>();
        /// <summary>
        /// Copy of the first incoming azimuth. RemoveLastElementSelected restores it when the last
        /// element is removed.
        /// </summary>
        private CPAzimuth azimuthOfBegining = null;
        /// <summary>
        /// When true, GetInteractiveArc and GetInteractiveClothoid take their radius from
        /// GetLastRadio instead of deriving it from the cursor.
        /// </summary>
        private bool fixedRadius = false;
        /// <summary>
        /// Selects both the preview branch in UpdateCurrentObject and the dialog branch in
        /// DefineHorizontalCurveElement.
        /// </summary>
        private CurveHType currentCurveType;
        /// <summary>
        /// Stays null unless the view's document is a CPGraphDocRoad. Every member that adds,
        /// removes or reads curves therefore expects a road document.
        /// </summary>
        private CPHAlignment hAlignment;
        /// <summary>
        /// Terrain mesh of the first linked points-cloud document, passed to each data dialog. It
        /// stays null when no such link exists.
        /// </summary>
        private CPTriangularMesh triangularMesh = null;

        #endregion


        #region Properties
        
        /// <summary>
        /// Reports whether the last alignment curve is circular or an incoming spiral. It returns
        /// false when there are no curves yet.
        /// </summary>
        public bool AllowPreviousRadius
        {
            get
            {
                if (hAlignment.Curves.Count == 0)
                {
                    return false;
                }
                return ((hAlignment.Curves[hAlignment.Curves.Count - 1].CurveType == 
                    CurveHType.Circular) || (hAlignment.Curves[hAlignment.Curves.Count - 1].CurveType == CurveHType.IncomingSpiral));
            }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// Takes the mesh only from the first linked document of type PointsCloud (the loop breaks
        /// there), then takes the alignment from the road document. The study always starts in
        /// tangent mode.
        /// </summary>
        public CPHorizontalStudyManager(CPGraphView graphView)
            : base(graphView)
        {
            if (graphView.GraphDoc is CPGraphDocRoad)
            {
                CPGraphDocRoad graphDocRoad = (CPGraphDocRoad)graphView.GraphDoc;
                foreach (CPGraphDocLink graphDocLink in graphDocRoad.GraphDocLinkCollection)
                {
                    if (graphDocLink.GraphDoc.GraphDocType == GraphDocType.PointsCloud)
                    {
                        this.triangularMesh = ((CPGraphDocPointsCloud)graphDocLink.GraphDoc).PointsCloud.TriangularMesh;
                        break;
                    }
                }
                hAlignment = ((CPGraphDocRoad)graphView.GraphDoc).HAlignment;
            }
            currentCurveType = CurveHType.Tangent;

            // Layer and style are read once here, so every preview and confirmed element uses the
            // values that were current when the manager was created.
            this.currentLayer = this.GraphDoc.LayerCollection.CurrentLayer;
            this.currentStyle = this.GraphDoc.StyleCollection.GetCurrentStyle(StyleType.Line);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Restoring the mouse operation is required because MouseUp ignores every click while
        /// MouseOp differs from HorizontalAlignmentStudy.
        /// </summary>
        public override void Resume()
        {
            base.Resume();
            this.GraphView.MouseOp = MouseOperation.HorizontalAlignmentStudy;
        }

        public override void MouseUp(MouseEventArgs e, CPPoint3D point)
        {
            // Clicks are ignored while suspended or while another mouse operation owns the view.
            if (this.Suspended || this.GraphView.MouseOp != MouseOperation.HorizontalAlignmentStudy) return;                        

            /// Acomodar al plano en el cual se va a generar el objeto
            point.Z = this.GraphView.CurrentEngine.MaxPoint.Z;

            // On the first click after the start point, the direction from lastPoint to this click
            // becomes the incoming azimuth. It is also kept as azimuthOfBegining. This happens
            // before the button test and before snapping, so a right click or the raw point can
            // set it.
            if (!this.incomingAzimuth.IsValid() && this.lastPoint != null)
            {
                this.incomingAzimuth = new CPAzimuth(this.lastPoint, point);
                this.azimuthOfBegining = new CPAzimuth(this.incomingAzimuth);
            }
            
            // A right click only requests the context menu, from which the selection methods are
            // invoked.
            if (e.Button == MouseButtons.Right)
            {
                this.OnContextMenuRequested(this, new Point(e.X, e.Y));
            }
            else if (e.Button == MouseButtons.Left)
            {                
                // The point may be replaced by the snap. A null result aborts the click.
                this.GetSnapPoint(ref point);
                if (point == null)
                {
                    return;
                }
                else
                {
                    this.UpdateCurrentObject(point);
                }

                // In phase None, the very first click becomes both lastPoint and pointOfBegining.
                // Otherwise the chain restarts from GetLastObjectEndPoint(true).
                if (this.studyPhase == PhaseInStudy.None)
                {
                    if (this.lastPoint == null)
                    {
                        this.lastPoint = new CPPoint3D(point);
                        this.pointOfBegining = new CPPoint3D(point);
                    }
                    else
                    {
                        this.lastPoint = this.GetLastObjectEndPoint(true);
                    }

                    // The coordinate dialog may edit lastPoint through ref. Cancelling clears
                    // lastPoint so the next click starts over.
                    if (this.GetInitialPoint(ref this.lastPoint))
                    {
                        this.studyPhase = PhaseInStudy.Rubberbanding;
                    }
                    else
                    {
                        this.lastPoint = null;
                    }
                }
                else if (this.studyPhase == PhaseInStudy.Rubberbanding)
                {
                    // During rubberbanding, a click shows the current preview and then asks for
                    // the element's exact data.
                    this.CreateShowTemporaryList(this.currentObject);
                    this.DefineHorizontalCurveElement(point);
                }
            }
        }

        /// <summary>
        /// Moves are ignored until an initial point has been accepted.
        /// </summary>
        public override void MouseMove(MouseEventArgs e, CPPoint3D cursorPoint)
        {
            if (this.studyPhase != PhaseInStudy.Rubberbanding)
            {
                return;
            }

            /// Acomodar al plano en el cual se va a generar el objeto
            cursorPoint.Z = GraphView.CurrentEngine.MaxPoint.Z;
            
            // startPoint is reset to a copy of lastPoint on every move, so the preview always
            // starts at the chain's current end. lastPoint itself is never changed by the preview.
            this.startPoint = new CPPoint3D(this.lastPoint);
            this.UpdateCurrentObject(cursorPoint);
            base.MouseMove(e, cursorPoint);
        }

        /// <summary>
        /// Builds and shows the preview for currentCurveType from startPoint to currentPoint, and
        /// writes its measures to the view prompt. The prompt stays empty when a branch produces no
        /// valid preview.
        /// </summary>
        private void UpdateCurrentObject(CPPoint3D currentPoint)
        {
            // Before the first move of the rubberbanding phase there is no start point, so there
            // is nothing to preview.
            if (this.startPoint == null)
            {
                return;
            }

            // While suspended the preview is cleared instead of redrawn.
            if (this.Suspended)
            {
                this.CreateShowTemporaryList(null);
                return;
            }

            string promptText = "";
            CPLine cursorLine = new CPLine(this.startPoint, currentPoint);

                        switch (this.currentCurveType)
            {
                case CurveHType.Tangent: //Tangente
                    // After a previous non-point object, the tangent's direction is locked to
                    // incomingAzimuth. Its end is the PointProjection of the cursor onto a
                    // 100-unit line in that direction, so only the length follows the cursor.
                    // Before that, the tangent runs freely to the cursor.
                    CPGraphObject lastObj = this.GetLastObj();
                    if (lastObj != null && lastObj.GraphType != GraphType.Point)
                    {
                        cursorLine = new CPLine(startPoint, new CPPoint3D(startPoint, this.incomingAzimuth, 100));
                        cursorLine = new CPLine(startPoint, cursorLine.PointProjection(currentPoint, false));
                    }
                    CPGraphPolyline tangentLine = new CPGraphPolyline(this.currentLayer, this.currentStyle, cursorLine, false);
                    this.CreateShowTemporaryList(tangentLine);

                    // The prompt shows the preview's azimuth and 2D length, formatted with the
                    // document's angular and linear settings.
                    promptText = AlignmentStudyStrings.String1 + " " + cursorLine.Azimuth.ToString(
                        this.GraphView.GraphDoc.Settings.AngularPrecision, this.GraphView.GraphDoc.Settings.AngularUnits)
                        + AlignmentStudyStrings.String2 + " " + CPFormatter.FormatValue(cursorLine.GetCalcLength2D(), this.GraphView.GraphDoc.Settings.LinearPrecision);
                    break;
                
                case CurveHType.Circular: //Circular
                    // The arc is drawn only while its central angle is below pi. Otherwise the
                    // previous preview stays and the prompt is left empty.
                    CPArc circularCurve = this.GetInteractiveArc(cursorLine, currentPoint);
                    if (circularCurve.CentralAngle.Radian < Math.PI)
                    {
                        CPGraphArc circularArc = new CPGraphArc(this.currentLayer, this.currentStyle, circularCurve, false);
                        this.CreateShowTemporaryList(circularArc);

                        // The prompt text differs between a fixed-radius arc and a free arc, then
                        // shows radius and length.
                        if (fixedRadius)
                        {
                            promptText = AlignmentStudyStrings.String3;
                        }
                        else
                        {
                            promptText = AlignmentStudyStrings.String4;
                        }
                        promptText += AlignmentStudyStrings.String5 + " " + CPFormatter.FormatValue(circularCurve.Radius,
                            this.GraphView.GraphDoc.Settings.LinearPrecision) + AlignmentStudyStrings.String6 + " " + CPFormatter.FormatValue(
                            circularCurve.Length, this.GraphView.GraphDoc.Settings.LinearPrecision);
                    }
                    break;
                case CurveHType.IncomingSpiral: //Espiral de entrada
                case CurveHType.OutgoingSpiral: //Espiral de salida
                    // Both spiral kinds share one preview. A null clothoid means
                    // GetInteractiveClothoid found an infinite A, R or L, and nothing is drawn.
                    CPClothoid clothoidCurve = this.GetInteractiveClothoid(cursorLine, currentPoint);
                    if (clothoidCurve != null)
                    {
                        CPGraphClothoid clothoidArc = new CPGraphClothoid(this.currentLayer, this.currentStyle, clothoidCurve,
                            false);
                        this.CreateShowTemporaryList(clothoidArc);

                        // The prompt text depends on spiral kind and, for outgoing spirals, on
                        // fixed radius. Radius R and length L follow.
                        if (this.currentCurveType == CurveHType.OutgoingSpiral)
                        {
                            if (this.fixedRadius)
                            {
                                promptText = AlignmentStudyStrings.String7;
                            }
                            else
                            {
                                promptText = AlignmentStudyStrings.String8;
                            }
                        }
                        else
                        {
                            promptText = AlignmentStudyStrings.String9;
                        }
                        promptText += AlignmentStudyStrings.String10
                            + " " + CPFormatter.FormatValue(clothoidCurve.R, this.GraphView.GraphDoc.Settings.LinearPrecision) + AlignmentStudyStrings.String11 + " " +
                        CPFormatter.FormatValue(clothoidCurve.L, this.GraphView.GraphDoc.Settings.LinearPrecision);
                    }
                    break;
                
            }

            this.GraphView.Prompt = promptText;
        }

        /// <summary>
        /// Tangent mode leaves fixedRadius as it was.
        /// </summary>
        public void TangentSelected()
        {
            this.currentCurveType = CurveHType.Tangent;
        }

        /// <summary>
        /// A plain circular curve always derives its radius from the cursor.
        /// </summary>
        public void CircularSelected()
        {
            this.currentCurveType = CurveHType.Circular;
            this.fixedRadius = false;
        }

        /// <summary>
        /// Refused with a message when the last object is a point, because a fixed radius is read
        /// from the previous element through GetLastRadio.
        /// </summary>
        public void FixedRadiusCircularSelected()
        {
            if (this.GetLastObj().GraphType == GraphType.Point)
            {
                CPUserMessage.Show(AlignmentStudyStrings.String12, MessageType.Message);
                return;
            }
            this.currentCurveType = CurveHType.Circular;
            this.fixedRadius = true;
        }

        public void IncomingSpiralSelected()
        {
            this.currentCurveType = CurveHType.IncomingSpiral;
        }

        /// <summary>
        /// A plain outgoing spiral derives its radius from the cursor.
        /// </summary>
        public void OutgoingSpiralSelected()
        {
            this.currentCurveType = CurveHType.OutgoingSpiral;
            this.fixedRadius = false;
        }

        /// <summary>
        /// A fixed-radius outgoing spiral is allowed only directly after an object of
        /// GraphType.CurveHSpiral.
        /// </summary>
        public void FixedRadiusOutgoingSpiralSelected()
        {
            if (this.GetLastObj().GraphType != GraphType.CurveHSpiral)
            {
                CPUserMessage.Show(AlignmentStudyStrings.String13, MessageType.Message);
                return;
            }
            this.currentCurveType = CurveHType.OutgoingSpiral;
            this.fixedRadius = true;
        }

        /// <summary>
        /// Undoes the last confirmed element. With nothing left to remove, it resets the study to
        /// its initial phase.
        /// </summary>
        public void RemoveLastElementSelected()
        {
            if (this.graphObjCollection.Count > 0)
            {
                // The same index is removed from all three parallel lists so they stay aligned.
                int index = this.graphObjCollection.Count - 1;
                this.graphObjCollection.RemoveAt(index);
                this.outgoingAzimuthList.RemoveAt(index);
                this.hAlignment.Curves.RemoveAt(index);

                // The chain end returns to the previous element's end point and its stored exit
                // azimuth. With no element left, it returns to the start point and the first
                // azimuth.
                if (this.graphObjCollection.Count > 0)
                {
                    this.lastPoint = this.GetLastObjectEndPoint(false);
                    this.incomingAzimuth = this.outgoingAzimuthList[this.graphObjCollection.Count - 1];
                }
                else
                {
                    this.lastPoint = new CPPoint3D(this.pointOfBegining);
                    this.incomingAzimuth = this.azimuthOfBegining;
                }

                // A fixed-radius mode may have taken its radius from the removed element, so the
                // study falls back to a free tangent.
                if (this.fixedRadius)
                {
                    this.currentCurveType = CurveHType.Tangent;
                    this.fixedRadius = false;
                }
            }
            else
            {
                // Clearing lastPoint and pointOfBegining makes the next click in MouseUp start a
                // new chain with a new coordinate dialog.
                this.lastPoint = null;
                this.startPoint = null;
                this.studyPhase = PhaseInStudy.None;
                this.pointOfBegining = null;
                this.GraphView.CurrentEngine.ClearTemporaryList();
            }
        }

        /// <summary>
        /// Acts only while the study owns the mouse. It leaves the study, clears the preview and
        /// publishes the alignment.
        /// </summary>
        public void FinishSelected()
        {
            if (this.GraphView.MouseOp == MouseOperation.HorizontalAlignmentStudy)
            {
                this.GraphView.MouseOp = MouseOperation.None;
                this.studyPhase = PhaseInStudy.None;
                this.GraphView.CurrentEngine.ClearTemporaryList();

                /// Se invoca el evento de creación
                if (this.HorizontalStudyCreated != null)
                {
                    /// Se agrega el último PI
                    CPPoint3D point3D = this.GetLastObjectEndPoint(false);
                    // The final end point closes the alignment at the last object's end, carrying
                    // the current incoming azimuth. It is appended after the last element without
                    // an outgoingAzimuthList entry.
                    if (point3D != null)
                    {
                        CPCurveHEndPoint item = new CPCurveHEndPoint(point3D.X, point3D.Y, this.hAlignment);
                        item.IncomingAzimuth = new CPAzimuth(this.incomingAzimuth);
                        this.hAlignment.Curves.Add(item);
                    }
                    this.HorizontalStudyCreated();
                }

                this.lastPoint = null;
            }
            // The cursor visibility saved in showCursorState is restored whether or not the study
            // was active.
            this.GraphView.CurrentEngine.ShowCursor = showCursorState;
        }

        /// <summary>
        /// Opens the coordinate dialog on the given point, which it may change through ref. It
        /// returns true only when the dialog ends with OK.
        /// </summary>
        private bool GetInitialPoint(ref CPPoint3D point)
        {
            DlgXY dlg = new DlgXY(ref point, this.GraphView.GraphDoc.Settings);
            return (dlg.ShowDialog() == DialogResult.OK);
        }

        /// <summary>
        /// Turns the clicked point into a confirmed element of currentCurveType. The preview's
        /// geometry prefills the matching dialog, and on OK the element is appended and lastPoint
        /// and incomingAzimuth advance to its end.
        /// </summary>
        private void DefineHorizontalCurveElement(CPPoint3D pto)
        {
            // Saved so that every cancelled dialog or invalid spiral restores the chain end
            // unchanged.
            CPPoint3D tPTo = new CPPoint3D(this.lastPoint);

            if (pto == null)
            {
                this.lastPoint = new CPPoint3D(pto);
            }
            else
            {
                this.lastPoint = this.GetLastObjectEndPoint(true);
            }

            switch (this.currentCurveType)
            {
                    case CurveHType.Tangent:
                    // Azimuth and distance from startPoint to the clicked end prefill the dialog.
                    // The flag passed to the dialog is true only when a previous object exists and
                    // is not a point.
                    CPAzimuth azimuth = new CPAzimuth(this.startPoint, this.lastPoint);
                    double distance = this.startPoint.GetDistance(this.lastPoint);
                    CPGraphObject lastObj = this.GetLastObj();
                    bool firstTangentSection = (lastObj != null) && !(lastObj.GraphType == GraphType.Point);
                    DlgTangentData dlgTangent =
                                    new DlgTangentData(triangularMesh, this.startPoint, ref azimuth, ref distance, this.GraphDoc.Settings, firstTangentSection);
                    if (dlgTangent.ShowDialog() == DialogResult.OK)
                    {
                        // The end point is placed from startPoint along the dialog's azimuth at
                        // the dialog's length, so the clicked position only seeds the dialog.
                        CPPoint3D secondPoint = new CPPoint3D(startPoint, dlgTangent.Azimuth.Radian, dlgTangent.Length);
                        CPLine line = new CPLine(this.startPoint,
                                                                secondPoint);
                        CPGraphPolyline graphLine = new CPGraphPolyline(this.currentLayer,
                                                                        this.currentStyle, line, false);
                        this.graphObjCollection.Add(graphLine);
                        this.UpdateTemporaryList(graphLine, true);

                        // A tangent leaves in its own direction, so the dialog azimuth becomes
                        // both the next incoming azimuth and this element's stored exit azimuth.
                        this.incomingAzimuth = new CPAzimuth(dlgTangent.Azimuth);
                        this.outgoingAzimuthList.Add(this.incomingAzimuth);
                        this.lastPoint = new CPPoint3D(secondPoint);

                        CPCurveHTangent hItem = new CPCurveHTangent(line.StartPoint.X, line.StartPoint.Y,
                                                            line.EndPoint.X, line.EndPoint.Y, this.hAlignment);
                        this.hAlignment.Curves.Add(hItem);
                    }
                    else
                    {
                        this.lastPoint = new CPPoint3D(tPTo);
                    }
                    dlgTangent.Dispose();
                    break;
                case CurveHType.Circular: //Circular
                    // The preview arc is recomputed from the chord to the clicked end to prefill
                    // radius, length and sense. A clockwise arc maps to a right curve.
                    CPLine cordLine = new CPLine(this.startPoint, this.lastPoint);
                    CPArc circularArc = this.GetInteractiveArc(cordLine, this.lastPoint);

                    double radio = circularArc.Radius;
                    double length = circularArc.Length;
                    CurveHSense sense = (circularArc.Sense == ArcSense.Clockwise) ? CurveHSense.Right : CurveHSense.Left;
                    DlgCircularData dlgCircular = new DlgCircularData(triangularMesh, circularArc.StartPoint, this.incomingAzimuth,
                                                                                sense, radio, length, this.GraphDoc.Settings);
                    if (dlgCircular.ShowDialog() == DialogResult.OK)
                    {
                        // alpha is the central angle in radians. For example, length 50 and radius
                        // 100 give alpha = 0.5.
                        double alpha = dlgCircular.Length / dlgCircular.Radius;
                        double azimuthOfStart = double.PositiveInfinity;
                        double azimuthOfCenter = double.PositiveInfinity;
                        // The chord leaves the tangent at half the central angle, added for a
                        // right curve and subtracted for a left one. The center lies a quarter
                        // turn further in the same direction.
                        if (sense == CurveHSense.Right)
                        {
                            azimuthOfStart = this.incomingAzimuth + alpha / 2.0;
                            azimuthOfCenter = azimuthOfStart + Math.PI / 2.0;
                        }
                        else
                        {
                            azimuthOfStart = this.incomingAzimuth - alpha / 2.0;
                            azimuthOfCenter = azimuthOfStart - Math.PI / 2.0;
                        }

                        // The chord length is 2R·sin(alpha/2). With R = 100 and alpha = 0.5 this
                        // gives 200·sin(0.25), about 49.48, and middlePoint is placed at the far
                        // end of that chord.
                        double cordLength = 2 * dlgCircular.Radius * Math.Sin(alpha / 2.0);
                        CPPoint3D middlePoint = new CPPoint3D(this.startPoint, azimuthOfStart, cordLength);

                        double ordinate = cordLength / 2.0;

                        // The center is reached from the chord midpoint by going perpendicular for
                        // sqrt(R² − half chord²). With the numbers above that is sqrt(10000 −
                        // 612.1), about 96.89, which equals R·cos(alpha/2). Because half the chord
                        // never exceeds R, the square root never gets a negative value.
                        CPPoint3D center = new CPPoint3D(new CPPoint3D(this.startPoint, azimuthOfStart, ordinate), azimuthOfCenter, Math.Sqrt(dlgCircular.Radius * dlgCircular.Radius - ordinate * ordinate));
                        ArcSense arcSense = (sense == CurveHSense.Right) ? ArcSense.Clockwise : ArcSense.CounterClockwise;
                        CPArc arcCircular = new CPArc(center, this.startPoint, middlePoint, dlgCircular.Radius, arcSense, false);
                        CPGraphArc graphArc = new CPGraphArc(this.currentLayer, this.currentStyle, arcCircular, false);

                        this.graphObjCollection.Add(graphArc);
                        this.UpdateTemporaryList(graphArc, true);

                        // A circular arc turns the direction by its full central angle. The exit
                        // azimuth is therefore incoming ± alpha, for example 0.5 rad more for the
                        // right curve above.
                        if (sense == CurveHSense.Right)
                        {
                            this.incomingAzimuth = new CPAzimuth(incomingAzimuth.Radian + alpha);
                        }
                        else
                        {
                            this.incomingAzimuth = new CPAzimuth(incomingAzimuth.Radian - alpha);
                        }
                        this.outgoingAzimuthList.Add(this.incomingAzimuth);
                        this.lastPoint = new CPPoint3D(arcCircular.EndPoint);

                        // The alignment stores the arc by its start, middlePoint, radius and
                        // sense, not by its center.
                        CPCurveHCircular item = new CPCurveHCircular(this.startPoint, middlePoint, dlgCircular.Radius, sense,
                                                            this.hAlignment);
                        this.hAlignment.Curves.Add(item);
                    }
                    else
                    {
                        this.lastPoint = new CPPoint3D(tPTo);
                    }
                    break;
                case CurveHType.IncomingSpiral: //Espiral de entrada
                case CurveHType.OutgoingSpiral: //Espiral de salida
                    // Spirals use the clicked point itself as the chord end, not the end point
                    // recomputed for lastPoint.
                    CPLine cordLineClothoid = new CPLine(this.startPoint, pto);
                    CPClothoid cClothoid = this.GetInteractiveClothoid(cordLineClothoid, pto);
                    if (cClothoid != null)
                    {
                        // An incoming spiral keeps the sense of the clothoid built from the
                        // cursor. An outgoing spiral takes the opposite sense, and that sense is
                        // what the dialog and the alignment item receive.
                        ClothoidSense incomingClothoidSense = (this.currentCurveType == CurveHType.IncomingSpiral) ? cClothoid.ClothoidSense
                                                                        : (cClothoid.ClothoidSense == ClothoidSense.Right) ? ClothoidSense.Left :
                                                                        ClothoidSense.Right;
                        if (cClothoid != null)
                        {
                            CurveHSense tSense = (incomingClothoidSense == ClothoidSense.Right) ? CurveHSense.Right
                                                : CurveHSense.Left;
                            DlgSpiralData dlgSpiral = new DlgSpiralData(this.triangularMesh, this.startPoint, this.incomingAzimuth, tSense,
                                                                                                cClothoid.ClothoidType, cClothoid.R, cClothoid.L
                                                                                                , this.GraphDoc.Settings);
                            if (dlgSpiral.ShowDialog() == DialogResult.OK)
                            {
                                CPClothoidParam spiralParam_A = new CPClothoidParam(ClothoidParamType.A, dlgSpiral.Radius);
                                CPClothoidParam spiralParam_L = new CPClothoidParam(ClothoidParamType.L, dlgSpiral.Length);
                                CPClothoid spiral = null;

                                if (this.currentCurveType == CurveHType.IncomingSpiral)
                                {
                                    spiral = new CPClothoid(this.startPoint,
                                                            this.incomingAzimuth,
                                                            spiralParam_A,
                                                            spiralParam_L,
                                                            cClothoid.ClothoidType,
                                                            incomingClothoidSense,
                                                            0);
                                }
                                else
                                {
                                    // The outgoing spiral's parameter is sqrt(R·L), the clothoid
                                    // constant with A² = R·L. For example, R = 200 and L = 50 give
                                    // A = 100.
                                    double parameter = Math.Sqrt(dlgSpiral.Radius * dlgSpiral.Length);
                                    spiral = CPClothoid.CreateOutgoingClothoid(this.startPoint,
                                                                               this.incomingAzimuth,
                                                                               incomingClothoidSense,
                                                                               dlgSpiral.Radius,
                                                                               parameter);
                                }

                                CPGraphClothoid outgoingClothoid = new CPGraphClothoid(this.currentLayer, this.currentStyle,
                                                                                                                spiral, false);
                                this.graphObjCollection.Add(outgoingClothoid);
                                this.UpdateTemporaryList(outgoingClothoid, true);

                                // The alignment item records the start point, the incoming
                                // azimuth, the sense and the R and A of the built spiral.
                                CPCurveHSpiral hItem = new CPCurveHSpiral(this.currentCurveType, this.startPoint, this.incomingAzimuth, tSense,
                                    spiral.R, spiral.A,
                                                        this.hAlignment);
                                this.hAlignment.Curves.Add(hItem);

                                // An incoming spiral continues from its end along its output
                                // azimuth. An outgoing spiral continues from its StartPoint, with
                                // the reverse of its Azimuth as the next incoming direction.
                                if (this.currentCurveType == CurveHType.IncomingSpiral)
                                {
                                    this.incomingAzimuth = spiral.OutputAzimuth;
                                    this.lastPoint = new CPPoint3D(spiral.EndPoint);
                                }
                                else
                                {
                                    this.incomingAzimuth = spiral.Azimuth.CounterAzimuth();
                                    this.lastPoint = new CPPoint3D(spiral.StartPoint);
                                }
                                this.outgoingAzimuthList.Add(this.incomingAzimuth);
                            }
                            else
                            {
                                this.lastPoint = new CPPoint3D(tPTo);
                            }
                        }
                    }
                    else
                    {
                        // When no finite clothoid fits the clicked point, the user is told and the
                        // chain end is restored.
                        CPUserMessage.Show(AlignmentStudyStrings.String14, MessageType.Message);
                        this.lastPoint = new CPPoint3D(tPTo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the preview arc leaving startPoint tangent to incomingAzimuth toward the cursor.
        /// The cursor's side of a 50-unit tangent line chooses right and clockwise, or otherwise
        /// left and counterclockwise.
        /// </summary>
        private CPArc GetInteractiveArc(CPLine chord, CPPoint3D cursorPoint)
        {
            CPLine pCirTangent = new CPLine(this.startPoint, new CPPoint3D(this.startPoint, this.incomingAzimuth, 50));
            CPAzimuth pCirAz = pCirTangent.Azimuth;
            CPAzimuth pChordAz = chord.Azimuth;
            PointPosition pPos = pCirTangent.Side(cursorPoint);
            double dMinRadio = double.PositiveInfinity;

            if (this.fixedRadius)
            {
                dMinRadio = this.GetLastRadio();
            }
            else
            {
                // A free radius is the one whose circle touches the tangent at the start and
                // passes through the chord end: R = chord / (2·sin θ), with θ the angle between
                // chord and tangent. For example, a chord of 50 at θ = 0.25 rad gives about 101.0.
                double tempAngle = Math.Abs(CPGeomUtil.CalculateCentralAngle(pChordAz, pCirAz));
                dMinRadio = chord.Length2D / Math.Sin(tempAngle) / 2.0;
            }

            ArcSense sense = ArcSense.Undefined;
            double centerAzimuth;
            // The center lies a quarter turn from the tangent toward the cursor's side, at
            // distance equal to the radius.
            if (pPos == PointPosition.Right)
            {
                centerAzimuth = pCirAz.Radian + Math.PI / 2;
                sense = ArcSense.Clockwise;
            }
            else
            {
                centerAzimuth = pCirAz.Radian - Math.PI / 2;
                sense = ArcSense.CounterClockwise;
            }

            CPPoint3D center = new CPPoint3D(this.startPoint, centerAzimuth, dMinRadio);
            CPPoint3D arcEndPoint = null;
            // With a fixed radius, the end is where the ray from the center toward the cursor
            // meets the circle, so only the cursor's direction around the center matters. With a
            // free radius, the cursor is the end point.
            if (this.fixedRadius)
            {
                CPAzimuth tempAzimuth = new CPAzimuth(center, cursorPoint);
                arcEndPoint = new CPPoint3D(center, tempAzimuth, dMinRadio);
            }
            else
            {
                arcEndPoint = new CPPoint3D(cursorPoint);
            }


            CPArc arc = new CPArc(center, this.startPoint, arcEndPoint, sense, false);
            return arc;
        }

        /// <summary>
        /// Builds the preview clothoid from startPoint, a point 100 units along incomingAzimuth and
        /// the cursor. An infinite radius is passed unless a fixed radius is taken from
        /// GetLastRadio.
        /// </summary>
        private CPClothoid GetInteractiveClothoid(CPLine chord, CPPoint3D cursorPoint)
        {
            CPPoint3D extPTo = new CPPoint3D(this.startPoint, this.incomingAzimuth, 100);
            double radio = double.PositiveInfinity;
            if (this.fixedRadius)
            {
                radio = this.GetLastRadio();
            }
            ClothoidType clothoideType = (this.currentCurveType == CurveHType.IncomingSpiral) ? ClothoidType.Incoming
                                                                                                              : ClothoidType.Outgoing;
            CPClothoid cClothoid = new CPClothoid(this.startPoint, extPTo,
                                                              cursorPoint, clothoideType,
                                                              radio);
            // An infinite A, R or L means no usable clothoid. Null is returned, and callers skip
            // the preview or show a message.
            if (cClothoid.A == Double.PositiveInfinity)
            {
                return null;
            }

            if (cClothoid.R == Double.PositiveInfinity)
            {
                return null;
            }

            if (cClothoid.L == Double.PositiveInfinity)
            {
                return null;
            }

            /// Cuando es espiral de salida y fijo radio arreglar las curvas.
            if (this.currentCurveType == CurveHType.OutgoingSpiral && this.fixedRadius)
            {
                CPAzimuth modifiedOutgoingAzimuth = null;
                CPAzimuth modifiedBackAzimuth = null;
                if (cClothoid.ClothoidSense == ClothoidSense.Right)
                {
                    modifiedOutgoingAzimuth = new CPAzimuth(incomingAzimuth.Radian - cClothoid.Theta);
                    modifiedBackAzimuth = new CPAzimuth(incomingAzimuth.Radian - cClothoid.BackAngle.Radian);
                }                
                else
                {
                    modifiedOutgoingAzimuth = new CPAzimuth(incomingAzimuth.Radian + cClothoid.Theta);
                    modifiedBackAzimuth = new CPAzimuth(incomingAzimuth.Radian + cClothoid.BackAngle.Radian);
                }
                cClothoid.Azimuth = new CPAzimuth(modifiedOutgoingAzimuth.CounterAzimuth());
                cClothoid.StartPoint = new CPPoint3D(this.startPoint, modifiedBackAzimuth, cClothoid.ChordLength);
            }

            return cClothoid;
        }

        #endregion
    }
}
