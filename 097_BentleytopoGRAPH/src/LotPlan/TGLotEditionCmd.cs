/*
 * Runs an interactive MicroStation command that lets the user pick a lot on the drawing, edit its
 * attributes in a dialog and save them. The static starter builds the command and starts it as a
 * primitive, so the command state then calls Start and, for each data point, DataPoint. DataPoint
 * resolves the pick to a lot cell, ends the command and reads the lot from the cell's construction
 * data. On OK, StoreEditedLot writes the lot back to the cell and updates the drawing document's
 * lot list.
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
using Bentley.topoGRAPH.Dialogs.LandLot;
using Application = Bentley.Interop.MicroStationDGN.Application;

namespace Bentley.topoGRAPH.LotPlan
{
    class TGLotEditionCmd : IPrimitiveCommandEvents
    {
        protected AddIn m_AddIn;

        Application comApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;
        private List<Element> LotSequence = new List<Element>();
        /// <summary>
        /// Set only when the constructor finds blocks in lot plan 0; otherwise it stays -1.
        /// </summary>
        int SelectedLotPlanIdx = -1;

        CPGraphDoc CurrentDrawingDoc;
         
        /// <summary>
        /// Rebuilt from the picked cell's construction data on every resolved data point.
        /// </summary>
        CPTGLot selectedTGLot;

        /// <summary>
        /// If the selected lot plan has no blocks yet, they are rebuilt from the drawing's
        /// XAttributes. A warning is shown when there are no lot plans, or when the selected plan
        /// still has no blocks after the rebuild. The command is created in either case.
        /// </summary>
        public TGLotEditionCmd(AddIn pAddIn, CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx)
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
            // Count == 0 is tested first, so with an empty list the indexer is never reached.
            if ((CurrentDrawingDoc.LotPlans.Count == 0) || (CurrentDrawingDoc.LotPlans[selectedLotPlanIdx].Blocks.Count == 0))
            {
                CPUserMessage.Show(DivideLotStrings.NoLotPlanOrNoLotCreated, MessageType.Warning);
            }
        }

      
        internal static void StartSelectLotEditionCommand(AddIn pAddIn, CPGraphDoc currentDrawingDoc, int selectedLotPlanIdx)
        {
            AddIn addIn = pAddIn;
            Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            TGLotEditionCmd TGLotDivisionCmd = new TGLotEditionCmd(addIn, currentDrawingDoc, selectedLotPlanIdx);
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
        /// A located element must be a lot cell. When nothing is located, the lot is searched for
        /// by point instead. Any other pick returns without a message, and the command keeps
        /// waiting.
        /// </summary>
        public void DataPoint(ref  Point3d Point, Bentley.Interop.MicroStationDGN.View View)
        {
            if (CurrentDrawingDoc == null)
            {
                CPUserMessage.ShowError(LotPlanStrings.SelectDrawing, "");
                return;
            }

            // The model is found by the drawing's name, and both reading and storing the lot data
            // go through it.
            Bentley.topoGRAPH.Core.ITGModel model = Bentley.topoGRAPH.Core.TGApplicationBase.GetInstanceAs<topoGRAPH.TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);

            Bentley.Interop.MicroStationDGN.CommandState comCmdState = Bentley.MicroStation.InteropServices.Utilities.ComApp.CommandState;
            
            Element foundElement = comCmdState.LocateElement(ref Point, View, true);

            ulong lotId = 0;
            byte[] data = new byte[0];
            

            if (foundElement != null)
            {
                // Only a cell whose object type is LotPlanLot is accepted.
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
                // FindLotFromPoint returns the lot cell's element ID; 0 means no lot lies under
                // the point.
                lotId = TGLotDivisionUtil.FindLotFromPoint(Point, CurrentDrawingDoc);
                if (lotId == 0)
                {
                    return;
                }
                foundElement = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetElementByID((long)lotId);
            }
            // Starting the default command ends this primitive before the dialog opens, so each
            // edit needs the command to be started again.
            Reset();
            data = TGXAttribute.ReadConstructionData(model, (ulong)(foundElement.ID));
            selectedTGLot = new CPTGLot();
            selectedTGLot.ReadFromMemory(data);
            DlgTGLot dlgLot = new DlgTGLot(selectedTGLot.Lot, CurrentDrawingDoc, true);

            // The dialog's values are copied onto the lot and stored only on OK. On cancel the lot
            // is left unchanged.
            if (dlgLot.ShowDialog() == DialogResult.OK)
            {
                // The area, perimeter and deduction values are taken from the dialog as they are;
                // nothing is recalculated here.
                selectedTGLot.Lot.Name = dlgLot.LotName;
                selectedTGLot.Lot.BlockName = dlgLot.BlockName;
                selectedTGLot.Lot.Area = dlgLot.Area;
                selectedTGLot.Lot.Perimeter = dlgLot.Perimeter;
                selectedTGLot.Lot.DeductionType = dlgLot.DedutionType;
                selectedTGLot.Lot.DeductionArea = dlgLot.DeductionArea;
                selectedTGLot.Lot.LegalReserve = dlgLot.LegalReserve;
                selectedTGLot.Lot.PermanentPreservation = dlgLot.PermanentPreservation;
                selectedTGLot.Lot.NetArea = dlgLot.NetArea;
				selectedTGLot.Lot.Proprietary = dlgLot.Proprietary;

                // The element ID is both the cell that holds the XAttribute and the key that finds
                // the lot in the document.
                StoreEditedLot(model, CurrentDrawingDoc, selectedTGLot, (ulong)foundElement.ID);
            }
        }

        /// <summary>
        /// The edited lot is written back on its cell and takes the drawing plan's entry of that cell (tg editlot, and
        /// tg createlot's pick inside a lot).
        /// </summary>
        internal static void StoreEditedLot(Bentley.topoGRAPH.Core.ITGModel model, CPGraphDoc drawing, CPTGLot tgLot, ulong elementId)
        {
            // The whole lot is serialized, and the cell's construction data is overwritten with
            // its bytes, their length and the lot's data type.
            byte[] bytes = tgLot.SaveToMemory();
            TGXAttribute.UpdateConstructionData(model, bytes, bytes.Length, elementId, tgLot.ConstructionDataType);
            // The lot's own LotPlanIdx and BlockIdx choose the collection, so they must be valid
            // for this drawing. The loop does not stop at the first match, so every entry with
            // this element ID is replaced.
            CPLotCollection lots = drawing.LotPlans[tgLot.Lot.LotPlanIdx].Blocks[tgLot.Lot.BlockIdx].Lots;
            for (int i = 0; i < lots.Count; i++)
                if (lots[i].ElementId == elementId)
                    lots[i] = tgLot.Lot;
            drawing.Changed = true;
        }

       

        public void Keyin(string Keyin)
        {
        }

        /// <summary>
        /// Also called by DataPoint once a pick resolves, which ends the command.
        /// </summary>
        public void Reset()
        {
            comApp.CommandState.StartDefaultCommand();
        }

       
    
    }
}
