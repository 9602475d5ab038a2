namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Bentley.MicroStation;
    using Bentley.topoGRAPH.Dialogs.DlgBasic;
    using SysaNix;
    using TortaTix.General;
    using TortaTix.Point;
    using TortaTix.Surveying;
    using TortaTix.Surveying.Configurations;
    using TortaTix.Surveying.Coordinates;
    using TortaTix.Surveying.GeoDatum;
    using CPGraphic.Document;
    using global::Bentley.topoGRAPH.Support;
    using Janus.Windows.CalendarCombo;
    using Janus.Windows.EditControls;
    using Janus.Windows.GridEX;
    using Janus.Windows.GridEX.EditControls;
    using Janus.Windows.UI;
    using Janus.Windows.UI.Tab;
    using Bentley.topoGRAPH.Support;

    /// <summary>
    /// This class shows the dialog box of Open Radial Shots.
    /// </summary>
    public class DlgRadialShotsWizard : DlgParent
    {
        /// <summary>
        /// A radial shots object with data used in calculation of the topographic points.
        /// </summary>
        CPSurveyRadialShots radialShotsObj;

        /// <summary>
        /// a counter with the total number of radial shots that were calculated.
        /// </summary>
        int radialShotsCounter;

        /// <summary>
        /// flag to indicate if the user clicked the button 'Next' or the button 'Previous'.
        /// </summary>
        bool forward;

        /// <summary>
        /// flag to indicate this object is a new object or not.
        /// </summary>
        bool isNewRadialShots;

        /// <summary>
        /// flag to indicate this points are UTM or not;
        /// </summary>
        bool bIsUTM;

        /// <summary>
        /// Initializes a new instance of the class DlgRadialShotsWizard. 
        /// </summary>
        /// <param name="currentDoc">indicates the current open project document.</param>
        /// <param name="doc">indicates the current open field book.</param>
        /// <param name="radialShots">a radial shots object with the data stored.</param>
        /// <param name="IsNew">flag to indicate this object is a new object or not.</param>
        /// <param name="openedTopographicDocs">a list with topographic document documents</param>
        /// <param name="openedUTMDocs">a list with topographic document documents</param>
        /// <param name="existingTopographic">a list of topographic point files that exist on project.</param>
        /// <param name="existingUTM">a list of UTM point files that exist on project.</param>
        public DlgRadialShotsWizard(CPProjectDoc currentDoc, CPGraphDocSurveyFieldBook doc, CPSurveyRadialShots radialShots, bool IsNew,
                                  List<CPGraphDocTopographic> openedTopographicDocs, List<CPGraphDocUTM> openedUTMDocs, List<CPDocumentInfo> existingTopographic, List<CPDocumentInfo> existingUTM)
        {
            this.InitializeComponent();

            this.FieldBookDoc = doc;

            this.CurrentProjectDoc = currentDoc;


            this.isNewRadialShots = IsNew;
            if (this.isNewRadialShots)
            {
                // Default name is the label plus one more than the current count. For example,
                // with two sets the suffix is 3.
                string name = SurveyStringTable.RadialShots + (this.FieldBookDoc.RadialShots.Count + 1).ToString();
                this.editName.Text = name;

                // A new set starts with the default name. The name typed on page one replaces it
                // when Finish is pressed.
                this.radialShotsObj = new CPSurveyRadialShots(name, "");
            }
            else
            {
                this.radialShotsObj = radialShots;
            }

            this.DatumClass = null;
            
            this.OpenedTopographicDocs = openedTopographicDocs;
            this.OpenedUTMDocs = openedUTMDocs;
            this.ExistingTopographic = existingTopographic;
            this.ExistingUTM = existingUTM;
        }

        /// <summary>
        /// Gets or sets the current open project document.
        /// </summary>
        /// <value>The current project doc.</value>
        private CPProjectDoc CurrentProjectDoc { get; set; }

        /// <summary>
        /// Gets or sets the field book document to Radial Shots add.
        /// </summary>
        /// <value>The field book doc.</value>
        private CPGraphDocSurveyFieldBook FieldBookDoc { get; set; }

        /// <summary>
        /// Gets or sets the datum class.
        /// </summary>
        /// <value>The datum class.</value>
        private CPDatumClass DatumClass { get; set; }

        /// <summary>
        /// Gets or sets a list of opened topographic document documents.
        /// </summary>
        /// <value>The opened topographic docs.</value>
        private List<CPGraphDocTopographic> OpenedTopographicDocs { get; set; }

        /// <summary>
        /// Gets or sets a list of opened UTM document documents.
        /// </summary>
        /// <value>The opened UTM docs.</value>
        private List<CPGraphDocUTM> OpenedUTMDocs { get; set; }

        /// <summary>
        /// Gets or sets a list of topographic point files that exist on project.
        /// </summary>
        /// <value>The existing topographics.</value>
        private List<CPDocumentInfo> ExistingTopographic { get; set; }

        /// <summary>
        /// Gets or sets a list of UTM point files that exist on project.
        /// </summary>
        /// <value>The existing UTMs.</value>
        private List<CPDocumentInfo> ExistingUTM { get; set; }

        /// <summary>
        /// Represents a structure with an stations list and it's type of coordinate.
        /// </summary>
        private List<TagCoordinateType> tagList = new List<TagCoordinateType>();

        /// <summary>
        /// Represents a structure with the xml tags of the coordinates points selected by user.
        /// </summary>
        private List<TagCoordinateType> selectedStationsTagList = new List<TagCoordinateType>();

        /// <summary>
        /// The initial points of the traverse.
        /// </summary>
        private CPTopographicPointCollection stationPoints = new CPTopographicPointCollection();

        /// <summary>
        /// Trigers when the dialog is loaded.
        /// </summary>
        /// <param name="sender">The object which raised event.</param>
        /// <param name="e">The EventArgsobject.</param>
        private void DlgRadialShotsWizard_Load(object sender, EventArgs e)
        {
            // Tabs are hidden; the Next and Previous buttons are the only way to move between
            // pages.
            this.uiTabRadialShots.ShowTabs = false;

            if (this.uiTabRadialShots.SelectedTab != this.uiTabPage1)
            {
                this.uiTabRadialShots.SelectedTab = this.uiTabPage1;
            }

            // With no traverses or point files available there is nothing to pick, so the dialog
            // closes at once.
            if (this.PopulateStationsListView() == false)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            this.uiTabRadialShots.SelectedIndex = 0;
            this.buttonFinish.Enabled = false;
        }

        /// <summary>
        /// Trigers when selection of tab changes.
        /// </summary>
        /// <param name="sender">The routed from which event is raised.</param>
        /// <param name="e">The System.EventArg.</param>
        private void uiTabRadialShots_SelectedTabChanged(object sender, TabEventArgs e)
        {
            int tabIdx = this.uiTabRadialShots.SelectedIndex;

            if (tabIdx == 0)
            {
                this.buttonFinish.Enabled = false;
                this.buttonPrevious.Enabled = false;
                this.buttonNext.Enabled = true;
            }
            else if (tabIdx == 1)
            {
                this.buttonPrevious.Enabled = true;
                this.buttonNext.Enabled = false;
                this.buttonFinish.Enabled = true;           
            }
        }

        /// <summary>
        /// Triggers while chaning the tab.
        /// </summary>
        /// <param name="sender">The routed from which event is raised.</param>
        /// <param name="e">The Tab.CancelEventArg.</param>
        private void uiTabRadialShots_ChangingSelectedTab(object sender, TabCancelEventArgs e)
        {
            // Only moving forward validates the page being left, so going back is never blocked by
            // errors on the current page.
            if (this.forward)
            {
                if (this.ValidatePage(this.uiTabRadialShots.SelectedIndex) == false)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Triggers when the "Previous" button is clicked.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            this.forward = false;
            if (this.uiTabRadialShots.SelectedIndex > 0)
            {
                // Guarded so Previous on the first page does nothing.
                this.uiTabRadialShots.SelectedTab = this.uiTabRadialShots.TabPages[this.uiTabRadialShots.SelectedIndex - 1];
            }
        }

        /// <summary>
        /// Triggers when the "Next" button is clicked.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            this.forward = true;
            if (this.uiTabRadialShots.SelectedIndex < this.uiTabRadialShots.TabPages.Count - 1)
            {
                // Guarded so Next on the last page does nothing.
                this.uiTabRadialShots.SelectedTab = this.uiTabRadialShots.TabPages[this.uiTabRadialShots.SelectedIndex + 1];
            }
        }

        /// <summary>
        /// Triggers when the "Finish" button is clicked.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // Page validation runs first, and calculation only if it passes.
            if (this.ValidatePage(this.uiTabRadialShots.SelectedIndex) && this.InitiateRadialShotsCalculation())
            {
                AppCfg.Instance.CurrentProjectDoc.AddItem(this.FieldBookDoc.Guid, this.radialShotsObj);
                this.FieldBookDoc.Changed = true;
                // The dialog closes with Cancel after the set is stored.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Populates the list view with stations of traverses and coordinated data files.
        /// </summary>
        /// <returns>true if it it succeeded; false if it failed</returns>
        public bool PopulateStationsListView()
        {
            this.listViewStations.Items.Clear();
            this.tagList.Clear();

            //populating with the traverses
            foreach (CPSurveyTraverse traverse in this.FieldBookDoc.Traverses)
            {
                // && binds tighter than ||. A traverse is listed when it is flat and flat
                // traverses are checked, or grid and grid traverses are checked.
                if (!traverse.IsUTM && this.checkTopographicTraverses.Checked ||
                    traverse.IsUTM && this.checkUtmTraverses.Checked)
                {
                    TagCoordinateType tagOfTraverse = new TagCoordinateType(traverse.Name, traverse.IsUTM, traverse.Georreference, TypeOfCoordinateData.TraverseData, -1);
                    this.tagList.Add(tagOfTraverse);
                    this.listViewStations.Items.Add(tagOfTraverse.name, 1);
                }
            }

            //populating with the topographic points
            if (this.checkTopographicPoints.Checked)
            {
                foreach (CPDocumentInfo inf in this.ExistingTopographic)
                {
                    TagCoordinateType tagOfDoc = new TagCoordinateType(inf.Name, false, null, TypeOfCoordinateData.TopographicPointData, inf.GraphDocFileID);
                    this.tagList.Add(tagOfDoc);
                    this.listViewStations.Items.Add(tagOfDoc.name, 0);
                }
            }

            //populating with the UTM points
            if (this.checkUTMPoints.Checked)
            {
                foreach (CPDocumentInfo inf in this.ExistingUTM)
                {
                    // A default frame, replaced below by the georeference of the stored or open
                    // document with the same name.
                    CPGeoReferenceFrame georef = new CPGeoReferenceFrame();
                    TagCoordinateType tagOfPoints = new TagCoordinateType(inf.Name, true, georef, TypeOfCoordinateData.UTMPointData, inf.GraphDocFileID);

                    foreach (CPDocumentInfo cpInfo in this.ExistingUTM)
                    {
                        if (cpInfo.Name == inf.Name)
                        {
                            byte[] fileData = this.CurrentProjectDoc.ReadDataFromProjectModel(cpInfo.GraphDocFileID);
                            CPGraphDocUTM doc = new CPGraphDocUTM(this.CurrentProjectDoc, "", "", this.FieldBookDoc.Settings, null, 0L);
                            doc.LoadFromMemory(fileData);
                            tagOfPoints.georref = doc.Georreference;
                        }
                    }

                    // Runs after the stored files are read. A matching open document's
                    // georeference overrides the stored one, so unsaved edits are the ones
                    // validated.
                    foreach (CPDocumentInfo cpInfo in this.ExistingUTM)
                    {
                        foreach (CPGraphDocUTM doc in this.OpenedUTMDocs)
                        {
                            if (doc.Name == inf.Name)
                            {
                                tagOfPoints.georref = doc.Georreference;
                            }
                        }
                    }

                    this.tagList.Add(tagOfPoints);
                    this.listViewStations.Items.Add(tagOfPoints.name, 0);
                }
            }

            // An empty list makes Load cancel the dialog. The checkbox handlers show the error but
            // leave the dialog open.
            if (this.listViewStations.Items.Count == 0)
            {
                CPUserMessage.ShowError(SurveyStringTable.NoTraverseNorCoordinate);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Triggers when list item selection changes.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void listViewStations_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Triggers when a list view item is checked.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.ItemCheckedEventArgs.</param>
        private void listViewStations_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Finish is available only while at least one station is checked.
            this.buttonFinish.Enabled = listViewStations.CheckedItems.Count > 0;
        }

        private void listViewStations_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Any row selection is undone at once, so stations are picked only with the check
            // boxes.
            ListView.SelectedListViewItemCollection SelectedItems = this.listViewStations.SelectedItems;
            foreach (ListViewItem item in SelectedItems)
                item.Selected = false;
        }

        /// <summary>
        /// Validates the pages on UiTab.
        /// </summary>
        /// <param name="pageIdx">The current page.</param>
        /// <returns>true if it succeeds; false if it fails.</returns>
        public bool ValidatePage(int pageIdx)
        {
            StringBuilder strMsg = new StringBuilder();

            //first page
            if (pageIdx == 0)
            {
                //name
                if (this.editName.Text.Length == 0)
                {
                    string name = SurveyStringTable.radialShotNameInvalid;
                    strMsg.Append(name);
                    strMsg.Append("\n");
                }

                //Verify if exist item with the same name
                if (this.isNewRadialShots)
                {
                    // The duplicate name check applies only to new sets. An edited set keeps its
                    // name without this check.
                    foreach (CPSurveyRadialShots radShotFound in this.FieldBookDoc.RadialShots)
                    {
                        if (radShotFound.Name == this.editName.Text)
                        {
                            string message = string.Format(SurveyStringTable.radialShotsAlreadyExists, radShotFound.Name);
                            strMsg.Append(message);
                            strMsg.Append("\n");
                            break;
                        }
                    }
                }
            }

            //second page
            if (pageIdx == 1)
            {
                //at least one station should be selected
                if (this.listViewStations.SelectedItems.Count == 0 && this.listViewStations.CheckedItems.Count == 0)
                {
                    string message = string.Format(SurveyStringTable.CoordinateDataNotSelected);
                    strMsg.Append(message);
                    strMsg.Append("\n");
                }
            }

            //show messages in case there are one or more errors
            if (strMsg.Length > 0)
            {
                CPUserMessage.Show(strMsg.ToString(), MessageType.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initiate the radial shots calculation.
        /// </summary>
        /// <returns>true if it succeeds; false if it fails.</returns>
        public bool InitiateRadialShotsCalculation()
        {
            this.radialShotsObj.Name = this.editName.Text;
            this.radialShotsObj.Author = this.editAuthor.Text;
            this.radialShotsObj.Date = this.calendarDate.Value;
            this.radialShotsObj.Description = this.editDescription.Text;

            //save all selected items
            this.selectedStationsTagList.Clear();
            foreach (ListViewItem item in this.listViewStations.SelectedItems)
            {
                foreach (TagCoordinateType tct in this.tagList)
                {
                    if (item.Text == tct.name)
                    {
                        this.selectedStationsTagList.Add(tct);
                        break;
                    }
                }
            }

            //save all checked items
            foreach (ListViewItem item in this.listViewStations.CheckedItems)
            {
                foreach (TagCoordinateType tct in this.tagList)
                {
                    if (item.Text == tct.name)
                    {
                        // Name match guards against the same source being added twice when it is
                        // both selected and checked.
                        bool foundEqual = false;
                        foreach (TagCoordinateType doubleItem in this.selectedStationsTagList)
                        {
                            if (doubleItem.name == tct.name)
                            {
                                foundEqual = true;
                                break;
                            }
                        }

                        if (!foundEqual)
                        {
                            this.selectedStationsTagList.Add(tct);
                            break;
                        }
                    }
                }
            }

            StringBuilder msg = new StringBuilder();
            CPGeoReferenceFrame bsCoordinateSystem = new CPGeoReferenceFrame();
            // Rejects a selection that mixes flat and grid stations, or grid stations on different
            // datums or zones. No station list is built in that case.
            if (!this.ValidateStations(ref this.bIsUTM, ref bsCoordinateSystem, ref msg))
            {
                CPUserMessage.Show(msg.ToString(), MessageType.Warning);
                return false;
            }

            // Must run after ValidateStations, because bIsUTM decides which traverses and point
            // files supply stations.
            this.GetStationsList(this.bIsUTM);

            this.radialShotsObj.Georreference = bsCoordinateSystem;
            this.radialShotsObj.IsUTM = this.bIsUTM;
            // A datum setup is built only for grid coordinates. In flat mode DatumClass stays null
            // and no geodetic correction is applied.
            if (this.radialShotsObj.IsUTM)
            {
                this.DatumClass = new CPDatumClass();
                this.DatumClass.Datum = bsCoordinateSystem.Datum;
                this.DatumClass.SetMeridian(bsCoordinateSystem.CentralMeridian);
                this.DatumClass.SetHemisphere(bsCoordinateSystem.NSHemisphere);
            }

            List<string> messageList = new List<string>();
            // Fore sights are computed before radial shots. Points reached by fore sights are then
            // stored in this set and can be found as stations or backsights during the radial
            // pass.
            this.CalculateRadialShots(SightType.ForeSight, messageList);
            this.CalculateRadialShots(SightType.RadialShot, messageList);
            bool success = true;
            // A report is shown if any station was skipped or nothing was computed. Success fails
            // only when no shot was computed at all; skipped stations alone still count as
            // success.
            if (messageList.Count > 0 || this.radialShotsCounter == 0)
            {
                if (this.radialShotsCounter == 0)
                {
                    this.AddMessage(messageList, SurveyStringTable.NoRadialShotsCalculated);
                    success = false;
                }
                else
                {
                    // Blank line between the station messages and the closing summary. Its text
                    // depends on whether one message or several came before it.
                    this.AddMessage(messageList, "\r\n");

                    if (messageList.Count == 1)
                    {
                        this.AddMessage(messageList, SurveyStringTable.RadialForThisStationNotCalculated);
                    }
                    else
                    {
                        this.AddMessage(messageList, SurveyStringTable.RadialForTheseStationsNotCalculated);
                    }
                }

                DlgReportErrors dlgObj = new DlgReportErrors(messageList, SurveyStringTable.RadialShotsErrorsAndWarning);
                dlgObj.ShowDialog();
            }

            // The set is added to the field book only when at least one shot was attempted.
            if (this.radialShotsCounter > 0 && this.isNewRadialShots)
            {
                this.FieldBookDoc.RadialShots.Add(this.radialShotsObj);
            }

            // The meridian and hemisphere set on DatumClass above are reset after the calculation.
            if (this.radialShotsObj.IsUTM)
            {
                this.DatumClass.ResetHemisphere();
                this.DatumClass.ResetMeridian();
            }

            return success;
        }

        /// <summary>
        /// Gets all stations in a list.
        /// </summary>
        /// <param name="bIsUTM">flag to specify if the coordinate points are UTM.</param>
        private void GetStationsList(bool bIsUTM)
        {
            try
            {
                // Stations of an earlier Finish that computed nothing are dropped first.
                this.stationPoints.Clear();

                //fill the collection of stations
                foreach (TagCoordinateType tct in this.selectedStationsTagList)
                {
                    if (tct.type == TypeOfCoordinateData.TraverseData)
                    {
                        CPSurveyTraverse svTrav = this.FieldBookDoc.Traverses.Find(tct.name);

                        // A traverse is used only when its coordinate type matches the one chosen
                        // for the whole set.
                        if ((!bIsUTM && !svTrav.IsUTM) || (bIsUTM && svTrav.IsUTM))
                        {
                            foreach (CPSurveyTraversePoint point in svTrav.Points)
                            {
                                CPTopographicPoint stPoint = new CPTopographicPoint(point.Name, "", point.Point);
                                // Traverse points are added without a name check. Point files
                                // added later skip any name already present, so traverse stations
                                // take precedence.
                                this.stationPoints.Add(stPoint); 
                            }
                        }
                    }
                    else
                    {
                        // Any non-traverse entry loads every point file of the matching type, not
                        // just the one named in the entry.
                        if (!bIsUTM)
                        {
                            foreach (CPDocumentInfo docInf in this.ExistingTopographic)
                            {
                                string docName = docInf.Name;
                                bool alreadyOpened = false;

                                // A document already open in the session is used in preference to
                                // the copy stored in the project. The stored copy is read only
                                // when no open document has that name.
                                foreach (CPGraphDocTopographic openedDoc in this.OpenedTopographicDocs)
                                {
                                    if (openedDoc.Name == docName)
                                    {
                                        alreadyOpened = true;
                                        break;
                                    }
                                }

                                if (!alreadyOpened)
                                {
                                    byte[] fileData = this.CurrentProjectDoc.ReadDataFromProjectModel(docInf.GraphDocFileID);
                                    CPGraphDocTopographic doc = new CPGraphDocTopographic(this.CurrentProjectDoc, "", "", this.FieldBookDoc.Settings, null, 0L);
                                    doc.LoadFromMemory(fileData);
                                    this.GetStationsList(doc, true);
                                }
                            }


                            // Open documents are added after the stored ones. Because first-added
                            // names win, open copies only add points whose names are not yet
                            // present.
                            foreach (CPDocumentInfo docInf in this.ExistingTopographic)
                            {
                                string docName = docInf.Name;

                                foreach (CPGraphDocTopographic openedDoc in this.OpenedTopographicDocs)
                                {
                                    if (openedDoc.Name == docName)
                                    {
                                        this.GetStationsList(openedDoc, true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (CPDocumentInfo docInf in this.ExistingUTM)
                            {
                                string docName = docInf.Name;
                                bool alreadyOpened = false;

                                foreach (CPGraphDocUTM openedDoc in this.OpenedUTMDocs)
                                {
                                    if (openedDoc.Name == docName)
                                    {
                                        alreadyOpened = true;
                                    }
                                }

                                if (!alreadyOpened)
                                {
                                    byte[] fileData = this.CurrentProjectDoc.ReadDataFromProjectModel(docInf.GraphDocFileID);
                                    CPGraphDocUTM doc = new CPGraphDocUTM(this.CurrentProjectDoc, "", "", this.FieldBookDoc.Settings, null, 0L);
                                    doc.LoadFromMemory(fileData);
                                    this.GetStationsList(doc, false);
                                }
                            }

                            foreach (CPDocumentInfo docInf in this.ExistingUTM)
                            {
                                string docName = docInf.Name;

                                foreach (CPGraphDocUTM openedDoc in this.OpenedUTMDocs)
                                {
                                    if (openedDoc.Name == docName)
                                    {
                                        this.GetStationsList(openedDoc, false);
                                    }
                                }
                            }                        
                        }
                    }
                }
            }
            catch (InsufficientMemoryException e)
            {
                CPUserMessage.ShowError(SurveyStringTable.String2 + " " + e.Message);
            }
        }

        /// <summary>
        /// Gets the stations list from coordinate doc.
        /// </summary>
        /// <param name="doc">the document to get the points</param>
        /// <param name="topographic">true if the doc is topographic; false if it is UTM.</param>
        private void GetStationsList(CPGraphDocCoordinates doc, bool topographic)
        {
            if (topographic)
            {
                // These casts throw if the document type does not match the flag.
                CPGraphDocTopographic topoDoc = (CPGraphDocTopographic)doc;
            }
            else
            {
                CPGraphDocUTM utmDoc = (CPGraphDocUTM)doc;
            }

            foreach (CPCoordinate coord in doc.CoordinatePoints)
            {
                //check if not already in the list of stations
                CPTopographicPoint stPoint = new CPTopographicPoint(coord.Name, "", coord.Point);

                bool foundEqual = false;
                // The first point added under a name is kept. Later points with the same name are
                // ignored.
                foreach (CPTopographicPoint equalStPoint in this.stationPoints)
                {
                    if (equalStPoint.Name == stPoint.Name)
                    {
                        foundEqual = true;
                        break;
                    }
                }

                //add in the list of stations
                if (!foundEqual)
                {
                    this.stationPoints.Add(stPoint);
                }
            }
        }

        /// <summary>
        /// Checks if all points are UTM or topographic, not both.
        /// </summary>
        /// <param name="bUTM">flag to have the return of whether the coordinate of the stations are UTM or not.</param>
        /// <param name="geoData">the georeference data of the stations.</param>
        /// <param name="msg">the message to be displayed case there is a problem.</param>
        /// <returns>true if it succeeds; false if it fails.</returns>
        public bool ValidateStations(ref bool bUTM, ref CPGeoReferenceFrame geoData, ref StringBuilder msg)
        {
            bUTM = false;
            bool bTopographic = false;
            geoData = new CPGeoReferenceFrame();

            foreach (TagCoordinateType tct in this.selectedStationsTagList)
            {
                // The first grid source sets the reference frame. Every later grid source must
                // match its datum name, central meridian degree and hemisphere.
                if (!bUTM && tct.isUtm)
                {
                    bUTM = true;
                }

                if (bUTM && tct.isUtm)
                {
                    // first verification
                    if (geoData.Datum.Name.Length == 0)
                    {
                        geoData = tct.georref;
                    }
                    else
                    {
                        if (geoData.Datum.Name.CompareTo(tct.georref.Datum.Name) != 0)
                        {
                            msg.Append(SurveyStringTable.MultipleDatumFound);
                            return false;
                        }

                        // Only the whole degree of the central meridian is compared.
                        if (geoData.CentralMeridian.Degree != tct.georref.CentralMeridian.Degree)
                        {
                            msg.Append(SurveyStringTable.PointsInDifferentZoneFound);
                            return false;
                        }

                        if (geoData.NSHemisphere != tct.georref.NSHemisphere)
                        {
                            msg.Append(SurveyStringTable.PointsInDifferentZoneFound);
                            return false;
                        }
                    }
                }

                if (!bTopographic && !tct.isUtm)
                {
                    bTopographic = true;
                }

                // Mixing is checked after both flags are updated on each pass, so a flat source is
                // rejected whether it comes before or after a grid one.
                if (bUTM)
                {
                    if (bTopographic)
                    {
                        msg.Append(SurveyStringTable.CoordinateSystemsIncompatible);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Calculates the radial shots of type radial and type fore.
        /// </summary>
        /// <param name="pointType">type of point.</param>
        /// <param name="messageList">list of messages if some station was not calculated.</param>
        public void CalculateRadialShots(SightType pointType, List<string> messageList)
        {
            foreach (CPSurveySession session in this.FieldBookDoc.SurveySessions)
            {
                // for the stations
                foreach (CPSurveyStation curStation in session.Stations)
                {
                    CPPoint3D station = this.GetStationCoordinates(curStation.Name);

                    // Verifies if station point is valid
                    if (station != null)
                    {
                        CPSurveySightedPointTS backSight = curStation.SightedPoints.FindByType(SightType.BackSight);

                        // If backsight was not found
                        if (backSight == null)
                        {
                            this.AddMessage(messageList, string.Format(SurveyStringTable.RadialShotBacksightStationNotFound, curStation.Name));
                            continue;
                        }

                        // Get backsight coordinate from the list of stations
                        CPPoint3D backStation = this.GetStationCoordinates(backSight.Name);

                        if (backStation == null)
                        {
                            this.AddMessage(messageList, string.Format(SurveyStringTable.RadialShotBacksightNotFound, backSight.Name, curStation.Name));
                            continue;
                        }

                        if (this.bIsUTM)
                        {
                            // Positive infinity marks a missing elevation. In grid coordinates a
                            // station and its backsight both need elevations, because the
                            // ellipsoid reduction uses them.
                            if (backStation.Z == Double.PositiveInfinity)
                            {
                                this.AddMessage(messageList, string.Format(SurveyStringTable.BacksightElevationNotFound, backSight.Name));
                                continue;
                            }

                            if (station.Z == Double.PositiveInfinity)
                            {
                                this.AddMessage(messageList, string.Format(SurveyStringTable.StationElevationNotFound, curStation.Name));
                                continue;
                            }
                        }

                        // Calculate the back sight azimuth
                        BackSightData bsData
                            = new BackSightData(this.DatumClass, station, backStation);

                        // extracts the fore sight
                        foreach (CPSurveySightedPointTS foreSight in curStation.SightedPoints)
                        {
                            if (foreSight.TypeOfSight == pointType)
                            {
                                this.CalculateSightedRadialShot(bsData, session, curStation, station, backSight, foreSight);

                                // Counts every sight of the requested type that was attempted,
                                // including those whose distance or angles turned out invalid.
                                this.radialShotsCounter++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Verifies if the message is already in messageList.
        /// </summary>
        /// <param name="messageList">message list</param>
        /// <param name="message">message to be checked if it is already in the list.</param>
        private void AddMessage(List<string> messageList, string message)
        {
            // Duplicate messages are dropped, so a station reached from several sessions or passes
            // is reported once.
            if (!messageList.Contains(message))
            {
                messageList.Add(message);
            }
        }

        /// <summary>
        /// Gets the coordinates of the station.
        /// </summary>
        /// <param name="stationName">the name of the station.</param>
        /// <returns>a point with the coordinate of the station; null if it doesnt exist.</returns>
        public CPPoint3D GetStationCoordinates(string stationName)
        {
            CPPoint3D station = null;

            // in the list of points of the module
            CPTopographicPoint curTopPoint = this.stationPoints.Find(stationName);

            // Stations not among the known points are looked up among shots already computed in
            // this set. This lets a fore-sighted point serve as a station or backsight later.
            if (curTopPoint == null)
            {
                //verifies if the station is already in the radial shots document
                foreach (CPRadialShotStation radStation in this.radialShotsObj.Stations)
                {
                    foreach (CPSurveyRadialShotPoint radPoint in radStation.RadialShots)
                    {
                        if (radPoint.Name.CompareTo(stationName) == 0)
                        {
                            station = radPoint.Point;
                            break;
                        }
                    }
                }
            }
            else
            {
                station = curTopPoint.Point;
            }

            // checks if the station coordinate does not have elevation
            if (station == null || (station != null && !station.IsValid()))
            {
                foreach (TagCoordinateType tct in this.selectedStationsTagList)
                {
                    if (tct.type == TypeOfCoordinateData.TraverseData)
                    {
                        CPSurveyTraverse curTraverse = this.FieldBookDoc.Traverses.Find(tct.name);

                        if (curTraverse.References.StartRef.Name.CompareTo(stationName) == 0)
                        {
                            station = curTraverse.References.StartRef.Point;

                            if (!station.IsValid() && curTraverse.References.StartRef.Azimuth.IsValid())
                            {
                                // The reference has no coordinate but does have an azimuth. A
                                // point 1000000 units from the start point along that azimuth
                                // stands in for it, so the backsight direction from the start
                                // point is still correct.
                                station = new CPPoint3D(curTraverse.References.StartPoint, (double)curTraverse.References.StartRef.Azimuth, 1000000);
                            }
                        }
                        else if (curTraverse.References.FinishRef.Name.CompareTo(stationName) == 0)
                        {
                            station = curTraverse.References.FinishRef.Point;

                            if (!station.IsValid() && curTraverse.References.FinishRef.Azimuth.IsValid())
                            {
                                station = new CPPoint3D(curTraverse.References.FinishPoint, (double)curTraverse.References.FinishRef.Azimuth, 1000000);
                            }
                        }
                    }
                }
            }

            return station;
        }

        /// <summary>
        /// Calculate the sighted radial shot.
        /// </summary>
        /// <param name="bsData">the back sight data of the station.</param>
        /// <param name="curSession">the current survey session.</param>
        /// <param name="curStation">the current station.</param>
        /// <param name="station">the station coordinate.</param>
        /// <param name="backSight">the back sighted point.</param>
        /// <param name="foreSight">the current sighted point.</param>
        public void CalculateSightedRadialShot(
            BackSightData bsData,
            CPSurveySession curSession,
            CPSurveyStation curStation,
            CPPoint3D station,
            CPSurveySightedPointTS backSight,
            CPSurveySightedPointTS foreSight)
        {
            // Shots from the same field station are grouped under one entry, created the first
            // time that station is seen.
            CPRadialShotStation radStation = this.radialShotsObj.Stations.Find(curStation.Name);

            if (radStation == null)
            {
                radStation = new CPRadialShotStation(curStation.Name, curStation.Description, station);
                this.radialShotsObj.Stations.Add(radStation);
            }

            // creates the radial point
            CPSurveyRadialShotPoint radPoint = new CPSurveyRadialShotPoint();
            // The shot is added before its values are filled in, so it stays in the set even when
            // a later step cannot compute it.
            radStation.RadialShots.Add(radPoint);

            // radial point name and description
            radPoint.Name = foreSight.Name;
            radPoint.Description = foreSight.Description;

            // calculates the horizontal angle
            CPAngularReading angReading = new CPAngularReading();
            angReading.TypeOfReading = foreSight.TypeOfReading;
            angReading.HorizontalBackSightAngle.Radian = backSight.GetAverageHorizontalAngle();
            angReading.HorizontalForeSightAngle.Radian = foreSight.GetAverageHorizontalAngle();
            radPoint.HorizontalAngle = angReading.CalculateHorizontalAngle();

            // gets the horizontal distance
            double horzDistance = foreSight.GetHorizontalDistance(curSession.Equipment.IsZenithal, curSession.Equipment.TelescopeHeight);

            // gets the elevation difference
            double elevDifference = foreSight.CalculateHeightDifference(
                                         curStation.InstrumentHeight,
                                         curSession.Equipment.IsZenithal,
                                         curSession.Equipment.TelescopeHeight);

            if (angReading.HorizontalBackSightAngle.IsValid() && angReading.HorizontalForeSightAngle.IsValid())
            {
                // Azimuth is set only when both the backsight and the foresight angle averages are
                // valid. Otherwise the shot keeps its default azimuth.
                radPoint.Azimuth = new CPAzimuth(bsData.backSightAzimuth.Radian + radPoint.HorizontalAngle.Radian);
            }

            // Positive infinity means no usable distance. The shot then stays in the set with a
            // name and an angle but no computed point.
            if (horzDistance != Double.PositiveInfinity)
            {
                // Calculates the initial point in the horizontal plane
                radPoint.HorizontalDistance = horzDistance;
                radPoint.Point = new CPPoint3D(
                                 station,
                                 radPoint.Azimuth.Radian,
                                 (double)radPoint.HorizontalDistance);

                if (elevDifference != Double.PositiveInfinity)
                {
                    // Handles the elevation
                    radPoint.ElevDifference = elevDifference;
                    radPoint.Point.Z = station.Z + radPoint.ElevDifference;
                }

                // In case of UTM coordinates
                if (this.bIsUTM)
                {
                    // Latitude calculated
                    if (elevDifference != Double.PositiveInfinity)
                    {
                        // The flat horizontal distance measured in the field, before any
                        // reduction.
                        double h = (double)radPoint.HorizontalDistance;
                        // Latitude is taken at the midpoint between the station and the flat
                        // estimate of the shot, so the scale factor and the ellipsoid reduction
                        // apply to the middle of the line.
                        double latitude = this.DatumClass.CalculateLatitude(
                            (station.Y + radPoint.Point.Y) / 2.0,
                            (station.X + radPoint.Point.X) / 2.0);

                        // Reduces the horizontal distance to the ellipsoid at the mean of the
                        // station and backsight elevations. For example, Z values of 820 and 840
                        // give a height of 830.
                        radPoint.SeaLevelDistance = this.DatumClass.ToEllipsoidical(
                            (station.Z + bsData.backSight.Z) / 2.0, h, latitude);
                        radPoint.PsiBack = bsData.psiBack;
                        radPoint.PsiFore = this.DatumClass.CalculatePsiByTwoPoints(
                            station.Y, station.X, radPoint.Point.Y, radPoint.Point.X);

                        // Turns the field angle into a grid angle by adding the fore correction
                        // and taking off the back correction. For example, 1.2000 rad + 0.0003 −
                        // 0.0001 gives 1.2002 rad.
                        radPoint.PlanarAngle = radPoint.HorizontalAngle + radPoint.PsiFore - radPoint.PsiBack;
                        radPoint.ScaleFactor = this.DatumClass.ScaleFactor((station.X + radPoint.Point.X) / 2.0, latitude);
                        // Grid distance is the scale factor times the sea-level distance. For
                        // example, 0.9998 × 250.00 gives 249.95.
                        radPoint.PlanarDistance = radPoint.ScaleFactor * radPoint.SeaLevelDistance;

                        // The planar azimuth is the backsight azimuth plus the grid angle. The
                        // flat azimuth set earlier used the uncorrected horizontal angle.
                        radPoint.PlanarAzimuth = (CPAzimuth)(bsData.backSightAzimuth.Radian + radPoint.PlanarAngle.Radian);

                        // The point is rebuilt below from the planar azimuth and distance, which
                        // replaces the Z set above. The elevation is saved here so it can be put
                        // back once the grid position is computed.
                        double Z = radPoint.Point.Z;

                        // Recomputes the shot position on the map grid from the station. It uses
                        // the planar azimuth and planar distance, not the field angle and
                        // horizontal distance used for the first flat estimate.
                        radPoint.Point = new CPPoint3D(
                            station,
                            radPoint.PlanarAzimuth.Radian,
                            (double)radPoint.PlanarDistance);

                        // Restores the elevation saved before the point was rebuilt. Without this
                        // the grid point would lose the elevation worked out from the station's Z
                        // and the height difference.
                        radPoint.Point.Z = Z;

                        // Leaves once the grid position is stored, so a UTM shot is never left
                        // with only its flat position.
                        return;
                    }
                    else
                    {
                        radPoint = new CPSurveyRadialShotPoint();
                    }
                }
            }
        }


        /// <summary>
        ///  Handles the event if the check "use topographic traverses" is selected.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void checkTopographicTraverses_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilding the list clears it, so every check the user made is lost when a source
            // filter changes.
            this.PopulateStationsListView();
        }

        /// <summary>
        /// Handles the event if the check "use UTM traverses" is selected.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void checkUtmTraverses_CheckedChanged(object sender, EventArgs e)
        {
            this.PopulateStationsListView();
        }

        /// <summary>
        ///  Handles the event if the check "use topographic points" is selected.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void checkTopographicPoints_CheckedChanged(object sender, EventArgs e)
        {
            this.PopulateStationsListView();
        }

        /// <summary>
        /// Handles the event if the check "use UTM Points" is selected.
        /// </summary>
        /// <param name="sender">The system.object.</param>
        /// <param name="e">The System.EventArg.</param>
        private void checkUTMPoints_CheckedChanged(object sender, EventArgs e)
        {
            this.PopulateStationsListView();
        }


#region Windows Forms Designer generated code

        /// <summary>
        /// Disposes the resources.
        /// </summary>
        /// <param name="disposing">A boolean parameter 
        /// that determines whether should continue disposing.  
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRadialShotsWizard));
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.buttonFinish = new Janus.Windows.EditControls.UIButton();
            this.buttonNext = new Janus.Windows.EditControls.UIButton();
            this.buttonPrevious = new Janus.Windows.EditControls.UIButton();
            this.uiTabRadialShots = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.calendarDate = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelAuthor = new System.Windows.Forms.Label();
            this.editAuthor = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSectionName = new System.Windows.Forms.Label();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.checkUTMPoints = new Janus.Windows.EditControls.UICheckBox();
            this.checkTopographicPoints = new Janus.Windows.EditControls.UICheckBox();
            this.checkUtmTraverses = new Janus.Windows.EditControls.UICheckBox();
            this.checkTopographicTraverses = new Janus.Windows.EditControls.UICheckBox();
            this.listViewStations = new System.Windows.Forms.ListView();
            this.stationImageList = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uiTabRadialShots)).BeginInit();
            this.uiTabRadialShots.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // uiTabRadialShots
            // 
            resources.ApplyResources(this.uiTabRadialShots, "uiTabRadialShots");
            this.uiTabRadialShots.Name = "uiTabRadialShots";
            this.uiTabRadialShots.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiTabRadialShots.PageBorder = Janus.Windows.UI.Tab.PageBorder.ThinRaised;
            this.uiTabRadialShots.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2});
            this.uiTabRadialShots.UseThemes = false;
            this.uiTabRadialShots.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.uiTabRadialShots_SelectedTabChanged);
            this.uiTabRadialShots.ChangingSelectedTab += new Janus.Windows.UI.Tab.TabCancelEventHandler(this.uiTabRadialShots_ChangingSelectedTab);
            // 
            // uiTabPage1
            // 
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Controls.Add(this.calendarDate);
            this.uiTabPage1.Controls.Add(this.editDescription);
            this.uiTabPage1.Controls.Add(this.labelDate);
            this.uiTabPage1.Controls.Add(this.labelAuthor);
            this.uiTabPage1.Controls.Add(this.editAuthor);
            this.uiTabPage1.Controls.Add(this.labelDescription);
            this.uiTabPage1.Controls.Add(this.labelSectionName);
            this.uiTabPage1.Controls.Add(this.editName);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.FlatBorder;
            // 
            // 
            // 
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Gray;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            this.calendarDate.Name = "calendarDate";
            this.calendarDate.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Gray;
            this.calendarDate.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.FlatBorder;
            this.editDescription.MaxLength = 500;
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.BackColor = System.Drawing.Color.Transparent;
            this.labelDate.Name = "labelDate";
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            this.labelAuthor.BackColor = System.Drawing.Color.Transparent;
            this.labelAuthor.Name = "labelAuthor";
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            this.editAuthor.BorderStyle = Janus.Windows.GridEX.BorderStyle.FlatBorder;
            this.editAuthor.MaxLength = 255;
            this.editAuthor.Name = "editAuthor";
            this.editAuthor.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editAuthor.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Name = "labelDescription";
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            this.labelSectionName.BackColor = System.Drawing.Color.Transparent;
            this.labelSectionName.Name = "labelSectionName";
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.FlatBorder;
            this.editName.MaxLength = 50;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiTabPage2
            // 
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            this.uiTabPage2.Controls.Add(this.checkUTMPoints);
            this.uiTabPage2.Controls.Add(this.checkTopographicPoints);
            this.uiTabPage2.Controls.Add(this.checkUtmTraverses);
            this.uiTabPage2.Controls.Add(this.checkTopographicTraverses);
            this.uiTabPage2.Controls.Add(this.listViewStations);
            this.uiTabPage2.Controls.Add(this.label1);
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.TabStop = true;
            // 
            // checkUTMPoints
            // 
            resources.ApplyResources(this.checkUTMPoints, "checkUTMPoints");
            this.checkUTMPoints.BackColor = System.Drawing.Color.Transparent;
            this.checkUTMPoints.Checked = true;
            this.checkUTMPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkUTMPoints.Name = "checkUTMPoints";
            this.checkUTMPoints.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkUTMPoints.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkUTMPoints.CheckedChanged += new System.EventHandler(this.checkUTMPoints_CheckedChanged);
            // 
            // checkTopographicPoints
            // 
            resources.ApplyResources(this.checkTopographicPoints, "checkTopographicPoints");
            this.checkTopographicPoints.BackColor = System.Drawing.Color.Transparent;
            this.checkTopographicPoints.Checked = true;
            this.checkTopographicPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTopographicPoints.Name = "checkTopographicPoints";
            this.checkTopographicPoints.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkTopographicPoints.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkTopographicPoints.CheckedChanged += new System.EventHandler(this.checkTopographicPoints_CheckedChanged);
            // 
            // checkUtmTraverses
            // 
            resources.ApplyResources(this.checkUtmTraverses, "checkUtmTraverses");
            this.checkUtmTraverses.BackColor = System.Drawing.Color.Transparent;
            this.checkUtmTraverses.Checked = true;
            this.checkUtmTraverses.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkUtmTraverses.Name = "checkUtmTraverses";
            this.checkUtmTraverses.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkUtmTraverses.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkUtmTraverses.CheckedChanged += new System.EventHandler(this.checkUtmTraverses_CheckedChanged);
            // 
            // checkTopographicTraverses
            // 
            resources.ApplyResources(this.checkTopographicTraverses, "checkTopographicTraverses");
            this.checkTopographicTraverses.BackColor = System.Drawing.Color.Transparent;
            this.checkTopographicTraverses.Checked = true;
            this.checkTopographicTraverses.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkTopographicTraverses.Name = "checkTopographicTraverses";
            this.checkTopographicTraverses.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkTopographicTraverses.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkTopographicTraverses.Click += new System.EventHandler(this.checkTopographicTraverses_CheckedChanged);
            // 
            // listViewStations
            // 
            resources.ApplyResources(this.listViewStations, "listViewStations");
            this.listViewStations.CheckBoxes = true;
            this.listViewStations.Name = "listViewStations";
            this.listViewStations.SmallImageList = this.stationImageList;
            this.listViewStations.UseCompatibleStateImageBehavior = false;
            this.listViewStations.View = System.Windows.Forms.View.List;
            this.listViewStations.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewStations_ItemChecked);
            this.listViewStations.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewStations_ItemSelectionChanged);
            this.listViewStations.SelectedIndexChanged += new System.EventHandler(this.listViewStations_SelectedIndexChanged);
            // 
            // stationImageList
            // 
            this.stationImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stationImageList.ImageStream")));
            this.stationImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.stationImageList.Images.SetKeyName(0, "Coordinates16.ico");
            this.stationImageList.Images.SetKeyName(1, "Traverse16.ico");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // DlgRadialShotsWizard
            // 
            this.AcceptButton = this.buttonFinish;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.uiTabRadialShots);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRadialShotsWizard";
            this.Load += new System.EventHandler(this.DlgRadialShotsWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiTabRadialShots)).EndInit();
            this.uiTabRadialShots.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage1.PerformLayout();
            this.uiTabPage2.ResumeLayout(false);
            this.uiTabPage2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Contains the components of the dialog.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Contains the button "Cancel".
        /// </summary>
        private UIButton buttonCancel;

        /// <summary>
        /// Contains the button "Finish".
        /// </summary>
        private UIButton buttonFinish;

        /// <summary>
        /// Contains the button "Next".
        /// </summary>
        private UIButton buttonNext;

        /// <summary>
        /// Contains the button "Previous".
        /// </summary>
        private UIButton buttonPrevious;

        /// <summary>
        /// Contains an UiTab with two pages.
        /// </summary>
        private UITab uiTabRadialShots;

        /// <summary>
        /// Contains the first page of the UiTab.
        /// </summary>
        private UITabPage uiTabPage1;

        /// <summary>
        /// Contains the second page of the UiTab.
        /// </summary>
        private UITabPage uiTabPage2;

        /// <summary>
        /// Contains the calendar widget.
        /// </summary>
        private Janus.Windows.CalendarCombo.CalendarCombo calendarDate;

        /// <summary>
        /// Contains the control to a description.
        /// </summary>
        private EditBox editDescription;

        /// <summary>
        /// Contains the label "Date".
        /// </summary>
        private Label labelDate;

        /// <summary>
        /// Contains the label "Author".
        /// </summary>
        private Label labelAuthor;

        /// <summary>
        /// Contains the control that shows the author.
        /// </summary>
        private EditBox editAuthor;

        /// <summary>
        /// Contains the label "Description".
        /// </summary>
        private Label labelDescription;

        /// <summary>
        /// Contains the label "Section Name".
        /// </summary>
        private Label labelSectionName;

        /// <summary>
        /// Contains the control that shows indicates the section name.
        /// </summary>
        private EditBox editName;

        /// <summary>
        /// Contains the label of the second page.
        /// </summary>
        private Label label1;

        /// <summary>
        /// Contains the list view.
        /// </summary>
        private ListView listViewStations;

        /// <summary>
        /// Contains the image list of stations.
        /// </summary>
        private ImageList stationImageList;

        /// <summary>
        /// Contains the check for UTMPoints.
        /// </summary>
        private UICheckBox checkUTMPoints;

        /// <summary>
        /// Contains the check to topographic points.
        /// </summary>
        private UICheckBox checkTopographicPoints;

        /// <summary>
        /// Contains the check to UTM Traverses.
        /// </summary>
        private UICheckBox checkUtmTraverses;

        /// <summary>
        /// Contains the check to topographic Traverses.
        /// </summary>
        private UICheckBox checkTopographicTraverses;

#endregion
    }
}
