/*
 * Handles the sequence grid's events in the traverse wizard. New-record rows are filled from the
 * surveyed station data, and station-name edits keep the start and finish combos in step with the
 * first and last rows. The Insert key inserts a station. SetStartFinishStation is shared by the
 * selection and cell-update handlers, and the selection handler stays inert while the
 * deletingStation flag is set.
 */
namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    using Bentley.topoGRAPH;
    using Bentley.topoGRAPH.Dialogs.DlgBasic;
    using TortaTix.Surveying;
    using Janus.Windows.GridEX;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System;
    using SysaNix;


    partial class DlgTraverseWizard : DlgParent
    {
        /// <summary>
        /// Gives the grid an empty TagGridTraverseSequence for its new-record line, matching the
        /// element type of the BindingList the grid is bound to.
        /// </summary>
        private void gridSequence_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            e.NewRow = new TagGridTraverseSequence();
        }


        private void gridSequence_SelectionChanged(object sender, EventArgs e)
        {
            // Only the new-row line is handled; changes made while a station is being deleted
            // are ignored.
            if ((this.gridSequence.CurrentRow.RowType == RowType.NewRecord)
                && !this.deletingStation)
            {
                BindingList<TagGridTraverseSequence> bindingTGTS = (BindingList<TagGridTraverseSequence>)this.gridSequence.DataSource; ;
                TagGridTraverseSequence tgts = new TagGridTraverseSequence();
                // The grid row index picks the matching entry of stationsArray, and a row past its
                // end reuses the last entry. For example, with 3 stations a new row at index 5
                // copies the occupied, backsight and foresight names of index 2.
                if (this.gridSequence.Row < stationsArray.Count)
                {
                    tgts.StationName = stationsArray[this.gridSequence.Row].StationSummary.Occupied;
                    tgts.BackSightName = stationsArray[this.gridSequence.Row].StationSummary.Backsight;
                    tgts.ForeSightName = stationsArray[this.gridSequence.Row].StationSummary.Foresight;
                }
                else
                {
                    tgts.StationName = stationsArray[stationsArray.Count - 1].StationSummary.Occupied;
                    tgts.BackSightName = stationsArray[stationsArray.Count - 1].StationSummary.Backsight;
                    tgts.ForeSightName = stationsArray[stationsArray.Count - 1].StationSummary.Foresight;
                }

                bindingTGTS.Add(tgts);
                // Moves the cursor back one row, off the new-record line, so the start/finish
                // update below reads the row just added rather than the empty line.
                this.gridSequence.Row -= 1;

                this.SetStartFinishStation(this.gridSequence.CurrentRow);
            }
        }


        private void gridSequence_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            this.SetStartFinishStation(this.gridSequence.CurrentRow);
        }


        /// <summary>
        /// Copies the row's station name into comboStart when the row is at position 0, or into
        /// comboFinish when it is at RowCount - 2. The combo index is the position of the name in
        /// the StationName column's value list, so both lists must be in the same order. Empty
        /// names, other positions and names absent from the value list leave the combos unchanged.
        /// </summary>
        private void SetStartFinishStation(GridEXRow row)
        {
            GridEXCell cell = row.Cells["StationName"];
            string name = cell.Text;

            if (name.Length > 0)
            {
                // For example, with RowCount 6 only positions 0 and 4 are handled. When RowCount
                // is 2, both tests hold for position 0 and only the start combo is set.
                if ((row.Position == 0) || (row.Position == this.gridSequence.RowCount - 2))
                {
                    GridEXValueListItemCollection items = this.gridSequence.RootTable.Columns["StationName"].ValueList;

                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].Text == name)
                        {
                            if (row.Position == 0)
                            {
                                this.comboStart.SelectedIndex = i;
                            }
                            else
                            {
                                this.comboFinish.SelectedIndex = i;
                            }
                            return;
                        }
                    }
                }
            }
        }


        private void gridSequence_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Only Insert has an effect; every other key is ignored here.
                case Keys.Insert:
                    this.InsertStation();
                    break;
                default:
                    break;
            }
        }
    }
}
