/*
 * Handles the project tree of CPProjectControl: it turns tree events into document open, create,
 * save and load calls, refreshes the editor views of a document, and runs coordinate conversions
 * between topographic, UTM, geodetic and Cartesian documents. Right-clicks choose one of several
 * context menus by the node's TreeViewNodeTag, and each menu's Popup handler then sets command
 * visibility and enabled state from the same tag and the selected node. Most helpers look up a
 * document's views with GetDocViews and then cast the first view's Control to the editor type they
 * expect. AddPointsToDrawing builds point graphics and the EC records for them in one batch.
 */
namespace Bentley.topoGRAPH
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SysaNix;
    using CPEngineControl;
    using TortaTix.BasicObjects;
    using TortaTix.Point;
    using CPGraphic;
    using CPGraphic.Document;
    using CPGraphic.Style;
    using Bentley.topoGRAPH.Controls;
    using Bentley.topoGRAPH.Core;
    using Bentley.topoGRAPH.Dialogs;
    using Bentley.topoGRAPH.Dialogs.Coordinates;
    using Bentley.topoGRAPH.Dialogs.Sections;
    using Bentley.topoGRAPH.EngineViewer;
    using Bentley.topoGRAPH.ObjectCreation;
    using Bentley.topoGRAPH.Properties;
    using Bentley.topoGRAPH.Support;
    using Janus.Windows.UI;
    using Janus.Windows.UI.CommandBars;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.ECObjects.Instance;
    using Bentley.EC.Persistence;
    using Bentley.Geometry;

    /// <summary>
    /// <para>Summary description for cpProjectControl</para>
    /// </summary>
    public partial class CPProjectControl : UserControl
    {
        #region Drawing operations ...
        /// <summary>
        /// Builds a CPTGPoint and its graphics for each entry in points, using the current point
        /// style. It then creates one element per point through the element factory, attaches
        /// construction data, and commits all EC instances in a single change set. The progress bar
        /// spans two passes, so its range is twice the point count.
        /// </summary>
        private void AddPointsToDrawing(string modelName, List<PointElementData> points)
        {
            // The model comes from the application's project control, but the style and settings
            // come from this control's CurrentDrawingDoc, so both must refer to the same drawing.
            var model = TGApplication.GetInstanceAs<TGApplication>().ProjectControl.CurrentModel;

            var st = (CPStylePointStyle)this.CurrentDrawingDoc.Settings.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.PointStyle);
            var set = st.ToPointElementSettings();

            // Example: 120 points give a range of 240. The first pass reports 50 and 100 and then
            // sets 120. The second pass goes on from 120 and reports 150 and 200, and the last
            // call sets 240.
            TGProgressBar progBar = new TGProgressBar((uint)(points.Count * 2));
            progBar.Show(String.Empty);
            try
            {
                progBar.Step();
                // count starts at 1 so the value reported inside the first loop equals the number
                // of points handled so far.
                var count = 1;

                //Create drawing data and graphical points
                var drawingData = new List<CPTGPoint>(points.Count);
                // drawingData and graphics are parallel lists: the second loop matches a CPTGPoint
                // with its graphics by the same index i.
                var graphics = new List<PointElementSubElementsCOM>(points.Count);

                for (var i = 0; i < points.Count; i++)
                {
                    var data = points[i];
                    // An empty or null description is replaced by a single space, so CPTGPoint and
                    // DrawPoint never get an empty description. The entry in the caller's list is
                    // changed here.
                    data.Description = String.IsNullOrEmpty(data.Description) ? " " : data.Description;
                    var p = new CPPoint(new CPPoint3D(data.X, data.Y, data.Z));

                    var tgp = new CPTGPoint(this.CurrentDrawingDoc, p, set, data, model, st.Name);
                    drawingData.Add(tgp);
                    graphics.Add(tgp.DrawPoint());

                    // The bar is updated only every 50 points, which keeps redraw calls few on
                    // large imports.
                    if (count % 50 == 0)
                    {
                        progBar.SetProgress(count);
                    }
                    count++;
                }

                // Resets the counter to the end of the first half of the range, whatever value the
                // loop left in it.
                count = points.Count;
                progBar.SetProgress(count);

                //Create ec instances
                model.InitECConnection();
                // Every CreatePoint call adds to this one change set. Nothing is persisted until
                // CommitChangeSet after the loop, so the EC connection has to be set up by
                // InitECConnection first.
                var changeSet = new ChangeSet();
                for (var i = 0; i < drawingData.Count; i++)
                {
                    var dd = drawingData[i];
                    var g = graphics[i];

                    IECInstance ins;
                    // Passes the symbol, name, elevation and description elements as one point and
                    // returns the new element id. The elevation comes from the point's origin Z,
                    // not from the input data.
                    ulong id = TGApplicationBase.Instance.ElementFactory.CreatePoint(model, new Element[] { g.SymbolElement, g.NameElement, g.ElevationElement, g.DescriptionElement }, out ins, st, dd.NameText, dd.DescriptionText, dd.GeomPoint.Origin.Z, changeSet);

                    // Save ids
                    dd.ElementId = id;
                    // The ids of the three text elements are kept on the CPTGPoint so construction
                    // data can be attached to each of them next.
                    dd.NameElementId = (ulong)g.NameElement.ID64;
                    dd.ElevationElementId = (ulong)g.ElevationElement.ID64;
                    dd.DescriptionElementId = (ulong)g.DescriptionElement.ID64;

                    // Add xtended element-UsarData
                    var buff = dd.SaveToMemory();
                    // The point's own serialized data goes on the main element, under the type
                    // that CPTGPoint reports.
                    TGXAttribute.AddConstructionData(model, buff, buff.Length, id, dd.ConstructionDataType);

                    // Add xtended element-TextData
                    var buff1 = dd.SaveTextDataToMemory();
                    // The same text-data buffer goes on all three text elements, each marked as
                    // Point_Text.
                    TGXAttribute.AddConstructionData(model, buff1, buff1.Length, dd.NameElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
                    TGXAttribute.AddConstructionData(model, buff1, buff1.Length, dd.ElevationElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);
                    TGXAttribute.AddConstructionData(model, buff1, buff1.Length, dd.DescriptionElementId, topoGRAPH_CONSTRUCTIONDATATYPE.Point_Text);

                    dd.SetAnnotationFlags(true);

                    if (count % 50 == 0)
                    {
                        progBar.SetProgress(count);
                    }
                    count++;
                }

                // A single commit writes the EC instances of every point. If it throws, the
                // finally block still closes the bar, but the view is not fitted.
                var service = PersistenceServiceFactory.GetService();
                service.CommitChangeSet(model.ECConnection, changeSet);

                progBar.SetProgress(points.Count * 2);
            }
            finally
            {
                // Done runs on success and on failure, so the progress bar never stays open after
                // an exception.
                progBar.Done();
            }

            // Fitting the selected view runs only after the whole batch has finished without an
            // exception.
            var vm = new TGViewManager();
            vm.Fit(vm.GetSelectedView());
        }
        #endregion

        #region Events handling ...

        /// <summary>
        /// The tree's open, new and save events are passed straight to the control's document
        /// methods, using the node or document carried in the event args.
        /// </summary>
        private void treeViewProject_OpenItem(object sender, TreeViewProjectEventArgs e)
        {
            OpenDocument(e.Node);
        }

        private void treeViewProject_NewItem(object sender, TreeViewProjectEventArgs e)
        {
            NewDocument(e.Node);
        }

        private void treeViewProject_SaveDocument(object sender, TreeViewProjectEventArgs e)
        {
            SaveDocument(e.GraphDoc);
        }

        private void treeViewProject_LoadDocument(object sender, TreeViewProjectEventArgs e)
        {
            // The loaded document is returned to the tree through e.GraphDoc. The false argument
            // is passed on to LoadGraphDoc unchanged.
            e.GraphDoc = LoadGraphDoc(e.Node, false);
        }

        /// <summary>
        /// Brings a document's view window to the front and redraws the current graph view. A view
        /// showing EditSectionsControl is chosen before the first view in the list. Nothing happens
        /// when the document has no views.
        /// </summary>
        private void treeViewProject_RefreshView(CPGraphDoc graphDoc, bool fit = false)
        {
            List<CPDocView> l = GetDocViews(graphDoc);
            if (l != null && l.Count > 0)
            {
                if (l.Exists(x => x.Control is EditSectionsControl))
                {
                    TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ActivateDocViewWindow(l.Find(x => x.Control is EditSectionsControl));
                }
                else
                {
                    TGApplicationBase.GetInstanceAs<TGApplication>().WindowManager.ActivateDocViewWindow(l[0]);
                }
                if (CurrentGraphView != null)
                {
                    // fit is passed to RefreshScreen; callers that leave it out get a redraw
                    // without fitting.
                    CurrentGraphView.RefreshScreen(fit);
                }
            }
        }

        /// <summary>
        /// Converts coordinates from one document to another, choosing the converter by the origin
        /// type and then the destination type. Error messages from the checks stop the method
        /// before any converter is built. Some branches return early, so the closing block that
        /// marks the destination changed and refreshes its editor runs only for pairs that fall
        /// through.
        /// </summary>
        private void treeViewProject_CoordinateTransformation(CPGraphDoc graphDocOrigin, CPGraphDoc graphDocDest)
        {
            if (graphDocOrigin.GraphDocType == GraphDocType.Topographic)
            {
                if (graphDocDest.GraphDocType == GraphDocType.UTM)
                {
                    CPGraphDocTopographic origin = ((CPGraphDocTopographic)(graphDocOrigin));

                    // A topographic origin can go to UTM only when it has a georeference and
                    // complete transformation parameters.
                    if (origin.Georreference != null)
                    {
                        // Both reference points and the rotation must be valid. An elevation
                        // reference of positive infinity counts as not set.
                        if (
                            !origin.UtmxTopogTransfParameter.TopographicReferencePoint.Point.IsValid() ||
                            !origin.UtmxTopogTransfParameter.UtmReferencePoint.Point.IsValid() ||
                            !origin.UtmxTopogTransfParameter.Rotation.IsValid() ||
                            origin.UtmxTopogTransfParameter.ElevationReference == Double.PositiveInfinity
                            )
                        {
                            CPUserMessage.Show(CoordinatesStrings.NotUTMtoTopographic);
                            return;
                        }

                        // CheckGeoReferenceOrigin reports problems as text. An empty string means
                        // the central meridian and hemispheres passed.
                        string errorString = CheckGeoReferenceOrigin(origin.Georreference.CentralMeridian, origin.Georreference.EWHemisphere,
                                                                         origin.Georreference.NSHemisphere);
                        if (errorString.Length > 0)
                        {
                            CPUserMessage.Show(errorString);
                            return;
                        }

                        // Topographic to UTM returns right after the converter is built, so the
                        // Changed flag and view refresh at the end of the method are not applied
                        // for this pair.
                        CPTopographicToUTM topoUTM = new CPTopographicToUTM(origin, (CPGraphDocUTM)graphDocDest);
                        return;
                    }
                    else
                    {
                        CPUserMessage.Show(CoordinatesStrings.NotUTMtoTopographic);
                        return;
                    }

                }
                else if (graphDocDest.GraphDocType == GraphDocType.Geodetic)
                {
                    MessageBox.Show("Not Implemented");
                    return;
                }
                else
                {
                    MessageBox.Show("Not Implemented");
                    return;
                }
            }// FIN CONVERT TOPOGRAPHIC
            else if (graphDocOrigin.GraphDocType == GraphDocType.UTM)
            {
                // For a UTM origin the georeference is checked before the destination type is
                // looked at, so every UTM conversion needs a valid georeference.
                CPGraphDocUTM origin = (CPGraphDocUTM)graphDocOrigin;
                string errorString = CheckGeoReferenceOrigin(origin.Georreference.CentralMeridian, origin.Georreference.EWHemisphere,
                                                                 origin.Georreference.NSHemisphere);
                if (errorString.Length > 0)
                {
                    CPUserMessage.Show(errorString);
                    return;
                }
                if (graphDocDest.GraphDocType == GraphDocType.Topographic)
                {
                    // UTM to topographic goes through a dialog. If the user cancels, the method
                    // returns and the destination is not marked changed or refreshed.
                    DlgUtmToTopographic dlg = new DlgUtmToTopographic(origin, (CPGraphDocTopographic)graphDocDest);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
                else if (graphDocDest.GraphDocType == GraphDocType.Geodetic)
                {
                    // UTM to geodetic refreshes the first view of the destination as an
                    // EditGeodetic control and returns. This needs the destination to have at
                    // least one view, and it skips the closing block.
                    CPUtmToGeodetic utmGeo = new CPUtmToGeodetic(origin, (CPGraphDocGeodetic)graphDocDest);
                    List<CPDocView> l = GetDocViews(graphDocDest);
                    ((EditGeodetic)l[0].Control).SetControlValues();
                    return;
                }
                else
                {
                    // Any destination other than topographic or geodetic is treated as Cartesian.
                    CPUtmToCartesian utmCart = new CPUtmToCartesian(origin, (CPGraphDocCartesian)graphDocDest);
                }
            }// FIN UTM
            else if (graphDocOrigin.GraphDocType == GraphDocType.Geodetic)
            {
                CPGraphDocGeodetic origin = (CPGraphDocGeodetic)graphDocOrigin;
                string errorString = CheckGeoReferenceOrigin(origin.Georreference.CentralMeridian, origin.Georreference.EWHemisphere,
                                                                 origin.Georreference.NSHemisphere);
                if (errorString.Length > 0)
                {
                    CPUserMessage.Show(errorString);
                    return;
                }
                if (graphDocDest.GraphDocType == GraphDocType.UTM)
                {
                    // Geodetic to UTM falls through to the closing block. Geodetic to any other
                    // type is treated as Cartesian and returns early.
                    CPGeodeticToUtm geoUtm = new CPGeodeticToUtm(origin, (CPGraphDocUTM)graphDocDest);
                }
                else
                {
                    CPGeodeticToCartesian geoCart = new CPGeodeticToCartesian(origin, (CPGraphDocCartesian)graphDocDest);
                    return;
                }
            }// FIN GEODETIC
            else if (graphDocOrigin.GraphDocType == GraphDocType.Cartesian)
            {
                // A Cartesian origin has no georeference check. Every destination other than
                // geodetic is treated as UTM, and both branches fall through to the closing block.
                if (graphDocDest.GraphDocType == GraphDocType.Geodetic)
                {
                    CPCartesianToGeodetic cartToGeo = new
                                                    CPCartesianToGeodetic((CPGraphDocCartesian)graphDocOrigin, (CPGraphDocGeodetic)graphDocDest);
                }
                else
                {
                    CPCartesianToUTM cartToUtm = new CPCartesianToUTM((CPGraphDocCartesian)graphDocOrigin, (CPGraphDocUTM)graphDocDest);
                }
            }

            // Only an open destination has views to refresh. A closed one is left as the converter
            // left it.
            if (graphDocDest.Opened)
            {
                // Marking the destination changed lets the Save command in the document menu be
                // enabled for it.
                graphDocDest.Changed = true;

                if (graphDocDest.GraphDocType == GraphDocType.Topographic)
                {
                    // For a topographic destination the document's view is activated first, and
                    // the undo stacks and EditCoordinates values are then taken from
                    // CurrentGraphView rather than from the view list.
                    treeViewProject_RefreshView(graphDocDest);
                    CurrentGraphView.DocView.ClearUndoStacks();
                    ((EditCoordinates)CurrentGraphView.DocView.Control).SetControlValues();
                }
                else
                {
                    List<CPDocView> l = GetDocViews(graphDocDest);
                    // Undo history is cleared after the conversion and before the editor reloads
                    // its values from the document.
                    l[0].ClearUndoStacks();
                    if (graphDocDest.GraphDocType == GraphDocType.Geodetic)
                    {
                        ((EditGeodetic)l[0].Control).SetControlValues();
                    }
                    else if (graphDocDest.GraphDocType == GraphDocType.UTM ||
                              graphDocDest.GraphDocType == GraphDocType.Cartesian)
                    {
                        ((EditCoordinates)l[0].Control).SetControlValues();
                    }
                }
            }
        }

        /// <summary>
        /// Only right-clicks on nodes tagged with a TreeViewNodeTag open a menu. Left-clicks return
        /// at once, and other buttons fall through without effect.
        /// </summary>
        private void treeViewProject_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                return;

            if (e.Button == MouseButtons.Right && e.Node.Tag != null && e.Node.Tag is TreeViewNodeTag)
            {
                TreeViewNodeTag tag = (TreeViewNodeTag)e.Node.Tag;
                // The node is selected before any menu is shown, because every Popup handler below
                // reads treeViewProject.SelectedNode.
                treeViewProject.SelectedNode = e.Node;

                // Link nodes get the link menu and still go through the switch below, which can
                // show a second menu for the same tag type.
                if (tag.IsLink())
                {
                    contextMenuLinkItemTreeNode.Show(treeViewProject, e.Location);
                }

                switch (tag.TagType)
                {
                    case TreeViewTagType.ProjectTitle:
                        {
                            contextMenuProjectTreeNode.Show(treeViewProject, e.Location);
                            break;
                        }
                    case TreeViewTagType.FieldbooksTitle:
                    case TreeViewTagType.CoordinatesTitle:
                    case TreeViewTagType.TopographicTitle:
                    case TreeViewTagType.UTMTitle:
                    case TreeViewTagType.CartesianTitle:
                    case TreeViewTagType.GeodeticTitle:
                    case TreeViewTagType.PointsCloudTitle:
                    case TreeViewTagType.DrawingsTitle:
                    case TreeViewTagType.EarthworksTitle:
                    case TreeViewTagType.LevelingTitle:
                        contextMenuTitleTreeNode.Show(treeViewProject, e.Location);
                        break;
                    // Roads, stakeout, vertical alignment, sections and volumes show a menu only
                    // with a project license. Without one, the click shows nothing.
                    case TreeViewTagType.RoadsTitle:
                        {
                            if (!TGLicensingProxy.IsProjectLicense)
                            {
                                break;
                            }
                            contextMenuTitleTreeNode.Show(treeViewProject, e.Location);
                            break;
                        }
                    case TreeViewTagType.Fieldbook:
                    case TreeViewTagType.Topographic:
                    case TreeViewTagType.UTM:
                    case TreeViewTagType.Cartesian:
                    case TreeViewTagType.Geodetic:
                    case TreeViewTagType.PointsCloud:
                    case TreeViewTagType.Drawing:
                    case TreeViewTagType.Earthworks:
                    case TreeViewTagType.Leveling:
                        contextMenuDocItemTreeNode.Show(treeViewProject, e.Location);
                        break;
                    case TreeViewTagType.Road:
                        {
                            if (!TGLicensingProxy.IsProjectLicense)
                            {
                                break;
                            }
                            contextMenuDocItemTreeNode.Show(treeViewProject, e.Location);
                            break;
                        }

                    // Traverse, radial shots and DTM nodes share the plain item menu and need no
                    // license check.
                    case TreeViewTagType.Traverse:
                    case TreeViewTagType.RadialShots:
                    case TreeViewTagType.DTM:
                        contextMenuItemTreeNode.Show(treeViewProject, e.Location);
                        break;

                    case TreeViewTagType.Stakeout:
                    case TreeViewTagType.VerticalAlignment:
                    case TreeViewTagType.Sections:
                    case TreeViewTagType.Volumes:
                        {
                            if (!TGLicensingProxy.IsProjectLicense)
                            {
                                break;
                            }
                            contextMenuItemTreeNode.Show(treeViewProject, e.Location);
                            break;
                        }
                }
            }
        }

        private void treeViewProject_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //Forzar el focus para que se muestren las imagenes seleccionadas del arbol
            treeViewProject.Focus();
        }

        /// <summary>
        /// Clears the undo history of the document's first view and reloads its session tree from
        /// the field book's SurveySessions. This needs the first view to be an
        /// EditSurveyingFieldBook.
        /// </summary>
        private void treeViewProject_UpdateSessionsTreeView(CPGraphDoc graphDocDest)
        {
            List<CPDocView> l = GetDocViews(graphDocDest);
            l[0].ClearUndoStacks();
            ((EditSurveyingFieldBook)l[0].Control).UpdateTreeViewSessions(((CPGraphDocSurveyFieldBook)graphDocDest).SurveySessions);
        }

        /// <summary>
        /// Undo history is cleared on the first view, but the stakes grid is refreshed on the first
        /// view found whose control is EditSectionsControl. If none is found, only the clearing
        /// takes place.
        /// </summary>
        private void treeViewProject_RefreshStakesGrid(CPGraphDoc graphDocDest)
        {
            List<CPDocView> l = GetDocViews(graphDocDest);
            l[0].ClearUndoStacks();

            foreach (CPDocView v in l)//Search EditSectionsControl to avoid close SearchLandControl
            {
                if (v.Control is EditSectionsControl)
                {
                    ((EditSectionsControl)v.Control).RefreshStakesGrid();
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes the coordinates grid of the first view, which must hold an EditCoordinates
        /// control, after clearing its undo history.
        /// </summary>
        private void treeViewProject_RefreshCoordinatesGrid(CPGraphDoc graphDocDest)
        {
            List<CPDocView> l = GetDocViews(graphDocDest);
            l[0].ClearUndoStacks();
            ((EditCoordinates)l[0].Control).RefreshCoordinatesGrid();
        }

        /// <summary>
        /// Returns the text of the "comboName" control in the document's first EditSectionsControl
        /// view, or an empty string when no such view exists.
        /// </summary>
        private string treeviewProject_GetCurrentSectionsProfile(CPGraphDoc graphDocDest)
        {
            List<CPDocView> l = GetDocViews(graphDocDest);
            string currentprfofileName = string.Empty;

            //Search EditSectionsControl to avoid close SearchLandControl.Case DataPoints
            foreach (CPDocView v in l)
            {
                if (v.Control is EditSectionsControl)
                {
                    currentprfofileName = ((EditSectionsControl)v.Control).GetControlByName("comboName").Text;
                    break;
                }
            }

            return currentprfofileName;
        }

        /// <summary>
        /// Reloads the profile types in the first view's combo; the first view must be an
        /// EditSectionsControl. The null and three true arguments are passed through unchanged.
        /// </summary>
        private void treeviewProject_ReloadProfileTypes(CPGraphDoc graphDocDest)
        {
            List<CPDocView> l = GetDocViews(graphDocDest);

            ((EditSectionsControl)l[0].Control).ReloadComboType(null, true, true, true);
        }

        #endregion

        #region Context menu events ...

        /// <summary>
        /// The expand/collapse command is shown only for nodes with children. Its label is String50
        /// when the node is expanded and String51 when it is not.
        /// </summary>
        private void contextMenuProjectTreeNode_Popup(object sender, EventArgs e)
        {
            if (treeViewProject.SelectedNode.Nodes.Count == 0)
            {
                commandManagerExpandCollapse.Visible = InheritableBoolean.False;
            }
            else
            {
                commandManagerExpandCollapse.Visible = InheritableBoolean.True;
                if (treeViewProject.SelectedNode.IsExpanded)
                {
                    commandManagerExpandCollapse.Text = CPTG3DStrings.String50;
                }
                else
                {
                    commandManagerExpandCollapse.Text = CPTG3DStrings.String51;
                }
            }
        }

        /// <summary>
        /// Sets up the title menu from the selected node's tag type. Each command gets its
        /// visibility here, and Enabled is set only in the branches that make a command visible.
        /// </summary>
        private void contextMenuTitleTreeNode_Popup(object sender, EventArgs e)
        {
            TreeViewNodeTag tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;

            // The communication command appears only under the field books title.
            if (tag.TagType == TreeViewTagType.FieldbooksTitle)
            {
                commandManagerTitleTreeNodeCommunication.Visible = InheritableBoolean.True;
            }
            else
            {
                commandManagerTitleTreeNodeCommunication.Visible = InheritableBoolean.False;
            }

            // The coordinates title hides both New and Import, and the earthworks title hides only
            // Import.
            if (tag.TagType == TreeViewTagType.CoordinatesTitle)
            {
                commandManagerTitleTreeNodeNew.Visible = InheritableBoolean.False;
            }
            else
            {
                commandManagerTitleTreeNodeNew.Visible = InheritableBoolean.True;
                commandManagerTitleTreeNodeNew.Enabled = InheritableBoolean.True;
            }

            if (tag.TagType == TreeViewTagType.EarthworksTitle || tag.TagType == TreeViewTagType.CoordinatesTitle)
            {
                commandManagerTitleTreeNodeImport.Visible = InheritableBoolean.False;
            }
            else
            {
                commandManagerTitleTreeNodeImport.Visible = InheritableBoolean.True;
                commandManagerTitleTreeNodeImport.Enabled = InheritableBoolean.True;
            }

            // Convert is hidden for the topographic, UTM, Cartesian, geodetic and leveling titles
            // and shown for every other title.
            if (tag.TagType == TreeViewTagType.TopographicTitle ||
                 tag.TagType == TreeViewTagType.UTMTitle ||
                 tag.TagType == TreeViewTagType.CartesianTitle ||
                 tag.TagType == TreeViewTagType.GeodeticTitle ||
                 tag.TagType == TreeViewTagType.LevelingTitle)
            {
                commandManagerTitleTreeNodeConvert.Visible = InheritableBoolean.False;
            }
            else
            {
                commandManagerTitleTreeNodeConvert.Visible = InheritableBoolean.True;
                commandManagerTitleTreeNodeConvert.Enabled = InheritableBoolean.True;
            }
        }

        /// <summary>
        /// Sets up the document item menu. Drawings hide open, close, save and save-as and show
        /// Settings instead. Other documents enable Open only when closed and Close only when open.
        /// </summary>
        private void contextMenuDocItemTreeNode_Popup(object sender, EventArgs e)
        {
            TreeViewNodeTag tag = (TreeViewNodeTag)treeViewProject.SelectedNode.Tag;
            bool isOpened = this.IsOpened(this.treeViewProject.SelectedNode);

            if (tag.TagType == TreeViewTagType.Drawing)
            {
                commandManagerItemTreeNodeOpen.Visible = InheritableBoolean.False;
                commandManagerItemTreeNodeClose.Visible = InheritableBoolean.False;
                commandManagerItemTreeNodeSave.Visible = InheritableBoolean.False;
                commandManagerItemTreeNodeSaveAs.Visible = InheritableBoolean.False;
                commandManagerSettings.Visible = InheritableBoolean.True;
                commandManagerItemTreeNodeOpen.Enabled = InheritableBoolean.False;
                commandManagerItemTreeNodeClose.Enabled = InheritableBoolean.False;
            }
            else
            {
                commandManagerItemTreeNodeOpen.Visible = InheritableBoolean.True;
                commandManagerItemTreeNodeClose.Visible = InheritableBoolean.True;
                commandManagerItemTreeNodeOpen.Enabled = isOpened ? InheritableBoolean.False : InheritableBoolean.True;
                commandManagerItemTreeNodeClose.Enabled = !isOpened ? InheritableBoolean.False : InheritableBoolean.True;
                commandManagerItemTreeNodeSave.Visible = InheritableBoolean.True;
                commandManagerItemTreeNodeSaveAs.Visible = InheritableBoolean.True;
                commandManagerSettings.Visible = InheritableBoolean.False;
                // Save and Save As start disabled and are enabled only for a main document that
                // has its main object loaded.
                commandManagerItemTreeNodeSave.Enabled = InheritableBoolean.False;
                commandManagerItemTreeNodeSaveAs.Enabled = InheritableBoolean.False;

                if (tag.HasMainObject() && tag.IsMainDocument())
                {
                    commandManagerItemTreeNodeSaveAs.Enabled = InheritableBoolean.True;
                    // Save also needs the loaded document to have unsaved changes, such as the
                    // Changed flag set after a coordinate conversion.
                    if (((CPGraphDoc)tag.DocInfo.MainObject).Changed)
                        commandManagerItemTreeNodeSave.Enabled = InheritableBoolean.True;
                }
            }

            // Delete is enabled by default and turned off only for the drawing named "default",
            // compared without regard to case.
            commandManagerItemTreeNodeDelete.Enabled = InheritableBoolean.True;

            if (tag.IsMainDocument() && tag.GetGraphDocType() == GraphDocType.Drawing)
            {
                CPGraphDoc doc = (CPGraphDoc)tag.DocInfo.MainObject;
                if (doc.Name.ToLower() == "default")
                    commandManagerItemTreeNodeDelete.Enabled = InheritableBoolean.False;
                commandManagerItemTreeNodeImport.Visible = InheritableBoolean.True;
                commandManagerItemTreeNodeScale.Visible = InheritableBoolean.False;
                // The scale label is built from the drawing scale with no decimals; a scale of 500
                // gives "1:500" after the localized Scale text. The item itself stays hidden.
                commandManagerItemTreeNodeScale.Text = CPTG3DStrings.Scale + " 1:" +
                                                           CPFormatter.FormatValue(doc.Settings.DrawingSettings.Scale, 0);
            }
            else
            {
                commandManagerItemTreeNodeImport.Visible = InheritableBoolean.False;
                commandManagerItemTreeNodeScale.Visible = InheritableBoolean.False;
            }

            // This follows the same expand/collapse rule as the project menu, based on the
            // selected node's children and expanded state.
            if (treeViewProject.SelectedNode.Nodes.Count == 0)
            {
                commandManagerExpandCollapse.Visible = InheritableBoolean.False;
            }
            else
            {
                commandManagerExpandCollapse.Visible = InheritableBoolean.True;
                if (treeViewProject.SelectedNode.IsExpanded)
                {
                    commandManagerExpandCollapse.Text = CPTG3DStrings.String50;
                }
                else
                {
                    commandManagerExpandCollapse.Text = CPTG3DStrings.String51;
                }
            }

            // Properties is always visible and enabled, whatever the document type.
            commandManagerItemTreeNodeProperties.Visible = InheritableBoolean.True;
            commandManagerItemTreeNodeProperties.Enabled = InheritableBoolean.True;
        }

        #endregion
    }
}
