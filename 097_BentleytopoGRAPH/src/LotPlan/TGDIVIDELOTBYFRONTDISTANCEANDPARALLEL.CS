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
	/// Divide o lote selecionado a partir da distância frontal e paralela a um segmento de reta
    /// Copias as linhas do Lote para ser utilizada como segmento base
	/// </summary> 
    public class TGDivideLotByFrontDistanceAndParallel : IPrimitiveCommandEvents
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
        private Element parallelElement;
        private DivByFrontDistParallelPhase actualPhase;

        public enum DivByFrontDistParallelPhase
        {
            None, SelectingParallel, SelectingBase
        }

        public static TGDivideLotByFrontDistanceAndParallel divideCommand;

        /// <summary>
        /// Inicia o comando
        /// </summary> 
        public TGDivideLotByFrontDistanceAndParallel(AddIn pAddIn, CPGraphDoc graphDoc,
                                                     Element element, CPTGLot tgLot)
        {
            currentDrawingDoc = graphDoc;
            lotElement = element;
            cseLotBoundary = tgLot.CseTraverse;
            theTGLot = tgLot;
            totalArea = theTGLot.Lot.Area;

            currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;
            elements = currentModel as ITGElements;

            actualPhase = DivByFrontDistParallelPhase.SelectingParallel;
        }

        /// <summary>
        /// Inicia o comando
        /// </summary> 
        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc,
                                          Element lotElement, CPTGLot tgLot)
        {
            divideCommand = new TGDivideLotByFrontDistanceAndParallel(pAddIn, currentDrawingDoc,
                                                                      lotElement, tgLot);

            Utilities.ComApp.CommandState.StartPrimitive(divideCommand, false);
        }

        #region Bentley.Interop.MicroStationDGN.IPrimitiveCommandEvents Members

        public void Start()
        {
            comApp.CommandState.StartDynamics();
            comApp.ShowPrompt(DivideLotStrings.SelectParallelSide);
            comApp.CommandState.SetLocateCursor();
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
            //--required but not needed--
        }

        public void DataPoint(ref Point3d Point, View View)
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);
            Element selectedElement, selectedSegment;
            selectedElement = comApp.CommandState.LocateElement(Point, View, true);
            if (selectedElement == null)
            {
                return;
            }
            if (selectedElement.IsCellElement() &&
                TGUtilities.GetTGObjectType(currentDrawingDoc, selectedElement) !=
                CPGraphic.GraphObject.GraphType.Lot)
            {
                return;
            }

            selectedSegment = null;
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

            if (selectedSegment != null)
            {
                switch (actualPhase)
                {
                    case DivByFrontDistParallelPhase.SelectingParallel:
                        parallelElement = GetParallelSide(Point, selectedSegment);

                        if (parallelElement != null)
                        {
                            actualPhase = DivByFrontDistParallelPhase.SelectingBase;
                            comApp.ShowPrompt(DivideLotStrings.SelectBase);
                            parallelElement.IsHighlighted = true;
                        }
                        break;
                    case DivByFrontDistParallelPhase.SelectingBase:
                        parallelElement.IsHighlighted = false;
                        if (selectedSegment.AsChainableElement().Length > 0 &&
                            !baseElements.Contains(selectedSegment))
                        {
                            TGUtilities.AddElementToSequence(baseElements, selectedSegment);
                            selectedSegment.IsHighlighted = true;
                        }
                        break;
                }
            }
        }

        public void Keyin(string Keyin)
        {
            //--required but not needed--
        }

        public void Reset()
        {
            double frontDistance, initialDistance;

            if (baseElements.Count ==0 )
            {
                if (parallelElement != null)
                {
                    parallelElement.IsHighlighted = false;
                }
                comApp.CommandState.StartDefaultCommand();
                return;
            }

            TGLotDivisionUtil.HighlightBounds(theTGLot, false);

            if (actualPhase == DivByFrontDistParallelPhase.SelectingBase)
            {
                    DlgDivideLotByFrontDistanceAndParallel dialog =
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
                        //--Se é necessário inverter--
                        if (inverseDirection && (baseElements.Count == 1))
                        {
                            baseElements[0].AsChainableElement().Reverse();
                        }
                        ExecuteDivByFrontDistanceAndParallel(inverseDirection,  parallelElement,
                                                             dialog.FirstPointNumber, frontDistance,
                                                             initialDistance);
                    }

            }
            comApp.CommandState.StartDefaultCommand();
        }

        public void Cleanup()
        {
            //--required but not needed--
        }

        #endregion

        private Element GetParallelSide(Point3d cursorPoint, Element selectedElement)
        {
            string errorStr = "";
            if (selectedElement.IsLineElement())
            {
                LineElement lineElement = selectedElement.AsLineElement();
                if (lineElement.AsVertexList().VerticesCount == 2)
                {
                    return lineElement;
                }
                int index = lineElement.GetClosestSegment(cursorPoint);
                return
                    comApp.CreateLineElement2(null, lineElement.get_Vertex(index + 1),
                                              lineElement.get_Vertex(index + 2));
            }

            errorStr = DivideLotStrings.ParallelMustBeLine;
            if (errorStr.Length > 0)
            {
                CPUserMessage.Show(errorStr, MessageType.Message);
            }
            return null;
        }

        private void ExecuteDivByFrontDistanceAndParallel(bool invertBase, Element parallelElement, int firstPointNumber, double frontDistance,
                                                          double startDistance)
        {
            CPAzimuth parallelAzimuth = parallelElement.AsLineElement().TGGetAzimuth();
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

            Point3d pointAtDistance = baseComplexString.PointAtDistance(baseLength / 2);
            Point3d start = pointAtDistance.TGLocateFromAzimuthDistance(parallelAzimuth, 0.01);
            Point3d end = start.TGLocateFromAzimuthDistance(parallelAzimuth, maxLength);
            LineElement maxLine = comApp.CreateLineElement2(null, start, end);

            ComplexStringElement intersector = theTGLot.CseTraverse;
            Point3d[] intersectionPoints = intersector.GetIntersectionPointsOnIntersector(maxLine, comApp.Matrix3dIdentity());

            if (intersectionPoints.Length % 2 == 0)
            {
                parallelAzimuth = parallelAzimuth.CounterAzimuth();
            }
            int nextPointNumber = firstPointNumber + 1;
            for (double distanceStep = startDistance; distanceStep < baseLength; distanceStep += frontDistance)
            {
                pointAtDistance = baseComplexString.PointAtDistance(distanceStep);

                end = pointAtDistance.TGLocateFromAzimuthDistance(parallelAzimuth, maxLength);
                maxLine = comApp.CreateLineElement2(null, pointAtDistance, end);

                intersectionPoints = theTGLot.CseTraverse.GetIntersectionPointsOnIntersector(maxLine, comApp.Matrix3dIdentity());
                if (intersectionPoints.Length % 2 != 0)
                {
                    maxLine = comApp.CreateLineElement2(null, end, pointAtDistance);
                }
                
                intersectionPoints = TGLotDivisionUtil.GetIntersectionPoints(maxLine, boundsComplexString);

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

                firstPointNumber = nextPointNumber + 1;
                nextPointNumber = firstPointNumber + 1;

                theTGLot.PrepareDivision(currentDrawingDoc);
            }

            currentDrawingDoc.LotPlans[0].ResetLotPointNumbers();
            currentDrawingDoc.Changed = true;
        }
    }
}
