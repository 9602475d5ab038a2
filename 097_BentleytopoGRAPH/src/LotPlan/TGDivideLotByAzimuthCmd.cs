/*
 * Splits a lot interactively along a line that keeps a fixed azimuth and passes through the
 * cursor. While the cursor moves, Dynamics builds that line through TGLotDivisionUtil, asks the
 * lot to divide itself, shows the two resulting areas in the prompt and draws the line. A data
 * point repeats the division and opens a dialog where the areas can be confirmed or changed. The
 * lot then moves the line to match the chosen areas, side A stays in the existing lot element and
 * side B becomes a new lot. The lot, document, element and azimuth captured at construction are
 * shared by every event handler.
 */
using System.Collections.Generic;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;

using SysaNix;
using TortaTix.General;
using CPGraphic.Document;
using CPGraphic.GraphObject;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>
    /// Divisão de lote por Azimute.
    /// </summary>
    public class TGDivideLotByAzimuthCmd : IPrimitiveCommandEvents
    {
        #region Members
        private Application comApp = Utilities.ComApp;

        CPTGLot theTGLot;
        CPGraphDoc currentDrawingDoc;
        Element lotElement;
        ComplexStringElement cseLotBoundary;

        /// <summary>
        /// Placeholder azimuth that the constructor always replaces with the caller's value.
        /// </summary>
        CPAzimuth divisionLineAzimuth = new CPAzimuth();

        // Total area of current lot
        double totalArea = 0.0;

        #endregion

        #region Constructors

        /// <summary>
        /// The lot area is read here, before any division, so the dialog in DataPoint is given the
        /// area of the whole lot.
        /// </summary>
        public TGDivideLotByAzimuthCmd(AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPAzimuth azim, CPTGLot tgLot)
        {
            currentDrawingDoc = graphDoc;
            lotElement = element;
            divisionLineAzimuth = azim;
            cseLotBoundary = tgLot.CseTraverse;
            theTGLot = tgLot;
            totalArea = theTGLot.Lot.Area;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Iniciar comando.
        /// </summary>
        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, Bentley.Interop.MicroStationDGN.Element lotElement, CPAzimuth azim, CPTGLot tgLot)
        {
            TGDivideLotByAzimuthCmd lotDivision = new TGDivideLotByAzimuthCmd(pAddIn, currentDrawingDoc, lotElement, azim, tgLot);
            // Hands this instance to MicroStation, which then calls the IPrimitiveCommandEvents
            // methods below as the user works.
            Utilities.ComApp.CommandState.StartPrimitive(lotDivision, false);
        }

        #endregion

        #region IPrimitiveCommandEvents

        public void Start()
        {
            // Locate the desired lot
            comApp.CommandState.SetLocateCursor();
            // Dynamics must be running for Dynamics to be called on each cursor move, which gives
            // the live area preview.
            comApp.CommandState.StartDynamics();
            comApp.ShowPrompt((DivideLotStrings.MoveCursorInsideLot));
        }

        public void Accept(Element element, ref Point3d point, View iView)
        {
        }

        public void Cleanup()
        {
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
            // Rebuilt on every cursor move; when no line is produced for this position, nothing is
            // drawn and the prompt keeps its last text.
            LineElement currentDivisionLine = CalculateInteractiveDivisionLine(pPoint);
            if (currentDivisionLine != null)
            {
                List<Element> seqA = new List<Element>();
                List<Element> seqB = new List<Element>();
                // These output slots are filled by DivideLot by reference; the preview uses only
                // the two sequences.
                ulong OriginIndexA = 0;
                int OriginTopoIndexA = -1;
                ulong OriginIndexB = 0;
                int OriginTopoIndexB = -1;
                Element OriginElementA = null;
                Element OriginTopoElementA = null;
                Element OriginElementB = null;
                Element OriginTopoElementB = null;
                theTGLot.DivideLot(currentDivisionLine,
                       ref seqA,
                       ref seqB,
                       ref OriginIndexA,
                       ref OriginTopoIndexA,
                       ref OriginElementA,
                       ref OriginTopoElementA,
                       ref OriginIndexB,
                       ref OriginTopoIndexB,
                       ref OriginElementB,
                       ref OriginTopoElementB);
                // Each side's area is computed from the boundary elements DivideLot put into that
                // side's sequence.
                double areaA = TGUtilities.GetElementSequenceArea(seqA);
                double areaB = TGUtilities.GetElementSequenceArea(seqB);
                comApp.ShowPrompt(string.Format(DivideLotStrings.LotALotB, areaA, areaB));

                // The drawMode passed in by MicroStation decides whether the temporary line is
                // drawn or erased.
                currentDivisionLine.Redraw(drawMode);
            }
        }

        /// <summary>
        /// Calcular linha de divisão interativa.
        /// </summary>
        private LineElement CalculateInteractiveDivisionLine(Point3d pPoint)
        {
            // The azimuth stays fixed, so only the position of the line follows the cursor.
            return TGLotDivisionUtil.CalculateInteractiveDivisionLine(pPoint, theTGLot, divisionLineAzimuth);
        }

        public void LocateFailed()
        {
        }

        public void LocateFilter(Element element, ref Point3d Point, ref bool accepted)
        {
        }

        public void LocateReset()
        {
            // Turning dynamics off here stops the preview after a locate reset.
            comApp.CommandState.StopDynamics();
        }

        public void DataPoint(ref Point3d Point, View View)
        {
            LineElement currentDivisionLine = CalculateInteractiveDivisionLine(Point);

            // If no line can be built for the clicked point, the click is ignored and the command
            // stays active.
            if (currentDivisionLine == null)
            {
                return;
            }

            List<Element> seqA = new List<Element>();
            List<Element> seqB = new List<Element>();
            ulong OriginIndexA = 0;
            int OriginTopoIndexA = -1;
            ulong OriginIndexB = 0;
            int OriginTopoIndexB = -1;
            Element OriginElementA = null;
            Element OriginTopoElementA = null;
            Element OriginElementB = null;
            Element OriginTopoElementB = null;
            theTGLot.DivideLot(currentDivisionLine,
                   ref seqA,
                   ref seqB,
                   ref OriginIndexA,
                   ref OriginTopoIndexA,
                   ref OriginElementA,
                   ref OriginTopoElementA,
                   ref OriginIndexB,
                   ref OriginTopoIndexB,
                   ref OriginElementB,
                   ref OriginTopoElementB);

            double areaA = TGUtilities.GetElementSequenceArea(seqA);
            double areaB = TGUtilities.GetElementSequenceArea(seqB);

            // Abrir dialogo para confirmar ou ajustar os valores das novas areas do lote.
            DlgDivideAzimuth dlgDiv = new DlgDivideAzimuth(currentDrawingDoc, TGDivLotSelectionCmd.DivisionTypeId.BYAZIMUTH, divisionLineAzimuth, totalArea, areaA, areaB);
            if (dlgDiv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Redesenhar a linha de divisão, pois pode ter sido alternadas as áreas de A e B
                LineElement newDivisionLine = comApp.CreateLineElement2(null, currentDivisionLine.StartPoint, currentDivisionLine.EndPoint);

                // Both sequences are emptied so they hold only the output of the adjusted
                // division.
                seqA.Clear();
                seqB.Clear();
                // When the requested areas cannot be reached, it returns false and nothing in the
                // document is changed.
                if (theTGLot.AdjustAreasByAzimuth(divisionLineAzimuth, ref newDivisionLine, dlgDiv.AreaA, dlgDiv.AreaB,
                           ref seqA,
                           ref seqB,
                           ref OriginIndexA,
                           ref OriginTopoIndexA,
                           ref OriginElementA,
                           ref OriginTopoElementA,
                           ref OriginIndexB,
                           ref OriginTopoIndexB,
                           ref OriginElementB,
                           ref OriginTopoElementB))
                {
                    // UpdateLotDivision fills this id and CreateDividedNewLot then uses it, so the
                    // two calls must stay in this order.
                    ulong topoAreaId = 0;
                    TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, newDivisionLine.AsLineElement(), lotElement, seqA,
                                OriginIndexA, OriginTopoIndexA, OriginElementA, OriginTopoElementB, OriginTopoIndexB, ref topoAreaId);

                    TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc, theTGLot, newDivisionLine.AsLineElement(), seqB,
                                OriginIndexA, OriginTopoIndexA, OriginElementB, topoAreaId, OriginIndexB, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);


                    // Point numbers of the lot plan are reset after the geometry changes, and the
                    // document is flagged as changed.
                    currentDrawingDoc.LotPlans[theTGLot.SelectedLotPlanIdx].ResetLotPointNumbers();
                    currentDrawingDoc.Changed = true;
                }
                else
                {
                    CPUserMessage.Show(DivideLotStrings.NotPossibleToDivide, MessageType.Error);
                }

                // The command ends only after OK; when the dialog is cancelled, the command stays
                // active for another point.
                Reset();
            }
        }


        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
            // Ending the command means switching to MicroStation's default command.
            comApp.CommandState.StartDefaultCommand();
        }
        #endregion
    }
}
