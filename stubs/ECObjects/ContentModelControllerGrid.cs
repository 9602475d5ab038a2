// Stand-in for the EC presentation framework: makes an observed grid editable: a cell value the user changes is
// written to the instance's property (and the cell shows what the property then holds); a click on a column header
// sorts by that column (again: the other way); a right click on a cell selects it and shows a menu with CellCopy
// and CellPaste, which the CellMenuRequested handlers may change.
using System;
using System.Windows.Forms;
using Bentley.EC.Presentation.PersistenceIntegration.Query;
using Bentley.EC.Presentation.PresentationElements;
using Bentley.ECObjects.Instance;

namespace Bentley.EC.Presentation.View
{
    public class ContentModelControllerGrid
    {
        private readonly ContentModelObserverGrid m_observer;
        private readonly bool m_editable;

        public event EventHandler<MenuEventArgs> CellMenuRequested;

        private ContentModelControllerGrid (ContentModelObserverGrid observer, bool editable)
        {
            m_observer = observer;
            m_editable = editable;
            DataGridView grid = observer.Grid.Grid;
            grid.ReadOnly = !editable;
            grid.CellValueChanged += OnCellValueChanged;
            grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            grid.CellMouseClick += OnCellMouseClick;
        }

        public static ContentModelControllerGrid Control (ContentModelObserverGrid observer, bool editable)
        {
            return new ContentModelControllerGrid (observer, editable);
        }

        private void OnCellValueChanged (object sender, DataGridViewCellEventArgs e)
        {
            if (m_observer.Loading || !m_editable || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            IECInstance instance = m_observer.GetHeavyweightInstanceFromRowIndex (e.RowIndex);
            IECPropertyValue value = null == instance ? null : m_observer.GetField (e.ColumnIndex).GetPropertyValue (instance);
            if (null == value)
                return;
            DataGridViewCell cell = m_observer.Grid.Grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            value.NativeValue = cell.Value;
            object shown = value.IsNull ? null : value.NativeValue;
            if (!Equals (shown, cell.Value))
                cell.Value = shown;
        }

        private void OnColumnHeaderMouseClick (object sender, DataGridViewCellMouseEventArgs e)
        {
            FieldDisplayInfo field = m_observer.GetField (e.ColumnIndex);
            bool ascending = !(m_observer.SortOrder.Count > 0 && m_observer.SortOrder[0].Name == field.Name && m_observer.SortOrder[0].SortAscending);
            m_observer.SortOrder.Clear ();
            m_observer.SortOrder.Add (new SortField (field.Name, ascending));
            m_observer.ReloadModel ();
        }

        private void OnCellMouseClick (object sender, DataGridViewCellMouseEventArgs e)
        {
            if (MouseButtons.Right != e.Button || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridView grid = m_observer.Grid.Grid;
            grid.CurrentCell = grid[e.ColumnIndex, e.RowIndex];
            ShowCellMenu (grid.PointToClient (Cursor.Position));
        }

        /// <summary>Builds the cell menu, lets the handlers change it and shows it at the point of the grid.</summary>
        public ContextMenuStrip ShowCellMenu (System.Drawing.Point location)
        {
            DataGridView grid = m_observer.Grid.Grid;
            ContextMenuStrip menu = new ContextMenuStrip ();
            menu.Items.Add (new ToolStripMenuItem ("Copy", null, (s, e) => { if (null != grid.CurrentCell) Clipboard.SetText (Convert.ToString (grid.CurrentCell.FormattedValue)); }) { Name = "CellCopy" });
            menu.Items.Add (new ToolStripMenuItem ("Paste", null, (s, e) => { if (null != grid.CurrentCell && !grid.CurrentCell.ReadOnly) grid.CurrentCell.Value = grid.CurrentCell.ParseFormattedValue (Clipboard.GetText (), grid.CurrentCell.InheritedStyle, null, null); }) { Name = "CellPaste" });
            CellMenuRequested?.Invoke (this, new MenuEventArgs (menu));
            menu.Show (grid, location);
            return menu;
        }
    }
}
