/*
 * Extends the grid's keyboard handling for full-row selection with at least one row. Home and End
 * jump to the first or last cell. Shift+Home and Shift+End mark the rows from the current one to
 * that end. It also adds a hit test for a click inside a check box cell's content.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bentley.PointCloud
{
    [System.Reflection.DefaultMember("Item")]
    public class MyDataGridView : DataGridView
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Other selection modes and an empty grid go to the base handling, which also keeps
            // this[0, 0] from being indexed when there are no rows.
            if (this.SelectionMode == DataGridViewSelectionMode.FullRowSelect && Rows.Count > 0)
            {
                if (keyData == Keys.Home)
                {
                    ClearSelection();
                    // Only reached when the grid has at least one row.
                    CurrentCell = this[0, 0];
                    CurrentCell.Selected = true;
                    return true;
                }
                else if (keyData == Keys.End)
                {
                    ClearSelection();
                    CurrentCell = this[Columns.Count - 1, Rows.Count - 1];
                    CurrentCell.Selected = true;
                    return true;
                }
                else if (keyData == (Keys.Shift | Keys.Home))
                {
                    // The row is read before CurrentCell moves, since moving it changes
                    // CurrentRow; from row 3 the loop marks rows 3, 2, 1 and 0. The selection is
                    // not cleared, so earlier picks stay.
                    int row = CurrentRow.Index;
                    CurrentCell = this[0, 0];
                    for (int i = row; i >= 0; i--)
                    {
                        this[0, i].Selected = true;
                    }
                    return true;
                }
                else if (keyData == (Keys.Shift | Keys.End))
                {
                    int row = CurrentRow.Index;
                    CurrentCell = this[Columns.Count - 1, Rows.Count - 1];
                    for (int i = row; i <= Rows.Count - 1; i++)
                    {
                        this[0, i].Selected = true;
                    }
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool IsInsideCheckBox(DataGridViewCellMouseEventArgs e)
        {
            // Both ContentBounds and e.Location are in cell coordinates. The strict comparisons
            // treat a click on the box's edge as outside, and a cell that is not a check box gives
            // false.
            DataGridViewCheckBoxCell checkBox = this.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
            if (checkBox != null)
            {
                Rectangle rect = checkBox.ContentBounds;
                Point clickPoint = e.Location;
                return (clickPoint.X > rect.Left && clickPoint.X < rect.Right && clickPoint.Y < rect.Bottom && clickPoint.Y > rect.Top);
            }
            return false;
        }

    }
}
