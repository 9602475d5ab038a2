/*
 * Lets the user edit the interference ranges of a CPSections object in a grid, where each range
 * runs from a start stake to an end stake picked from the stakeout. On load, the section's ranges
 * are placed in a BindingList that is bound to the grid. A stake picked in a drop-down is written
 * onto the bound row, and the row's progressive is then copied into a read-only column. Insert,
 * delete and clear actions change the same list and set a change flag. On closing, ReadGrid drops
 * empty rows and checks that progressives ascend, cancelling the close on error; only when
 * something changed are the ranges written back to the sections and DocChanged raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using SysaNix;
using CPControls;
using TortaTix;
using CPGraphic;

using TortaTix.Roads;
using TortaTix.Roads.Sections;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class DlgInterferences : DlgParent
    {
        /// <summary>
        /// Set by any edit made through the grid, the menu or the clear button; FormClosing writes
        /// the ranges back to Sections only while it is true, then resets it.
        /// </summary>
        bool bChanged;
        /// <summary>
        /// Grid data source, built in Load from Sections.Interferences or left empty; InsertLine
        /// and DeleteLine cast the grid's DataSource back to this list type.
        /// </summary>
        BindingList<CPInterferencesRange> Ranges { get; set; }

        CPSections Sections { get; set; }
        /// <summary>
        /// Needs Sections and its VAlignment to be set, since both are dereferenced on every
        /// access.
        /// </summary>
        CPStakeout Stakeout { get { return Sections.VAlignment.Stakeout; } }
        CPGraphic.Document.Settings.CPSettings Settings
        {
            // Settings come from the road document that is the parent of the horizontal alignment;
            // the result is null when the sections have no vertical alignment.
            get { return this.Sections.VAlignment != null ? (Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Settings : null; }
        }
        CPGraphic.Document.Settings.CPRoadSettings RoadSettings
        {
             get { return this.Settings.RoadSettings; }
        }
        /// <summary>
        /// Read by the caller after the dialog closes; it is true only when changed ranges were
        /// written back.
        /// </summary>
        public bool DocChanged { get; set; }

        public DlgInterferences()
        {
            InitializeComponent();
            // Without sections the Load handler returns early, so the grid stays unbound, as it is
            // in the designer.
            this.Sections = null;
        }
        public DlgInterferences(CPSections sections)
        {
            InitializeComponent();
            this.Sections = sections;
        }
        private void DlgInterferences_Load(object sender, EventArgs e)
        {
            if (this.DesignMode || this.Sections == null)
                return;

            this.DocChanged = false;

            // If the sections already hold interferences, the BindingList is built over them;
            // otherwise an empty list is bound so that new rows can still be added.
            if (this.Sections.Interferences != null) this.Ranges = new BindingList<CPInterferencesRange>(this.Sections.Interferences);
            else this.Ranges = new BindingList<CPInterferencesRange>();

            RefreshGrid();
        }
        private void DlgInterferences_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A validation failure cancels the close, which keeps the dialog open so the user can
            // correct the reported line.
            if (!ReadGrid())
            {
                e.Cancel = true;
                return;
            }

            if (bChanged) 
            {
                bChanged = false;

                // The new BindingList is built from Ranges after ReadGrid has already removed its
                // empty rows.
                this.Sections.Interferences = new BindingList<CPInterferencesRange>(Ranges);

                this.DocChanged = true;
            }

            // The close always counts as OK, even with no changes, so callers should check
            // DocChanged.
            this.DialogResult = DialogResult.OK;
        }

        #region Grid

        private void RefreshGrid()
        {
            // Makes the list report adds, removals and changes to the bound grid.
            this.Ranges.RaiseListChangedEvents = true;
            gridInterference.SetDataBinding(Ranges, null);
            // Columns are retrieved from the bound item type first; SetColumns then adjusts the
            // stake and progressive columns by key.
            gridInterference.RetrieveStructure();

            gridInterference.SelectedItems.Clear();

            SetColumns();
        }
        private void SetColumns()
        {
            CPStakeCollection stakes = this.Stakeout.GetStakes();
            // Alternates each stake object with its progressive, formatted in the road's staking
            // notation and stakeout interval; the cell change handler later reads the stake back
            // from the chosen value list item.
            List<object> stakeList = new List<object>();
            foreach (CPStake stake in stakes) 
            {
                stakeList.Add(stake);
                stakeList.Add(CPStakeFormatter.ToString(stake.Progressive.Value, this.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval));
            }

            //  Inicio
            gridInterference.SetDropDownListColumn("StartStakeName", DlgInterferencesStrings.startStake, 0, 100, stakeList.ToArray(), true, false);
            // Progressive columns are display only (NoEdit) and use the document's linear
            // precision; they are filled from the row when a stake is picked.
            gridInterference.SetDimensionColumn("StartProgressive", DlgInterferencesStrings.startProgressive, 1, 100, Settings.LinearPrecision, true, false, EditType.NoEdit);
            
            //  Fim
            gridInterference.SetDropDownListColumn("EndStakeName", DlgInterferencesStrings.endStake, 2, 100, stakeList.ToArray(), true, false);
            gridInterference.SetDimensionColumn("EndProgressive", DlgInterferencesStrings.endProgressive, 3, 100, Settings.LinearPrecision, true, false, EditType.NoEdit);
        }

        private void gridInterference_DropDownHide(object sender, DropDownHideEventArgs e)
        {
            // Only a confirmed selection is committed to the data; closing the drop-down without
            // choosing leaves the data as it was.
            if (e.ValueSelected)
            {
                gridInterference.UpdateData();
            }
        }
        private void gridInterference_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.Key == "StartStakeName")
            {
                // The cell value is used as a key into the column's value list; a value with no
                // matching item leaves the row untouched and bChanged unset.
                GridEXValueListItem item = e.Column.ValueList[gridInterference.GetValue(e.Column)];
                if (item != null)
                {
                    CPInterferencesRange row = gridInterference.CurrentRow.DataRow as CPInterferencesRange;
                    row.StartStake = item.Value as CPStake;
                    // The progressive is read back from the row after its stake is set, then
                    // copied into the read-only cell so the grid shows it.
                    gridInterference.SetValue(gridInterference.RootTable.Columns["StartProgressive"], row.StartProgressive);

                    this.bChanged = true;
                }
            }
            else if (e.Column.Key == "EndStakeName")
            {
                GridEXValueListItem item = e.Column.ValueList[gridInterference.GetValue(e.Column)];
                if (item != null)
                {
                    CPInterferencesRange row = gridInterference.CurrentRow.DataRow as CPInterferencesRange;
                    row.EndStake = item.Value as CPStake;
                    gridInterference.SetValue(gridInterference.RootTable.Columns["EndProgressive"], row.EndProgressive);

                    this.bChanged = true;
                }
            }
        }

        #endregion

        #region Buttons

        private void btClear_Click(object sender, EventArgs e)
        {
            // The list is cleared only after a Yes answer; Refetch then reloads the grid rows from
            // the now empty list.
            if (CPUserMessage.ShowQuestionCancel(DialogsStringTable.DeleteAll, "", null) == DialogResult.Yes)
            {
                this.Ranges.Clear();
                this.gridInterference.Refetch();
                this.bChanged = true;
            }
        }
        /// <summary>
        /// Closing comes from the button's DialogResult of OK; validation and saving happen in
        /// FormClosing.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region ReadGrid

        private bool ReadGrid()
        {
            double lastProgressive = double.NegativeInfinity;

            // Walks backwards so that RemoveAt does not shift rows not yet visited. Rows with
            // neither progressive are dropped without any message.
            for (int i = this.Ranges.Count-1; i>=0;--i)
            {
                CPInterferencesRange row = this.Ranges[i];
                if(row.StartProgressive == null && row.EndProgressive == null)
                {
                    this.Ranges.RemoveAt(i);
                }
            }

            for (int i=0 ; i<this.Ranges.Count; ++i)
            {
                CPInterferencesRange row = this.Ranges[i];
                
                if(row.StartStake == null || row.EndStake == null)
                {
                    // Messages show the 1-based grid line number.
                    CPUserMessage.ShowError(DlgVegetalLayerStrings.Out_of_sequence_in_line +  (i+1).ToString(), "", null);
                    return false;
                }

                if (row.StartProgressive != null)
                {
                    if (row.StartProgressive < lastProgressive && row.StartProgressive != null)
                    {
                        CPUserMessage.ShowError(DlgVegetalLayerStrings.Out_of_sequence_in_line + (i + 1).ToString(), "", null);
                        return false;
                    }

                    lastProgressive = row.StartProgressive.Value;
                }
                else
                {
                    CPUserMessage.ShowError(DlgVegetalLayerStrings.Out_of_sequence_in_line + (i + 1).ToString(), "", null);
                    return false;
                }
                if (row.EndProgressive != null)
                {
                    if (row.EndProgressive <= lastProgressive && row.EndProgressive != null)
                    {
                        CPUserMessage.ShowError(DlgInterferencesStrings.OutOfSequenceInLine + (i + 1).ToString(), "", null);
                        return false;
                    }

                    lastProgressive = row.EndProgressive.Value;
                }
                else
                {
                    CPUserMessage.ShowError(DlgInterferencesStrings.OutOfSequenceInLine + (i + 1).ToString(), "", null);
                    return false;
                }

            }

            return true;
        }

        #endregion

        private void InsertLine()
        {
            // A new-record row that is missing either stake blocks insertion, so a half-filled row
            // is never committed.
            if (gridInterference.CurrentRow.RowType == RowType.NewRecord)
                if (gridInterference.CurrentRow.DataRow == null || ((CPInterferencesRange)gridInterference.CurrentRow.DataRow).StartStake == null || ((CPInterferencesRange)gridInterference.CurrentRow.DataRow).EndStake == null)
                    return;

            // Pending edits are committed first; if the grid refuses them, nothing is inserted.
            if (!gridInterference.UpdateData())
                return;

            int pos = gridInterference.CurrentRow.Position;
            BindingList<CPInterferencesRange> sections = (BindingList<CPInterferencesRange>)gridInterference.DataSource;
            CPInterferencesRange newSection;

            //  New one 
            newSection = new CPInterferencesRange(this.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval);

            // The blank range is inserted at the current row index, so it lands above the current
            // row; Row is then set back to the saved position.
            sections.Insert(gridInterference.Row, newSection);
            gridInterference.Refetch();
            gridInterference.Row = pos;

            this.bChanged = true;
        }
        private void DeleteLine()
        {
            BindingList<CPInterferencesRange> sections = (BindingList<CPInterferencesRange>)gridInterference.DataSource;
            CPInterferencesRange section;
            int pos;

            // Only real records can be deleted; the new-record row is ignored.
            if (gridInterference.CurrentRow.RowType != Janus.Windows.GridEX.RowType.Record)
                return;

            section = sections[gridInterference.Row];
            pos = gridInterference.CurrentRow.Position;
            sections.RemoveAt(gridInterference.Row);
            gridInterference.Refetch();

            this.bChanged = true;
        }
        private void DeleteAllLines()
        {
            if (CPUserMessage.ShowQuestionCancel(DlgInterferencesStrings.DeleteAll, "", null) == DialogResult.Yes)
            {
                this.Ranges.Clear();
                this.gridInterference.Refetch();
            }

            // The flag is set whether or not the user confirmed.
            this.bChanged = true;
        }

        #region Context menu

        private void gridInterference_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Opens the menu at the click point in grid coordinates; the designer also routes
                // the menu's own mouse clicks to this handler.
                this.contextMenu.Show(this.gridInterference, e.Location);
            }
        }
        private void insertLineItem_Click(object sender, EventArgs e)
        {
            InsertLine();
        }
        private void deleteLineItem_Click(object sender, EventArgs e)
        {
            DeleteLine();
        }
        private void deleteAllItem_Click(object sender, EventArgs e)
        {
            DeleteAllLines();
        }

        #endregion
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no current row, or on a new-record row that is missing a stake, every menu item
            // is disabled.
            if (gridInterference.CurrentRow == null || (gridInterference.CurrentRow.RowType == RowType.NewRecord 
                && (gridInterference.CurrentRow.DataRow == null || ((CPInterferencesRange)gridInterference.CurrentRow.DataRow).StartStake == null  || ((CPInterferencesRange)gridInterference.CurrentRow.DataRow).EndStake == null)))
            {
                this.insertLineItem.Enabled = false;
                this.deleteLineItem.Enabled = false;
                this.deleteAllItem.Enabled = false;
                return;
            }

            // Insert and delete act on one row, so they are enabled only when exactly one item is
            // selected; delete-all stays enabled.
            if (gridInterference.SelectedItems.Count == 1)
            {
                this.insertLineItem.Enabled = true;
                this.deleteLineItem.Enabled = true;
            }
            else
            {
                this.insertLineItem.Enabled = false;
                this.deleteLineItem.Enabled = false;
            }

            this.deleteAllItem.Enabled = true;
        }
        private void gridInterference_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            // Rows added through the grid's new-row line start with the road's staking notation
            // and stakeout interval, the same as rows inserted by InsertLine.
            e.NewRow = new CPInterferencesRange(this.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval);
        }
    }
}
