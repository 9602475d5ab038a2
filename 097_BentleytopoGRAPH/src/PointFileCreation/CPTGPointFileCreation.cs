/*
 * Collects the selected elements of the active model that are topographic points and copies each
 * one's name, description and X, Y, Z into a new topographic document created from the current
 * project. If at least one point was copied, it shows a new-document dialog. On OK it serializes
 * the document, writes the bytes into the project model and registers the document with the
 * project. The constructor only stores its arguments; Execute does all the work.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using TortaTix.Point;
using TortaTix.Surveying.Coordinates;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.PointFileCreation {
    public class CPTGPointFileCreation {
        Bentley.MicroStation.AddIn pAddIn;
        CPGraphDoc currentDrawingDoc;
        CPProjectDoc currentProjectDoc;
        /// <summary>
        /// Handed unchanged to the new-document dialog.
        /// </summary>
        List<String> existingDocNames;

        public CPTGPointFileCreation(AddIn pAddIn, CPProjectDoc currentProjectDoc, CPGraphDoc currentDrawingDoc, List<string> existingNames)
        {
            this.pAddIn = pAddIn;
            this.currentDrawingDoc = currentDrawingDoc;
            this.currentProjectDoc = currentProjectDoc;
            this.existingDocNames = existingNames;
        }

        public void Execute()
        {
            var ss = Utilities.ComApp.ActiveModelReference.GetSelectedElements();

            CPGraphDocTopographic newCoordsDoc;

            // Created before scanning, so it exists even when no point is found; it is only saved
            // and added inside the branch below.
            newCoordsDoc = (CPGraphDocTopographic)this.currentProjectDoc.CreateGraphDoc(GraphDocType.Topographic,"Nome", "");

            while (ss.MoveNext())
            {
                // Selected elements that are not topographic points are skipped.
                if (ss.Current.IsCPTGPoint())
                {
                    CPTopographicPoint p = ss.Current.AsCPTopographicPoint();
                    // Copies plain values, so the new document keeps no link to the drawing
                    // elements.
                    newCoordsDoc.CoordinatePoints.Add(new CPCoordinate(p.Name, p.Description, p.Point.X, p.Point.Y, p.Point.Z));
                }
            }
            if (newCoordsDoc.CoordinatePoints.Count > 0)
            {
                DlgNewDocument dlgCoordinates = new DlgNewDocument(CPTG3DStrings.SavePointToFile,
                    newCoordsDoc, currentProjectDoc.Folder, existingDocNames, CPTG3DStrings.String58, true);
                // Cancelling returns before anything is written to the project.
                if (dlgCoordinates.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                byte[] docBytes = newCoordsDoc.SaveToMemory();
                // The serialized bytes are stored under the document's file ID first, and only
                // then is the document added to the project.
                currentProjectDoc.WriteDataToProjectModel(newCoordsDoc.GraphDocFileID, docBytes);
                currentProjectDoc.AddDocument(newCoordsDoc);
            }
        }
    }
}
