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
    /// Divides the selected lot by area perpendicular to a side: the base sides are picked, a reset asks
    /// for the side, and DlgDivideLotByArea for the area of the lot cut off the base.
    /// </summary>
    public class TGDivideLotByAreasPerpendicularCmd : IPrimitiveCommandEvents
    {
        private Application comApp = Utilities.ComApp;
        private CPTGLot theTGLot;
        private CPGraphDoc currentDrawingDoc;
        private Element lotElement;
        private List<Element> baseElements = new List<Element>();
        private Element sideElement;
        private bool selectingSide;

        public static TGDivideLotByAreasPerpendicularCmd divideCommand;

        public TGDivideLotByAreasPerpendicularCmd(AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
        {
            currentDrawingDoc = graphDoc;
            lotElement = element;
            theTGLot = tgLot;
        }

        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, Element lotElement, CPTGLot tgLot)
        {
            divideCommand = new TGDivideLotByAreasPerpendicularCmd(pAddIn, currentDrawingDoc, lotElement, tgLot);
            Utilities.ComApp.CommandState.StartPrimitive(divideCommand, false);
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
            comApp.ShowPrompt(DivideLotStrings.SelectPerpendicularSide);
        }

        public void Cleanup()
        {
        }

        #endregion

        private void Divide()
        {
            DlgDivideLotByArea dialog = new DlgDivideLotByArea(currentDrawingDoc, theTGLot, baseElements, TGDivLotSelectionCmd.DivisionTypeId.BYAREASPERPENDICULAR);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CPAzimuth azimuth = new CPAzimuth(sideElement.AsLineElement().TGGetAzimuth().Radian + (Math.PI / 2.0));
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
