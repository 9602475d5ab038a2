/*
 * Runs one lot-plan operation on a drawing document, chosen by the operation id given to the
 * constructor, so building the object carries out the whole command. Creating and editing both go
 * through the lot plan dialog and mark the document changed only when it closes with OK. Deleting
 * asks for confirmation, then removes each lot's cell element and its child elements from the
 * active model before emptying the document's plan list. Only the first plan in the document's
 * list is edited or deleted.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.LandLot;
using SysaNix;
using TortaTix.GeoReferencing;
using CPGraphic;
using CPGraphic.Document;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.LotPlan;

public class CPTGLotPlan
{
    /// <summary>
    /// Selects which of the three operations the constructor runs; a value outside these runs none.
    /// </summary>
    public enum TgLotPlanOpeId
    {
        LotPlanCreation = 0,
        LotPlanEdition = 1,
        LotPlanDelete = 2
    }

    private CPGraphDoc CurrentDrawingDoc;

    /// <summary>
    /// With a null document an error message is shown and no operation runs, leaving
    /// CurrentDrawingDoc unset.
    /// </summary>
    public CPTGLotPlan(CPGraphDoc currentGraphDoc, TgLotPlanOpeId operationID)
    {
        Utilities.ComApp.CommandState.SetDefaultCursor();
        if (currentGraphDoc == null)
        {
            CPUserMessage.ShowError(LotPlanStrings.SelectDrawing, "", null, MessageBoxButtons.OK);
            return;
        }
        CurrentDrawingDoc = currentGraphDoc;
        if (operationID == TgLotPlanOpeId.LotPlanCreation)
        {
            CreateNewLotPlan(currentGraphDoc);
        }
        else if (operationID == TgLotPlanOpeId.LotPlanEdition)
        {
            EditLotPlan(CurrentDrawingDoc);
        }
        else if (operationID == TgLotPlanOpeId.LotPlanDelete)
        {
            DeleteLotPlan(CurrentDrawingDoc, 0);
        }
    }

    private void CreateNewLotPlan(CPGraphDoc currentGraphDoc)
    {
        // A drawing keeps a single plan, so any existing plan is replaced only when the new one
        // is accepted.
        CPLotPlan cPLotPlan = new CPLotPlan(currentGraphDoc, "", "");
        CPLotBlock item = new CPLotBlock(LotPlanStrings.DefaultBlockName, "");
        cPLotPlan.Blocks.Add(item);
        // The plan is attached to the drawing only on OK; on cancel the drawing keeps its
        // existing plan.
        if (CallDlgLotPlan(CurrentDrawingDoc, cPLotPlan))
        {
            currentGraphDoc.LotPlans.Clear();
            currentGraphDoc.LotPlans.Add(cPLotPlan);
            currentGraphDoc.Changed = true;
        }
    }

    private void EditLotPlan(CPGraphDoc currentDrawingDoc)
    {
        if (currentDrawingDoc.LotPlans.Count > 0)
        {
            CPLotPlan lotPlan = currentDrawingDoc.LotPlans[0];
            if (CallDlgLotPlan(currentDrawingDoc, lotPlan))
            {
                currentDrawingDoc.Changed = true;
            }
        }
    }

    /// <summary>
    /// Returns true only when the dialog closes with OK; the callers decide from this result alone
    /// whether to mark the document changed.
    /// </summary>
    private bool CallDlgLotPlan(CPGraphDoc drawingDoc, CPLotPlan lotPlan)
    {
        DlgLotPlan dlgLotPlan = new DlgLotPlan(drawingDoc, lotPlan);
        if (dlgLotPlan.ShowDialog() == DialogResult.OK)
        {
            lotPlan = dlgLotPlan.LotPlan;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The confirmation comes before the range check, so an index at or beyond the list length
    /// still asks the user and then ends without any change.
    /// </summary>
    private void DeleteLotPlan(CPGraphDoc currentDrawingDoc, int selectedLotPlan)
    {
        if (CPUserMessage.ShowQuestion(LotPlanStrings.WantEraseLotPlan, "", null) != DialogResult.Yes)
        {
            return;
        }
        if (currentDrawingDoc.LotPlans.Count <= selectedLotPlan)
        {
            return;
        }
        // An empty block list triggers TGUtilities.BuildLotBlocksFromXAttributes before the loops,
        // which then read the blocks afresh through the document.
        if (currentDrawingDoc.LotPlans[selectedLotPlan].Blocks.Count == 0)
        {
            TGUtilities.BuildLotBlocksFromXAttributes(currentDrawingDoc);
        }
        // Blocks and lots are walked from the last index down to zero.
        for (int blockIndex = currentDrawingDoc.LotPlans[selectedLotPlan].Blocks.Count - 1; blockIndex >= 0; blockIndex--)
        {
            CPLotBlock block = currentDrawingDoc.LotPlans[selectedLotPlan].Blocks[blockIndex];
            for (int lotIndex = block.Lots.Count - 1; lotIndex >= 0; lotIndex--)
            {
                CPLot lot = block.Lots[lotIndex];
                long elementId = (long)lot.ElementId;
                // Each lot's ElementId is looked up in the active model and handled as a cell
                // element.
                CellElement cellElement = Utilities.ComApp.ActiveModelReference.GetElementByID(ref elementId) as CellElement;
                cellElement.ResetElementEnumeration();
                int depth = 0;
                // The loop deletes every child element the enumeration reaches, and Rewrite stores
                // the emptied cell before the cell itself is removed from the model.
                while (cellElement.MoveToNextElement(false, ref depth))
                {
                    cellElement.DeleteCurrentElement();
                }
                cellElement.Rewrite();
                Utilities.ComApp.ActiveModelReference.RemoveElement(cellElement);
            }
            block.Lots.Clear();
        }
        currentDrawingDoc.LotPlans[selectedLotPlan].Blocks.Clear();
        // This empties the whole plan list, not only the entry at selectedLotPlan.
        currentDrawingDoc.LotPlans.Clear();
    }
}
