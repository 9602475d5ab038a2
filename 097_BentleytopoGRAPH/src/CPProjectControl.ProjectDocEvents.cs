/*
 * Keeps the project tree view and the open windows in step with the current project document.
 * CloseProject asks whether to save, closes every document window, stores which title nodes were
 * expanded, then clears the tree and releases each model's connection. Handlers for
 * CurrentProjectDoc events add, remove, rename and select tree nodes, apply property edits to a
 * graph doc or the project, and read or write model data through ProjectDataModel. OpenDocument,
 * LoadGraphDoc, GetNodeTagWindowGuid and IsOpened decide whether a node's graph doc must be loaded
 * from the model or only its existing window activated.
 */
namespace Bentley.topoGRAPH
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Bentley.topoGRAPH.Controls;
    using Bentley.topoGRAPH.Core;
    using Bentley.topoGRAPH.Dialogs.Coordinates;
    using SysaNix;
    using TortaTix.Roads.HorizontalAlignment;
    using CPGraphic.Document;

    public partial class CPProjectControl : UserControl
    {
        /// <summary>
        /// Returns false only when the user picks Cancel in the save prompt; otherwise the project
        /// is closed and CurrentProjectDoc is set to null. Picking No skips saving but still
        /// closes.
        /// </summary>
        public bool CloseProject(bool closingApplication, bool showCancelOption)
        {
            int numChanges = this.IsThereAnyUnsavedDocument();
            if (numChanges > 0)
            {
                string s = string.Empty;

                // The prompt text depends on whether the whole application or only the project is
                // closing, and on whether one or several documents are unsaved.
                if (closingApplication)
                {
                    s = numChanges == 1 ? CPTG3DStrings.SaveDocOnCloseApplication : CPTG3DStrings.SaveDocsOnCloseApplication;
                }
                else
                {
                    s = numChanges == 1 ? CPTG3DStrings.SaveDocOnCloseProject : CPTG3DStrings.SaveDocsOnCloseProject;
                }

                DialogResult r = DialogResult.Cancel;
                if (showCancelOption)
                {
                    r = CPUserMessage.ShowQuestionCancel(s);
                }
                else
                {
                    r = CPUserMessage.ShowQuestion(s);
                }

                if (r == DialogResult.Cancel)
                {
                    return false;
                }

                if (r == DialogResult.Yes)
                {
                    this.SaveProject(true, true);
                }
            }
            else
            {
                // With no unsaved documents the project is still saved, with false as the second
                // argument instead of true.
                this.SaveProject(true, false);
            }

            // The previous IsClosing value is saved so that it can be restored after the document
            // windows are closed. Code that reads the flag sees the application as closing only
            // while those windows are torn down.
            bool isClosing = TGApplicationBase.GetInstanceAs<TGApplication>().IsClosing;
            TGApplicationBase.GetInstanceAs<TGApplication>().IsClosing = true;

            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.CloseAllDocViewWindows();

            TGApplicationBase.GetInstanceAs<TGApplication>().IsClosing = isClosing;

            // The expanded state of each title node is read into AppCfg here because the tree is
            // cleared just below. Reading it after Nodes.Clear would find no nodes.
            AppCfg.Instance.SurveyingTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.SurveyingTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.CoordinatesTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.CoordinatesTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.TopographicTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.TopographicTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.UtmTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.UTMTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.GeodeticTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.GeodeticTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.CartesianTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.CartesianTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.RoadsTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.RoadsTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.EarthworkTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.EarthworksTitle, Guid.Empty).IsExpanded;
            AppCfg.Instance.DrawingsTreeNodeExpanded = treeViewProject.FindTitleNode(TreeViewTagType.DrawingsTitle, Guid.Empty).IsExpanded;

            treeViewProject.Nodes.Clear();

            // Each model's EC connection is closed after the tree and the document windows are
            // gone, and before the remaining project windows close.
            foreach (ITGModel model in TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.Models.Values)
            {
                model.CloseECConnection();
            }

            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.CloseProjectWindows();
            CurrentProjectDoc = null;
            return true;
        }

        private void CurrentProjectDoc_ItemAdded(object o, CPProjectItemAddedEventArgs e)
        {
            this.treeViewProject.AddNode(e.DocInfo);
        }

        private void CurrentProjectDoc_ItemRemoved(object o, CPProjectItemRemovedEventArgs e)
        {
            // A removal for a document that has no node in the tree is ignored.
            TreeNode node = treeViewProject.FindNode(e.DocInfo.Guid);

            if (node == null)
            {
                return;
            }

            List<TreeNode> relatedList = treeViewProject.GetItemSubNode(node);

            // removing the columns properties.
            foreach (TreeNode item in relatedList)
            {
                string guid = ((TreeViewNodeTag)item.Tag).DocInfo.Guid.ToString();
                this.CurrentProjectDoc.RemoveGridExColumnsProperties(guid);
                CloseItemForm(item, false);
            }

            // The owning graph doc node is looked up before the node is removed from the tree, so
            // it is still known afterward for selection.
            TreeNode graphDocNode = treeViewProject.GetGraphDocNode(node);
            treeViewProject.RemoveNode(node);
            // The parent graph doc is selected only when the event asks for it and the removed
            // node was not that graph doc node itself.
            if (e.SelectParentGraphDocNode && ((TreeViewNodeTag)node.Tag).DocInfo.Guid != ((TreeViewNodeTag)graphDocNode.Tag).DocInfo.Guid)
            {
                treeViewProject.SelectedNode = graphDocNode;
            }

            // Only a main document frees its graph doc file ID. A Roads graph doc also has its
            // links removed.
            if (((TreeViewNodeTag)node.Tag).IsMainDocument())
            {
                this.DeleteGraphDocID(e.DocInfo.GraphDocFileID);
                CPGraphDoc graphDoc = (CPGraphDoc)((TreeViewNodeTag)node.Tag).DocInfo.MainObject;
                if (graphDoc != null && graphDoc.GraphDocType == GraphDocType.Roads)
                {
                    this.RemoveLinks(graphDoc);
                }
            }
        }

        private void CurrentProjectDoc_ItemRenamed(object sender, CPProjectItemRemovedEventArgs e)
        {
            // The removed-item event args are reused here, and only DocInfo's Guid and Name are
            // read.
            TreeNode node = treeViewProject.FindNode(e.DocInfo.Guid);
            node.Text = e.DocInfo.Name;
        }

        private void CurrentProjectDoc_SelectItem(object sender, CPProjectItemRemovedEventArgs e)
        {
            TreeNode node = treeViewProject.FindNode(e.DocInfo.Guid);
            treeViewProject.SelectedNode = node;
        }

        private void CurrentProjectDoc_ProjectDocChanged(object obj, ProjectDocEventArg e)
        {
            if (e == null)
            {
                return;
            }

            // Event codes other than the two handled below are ignored.
            switch (e.EventCode)
            {
                case ProjectDocEventCode.GraphDocEvent:
                    try
                    {
                        CPGraphDoc graphDoc = (CPGraphDoc)e.AdditionalObject;
                        // OperationDescription selects which graph doc property receives
                        // AdditionalInfo. A rename also updates the tree node text and the window
                        // caption, which is keyed by the graph doc Guid.
                        if (e.OperationDescription == "Name")
                        {
                            string name = Convert.ToString(e.AdditionalInfo);
                            graphDoc.Name = name;
                            treeViewProject.FindNode(graphDoc.Guid).Text = graphDoc.Name;
                            TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ChangeWindowCaption(graphDoc.Guid.ToString(), name);
                        }
                        else if (e.OperationDescription == "Description")
                        {
                            graphDoc.Description = Convert.ToString(e.AdditionalInfo);
                        }
                        else if (e.OperationDescription == "Author")
                        {
                            graphDoc.Author = Convert.ToString(e.AdditionalInfo);
                        }
                        else if (e.OperationDescription == "Date")
                        {
                            graphDoc.Date = Convert.ToDateTime(e.AdditionalInfo);
                        }

                        // Changed is set for every GraphDocEvent, including one whose description
                        // matches no branch above.
                        graphDoc.Changed = true;
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.ShowError(ex.Message);
                    }

                    break;
                case ProjectDocEventCode.ProjectDocEvent:
                    try
                    {
                        // Renaming moves the project into a sibling folder named after the new
                        // name. For example, Folder "C:\Jobs\Alpha" and name "Beta" give path
                        // "C:\Jobs", new folder "C:\Jobs\Beta" and filename "Beta.Tg3DPrj".
                        if (e.OperationDescription == CPTG3DStrings.String13)
                        {
                            AppCfg.Instance.RecentOpenedProjects.Remove(CurrentProjectDoc.PathFilename);
                            string name = Convert.ToString(e.AdditionalInfo);
                            string filename = name + ".Tg3DPrj";
                            int lastCharPos = CurrentProjectDoc.Folder.LastIndexOf('\\');
                            string path = CurrentProjectDoc.Folder.Substring(0, lastCharPos);
                            string newFolderName = path + @"\" + name;

                            Directory.CreateDirectory(newFolderName);
                            DirectoryInfo directoryInfo = new DirectoryInfo(CurrentProjectDoc.Folder);
                            // Only files directly in the project folder are moved, because
                            // GetFiles with a pattern searches the top directory only.
                            FileInfo[] files = directoryInfo.GetFiles("*");
                            foreach (FileInfo fileInfo in files)
                            {
                                File.Move(fileInfo.FullName, newFolderName + "\\" + fileInfo.Name);
                            }

                            // The moved project file, still under its old name, is renamed with a
                            // ".backup" suffix. The new Filename is written when Save runs below.
                            File.Move(newFolderName + "\\" + CurrentProjectDoc.Filename, newFolderName + "\\" + CurrentProjectDoc.Filename + ".backup");
                            Directory.Delete(CurrentProjectDoc.Folder);

                            CurrentProjectDoc.Name = name;
                            CurrentProjectDoc.Folder = newFolderName;
                            CurrentProjectDoc.Filename = filename;
                            // The first root node of the tree shows the project name.
                            this.treeViewProject.Nodes[0].Text = CurrentProjectDoc.Name;
                        }
                        else if (e.OperationDescription == CPTG3DStrings.String14)
                        {
                            CurrentProjectDoc.Description = Convert.ToString(e.AdditionalInfo);
                        }
                        else if (e.OperationDescription == CPTG3DStrings.String15)
                        {
                            CurrentProjectDoc.Author = Convert.ToString(e.AdditionalInfo);
                        }
                        else if (e.OperationDescription == CPTG3DStrings.JobSite)
                        {
                            CurrentProjectDoc.JobSite = Convert.ToString(e.AdditionalInfo);
                        }
                        else if (e.OperationDescription == CPTG3DStrings.String16)
                        {
                            CurrentProjectDoc.Date = Convert.ToDateTime(e.AdditionalInfo);
                        }

                        // Saving and refreshing the recent-projects list run after any
                        // ProjectDocEvent. After a rename this records the new PathFilename in
                        // place of the old one removed above.
                        CurrentProjectDoc.Save();
                        this.UpdateRecentOpenedProjects(CurrentProjectDoc.PathFilename);
                    }
                    catch (Exception ex)
                    {
                        CPUserMessage.ShowError(ex.Message);
                    }

                    break;
            }
        }

        private void CurrentProjectDoc_ReadFromModel(object o, ModelIOEventArgs e)
        {
            // The model data for the requested ID is handed back to the project document through
            // the event args.
            e.Data = ProjectDataModel.RetrieveData(e.ID);
        }

        private void CurrentProjectDoc_WriteToModel(object o, ModelIOEventArgs e)
        {
            ProjectDataModel.WriteData(e.ID, e.Data);
        }

        private void CurrentProjectDoc_CreateNewGraphDoc(object o, CreateGraphDocEventArgs e)
        {
            // A graph doc is created from the requested name, description and type, passing false
            // as the last argument, where LoadGraphDoc passes true.
            e.GraphDoc = this.CreateGraphDoc(e.Name, e.Description, e.GraphDocType, false);
        }

        private void OpenDocument(TreeNode node)
        {
            TreeViewNodeTag tag = node.Tag as TreeViewNodeTag;

            // Title and link nodes have no document to open.
            if (tag.IsTitle() || tag.IsLink())
            {
                return;
            }

            // Road, stakeout, vertical alignment and section nodes open only under a project
            // license; otherwise the request is ignored silently.
            if (tag.TagType == TreeViewTagType.Road || tag.TagType == TreeViewTagType.Stakeout || tag.TagType == TreeViewTagType.VerticalAlignment || tag.TagType == TreeViewTagType.Sections)
            {
                if (!TGLicensingProxy.IsProjectLicense)
                {
                    return;
                }
            }

            // A document that already has a window is brought to the front instead of being opened
            // again.
            if (IsOpened(node))
            {
                TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ActivateWindow(GetNodeTagWindowGuid(tag));
                return;
            }

            if (!tag.HasMainObject())
            {
                // The graph doc node is captured before loading so that it can be removed from the
                // tree when loading fails. The failure is not reported to the user.
                TreeNode graphDocNode = treeViewProject.GetGraphDocNode(node);

                try
                {
                    this.LoadGraphDoc(node, true);
                }
                catch (Exception)
                {
                    treeViewProject.RemoveNode(graphDocNode);
                    return;
                }
            }

            try
            {
                this.OpenGraphDoc(tag.DocInfo.MainObject);
            }
            catch (OutOfMemoryException)
            {
                CPUserMessage.ShowError(DlgImportCoordinatesStrings.String14);
            }
        }

        /// <summary>
        /// this method loads a graph docs object into memory
        /// it doesnt open it, only loads it from model
        /// </summary>
        /// <param name="node">a node that has a graph doc object</param>
        private CPGraphDoc LoadGraphDoc(TreeNode node, bool setGraphDocToNodes = true)
        {
            TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag;

            // Calling this for a node whose document is already in memory is treated as an error.
            if (tag.HasMainObject())
            {
                throw new Exception(CPTG3DStrings.String20);
            }

            this.Cursor = Cursors.Default;

            // A sub node is replaced by its owning graph doc node, so the whole graph doc is
            // loaded from the file ID on the main document.
            if (!tag.IsMainDocument())
            {
                node = treeViewProject.GetGraphDocNode(node);
                tag = (TreeViewNodeTag)node.Tag;
            }

            CPDocumentInfo docInfoFile = tag.DocInfo;
            // An empty graph doc of the node's type is created first and then filled from the
            // bytes stored in the model under GraphDocFileID.
            CPGraphDoc graphDoc = this.CreateGraphDoc(string.Empty, string.Empty, tag.GetGraphDocType(), true);
            byte[] data = ProjectDataModel.RetrieveData(docInfoFile.GraphDocFileID);

            graphDoc.LoadFromMemory(data);

            // When requested, the loaded graph doc is attached to the tree nodes through
            // SetMainObject, which lets HasMainObject report it as loaded afterward.
            if (setGraphDocToNodes)
            {
                this.treeViewProject.SetMainObject(graphDoc);
            }

            this.Cursor = Cursors.Default;
            return graphDoc;
        }

        private string GetNodeTagWindowGuid(TreeViewNodeTag tag)
        {
            // Windows are keyed by the document Guid string, except for earthworks.
            string windowGuid = tag.DocInfo.Guid.ToString();

            // An earthworks window is keyed by the Guid of the first stakeout of the road's
            // horizontal alignment. Null is returned when the main object is not a road graph doc
            // or the road has no stakeouts.
            if (tag.TagType == TreeViewTagType.Earthworks)
            {
                CPGraphDocRoad graphDocRoad = tag.DocInfo.MainObject as CPGraphDocRoad;

                if (graphDocRoad == null || graphDocRoad.HAlignment.Stakeouts.Count == 0)
                {
                    return null;
                }

                windowGuid = ((List<CPStakeout>)graphDocRoad.HAlignment.Stakeouts)[0].Guid.ToString();
            }

            return windowGuid;
        }

        /// <summary>
        /// this method checks if a graph doc is already opened on the software.
        /// it returns true if it is opened, false otherwise.
        /// </summary>
        /// <param name="node">a node that has a graph doc object</param>
        /// <returns></returns>
        private bool IsOpened(TreeNode node)
        {
            string windowGuid = string.Empty;
            TreeViewNodeTag tag = (TreeViewNodeTag)node.Tag;

            // A node without a loaded main object cannot have a window, so only loaded, non-title
            // nodes are checked against the window manager.
            if (tag.IsTitle() || !tag.HasMainObject())
            {
                return false;
            }

            windowGuid = GetNodeTagWindowGuid(tag);
            return TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.WindowExists(windowGuid);
        }
    }
}
