/*
 * Cuts a lot into strips of equal frontage measured along a base the user picks. Each data point
 * locates an element, either a plain element or the boundary piece of a lot cell under the point,
 * and adds it highlighted to the base list. Reset ends the picking and opens a dialog for azimuth,
 * frontage, initial distance, first point number and an inverse flag. The division joins the base
 * elements into one complex string and steps along it. From each station it casts a line at the
 * azimuth, clips that line to the lot boundary and divides the lot there, keeping side A in the
 * current lot and creating side B as a new lot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;

using SysaNix;
using TortaTix.General;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>
    /// Divisão de lote por Azimute..
    /// </summary>
    public class TGDivideLotByFrontDistanceAndAzimuth : IPrimitiveCommandEvents
    {
        #region Members
        private Application comApp = Utilities.ComApp;

        CPTGLot theTGLot;
        CPGraphDoc currentDrawingDoc;
        Element lotElement;
        /// <summary>
        /// Last picked base element; Reset treats null as "nothing picked yet".
        /// </summary>
        Element LotBaseElement = null;
        ComplexStringElement cseLotBoundary;

        /// <summary>
        /// Base elements kept in pick order, which is also the order in which they are joined into
        /// one path; DataPoint rejects duplicates.
        /// </summary>
        private List<Element> baseElements = new List<Element>();

        // Total area of current lot
        double totalArea = 0.0;
        #endregion
        #region Constructors

        public TGDivideLotByFrontDistanceAndAzimuth(AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
        {
            currentDrawingDoc = graphDoc;
            lotElement = element;
            cseLotBoundary = tgLot.CseTraverse;
            theTGLot = tgLot;
            totalArea = theTGLot.Lot.Area;
            // The current model is read from the application instance; the division reads a new
            // lot's construction data from it when the base is inverted.
            currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            elements= currentModel as ITGElements;
        } 
        #endregion

        private ITGModel currentModel;
        private ITGElements elements;

        #region Methods
        /// <summary>
        /// Holds the most recently started command; each StartCommand call replaces it.
        /// </summary>
        public static TGDivideLotByFrontDistanceAndAzimuth divideCommand;
        /// <summary>
        /// Iniciar comando.
        /// </summary>
        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, Element lotElement, CPTGLot tgLot)
        {
            divideCommand = new TGDivideLotByFrontDistanceAndAzimuth(pAddIn, currentDrawingDoc, lotElement, tgLot);
            Utilities.ComApp.CommandState.StartPrimitive(divideCommand, false);
        }

        #endregion

        #region IPrimitiveCommandEvents

        public void Start()
        {
            comApp.CommandState.StartDynamics();
            comApp.ShowPrompt(DivideLotStrings.SelectBase);
            // Locate the desired lot
            comApp.CommandState.SetLocateCursor();
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
        }


        public void DataPoint(ref Point3d Point, View View)
        {
            // The lot's boundary highlight is cleared at every pick.
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);

            Element element = comApp.CommandState.LocateElement(ref Point, View, true);

            if (element == null)
            {
                return;
            }

            // A cell counts only if it is a lot; any other cell is ignored.
            if (element.IsCellElement() && TGUtilities.GetTGObjectType(currentDrawingDoc, element) != GraphType.Lot)
            {
                return;
            }

            if (element.IsComplexElement())
            {
                // Tipo Lot é complexo
                LotBaseElement = TGLotDivisionUtil.GetLotElementFromLotCell(theTGLot, element.AsComplexElement(), Point);
            }
            else
            {
                LotBaseElement = element;
            }

            // A piece is added only when it exists, has a positive chainable length and is not
            // already in the list.
            if (LotBaseElement != null && LotBaseElement.AsChainableElement().Length > 0 && baseElements.Contains(LotBaseElement) == false)
            {
                TGUtilities.AddElementToSequence(baseElements, LotBaseElement);
                LotBaseElement.IsHighlighted = true;
            }
        }

        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
            // With nothing picked, Reset only clears the highlight and returns, so the command
            // stays active.
            if (LotBaseElement == null)
            {
                TGLotDivisionUtil.HighlightBounds(theTGLot, false);
                return;
            }

            // Only the last pick is unhighlighted here; the other picks are unhighlighted after
            // the dialog returns OK.
            LotBaseElement.IsHighlighted = false;

            CPAzimuth azimuth = null;
            double frontDistance = 0.0;
            double initialDistance = 0.0;

            DlgDivideLotByFrontDistanceAndAzimuth dlgDivide = new DlgDivideLotByFrontDistanceAndAzimuth(currentDrawingDoc, theTGLot, this.baseElements);
            if (dlgDivide.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                azimuth = dlgDivide.Azimuth;
                frontDistance = dlgDivide.FrontDistance;
                initialDistance = dlgDivide.InitialDistance;
                bool divByInvert = dlgDivide.Inverse;

                foreach (Element e in baseElements)
                {
                    e.IsHighlighted = false;
                }
                // Reversing is done only when the base is a single element, so distances are then
                // measured from the opposite end.
                if (divByInvert && baseElements.Count == 1) 
                {
                    baseElements[0].AsChainableElement().Reverse();
                }

                ExecuteDivByFrontDistanceAndAzimuth(divByInvert, azimuth, frontDistance, dlgDivide.FirstPointNumber, initialDistance);
            }

            // The command ends whether the dialog returned OK or was cancelled.
            comApp.CommandState.StartDefaultCommand();
        }

        public void Cleanup()
        {
        }
        #endregion

        private void ExecuteDivByFrontDistanceAndAzimuth(bool invertBase, CPAzimuth azimuth, double frontDistance, int firstPointNumber, double startDistance = 0.0)
        {
            List<ChainableElement> chainElements = new List<ChainableElement>();

            foreach (Element e in this.baseElements)
            {
                chainElements.Add(e.AsChainableElement());
            }

            ComplexStringElement complexElem = comApp.CreateComplexStringElement1(chainElements.ToArray());
            double complexTotalLength = complexElem.Length;

            // An initial distance of zero puts the first cut one frontage from the start of the
            // base.
            if (startDistance == 0.0)
            {
                startDistance = frontDistance;
            }

            // The lot's maximum length is used as the length of the cast line, so that the line
            // can reach across the lot.
            double maxLength = theTGLot.MaxLength;

            // The boundary is built once before the loop, so every cut is intersected with the lot
            // outline as it was before the first cut.
            ComplexStringElement cseLotBoundary = TGUtilities.CreateComplexStringElement(theTGLot.Lot.BoundaryElements);

            int SecondPointNumber = firstPointNumber + 1;

            // A cut is made at each multiple of the frontage short of the full base length; for
            // example, length 50, start 12 and frontage 12 give cuts at 12, 24, 36 and 48.
            for (double distance = startDistance; distance < complexTotalLength; distance += frontDistance)
            {
                Point3d divisionPoint = complexElem.PointAtDistance(distance);
                // The second point lies maxLength away from the station in the azimuth direction,
                // giving a line long enough to cross the boundary.
                Point3d divLineLocation = divisionPoint.TGLocateFromAzimuthDistance(azimuth, maxLength);
                LineElement divLineElem = comApp.CreateLineElement2(null, divisionPoint, divLineLocation);

                Point3d[] interPoints = TGLotDivisionUtil.GetIntersectionPoints(divLineElem, cseLotBoundary);
                // Exactly two crossings are required; a line that misses the lot, or crosses a
                // concave outline four times, stops the loop and keeps the cuts already made.
                if (interPoints.Length != 2)
                {
                    break;
                }

                LineElement currentDivisionLine = comApp.CreateLineElement1(null, interPoints);

                {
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
                    // Lot plan 0 is given the point numbers for the two new division points before
                    // each cut.
                    currentDrawingDoc.LotPlans[0].FirstOrStartPointNumber = firstPointNumber;
                    currentDrawingDoc.LotPlans[0].SecondPointNumber = SecondPointNumber;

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

                    ulong topoAreaId = 0;
                    TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, currentDivisionLine.AsLineElement(), lotElement, seqA,
                                OriginIndexA, OriginTopoIndexA, OriginElementA, OriginTopoElementB, OriginTopoIndexB, ref topoAreaId);

                    CPTGLot newTGLot = TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc, theTGLot, currentDivisionLine.AsLineElement(), seqB,
                                OriginIndexA, OriginTopoIndexA, OriginElementB, topoAreaId, OriginIndexB, theTGLot.SelectedLotPlanIdx, theTGLot.SelectedBlockIdx);

                    // When the base is inverted, work continues on the new side B lot: it is
                    // rebuilt from its stored construction data, and its element becomes
                    // lotElement. Otherwise the side A lot is divided again.
                    if(invertBase) 
                    {
                        // Preciso que o lote A tenha as informações do Lote1,
                        // ele ainda não está definido como LotA por que sua ultima divisão ainda não foi feita
                        byte[] data = TGXAttribute.ReadConstructionData(currentModel, newTGLot.ElementId);
                        theTGLot = new CPTGLot();
                        theTGLot.ReadFromMemory(data);
                        lotElement = comApp.ActiveModelReference.GetElementByID((long)newTGLot.ElementId);
                    }

                    // The lot being divided next is prepared before the next station.
                    theTGLot.PrepareDivision(currentDrawingDoc);

                    // Numbers advance by two per cut; starting at 10, the first cut uses 10 and 11
                    // and the next uses 12 and 13.
                    firstPointNumber = SecondPointNumber + 1;
                    SecondPointNumber = firstPointNumber + 1;
                }
            }

            // Point numbers are reset and the document is flagged as changed once, after every cut
            // is done.
            currentDrawingDoc.LotPlans[0].ResetLotPointNumbers();
            currentDrawingDoc.Changed = true;
        }
    }
}
