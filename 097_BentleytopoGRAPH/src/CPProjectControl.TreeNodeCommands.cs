/*
 * Handles the project tree's context menu. When the menu opens, it decides which commands are
 * shown and enabled from the selected node's TreeViewNodeTag; when a command runs, it acts on that
 * node. Every handler reads treeViewProject.SelectedNode at the moment it fires. Drawing title
 * nodes are passed to MicroStation as key-ins on the CAD input queue, while other nodes go to
 * document helpers such as NewDocument, OpenDocument, SaveDocument or the legacy converter
 * dialogs. Deleting and renaming update the in-memory object model, the MicroStation model or DTM
 * element where one exists, CurrentProjectDoc and the tree, and mark the owning graph document
 * Changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TortaTix;
using TortaTix.Roads.Sections.Volumes;
using CPGraphic;
using CPGraphic.Document;
using Bentley.Civil.MicroStation;
using Janus.Windows.UI.CommandBars;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Surveying;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Controls;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.MicroStation.InteropServices;
using Bentley.Windowing;
using Bentley.DTM.Element;
using SysaNix;
using Bentley.topoGRAPH.Dialogs;
using Bentley.MicroStation.General;
using Bentley.Geometry;
using Bentley.Civil.DTM.ImportExport;
using Bentley.Civil.DTM;

namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        #region Events
        /// <summary>
        /// Runs just before the item menu opens, so each command's state always reflects the node
        /// selected at that moment.
        /// </summary>
        private void contextMenuItemTreeNode_Popup(object sender, EventArgs e)
        {
            // Read once, so the Open and Close enabled flags set below are always opposites:
            // exactly one of them is enabled.
            bool isOpened = IsOpened(treeViewProject.SelectedNode);
            TreeViewNodeTag tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
            // DTM nodes get no Open or Close entries. Only Visible is set in this branch.
            if (tag.TagType == TreeViewTagType.DTM)
            {
                commandManagerItemTreeNodeOpen.Visible = Janus.Windows.UI.InheritableBoolean.False;
                commandManagerItemTreeNodeClose.Visible = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                commandManagerItemTreeNodeOpen.Visible = Janus.Windows.UI.InheritableBoolean.True;
                commandManagerItemTreeNodeClose.Visible = Janus.Windows.UI.InheritableBoolean.True;
                commandManagerItemTreeNodeOpen.Enabled = !isOpened ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
                commandManagerItemTreeNodeClose.Enabled = isOpened ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            }

            // Without a main object there is nothing to delete or edit, so Delete is disabled and
            // Properties is hidden and disabled.
            if (tag.HasMainObject())
            {
                commandManagerItemTreeNodeDelete.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                commandManagerItemTreeNodeProperties.Visible = Janus.Windows.UI.InheritableBoolean.True;
                commandManagerItemTreeNodeProperties.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                commandManagerItemTreeNodeDelete.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                commandManagerItemTreeNodeProperties.Visible = Janus.Windows.UI.InheritableBoolean.False;
                commandManagerItemTreeNodeProperties.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }

            // A leaf node has nothing to expand, so the toggle is hidden. Otherwise its text is
            // chosen from IsExpanded, matching the action commandManagerExpandCollapse_Click will
            // take.
            if (treeViewProject.SelectedNode.Nodes.Count == 0)
            {
                commandManagerExpandCollapse.Visible = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                commandManagerExpandCollapse.Visible = Janus.Windows.UI.InheritableBoolean.True;
                if (treeViewProject.SelectedNode.IsExpanded)
                    commandManagerExpandCollapse.Text = CPTG3DStrings.String50;
                else
                    commandManagerExpandCollapse.Text = CPTG3DStrings.String51;
            }
        }
        /// <summary>
        /// Unlink is always enabled on the link menu. Its handler expects the selected node to have
        /// a parent whose tag holds the linking graph document.
        /// </summary>
        private void contextMenuLinkItemTreeNode_Popup(object sender, EventArgs e)
        {
            commandManagerItemTreeNodeUnLink.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }
        private void commandManagerTitleTreeNodeImport_Click(object sender, CommandEventArgs e)
        {
            ImportDocument();
        }
        /// <summary>
        /// On the Drawings title this creates a MicroStation drawing through the key-in queue. Any
        /// other node is passed to NewDocument.
        /// </summary>
        private void commandManagerTitleTreeNodeNew_Click(object sender, CommandEventArgs e)
        {
            var tag = treeViewProject.SelectedNode.Tag as TreeViewNodeTag;
            if (tag.TagType == TreeViewTagType.DrawingsTitle)
                Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("create drawing");
            else
                NewDocument(treeViewProject.SelectedNode);
        }
        /// <summary>
        /// Shows the scale dialog seeded with the document's current scale and assumes the selected
        /// node's main object is a CPGraphDoc. Nothing changes unless the user confirms a different
        /// value.
        /// </summary>
        private void commandManagerItemTreeNodeScale_Click(object sender, CommandEventArgs e)
        {
            var tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
            var currentDoc = tag.DocInfo.MainObject as CPGraphDoc;
            var dlgGraphicScale = new DlgGraphicScale(currentDoc.Settings.DrawingSettings.Scale);
            if (dlgGraphicScale.ShowDialog() == DialogResult.OK)
            {
                if (currentDoc.Settings.DrawingSettings.Scale != dlgGraphicScale.GraphicScale)
                {
                    // The caption is rebuilt from the new value formatted with 0 decimals; for
                    // example, a scale of 500 gives Scale followed by " 1:500".
                    commandManagerItemTreeNodeScale.Text = CPTG3DStrings.Scale +
                      " 1:" + CPFormatter.FormatValue(dlgGraphicScale.GraphicScale, 0);

                    // The new scale is stored before UpdateAllTgElements is called on the
                    // document.
                    currentDoc.Settings.DrawingSettings.Scale = dlgGraphicScale.GraphicScale;

                    UpdateAllTgElements(currentDoc);
                }
            }
        }
        /// <summary>
        /// Calls the communication key-in handler directly, passing null for both of its arguments.
        /// </summary>
        private void commandManagerTitleTreeNodeCommunication_Click(object sender, CommandEventArgs e)
        {
            KeyIn_Communication(null, null);
        }
        /// <summary>
        /// Chooses a legacy converter dialog from the selected title node: coordinates, fieldbooks,
        /// roads, earthworks or drawings. Each dialog receives the names already used in the
        /// project for the matching document types. Converted documents are saved through
        /// SaveConvertedLegacyDocument, or SaveConvertedLegacyDrawing for drawings. A node without
        /// a TreeViewNodeTag, or any other tag type, does nothing.
        /// </summary>
        private void commandManagerTitleTreeNodeConvert_Click(object sender, CommandEventArgs e)
        {
            var tag = treeViewProject.SelectedNode.Tag as TreeViewNodeTag;
            if (tag != null)
            {
                var type = tag.TagType;
                if (type == TreeViewTagType.CoordinatesTitle)
                {
                    // Coordinates can come from four document types, so existing names from all
                    // four are gathered into one list for the dialog.
                    var graphDocTypes = new[] { GraphDocType.SelectedPointsCoordinates, GraphDocType.ExternalCoordinates,
                        GraphDocType.TgFile, GraphDocType.Gr3dFile };

                    var existingNames = new List<string>();
                    foreach (GraphDocType graphDocType in graphDocTypes)
                    {
                        List<string> names = CurrentProjectDoc.GetExistingNames(graphDocType);
                        if (names.Count > 0)
                        {
                            existingNames.AddRange(names);
                        }
                    }
                    // Only existingNames and the final true are supplied; every other constructor
                    // argument is null.
                    var dlgConvertLegacyCoordinates = new Tg98Converter.DlgConvertLegacyCoordinates(null, null, null, existingNames, null, true);
                    if (dlgConvertLegacyCoordinates.ShowDialog() == DialogResult.OK)
                    {
                        SaveConvertedLegacyDocument(dlgConvertLegacyCoordinates.CreatedObj as CPGraphDoc);
                    }
                }
                else if (type == TreeViewTagType.FieldbooksTitle)
                {
                    List<string> existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.GrcFile);
                    var dlgConvertLegacyFieldBooks = new Tg98Converter.DlgConvertLegacyFieldBooks(existingNames);
                    if (dlgConvertLegacyFieldBooks.ShowDialog() == DialogResult.OK)
                    {
                        // One conversion can produce several documents, and each is saved in turn.
                        // An object that is not a CPGraphDoc reaches SaveConvertedLegacyDocument
                        // as null, because of the as cast.
                        foreach (object createdElement in dlgConvertLegacyFieldBooks.CreatedObjects)
                        {
                            SaveConvertedLegacyDocument(createdElement as CPGraphDoc);
                        }
                    }
                }
                else if (type == TreeViewTagType.RoadsTitle)
                {
                    // Road conversion runs only with a project license; without one the command
                    // returns without any message.
                    Boolean isValidLicense = TGLicensingProxy.IsProjectLicense;
                    if (isValidLicense == true)
                    {
                        var existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.GrdFile);
                        var dlgConvertLegacyRoads = new Tg98Converter.DlgConvertLegacyRoads(existingNames);
                        if (dlgConvertLegacyRoads.ShowDialog() == DialogResult.OK)
                        {
                            foreach (object createdElement in dlgConvertLegacyRoads.CreatedObjects)
                            {
                                SaveConvertedLegacyDocument(createdElement as CPGraphDoc);
                            }
                        }
                    }
                }
                else if (type == TreeViewTagType.EarthworksTitle)
                {
                    List<string> existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.EwkFile);
                    var dlgConvertLegacyEarthworks = new Tg98Converter.DlgConvertLegacyEarthworks(existingNames);
                    if (dlgConvertLegacyEarthworks.ShowDialog() == DialogResult.OK)
                    {
                        foreach (object createdElement in dlgConvertLegacyEarthworks.CreatedObjects)
                        {
                            SaveConvertedLegacyDocument(createdElement as CPGraphDoc);
                        }
                    }
                }
                else if (type == TreeViewTagType.DrawingsTitle)
                {
                    List<string> existingNames = CurrentProjectDoc.GetExistingNames(GraphDocType.GrDrawingFile);
                    var dlgConvertLegacyDrawing = new Tg98Converter.DlgConvertLegacyDrawing(existingNames);
                    if (dlgConvertLegacyDrawing.ShowDialog() == DialogResult.OK)
                    {
                        // A converted drawing yields up to three documents, saved in order: the
                        // main drawing at its converted drawing scale, then the sections and the
                        // profile documents at a fixed scale of 1000. Each later save runs only if
                        // the previous one returned true, so the first failure stops the chain.
                        var success = SaveConvertedLegacyDrawing(dlgConvertLegacyDrawing.ConvertedFileRes.GraphDoc
                            , dlgConvertLegacyDrawing.ConvertedFileRes.AditionalInfo.drawingScale);
                        if (success)
                            success = SaveConvertedLegacyDrawing(dlgConvertLegacyDrawing.ConvertedFileRes.AditionalInfo.SectionsGraphDoc, 1000);
                        if (success)
                            SaveConvertedLegacyDrawing(dlgConvertLegacyDrawing.ConvertedFileRes.AditionalInfo.ProfileGraphDoc, 1000);

                        // The dialog's references to the converted documents are cleared after the
                        // saves, whatever their outcome.
                        dlgConvertLegacyDrawing.ConvertedFileRes.GraphDoc = null;
                        dlgConvertLegacyDrawing.ConvertedFileRes.AditionalInfo.SectionsGraphDoc = null;
                        dlgConvertLegacyDrawing.ConvertedFileRes.AditionalInfo.ProfileGraphDoc = null;
                    }
                    // Disposed whether the dialog returned OK or not.
                    dlgConvertLegacyDrawing.Dispose();
                }
            }
        }
        /// <summary>
        /// On the Drawings title, Open shows MicroStation's open-file dialog through a key-in
        /// instead of opening a project document.
        /// </summary>
        private void commandManagerItemTreeNodeOpen_Click(object sender, CommandEventArgs e)
        {
            var tag = treeViewProject.SelectedNode.Tag as TreeViewNodeTag;
            if (tag.TagType == TreeViewTagType.DrawingsTitle)
                Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("dialog openfile");
            else
                OpenDocument(treeViewProject.SelectedNode);
        }
        /// <summary>
        /// On the Drawings title, Close closes the active design. Other nodes close their item
        /// form, with true passed to CloseItemForm.
        /// </summary>
        private void commandManagerItemTreeNodeClose_Click(object sender, CommandEventArgs e)
        {
            var tag = treeViewProject.SelectedNode.Tag as TreeViewNodeTag;
            if (tag.TagType == TreeViewTagType.DrawingsTitle)
                Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("close design");
            else
                CloseItemForm(treeViewProject.SelectedNode, true);
        }
        /// <summary>
        /// Deletes the selected item after confirmation and refuses title nodes with an error. Main
        /// documents are removed by their stored file ID. Child objects are detached from their
        /// owners according to tag type, and the enclosing graph document is marked Changed.
        /// Finally the entry is removed from CurrentProjectDoc, the selection moves to a parent
        /// node, and links to a deleted main document are removed.
        /// </summary>
        private void commandManagerItemTreeNodeDelete_Click(object sender, CommandEventArgs e)
        {
            var tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
            if (tag.IsTitle())
            {
                CPUserMessage.ShowError(CPTG3DStrings.String1, "", null, MessageBoxButtons.OK);
                return;
            }
            // Answering No returns before anything is changed. The question includes the node's
            // text.
            if (CPUserMessage.ShowQuestion(string.Format(CPTG3DStrings.StringDeleteItem, treeViewProject.SelectedNode.Text),
              CPTG3DStrings.StringDelete, null) == DialogResult.No) return;

            if (tag.TagType == TreeViewTagType.Drawing)
            {
                // The drawing's model is deleted before any project data. If that deletion fails,
                // the method returns and the project entry and tree are left untouched.
                bool deleted = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.DeleteModelByName(tag.DocInfo.Name);
                if (!deleted)
                {
                    System.Windows.Forms.MessageBox.Show("Drawing cannot be deleted.");
                    return;
                }
            }

            // After deletion the selection falls back to the root node, unless the DTM case below
            // replaces it with the DTM's own graph document node.
            var parentNode = treeViewProject.Nodes[0];
            if (tag.IsMainDocument())
            {
                DeleteGraphDocID(tag.DocInfo.GraphDocFileID);
            }
            else
            {
                switch (tag.TagType)
                {
                    // Traverses and radial shots are removed from the lists of the fieldbook graph
                    // document that owns their fieldbook.
                    case TreeViewTagType.Traverse:
                        {
                            var traverse = (CPSurveyTraverse)tag.DocInfo.MainObject;
                            var fieldBookGraphDoc = (CPGraphDocSurveyFieldBook)traverse.Fieldbook.Parent;
                            fieldBookGraphDoc.Traverses.Remove(traverse);
                            break;
                        }
                    case TreeViewTagType.RadialShots:
                        {
                            var radialShot = (CPSurveyRadialShots)tag.DocInfo.MainObject;
                            var fieldBookGraphDoc = (CPGraphDocSurveyFieldBook)radialShot.Fieldbook.Parent;
                            fieldBookGraphDoc.RadialShots.Remove(radialShot);
                            break;
                        }
                    // A stakeout is removed from its horizontal alignment's list of stakeouts.
                    case TreeViewTagType.Stakeout:
                        {
                            var stakeout = (CPStakeout)tag.DocInfo.MainObject;
                            stakeout.HAlignment.Stakeouts.Remove(stakeout);
                            break;
                        }
                    // A vertical alignment is removed from its stakeout's collection of vertical
                    // alignments.
                    case TreeViewTagType.VerticalAlignment:
                        {
                            var verticalAlignment = (TortaTix.Roads.VerticalAlignment.CPVAlignment)tag.DocInfo.MainObject;
                            verticalAlignment.Stakeout.VerticalAlignCollection.Remove(verticalAlignment);
                            break;
                        }
                    // Sections are not held in a list: every stake of the stakeout has its
                    // profiles cleared, and the vertical alignment's Sections reference is set to
                    // null.
                    case TreeViewTagType.Sections:
                        {
                            var sections = (TortaTix.Roads.Sections.CPSections)tag.DocInfo.MainObject;
                            CPStakeCollection stakes = sections.Stakeout.GetStakes();
                            foreach (var stake in stakes)
                            {
                                stake.ProfileCollection.Profiles.Clear();
                            }
                            sections.VAlignment.Sections = null;
                            break;
                        }
                    // Volumes are removed from their sections only when they still refer to a
                    // sections object.
                    case TreeViewTagType.Volumes:
                        {
                            var volumes = (CPVolumes)tag.DocInfo.MainObject;
                            var sections = volumes.Sections;
                            if (sections != null)
                                sections.Volumes.Remove(volumes);
                            break;
                        }
                    // A DTM is removed from its parent graph document and deleted from the
                    // MicroStation model found by that document's name, with the DTM ID cast to
                    // ulong as the element ID. The parent document's tree node becomes the new
                    // selection.
                    case TreeViewTagType.DTM:
                        {
                            var dtm = (CPDTM)tag.DocInfo.MainObject;
                            var graphDoc = (CPGraphDoc)dtm.Parent;
                            graphDoc.RemoveDTM(dtm.ID, false);

                            parentNode = treeViewProject.FindNode(((CPGraphDoc)dtm.Parent).Guid);

                            var model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(((CPGraphDoc)dtm.Parent).Name);
                            ((ITGElements)model).Delete((ulong)dtm.ID);
                            break;
                        }
                    // Any other child tag type throws here, before CurrentProjectDoc or the tree
                    // selection is changed.
                    default:
                        throw new Exception("Not implemented");
                }
                // The deleted node is still selected at this point, so the owning graph document
                // can be found from it and flagged Changed.
                var parentGraphDoc = treeViewProject.GetGraphDocFromNode(treeViewProject.SelectedNode, false);
                parentGraphDoc.Changed = true;
            }
            // Runs for main documents and children alike. Links are removed last, using the main
            // object the tag still holds.
            CurrentProjectDoc.Remove(tag.DocInfo.Guid, false);
            treeViewProject.SelectedNode = parentNode;
            if (tag.IsMainDocument()) RemoveLinks(tag.DocInfo.MainObject as CPGraphDoc);
        }
        /// <summary>
        /// On the Drawings title, Save saves the active design through a key-in. Otherwise
        /// SaveDocument is called with null.
        /// </summary>
        private void commandManagerItemTreeNodeSave_Click(object sender, CommandEventArgs e)
        {
            if ((treeViewProject.SelectedNode.Tag as TreeViewNodeTag).TagType == TreeViewTagType.DrawingsTitle)
                Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin("save design");
            else
                SaveDocument(null);
        }
        /// <summary>
        /// Save As does nothing on the Drawings title.
        /// </summary>
        private void commandManagerItemTreeNodeSaveAs_Click(object sender, CommandEventArgs e)
        {
            if ((treeViewProject.SelectedNode.Tag as TreeViewNodeTag).TagType == TreeViewTagType.DrawingsTitle)
                return;
            SaveAsDocument();
        }
        /// <summary>
        /// Removes the link between the selected document and the graph document of its parent
        /// node, then removes the node from the tree. It then reloads the parent document's views
        /// and refreshes the current view. The parent node's tag must hold a CPGraphDoc.
        /// </summary>
        private void commandManagerItemTreeNodeUnLink_Click(object sender, CommandEventArgs e)
        {
            var tag = treeViewProject.SelectedNode.Tag as TreeViewNodeTag;

            var tagParent = treeViewProject.SelectedNode.Parent.Tag as TreeViewNodeTag;
            var parentGraphDoc = tagParent.DocInfo.MainObject as CPGraphDoc;
            var graphDoc = tag.DocInfo.MainObject as CPGraphDoc;

            parentGraphDoc.RemoveGraphDocLink(graphDoc);
            treeViewProject.RemoveNode(treeViewProject.SelectedNode);
            GetDocViews(parentGraphDoc);
            CurrentGraphView.RefreshScreen(false);
        }
        /// <summary>
        /// Collapse closes only the selected node, while expanding opens its whole subtree through
        /// ExpandAll.
        /// </summary>
        private void commandManagerExpandCollapse_Click(object sender, CommandEventArgs e)
        {
            if (treeViewProject.SelectedNode.IsExpanded)
                treeViewProject.SelectedNode.Collapse();
            else
                treeViewProject.SelectedNode.ExpandAll();
        }
        /// <summary>
        /// If the selected node holds a graph document, it becomes CurrentGraphDoc before the
        /// key-in is queued. The key-in names the model by the node's Name, not its Text.
        /// </summary>
        private void commandManagerItemTreeNodeImport_Click(object sender, CommandEventArgs e)
        {
            var tag = treeViewProject.SelectedNode.Tag as TreeViewNodeTag;
            if (tag != null)
            {
                var doc = tag.DocInfo.MainObject as CPGraphDoc;
                if (doc != null)
                    CurrentGraphDoc = doc;
            }
            var sKeyIn = string.Format("tg dtm createfromfile MODEL={0}", treeViewProject.SelectedNode.Name);
            Bentley.MicroStation.InteropServices.Utilities.ComApp.CadInputQueue.SendKeyin(sKeyIn);
        }
        /// <summary>
        /// Opens the properties dialog with the current name preselected and the names from
        /// GetDocumentNames. After OK with changes, an unloaded document is rewritten from its
        /// stored bytes with the edited info. For a loaded object, the new name goes to its node
        /// and usually its window caption, and its owner is marked Changed.
        /// </summary>
        private void commandManagerItemTreeNodeProperties_Click(object sender, CommandEventArgs e)
        {
            var tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
            List<string> list = GetDocumentNames(tag);
            // MainObject is null when the node's document has not been loaded, so the dialog edits
            // the CPDocumentInfo instead.
            var propObject = tag.DocInfo.MainObject == null ? tag.DocInfo : tag.DocInfo.MainObject;
            var name = string.Empty; //preselected name
            if (propObject is CPDocumentInfo)
                name = (propObject as CPDocumentInfo).Name;
            else if (propObject is CPNameable)
                name = (propObject as CPNameable).Name;

            var dlgDocument = new DlgNewDocument(DlgNewDocumentStrings.Properties, propObject, CurrentProjectDoc.Folder, list, name, false);

            if (tag.IsMainDocument() && tag.GetGraphDocType() == GraphDocType.GrDrawingFile)
            {
                var graphDoc = (CPGraphDoc)tag.DocInfo.MainObject;
                // Compared in lower case, so the drawing named default keeps its name whatever its
                // letter case.
                if (graphDoc.Name.ToLower() == "default")
                    dlgDocument.SetNameReadOnly();
            }

            if (dlgDocument.ShowDialog() == DialogResult.OK)
            {
                if (dlgDocument.Changed)
                {
                    // An unloaded document is rebuilt from the bytes stored under its file ID and
                    // given the edited name, description, author and date from DocInfo. It is then
                    // saved, so the stored copy carries the new properties without the document
                    // being opened in the tree.
                    if (tag.DocInfo.MainObject == null) //node not expanded
                    {
                        treeViewProject.SelectedNode.Text = tag.DocInfo.Name;
                        var graphDocGraphic = CreateGraphDoc(string.Empty, string.Empty, tag.GetGraphDocType(), true);
                        byte[] bytes = ProjectDataModel.RetrieveData(tag.DocInfo.GraphDocFileID);
                        graphDocGraphic.LoadFromMemory(bytes);
                        graphDocGraphic.Name = tag.DocInfo.Name;
                        graphDocGraphic.Description = tag.DocInfo.Description;
                        graphDocGraphic.Author = tag.DocInfo.Author;
                        graphDocGraphic.Date = tag.DocInfo.Date;
                        graphDocGraphic.Save();
                    }
                    else
                    {

                        // The type checks run in order and only the first match applies;
                        // CPNameable comes last as the fallback.
                        if (tag.DocInfo.MainObject is CPGraphDoc)
                        {
                            //Update Model Name
                            int result = 0;
                            var graphDoc = tag.DocInfo.MainObject as CPGraphDoc;
                            // Only drawing documents have a MicroStation model to rename. For
                            // other documents result stays 0 and the rename always goes ahead. A
                            // nonzero SetName result leaves the node, the Changed flag and the
                            // caption untouched and shows a message.
                            if ((int)GraphDocType.GrDrawingFile == (int)graphDoc.GraphDocType)
                            {
                                var model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDoc.ModelID);
                                result = model.SetName(graphDoc.Name);
                            }
                            if (result == 0)
                            {
                                treeViewProject.SelectedNode.Text = graphDoc.Name;
                                graphDoc.Changed = true;
                                // Window captions are keyed by the object's Guid as a string, so
                                // an open window for this object shows the new name.
                                TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(graphDoc.Guid.ToString(), graphDoc.Name);
                            }
                            else
                            {
                                MessageBox.Show(CPTG3DStrings.ModelCouldNotBeRenamed);
                            }
                        }
                        else if (tag.DocInfo.MainObject is CPStakeout)
                        {
                            // Road objects reach their CPGraphDocRoad through the horizontal
                            // alignment's Parent, and that document is marked Changed.
                            var stakeout = tag.DocInfo.MainObject as TortaTix.Roads.HorizontalAlignment.CPStakeout;
                            treeViewProject.SelectedNode.Text = stakeout.Name;
                            ((CPGraphDocRoad)stakeout.HAlignment.Parent).Changed = true;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(stakeout.Guid.ToString(), stakeout.Name);
                        }
                        else if (tag.DocInfo.MainObject is TortaTix.Roads.Sections.CPSections)
                        {
                            // Sections, vertical alignments and volumes follow the same pattern,
                            // walking up through their stakeout to the road document.
                            var sections = tag.DocInfo.MainObject as TortaTix.Roads.Sections.CPSections;
                            treeViewProject.SelectedNode.Text = sections.Name;
                            ((CPGraphDocRoad)sections.Stakeout.HAlignment.Parent).Changed = true;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(sections.Guid.ToString(), sections.Name);
                        }
                        else if (tag.DocInfo.MainObject is TortaTix.Roads.VerticalAlignment.CPVAlignment)
                        {
                            var vAlignment = tag.DocInfo.MainObject as TortaTix.Roads.VerticalAlignment.CPVAlignment;
                            treeViewProject.SelectedNode.Text = vAlignment.Name;
                            ((CPGraphDocRoad)vAlignment.Stakeout.HAlignment.Parent).Changed = true;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(vAlignment.Guid.ToString(), vAlignment.Name);
                        }
                        else if (tag.DocInfo.MainObject is CPVolumes)
                        {
                            var volumes = tag.DocInfo.MainObject as CPVolumes;
                            treeViewProject.SelectedNode.Text = volumes.Name;
                            ((CPGraphDocRoad)volumes.Sections.Stakeout.HAlignment.Parent).Changed = true;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(volumes.Guid.ToString(), volumes.Name);
                        }
                        else if (tag.DocInfo.MainObject is CPSurveyTraverse)
                        {
                            // Traverses and radial shots mark their fieldbook's parent graph
                            // document Changed.
                            var traverse = tag.DocInfo.MainObject as CPSurveyTraverse;
                            treeViewProject.SelectedNode.Text = traverse.Name;
                            ((CPGraphDocSurveyFieldBook)traverse.Fieldbook.Parent).Changed = true;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(traverse.Guid.ToString(), traverse.Name);
                        }
                        else if (tag.DocInfo.MainObject is CPSurveyRadialShots)
                        {
                            var radial = tag.DocInfo.MainObject as CPSurveyRadialShots;
                            treeViewProject.SelectedNode.Text = radial.Name;
                            ((CPGraphDocSurveyFieldBook)radial.Fieldbook.Parent).Changed = true;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(radial.Guid.ToString(), radial.Name);
                        }
                        else if (tag.DocInfo.MainObject is CPDTM)
                        {
                            // A renamed DTM updates its parent graph document and the matching DTM
                            // element in that document's model. This branch sets neither the node
                            // text nor a window caption.
                            var dtm = tag.DocInfo.MainObject as CPDTM;
                            var graphDoc = dtm.Parent as CPGraphDoc;
                            graphDoc.RenameDTM(dtm.ID, dtm.Name);
                            graphDoc.Changed = true;
                            var model = TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDoc.ModelID);
                            if (model != null)
                            {
                                // The loop renames the first DTM element whose ID matches and
                                // stops. It also stops when MoveNext returns false, and a null
                                // iterator skips it entirely.
                                DTMElementIterator iter = model.Elements.GetDTMIterator();
                                while (iter != null)
                                {
                                    if (iter.MoveNext())
                                    {
                                        if (iter.Current.ID == dtm.ID)
                                        {
                                            iter.Current.Name = dtm.Name;
                                            break;
                                        }
                                    }
                                    else
                                        break;
                                }
                            }
                        }
                        else if (tag.DocInfo.MainObject is CPNameable)
                        {
                            // Fallback for any other named object: the node text is updated, and
                            // the parent is marked Changed only when it is a CPGraphDoc. No window
                            // caption is changed.
                            var elem = tag.DocInfo.MainObject as CPNameable;
                            treeViewProject.SelectedNode.Text = elem.Name;

                            var graphDoc = elem.Parent as CPGraphDoc;
                            if (graphDoc != null)
                                graphDoc.Changed = true;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
