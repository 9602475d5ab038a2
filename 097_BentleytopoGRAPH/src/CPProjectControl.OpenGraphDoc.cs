/*
 * Opens a project item in its own document view, choosing the steps from the object's runtime type
 * and, for graph documents, from GraphDocType. Most branches follow the same order: cast to the
 * concrete class, build a CPObjectFilter scoped to that object, store the filter on the tree node
 * found by the item's Guid and mark that node's DocInfo as opened, create a CPDocView with
 * CreateDocView, assign it to ControlToOpen, send the "tg window docview" keyin, then build the
 * controls for that item type. The Model case is the exception: it makes no view and instead
 * activates a matching model in the application's ModelManager.
 */
using System.Windows.Forms;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.Resources.Icons;
using SysaNix;
using CPEngineControl;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Surveying;
using CPGraphic.Document;
using static Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        #region Open

        /// <summary>
        /// Entry point for opening any tree item. Sub-items such as stakeouts, alignments,
        /// sections, volumes, traverses and radial shots are opened in a view of their owning road
        /// or fieldbook document. An object of any other type, or a GraphDocType with no case
        /// below, does nothing except switch the cursor to wait and back.
        /// </summary>
        private void OpenGraphDoc(CPObject obj)
        {
            // The wait cursor stays up for the whole branch below and is reset to the default by
            // the last statement of the method.
            Cursor = Cursors.WaitCursor;


            // Open a GraphDoc.
            if (obj is CPGraphDoc)
            {
                // The type test above means this 'as' cast always yields a non-null reference
                // here.
                CPGraphDoc graphDoc = obj as CPGraphDoc;

                // Each case casts obj again to its concrete subclass with a direct cast. If
                // GraphDocType does not match the object's actual class, that cast throws
                // InvalidCastException before any tree or view state is changed.
                switch (graphDoc.GraphDocType)
                {
                    // The fieldbook filter is limited to ObjectTypeFilter.FieldBook with a false
                    // flag. Most other whole-document cases use ObjectTypeFilter.All with true.
                    case GraphDocType.SurveyingFieldBook:
                        // Create the docView UserControl.
                        CPGraphDocSurveyFieldBook fieldbook = (CPGraphDocSurveyFieldBook) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterFieldbook = new CPObjectFilter(ObjectTypeFilter.FieldBook,
                            fieldbook, false);

                        // Update the ProjectTreeView and set Fieldbook document as opened.
                        Controls.TreeViewNodeTag fieldbookInfo =
                            treeViewProject.FindNode(fieldbook.Guid).Tag as TreeViewNodeTag;
                        // The node's Tag must be a TreeViewNodeTag; the 'as' cast above would
                        // otherwise leave fieldbookInfo null and this assignment would throw.
                        // Setting the filter before marking the node opened means the tag is
                        // complete once Opened is set.
                        fieldbookInfo.Filter = filterFieldbook;
                        fieldbookInfo.DocInfo.Opened = true;

                        // The arguments are the document, the Guid and name that identify the
                        // view, the filter, the initial point of view, the tab icon and a flag.
                        // The flag is true here, as for topographic, road, earthworks, point cloud
                        // and every sub-item except volumes.
                        CPDocView docViewFieldbook = CreateDocView(fieldbook,
                            fieldbook.Guid,
                            fieldbook.Name,
                            filterFieldbook,
                            CPPointOfView.Top,
                            GlobalIcons.Fieldbook16,
                            true);

                        // ControlToOpen is assigned before the keyin below, so it already holds
                        // the new view when the keyin is sent.
                        ControlToOpen = docViewFieldbook;

                        // The same keyin string follows every CreateDocView call in this method.
                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        // Fieldbook-specific controls are built only after the view exists and the
                        // keyin has been queued. Every other view branch keeps the same order.
                        docViewFieldbook.CreateFieldbookControls();

                        break;
                    // The filter covers all object types and includes the document itself (flag
                    // true). Two separate FindNode lookups are made, one through
                    // graphDocTopographic.Guid and one through graphDoc.Guid. Both refer to the
                    // same object, so they reach the same node.
                    case GraphDocType.Topographic:
                        // Create the docView UserControl.
                        CPGraphDocTopographic graphDocTopographic = (CPGraphDocTopographic) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterTopographic = new CPObjectFilter(ObjectTypeFilter.All,
                            graphDocTopographic, true);

                        // Update the ProjectTreeView and set TopoGraphic document as opened.
                        (treeViewProject.FindNode(graphDocTopographic.Guid).Tag as TreeViewNodeTag).Filter =
                            filterTopographic;
                        (treeViewProject.FindNode(graphDoc.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;


                        // The variable holds the topographic view even though its spelling differs
                        // from the other cases.
                        CPDocView docVieTopographic = CreateDocView(graphDocTopographic,
                            graphDocTopographic.Guid,
                            graphDocTopographic.Name,
                            filterTopographic,
                            CPPointOfView.Top,
                            GlobalIcons.Topographic16,
                            true);
                        ControlToOpen = docVieTopographic;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        docVieTopographic.CreateTopographicControls();

                        break;
                    // The UTM case uses the same All/true filter as the topographic case. It
                    // passes false as the last CreateDocView argument.
                    case GraphDocType.UTM:
                        // Create the docView UserControl.
                        CPGraphDocUTM graphDocUtm = (CPGraphDocUTM) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter objectFilter = new CPObjectFilter(ObjectTypeFilter.All,
                            graphDocUtm, true);

                        // Update the ProjectTreeView and set UTM document as opened.
                        (treeViewProject.FindNode(graphDocUtm.Guid).Tag as TreeViewNodeTag).Filter = objectFilter;
                        (treeViewProject.FindNode(graphDoc.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;


                        // Unlike the topographic case, the final flag is false here. Cartesian,
                        // Geodetic and Leveling also pass false.
                        CPDocView docViewUTM = CreateDocView(graphDocUtm,
                            graphDocUtm.Guid,
                            graphDocUtm.Name,
                            objectFilter,
                            CPPointOfView.Top,
                            GlobalIcons.UTM16,
                            false);
                        ControlToOpen = docViewUTM;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        docViewUTM.CreateUTMControls();

                        break;
                    // The Cartesian case has the same shape as the UTM case and differs only in
                    // class, icon and the controls built at the end.
                    case GraphDocType.Cartesian:
                        // Create the docView UserControl.
                        CPGraphDocCartesian graphDocCartesian = (CPGraphDocCartesian) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterCartesian = new CPObjectFilter(ObjectTypeFilter.All,
                            graphDocCartesian, true);

                        // Update the ProjectTreeView and set Cartesian document as opened.
                        (treeViewProject.FindNode(graphDocCartesian.Guid).Tag as TreeViewNodeTag).Filter =
                            filterCartesian;
                        (treeViewProject.FindNode(graphDoc.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;


                        CPDocView docViewCartesian = CreateDocView(graphDocCartesian,
                            graphDocCartesian.Guid,
                            graphDocCartesian.Name,
                            filterCartesian,
                            CPPointOfView.Top,
                            GlobalIcons.Cartesian16,
                            false);
                        ControlToOpen = docViewCartesian;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        docViewCartesian.CreateCartesianControls();

                        break;
                    // The Geodetic case follows the UTM pattern: an All/true filter and a false
                    // final flag.
                    case GraphDocType.Geodetic:
                        // Create the docView UserControl.
                        CPGraphDocGeodetic graphDocGeodetic = (CPGraphDocGeodetic) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterGeodetic = new CPObjectFilter(ObjectTypeFilter.All,
                            graphDocGeodetic, true);

                        // Update the ProjectTreeView and set Geodetic document as opened.
                        (treeViewProject.FindNode(graphDocGeodetic.Guid).Tag as TreeViewNodeTag).Filter =
                            filterGeodetic;
                        (treeViewProject.FindNode(graphDoc.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;


                        CPDocView docViewGeodetic = CreateDocView(graphDocGeodetic,
                            graphDocGeodetic.Guid,
                            graphDocGeodetic.Name,
                            filterGeodetic,
                            CPPointOfView.Top,
                            GlobalIcons.Geodetic16,
                            false);
                        ControlToOpen = docViewGeodetic;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        docViewGeodetic.CreateGeodeticControls();

                        break;

                    // A road document is filtered to horizontal alignments only, with a false
                    // flag. Its own node is looked up twice, once for the filter and once for
                    // Opened.
                    case GraphDocType.Roads:
                        // Create the docView UserControl.
                        CPGraphDocRoad graphDocRoad = (CPGraphDocRoad) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterRoad = new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment,
                            graphDocRoad, false);

                        // Update the ProjectTreeView and set Road document as opened.
                        (treeViewProject.FindNode(graphDocRoad.Guid).Tag as TreeViewNodeTag).Filter = filterRoad;
                        (treeViewProject.FindNode(graphDocRoad.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;
                        // Road views pass true as the final flag and open from the top point of
                        // view, like every case except sections and volumes.
                        CPDocView docViewRoad = CreateDocView(graphDocRoad,
                            graphDocRoad.Guid,
                            graphDocRoad.Name,
                            filterRoad,
                            CPPointOfView.Top,
                            GlobalIcons.Road16,
                            true);
                        ControlToOpen = docViewRoad;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        docViewRoad.CreateRoadControls();
                        break;

                    // The earthworks view is scoped to a stakeout rather than the document. It
                    // needs HAlignment to be set and to hold at least one stakeout; with an empty
                    // list, the [0] index fails before the tree is touched.
                    case GraphDocType.Earthworks:
                        // Create the docView UserControl.
                        CPGraphDocEarthworks graphDocEarthworks = (CPGraphDocEarthworks) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter objFilterEathWorks = new CPObjectFilter(ObjectTypeFilter.Stakeout,
                            graphDocEarthworks.HAlignment.Stakeouts[0], false);

                        // Update the ProjectTreeView and set Earthworks document as opened.
                        TreeViewNodeTag treeViewEarthworks =
                            (TreeViewNodeTag) treeViewProject.FindNode(graphDocEarthworks.Guid).Tag;
                        // The direct cast above throws InvalidCastException if the Tag is not a
                        // TreeViewNodeTag. This differs from the 'as' casts elsewhere, which would
                        // fail later with a null reference.
                        treeViewEarthworks.Filter = objFilterEathWorks;
                        treeViewEarthworks.DocInfo.Opened = true;

                        // The view is registered under the earthworks document's Guid and name,
                        // while its filter targets the first stakeout.
                        CPDocView docVieEarthworks = CreateDocView(graphDocEarthworks,
                            graphDocEarthworks.Guid,
                            graphDocEarthworks.Name,
                            objFilterEathWorks,
                            CPPointOfView.Top,
                            GlobalIcons.Earthworks16,
                            true);
                        ControlToOpen = docVieEarthworks;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        // The same Stakeouts[0] element used for the filter is passed here, so the
                        // filter and the controls describe one stakeout.
                        docVieEarthworks.CreateStakeoutControls(graphDocEarthworks.HAlignment.Stakeouts[0]);

                        break;
                    // The point cloud filter uses ObjectTypeFilter.PointsCloud and includes the
                    // document (flag true).
                    case GraphDocType.PointsCloud:
                        // Create the docView UserControl.
                        CPGraphDocPointsCloud graphDocPointCloud = (CPGraphDocPointsCloud) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterPointsCloud = new CPObjectFilter(ObjectTypeFilter.PointsCloud,
                            graphDocPointCloud, true);

                        // Update the ProjectTreeView and set Point Cloud document as opened.
                        (treeViewProject.FindNode(graphDocPointCloud.Guid).Tag as TreeViewNodeTag).Filter =
                            filterPointsCloud;
                        (treeViewProject.FindNode(graphDocPointCloud.Guid).Tag as TreeViewNodeTag).DocInfo.Opened =
                            true;

                        // This case builds no type-specific controls. After the keyin it marks the
                        // document opened, focuses the plan view and refreshes the views instead.
                        CPDocView docViewPoints = CreateDocView(graphDocPointCloud,
                            graphDocPointCloud.Guid,
                            graphDocPointCloud.Name,
                            filterPointsCloud,
                            CPPointOfView.Top,
                            GlobalIcons.PointCloud16,
                            true);
                        ControlToOpen = docViewPoints;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        // The point cloud case and the Model case also set Opened on the document
                        // object itself, in addition to the tree node's DocInfo.
                        graphDoc.Opened = true;
                        docViewPoints.GraphViewPlan.Focus();
                        // The true argument is passed to RefreshViews after focus moves to the
                        // plan view.
                        docViewPoints.RefreshViews(true);
                        break;
                    // A model document is kept as the base CPGraphDoc, because no subclass cast is
                    // needed. No CPDocView is created, so ControlToOpen keeps its previous value
                    // and no keyin is sent.
                    case GraphDocType.Model:
                        CPGraphDoc graphDocModel = (CPGraphDoc) obj;

                        CPObjectFilter filterModel = new CPObjectFilter(ObjectTypeFilter.All,
                            graphDocModel, true);

                        (treeViewProject.FindNode(graphDocModel.Guid).Tag as TreeViewNodeTag).Filter = filterModel;
                        (treeViewProject.FindNode(graphDocModel.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;

                        // The model is looked up by the document's Name, so the document name has
                        // to match a model known to the ModelManager.
                        ITGModel gModel =
                            TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(graphDocModel.Name);

                        // When no model has that name, nothing is activated. The tree node and the
                        // document are still marked opened.
                        if (gModel != null)
                        {
                            TGApplicationBase.GetInstanceAs<TGApplication>().ViewManager.GetSelectedView();

                            // Activation goes through the shared TGApplication instance's
                            // ModelManager, which is fetched again on each line here.
                            TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.SetActive(gModel);
                        }

                        // The document is flagged opened whether or not a model was found.
                        graphDoc.Opened = true;
                        break;

                    // The Leveling case follows the UTM pattern: an All/true filter and a false
                    // final flag.
                    case GraphDocType.Leveling:
                        // Create the docView UserControl.
                        CPGraphDocLeveling graphDocLeveling = (CPGraphDocLeveling) obj;

                        // Create the filter that will be applied on the elements.
                        CPObjectFilter filterLeveling = new CPObjectFilter(ObjectTypeFilter.All,
                            graphDocLeveling, true);

                        // Update the ProjectTreeView and set Leveling document as opened.
                        (treeViewProject.FindNode(graphDocLeveling.Guid).Tag as TreeViewNodeTag).Filter =
                            filterLeveling;
                        (treeViewProject.FindNode(graphDocLeveling.Guid).Tag as TreeViewNodeTag).DocInfo.Opened =
                            true;


                        // The Leveling view opens from the top point of view with the leveling
                        // icon.
                        CPDocView docViewLeveling = CreateDocView(graphDocLeveling,
                            graphDocLeveling.Guid,
                            graphDocLeveling.Name,
                            filterLeveling,
                            CPPointOfView.Top,
                            GlobalIcons.Leveling16,
                            false);
                        ControlToOpen = docViewLeveling;

                        ComApp.CadInputQueue.SendKeyin("tg window docview");
                        docViewLeveling.CreateLevelingControls();

                        break;
                }
            }

            // Open a Stakeout.
            else if (obj is CPStakeout)
            {
                // A stakeout opens in a view of its road document. The hierarchy must be stakeout,
                // then CPHAlignment, then CPGraphDocRoad; the direct casts throw if any parent is
                // of a different type.
                CPStakeout stakeout = (CPStakeout) obj;

                CPGraphDocRoad graphDocRoad = (CPGraphDocRoad) ((CPHAlignment) stakeout.Parent).Parent;

                // The filter targets the stakeout alone, with the flag false. This makes the view
                // show that stakeout rather than the whole road.
                CPObjectFilter filterStakeout = new CPObjectFilter(ObjectTypeFilter.Stakeout,
                    stakeout, false);

                (treeViewProject.FindNode(stakeout.Guid).Tag as TreeViewNodeTag).Filter = filterStakeout;
                (treeViewProject.FindNode(stakeout.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;

                // The road document supplies the view's content, but the stakeout's Guid and name
                // identify the view. Several stakeouts of one road therefore get separate views.
                CPDocView docViewStakeout = CreateDocView(graphDocRoad,
                    stakeout.Guid,
                    stakeout.Name,
                    filterStakeout,
                    CPPointOfView.Top,
                    GlobalIcons.Stakeout16,
                    true);

                // Only stakeout views subscribe to VerticalStudyCreated. A view made for any other
                // item type does not route that event to docView_VerticalStudyCreated.
                docViewStakeout.VerticalStudyCreated += docView_VerticalStudyCreated;

                ControlToOpen = docViewStakeout;

                ComApp.CadInputQueue.SendKeyin("tg window docview");
                docViewStakeout.CreateStakeoutControls(stakeout);
            }
            // Open a Vertical Alignment.
            else if (obj is CPVAlignment)
            {
                // A vertical alignment reaches its road through Stakeout.HAlignment.Parent, not
                // through the Parent chain used for stakeouts. Both must lead to a CPGraphDocRoad.
                CPVAlignment vAlignment = (CPVAlignment) obj;

                CPGraphDocRoad graphDocRoad = (CPGraphDocRoad) vAlignment.Stakeout.HAlignment.Parent;

                // The variable name is reused from the stakeout branch, but this filter selects
                // the vertical alignment.
                CPObjectFilter filterStakeout = new CPObjectFilter(ObjectTypeFilter.VerticalAlignment,
                    vAlignment, false);

                (treeViewProject.FindNode(vAlignment.Guid).Tag as TreeViewNodeTag).Filter = filterStakeout;
                (treeViewProject.FindNode(vAlignment.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;

                CPDocView docViewStakeout = CreateDocView(graphDocRoad,
                    vAlignment.Guid,
                    vAlignment.Name,
                    filterStakeout,
                    CPPointOfView.Top,
                    GlobalIcons.VerticalAlignment16,
                    true);

                // This is the only branch that sets CurrentGraphView, and it selects the profile
                // view rather than the plan. It happens before ControlToOpen and the keyin.
                CurrentGraphView = docViewStakeout.GraphViewProfile;
                ControlToOpen = docViewStakeout;

                ComApp.CadInputQueue.SendKeyin("tg window docview");
                docViewStakeout.CreateVAlignmentControls(vAlignment);
            }
            // Open a Cross Sections.
            else if (obj is CPSections)
            {
                // The cross sections' road is found through Stakeout, then CPHAlignment, then
                // CPGraphDocRoad. Each step is a direct cast that throws if the hierarchy differs.
                CPSections crossSections = (CPSections) obj;

                CPStakeout stakeout = crossSections.Stakeout;
                CPHAlignment hAlignment = (CPHAlignment) stakeout.Parent;
                CPGraphDocRoad graphDocRoad = (CPGraphDocRoad) hAlignment.Parent;

                CPObjectFilter filterCrossSections = new CPObjectFilter(ObjectTypeFilter.Section,
                    crossSections, false);

                (treeViewProject.FindNode(crossSections.Guid).Tag as TreeViewNodeTag).Filter = filterCrossSections;
                (treeViewProject.FindNode(crossSections.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;

                // Sections and volumes are the only items opened from the front point of view; all
                // other views start from the top.
                CPDocView docViewCrossSection = CreateDocView(graphDocRoad,
                    crossSections.Guid,
                    crossSections.Name,
                    filterCrossSections,
                    CPPointOfView.Front,
                    GlobalIcons.CrossSection16,
                    true);
                ControlToOpen = docViewCrossSection;

                ComApp.CadInputQueue.SendKeyin("tg window docview");
                docViewCrossSection.CreateSectionControls(crossSections);
            }
            // Open a Volume.
            else if (obj is CPVolumes)
            {
                // A volume reaches its road through Sections.Stakeout.Parent.Parent, so it depends
                // on the same hierarchy as cross sections.
                CPVolumes volume = (CPVolumes) obj;

                CPGraphDocRoad graphDocRoad =
                    (CPGraphDocRoad) ((CPHAlignment) volume.Sections.Stakeout.Parent).Parent;

                CPObjectFilter filterVolume = new CPObjectFilter(ObjectTypeFilter.Volumes,
                    volume, false);

                (treeViewProject.FindNode(volume.Guid).Tag as TreeViewNodeTag).Filter = filterVolume;
                (treeViewProject.FindNode(volume.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;
                // Volumes pass false as the final flag, unlike the other road sub-items.
                CPDocView docViewVolume = CreateDocView(graphDocRoad,
                    volume.Guid,
                    volume.Name,
                    filterVolume,
                    CPPointOfView.Front,
                    GlobalIcons.Volumes16,
                    false);
                ControlToOpen = docViewVolume;

                ComApp.CadInputQueue.SendKeyin("tg window docview");
                docViewVolume.CreateVolumesControls(volume);
            }
            // Open a Traverse.
            else if (obj is CPSurveyTraverse)
            {
                // A traverse opens in a view of its fieldbook document, reached through
                // Fieldbook.Parent. That parent must be a CPGraphDocSurveyFieldBook or the cast
                // throws.
                CPSurveyTraverse traverse = (CPSurveyTraverse) obj;

                CPGraphDocSurveyFieldBook document = (CPGraphDocSurveyFieldBook) traverse.Fieldbook.Parent;

                CPObjectFilter filterTraverse = new CPObjectFilter(ObjectTypeFilter.Traverse,
                    traverse, false);

                (treeViewProject.FindNode(traverse.Guid).Tag as TreeViewNodeTag).Filter = filterTraverse;
                (treeViewProject.FindNode(traverse.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;

                // The view content comes from the fieldbook, while the traverse's Guid and name
                // identify the view.
                CPDocView docVieTraverse = CreateDocView(document,
                    traverse.Guid,
                    traverse.Name,
                    filterTraverse,
                    CPPointOfView.Top,
                    GlobalIcons.Traverse16,
                    true);
                ControlToOpen = docVieTraverse;

                ComApp.CadInputQueue.SendKeyin("tg window docview");
                docVieTraverse.CreateTraverseControls(traverse);
            }
            // Open a Radial Shots.
            else if (obj is CPSurveyRadialShots)
            {
                // Radial shots follow the traverse pattern, with their own filter type and
                // controls.
                CPSurveyRadialShots parcel = (CPSurveyRadialShots) obj;

                CPGraphDocSurveyFieldBook document = (CPGraphDocSurveyFieldBook) parcel.Fieldbook.Parent;

                CPObjectFilter filterRadialShoots = new CPObjectFilter(ObjectTypeFilter.RadialShots,
                    parcel, false);

                (treeViewProject.FindNode(parcel.Guid).Tag as TreeViewNodeTag).Filter = filterRadialShoots;
                (treeViewProject.FindNode(parcel.Guid).Tag as TreeViewNodeTag).DocInfo.Opened = true;

                CPDocView docViewRadialShoots = CreateDocView(document,
                    parcel.Guid,
                    parcel.Name,
                    filterRadialShoots,
                    CPPointOfView.Top,
                    GlobalIcons.RadialShots16,
                    true);
                ControlToOpen = docViewRadialShoots;

                ComApp.CadInputQueue.SendKeyin("tg window docview");
                docViewRadialShoots.CreateRadialShotsControls(parcel);
            }

            // The wait cursor is reset to the default here, after every branch has run.
            Cursor = Cursors.Default;
        }

        #endregion
    }
}
