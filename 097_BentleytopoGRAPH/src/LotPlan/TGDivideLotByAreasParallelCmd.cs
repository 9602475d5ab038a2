using Bentley.MicroStation;
using Bentley.topoGRAPH.Core;
using CPGraphic.Document;
using Bentley.Interop.MicroStationDGN;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.LotPlan
{
    /// <summary>Divides the selected lot by area parallel to a side (see TGDivideLotByAreasSideCmd).</summary>
    public class TGDivideLotByAreasParallelCmd : TGDivideLotByAreasSideCmd
    {
        public static TGDivideLotByAreasParallelCmd divideCommand;

        public TGDivideLotByAreasParallelCmd(AddIn pAddIn, CPGraphDoc graphDoc, Element element, CPTGLot tgLot)
            : base(TGDivLotSelectionCmd.DivisionTypeId.BYAREASPARALLEL, graphDoc, element, tgLot)
        {
        }

        internal static void StartCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, Element lotElement, CPTGLot tgLot)
        {
            divideCommand = new TGDivideLotByAreasParallelCmd(pAddIn, currentDrawingDoc, lotElement, tgLot);
            Utilities.ComApp.CommandState.StartPrimitive(divideCommand, false);
        }
    }
}
