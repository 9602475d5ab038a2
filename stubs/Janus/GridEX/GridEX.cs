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
            BoundMode = BoundMode.Bound;
        }

        #region Settings

        public GridEXTable RootTable { get; set; }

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
            if (RootTable.Columns.Count == 0 && List != null)
                RetrieveStructure ();
            Refetch ();
        }

        /// <summary>The bound list; null while the source has no list of the member's name (a designer names the member
        /// before it adds the tables).</summary>
        private IList List
        {
            get
            {
                if (dataSource == null)
                    return null;
                try
                {
                    return ListBindingHelper.GetList (dataSource, dataMember) as IList;
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }
        }

        /// <summary>Makes one column for each browsable property of the data source's items.</summary>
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
                if (!property.IsBrowsable)
                    continue;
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
            if (bindingSuspended)
                return;
            rows.Clear ();
            IList list = List;
            if (list != null)
                for (int i = 0; i < list.Count; i++)
                    rows.Add (new GridEXRow (this, i, list[i]));
            foreach (GridEXRow loaded in rows)
                OnFormattingRow (new RowLoadEventArgs (loaded));
            if (row >= rows.Count)
                row = rows.Count - 1;
            if (row < 0 && rows.Count > 0)
                row = 0;
            LayoutColumns ();
        }

        /// <summary>Ends the edit in progress and shows the values again; false when the edit could not end.</summary>
        public bool UpdateData ()
        {
            bool ended = EndEdit ();
            Invalidate ();
            return ended;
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
                GridEXSelectedItemCollection items = new GridEXSelectedItemCollection (this);
                for (int r = 0; r < base.RowCount && r < rows.Count; r++)
                    if (Rows[r].Selected || Rows[r].Cells.Cast<DataGridViewCell> ().Any (c => c.Selected))
                        items.Add (new GridEXSelectedItem (rows[r]));
                return items;
            }
        }

        /// <summary>Scrolls the current row into view.</summary>
        public void EnsureVisible ()
        {
            EnsureVisible (Row);
        }

        public void EnsureVisible (int rowIndex)
        {
            EnsureVisible (rowIndex, null);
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

        #region Settings and calls of the other versions

        private GridEXLayout designTimeLayout;

        /// <summary>The designer's layout: the root table's columns its layout text lists (Columns/*: Key, Caption) are added.</summary>
        public GridEXLayout DesignTimeLayout
        {
            get { return designTimeLayout; }
            set
            {
                designTimeLayout = value;
                if (value == null || string.IsNullOrEmpty (value.LayoutString))
                    return;
                System.Xml.XmlDocument layout = new System.Xml.XmlDocument ();
                layout.LoadXml (value.LayoutString);
                foreach (System.Xml.XmlElement element in layout.SelectNodes ("//RootTable/Columns/*"))
                {
                    System.Xml.XmlNode caption = element.SelectSingleNode ("Caption");
                    GridEXColumn column = RootTable.Columns.Add (element.SelectSingleNode ("Key").InnerText);
                    column.Caption = caption == null ? column.Key : caption.InnerText;
                }
            }
        }

        public bool AutomaticSort { get; set; }

        public HideSelection HideSelection { get; set; }

        public bool AllowColumnDrag { get; set; }

        public bool AllowCardSizing { get; set; }

        public bool AutoEdit { get; set; }

        public bool RecordNavigator { get; set; }

        public bool KeepRowSettings { get; set; }

        public string SettingsKey { get; set; }

        public FocusStyle FocusStyle { get; set; }

        public NewRowEnterKeyBehavior NewRowEnterKeyBehavior { get; set; }

        public EnterKeyBehavior EnterKeyBehavior { get; set; }

        public CellSelectionMode CellSelectionMode { get; set; }

        public InheritableBoolean AllowRemoveColumns { get; set; }

        public GridLines GridLines { get; set; }

        public GridLineStyle GridLineStyle { get; set; }

        public new ScrollBars ScrollBars { get; set; }

        public Color TreeLineColor { get; set; }

        public int ScrollBarWidth { get; set; }

        public ImageList ImageList { get; set; }

        public GridEXFormatStyle FocusCellFormatStyle { get; } = new GridEXFormatStyle ();

        public GridEXFormatStyle SelectedFormatStyle { get; } = new GridEXFormatStyle ();

        public GridEXFormatStyle SelectedInactiveFormatStyle { get; } = new GridEXFormatStyle ();

        /// <summary>Whether the column captions show.</summary>
        public InheritableBoolean ColumnHeaders
        {
            get { return ColumnHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; }
            set { ColumnHeadersVisible = value != InheritableBoolean.False; }
        }

        /// <summary>EditOn while a cell is being edited; setting Inactive ends the edit.</summary>
        public new EditMode EditMode
        {
            get { return IsCurrentCellInEditMode ? EditMode.EditOn : EditMode.Inactive; }
            set
            {
                if (value == EditMode.Inactive)
                    EndEdit ();
                else
                    BeginEdit (false);
            }
        }

        /// <summary>Whether the current row holds an edit not yet written to its record.</summary>
        public bool DataChanged
        {
            get { return IsCurrentCellDirty || IsCurrentRowDirty; }
        }

        /// <summary>The number of records (data rows) the grid shows.</summary>
        public int RecordCount
        {
            get { return rows.Count (r => r.RowType == RowType.Record); }
        }

        /// <summary>Adds a row to an unbound grid; its cells hold their values by column key.</summary>
        public GridEXRow AddItem ()
        {
            if (dataSource == null)
                dataSource = new List<IDictionary<string, object>> ();
            IList list = List;
            list.Add (new Dictionary<string, object> ());
            // The row is added, not selected: the grid's own selection of its first row raises no SelectionChanged.
            addingItem = true;
            try
            {
                Refetch ();
            }
            finally
            {
                addingItem = false;
            }
            OnRecordAdded (EventArgs.Empty);
            return rows[rows.Count - 1];
        }

        private bool addingItem;

        protected override void OnSelectionChanged (EventArgs e)
        {
            if (!addingItem)
                base.OnSelectionChanged (e);
        }

        /// <summary>Removes the rows of an unbound grid.</summary>
        public void ClearItems ()
        {
            if (dataSource is List<IDictionary<string, object>>)
                List.Clear ();
            Refetch ();
        }

        /// <summary>Removes the columns.</summary>
        public void ClearStructure ()
        {
            RootTable.Columns.Clear ();
        }

        /// <summary>The current row's value of the column.</summary>
        public object GetValue (GridEXColumn column)
        {
            GridEXRow current = GetRow ();
            return current == null || column == null ? null : current.Cells[column].Value;
        }

        public object GetValue (string key)
        {
            return GetValue (RootTable.Columns[key]);
        }

        public object GetValue (int index)
        {
            return GetValue (RootTable.Columns[index]);
        }

        /// <summary>Writes the current row's value of the column as an edit does.</summary>
        public void SetValue (GridEXColumn column, object value)
        {
            GridEXRow current = GetRow ();
            if (current == null || column == null)
                return;
            current.Cells[column].Value = value;
            OnCellValueChanged (new ColumnActionEventArgs (column));
            Invalidate ();
        }

        public void SetValue (string key, object value)
        {
            SetValue (RootTable.Columns[key], value);
        }

        public void SetValue (int index, object value)
        {
            SetValue (RootTable.Columns[index], value);
        }

        private bool bindingSuspended;

        /// <summary>Stops reading the data source until ResumeBinding.</summary>
        public void SuspendBinding ()
        {
            bindingSuspended = true;
        }

        public void ResumeBinding ()
        {
            bindingSuspended = false;
            Refetch ();
        }

        public void ClearCellSelection ()
        {
            ClearSelection ();
        }

        /// <summary>The position of the row under the point, -1 when none.</summary>
        public int RowPositionFromPoint (int x, int y)
        {
            DataGridView.HitTestInfo hit = base.HitTest (x, y);
            return hit.RowIndex;
        }

        public int RowPositionFromPoint ()
        {
            Point p = PointToClient (Cursor.Position);
            return RowPositionFromPoint (p.X, p.Y);
        }

        /// <summary>The column under the point, or null.</summary>
        public GridEXColumn ColumnFromPoint (int x, int y)
        {
            return ViewColumn (base.HitTest (x, y).ColumnIndex);
        }

        public GridEXColumn ColumnFromPoint ()
        {
            Point p = PointToClient (Cursor.Position);
            return ColumnFromPoint (p.X, p.Y);
        }

        /// <summary>The part of the grid under the point.</summary>
        public new GridArea HitTest (int x, int y)
        {
            DataGridView.HitTestInfo hit = base.HitTest (x, y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    return GridArea.Cell;
                case DataGridViewHitTestType.ColumnHeader:
                    return GridArea.ColumnHeader;
                case DataGridViewHitTestType.RowHeader:
                    return GridArea.RowHeader;
                case DataGridViewHitTestType.None:
                    return GridArea.None;
                default:
                    return GridArea.Other;
            }
        }

        /// <summary>Shows a window listing the columns that can be shown or hidden.</summary>
        public void ShowFieldChooser (IWin32Window owner, string caption)
        {
            using (Form form = new Form ())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.StartPosition = FormStartPosition.CenterParent;
                GridEXFieldChooserControl chooser = new GridEXFieldChooserControl ();
                chooser.Dock = DockStyle.Fill;
                chooser.GridEX = this;
                form.Controls.Add (chooser);
                form.ShowDialog (owner);
            }
        }

        internal void SelectRow (int position, bool selected)
        {
            if (position >= 0 && position < base.RowCount)
                Rows[position].Selected = selected;
        }

        internal void RowEdited (GridEXRow edited)
        {
            Invalidate ();
            OnRecordUpdated (EventArgs.Empty);
        }

        internal void FormatRow (GridEXRow formatted)
        {
            OnFormattingRow (new RowLoadEventArgs (formatted));
            Invalidate ();
        }

        #endregion

        #region View events

        protected override void OnColumnWidthChanged (DataGridViewColumnEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.Column.Index);
            if (!laying && column != null)
            {
                SizingColumnEventArgs sizing = new SizingColumnEventArgs (column, e.Column.Width);
                OnSizingColumn (sizing);
                laying = true;
                if (!sizing.Cancel)
                    column.Width = e.Column.Width;
                else
                    e.Column.Width = column.Width;
                laying = false;
            }
            base.OnColumnWidthChanged (e);
        }

        protected override void OnColumnHeaderMouseClick (DataGridViewCellMouseEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (column != null)
                OnColumnHeaderClick (new ColumnActionEventArgs (column));
            base.OnColumnHeaderMouseClick (e);
        }

        protected override void OnCellDoubleClick (DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < rows.Count)
                OnRowDoubleClick (new RowActionEventArgs (rows[e.RowIndex]));
            base.OnCellDoubleClick (e);
        }

        protected override void OnCellFormatting (DataGridViewCellFormattingEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (column != null && e.RowIndex >= 0 && e.RowIndex < rows.Count)
            {
                GridEXRow shown = rows[e.RowIndex];
                ApplyStyle (e.CellStyle, shown.RowStyle);
                ApplyStyle (e.CellStyle, shown.Cells[column].FormatStyle);
            }
            base.OnCellFormatting (e);
        }

        private static void ApplyStyle (DataGridViewCellStyle cell, GridEXFormatStyle style)
        {
            if (style == null)
                return;
            if (!style.BackColor.IsEmpty)
                cell.BackColor = style.BackColor;
            if (!style.ForeColor.IsEmpty)
                cell.ForeColor = style.ForeColor;
            if (style.Font != null)
                cell.Font = style.Font;
        }

        protected override void OnCellToolTipTextNeeded (DataGridViewCellToolTipTextNeededEventArgs e)
        {
            GridEXColumn column = ViewColumn (e.ColumnIndex);
            if (column != null && e.RowIndex >= 0 && e.RowIndex < rows.Count)
                e.ToolTipText = rows[e.RowIndex].Cells[column].ToolTipText ?? e.ToolTipText;
            base.OnCellToolTipTextNeeded (e);
        }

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

        #region Grid events (overridden by derived grids; each raises its event)

        public event RowLoadEventHandler FormattingRow;
        public event RowLoadEventHandler LoadingRow;
        public event ColumnActionCancelEventHandler CancelingCellEdit;
        public event ColumnActionEventHandler CellEditCanceled;
        public event ColumnActionEventHandler CellEdited;
        public event ColumnActionEventHandler CellUpdated;
        public new event ColumnActionEventHandler CellValueChanged;
        public event RowActionCancelEventHandler CancelingRowEdit;
        public event RowActionEventHandler RowEditCanceled;
        public event CurrentCellChangingEventHandler CurrentCellChanging;
        public event RowActionCancelEventHandler DeletingRecord;
        public event CancelEventHandler DeletingRecords;
        public event EventHandler RecordsDeleted;
        public event EditingCellEventHandler EditingCell;
        public event RowActionEventHandler FirstChange;
        public event ParseEditValueEventHandler ParseEditValue;
        public event UpdatingCellEventHandler UpdatingCell;
        public event CancelEventHandler AddingRecord;
        public event EventHandler RecordAdded;
        public event CancelEventHandler UpdatingRecord;
        public event EventHandler RecordUpdated;
        public event GetNewRowEventHandler GetNewRow;
        public event ColumnActionEventHandler DropDown;
        public event DropDownHideEventHandler DropDownHide;
        public event EndCustomEditEventHandler EndCustomEdit;
        public event SizingColumnEventHandler SizingColumn;
        public event ColumnActionEventHandler ColumnMoved;
        public event ColumnActionEventHandler ColumnVisibleChanged;
        public event ColumnActionEventHandler ColumnHeaderClick;
        public event RowActionEventHandler RowDoubleClick;

        protected virtual void OnFormattingRow (RowLoadEventArgs e) { FormattingRow?.Invoke (this, e); }
        protected virtual void OnLoadingRow (RowLoadEventArgs e) { LoadingRow?.Invoke (this, e); }
        protected virtual void OnCancelingCellEdit (ColumnActionCancelEventArgs e) { CancelingCellEdit?.Invoke (this, e); }
        protected virtual void OnCellEditCanceled (ColumnActionEventArgs e) { CellEditCanceled?.Invoke (this, e); }
        protected virtual void OnCellEdited (ColumnActionEventArgs e) { CellEdited?.Invoke (this, e); }
        protected virtual void OnCellUpdated (ColumnActionEventArgs e) { CellUpdated?.Invoke (this, e); }
        protected virtual void OnCellValueChanged (ColumnActionEventArgs e) { CellValueChanged?.Invoke (this, e); }
        protected virtual void OnCancelingRowEdit (RowActionCancelEventArgs e) { CancelingRowEdit?.Invoke (this, e); }
        protected virtual void OnRowEditCanceled (RowActionEventArgs e) { RowEditCanceled?.Invoke (this, e); }
        protected virtual void OnCurrentCellChanging (CurrentCellChangingEventArgs e) { CurrentCellChanging?.Invoke (this, e); }
        protected virtual void OnDeletingRecord (RowActionCancelEventArgs e) { DeletingRecord?.Invoke (this, e); }
        protected virtual void OnDeletingRecords (CancelEventArgs e) { DeletingRecords?.Invoke (this, e); }
        protected virtual void OnRecordsDeleted (EventArgs e) { RecordsDeleted?.Invoke (this, e); }
        protected virtual void OnEditingCell (EditingCellEventArgs e) { EditingCell?.Invoke (this, e); }
        protected virtual void OnFirstChange (RowActionEventArgs e) { FirstChange?.Invoke (this, e); }
        protected virtual void OnParseEditValue (ParseEditValueEventArgs e) { ParseEditValue?.Invoke (this, e); }
        protected virtual void OnUpdatingCell (UpdatingCellEventArgs e) { UpdatingCell?.Invoke (this, e); }
        protected virtual void OnAddingRecord (CancelEventArgs e) { AddingRecord?.Invoke (this, e); }
        protected virtual void OnRecordAdded (EventArgs e) { RecordAdded?.Invoke (this, e); }
        protected virtual void OnUpdatingRecord (CancelEventArgs e) { UpdatingRecord?.Invoke (this, e); }
        protected virtual void OnRecordUpdated (EventArgs e) { RecordUpdated?.Invoke (this, e); }
        protected virtual void OnGetNewRow (GetNewRowEventArgs e) { GetNewRow?.Invoke (this, e); }
        protected virtual void OnDropDown (ColumnActionEventArgs e) { DropDown?.Invoke (this, e); }
        protected virtual void OnDropDownHide (DropDownHideEventArgs e) { DropDownHide?.Invoke (this, e); }
        protected virtual void OnEndCustomEdit (EndCustomEditEventArgs e) { EndCustomEdit?.Invoke (this, e); }
        protected virtual void OnSizingColumn (SizingColumnEventArgs e) { SizingColumn?.Invoke (this, e); }
        protected virtual void OnColumnMoved (ColumnActionEventArgs e) { ColumnMoved?.Invoke (this, e); }
        protected virtual void OnColumnVisibleChanged (ColumnActionEventArgs e) { ColumnVisibleChanged?.Invoke (this, e); }
        protected virtual void OnColumnHeaderClick (ColumnActionEventArgs e) { ColumnHeaderClick?.Invoke (this, e); }
        protected virtual void OnRowDoubleClick (RowActionEventArgs e) { RowDoubleClick?.Invoke (this, e); }

        #endregion
    }
}
