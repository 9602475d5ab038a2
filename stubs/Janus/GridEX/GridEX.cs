// Stand-in for the Janus controls: the grid, on a DataGridView in virtual mode. Its rows are the objects of the data
// source (an IList, or a list source such as a DataTable), its columns the RootTable's columns in Position order
// (visible ones shown). Cells show and read text as GridEXCell does; an edit raises EditingCell, ParseEditValue,
// UpdatingCell, CellUpdated and RecordUpdated in the grid's order; Delete removes the selected rows' objects from the
// data source with DeletingRecords, DeletingRecord per row and RecordsDeleted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public class GridEX : DataGridView
    {
        private readonly List<GridEXRow> rows = new List<GridEXRow> ();
        private object dataSource;
        private string dataMember;
        private int row = -1;
        private int col = -1;
        private bool laying;
        private SelectionMode selectionMode;
        private InheritableBoolean rowHeaders;
        private bool alternatingColors;

        public GridEX ()
        {
            RootTable = new GridEXTable (this);
            BuiltInTexts = new Dictionary<GridEXBuiltInText, string> ();
            VirtualMode = true;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowEdit = InheritableBoolean.True;
            AllowDelete = InheritableBoolean.False;
            AllowAddNew = InheritableBoolean.False;
            SelectionMode = SelectionMode.SingleSelection;
        }

        #region Settings

        public GridEXTable RootTable { get; private set; }

        public Dictionary<GridEXBuiltInText, string> BuiltInTexts { get; private set; }

        public InheritableBoolean AllowEdit { get; set; }

        public InheritableBoolean AllowDelete { get; set; }

        public InheritableBoolean AllowAddNew { get; set; }

        public BoundMode BoundMode { get; set; }

        public UpdateMode UpdateMode { get; set; }

        public new BorderStyle BorderStyle { get; set; }

        public bool GroupByBoxVisible { get; set; }

        public NewRowPosition NewRowPosition { get; set; }

        public OfficeColorScheme OfficeColorScheme { get; set; }

        public VisualStyle VisualStyle { get; set; }

        public RowHeaderContent RowHeaderContent { get; set; }

        public bool AlternatingColors
        {
            get { return alternatingColors; }
            set
            {
                alternatingColors = value;
                AlternatingRowsDefaultCellStyle.BackColor = value ? Color.AliceBlue : Color.Empty;
            }
        }

        public InheritableBoolean RowHeaders
        {
            get { return rowHeaders; }
            set
            {
                rowHeaders = value;
                RowHeadersVisible = value == InheritableBoolean.True;
            }
        }

        /// <summary>By row: a click selects whole rows. Multiple: several rows or cells at once.</summary>
        public new SelectionMode SelectionMode
        {
            get { return selectionMode; }
            set
            {
                selectionMode = value;
                bool byRow = value == SelectionMode.SingleSelectionByRow || value == SelectionMode.MultipleSelectionByRow;
                base.SelectionMode = byRow ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
                MultiSelect = value == SelectionMode.MultipleSelection || value == SelectionMode.MultipleSelectionByRow;
            }
        }

        #endregion

        #region Data

        public new object DataSource
        {
            get { return dataSource; }
            set { SetDataBinding (value, dataMember); }
        }

        public new string DataMember
        {
            get { return dataMember; }
            set { SetDataBinding (dataSource, value); }
        }

        /// <summary>Binds the grid; with no columns yet, the columns are taken from the list's item properties.</summary>
        public void SetDataBinding (object source, string member)
        {
            dataSource = source;
            dataMember = member;
            if (RootTable.Columns.Count == 0 && source != null)
                RetrieveStructure ();
            Refetch ();
        }

        private IList List
        {
            get { return dataSource == null ? null : ListBindingHelper.GetList (dataSource, dataMember) as IList; }
        }

        /// <summary>Makes one column for each property of the data source's items.</summary>
        public void RetrieveStructure ()
        {
            laying = true;
            RootTable.Columns.Clear ();
            IList list = List;
            ITypedList typed = list as ITypedList;
            PropertyDescriptorCollection properties = typed != null ? typed.GetItemProperties (null)
                : TypeDescriptor.GetProperties (ListBindingHelper.GetListItemType (list));
            foreach (PropertyDescriptor property in properties)
            {
                GridEXColumn column = new GridEXColumn (property.Name);
                column.Caption = property.DisplayName;
                column.DataType = property.PropertyType;
                RootTable.Columns.Add (column);
            }
            laying = false;
            LayoutColumns ();
        }

        /// <summary>Reads the rows again from the data source.</summary>
        public void Refetch ()
        {
            rows.Clear ();
            IList list = List;
            if (list != null)
                for (int i = 0; i < list.Count; i++)
                    rows.Add (new GridEXRow (this, i, list[i]));
            if (row >= rows.Count)
                row = rows.Count - 1;
            if (row < 0 && rows.Count > 0)
                row = 0;
            LayoutColumns ();
        }

        /// <summary>Ends the edit in progress and shows the values again.</summary>
        public void UpdateData ()
        {
            EndEdit ();
            Invalidate ();
        }

        public new int RowCount
        {
            get { return rows.Count; }
        }

        public GridEXRow[] GetRows ()
        {
            return rows.ToArray ();
        }

        public GridEXRow[] GetDataRows ()
        {
            return rows.Where (r => r.RowType == RowType.Record).ToArray ();
        }

        /// <summary>The current row, or null.</summary>
        public GridEXRow GetRow ()
        {
            return GetRow (row);
        }

        public GridEXRow GetRow (int index)
        {
            return index >= 0 && index < rows.Count ? rows[index] : null;
        }

        /// <summary>Removes the selected rows' objects from the data source.</summary>
        public void Delete ()
        {
            GridEXSelectedItemCollection items = SelectedItems;
            IList list = List;
            if (items.Count == 0 || list == null)
                return;
            CancelEventArgs deleting = new CancelEventArgs ();
            OnDeletingRecords (deleting);
            if (deleting.Cancel)
                return;
            List<object> removed = new List<object> ();
            foreach (GridEXSelectedItem item in items)
            {
                RowActionCancelEventArgs e = new RowActionCancelEventArgs (item.GetRow ());
                OnDeletingRecord (e);
                if (!e.Cancel)
                    removed.Add (item.GetRow ().DataRow);
            }
            foreach (object o in removed)
                list.Remove (o);
            Refetch ();
            OnRecordsDeleted (EventArgs.Empty);
        }

        /// <summary>Makes the next row, from startRow in direction (1 down, -1 up) and wrapping round, that meets the
        /// condition the current row.</summary>
        public bool Find (GridEXFilterCondition condition, int startRow, int direction)
        {
            for (int i = 1; i <= rows.Count; i++)
            {
                int r = ((startRow + i * direction) % rows.Count + rows.Count) % rows.Count;
                if (condition.Evaluate (rows[r]))
                {
                    Row = r;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Current cell and selection

        /// <summary>The index of the current row, -1 when there is none.</summary>
        public int Row
        {
            get { return row; }
            set
            {
                row = value;
                ShowCurrentCell ();
            }
        }

        /// <summary>The Position of the current column.</summary>
        public int Col
        {
            get { return col < 0 && RootTable.Columns.Count > 0 ? 0 : col; }
            set
            {
                col = value;
                ShowCurrentCell ();
            }
        }

        public new GridEXRow CurrentRow
        {
            get { return GetRow (); }
        }

        public GridEXColumn CurrentColumn
        {
            get { return RootTable.Columns.GetColumnInPosition (Col); }
        }

        public GridEXSelectedItemCollection SelectedItems
        {
            get
            {
                GridEXSelectedItemCollection items = new GridEXSelectedItemCollection ();
                for (int r = 0; r < base.RowCount && r < rows.Count; r++)
                    if (Rows[r].Selected || Rows[r].Cells.Cast<DataGridViewCell> ().Any (c => c.Selected))
                        items.Add (new GridEXSelectedItem (rows[r]));
                return items;
            }
        }

        public void EnsureVisible (int rowIndex, GridEXColumn column)
        {
            if (IsHandleCreated && rowIndex >= 0 && rowIndex < base.RowCount && !Rows[rowIndex].Displayed)
                FirstDisplayedScrollingRowIndex = rowIndex;
        }

        internal bool IsCellSelected (int rowIndex, GridEXColumn column)
        {
            int index = ViewIndex (column);
            return index >= 0 && rowIndex >= 0 && rowIndex < base.RowCount && Rows[rowIndex].Cells[index].Selected;
        }

        private int ViewIndex (GridEXColumn column)
        {
            for (int i = 0; i < ColumnCount; i++)
                if (Columns[i].Tag == column)
                    return i;
            return -1;
        }

        private GridEXColumn ViewColumn (int index)
        {
            return index >= 0 && index < ColumnCount ? Columns[index].Tag as GridEXColumn : null;
        }

        private void ShowCurrentCell ()
        {
            int index = ViewIndex (CurrentColumn);
            if (laying || row < 0 || row >= base.RowCount || index < 0)
                return;
            laying = true;
            CurrentCell = Rows[row].Cells[index];
            laying = false;
        }

        /// <summary>Shows the visible columns in Position order and one view row per grid row.</summary>
        internal void LayoutColumns ()
        {
            if (laying)
                return;
            laying = true;
            Columns.Clear ();
            foreach (GridEXColumn column in RootTable.Columns.InPositionOrder ().Where (c => c.Visible))
            {
                DataGridViewTextBoxColumn view = new DataGridViewTextBoxColumn ();
                view.Name = column.Key;
                view.HeaderText = column.Caption;
                view.Width = Math.Max (column.Width, 5);
                view.Tag = column;
                view.ReadOnly = column.EditType == EditType.NoEdit;
                view.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (column.TextAlignment == TextAlignment.Far)
                    view.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                else if (column.TextAlignment == TextAlignment.Center)
                    view.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                Columns.Add (view);
            }
            base.RowCount = ColumnCount > 0 ? rows.Count : 0;
            laying = false;
            ShowCurrentCell ();
            Invalidate ();
        }

        #endregion

        #region View events

        protected override void OnCurrentCellChanged (EventArgs e)
        {
            GridEXColumn column = CurrentCell == null ? null : ViewColumn (CurrentCell.ColumnIndex);
            if (!laying && column != null)
            {
                row = CurrentCell.RowIndex;
                col = column.Position;
            }
            base.OnCurrentCellChanged (e);
        }

        protected override void OnCellValueNeeded (DataGridViewCellValueEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (column != null && e.RowIndex < rows.Count)
                e.Value = rows[e.RowIndex].Cells[column].Text;
            base.OnCellValueNeeded (e);
        }

        protected override void OnCellBeginEdit (DataGridViewCellCancelEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (AllowEdit != InheritableBoolean.True || column == null || column.EditType == EditType.NoEdit)
            {
                e.Cancel = true;
                return;
            }
            row = e.RowIndex;
            EditingCellEventArgs editing = new EditingCellEventArgs (column, rows[e.RowIndex].Cells[column].Value);
            OnEditingCell (editing);
            e.Cancel = editing.Cancel;
            base.OnCellBeginEdit (e);
        }

        protected override void OnCellValuePushed (DataGridViewCellValueEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (column != null && e.RowIndex < rows.Count)
                EditCell (rows[e.RowIndex], column, Convert.ToString (e.Value));
            base.OnCellValuePushed (e);
        }

        protected override void OnCellEndEdit (DataGridViewCellEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (column != null)
                OnCellEdited (new ColumnActionEventArgs (column));
            base.OnCellEndEdit (e);
        }

        /// <summary>Writes typed text to a cell as an edit in the grid does.</summary>
        private void EditCell (GridEXRow target, GridEXColumn column, string text)
        {
            row = target.RowIndex;
            GridEXCell cell = target.Cells[column];
            object parsed;
            if (!cell.TryParse (text, out parsed))
                return;
            ParseEditValueEventArgs parse = new ParseEditValueEventArgs (column, text, parsed);
            OnParseEditValue (parse);
            UpdatingCellEventArgs updating = new UpdatingCellEventArgs (column, parse.Value);
            OnUpdatingCell (updating);
            if (updating.Cancel)
                return;
            cell.Value = updating.Value;
            OnCellValueChanged (new ColumnActionEventArgs (column));
            OnCellUpdated (new ColumnActionEventArgs (column));
            OnRecordUpdated (EventArgs.Empty);
        }

        #endregion

        #region Grid events (overridden by derived grids)

        protected virtual void OnFormattingRow (RowLoadEventArgs e) { }
        protected virtual void OnLoadingRow (RowLoadEventArgs e) { }
        protected virtual void OnCancelingCellEdit (ColumnActionCancelEventArgs e) { }
        protected virtual void OnCellEditCanceled (ColumnActionEventArgs e) { }
        protected virtual void OnCellEdited (ColumnActionEventArgs e) { }
        protected virtual void OnCellUpdated (ColumnActionEventArgs e) { }
        protected virtual void OnCellValueChanged (ColumnActionEventArgs e) { }
        protected virtual void OnCancelingRowEdit (RowActionCancelEventArgs e) { }
        protected virtual void OnRowEditCanceled (RowActionEventArgs e) { }
        protected virtual void OnCurrentCellChanging (CurrentCellChangingEventArgs e) { }
        protected virtual void OnDeletingRecord (RowActionCancelEventArgs e) { }
        protected virtual void OnDeletingRecords (CancelEventArgs e) { }
        protected virtual void OnRecordsDeleted (EventArgs e) { }
        protected virtual void OnEditingCell (EditingCellEventArgs e) { }
        protected virtual void OnFirstChange (RowActionEventArgs e) { }
        protected virtual void OnParseEditValue (ParseEditValueEventArgs e) { }
        protected virtual void OnUpdatingCell (UpdatingCellEventArgs e) { }
        protected virtual void OnAddingRecord (CancelEventArgs e) { }
        protected virtual void OnRecordAdded (EventArgs e) { }
        protected virtual void OnUpdatingRecord (CancelEventArgs e) { }
        protected virtual void OnRecordUpdated (EventArgs e) { }
        protected virtual void OnGetNewRow (GetNewRowEventArgs e) { }
        protected virtual void OnDropDown (ColumnActionEventArgs e) { }
        protected virtual void OnDropDownHide (DropDownHideEventArgs e) { }
        protected virtual void OnEndCustomEdit (EndCustomEditEventArgs e) { }

        #endregion
    }
}
