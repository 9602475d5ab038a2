using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Tg98Converter
{

    public partial class DlgConvertLegacyEarthworks : DlgNewFolderDocuments
    {
        #region Private fields

        List<ConvertionResult<CoordinateInfo>> stakeoutsFound;

        List<ConvertionResult<CoordinateInfo>> selectedStakeouts;

        ScreenState currentState = ScreenState.Stakeouts;

        #endregion

        #region Constructors

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected DlgConvertLegacyEarthworks()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="existingNames">UI name list</param>
        public DlgConvertLegacyEarthworks(List<string> existingNames)
            : base(string.Empty, string.Empty, existingNames, string.Empty, true)
        {
            InitializeComponent();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Load event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void DlgConvertLegacyEarthworks_Load(object sender, EventArgs e)
        {
            // This is cleared so that no earlier selection is restored when the form loads.
            selectedStakeouts = null;
            // gets the current selection folder
            lblFile.Text = AppCfg.Instance.Tg98Path;

            listViewStakeouts.Items.Clear();

            // Disables the finish, next and previous buttons.
            buttonFinish.Enabled = false;
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = false;

            // Hides the stakeouts list.
            listViewStakeouts.Visible = false;

            ConvertDirectory();
        }

        /// <summary>
        /// Folder selection button clicked.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnFileSelection_Click(object sender, EventArgs e)
        {
            // Open a folder browser dialog.
            using (var folderBrowser = new FolderBrowserDialog())
            {
                // Gets the last selected folder path.
                folderBrowser.SelectedPath = AppCfg.Instance.Tg98Path;

                // Checks if the user clicks OK.
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {

                    //sets the new path
                    AppCfg.Instance.Tg98Path = folderBrowser.SelectedPath;
                    lblFile.Text = AppCfg.Instance.Tg98Path;

                    // Converts the new directory
                    ConvertDirectory();

                }
            }
        }

        /// <summary>
        /// Next button.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.Stakeouts)
            {
                SetState(ScreenState.Sections);
            }
        }

        /// <summary>
        /// Previous button.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.Sections)
            {
                SetState(ScreenState.Stakeouts);
            }
        }

        /// <summary>
        /// Finish button.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            ProcessSelectedFiles();
        }

        /// <summary>
        /// ListView item checked event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void listViewSections_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            buttonFinish.Enabled = listViewSections.CheckedItems != null && listViewSections.CheckedItems.Count > 0;

            FilterCheckedSections(e.Item);
        }

        /// <summary>
        /// ListView item checked event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void listViewStakeouts_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            buttonNext.Enabled = listViewStakeouts.CheckedItems != null && listViewStakeouts.CheckedItems.Count > 0;
        }

        private void ConvertDirectory()
        {

            var converter = new ConvertEarthwork();
            // Each call replaces the earlier results, and the list is rebuilt from the new folder.
            stakeoutsFound = converter.ConvertFolder(AppCfg.Instance.Tg98Path);

            // Fills the screen.
            FillStakeouts();

            // Sets the state to the first screen.
            SetState(ScreenState.Stakeouts);

        }

        /// <summary>
        /// Fills the stakeouts.
        /// </summary>
        private void FillStakeouts()
        {
            ListViewItem lvItem = null;

            // A new folder drops the earlier choice, so no stale checks are restored from another
            // directory.
            selectedStakeouts = null;
            listViewStakeouts.Items.Clear();

            if (stakeoutsFound == null || stakeoutsFound.Count == 0)
                return;

            foreach (ConvertionResult<CoordinateInfo> stakeout in stakeoutsFound)
            {
                // Each found name is passed through GetNextDocName before it is listed, so a
                // stakeout is shown and later saved under that adjusted name. The same adjusted
                // name is what FilterSelectedStakeouts matches on through the item Name.
                stakeout.FileName = GetNextDocName(stakeout.FileName);
                // Find looks up items by Name, which is set just below. A second stakeout that
                // ends up with the same name is skipped, and only the first one is listed.
                var items = listViewStakeouts.Items.Find(stakeout.FileName, false);
                if (items.Length == 0)
                {
                    lvItem = listViewStakeouts.Items.Add(stakeout.FileName);
                    lvItem.Name = stakeout.FileName;
                    lvItem.Tag = stakeout;
                }
            }
        }

        /// <summary>
        /// Fills the sections.
        /// </summary>
        private bool FillSections()
        {
            // Sections are appended to the current list. SetState clears the list only when going
            // back to Stakeouts, so each Next must be preceded by that reset or the rows would be
            // doubled.
            foreach (var vStakeouts in selectedStakeouts)
            {

                var vDoc = vStakeouts.GraphDoc as CPGraphic.Document.CPGraphDocEarthworks;

                if (!IsValidGraphDoc(vDoc))
                {
                    continue;
                }

                // This reads only the first stakeout and its first vertical alignment. Documents
                // without them were skipped just above by IsValidGraphDoc, which also guards these
                // same indexes when processing.
                var vStakeout = vDoc.HAlignment.Stakeouts[0];
                var vAlign = vStakeout.VerticalAlignCollection[0];

                if (vAlign.Sections != null)
                {
                    var sectionItem = new SectionItem(vAlign.Sections, vStakeout);

                    var listViewItem = new ListViewItem(new [] { sectionItem.Sections.Name, sectionItem.Stakeout.Name });
                    listViewItem.Tag = sectionItem;
                    listViewSections.Items.Add(listViewItem);
                }
            }

            // This always returns true, and the caller ignores the result.
            return true;

        }

        /// <summary>
        /// Unchecks the other sections of the stakeout of the checked section.
        /// </summary>
        private void FilterCheckedSections(ListViewItem sourceItem)
        {
            // This reacts only to a check. Unchecking another item inside the loop raises
            // ItemChecked again, but returns here at once.
            if (!sourceItem.Checked)
                return;
            
            var clickedSectionItem = sourceItem.Tag as SectionItem;
            SectionItem checkedItem = null;

            foreach (ListViewItem item in listViewSections.CheckedItems)
            {
                var sectionItem = item.Tag as SectionItem;
                checkedItem = sectionItem;
                if (sectionItem != null && !item.Equals(sourceItem))
                {
                    // At most one section per stakeout stays checked, with names compared without
                    // regard to case. Checking a new one unchecks the others that share the
                    // stakeout name.
                    if (string.Compare(checkedItem.Stakeout.Name, clickedSectionItem.Stakeout.Name, true)  == 0 )
                        item.Checked = false;
                } 
            }
        }

        /// <summary>
        /// Sets the new handled state.
        /// </summary>
        /// <param name="newState">The new state.</param>
        private void SetState(ScreenState newState)
        {
            switch (newState)
            {
                case ScreenState.Stakeouts:
                    // Going back throws away the section rows and their checks, so the sections
                    // are built again from the stakeouts that are checked next.
                    ClearSelectedSections();
                    SetStakeoutsState();
                    break;
                case ScreenState.Sections:
                    // selectedStakeouts must be rebuilt from the checked items before FillSections
                    // reads it.
                    FilterSelectedStakeouts();

                    // Fills the sections.
                    FillSections();

                    SetSectionsState();
                    break;
            }
        }
        /// <summary>
        /// Sets the form for the stakeouts state.
        /// </summary>
        private void SetStakeoutsState()
        {
            listViewSections.Visible = false;
            listViewStakeouts.Visible = true;

            buttonFinish.Enabled = false;
            buttonNext.Enabled = listViewStakeouts.CheckedItems != null && listViewStakeouts.CheckedItems.Count > 0;
            buttonPrevious.Enabled = false;

            // This restores the checks from the last Next, so Previous keeps the user's choice. It
            // does nothing before the first Next, while selectedStakeouts is still null.
            CheckPreviousSelectedStakeouts();

            currentState = ScreenState.Stakeouts;
        }

        /// <summary>
        /// Sets the form for the sections state.
        /// </summary>
        private void SetSectionsState()
        {
            listViewStakeouts.Visible = false;
            listViewSections.Visible = true;

            buttonFinish.Enabled = listViewSections.CheckedItems != null && listViewSections.CheckedItems.Count > 0;
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = true;

            currentState = ScreenState.Sections;
        }

        /// <summary>
        /// Clears the selected sections.
        /// </summary>
        private void ClearSelectedSections()
        {
            listViewSections.Items.Clear();
        }

        /// <summary>
        /// Filters the selected stakeouts.
        /// </summary>
        private void FilterSelectedStakeouts()
        {
            selectedStakeouts = new List<ConvertionResult<CoordinateInfo>>();

            foreach (ListViewItem checkedItem in listViewStakeouts.CheckedItems)
            {
                var stakeoutsItem = checkedItem;
                // FindAll matches FileName exactly and by case, so every found stakeout sharing
                // the checked name is taken, duplicates included. CheckPreviousSelectedStakeouts
                // matches without regard to case instead.
                var selectedDocs = stakeoutsFound.FindAll(stakeout => stakeout.FileName == stakeoutsItem.Name);

                if (selectedDocs != null)
                {
                    selectedStakeouts.AddRange(selectedDocs);
                }
            }
        }

        /// <summary>
        /// Checks previous stakeouts.
        /// </summary>
        private void CheckPreviousSelectedStakeouts()
        {

            if (selectedStakeouts == null)
                return;

            int checkedIndex;
            bool isChecked;

            foreach (ListViewItem item in listViewStakeouts.Items)
            {
                var listViewItem = item;
                // Matching is on the item text without regard to case, where
                // FilterSelectedStakeouts uses the exact Name.
                checkedIndex = selectedStakeouts.FindIndex(s => string.Compare(s.FileName, listViewItem.Text, true) == 0);
                isChecked = checkedIndex > -1;
                item.Checked = isChecked;
            }
        }

        /// <summary>
        /// Check if the Graph doc is valid.
        /// </summary>
        /// <param name="doc">Graph doc.</param>
        /// <returns>True if valid, False otherwise.</returns>
        bool IsValidGraphDoc(CPGraphic.Document.CPGraphDocEarthworks doc)
        {
            // This is true only when the first stakeout exists and has at least one vertical
            // alignment, which are the indexes read below.
            return doc != null && doc.HAlignment != null && doc.HAlignment.Stakeouts != null &&
                       doc.HAlignment.Stakeouts.Count > 0 && doc.HAlignment.Stakeouts[0].VerticalAlignCollection != null &&
                       doc.HAlignment.Stakeouts[0].VerticalAlignCollection.Count > 0;
        }

        /// <summary>
        /// Adds the documents of the checked sections to the created objects.
        /// </summary>
        private void ProcessSelectedFiles()
        {
            var sectionsFound = false;

            // If Finish is clicked without a selection, only the warning is shown and the dialog
            // stays open.
            if (selectedStakeouts == null || selectedStakeouts.Count == 0)
            {
                MessageBox.Show(Tg98ConvertStrings.NoHAlign, Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            foreach (var stakeoutsItem in selectedStakeouts)
            {
                var graphDoc = stakeoutsItem.GraphDoc as CPGraphic.Document.CPGraphDocEarthworks;

                // Checks if the graph doc is valid.
                if (!IsValidGraphDoc(graphDoc))
                    continue;

                // The flag is reset for each document, so a match found for an earlier stakeout
                // does not carry over.
                sectionsFound = false;

                // The document is marked changed and attached to the current project before the
                // section check. A document that ends up not added has still been changed this
                // way.
                graphDoc.Changed = true;
                graphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;

                // Gets the current sections.
                var vAlign = graphDoc.HAlignment.Stakeouts[0].VerticalAlignCollection[0];
                var graphSection = vAlign.Sections;

                // Find proper stakeout to save...
                foreach (ListViewItem item in listViewSections.CheckedItems)
                {
                    var sectionItem = item.Tag as SectionItem;

                    // Checks if the stakeout is selected in the handled stakeout document.
                    if (sectionItem != null && graphSection != null &&
                        ReferenceEquals(sectionItem.Stakeout, graphDoc.HAlignment.Stakeouts[0]))
                    {
                        // Check the name of the section because it could be empty...
                        if (string.Compare(sectionItem.Sections.Name, graphSection.Name, true) == 0)
                        {
                            // The document takes the listed file name only when it is added to
                            // CreatedObjects.
                            graphDoc.Name = stakeoutsItem.FileName;
                            sectionsFound = true;
                            break;
                        }

                        sectionsFound = false;

                    }
                }

                if (sectionsFound)
                {
                    CreatedObjects.Add(graphDoc);
                }
            }

            // Informs the user about the conversion.
            MessageBox.Show(Tg98ConvertStrings.Success, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Private internal classes and enums

        /// <summary>
        /// This pairs a sections set with the stakeout it came from. The list view row keeps it in
        /// Tag for matching on Finish.
        /// </summary>
        private class SectionItem
        {
            public SectionItem(TortaTix.Roads.Sections.CPSections sections, TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout)
            {
                Stakeout = stakeout;
                Sections = sections;
            }

            public TortaTix.Roads.HorizontalAlignment.CPStakeout Stakeout { get; set; }

            public TortaTix.Roads.Sections.CPSections Sections { get; set; }

            /// <summary>
            /// Formats this item into a string.
            /// </summary>
            /// <returns>The name of the sections.</returns>
            public override string ToString()
            {
                return Sections.Name;
            }
        }

        /// <summary>
        /// Screen states.
        /// </summary>
        protected enum ScreenState
        {
            Stakeouts,
            Sections
        }

        #endregion
    }
}
