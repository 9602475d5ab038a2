/*
 * Builds, shows and edits the widening table of a horizontal alignment for the carriageway side
 * being viewed, then writes it back to the alignment and its stakeout. On load the dialog warns
 * when superelevation data is incomplete and fills the widening side combos. It then binds each
 * grid to a BindingList of TagWidening rows and copies the stored CPSuper widenings into them. The
 * Create button computes a fresh table by walking consecutive PHI pairs into initial, intermediate
 * and final sections, then refills the grid; cell edits and combo changes update the working data
 * and raise the bGridEdited and bParametersEdited flags. Apply copies the grid rows back into the
 * CPSuper collection, inserts widening stakes and recalculates the widening distribution, with the
 * inherited SuperElevWidening object carrying all parameters between these steps.
 */
namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    #region "using"

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Bentley.Interop.MicroStationDGN;

    using Janus.Windows.EditControls;
    using Janus.Windows.GridEX;
    using Janus.Windows.UI.Tab;

    using SysaNix;
    using CPControls;
    using TortaTix;
    using TortaTix.Roads.HorizontalAlignment;
    using TortaTix.Roads.Super;
    using CPGraphic.Document;
    using Bentley.MicroStation;
    using TortaTix.Roads.Sections.Template;
    using TortaTix.Roads.VerticalAlignment;

    #endregion "using"

    /// <summary>
    /// Form to show widening tables
    /// </summary>
    public class DlgTableWidening : EditSuper
    {
        /// <summary>
        /// Designer container that owns the two context menus; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.Tab.UITab tabControl;
        private Janus.Windows.UI.Tab.UITabPage pageLeftWidening;
        private Janus.Windows.UI.Tab.UITabPage pageRightWidening;
        /// <summary>
        /// Grid for the left carriageway, also used alone for a single carriageway. The designer
        /// sets it Unbound, and SetLeftWideningDataBinding switches it to a bound
        /// BindingList&lt;TagWidening&gt;.
        /// </summary>
        private CPControls.CPGridEX gridLeft;
        /// <summary>
        /// Grid for the right carriageway; it is only bound and filled when DualCarriageway is
        /// true.
        /// </summary>
        private CPControls.CPGridEX gridRight;
        private Janus.Windows.EditControls.UIButton buttonCreate;
        private Janus.Windows.EditControls.UIButton buttonParameters;
        /// <summary>
        /// Warning labels that take the place of the tab control and design speed combo while no
        /// left superelevations exist; see ShowHideControls.
        /// </summary>
        private System.Windows.Forms.Label labelWarning1;
        private System.Windows.Forms.Label labelWarning2;
        /// <summary>
        /// Each carriageway has a with-transition and a without-transition combo. Their items come
        /// from PopulateWideningOptionComboboxes, and their SelectedIndexChanged handlers cast the
        /// index straight to WideningSide.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox comboWithTransitionLeft;
        private System.Windows.Forms.Label labelWithLeft;
        private System.Windows.Forms.Label labelWithoutLeft;
        private Janus.Windows.EditControls.UIComboBox comboWithoutTransitionLeft;
        private Janus.Windows.EditControls.UIComboBox comboWithTransitionRight;
        private System.Windows.Forms.Label labelWithRight;
        private System.Windows.Forms.Label labelWithoutRight;
        private Janus.Windows.EditControls.UIComboBox comboWithoutTransitionRight;
        /// <summary>
        /// Each grid has its own context menu holding a single Export CSV item.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuGridWideningLeft;
        private System.Windows.Forms.ContextMenuStrip contextMenuGridWideningRight;
        private System.Windows.Forms.ToolStripMenuItem menuItemGridWidLeftExportCSV;
        private System.Windows.Forms.ToolStripMenuItem menuItemGridWidRightExportCSV;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="hAlignment">Horizontal alignment selected.</param>
        /// <param name="vAlignment">Vertical alignment selected.</param>
        /// <param name="leftPlatform">Left platform</param>
        /// <param name="rightPlatform">Right platform</param>
        public DlgTableWidening(CPHAlignment hAlignment, CPVAlignment vAlignment, CPPlatform leftPlatform, CPPlatform rightPlatform)
            : base(hAlignment, leftPlatform, rightPlatform)
        {
            // Required to designer support.
            this.InitializeComponent();
            this.Name = "DlgTableWidening";

            // Initializes the variables
            VAlignment = vAlignment;

            // Creates the widening collection if any widening was not created
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                // Makes sure the alignment holds a widening collection for the viewed side before
                // the dialog loads, because SaveGridData clears that collection and needs it to
                // exist; the opposite side is left as it was.
                if (HAlignment.SuperElevWidening.LeftCWData.Widenings == null)
                {
                    HAlignment.SuperElevWidening.LeftCWData.Widenings = new CPSuperCollection();
                }
            }
            else
            {
                if (HAlignment.SuperElevWidening.RightCWData.Widenings == null)
                {
                    HAlignment.SuperElevWidening.RightCWData.Widenings = new CPSuperCollection();
                }
            }
        }

        /// <summary>
        /// Event handler called on form load.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event args</param>
        private void EditWideningControl_Load(object sender, EventArgs e)
        {
            // Skips all data loading when the form is hosted in the designer.
            if (this.DesignMode)
            {
                return;
            }

            // Gets the info about the horizontal alignment phis
            this.SuperElevWidening.GetPhiInfo();

            // Displays a warning if a superelevation info value wasn't informed
            var strMessage = string.Format(EditSuperelevationControlStrings.SuperelevationNotInformed, '\n');
            // The warning check reads the alignment held by the parent road document, reached by
            // casting HAlignment.Parent.
            CPGraphic.Document.CPGraphDocRoad doc = this.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad;
            if (doc.HAlignment.SuperElevWidening == null || doc.HAlignment.SuperElevWidening.PHIInfos.Count == 0)
            {
                CPUserMessage.ShowWarning(strMessage);
            }
            else
            {
                // Shows the warning at most once. Point PHIs are ignored; any other PHI that lacks
                // a superelevation, or needs a tangent runout but has none, shows the message and
                // stops the scan. Example: PHIs [Point, curve with no SuperElevation] skip the
                // point and warn on the curve.
                foreach (CPInfoPHISuper phiInfo in doc.HAlignment.SuperElevWidening.PHIInfos)
                {
                    if (phiInfo.PhiType != PihType.Point)
                    {
                        if ((!phiInfo.SuperElevation.HasValue ||
                            (phiInfo.TangentRunOutNeeded && !phiInfo.TangentRunOut.HasValue)))
                        {
                            CPUserMessage.ShowWarning(strMessage);
                            break;
                        }
                    }
                }
            }

            // Sets form controls and data
            this.PopulateDesignSpeedCombobox();
            // The combo items must exist before the SelectedIndex assignments below. Those
            // assignments cast the stored WithTransition and WithoutTransition enum values to int
            // and use them as indexes into the Internal, External, OneHalf item order.
            this.PopulateWideningOptionComboboxes();

            // Sets default values for combos
            this.comboWithTransitionLeft.SelectedIndex = (Int32)this.SuperElevWidening.LeftCWData.WithTransition;
            this.comboWithoutTransitionLeft.SelectedIndex = (Int32)this.SuperElevWidening.LeftCWData.WithoutTransition;

            // On a dual carriageway only the tab for the viewed side stays visible and the right
            // combos are also preset. On a single carriageway only the left tab shows, which
            // CreateWideningGrids captions as the single carriageway.
            if (this.DualCarriageway)
            {
                // Hide and show properly the tabs
                if (this.VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                {
                    this.pageRightWidening.TabVisible = false;
                }
                else
                {
                    this.pageLeftWidening.TabVisible = false;
                }

                this.comboWithTransitionRight.SelectedIndex = (Int32)this.SuperElevWidening.RightCWData.WithTransition;
                this.comboWithoutTransitionRight.SelectedIndex = (Int32)this.SuperElevWidening.RightCWData.WithoutTransition;
            }
            else
            {
                // Hides the right tab
                this.pageRightWidening.TabVisible = false;
            }

            // Runs after the tab setup, since it may hide the whole tab control and the design
            // speed combo.
            this.ShowHideControls();

            // DesignSpeed is nullable here; the combo is only set when a speed was stored earlier.
            if (this.SuperElevWidening.DesignSpeed != null)
                this.SetDesignSpeed((double)this.SuperElevWidening.DesignSpeed);

            // The grids must be bound before FillGrids, because filling casts each grid's
            // DataSource to BindingList<TagWidening>.
            this.CreateGrids();
            // The SelectedIndex assignments above can fire the combo handlers that set
            // bParametersEdited, so both flags are reset only after all setup is done.
            this.FillGrids();

            // Flags that informs if the grid was edited and that informs if the other parameters were changed
            this.bParametersEdited = this.bGridEdited = false;
        }

        private void EditWideningControl_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #region Methods for Creating the Grids

        /// <summary>
        /// Creates grids
        /// </summary>
        public void CreateGrids()
        {
            this.CreateWideningGrids();
        }

        /// <summary>
        /// Fils grids information
        /// </summary>
        public void FillGrids()
        {
            // The left grid is filled in every case, including a single carriageway; the right
            // grid only when the road is dual.
            this.FillLeftWideningGrid();
            if (this.DualCarriageway)
            {
                this.FillRightWideningGrid();
            }
        }

        /// <summary>
        /// Creates widening grids
        /// </summary>
        public void CreateWideningGrids()
        {
            // Sets the tab captions by carriageway type. Each grid is then bound before
            // RetrieveStructure, so its columns are generated from the TagWidening items. After
            // that the Stake, Progressive, Left and Right columns are configured by key;
            // Progressive uses the document's linear precision and the widening columns use three
            // decimals.
            if (!this.DualCarriageway)
            {
                this.pageLeftWidening.Text = EditWideningControlStrings.SingleCarriageway;
            }
            else
            {
                this.pageLeftWidening.Text = EditWideningControlStrings.LeftCarriageway;
                this.pageRightWidening.Text = EditWideningControlStrings.RightCarriageway;
            }

            //------------- Left Widening Grid -----------------

            this.SetLeftWideningDataBinding();

            // Retrieves structure
            this.gridLeft.RetrieveStructure();

            // Stake column
            gridLeft.SetTextColumn("Stake", EditWideningControlStrings.Stake, 0, 120, true, false, EditType.TextBox);

            // Progressive column
            gridLeft.SetDimensionColumn("Progressive", EditWideningControlStrings.Progressive, 1, 120, DocRoad.Settings.LinearPrecision, true, false, EditType.TextBox);
            
            // Left column
            gridLeft.SetDimensionColumn("Left", EditWideningControlStrings.String2, 2, 90, 3, true, false, EditType.TextBox);

            // Right column
            gridLeft.SetDimensionColumn("Right", EditWideningControlStrings.String3, 3, 90, 3, true, false, EditType.TextBox);

            //------------- Right Widening Grid ------------------

            if (DualCarriageway)
            {
                // Same binding-then-structure sequence as the left grid. The keys Stake and
                // Progressive must match the names used in the CellValueChanged handlers and the
                // RootTable.Columns lookup.
                this.SetRightWideningDataBinding();

                // Retrieves structure
                this.gridRight.RetrieveStructure();

                // Stake column
                gridRight.SetTextColumn("Stake", EditWideningControlStrings.Stake, 0, 240, true, false, EditType.TextBox);

                // Progressive column
                gridRight.SetDimensionColumn("Progressive", EditWideningControlStrings.Progressive, 1, 120, DocRoad.Settings.LinearPrecision, true, false, EditType.TextBox);

                // Left column
                gridRight.SetDimensionColumn("Left", EditWideningControlStrings.String2, 2, 90, 3, true, false, EditType.TextBox);

                // Right column
                gridRight.SetDimensionColumn("Right", EditWideningControlStrings.String3, 3, 90, 3, true, false, EditType.TextBox);
            }
        }

        /// <summary>
        /// Writes data of a grid in a collection of widenings
        /// </summary>
        /// <param name="grid">Grid</param>
        /// <param name="widenings">Collection of widenings</param>
        public void SaveGridData(CPGridEX grid, CPSuperCollection widenings)
        {
            // The target collection is emptied and rebuilt from the grid rows in their displayed
            // order, so rows deleted in the grid also disappear from the data. The collection must
            // not be null.
            widenings.Clear();

            foreach (GridEXRow row in grid.GetRows())
            {
                // Rows with no bound TagWidening item are skipped.
                if (row != null && row.DataRow != null)
                {
                    TagWidening tag = (TagWidening)row.DataRow;
                    CPSuper widening = new CPSuper();

                    // Empty cells are stored as PositiveInfinity, the value this code uses for
                    // "not set". Example: a row with Progressive 120.5, Left empty and Right 0.4
                    // becomes a CPSuper with Progressive 120.5, Left +∞ and Right 0.4.
                    widening.Left = (tag.Left != null) ? (double)tag.Left : Double.PositiveInfinity;
                    widening.Right = (tag.Right != null) ? (double)tag.Right : Double.PositiveInfinity;
                    widening.Progressive = (tag.Progressive != null) ? (double)tag.Progressive : Double.PositiveInfinity;
                    widenings.Add(widening);
                }
            }
        }

        /// <summary>
        /// Populates the left widening grid
        /// </summary>
        public void FillLeftWideningGrid()
        {
            // Appends to whatever rows the bound list already holds. CreateWideningTable clears
            // the list before calling this so that rows are not doubled.
            if (SuperElevWidening.LeftCWData.Widenings == null)
                return;

            foreach (CPSuper widening in this.SuperElevWidening.LeftCWData.Widenings)
            {
                // Each tag is added to the bound list first, and its progressive and widening
                // values are set afterwards.
                TagWidening newTag = AddLeftTag(this.gridLeft);
                newTag.Progressive = widening.Progressive;
                newTag.Left = widening.Left;
                newTag.Right = widening.Right;
            }
        }

        /// <summary>
        /// Sets correct kind of DataBinding for Left Grid
        /// </summary>
        protected void SetLeftWideningDataBinding()
        {
            // Replaces the designer's Unbound mode with a fresh, empty bound list, so any rows
            // from a previous binding are dropped.
            this.gridLeft.BoundMode = Janus.Windows.GridEX.BoundMode.Bound;

            BindingList<TagWidening> tagSource = new BindingList<TagWidening>();
            // Keeps list change notifications on, so the grid sees rows added through AddLeftTag.
            tagSource.RaiseListChangedEvents = true;
            this.gridLeft.SetDataBinding(tagSource, null);
        }

        /// <summary>
        /// Add a TagWidening to the current grid's source
        /// </summary>
        /// <returns>TagWidening</returns>
        private TagWidening AddLeftTag(CPGridEX grid)
        {
            // Requires the grid to have been bound by one of the Set...DataBinding methods,
            // otherwise the cast to BindingList<TagWidening> does not hold.
            BindingList<TagWidening> tagSource = (BindingList<TagWidening>)grid.DataSource;
            // New tags carry the current staking notation and stakeout interval, the same settings
            // used by the GetNewRow handlers and the Stake parsing.
            TagWidening newTag = new TagWidening(this.DocRoad.Settings.RoadSettings.StakingNotation, this.VAlignment.Stakeout.StakeoutInterval);
            tagSource.Add(newTag);
            return newTag;
        }

        /// <summary>
        /// Populates the right widening grid
        /// </summary>
        public void FillRightWideningGrid()
        {
            if (SuperElevWidening.RightCWData.Widenings == null)
                return;

            foreach (CPSuper widening in this.SuperElevWidening.RightCWData.Widenings)
            {
                // Right grid rows are also created through AddLeftTag, which works on whichever
                // grid it is passed.
                TagWidening newTag = AddLeftTag(this.gridRight);
                newTag.Progressive = widening.Progressive;
                newTag.Left = widening.Left;
                newTag.Right = widening.Right;
            }
        }

        /// <summary>
        /// Sets correct kind of DataBinding for Right Grid
        /// </summary>
        protected void SetRightWideningDataBinding()
        {
            this.gridRight.BoundMode = Janus.Windows.GridEX.BoundMode.Bound;

            BindingList<TagWidening> tagSource = new BindingList<TagWidening>();
            tagSource.RaiseListChangedEvents = true;
            this.gridRight.SetDataBinding(tagSource, null);
        }

        /// <summary>
        /// Add a TagWidening to the current grid's source
        /// </summary>
        /// <returns>TagWidening</returns>
        private TagWidening AddRightTag(CPGridEX grid)
        {
            BindingList<TagWidening> tagSource = (BindingList<TagWidening>)grid.DataSource;
            TagWidening newTag = new TagWidening(this.DocRoad.Settings.RoadSettings.StakingNotation, this.VAlignment.Stakeout.StakeoutInterval);
            tagSource.Add(newTag);
            return newTag;
        }        
        #endregion Methods for Creating the Grids

        #region Setting form controls

        /// <summary>
        /// Form cancel operation: asks to save the edited grid data
        /// </summary>
        /// <param name="sender">Object that send the event</param>
        /// <param name="e">Event Args</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Asks only when the grid changed since the last save. Answering Yes runs the full
            // SaveWideningData, which includes inserting the widening stakes.
            if (this.bGridEdited)
            {
                if (CPUserMessage.ShowQuestion(EditWideningControlStrings.WideningGridDataNotSaved) == DialogResult.Yes)
                {
                    this.SaveWideningData();
                    this.bGridEdited = true;
                }
            }
        }

        /// <summary>
        /// Form applying operation: applyes the review data to the horizontal alignment element
        /// </summary>
        /// <param name="sender">Object that send the event</param>
        /// <param name="e">Event Args</param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The wait cursor stays on while the data is saved and the distribution is
            // recalculated.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Only the carriageway side being viewed is saved and recalculated.
            if (this.VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                if (this.HAlignment.SuperElevWidening.LeftCWData.Widenings == null && !this.bGridEdited && this.HAlignment.SuperElevWidening.LeftCWData.Widenings.Count == 0)
                {
                    return;
                }
                else
                {
                    // Runs in this order: save the grid into the collection and insert widening
                    // stakes, clear the stakeout's widening data, then recompute the widening
                    // distribution for the vertical alignment.
                    this.SaveWideningData();
                    VAlignment.Stakeout.ClearWideningData(this.VAlignment);
                    this.bGridEdited = true;

                    // Calculates progressives
                    this.SuperElevWidening.CalculateWideningDistribution(this.VAlignment);
                }
            }
            else
            {
                if (this.HAlignment.SuperElevWidening.RightCWData.Widenings == null && !this.bGridEdited && this.HAlignment.SuperElevWidening.RightCWData.Widenings.Count == 0)
                {
                    return;
                }
                else
                {
                    this.SaveWideningData();
                    VAlignment.Stakeout.ClearWideningData(this.VAlignment);
                    this.bGridEdited = true;

                    // Calculates progressives
                    this.SuperElevWidening.CalculateWideningDistribution(this.VAlignment);
                }
            }

            // Restores the normal cursor once the work is done.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Event handler called when the clicks in the form to create the values for the widening tables
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event args</param>
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // Stops before any calculation when CheckSuperelevationInfo(true) reports missing
            // superelevation data.
            if (!this.CheckSuperelevationInfo(true))
                return;

            // Create Widening Table
            this.CreateWideningTable();
            // Marks the grid as edited so that a later Apply or Cancel writes the generated table
            // into the data.
            this.bGridEdited = true;

            // Show or hide the controls properly            
            this.ShowHideControls();
        }

        /// <summary>
        /// Event handler called when the clicks in the form to change the parameters used to 
        /// calculate the values for the widening tables
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event args</param>
        private void buttonParameters_Click(object sender, EventArgs e)
        {
            // Opens form
            EditWideningControl widening = new EditWideningControl(this.HAlignment, this.LeftPlatform, this.RightPlatform);
            // Opens the widening parameter dialog modally on the same alignment and platforms.
            widening.ShowDialog();
        }

        /// <summary>
        /// Saves the widening collections/data to the horizontal alignment and the grids rows
        /// </summary>
        private void SaveWideningData()
        {
            // Uses the same exit test as buttonApply_Click for the viewed side, so both paths
            // decide alike whether there is anything to save.
            if (this.VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                if (this.HAlignment.SuperElevWidening.LeftCWData.Widenings == null && !this.bGridEdited && this.HAlignment.SuperElevWidening.LeftCWData.Widenings.Count == 0)
                {
                    return;
                }
            }
            else if (this.HAlignment.SuperElevWidening.RightCWData.Widenings == null && !this.bGridEdited && this.HAlignment.SuperElevWidening.RightCWData.Widenings.Count == 0)
            {
                return;
            }

            // The dialog's working SuperElevWidening, including combo and design speed changes,
            // becomes the alignment's object before the grid rows are copied into it.
            this.HAlignment.SuperElevWidening = this.SuperElevWidening;

            // Writes the grid data in the widening collection
            if (this.bGridEdited)
            {
                // Only the viewed side's grid is written, and only when bGridEdited is set.
                // Otherwise the collection keeps what CreateWideningTable or an earlier save put
                // there.
                if (this.VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
                {
                    this.SaveGridData(this.gridLeft, this.SuperElevWidening.LeftCWData.Widenings);
                }
                else
                {
                    this.SaveGridData(this.gridRight, this.SuperElevWidening.RightCWData.Widenings);
                }
            }

            // Both flags are cleared here, before the stakes are inserted from the saved data.
            this.bParametersEdited = this.bGridEdited = false;

            // Inserts the widening stakes
            this.VAlignment.Stakeout.InsertCalculatedWideningStakes(this.VAlignment);
        }

        /// <summary>
        /// Creates a new row for the left grid
        /// </summary>
        /// <param name="sender">Object from the event</param>
        /// <param name="e">Event Args</param>
        private void gridLeft_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            // Rows typed into the grid's new-row line get the same staking notation and interval
            // as rows added in code.
            e.NewRow = new TagWidening(this.DocRoad.Settings.RoadSettings.StakingNotation, this.VAlignment.Stakeout.StakeoutInterval);
        }

        /// <summary>
        /// Creates a new row for the right grid
        /// </summary>
        /// <param name="sender">Object from the event</param>
        /// <param name="e">Event Args</param>
        private void gridRight_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            e.NewRow = new TagWidening(this.DocRoad.Settings.RoadSettings.StakingNotation, this.VAlignment.Stakeout.StakeoutInterval);
        }

        /// <summary>
        /// Verifies if grid data were changed
        /// </summary>
        /// <param name="sender">Object from the event</param>
        /// <param name="e">Event Args</param>
        private void gridLeft_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // Any finished cell edit marks the grid as changed, so Cancel asks about saving.
            bGridEdited = true;
        }

        /// <summary>
        /// Verifies if grid data were changed
        /// </summary>
        /// <param name="sender">Object from the event</param>
        /// <param name="e">Event Args</param>
        private void gridRight_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            this.bGridEdited = true;
        }

        /// <summary>
        /// Verifies if grid data were changed
        /// </summary>
        /// <param name="sender">Object from the event</param>
        /// <param name="e">Event Args</param>
        private void gridLeft_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // Typing a stake fills the Progressive cell of the same row from it. A stake that
            // parses to a number writes that number into Progressive; a result of PositiveInfinity
            // leaves Progressive as it was.
            if (e.Column.Key == "Stake")
            {
                string stake = (string)this.gridLeft.GetValue(e.Column);
                double progressive = CPStakeFormatter.Parse(stake, this.DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);

                if (progressive != Double.PositiveInfinity)
                {
                    this.gridLeft.SetValue(this.gridLeft.RootTable.Columns["Progressive"], progressive);
                }
            }
            
            // The changed flag is set for every column, not only Stake.
            this.bGridEdited = true;
        }

        /// <summary>
        /// Verifies if grid data were changed
        /// </summary>
        /// <param name="sender">Object from the event</param>
        /// <param name="e">Event Args</param>
        private void gridRight_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // Same stake-to-progressive update as the left grid, applied to the right grid's
            // current row.
            if (e.Column.Key == "Stake")
            {
                string stake = (string)this.gridRight.GetValue(e.Column);
                double progressive = CPStakeFormatter.Parse(stake, this.DocRoad.Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);

                if (progressive != Double.PositiveInfinity)
                {
                    this.gridRight.SetValue(this.gridRight.RootTable.Columns["Progressive"], progressive);
                }
            }

            this.bGridEdited = true;
        }

        /// <summary>
        /// Shows or hides the controls depending on the superelevation data
        /// </summary>
        private void ShowHideControls()
        {
            // Visibility depends only on the left carriageway's Superelevations, whichever side is
            // viewed. With them, the tabs and the design speed combo show; without them, the two
            // warning labels take their place.
            if (this.SuperElevWidening.LeftCWData.Superelevations != null)
            {
                this.labelWarning1.Visible = false;
                this.labelWarning2.Visible = false;
                this.comboDesignSpeed.Visible = true;
                this.tabControl.Visible = true;
                return;
            }

            this.labelWarning1.Visible = true;
            this.labelWarning2.Visible = true;
            this.comboDesignSpeed.Visible = false;
            this.tabControl.Visible = false;
        }

        /// <summary>
        /// Populates the widening side comboboxes
        /// </summary>
        public void PopulateWideningOptionComboboxes()
        {
            // The item order Internal, External, OneHalf is the same in all four combos. The
            // SelectedIndexChanged handlers cast the index directly to WideningSide, so this order
            // must match the enum's numeric values.
            this.comboWithTransitionLeft.Items.Add(new UIComboBoxItem(EditWideningControlStrings.InternalSide, WideningSide.Internal));
            this.comboWithTransitionLeft.Items.Add(new UIComboBoxItem(EditWideningControlStrings.ExternalSide, WideningSide.External));
            this.comboWithTransitionLeft.Items.Add(new UIComboBoxItem(EditWideningControlStrings.OneHalf, WideningSide.OneHalf));
            this.comboWithoutTransitionLeft.Items.Add(new UIComboBoxItem(EditWideningControlStrings.InternalSide, WideningSide.Internal));
            this.comboWithoutTransitionLeft.Items.Add(new UIComboBoxItem(EditWideningControlStrings.ExternalSide, WideningSide.External));
            this.comboWithoutTransitionLeft.Items.Add(new UIComboBoxItem(EditWideningControlStrings.OneHalf, WideningSide.OneHalf));
            this.comboWithTransitionRight.Items.Add(new UIComboBoxItem(EditWideningControlStrings.InternalSide, WideningSide.Internal));
            this.comboWithTransitionRight.Items.Add(new UIComboBoxItem(EditWideningControlStrings.ExternalSide, WideningSide.External));
            this.comboWithTransitionRight.Items.Add(new UIComboBoxItem(EditWideningControlStrings.OneHalf, WideningSide.OneHalf));
            this.comboWithoutTransitionRight.Items.Add(new UIComboBoxItem(EditWideningControlStrings.InternalSide, WideningSide.Internal));
            this.comboWithoutTransitionRight.Items.Add(new UIComboBoxItem(EditWideningControlStrings.ExternalSide, WideningSide.External));
            this.comboWithoutTransitionRight.Items.Add(new UIComboBoxItem(EditWideningControlStrings.OneHalf, WideningSide.OneHalf));
        }

        /// <summary>
        /// Reads the widening sides selected in the comboboxes
        /// </summary>
        private void GetTransitionData()
        {
            // Reads the side from the item's Value rather than from its index. A combo with no
            // selection leaves the stored side unchanged.
            UIComboBoxItem item = this.comboWithTransitionLeft.SelectedItem;
            if (item != null)
            {
                this.SuperElevWidening.LeftCWData.WithTransition = (WideningSide)item.Value;
            }

            item = this.comboWithoutTransitionLeft.SelectedItem;
            if (item != null)
            {
                this.SuperElevWidening.LeftCWData.WithoutTransition = (WideningSide)item.Value;
            }

            // The right combos are only read for a dual carriageway, matching where Load presets
            // them.
            if (this.DualCarriageway)
            {
                item = this.comboWithTransitionRight.SelectedItem;
                if (item != null)
                {
                    this.SuperElevWidening.RightCWData.WithTransition = (WideningSide)item.Value;
                }

                item = this.comboWithoutTransitionRight.SelectedItem;
                if (item != null)
                {
                    this.SuperElevWidening.RightCWData.WithoutTransition = (WideningSide)item.Value;
                }
            }
        }

        /// <summary>
        /// Every combo change writes straight into the working SuperElevWidening and marks the
        /// parameters as edited; nothing is written to the alignment until SaveWideningData.
        /// </summary>
        private void comboWithoutTransitionLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SuperElevWidening.LeftCWData.WithoutTransition = (WideningSide)this.comboWithoutTransitionLeft.SelectedIndex;
            this.bParametersEdited = true;
        }

        private void comboWithoutTransitionRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SuperElevWidening.RightCWData.WithoutTransition = (WideningSide)this.comboWithoutTransitionRight.SelectedIndex;
            this.bParametersEdited = true;
        }

        /// <summary>
        /// Same index-to-WideningSide cast as the other combo handlers, here for the right
        /// carriageway's with-transition side.
        /// </summary>
        private void comboWithTransitionRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SuperElevWidening.RightCWData.WithTransition = (WideningSide)this.comboWithTransitionRight.SelectedIndex;
            this.bParametersEdited = true;
        }

        private void comboWithTransitionLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SuperElevWidening.LeftCWData.WithTransition = (WideningSide)this.comboWithTransitionLeft.SelectedIndex;
            this.bParametersEdited = true;
        }

        /// <summary>
        /// Exports the left grid to a CSV file
        /// </summary>
        private void menuItemGridWidLeftExportCSV_Click(object sender, EventArgs e)
        {
            // The export starts with no file name and passes it to ExportToCSV by reference.
            string fileName = null;
            this.gridLeft.ExportToCSV(ref fileName);
        }

        /// <summary>
        /// Exports the right grid to a CSV file
        /// </summary>
        private void menuItemGridWidRightExportCSV_Click(object sender, EventArgs e)
        {
            string fileName = null;
            this.gridRight.ExportToCSV(ref fileName);
        }
        #endregion Setting form controls

        #region Calculating Methods

        /// <summary>
        /// Create Widening Table
        /// </summary>
        private Boolean CreateWideningTable()
        {
            // Checks information
            if (!this.CheckInfo())
                return false;

            // The space between vehicle wheels
            if (this.SuperElevWidening.VehicleWheelSpace == Double.PositiveInfinity)
            {
                // A wheel space of PositiveInfinity means none was found; an error is shown and no
                // table is built.
                CPUserMessage.Show(EditWideningControlStrings.BetweenAxisDistanceNotFound, MessageType.Error);
                return false;
            }

            // Gets design speed; none chosen (PositiveInfinity) stops here with nothing stored
            double designSpeed = this.GetDesignSpeed();

            // CheckDesignSpeed must also pass before the speed is stored in DesignSpeed.
            if (designSpeed == Double.PositiveInfinity || !this.CheckDesignSpeed())
                return false;
            this.DesignSpeed = designSpeed;

            // Gets the transition data
            this.GetTransitionData();

            // Stores the speed on the working data, so SaveWideningData carries it to the
            // alignment and Load can restore it next time.
            this.SuperElevWidening.DesignSpeed = this.DesignSpeed;

            // Finds the speed's key in DNER_DesignSpeed by exact double equality. Without a match,
            // designSpeedKey keeps its previous value, and CalculateWideningTable uses that key to
            // look up the runout distance.
            foreach (KeyValuePair<String, Double> keyValue in this.DNER_DesignSpeed)
            {
                if (keyValue.Value == this.SuperElevWidening.DesignSpeed)
                {
                    this.designSpeedKey = keyValue.Key;
                    break;
                }
            }

            // Stores the final progressive of the table
            this.finalProgressive = this.SuperElevWidening.GetFinalProgressive(this.HAlignment.InitialProgressive);

            // Flags the first widening data
            this.firstWideningData = true;

            // Calculates the widenings collection
            if (this.VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                // Only the viewed side is recalculated, and CalculateWideningTable replaces that
                // side's Widenings collection.
                this.CalculateWideningTable(this.SuperElevWidening.LeftCWData);
            }
            else
            {
                this.CalculateWideningTable(this.SuperElevWidening.RightCWData);
            }

            BindingList<TagWidening> tagCollection = null;

            // The viewed side's bound list is emptied and refilled from the new collection,
            // because the fill methods only append.
            if (VAlignment.ViewCarriagewaySide == CarriagewaySide.Left)
            {
                tagCollection = (BindingList<TagWidening>)gridLeft.DataSource;
                tagCollection.Clear();
                this.FillLeftWideningGrid();
            }
            else
            {
                tagCollection = (BindingList<TagWidening>)gridRight.DataSource;
                tagCollection.Clear();
                this.FillRightWideningGrid();
            }

            // Flags that informs if the grid was edited and that informs if the other parameters were changed
            this.bParametersEdited = this.bGridEdited = true;

            // Blocks the UI thread for half a second before returning.
            System.Threading.Thread.Sleep(500);
            return true;
        }

        /// <summary>
        /// Creates a collection of widening data
        /// </summary>
        /// <param Name="data">Widening Superelevation Data</param>
        private void CalculateWideningTable(CPSuperElevWideningData data)
        {
            // Depends on designSpeedKey set in CreateWideningTable, so this method must run after
            // that lookup.
            this.TransitionRunOutDistance = this.DNER_RunoutDistance[this.designSpeedKey];

            // Phis[0] is read before the loop, so the alignment needs at least one PHI. With
            // exactly one PHI the loop does not run and Widenings stays empty.
            int n = this.HAlignment.Phis.Count;
            CPPhi firstPhi = this.HAlignment.Phis[0];
            CPPhi secondPhi = null;

            Boolean firstIsRoundingPoint = (firstPhi.PihType == PihType.Point);

            CPSuperCollection initialSup = new CPSuperCollection();
            CPSuperCollection finalSup = new CPSuperCollection();
            CPSuperCollection middleSup = new CPSuperCollection();

            // Widenings is given a new collection rather than cleared, and each section's results
            // are appended through AppendIfNotExistRange.
            data.Widenings = new CPSuperCollection();

            // Each (previous, current) PHI pair gives one section: index 1 is initial, the last
            // index is final, and the rest are intermediate. Example with 4 PHIs: (0,1) initial,
            // (1,2) intermediate, (2,3) final. With 2 PHIs, index 1 is also the last, and the
            // initial branch wins.
            for (int index = 1; index < n; index++)
            {
                secondPhi = this.HAlignment.Phis[index];
                // Example: PHIs 0 and 1 are Points and PHI 2 is not, with 4 PHIs. Index 1 is
                // skipped, index 2 gives IntermediateSections(PHI 0, PHI 2), and index 3 gives
                // FinalSection(PHI 2, PHI 3).
                Boolean secondIsRoundingPoint = (secondPhi.PihType == PihType.Point);

                // Two consecutive rounding points at the start are treated as one
                if (!firstIsRoundingPoint || !secondIsRoundingPoint)
                {
                    // Once any pair includes a non-point PHI the flag stays false, so later
                    // rounding points are handled like any other PHI.
                    firstIsRoundingPoint = false;

                    if (index == 1)
                    {
                        initialSup = this.InitialSection(firstPhi, secondPhi, false, data);
                        data.Widenings.AppendIfNotExistRange(initialSup);
                    }
                    else if (index == n - 1)
                    {
                        finalSup = this.FinalSection(firstPhi, secondPhi, false, data);
                        data.Widenings.AppendIfNotExistRange(finalSup);
                    }
                    else
                    {
                        middleSup = this.IntermediateSections(firstPhi, secondPhi, false, data);
                        data.Widenings.AppendIfNotExistRange(middleSup);
                    }

                    // firstPhi only moves on when a section was calculated, so skipped leading
                    // points leave PHI 0 as the start of the next pair.
                    firstPhi = secondPhi;
                }
            }
        }
        #endregion 

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container that owns the context menus, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTableWidening));
            this.tabControl = new Janus.Windows.UI.Tab.UITab();
            this.pageLeftWidening = new Janus.Windows.UI.Tab.UITabPage();
            this.comboWithTransitionLeft = new Janus.Windows.EditControls.UIComboBox();
            this.labelWithLeft = new System.Windows.Forms.Label();
            this.labelWithoutLeft = new System.Windows.Forms.Label();
            this.comboWithoutTransitionLeft = new Janus.Windows.EditControls.UIComboBox();
            this.gridLeft = new CPControls.CPGridEX();
            this.contextMenuGridWideningLeft = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemGridWidLeftExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.pageRightWidening = new Janus.Windows.UI.Tab.UITabPage();
            this.comboWithTransitionRight = new Janus.Windows.EditControls.UIComboBox();
            this.labelWithRight = new System.Windows.Forms.Label();
            this.labelWithoutRight = new System.Windows.Forms.Label();
            this.comboWithoutTransitionRight = new Janus.Windows.EditControls.UIComboBox();
            this.gridRight = new CPControls.CPGridEX();
            this.contextMenuGridWideningRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemGridWidRightExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCreate = new Janus.Windows.EditControls.UIButton();
            this.buttonParameters = new Janus.Windows.EditControls.UIButton();
            this.labelWarning1 = new System.Windows.Forms.Label();
            this.labelWarning2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pageLeftWidening.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeft)).BeginInit();
            this.contextMenuGridWideningLeft.SuspendLayout();
            this.pageRightWidening.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRight)).BeginInit();
            this.contextMenuGridWideningRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboDesignSpeed
            // 
            resources.ApplyResources(this.comboDesignSpeed, "comboDesignSpeed");
            // 
            // labelDesignSpeed
            // 
            resources.ApplyResources(this.labelDesignSpeed, "labelDesignSpeed");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageLeftWidening,
            this.pageRightWidening});
            this.tabControl.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            // 
            // pageLeftWidening
            // 
            resources.ApplyResources(this.pageLeftWidening, "pageLeftWidening");
            this.pageLeftWidening.Controls.Add(this.comboWithTransitionLeft);
            this.pageLeftWidening.Controls.Add(this.labelWithLeft);
            this.pageLeftWidening.Controls.Add(this.labelWithoutLeft);
            this.pageLeftWidening.Controls.Add(this.comboWithoutTransitionLeft);
            this.pageLeftWidening.Controls.Add(this.gridLeft);
            this.pageLeftWidening.Key = "LeftCarriageway";
            this.pageLeftWidening.Name = "pageLeftWidening";
            this.pageLeftWidening.TabStop = true;
            // 
            // comboWithTransitionLeft
            // 
            resources.ApplyResources(this.comboWithTransitionLeft, "comboWithTransitionLeft");
            this.comboWithTransitionLeft.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboWithTransitionLeft.Name = "comboWithTransitionLeft";
            this.comboWithTransitionLeft.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboWithTransitionLeft.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboWithTransitionLeft.SelectedIndexChanged += new System.EventHandler(this.comboWithTransitionLeft_SelectedIndexChanged);
            // 
            // labelWithLeft
            // 
            resources.ApplyResources(this.labelWithLeft, "labelWithLeft");
            this.labelWithLeft.BackColor = System.Drawing.Color.Transparent;
            this.labelWithLeft.Name = "labelWithLeft";
            // 
            // labelWithoutLeft
            // 
            resources.ApplyResources(this.labelWithoutLeft, "labelWithoutLeft");
            this.labelWithoutLeft.BackColor = System.Drawing.Color.Transparent;
            this.labelWithoutLeft.Name = "labelWithoutLeft";
            // 
            // comboWithoutTransitionLeft
            // 
            resources.ApplyResources(this.comboWithoutTransitionLeft, "comboWithoutTransitionLeft");
            this.comboWithoutTransitionLeft.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboWithoutTransitionLeft.Name = "comboWithoutTransitionLeft";
            this.comboWithoutTransitionLeft.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboWithoutTransitionLeft.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboWithoutTransitionLeft.SelectedIndexChanged += new System.EventHandler(this.comboWithoutTransitionLeft_SelectedIndexChanged);
            // 
            // gridLeft
            // 
            resources.ApplyResources(this.gridLeft, "gridLeft");
            this.gridLeft.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeft.AllowCardSizing = false;
            this.gridLeft.AllowColumnDrag = false;
            this.gridLeft.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeft.AlternatingColors = true;
            this.gridLeft.AutoEdit = true;
            this.gridLeft.AutomaticSort = false;
            this.gridLeft.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridLeft.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridLeft.ConfigName = null;
            this.gridLeft.ContextMenuStrip = this.contextMenuGridWideningLeft;
            this.gridLeft.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridLeft.GroupByBoxVisible = false;
            this.gridLeft.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridLeft.KeepRowSettings = true;
            this.gridLeft.Name = "gridLeft";
            this.gridLeft.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridLeft.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridLeft.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridLeft.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeft.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridLeft.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeft_CellValueChanged);
            this.gridLeft.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridLeft_GetNewRow);
            this.gridLeft.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeft_CellEdited);
            // 
            // contextMenuGridWideningLeft
            // 
            resources.ApplyResources(this.contextMenuGridWideningLeft, "contextMenuGridWideningLeft");
            this.contextMenuGridWideningLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemGridWidLeftExportCSV});
            this.contextMenuGridWideningLeft.Name = "contextMenuGridWideningLeft";
            // 
            // menuItemGridWidLeftExportCSV
            // 
            resources.ApplyResources(this.menuItemGridWidLeftExportCSV, "menuItemGridWidLeftExportCSV");
            this.menuItemGridWidLeftExportCSV.Name = "menuItemGridWidLeftExportCSV";
            this.menuItemGridWidLeftExportCSV.Click += new System.EventHandler(this.menuItemGridWidLeftExportCSV_Click);
            // 
            // pageRightWidening
            // 
            resources.ApplyResources(this.pageRightWidening, "pageRightWidening");
            this.pageRightWidening.Controls.Add(this.comboWithTransitionRight);
            this.pageRightWidening.Controls.Add(this.labelWithRight);
            this.pageRightWidening.Controls.Add(this.labelWithoutRight);
            this.pageRightWidening.Controls.Add(this.comboWithoutTransitionRight);
            this.pageRightWidening.Controls.Add(this.gridRight);
            this.pageRightWidening.Key = "RightCarriageway";
            this.pageRightWidening.Name = "pageRightWidening";
            this.pageRightWidening.TabStop = true;
            // 
            // comboWithTransitionRight
            // 
            resources.ApplyResources(this.comboWithTransitionRight, "comboWithTransitionRight");
            this.comboWithTransitionRight.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboWithTransitionRight.Name = "comboWithTransitionRight";
            this.comboWithTransitionRight.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboWithTransitionRight.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboWithTransitionRight.SelectedIndexChanged += new System.EventHandler(this.comboWithTransitionRight_SelectedIndexChanged);
            // 
            // labelWithRight
            // 
            resources.ApplyResources(this.labelWithRight, "labelWithRight");
            this.labelWithRight.BackColor = System.Drawing.Color.Transparent;
            this.labelWithRight.Name = "labelWithRight";
            // 
            // labelWithoutRight
            // 
            resources.ApplyResources(this.labelWithoutRight, "labelWithoutRight");
            this.labelWithoutRight.BackColor = System.Drawing.Color.Transparent;
            this.labelWithoutRight.Name = "labelWithoutRight";
            // 
            // comboWithoutTransitionRight
            // 
            resources.ApplyResources(this.comboWithoutTransitionRight, "comboWithoutTransitionRight");
            this.comboWithoutTransitionRight.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboWithoutTransitionRight.Name = "comboWithoutTransitionRight";
            this.comboWithoutTransitionRight.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboWithoutTransitionRight.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboWithoutTransitionRight.SelectedIndexChanged += new System.EventHandler(this.comboWithoutTransitionRight_SelectedIndexChanged);
            // 
            // gridRight
            // 
            resources.ApplyResources(this.gridRight, "gridRight");
            this.gridRight.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRight.AllowCardSizing = false;
            this.gridRight.AllowColumnDrag = false;
            this.gridRight.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRight.AlternatingColors = true;
            this.gridRight.AutoEdit = true;
            this.gridRight.AutomaticSort = false;
            this.gridRight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridRight.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
            this.gridRight.ConfigName = null;
            this.gridRight.ContextMenuStrip = this.contextMenuGridWideningRight;
            this.gridRight.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridRight.GroupByBoxVisible = false;
            this.gridRight.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridRight.KeepRowSettings = true;
            this.gridRight.Name = "gridRight";
            this.gridRight.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridRight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridRight.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridRight.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridRight.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRight_CellValueChanged);
            this.gridRight.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridRight_GetNewRow);
            this.gridRight.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRight_CellEdited);
            // 
            // contextMenuGridWideningRight
            // 
            resources.ApplyResources(this.contextMenuGridWideningRight, "contextMenuGridWideningRight");
            this.contextMenuGridWideningRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemGridWidRightExportCSV});
            this.contextMenuGridWideningRight.Name = "contextMenuStrip2";
            // 
            // menuItemGridWidRightExportCSV
            // 
            resources.ApplyResources(this.menuItemGridWidRightExportCSV, "menuItemGridWidRightExportCSV");
            this.menuItemGridWidRightExportCSV.Name = "menuItemGridWidRightExportCSV";
            this.menuItemGridWidRightExportCSV.Click += new System.EventHandler(this.menuItemGridWidRightExportCSV_Click);
            // 
            // buttonCreate
            // 
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCreate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // buttonParameters
            // 
            resources.ApplyResources(this.buttonParameters, "buttonParameters");
            this.buttonParameters.Name = "buttonParameters";
            this.buttonParameters.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonParameters.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonParameters.Click += new System.EventHandler(this.buttonParameters_Click);
            // 
            // labelWarning1
            // 
            resources.ApplyResources(this.labelWarning1, "labelWarning1");
            this.labelWarning1.BackColor = System.Drawing.Color.White;
            this.labelWarning1.Name = "labelWarning1";
            // 
            // labelWarning2
            // 
            resources.ApplyResources(this.labelWarning2, "labelWarning2");
            this.labelWarning2.BackColor = System.Drawing.Color.White;
            this.labelWarning2.Name = "labelWarning2";
            // 
            // DlgTableWidening
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelWarning2);
            this.Controls.Add(this.labelWarning1);
            this.Controls.Add(this.buttonParameters);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DlgTableWidening";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditWideningControl_FormClosing);
            this.Load += new System.EventHandler(this.EditWideningControl_Load);
            this.Controls.SetChildIndex(this.comboDesignSpeed, 0);
            this.Controls.SetChildIndex(this.labelDesignSpeed, 0);
            this.Controls.SetChildIndex(this.buttonCreate, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.buttonParameters, 0);
            this.Controls.SetChildIndex(this.labelWarning1, 0);
            this.Controls.SetChildIndex(this.labelWarning2, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonApply, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pageLeftWidening.ResumeLayout(false);
            this.pageLeftWidening.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeft)).EndInit();
            this.contextMenuGridWideningLeft.ResumeLayout(false);
            this.pageRightWidening.ResumeLayout(false);
            this.pageRightWidening.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRight)).EndInit();
            this.contextMenuGridWideningRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
