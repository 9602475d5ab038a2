/*
 * Loads the parcel recorded for the model that matches a drawing document, then edits or deletes
 * it as soon as the object is constructed. The constructor does all the work. It finds the model
 * by the document name, resolves the stored parcel id to an element of the active model, reads
 * that element's construction data into a CPTGParcel, and dispatches on the requested operation.
 * Editing writes the parcel back only when the dialog returns OK. Deleting empties the parcel's
 * cell, drops it from the model's element list and removes its georeference levels.
 */
using System;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;
using CPGraphic.Document;
using SysaNix;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.LandLot;
using CPGraphic.GraphObject;
using TortaTix.Surveying;
using TortaTix.GeoReferencing;
using Bentley.topoGRAPH.Core;
using Application = Bentley.Interop.MicroStationDGN.Application;

using Bentley.topoGRAPH.EngineViewer.Managers;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.GeoReferencing
{
    public class TGParcelManagement
    {
        /// <summary>
        /// Set only after the parcel element has been found, so EditParcel can rely on it; an early
        /// return in the constructor leaves it unset.
        /// </summary>
        private CPGraphDoc currentDrawingDoc;
        private ITGModel currentModel;

        public TGParcelManagement(ParcelOperationId opeToExecute, CPGraphDoc drawingDoc)
        {
            currentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(drawingDoc.Name);

            // Zero means the model holds no parcel, and the constructor stops here.
            ulong parcelId = currentModel.Elements.GetParcel();
            if (parcelId == 0) 
                return;

            Element parcelEle = Utilities.ComApp.ActiveModelReference.GetElementByID((long)parcelId);
            if (parcelEle == null)
                return;

            currentDrawingDoc = drawingDoc;
            byte[] img = TGXAttribute.ReadConstructionData(currentModel, (ulong)parcelEle.ID);
            CPTGParcel tgParcel = new CPTGParcel();
            tgParcel.ReadFromMemory(img);

            if (opeToExecute == ParcelOperationId.ParcelEdition)
            {
                // Rebuilds the traverse list from the stored element ids, so the dialog works on
                // the elements now in the active model.
                tgParcel.TraverseObjects.Clear();
                foreach (ulong linkId in tgParcel.Parcel.ElementIDList)
                {
                    Element traverse = Utilities.ComApp.ActiveModelReference.GetElementByID((long)linkId);
                    tgParcel.TraverseObjects.Add(traverse);
                }

                EditParcel(tgParcel);
            }
            else if (opeToExecute == ParcelOperationId.ParcelDelete)
                DeleteParcel(tgParcel);
        }
        /// <summary>
        /// None matches neither branch in the constructor, so only the parcel is read.
        /// </summary>
        public enum ParcelOperationId
        {
            None,
            ParcelDelete,
            ParcelEdition,
        }
        private void EditParcel(CPTGParcel tgParcel)
        {
            DlgGraphParcel dlgGraphParcel = new DlgGraphParcel(tgParcel, this.currentDrawingDoc, false);

            // Si el usuario presionó OK, entonces actualiza el Attribute
            if (dlgGraphParcel.ShowDialog() == DialogResult.OK)
            {
                // The edited parcel is serialized and stored again under its own element id and
                // construction data type.
                byte[] bytes = tgParcel.SaveToMemory();
                TGXAttribute.UpdateConstructionData(currentModel, bytes, bytes.Length, tgParcel.ElementId, tgParcel.ConstructionDataType);
            }
        }

        private void DeleteParcel(CPTGParcel tgParcel)
        {
            // Nothing is removed unless the user answers Yes.
            if (CPUserMessage.ShowQuestion(ManagersStrings.WantEraseParcel) == DialogResult.Yes)
            {
                Application app = Utilities.ComApp;
                ModelReference model = app.ActiveModelReference;
                CellElement cell =  model.GetElementByID((long)tgParcel.ElementId) as CellElement;

                // Every child of the cell is removed, Rewrite commits the emptied cell, then the
                // cell goes from the model with its construction data, as the lots' cells do.
                cell.ResetElementEnumeration();
                while (cell.MoveToNextElement(false, 0))
                    cell.DeleteCurrentElement();
                cell.Rewrite();
                currentModel.Elements.Delete(tgParcel.ElementId);
                tgParcel.DeleteGeoreferenceLevels();

                // Only the in-memory parcel is reset; the stored data has already been removed
                // with the cell.
                tgParcel.Parcel = new CPParcel();
            }
        }
    }
}
