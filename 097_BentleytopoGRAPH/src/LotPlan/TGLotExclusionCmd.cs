/*
 * Runs an interactive MicroStation command that deletes a single lot the user picks on the
 * drawing. It is started like the lot edit command: the static starter hands a new instance to the
 * command state, which calls Start and then DataPoint. DataPoint resolves the pick to a lot cell,
 * ends the command, reads the lot to get its name for the confirmation question and, on Yes,
 * removes the lot. The lot is removed twice: once from the drawing document's block list, and once
 * as a cell in the active model.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using CPGraphic;
using CPGraphic.Document;
using SysaNix;
using TortaTix.GeoReferencing;
using Bentley.MicroStation;
using Bentley.topoGRAPH.Core;
using Application = Bentley.Interop.MicroStationDGN.Application;

namespace Bentley.topoGRAPH.LotPlan
{
    class TGLotExclusionCmd : IPrimitiveCommandEvents
    {
        protected AddIn m_AddIn;

        Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
        private List<Element> LotSequence = new List<Element>();
        int SelectedLotPlanIdx = -1;

        CPGraphDoc CurrentDrawingDoc;
         
        CPTGLot selectedTGLot;

        /// <summary>
        /// If the selected lot plan has no blocks, they are rebuilt from XAttributes first. A
        /// warning appears when there are no lot plans, or when the selected plan still has no
        /// blocks afterwards.
        /// </summary>
        public TGLotExclusionCmd(AddIn pAddIn, CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx)
        {
            m_AddIn = pAddIn;
            CurrentDrawingDoc = currentDrawingDoc;

            if (CurrentDrawingDoc.LotPlans.Count > 0)
            {
                if (CurrentDrawingDoc.LotPlans[selectedLotPlanIdx].Blocks.Count == 0)
                {
                    TGUtilities.BuildLotBlocksFromXAttributes(currentDrawingDoc);
                }

                if (CurrentDrawingDoc.LotPlans[0].Blocks.Count > 0)
                {

                    string Msg = LotPlanStrings.SelectLotEdit;
                    comApp.ShowPrompt(Msg);

                    SelectedLotPlanIdx = selectedLotPlanIdx;
                }
            }
            // Count == 0 short-circuits, so an empty plan list is never indexed.
            if ((CurrentDrawingDoc.LotPlans.Count == 0) || (CurrentDrawingDoc.LotPlans[selectedLotPlanIdx].Blocks.Count == 0))
            {
                CPUserMessage.Show(DivideLotStrings.NoLotPlanOrNoLotCreated, MessageType.Warning);
            }
        }

      
        internal static void StartSelectLotExclusionCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx)
        {
            AddIn addIn = pAddIn;
            Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            TGLotExclusionCmd TGLotDivisionCmd = new TGLotExclusionCmd(addIn, currentDrawingDoc, selectedLotPlanIdx);
            CommandState SelectLotDivisionCommand = app.CommandState;
            SelectLotDivisionCommand.StartPrimitive(TGLotDivisionCmd, false);
        }

        public void Start()
        {
            comApp.CommandState.SetLocateCursor();
            comApp.ShowPrompt(LotPlanStrings.SelectLotEdit);
        }
        public void Accept(Element element, ref Point3d point, Bentley.Interop.MicroStationDGN.View iView)
        {

        }
        public void Cleanup()
        {
        }
        public void Dynamics(ref Point3d pPoint, Bentley.Interop.MicroStationDGN.View iView, MsdDrawingMode drawMode)
        {

        }

        public void LocateFailed()
        {
        }
        public void LocateFilter(Element element, ref Point3d Point, ref bool accepted)
        {


        }

        public void LocateReset()
        {
        }

        /// <summary>
        /// The pick must locate a lot cell, or, when nothing is located, it must fall inside a lot
        /// found by point. Other picks return silently and the command keeps waiting.
        /// </summary>
        public void DataPoint(ref  Point3d Point, Bentley.Interop.MicroStationDGN.View View)
        {
            if (CurrentDrawingDoc == null)
            {
                CPUserMessage.ShowError(LotPlanStrings.SelectDrawing, "");
                return;
            }

            Bentley.topoGRAPH.Core.ITGModel model = Bentley.topoGRAPH.Core.TGApplicationBase.GetInstanceAs<topoGRAPH.TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

            Bentley.Interop.MicroStationDGN.CommandState comCmdState = Bentley.MicroStation.InteropServices.Utilities.ComApp.CommandState;
            
            Element foundElement = comCmdState.LocateElement(ref Point, View, true);

            ulong lotId = 0;
            byte[] data = new byte[0];
            

            if (foundElement != null)
            {
                if (foundElement.IsCellElement())
                {
                    CPGraphic.GraphObject.GraphType type = TGUtilities.GetTGObjectType(CurrentDrawingDoc, foundElement);

                    if (type != CPGraphic.GraphObject.GraphType.Lot)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A return value of 0 means no lot lies under the point.
                lotId = TGLotDivisionUtil.FindLotFromPoint(Point, CurrentDrawingDoc);
                if (lotId == 0)
                {
                    return;
                }
                foundElement = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetElementByID((long)lotId);
            }
            // The command ends here, before the question is asked, so deleting another lot needs a
            // new start.
            Reset();
            data = TGXAttribute.ReadConstructionData(model, (ulong)(foundElement.ID));
            selectedTGLot = new CPTGLot();
            // The lot is deserialized only to show its name in the confirmation question.
            selectedTGLot.ReadFromMemory(data);

            string erasePrompt = string.Format(LotPlanStrings.WantEraseLot, selectedTGLot.Name);

            if (CPUserMessage.ShowQuestion(erasePrompt, "") == DialogResult.Yes)
            {
                // Only lot plan 0's blocks are searched. The search compares the stored ElementId
                // with the cell's ID, removes the first matching entry, and the outer break then
                // stops the search, so at most one document entry is removed.
                for (int b = CurrentDrawingDoc.LotPlans[0].Blocks.Count - 1; b >= 0; b--)
                {
                    CPLotBlock blockOnDoc = CurrentDrawingDoc.LotPlans[0].Blocks[b];

                    bool removedLot = false;

                    for (int l = blockOnDoc.Lots.Count - 1; l >= 0; l--)
                    {
                        CPLot tmpLot = blockOnDoc.Lots[l];

                        if ((long)tmpLot.ElementId == foundElement.ID)
                        {
                            blockOnDoc.Lots.RemoveAt(l);
                            removedLot = true;
                            break;
                        }
                    }

                    if (removedLot)
                        break;


                }

                // The cell is fetched again by ID as a CellElement so its child elements can be
                // enumerated.
                CellElement cellElement = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetElementByID(foundElement.ID) as CellElement;

                cellElement.ResetElementEnumeration();
                // Each child element of the cell is deleted in turn.
                while (cellElement.MoveToNextElement(false, 0))
                {
                    cellElement.DeleteCurrentElement();
                }

                // The emptied cell is rewritten before it is removed from the active model.
                cellElement.Rewrite();
                Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.RemoveElement(cellElement);

            }
        }

       

        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
            comApp.CommandState.StartDefaultCommand();
        }

       
    
    }
}
