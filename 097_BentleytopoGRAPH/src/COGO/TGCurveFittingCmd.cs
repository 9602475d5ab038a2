/*
 * Fits horizontal curves between two crossing lines: DataPoint walks a pick sequence held in the
 * selecting flags, restarting the primitive between picks so Start shows the next prompt. When the
 * picks are done, CallReset ends the command and ExecuteFitting runs GetLines, which cuts both
 * lines back to their intersection and stores the tangent azimuths, deflection and two far
 * vertices in fields. The fit type then selects an Execute method that takes its parameters from a
 * dialog or from a picked point, builds a three-vertex alignment, calculates its curves and hands
 * the resulting spirals, arcs and key points to the element and point creators.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.CurveFitting;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Surveying;
using CPGraphic.Document;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.COGO
{
    /// <summary>
    /// Implements the primitive command callbacks. One instance handles one run of the fitting, and
    /// the fit type given at construction stays fixed for that run. Start, DataPoint and Reset are
    /// driven by the MicroStation command state. The Execute methods run only after CallReset has
    /// returned control to the default command, so their dialogs open outside the locate loop.
    /// </summary>
    public class TGCurveFittingCmd : TGCurveCmd , IPrimitiveCommandEvents
    {
        #region constructor
        //********************************************************************
        public TGCurveFittingCmd(AddIn pAddIn, FitType opeId, CPGraphDoc currentGraphDoc)
            : base(pAddIn, currentGraphDoc)
        {
            // The add-in and drawing are stored here as well as being passed to the base, and the
            // model is then looked up by the drawing's name. The fit type decides both which pick
            // stages DataPoint runs and which Execute method ExecuteFitting calls.
            m_AddIn = pAddIn;
            CurrentGraphDoc = currentGraphDoc;

            TGApplication app = TGApplicationBase.GetInstanceAs<TGApplication>();
            CurrentModel = app.ModelManager.FindModel(CurrentGraphDoc.Name);

            fitTypeId = opeId;
        }
        #endregion

        /// <summary>
        /// The picked lines are static, so every instance shares the last picked pair. Reset and
        /// ExecuteFitting clear their highlight through these fields, and GetLines reads them
        /// rather than the trimmed copies.
        /// </summary>
        private static LineElement firstSelectedLine;
        private static LineElement secondSelectedLine;
        /// <summary>
        /// This is the instance that StartLocateLinesCommand started. DataPoint restarts this same
        /// object between picks, so its flags and click points carry over from one pick to the
        /// next.
        /// </summary>
        private static TGCurveFittingCmd selectionCommand;

        /// <summary>
        /// Fixed at construction. SpStart and SpEnd add a third pick for a topographic point; every
        /// other type goes straight to ExecuteFitting after the second line.
        /// </summary>
        private FitType fitTypeId;

        /// <summary>
        /// At most one of these three flags is true at a time: first line, second line, then the
        /// point for SpStart/SpEnd only. DataPoint moves between them, and Start reads the first
        /// two to choose the prompt.
        /// </summary>
        bool selectingFirst = true;
        bool selectingSecond;
        bool selectingPoint;

        /// <summary>
        /// This is the single crossing point of the two picked lines, found by GetLines. It is the
        /// PI vertex of every alignment built here and the origin of both far vertices.
        /// </summary>
        Point3d intersecPoint;
        /// <summary>
        /// These are the raw data points of the first and second line picks. GetLines compares the
        /// direction from each click to the intersection with the line's own direction to decide
        /// which end of each line to keep.
        /// </summary>
        Point3d clickPoint1;
        Point3d clickPoint2;

        /// <summary>
        /// These are trimmed copies built by GetLines. firstLine runs from the kept end of the
        /// first pick to the intersection, and secondLine runs from the intersection to the kept
        /// end of the second pick, so together they form the incoming and outgoing tangents.
        /// </summary>
        LineElement firstLine;
        LineElement secondLine;

        /// <summary>
        /// Holds the point picked in the third stage for SpStart/SpEnd. Its distance to the
        /// intersection sets the spiral size.
        /// </summary>
        CPTopographicPoint selectedTgPoint;

        /// <summary>
        /// Tangent data filled by GetLines. azLine1 points along the incoming tangent toward the
        /// intersection, and azLine2 points away from it along the outgoing tangent.
        /// </summary>
        CurveHSense curveSense;
        CPAzimuth azLine1;
        CPAzimuth azLine2;
        
        /// <summary>
        /// Holds the angle between the two tangent directions in radians, kept within [0, π] by
        /// GetLines. GetXY and the SpStart/SpEnd formulas use it as the total spiral angle, and
        /// ExecuteSpSp and ExecuteSp pass it to CalculateLengthValues.
        /// </summary>
        double deflectionRadian;

        /// <summary>
        /// These far vertices lie 10000 units out along each tangent from the intersection. Each
        /// Execute method uses them as the first and last vertices of its alignment.
        /// </summary>
        CPPoint3D alignmentStartPoint;
        CPPoint3D alignmentEndPoint;

        /// <summary>
        /// Entry point of the command. It builds a fresh command, publishes it in the static field
        /// so DataPoint can restart it, and starts it as a primitive. The command begins at the
        /// first-line pick because selectingFirst starts true.
        /// </summary>
        internal static void StartLocateLinesCommand(AddIn pAddIn, FitType fitType, CPGraphDoc currentGraphDoc)
        {
            selectionCommand = new TGCurveFittingCmd(pAddIn, fitType, currentGraphDoc);
            Application mApp = Utilities.ComApp;
            CommandState comState = mApp.CommandState;
            comState.StartPrimitive(selectionCommand, false);
        }

        //Event managers for command.
        #region IPrimitiveCommandEvents Members

        public void DataPoint(ref Point3d Point, View View)
        {
            // Each data point locates one element. Without a drawing the pick is refused before
            // any locate, and a click on empty space is ignored without changing the stage.
            if (CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError( COGOStrings.Please_select_one_Drawing,"");
                return;
            }
            Element locatedEle = m_App.CommandState.LocateElement(Point, View, true);
            if (locatedEle == null)
            {
                return;
            }
            //******************************************************************************
            // boolean which contains if selecting first or second selected line.
            if ((selectingFirst || selectingSecond) && locatedEle.IsLineElement())
            {
                // A line pick is highlighted at once. The highlight is cleared by Reset or at the
                // end of ExecuteFitting.
                locatedEle.IsHighlighted = true;
                if (selectingFirst)
                {
                    // The click point is kept with the line because GetLines needs to know on
                    // which side of the intersection the user picked.
                    firstSelectedLine = locatedEle.AsLineElement();
                    clickPoint1 = Point;
                    selectingFirst = false;
                    selectingSecond = true;
                    CommandState comSelFirst = m_App.CommandState;
                    // Restarting the same primitive lets Start run again and switch the prompt to
                    // the second line while keeping this object's state.
                    comSelFirst.StartPrimitive(selectionCommand, false);
                }
                else if (selectingSecond)
                {
                    secondSelectedLine = locatedEle.AsLineElement();
                    clickPoint2 = Point;
                    selectingSecond = false;

                    // Only SpStart and SpEnd need a third pick. selectingPoint is set after the
                    // restart, yet Start still shows the point prompt, because with both line
                    // flags false it falls to its last branch.
                    if (fitTypeId == FitType.SpStart ||
                        fitTypeId == FitType.SpEnd)
                    {
                        CommandState comSelFirst = m_App.CommandState;
                        comSelFirst.StartPrimitive(selectionCommand, false);
                        selectingPoint = true;
                    }
                    else
                    {
                        // CallReset ends the locate command before ExecuteFitting opens its modal
                        // dialog and adds elements, so the fitting runs outside the pick loop.
                        this.CallReset();
                        ExecuteFitting();
                    }
                }
                // Returning here keeps a line pick from falling through to the flag reset below.
                return;
            }

            //Locate point to get the selectedPoint to connect with the line.
            if ((fitTypeId == FitType.SpStart ||
                fitTypeId == FitType.SpEnd) && selectingPoint)
            {
                //Want to locate just a predefined point
                if (locatedEle.IsCPTGPoint())
                {
                    // Only a topographic point that ValidatePoint accepts finishes the command. A
                    // rejected point leaves the stage unchanged after the warning, so the user can
                    // pick again.
                    if (ValidatePoint(locatedEle.AsCPTopographicPoint()))
                    {
                        this.CallReset();
                        // selectedTgPoint is assigned after CallReset but before ExecuteFitting,
                        // which is where ExecuteSpStart and ExecuteSpEnd read it.
                        selectedTgPoint = locatedEle.AsCPTopographicPoint();
                        ExecuteFitting();
                    }
                }
                else
                {
                    // Any other element keeps the point stage and restarts the primitive to prompt
                    // again.
                    CommandState comSelFirst = m_App.CommandState;
                    comSelFirst.StartPrimitive(selectionCommand, false);
                }
                return;
            }

            // Reached when a non-line element is clicked during a line pick, and it sends the
            // command back to the first-line stage. A first line that was already picked stays in
            // the static field and keeps its highlight until Reset.
            selectingFirst = true;
            selectingSecond = false;
            selectingPoint = false;
        }

        /// <summary>
        /// Key-ins are ignored; picks arrive only through DataPoint.
        /// </summary>
        public void Keyin(string Keyin)
        {
        }

        /// <summary>
        /// Runs on a user reset and from CallReset. It clears the highlight of whichever static
        /// lines are set, returns to the default command and cursor, and clears the prompt. The
        /// selecting flags are not touched.
        /// </summary>
        public void Reset()
        {
            if (firstSelectedLine != null)
            {
                firstSelectedLine.IsHighlighted = false;
            }
            if (secondSelectedLine != null)
            {
                secondSelectedLine.IsHighlighted = false;
            }
            m_App.CommandState.StartDefaultCommand();
            m_App.CommandState.SetDefaultCursor();
            m_App.ShowPrompt(String.Empty);
        }

        /// <summary>
        /// Used once the picks are complete. StartDefaultCommand runs both here and inside Reset,
        /// and the default cursor is set inside Reset and again afterwards.
        /// </summary>
        private void CallReset()
        {
            m_App.CommandState.StartDefaultCommand();
            Reset();
            m_App.CommandState.SetDefaultCursor();
        }

        /// <summary>
        /// Runs each time the primitive starts, including each restart from DataPoint, and shows
        /// the prompt for the current stage. With both line flags false it asks for the start point
        /// for SpStart and the end point for any other type; only SpEnd reaches that branch in
        /// practice.
        /// </summary>
        public void Start()
        {
            if (CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError( COGOStrings.ErrorDrawing,"");
                return;
            }
            string promptString = "";
            if (selectingFirst)
            {
                promptString = COGOStrings.SelectFirstLine;
            }
            else if (selectingSecond)
            {
                promptString = COGOStrings.SelectSecondLine;
            }
            else
            {
                if (fitTypeId == FitType.SpStart)
                {
                    promptString = COGOStrings.SelectStartPoint;
                } 
                else
                {
                    promptString = COGOStrings.SelectEndPoint;
                }
            }

            m_App.ShowPrompt(promptString);
            // The locate cursor set here is put back to the default by Reset.
            m_App.CommandState.SetLocateCursor();
        }

        public void Cleanup()
        {
            
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
        }

        #endregion
        
        #region private methods

        /// <summary>
        /// Accepts the picked point only if it lies on the infinite line through the relevant
        /// picked line: the first line for SpStart, the second for any other type. The test value
        /// is the 2D cross product of the vectors from the point to the line's two ends, which is
        /// twice the area of the triangle they form.
        /// </summary>
        private bool ValidatePoint(CPTopographicPoint tpPoint)
        {
            string strMessage = "";

            if (fitTypeId == FitType.SpStart)
            {
                // Example for a line from (0,0) to (10,0). The point (5,0) gives (0−5)(0−0) −
                // (0−0)(10−5) = 0 and passes. The point (5,1) gives (−5)(−1) − (−1)(5) = 10 and
                // fails. A point on the extension beyond either end also gives 0 and passes.
                double terminus = (firstSelectedLine.StartPoint.X - tpPoint.Point.X) * 
                                    (firstSelectedLine.EndPoint.Y - tpPoint.Point.Y) -
                                    (firstSelectedLine.StartPoint.Y - tpPoint.Point.Y) *
                                    (firstSelectedLine.EndPoint.X - tpPoint.Point.X);

                // The tolerance applies to the area, not to a distance, so the allowed offset
                // shrinks as the line gets longer. With a 10-unit line, the point may sit only
                // about 1e-7 units off it.
                if (Math.Abs(terminus) > 0.000001)
                {
                    strMessage = COGOStrings.StartPointInvalid;
                }
            }
            else
            {
                double terminus = (secondSelectedLine.StartPoint.X - tpPoint.Point.X) *
                                    (secondSelectedLine.EndPoint.Y - tpPoint.Point.Y) -
                                    (secondSelectedLine.StartPoint.Y - tpPoint.Point.Y) *
                                    (secondSelectedLine.EndPoint.X - tpPoint.Point.X);

                if (Math.Abs(terminus) > 0.000001)
                {
                    strMessage = COGOStrings.EndPointInvalid;
                }
            }
            
            // Both branches fill the same message, so one warning call covers either failure. The
            // method then returns false without changing any state.
            if (strMessage.Length > 0)
            {
                CPUserMessage.Show(strMessage, MessageType.Warning);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Does nothing when GetLines cannot find exactly one intersection. Otherwise, exactly one
        /// branch runs for a known fit type, and an unmatched type reaches only the unhighlighting.
        /// </summary>
        private void ExecuteFitting()
        {
            if (!GetLines() )
                return;

            if (fitTypeId == FitType.SpCircSp)
                ExecuteSpCircSp();
            else if (fitTypeId == FitType.SpSp)
                ExecuteSpSp();
            else if (fitTypeId == FitType.Sp)
                ExecuteSp();
            else if (fitTypeId == FitType.SpStart)
                ExecuteSpStart();
            else if (fitTypeId == FitType.SpEnd)
                ExecuteSpEnd();
            else if (fitTypeId == FitType.CircSpCirc)
                ExecuteCircSpCirc();
            else if (fitTypeId == FitType.SpCircCircSp)
                ExecuteSpCircCircSp();
            else if (fitTypeId == FitType.SpCircSpCircSp)
                ExecuteSpCircSpCircSp();
            else if (fitTypeId == FitType.CircCirc)
                ExecuteCircCirc();

            // Runs after every branch, so both picked lines are unhighlighted even when the user
            // cancels the dialog.
            firstSelectedLine.IsHighlighted = false;
            secondSelectedLine.IsHighlighted = false;
        }

        /// <summary>
        /// Builds from the static picked lines and the click points all the tangent data that the
        /// Execute methods read from fields. It returns false, leaving those fields untouched, when
        /// the lines meet at zero points or at more than one.
        /// </summary>
        public bool GetLines()
        {
            LineElement lineA = firstSelectedLine;
            LineElement lineB = secondSelectedLine;

            Point3d[] interPoints = lineA.GetIntersectionPoints(lineB, Utilities.ComApp.Matrix3dIdentity());

            //If Curve is made with DropCurve, no intersection can be detected because elements are transparentes.
            if (interPoints.GetLength(0) == 0)
            {
                interPoints = lineA.GetIntersectionPointsOnIntersector(lineB, Utilities.ComApp.Matrix3dIdentity());
            }

            // Both zero and several intersections stop the fit; only a single crossing gives a
            // usable PI.
            if (interPoints.GetLength(0) == 0 ||
                interPoints.GetLength(0) > 1)
            {
                return false;
            }

            if (interPoints.GetLength(0) == 1)
            {
                intersecPoint = interPoints[0];

                // These are the directions of each picked line from its start to its end. They
                // serve only as a reference for the side tests below.
                CPAzimuth lineAz1 = new CPAzimuth(firstSelectedLine.EndPoint.X - firstSelectedLine.StartPoint.X,
                                           firstSelectedLine.EndPoint.Y - firstSelectedLine.StartPoint.Y);
                CPAzimuth lineAz2 = new CPAzimuth(secondSelectedLine.EndPoint.X - secondSelectedLine.StartPoint.X,
                                               secondSelectedLine.EndPoint.Y - secondSelectedLine.StartPoint.Y);

                CPLine line1 = new CPLine(firstSelectedLine.StartPoint.ToCPPoint3D(), firstSelectedLine.EndPoint.ToCPPoint3D());
                line1.PointProjection(clickPoint1.ToCPPoint3D(), false);
                CPLine line2 = new CPLine(secondSelectedLine.StartPoint.ToCPPoint3D(), secondSelectedLine.EndPoint.ToCPPoint3D());
                line2.PointProjection(clickPoint2.ToCPPoint3D(), false);

                // These are the directions from each click to the intersection. The cosine of
                // their difference from the line's own direction is positive when the two point
                // within 90 degrees of each other, which means the click lies on the start side of
                // the intersection.
                CPAzimuth az1 = new CPAzimuth(intersecPoint.X - clickPoint1.X,
                                              intersecPoint.Y - clickPoint1.Y);
                CPAzimuth az2 = new CPAzimuth(intersecPoint.X - clickPoint2.X,
                                              intersecPoint.Y - clickPoint2.Y);

                //Determino som primera linea tiene que ser del principio o del final...
                if (Math.Cos(az1.Radian - lineAz1.Radian) > 0.0)
                {
                    // Example: line (0,0)–(10,0) crossing at (10,0), with a click at (3,0). Both
                    // directions point along +X, the cosine is 1, and the kept part runs from the
                    // start (0,0) to the intersection. A crossing at (0,0) gives a cosine of −1
                    // and keeps the end (10,0) instead.
                    firstLine = m_App.CreateLineElement2(null, firstSelectedLine.StartPoint, intersecPoint);
                }
                else
                {
                    firstLine = m_App.CreateLineElement2(null, firstSelectedLine.EndPoint, intersecPoint);
                }

                if (Math.Cos(az2.Radian - lineAz2.Radian) > 0.0)
                {
                    // The second tangent is built in the opposite order, from the intersection out
                    // to the end on the click side. As a result, firstLine ends at the PI and
                    // secondLine starts there.
                    secondLine = m_App.CreateLineElement2(null, intersecPoint, secondSelectedLine.StartPoint);
                }
                else
                {
                    secondLine = m_App.CreateLineElement2(null, intersecPoint, secondSelectedLine.EndPoint);
                }

                // Finds the side of the outgoing tangent's far end relative to the incoming
                // tangent, run from its start through the PI. A Left result sets curveSense to
                // Right, and any other result sets it to Left.
                PointPosition position = CPMath.Side(firstLine.StartPoint.X,
                                                     firstLine.StartPoint.Y,
                                                     intersecPoint.X,
                                                     intersecPoint.Y,
                                                     secondLine.EndPoint.X,
                                                     secondLine.EndPoint.Y);

                curveSense = (position == PointPosition.Left) ? CurveHSense.Right : CurveHSense.Left;

                // azLine1 follows travel toward the PI along the incoming tangent, and azLine2
                // follows travel away from it along the outgoing one. Their difference is
                // therefore the change of direction at the PI.
                azLine1 = new CPAzimuth(intersecPoint.X - firstLine.StartPoint.X,
                                           intersecPoint.Y - firstLine.StartPoint.Y);

                azLine2 = new CPAzimuth(secondLine.EndPoint.X - intersecPoint.X,
                                        secondLine.EndPoint.Y - intersecPoint.Y);

                // The raw difference can exceed π when the azimuths straddle the zero direction,
                // and folding it keeps the smaller angle. Example: 350° and 10° differ by 340°,
                // and 2π minus that gives 20°.
                deflectionRadian = Math.Abs(azLine2.Radian - azLine1.Radian);
                if (deflectionRadian > Math.PI)
                {
                    deflectionRadian = 2 * Math.PI - deflectionRadian;
                }

                // Subtracting π reverses the incoming direction. The start vertex therefore lies
                // 10000 units behind the PI on the incoming tangent, and the end vertex lies 10000
                // units ahead on the outgoing one.
                alignmentStartPoint = new CPPoint3D(intersecPoint.ToCPPoint3D(), azLine1 - Math.PI, 10000);
                alignmentEndPoint = new CPPoint3D(intersecPoint.ToCPPoint3D(), azLine2, 10000);

                return true;
                
            }

            return false;
        }

        /// <summary>
        /// Spiral–arc–spiral fit. The dialog supplies both spiral lengths and parameters and the
        /// radius, and the transition vertex checks them with CalculateLengthValues. Only then is
        /// the alignment built and solved. Cancelling the dialog does nothing.
        /// </summary>
        private void ExecuteSpCircSp()
        {
            DlgCurveFittingSpCircSp dlg = new DlgCurveFittingSpCircSp();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                // All three vertices are built against hAlignment but are added to its list only
                // once the length values check out. They are added in the order start, PI, end.
                CPPhiTransition phiTrans = new CPPhiTransition(PihType.ECE, intersecPoint.ToCPPoint3D(), hAlignment);
                phiTrans.L = dlg.L1;
                phiTrans.A = dlg.A1;
                phiTrans.L2 = dlg.L2;
                phiTrans.A2 = dlg.A2;
                phiTrans.R = dlg.Radius;

                string retStr = "";
                if (phiTrans.CalculateLengthValues(ref retStr))
                {
                    hAlignment.Phis.Add(phi1);
                    hAlignment.Phis.Add(phiTrans);
                    hAlignment.Phis.Add(phi2);
                    //Calculo las curvas correspondientes al alineamiento creado.
                    retStr = "";
                    // retStr is cleared first so that any text left by CalculateLengthValues is
                    // not read as a curve error. Afterwards, an empty string is the only sign of
                    // success used here.
                    hAlignment.Phis.CalculateCurves(0, ref retStr);

                    //Si hay curvas creo los elementos correspondientes y los dibujo
                    if (retStr.Length == 0)
                    {
                        CPCurveHSpiral spiralCurveIn = null;
                        CPCurveHCircular arcCurveIn = null;
                        CPCurveHSpiral spiralCurveOut = null;

                        // Each matching type overwrites its variable, so when more than one curve
                        // of a type comes back, the last one is used.
                        foreach (CPCurveH curve in hAlignment.Curves)
                        {
                            if (curve.CurveType == CurveHType.IncomingSpiral)
                            {
                                spiralCurveIn = (CPCurveHSpiral)curve;
                            }

                            if (curve.CurveType == CurveHType.Circular)
                            {
                                arcCurveIn = (CPCurveHCircular)curve;
                            }

                            if (curve.CurveType == CurveHType.OutgoingSpiral)
                            {
                                spiralCurveOut = (CPCurveHSpiral)curve;
                            }
                        }

                        // Elements are created in alignment order: entry spiral, arc, exit spiral.
                        CreateSpiralElement(spiralCurveIn.Clothoid);
                        CreateArcElement(arcCurveIn.Arc);
                        CreateSpiralElement(spiralCurveOut.Clothoid);

                        CPTopographicPoint tgPoint;
                        // The four key points are the entry spiral's start, the arc's start, the
                        // exit spiral's start and the exit spiral's end. They are named with the
                        // TS, SC, CS and ST strings.
                        tgPoint = new CPTopographicPoint(COGOStrings.StrIdTS, "", spiralCurveIn.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", arcCurveIn.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", spiralCurveOut.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdST, "", spiralCurveOut.EndPoint);
                        CreateTopogPoint(tgPoint);
                    }
                }
                // Shows the failure from either CalculateLengthValues or CalculateCurves. After a
                // success, retStr is empty and nothing is shown.
                ShowMessage(retStr);

            }

        }

        /// <summary>
        /// When a message contains both a '-' and a '#', only the text between the first and second
        /// '-' is kept, trimmed; for "a#1 - b" it returns "b". Messages without both characters,
        /// including the empty string, come back unchanged.
        /// </summary>
        private string ClearMessage(string messageString)
        {
            if (messageString.Contains('-') &&
                messageString.Contains('#'))
            {
                string[] lines = messageString.Split('-');
                return lines[1].Trim();
            }
            return messageString;
        }

        /// <summary>
        /// Empty text means success for every Execute method, so nothing is shown for it.
        /// </summary>
        private void ShowMessage(string messageString)
        {
            if (messageString.Length > 0)
            {
                CPUserMessage.Show(messageString, MessageType.Warning);
            }
        }

        /// <summary>
        /// Spiral–spiral fit with no arc. The dialog gives the two spiral parameters and a minimum
        /// radius, and CalculateLengthValues works them against the deflection before the alignment
        /// is built.
        /// </summary>
        private void ExecuteSpSp()
        {
            DlgCurveFittingSpSp dlg = new DlgCurveFittingSpSp();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                CPPhiVertexSpiral phiSpiral = new CPPhiVertexSpiral(intersecPoint.ToCPPoint3D(), hAlignment, "");
                phiSpiral.L = double.PositiveInfinity;
                phiSpiral.L2 = double.PositiveInfinity;
                phiSpiral.MinimumR = dlg.MinimumRadius;

                string retStr = "";
                
                if (phiSpiral.CalculateLengthValues(deflectionRadian, dlg.A1, dlg.A2, ref retStr))
                {

                    hAlignment.Phis.Add(phi1);
                    hAlignment.Phis.Add(phiSpiral);
                    hAlignment.Phis.Add(phi2);

                    // Cleared for the same reason as in ExecuteSpCircSp, so only a message from
                    // the curve calculation counts as failure.
                    retStr = "";
                    hAlignment.Phis.CalculateCurves(0, ref retStr);
                    if (retStr.Length == 0)
                    {
                        CPCurveHSpiral spiralCurveIn = null;
                        CPCurveHSpiral spiralCurveOut = null;

                        foreach (CPCurveH curve in hAlignment.Curves)
                        {
                            if (curve.CurveType == CurveHType.IncomingSpiral)
                            {
                                spiralCurveIn = (CPCurveHSpiral)curve;
                            }

                            if (curve.CurveType == CurveHType.OutgoingSpiral)
                            {
                                spiralCurveOut = (CPCurveHSpiral)curve;
                            }
                        }

                        CreateSpiralElement(spiralCurveIn.Clothoid);
                        CreateSpiralElement(spiralCurveOut.Clothoid);

                        CPTopographicPoint tgPoint;

                        // Creates three points: the start of the entry spiral, the shared point
                        // where the entry spiral ends, and the end of the exit spiral.
                        tgPoint = new CPTopographicPoint(COGOStrings.StrIdTS, "", spiralCurveIn.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSS, "", spiralCurveIn.EndPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdST, "", spiralCurveOut.EndPoint);
                        CreateTopogPoint(tgPoint);

                    }
                }
                
                ShowMessage(retStr);

            }
        }

        /// <summary>
        /// Single-spiral fit. A, the radius and the length come from the dialog and are checked
        /// with CalculateLengthValues against the deflection.
        /// </summary>
        private void ExecuteSp()
        {
            DlgCurveFittingSp dlg = new DlgCurveFittingSp();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                CPPhiSpiral phiSpiral = new CPPhiSpiral(PihType.IncomingSpiral, intersecPoint.ToCPPoint3D(), hAlignment, "");
                phiSpiral.A = dlg.A;
                phiSpiral.R = dlg.Radius;
                phiSpiral.L = dlg.L;
                string retStr = "";
                if (phiSpiral.CalculateLengthValues(deflectionRadian, ref retStr))
                {

                    hAlignment.Phis.Add(phi1);
                    hAlignment.Phis.Add(phiSpiral);
                    hAlignment.Phis.Add(phi2);

                    retStr = "";
                    hAlignment.Phis.CalculateCurves(0, ref retStr);
                    if (retStr.Length == 0)
                    {
                        CPCurveHSpiral spiralCurveIn = null;

                        // Any of the three spiral types is accepted, and the last one found is
                        // used.
                        foreach (CPCurveH curve in hAlignment.Curves)
                        {
                            if ((curve.CurveType == CurveHType.IncomingSpiral || curve.CurveType == CurveHType.MiddleSpiral || curve.CurveType == CurveHType.OutgoingSpiral))
                            {
                                spiralCurveIn = (CPCurveHSpiral)curve;
                            }
                        }

                        CreateSpiralElement(spiralCurveIn.Clothoid);

                        CPTopographicPoint tgPoint;

                        // The spiral's start and end are stored as TS and SS points.
                        tgPoint = new CPTopographicPoint(COGOStrings.StrIdTS, "", spiralCurveIn.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSS, "", spiralCurveIn.EndPoint);
                        CreateTopogPoint(tgPoint);

                    }
                }

                ShowMessage(retStr);

            }
        }

        /// <summary>
        /// Fits a single incoming spiral whose start is fixed by the point picked on the first
        /// line, so no dialog is used, and the spiral turns through the whole deflection. L is the
        /// plan distance from the PI back to that point.
        /// </summary>
        private void ExecuteSpStart()
        {
            double L = CPMath.Hypot(intersecPoint.X - selectedTgPoint.Point.X,
                                    intersecPoint.Y - selectedTgPoint.Point.Y);
            double x = 0, y = 0;
            // GetXY gives the spiral end coordinates per unit length, for a spiral angle equal to
            // the deflection: x runs along the entry tangent and y across it.
            GetXY(ref x, ref y);
            // With spiral length Ls, the end lies at (Ls·x, Ls·y). Meeting the outgoing tangent
            // puts the start at L = Ls(x − y·cotθ) from the PI and the end at Ls·y/sinθ from it,
            // which is the value tangent holds. Example: θ = 0.2 and L = 100 give x ≈ 0.99601, y ≈
            // 0.06648, Ls ≈ 149.7 and tangent ≈ 50.1.
            double tangent = L * y / (x * Math.Sin(deflectionRadian) -
                                   y * Math.Sin(deflectionRadian) * (1 / Math.Tan(deflectionRadian)));
            double lenCurve = tangent * Math.Sin(deflectionRadian) / y;

            // Multiplying back by sinθ/y recovers Ls. The radius then follows from θ = Ls/(2R),
            // and A from A² = R·Ls. With the numbers above, R ≈ 149.7/0.4 ≈ 374.2 and A ≈ 236.7.
            double r = lenCurve / (2 * deflectionRadian);
            double A = Math.Sqrt(lenCurve * r);

            // There is no CalculateLengthValues step here. The computed A, R and L go straight
            // onto the vertex, and CalculateCurves alone reports any problem.
            CPHAlignment hAlignment = new CPHAlignment();
            CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
            CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
            CPPhiSpiral phiSpiral = new CPPhiSpiral(PihType.IncomingSpiral, intersecPoint.ToCPPoint3D(), hAlignment, "");
            phiSpiral.A = A;
            phiSpiral.R = r;
            phiSpiral.L = lenCurve;

            string retStr = "";
            hAlignment.Phis.Add(phi1);
            hAlignment.Phis.Add(phiSpiral);
            hAlignment.Phis.Add(phi2);

            hAlignment.Phis.CalculateCurves(0, ref retStr);
            if (retStr.Length == 0)
            {
                CPCurveHSpiral spiralCurveIn = null;

                foreach (CPCurveH curve in hAlignment.Curves)
                {
                    if ((curve.CurveType == CurveHType.IncomingSpiral || curve.CurveType == CurveHType.MiddleSpiral || curve.CurveType == CurveHType.OutgoingSpiral))
                    {
                        spiralCurveIn = (CPCurveHSpiral)curve;
                    }
                }

                CreateSpiralElement(spiralCurveIn.Clothoid);

                CPTopographicPoint tgPoint;

                // Stored as TS at the spiral's start and SC at its end.
                tgPoint = new CPTopographicPoint(COGOStrings.StrIdTS, "", spiralCurveIn.StartPoint);
                CreateTopogPoint(tgPoint);

                tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", spiralCurveIn.EndPoint);
                CreateTopogPoint(tgPoint);
            }

            ShowMessage(retStr);
        }

        /// <summary>
        /// Mirror of ExecuteSpStart for an outgoing spiral that ends at a point picked on the
        /// second line. L is again the plan distance from the PI to the picked point.
        /// </summary>
        private void ExecuteSpEnd()
        {
            double L = CPMath.Hypot(intersecPoint.X - selectedTgPoint.Point.X,
                                    intersecPoint.Y - selectedTgPoint.Point.Y);
            double x = 0, y = 0;
            GetXY(ref x, ref y);
            double tangent = L * (x * Math.Sin(deflectionRadian) - 
                                  y * Math.Sin(deflectionRadian) / Math.Tan(deflectionRadian)) / y;

            CPHAlignment hAlignment = new CPHAlignment();
            CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
            CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
            CPPhiSpiral phiSpiral = new CPPhiSpiral(PihType.OutgoingSpiral, intersecPoint.ToCPPoint3D(), hAlignment, "");
            // The length uses L·sinθ/y, the same formula ExecuteSpStart applies to its tangent
            // value, so here the distance to the picked point plays that role. R and A then follow
            // from θ = L/(2R) and A² = R·L. Example: θ = 0.2 and a distance of 50.1 give a length
            // ≈ 149.7, R ≈ 374.2 and A ≈ 236.7.
            phiSpiral.L = L * Math.Sin(deflectionRadian) / y;
            phiSpiral.R = phiSpiral.L / (2 * deflectionRadian);
            phiSpiral.A = Math.Sqrt(phiSpiral.L * phiSpiral.R);
            
            string retStr = "";
            hAlignment.Phis.Add(phi1);
            hAlignment.Phis.Add(phiSpiral);
            hAlignment.Phis.Add(phi2);
            
            hAlignment.Phis.CalculateCurves(0, ref retStr);
            if (retStr.Length == 0)
            {
                CPCurveHSpiral spiralCurveOut = null;

                foreach (CPCurveH curve in hAlignment.Curves)
                {
                    if ((curve.CurveType == CurveHType.IncomingSpiral || curve.CurveType == CurveHType.MiddleSpiral || curve.CurveType == CurveHType.OutgoingSpiral))
                    {
                        spiralCurveOut = (CPCurveHSpiral)curve;
                    }
                }

                CreateSpiralElement(spiralCurveOut.Clothoid);

                CPTopographicPoint tgPoint;

                // Stored as CS at the spiral's start and ST at its end.
                tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", spiralCurveOut.StartPoint);
                CreateTopogPoint(tgPoint);

                tgPoint = new CPTopographicPoint(COGOStrings.strIdST, "", spiralCurveOut.EndPoint);
                CreateTopogPoint(tgPoint);

            }

            ShowMessage(retStr);
        }

        /// <summary>
        /// Arc–spiral–arc fit on a compound rounded vertex. Both spiral lengths are zeroed, and the
        /// inner spiral parameter, two radii and two central angles come from the dialog. There is
        /// no CalculateLengthValues check, so CalculateCurves alone decides success.
        /// </summary>
        private void ExecuteCircSpCirc()
        {
            DlgCurveFittingCircSpCirc dlg = new DlgCurveFittingCircSpCirc();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                CPPhiRoundedSpiral phiRoundSpiral = new CPPhiRoundedSpiral(PihType.CompoundRounded, intersecPoint.ToCPPoint3D(), hAlignment, "");
                phiRoundSpiral.Length = 0;
                phiRoundSpiral.Length2 = 0;
                phiRoundSpiral.Ai = dlg.A;
                phiRoundSpiral.Radius = dlg.Radius1;
                phiRoundSpiral.Radius2 = dlg.Radius2;
                phiRoundSpiral.CentralAngle = dlg.CentralAng1;
                phiRoundSpiral.CentralAngle2 = dlg.CentralAng2;

                string retStr = "";
                
                hAlignment.Phis.Add(phi1);
                hAlignment.Phis.Add(phiRoundSpiral);
                hAlignment.Phis.Add(phi2);
                retStr = "";
                hAlignment.Phis.CalculateCurves(0, ref retStr);

                if (retStr.Length == 0)
                {
                    CPCurveHCircular arcCurveInA = null;
                    CPCurveHSpiral spiralCurveCent = null;
                    CPCurveHCircular arcCurveInB = null;
                    bool isInA = false;

                    foreach (CPCurveH curve in hAlignment.Curves)
                    {

                        // Only an incoming or middle spiral with a positive L1 is taken. The first
                        // circular curve becomes arc A, and the loop stops at the second one, so
                        // curves after it are never examined.
                        if ((curve.CurveType == CurveHType.IncomingSpiral || curve.CurveType == CurveHType.MiddleSpiral) && ((CPCurveHSpiral)curve).L1 > 0)
                        {
                            spiralCurveCent = (CPCurveHSpiral)curve;
                        }

                        if (curve.CurveType == CurveHType.Circular)
                        {
                            if (!isInA)
                            {
                                arcCurveInA = (CPCurveHCircular)curve;
                                isInA = true;
                            }
                            else 
                            {
                                arcCurveInB = (CPCurveHCircular)curve;
                                break;
                            }
                        }
                    }

                    CreateArcElement(arcCurveInA.Arc);
                    CreateSpiralElement(spiralCurveCent.Clothoid);
                    CreateArcElement(arcCurveInB.Arc);

                    CPTopographicPoint tgPoint;

                    //This is the first point
                    tgPoint = new CPTopographicPoint(COGOStrings.strIdPC, "", arcCurveInA.StartPoint);
                    CreateTopogPoint(tgPoint);

                    // The inner spiral's direction decides the labels: for an outgoing clothoid
                    // its start is CS and its end SC, and otherwise the reverse.
                    if (spiralCurveCent.ClothoidType == ClothoidType.Outgoing)
                    {
                        tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", spiralCurveCent.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", spiralCurveCent.EndPoint);
                        CreateTopogPoint(tgPoint);
                    }
                    else
                    {
                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", spiralCurveCent.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", spiralCurveCent.EndPoint);
                        CreateTopogPoint(tgPoint);
                    }

                    tgPoint = new CPTopographicPoint(COGOStrings.strIdPT, "", arcCurveInB.EndPoint);
                    CreateTopogPoint(tgPoint);
                }
                {
                    // These braces only scope realMessage. The block also runs after a success,
                    // where the empty text shows nothing; otherwise ClearMessage shortens the
                    // message before it is shown.
                    string realMessage = ClearMessage(retStr);
                    ShowMessage(realMessage);
                }

            }
        }

        /// <summary>
        /// Spiral–arc–arc–spiral fit on an ECCE rounded vertex. Both spirals, both radii and both
        /// central angles come from the dialog, and CalculateLengthValues must accept them before
        /// the alignment is built.
        /// </summary>
        private void ExecuteSpCircCircSp()
        {
            DlgCurveFittingSpCircCircSp dlg = new DlgCurveFittingSpCircCircSp();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                CPPhiRoundedSpiral phiRoundSpiral = new CPPhiRoundedSpiral(PihType.ECCE, intersecPoint.ToCPPoint3D(), hAlignment, "");
                phiRoundSpiral.A = dlg.A1;
                phiRoundSpiral.A2 = dlg.A2;
                phiRoundSpiral.Length = dlg.L1;
                phiRoundSpiral.Length2 = dlg.L2;
                phiRoundSpiral.Radius = dlg.R1;
                phiRoundSpiral.Radius2 = dlg.R2;
                phiRoundSpiral.CentralAngle = dlg.CA1;
                phiRoundSpiral.CentralAngle2 = dlg.CA2;

                string retStr = "";
                if (phiRoundSpiral.CalculateLengthValues(ref retStr))
                {
                    hAlignment.Phis.Add(phi1);
                    hAlignment.Phis.Add(phiRoundSpiral);
                    hAlignment.Phis.Add(phi2);
                    retStr = "";
                    hAlignment.Phis.CalculateCurves(0, ref retStr);

                    if (retStr.Length == 0)
                    {
                        CPCurveHSpiral spiralCurveInA = null;
                        CPCurveHCircular arcCurveInA = null;
                        CPCurveHCircular arcCurveInB = null;
                        CPCurveHSpiral spiralCurveOutB = null;
                        bool isInA = false;

                        foreach (CPCurveH curve in hAlignment.Curves)
                        {
                            //First
                            if (curve.CurveType == CurveHType.IncomingSpiral)
                            {
                                spiralCurveInA = (CPCurveHSpiral)curve;
                            }

                            //This is the first Arc
                            if (curve.CurveType == CurveHType.Circular)
                            {
                                // The first circular curve becomes arc A, and every later one
                                // overwrites arc B, so with more than two arcs the last one is
                                // used.
                                if (!isInA)
                                {
                                    arcCurveInA = (CPCurveHCircular)curve;
                                    isInA = true;
                                }
                                else
                                {
                                    arcCurveInB = (CPCurveHCircular)curve;                                   
                                }
                            }

                            //This is the second spiral
                            if (curve.CurveType == CurveHType.OutgoingSpiral)
                            {
                                spiralCurveOutB = (CPCurveHSpiral)curve;
                            }
                        }

                        CreateSpiralElement(spiralCurveInA.Clothoid);
                        CreateArcElement(arcCurveInA.Arc);
                        CreateArcElement(arcCurveInB.Arc);
                        CreateSpiralElement(spiralCurveOutB.Clothoid);

                        CPTopographicPoint tgPoint;

                        //This is the first point
                        tgPoint = new CPTopographicPoint(COGOStrings.StrIdTS, "", spiralCurveInA.StartPoint);
                        CreateTopogPoint(tgPoint);

                        // SC marks the first arc's start and PCC the point where the two arcs
                        // meet; CS then marks the second arc's end and ST the exit spiral's end.
                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", arcCurveInA.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdPCC, "", arcCurveInA.EndPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", arcCurveInB.EndPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdST, "", spiralCurveOutB.EndPoint);
                        CreateTopogPoint(tgPoint);
                    }
                }

                // The message is shown as returned, without ClearMessage, unlike
                // ExecuteCircSpCirc.
                ShowMessage(retStr);
            }

        }

        /// <summary>
        /// Five-piece spiral–arc–spiral–arc–spiral fit on a compound rounded vertex. Outer and
        /// inner spiral parameters, two lengths, two radii and two central angles come from the
        /// dialog, and CalculateLengthValues checks them first.
        /// </summary>
        private void ExecuteSpCircSpCircSp()
        {
            DlgCurveFittingSpCircSpCircSp dlg = new DlgCurveFittingSpCircSpCircSp();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                CPPhiRoundedSpiral phiRoundSpiral = new CPPhiRoundedSpiral(PihType.CompoundRounded, intersecPoint.ToCPPoint3D(), hAlignment, "");
                phiRoundSpiral.Length = dlg.L1;
                phiRoundSpiral.Length2 = dlg.L2;
                phiRoundSpiral.A = dlg.A1;
                phiRoundSpiral.Ai = dlg.Ai;
                phiRoundSpiral.A2 = dlg.A2;
                phiRoundSpiral.Radius = dlg.R1;
                phiRoundSpiral.Radius2 = dlg.R2;
                phiRoundSpiral.CentralAngle = dlg.CA1;
                phiRoundSpiral.CentralAngle2 = dlg.CA2;

                string retStr = "";

                if (phiRoundSpiral.CalculateLengthValues(ref retStr))
                {
                    hAlignment.Phis.Add(phi1);
                    hAlignment.Phis.Add(phiRoundSpiral);
                    hAlignment.Phis.Add(phi2);
                    retStr = "";
                    hAlignment.Phis.CalculateCurves(0, ref retStr);

                    if (retStr.Length == 0)
                    {
                        CPCurveHSpiral spiralCurveInA = null;
                        CPCurveHCircular arcCurveInA = null;
                        CPCurveHSpiral spiralCurveCenterA = null;
                        CPCurveHCircular arcCurveInB = null;
                        CPCurveHSpiral spiralCurveCenterB = null;
                        bool isInA = false;

                        foreach (CPCurveH curve in hAlignment.Curves)
                        {
                            //First
                            if (curve.CurveType == CurveHType.IncomingSpiral)
                            {
                                spiralCurveInA = (CPCurveHSpiral)curve;
                            }

                            // The middle spiral must have a positive L1, while the incoming and
                            // outgoing spirals are taken by type alone.
                            if (curve.CurveType == CurveHType.MiddleSpiral &&
                                ((CPCurveHSpiral)curve).L1 > 0)
                            {
                                spiralCurveCenterA = (CPCurveHSpiral)curve;
                            }

                            //This is the first Arc
                            if (curve.CurveType == CurveHType.Circular)
                            {
                                if (!isInA)
                                {
                                    arcCurveInA = (CPCurveHCircular)curve;
                                    isInA = true;
                                }
                                else
                                {
                                    arcCurveInB = (CPCurveHCircular)curve;
                                }
                            }

                            // spiralCurveCenterB receives the outgoing spiral, which ends the
                            // alignment and provides the ST point.
                            if (curve.CurveType == CurveHType.OutgoingSpiral)
                            {
                                spiralCurveCenterB = (CPCurveHSpiral)curve;
                            }
                        }

                        CreateSpiralElement(spiralCurveInA.Clothoid);
                        CreateArcElement(arcCurveInA.Arc);
                        CreateSpiralElement(spiralCurveCenterA.Clothoid);
                        CreateArcElement(arcCurveInB.Arc);
                        CreateSpiralElement(spiralCurveCenterB.Clothoid);

                        CPTopographicPoint tgPoint;

                        //This is the first point
                        tgPoint = new CPTopographicPoint(COGOStrings.StrIdTS, "", spiralCurveInA.StartPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", arcCurveInA.StartPoint);
                        CreateTopogPoint(tgPoint);

                        // The middle spiral's labels follow its clothoid direction, exactly as in
                        // ExecuteCircSpCirc.
                        if (spiralCurveCenterA.ClothoidType == ClothoidType.Outgoing)
                        {
                            tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", spiralCurveCenterA.StartPoint);
                            CreateTopogPoint(tgPoint);

                            tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", spiralCurveCenterA.EndPoint);
                            CreateTopogPoint(tgPoint);
                        }
                        else
                        {
                            tgPoint = new CPTopographicPoint(COGOStrings.strIdSC, "", spiralCurveCenterA.StartPoint);
                            CreateTopogPoint(tgPoint);

                            tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", spiralCurveCenterA.EndPoint);
                            CreateTopogPoint(tgPoint);
                        }

                        // CS marks the end of the second arc, and ST marks the end of the final
                        // spiral.
                        tgPoint = new CPTopographicPoint(COGOStrings.strIdCS, "", arcCurveInB.EndPoint);
                        CreateTopogPoint(tgPoint);

                        tgPoint = new CPTopographicPoint(COGOStrings.strIdST, "", spiralCurveCenterB.EndPoint);
                        CreateTopogPoint(tgPoint);

                    }
                }

                {
                    // These braces only scope realMessage. ClearMessage shortens a message to the
                    // part between its first two '-' when it also contains '#', and empty text
                    // shows nothing.
                    string realMessage = ClearMessage(retStr);
                    ShowMessage(realMessage);
                }

            }
        }

        /// <summary>
        /// Two-arc compound circular fit from two radii, two tangents and two central angles in the
        /// dialog. It is solved by CalculateCurves without a separate length check.
        /// </summary>
        private void ExecuteCircCirc()
        {
            DlgCurveFittingCircCirc dlg = new DlgCurveFittingCircCirc();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CPHAlignment hAlignment = new CPHAlignment();
                CPPhiPoint phi1 = new CPPhiPoint(alignmentStartPoint, hAlignment);
                CPPhiPoint phi2 = new CPPhiPoint(alignmentEndPoint, hAlignment);
                CPPhiCompoundCircular phiRoundSpiral = new CPPhiCompoundCircular(intersecPoint.ToCPPoint3D(), hAlignment);
                phiRoundSpiral.Radius = dlg.R1;
                phiRoundSpiral.Radius2 = dlg.R2;
                phiRoundSpiral.Tangent = dlg.T1;
                phiRoundSpiral.Tangent2 = dlg.T2;
                phiRoundSpiral.CentralAngle = dlg.CA1;
                phiRoundSpiral.CentralAngle2 = dlg.CA2;

                string retStr = "";

                hAlignment.Phis.Add(phi1);
                hAlignment.Phis.Add(phiRoundSpiral);
                hAlignment.Phis.Add(phi2);
                hAlignment.Phis.CalculateCurves(0, ref retStr);

                if (retStr.Length == 0)
                {
                    CPCurveHCircular arcCurveInA = null;
                    CPCurveHCircular arcCurveInB = null;
                    bool isInA = false;

                    // The first circular curve becomes arc A, and any later one becomes arc B.
                    foreach (CPCurveH curve in hAlignment.Curves)
                    {
                        //This is the first Arc
                        if (curve.CurveType == CurveHType.Circular)
                        {
                            if (!isInA)
                            {
                                arcCurveInA = (CPCurveHCircular)curve;
                                isInA = true;
                            }
                            else
                            {
                                arcCurveInB = (CPCurveHCircular)curve;
                            }
                        }
                    }

                    CreateArcElement(arcCurveInA.Arc);
                    CreateArcElement(arcCurveInB.Arc);

                    CPTopographicPoint tgPoint;

                    //This is the first point
                    tgPoint = new CPTopographicPoint(COGOStrings.strIdPC, "", arcCurveInA.StartPoint);
                    // Creates PC at the first arc's start, PCC where the arcs meet, and PT at the
                    // second arc's end.
                    CreateTopogPoint(tgPoint);

                    tgPoint = new CPTopographicPoint(COGOStrings.strIdPCC, "", arcCurveInA.EndPoint);
                    CreateTopogPoint(tgPoint);

                    tgPoint = new CPTopographicPoint(COGOStrings.strIdPT, "", arcCurveInB.EndPoint);
                    CreateTopogPoint(tgPoint);
                }

                {
                    // Any message is trimmed by ClearMessage before display, and an empty one
                    // shows nothing.
                    string realMessage = ClearMessage(retStr);
                    ShowMessage(realMessage);
                }
            }
        }

        /// <summary>
        /// Returns through x and y the clothoid end coordinates divided by the spiral length, for a
        /// spiral whose total angle is the deflection; x is measured along the start tangent and y
        /// across it. These are the power series x = 1 − θ²/10 + θ⁴/216 − … and y = θ/3 − θ³/42 +
        /// …, with y written with θ/3 factored out.
        /// </summary>
        private void GetXY(ref double x, ref double y)
        {
            double deflexion = deflectionRadian;

            // The final two terms are each written as a product of two fractions, giving powers 16
            // and 18. Example θ = 0.2: x ≈ 1 − 0.004 + 0.0000074 ≈ 0.99601.
            x = 1 -
                (Math.Pow(deflexion, 2) / 10) +
                (Math.Pow(deflexion, 4) / 216) -
                (Math.Pow(deflexion, 6) / 9360) +
                (Math.Pow(deflexion, 8) / 685440) -
                (Math.Pow(deflexion, 10) / 76204800) +
                (Math.Pow(deflexion, 12) / 11975040000) -
                (Math.Pow(deflexion, 14) / 2528170444800) + 
                ((Math.Pow(deflexion, 8)  / 17297280 ) * (Math.Pow(deflexion, 8) / 39916800)) -
                ((Math.Pow(deflexion, 9) / 494544960) * (Math.Pow(deflexion, 9) / 479001600));

            // Example θ = 0.2: y = 0.2/3 × (1 − 0.04/14 + 0.0016/440) ≈ 0.066667 × 0.997146 ≈
            // 0.06648. The product inside the bracket gives power 14. The last two products, of
            // powers 16 and 18, sit outside the θ/3 factor.
            y = (deflexion / 3) *
                (1 -
                (Math.Pow(deflexion, 2) / 14) +
                (Math.Pow(deflexion, 4) / 440) -
                (Math.Pow(deflexion, 6) / 25200) +
                (Math.Pow(deflexion, 8) / 2298240) -
                (Math.Pow(deflexion, 10) / 306028800) +
                (Math.Pow(deflexion, 12) / 56043187200) -
                ((Math.Pow(deflexion, 7) / 465) * (Math.Pow(deflexion, 7) / 29059430400))) +
                ((Math.Pow(deflexion, 8) / 311875200) * (Math.Pow(deflexion, 8) / 13305600)) -
                ((Math.Pow(deflexion, 9) / 761866560) * (Math.Pow(deflexion, 9) / 2075673600));

        }

        #endregion
    }
}
