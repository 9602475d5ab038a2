/*
 * Imports survey files and coordinate data into the open project as new graph documents, and
 * closes document windows with an optional save prompt. ImportDocument picks the import path from
 * the tag type of the selected tree title node; most paths get an empty document from
 * CreateGraphDoc, let a dialog fill it, then store it through the same sequence: new file ID,
 * SaveToMemory, ProjectDataModel.WriteData, CurrentProjectDoc.AddDocument, change subscription,
 * OpenGraphDoc and SaveGraphDocIDList. CloseItemForm closes a document's window and, when asked
 * to, lets CanCloseDocView veto the close or save or revert changes when the last open view goes
 * away. CanCloseDocView calls RemoveLinks to detach link nodes pointing at the closed document.
 * SaveConvertedLegacyDocument stores a ready-made document with the same sequence but does not
 * open it.
 */
using Bentley.Internal.MicroStation;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.Coordinates;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Dialogs.Surveying.Leveling;
using Bentley.topoGRAPH.Dialogs.Surveying.Import;
using Bentley.topoGRAPH.EngineViewer;
using SysaNix;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document;
using CPGraphic.Document.Structure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        private void ImportDocument()
        {
            // The selected node must exist and carry a TreeViewNodeTag; its tag type alone decides
            // which branch runs, and title types with no branch do nothing.
            TreeViewTagType tagType = ((TreeViewNodeTag)treeViewProject.SelectedNode.Tag).TagType;
            if (tagType == TreeViewTagType.FieldbooksTitle)
            {
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.SurveyingFieldBook);
                CPGraphDocSurveyFieldBook docSurveyFieldBook = (CPGraphDocSurveyFieldBook)CreateGraphDoc("", "", GraphDocType.SurveyingFieldBook);

                string fn = "";
                // An empty return means the file dialog was cancelled, so nothing is read; fn
                // receives only the bare file name for the description below.
                string fname = GetImportFileName(out fn);
                if (fname.Length > 0)
                {
                    // The existing field-book names go to the reader together with the chosen path
                    // and the survey folder.
                    CPImportMedFile medtl = new CPImportMedFile(CurrentProjectDoc, fname, AppCfg.Instance.SurveyPath, existingNames);
                    // Documents are stored only when MedToDocument reports success; its results
                    // are read from DocArray.
                    if (medtl.MedToDocument())
                    {
                        foreach (CPGraphDocSurveyFieldBook doc in medtl.DocArray)
                        {
                            // Entries in DocArray that are not field books are passed over and
                            // never stored.
                            if (doc.GraphDocType == GraphDocType.SurveyingFieldBook)
                            {
                                doc.Description = string.Format(CPTG3DStrings.String43, fn);
                                // The ID is assigned before serializing because WriteData stores
                                // the bytes under that ID.
                                doc.GraphDocFileID = GetNextGraphDocID();
                                var docdat = doc.SaveToMemory();
                                ProjectDataModel.WriteData(doc.GraphDocFileID, docdat);
                                CurrentProjectDoc.AddDocument(doc);
                                doc.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                                OpenGraphDoc(doc);
                                SaveGraphDocIDList(CurrentProjectDoc);
                            }
                        }
                        // Clearing DocArray after the loop means the reader no longer lists
                        // documents that now belong to the project.
                        medtl.DocArray.Clear();
                    }
                }
            }
            else if (tagType == TreeViewTagType.TopographicTitle)
            {
                CPGraphDocTopographic docTopographic = (CPGraphDocTopographic)CreateGraphDoc("", "", GraphDocType.Topographic);
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Topographic);
                DlgImportCoordinates docCoordinates = new DlgImportCoordinates(ImportExportCoordinates.ImportPoints, AppCfg.Instance.CoordinatesPath, docTopographic, CurrentProjectDoc.Folder, existingNames, CPTG3DStrings.String58);

                // On any result but OK nothing is written; the document keeps only the file ID and
                // CurrentGraphDoc status that CreateGraphDoc gave it.
                if (docCoordinates.ShowDialog() == DialogResult.OK)
                {
                    // This replaces the file ID handed out by CreateGraphDoc with a fresh one
                    // before the data is written.
                    docTopographic.GraphDocFileID = GetNextGraphDocID();
                    byte[] docdat = null;
                    // Storing and registering run in their own try so that a failure shows the
                    // import error and returns before any window is opened.
                    try
                    {

                        docdat = docTopographic.SaveToMemory();
                        ProjectDataModel.WriteData(docTopographic.GraphDocFileID, docdat);
                        CurrentProjectDoc.AddDocument(docTopographic);
                        docTopographic.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                        SaveGraphDocIDList(CurrentProjectDoc);
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.ShowError(DlgImportCoordinatesStrings.Import_Error + "\n" + ex.Message);
                        return;
                    }
                    // Opening runs separately so that, if it throws, the already stored document
                    // can be taken out of the project again.
                    try
                    {
                        OpenGraphDoc(docTopographic);
                    }
                    catch (Exception ex)
                    {
                        // Undo steps for a failed open: restore the cursor, close any window for
                        // the document without a save prompt, remove it from the project, and
                        // delete its file ID.
                        this.Cursor = Cursors.Default;
                        TreeNode nodetopo = treeViewProject.FindNode(docTopographic.Guid);
                        // askToSave is false, so CanCloseDocView is skipped and no question is
                        // asked.
                        if (nodetopo != null) CloseItemForm(nodetopo, false);
                        CurrentProjectDoc.Remove(docTopographic.Guid, false);
                        DeleteGraphDocID(docTopographic.GraphDocFileID);
                        CPUserMessage.ShowError(DlgImportCoordinatesStrings.Import_Error + "\n" + ex.Message);
                    }
                }
            }
            else if (tagType == TreeViewTagType.UTMTitle)
            {
                // The UTM, Cartesian and Geodetic branches follow the topographic flow, except
                // that no exception is caught, so a failure in storing or opening propagates to
                // the caller.
                var docUTM = (CPGraphDocUTM)CreateGraphDoc("", "", GraphDocType.UTM);
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.UTM);
                DlgImportCoordinates docCoordinates = new DlgImportCoordinates(ImportExportCoordinates.ImportPoints, AppCfg.Instance.CoordinatesPath, docUTM, CurrentProjectDoc.Folder, existingNames, CPTG3DStrings.String59);

                if (docCoordinates.ShowDialog() == DialogResult.OK)
                {
                    docUTM.GraphDocFileID = GetNextGraphDocID();
                    var docdat = docUTM.SaveToMemory();
                    ProjectDataModel.WriteData(docUTM.GraphDocFileID, docdat);
                    CurrentProjectDoc.AddDocument(docUTM);
                    docUTM.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                    OpenGraphDoc(docUTM);
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.CartesianTitle)
            {
                var docCartesian = (CPGraphDocCartesian)CreateGraphDoc("", "", GraphDocType.Cartesian);
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Cartesian);
                DlgImportCoordinates docCoordinates = new DlgImportCoordinates(ImportExportCoordinates.ImportPoints, AppCfg.Instance.CoordinatesPath, docCartesian, CurrentProjectDoc.Folder, existingNames, CPTG3DStrings.String60);

                if (docCoordinates.ShowDialog() == DialogResult.OK)
                {
                    docCartesian.GraphDocFileID = GetNextGraphDocID();
                    var docdat = docCartesian.SaveToMemory();
                    ProjectDataModel.WriteData(docCartesian.GraphDocFileID, docdat);
                    CurrentProjectDoc.AddDocument(docCartesian);
                    docCartesian.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                    OpenGraphDoc(docCartesian);
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.GeodeticTitle)
            {
                var docGeodetic = (CPGraphDocGeodetic)CreateGraphDoc("", "", GraphDocType.Geodetic);
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Geodetic);
                DlgImportCoordinates docCoordinates = new DlgImportCoordinates(ImportExportCoordinates.ImportPoints, AppCfg.Instance.CoordinatesPath, docGeodetic, CurrentProjectDoc.Folder, existingNames, CPTG3DStrings.String61);

                if (docCoordinates.ShowDialog() == DialogResult.OK)
                {
                    docGeodetic.GraphDocFileID = GetNextGraphDocID();
                    var docdat = docGeodetic.SaveToMemory();
                    ProjectDataModel.WriteData(docGeodetic.GraphDocFileID, docdat);
                    CurrentProjectDoc.AddDocument(docGeodetic);
                    docGeodetic.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                    OpenGraphDoc(docGeodetic);
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.RoadsTitle)
            {
                // Without a project license the roads title does nothing: no document is created
                // and no dialog is shown.
                if (TGLicensingProxy.IsProjectLicense)
                {
                    CPGraphDocRoad docRoad = (CPGraphDocRoad)CreateGraphDoc("", "", GraphDocType.Roads);
                    var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Roads);
                    DlgRoadImport docCoordinates = new DlgRoadImport(docRoad, existingNames);

                    // This dialog is shown with this control as its owner, unlike the coordinate
                    // dialogs above.
                    if (docCoordinates.ShowDialog(this) == DialogResult.OK)
                    {
                        docRoad.GraphDocFileID = GetNextGraphDocID();
                        var docdat = docRoad.SaveToMemory();
                        ProjectDataModel.WriteData(docRoad.GraphDocFileID, docdat);
                        CurrentProjectDoc.AddDocument(docRoad);
                        docRoad.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                        OpenGraphDoc(docRoad);
                        SaveGraphDocIDList(CurrentProjectDoc);
                    }
                }
            }
            else if (tagType == TreeViewTagType.PointsCloudTitle)
            {
                // Point-cloud titles have no import here; the method returns before any document
                // is created.
                return;
            }
            else if (tagType == TreeViewTagType.DrawingsTitle)
            {
                CPGraphDoc graphDoc = CreateGraphDoc("", "", GraphDocType.Drawing);
                // This topographic document is never added to the project; it only receives the
                // coordinates from the dialog and serves as the point source for the drawing.
                CPGraphDocTopographic docTopographic = new CPGraphDocTopographic(CurrentProjectDoc, "", "", CurrentProjectDoc.Settings);
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Drawing);
                DlgImportCoordinates docCoordinates = new DlgImportCoordinates(ImportExportCoordinates.ImportPoints, AppCfg.Instance.CoordinatesPath, docTopographic, CurrentProjectDoc.Folder, existingNames, CPTG3DStrings.String58);

                if (docCoordinates.ShowDialog() == DialogResult.OK)
                {
                    // The drawing takes the name the dialog left on the temporary topographic
                    // document, and that name also names the new design model.
                    graphDoc.Name = docTopographic.Name;
                    CurrentProjectDoc.AddDocument(graphDoc);
                    // The new model is made active first so that AddElement on
                    // ActiveModelReference below lands in it; its reference ID is stored on the
                    // drawing as ModelID.
                    ITGModel modelDwg = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.Factory.NewDesignModel(graphDoc.Name);
                    TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.SetActive(modelDwg);
                    graphDoc.ModelID = modelDwg.GetModelReference().ID;

                    Bentley.Interop.MicroStationDGN.Application userApp = Bentley.MicroStation.InteropServices.Utilities.ComApp;

                    foreach (CPCoordinate coordinate in docTopographic.CoordinatePoints)
                    {
                        // Coordinates with an empty name or an invalid point are skipped, so they
                        // produce no element.
                        if (coordinate.Name.Length > 0 && coordinate.Point.IsValid())
                        {
                            Bentley.Interop.MicroStationDGN.Point3d point = new Bentley.Interop.MicroStationDGN.Point3d();
                            point.X = coordinate.Point.X;
                            point.Y = coordinate.Point.Y;
                            point.Z = coordinate.Point.Z;
                            // Start and end are the same point, so each coordinate becomes a
                            // zero-length line; a point at (100, 200, 5) gives a line from (100,
                            // 200, 5) to (100, 200, 5).
                            Bentley.Interop.MicroStationDGN.LineElement line = userApp.CreateLineElement2(null, ref point, ref point);
                            userApp.ActiveModelReference.AddElement(line);
                        }
                    }
                    // Unlike the other branches, the drawing keeps the file ID assigned by
                    // CreateGraphDoc and is added to the project before its data is written.
                    var docdat = graphDoc.SaveToMemory();
                    ProjectDataModel.WriteData(graphDoc.GraphDocFileID, docdat);
                    graphDoc.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                    OpenGraphDoc(graphDoc);
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.LevelingTitle)
            {
                CPGraphDocLeveling graphDocLeveling = (CPGraphDocLeveling)CreateGraphDoc("", "", GraphDocType.Leveling);
                var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.Leveling);
                // The leveling dialog starts from the configured survey path and fills
                // graphDocLeveling directly.
                DlgImportLeveling docLevel = new DlgImportLeveling(AppCfg.Instance.SurveyPath, graphDocLeveling, CurrentProjectDoc.Folder, existingNames);

                if (docLevel.ShowDialog() == DialogResult.OK)
                {
                    graphDocLeveling.GraphDocFileID = GetNextGraphDocID();
                    var docdat = graphDocLeveling.SaveToMemory();
                    ProjectDataModel.WriteData(graphDocLeveling.GraphDocFileID, docdat);
                    CurrentProjectDoc.AddDocument(graphDocLeveling);
                    graphDocLeveling.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                    OpenGraphDoc(graphDocLeveling);
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
        }
        /// <summary>
        /// Shows the MicroStation open-document dialog in the current survey folder, filtered by
        /// the MED file filter string. It returns the full path and puts the bare file name in
        /// fileName; both stay empty when the dialog is cancelled.
        /// </summary>
        private string GetImportFileName(out string fileName)
        {
            string fname = ""; fileName = "";
            MSDocumentOpenDialogParams docparams = new MSDocumentOpenDialogParams();
            docparams.SetDefaultDir(AppCfg.Instance.SurveyPath);
            docparams.SetFilterInfoString(CPTG3DStrings.MSFileFilter_MedFiles);
            MSDocument doc = MSDocumentManager.GetInstance().OpenDocumentDialog(docparams, FileListAttr.Default, MSDocumentOpenMode.Open);

            if (doc != null)
            {
                // The document is fetched before its file name is read, and it is disposed once
                // all three uses of the name are done.
                doc.FetchByOptions(MSDocumentFetchOptions.Default);
                fname = doc.GetFileName();
                fileName = Path.GetFileName(doc.GetFileName());
                // The chosen folder is written back to AppCfg, so the next import dialog starts
                // there.
                AppCfg.Instance.SurveyPath = Path.GetDirectoryName(doc.GetFileName());
                doc.Dispose();
            }
            return fname;
        }
        /// <summary>
        /// Returns true without doing anything for title nodes and nodes with no main object. With
        /// askToSave, CanCloseDocView can veto the close by returning false; otherwise the document
        /// is marked not opened and the window registered under its GUID string is closed.
        /// </summary>
        private bool CloseItemForm(TreeNode node, bool askToSave)
        {
            TreeViewNodeTag nodetag = (TreeViewNodeTag)node.Tag;
            if (nodetag.IsTitle() || !nodetag.HasMainObject()) return true;
            Guid guidStr = nodetag.DocInfo.Guid;
            if (askToSave && !CanCloseDocView(node)) return false;
            nodetag.DocInfo.Opened = false;
            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.CloseWindow(guidStr.ToString());
            return true;
        }
        /// <summary>
        /// Counts how many item subnodes of the node's document have an open window. Only when
        /// exactly one is open, the one being closed, does it prompt, save or revert, and clear the
        /// document's open state; with none or several open it returns true unchanged. It returns
        /// false to veto the close.
        /// </summary>
        private bool CanCloseDocView(TreeNode node)
        {
            TreeNode nodeDoc = treeViewProject.GetGraphDocNode(node);
            List<TreeNode> subnodes = treeViewProject.GetItemSubNode(nodeDoc);
            int numberOpened = 0;

            foreach (TreeNode nodeitem in subnodes)
            {
                CPDocumentInfo docInfo = ((TreeViewNodeTag)nodeitem.Tag).DocInfo;
                Guid guid = docInfo.Guid;
                var str = guid.ToString();
                if (docInfo.MainObject is CPGraphDocEarthworks)
                    str = ((CPGraphDocEarthworks)docInfo.MainObject).HAlignment.Stakeouts[0].Guid.ToString();
                if (TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.WindowExists(str)) numberOpened++;
            }
            CPGraphDoc graphDoc = (CPGraphDoc)((TreeViewNodeTag)nodeDoc.Tag).DocInfo.MainObject;
            // A document node without a main object vetoes the close.
            if (graphDoc == null) return false;
            if (numberOpened == 1)
            {
                // No prompt is shown while the form itself is closing or when the document has no
                // unsaved changes; cleanup below still runs.
                if (!formClosing && graphDoc.Changed)
                {
                    var prompt = CPTG3DStrings.String49;
                    var result = CPUserMessage.ShowQuestionCancel(prompt);
                    // Cancel stops the close, leaving the document and its tree state untouched.
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        // Yes saves the document; for an opened document the view structures are
                        // collected before saving, and their parent panels are then marked closed.
                        if (graphDoc.Opened)
                        {
                            List<CPDocView> docViews = GetDocViews(graphDoc);
                            List<CPDocViewStructure> viewStructs = GetDocViewStructures(docViews);
                            SaveDocument(graphDoc);
                            if (viewStructs != null)
                                foreach (CPDocViewStructure viewStructure in viewStructs)
                                    viewStructure.ControlPanel.ParentPanel.Closed = true;
                        }
                        else
                            SaveDocument(graphDoc);
                    }
                    else
                    {
                        // Any other answer marks the panels closed without saving and calls
                        // ReverseDocumentInformation on the document.
                        if (graphDoc.Opened)
                        {
                            List<CPDocView> docViews = GetDocViews(graphDoc);
                            List<CPDocViewStructure> viewStructs = GetDocViewStructures(docViews);
                            if (viewStructs != null)
                                foreach (CPDocViewStructure viewStructure in viewStructs) viewStructure.ControlPanel.ParentPanel.Closed = true;
                        }
                        graphDoc.ReverseDocumentInformation();
                    }
                }
                // Link nodes under the document are removed from the tree only when it has links.
                if (graphDoc.GraphDocLinkCollection.Count > 0) treeViewProject.RemoveLinkNode(graphDoc);
                graphDoc.Opened = false;
                // Resetting the tree node's main object and reloading the document info detaches
                // the tree from the in-memory document now that its last view is gone.
                treeViewProject.ResetMainObject(graphDoc.Guid);
                CurrentProjectDoc.ReloadDocInfo(graphDoc);
                treeViewProject.Invalidate();
                RemoveLinks(graphDoc);
            }
            return true;
        }
        /// <summary>
        /// Searches every link node in the tree for one pointing at graphDoc, removes that link
        /// from the parent document, deletes the node and refreshes the view. A null document is
        /// ignored.
        /// </summary>
        private void RemoveLinks(CPGraphDoc graphDoc)
        {
            if (graphDoc == null) return;
            // The selection is saved first and restored at the end, because removing nodes can
            // change which node is selected.
            TreeNode nodeSelected = treeViewProject.SelectedNode;
            List<TreeNode> nodelinks = treeViewProject.GetLinkNodes(treeViewProject.Nodes);
            foreach (TreeNode nodelink in nodelinks)
            {
                if (((TreeViewNodeTag)nodelink.Tag).DocInfo.Guid == graphDoc.Guid)
                {
                    TreeViewNodeTag treeViewNodeTag = nodelink.Parent.Tag as TreeViewNodeTag;
                    // Only a parent whose main object is a CPGraphDoc has the link removed from
                    // its data; the tree node is removed either way.
                    if (treeViewNodeTag.DocInfo.MainObject is CPGraphDoc mainDoc)
                    {
                        mainDoc.RemoveGraphDocLink(graphDoc);
                        GetDocViews(mainDoc);
                    }
                    treeViewProject.RemoveNode(nodelink);
                    CurrentGraphView.RefreshScreen(false);
                }
            }
            treeViewProject.SelectedNode = nodeSelected;
        }
        private CPGraphDoc CreateGraphDoc(string name, string description, GraphDocType graphDocType, bool setCurrent = true)
        {
            CPGraphDoc graphDoc = null;
            switch (graphDocType)
            {
                case GraphDocType.Drawing:
                    // Drawings are the only type built from the base CPGraphDoc class with an
                    // explicit GraphDocType.
                    graphDoc = new CPGraphDoc(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings, GraphDocType.Drawing, "", 0L, true, true);
                    break;
                case GraphDocType.PointsCloud:
                    graphDoc = new CPGraphDocPointsCloud(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings);
                    break;
                case GraphDocType.Roads:
                    graphDoc = new CPGraphDocRoad(CurrentProjectDoc, CurrentProjectDoc.Settings, name, description);
                    break;
                case GraphDocType.Earthworks:
                    graphDoc = new CPGraphDocEarthworks(CurrentProjectDoc, CurrentProjectDoc.Settings, name, description);
                    break;
                case GraphDocType.SurveyingFieldBook:
                    graphDoc = new CPGraphDocSurveyFieldBook(CurrentProjectDoc, CurrentProjectDoc.Settings, name, description);
                    break;
                case GraphDocType.Topographic:
                    graphDoc = new CPGraphDocTopographic(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings);
                    break;
                case GraphDocType.UTM:
                    graphDoc = new CPGraphDocUTM(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings);
                    break;
                case GraphDocType.Cartesian:
                    graphDoc = new CPGraphDocCartesian(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings);
                    break;
                case GraphDocType.Geodetic:
                    graphDoc = new CPGraphDocGeodetic(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings);
                    break;
                case GraphDocType.Leveling:
                    graphDoc = new CPGraphDocLeveling(CurrentProjectDoc, name, description, CurrentProjectDoc.Settings);
                    break;
            }
            // With setCurrent left at its default of true, the new document becomes
            // CurrentGraphDoc even if the caller later discards it.
            if (setCurrent)
            {
                CurrentGraphDoc = graphDoc;
            }
            graphDoc.GraphDocFileID = GetNextGraphDocID();
            graphDoc.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
            return graphDoc;
        }
        /// <summary>
        /// Drawing documents are saved on every change and return without repainting the tree; any
        /// other sender only causes the project tree to be repainted.
        /// </summary>
        private void CurrentGraphDoc_GraphDocChanged(object obj, CPGraphDocChangedEventArgs e)
        {
            if (obj is CPGraphDoc graphDoc)
            {
                if (graphDoc.GraphDocType == GraphDocType.Drawing)
                {
                    SaveDocument(graphDoc);
                    return;
                }
            }
            treeViewProject.Invalidate();
        }

        /// <summary>
        /// A null document is ignored. The ID is assigned before serializing because WriteData keys
        /// the bytes by it, and the document is registered and the ID list saved without opening a
        /// window.
        /// </summary>
        private void SaveConvertedLegacyDocument(CPGraphDoc graphDoc)
        {
            if (graphDoc != null)
            {
                graphDoc.GraphDocFileID = GetNextGraphDocID();
                graphDoc.GraphDocChanged += CurrentGraphDoc_GraphDocChanged;
                var docdat = graphDoc.SaveToMemory();
                ProjectDataModel.WriteData(graphDoc.GraphDocFileID, docdat);
                CurrentProjectDoc.AddDocument(graphDoc);
                SaveGraphDocIDList(CurrentProjectDoc);
            }
        }
    }
}
