/*
 * Runs a three-page wizard that converts the roads found in a legacy folder and lets the user
 * choose which horizontal alignments, vertical alignments and sections to keep. On load, or after
 * a new folder is picked, ConvertRoads converts the folder and FillRoads lists one checkable row
 * per road. Checking a road lists the vertical alignments of its first stakeout, and checking a
 * vertical alignment lists its section set; unchecking removes these dependent rows again. Next,
 * Previous and Finish switch the visible list through SetState. Finish then runs
 * ProcessSelectedFiles, which trims each checked road's vertical alignments and sections to the
 * checked rows and adds the road to CreatedObjects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads;
using CPGraphic.Document;
using Janus.Windows.EditControls;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public class DlgConvertLegacyRoads : DlgNewFolderDocuments
    {
        #region Fields
        /// <summary>
        /// The three wizard pages; currentState holds the one shown, and each page shows only its
        /// own list view.
        /// </summary>
        enum ScreenState{
            HAligment,
            VAligment,
            Sections
        }
        /// <summary>
        /// Roads whose rows are checked; filled and emptied by listViewHAlign_ItemCheck, reset by
        /// FillRoads, and walked by ProcessSelectedFiles.
        /// </summary>
        private List<ConvertionResult<CoordinateInfo>> selectedHAlignments;
        /// <summary>
        /// Kept in step with the checked rows of listViewVAlign by its ItemCheck handler and by
        /// unchecking the owning road.
        /// </summary>
        private List<CPVAlignment> selectedVAlignments;
        private ScreenState currentState;

        private IContainer components;
        private Label lblCaption;
        private UIButton buttonCancel;
        private UIButton btnFileSelection;
        private Label lblFile;
        private ListView listViewHAlign;
        private ListView listViewVAlign;
        private UIButton buttonFinish;
        private UIButton buttonNext;
        private UIButton buttonPrevious;
        private ColumnHeader chTraversesFieldBook;
        private ColumnHeader chTraverses;
        private ListView listViewSections;
        private ColumnHeader chVerticalAlignment;
        private ColumnHeader chSections;
        private ColumnHeader columnMain;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the controls only, leaving the base dialog to its parameterless setup.
        /// </summary>
        protected DlgConvertLegacyRoads()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the controls after the base dialog receives existingNames; the other base
        /// arguments are empty strings and true.
        /// </summary>
        public DlgConvertLegacyRoads(List<string> existingNames)
            : base(string.Empty, string.Empty, existingNames, string.Empty, true)
        {
            InitializeComponent();
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Starts on the road page with every button off and the road list disabled; ConvertRoads
        /// then converts the stored folder and enables the list again through SetState.
        /// </summary>
        private void DlgConvertLegacyFieldBooks_Load(object sender, EventArgs e)
        {
            lblFile.Text = AppCfg.Instance.Tg98Path;

            listViewHAlign.Items.Clear();
            listViewVAlign.Items.Clear();
            listViewSections.Items.Clear();

            buttonFinish.Enabled = false;
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = false;
            listViewHAlign.Enabled = false;
            listViewHAlign.Visible = true;
            listViewVAlign.Visible = false;
            listViewSections.Visible = false;

            ConvertRoads();
        }

        /// <summary>
        /// On cancel nothing changes. Otherwise the path is stored in AppCfg before ConvertRoads
        /// runs, because ConvertRoads reads the folder from AppCfg and not from the label.
        /// </summary>
        private void btnFileSelection_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog browse = new FolderBrowserDialog();
            {
                browse.SelectedPath = AppCfg.Instance.Tg98Path;

                if (browse.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                lblFile.Text = browse.SelectedPath;
                AppCfg.Instance.Tg98Path = browse.SelectedPath;

                ConvertRoads();
            }
        }

        /// <summary>
        /// Moves one page forward; on the sections page it does nothing, and buttonNext is disabled
        /// there.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.HAligment)
            {
                SetState(ScreenState.VAligment);
            }
            else if (currentState == ScreenState.VAligment)
            {
                SetState(ScreenState.Sections);
            }
        }

        /// <summary>
        /// Moves one page back; on the road page it does nothing, and buttonPrevious is disabled
        /// there.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.VAligment)
            {
                SetState(ScreenState.HAligment);
            }
            else if (currentState == ScreenState.Sections)
            {
                SetState(ScreenState.VAligment);
            }
        }

        /// <summary>
        /// Steps one page forward, from roads to vertical alignments or from vertical alignments to
        /// sections, then converts. An exception shows an error box and is thrown on to the caller.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.HAligment)
            {
                SetState(ScreenState.VAligment);
            }
            else if (currentState == ScreenState.VAligment)
            {
                SetState(ScreenState.Sections);
            }

            try
            {
                ProcessSelectedFiles();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Tg98ConvertStrings.Error, Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw ex;
            }
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so e.NewValue, not item.Checked, gives the
        /// coming state. Each vertical alignment row is tagged with the alignment on the row and
        /// sub item 0 and with the road on sub item 1, so later code can find rows by their owner.
        /// </summary>
        private void listViewHAlign_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem item = listViewHAlign.Items[e.Index];
            ConvertionResult<CoordinateInfo> currentFile = (ConvertionResult<CoordinateInfo>)item.Tag;

            if (e.NewValue == CheckState.Checked)
            {
                selectedHAlignments.Add(currentFile);

                // Vertical alignments are read only from the first stakeout; a road with no stakeout
                // lists none, and any later stakeouts are never listed.
                CPStakeoutCollection stakeouts = ((CPGraphDocRoad)currentFile.GraphDoc).HAlignment.Stakeouts;
                if (stakeouts.Count == 0)
                    return;
                CPVAlignmentCollection aligns = stakeouts[0].VerticalAlignCollection;

                foreach (CPVAlignment vertAlign in aligns)
                {
                    ListViewItem vitem = new ListViewItem(new string[] { vertAlign.Name, currentFile.GraphDoc.Name });
                    vitem.Tag = vertAlign;
                    listViewVAlign.Items.Add(vitem);
                    vitem.SubItems[0].Tag = vertAlign;
                    vitem.SubItems[1].Tag = currentFile;
                }
            }
            else
            {
                selectedHAlignments.Remove(currentFile);

                // Walks backwards so removing a row does not shift rows still to be visited. A
                // removed row that was checked also has its alignment and section row cleaned up
                // here directly.
                for (int i = listViewVAlign.Items.Count - 1; i >= 0; i--)
                {
                    ListViewItem vitem = listViewVAlign.Items[i];
                    if (vitem.SubItems[1].Tag == currentFile)
                    {
                        listViewVAlign.Items.Remove(vitem);

                        if (vitem.Checked)
                        {
                            CPVAlignment currentAlign = (CPVAlignment)vitem.Tag;
                            selectedVAlignments.Remove(currentAlign);
                            if (currentAlign.Sections != null)
                            {
                                // Each checked alignment adds at most one section row, so only the
                                // first match is removed; the break also ends the foreach before
                                // it moves on over the changed collection.
                                foreach (ListViewItem sitem in listViewSections.Items)
                                {
                                    if (sitem.SubItems[1].Tag == currentAlign)
                                    {
                                        listViewSections.Items.Remove(sitem);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ItemChecked fires after the change, so CheckedItems already counts it: with one road
        /// checked Next and Finish are on, and with none both are off.
        /// </summary>
        private void listViewHAlign_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            buttonNext.Enabled = listViewHAlign.CheckedItems.Count > 0;
            buttonFinish.Enabled = listViewHAlign.CheckedItems.Count > 0;
        }

        /// <summary>
        /// As in the road list, e.NewValue gives the coming state. A checked alignment with a
        /// section set adds one row, tagged with the sections on sub item 0, which
        /// ProcessSelectedFiles reads, and with the alignment on sub item 1.
        /// </summary>
        private void listViewVAlign_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem item = listViewVAlign.Items[e.Index];
            CPVAlignment vertAlign = (CPVAlignment)item.Tag;

            if (e.NewValue == CheckState.Checked)
            {
                selectedVAlignments.Add(vertAlign);
                if (vertAlign.Sections != null)
                {
                    {
                        ListViewItem vitem = new ListViewItem(new string[] { vertAlign.Sections.Name, vertAlign.Name });
                        vitem.Tag = vertAlign.Sections;
                        listViewSections.Items.Add(vitem);
                        vitem.SubItems[0].Tag = vertAlign.Sections;
                        vitem.SubItems[1].Tag = vertAlign;
                    }
                }
            }
            else
            {
                selectedVAlignments.Remove(vertAlign);
                // Removes the one row this alignment added, breaking right after Remove so the
                // foreach stops before going on over the changed collection.
                foreach (ListViewItem sitem in listViewSections.Items)
                {
                    if (sitem.SubItems[1].Tag == vertAlign)
                    {
                        listViewSections.Items.Remove(sitem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only Next follows the vertical selection; Finish stays enabled as SetVAligmentState left
        /// it, so finishing with no vertical alignment checked is possible.
        /// </summary>
        private void listViewVAlign_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            buttonNext.Enabled = listViewVAlign.CheckedItems.Count > 0;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds all three lists from a fresh conversion, which drops every earlier selection,
        /// then returns to the road page.
        /// </summary>
        private void ConvertRoads()
        {
            ConvertRoad roads = new ConvertRoad();
            List<ConvertionResult<CoordinateInfo>> roadsFound = roads.ConvertFolder(AppCfg.Instance.Tg98Path);
            FillRoads(roadsFound);

            SetState(ScreenState.HAligment);
        }

        private void SetState(ScreenState newState)
        {
            switch (newState)
            {
                case ScreenState.HAligment:
                    SetHAligmentState();
                    break;
                case ScreenState.VAligment:
                    SetVAligmentState();
                    break;
                case ScreenState.Sections:
                    SetSectionsState();
                    break;
            }
        }

        /// <summary>
        /// Next and Finish follow whether any road row is checked, as in
        /// listViewHAlign_ItemChecked.
        /// </summary>
        private void SetHAligmentState()
        {
            listViewHAlign.Enabled = true;

            listViewHAlign.Visible = true;
            listViewVAlign.Visible = false;
            listViewSections.Visible = false;

            buttonFinish.Enabled = listViewHAlign.CheckedItems != null && listViewHAlign.CheckedItems.Count > 0;
            buttonNext.Enabled = listViewHAlign.CheckedItems != null && listViewHAlign.CheckedItems.Count > 0;
            buttonPrevious.Enabled = false;

            currentState = ScreenState.HAligment;
        }

        private void SetVAligmentState()
        {
            listViewHAlign.Visible = false;
            listViewVAlign.Visible = true;
            listViewSections.Visible = false;

            buttonFinish.Enabled = true;
            buttonNext.Enabled = listViewVAlign.CheckedItems != null && listViewVAlign.CheckedItems.Count > 0;
            buttonPrevious.Enabled = true;

            currentState = ScreenState.VAligment;
        }

        /// <summary>
        /// Last page: Next is off, and Finish converts from here.
        /// </summary>
        private void SetSectionsState()
        {
            listViewHAlign.Visible = false;
            listViewVAlign.Visible = false;
            listViewSections.Visible = true;

            buttonFinish.Enabled = true;
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = true;

            currentState = ScreenState.Sections;
        }

        /// <summary>
        /// Both selection lists are created here, so they exist before any ItemCheck handler runs;
        /// a null result leaves all three lists empty. Each document is renamed through
        /// GetNextDocName before its name becomes the row text, so row and document carry the same
        /// name.
        /// </summary>
        private void FillRoads(List<ConvertionResult<CoordinateInfo>> roadsFound)
        {
            selectedHAlignments = new List<ConvertionResult<CoordinateInfo>>();
            selectedVAlignments = new List<CPVAlignment>();
            listViewHAlign.Items.Clear();
            listViewVAlign.Items.Clear();
            listViewSections.Items.Clear();

            if (roadsFound == null)
                return;

            foreach (ConvertionResult<CoordinateInfo> roadFound in roadsFound)
            {
                roadFound.GraphDoc.Name = GetNextDocName(roadFound.GraphDoc.Name);

                ListViewItem item = listViewHAlign.Items.Add(roadFound.GraphDoc.Name);
                item.Tag = roadFound;
            }
        }

        /// <summary>
        /// For each checked road it marks the document changed, attaches the current project,
        /// derives phis if there are none, trims the first stakeout's vertical alignments and
        /// sections to the checked rows, and adds the document to CreatedObjects. The trimming
        /// edits the road's own collections.
        /// </summary>
        private void ProcessSelectedFiles()
        {
            bool vAlignChecked = false;
            bool sectionsChecked = false;

            // With no road checked, nothing is converted and the dialog stays open.
            if (selectedHAlignments == null || selectedHAlignments.Count == 0)
            {
                MessageBox.Show(Tg98ConvertStrings.NoHAlign, Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (ConvertionResult<CoordinateInfo> item in selectedHAlignments)
            {
                CPGraphDocRoad graph = item.GraphDoc as CPGraphDocRoad;
                graph.Changed = true;
                item.GraphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;

                // Phis are derived from the curves only when the road has none; each is linked
                // back to its alignment before it is added, and a null result adds nothing.
                if (graph.HAlignment.Phis.Count == 0)
                {
                    string msg = "";
                    CPPhiCollection phi = graph.HAlignment.Curves.CalculatePhi(ref msg);
                    if (phi != null)
                    {
                        foreach (CPPhi p in phi)
                        {
                            p.HAlignment = graph.HAlignment;
                            graph.HAlignment.Phis.Add(p);
                        }
                    }
                }


                // Only the first stakeout is trimmed, matching the alignments that
                // listViewHAlign_ItemCheck listed.
                CPVAlignmentCollection vAlignments = graph.HAlignment.Stakeouts.Count > 0 ? graph.HAlignment.Stakeouts[0].VerticalAlignCollection : null;
                if (vAlignments != null)
                {
                    // i steps back after RemoveAt so the next alignment, now at index i, is not
                    // skipped. Example: with A, B, C and only C checked, A is removed at i 0, i
                    // goes to -1 then 0, B now sits at 0 and is removed, and C is kept.
                    for (int i = 0; i < vAlignments.Count; i++)
                    {
                        vAlignChecked = false;
                        foreach (ListViewItem vitem in listViewVAlign.CheckedItems)
                        {
                            CPVAlignment checkItem = vitem.SubItems[0].Tag as CPVAlignment;
                            // Matching is by reference, so a checked row only matches the
                            // vertical alignment of the road that added it.
                            if (checkItem == vAlignments[i])
                            {
                                vAlignChecked = true;

                                // Found with no section set: the loop stops and sectionsChecked
                                // stays false, so the sections branch below sets Sections to null,
                                // which it already is.
                                if (checkItem.Sections == null)
                                {
                                    break;
                                }

                                foreach (ListViewItem sitem in listViewSections.CheckedItems)
                                {
                                    CPSections sec = sitem.SubItems[0].Tag as CPSections;
                                    // Section sets are matched by name, so any checked section row
                                    // with the same name as this alignment's set counts.
                                    if (checkItem.Sections.Name == sec.Name)
                                    {
                                        sectionsChecked = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Unchecked alignments leave the collection; checked ones whose section
                        // set was not matched keep the alignment but lose the sections.
                        if (!vAlignChecked)
                        {
                            vAlignments.RemoveAt(i);
                            i--;
                        }
                        else if (!sectionsChecked)
                        {
                            vAlignments[i].Sections = null;
                        }

                        // sectionsChecked has to be cleared here, because it is set only inside
                        // the search and the start of the loop resets only vAlignChecked.
                        vAlignChecked = false;
                        sectionsChecked = false;
                    }
                }

                // Every checked road is added, even if all its vertical alignments were removed.
                CreatedObjects.Add(item.GraphDoc);

            }

            MessageBox.Show(Tg98ConvertStrings.Success, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires ItemCheck and ItemChecked on the road and vertical lists, but no handlers on the
        /// sections list, whose checks are read only in ProcessSelectedFiles. buttonCancel is the
        /// form's CancelButton, and Load converts the stored folder.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgConvertLegacyRoads));
            buttonFinish = new UIButton();
            buttonNext = new UIButton();
            buttonPrevious = new UIButton();
            lblFile = new Label();
            btnFileSelection = new UIButton();
            buttonCancel = new UIButton();
            lblCaption = new Label();
            listViewVAlign = new ListView();
            chTraverses = new ColumnHeader();
            chTraversesFieldBook = new ColumnHeader();
            listViewHAlign = new ListView();
            columnMain = new ColumnHeader();
            listViewSections = new ListView();
            chSections = new ColumnHeader();
            chVerticalAlignment = new ColumnHeader();
            SuspendLayout();
            // 
            // buttonFinish
            // 
            resources.ApplyResources(buttonFinish, "buttonFinish");
            buttonFinish.Name = "buttonFinish";
            buttonFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            buttonFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            buttonFinish.Click += new EventHandler(buttonFinish_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(buttonNext, "buttonNext");
            buttonNext.Name = "buttonNext";
            buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            buttonNext.Click += new EventHandler(buttonNext_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(buttonPrevious, "buttonPrevious");
            buttonPrevious.Name = "buttonPrevious";
            buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            buttonPrevious.Click += new EventHandler(buttonPrevious_Click);
            // 
            // lblFile
            // 
            resources.ApplyResources(lblFile, "lblFile");
            lblFile.AutoEllipsis = true;
            lblFile.Name = "lblFile";
            // 
            // btnFileSelection
            // 
            resources.ApplyResources(btnFileSelection, "btnFileSelection");
            btnFileSelection.Name = "btnFileSelection";
            btnFileSelection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            btnFileSelection.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            btnFileSelection.Click += new EventHandler(btnFileSelection_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // lblCaption
            // 
            resources.ApplyResources(lblCaption, "lblCaption");
            lblCaption.Name = "lblCaption";
            // 
            // listViewVAlign
            // 
            resources.ApplyResources(listViewVAlign, "listViewVAlign");
            listViewVAlign.CheckBoxes = true;
            listViewVAlign.Columns.AddRange(new ColumnHeader[] { chTraverses, chTraversesFieldBook });
            listViewVAlign.HideSelection = false;
            listViewVAlign.Name = "listViewVAlign";
            listViewVAlign.UseCompatibleStateImageBehavior = false;
            listViewVAlign.View = View.Details;
            listViewVAlign.ItemCheck += new ItemCheckEventHandler(listViewVAlign_ItemCheck);
            listViewVAlign.ItemChecked += new ItemCheckedEventHandler(listViewVAlign_ItemChecked);
            // 
            // chTraverses
            // 
            resources.ApplyResources(chTraverses, "chTraverses");
            // 
            // chTraversesFieldBook
            // 
            resources.ApplyResources(chTraversesFieldBook, "chTraversesFieldBook");
            // 
            // listViewHAlign
            // 
            resources.ApplyResources(listViewHAlign, "listViewHAlign");
            listViewHAlign.CheckBoxes = true;
            listViewHAlign.Columns.AddRange(new ColumnHeader[] { columnMain });
            listViewHAlign.HideSelection = false;
            listViewHAlign.Name = "listViewHAlign";
            listViewHAlign.UseCompatibleStateImageBehavior = false;
            listViewHAlign.View = View.Details;
            listViewHAlign.ItemCheck += new ItemCheckEventHandler(listViewHAlign_ItemCheck);
            listViewHAlign.ItemChecked += new ItemCheckedEventHandler(listViewHAlign_ItemChecked);
            // 
            // columnMain
            // 
            resources.ApplyResources(columnMain, "columnMain");
            // 
            // listViewSections
            // 
            resources.ApplyResources(listViewSections, "listViewSections");
            listViewSections.CheckBoxes = true;
            listViewSections.Columns.AddRange(new ColumnHeader[] { chSections, chVerticalAlignment });
            listViewSections.HideSelection = false;
            listViewSections.Name = "listViewSections";
            listViewSections.UseCompatibleStateImageBehavior = false;
            listViewSections.View = View.Details;
            // 
            // chSections
            // 
            resources.ApplyResources(chSections, "chSections");
            // 
            // chVerticalAlignment
            // 
            resources.ApplyResources(chVerticalAlignment, "chVerticalAlignment");
            // 
            // DlgConvertLegacyRoads
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(listViewHAlign);
            Controls.Add(listViewVAlign);
            Controls.Add(buttonFinish);
            Controls.Add(buttonNext);
            Controls.Add(buttonPrevious);
            Controls.Add(lblFile);
            Controls.Add(btnFileSelection);
            Controls.Add(buttonCancel);
            Controls.Add(lblCaption);
            Controls.Add(listViewSections);
            Name = "DlgConvertLegacyRoads";
            Load += new EventHandler(DlgConvertLegacyFieldBooks_Load);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
