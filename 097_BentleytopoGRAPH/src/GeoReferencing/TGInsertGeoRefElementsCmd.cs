/*
 * Loads the georeferencing parcel stored for the current drawing and produces georeferencing
 * output from it, according to the requested operation, as a MicroStation primitive command. The
 * constructor does all setup: it finds the model by the drawing's name, reads the parcel id,
 * fetches that element, rebuilds a CPTGParcel from its stored construction data, reloads the
 * traverse elements and converts the traverse into topographic and geodetic points. Operations
 * that need no location run at once in the constructor. The azimuth table, orientation frame and
 * sheet operations wait for a data point, and DataPoint serves them from the parcel kept in
 * fields. MessagePrompt sets the status bar text for those point-driven operations.
 */
using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;

using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;

using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;

using SysaNix;
using CPControls;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Surveying;

using CPGraphic.Document;
using CPGraphic.Style;
using System;
using System.Collections.Generic;

using Bentley.topoGRAPH.EngineViewer.Managers;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.GeoReferencing
{
    /// <summary>
    /// Realiza a criação do elementos de georeferenciamento
    /// </summary>
    internal class TGInsertGeoRefElementsCmd : IPrimitiveCommandEvents
    {
        // MicroStation
        protected AddIn m_AddIn;

        protected Application m_App;

        // elementos de georeferenciamento 
        private List<ChainableElement> RampHeader = new List<ChainableElement>();
        private List<ChainableElement> RampFooter = new List<ChainableElement>();

        private TgGeoOperationId operationID;
        private CPGraphDoc CurrentGraphDoc;
        private Application comApp = Utilities.ComApp;
        /// <summary>
        /// Stays null when the constructor stops early (no drawing, zero parcel id or no element),
        /// and DataPoint then ignores every point.
        /// </summary>
        private CPTGParcel selectedTGParcel;

        public TGInsertGeoRefElementsCmd(AddIn pAddIn, TgGeoOperationId opeId, CPGraphDoc currentGraphDoc)
        {
            this.operationID = opeId;
            this.m_App = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            m_AddIn = pAddIn;
            CurrentGraphDoc = currentGraphDoc;

            // Returning here still lets StartPrimitive activate the command, but with no parcel
            // loaded nothing is ever drawn.
            if (CurrentGraphDoc == null)
            {
                CPUserMessage.ShowError(ManagersStrings.SelectADrawing);
                return;
            }

            var model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(currentGraphDoc.Name);

            // captura o parcel definido para o arquivo atual
            ulong idParcel = model.Elements.GetParcel();

            // A zero id ends setup before any element lookup, leaving selectedTGParcel null.
            if (idParcel == 0)
                return;

            // captura o elemento pelo ID
            var iModel = Utilities.ComApp.ActiveModelReference;
            // The stored id is unsigned, so it is cast to long for the COM lookup and cast back to
            // ulong when the attribute data is read.
            var iElm = iModel.GetElementByID((long)idParcel);
            if (iElm == null)
                return;

            // ler os dados do xAttribute 
            var connectionData = TGXAttribute.ReadConstructionData(model, (ulong)iElm.ID);
            // The parcel is rebuilt from the bytes held in the element's XAttribute, and
            // DrawingDoc points its drawing methods at the current drawing.
            selectedTGParcel = new CPTGParcel();
            selectedTGParcel.ReadFromMemory(connectionData);
            selectedTGParcel.DrawingDoc = CurrentGraphDoc;

            // carrega os elementos do traverso para ser possivel desenhar
            selectedTGParcel.TraverseObjects.Clear();
            // The traverse list is cleared first and then refilled with one live element per
            // stored id, in ElementIDList order, so the drawing methods see the current elements.
            foreach (var id in selectedTGParcel.Parcel.ElementIDList)
            {
                Element element = comApp.ActiveModelReference.GetElementByID((long)id);

                selectedTGParcel.TraverseObjects.Add(element);
            }

            // geoPoints is filled by reference during the conversion: the return value becomes the
            // topographic points, and a new collection built from geoPoints becomes the geodetic
            // points.
            CPTopographicPointCollection geoPoints = new CPTopographicPointCollection();
            // faz a conversao do parcel registrado para vertices topograficos com dados geodesicos
            selectedTGParcel.Parcel.TraverseTopogPoints = selectedTGParcel.ConvertToTopographical(ref geoPoints);
            selectedTGParcel.Parcel.TraverseGeodeticPoints = new CPTopographicPointCollection(geoPoints);

            // Azimuth/distance labels, metes and bounds, data sheet, monograph, cartographic sheet
            // and ODS sheet are produced here, before the command is even active.
            if (operationID == TgGeoOperationId.InsertAzimDistance)
            {
                // insere o azoleames em carta
                selectedTGParcel.DrawAzimuthsAndDistances();
            }
            else
            if (operationID == TgGeoOperationId.InsertAzimDistTable || operationID == TgGeoOperationId.InsertOrientation || operationID == TgGeoOperationId.ParceSheetCreation)
            {
                // The table, orientation and sheet operations only reset the cursor here, because
                // their drawing needs a location and is done in DataPoint.
                comApp.CommandState.SetDefaultCursor();
                Reset();
            }
            else if (operationID == TgGeoOperationId.CreateMetesAndBounds)
            {
                selectedTGParcel.CreateMetesAndBounds();
            }
            else if (operationID == TgGeoOperationId.CreateDataSheet)
            {
                selectedTGParcel.CreateBoundsDataSheet();
            }
            else if (operationID == TgGeoOperationId.CreateMonograph)
            {
                selectedTGParcel.CreateVetertxMonograph();
            }
            else if (operationID == TgGeoOperationId.CreateCartographicSheet)
            {
                selectedTGParcel.CreateCartographicSheet();
            }
            else if (operationID == TgGeoOperationId.CreateOdsSheet)
            {
                selectedTGParcel.CreateOdsSheet();
            }

            comApp.CommandState.SetDefaultCursor();

            //mostra a instrução na status bar
            MessagePrompt();
        }

        /// <summary>
        /// Cria a instancia e inicializa o comando primitivo
        /// </summary>
        /// <param name="pAddIn"></param>
        internal static void StartInsertGeoRefElementsCommand(AddIn pAddIn, TgGeoOperationId opeId, CPGraphDoc currentGraphDoc)
        {
            // The constructor runs completely before StartPrimitive, so any immediate operation
            // has already finished when the command becomes active.
            Bentley.MicroStation.InteropServices.Utilities.ComApp.CommandState.StartPrimitive(new TGInsertGeoRefElementsCmd(pAddIn, opeId, currentGraphDoc), false);
        }

        #region IPrimitiveCommandEvents  ***********************************************************************

        /// <summary>
        /// Sets the prompt again when the primitive starts, since the constructor's prompt comes
        /// before the command is active.
        /// </summary>
        public void Start()
        {
            // mensagem status bar
            MessagePrompt();
        }

        public void Cleanup()
        {
        }

        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
        }

        /// <summary>
        /// Nothing here ends the command, so each further data point repeats the operation at the
        /// new location.
        /// </summary>
        public void DataPoint(ref Point3d Point, View View)
        {
            if (selectedTGParcel == null)
                return;

            if (operationID == TgGeoOperationId.InsertAzimDistTable)
            {
                // desenha a tabela de azimutes e distancias
                selectedTGParcel.DrawTableAzimuthDistance(Point);
            }
            else
            if (operationID == TgGeoOperationId.InsertOrientation)
            {
                // desenha o quadro de orientação
                selectedTGParcel.CreateOrientationFrame(Point);
            }
            else if (operationID == TgGeoOperationId.ParceSheetCreation)
            {
                // cria uma folha na localizacao
                CPPoint3D origin = new CPPoint3D(Point.X, Point.Y, Point.Z);
                // The clicked point becomes the sheet origin.
                CPSheet Location = new CPSheet(origin);
                var model = TGApplication.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentGraphDoc.Name);

                // The current sheet style object is changed in place: the mesh and all four edge
                // flags are turned off, and its mesh type is set to none before these values are
                // passed to the sheet.
                CPStyleSheetStyle sheetStyle = (CPStyleSheetStyle)CurrentGraphDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);
                // Estilo de folhas flexiveis
                sheetStyle.ShowMesh = false;
                sheetStyle.ShowTop = false;
                sheetStyle.ShowBottom = false;
                sheetStyle.ShowLeft = false;
                sheetStyle.ShowRight = false;
                sheetStyle.MeshType = SheetMeshType.None;

                // The sheet is built with a rotation of Math.PI / 2.0 radians, that is 90 degrees,
                // and the same angle is passed to CreateSheet below.
                var tgsheet = new CPTGSheet(CurrentGraphDoc, Location, Math.PI / 2.0, sheetStyle.MeshType, sheetStyle.MeshCrossSize, sheetStyle.ShowMesh, sheetStyle.ShowTop, sheetStyle.ShowBottom, sheetStyle.ShowLeft, sheetStyle.ShowRight, sheetStyle.HorizontalLabel, sheetStyle.VerticalLabel, sheetStyle.Name, sheetStyle.LineElementTemplate, sheetStyle.LabelTextStyleName);
                tgsheet.Model = model;

                // The placement point comes from the sheet's own origin, which was copied from the
                // clicked point.
                Point3d pt = comApp.Point3dFromXYZ(Location.PtOrigin.X, Location.PtOrigin.Y, Location.PtOrigin.Z);
                // An empty or null element list means nothing was drawn, so no sheet element is
                // created and no data is written.
                List<Element> list = tgsheet.DrawSheet();

                // inserido a criação do elemento no arquivo
                if (list == null || list.Count == 0)
                    return;

                // The EC connection is opened before CreateSheet, which returns an EC instance for
                // the element's extended data.
                model.InitECConnection();

                IECInstance extendedDataInstance = null;
                // The drawn elements are grouped into one element named "Sheet_Element", and
                // WriteConstructionData then stores the sheet's data on it, in the same way the
                // parcel's data is read back in the constructor.
                var element = TGApplication.Instance.ElementFactory.CreateSheet(model, "Sheet_Element", list.ToArray(), pt, Math.PI / 2.0, false, out extendedDataInstance, sheetStyle);
                tgsheet.WriteConstructionData(model, element);
            }
        }

        public void Keyin(string Keyin)
        {
        }

        public void Reset()
        {
        }

        #endregion

        #region  Acesso a MicroStation  ***********************************************************************

        /// <summary>
        /// Operations without a location step get an empty message, which clears any earlier
        /// prompt.
        /// </summary>
        private void MessagePrompt()
        {
            Application currentApp = Utilities.ComApp;

            string msg = "";
            if (operationID == TgGeoOperationId.InsertAzimDistTable)
            {
                msg = ManagersStrings.SelectTableLocation;
            }
            else if (operationID == TgGeoOperationId.InsertOrientation)
            {
                msg = ManagersStrings.SelectOrientationFrameLocation;
            }
            else if (operationID == TgGeoOperationId.ParceSheetCreation)
            {
                msg = ManagersStrings.SelectSheetLocation;
            }

            currentApp.ShowPrompt(msg);
        }
        #endregion
    }
}
