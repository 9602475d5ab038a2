using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.LandLot.Division;
using SysaNix;
using TortaTix.General;
using CPGraphic.Document;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>
    /// Divides the selected lot by area parallel or perpendicular to a side: the base sides are picked, a
    /// reset asks for the side, and DlgDivideLotByArea for the area of the lot cut off the base.
    /// </summary>
    public class TGDivideLotByAreasSideCmd : IPrimitiveCommandEvents
    {
        private Application comApp = Utilities.ComApp;
        private CPTGLot theTGLot;
        private CPGraphDoc currentDrawingDoc;
        private Element lotElement;
        private List<Element> baseElements = new List<Element>();
        private Element sideElement;
        private bool selectingSide;
        private TGDivLotSelectionCmd.DivisionTypeId divisionType;

        protected TGDivideLotByAreasSideCmd(TGDivLotSelectionCmd.DivisionTypeId divisionType, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
        {
            this.divisionType = divisionType;
            currentDrawingDoc = graphDoc;
            lotElement = element;
            theTGLot = tgLot;
        }

        private bool Perpendicular
        {
            get { return divisionType == TGDivLotSelectionCmd.DivisionTypeId.BYAREASPERPENDICULAR; }
        }

        #region IPrimitiveCommandEvents

        public void Start()
        {
            comApp.CommandState.StartDynamics();
            comApp.ShowPrompt(DivideLotStrings.SelectBase);
            comApp.CommandState.SetLocateCursor();
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
        }

        /// <summary>Picks the base sides, then (after a reset) the side the division follows.</summary>
        public void DataPoint(ref Point3d Point, View View)
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);
            Element segment = TGDivideLotByAreasUtil.LocateLotSide(currentDrawingDoc, theTGLot, ref Point, View);
            if (segment == null)
            {
                return;
            }
            if (!selectingSide)
            {
                if (segment.AsChainableElement().Length > 0 && !baseElements.Contains(segment))
                {
                    TGUtilities.AddElementToSequence(baseElements, segment);
                    segment.IsHighlighted = true;
                }
            }
            else if (segment.IsLineElement())
            {
                sideElement = segment;
                sideElement.IsHighlighted = true;
                Divide();
            }
            else
            {
                CPUserMessage.Show(DivideLotStrings.SideMustLineSmartLine, MessageType.Message);
            }
        }

        public void Keyin(string Keyin)
        {
        }

        /// <summary>Ends the base selection; a reset while picking the side ends the command.</summary>
        public void Reset()
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);
            if (baseElements.Count == 0 || selectingSide)
            {
                ClearHighlight();
                comApp.CommandState.StartDefaultCommand();
                return;
            }
            selectingSide = true;
            comApp.ShowPrompt(Perpendicular ? DivideLotStrings.SelectPerpendicularSide : DivideLotStrings.SelectParallelSide);
        }

        public void Cleanup()
        {
        }

        #endregion

        private void Divide()
        {
            DlgDivideLotByArea dialog = new DlgDivideLotByArea(currentDrawingDoc, theTGLot, baseElements, divisionType);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CPAzimuth azimuth = new CPAzimuth(sideElement.AsLineElement().TGGetAzimuth().Radian + (Perpendicular ? Math.PI / 2.0 : 0.0));
                TGDivideLotByAreasUtil.Divide(currentDrawingDoc, theTGLot, lotElement, baseElements, azimuth,
                                              dialog.Area, dialog.FirstPointNumber, dialog.Inverse);
            }
            ClearHighlight();
            comApp.CommandState.StartDefaultCommand();
        }

        private void ClearHighlight()
        {
            foreach (Element item in baseElements)
            {
                item.IsHighlighted = false;
            }
            if (sideElement != null)
            {
                sideElement.IsHighlighted = false;
            }
        }
    }
}
