/*
 * A MicroStation primitive command that lets the user pick a parcel cell in a view and then edits
 * or deletes it, depending on the operation chosen when the command was started.
 * StartSelectTGParcelCommand hands a new instance to CommandState.StartPrimitive. MicroStation
 * then calls Start, which sets the locate cursor, and DataPoint for each click. DataPoint locates
 * the element under the point and checks its stored type attribute to confirm it is a parcel. It
 * then reads the parcel's construction data, rebuilds its traverse elements and runs the same edit
 * or delete steps as TGParcelManagement. Reset, Keyin, Dynamics and Cleanup do nothing.
 */
using System;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using SysaNix;
using Bentley.topoGRAPH.Dialogs.LandLot;
using System.Windows.Forms;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.Core;
using Application = Bentley.Interop.MicroStationDGN.Application;
using View = Bentley.Interop.MicroStationDGN.View;

using Bentley.topoGRAPH.EngineViewer.Managers;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.GeoReferencing
{
    class TGParcelSelectionCmd : IPrimitiveCommandEvents
    {
        /// <summary>
        /// A separate type from TGParcelManagement.ParcelOperationId, so values of one cannot be
        /// passed where the other is expected without a cast.
        /// </summary>
        public enum ParcelOperationId
        {
            None,
            ParcelDelete,
            ParcelEdition,
        }

        protected MicroStation.AddIn m_AddIn;
        private ParcelOperationId operationID;
        /// <summary>
        /// Read from Utilities.ComApp when the instance is created and used for all locate, prompt
        /// and model calls.
        /// </summary>
        Application comApp = Utilities.ComApp;
        /// <summary>
        /// May be null; DataPoint checks it on every click before doing anything else.
        /// </summary>
        private CPGraphDoc CurrentGraphDoc;

        internal static void StartSelectTGParcelCommand(MicroStation.AddIn pAddIn, ParcelOperationId opeId, CPGraphDoc currentGraphDoc)
        {
            // The new instance receives MicroStation's command events until another command
            // replaces it.
            Utilities.ComApp.CommandState.StartPrimitive(new TGParcelSelectionCmd(pAddIn, opeId, currentGraphDoc), false);
        }

        public TGParcelSelectionCmd(MicroStation.AddIn pAddIn, ParcelOperationId opeId, CPGraphDoc currentGraphDoc)
        {
            operationID = opeId;
            m_AddIn = pAddIn;
            CurrentGraphDoc = currentGraphDoc;
            // Only editing shows a prompt; a delete command starts without one.
            if (operationID == ParcelOperationId.ParcelEdition)
                Utilities.ComApp.ShowPrompt(ManagersStrings.Select_Parcel);
        }
        public void Start()
        {
            comApp.CommandState.SetLocateCursor();
        }

        public void Cleanup()
        {
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {

        }

        public void DataPoint(ref Point3d Point, View View)
        {
            if (this.CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError(ManagersStrings.Please_select_one_Drawing);
                return;
            }

            CommandState cmdState = comApp.CommandState;
            // Only an element found at the clicked point can lead to an edit or delete.
            Element element = cmdState.LocateElement(Point, View, true);
            if (element == null)
            {
                Element[] exInners = new Element[0];
                TGViewManager viewMngr = new TGViewManager();
                int iViewNo = viewMngr.GetSelectedView() + 1; //Esta view es uno más que la numeración de los Views que estoy manejando
                // The element stays null on this path, so the parcel checks below are skipped for
                // this click.
                comApp.GetFloodBoundary(ref exInners, null, ref Point, iViewNo, false);
            }

            // Parcels are stored as cells, so any other element type is ignored.
            if (element != null && element.IsCellElement())
            {
                ITGModel mod = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(this.CurrentGraphDoc.Name);
                // The type comes from the attribute stored on the element in the model matched by
                // the document name, not from the element's geometry.
                GraphType typeGraph = TGXAttribute.ReadTypeElement(mod, (ulong)element.ID);

                if (typeGraph == GraphType.Parcel)
                {
                    byte[] img = TGXAttribute.ReadConstructionData(mod, (ulong)element.ID);
                    CPTGParcel tgParcel = new CPTGParcel();
                    tgParcel.ReadFromMemory(img);

                    // Traverse elements are rebuilt from the stored id list so the dialog shows
                    // the elements now in the active model.
                    tgParcel.TraverseObjects.Clear();
                    foreach (ulong linkId in tgParcel.Parcel.ElementIDList)
                    {
                        Element traverse = comApp.ActiveModelReference.GetElementByID((long)linkId);
                        tgParcel.TraverseObjects.Add(traverse);
                    }
                    if (operationID == ParcelOperationId.ParcelEdition)
                    {
                        DlgGraphParcel dlgGraphParcel = new DlgGraphParcel(tgParcel, this.CurrentGraphDoc, false);

                        // Si el usuario presionó OK, entonces actualiza el Attribute
                        if (dlgGraphParcel.ShowDialog() == DialogResult.OK)
                        {
                            byte[] bytes = tgParcel.SaveToMemory();
                            // Written back under the parcel's own element id and construction data
                            // type, replacing the earlier data.
                            TGXAttribute.UpdateConstructionData(mod, bytes, bytes.Length, tgParcel.ElementId, tgParcel.ConstructionDataType);
                        }
                    }
                    else if (operationID == ParcelOperationId.ParcelDelete)
                    {
                        // Deletion runs only when the user answers Yes.
                        if (CPUserMessage.ShowQuestion(ManagersStrings.WantEraseParcel) == DialogResult.Yes)
                        {
                            ModelReference model = comApp.ActiveModelReference;
                            // Fetched again by id from the active model so the cell's children can
                            // be enumerated and deleted.
                            CellElement cell = model.GetElementByID(element.ID) as CellElement;

                            // Each child is removed in turn, and Rewrite commits the emptied cell
                            // to the model.
                            cell.ResetElementEnumeration();
                            while (cell.MoveToNextElement(false, 0))
                                cell.DeleteCurrentElement();
                            cell.Rewrite();
                            tgParcel.DeleteGeoreferenceLevels();

                            // Resets only the in-memory parcel object.
                            tgParcel.Parcel = new TortaTix.GeoReferencing.CPParcel();
                        }
                    }
                }
            }
        }

        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
        }
    }
}
