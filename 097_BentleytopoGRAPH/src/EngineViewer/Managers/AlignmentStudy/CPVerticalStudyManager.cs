/*
 * Drives an interactive, mouse-driven study of a road's vertical alignment on a profile view. The
 * first left click creates a CPVAlignment and asks for its start station and elevation in a
 * dialog. Each later left click turns the rubber band from the previous end point into a gradient,
 * circular or parabolic element, which the user confirms in a dialog before it is appended.
 * MouseMove keeps startPoint at the last accepted end and redraws a preview with a prompt, while
 * incomingGrade carries each element's outgoing grade into the next one. Each accepted element
 * goes into graphObjCollection, outgoingGradeList and curves at the same index, so the last one
 * can be undone, and FinishSelected closes the alignment with an end point and hands it to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using TortaTix.Point;
using CPGraphic.GraphObject;
using CPGraphic.Document;
using TortaTix.BasicObjects;
using SysaNix;
using TortaTix;
using CPGraphic.GraphObject.CurveV;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.AlignmentStudy;

namespace Bentley.topoGRAPH.EngineViewer.Managers.AlignmentStudy
{
    /// <summary>
    /// Handler type for the event raised when a study is finished; it receives the vertical
    /// alignment that was built.
    /// </summary>
    public delegate void VerticalStudyCreatedEventHandler(CPVAlignment vAlignment);

    /// <summary>
    /// Define uma variante do CPStudyManager que é específica para estudos de alinhamento 
    /// vertical de uma rodovia
    /// </summary>
    public class CPVerticalStudyManager : CPStudyManager
    {
        #region Campos globais

        /// <summary>
        /// Gives the horizontal alignment and carriageway side, the last stake progressive used to
        /// clamp the final station, and the vertical reference and scale used to unconvert
        /// elevations.
        /// </summary>
        private CPStakeout stakeout;

        /// <summary>
        /// Chooses which element kind the next click builds and which preview MouseMove draws.
        /// </summary>
        private CurveVType currentCurveType;

        /// <summary>
        /// Created on the first left click of a study and set back to null when a study with no
        /// elements is cleared.
        /// </summary>
        private CPVAlignment vAlignment;

        /// <summary>
        /// Points into vAlignment, either LeftOrSingleCurves or RightCurves, so every element
        /// appended here lands in the alignment itself.
        /// </summary>
        private CPCurveVCollection curves;

        /// <summary>
        /// Holds the grade computed at the first click so incomingGrade can be restored once every
        /// element has been removed.
        /// </summary>
        private double gradeOfBegining = double.PositiveInfinity;

        /// <summary>
        /// PositiveInfinity marks that no grade is known yet; MouseUp replaces it on the first left
        /// click that has a lastPoint, and each accepted element then overwrites it with its
        /// outgoing grade.
        /// </summary>
        private double incomingGrade = double.PositiveInfinity;

        /// <summary>
        /// Holds one outgoing grade per accepted element, index-aligned with graphObjCollection, so
        /// undo can recover the grade entering the new last element.
        /// </summary>
        private List<double> outgoingGradeList = new List<double>();

        #endregion Campos globais

        #region Eventos

        /// <summary>
        /// Raised by FinishSelected only when the study ends with a known last end point.
        /// </summary>
        public event VerticalStudyCreatedEventHandler VerticalStudyCreated = null;

        /// <summary>
        /// Raised at the end of every FinishSelected call, even when no study was in progress.
        /// </summary>
        public event ObjectCreationEndedEventHandler ObjectCreationEnded;

        #endregion

        #region Construtor

        /// <summary>
        /// Construtor do objeto.
        /// Inicializa os valores dos principais atributos do gerenciador 
        /// de estudos de alinhamentos verticais.
        /// </summary>
        /// <param name="graphView">CPGraphView: Entidade que contém o gerenciador de estudo sendo criado</param>
        public CPVerticalStudyManager(CPGraphView graphView, CPStakeout stakeout)
            : base(graphView)
        {
            // The fields below are set only for a road document; for any other document stakeout
            // stays null and currentCurveType keeps its zero enum value.
            if (graphView.GraphDoc is CPGraphDocRoad)
            {
                CPGraphDocRoad graphDoc = (CPGraphDocRoad)graphView.GraphDoc;

                currentCurveType = CurveVType.Gradient;
                // Every graph object and preview this manager creates uses this layer and the
                // current design-curve style.
                currentLayer = GraphDoc.LayerCollection.CurrentLayer;
                currentStyle = GraphDoc.StyleCollection.GetCurrentStyle(CPGraphic.Style.StyleType.DesignCurve);
                this.stakeout = stakeout;

                vAlignment = null;
            }
        }

        #endregion Construtor

        #region Métodos

        /// <summary>
        /// Este método torna o modo da leitora como "Ramp"
        /// </summary>
        public void RampSelected()
        {
            // Ramp maps to the Gradient type; the new type takes effect on the next mouse move and
            // click.
            this.currentCurveType = CurveVType.Gradient;
        }

        /// <summary>
        /// Este método torna o modo da leitora como "Circular"
        /// </summary>
        public void CircularSelected()
        {
            this.currentCurveType = CurveVType.Circular;
        }

        /// <summary>
        /// Este método torna o modo da leitora como "Parabola"
        /// </summary>
        public void ParabolaSelected()
        {
            this.currentCurveType = CurveVType.Parabola;
        }

        /// <summary>
        /// Este método remove o último elemento estudado da tela e também de seus 
        /// atributos que armazenam temporariamente esses elementos.
        /// </summary>
        public void RemoveLastElementSelected()
        {
            // With elements present, the last one is removed from all three parallel lists at the
            // same index; with none left, a second call clears the whole study.
            if (graphObjCollection.Count > 0)
            {
                int counter = graphObjCollection.Count - 1;
                graphObjCollection.RemoveAt(counter);
                // Uses the same index as graphObjCollection, so both lists must have been filled
                // together by DefineVerticalCurveElement.
                outgoingGradeList.RemoveAt(counter);

                curves.RemoveAt(counter);

                if (graphObjCollection.Count > 0)
                {
                    //Get Las Point
                    this.lastPoint = GetLastObjectEndPoint(false);
                    // The grade entering the next element becomes the outgoing grade of what is
                    // now the last element; for example, after removing the third of three
                    // elements, entry 1 is used.
                    this.incomingGrade = outgoingGradeList[graphObjCollection.Count - 1];
                }
                else
                {
                    // With nothing left, the study goes back to its confirmed start point and the
                    // grade measured at the first click.
                    this.lastPoint = new CPPoint3D(pointOfBegining);
                    this.incomingGrade = gradeOfBegining;
                }
            }
            else if (vAlignment != null)
            {
                // Sets the phase back to None, so the next left click starts a new alignment from
                // scratch.
                vAlignment = null;
                this.lastPoint = null;
                this.studyPhase = PhaseInStudy.None;
                this.startPoint = null;
                this.pointOfBegining = null;
                GraphView.CurrentEngine.ClearTemporaryList();
            }
        }

        /// <summary>
        /// Este método finaliza o estudo, adiciona o ponto final ao alinhamento 
        /// vertical e notifica a sua criação.
        /// </summary>
        public void FinishSelected()
        {
            // Closing the study only happens while this manager owns the mouse; the cursor restore
            // and ObjectCreationEnded below run in either case.
            if (GraphView.MouseOp == MouseOperation.VerticalAlignmentStudy)
            {
                this.studyPhase = PhaseInStudy.None;
                GraphView.CurrentEngine.ClearTemporaryList();

                if (VerticalStudyCreated != null)
                {
                    // The X value is snapped below when it lies within 1E-3 of the last stake,
                    // e.g. 1000.0004 becomes 1000.0, so the alignment ends exactly on the last
                    // station.
                    CPPoint3D lastPointAdded = GetLastObjectEndPoint(false);

                    if (lastPointAdded != null)
                    {
                        GraphView.MouseOp = MouseOperation.None;

                        //Correção para Escaneamento de Eixos
                        if (Math.Abs(lastPointAdded.X - this.stakeout.GetLastStakeProgressive()) < 1E-3)
                            lastPointAdded.X = this.stakeout.GetLastStakeProgressive();

                        //Added a END POINT
                        if (lastPointAdded != null)
                        {
                            // The end point carries incomingGrade, which at this point is the
                            // outgoing grade of the last accepted element.
                            CPCurveVEndPoint endPoint = new CPCurveVEndPoint(lastPointAdded.X, lastPointAdded.Y, incomingGrade, vAlignment);

                            curves.Add(endPoint);
                        }

                        // Raised only after the end point has been added to curves, so subscribers
                        // receive the alignment with its closing point.
                        VerticalStudyCreated(vAlignment);
                    }
                }

                this.lastPoint = null;
                this.startPoint = null;

                this.studyPhase = PhaseInStudy.None;
            }

            if (ObjectCreationEnded != null)
            {
                ObjectCreationEnded();
            }

            // Restores the cursor visibility that the base manager saved in showCursorState.
            GraphView.CurrentEngine.ShowCursor = showCursorState;
        }

        /// <summary>
        /// Shows a dialog prefilled with the point's X as distance and Y as elevation; on OK the
        /// caller's reference is replaced by a new point built from the edited values and true is
        /// returned, otherwise the point is left untouched.
        /// </summary>
        private bool GetInitialPoint(ref CPPoint3D iniPt)
        {
            DlgDistanceElevation dlg = new DlgDistanceElevation(iniPt.X, iniPt.Y, GraphView.GraphDoc.Settings);

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                iniPt = new CPPoint3D(dlg.Distance, dlg.Elevation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one vertical element from the clicked point. It fixes lastPoint, lets the user
        /// edit the values in a dialog and, on OK, appends the element and advances incomingGrade
        /// and lastPoint. On cancel lastPointAdded restores the previous end.
        /// </summary>
        private void DefineVerticalCurveElement(CPPoint3D pto)
        {
            CPPoint3D lastPointAdded = new CPPoint3D(lastPoint);

            //Novo ponto escolhido 
            if (pto != null)
                lastPoint = new CPPoint3D(pto);
            else
                lastPoint = GetLastObjectEndPoint(true);

            /*
             * Realiza alguns decalques caso esteja sendo criada uma rampa após 
             * a criação de um objeto que não seja de definição planimétrica.
             */
            CPGraphObject lastObject = GetLastObj();
            // After any element that is not a point, a gradient must keep the incoming grade: the
            // click is projected onto a 100-unit line from startPoint in the direction of that
            // grade. Other cases simply take the clicked elevation.
            if ((lastObject != null) && (lastObject.GraphType != GraphType.Point))
            {
                if (currentCurveType == CurveVType.Gradient)
                {
                    // The copies drop Z, so the projection is done purely in station/elevation
                    // space.
                    CPPoint3D CPPoint3Dtart = new CPPoint3D(startPoint.X, startPoint.Y);
                    CPPoint3D endPoint = new CPPoint3D(pto.X, pto.Y);

                    CPAzimuth azimuth = (CPAzimuth)CPGeomUtil.RampToAzimuth(incomingGrade);
                    CPLine line = new CPLine(CPPoint3Dtart, new CPPoint3D(CPPoint3Dtart, azimuth, 100));
                    line = new CPLine(CPPoint3Dtart, line.PointProjection(endPoint, false));
                    lastPoint = new CPPoint3D(line.EndPoint.X, line.EndPoint.Y, 0);
                }
                else
                {
                    lastPoint = new CPPoint3D(lastPoint.X, pto.Y, 0);
                }
            }
            else
            {
                lastPoint = new CPPoint3D(lastPoint.X, pto.Y, 0);
            }

            /*
             * Depois de definir o lastPoint de acordo com os pontos que 
             * estão na tela cria uma caixa de dialogo para o usuario 
             * confirmar esses valores ou edita-los.
             */
            double sta1 = startPoint.X;
            double ele1 = startPoint.Y;
            double sta2 = lastPoint.X;
            double ele2 = lastPoint.Y;
            // When true, the dialogs let the user edit the start station and elevation; it is
            // false for the first element and after a CPVertex.
            bool enableStaEle1 = (lastObject != null) && (lastObject.GraphType != GraphType.CPVertex);
            // The difference between the last stake progressive and the start station, passed to
            // each dialog.
            double entryGrade = stakeout.GetLastStakeProgressive() - sta1;

            switch (currentCurveType)
            {
                case CurveVType.Gradient:
                    {
                        // Initial slope and length come from the projected end, e.g. from (100,
                        // 50) to (300, 56) gives slope 0.03 over length 200.
                        double length = lastPoint.X - startPoint.X;
                        double slope = (lastPoint.Y - startPoint.Y) / length;

                        DlgGradientData dlg = new DlgGradientData(slope, length, GraphDoc.Settings, enableStaEle1, entryGrade);
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            length = dlg.Length;
                            // The end is rebuilt from the dialog's grade and length, so the
                            // clicked end point is discarded; e.g. ele1 50, grade 0.03, length 200
                            // gives ele2 56 at sta1 + 200.
                            double slopeX = dlg.IncomingGrade * length;

                            sta2 = sta1 + length;
                            ele2 = slopeX + ele1;
                            CPCurveVGradient vGradient = new CPCurveVGradient(sta1, ele1, sta2, ele2, vAlignment);
                            CPGraphCurveVGradient graphGradient = new CPGraphCurveVGradient(currentLayer, currentStyle, vGradient, false);

                            graphObjCollection.Add(graphGradient);
                            // Adds the element to the temporary list shown on screen, so it stays
                            // visible while the study goes on.
                            UpdateTemporaryList(graphGradient, true);

                            // The next element starts with this gradient's grade as its incoming
                            // grade.
                            incomingGrade = dlg.IncomingGrade;
                            outgoingGradeList.Add(incomingGrade);
                            lastPoint = new CPPoint3D(sta2, ele2, 0);

                            curves.Add(vGradient);
                        }
                        else
                            lastPoint = new CPPoint3D(lastPointAdded);
                    }
                    break;
                case CurveVType.Circular:
                    {
                        // Builds a candidate arc tangent to the incoming grade through the clicked
                        // end; the dialog may replace it, and only dlg.VertCircular is stored.
                        CPCurveVCircular vCircular = GetInteractiveCurveVCircular(sta1, ele1, sta2, ele2);
                        DlgVerticalCurveData dlg = new DlgVerticalCurveData(vCircular, this.GraphDoc.Settings, enableStaEle1, entryGrade);

                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            CPGraphCurveVCircular graphCircular = new CPGraphCurveVCircular(currentLayer, currentStyle, dlg.VertCircular, false);
                            graphObjCollection.Add(graphCircular);
                            UpdateTemporaryList(graphCircular, true);

                            incomingGrade = dlg.VertCircular.OutgoingGradient;
                            outgoingGradeList.Add(incomingGrade);
                            lastPoint = new CPPoint3D(dlg.VertCircular.EndStation, dlg.VertCircular.EndElevation);
                            curves.Add(dlg.VertCircular);
                        }
                        else
                            lastPoint = new CPPoint3D(lastPointAdded);
                    }
                    break;
                case CurveVType.Parabola:
                    {
                        // Null when the click is at or behind the start station; the branch then
                        // adds nothing and keeps the clicked point as lastPoint.
                        CPCurveVParabola vParabola = GetInteractiveCurveVParabola(sta1, ele1, sta2, ele2);
                        if (vParabola != null)
                        {
                            DlgVerticalCurveData dlg = new DlgVerticalCurveData(vParabola, this.GraphDoc.Settings, enableStaEle1, entryGrade);

                            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                CPGraphCurveVParabola graphParabola = new CPGraphCurveVParabola(currentLayer, currentStyle, dlg.VertParab, false);
                                graphObjCollection.Add(graphParabola);
                                UpdateTemporaryList(graphParabola, true);

                                incomingGrade = dlg.VertParab.OutgoingGradient;
                                outgoingGradeList.Add(incomingGrade);
                                lastPoint = new CPPoint3D(dlg.VertParab.EndStation, dlg.VertParab.EndElevation);
                                curves.Add(dlg.VertParab);
                            }
                            else
                                lastPoint = new CPPoint3D(lastPointAdded);
                        }
                    }
                    break;
            }

            // Redraws the preview and prompt from the new end point.
            UpdateCurrentObject(lastPoint);
        }

        /// <summary>
        /// Cria um novo arco circular vertical.
        /// </summary>
        /// <param name="startStation">Estaca de partida</param>
        /// <param name="startElevation">Cota de partida</param>
        /// <param name="endStation">Estaca de fim</param>
        /// <param name="endElevation">Cota de fim</param>
        /// <returns>CPCurveVCircular: Arco circular vertical</returns>
        private CPCurveVCircular GetInteractiveCurveVCircular(double startStation, double startElevation, double endStation, double endElevation)
        {
            // Radius comes from the angle between the chord and the incoming tangent: chord =
            // 2·R·sin(angle), so chord 100 and angle 0.05 rad give R ≈ 1000.4. A zero angle makes
            // the radius division return infinity.
            CPAzimuth azimuth1 = new CPAzimuth(startStation, startElevation, endStation, endElevation);
            CPAzimuth incomingDir = (CPAzimuth)CPGeomUtil.RampToAzimuth(incomingGrade);

            double centralAngle = Math.Abs(CPGeomUtil.CalculateCentralAngle(azimuth1, incomingDir));
            double lengthChorda = CPMath.Hypot(endStation - startStation, endElevation - startElevation);

            double radius = lengthChorda / Math.Sin(centralAngle) / 2;

            // Theta is π/2 minus the angle between the incoming direction and azimuth π for
            // falling grades, or azimuth 0 otherwise; its cosine projects the tangent length onto
            // the station axis.
            double theta = 0;
            if (incomingGrade < 0)
                theta = Math.PI / 2 - Math.Abs(CPGeomUtil.CalculateCentralAngle(incomingDir, new CPAzimuth(Math.PI)));
            else
                theta = Math.PI / 2 - Math.Abs(CPGeomUtil.CalculateCentralAngle(new CPAzimuth(0.0), incomingDir));

            // Radius times the tangent of the chord angle gives the distance along the incoming
            // tangent to the point where the two tangents meet.
            double chordAngle = radius * Math.Tan(centralAngle);

            double lengthRef = chordAngle * Math.Cos(theta);
            // Station and elevation of that meeting point, found by running the incoming grade
            // forward from the start.
            double subTangentStation = startStation + lengthRef;
            double subTangentElevation = startElevation + lengthRef * incomingGrade;
            // The outgoing grade is the slope from the meeting point to the clicked end.
            double outgoingGradient = (endElevation - subTangentElevation) / (endStation - subTangentStation);

            CPCurveVCircular vCircular = new CPCurveVCircular(startStation, startElevation, incomingGrade, outgoingGradient, radius, vAlignment);

            return vCircular;
        }

        /// <summary>
        /// Builds a parabola whose horizontal length is the span between the two stations. The
        /// middle of the span is the point reached by running the incoming grade from the start,
        /// and the outgoing grade runs from there to the end: start (0, 100), end (200, 104), grade
        /// 0.01 gives middle elevation 101 and out grade 0.03.
        /// </summary>
        private CPCurveVParabola GetInteractiveCurveVParabola(double startStation, double startElevation, double endStation, double endElevation)
        {
            double lengthHorizontalProjection = endStation - startStation;

            if (lengthHorizontalProjection > 0)
            {
                CPParabolaParam paramType = new CPParabolaParam(ParabolaParamType.HorizontalLength, lengthHorizontalProjection);
                double midLengthHorizontalProjection = lengthHorizontalProjection / 2;
                double midElevation = startElevation + midLengthHorizontalProjection * incomingGrade;
                double outGradient = Math.Abs((endElevation - midElevation) / midLengthHorizontalProjection);
                // The absolute value loses the sign, so the sign is set again by comparing the end
                // with the middle elevation.
                if (endElevation < midElevation)
                    outGradient *= -1;

                CPCurveVParabola vParabola = new CPCurveVParabola(startStation, startElevation, incomingGrade,
                                                                outGradient, paramType, vAlignment);

                return vParabola;
            }
            // A zero or negative span returns null, and both callers skip the parabola in that
            // case.
            return null;
        }

        public override void Resume()
        {
            base.Resume();

            // The mode check in MouseUp and FinishSelected needs this value, so it is restored
            // after the base resume.
            GraphView.MouseOp = MouseOperation.VerticalAlignmentStudy;
        }
        #endregion Métodos

        #region Método Override

        /// <summary>
        /// Este método processa o evento do clique do mouse acionado pelo usuário.
        /// Se o botão do mouse selecionado for o botão direito, o método aciona um evento 
        /// que é responsável por fornecer um menu para o usuário escolher a próxima ação. 
        /// Se for o botão esquerdo, o método atualiza as configurações apropriadas.
        /// </summary>
        /// <param name="e">Argumentos do evento de clique do mouse</param>
        /// <param name="point">CPPoint3D: Ponto cadastrado no evento do clique do mouse</param>
        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, CPPoint3D point)
        {
            // Clicks are ignored while suspended or while another mouse operation is active.
            if (Suspended || GraphView.MouseOp != MouseOperation.VerticalAlignmentStudy)
                return;

            // Primeiro ponto do alinhamento vertival herda a declividade do alinhamento horizontal no início do estudo
            if (this.incomingGrade == double.PositiveInfinity && this.lastPoint != null && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The first grade is the slope from the current lastPoint to the raw click, taken
                // before snapping; e.g. lastPoint (100, 50) and click (200, 52) give 0.02.
                this.incomingGrade = (point.Y - this.lastPoint.Y) / (point.X - this.lastPoint.X);
                this.gradeOfBegining = this.incomingGrade;
            }

            //Este método se refere ao evento do botão direito do mouse.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right click only requests the context menu and then returns.
                this.OnContextMenuRequested(this, new System.Drawing.Point(e.X, e.Y));

                //Unconvert Elevation
                point.Y = stakeout.ReferenceZ + (point.Y - stakeout.ReferenceZ) / stakeout.ScaleFactorZ;

                return;
            }
            //Este método se refere ao evento do botão esquerdo do mouse.
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Snapping may move the point or null it, in which case the click is dropped.
                GetSnapPoint(ref point);
                if (point == null)
                    return;

                UpdateCurrentObject(point);

                switch (studyPhase)
                {
                    case PhaseInStudy.None:

                        // A new alignment is created for every study start, and curves is pointed
                        // at its collection for the side being viewed.
                        this.vAlignment = new CPVAlignment(this.stakeout, "Default Vertical Alignment name", "Default Vertical Alignment description");

                        //Setting alignments
                        if (!stakeout.HAlignment.DualCarriageway || stakeout.ViewCarriagewaySide == CarriagewaySide.Left)
                            this.curves = vAlignment.LeftOrSingleCurves;
                        else
                            this.curves = vAlignment.RightCurves;

                        // A fresh study starts at the click; otherwise it continues from the end
                        // of the last object drawn.
                        if (this.lastPoint == null)
                        {
                            this.lastPoint = new CPPoint3D(point);
                            this.pointOfBegining = new CPPoint3D(point);
                        }
                        else
                            this.lastPoint = GetLastObjectEndPoint(true);

                        // The dialog passes this.lastPoint by reference, so OK replaces it with
                        // the edited point. That same instance becomes pointOfBegining and the
                        // phase moves to Rubberbanding.
                        if (GetInitialPoint(ref this.lastPoint))
                        {
                            this.studyPhase = PhaseInStudy.Rubberbanding;
                            this.pointOfBegining = this.lastPoint;
                        }
                        else
                            this.lastPoint = null;

                        break;
                    case PhaseInStudy.Rubberbanding:
                        // The current preview is shown before the element is defined, which may
                        // open a dialog.
                        this.CreateShowTemporaryList(this.currentObject);

                        DefineVerticalCurveElement(point);
                        break;
                }
            }
        }

        /// <summary>
        /// Este método processa o evento de mover o mouse acionado pelo usuário. 
        /// Atualiza na tela os valores da estaca e cota correspondentes, de acordo com 
        /// o ponto onde o mouse está posicionado na tela.
        /// </summary>
        /// <param name="e">Argumentos do evento de MouseMove</param>
        /// <param name="cursorPoint">CPPoint3D: Ponto cadastrado no evento de movimento do mouse</param>
        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, CPPoint3D cursorPoint)
        {
            // Only the rubber-band phase previews anything.
            if (this.studyPhase != PhaseInStudy.Rubberbanding)
                return;

            // startPoint is reset to a copy of lastPoint on each move, so previews and
            // DefineVerticalCurveElement always measure from the end of the last accepted element.
            this.startPoint = new CPPoint3D(this.lastPoint);

            this.UpdateCurrentObject(cursorPoint);

            base.MouseMove(e, cursorPoint);
        }

        /// <summary>
        /// Executa as operações necessárias para atualizar os valores exibidos na tela, como as 
        /// coordenadas x e y e as anotações dos offsets.
        /// </summary>
        private void UpdateCurrentObject(CPPoint3D currentPoint)
        {
            // Nothing is drawn before the first mouse move has set startPoint.
            if (startPoint == null)
                return;

            if (Suspended)
            {
                // While suspended, passing null to CreateShowTemporaryList replaces the preview
                // with nothing.
                CreateShowTemporaryList(null);
                return;
            }

            String prompt = "";
            CPLine line = new CPLine(startPoint, currentPoint);

            double initialStation = startPoint.X;
            double finalStation = currentPoint.X;
            double initialElevation = startPoint.Y;
            double finalElevation = currentPoint.Y;

            CPGraphObject lastObject = GetLastObj();

            switch (currentCurveType)
            {
                case CurveVType.Gradient:

                    // Same rule as in DefineVerticalCurveElement: after an element that is not a
                    // point, the previewed ramp is projected onto the incoming grade.
                    if ((lastObject != null) && (lastObject.GraphType != GraphType.Point))
                    {
                        CPAzimuth azimuth = (CPAzimuth)CPGeomUtil.RampToAzimuth(incomingGrade);
                        CPPoint3D CPPoint3Dtart = new CPPoint3D(startPoint.X, startPoint.Y);
                        CPPoint3D endPoint = new CPPoint3D(currentPoint.X, currentPoint.Y);
                        line = new CPLine(CPPoint3Dtart, new CPPoint3D(CPPoint3Dtart, azimuth, 100));
                        line = new CPLine(CPPoint3Dtart, line.PointProjection(endPoint, false));
                        initialStation = startPoint.X;
                        initialElevation = startPoint.Y;
                        finalStation = line.EndPoint.X;
                        finalElevation = line.EndPoint.Y;
                    }

                    CPCurveVGradient vGradient = new CPCurveVGradient(initialStation, initialElevation, finalStation, finalElevation, vAlignment);
                    CPGraphCurveVGradient graphGradient = new CPGraphCurveVGradient(currentLayer, currentStyle, vGradient, false);
                    CreateShowTemporaryList(graphGradient);

                    double length = finalStation - initialStation;
                    // The grade is shown in percent, e.g. a rise of 3 over 150 shows 2.
                    double slope = (finalElevation - initialElevation) / length * 100;

                    prompt = AlignmentStudyStrings.String15 + " " + CPFormatter.FormatValue(slope, 2) + " " + AlignmentStudyStrings.String16 + " " + CPFormatter.FormatValue(length, GraphView.GraphDoc.Settings.LinearPrecision);
                    break;
                case CurveVType.Parabola:
                    CPCurveVParabola vParabola = GetInteractiveCurveVParabola(initialStation, initialElevation, finalStation, finalElevation);

                    // With a null parabola the prompt stays empty, so the prompt shown on screen
                    // is cleared.
                    if (vParabola != null)
                    {
                        CPGraphCurveVParabola graphParabola = new CPGraphCurveVParabola(currentLayer, currentStyle, vParabola, false);
                        CreateShowTemporaryList(graphParabola);

                        prompt = AlignmentStudyStrings.String17 + " ";
                        prompt += CPFormatter.FormatValue(vParabola.Radius, GraphView.GraphDoc.Settings.LinearPrecision) + AlignmentStudyStrings.String18 + " " + CPFormatter.FormatValue(vParabola.HorizontalLength, GraphView.GraphDoc.Settings.LinearPrecision);
                    }
                    break;
                case CurveVType.Circular:
                    {
                        // The circular preview is always drawn, even when a zero angle gives an
                        // infinite radius.
                        CPCurveVCircular vCircular = GetInteractiveCurveVCircular(initialStation, initialElevation, finalStation, finalElevation);
                        CPGraphCurveVCircular graphCircular = new CPGraphCurveVCircular(currentLayer, currentStyle, vCircular, false);
                        CreateShowTemporaryList(graphCircular);

                        prompt = AlignmentStudyStrings.String19 + " ";
                        prompt += CPFormatter.FormatValue(vCircular.Radius, GraphView.GraphDoc.Settings.LinearPrecision) + AlignmentStudyStrings.String20 + " " + CPFormatter.FormatValue(vCircular.HorizontalLength, GraphView.GraphDoc.Settings.LinearPrecision);
                    }
                    break;
            }
            // The prompt is written on every call, so the text always matches the current curve
            // type.
            GraphView.Prompt = prompt;
        }

        #endregion Métodos Override
    }
}
