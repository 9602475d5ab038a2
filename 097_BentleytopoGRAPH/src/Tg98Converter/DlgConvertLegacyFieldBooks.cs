/*
 * A wizard dialog that turns the legacy field books found in the configured folder into new field
 * book documents over three pages: field books, traverses and radial shots. Loading the form or
 * choosing a folder runs the converter, lists one checkable row per result and returns to the
 * field book page. The selectedFieldbooks field is the shared state: checking a field book sets it
 * to null, and the next page change rebuilds it from the checked rows and refills the traverse and
 * radial shot lists. Finish checks datums and equipment, then attaches the checked traverses and
 * radial shots to their field books as created objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;
using TortaTix.Surveying;
using Bentley.topoGRAPH.Dialogs;
using TortaTix.Surveying.GeoDatum;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Convert a legacy fieldbook folder that was validated in the DlgSelectSurveyFieldBook form, into new TG08 field books.
    /// </summary>
    public class DlgConvertLegacyFieldBooks : Dialogs.DlgBasic.DlgNewFolderDocuments
    {
        // List of fieldbooks selected in ListView control    
        List<ConvertionResult<FieldBookInfo>> selectedFieldbooks;
        /// <summary>
        /// Page now shown. It starts at FieldBook, the enum's first value, so the first SetState
        /// call from ConvertFolder treats the form as leaving the field book page.
        /// </summary>
        ScreenState currentState;

        #region Constructor

        /// <summary>
        /// Builds only the controls; the base class is set up through its parameterless
        /// constructor.
        /// </summary>
        protected DlgConvertLegacyFieldBooks()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="existingNames"></param>
        public DlgConvertLegacyFieldBooks(List<String> existingNames) :
            base(String.Empty, String.Empty, existingNames, String.Empty, true)
        {
            InitializeComponent();
        }

        #endregion

        #region Events
        /// <summary>
        /// Clears all three lists, disables every wizard button and shows only the field book list
        /// before the first conversion. The field book list stays disabled until SetFieldBookState
        /// enables it.
        /// </summary>
        private void DlgConvertLegacyFieldBooks_Load(object sender, EventArgs e)
        {
            lblFile.Text = AppCfg.Instance.Tg98Path;
            listViewFieldBook.Items.Clear();
            listViewTraverses.Items.Clear();
            listViewRadialShots.Items.Clear();

            this.buttonFinish.Enabled = false;
            this.buttonNext.Enabled = false;
            this.buttonPrevious.Enabled = false;

            this.listViewFieldBook.Enabled = false;
            listViewFieldBook.Visible = true;
            listViewTraverses.Visible = false;
            listViewRadialShots.Visible = false;
            // Null marks the selection as stale, so the SetState call inside ConvertFolder
            // rebuilds it, from zero checked rows at this point.
            selectedFieldbooks = null;

            ConvertFolder();
        }

        private void btnFileSelection_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fileDiag = new FolderBrowserDialog();
            fileDiag.SelectedPath = AppCfg.Instance.Tg98Path;

            // Cancelling the folder browser leaves the path and the lists unchanged.
            if (fileDiag.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // The chosen folder is stored in the shared configuration before converting, because
            // ConvertFolder reads the path from there.
            AppCfg.Instance.Tg98Path = fileDiag.SelectedPath;
            lblFile.Text = AppCfg.Instance.Tg98Path;

            ConvertFolder();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.Traverses)
            {
                SetState(ScreenState.FieldBook);
            }
            else if (currentState == ScreenState.RadialShots)
            {
                SetState(ScreenState.Traverses);
            }
        }

        /// <summary>
        /// Next from the field book page always goes to traverses. From traverses it goes to radial
        /// shots, a button that SetTraversesState enables only when radial shot rows exist.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (currentState == ScreenState.FieldBook)
            {
                SetState(ScreenState.Traverses);

            }
            else if (currentState == ScreenState.Traverses)
            {
                SetState(ScreenState.RadialShots);
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            try
            {
                // On the first page the selection is rebuilt from the checked rows here. The
                // traverse and radial shot lists are not refilled, so the later steps read
                // whatever rows those lists already held.
                if (currentState == ScreenState.FieldBook)
                {
                    selectedFieldbooks = new List<ConvertionResult<FieldBookInfo>>();
                    foreach (ListViewItem item in listViewFieldBook.CheckedItems)
                    {
                        selectedFieldbooks.Add((ConvertionResult<FieldBookInfo>)item.Tag);
                    }
                }

                // Datum and equipment checks run before ProcessSelectFiles attaches the objects to
                // their field books; ProcessDatum returns true on every path that does not throw.
                if (!ProcessDatum()) return;
                ProcessEquipment();
                ProcessSelectFiles();
            }
            catch (Exception ex)
            {
                // Any failure shows a generic error box and is then thrown again to the caller.
                MessageBox.Show(Tg98ConvertStrings.Error, Tg98ConvertStrings.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                throw ex;
            }
        }

        private void listViewFieldBook_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Finish and Next need at least one checked field book, and any check change marks the
            // selection as stale.
            this.buttonFinish.Enabled = listViewFieldBook.CheckedItems.Count > 0;
            this.buttonNext.Enabled = listViewFieldBook.CheckedItems.Count > 0;

            selectedFieldbooks = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Function that converts the system fieldbooks
        /// </summary>
        private void ConvertFolder()
        {
            // Converts the configured folder, lists the results (an empty list when the converter
            // returns null) and shows the field book page.
            ConvertFieldBook convert = new ConvertFieldBook();
            List<ConvertionResult<FieldBookInfo>> fieldbooks = convert.ConvertFolder(AppCfg.Instance.Tg98Path);
            FillFieldbookList(fieldbooks);
            SetState(ScreenState.FieldBook);
        }

        private void SetState(ScreenState newState)
        {
            // Runs when leaving or re-entering the field book page with a stale selection.
            // currentState still holds the old page here because the Set*State methods update it
            // afterwards. Example: check two books and press Next, and both results become
            // selectedFieldbooks and fill the lists. Pressing Previous then Next without changing
            // any check keeps the lists and their checked rows.
            if (currentState == ScreenState.FieldBook && selectedFieldbooks == null)
                FilterSelectedFieldBooks();

            switch (newState)
            {
                case ScreenState.FieldBook:
                    SetFieldBookState();
                    break;

                case ScreenState.Traverses:
                    SetTraversesState();
                    break;

                case ScreenState.RadialShots:
                    SetRadialShotsState();
                    break;
            }
        }

        private void SetFieldBookState()
        {
            listViewFieldBook.Enabled = true;
            listViewFieldBook.Visible = true;
            listViewTraverses.Visible = false;
            listViewRadialShots.Visible = false;

            // Finish and Next both depend on at least one checked field book; Previous is off on
            // the first page.
            buttonFinish.Enabled = listViewFieldBook.CheckedItems.Count > 0;
            buttonNext.Enabled = listViewFieldBook.CheckedItems.Count > 0;
            buttonPrevious.Enabled = false;

            currentState = ScreenState.FieldBook;
        }

        private void SetTraversesState()
        {
            listViewFieldBook.Visible = false;
            listViewTraverses.Visible = true;
            listViewRadialShots.Visible = false;

            buttonFinish.Enabled = true;
            // Next is enabled only when the selected field books have radial shots, so with none
            // the traverse page is the last one.
            buttonNext.Enabled = listViewRadialShots.Items.Count > 0;
            buttonPrevious.Enabled = true;

            currentState = ScreenState.Traverses;
        }

        private void SetRadialShotsState()
        {
            listViewFieldBook.Visible = false;
            listViewTraverses.Visible = false;
            listViewRadialShots.Visible = true;

            // Last page, where only Previous and Finish are available.
            buttonFinish.Enabled = true;
            buttonNext.Enabled = false;
            buttonPrevious.Enabled = true;

            currentState = ScreenState.RadialShots;
        }

        private void FilterSelectedFieldBooks()
        {
            // Rebuilds the selection from the checked rows' tags, then refills both detail lists
            // from it. Their earlier check marks are lost because the rows are recreated.
            selectedFieldbooks = new List<ConvertionResult<FieldBookInfo>>();
            foreach (ListViewItem item in listViewFieldBook.CheckedItems)
            {
                selectedFieldbooks.Add((ConvertionResult<FieldBookInfo>)item.Tag);
            }

            FillTraveseList();
            FillRadialShotsList();
        }


        /// <summary>
        /// Method that fills the fieldbook stations list
        /// </summary>
        /// <param name="fieldbooksFound"></param>
        private void FillFieldbookList(List<ConvertionResult<FieldBookInfo>> fieldbooksFound)
        {
            listViewFieldBook.Items.Clear();
            if (fieldbooksFound == null) return;
            foreach (ConvertionResult<FieldBookInfo> found in fieldbooksFound)
            {
                // Each converted document is renamed through GetNextDocName before it is shown.
                // The row's Tag keeps the whole conversion result so that later steps can read it
                // back.
                found.GraphDoc.Name = GetNextDocName(found.GraphDoc.Name);
                ListViewItem item = listViewFieldBook.Items.Add(found.GraphDoc.Name);
                item.Tag = found;
            }
        }

        private void FillTraveseList()
        {
            listViewTraverses.Items.Clear();
            if (selectedFieldbooks == null) return;
            ListViewItem item;
            foreach (ConvertionResult<FieldBookInfo> found in selectedFieldbooks)
            {
                foreach (CPSurveyTraverse traverse in found.AditionalInfo.Traverses)
                {
                    // Each row shows the traverse name and its field book's name. Column 0's tag
                    // holds the traverse and column 1's tag holds the owning conversion result,
                    // which ProcessDatum and ProcessSelectFiles read back.
                    item = new ListViewItem(new string[] {
                        traverse.Name,
                        found.GraphDoc.Name});
                    item.Tag = traverse;
                    listViewTraverses.Items.Add(item);

                    item.SubItems[0].Tag = traverse;
                    item.SubItems[1].Tag = found;
                }
            }
        }

        private void FillRadialShotsList()
        {
            listViewRadialShots.Items.Clear();
            if (selectedFieldbooks == null) return;

            ListViewItem item;
            foreach (ConvertionResult<FieldBookInfo> found in selectedFieldbooks)
            {
                foreach (CPSurveyRadialShots radial in found.AditionalInfo.RadialShots)
                {
                    // Same row layout as the traverse list: column 0's tag holds the radial shots
                    // and column 1's tag holds the owning conversion result.
                    item = new ListViewItem(new string[] {
                        radial.Name,
                        found.GraphDoc.Name});
                    item.Tag = radial;
                    listViewRadialShots.Items.Add(item);

                    item.SubItems[0].Tag = radial;
                    item.SubItems[1].Tag = found;
                }
            }
            listViewRadialShots.View = View.Details;

        }

        private void ProcessSelectFiles()
        {
            // With no selection a warning is shown and DialogResult is not set to OK.
            if (selectedFieldbooks == null || selectedFieldbooks.Count == 0)
            {
                MessageBox.Show(Tg98ConvertStrings.NoFieldbok, Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (ConvertionResult<FieldBookInfo> fb in selectedFieldbooks)
            {
                CPGraphDocSurveyFieldBook fieldbook = fb.GraphDoc as CPGraphDocSurveyFieldBook;
                CPGraphDocSurveyFieldBook compare = null;

                // Every selected field book is marked changed and created, even when none of its
                // traverse or radial shot rows is checked.
                fieldbook.Changed = true;

                // Only checked rows whose owning document has the same Guid are added. Example:
                // with books A and B selected and traverse rows A1, A2 and B1 checked, the pass
                // for A adds A1 and A2 and the pass for B adds B1; unchecked traverses are not
                // added.
                foreach (ListViewItem item in listViewTraverses.CheckedItems)
                {
                    CPSurveyTraverse traverse = item.SubItems[0].Tag as CPSurveyTraverse;

                    ConvertionResult<FieldBookInfo> convertionResult = (ConvertionResult<FieldBookInfo>)item.SubItems[1].Tag;
                    compare = convertionResult.GraphDoc as CPGraphDocSurveyFieldBook;
                    if (fieldbook.Guid == compare.Guid)
                    {
                        compare.Traverses.Add(traverse);
                    }
                }

                foreach (ListViewItem item in listViewRadialShots.CheckedItems)
                {
                    CPSurveyRadialShots radial = item.SubItems[0].Tag as CPSurveyRadialShots;
                    ConvertionResult<FieldBookInfo> convertionResult = item.SubItems[1].Tag as ConvertionResult<FieldBookInfo>;
                    compare = convertionResult.GraphDoc as CPGraphDocSurveyFieldBook;
                    if (fieldbook.Guid == compare.Guid)
                    {
                        compare.RadialShots.Add(radial);
                    }
                }

                // Each book is bound to the current project document and added to the base
                // dialog's CreatedObjects.
                fb.GraphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;
                CreatedObjects.Add(fb.GraphDoc);
            }

            MessageBox.Show(Tg98ConvertStrings.Success, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }

        private bool ProcessDatum()
        {
            // Loads the datum collection from the configured file. Only checked UTM traverses and
            // radial shots that have a datum get it replaced by VerifyDatum's result, and the
            // collection is written back to the same file afterwards.
            CPDatumCollection datumCollection = CPDatumCollection.Load(AppCfg.Instance.DatumFilePath);

            foreach (ListViewItem item in listViewTraverses.CheckedItems)
            {
                CPSurveyTraverse traverse = (CPSurveyTraverse)item.SubItems[0].Tag;
                if (traverse.IsUTM && traverse.Georreference.Datum != null)
                {
                    traverse.Georreference.Datum = ConversionUtil.VerifyDatum(datumCollection, traverse.Georreference.Datum);
                }
            }

            foreach (ListViewItem item in listViewRadialShots.CheckedItems)
            {
                CPSurveyRadialShots radial = (CPSurveyRadialShots)item.SubItems[0].Tag;
                if (radial.IsUTM && radial.Georreference.Datum != null)
                {
                    radial.Georreference.Datum = ConversionUtil.VerifyDatum(datumCollection, radial.Georreference.Datum);
                }
            }

            datumCollection.Save(AppCfg.Instance.DatumFilePath);

            // Always true, so no check here stops the finish step.
            return true;
        }

        private void ProcessEquipment()
        {
            // Replaces the equipment of every survey session of each selected field book with
            // VerifyLegacyEquipment's result. It reads selectedFieldbooks directly, which the path
            // through Finish has set by this point.
            foreach (ConvertionResult<FieldBookInfo> fb in selectedFieldbooks)
            {
                CPGraphDocSurveyFieldBook fieldbook = (CPGraphDocSurveyFieldBook)fb.GraphDoc;

                foreach (CPSurveySession session in fieldbook.SurveySessions)
                {
                    session.Equipment = ConversionUtil.VerifyLegacyEquipment(session.Equipment);
                }
            }
        }
        #endregion

        #region Componentes windows form

        /// <summary>
        /// Identifies the state whthin the wizard of importing fieldbooks
        /// </summary>
        enum ScreenState
        {
            /// <summary>
            /// Wizard pages in order; FieldBook is also the default value of currentState.
            /// </summary>
            FieldBook,
            Traverses,
            RadialShots
        }
        IContainer components = null;
        Label lblCaption;
        Janus.Windows.EditControls.UIButton buttonCancel;
        Janus.Windows.EditControls.UIButton btnFileSelection;
        Label lblFile;
        ListView listViewFieldBook;
        ListView listViewTraverses;
        Janus.Windows.EditControls.UIButton buttonFinish;
        Janus.Windows.EditControls.UIButton buttonNext;
        Janus.Windows.EditControls.UIButton buttonPrevious;
        ColumnHeader chTraverses;
        ColumnHeader chTraverseFieldBook;
        ListView listViewRadialShots;
        ColumnHeader columnHeader1;
        ColumnHeader columnHeader2;
        ColumnHeader columnMain;

        /// <summary>
        /// Disposes the designer-created components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from resources, turns on check boxes in all three lists, hooks the
        /// button, check and Load handlers, and makes buttonCancel the form's cancel button. Which
        /// list is visible is set later by the Set*State methods.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConvertLegacyFieldBooks));
            this.buttonFinish = new Janus.Windows.EditControls.UIButton();
            this.buttonNext = new Janus.Windows.EditControls.UIButton();
            this.buttonPrevious = new Janus.Windows.EditControls.UIButton();
            this.listViewFieldBook = new System.Windows.Forms.ListView();
            this.columnMain = new System.Windows.Forms.ColumnHeader();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnFileSelection = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.lblCaption = new System.Windows.Forms.Label();
            this.listViewRadialShots = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.listViewTraverses = new System.Windows.Forms.ListView();
            this.chTraverses = new System.Windows.Forms.ColumnHeader();
            this.chTraverseFieldBook = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonFinish.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // listViewFieldBook
            // 
            resources.ApplyResources(this.listViewFieldBook, "listViewFieldBook");
            this.listViewFieldBook.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewFieldBook.CheckBoxes = true;
            this.listViewFieldBook.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnMain});
            this.listViewFieldBook.Name = "listViewFieldBook";
            this.listViewFieldBook.UseCompatibleStateImageBehavior = false;
            this.listViewFieldBook.View = System.Windows.Forms.View.Details;
            this.listViewFieldBook.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewFieldBook_ItemChecked);
            // 
            // columnMain
            // 
            resources.ApplyResources(this.columnMain, "columnMain");
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Name = "lblFile";
            // 
            // btnFileSelection
            // 
            resources.ApplyResources(this.btnFileSelection, "btnFileSelection");
            this.btnFileSelection.Name = "btnFileSelection";
            this.btnFileSelection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.btnFileSelection.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnFileSelection.Click += new System.EventHandler(this.btnFileSelection_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // listViewRadialShots
            // 
            resources.ApplyResources(this.listViewRadialShots, "listViewRadialShots");
            this.listViewRadialShots.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewRadialShots.CheckBoxes = true;
            this.listViewRadialShots.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewRadialShots.Name = "listViewRadialShots";
            this.listViewRadialShots.UseCompatibleStateImageBehavior = false;
            this.listViewRadialShots.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // listViewTraverses
            // 
            resources.ApplyResources(this.listViewTraverses, "listViewTraverses");
            this.listViewTraverses.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewTraverses.CheckBoxes = true;
            this.listViewTraverses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTraverses,
            this.chTraverseFieldBook});
            this.listViewTraverses.Name = "listViewTraverses";
            this.listViewTraverses.UseCompatibleStateImageBehavior = false;
            this.listViewTraverses.View = System.Windows.Forms.View.Details;
            // 
            // chTraverses
            // 
            resources.ApplyResources(this.chTraverses, "chTraverses");
            // 
            // chTraverseFieldBook
            // 
            resources.ApplyResources(this.chTraverseFieldBook, "chTraverseFieldBook");
            // 
            // DlgConvertLegacyFieldBooks
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.listViewFieldBook);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.btnFileSelection);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.listViewRadialShots);
            this.Controls.Add(this.listViewTraverses);
            this.Name = "DlgConvertLegacyFieldBooks";
            this.Load += new System.EventHandler(this.DlgConvertLegacyFieldBooks_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
