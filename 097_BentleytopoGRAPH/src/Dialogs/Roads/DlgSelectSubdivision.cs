/*
 * Lists a stakeout's subdivisions in a grid, lets the user toggle each one's visibility in place,
 * and opens a per-subdivision editor on double-click. The load handler binds the subdivisions,
 * builds columns from the item type, hides them all, then shows six in a fixed order with only
 * Visible editable. Checkbox edits go straight into the bound objects and mark the road document
 * as changed, so OK only has to close the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Roads.HorizontalAlignment;
using Janus.Data;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using TextAlignment = Janus.Windows.GridEX.TextAlignment;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class DlgSelectSubdivision : DlgParent
    {
        /// <summary>
        /// Source of the listed subdivisions; also passed to the subdivision editor and used to
        /// reach the road document.
        /// </summary>
        private CPStakeout stakeout;
        
        public DlgSelectSubdivision(CPStakeout stakeout)
        {
            InitializeComponent();

            this.stakeout = stakeout;
        }
       
        private void DlgSelectSubdivision_Load(object sender, EventArgs e)
        {   
            // A separate list, so rows added or removed in the grid do not change
            // stakeout.SubDivisions, while field edits reach the same items.
            var gridSource = new BindingList<CPSubdivision>();
            gridSource.RaiseListChangedEvents = true;

            foreach (var subdivision in this.stakeout.SubDivisions)
            {
                gridSource.Add(subdivision);
            }

            this.cpGrid.SetDataBinding(gridSource, null);
            
            try
            {
                // Builds one column per public property of the bound type, which the code below
                // looks up by property name.
                this.cpGrid.RetrieveStructure();
            }
            catch (Exception)
            {
            }

            // Starts from a hidden, read-only grid so only the columns set up below appear and
            // none can be restored from the field chooser.
            foreach (GridEXColumn column in this.cpGrid.RootTable.Columns)
            {
                column.Visible = false;
                column.ShowInFieldChooser = false;
                column.EditType = EditType.NoEdit;
            }

            this.cpGrid.RootTable.Columns["Visible"].Position = 0;
            this.cpGrid.RootTable.Columns["Visible"].Caption = DlgSelectSubdivisionStrings.String1;
            this.cpGrid.RootTable.Columns["Visible"].Width = 50;
            this.cpGrid.RootTable.Columns["Visible"].EditType = EditType.CheckBox;
            this.cpGrid.RootTable.Columns["Visible"].Visible = true;

            this.cpGrid.RootTable.Columns["Name"].Position = 1;
            this.cpGrid.RootTable.Columns["Name"].Caption = DlgSelectSubdivisionStrings.String3;
            this.cpGrid.RootTable.Columns["Name"].Width = 100;
            this.cpGrid.RootTable.Columns["Name"].Visible = true;

            this.cpGrid.RootTable.Columns["InitialProgressive"].Position = 2;
            this.cpGrid.RootTable.Columns["InitialProgressive"].Caption = DlgSelectSubdivisionStrings.String3;
            this.cpGrid.RootTable.Columns["InitialProgressive"].Width = 100;
            this.cpGrid.RootTable.Columns["InitialProgressive"].Visible = true;
            // Three decimals with grouping, e.g. 1234.5 shows as 1,234.500 using the current
            // culture's separators.
            this.cpGrid.RootTable.Columns["InitialProgressive"].FormatString = "#,###,##0.000";
            this.cpGrid.RootTable.Columns["InitialProgressive"].TextAlignment = TextAlignment.Far;

            this.cpGrid.RootTable.Columns["EndProgressive"].Position = 3;
            this.cpGrid.RootTable.Columns["EndProgressive"].Caption = DlgSelectSubdivisionStrings.String4;
            this.cpGrid.RootTable.Columns["EndProgressive"].Width = 100;
            this.cpGrid.RootTable.Columns["EndProgressive"].Visible = true;
            this.cpGrid.RootTable.Columns["EndProgressive"].FormatString = "#,###,##0.000";
            this.cpGrid.RootTable.Columns["EndProgressive"].TextAlignment = TextAlignment.Far;

            this.cpGrid.RootTable.Columns["Interval"].Position = 4;
            this.cpGrid.RootTable.Columns["Interval"].Caption = DlgSelectSubdivisionStrings.String5;
            this.cpGrid.RootTable.Columns["Interval"].Width = 100;
            this.cpGrid.RootTable.Columns["Interval"].Visible = true;
            this.cpGrid.RootTable.Columns["Interval"].FormatString = "#,###,##0.000";
            this.cpGrid.RootTable.Columns["Interval"].TextAlignment = TextAlignment.Far;

            this.cpGrid.RootTable.Columns["Description"].Position = 5;
            this.cpGrid.RootTable.Columns["Description"].Caption = DlgSelectSubdivisionStrings.String6;
            this.cpGrid.RootTable.Columns["Description"].Width = 100;
            this.cpGrid.RootTable.Columns["Description"].Visible = true;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Nothing to commit here, because visibility edits already live in the bound objects.
            this.DialogResult = DialogResult.OK;
        }

        private void cpGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Responds only to a left double-click on a data cell, not on headers or empty space.
            if (e.Button == MouseButtons.Left && this.cpGrid.HitTest(e.X, e.Y) == GridArea.Cell)
            {
                this.cpGrid.RowPositionFromPoint(e.X, e.Y);
                var subdivision = (CPSubdivision)this.cpGrid.CurrentRow.DataRow;

                var dlg = new DlgSubdivision(this.stakeout, subdivision);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Reloads the displayed values from the bound objects so edits made in
                    // DlgSubdivision appear.
                    this.cpGrid.Refetch();
                }
            }
        }

        private void cpGrid_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            // Only Visible can change, as every other column is NoEdit; the change is recorded by
            // flagging the alignment's parent road document.
            if (e.Column.Key == "Visible")
            {
                ((CPGraphic.Document.CPGraphDocRoad)this.stakeout.HAlignment.Parent).Changed = true;
            }
        }
    }
}
