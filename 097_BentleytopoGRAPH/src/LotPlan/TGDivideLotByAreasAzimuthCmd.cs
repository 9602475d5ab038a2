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
    /// Divides the selected lot by area along an azimuth: the base sides are picked, a reset asks
    /// for the area and the azimuth (DlgDivideLotByAreaAzimuth), and a lot of that area is cut off
    /// the base by a line of that azimuth.
    /// </summary>
    public class TGDivideLotByAreasAzimuthCmd : IPrimitiveCommandEvents
    {
        private Application comApp = Utilities.ComApp;
        private CPTGLot theTGLot;
        private CPGraphDoc currentDrawingDoc;
        private Element lotElement;
        private List<Element> baseElements = new List<Element>();

        public static TGDivideLotByAreasAzimuthCmd divideCommand;

        public TGDivideLotByAreasAzimuthCmd(AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
        {
            currentDrawingDoc = graphDoc;
            lotElement = element;
            theTGLot = tgLot;
        }

        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, Element lotElement, CPTGLot tgLot)
        {
            divideCommand = new TGDivideLotByAreasAzimuthCmd(pAddIn, currentDrawingDoc, lotElement, tgLot);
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

        public void DataPoint(ref Point3d Point, View View)
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);
            Element segment = TGDivideLotByAreasUtil.LocateLotSide(currentDrawingDoc, theTGLot, ref Point, View);
            if (segment != null && segment.AsChainableElement().Length > 0 && !baseElements.Contains(segment))
            {
                TGUtilities.AddElementToSequence(baseElements, segment);
                segment.IsHighlighted = true;
            }
        }

        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
            TGLotDivisionUtil.HighlightBounds(theTGLot, false);
            if (baseElements.Count == 0)
            {
                comApp.CommandState.StartDefaultCommand();
                return;
            }
            DlgDivideLotByAreaAzimuth dialog = new DlgDivideLotByAreaAzimuth(currentDrawingDoc, theTGLot, baseElements);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TGDivideLotByAreasUtil.Divide(currentDrawingDoc, theTGLot, lotElement, baseElements, dialog.Azimuth,
                                              dialog.Area, dialog.FirstPointNumber, dialog.Inverse);
            }
            foreach (Element item in baseElements)
            {
                item.IsHighlighted = false;
            }
            comApp.CommandState.StartDefaultCommand();
        }

        public void Cleanup()
        {
        }

        #endregion
    }
}
