/*
 * Runs as a MicroStation primitive command whose behaviour is picked by an operation id: ramp,
 * sheet, table or graphic scale creation. MicroStation drives it through Start, Dynamics,
 * DataPoint, Reset and Cleanup, and DataPoint and Reset move each operation through its steps
 * before calling a private builder. Ramps collect crest elements and then, after a reset, foot
 * elements, with selectingHeader marking the phase; sheets take two clicks, and the first is
 * cached in cachedPoint. Each builder reads the drawing's current style, makes the elements, turns
 * them into a cell through the element factory, attaches construction data and puts the cell on
 * the active level.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Style;

using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.ECObjects.Instance;
using View = Bentley.Interop.MicroStationDGN.View;
using Application = Bentley.Interop.MicroStationDGN.Application;
using Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs;
using ITGModel = Bentley.topoGRAPH.Core.ITGModel;
using TGXAttribute = Bentley.topoGRAPH.Core.TGXAttribute;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Support;
using TortaTix.General;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;
#endregion

namespace  Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// Classe para tratar do comando de criação de objetos no microstation
    /// </summary>
    internal class CPObjectCreationCmd : IPrimitiveCommandEvents
    {
        /// <summary>
        /// First sheet corner from the first data point; it is read only while hasCachedPoint is
        /// true, both as the sheet origin and as the start of the rotation direction in
        /// CachedAngleTo.
        /// </summary>
        protected Point3d cachedPoint;
        /// <summary>
        /// Set by the first sheet click and cleared after the second click has built the sheet;
        /// Dynamics and CreateSheetForDynamics use it to tell whether a corner is already fixed.
        /// </summary>
        protected bool hasCachedPoint;
        
        protected AddIn m_AddIn;
        protected Application m_App;
        /// <summary>
        /// Picks the branch taken in every event handler; Reset sets it to None after a sheet
        /// operation, and after that no branch in this class matches.
        /// </summary>
        private TgOperationId operationID;
        /// <summary>
        /// May be null; DataPoint then shows an error and does nothing, and Dynamics draws nothing,
        /// so the builders run only when a drawing is present.
        /// </summary>
        private CPGraphDoc CurrentDrawingDoc;

        /// <summary>
        /// method for instance the place Point object
        /// </summary>
        /// <param name="pAddIn">addin for this plugin</param>
        /// <param name="currentGraphDoc">associate drawing</param>
        internal static void StartPrimitiveCommand(AddIn pAddIn, TgOperationId opeId, CPGraphDoc currentGraphDoc)
        {
            // Each call makes a fresh command object, so the ramp lists, the ramp phase and the
            // cached corner start empty for every new command.
            var toolCmd = new CPObjectCreationCmd(pAddIn, opeId, currentGraphDoc);
            Application app = Utilities.ComApp;
            app.CommandState.StartPrimitive(toolCmd);
        }
        
        /// <summary>
        /// Crest elements picked while selectingHeader is true; the start point of the first entry
        /// becomes the ramp cell origin. Every accepted pick is appended, so picking one element
        /// twice stores it twice.
        /// </summary>
        private List<ChainableElement> RampHeader = new List<ChainableElement>();
        
        /// <summary>
        /// Foot elements picked after the first Reset that found at least one crest element.
        /// </summary>
        private List<ChainableElement> RampFooter = new List<ChainableElement>();

        private Application comApp = Utilities.ComApp;

        /// <summary>
        /// Ramp phase flag: true while crest elements are picked, and set to false by Reset once
        /// RampHeader has entries; nothing in this class sets it back to true.
        /// </summary>
        private bool selectingHeader = true;

        /// <summary>
        /// construtor for colocation command
        /// </summary>
        /// <param name="pAddIn">according addin</param>
        /// <param name="currentGraphDoc">associate drawing</param>
        public CPObjectCreationCmd(AddIn pAddIn, TgOperationId opeId, CPGraphDoc currentGraphDoc)
        {
            operationID = opeId;
            m_App = Utilities.ComApp;
            m_AddIn = pAddIn;
            CurrentDrawingDoc = currentGraphDoc;
        }

        ////////////////////////////////////////////////////////////////////////////////////
        //                        Implementação de IPrimitiveCommandEvents                //
        ////////////////////////////////////////////////////////////////////////////////////
        
        /// <summary>
        /// Actions when command starts
        /// </summary>
        public void Start()
        {
            // Ramp creation picks existing elements, so it uses the locate cursor and returns
            // early, which skips AccuSnap and dynamics.
            if (operationID == TgOperationId.RampCreation)
            {
                comApp.CommandState.SetLocateCursor();
                // Start shows the prompt for whichever ramp phase is current.
                if (selectingHeader)
                    comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectCrestElement;
                else
                    comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectFootElement;
                return;
            }
            else
            {
                // The other operations place points, so AccuSnap is enabled to let data points
                // snap to existing geometry.
                comApp.CommandState.EnableAccuSnap();
            }

            // Only sheet creation starts dynamics here, and those dynamics feed the sheet preview
            // in Dynamics.
            if (operationID == TgOperationId.SheetCreation)
            {
                comApp.CommandState.StartDynamics();
            }
        }
        
        /// <summary>
        /// Actions when the command cleansup
        /// </summary>
        public void Cleanup()
        {
            // Stops dynamics whether or not Start began them.
            comApp.CommandState.StopDynamics();
        }
        
        /// <summary>
        /// Progress the command when dynamics need to be drawn
        /// </summary>
        /// <param name="pPoint"></param>
        /// <param name="iView"></param>
        /// <param name="drawMode"></param>
        public void Dynamics(ref Point3d pPoint, View iView, MsdDrawingMode drawMode)
        {
            if (operationID == TgOperationId.SheetCreation && CurrentDrawingDoc != null)
            {
                // Rebuilds a temporary sheet border on every cursor move; the border is anchored
                // at the cached corner once there is one, and at the cursor before that.
                LineElement le = CreateSheetForDynamics(pPoint);               
                le.Redraw(drawMode);

                // Once the first corner is fixed, a line from that corner to the cursor shows the
                // direction that sets the sheet rotation.
                if (hasCachedPoint)
                {
                    LineElement el = m_App.CreateLineElement2(null, cachedPoint, pPoint);
                    el.Redraw(drawMode);
                }
            }
            else if (operationID == TgOperationId.GraphicScaleCreation && CurrentDrawingDoc != null)
            {
                // Builds a whole graphic scale at the cursor with the current scale style and
                // redraws its elements as a preview; nothing is written to the model here.
                CPPoint3D pCPPt = new CPPoint3D(pPoint.X, pPoint.Y, pPoint.Z);
                CPGrScale geomGrScale = new CPGrScale(pCPPt);

                ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);
                CPStyleGraphicScaleStyle scaleStyle = (CPStyleGraphicScaleStyle)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.GraphicScaleStyle);
                CPTGGrScale scale = new CPTGGrScale(CurrentDrawingDoc, geomGrScale, scaleStyle.Width, scaleStyle.Height, scaleStyle.Name, scaleStyle.LineElementTemplate, scaleStyle.LabelTextStyleName);
                List<Element> Scale_el = scale.DrawScale();
                
                foreach (var el in Scale_el)
                    el.Redraw(drawMode);
            }
        }

        /// <summary>
        /// Actions when a DataPoint needs to be entered
        /// </summary>
        /// <param name="Point"></param>
        /// <param name="View"></param>
        public void DataPoint(ref Point3d Point, View View)
        {
            if (CurrentDrawingDoc == null)
            {
                CPUserMessage.ShowError(TGObjectCreationStrings.SelectADrawing, "");
                return;
            }

            CommandState CmdState = comApp.CommandState;

            // One locate serves both the ramp picks and the table and scale anchoring below.
            Element foundElement = CmdState.LocateElement(Point, View, true);

            // Ramp picks accept only chainable elements; the highlight marks a pick until Reset
            // clears it after the ramp is built.
            if (operationID == TgOperationId.RampCreation && foundElement != null && foundElement.IsChainableElement())
            {
                // Mudar a linha para a cor de highlight
                foundElement.IsHighlighted = true;

                // Guardar o elemento no respectivo array
                ChainableElement el = foundElement.AsChainableElement();
                // Elements with zero length are not stored, so they add nothing to the ramp.
                if(el.Length > 0)
                {
                    // The current phase decides the list: crest elements go to RampHeader and foot
                    // elements to RampFooter.
                    if (selectingHeader)
                        RampHeader.Add(foundElement.AsChainableElement());
                    else
                        RampFooter.Add(foundElement.AsChainableElement());
                }
            }

            if (operationID == TgOperationId.SheetCreation)
            {
                // The first click only stores the corner and returns; the sheet is built on the
                // second click.
                if (!hasCachedPoint)
                {
                    cachedPoint = Point;                                      
                    hasCachedPoint = true;
                    return;
                }

                // The sheet origin is the cached first corner; the second point only fixes the
                // rotation.
                TortaTix.BasicObjects.CPSheet geomSheet = new TortaTix.BasicObjects.CPSheet(new CPPoint3D(cachedPoint.X, cachedPoint.Y, cachedPoint.Z));
                // hasCachedPoint is still true during this call, and CreateGraphicSheet needs that
                // so CachedAngleTo measures from the first corner; clearing it first would give an
                // angle of 0 and a rotation of π/2 for every sheet.
                CreateGraphicSheet(geomSheet, Point);
                hasCachedPoint = false;
            }

            if(operationID == TgOperationId.TableCreation || operationID == TgOperationId.GraphicScaleCreation)
            {
                CPPoint3D referencePoint = null;
                // A click on a chainable element anchors at that element's start point, and a
                // click anywhere else anchors at the click itself. For a line from (5,5,0) to
                // (9,5,0) the anchor is (5,5,0) wherever along the line the click falls.
                if(foundElement == null || !foundElement.IsChainableElement())
                {
                    referencePoint = new CPPoint3D(Point.X, Point.Y, Point.Z);
                }
                else
                {
                    ChainableElement locatedEle = foundElement.AsChainableElement();
                    referencePoint = new CPPoint3D(locatedEle.StartPoint.X, locatedEle.StartPoint.Y, locatedEle.StartPoint.Z);
                }
                
                if (operationID == TgOperationId.TableCreation)
                {
                    TortaTix.BasicObjects.CPTable geomTable = new TortaTix.BasicObjects.CPTable(null, referencePoint);

                    // The dialog works with the current Table style, and only an OK result builds
                    // the table; CreateTable then reads the separate TableStyle style.
                    CPStyleTable tableStyle = (CPStyleTable)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.Table);
                    DlgInsertTGTable dlgTab = new DlgInsertTGTable(geomTable, tableStyle);
                    if (dlgTab.ShowDialog() == DialogResult.OK)                  
                        CreateTable(dlgTab.GeomTable);
                }
                else if (operationID == TgOperationId.GraphicScaleCreation)
                {
                    // A graphic scale needs no dialog and is built at once at the anchor point.
                    CPGrScale geomGrScale = new CPGrScale(referencePoint);
                    CreateGraphicScale(geomGrScale);
                }
            }
        }

        /// <summary>
        /// Actions when a key-in is entered
        /// </summary>
        public void Keyin(string Keyin)
        {
        }
        
        /// <summary>
        /// Actions when the RESET button is pressed
        /// </summary>
        public void Reset()
        {
            // Dynamics are stopped before any branch runs, so a reset ends the current preview.
            comApp.CommandState.StopDynamics();

            if (operationID == TgOperationId.RampCreation)
            {
                // In the crest phase, a reset with no crest picked ends the command; otherwise it
                // moves to the foot phase and prompts for foot elements.
                if (selectingHeader)
                {
                    if(RampHeader.Count == 0)
                    {
                        comApp.CommandState.StartDefaultCommand();
                    }
                    else
                    {
                        selectingHeader = false;
                    }

                    comApp.MessageCenter.StatusPrompt = TGObjectCreationStrings.SelectFootElement;
                    comApp.CommandState.SetLocateCursor();
                    
                    return;
                }   
                else if(RampFooter.Count == 0)
                {
                    // A reset in the foot phase with no foot element picked ends the command
                    // without building a ramp.
                    comApp.CommandState.StartDefaultCommand();                    
                }
                else           
                {
                    // With both lists filled, the ramp is built, the picks are unhighlighted and
                    // both lists are cleared, and then the default command ends this one.
                    CreateRamp();

                    // Repor o estado dos elementos da base de dados em termos de cor 
                    foreach (ChainableElement cel in RampHeader)
                    {
                        // IsHighlighted is reached through Element, so each chainable element is
                        // cast back to it.
                        var el = (Element)cel;
                        el.IsHighlighted = false;
                    }
                    foreach (ChainableElement cel in RampFooter)
                    {
                        var el = (Element)cel;
                        el.IsHighlighted = false;
                    }

                    RampHeader.Clear();
                    RampFooter.Clear();

                    comApp.CommandState.StartDefaultCommand();
                }
            }

            if (operationID == TgOperationId.SheetCreation)
            {
                // After a sheet reset the default cursor comes back and operationID becomes None,
                // so later events in this command do nothing.
                comApp.CommandState.SetDefaultCursor();
                operationID = TgOperationId.None;
            }
         }

        /// <summary>
        /// Uses both ramp lists as they stand; Reset calls it only when each list holds at least
        /// one element, which keeps RampHeader[0] below valid.
        /// </summary>
        private void CreateRamp()
        {
            if (CurrentDrawingDoc != null)
            {
                // The model is looked up by the drawing's name.
                ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);
                CPStyleRampStyle rampStyle = (CPStyleRampStyle)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.RampStyle);
                TortaTix.BasicObjects.CPRamp geomRamp = new TortaTix.BasicObjects.CPRamp();

                CPTGRamp ramp = new CPTGRamp(CurrentDrawingDoc, geomRamp, RampHeader, RampFooter,
                                             rampStyle.MajorTracePercent, rampStyle.MinorTracePercent,
                                             rampStyle.Distance, rampStyle.FixCrossLines, rampStyle.FixBigSpaces, rampStyle.Name, rampStyle.LineTemplateName);

                // If the calculation yields no line, the method returns before any cell or
                // attribute is written.
                List<LineElement> ramp_le = ramp.CalculateRampElement();
                
                if (ramp_le == null || ramp_le.Count == 0)
                {
                    return;
                }
                // The EC connection is opened before the factory call, which hands back an EC
                // instance.
                CurrentModel.InitECConnection();
                IECInstance ecInstance;
                Point3d p = RampHeader[0].StartPoint;
                // The returned cell id is the key for the template, the construction data and the
                // ramp links written next.
                ulong cellId = TGApplicationBase.Instance.ElementFactory.CreateRamp(CurrentModel, "Ramp_Element", ramp_le.ToArray(), p, false, out ecInstance, rampStyle);
                ramp.ElementId = cellId;
                ramp.SetElementTemplateAndTextStyle((long)cellId, CurrentModel, ramp.LineTemplateName, "");

                // The serialized ramp is stored on the cell together with its byte length and data
                // type.
                byte[] constructionData = ramp.SaveToMemory();
                TGXAttribute.AddConstructionData(CurrentModel, constructionData, constructionData.Length, cellId, ramp.ConstructionDataType);

                // Every crest element and every foot element is linked back to the ramp cell.
                WriteIdList(ramp.GetHeaderIds(), CurrentModel, ramp.ElementId);
                WriteIdList(ramp.GetFooterIds(), CurrentModel, ramp.ElementId);

                ModelReference modelRef = comApp.ActiveModelReference;
                // The cell is read back by id so it can be moved to the active level and
                // rewritten.
                CellElement cellEle = modelRef.GetElementByID((long)cellId) as CellElement;
                cellEle.Level = LevelHelper.GetActiveLevel(comApp.ActiveDesignFile);
                cellEle.Rewrite();
            }
        }
           
        /// <summary>
        /// For each element id, writes a one-entry list that holds cellId. Ids {101, 102} with cell
        /// 500 give two writes, 101→[500] and 102→[500]; an empty list writes nothing.
        /// </summary>
        private void WriteIdList(List<ulong> elementIds, ITGModel CurrentModel, ulong cellId)
        {
            foreach (ulong rampId in elementIds)
            {
                List<ulong> lstChildIds = new List<ulong>();
                lstChildIds.Add(cellId);
                TGXAttribute.WriteRampList(CurrentModel, lstChildIds.ToArray(), lstChildIds.Count, rampId);
            }
        }

        /// <summary>
        /// Builds the table from the dialog's result with the current TableStyle style, which also
        /// supplies the rotation.
        /// </summary>
        private void CreateTable(TortaTix.BasicObjects.CPTable geomTable)
        {
            if (CurrentDrawingDoc != null)
            {
                ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);
                CPStyleTableStyle tableStyle = (CPStyleTableStyle)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.TableStyle);

                CPTGTable table = new CPTGTable(CurrentDrawingDoc, geomTable, tableStyle.ShowGrid, 
                                                tableStyle.ShowColumnTitle, tableStyle.TopMargin, tableStyle.BottomMargin, 
                                                tableStyle.LeftMargin, tableStyle.RightMargin, tableStyle.Name,
                                                tableStyle.LineElementTemplate, tableStyle.LabelTextStyleName);

                // The origin is taken from the table's own origin, which DataPoint set from the
                // anchor point.
                Point3d origin = m_App.Point3dFromXYZ(geomTable.PtOrigin.X, geomTable.PtOrigin.Y, geomTable.PtOrigin.Z);
                // The rotation is set on the geometry before CreateGrid produces the elements.
                table.GeomTable.Rotation = tableStyle.Rotation;
                List<Element> lstEle = table.CreateGrid();

                if (lstEle == null || lstEle.Count == 0)
                {
                    return;
                }
                CurrentModel.InitECConnection();
                IECInstance ecInstance;
                ulong cellId = TGApplicationBase.Instance.ElementFactory.CreateTable(CurrentModel, "Table_Element", lstEle.ToArray(), origin, false, out ecInstance, tableStyle);
                table.ElementId = cellId;
                table.SetElementTemplateAndTextStyle((long)cellId, CurrentModel, table.LineTemplateName, "");

                // The table writes its own construction data, unlike ramps and scales, which go
                // through SaveToMemory.
                table.WriteConstructionData(CurrentModel, cellId);

                ModelReference modelRef = comApp.ActiveModelReference;
                CellElement cellEle = modelRef.GetElementByID((long)cellId) as CellElement;
                cellEle.Level = LevelHelper.GetActiveLevel(comApp.ActiveDesignFile);
                cellEle.Rewrite();

                //EXPERIENCIA - PARA VER O ANGULO DE ROTACAO DA TABELA
                cellEle.Redraw(MsdDrawingMode.Normal);
                cellEle.Name = "Tabela";
                // The cell is named, turned about its origin around the Z axis by the table
                // rotation in radians, and then rewritten again.
                cellEle.Rotate(ref origin, 0, 0, table.GeomTable.Rotation.Radian);
                cellEle.Rewrite();
            }
        }

        /// <summary>
        /// There is no drawing check here; DataPoint calls this only after its own null check.
        /// </summary>
        private void CreateGraphicScale(TortaTix.BasicObjects.CPGrScale geomGrScale)
        {
            ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);
            CPStyleGraphicScaleStyle scaleStyle = (CPStyleGraphicScaleStyle)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.GraphicScaleStyle);
            CPTGGrScale scale = new CPTGGrScale(CurrentDrawingDoc, geomGrScale, scaleStyle.Width, scaleStyle.Height, scaleStyle.Name, scaleStyle.LineElementTemplate, scaleStyle.LabelTextStyleName);
            
            // The origin comes from the scale geometry, which is the anchor point chosen in
            // DataPoint.
            Point3d origin = m_App.Point3dFromXYZ(geomGrScale.PtOrigin.X, geomGrScale.PtOrigin.Y, geomGrScale.PtOrigin.Z);
            List<Element> lstEle = scale.DrawScale();

            if (lstEle == null || lstEle.Count == 0)
            {
                return;
            }
            CurrentModel.InitECConnection();
            IECInstance ecInstance;
            ulong cellId = TGApplicationBase.Instance.ElementFactory.CreateGraphicScale(CurrentModel, "GraphicScale_Element", lstEle.ToArray(), origin, false, out ecInstance, scaleStyle);
            scale.ElementId = cellId;
            // Unlike the ramp and the table, the scale passes its text style name along with the
            // line template.
            scale.SetElementTemplateAndTextStyle((long)cellId, CurrentModel, scale.LineTemplateName, scale.TextStyleName);

            // Construction data is serialized and attached to the cell in the same way as for
            // ramps.
            byte[] constructionData = scale.SaveToMemory();
            TGXAttribute.AddConstructionData(CurrentModel, constructionData, constructionData.Length, cellId, scale.ConstructionDataType);
            ModelReference modelRef = comApp.ActiveModelReference;
            CellElement cellEle = modelRef.GetElementByID((long)cellId) as CellElement;
            cellEle.Level = LevelHelper.GetActiveLevel(comApp.ActiveDesignFile);
            cellEle.Rewrite();
        }
        
        /// <summary>
        /// Measures the direction in the XY plane, with Z ignored, from the cached corner to (x,
        /// y). With no cached corner it returns an angle of 0, so the sheet rotation π/2 − angle
        /// becomes π/2.
        /// </summary>
        private CPAngle CachedAngleTo(double x, double y)
        {
            if (!hasCachedPoint)
                return new CPAngle(0.0);

            CPPoint2D left = new CPPoint2D(cachedPoint.X, cachedPoint.Y);
            CPPoint2D right = new CPPoint2D(x, y);

            return new CPAngle(left, right);
        }

        /// <summary>
        /// Runs once per dynamics frame and returns only the border line, not the full sheet
        /// drawing.
        /// </summary>
        private LineElement CreateSheetForDynamics(Point3d apt)
        {
            TortaTix.BasicObjects.CPSheet geomSheet = new TortaTix.BasicObjects.CPSheet();

            ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);
            CPStyleSheetStyle sheetStyle = (CPStyleSheetStyle)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);

            // The rotation is π/2 minus the direction from the cached corner to the cursor, so the
            // preview turns as the cursor moves.
            CPTGSheet sheet = new CPTGSheet(CurrentDrawingDoc, geomSheet, Math.PI / 2 - CachedAngleTo(apt.X, apt.Y).Radian, sheetStyle.MeshType, sheetStyle.MeshCrossSize, sheetStyle.ShowMesh,
                                   sheetStyle.ShowTop, sheetStyle.ShowBottom, sheetStyle.ShowLeft, sheetStyle.ShowRight, sheetStyle.HorizontalLabel,
                                   sheetStyle.VerticalLabel, sheetStyle.Name, sheetStyle.LineElementTemplate, sheetStyle.LabelTextStyleName);

            sheet.Model = CurrentModel;

            // Before the first click the border follows the cursor; after it, the border stays on
            // the fixed corner.
            if(hasCachedPoint)
                return sheet.BorderForDynamics(cachedPoint, CurrentModel); 
            else
                return sheet.BorderForDynamics(apt, CurrentModel); 
        }

        /// <summary>
        /// Called from DataPoint on the second click while hasCachedPoint is still true; apt is
        /// that second point, and it only sets the rotation.
        /// </summary>
        private void CreateGraphicSheet(TortaTix.BasicObjects.CPSheet geomSheet, Point3d apt)
        {
            ITGModel CurrentModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentDrawingDoc.Name);
            CPStyleSheetStyle sheetStyle = (CPStyleSheetStyle)CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);
            
            CPTGSheet sheet = new CPTGSheet(CurrentDrawingDoc, geomSheet, Math.PI/2 - CachedAngleTo(apt.X, apt.Y).Radian, sheetStyle.MeshType, sheetStyle.MeshCrossSize, sheetStyle.ShowMesh,
                                   sheetStyle.ShowTop, sheetStyle.ShowBottom, sheetStyle.ShowLeft, sheetStyle.ShowRight, sheetStyle.HorizontalLabel,
                                   sheetStyle.VerticalLabel, sheetStyle.Name, sheetStyle.LineElementTemplate, sheetStyle.LabelTextStyleName);

            sheet.Model = CurrentModel;
            
            // The origin comes from the sheet geometry, which was built at the cached first
            // corner.
            Point3d origin = m_App.Point3dFromXYZ(geomSheet.PtOrigin.X, geomSheet.PtOrigin.Y, geomSheet.PtOrigin.Z);
            List<Element> lstEle = sheet.DrawSheet();

            if (lstEle == null || lstEle.Count == 0)
            {
                return ;
            }
            CurrentModel.InitECConnection();
            IECInstance ecInstance;
            // The factory receives the same rotation given to the sheet, recomputed from the two
            // points.
            ulong cellId = TGApplicationBase.Instance.ElementFactory.CreateSheet(CurrentModel, "Sheet_Element", lstEle.ToArray(), origin, Math.PI / 2 - CachedAngleTo(apt.X, apt.Y).Radian, false, out ecInstance, sheetStyle);
            sheet.ElementId = cellId;
            sheet.SetElementTemplateAndTextStyle((long)cellId, CurrentModel, sheet.LineTemplateName, sheet.TextStyleName);

            // The sheet writes its own construction data onto the new cell.
            sheet.WriteConstructionData(CurrentModel, cellId);

            ModelReference modelRef = comApp.ActiveModelReference;
            CellElement cellEle = modelRef.GetElementByID((long)cellId) as CellElement;
            // The cell is placed on the active level of the active design file before the rewrite.
            cellEle.Level = LevelHelper.GetActiveLevel(comApp.ActiveDesignFile);
            cellEle.Rewrite();
        }
    }
}
