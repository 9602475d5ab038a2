/*
 * Lets the user edit a section set's vegetal layer as a grid of ranges, each with a stake, its
 * read-only progressive and a height. Load wraps the sections' list in the BindingList Ranges,
 * binds it to the grid and builds the stake drop-down from the stakeout. Grid edits, inserts and
 * deletes set the private changed flag. On closing, ReadGrid drops blank rows, checks the order
 * and fills in missing heights, and the close is cancelled if it fails. An edited list is then
 * stored on the sections and DocChanged is raised for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Roads.Sections;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using DialogResult = System.Windows.Forms.DialogResult;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgVegetalLayer : DlgParent
    {
        #region [Constructors]

        public DlgVegetalLayer()
        {
            InitializeComponent();

            // With Sections null, Load returns early and Ranges stays null, so FormClosing skips
            // validation and has nothing to write back.
            Sections = null;
        }

        public DlgVegetalLayer(CPSections sections)
        {
            InitializeComponent();

            Sections = sections;
        }

        #endregion Constructors

        #region [Accessors]

        #region [Private Accessors]

        private CPSections Sections { get; set; }

        private BindingList<CPVegetalLayerRange> Ranges { get; set; }

        /// <summary>
        /// Reached through Sections.VAlignment, so it can only be used once Sections and its
        /// alignment exist.
        /// </summary>
        private TortaTix.Roads.HorizontalAlignment.CPStakeout Stakeout
        {
            get { return Sections.VAlignment.Stakeout; }
        }

        private CPSettings Settings
        {
            get
            {
                // Settings are read from the road document that owns the horizontal alignment. The
                // result is null when the sections have no vertical alignment.
                return Sections.VAlignment != null
                           ? (Sections.VAlignment.Stakeout
                                  .HAlignment.Parent as CPGraphDocRoad).Settings
                           : null;
            }
        }

        private CPRoadSettings RoadSettings
        {
            get { return Settings.RoadSettings; }
        }

        #endregion Private Accessors

        #region [Public Accessors]

        /// <summary>
        /// Set only in FormClosing, when an edited list was written back. The caller reads it after
        /// the dialog closes.
        /// </summary>
        public bool DocChanged { get; set; }

        #endregion Public Accessors

        #endregion Accessors

        #region [Events]

        #region [DlgVegetalLayer]
        #region [DlgVegetalLayer_Load]

        private void DlgVegetalLayer_Load(object sender, EventArgs e)
        {
            if (DesignMode || Sections == null) return;

            // Reset on each load, so a reopened dialog reports only the changes from its own
            // session.
            DocChanged = false;

            if (Sections.VegetalLayer != null)
                Ranges = new BindingList<CPVegetalLayerRange>(Sections.VegetalLayer);
            else
                Ranges = new BindingList<CPVegetalLayerRange>();

            // Binding happens only after Ranges exists. RefreshGrid and SetColumns read Ranges,
            // Stakeout and Settings.
            RefreshGrid();
        }

        #endregion [DlgVegetalLayer_Load]
        #region [DlgVegetalLayer_FormClosing]

        private void DlgVegetalLayer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ReadGrid may remove rows and fill in heights, so it runs before the changed check.
            // If it fails, the dialog stays open for the user to correct the line named in the
            // error.
            if (Ranges != null && ReadGrid() == false)
            {
                e.Cancel = true;
                return;
            }

            // Only an edited list is written back. It is copied into a new BindingList, so later
            // edits to Ranges do not reach the sections. DocChanged tells the caller to mark the
            // document modified. Deletions made through the Clear button also set changed.
            if (changed)
            {
                changed = false;
                Sections.VegetalLayer = new BindingList<CPVegetalLayerRange>(Ranges);
                DocChanged = true;
            }

            DialogResult = DialogResult.OK;
        }

        #endregion [DlgVegetalLayer_FormClosing]
        #endregion [DlgVegetalLayer]
        #region [gridVegetalLayer]
        #region [gridVegetalLayer_DropDownHide]

        private void gridVegetalLayer_DropDownHide(object sender, Janus.Windows.GridEX.DropDownHideEventArgs e)
        {
            // Commits the picked value to the bound row as soon as the drop-down closes with a
            // selection, instead of waiting for the cell to lose focus.
            if (e.ValueSelected)
                gridVegetalLayer.UpdateData();
        }

        #endregion [gridVegetalLayer_DropDownHide]
        #region [gridVegetalLayer_CellValueChanged]

        /// <summary>
        /// Shared by the cell, insert, delete and clear handlers. FormClosing reads it to decide
        /// whether to write back, then resets it.
        /// </summary>
        private bool changed;

        private void gridVegetalLayer_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (e.Column.Key == "StakeName")
            {
                // The cell holds the displayed value, so it is used as a key into the column's
                // value list to get the item whose Value is the CPStake.
                Janus.Windows.GridEX.GridEXValueListItem item =
                    e.Column.ValueList[gridVegetalLayer.GetValue(e.Column)];

                if (item != null)
                {
                    CPVegetalLayerRange range = gridVegetalLayer.CurrentRow.DataRow as CPVegetalLayerRange;
                    range.Stake = item.Value as TortaTix.Roads.HorizontalAlignment.CPStake;
                    // Progressive is not editable. It is pushed into the grid cell here so the row
                    // shows the stake's progressive right away.
                    gridVegetalLayer.SetValue(gridVegetalLayer.RootTable.Columns["Progressive"], range.Progressive);

                    changed = true;
                }
            }
        }

        #endregion [gridVegetalLayer_CellValueChanged]
        #region [gridVegetalLayer_MouseClick]

        private void gridVegetalLayer_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                contextMenu.Show(gridVegetalLayer, e.Location);
        }

        #endregion [gridVegetalLayer_MouseClick]
        #region [gridVegetalLayer_GetNewRow]

        private void gridVegetalLayer_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            // New grid rows get the road's staking notation and stakeout interval, the same as
            // rows added by InsertLine.
            e.NewRow = new CPVegetalLayerRange(RoadSettings.StakingNotation, Stakeout.StakeoutInterval);
        }

        #endregion [gridVegetalLayer_GetNewRow]
        #endregion [gridVegetalLayer]
        #region [buttonClose]
        #region [buttonClose_Click]

        private void buttonClose_Click(object sender, EventArgs e)
        {
        }
        #endregion [buttonClose_Click]
        #endregion [buttonClose]

        #region [btClear]

        private void btClear_Click(object sender, EventArgs e)
        {
            // Nothing is cleared or flagged unless the user confirms with OK.
            if (CPUserMessage.Show(DialogsStringTable.DeleteAll) == DialogResult.OK)
            {
                Ranges.Clear();
                gridVegetalLayer.Refetch();
                changed = true;
            }
        }

        #endregion [btClear]
        #region [contextMenu]
        #region [contextMenu_Opening]

        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Every item is disabled when there is no current row, or when the current record has
            // no data row or no stake yet, such as an unfinished line.
            if (gridVegetalLayer.CurrentRow == null ||
                (gridVegetalLayer.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record &&
                 (gridVegetalLayer.CurrentRow.DataRow == null ||
                  ((CPVegetalLayerRange)gridVegetalLayer.CurrentRow.DataRow).Stake == null)))
            {
                insertLineItem.Enabled = false;
                deleteLineItem.Enabled = false;
                deleteAllItem.Enabled = false;
                return;
            }

            // Inserting or deleting a single line needs exactly one selected row. Delete all works
            // with any selection.
            if (gridVegetalLayer.SelectedItems.Count == 1)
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
        #endregion [contextMenu_Opening]
        #region [insertLineItem]
        #region [insertLineItem_Click]

        private void insertLineItem_Click(object sender, EventArgs e)
        {
            InsertLine();
        }
        #endregion [insertLineItem_Click]
        #endregion [insertLineItem]
        #region [deleteLineItem]
        #region [deleteLineItem_Click]

        private void deleteLineItem_Click(object sender, EventArgs e)
        {
            DeleteLine();
        }
        #endregion [deleteLineItem_Click]
        #endregion [deleteLineItem]
        #region [deleteAllItem]
        #region [deleteAllItem_Click]
        private void deleteAllItem_Click(object sender, EventArgs e)
        {
            DeleteAllLines();
        }
        #endregion [deleteAllItem_Click]
        #endregion [deleteAllItem]
        #endregion [contextMenu]
        #endregion [Events]

        #region [Methods]
        #region [Private Methods]
        #region [RefreshGrid]

        private void RefreshGrid()
        {
            // Ensures changes to the list reach the grid, which Refetch in the edit methods
            // depends on.
            Ranges.RaiseListChangedEvents = true;

            gridVegetalLayer.SetDataBinding(Ranges, null);
            // The columns are built from the range properties first, then SetColumns configures
            // the three it shows.
            gridVegetalLayer.RetrieveStructure();
            gridVegetalLayer.SelectedItems.Clear();

            SetColumns();
        }

        #endregion [RefreshGrid]

        #region [SetColumns]

        private void SetColumns()
        {
            // The stakes give the drop-down items in stakeout order.
            TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes = Stakeout.GetStakes();

            List<object> stakeCbxItems = new List<object>();
            foreach (TortaTix.Roads.HorizontalAlignment.CPStake stake in stakes)
            {
                stakeCbxItems.Add(stake);
                // Each stake is added followed by its progressive formatted in the road's staking
                // notation, so the flat array holds stake, text, stake, text and so on.
                stakeCbxItems.Add(CPStakeFormatter.ToString(stake.Progressive.Value, RoadSettings.StakingNotation,
                                                            Stakeout.StakeoutInterval));
            }

            gridVegetalLayer.SetDropDownListColumn("StakeName", DlgTemplateSequenceStrings.String1, 0, 100,
                                                   stakeCbxItems.ToArray(), true, false);
            // Progressive uses NoEdit because it comes from the chosen stake. Height uses a text
            // box. Both use the document's linear precision.
            gridVegetalLayer.SetDimensionColumn("Progressive", DlgTemplateSequenceStrings.Progressive, 1, 100,
                                                Settings.LinearPrecision, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridVegetalLayer.SetDimensionColumn("Height", DlgVegetalLayerStrings.Height, 2, 100,
                                                Settings.LinearPrecision, true, false, Janus.Windows.GridEX.EditType.TextBox);
        }

        #endregion [SetColumns]

        #region [Read]

        private bool ReadGrid()
        {
            // Starting at negative infinity lets the first row pass any finite progressive, while
            // every later row must be strictly greater than the one before.
            double lastProgress = Double.NegativeInfinity;

            // Walks backwards so that RemoveAt does not shift rows that have not been checked yet.
            for (int i = Ranges.Count - 1; i >= 0; --i)
            {
                CPVegetalLayerRange range = Ranges[i];
                if (range.Progressive == null && range.Height == null)
                    Ranges.RemoveAt(i);
            }

            // Carries the last given height forward. For example, heights 0.3, empty, 0.5 become
            // 0.3, 0.3, 0.5.
            double height = 0;
            for (int i = 0; i < Ranges.Count; ++i)
            {
                CPVegetalLayerRange range = Ranges[i];
                if (range.Stake == null)
                {
                    CPUserMessage.ShowError(DlgVegetalLayerStrings.Out_of_sequence_in_line + (i + 1), "",
                                            null);

                    return false;
                }
                // The first row must have a height because no earlier height exists to carry
                // forward.
                if (i == 0 && range.Height == null)
                {
                    CPUserMessage.ShowError(DlgVegetalLayerStrings.The_first_height_value_must_be_informed);
                    return false;
                }
                if (range.Progressive == Double.PositiveInfinity ||
                    range.Progressive <= lastProgress)
                {
                    CPUserMessage.ShowError(DlgVegetalLayerStrings.Out_of_sequence_in_line + (i + 1), "",
                                            null);

                    return false;
                }
                lastProgress = range.Progressive.Value;
                if (range.Height != null)
                    height = range.Height.Value;
                else range.Height = height;
            }

            return true;
        }

        #endregion [Read]

        #region [InsertLine]

        private void InsertLine()
        {
            // A record row without a data row or a stake is treated as unfinished and nothing is
            // inserted.
            if (gridVegetalLayer.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                if (gridVegetalLayer.CurrentRow.DataRow == null ||
                    ((CPVegetalLayerRange)gridVegetalLayer.CurrentRow.DataRow).Stake == null)
                    return;
            }

            // Commits any pending cell edit before the list changes. If the commit fails, no line
            // is inserted.
            if (!gridVegetalLayer.UpdateData())
                return;

            int position = gridVegetalLayer.CurrentRow.Position;

            // This is the list bound in RefreshGrid, the same instance as Ranges.
            BindingList<CPVegetalLayerRange> ranges =
                (BindingList<CPVegetalLayerRange>)gridVegetalLayer.DataSource;

            CPVegetalLayerRange range = new CPVegetalLayerRange(RoadSettings.StakingNotation,
                                                                Stakeout.StakeoutInterval);

            // Inserting at the current row index puts the new blank range before the current one.
            ranges.Insert(gridVegetalLayer.Row, range);

            gridVegetalLayer.Refetch();

            // After Refetch, the selection is set back to the position read before the insert.
            gridVegetalLayer.Row = position;

            changed = true;
        }

        #endregion [InsertLine]
        #region [DeleteLine]

        private void DeleteLine()
        {
            BindingList<CPVegetalLayerRange> ranges =
                (BindingList<CPVegetalLayerRange>)gridVegetalLayer.DataSource;

            // Only data records are removed. Other row types, such as the new-row line, are
            // ignored.
            if (gridVegetalLayer.CurrentRow.RowType != Janus.Windows.GridEX.RowType.Record)
                return;

            int position = gridVegetalLayer.CurrentRow.Position;
            // Removes from the bound list at the grid's current row index. Refetch then redraws
            // the grid from the list.
            ranges.RemoveAt(gridVegetalLayer.Row);

            gridVegetalLayer.Refetch();

            changed = true;
        }

        #endregion [DeleteLine]
        #region [DeleteAllLines]

        private void DeleteAllLines()
        {
            // Uses a Yes/No question, unlike the Clear button, which expects OK.
            if (CPUserMessage.ShowQuestion(DlgTemplateSequenceStrings.String3) == DialogResult.Yes)
            {
                Ranges.Clear();

                gridVegetalLayer.Refetch();
            }

            changed = true;
        }

        #endregion [DeleteAllLines]
        #endregion [Private Methods]
        #region [Protected Methods]

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the context menu, before the base form
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected
        #endregion [Methods]
    }
}
