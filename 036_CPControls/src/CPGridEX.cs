/*
 * Extends the GridEX grid with column set-up helpers, saving and restoring of column layout,
 * clipboard copy, cut and paste, find and replace, export to an Excel file or tab-separated text,
 * and undo recording. OnKeyDown routes keyboard shortcuts to the clipboard and find/replace
 * methods. Paste parses clipboard text into a string DataTable, grows the bound list when needed,
 * then writes each value into the bound object's property by reflection, converted by the column's
 * DataTypeCode. For undo, OnEditingCell stores the old cell value in UndoManager, and
 * OnCellUpdated, OnRecordAdded and OnRecordsDeleted push entries to it, with deletions gathered
 * per batch in DeletedRowsUndoCollection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SysaNix;
using CPControls.UndoRedo;
using TortaTix.General;
using TortaTix.Surveying;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.Export;

using System.Collections.Generic;
using System.Data;

using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using Bentley.Internal.MicroStation;

namespace CPControls
{
    /// <summary>
    /// Grid control whose undo manager, clipboard flags and find/replace flags are set in the
    /// constructor; it must be bound to a list data source for Paste to write values.
    /// </summary>
    public class CPGridEX : GridEX
    {
        #region Fields

        /// <summary>Event save grid for undo/redo manager</summary>
        public event GridPushUndoEventHandler PushUndoEvent;
        /// <summary>
        /// Receives the grid itself. PushUndoEvent is raised before a cell-modified or row-added
        /// undo entry is pushed, and after a batch of deleted rows is pushed.
        /// </summary>
        public delegate void GridPushUndoEventHandler(CPGridEX grid);
        
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Properties

        ///<summary>Configuration name</summary>
        public string ConfigName { get; set; }
        
        /// <summary>
        /// Created in the constructor for this grid. It supplies PreviousCellValue, ParentObject
        /// and the undo and redo stacks used by the edit and record overrides; the public setter
        /// can replace it, and HasUndo, HasRedo and the overrides all need it to be non-null.
        /// </summary>
        public CPUndoGridManager UndoManager
        {
            get;
            set;
        }

        /// <summary>
        /// Null until the first OnDeletingRecords call, which replaces it with an empty collection
        /// at the start of each delete batch; OnDeletingRecord fills it and OnRecordsDeleted pushes
        /// it.
        /// </summary>
        private CPUndoGridCollection DeletedRowsUndoCollection
        {
            get;
            set;
        }

        /// <summary>
        /// True when UndoManager's undo stack holds at least one entry.
        /// </summary>
        public bool HasUndo
        {
            get { return UndoManager.UndoStack.Count > 0; }
        }

        /// <summary>
        /// True when UndoManager's redo stack holds at least one entry.
        /// </summary>
        public bool HasRedo
        {
            get { return UndoManager.RedoStack.Count > 0; }
        }

        /// <summary>
        /// DefaultValue only guides the designer; the constructor is what actually sets this to
        /// true. When false, Copy, Cut and Paste return at once.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowCutCopyPaste { get; set; }

        /// <summary>
        /// When false, the Ctrl+F and Ctrl+H dialogs are not opened.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowFindReplace { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent applies the grid's look before the undo manager is created, and the
        /// manager is given this grid.
        /// </summary>
        public CPGridEX()
        {
            AllowCutCopyPaste = true;
            AllowFindReplace = true;
            this.InitializeComponent();
            this.UndoManager = new CPUndoGridManager(this);
        }

        /// <summary>
        /// Runs base creation first, then replaces the library's built-in captions with the
        /// CPGridEXStrings texts; in design mode the library's own texts are left as they are.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if(this.DesignMode == false)
            {
                this.BuiltInTexts[GridEXBuiltInText.CalendarNoneButton] = CPGridEXStrings.CalendarNoneButton;
                this.BuiltInTexts[GridEXBuiltInText.CalendarTodayButton] = CPGridEXStrings.CalendarTodayButton;
                this.BuiltInTexts[GridEXBuiltInText.DropDownCancelButton] = CPGridEXStrings.DropDownCancelButton;
                this.BuiltInTexts[GridEXBuiltInText.DropDownOkButton] = CPGridEXStrings.DropDownOkButton;
                this.BuiltInTexts[GridEXBuiltInText.EmptyGridInfo] = CPGridEXStrings.EmptyGridInfo;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionBeginsWith] = CPGridEXStrings.FilterRowConditionBeginsWith;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionClear] = CPGridEXStrings.FilterRowConditionClear;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionContains] = CPGridEXStrings.FilterRowConditionContains;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionEndsWith] = CPGridEXStrings.FilterRowConditionEndsWith;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionEqual] = CPGridEXStrings.FilterRowConditionEqual;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionGreaterThan] = CPGridEXStrings.FilterRowConditionGreaterThan;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionGreaterThanOrEqual] = CPGridEXStrings.FilterRowConditionGreaterThanOrEqual;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionIsEmpty] = CPGridEXStrings.FilterRowConditionIsEmpty;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionLessThan] = CPGridEXStrings.FilterRowConditionLessThan;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionLessThanOrEqual] = CPGridEXStrings.FilterRowConditionLessThanOrEqual;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionNotContains] = CPGridEXStrings.FilterRowConditionNotContains;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionNotEqual] = CPGridEXStrings.FilterRowConditionNotEqual;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowConditionNotIsEmpty] = CPGridEXStrings.FilterRowConditionNotIsEmpty;
                this.BuiltInTexts[GridEXBuiltInText.FilterRowInfoText] = CPGridEXStrings.FilterRowInfoText;
                this.BuiltInTexts[GridEXBuiltInText.GroupByBoxInfo] = CPGridEXStrings.GroupByBoxInfo;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateBeyondNextMonth] = CPGridEXStrings.OutlookDateBeyondNextMonth;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateEarlierThisMonth] = CPGridEXStrings.OutlookDateEarlierThisMonth;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateEmpty] = CPGridEXStrings.OutlookDateEmpty;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateLastMonth] = CPGridEXStrings.OutlookDateLastMonth;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateLastWeek] = CPGridEXStrings.OutlookDateLastWeek;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateLaterThisMonth] = CPGridEXStrings.OutlookDateLaterThisMonth;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateNextMonth] = CPGridEXStrings.OutlookDateNextMonth;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateNextWeek] = CPGridEXStrings.OutlookDateNextWeek;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateOlder] = CPGridEXStrings.OutlookDateOlder;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateThreeWeeksAgo] = CPGridEXStrings.OutlookDateThreeWeeksAgo;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateThreeWeeksAway] = CPGridEXStrings.OutlookDateThreeWeeksAway;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateToday] = CPGridEXStrings.OutlookDateToday;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateTomorrow] = CPGridEXStrings.OutlookDateTomorrow;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateTwoWeeksAgo] = CPGridEXStrings.OutlookDateTwoWeeksAgo;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateTwoWeeksAway] = CPGridEXStrings.OutlookDateTwoWeeksAway;
                this.BuiltInTexts[GridEXBuiltInText.OutlookDateYesterday] = CPGridEXStrings.OutlookDateYesterday;
                this.BuiltInTexts[GridEXBuiltInText.RecordNavigator] = CPGridEXStrings.RecordNavigator;
                this.BuiltInTexts[GridEXBuiltInText.RecordNavigatorError] = CPGridEXStrings.RecordNavigatorError;
            }
        }

        #endregion

        #region Columns

        /// <summary>
        /// Shared by the public Set...Column helpers. The column is looked up by key in RootTable,
        /// so it must already exist there. A position or width of -1 keeps the column's current
        /// value. allowRemove sets both AllowRemove and ShowInFieldChooser, so a column that cannot
        /// be removed is also left out of the field chooser.
        /// </summary>
        private GridEXColumn SetColumnProperties(string key, string caption, int position, int width, bool visible, bool allowRemove,
                                                 ColumnType columnType, EditType editType)
        {
            GridEXColumn col = this.RootTable.Columns[key];

            col.Caption = caption;

            if(position != -1)
            {
                col.Position = position;
            }

            if(width != -1)
            {
                col.Width = width;
            }

            col.Visible = visible;
            col.AllowRemove = allowRemove ? InheritableBoolean.True : InheritableBoolean.False;
            col.ColumnType = columnType;
            col.EditType = editType;
            col.ShowInFieldChooser = allowRemove;

            return col;
        }

        /// <summary>
        /// Clears the caption, hides the column, blocks removal and editing, and keeps it out of
        /// the field chooser; because both are -1, position and width stay unchanged.
        /// </summary>
        public GridEXColumn HideColumn(string key)
        {
            return this.SetColumnProperties(key, "", -1, -1, false, false, ColumnType.Text, EditType.NoEdit);
        }

        /// <summary>
        /// Changes only Visible, so captions, widths, positions and edit types are kept and a later
        /// Set...Column call can show a column again.
        /// </summary>
        public void HideAllColumns()
        {
            foreach(GridEXColumn col in this.RootTable.Columns)
            {
                col.Visible = false;
            }
        }

        /// <summary>
        /// Plain text column; by default visible, removable and edited in a text box.
        /// </summary>
        public GridEXColumn SetTextColumn(string key, string caption, int position, int width,
                                          bool visible = true, bool allowRemove = true, EditType editType = EditType.TextBox)
        {
            return this.SetColumnProperties(key, caption, position, width, visible, allowRemove, ColumnType.Text, editType);
        }

        /// <summary>
        /// Sets the unit and precision on the converter TypeDescriptor returns for CPAngle, and
        /// also stores them in the column's Tag as a CPTagColumnAngle. The cast needs that
        /// converter to be a CPAngleConverter, otherwise it throws InvalidCastException. The column
        /// is text-typed and right-aligned.
        /// </summary>
        public GridEXColumn SetAngleColumn(string key, string caption, int position, int width, AngularUnit angularUnit, int precision,
                                           bool visible = true, bool allowRemove = true, EditType editType = EditType.TextBox)
        {
            CPAngleConverter converter = (CPAngleConverter)TypeDescriptor.GetConverter(typeof(CPAngle));

            converter.AngularUnit = angularUnit;
            converter.Precision = precision;

            GridEXColumn col = this.SetColumnProperties(key, caption, position, width, visible, allowRemove, ColumnType.Text, editType);
            col.Tag = new CPTagColumnAngle(angularUnit, precision);
            col.TextAlignment = TextAlignment.Far;

            return col;
        }

        /// <summary>
        /// Same pattern as SetAngleColumn, but for CPAzimuth: configures the CPAzimuthConverter and
        /// tags the column with a CPTagColumnAzimuth.
        /// </summary>
        public GridEXColumn SetAzimuthColumn(string key, string caption, int position, int width, AngularUnit angularUnit,
                                             int precision, bool visible = true, bool allowRemove = true,
                                             EditType editType = EditType.TextBox)
        {
            CPAzimuthConverter converter = (CPAzimuthConverter)TypeDescriptor.GetConverter(typeof(CPAzimuth));

            converter.AngularUnit = angularUnit;
            converter.Precision = precision;

            GridEXColumn col = this.SetColumnProperties(key, caption, position, width, visible, allowRemove, ColumnType.Text, editType);
            col.Tag = new CPTagColumnAzimuth(angularUnit, precision);
            col.TextAlignment = TextAlignment.Far;

            return col;
        }

        /// <summary>
        /// Right-aligned numeric column whose Tag records the precision. precision must be zero or
        /// more, since the String constructor throws on a negative count.
        /// </summary>
        public GridEXColumn SetDimensionColumn(string key, string caption, int position, int width, int precision,
                                               bool visible = true, bool allowRemove = true, EditType editType = EditType.TextBox)
        {
            GridEXColumn col = this.SetColumnProperties(key, caption, position, width, visible, allowRemove, ColumnType.Text, editType);
            col.Tag = new CPTagColumnDimension(precision);
            col.TextAlignment = TextAlignment.Far;
            // Group separators plus precision fixed decimals; for example, precision 3 gives
            // "#,###,##0.000", so 1234.5 shows as 1,234.500.
            col.FormatString = "#,###,##0." + new String('0', precision);
            return col;
        }

        /// <summary>
        /// valueTextList is a flat list of pairs: a stored value at each even index and its display
        /// text at the next index, for example { 1, "One", 2, "Two" } gives two entries. Its length
        /// must be even and each text element non-null, because index i + 1 is read and ToString is
        /// called on it. Null leaves an empty value list.
        /// </summary>
        public GridEXColumn SetComboColumn(string key, string caption, int position, int width, object[] valueTextList,
                                           bool visible = true, bool allowRemove = true)
        {
            GridEXColumn col = this.SetColumnProperties(key, caption, position, width, visible, allowRemove, ColumnType.Text, EditType.Combo);

            col.HasValueList = true;
            // Earlier entries are removed first, so calling this again replaces the list instead
            // of adding to it.
            col.ValueList.Clear();

            if(valueTextList != null)
            {
                for(int i = 0; i < valueTextList.Length; i += 2)
                {
                    col.ValueList.Add(valueTextList[i], valueTextList[i + 1].ToString());
                }
            }

            return col;
        }

        /// <summary>
        /// Same value-list handling as SetComboColumn, but with EditType.DropDownList instead of
        /// Combo.
        /// </summary>
        public GridEXColumn SetDropDownListColumn(string key, string caption, int position, int width, object[] valueTextList,
                                                  bool visible = true, bool allowRemove = true)
        {
            GridEXColumn col = this.SetColumnProperties(key, caption, position, width, visible, allowRemove, ColumnType.Text,
                                                        EditType.DropDownList);

            col.HasValueList = true;
            col.ValueList.Clear();

            if(valueTextList != null)
            {
                for(int i = 0; i < valueTextList.Length; i += 2)
                {
                    col.ValueList.Add(valueTextList[i], valueTextList[i + 1].ToString());
                }
            }

            return col;
        }

        /// <summary>
        /// Changes only the edit type; caption, visibility and the rest of the column settings are
        /// kept.
        /// </summary>
        public void SetReadOnlyColumn(string key)
        {
            GridEXColumn col = this.RootTable.Columns[key];
            col.EditType = EditType.NoEdit;
        }

        #endregion

        #region Properties management

        /// <summary>
        /// Returns a snapshot of the layout: visible columns first in position order, then hidden
        /// ones in position order, each with key, visibility, width and position. Returns null when
        /// there is no RootTable. Each column is placed in the slot at its Position, so every
        /// Position must be below the column count, and two columns with the same Position leave
        /// only the later one. For example, A (position 0, shown), B (1, hidden) and C (2, shown)
        /// give A, C, B.
        /// </summary>
        public CPGridExColumnPropertiesCollection GetGridColumnsProperties()
        {
            if(this.RootTable == null)
            {
                return null;
            }

            List<CPGridExColumnProperties> colsMax = new List<CPGridExColumnProperties>();
            List<CPGridExColumnProperties> colsNotVisible = new List<CPGridExColumnProperties>();

            // One placeholder per column in each list, so the position slots exist before they are
            // filled.
            for(int i = 0; i < this.RootTable.Columns.Count; i++)
            {
                colsMax.Add(new CPGridExColumnProperties());
                colsNotVisible.Add(new CPGridExColumnProperties());
            }

            foreach(GridEXColumn col in this.RootTable.Columns)
            {
                if(col.Visible)
                {
                    colsMax[col.Position] = new CPGridExColumnProperties(col.Key, col.Visible, col.Width, col.Position);
                }
                else
                {
                    colsNotVisible[col.Position] = new CPGridExColumnProperties(col.Key, col.Visible, col.Width, col.Position);
                }
            }

            //recupperation des proprietés des colonnes visible
            for(int i = this.RootTable.Columns.Count - 1; i >= 0; i--)
            {
                // Slots still holding a placeholder with a null or empty Id had no column at that
                // position and are dropped; the loop runs from the end so RemoveAt does not shift
                // slots not yet checked.
                if(String.IsNullOrEmpty(colsMax[i].Id))
                {
                    colsMax.RemoveAt(i);
                }
                if(String.IsNullOrEmpty(colsNotVisible[i].Id))
                {
                    colsNotVisible.RemoveAt(i);
                }
            }

            // Visible entries come before hidden ones in the collection that is returned.
            CPGridExColumnPropertiesCollection all = new CPGridExColumnPropertiesCollection(colsMax);
            all.AddRange(colsNotVisible);

            return all;
        }

        /// <summary>
        /// Reapplies a layout from GetGridColumnsProperties. columns must hold an entry for every
        /// column key, since the found entry is used without a null check. After the values are
        /// copied, the Columns collection is rebuilt in Position order, so the positions should run
        /// 0 to count - 1 with no repeats for every column to be added back. Null leaves the grid
        /// unchanged.
        /// </summary>
        public void SetGridColumnsProperties(CPGridExColumnPropertiesCollection columns)
        {
            if(columns != null)
            {
                //recuperation des propriétés sauvegardées
                foreach(GridEXColumn gridExCol in this.RootTable.Columns)
                {
                    // Saved entries are matched to columns by Id equal to the column Key.
                    CPGridExColumnProperties prop = columns.Find(x => x.Id == gridExCol.Key);

                    //mets a jour les propriéte de gridEX avec celle de sauvegardees
                    gridExCol.Position = prop.Position;
                    gridExCol.Width = prop.Width;
                    gridExCol.Visible = prop.Visible;
                }

                //recupperation des proprietés des colonnes et application a gridEX
                List<GridEXColumn> listGridExColumn = new List<GridEXColumn>();

                // The columns are copied out first because clearing the collection below would
                // otherwise lose them.
                foreach(GridEXColumn col in this.RootTable.Columns)
                {
                    listGridExColumn.Add(col);
                }

                this.RootTable.Columns.Clear();

                // For each position i, the first column whose Position equals i is added, so the
                // collection order follows the saved positions.
                for(int i = 0; i < listGridExColumn.Count; i++)
                {
                    for(int j = 0; j < listGridExColumn.Count; j++)
                    {
                        if(listGridExColumn[j].Position == i)
                        {
                            this.RootTable.Columns.Add(listGridExColumn[j]);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the saved position, width and visibility like the other overload, but leaves the
        /// Columns collection as it is and fills the caller's list with the columns in Position
        /// order. The list is cleared first; when columns is null the list is not touched.
        /// </summary>
        public void SetGridColumnsProperties(CPGridExColumnPropertiesCollection columns, List<GridEXColumn> listGridExColumn)
        {
            if(columns != null)
            {
                //recuperation des propriétés sauvegardées
                listGridExColumn.Clear();

                foreach(GridEXColumn gridExCol in this.RootTable.Columns)
                {
                    CPGridExColumnProperties prop = columns.Find(x => x.Id == gridExCol.Key);
                    //mets a jour les propriéte de gridEX avec celle de sauvegardees
                    gridExCol.Position = prop.Position;
                    gridExCol.Width = prop.Width;
                    gridExCol.Visible = prop.Visible;
                }

                for(int i = 0; i < this.RootTable.Columns.Count; i++)
                {
                    for(int j = 0; j < this.RootTable.Columns.Count; j++)
                    {
                        if(this.RootTable.Columns[j].Position == i)
                        {
                            listGridExColumn.Add(this.RootTable.Columns[j]);
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Copy cut paste

        /// <summary>
        /// Puts the selection on the clipboard as tab-separated text: values in a row are joined by
        /// tabs and rows by "\n", with no trailing line break. Only visible columns are read, in
        /// position order. In the two row-selection modes every visible cell of each selected row
        /// is copied; otherwise only the cells marked Selected. For example, two selected rows A,B
        /// and C,D give "A\tB\nC\tD".
        /// </summary>
        public void Copy()
        {
            if(this.AllowCutCopyPaste == false)
            {
                return;
            }

            //get selected rows values
            Clipboard.Clear();
            // The clipboard is cleared first, so an empty selection leaves it empty rather than
            // holding older data.
            string text = "";

            if(this.SelectionMode == Janus.Windows.GridEX.SelectionMode.MultipleSelectionByRow || this.SelectionMode == Janus.Windows.GridEX.SelectionMode.SingleSelectionByRow)
            {
                foreach(GridEXSelectedItem item in this.SelectedItems)
                {
                    string rowValues = "";

                    GridEXRow row = item.GetRow();
                    // Tracks whether the row has a value yet, so a tab goes only between values
                    // and never before the first.
                    bool empty = true;

                    for(int i = 0; i < row.Cells.Count; i++)
                    {
                        GridEXColumn currCol = this.RootTable.Columns.GetColumnInPosition(i);
                        if(currCol.Visible == false)
                        {
                            continue;
                        }

                        GridEXCell currCell = row.Cells[currCol.Key];

                        if(empty == false)
                        {
                            rowValues += "\t";
                        }

                        rowValues += currCell.Text;
                        empty = false;
                    }

                    // Newline only between rows, so the text does not end in a line break.
                    if(text.Length > 0)
                    {
                        text += "\n";
                    }

                    text += rowValues;
                }
            }
            else
            {
                foreach(GridEXSelectedItem item in this.SelectedItems)
                {
                    string rowValues = "";

                    GridEXRow row = item.GetRow();
                    bool empty = true;

                    for(int i = 0; i < row.Cells.Count; i++)
                    {
                        GridEXColumn currCol = this.RootTable.Columns.GetColumnInPosition(i);
                        if(currCol.Visible == false)
                        {
                            continue;
                        }

                        GridEXCell currCell = row.Cells[currCol.Key];

                        if(currCell.Selected)
                        {
                            if(empty == false)
                            {
                                rowValues += "\t";
                            }

                            rowValues += currCell.Text;
                            empty = false;
                        }
                    }

                    if(text.Length > 0)
                    {
                        text += "\n";
                    }

                    text += rowValues;
                }
            }

            // Clipboard.SetText throws on an empty string, so nothing is set when no text was
            // built.
            if(String.IsNullOrEmpty(text) == false)
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// Needs both AllowCutCopyPaste and AllowEdit set to True. The selection is copied before
        /// anything is removed, so the clipboard always holds what was cut.
        /// </summary>
        public void Cut()
        {
            if(this.AllowCutCopyPaste == false || this.AllowEdit != InheritableBoolean.True)
            {
                return;
            }

            //copy selected
            this.Copy();

            //remove selected
            if(this.SelectionMode == Janus.Windows.GridEX.SelectionMode.MultipleSelectionByRow || this.SelectionMode == Janus.Windows.GridEX.SelectionMode.SingleSelectionByRow)
            {
                this.Delete();
                return;
            }

            foreach(GridEXSelectedItem item in this.SelectedItems)
            {
                GridEXRow row = item.GetRow();

                for(int i = 0; i < row.Cells.Count; i++)
                {
                    GridEXColumn currCol = this.RootTable.Columns.GetColumnInPosition(i);
                    GridEXCell currCell = row.Cells[currCol.Key];

                    if(currCol.Visible == false)
                    {
                        continue;
                    }

                    // Blanking goes through cell Text, the same channel as a user edit.
                    if(currCell.Selected)
                    {
                        currCell.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Pastes tab-separated clipboard text into the bound objects, starting at the current row
        /// and current column. It does nothing unless cut/copy/paste and editing are allowed, the
        /// clipboard has text, the grid is bound and there is a current row. Clipboard lines map to
        /// consecutive data rows, and fields map to consecutive column positions.
        /// </summary>
        public void Paste()
        {
            if(this.AllowCutCopyPaste == false || this.AllowEdit != InheritableBoolean.True)
            {
                return;
            }

            //get copied data
            if(!Clipboard.ContainsText())
            {
                return;
            }

            // Values are written straight into the bound objects' properties through reflection,
            // so pasting applies only when BoundMode is not Unbound.
            if(this.BoundMode == BoundMode.Unbound)
            {
                return;
            }

            if(this.CurrentRow == null)
            {
                return;
            }

            // Read as Unicode text, so characters outside the ANSI code page survive.
            string text = (string)Clipboard.GetData(DataFormats.UnicodeText);

            DataTable stringTable = GetStringDataTableFromClipBoardData(text);

            //get current grid row position
            int iRow = this.CurrentRow.Position;

            //complete grid rows if nescessary
            GridEXRow[] rows = this.GetDataRows();
            // Adds only the rows still missing. For example, with 3 data rows, the current row at
            // position 2 and a 4-line clipboard, 4 + 2 - 3 = 3 rows are added so positions 2 to 5
            // exist; a result of zero or less adds nothing.
            AddRowsToDataSource(stringTable.Rows.Count + iRow - rows.Length);
            // Read again because AddRowsToDataSource may have added rows and refetched.
            rows = this.GetDataRows();

            //have no items
            if(rows.Length == 0)
            {
                return;
            }

            int iRowText = 0;

            foreach(GridEXRow row in this.GetDataRows())
            {
                GridEXRow gridExRow = row;

                //no more text available
                if(iRowText > stringTable.Rows.Count - 1)
                {
                    break;
                }

                //check if grid row is in selected range
                if(gridExRow.Position < iRow)
                {
                    continue;
                }

                //set object's of current row
                object boundObject = gridExRow.DataRow;

                if(boundObject == null)
                {
                    continue;
                }

                // Public instance properties are read once per row and then searched by name for
                // each pasted column.
                PropertyInfo[] pInfos = boundObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

                if(this.CurrentColumn == null)
                {
                    continue;
                }

                // Fields that would land past the last column position are dropped. For example,
                // with the current column at position 5 in a 7-column grid, a 4-field line writes
                // only positions 5 and 6.
                for(int iCol = 0; iCol < stringTable.Columns.Count && this.CurrentColumn.Position + iCol < this.RootTable.Columns.Count; iCol++)
                {
                    GridEXColumn currCol = this.RootTable.Columns.GetColumnInPosition(this.CurrentColumn.Position + iCol);
                    this.SetValueToColumnObject(boundObject, pInfos, currCol, (string)stringTable.Rows[iRowText][iCol]);
                }

                iRowText++;
            }

            // A single-cell paste skips the extra Refetch; larger pastes reload the grid so all
            // changed rows show their new values.
            if(stringTable.Rows.Count > 1 || stringTable.Columns.Count > 1)
            {
                this.Refetch();
            }
        }

        /// <summary>
        /// Appends count new objects to the bound list, so a paste has a row for each clipboard
        /// line. A count of zero or less adds nothing. The list makes the objects when it can
        /// (IBindingList.AddNew); otherwise the item type's parameterless constructor does.
        /// </summary>
        private void AddRowsToDataSource(int count)
        {
            // ListBindingHelper resolves DataSource and DataMember to the list actually shown; a
            // source that is not an IList cannot be extended here.
            System.Collections.IList list = ListBindingHelper.GetList(this.DataSource, this.DataMember) as System.Collections.IList;

            // Fixed-size lists, such as arrays, cannot grow, so they are left as they are.
            if(count <= 0 || list == null || list.IsFixedSize)
            {
                return;
            }

            for(int i = 0; i < count; i++)
            {
                IBindingList bindingList = list as IBindingList;

                if(bindingList != null && bindingList.AllowNew)
                {
                    // AddNew creates the item in the list; EndNew on the last index then commits
                    // it, so a later CancelNew does not remove it.
                    bindingList.AddNew();
                    ICancelAddNew pending = list as ICancelAddNew;
                    if(pending != null)
                    {
                        pending.EndNew(list.Count - 1);
                    }
                }
                else
                {
                    // Needs the item type to have a public parameterless constructor, otherwise
                    // Activator.CreateInstance throws.
                    list.Add(Activator.CreateInstance(ListBindingHelper.GetListItemType(list)));
                }
            }

            // Reloads the grid so GetDataRows in Paste sees the new rows.
            this.Refetch();
        }

        /// <summary>
        /// Splits clipboard text into a DataTable of strings: one row per "\n"-separated line and
        /// one column per tab-separated field. The column count comes from the first line, so later
        /// lines must have no more fields than it. For example, "A\tB\nC\tD" gives two rows of two
        /// columns. Null or empty text gives a table with no columns and no rows, which makes Paste
        /// write nothing.
        /// </summary>
        private DataTable GetStringDataTableFromClipBoardData(string clippedString)
        {
            //init
            DataTable stringTable = new DataTable("StringTable");
            if(String.IsNullOrEmpty(clippedString))
            {
                return stringTable;
            }

            //remove last \r\n
            string cleanInputString = Regex.Replace(clippedString, "\r\n$", string.Empty, RegexOptions.Singleline);

            //split by \n
            string[] lines = Regex.Split(cleanInputString, "\n", RegexOptions.Singleline);

            for(int j = 0; j < lines.Length; j++)
            {
                string[] colSplit = lines[j].Split('\t');

                //allocate cols
                if(j == 0)
                {
                    foreach(String s in colSplit)
                    {
                        stringTable.Columns.Add();
                    }
                }

                //allocate row
                DataRow newRow = stringTable.NewRow();

                for(int i = 0; i < colSplit.Length; i++)
                {
                    newRow[i] = colSplit[i];
                }

                //store row to table
                stringTable.Rows.Add(newRow);
            }

            return stringTable;
        }

        /// <summary>
        /// Writes val into the property of boundObject whose name equals the column's DataMember;
        /// the first such property decides and the method then returns. When no property name
        /// matches, nothing is set. Parsing uses the TryParse overloads without a format provider,
        /// so the current culture applies.
        /// </summary>
        private void SetValueToColumnObject(object boundObject, PropertyInfo[] pInfos, GridEXColumn column, string val)
        {
            foreach(PropertyInfo pInfo in pInfos)
            {
                //column and property are found
                if(pInfo.Name != column.DataMember)
                {
                    continue;
                }

                // The column's DataTypeCode picks the conversion, not the property's own type, so
                // the property must accept the value type produced for that code.
                switch(column.DataTypeCode)
                {
                    case TypeCode.String:
                        {
                            // An empty field leaves the existing string unchanged rather than
                            // clearing it.
                            if(val.Length == 0)
                            {
                                return;
                            }

                            pInfo.SetValue(boundObject, val, null);
                            return;
                        }

                    case TypeCode.Decimal:
                        {
                            decimal dVal;
                            // Text that does not parse leaves the value unchanged; empty text
                            // fails TryParse and so reaches the branch below, which sets 0.
                            if(decimal.TryParse(val, out dVal))
                            {
                                pInfo.SetValue(boundObject, dVal, null);
                                return;
                            }
                            else if(val == String.Empty)
                            {
                                pInfo.SetValue(boundObject, new decimal(0), null);
                                return;
                            }

                            return;
                        }

                    case TypeCode.Int32:
                        {
                            int iVal;
                            if(Int32.TryParse(val, out iVal))
                            {
                                pInfo.SetValue(boundObject, iVal, null);
                                return;
                            }
                            else if(val == String.Empty)
                            {
                                pInfo.SetValue(boundObject, 0, null);
                                return;
                            }
                            else //special case for Readin type
                            {
                                SightType st = SightType.Unknown;
                                ReadingType rt = ReadingType.Clockwise;

                                if(pInfo.PropertyType.Name == st.GetType().Name)
                                {
                                    Dictionary<SightType, string> names = CPSurveySightedPoint.GetSightTypeNames();
                                    foreach(KeyValuePair<SightType, string> kvp in names)
                                    {
                                        if(kvp.Value == val)
                                        {
                                            pInfo.SetValue(boundObject, kvp.Key, null);
                                            break;
                                        }
                                    }
                                }
                                else if(pInfo.PropertyType.Name == rt.GetType().Name)
                                {
                                    Dictionary<ReadingType, string> names = CPSurveySightedPoint.GetReadingTypeNames();
                                    foreach(KeyValuePair<ReadingType, string> kvp in names)
                                    {
                                        if(kvp.Value == val)
                                        {
                                            pInfo.SetValue(boundObject, kvp.Key, null);
                                            break;
                                        }
                                    }
                                }

                                return;
                            }
                        }

                    // Same rules as Int32: parsed value, 0 for empty text, unchanged otherwise.
                    case TypeCode.Int64:
                        {
                            long lVal;
                            if(Int64.TryParse(val, out lVal))
                            {
                                pInfo.SetValue(boundObject, lVal, null);
                                return;
                            }
                            else if(val == String.Empty)
                            {
                                pInfo.SetValue(boundObject, 0L, null);
                                return;
                            }

                            return;
                        }

                    // Same rules as Decimal, with 0.0 for empty text.
                    case TypeCode.Double:
                        {
                            double dVal;
                            if(Double.TryParse(val, out dVal))
                            {
                                pInfo.SetValue(boundObject, dVal, null);
                                return;
                            }
                            else if(val == String.Empty)
                            {
                                pInfo.SetValue(boundObject, 0.0, null);
                                return;
                            }

                            return;
                        }

                    // Empty text sets DateTime.MinValue; text that does not parse leaves the value
                    // unchanged.
                    case TypeCode.DateTime:
                        {
                            DateTime dtVal;
                            if(DateTime.TryParse(val, out dtVal))
                            {
                                pInfo.SetValue(boundObject, dtVal, null);
                                return;
                            }
                            else if(val == String.Empty)
                            {
                                pInfo.SetValue(boundObject, DateTime.MinValue, null);
                                return;
                            }

                            return;
                        }

                    // Only properties whose type name is CPAngle are filled, by building a CPAngle
                    // from the text; any other object type is left unchanged.
                    case TypeCode.Object:
                        {
                            CPAngle Angle = new CPAngle();

                            if(pInfo.PropertyType.Name == Angle.GetType().Name)
                            {
                                CPAngle a = new CPAngle(val, true);
                                pInfo.SetValue(boundObject, a, null);
                                return;
                            }

                            return;
                        }

                    // Type codes not listed above, such as Boolean or Single, are not pasted.
                    default:
                        return;
                }
            }
        }

        #endregion

        #region Find Replace

        /// <summary>
        /// Opened by Ctrl+F. Shows the find dialog modally for this grid and disposes it once it
        /// closes.
        /// </summary>
        private void Find()
        {
            if(this.AllowFindReplace == false)
            {
                return;
            }

            DlgCPGridEXFind dlg = new DlgCPGridEXFind(this);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// Opened by Ctrl+H; unlike Find it also needs AllowEdit set to True.
        /// </summary>
        private void Replace()
        {
            if(this.AllowFindReplace == false || this.AllowEdit != InheritableBoolean.True)
            {
                return;
            }

            DlgCPGridEXReplace dlg = new DlgCPGridEXReplace(this);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        #endregion

        #region Export

        /// <summary>
        /// Asks for a target file through MSDocumentManager's modal create dialog, starting in
        /// path, and writes every row with headers, without format styles, to the named sheet. path
        /// only seeds the dialog and is left unchanged. Export errors are shown in a message box,
        /// and the document is disposed in every case.
        /// </summary>
        public void ExportToExcel(ref string path, string sheetName)
        {
            MSDocumentOpenDialogParams docParams = new MSDocumentOpenDialogParams();
            docParams.SetDialogTitle(CPGridEXStrings.ExportToExcel);
            docParams.SetFilterInfoString(CPGridEXStrings.MSFileFilter_Excel);
            docParams.SetDefaultDir(path);
            docParams.SetOpenCreate(FileListAttr.Create | FileListAttr.Create2 | FileListAttr.Default | FileListAttr.ExtraOptions |
                                    FileListAttr.Save | FileListAttr.SeedFile);

            MSDocument file = MSDocumentManager.GetInstance().CreateNewDocumentDialog(docParams, MSDocumentCreateOptions.Modal);

            if(file != null)
            {
                GridEXExporter exporter = new GridEXExporter();
                exporter.GridEX = this;
                exporter.IncludeHeaders = true;
                exporter.IncludeFormatStyle = false;
                exporter.ExportMode = ExportMode.AllRows;
                exporter.SheetName = sheetName;

                try
                {

                    // FileMode.Create replaces any existing file of that name.
                    using(FileStream stream = new FileStream(file.GetFileName(), FileMode.Create, FileAccess.Write,
                                                             FileShare.ReadWrite))
                    {
                        exporter.Export(stream);
                    }

                    // Only reached when the export finished without an exception.
                    file.OnNewFileCreated();
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    file.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes the CopyToString text, with values separated by tabs rather than commas, to a
        /// file chosen in the same kind of dialog. Returns true and sets path to the file's
        /// directory on success, and false when the dialog returns no document. Unlike
        /// ExportToExcel, errors while writing are not caught here and reach the caller.
        /// </summary>
        public bool ExportToCSV(ref string path)
        {
            MSDocumentOpenDialogParams docParams = new MSDocumentOpenDialogParams();
            docParams.SetDialogTitle(CPGridEXStrings.ExportToCSV);
            docParams.SetFilterInfoString(CPGridEXStrings.MSFileFilter_CSV);
            docParams.SetDefaultDir(path);
            docParams.SetOpenCreate(FileListAttr.Create | FileListAttr.Create2 | FileListAttr.Default | FileListAttr.ExtraOptions |
                                    FileListAttr.Save | FileListAttr.SeedFile);

            MSDocument file = MSDocumentManager.GetInstance().CreateNewDocumentDialog(docParams, MSDocumentCreateOptions.Modal);

            if(file != null)
            {
                string text = this.CopyToString();

                // StreamWriter with a path overwrites an existing file and writes UTF-8.
                using(StreamWriter newfile = new StreamWriter(file.GetFileName()))
                {
                    newfile.Write(text);
                    newfile.Flush();
                }

                file.OnNewFileCreated();

                path = Path.GetDirectoryName(file.GetFileName());

                file.Dispose();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the export text from every row GetRows returns, using visible columns in position
        /// order, with tabs between values and "\n" between rows.
        /// </summary>
        private string CopyToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach(GridEXRow row in this.GetRows())
            {
                StringBuilder builder2 = new StringBuilder();
                int cells = 0;
                for(int i = 0; i < row.Cells.Count; i++)
                {
                    GridEXColumn currCol = this.RootTable.Columns.GetColumnInPosition(i);

                    if(currCol.Visible == false)
                    {
                        continue;
                    }

                    GridEXCell cell = row.Cells[currCol.Key];

                    // The post-increment puts a tab before every value except the first in the
                    // row.
                    if(cells++ > 0)
                    {
                        builder2.Append("\t");
                    }

                    builder2.Append(cell.Text);
                }

                if(builder.Length > 0)
                {
                    builder.Append("\n");
                }

                builder.Append(builder2);
            }

            return builder.ToString();
        }
        
        #endregion

		#region Find Replace

        /// <summary>
        /// Searches one column for text, moving row by row from the current row and wrapping at
        /// either end. On a match it makes the matching cell current, scrolls it into view and
        /// returns true; otherwise it leaves the selection and returns false.
        /// </summary>
        internal bool Find(string text, string columnKey, bool matchCase, bool matchWholeWord, bool searchUp)
        {
            int searchedRow;

            searchedRow = this.Row;
            int colPos = this.RootTable.Columns[columnKey].Position;

            // If the current column is at or past the target column in the search direction, the
            // current row's cell counts as already passed, so the search starts at the next row.
            if((!searchUp && this.Col >= colPos) || (searchUp && this.Col <= colPos))
            {
                //optimization
                //search row after current row
                searchedRow = NextSearchRow(searchedRow, searchUp);
            }

            bool result = false;
            int r = searchedRow;

            // Visits every row once, stopping when r comes back to its starting row. For example,
            // with 5 rows, current row 3, searching down from column colPos gives the start row 4,
            // and the rows are read in the order 4, 0, 1, 2, 3.
            do
            {
                GridEXRow tmp = this.GetRow(r);
                string value = tmp.Cells[columnKey].Text;
                if(value == null)
                {
                    value = "";
                }

                if(Match(text, value, matchCase, matchWholeWord))
                {
                    result = true;
                    break;
                }

                r = NextSearchRow(r, searchUp);
            } while(result == false && r != searchedRow);

            // With no match in the loop, the current row's cell is checked last, so a match there
            // is still found after a full pass.
            if(result == false)
            {
                string value = this.CurrentRow.Cells[columnKey].Text;
                if(value == null)
                {
                    value = "";
                }

                if(Match(text, value, matchCase, matchWholeWord))
                {
                    r = this.Row;
                    result = true;
                }
            }

            if(result)
            {
                this.Row = r;
                this.Col = colPos;

                this.EnsureVisible(r, this.RootTable.Columns[columnKey]);
            }

            return result;
        }

        /// <summary>
        /// Searches every visible cell in reading order (or in reverse when searchUp) from the cell
        /// after the current one, wrapping across rows. The current cell is tested only after all
        /// others. On a match it makes that cell current, scrolls it into view and returns true.
        /// </summary>
        internal bool FindAllColumns(string text, bool matchCase, bool matchWholeWord, bool searchUp)
        {
            int searchedRow, searchedCol;

            searchedRow = this.Row;
            searchedCol = this.Col;

            //get next cell

            bool result = false;
            string value = "";

            // GetNextCellText returns null once the walk is back at the current cell, which ends
            // the loop after a full pass.
            while((value = GetNextCellText(ref searchedRow, ref searchedCol, searchUp)) != null)
            {
                if(Match(text, value, matchCase, matchWholeWord))
                {
                    result = true;
                    break;
                }
            }

            if(result == false)
            {
                value = this.CurrentRow.Cells[this.RootTable.Columns.GetColumnInPosition(this.Col).Key].Text;
                if(value == null)
                {
                    value = "";
                }

                if(Match(text, value, matchCase, matchWholeWord))
                {
                    searchedRow = this.Row;
                    searchedCol = this.Col;
                    result = true;
                }
            }

            if(result)
            {
                this.Row = searchedRow;
                this.Col = searchedCol;

                this.EnsureVisible(searchedRow, this.RootTable.Columns.GetColumnInPosition(searchedCol));
            }

            return result;
        }

        /// <summary>
        /// Returns the next row index with wrap-around. For example, with RowCount 5, moving down
        /// from 4 gives 0 and moving up from 0 gives 4.
        /// </summary>
        private int NextSearchRow(int index, bool searchUp)
        {
            int searchedRow = index;

            if(searchUp)
            {
                if(searchedRow > 0)
                {
                    return searchedRow - 1;
                }
                else
                {
                    return this.RowCount - 1;
                }
            }
            else
            {
                if(searchedRow < this.RowCount - 1)
                {
                    return searchedRow + 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Without matchCase both strings are lowered with ToLower, which uses the current culture.
        /// matchWholeWord means the whole cell must equal text; otherwise text must occur anywhere
        /// in it. For example, "ab" is found in "cab" only when matchWholeWord is false. An empty
        /// text matches any value when matchWholeWord is false, since IndexOf of an empty string
        /// returns 0.
        /// </summary>
        private bool Match(string text, string value, bool matchCase, bool matchWholeWord)
        {
            if(!matchCase)
            {
                text = text.ToLower();
                value = value.ToLower();
            }

            if(matchWholeWord)
            {
                if(text.Equals(value))
                {
                    return true;
                }
            }
            else
            {
                if(value.IndexOf(text) != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts columns with Visible true; GetNextCellText uses it as the number of column
        /// positions to walk.
        /// </summary>
        private int VisibleColumnCount()
        {
            int count = 0;

            foreach(GridEXColumn currCol in this.RootTable.Columns)
            {
                if(currCol.Visible == true)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Moves the search cursor one cell forward (or back when searchUp) over positions 0 to
        /// VisibleColumnCount() - 1, stepping to the next row through NextSearchRow at either edge.
        /// For example, with 3 visible columns, moving down from row 2, column 2 goes to row 3,
        /// column 0. The ref parameters carry the new position back to FindAllColumns.
        /// </summary>
        private string GetNextCellText(ref int searchedRow, ref int searchedCol, bool searchUp)
        {
            if(searchUp)
            {
                if(searchedCol > 0)
                {
                    searchedCol = searchedCol - 1;
                }
                else
                {
                    searchedCol = VisibleColumnCount() - 1;
                    searchedRow = NextSearchRow(searchedRow, searchUp);
                }
            }
            else
            {
                if(searchedCol < VisibleColumnCount() - 1)
                {
                    searchedCol = searchedCol + 1;
                }
                else
                {
                    searchedCol = 0;
                    searchedRow = NextSearchRow(searchedRow, searchUp);
                }
            }

            // Reaching the grid's current Row and Col again means every cell has been visited;
            // null tells the caller to stop.
            if(searchedRow == this.Row && searchedCol == this.Col)
            {
                //searched in all cells but could not find anything
                return null;
            }

            string value = this.GetRow(searchedRow).Cells[this.RootTable.Columns.GetColumnInPosition(searchedCol).Key].Text;

            // A null cell text is returned as an empty string, so a null result only ever means
            // the walk has ended.
            if(value == null)
            {
                value = "";
            }

            return value;
        }
        
        /// <summary>
        /// Replaces the first occurrence of text in the current cell and writes the result through
        /// the cell's Text. Without matchCase the position is found in lowered copies, but the
        /// original characters at that position are what get replaced. For example, cell "Abc abc"
        /// with text "abc" and replaceBy "X" gives "X abc". If text is not found, the cell is left
        /// as it is.
        /// </summary>
        internal void Replace(string text, string replaceBy, bool matchCase)
        {
            GridEXCell cell = this.CurrentRow.Cells[this.RootTable.Columns.GetColumnInPosition(this.Col).Key];
            string newValue = cell.Text;

            int index = newValue.IndexOf(text);

            if(!matchCase)
            {
                index = newValue.ToLower().IndexOf(text.ToLower());
            }

            if(index != -1)
            {
                newValue = newValue.Remove(index, text.Length);
                newValue = newValue.Insert(index, replaceBy);

                cell.Text = newValue;
            }
        }
        
        /// <summary>
        /// Only moves the current cell to the next match through Find; the result is discarded and
        /// no cell text changes here.
        /// </summary>
        internal void Replace(string text, string replaceBy, string columnKey, bool matchCase, bool matchWholeWord, bool searchUp)
        {
            this.Find(text, columnKey, matchCase, matchWholeWord, searchUp);
        }
        
		#endregion
		
        #region Override functions

        /// <summary>
        /// Ctrl alone: C or Insert copies, X cuts, V pastes, F opens find and H opens replace.
        /// Shift alone: Delete cuts and Insert pastes. These shortcuts return without calling base,
        /// so the base grid never gets them; every other key, including other Ctrl or Shift
        /// combinations, goes to base.OnKeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if(e.Control && !e.Shift && !e.Alt)
            {
                // copy
                if(e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    this.Copy();
                    return;
                }

                // cut
                if(e.KeyCode == Keys.X)
                {
                    this.Cut();
                    return;
                }

                // paste
                if(e.KeyCode == Keys.V)
                {
                    this.Paste();
                    return;
                }

                // find
                if(e.KeyCode == Keys.F)
                {
                    this.Find();
                    return;
                }

                // replace
                if(e.KeyCode == Keys.H)
                {
                    this.Replace();
                    return;
                }

                base.OnKeyDown(e);
                return;
            }

            if(e.Shift && !e.Control && !e.Alt)
            {
                // cut
                if(e.KeyCode == Keys.Delete)
                {
                    this.Cut();
                    return;
                }

                // paste
                if(e.KeyCode == Keys.Insert)
                {
                    this.Paste();
                    return;
                }

                base.OnKeyDown(e);
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Forwards to base only. In this and the other forwarding overrides, code placed before
        /// the base call runs before the grid's own handling and the event subscribers.
        /// </summary>
        protected override void OnFormattingRow(RowLoadEventArgs e)
        {
            base.OnFormattingRow(e);
        }

        protected override void OnCancelingCellEdit(ColumnActionCancelEventArgs e)
        {
            base.OnCancelingCellEdit(e);
        }

        protected override void OnCellEditCanceled(ColumnActionEventArgs e)
        {
            base.OnCellEditCanceled(e);
        }

        protected override void OnCellEdited(ColumnActionEventArgs e)
        {
            base.OnCellEdited(e);
        }

        /// <summary>
        /// Records an undo entry when an existing row's cell value changes. The new-record row
        /// returns early, so the base handling and CellUpdated event are skipped for it.
        /// </summary>
        protected override void OnCellUpdated(ColumnActionEventArgs e)
        {
            //grid event: never save fine event
            if(this.GetRow().RowType == RowType.NewRecord)
            {
                return;
            }

            // The value is read from the current row by column Index, which is also the index
            // stored in the undo entry.
            object currentValue = this.GetRow().Cells[e.Column.Index].Value;

            if(currentValue != null)
            {
                // A null new value is never recorded. An entry is pushed when there was no earlier
                // value or the values differ: previous 5 and new 5 gives nothing, previous null
                // and new 7 gives one entry.
                if(UndoManager.PreviousCellValue == null || (UndoManager.PreviousCellValue != null && UndoManager.PreviousCellValue.Equals(currentValue) == false))
                {
                    if(PushUndoEvent != null)
                    {
                        PushUndoEvent(this);
                    }

                    // The payload holds the old value, the new value, the row index, the column
                    // index, the data source and UndoManager's ParentObject.
                    CPUndoGrid undoAction = new CPUndoGrid(
                    this.GetRow().DataRow,
                    GridExUndoOpCode.OpCodeCellModified,
                    new object[] { UndoManager.PreviousCellValue, currentValue, this.GetRow().RowIndex, e.Column.Index, this.DataSource, UndoManager.ParentObject });

                    UndoManager.Push(new CPUndoGridCollection { undoAction });
                }
            }

            base.OnCellUpdated(e);
        }

        protected override void OnCancelingRowEdit(RowActionCancelEventArgs e)
        {
            base.OnCancelingRowEdit(e);
        }

        protected override void OnCellValueChanged(ColumnActionEventArgs e)
        {
            base.OnCellValueChanged(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
        }

        protected override void OnCurrentCellChanging(CurrentCellChangingEventArgs e)
        {
            base.OnCurrentCellChanging(e);
        }

        /// <summary>
        /// Called once per deleted row inside a delete batch; DeletedRowsUndoCollection must
        /// already have been created by OnDeletingRecords. The entry stores the bound item and its
        /// row index, and null in place of a new value.
        /// </summary>
        protected override void OnDeletingRecord(RowActionCancelEventArgs e)
        {
            object deleted = new object();

            //delete record
            deleted = e.Row.DataRow;

            DeletedRowsUndoCollection.Add(new CPUndoGrid(e.Row, GridExUndoOpCode.OpCodeRowDeleted, new object[]
                                                                                                        {
                                                                                                            deleted,
                                                                                                            null,
                                                                                                            e.Row.RowIndex,
                                                                                                            0,
                                                                                                            this.DataSource,
                                                                                                            UndoManager.ParentObject
                                                                                                        }));

            base.OnDeletingRecord(e);
        }

        /// <summary>
        /// Starts a fresh collection for each delete batch before the per-row calls, so one undo
        /// step covers all rows deleted together.
        /// </summary>
        protected override void OnDeletingRecords(CancelEventArgs e)
        {
            DeletedRowsUndoCollection = new CPUndoGridCollection();
            base.OnDeletingRecords(e);
        }

        /// <summary>
        /// Keeps the value from before the edit, which OnCellUpdated compares with the new value to
        /// decide whether to record undo.
        /// </summary>
        protected override void OnEditingCell(EditingCellEventArgs e)
        {
            UndoManager.PreviousCellValue = e.Value;
            base.OnEditingCell(e);
        }

        protected override void OnEditModeChanged(EventArgs e)
        {
            base.OnEditModeChanged(e);
        }

        protected override void OnFirstChange(RowActionEventArgs e)
        {
            base.OnFirstChange(e);
        }

        protected override void OnLoadingRow(RowLoadEventArgs e)
        {
            base.OnLoadingRow(e);
        }

        protected override void OnParseEditValue(ParseEditValueEventArgs e)
        {
            base.OnParseEditValue(e);
        }

        protected override void OnRowEditCanceled(RowActionEventArgs e)
        {
            base.OnRowEditCanceled(e);
        }

        protected override void OnUpdatingCell(UpdatingCellEventArgs e)
        {
            base.OnUpdatingCell(e);
        }

        protected override void OnAddingRecord(CancelEventArgs e)
        {
            base.OnAddingRecord(e);
        }

        protected override void OnDropDown(ColumnActionEventArgs e)
        {
            base.OnDropDown(e);
        }

        protected override void OnDropDownHide(DropDownHideEventArgs e)
        {
            base.OnDropDownHide(e);
        }

        protected override void OnEndCustomEdit(EndCustomEditEventArgs e)
        {
            base.OnEndCustomEdit(e);
        }

        /// <summary>
        /// Uses the current row as the added one and pushes a row-added entry holding its bound
        /// item and row index. PushUndoEvent is raised before the push, as in OnCellUpdated.
        /// </summary>
        protected override void OnRecordAdded(EventArgs e)
        {
            object added = new object();

            GridEXRow row = this.GetRow();

            //record added
            added = row.DataRow;

            if(PushUndoEvent != null)
            {
                PushUndoEvent(this);
            }

            var undoAction = new CPUndoGrid(row, GridExUndoOpCode.OpCodeRowAdded,
                new object[]
                    {
                        added, null, row.RowIndex, 0, 
                        this.DataSource, UndoManager.ParentObject
                    });

            UndoManager.Push(new CPUndoGridCollection { undoAction });

            base.OnRecordAdded(e);
        }

        /// <summary>
        /// Sorts the batch gathered by OnDeletingRecord and pushes it as a single undo step. Here
        /// PushUndoEvent is raised after the push, unlike in OnCellUpdated and OnRecordAdded.
        /// </summary>
        protected override void OnRecordsDeleted(EventArgs e)
        {
            DeletedRowsUndoCollection.Sort();
            UndoManager.Push(DeletedRowsUndoCollection);

            if(PushUndoEvent != null)
            {
                PushUndoEvent(this);
            }

            base.OnRecordsDeleted(e);
        }

        protected override void OnRecordUpdated(EventArgs e)
        {
            base.OnRecordUpdated(e);
        }

        protected override void OnUpdatingRecord(CancelEventArgs e)
        {
            base.OnUpdatingRecord(e);
        }

        protected override void OnGetNewRow(GetNewRowEventArgs e)
        {
            base.OnGetNewRow(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
        }
        
        /// <summary>
        /// Disposes the components container when disposing and it exists, then lets the base grid
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPGridEX));
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // CPGridEX
            // 
            this.AlternatingColors = true;
            this.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this, "$this");
            this.GroupByBoxVisible = false;
            this.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.VisualStudio2005;
            this.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        
        #endregion

    }
}
