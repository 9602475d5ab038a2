using System;
using System.Collections.Generic;
using System.Linq;
using SysaNix;
using CPControls;
using TortaTix.General;
using CPGraphic.Document;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>
	/// Divide o lote selecionado a partir da distância frontal e perpendicular a um segmento de reta
	/// </summary> 
    public class TGDivideLotByFrontDistanceAndPerpCmd : IPrimitiveCommandEvents
    {
//--PRIVATE ELEMENTS--
        private Application comApp = Utilities.ComApp;
        private CPTGLot theTGLot;
        private CPGraphDoc currentDrawingDoc;
        private Element lotElement;
        private ComplexStringElement cseLotBoundary;
        private List<Element> baseElements = new List<Element>();
        private double totalArea;
        private ITGModel currentModel;
        private ITGElements elements;
        private DivByFrontDistPerpPhase actualPhase;
        private Element sideElement;
        
        public enum DivByFrontDistPerpPhase
        {
            None, SelectingBase, SelectingSide
        }

        public static TGDivideLotByFrontDistanceAndPerpCmd divideCommand;

        /// <summary>
        /// Inicia o comando
        /// </summary> 
        public TGDivideLotByFrontDistanceAndPerpCmd(AddIn pAddIn, CPGraphDoc graphDoc,
                                                    Element element, CPTGLot tgLot)
        {
            currentDrawingDoc = graphDoc;
            lotElement = element;
            cseLotBoundary = tgLot.CseTraverse;
            theTGLot = tgLot;
            totalArea = theTGLot.Lot.Area;

            currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            elements = currentModel as ITGElements;

            actualPhase = DivByFrontDistPerpPhase.SelectingBase;
        }

        /// <summary>
        /// Inicia o comando
        /// </summary> 
        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc,
                                          Element lotElement, CPTGLot tgLot)
        {
            divideCommand = new TGDivideLotByFrontDistanceAndPerpCmd(pAddIn, currentDrawingDoc,
                                                                     lotElement, tgLot);

            Utilities.ComApp.CommandState.StartPrimitive(divideCommand, false);
        }

        #region Bentley.Interop.MicroStationDGN.IPrimitiveCommandEvents Members

        public void Start()
        {
            comApp.CommandState.StartDynamics();
            comApp.ShowPrompt(DivideLotStrings.SelectBase);
            comApp.CommandState.SetLocateCursor();
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
            //--required but not needed--
        }

        public void Cleanup()
        {
            //--required but not needed--
        }


        /// <summary>
        /// Realiza a divisão do lote conforme parâmetros
        /// </summary> 
        public void DataPoint(ref Point3d Point, View View)
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);
            Element selectedElement = comApp.CommandState.LocateElement(Point, View, true);
            if (selectedElement == null)
            {
                return;
            }

            if (actualPhase == DivByFrontDistPerpPhase.SelectingBase)
            {
                Element selectedSegment = null;
                if (selectedElement.IsComplexElement())
                {
                    selectedSegment = TGLotDivisionUtil.GetLotElementFromLotCell(theTGLot,
                                                                                 selectedElement.
                                                                                     AsComplexElement(),
                                                                                 Point);
                }
                else
                {
                    selectedSegment = selectedElement;
                }

                if (selectedElement.IsCellElement() &&
                    TGUtilities.GetTGObjectType(currentDrawingDoc, selectedElement) !=
                    CPGraphic.GraphObject.GraphType.Lot)
                {
                    return;
                }

                if (selectedSegment != null &&
                    selectedSegment.AsChainableElement().Length > 0 &&
                    !baseElements.Contains(selectedSegment))
                {
                    TGUtilities.AddElementToSequence(baseElements, selectedSegment);
                }
                foreach (Element element in baseElements)
                {
                    element.IsHighlighted = true;
                }
            }
            else if (actualPhase == DivByFrontDistPerpPhase.SelectingSide)
            {
                sideElement = GetSegmentForPerpendicular(Point, selectedElement);
                sideElement.IsHighlighted = true;
                CallReset();
            }
        }

        private void CallReset()
        {
            comApp.CommandState.StartDefaultCommand();
            Reset();
            comApp.CommandState.SetDefaultCursor();
        }

        public void Keyin(string Keyin)
        {
            //--required but not needed--
        }

        public void Reset()
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);

            double frontDistance, initialDistance;
            if (actualPhase == DivByFrontDistPerpPhase.SelectingBase)
            {
                //--Dehighlight all selected segments--
                foreach (Element item in baseElements)
                {
                    item.IsHighlighted = false;
                }

                comApp.ShowPrompt(DivideLotStrings.SelectPerpendicularSide);
                actualPhase = DivByFrontDistPerpPhase.SelectingSide;
            }
            else if (actualPhase == DivByFrontDistPerpPhase.SelectingSide)
            {
                DlgDivideLotByFrontDistanceAndParallel
                    dialog = 
                    new DlgDivideLotByFrontDistanceAndParallel(currentDrawingDoc, theTGLot, baseElements);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    frontDistance = dialog.FrontDistance;
                    initialDistance = dialog.InitialDistance;
                    bool inverseDirection = dialog.Inverse;

                    //--Dehighlight all selected segments--
                    foreach (Element item in baseElements)
                    {
                        item.IsHighlighted = false;
                    }
                    sideElement.IsHighlighted = false;
                    //--Se é necessário inverter--
                    if (inverseDirection && (baseElements.Count == 1))
                    {
                        baseElements[0].AsChainableElement().Reverse();
                    }
                    ExecuteDivByFrontDistanceAndPerpendicular(inverseDirection, frontDistance,
                                                              dialog.FirstPointNumber,
                                                              initialDistance);
                }

                sideElement.IsHighlighted = false;
                comApp.CommandState.StartDefaultCommand();
            }
        }

        #endregion

        private Element GetSegmentForPerpendicular(Point3d cursorPoint, Element selectedElement)
        {
            string errorStr = "";
            Element segment = TGLotDivisionUtil.GetSegmentFromSelectedElement(currentDrawingDoc, cursorPoint,
                                                                              selectedElement, ref errorStr);
            if (errorStr.Length > 0)
            {
                CPUserMessage.Show(errorStr, MessageType.Message);
            }

            return segment;
        }

        private void ExecuteDivByFrontDistanceAndPerpendicular(bool invertBase, double frontDistance,
                                                               int firstPointNumber, double startDistance)
        {
            CPAzimuth parallelAzimuth = new CPAzimuth(sideElement.AsLineElement().TGGetAzimuth().Radian + (Math.PI/2.0));
            List<ChainableElement> chainNetworkElements = new List<ChainableElement>();

            foreach (Element element in baseElements)
            {
                chainNetworkElements.Add(element.AsChainableElement());
            }

            ComplexStringElement baseComplexString =
                comApp.CreateComplexStringElement1(chainNetworkElements.ToArray());

            double baseLength = baseComplexString.Length;
            if (startDistance == 0)
            {
                startDistance = frontDistance;
            }

            double maxLength = theTGLot.MaxLength;
            ComplexStringElement boundsComplexString =
                TGUtilities.CreateComplexStringElement(theTGLot.Lot.BoundaryElements);

            int nextPointNumber = firstPointNumber + 1;
            for (double distanceStep = startDistance; distanceStep < baseLength; distanceStep += frontDistance)
            {
                Point3d pointAtDistance = baseComplexString.PointAtDistance(distanceStep);
                Point3d end = pointAtDistance.TGLocateFromAzimuthDistance(parallelAzimuth, maxLength);
                LineElement maxLine = comApp.CreateLineElement2(null, pointAtDistance, end);

                Point3d[] intersectionPoints = TGLotDivisionUtil.GetIntersectionPoints(maxLine, boundsComplexString);

                if (intersectionPoints.Length != 2)
                {
                    break;
                }

                LineElement divisionLine = comApp.CreateLineElement1(null, intersectionPoints);

                List<Element> remainingLotLineElements = new List<Element>();
                List<Element> newLotLineElements = new List<Element>();
                ulong l1ld = 0;
                int numPontoL1 = -1;
                Element l1lv = null, l1lx = null;
                ulong l2ld = 0;
                int numPontoL2 = -1;
                Element l2lu = null, l2lw = null;

                currentDrawingDoc.LotPlans[0].FirstOrStartPointNumber = firstPointNumber;
                currentDrawingDoc.LotPlans[0].SecondPointNumber = nextPointNumber;
                theTGLot.DivideLot(divisionLine, ref remainingLotLineElements,
                                   ref newLotLineElements, ref l1ld, ref numPontoL1, ref l1lv,
                                   ref l1lx, ref l2ld, ref numPontoL2, ref l2lu, ref l2lw);

                ulong invertedCounter1 = 0;
                TGLotDivisionUtil.UpdateLotDivision(currentDrawingDoc, theTGLot, divisionLine,
                                                    lotElement, remainingLotLineElements, l1ld, numPontoL1,
                                                    l1lv, l2lw, numPontoL2, ref invertedCounter1);

                CPTGLot newTGLot = TGLotDivisionUtil.CreateDividedNewLot(currentDrawingDoc,
                                                                         theTGLot, divisionLine,
                                                                         newLotLineElements,
                                                                         l1ld, numPontoL1,
                                                                         l2lu,
                                                                         invertedCounter1, l2ld,
                                                                         theTGLot.
                                                                             SelectedLotPlanIdx,
                                                                         theTGLot.SelectedBlockIdx);
                if (invertBase == true)
                {
                    theTGLot = new CPTGLot(newTGLot);
                    theTGLot.Lot.Guid = newTGLot.Lot.Guid;
                    lotElement =
                        comApp.ActiveModelReference.GetElementByID((long)newTGLot.ElementId);
                }

                theTGLot.PrepareDivision(currentDrawingDoc);

                firstPointNumber = nextPointNumber + 1;
                nextPointNumber = firstPointNumber + 1;
            }

            currentDrawingDoc.LotPlans[0].ResetLotPointNumbers();
            currentDrawingDoc.Changed = true;
        }
    }
}
