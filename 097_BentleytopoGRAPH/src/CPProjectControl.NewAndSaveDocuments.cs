/*
 * Creates, saves and renames graph documents of the open project and counts the ones with unsaved
 * changes. A new document is built empty, named through a dialog, serialized, written to
 * ProjectDataModel under its file ID, registered with CurrentProjectDoc, selected in the tree and
 * opened. SaveDocument serializes a document together with its view structures and writes it back
 * to the same slot. Save As gives the open document new Guids and a new name, then rebuilds the
 * previous state from the stored bytes as a separate document under a fresh file ID. Each path
 * that adds or re-registers a document ends by rewriting the project's document ID list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using SysaNix;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Structure;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;

using Bentley.Geometry;
using Bentley.MicroStation;
using Bentley.Windowing;
using TortaTix.Roads;

using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.EngineViewer;
using DlgBasic = Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        #region Project

        #region Full ------------------------------------------

        /// <summary>
        /// Chooses the document kind from the tag type of the clicked group node. Most branches run
        /// the same steps: create an empty document, show the naming dialog, and on OK save it,
        /// register it, select it and open it. When the dialog is cancelled nothing is written and
        /// the created document is simply dropped. A tag type with no matching branch does nothing.
        /// </summary>
        private void NewDocument(TreeNode node)
        {
            // Assumes the node's Tag is a TreeViewNodeTag. A Tag of another type throws
            // InvalidCastException, and a null Tag leads to a NullReferenceException on TagType.
            var tagType = ((TreeViewNodeTag)node.Tag).TagType;

            if (tagType == TreeViewTagType.FieldbooksTitle)
            {
                // The name and title are passed empty; the dialog supplies the name. The cast
                // requires CreateGraphDoc to return the concrete class for this GraphDocType,
                // otherwise it throws.
                var doc = (CPGraphDocSurveyFieldBook)CreateGraphDoc("", "", GraphDocType.SurveyingFieldBook);

                // Only names of documents of the same type are collected. The dialog receives them
                // along with the project folder and the default title.
                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.SurveyingFieldBook);

                var dlg = new DlgBasic.DlgNewDocument(Dialogs.Surveying.SurveyStringTable.newFieldbookCreation, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String57, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The bytes are written under the new document's GraphDocFileID before the
                    // document is added to the project, so its stored data already exists once it
                    // is registered.
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    // The tree lookup by Guid runs only after AddDocument has added the document
                    // to the project.
                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);
                    // The ID list is rewritten after every addition so the new file ID is recorded
                    // in the project's stored list.
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.TopographicTitle)
            {
                var doc = (CPGraphDocTopographic)CreateGraphDoc("", "", GraphDocType.Topographic);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Topographic);

                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String34, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String58, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);
                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.UTMTitle)
            {
                var doc = (CPGraphDocUTM)CreateGraphDoc("", "", GraphDocType.UTM);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.UTM);

                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String35, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String59, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);

                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.CartesianTitle)
            {
                var doc = (CPGraphDocCartesian)CreateGraphDoc("", "", GraphDocType.Cartesian);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Cartesian);

                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String36, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String60, true);
                

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);

                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.GeodeticTitle)
            {
                var doc = (CPGraphDocGeodetic)CreateGraphDoc("", "", GraphDocType.Geodetic);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Geodetic);
                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String37, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String61, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);

                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.RoadsTitle)
            {
                // Without a project license, the Roads group does nothing at all: no dialog opens
                // and no message is shown.
                if (TGLicensingProxy.IsProjectLicense)
                {
                    var doc = (CPGraphDocRoad)CreateGraphDoc("", "", GraphDocType.Roads);

                    List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Roads);
                    // Roads use their own dialog, which takes no default title argument.
                    var dlg = new DlgNewRoadDocument(CPTG3DStrings.String38, doc, CurrentProjectDoc.Folder, names);

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        var bt = doc.SaveToMemory();
                        ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                        CurrentProjectDoc.AddDocument(doc);

                        treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                        OpenGraphDoc(doc);

                        SaveGraphDocIDList(CurrentProjectDoc);
                    }
                }
            }
            else if (tagType == TreeViewTagType.EarthworksTitle)
            {
                var doc = (CPGraphDocEarthworks)CreateGraphDoc("", "", GraphDocType.Earthworks);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Earthworks);
                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.CreateNewEarthworks, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.EarthworksDefaultName, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);

                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.PointsCloudTitle)
            {
                var doc = (CPGraphDocPointsCloud)CreateGraphDoc("", "", GraphDocType.PointsCloud);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.PointsCloud);
                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String39, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String55, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);

                    SaveGraphDocIDList(CurrentProjectDoc);
                }
            }
            else if (tagType == TreeViewTagType.DrawingsTitle)
            {

                // Drawings are not cast to a concrete class because AddNewDrawing works on the
                // base CPGraphDoc.
                var doc = CreateGraphDoc("", "", GraphDocType.Drawing);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Drawing);
                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String40, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.String53, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {   
                    // AddNewDrawing does its own saving, registration and opening, so this branch
                    // has no write sequence of its own.
                    AddNewDrawing(doc);
                }
            }
            else if (tagType == TreeViewTagType.LevelingTitle)
            {
                var doc = (CPGraphDocLeveling)CreateGraphDoc("", "", GraphDocType.Leveling);

                List<string> names = CurrentProjectDoc.GetExistingNames(GraphDocType.Leveling);

                var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.Create_new_leveling, doc, CurrentProjectDoc.Folder, names, CPTG3DStrings.Leveling, true);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    var bt = doc.SaveToMemory();
                    ProjectDataModel.WriteData(doc.GraphDocFileID, bt);
                    CurrentProjectDoc.AddDocument(doc);

                    treeViewProject.SelectedNode = treeViewProject.FindNode((doc).Guid);
                    OpenGraphDoc(doc);

                    SaveGraphDocIDList(CurrentProjectDoc);
                    
                    
                }
            }
            
        }        

        /// <summary>
        /// Unlike the other kinds, a drawing is registered with the project first. A design model
        /// named after the document is then created and made active, and its model reference ID is
        /// stored on the document. Serialization happens only after that, so the saved bytes
        /// include the ModelID. If it were moved before the ModelID assignment, the stored drawing
        /// would lose its link to the model.
        /// </summary>
        private void AddNewDrawing(CPGraphDoc graphDoc)
        {
            CurrentProjectDoc.AddDocument(graphDoc);

            ITGModel model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.Factory.NewDesignModel(graphDoc.Name);
            TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.SetActive(model);

            graphDoc.ModelID = model.GetModelReference().ID;

            var bt = graphDoc.SaveToMemory();
            ProjectDataModel.WriteData(graphDoc.GraphDocFileID, bt);

            treeViewProject.SelectedNode = treeViewProject.FindNode((graphDoc).Guid);
            OpenGraphDoc(graphDoc);

            SaveGraphDocIDList(CurrentProjectDoc);
        }

       
        /// <summary>
        /// With no argument, the document is taken from the selected tree node, and only a node for
        /// a main document is accepted. Otherwise an error is shown and nothing is saved. The save
        /// includes the structures of the document's open views.
        /// </summary>
        private void SaveDocument(CPGraphDoc graphDoc = null)
        {
            if (graphDoc == null)
            {
                // Assumes a node is selected; a null SelectedNode throws here.
                var tNode = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
                if (!tNode.IsMainDocument())
                {
                    CPUserMessage.ShowError(CPTG3DStrings.String41, "", null, MessageBoxButtons.OK);
                    return;
                }

                graphDoc = (CPGraphDoc)tNode.DocInfo.MainObject;
            }

            List<CPDocView> viewsDocs = GetDocViews(graphDoc);
            List<CPDocViewStructure> docViews = GetDocViewStructures(viewsDocs);


            // -1 marks a document that has no storage slot yet. It gets the next free ID before
            // the write, so data is never stored under -1.
            if (graphDoc.GraphDocFileID == -1)
            {
                graphDoc.GraphDocFileID = GetNextGraphDocID();
            }

            // Unlike the parameterless SaveToMemory used for new documents, this overload also
            // stores the view structures gathered above.
            var bt = graphDoc.SaveToMemory(docViews);

            ProjectDataModel.WriteData(graphDoc.GraphDocFileID, bt);

            // The tree is only repainted; its nodes are not rebuilt.
            treeViewProject.Invalidate();
        }

        /// <summary>
        /// Works on the selected main document only. The open document, with its edits, becomes the
        /// renamed copy and keeps its file slot with new Guids. The last stored state of the
        /// original is reloaded as a separate document in a new slot.
        /// </summary>
        private void SaveAsDocument()
        {
            var node = treeViewProject.SelectedNode;
            var tNode = (TreeViewNodeTag)node.Tag;

            if (!tNode.IsMainDocument())
            {
                CPUserMessage.ShowError(CPTG3DStrings.String41, "", null, MessageBoxButtons.OK);
                return;
            }

            var doc = (CPGraphDoc)tNode.DocInfo.MainObject;

            // The default title comes from GetTitleDocument for the document's type, and names
            // already in use are gathered for that same type.
            List<string> names = CurrentProjectDoc.GetExistingNames(tNode.GetGraphDocType());

            string title = GetTitleDocument(doc);

            var dlg = new DlgBasic.DlgNewDocument(CPTG3DStrings.String42, doc, CurrentProjectDoc.Folder, names, title, true);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Save old document
                byte[] arrayMemory = ProjectDataModel.RetrieveData(doc.GraphDocFileID);

                // Gives the open document and its dependent entries new Guids and updates the tree
                // node and DocInfo to the name chosen in the dialog.
                ReplaceGuids(doc, node);

                List<CPDocView> viewsDocs = GetDocViews(doc);
                List<CPDocViewStructure> views = GetDocViewStructures(viewsDocs);

                // The renamed document, including its current views, overwrites the original's
                // slot.
                var bt = doc.SaveToMemory(views);
                ProjectDataModel.WriteData(doc.GraphDocFileID, bt);

                // Create new document
                var docNew = CreateGraphDoc("", "", doc.GraphDocType, false);
                // Built from the bytes read before the renaming, so it holds the previously saved
                // content of the original document.
                docNew.LoadFromMemory(arrayMemory);

                // A new file ID keeps the restored original from overwriting the slot that now
                // holds the renamed document.
                docNew.GraphDocFileID = GetNextGraphDocID();

                bt = docNew.SaveToMemory();
                ProjectDataModel.WriteData(docNew.GraphDocFileID, bt);

                // The project entry for the selected node is replaced using the restored
                // document's Guid, and the restored bytes are then added as a document. Finally
                // the ID list is rewritten with the new file ID.
                CurrentProjectDoc.Replace(docNew.Guid, tNode.DocInfo);
                CurrentProjectDoc.AddDocument(bt);

                SaveGraphDocIDList(CurrentProjectDoc);
            }
        }

        /// <summary>
        /// Maps a project, graph document, sub-object or document info to its default title string.
        /// An object that matches no type check yields an empty string. The two switches do not
        /// always agree: a CPGraphDoc of type Roads gives String56, while a CPDocumentInfo of type
        /// Roads gives String65. Earthworks likewise gives EarthworksDefaultName in one switch and
        /// String8 in the other.
        /// </summary>
        private string GetTitleDocument(object element)
        {
            string returnValue = "";

            if (element is CPProjectDoc)
            {
                returnValue = CPTG3DStrings.String52;
            }
            else if (element is CPGraphDoc)
            {
                // A GraphDocType that has no case here leaves the result as an empty string.
                switch ((element as CPGraphDoc).GraphDocType)
                {
                    case GraphDocType.Drawing:
                        returnValue = CPTG3DStrings.String53;
                        break;

                    case GraphDocType.PointsCloud:
                        returnValue = CPTG3DStrings.String55;
                        break;

                    case GraphDocType.Roads:
                        returnValue = CPTG3DStrings.String56;
                        break;

                    case GraphDocType.Earthworks:
                        returnValue = CPTG3DStrings.EarthworksDefaultName;
                        break;

                    case GraphDocType.SurveyingFieldBook:
                        returnValue = CPTG3DStrings.String57;
                        break;

                    case GraphDocType.Topographic:
                        returnValue = CPTG3DStrings.String58;
                        break;

                    case GraphDocType.UTM:
                        returnValue = CPTG3DStrings.String59;
                        break;

                    case GraphDocType.Cartesian:
                        returnValue = CPTG3DStrings.String60;
                        break;

                    case GraphDocType.Geodetic:
                        returnValue = CPTG3DStrings.String61;
                        break;

                    case GraphDocType.Leveling:
                        returnValue = CPTG3DStrings.Leveling;
                        break;
                }

            }
            else if (element is CPStakeout)
            {
                returnValue = CPTG3DStrings.String62;
            }
            else if (element is CPVAlignment)
            {
                returnValue = CPTG3DStrings.String63;
            }
            else if (element is CPSections)
            {
                returnValue = CPTG3DStrings.String64;
            }
            else if (element is CPVolumes)
            {
                returnValue = CPTG3DStrings.Volumes;
            }
            else if (element is CPDocumentInfo)
            {
                var cpDocumentInfo = element as CPDocumentInfo;
                // The document info's own Title is the fallback, kept only when its DocInfoType
                // has no case in the switch below.
                returnValue = cpDocumentInfo.Title;
                switch (cpDocumentInfo.DocInfoType)
                {
                    case DocInfoType.Drawing:
                        returnValue = CPTG3DStrings.String53;
                        break;

                    case DocInfoType.Fieldbook:
                        returnValue = CPTG3DStrings.String57;
                        break;

                    case DocInfoType.Topographic:
                        returnValue = CPTG3DStrings.String58;
                        break;

                    case DocInfoType.UTM:
                        returnValue = CPTG3DStrings.String59;
                        break;

                    case DocInfoType.Cartesian:
                        returnValue = CPTG3DStrings.String60;
                        break;

                    case DocInfoType.Geodetic:
                        returnValue = CPTG3DStrings.String61;
                        break;

                    case DocInfoType.PointsCloud:
                        returnValue = CPTG3DStrings.String55;
                        break;

                    case DocInfoType.Roads:
                        returnValue = CPTG3DStrings.String65;
                        break;

                    case DocInfoType.Earthworks:
                        returnValue = CPTG3DStrings.String8;
                        break;

                    case DocInfoType.Sections:
                        returnValue = CPTG3DStrings.String64;
                        break;

                    case DocInfoType.Stakeout:
                        returnValue = CPTG3DStrings.String62;
                        break;

                    case DocInfoType.Alignment:
                        returnValue = CPTG3DStrings.String30;
                        break;

                    case DocInfoType.Vertical:
                        returnValue = CPTG3DStrings.String63;
                        break;

                    case DocInfoType.Volumes:
                        returnValue = CPTG3DStrings.Volumes;
                        break;

                    case DocInfoType.Leveling:
                        returnValue = CPTG3DStrings.Leveling;
                        break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// doc.ReplaceGuids returns a map from old to new Guids. The tree node text, its name and
        /// the DocInfo name are set to the document's current name. For each old Guid that still
        /// has a document info in the project content, the info takes the new Guid and the window
        /// registered under the old ID is re-keyed. Window IDs are passed as uppercase Guid
        /// strings, so the old key must have been registered in that form.
        /// </summary>
        private void ReplaceGuids(CPGraphDoc doc, TreeNode docNode)
        {
            Dictionary<Guid, Guid> dicts = doc.ReplaceGuids();

            docNode.Text = doc.Name;
            docNode.Name = doc.Name;

            var tag = (TreeViewNodeTag)docNode.Tag;
            tag.DocInfo.Name = doc.Name;

            foreach (KeyValuePair<Guid, Guid> dict in dicts)
            {
                CPDocumentInfo info = CurrentProjectDoc.Content.Find(dict.Key);
                // Mapped Guids without a document info in the project are skipped, and their
                // windows keep the old ID.
                if (info == null) continue;

                //desvincula janela antiga
                info.Guid = dict.Value;

                //vincula janela ao novo guid
                TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowId(dict.Key.ToString().ToUpper(), dict.Value.ToString().ToUpper());
            }

            // When creating a new doc from an open doc the windows Caption must change according to file name.

            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(doc.Guid.ToString(), doc.Name);
        }

        /// <summary>
        /// Every loaded drawing is saved whether or not it changed. Other types are saved only when
        /// their Changed flag is set. Point clouds, Leveling and every type after it in the enum
        /// are never saved here. The ID list is written once at the end.
        /// </summary>
        private void SaveAllDocuments(bool isClosingWindow)
        {
            List<CPDocumentInfo> drawings = treeViewProject.GetGraphDocs(GraphDocType.Drawing);

            foreach (CPDocumentInfo drawing in drawings)
            {
                // Entries without a MainObject have nothing to serialize and are skipped.
                if (drawing.MainObject == null) continue;
                var graphDoc = (CPGraphDoc)drawing.MainObject;
              
                SaveDocument(graphDoc);
            }

            foreach (GraphDocType graphDocType in Enum.GetValues(typeof(GraphDocType)))
            {
                // The test relies on the enum order: any GraphDocType declared at or after
                // Leveling is excluded, so a type added later in the enum is skipped too.
                if (graphDocType == GraphDocType.PointsCloud ||
                    graphDocType == GraphDocType.Drawing ||
                    // Leveling and the types after it (no document group of the tree) are left out.
                    graphDocType >= GraphDocType.Leveling
                    )
                    continue;
                
                drawings = treeViewProject.GetGraphDocs(graphDocType);

                foreach (CPDocumentInfo drawing in drawings)
                {
                    if (drawing.MainObject == null ) continue;
                    var graphDoc = (CPGraphDoc) drawing.MainObject;
                    
                    if (graphDoc.Changed)
                    {
                        SaveDocument(graphDoc);
                    }
                }
            }

            // Save the graph doc identifiers list
            SaveGraphDocIDList(CurrentProjectDoc);
        }

        /// <summary>
        /// The list from SaveGraphDocInfo is always stored under the fixed identifier 2. Each call
        /// overwrites the whole previous list.
        /// </summary>
        private void SaveGraphDocIDList(CPProjectDoc projectDoc)
        {
            var byteArray = projectDoc.SaveGraphDocInfo();
            ProjectDataModel.WriteData(2, byteArray);
        }

        /// <summary>
        /// Checks whether there is any unsaved document.
        /// </summary>
        public int IsThereAnyUnsavedDocument()
        {
            // Returns a count rather than a flag. It covers the same types that SaveAllDocuments
            // saves only when changed; drawings and point clouds are never counted. For example,
            // two changed topographic documents and one changed drawing give 2.
            int counter = 0;

            foreach (GraphDocType graphDocType in Enum.GetValues(typeof(GraphDocType)))
            {
                // Uses the same filter as SaveAllDocuments. If the two are changed separately, the
                // count can include documents that SaveAllDocuments would not save.
                if (graphDocType == GraphDocType.PointsCloud ||
                    graphDocType == GraphDocType.Drawing ||
                    // Leveling and the types after it (no document group of the tree) are left out.
                    graphDocType >= GraphDocType.Leveling
                    )
                    continue;

                var drawings = treeViewProject.GetGraphDocs(graphDocType);

                foreach (CPDocumentInfo drawing in drawings)
                {
                    // Documents with no MainObject are not counted, even if they exist in the
                    // tree.
                    if (drawing.MainObject == null) continue;
                    if (((CPGraphDoc)drawing.MainObject).Changed)
                    {
                        ++counter;
                    }
                }
            }

            return counter;
        }

        #endregion

        #endregion
    }
}
