/*
 * Lets the user edit a vertical alignment's template sequence in a grid: an ordered list of steps,
 * each tying a stake to a road template. On load, the alignment's steps are wrapped in a
 * BindingList, the template library is read from disk, and the grid's stake and template columns
 * are filled from the stakeout and that library. Every edit, menu action and button sets bChanged.
 * Apply and Cancel both run ReadGrid to check and complete the steps, then set bClosing before
 * Close so FormClosing does not run the cancel path a second time. Apply also keeps the
 * alignment's section profile infos in step with the sequence.
 */
using System; 
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

//topograph
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Resources.Strings;
using Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening;

using TortaTix.Roads;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document.Settings;
using SysaNix;
using System.IO;
using Bentley.topoGRAPH.Support;
using CPGraphic.Document;
using Bentley.ECObjects.Schema;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    /// <summary>
    /// Template Sequence dialog
    /// </summary>
    public partial class DlgTemplateSequence : DlgParent
    {
        #region Dialog variables
          
        /// <summary>
        /// Chooses the Apply button caption: when false, Load sets it to the plain Apply text.
        /// </summary>
        private bool bCalculate;
        /// <summary>
        /// Set by the Apply and Cancel handlers just before Close; while false, FormClosing sends
        /// the close through the cancel logic.
        /// </summary>
        private bool bClosing;
        /// <summary>
        /// Tracks grid edits not yet committed; Cancel uses it to mark the sequence outdated and
        /// the document changed.
        /// </summary>
        private bool bChanged;

        /// <summary>
        /// Selected collection of Stakes.
        /// </summary>
        private CPStakeTypeCollection stakeTypeCollection = null;       

        #endregion Dialog variables

        #region Dialog properties

        /// <summary>
        /// Alignment being drawned.
        /// </summary>
        private CPVAlignment VAlignment
        {
            get;
            set;
        }

        /// <summary>
        /// Stakeou from the alignment
        /// </summary>
        private CPStakeout Stakeout
        {
            get
            {
                if (VAlignment == null)
                    return null;

                return VAlignment.Stakeout;
            }
        }

        /// <summary>
        /// Current road graph document
        /// </summary>
        private CPGraphDocRoad GraphDocRoad
        {
            get
            {
                // The casts throw InvalidCastException if the stakeout's parent is not a
                // CPHAlignment or its parent is not a CPGraphDocRoad.
                return (CPGraphDocRoad)(((CPHAlignment)Stakeout.Parent).Parent);
            }
        }



        /// <summary>
        /// Sections of the alignment
        /// </summary>
        private CPSections Sections
        {
            get
            {
                if (VAlignment == null)
                    return null;

                return VAlignment.Sections;
            }
        }

        /// <summary>
        /// Settings of the current Graph Doc
        /// </summary>
        private CPSettings Settings
        {
            get{
                if (VAlignment == null)
                    return null;

                // Uses an as-cast, so this yields null rather than throwing when the alignment's
                // parent is not a CPGraphDocRoad.
                return (Stakeout.HAlignment.Parent as CPGraphDocRoad).Settings;
            }
        }

        /// <summary>
        /// Current road settings
        /// </summary>
        private CPRoadSettings RoadSettings
        {
            get
            {
                return Settings.RoadSettings;
            }
        }

        /// <summary>
        /// Current template library
        /// </summary>
        private CPTemplateLib TemplateLib { get; set; }

        /// <summary>
        /// Templates read from the library file; ReadTemplateLib also sets TemplateLib, which
        /// SetColumns uses to resolve steps by template name.
        /// </summary>
        private List<CPTemplate> Templates { get; set; }

        /// <summary>
        /// Alignment Template Sequence collection
        /// </summary>
        private BindingList<CPTemplateStep> Steps
        {
            get;
            set;
        }

        /// <summary>
        /// Starts false on load; becomes true when Apply commits the steps or the superelevation or
        /// widening dialog reports an edit.
        /// </summary>
        public bool DocChanged
        {
            get;
            set;
        }


        #endregion Dialog properties

        #region Constructors

        /// <summary>
        /// Template sequence dialog constructor
        /// </summary>
        /// <param name="vAlignment">Current vertical alignment</param>
        /// <param name="bCalc">Show calculate button (true) or apply button (false)</param>
        /// <param name="stakeTypeCollection">Stake types</param>
        public DlgTemplateSequence(CPVAlignment vAlignment, bool bCalc, CPStakeTypeCollection stakeTypeCollection)
        {
            // Required to design variables
            InitializeComponent();

            VAlignment = vAlignment;
            bCalculate = bCalc;
            this.stakeTypeCollection = stakeTypeCollection;
        }

        #endregion

        #region Form events

        /// <summary>
        /// DlgTemplateSequence_Load
        /// </summary>
        private void DlgTemplateSequence_Load(object sender, EventArgs e)
        {
            // Reset on each load so only edits made during this showing are reported.
            DocChanged = false;

            // Initialize steps
            if (VAlignment.TemplateSequence != null && VAlignment.TemplateSequence.Steps != null)
            {
                // The BindingList(IList) constructor wraps the given list without copying it, so
                // grid edits change the alignment's own step list directly.
                Steps = new BindingList<CPTemplateStep>(VAlignment.TemplateSequence.Steps);
            }
            else
            {
                Steps = new BindingList<CPTemplateStep>();
            }            

            // A null result means the library file is missing or could not be read.
            Templates = ReadTemplateLib();

            if (Templates == null)
            {
                // With no templates the grid is never bound, so Apply is hidden and only Cancel
                // can close the dialog.
                this.buttonApply.Visible = false;
                CPUserMessage.ShowError(DlgTemplateSequenceStrings.TemplateNotFound);
            }
            else
            {
                RefreshGrid();

                //Without calculation, show Apply button
                if (!bCalculate)
                    buttonApply.Text = DlgTemplateSequenceStrings.Apply;
            }

            // The title shows Outdated whenever there is no sequence or Cancel has cleared its
            // Updated flag.
            if (VAlignment.TemplateSequence == null || !VAlignment.TemplateSequence.Updated)
                Text = Text + " - " + DlgTemplateSequenceStrings.Outdated;
            else
                Text = Text + " - " + DlgTemplateSequenceStrings.Updated;
        }

        /// <summary>
        /// DlgTemplateSequence_FormClosing
        /// </summary>
        private void DlgTemplateSequence_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bClosing)
            {
                // Running the cancel logic on the closing event keeps the title-bar close button
                // consistent with the Cancel button.
                e.Cancel = false;
                buttonCancel_Click(sender, e);
                // If the user answered No to CloseAnyway, bClosing is still false, so the close is
                // cancelled and the dialog stays open.
                e.Cancel = !bClosing;
            }
        }

        #endregion Form events

        #region Grid

        /// <summary>
        /// Refresh grid content
        /// </summary>
        private void RefreshGrid()
        {
            // Update datasource         
            Steps.RaiseListChangedEvents = true; // Needed after editing data on grid
            // Binding to the list, then RetrieveStructure, builds columns from CPTemplateStep
            // properties; SetColumns then reconfigures three of them by key.
            gridTemplate.SetDataBinding(Steps, null);
            gridTemplate.RetrieveStructure();
            gridTemplate.SelectedItems.Clear();

            // Set columns
            SetColumns();
        }

        /// <summary>
        /// Set grid columns
        /// </summary>
        private void SetColumns()
        {
            // Stake
            CPStakeCollection stakes = this.Stakeout.GetStakes(this.stakeTypeCollection);

            // Entries alternate: each CPStake object is followed by its station text, formatted
            // with the road staking notation and the stakeout interval.
            List<object> stakeNameItems = new List<object>();

            foreach (CPStake stake in stakes)
            { 
                stakeNameItems.Add(stake);
                stakeNameItems.Add(CPStakeFormatter.ToString(stake.Progressive.Value, this.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval));
            }

            // Template
            List<object> TemplateItems = new List<object>();
            // Built the same way as the stake list: each template object is followed by its name.
            foreach (var item in Templates)
            {
                TemplateItems.Add(item);
                TemplateItems.Add(item.Name);
            }

            if (Steps != null)
            {
                // Re-resolves each step's template by name in the loaded library and its stake by
                // progressive, so steps that came from the alignment point at the objects offered
                // in the drop-downs.
                foreach (var step in Steps)
                {
                    step.Template = TemplateLib.Find(step.TemplateName);

                    step.Stake = stakes.Get(step.Progressive.Value);
                }
            }
           
            // StakeName, Progressive and TemplateName take positions 0, 1 and 2; Progressive is
            // shown with the document's linear precision.
            gridTemplate.SetDropDownListColumn("StakeName", DlgTemplateSequenceStrings.String1, 0, 100, stakeNameItems.ToArray(), true, false);
            gridTemplate.SetDimensionColumn("Progressive", DlgTemplateSequenceStrings.Progressive, 1, 100, Settings.LinearPrecision, true, false, Janus.Windows.GridEX.EditType.Default);
            gridTemplate.SetDropDownListColumn("TemplateName", DlgTemplateSequenceStrings.String2, 2, 100, TemplateItems.ToArray(), true, false);

        }

        /// <summary>
        /// Update grid data when a value was selected in a drop down
        /// </summary>
        private void Grid_DropDownHide(object sender, Janus.Windows.GridEX.DropDownHideEventArgs e)
        {
            bool valueEdited = e.ValueSelected;

            // Commits the picked value to the bound step at once, instead of waiting for the user
            // to leave the cell.
            if (valueEdited)
                gridTemplate.UpdateData();
        }

        /// <summary>
        /// Set value for grid columns
        /// </summary>
        private void Grid_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // Looks up the value-list entry for the cell's current value; its Value holds the
            // CPStake or CPTemplate object that was chosen.
            var item = e.Column.ValueList[gridTemplate.GetValue(e.Column)];
            if (item != null)
            {
                CPTemplateStep step = gridTemplate.CurrentRow.DataRow as CPTemplateStep;
                if (e.Column.Key == "StakeName")
                {
                    // Setting the stake determines the step's progressive, which is then written
                    // to the Progressive cell so the row shows the new station.
                    step.Stake = item.Value as CPStake;

                    // Change the progressive
                    gridTemplate.SetValue(gridTemplate.RootTable.Columns["Progressive"], step.Progressive);
                }
                else if (e.Column.Key == "TemplateName")
                {
                    step.Template = item.Value as CPTemplate;
                }
               

                // Only a selection that resolves to a value-list entry counts as a change.
                bChanged = true;
            }
        }

        #endregion Grid

        #region Buttons events

        /// <summary>
        /// Process Apply button click event - Write template steps in VAlignment
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Validation failures have already been reported by ReadGrid; the dialog stays open
            // for correction.
            if (ReadGrid() == false)
                return;

            DialogResult = DialogResult.OK;

            // Edits are handed to DocChanged here, and bChanged is cleared so they are not counted
            // again.
            DocChanged = bChanged;
            bChanged = false;

            if (VAlignment.TemplateSequence != null && Sections != null)
            {
                // An existing template-sequence profile info means project sections were built
                // from the old sequence; they are removed before the new one is stored.
                if (Sections.InfoCollection.CheckIfExists(ProfileType.TemplateSequence))
                {
                    //Get the section info object
                    CPSectionProfileInfo info = Sections.InfoCollection.GetProfileInfo(ProfileType.TemplateSequence);

                    //Remove project sections relative to templates
                    Sections.RemoveProjectSections(info);
                    // An empty sequence turns the result to Cancel, which skips storing the steps
                    // further down.
                    if (Steps.Count == 0)
                    {
                        CPUserMessage.Show(DlgTemplateSequenceStrings.ErrorNoDataFound);
                        DialogResult = DialogResult.Cancel;
                    }

                }
                else
                {
                    if (Steps.Count == 0)
                    {
                        CPUserMessage.Show(DlgTemplateSequenceStrings.ErrorNoDataFound);
                        DialogResult = DialogResult.Cancel;                        
                    }
                    
                    // First apply for this alignment: a profile info is registered so
                    // template-sequence sections can be tracked.
                    var info = new CPSectionProfileInfo(ProfileType.TemplateSequence, EditSectionsControlStrings.String21, "");

                    //Add the new section bject inthe list
                    Sections.InfoCollection.AddInfo(info);
                }

                // Template sections need a natural-terrain profile; without one the template info
                // is removed again and the result becomes Cancel.
                if (!Sections.InfoCollection.CheckIfExists(ProfileType.NaturalTerrain))
                {
                    CPUserMessage.ShowError(EditSectionsControlStrings.String20);

                    Sections.RemoveInfo(ProfileType.TemplateSequence);
                    DialogResult = DialogResult.Cancel;
                }
            }

            // Reached with OK only when validation passed and none of the section checks above
            // turned the result to Cancel.
            if (DialogResult == DialogResult.OK)
            {             
                // Set new sequence
                VAlignment.TemplateSequence.Steps = new BindingList<CPTemplateStep>(Steps);

                DocChanged = true;                
            }

            bClosing = true;
            Close();
        }

        /// <summary>
        /// Process Cancel button click event
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // A failed check on Cancel offers to close anyway; answering No returns without
            // setting bClosing, so the dialog stays open.
            if (ReadGrid() == false)
            {
                if (CPUserMessage.ShowQuestion(DlgTemplateSequenceStrings.CloseAnyway) == DialogResult.No)
                    return;

                // Closing with an invalid grid still counts as a change, so the sequence is marked
                // outdated below.
                bChanged = true;
            }

            DialogResult = DialogResult.Cancel;

            // Clearing Updated makes the next Load show the Outdated suffix in the title.
            if(bChanged)
                VAlignment.TemplateSequence.Updated = false;

            if (DocChanged || bChanged)
               GraphDocRoad.Changed = true;

            bClosing = true;
            Close();
        }

        /// <summary>
        /// Read and check grid content
        /// </summary>
        private bool ReadGrid()
        {
            // Starts at negative infinity so any finite first progressive passes the ordering
            // check.
            double lastProgressive = double.NegativeInfinity;
            CPTemplate lastTemplate = null;
            // Checks each row in order and fills in missing templates, so it changes the steps as
            // well as validating them.
            for (int i = 0; i < Steps.Count; i++)
            {
                CPTemplateStep step = Steps[i];
                // Every step needs a stake; the error names the row counting from 1.
                if (step.Stake == null)
                {
                    CPUserMessage.ShowError(DlgTemplateSequenceStrings.OutOfSequence + " " + (i + 1));
                    return false;
                }
                // Only the first step must carry a template, since each later empty template
                // inherits the one before it.
                if (i == 0 && step.Template == null)
                {
                    CPUserMessage.ShowError(DlgTemplateSequenceStrings.ErrorFirstMustBeInformed);
                    return false;
                }
                if (step.Progressive != Double.PositiveInfinity)
                {
                    // Progressives must strictly increase: steps at 0, 20, 20 fail on the third
                    // step with the message ending in 3.
                    if ((step.Progressive <= lastProgressive) && (step.Progressive != null))
                    {
                        CPUserMessage.ShowError(DlgTemplateSequenceStrings.OutOfSequence + " " + (i + 1));
                        return false;
                    }

                    lastProgressive = (double)step.Progressive;
                }
                else
                {
                    // A progressive of positive infinity is reported as out of sequence.
                    CPUserMessage.ShowError(DlgTemplateSequenceStrings.OutOfSequence + " " + (i + 1));
                    return false;
                }

                if (step.Template != null)
                {
                    lastTemplate = step.Template;
                }
                else
                {
                    // Carry forward: steps with templates T1, none, T2 end up as T1, T1, T2.
                    step.Template = lastTemplate;
                }
            }

            return true;
        }

        /// <summary>
        /// Superelevation button event
        /// </summary>
        private void buttonSuperelevation_Click(object sender, EventArgs e)
        {
            // Superelevation is edited against the first step's template, so that step must exist
            // and have a resolved template.
            if (Steps.Count == 0 || Steps[0] == null)
            {
                CPUserMessage.ShowError(DlgTemplateSequenceStrings.NoTemplateFound);
                return;
            }
            CPTemplate templateFirstStep = Steps[0].Template;                
            if (templateFirstStep == null)
            {
                CPUserMessage.ShowError(DlgTemplateSequenceStrings.TheTemplate + " " + Steps[0].TemplateName + " " + DlgTemplateSequenceStrings.NotFound);
                return;
            }

            // GetPlatforms has already shown an error when it returns null; the first two
            // platforms go to the superelevation table.
            CPPlatform[] platforms = GetPlatforms(templateFirstStep);
            if (platforms != null)
            {
                DlgTableSuperelevation dlgSE = new DlgTableSuperelevation(Stakeout.HAlignment, VAlignment, platforms[0], platforms[1]);
                dlgSE.ShowDialog();

                // The dialog is modal, so its edit flags are final once ShowDialog returns.
                if (dlgSE.bParametersEdited || dlgSE.bGridEdited)
                {
                    DocChanged = true;
                }

                dlgSE.Dispose();
            }
        }

        /// <summary>
        /// Widening button event
        /// </summary>
        private void buttonWidening_Click(object sender, EventArgs e)
        {
            // Same preconditions as the superelevation button: the first step must exist and have
            // a template.
            if (Steps.Count == 0 || Steps[0] == null)
            {
                CPUserMessage.ShowError(DlgTemplateSequenceStrings.NoTemplateFound);
                    return;
            }

            CPTemplate templateFirstStep = Steps[0].Template;
            if (templateFirstStep == null)
            {
                CPUserMessage.ShowError(DlgTemplateSequenceStrings.TheTemplate + " " + Steps[0].TemplateName + " " + DlgTemplateSequenceStrings.NotFound);
                return;
            }
            CPPlatform[] platforms = GetPlatforms(templateFirstStep);
            if (platforms != null)
            {
                // Widening is edited against the first two platforms of the first step's template.
                DlgTableWidening dlgWidening = new DlgTableWidening(Stakeout.HAlignment, VAlignment, platforms[0], platforms[1]);
                dlgWidening.ShowDialog();

                if (dlgWidening.bParametersEdited || dlgWidening.bGridEdited)
                {
                    DocChanged = true;
                }

                dlgWidening.Dispose();
            }
        }

         /// <summary>
        /// Get first step platforms
        /// </summary>
        private CPPlatform[] GetPlatforms(CPTemplate template)
        {

            // Passed by reference to CPTemplate.GetPlatforms; the status it returns is not used
            // here.
            CPStatus status = CPStatus.OutOfRoad;

            CPPlatform[] platforms = template.GetPlatforms(template, ref status);

            if (platforms == null)
            {
                 // Callers rely on this message, so they return quietly on null.
                 CPUserMessage.ShowError(DlgTemplateSequenceStrings.NoPlatform + " " + template.Name);
                 return null;
            }

            return platforms;
        }

        /// <summary>
        /// Clears the template of every step; Apply then fails on the first step until that step
        /// gets a template again.
        /// </summary>
        private void btClearTemplates_Click(object sender, EventArgs e)
        {
            foreach (var step in Steps)
            {
                step.Template = null;
            }

            // Refetch reloads rows from the bound list so the emptied template cells show up.
            gridTemplate.Refetch();
            
            bChanged = true;
        }

        #endregion Buttons events

        #region ContextMenuStrip events

        /// <summary>
        /// Insert line menu event - Insert new line
        /// </summary>
        private void insertLineItem_Click(object sender, EventArgs e)
        {
            InsertLine();            
        }

        /// <summary>
        /// Delete line menu event - Remove selected item
        /// </summary>
        private void deleteLineItem_Click(object sender, EventArgs e)
        {
            DeleteLine();            
        }

        /// <summary>
        /// Delete All line menu event - Clear grid
        /// </summary>
        private void deleteAllItem_Click(object sender, EventArgs e)
        {
            DeleteAllLines();            
        }

        /// <summary>
        /// Set the context menu enabled if row selected
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Reads as A || (B && C): everything is disabled when there is no current row, or when
            // the current row is the new-record row with no data or no stake yet.
            if (gridTemplate.CurrentRow == null || (gridTemplate.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord) && (gridTemplate.CurrentRow.DataRow == null || ((CPTemplateStep)gridTemplate.CurrentRow.DataRow).Stake == null))
            {
                insertLineItem.Enabled = false;
                deleteLineItem.Enabled = false;
                deleteAllItem.Enabled = false;
            }
            else
            {
                // Insert and delete act on a single row, so they need exactly one selected item;
                // delete-all needs none.
                if (gridTemplate.SelectedItems.Count == 1)
                {
                    insertLineItem.Enabled = true;
                    deleteLineItem.Enabled = true;
                }
                else
                {
                    insertLineItem.Enabled = false;
                    deleteLineItem.Enabled = false;
                }

                deleteAllItem.Enabled = true;
            }
        }

        /// <summary>
        /// Insert new line
        /// </summary>
        private void InsertLine()
        {
            // An empty new-record row gives no position to insert before, so nothing is done.
            if (gridTemplate.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord)
            {
                if (gridTemplate.CurrentRow.DataRow == null || ((CPTemplateStep)gridTemplate.CurrentRow.DataRow).Stake == null)
                {
                    return;
                }
            }

            // Update all data
            if (gridTemplate.UpdateData() == false)
                return;

            int position = gridTemplate.CurrentRow.Position;

            // Insert into collection
            BindingList<CPTemplateStep> steps = (BindingList<CPTemplateStep>)gridTemplate.DataSource;
            // The new step starts with the road's staking notation and stakeout interval and no
            // stake or template, so ReadGrid rejects it until a stake is picked.
            CPTemplateStep step = new CPTemplateStep(this.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval);
            // Inserts at the current row index, placing the blank step above the current row.
            steps.Insert(gridTemplate.Row, step);

            // Refresh grid
            gridTemplate.Refetch();
            // Puts the cursor back at the saved position after Refetch.
            gridTemplate.Row = position;

            bChanged = true;
        }

        /// <summary>
        /// Delete selected line
        /// </summary>
        private void DeleteLine()
        {
            BindingList<CPTemplateStep> steps = (BindingList<CPTemplateStep>)gridTemplate.DataSource;

            // Only data records can be removed; the new-record row and other row types are
            // ignored.
            if (gridTemplate.CurrentRow.RowType != Janus.Windows.GridEX.RowType.Record)
                return;

            // Removes by grid row index, which matches the list index because the grid is bound
            // straight to the list and automatic sorting is off.
            steps.RemoveAt(gridTemplate.Row);

            // Refresh grid
            gridTemplate.Refetch();

            bChanged = true;
        }

        /// <summary>
        /// Delete all items
        /// </summary>
        private void DeleteAllLines()
        {
            // Clears only after the user confirms with Yes.
            if (CPUserMessage.ShowQuestion(DlgTemplateSequenceStrings.String3) == DialogResult.Yes)
            {
                Steps.Clear();
                
                gridTemplate.Refetch();
            }

            // Marks the grid changed whatever the answer to the question.
            bChanged = true;
        }

        #endregion

        #region Mouse events

        /// <summary>
        /// Grid MouseClick event - Open context menu when right click
        /// </summary>
        private void grid_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The point is relative to the grid, so the menu opens where the user clicked.
                contextMenu.Show(gridTemplate, e.Location);
            }
        }

        #endregion Events

        #region Private methods

       
        /// <summary>
        /// Sets TemplateLib as a side effect and returns its Templates list, or null when the file
        /// is missing or reading fails.
        /// </summary>
        private List<CPTemplate> ReadTemplateLib()
        {
            // Read choosen library
            System.IO.StreamReader sr = null;
            try
            {
                // The path comes from the current project document's settings, not from the
                // alignment's own document.
                string templateLibName = AppCfg.Instance.CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName;
                if (System.IO.File.Exists(templateLibName))
                {
                    sr = new System.IO.StreamReader(templateLibName);

                    // Serialize in template objects
                    System.IO.BinaryReader br = new System.IO.BinaryReader(sr.BaseStream);

                    // The library is created with the name from this alignment's road settings,
                    // then filled from the binary stream.
                    TemplateLib = new CPTemplateLib(RoadSettings.SectionSettings.TemplateLibraryName, GlobalStrings.DefaultTemplateDescription);
                    TemplateLib.SerializeIn(br);
                    sr.Close();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Closes the reader if it was opened, so the file is released even when reading
                // fails.
                if (sr != null)
                    sr.Close();

                CPUserMessage.Show(ex.Message, MessageType.Warning);
                return null;
            }

            return TemplateLib.Templates;
        }
        #endregion Private methods
    }
}
