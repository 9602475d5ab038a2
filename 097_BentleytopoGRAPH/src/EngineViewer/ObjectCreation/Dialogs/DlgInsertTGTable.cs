/*
 * Lets the user edit the cells and column layout of a CPTable through a grid bound to a two-table
 * DataSet. MainTable holds the cell text, with one column per table column and one row per table
 * row. ParametersTable holds one row per column with its alignment, width, type, precision and
 * angle unit, and row i is kept describing MainTable column i. The constructor copies the table's
 * existing DataSet or builds a new one through ChangeColumns and ChangeRows, then hands it to
 * GeomTable. The NumRows and NumColumns setters, driven by the spin boxes and by CSV import, write
 * the count to GeomTable and then resize both tables, asking before dropping data unless Importing
 * is set. Header clicks edit one column's parameters, and UpdateGridProperties rebuilds the grid
 * columns from ParametersTable after each structural change.
 */
using System;
using System.Data;
using System.Linq;
using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using CPGraphic;
using CPGraphic.Style;
using Bentley.Internal.MicroStation;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.VisualBasic.FileIO;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.MicroStation.Windowing;
using Bentley.Windowing;
namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs
{
    /// <summary>
    /// Summary description for DlgInsertTGTable.
    /// </summary>
    public partial class DlgInsertTGTable : DlgParent
    {
        /// <summary>
        /// Path of the CSV file chosen in btImport_Click, which must set it before ReadCSVFile
        /// opens it.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Set only while ReadCSVFile runs, so that ChangeColumns and ChangeRows resize without
        /// asking the user about lost data.
        /// </summary>
        private bool Importing;
        /// <summary>
        /// Last grid cell that held the cursor, written by gridEXTable_CurrentCellChanged and read
        /// by gridEXTable_KeyUp for Tab wrap-around.
        /// </summary>
        private int actualCursorRow, actualCursorCol;
        /// <summary>
        /// The constructor gives this a "." decimal separator. Every cell parse first replaces ','
        /// with '.', so "1,5" and "1.5" both read as 1.5 whatever the current culture.
        /// </summary>
        private NumberFormatInfo doubleFormatProvider = new NumberFormatInfo();

        /// <summary>
        /// The table being edited; its NumColumns and NumRows are the counts the dataset is resized
        /// to.
        /// </summary>
        public CPTable GeomTable { get; set; }
        public DataSet DataSetTable { get { return this.dataSetTable; } }
        /// <summary>
        /// Display settings behind ShowGrid, ShowColumnTitle and the margin properties.
        /// </summary>
        private CPStyleTable Style { get; set; }

        /// <summary>
        /// Get/set number of columns (presumes the dataSetTable has existing columns defined)
        /// </summary>
        public int NumColumns
        {
            // The count comes from GeomTable, not from the dataset, so UpdateColumns compares
            // against this value.
            get { return GeomTable.NumColumns; }
            set
            {
                int olsdSetting=NumColumns;
               
                // GeomTable is written before ChangeColumns because UpdateColumns reads the target
                // count back through this getter.
                GeomTable.NumColumns = value;
                // If the user declines the loss, the old count is assigned again: GeomTable is
                // restored, and ChangeColumns(old) does not shrink the dataset, so nothing more is
                // asked.
                if (!ChangeColumns(value))
                    NumColumns = olsdSetting;

            }
        }

        /// <summary>
        /// Get/set numbers of Rows (presumes the dataSetTable has existing rows defined)
        /// </summary>
        public int NumRows
        {
            get { return GeomTable.NumRows; }
            set
            {
                int olsdSetting = NumRows;
               
                // Same order as NumColumns: GeomTable first, because UpdateRows reads NumRows.
                GeomTable.NumRows = value;
                // A declined shrink assigns the old count again, which restores GeomTable without
                // removing rows.
                if (!ChangeRows(value))
                    NumRows=olsdSetting;

            }
        }

        /// <summary>
        /// Turn On/Off grid lines
        /// </summary>
        public bool ShowGrid
        {
            get { return Style.ShowGrid; }
            set
            {
                Style.ShowGrid = value;
                // The grid display follows the stored setting at once.
                ShowHideGridLines(value);
            }
        }

        /// <summary>
        /// Turn on/off Column Titles
        /// </summary>
        public bool ShowColumnTitle
        {
            get { return Style.ShowColumnTitle; }
            set
            {
                Style.ShowColumnTitle = value;
                // The constructor shows headers whatever this setting holds, because it passes
                // true directly.
                ShowHideColumnHeaders(value);

            }
        }

        /// <summary>
        /// Get/set top margin
        /// </summary>
        public double TopMargin
        {
            get { return Style.TopMargin; }
            set
            {
                Style.TopMargin = value;
                // Every margin setter recomputes the row height, though UpdateGridRowHeight reads
                // only TopMargin.
                UpdateGridRowHeight();
            }
        }

        /// <summary>
        /// Get/Set Button Margin
        /// </summary>
        public double ButtonMargin
        {
            // ButtonMargin reads and writes Style.BottomMargin.
            get { return Style.BottomMargin; }
            set
            {
                Style.BottomMargin = value;
                UpdateGridRowHeight();
            }
        }

        /// <summary>
        /// Get/Set left margin
        /// </summary>
        public double LeftMargin
        {
            get { return Style.LeftMargin; }
            set
            {
                Style.LeftMargin = value;
                UpdateGridRowHeight();
            }
        }

        /// <summary>
        /// Get/Set right margin
        /// </summary>
        public double RightMargin
        {
            get { return Style.RightMargin; }
            set
            {
                Style.RightMargin = value;
                UpdateGridRowHeight();
            }
        }

        /// <summary>
        /// Set to true only after a column's properties are accepted in
        /// gridEXTable_ColumnHeaderClick; the constructor clears it.
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// Constuctor
        /// </summary>
        public DlgInsertTGTable(CPTable geomTable, CPStyleTable style)
        {
            // The existing dataset is copied before InitializeComponent, which assigns a fresh
            // designer DataSet to dataSetTable.
            DataSet oldDataSet = null;
            Style = style;
            if(geomTable.DataSet!=null)
                oldDataSet = geomTable.DataSet.Copy();
            GeomTable = geomTable;
            InitializeComponent();
            doubleFormatProvider.NumberDecimalSeparator = ".";
            if (oldDataSet != null)
            {
                // The designer-created dataset is replaced by a copy of the table's own data, so
                // the grid shows the existing cells and column parameters.
                dataSetTable = oldDataSet.Copy();
                
            }
            else
            {
                // With no existing data, columns are created before rows, so the new rows get
                // cells for every column.
                ChangeColumns(this.GeomTable.NumColumns);
                ChangeRows(this.GeomTable.NumRows);
            }
            // From here GeomTable is given the dialog's dataset, the same one the grid edits.
            GeomTable.DataSet = dataSetTable;
            ShowHideGridLines(this.ShowGrid);
            ShowHideColumnHeaders(true);
            gridEXTable.DataSource = this.dataSetTable;
            // Setting the spin boxes can raise their ValueChanged handlers, which assign the same
            // count to NumColumns or NumRows; the count already matches, so no rows or columns are
            // removed.
            editColumnsNumber.Value = GeomTable.NumColumns;
            editRowsNumber.Value = GeomTable.NumRows;
            UpdateGridProperties();
            // Modified is cleared because the setup above is not a user edit.
            Modified = false;
        }

        /// <summary>
        /// Show/hide grid lints.
        /// </summary>
        /// <param name="show">True to show otherwise false</param>
        private void ShowHideGridLines(bool show)
        {
            // Both horizontal and vertical lines are shown, or none.
            if (show)
                gridEXTable.GridLines = Janus.Windows.GridEX.GridLines.Both;
            else
                gridEXTable.GridLines = Janus.Windows.GridEX.GridLines.None;
        }

        /// <summary>
        /// Show/hide column headers.
        /// </summary>
        /// <param name="show">True to show otherwise false</param>
        private void ShowHideColumnHeaders(bool show)
        {

            if (show)
                gridEXTable.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            else
                gridEXTable.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;


        }

        private void gridEXTable_KeyUp(object sender, KeyEventArgs e)
        {
            // Key value 9 is Tab.
            if (e.KeyValue == 9)
            {
                // Tab on the last cell of the last row, outside edit mode, wraps to the first
                // cell. The position comes from the fields that CurrentCellChanged keeps.
                if (gridEXTable.EditMode == Janus.Windows.GridEX.EditMode.Inactive && actualCursorRow == NumRows - 1 && actualCursorCol == NumColumns - 1)
                {

                    gridEXTable.Col = 0; //Change the column of the selected cell to first
                    gridEXTable.Row = 0; //Change the row of the selected cell to first
                    gridEXTable.EnsureVisible();
                }
            }
        }

        private void gridEXTable_CurrentCellChanged(object sender, EventArgs e)
        {
            // The position is kept only when both a row and a column are current.
            if (gridEXTable.CurrentRow != null && gridEXTable.CurrentColumn != null)
            {
                actualCursorCol = gridEXTable.CurrentColumn.Index;
                actualCursorRow = gridEXTable.CurrentRow.RowIndex;
            }

        }

        /// <summary>
        /// Update grid row height depending on margins.
        /// </summary>
        private void UpdateGridRowHeight()
        {
            double h;
            // Only TopMargin enters the height, and it counts twice: TopMargin 2.5 gives 20 + 2 ×
            // 2.5 = 25 pixels.
            h = 20.0 + 2.0 * Double.Parse(TopMargin.ToString());
            // The root table is missing until RetrieveStructure has run, so the height is set only
            // when it exists.
            if (h > 0.0)
                if (gridEXTable.RootTable != null)
                    gridEXTable.RootTable.RowHeight = (int)h;
        }

        /// <summary>
        /// Update grid properties from data set column parameters
        /// </summary>
        private void UpdateGridProperties()
        {
            // The grid columns are rebuilt from the bound MainTable before they are reformatted
            // below.
            this.gridEXTable.RetrieveStructure();
            this.gridEXTable.UpdateData();
            UpdateGridRowHeight();

            // Each grid column i is paired with ParametersTable row i, so that table must have at
            // least as many rows as the grid has columns.
            for (int i = gridEXTable.RootTable.Columns.Count - 1; i >= 0; i--)
            {
                Janus.Windows.GridEX.GridEXColumn column = gridEXTable.RootTable.Columns[i];
                // The stored values are parsed from text, which also works for parameters that
                // came from a copied dataset.
                ColumnPropertiesType columnType = (ColumnPropertiesType)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[i]["ColumnType"].ToString());
                int precision = int.Parse(dataSetTable.Tables["ParametersTable"].Rows[i]["ColumnPrecision"].ToString());
                // Angle columns use degrees only when the stored unit is Degrees, and grades
                // otherwise.
                if (columnType == ColumnPropertiesType.Angle)
                {
                    ColumnAngleUnit columnAngularUnit = (ColumnAngleUnit)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[i]["ColumnAngleUnit"].ToString());
                    AngularUnit angu = columnAngularUnit == ColumnAngleUnit.Degrees ? AngularUnit.Degree : AngularUnit.Grade;
                    // The grid column is swapped for a new one with the same key at the same
                    // position, so settings from an earlier type do not carry over.
                    Janus.Windows.GridEX.GridEXColumn gridExColumn = new Janus.Windows.GridEX.GridEXColumn(column.Key);
                    gridEXTable.RootTable.Columns.RemoveAt(i);
                    gridEXTable.RootTable.Columns.Insert(i, gridExColumn);
                    gridEXTable.SetAngleColumn(column.Key, column.Caption, -1, -1, angu, precision, true);
                }
                else
                {
                    Janus.Windows.GridEX.GridEXColumn gridExColumn = new Janus.Windows.GridEX.GridEXColumn(column.Key);
                    gridEXTable.RootTable.Columns.RemoveAt(i);
                    gridEXTable.RootTable.Columns.Insert(i, gridExColumn);
                    // Number columns get the dimension settings with the stored precision; any
                    // other type stays a plain column.
                    if (columnType == ColumnPropertiesType.Number)
                        gridEXTable.SetDimensionColumn(column.Key, column.Caption, -1, -1,precision, true);
 
                }

                // The stored alignment index maps through IndexToTextAlignment: 0 Default, 1 Near,
                // 2 Center, 3 Far.
                Janus.Windows.GridEX.TextAlignment allign = IndexToTextAlignment(int.Parse(dataSetTable.Tables["ParametersTable"].Rows[i]["ColumnAlignment"].ToString()));
                gridEXTable.RootTable.Columns[i].HeaderAlignment = allign;
                gridEXTable.RootTable.Columns[i].TextAlignment = allign;
                // The header text is the MainTable column name, so renames made in the header
                // dialog show here.
                gridEXTable.RootTable.Columns[i].Caption = dataSetTable.Tables["MainTable"].Columns[i].ColumnName;
            }

            DataTable dataTable = dataSetTable.Tables["MainTable"];
            // This second pass rewrites Number cells to the column's precision.
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                DataRow dataRow = dataTable.Rows[j];
                for (int k = 0; k < dataRow.Table.Columns.Count; k++)
                {
                    DataColumn dataColumn = dataRow.Table.Columns[k];
                    if (dataRow[dataColumn] != DBNull.Value)
                    {
                        // Cells are read as strings; columns made by Columns.Add() with no
                        // arguments have the default string type.
                        string v = (string)dataRow[dataColumn];
                        // Commas become points so that doubleFormatProvider can parse values typed
                        // with either separator.
                        v = v.Replace(',', '.');
                        ColumnPropertiesType columnType = (ColumnPropertiesType)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[k]["ColumnType"].ToString());
                        int precision = int.Parse(dataSetTable.Tables["ParametersTable"].Rows[k]["ColumnPrecision"].ToString());
                        // Example: precision 2 and cell "3,14159" give "3.14159", then 3.14159,
                        // then format "{0:0.00}" and "3.14". The output separator follows the
                        // current culture, which is why each pass replaces commas again.
                        if (columnType == ColumnPropertiesType.Number && v.Length > 0)
                        {
                            double val = double.Parse(v, doubleFormatProvider);
                            string format = "{0:0." + new String('0', precision) + "}";
                            dataRow[dataColumn] = String.Format(format, val);
                        }
                        else
                            dataRow[dataColumn] = v;
                    }
                }
            }
        }

        /// <summary>
        /// Update the column caption.
        /// </summary>
        private void UpdateColumns()
        {

            int numColumnsDataSet;
            int i;
            // Brings MainTable columns and ParametersTable rows to NumColumns, adding or removing
            // at the end of both so they stay paired.
            numColumnsDataSet = dataSetTable.Tables["MainTable"].Columns.Count;
            if (NumColumns > numColumnsDataSet)
            {
                // Example: 3 columns and NumColumns 5 add two columns named ColumnCaption + "4"
                // and ColumnCaption + "5".
                for (i = 0; i < (NumColumns - numColumnsDataSet); i++)
                {
                    dataSetTable.Tables["MainTable"].Columns.Add();
                    int numColumns = dataSetTable.Tables["MainTable"].Columns.Count - 1;
                    DataColumn dataCol = dataSetTable.Tables["MainTable"].Columns[numColumns];
                    dataCol.ColumnName = ObjectCreationDialogsStrings.ColumnCaption + (numColumns + 1);
                    // A new parameter row takes the designer defaults: alignment 1, width 20, and
                    // 0 for type, precision and angle unit.
                    DataRow dataRow = dataSetTable.Tables["ParametersTable"].NewRow();
                    dataSetTable.Tables["ParametersTable"].Rows.Add(dataRow);
                }
            }
            else
            {
                // Shrinking from 5 to 3 removes index 4, then index 3, from both tables, dropping
                // the last columns' data.
                for (int j = numColumnsDataSet; j > NumColumns; j--)
                {
                    dataSetTable.Tables["MainTable"].Columns.RemoveAt(j - 1);
                    dataSetTable.Tables["ParametersTable"].Rows.RemoveAt(j - 1);

                }
            }

            // The grid is rebuilt even when the count did not change, which btImport_Click relies
            // on after an import.
            UpdateGridProperties();
        }

        /// <summary>
        /// Update the rows.
        /// </summary>
        private void UpdateRows()
        {
            // Adds empty rows or removes trailing rows of MainTable until it has NumRows rows.
            int numdataSetTableRows = dataSetTable.Tables["MainTable"].Rows.Count;
            if (numdataSetTableRows < NumRows)
            {
                for (int j = 0; j < NumRows - numdataSetTableRows; j++)
                    dataSetTable.Tables["MainTable"].Rows.Add(dataSetTable.Tables["MainTable"].NewRow());
            }
            else
            {
                // Removal runs from the end, so the first NumRows rows keep their data.
                for (int j = numdataSetTableRows; j > NumRows; j--)
                {
                    dataSetTable.Tables["MainTable"].Rows.RemoveAt(j - 1);
                }
            }
            // The grid's data is updated after the rows change; the column layout is not rebuilt.
            gridEXTable.UpdateData();
        }

        /// <summary>
        /// The caller has already written the new type to ParametersTable. This asks before
        /// clearing non-numeric text when a Text column becomes Angle or Number; every other change
        /// goes through without a question.
        /// </summary>
        private void UpdateColumnType(int colIndex, ColumnPropertiesType oldType, int oldPrecision, ColumnAngleUnit oldUnit, ColumnPropertiesType newType, int newPrecision,ColumnAngleUnit newUnit)
        {
            bool deleteContent = false;
            // A change out of Angle into another type enters this branch but neither asks nor
            // clears.
            if (oldType != newType && (oldType == ColumnPropertiesType.Angle || newType == ColumnPropertiesType.Angle))
            {
                // Text to Angle: on Yes the non-numeric cells are cleared; on No the new Angle
                // type stays stored.
                if (newType == ColumnPropertiesType.Angle && oldType == ColumnPropertiesType.Text)
                {
                    if (CPUserMessage.ShowQuestion(ObjectCreationDialogsStrings.ExistingDataWillBeLost, "",null) == System.Windows.Forms.DialogResult.Yes)
                        deleteContent = true;
                }
            }
            else if (newType == ColumnPropertiesType.Number && oldType == ColumnPropertiesType.Text)
            {
                // Text to Number: on Yes the cells are cleared; on No the stored type is set back
                // to Text.
                if (CPUserMessage.ShowQuestion(ObjectCreationDialogsStrings.ExistingDataWillBeLost, "", null) == System.Windows.Forms.DialogResult.Yes)
                    deleteContent = true;
                else
                    dataSetTable.Tables["ParametersTable"].Rows[colIndex]["ColumnType"] = (int)oldType;
            }

            if (deleteContent)
            {
                DataColumn column = dataSetTable.Tables["MainTable"].Columns[colIndex];
                foreach (DataRow row in dataSetTable.Tables["MainTable"].Rows)
                {
                    // Numbers are tested with "." as separator: "12.5" is kept and "abc" becomes
                    // an empty string.
                    if (!CPUtils.IsNumeric(row[column].ToString(), "."))

                        row[column] = "";
                }
            }
        }

        /// <summary>
        /// Rewrites every non-empty cell of an angle column as an angle in the new unit at the
        /// given precision, reading values either as plain numbers (text to angle) or as angle text
        /// in the old unit.
        /// </summary>
        void UpdateAngleColumnContent(bool angleToAngle,int idxCol,ColumnAngleUnit oldUnit, ColumnAngleUnit newUnit,int precision)
        {
            // The edit mode is saved and set to Inactive while cells are rewritten, and restored
            // at the end.
            Janus.Windows.GridEX.EditMode  editMode=this.gridEXTable.EditMode;
            this.gridEXTable.EditMode = Janus.Windows.GridEX.EditMode.Inactive;
            // Existing angle text counts as the simple format only when the old unit was degrees.
            bool isSimpleFormat = oldUnit == ColumnAngleUnit.Degrees;
            AngularUnit from;
            // The unit the cells are written in, chosen from the new unit.
            from = newUnit == ColumnAngleUnit.Degrees ? AngularUnit.Degree : AngularUnit.Grade;
            foreach (Janus.Windows.GridEX.GridEXRow row in this.gridEXTable.GetRows())
            {
                row.BeginEdit();
                // Cells with empty text are skipped and stay empty.
                string val = row.Cells[idxCol].Value.ToString();
                if (val.Length > 0)
                {
                    val = val.Replace(',', '.');
                    
                    CPAngle angle=null;
                    // A former text column's numbers are read in the new unit: degree values go
                    // through GmsToRadian, grade values through GradeToRadian.
                    if (!angleToAngle) // text to angle
                    {
                       
                        // set the angle
                        if (newUnit == ColumnAngleUnit.Degrees)
                            angle = new CPAngle(CPAngle.GmsToRadian(double.Parse(val, doubleFormatProvider)));
                        else
                            angle = new CPAngle(CPAngle.GradeToRadian(double.Parse(val, doubleFormatProvider)));
                    }
                    else
                    {
                        // A column that was already an angle column is parsed from its text in the
                        // old unit's format.
                        angle = new CPAngle(val, isSimpleFormat);
                       
                    }
                  
                    // Example: angle text in grades rewritten for degrees with precision 3 shows
                    // the same angle in degree text with three decimals.
                    row.Cells[idxCol].Value = angle.ToString(precision, from);
                    row.EndEdit();

                }
            }
            this.gridEXTable.EditMode = editMode;
        }

        #region UTILITY

        /// <summary>
        /// Retrieve text alignment starting from data set table allign parameter.
        /// </summary>
        /// <param name="textAlign">textAlign allignment</param>
        /// <returns>Table alignment</returns>
        private DlgColumnProperties.ColumnPropertiesAligment TextAlignmentToProperty(Janus.Windows.GridEX.TextAlignment textAlign)
        {
            // Maps grid alignment to the properties dialog's enum: Default to Empty, Far to Right,
            // Near to Left, Center to Center. Any other value falls back to Left.
            DlgColumnProperties.ColumnPropertiesAligment a = DlgColumnProperties.ColumnPropertiesAligment.Left;
            switch (textAlign)
            {
                case Janus.Windows.GridEX.TextAlignment.Default:
                    a = DlgColumnProperties.ColumnPropertiesAligment.Empty;
                    break;
                case Janus.Windows.GridEX.TextAlignment.Far:
                    a = DlgColumnProperties.ColumnPropertiesAligment.Right;
                    break;
                case Janus.Windows.GridEX.TextAlignment.Near:
                    a = DlgColumnProperties.ColumnPropertiesAligment.Left;
                    break;
                case Janus.Windows.GridEX.TextAlignment.Center:
                    a = DlgColumnProperties.ColumnPropertiesAligment.Center;
                    break;
            }
            return a;
        }

        /// <summary>
        /// Retrieve text alignment starting from data set table allign parameter.
        /// </summary>
        /// <param name="prop">Column alignment</param>
        /// <returns>Table alignment</returns>
        private Janus.Windows.GridEX.TextAlignment IndexToTextAlignment(DlgColumnProperties.ColumnPropertiesAligment prop)
        {
            // The properties enum is cast to its integer and mapped like a stored index.
            return IndexToTextAlignment((int)prop);
        }

        private Janus.Windows.GridEX.TextAlignment IndexToTextAlignment(int index)
        {
            // An index outside 0 to 3 falls to the default branch and returns TextAlignment value
            // 0.
            Janus.Windows.GridEX.TextAlignment a = 0;
            switch (index)
            {
                case 0:
                    a = Janus.Windows.GridEX.TextAlignment.Default;
                    break;
                case 1:
                    a = Janus.Windows.GridEX.TextAlignment.Near;
                    break;
                case 2:
                    a = Janus.Windows.GridEX.TextAlignment.Center;
                    break;
                case 3:
                    a = Janus.Windows.GridEX.TextAlignment.Far;
                    break;
                default:
                    break;
            }
            return a;
        }

        private int TextAlignmentToIndex(Janus.Windows.GridEX.TextAlignment allign)
        {
            // The inverse of IndexToTextAlignment: Default 0, Near 1, Center 2, Far 3, and 0 for
            // anything else.
            int a = 0;

            switch (allign)
            {
                case Janus.Windows.GridEX.TextAlignment.Default:
                    a = 0;
                    break;
                case Janus.Windows.GridEX.TextAlignment.Near:
                    a = 1;
                    break;
                case Janus.Windows.GridEX.TextAlignment.Center:
                    a = 2;
                    break;
                case Janus.Windows.GridEX.TextAlignment.Far:
                    a = 3;
                    break;
            }
            return a;
        }
        #endregion

        #region IMPORT CSV FILE


        /// <summary>
        /// Returns false only when shrinking would drop columns and the user declines; the dataset
        /// is then left as it was. Growing, keeping the count and importing never ask.
        /// </summary>
        public bool ChangeColumns(int value)
        {
            // if there are some column with data, inform the user that this operation make ressult in 
            // the cancellation of data
            if ((dataSetTable.Tables["MainTable"].Columns.Count > value) && !this.Importing)
            {
                // The question comes on any shrink, whether or not the dropped columns hold data.
                if (CPUserMessage.ShowQuestion(ObjectCreationDialogsStrings.ExistingDataWillBeLost, "", null) == System.Windows.Forms.DialogResult.Yes)
                    UpdateColumns();
                else
                    return false;
            }
            else
                UpdateColumns();

            return true;
        }

        /// <summary>
        /// Same rule as ChangeColumns for rows, with a row-specific message; returns false only on
        /// a declined shrink.
        /// </summary>
        private bool ChangeRows(int value)
        {
            // if there are some row with data, inform the user that this operation make ressult in 
            // the cancellation of data
            if ((dataSetTable.Tables["MainTable"].Rows.Count > value) && !this.Importing)
            {
                if (CPUserMessage.ShowQuestion(ObjectCreationDialogsStrings.DataWillBeLost, "", null) == System.Windows.Forms.DialogResult.Yes)
                    UpdateRows();
                else
                    return false;
            }
            else
                UpdateRows();
            return true;
        }

        private void ReadCSVFile(bool FirstRowHasColumnName, string Delimiters)
        {
            // The flag stays set through the whole import, so the NumColumns and NumRows
            // assignments below do not ask the user.
            this.Importing = true;
            TextFieldParser parser;
            // The file is split into fields with the delimiters from DlgImportCSV.
            parser = new TextFieldParser(fileName);
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(Delimiters);

            // the first row is the name of the columns
            string[] fieldsHeader = parser.ReadFields();
            // Setting the count first keeps one ParametersTable row per column; the MainTable
            // columns are then cleared and rebuilt, and those rows survive.
            NumColumns = fieldsHeader.Length;
            // empty the datatable
            dataSetTable.Tables["MainTable"].Columns.Clear();
            // Columns and rows are emptied, so none of the earlier cells remain.
            dataSetTable.Tables["MainTable"].Rows.Clear();
            int numRow = 0;

            int i = 0;
            int o = 0;
            // Longest text seen per column, used below to size the column widths.
            double[] maxlength = new double[fieldsHeader.Length];
            string columnName;
            // read the first line as haeder
            if (FirstRowHasColumnName)
            {
                o = 0;
                foreach (string col in fieldsHeader)
                {
                    columnName = col;
                    DataColumn dtCol = dataSetTable.Tables["MainTable"].Columns.Add();
                    // An empty header cell becomes blank spaces, their count set by the column
                    // position, because DataTable column names must be unique.
                    if (columnName == "")
                        columnName = new String(' ', o + 1);
                    dtCol.ColumnName = columnName;
                    // Names come from the file. Two equal non-empty names make
                    // DataColumnCollection throw, because column names must be unique.
                    maxlength[o++] = dtCol.ColumnName.Length;
                }
            }
            else
            {
                // create empty header
                for (i = 0; i < fieldsHeader.Length; i++)
                {
                    // Columns added without a name get DataTable's defaults "Column1", "Column2"
                    // and so on, so each width starts from that name's length.
                    DataColumn dtCol = dataSetTable.Tables["MainTable"].Columns.Add();
                    maxlength[i] = dtCol.ColumnName.Length;
                }
                // Without a header line, the first line read is kept as the first data row.
                dataSetTable.Tables["MainTable"].Rows.Add(fieldsHeader);
                numRow++;
            }
            while (!parser.EndOfData)
            {
                // Read current line fields, pointer moves to the next line
                string[] fields = parser.ReadFields();
                // Each row has exactly as many cells as the first line: short lines are padded
                // with empty strings and extra fields are dropped.
                string[] row = new string[NumColumns];
                for (i = 0; i < NumColumns; i++)

                    row[i] = i < fields.Length ? fields[i] : "";
                o = 0;

                // With cells "ab" and "abcdef" in column 0, its maxlength becomes 6 unless the
                // name is longer.
                foreach (string col in row)
                {
                    if (maxlength[o] < col.Length)
                        maxlength[o] = col.Length;
                    o++;
                }

                dataSetTable.Tables["MainTable"].Rows.Add(row);
                numRow++;
            }
            parser.Close();
            o = 0;
            // The width is twice the longest text: 12 characters give ColumnWidth 24.
            foreach (double l in maxlength)
                dataSetTable.Tables["ParametersTable"].Rows[o++]["ColumnWidth"] = l * 2.0;
            // The row count matches the rows already added, so this updates GeomTable and leaves
            // the rows unchanged.
            NumRows = numRow;

            // The grid columns are rebuilt for the new names and parameters before Importing is
            // cleared.
            UpdateGridProperties();
            this.Importing = false;
        }
        #endregion

        private void gridEXTable_ColumnHeaderClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            // Opens the column properties dialog loaded with this column's stored parameters and,
            // on OK, writes the edits back to both tables and reformats the column.
            DlgColumnProperties dlgColumn = new DlgColumnProperties(dataSetTable.Tables["MainTable"].Columns, e.Column);
            dlgColumn.Column = e.Column;
            dlgColumn.Title = e.Column.Caption;
            // The width is stored as a double and parsed back from its text in the current
            // culture.
            string colWidth = dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnWidth"].ToString();
            dlgColumn.ColumnWidth = double.Parse(colWidth);
            dlgColumn.ColumnAligment = TextAlignmentToProperty(e.Column.HeaderAlignment);
            dlgColumn.ColumnType = (ColumnPropertiesType)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnType"].ToString());

             dlgColumn.Precision = int.Parse(dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnPrecision"].ToString());
             dlgColumn.AngularUnit = (ColumnAngleUnit)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnAngleUnit"].ToString());
            // The old type, precision and unit are kept to find out below whether the cells need
            // converting.
            ColumnPropertiesType oldColumnType=dlgColumn.ColumnType;
            int oldPrecision=dlgColumn.Precision;
            ColumnAngleUnit oldAngleUnit= dlgColumn.AngularUnit;
            if (dlgColumn.ShowDialog() == DialogResult.OK)
            {
                // The new title must stay unique among MainTable column names, because it becomes
                // the DataColumn name.
                e.Column.Caption = dlgColumn.Title;
                foreach (DataColumn t in dataSetTable.Tables["MainTable"].Columns)
                {
                    // Example: naming column 2 "Name" while column 0 is "Name" makes it "Name1".
                    if (t.Ordinal != e.Column.Index && t.ColumnName == e.Column.Caption)
                    {
                        e.Column.Caption = e.Column.Caption + "1";
                    }
                }
                dataSetTable.Tables["MainTable"].Columns[e.Column.Index].ColumnName = e.Column.Caption;
                dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnWidth"] = dlgColumn.ColumnWidth;
                {
                    Janus.Windows.GridEX.TextAlignment allign = IndexToTextAlignment(dlgColumn.ColumnAligment);
                    e.Column.HeaderAlignment = allign;
                    e.Column.TextAlignment = allign;
                    // The stored alignment is the grid enum's integer value, which
                    // UpdateGridProperties maps back through IndexToTextAlignment.
                    dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnAlignment"] = (int)allign;
                    dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnType"] = (int)dlgColumn.ColumnType;
                    dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnPrecision"] = dlgColumn.Precision;
                    dataSetTable.Tables["ParametersTable"].Rows[e.Column.Index]["ColumnAngleUnit"] = (int)dlgColumn.AngularUnit;
                    // Any change of type, precision or unit may clear text cells and rebuilds the
                    // grid columns.
                    if (oldColumnType != dlgColumn.ColumnType || oldPrecision != dlgColumn.Precision 
                                                            || oldAngleUnit != dlgColumn.AngularUnit
                                                            || oldPrecision != dlgColumn.Precision)
                    {
                        UpdateColumnType(e.Column.Index, oldColumnType, oldPrecision,oldAngleUnit, dlgColumn.ColumnType, dlgColumn.Precision,dlgColumn.AngularUnit);
                        this.UpdateColumns();
                    }
                    // Angle cells are rewritten after the grid columns have been rebuilt, whether
                    // the column was already an angle or has just become one.
                    if (dlgColumn.ColumnType == ColumnPropertiesType.Angle)
                    {
                        UpdateAngleColumnContent(oldColumnType == ColumnPropertiesType.Angle, e.Column.Index, oldAngleUnit, dlgColumn.AngularUnit, dlgColumn.Precision);
                    }
                    this.Modified = true;
                  }
            }
        }

        private void gridEXTable_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
        }

        private void numericEditBoxMargin_ValueChanged(object sender, EventArgs e)
        {
            UpdateGridRowHeight();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Cancel needs no handler because the designer gives btCancel DialogResult.Cancel.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btImport_Click(object sender, EventArgs e)
        {

            // select the file to import
            MSDocumentOpenDialogParams params1 = new MSDocumentOpenDialogParams();
            {
                // The file is picked through the host's document open dialog, limited to CSV
                // files.
                params1.SetDialogTitle(ObjectCreationDialogsStrings.String9);
                params1.SetFilterInfoString(ObjectCreationDialogsStrings.MSFileFilter_CSV);


                MSDocument msDocument = MSDocumentManager.GetInstance().OpenDocumentDialog(params1, Bentley.Internal.MicroStation.FileListAttr.Default |
                Bentley.Internal.MicroStation.FileListAttr.OPENATTR_READONLY_OK, Bentley.Internal.MicroStation.MSDocumentOpenMode.OPENMODE_READWRITE);

                if (msDocument != null)
                {
                    // The document is fetched before its file name is read.
                    msDocument.FetchByOptions(MSDocumentFetchOptions.Default);
                    fileName = msDocument.GetFileName();
                    DlgImportCSV dlg = new DlgImportCSV(fileName);
                    // The CSV options dialog opens only if dlg.Import() returns true; ReadCSVFile
                    // runs only on OK.
                    if (dlg.Import() && dlg.ShowDialog() == DialogResult.OK)
                    {
                        ReadCSVFile(dlg.FirstRowHasColumnNames, dlg.Delimiters);
                        // The column count already matches, so this only rebuilds the grid again.
                        UpdateColumns();
                    }
                    // The document is disposed on every path where one was opened.
                    msDocument.Dispose();
                }
            }
        }

        private void editRowsNumber_ValueChanged(object sender, EventArgs e)
        {
            // Spin box edits go through the NumRows setter, which may ask and restore the old
            // count.
            NumRows = Convert.ToInt32(editRowsNumber.Value);
        }

        private void editColumnsNumber_ValueChanged(object sender, EventArgs e)
        {
            // Same as the rows box, through the NumColumns setter.
            NumColumns = Convert.ToInt32(editColumnsNumber.Value);
        }

        private void gridEXTable_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
        }

        private void gridEXTable_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
        }

        private void gridEXTable_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
        }

        private void gridEXTable_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
        {
        }

        

        private void gridEXTable_EditModeChanged(object sender, EventArgs e)
        {
        }

        private void gridEXTable_UpdatingCell(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e)
        {
            // A null value is left to the grid unchanged.
            if (e.Value == null) return;

            // The column comes from the grid's current column, whose index is also the
            // ParametersTable row.
            int columnIndex = ((Janus.Windows.GridEX.GridEX)sender).CurrentColumn.Index;
            ColumnPropertiesType columnType = (ColumnPropertiesType)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[columnIndex]["ColumnType"].ToString());
            int precision = int.Parse(dataSetTable.Tables["ParametersTable"].Rows[columnIndex]["ColumnPrecision"].ToString());

            string val = e.Value.ToString();
            if (columnType == ColumnPropertiesType.Angle)
            {
                if (val != null)
                {
                    val = val.Replace(",", ".");
                    // Angle text is converted only while the grid is not in edit mode; otherwise
                    // the typed text is kept as is.
                    if (gridEXTable.EditMode == Janus.Windows.GridEX.EditMode.Inactive)
                    {
                        ColumnAngleUnit angularUnit = (ColumnAngleUnit)int.Parse(dataSetTable.Tables["ParametersTable"].Rows[columnIndex]["ColumnAngleUnit"].ToString());
                        CPAngle angle = null;
                        // Grade input is a plain number. Degree input may be complete angle text.
                        // Any other unit reads the number as radians.
                        if (angularUnit == ColumnAngleUnit.Grades)
                            angle = new CPAngle(CPAngle.GradeToRadian(Convert.ToDouble(val, doubleFormatProvider)));
                        else if (angularUnit == ColumnAngleUnit.Degrees)
                        {
                            // determine the format of the given text
                            if (val.Contains("°"))
                            {
                                // Text with a degree sign is turned into the simple form. A bad
                                // format shows an error message, but the conversion below still
                                // runs.
                                val = CPAngle.CompleteToSimple(val);
                                if (!CPAngle.CheckFormat(val))
                                    CPUserMessage.Show(ObjectCreationDialogsStrings.InvalidAngleFormat, MessageType.Error);
                                
                            }
                            angle = new CPAngle(CPAngle.DegreeToRadian(Convert.ToDouble(val, doubleFormatProvider)));
                        }
                        else
                            angle = new CPAngle(Convert.ToDouble(val, doubleFormatProvider));
                        
                        // The cell is written back in degrees for Degrees and in grades for any
                        // other unit, at the column's precision.
                        e.Value=angle.ToString(precision, (angularUnit == ColumnAngleUnit.Degrees ? AngularUnit.Degree : AngularUnit.Grade));
                    }
                }
            }
            else if (columnType == ColumnPropertiesType.Number && val.Length>0)
            {
                // Example: "1,5" with precision 3 becomes "1.5", then 1.5, then format "{0:0.000}"
                // and "1.500". Empty text skips this step and Text columns are left unchanged.
                val = val.Replace(",", ".");
                double dim = double.Parse(val, doubleFormatProvider);
                string format = "{0:0." + new String('0', precision) + "}";
                e.Value = String.Format(format, dim);
            }
                 
        }
    }
}
