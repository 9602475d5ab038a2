/*
 * Deletes several lots of one block at once, after a single yes/no question. The caller supplies
 * the drawing, the lot plan index, the block index and the positions of the lots inside that
 * block. ExecuteLotsExclusion removes each listed lot from the document's block, deletes its cell
 * from the active model, and steps a progress bar down as it goes.
 */
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;

using CPGraphic.Document;
using System.Windows.Forms;
using CPGraphic.GraphObject;
using Janus.Windows.GridEX;

using CPGraphic;
using SysaNix;
using Bentley.topoGRAPH.Core;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Dialogs.LandLot;
using Application = Bentley.Interop.MicroStationDGN.Application;

namespace Bentley.topoGRAPH.LotPlan
{
    public class TGLotsExclusion
    {
        #region Attributes
        public CPGraphDoc CurrentDrawingDoc { get; set; }
        public int LotPlanIdx { get; set; }
        public CPLotPlanSettings LotPlanSettings
        {
            // Read afresh on every access, so it follows the plan currently at LotPlanIdx.
            get { return CurrentDrawingDoc.LotPlans[LotPlanIdx].LotPlanSettings; }
        }
        public CPLotPlan LotPlan { get; set; }
        private ITGModel Model { get; set; }
        Application ComApp
        {
            get { return Bentley.MicroStation.InteropServices.Utilities.ComApp; }
        }

        int blockIdx = -1;
        /// <summary>
        /// Positions within the block's Lots collection, not element IDs.
        /// </summary>
        List<int> lotList;

        #endregion

        public TGLotsExclusion(CPGraphDoc drawingDoc, int idxLotPlan, int idxBlock, List<int> listLot)
        {
            this.CurrentDrawingDoc = drawingDoc;
            this.LotPlan = drawingDoc.LotPlans[idxLotPlan];
            this.LotPlanIdx = idxLotPlan;
            this.blockIdx = idxBlock;
            this.lotList = listLot;
        }

        /// <summary>
        /// Nothing changes unless the user answers Yes. The block is taken from lot plan 0 at
        /// blockIdx.
        /// </summary>
        public void ExecuteLotsExclusion(ref Janus.Windows.EditControls.UIProgressBar progressBar)
        {
            
            string erasePromt = LotPlanStrings.WantEraseLots;

            if (CPUserMessage.ShowQuestion(erasePromt, "") == DialogResult.Yes)
            {
                ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

                    TortaTix.GeoReferencing.CPLotBlock blockOnDoc = CurrentDrawingDoc.LotPlans[0].Blocks[blockIdx];

                    int paa = lotList.Count;

                    progressBar.Minimum = 0;
                    progressBar.Maximum = paa - 1;

                    // The list is walked from its end. If it is in ascending order, each RemoveAt
                    // leaves the positions still to be processed unshifted. For example, with [1,
                    // 3], position 3 is removed before position 1.
                    for (int l = lotList.Count - 1; l >= 0; l--)
                    {
                        // The lot is read before its removal so its ElementId can still locate the
                        // cell.
                        TortaTix.GeoReferencing.CPLot tmpLot1 = blockOnDoc.Lots[lotList[l]];

                        blockOnDoc.Lots.RemoveAt(lotList[l]);

                        CellElement cellElement = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetElementByID((long)tmpLot1.ElementId) as CellElement;

                        cellElement.ResetElementEnumeration();
                        // The cell's child elements are deleted, then the cell is rewritten and
                        // removed.
                        while (cellElement.MoveToNextElement(false, 0))
                        {
                            cellElement.DeleteCurrentElement();
                        }

                        cellElement.Rewrite();

                        Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.RemoveElement(cellElement);

                        // The bar counts down. With three lots, Maximum is 2, and the value goes
                        // 2, 1, 0.
                        progressBar.Value = l;
                    }

            }
        }

    }
}
