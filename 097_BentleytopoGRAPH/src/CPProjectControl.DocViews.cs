/*
 * Builds, tracks and reacts to the document views of the project control. A legacy drawing is
 * converted into a new model-backed drawing, and each of its point-cloud DTMs becomes a DTM
 * element. Open views are matched to a graph document by Guid, and their grid column layouts are
 * captured. New views get this control's handlers; four of them mark CurrentGraphDoc as changed.
 * Documents and vertical studies created from a view are stored, added to the project tree and
 * opened. Linking a drawing to a road turns chosen DTMs of the drawing's model into a contoured
 * points-cloud document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Icon = System.Drawing.Icon;
using System.Text;
using System.Windows.Forms;

using Bentley.Civil;
using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;
using Bentley.MicroStation.Elements;
using CPGraphic.Document;
using Janus.Windows.UI.Dock;
using Janus.Windows.GridEX;
using Bentley.Civil.DTM;

using SysaNix;
using CPControls;
using CPEngineControl;
using TortaTix;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document.Structure;
using CPGraphic.Document.Settings;
using CPGraphic.GraphObject;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Conversion;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Janus.Windows.UI;
using Bentley.Civil.DTM.ImportExport;
using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.Dialogs.DTM;
using Bentley.DTM.Element;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Janus.Windows.UI.CommandBars;
using Microsoft.VisualBasic;
namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Copies the legacy drawing into a new drawing document with a fresh file ID and the given
        /// scale, and converts its graphics into the new document's model. Each of its DTMs is then
        /// rebuilt as a DTM element there. Any exception removes the new document's ID, model and
        /// project entry, shows an error and returns false. A null document or a successful
        /// conversion returns true.
        /// </summary>
        private bool SaveConvertedLegacyDrawing(CPGraphDoc graphDoc, int drawingScale)
        {
            if(graphDoc != null)
            {
                CPGraphDoc graphDocClone = this.CreateGraphDoc(graphDoc.Name, 
                    graphDoc.Description,
                    GraphDocType.Drawing,
                    true);
                // A fresh file ID is taken here, and the catch block releases this same ID if
                // conversion fails.
                graphDocClone.GraphDocFileID = GetNextGraphDocID();
                graphDocClone.Author = graphDoc.Author;
                graphDocClone.Date = graphDoc.Date;
                // The scale is stored twice, as the document's current scale and in its drawing
                // settings.
                graphDocClone.CurrentScale = drawingScale;
                graphDocClone.Settings.DrawingSettings.Scale = drawingScale;
                this.AddNewDrawing(graphDocClone);
                // The model is found by the clone's ModelID after AddNewDrawing has run, and it
                // receives every converted object and DTM below.
                ITGModel tgModel = TGApplicationBase.Instance.ModelManager.FindModel(graphDocClone.ModelID);
                //Converter para modelo de desenho
                graphDoc.CurrentProjectDoc = null;
                try
                {
                    GraphicObjectConverter.Convert(graphDoc, null, tgModel, true);
                    foreach(CPDTM dtm in graphDoc.Dtms)
                    {
                        // Each DTM's Tag must hold a CPPointsCloud whose GraphPointsCloud is a
                        // CPContoursSettings; any other type throws here and triggers the rollback
                        // below.
                        CPPointsCloud ptCloud = (CPPointsCloud)dtm.Tag;
                        CPContoursSettings contoursSetting = (CPContoursSettings)ptCloud.GraphPointsCloud;

                        TgDtm tgDTM = new TgDtm();
                        Bentley.Civil.DTM.DTM newDtm = tgDTM.DTMFromPointCloud(tgModel, ptCloud);
                        DTMElement dtmElement = TGApplicationBase.Instance.ElementFactory.CreateFromDtm(ref newDtm, tgModel);
                        // The triangle mesh takes the contour settings' single colour.
                        dtmElement.TrianglesElement.ElementColor =
                            new ElementColor(contoursSetting.SingleColor.R, contoursSetting.SingleColor.G, contoursSetting.SingleColor.B);                        
                        // The element name comes from TgDtm.GetNextDTMName, using the point
                        // cloud's name as the base.
                        dtmElement.Name = TgDtm.GetNextDTMName(tgModel, ptCloud.Name);
                        if(contoursSetting.ShowContours)
                        {
                            dtmElement.MinorContourElement.Visible = true;
                            // The interval is set in master units and converted to the model's
                            // UORs.
                            dtmElement.MinorContourElement.ContourInterval =
                                Utilities.ConvertMasterUnitsToUors(
                                    (double)contoursSetting.ContoursInterval, tgModel);
                            dtmElement.MinorContourElement.ElementColor =
                                new ElementColor(contoursSetting.ContoursLine.Color.R,
                                    contoursSetting.ContoursLine.Color.G,
                                    contoursSetting.ContoursLine.Color.B);

                            dtmElement.MajorContourElement.Visible = true;
                            // Major contours use five times the minor interval. For example, an
                            // interval of 2 gives minor lines every 2 and major lines every 10
                            // master units, each converted to UORs.
                            dtmElement.MajorContourElement.ContourInterval =
                                Utilities.ConvertMasterUnitsToUors(
                                    (double)contoursSetting.ContoursInterval * 5, tgModel);
                            dtmElement.MajorContourElement.ElementColor =
                                new ElementColor(contoursSetting.MasterContoursLine.Color.R,
                                    contoursSetting.MasterContoursLine.Color.G,
                                    contoursSetting.MasterContoursLine.Color.B);
                        }
                        // The clone records each new DTM by name and element ID.
                        graphDocClone.AddDTM(dtmElement.Name, dtmElement.ID);
                    }
                }
                catch(Exception)
                {
                    // Rollback releases the file ID, deletes the model named after the clone and
                    // removes the clone from the project, then reports the failure.
                    this.DeleteGraphDocID(graphDocClone.GraphDocFileID);
                    TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.DeleteModelByName(graphDocClone.Name);
                    this.CurrentProjectDoc.Remove(graphDocClone.Guid, false);
                    CPUserMessage.ShowError(CPTG3DStrings.Drawing_conversion_error, string.Empty, null, MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Scans every view held by the window manager and keeps those showing the given graph
        /// document, matched by Guid. Each control is cast with 'as', so every entry is expected to
        /// be a CPDocView.
        /// </summary>
        private List<CPDocView> GetDocViews(CPGraphDoc graphDoc)
        {
            List<UserControl> controls = TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.GetAllDocViews();
            List<CPDocView> docViewsToSearch = new List<CPDocView>();

            foreach (UserControl c in controls)
            {
                if ((c as CPDocView).GraphDoc.Guid == graphDoc.Guid)
                {
                    docViewsToSearch.Add(c as CPDocView);
                }
            }
            return docViewsToSearch;
        }

        /// <summary>
        /// Returns null when there is no open current graph document or when the list is null;
        /// otherwise returns one structure per view. A grid with no RootTable adds no grid
        /// structure, and an empty list gives an empty result.
        /// </summary>
        private List<CPDocViewStructure> GetDocViewStructures(List<CPDocView> docViews)
        {
            if (this.CurrentGraphDoc == null || !this.CurrentGraphDoc.Opened)
            {
                return null;
            }

            if (docViews != null)
            {
                List<CPDocViewStructure> docViewStructures = new List<CPDocViewStructure>();

                foreach (CPDocView docView in docViews)
                {
                    CPDocViewStructure docViewStr = docView.GetDocViewStructure();

                    foreach (CPGridEX gridEx in docView.Grids)
                    {
                        if (gridEx.RootTable != null)
                        {
                            // The grid structure is keyed by the grid control's Name, and each
                            // column's position, key, visibility and width is stored in it.
                            CPGridStructure gridStructure = new CPGridStructure();
                            gridStructure.TableName = gridEx.Name;

                            // The grid structure is attached to the view structure before its
                            // columns are filled, so the columns added below are part of it.
                            docViewStr.ControlPanel.GridStructures.Add(gridStructure);

                            foreach (GridEXColumn gridColumn in gridEx.RootTable.Columns)
                            {
                                CPColumnGridCfg columnGridCfg = new CPColumnGridCfg();
                                columnGridCfg.Position = gridColumn.Position;
                                columnGridCfg.Key = gridColumn.Key;
                                columnGridCfg.Visible = gridColumn.Visible;
                                columnGridCfg.Width = gridColumn.Width;

                                gridStructure.Columns.Add(columnGridCfg);
                            }
                        }
                    }

                    docViewStructures.Add(docViewStr);
                }

                 return docViewStructures;
            }
            return null;
        }

        /// <summary>
        /// Builds a view for the document and subscribes this control's handlers to its creation,
        /// edit, selection, lookup and open events. The caller receives the view and decides where
        /// to show it.
        /// </summary>
        private CPDocView CreateDocView(CPGraphDoc graphDocument, Guid guid, string name, CPObjectFilter filter, CPPointOfView viewType, Icon icon, bool createGraphView = true)
        {
            CPDocView docView = new CPDocView(this.EngineType, graphDocument, filter, viewType, name, createGraphView);
            // The current layer is pointed back at this document before the view is used.
            graphDocument.LayerCollection.CurrentLayer.GraphDoc = graphDocument;
            //End results events
            docView.EndObjectCreation += new ObjectCreationEndedEventHandler(docView_EndObjectCreation);
            docView.ObjectCreated += new ObjectCreatedEventHandler(docView_ObjectCreated);
            docView.ObjectMoved += new ObjectMovedEventHandler(docView_ObjectMoved);
            docView.ObjectRemoved += new ObjectRemovedEventHandler(docView_ObjectRemoved);
            docView.ObjectRotated += new ObjectRotatedEventHandler(docView_ObjectRotated);
            docView.ObjectSelected += new ObjectSelectedEventHandler(docView_ObjectSelected);
            docView.GetExistingDoc += new GetExistingDocEventHandler(docview_GetExistingDoc);
            docView.OpenItemWindow += new OpenItemWindowEventHandler(docView_OpenItemWindow);
            docView.DocumentCreated += new DocumentCreatedEventHandler(docView_DocumentCreated);

            return docView;
        }
        
        /// <summary>
        /// Opens the object's document only when the project tree has a node for its Guid;
        /// otherwise the request is ignored.
        /// </summary>
        private void docView_OpenItemWindow(CPObject mainObject)
        {
            TreeNode treeNode = this.treeViewProject.FindNode(mainObject.Guid);
            if (treeNode != null)
            {
                this.OpenDocument(treeNode);
            }
        }

        /// <summary>
        /// Fills the event args with the documents under the tree title node for the requested type
        /// and parent. Guid.Empty is used when no parent object is given. Nothing is added when no
        /// title node exists.
        /// </summary>
        private void docview_GetExistingDoc(object sender, GetExistingDocsEventArgs e)
        {
            Guid guidParent = Guid.Empty;
            if(e.ParentObj != null)
            {
                guidParent = e.ParentObj.Guid;
            }
            TreeNode treeNodeTitle = this.treeViewProject.FindTitleNode(e.DocType, guidParent);
            if (treeNodeTitle == null)
            {
                return;
            }
            foreach (TreeNode node in treeNodeTitle.Nodes)
            {
                // Every child of the title node is expected to carry a TreeViewNodeTag. Its
                // DocInfo is always added, and its MainObject only when one is present.
                TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag;

                if (tag.HasMainObject())
                {
                    e.ExistingOpenDocs.Add(tag.DocInfo.MainObject);
                }                

                e.ExistingDocInfos.Add(tag.DocInfo);
            }
        }


        private void docView_EndObjectCreation()
        {

        }

        private void docView_ObjectCreated(CPGraphObject obj)
        {
            // Creation, move, removal and rotation all mark CurrentGraphDoc as changed, whichever
            // view raised the event.
            this.CurrentGraphDoc.Changed = true;
        }

        private void docView_ObjectMoved(CPGraphObjCollection objs)
        {
            this.CurrentGraphDoc.Changed = true;
        }
        private void docView_ObjectRemoved(CPGraphObjCollection objs)
        {
            this.CurrentGraphDoc.Changed = true;
        }

        private void docView_ObjectRotated(CPGraphObjCollection objs)
        {
            this.CurrentGraphDoc.Changed = true;
        }

        private void docView_ObjectSelected(CPGraphObjCollection objs)
        {

        }



        /// <summary>
        /// Resets the mouse mode and prompt of the current graph view. A vertical alignment not yet
        /// in the tree is added under its stakeout, selected and opened. The document that owns its
        /// horizontal alignment is then marked changed.
        /// </summary>
        private void docView_VerticalStudyCreated(CPVAlignment vAlignment)
        {
            this.CurrentGraphView.MouseOp = MouseOperation.None;
            this.CurrentGraphView.Prompt = "";

            if (vAlignment != null && treeViewProject.FindNode(vAlignment.Guid) == null)
            {
                this.CurrentProjectDoc.AddItem(vAlignment.Stakeout.Guid, vAlignment);                

                this.treeViewProject.SelectedNode = treeViewProject.FindNode(vAlignment.Guid);
                this.OpenGraphDoc(vAlignment);

                ((CPGraphDoc)vAlignment.Stakeout.HAlignment.Parent).Changed = true;
            }
        }

        /// <summary>
        /// The new document gets a file ID, its serialized bytes are written to the data model
        /// under that ID, and it is added to the project and opened.
        /// </summary>
        private void docView_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            e.GraphDoc.GraphDocFileID = this.GetNextGraphDocID();

            byte[] memory = e.GraphDoc.SaveToMemory(null);
            this.ProjectDataModel.WriteData(e.GraphDoc.GraphDocFileID, memory);

            this.CurrentProjectDoc.AddDocument(e.GraphDoc);
            e.GraphDoc.GraphDocChanged += new GraphDocChangedEventHandler(CurrentGraphDoc_GraphDocChanged);
            
            this.OpenGraphDoc(e.GraphDoc);

            // The ID list is saved last, so the stored list includes the ID assigned above.
            this.SaveGraphDocIDList(this.CurrentProjectDoc);
        }

        /// <summary>
        /// Finds the tree node for the view by its main object's Guid, except for transformation
        /// documents, which are found by the graph document's Guid. The decision is then left to
        /// the tree-node overload.
        /// </summary>
        public bool CanCloseDocView(CPDocView docView)
        {
            Guid guid = docView.MainObject.Guid;

            if (docView.GraphDoc.GraphDocType == GraphDocType.Transformation)
            {
                guid = docView.GraphDoc.Guid;
            }

            TreeNode treeNode = treeViewProject.FindNode(guid);
            return this.CanCloseDocView(treeNode);
        }

        /// <summary>
        /// Both current references are cleared first. The plan view takes priority over the profile
        /// view; with neither, CurrentGraphView stays null. The tree selection follows the view's
        /// main object.
        /// </summary>
        public void SetCurrentDocView(CPDocView docView)
        {
            this.CurrentGraphDoc = null;
            this.CurrentGraphView = null;

            if (docView.GraphViewPlan != null)
            {
                this.CurrentGraphView = docView.GraphViewPlan;
            }
            else if (docView.GraphViewProfile != null)
            {
                this.CurrentGraphView = docView.GraphViewProfile;
            }

            this.CurrentGraphDoc = docView.GraphDoc;

            TreeNode treeNode = treeViewProject.FindNode(docView.MainObject.Guid);
            treeViewProject.SelectedNode = treeNode;
        }

        /// <summary>
        /// Finds the model named after the drawing and picks its DTMs, turns them into one points
        /// cloud, and hands back a contoured points-cloud document in e.PointCloudDoc. No model, or
        /// no match for a given DTM, returns with Cancel left as it was.
        /// </summary>
        private void treeViewProject_LinkDrawingToRoad(object sender, LinkDrawingToRoadEventArgs e)
        {
            ITGModel tgModel = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(e.DrawingDoc.Name);
            if (tgModel != null)
            {
                List<CPPointsCloud.DTMReference> dtmReferences = new List<CPPointsCloud.DTMReference>();
                ITGElements tgElements = (ITGElements)tgModel;
                DTMElementIterator dtmIterator = tgElements.GetDTMIterator();
                List<Bentley.Civil.DTM.DTM> dtms = new List<Bentley.Civil.DTM.DTM>();
                // With no DTM given, a model with no DTMs cancels, and exactly one DTM is used
                // without asking. With several DTMs, the user chooses, and closing the dialog with
                // Cancel cancels the link.
                if (e.DTM == null)
                {
                    List<string> dtmNames = new List<string>();
                    while (dtmIterator.MoveNext())
                    {
                        dtmNames.Add(dtmIterator.Current.Name);
                    }
                    if (dtmNames.Count == 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (dtmNames.Count > 1)
                    {
                        DlgChooseDTM dlgChooseDTM = new DlgChooseDTM(dtmNames);
                        if (dlgChooseDTM.ShowDialog() == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                        dtmNames = dlgChooseDTM.SelectedDTMs;
                    }
                    // The first pass used up the iterator, so it is reset before the DTMs are
                    // matched by name. Every element whose name was chosen is included.
                    dtmIterator.Reset();
                    while (dtmIterator.MoveNext())
                    {
                        DTMElement dtmEl = dtmIterator.Current;
                        if (dtmNames.Contains(dtmEl.Name))
                        {
                            dtms.Add(dtmEl.DTM);
                            dtmReferences.Add(new CPPointsCloud.DTMReference(tgModel, dtmEl));
                        }
                    }
                }
                else
                {
                    // With a DTM given, only the first element whose ID matches is used.
                    while (dtmIterator.MoveNext())
                    {
                        if (dtmIterator.Current.ID == e.DTM.ID)
                        {
                            dtms.Add(dtmIterator.Current.DTM);
                            dtmReferences.Add(new CPPointsCloud.DTMReference(tgModel, dtmIterator.Current.DTM));
                            break;
                        }
                    }
                    if (dtms.Count == 0)
                    {
                        return;
                    }
                }
                try
                {
                    CPPointsCloud ptCloud = DTMToPointsCloud.Convert(tgModel, dtms, 1.0);
                    // At least three points are required; a smaller or null cloud cancels the
                    // link.
                    if (ptCloud != null && ptCloud.Count > 2)
                    {
                        ptCloud.DTMReferences.AddRange(dtmReferences);
                        CPGraphDocPointsCloud ptCloudDoc = new CPGraphDocPointsCloud(CurrentProjectDoc, e.DrawingDoc.Name, "");
                        CPPoint3D translationPoint = new CPPoint3D(0.0, 0.0, 0.0);
                        // The document is placed with no translation, showing contours only, with
                        // neither the mesh nor the points.
                        ptCloudDoc.SetTranslationPoint(translationPoint);
                        ptCloudDoc.PointsCloud = ptCloud;
                        ptCloudDoc.Settings.ContourSettings.ShowTriangularMesh = false;
                        ptCloudDoc.Settings.ContourSettings.ShowContours = true;
                        ptCloudDoc.Settings.ContourSettings.ShowPoints = false;
                        ptCloudDoc.Settings.ContourSettings.MasterContoursLine.Color = Color.Salmon;
                        ptCloudDoc.Settings.ContourSettings.ContoursLine.Color = Color.DarkSeaGreen;
                        ptCloudDoc.CreateContourLinesObjects();
                        e.PointCloudDoc = ptCloudDoc;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any conversion error is shown with its message, and the link is cancelled.
                    string msg = string.Format("{0}:\n{1}", CPTG3DStrings.The_following_error_was_found_when_converting_DTM, ex.Message);
                    CPUserMessage.ShowError(msg, string.Empty, null, MessageBoxButtons.OK);
                    e.Cancel = true;
                }
            }
        }
    }
}
