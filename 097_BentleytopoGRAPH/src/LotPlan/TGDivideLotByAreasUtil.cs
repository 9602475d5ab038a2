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
    /// <summary>What the division-by-area commands share: picking a lot side and the cut.</summary>
    internal static class TGDivideLotByAreasUtil
    {
        /// <summary>
        /// The lot side under the data point: the element located there, or the segment of the lot
        /// cell there; null when nothing is there or a cell other than a lot's.
        /// </summary>
        internal static Element LocateLotSide(CPGraphDoc currentDrawingDoc, CPTGLot theTGLot, ref Point3d point, View view)
        {
            Element selectedElement = Utilities.ComApp.CommandState.LocateElement(ref point, view, true);
            if (selectedElement == null)
            {
                return null;
            }
            if (selectedElement.IsCellElement() &&
                TGUtilities.GetTGObjectType(currentDrawingDoc, selectedElement) != CPGraphic.GraphObject.GraphType.Lot)
            {
                return null;
            }
            if (selectedElement.IsComplexElement())
            {
                return TGLotDivisionUtil.GetLotElementFromLotCell(theTGLot, selectedElement.AsComplexElement(), point);
            }
            return selectedElement;
        }

        /// <summary>
        /// Cuts a lot of the given area off the base by a line of the azimuth; a single base side is
        /// reversed first when asked. A division that can't be made is told to the user.
        /// </summary>
        internal static void Divide(CPGraphDoc currentDrawingDoc, CPTGLot theTGLot, Element lotElement, List<Element> baseElements,
                                    CPAzimuth azimuth, double area, int firstPointNumber, bool inverse)
        {
            if (inverse && baseElements.Count == 1)
            {
                baseElements[0].AsChainableElement().Reverse();
            }
            string errorMsg = "";
            TGLotDivisionUtil.DivideAreaByAzimuth(currentDrawingDoc, theTGLot, lotElement, azimuth, area, baseElements,
                                                  firstPointNumber, inverse, ref errorMsg);
            if (errorMsg.Length > 0)
            {
                CPUserMessage.Show(errorMsg, MessageType.Message);
            }
            currentDrawingDoc.Changed = true;
        }
    }
}
