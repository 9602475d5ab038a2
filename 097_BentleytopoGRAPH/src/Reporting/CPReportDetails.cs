/*
 * Builds a Telerik report item for tabular data, as either a Table bound to the data source or a
 * Panel of absolutely positioned HtmlTextBoxes. Columns come from a Janus GridEX or are assigned
 * directly. Data comes from a typed list, a DataTable, or rows copied out of a GridEX.
 * GenerateReportItem dispatches on RenderMode. The panel layout reads rows from GenericDataSource,
 * so a DataTable must be set first, through the DataTable or GridEX overload or the list overload
 * with builGenericDataSource true. FormatDataSource can then reformat that table's numbers in
 * place.
 */
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using CPControls;
using Janus.Windows.GridEX;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Bentley.topoGRAPH.Reporting
{
    public class CPReportDetails : CPReportSource
    {
        private const float defaultCellHeight = 0.72f;
        private const float verticalAjustment = 0.09f;
        private CPReportColumnCollection reportColumns;
        private Type dataSourceType;
        private CPGridEX gridSource;
        private DataTable genericDataSource;
        private int qtyRows;
        private bool bCenterAlignment = true;
        /// <summary>
        /// Holds verticalAjustment (0.09 mm) as a Unit. AddBoxes subtracts it from each stacked
        /// box's height, so consecutive boxes overlap by that amount.
        /// </summary>
        private Unit uVertivalAjustment;
        public CPReportDetails()
        {
            this.reportColumns = new CPReportColumnCollection();
            this.uVertivalAjustment = Unit.Mm(verticalAjustment);
        }

        /// <summary>
        /// LoadFromGridEX throws ArgumentException when the grid has no DataSource, so construction
        /// fails for such a grid.
        /// </summary>
        public CPReportDetails(CPGridEX grid)
        {
            this.reportColumns = new CPReportColumnCollection();
            this.LoadFromGridEX(grid);
            this.gridSource = grid;
            this.uVertivalAjustment = Unit.Mm(verticalAjustment);
        }

        public CPReportColumnCollection ReportColumns
        {
            get { return reportColumns; }
            set { this.reportColumns = value; }
        }

        public object DataSource { get; private set; }

        public DataTable GenericDataSource
        {
            get { return this.genericDataSource; }
        }

        public RenderMode RenderMode { get; set; }

        public bool CenterAlignment
        {
            get { return bCenterAlignment; }
            set { this.bCenterAlignment = value; }
        }

        /// <summary>
        /// ReportColumns must be filled before calling this with builGenericDataSource true. The
        /// generated DataTable gets one column per report column's PropertyValue. The GUID suffix
        /// keeps each table name unique.
        /// </summary>
        public void SetDataSource<T>(IList<T> source, bool builGenericDataSource)
        {
            this.DataSource = source;
            this.dataSourceType = typeof(T);
            this.qtyRows = source.Count;

            if (builGenericDataSource)
            {
                List<string> columns = new List<string>();
                foreach (CPReportColumn c in this.ReportColumns)
                {
                    columns.Add(c.PropertyValue);
                }
                this.genericDataSource = SysaNix.CPExtensions.ToDataTable(source, columns);
                this.genericDataSource.TableName = "dataTable" + Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// GenericDataSource is left as it was, so the panel layout needs a table from another
        /// call.
        /// </summary>
        public void SetDataSource<T>(IList<T> source)
        {
            SetDataSource(source, false);
        }

        /// <summary>
        /// Copies every grid column, hidden ones included, into a string-typed DataTable keyed by
        /// column Key. A report column is appended to the existing ReportColumns for each grid
        /// column; the collection is not replaced. A numeric cell in a column with a non-empty
        /// FormatString is formatted, so 3.14159 with "0.00" is stored as "3.14". Any other value
        /// is stored through ToString, and null becomes an empty string.
        /// </summary>
        public void SetDataSource(Janus.Windows.GridEX.GridEX source)
        {
            DataTable table = new DataTable();
            for (int iCol = 0; iCol < source.RootTable.Columns.Count; iCol++)
            {
                string cStrName = source.RootTable.Columns[iCol].Key;
                table.Columns.Add(cStrName);
                this.ReportColumns.Add(new CPReportColumn(source.RootTable.Columns[iCol]));
            }
            DataRow row;
            double tmp = 0;
            foreach (Janus.Windows.GridEX.GridEXRow rw in source.GetRows())
            {
                row = table.NewRow();
                for (int iCol = 0; iCol < source.RootTable.Columns.Count; iCol++)
                {
                    tmp = 0;
                    if (rw.Cells[iCol].Value != null && double.TryParse(rw.Cells[iCol].Value.ToString(), out tmp) && source.RootTable.Columns[iCol].FormatString != String.Empty)
                        row[iCol] = Convert.ToDouble(rw.Cells[iCol].Value).ToString(source.RootTable.Columns[iCol].FormatString);
                    else
                        row[iCol] = rw.Cells[iCol].Value != null ? rw.Cells[iCol].Value.ToString() : String.Empty;
                }
                table.Rows.Add(row);
            }
            // Routes through the DataTable overload, so DataSource and GenericDataSource both end
            // up pointing at the new table.
            this.SetDataSource(table);
        }

        /// <summary>
        /// DataSource and GenericDataSource share one table, so FormatDataSource's edits also
        /// change what the Table mode binds to.
        /// </summary>
        public void SetDataSource(DataTable source)
        {
            this.DataSource = source;
            this.genericDataSource = source;
            this.dataSourceType = typeof(DataTable);
            this.qtyRows = source.Rows.Count;
        }

        /// <summary>
        /// Replaces ReportColumns with one column per visible grid column, ordered by display
        /// Position rather than by collection index. DataSource becomes the grid's own source
        /// object, and GenericDataSource is not touched.
        /// </summary>
        public void LoadFromGridEX(Janus.Windows.GridEX.GridEX grid)
        {
            if (grid.DataSource == null)
            {
                throw new ArgumentException("The property  'DataSource' cannot be null");
            }

            this.qtyRows = grid.RowCount;
            this.DataSource = grid.DataSource;
            this.ReportColumns = new CPReportColumnCollection();

            var cols = grid.RootTable.Columns.Cast<GridEXColumn>().OrderBy(c => c.Position);
            foreach (GridEXColumn c in cols)
            {
                if (c.Visible)
                {
                    this.ReportColumns.Add(new CPReportColumn(c));
                } 
            }
        }

        private ReportItem GetDetails()
        {
            // Any RenderMode other than Table falls through to the panel layout.
            if (this.RenderMode == RenderMode.Table)
                return GetTable();
            else
                return GetPanel();
        }

        /// <summary>
        /// Adds one column group per report column whose cell or caption style is visible. The
        /// caption serves as the group header, and the Cell is the content of body row 0.
        /// </summary>
        private Table GetTable()
        {
            Table table = new Table();
            table.Name = "testTable" + Guid.NewGuid().ToString();
            table.DataSource = this.DataSource;
            table.ColumnGroups.Clear();
            table.Body.Columns.Clear();
            table.Body.Rows.Clear();
            table.ColumnHeadersPrintOnEveryPage = true;
            int bodyColumn = 0;
            for (int i = 0; i <= ReportColumns.Count - 1; i++)
            {
                if (!ReportColumns[i].CellStyle.Visible && !ReportColumns[i].CaptionStyle.Visible)
                    continue;
                TableGroup tableGroup3 = new TableGroup();
                table.ColumnGroups.Add(tableGroup3);
                tableGroup3.ReportItem = this.ReportColumns[i].Caption;
                // The cell goes into the next body column, so skipped columns leave no gap between
                // the cell index and the count of column groups.
                table.Body.SetCellContent(0, bodyColumn++, ReportColumns[i].Cell);
                // The cell and caption are also added to the table's Items, so they sit inside the
                // table as child items.
                table.Items.AddRange(new ReportItemBase[] { this.ReportColumns[i].Cell, this.ReportColumns[i].Caption });
            }
            TableGroup tableGroup1 = new TableGroup();
            // A detail group with a null grouping expression repeats the single body row once per
            // data record.
            tableGroup1.Groupings.AddRange(new Grouping[] { 
                new Grouping(null)
                });
            tableGroup1.Name = "Detail" + Guid.NewGuid().ToString();
            table.RowGroups.Add(tableGroup1);
            table.StyleName = "Normal.TableNormal";
            table.Size = new SizeU(Unit.Cm(4), Unit.Cm(1));
            return table;
        }

        /// <summary>
        /// Works in two passes. First, each column's caption is placed along y = 0 whatever its
        /// visibility, with AditionalBoxesAbove stacked before it and AditionalBoxesBelow after it;
        /// x advances by the caption width. Second, one new box per data cell is created, with row
        /// y starting at ReportColumns[0].TotalHeigth and stepping by column 0's cell height. For
        /// example, with TotalHeigth 15 mm and cell height 6 mm, rows sit at 15, 21 and 27 mm. At
        /// least one column and a non-null GenericDataSource are required.
        /// </summary>
        private Panel GetPanel()
        {
            Panel tableDetails = new Panel();
            tableDetails.Name = "testPanel" + Guid.NewGuid().ToString();
            PointU lastLocation = new PointU(Unit.Mm(0), Unit.Mm(0));
            Unit lastHeigth = Unit.Mm(0);
            Unit lastWidth = Unit.Mm(0);
            for (int i = 0; i <= ReportColumns.Count - 1; i++)
            {
                lastHeigth = Unit.Mm(0);
                lastLocation = new PointU(lastWidth, lastHeigth);
                HtmlTextBox txt = ReportColumns[i].Caption;
                AddBoxes(ReportColumns[i].AditionalBoxesAbove, tableDetails, lastLocation, out lastLocation);
                txt.Location = lastLocation;
                tableDetails.Items.Add(txt);
                lastLocation.Y = lastLocation.Y + txt.Size.Height;
                AddBoxes(ReportColumns[i].AditionalBoxesBelow, tableDetails, lastLocation, out lastLocation);
                lastWidth = lastWidth + txt.Size.Width;
            }

            lastWidth = Unit.Mm(0);
            lastHeigth = ReportColumns[0].TotalHeigth;
            Unit heigthCell = ReportColumns[0].Cell.Size.Height;

            for (int iRow = 0; iRow < GenericDataSource.Rows.Count; iRow++)
            {
                DataRow dr = GenericDataSource.Rows[iRow];
                for (int i = 0; i <= ReportColumns.Count - 1; i++)
                {
                    lastLocation = new PointU(lastWidth, lastHeigth);
                    HtmlTextBox cell = new HtmlTextBox();
                    cell.Name = "cell" + Guid.NewGuid().ToString();
                    CPReportColumn col = ReportColumns[i];
                    // CustomStyles is keyed by row index and overrides the column's cell style for
                    // that row only.
                    if(col.CustomStyles.ContainsKey(iRow))
                        CPReportColumn.CopyPropertyStyle(col.CustomStyles[iRow], cell.Style);
                    else
                        CPReportColumn.CopyPropertyStyle(col.Cell.Style, cell.Style);
                    cell.Size = col.Cell.Size;
                    // PropertyValue is used as the DataTable column name, so it must match a
                    // column of GenericDataSource or indexing throws.
                    cell.Value = dr[col.PropertyValue].ToString();
                    cell.Location = lastLocation;
                    tableDetails.Items.Add(cell);
                    lastWidth = lastWidth + col.Cell.Size.Width;
                }
                lastHeigth = lastHeigth + heigthCell;
                lastWidth = Unit.Mm(0);
            }

            // The panel gets a fixed 5 cm by 1 cm size whatever the number of rows and columns.
            tableDetails.Size = new SizeU(Unit.Cm(5), Unit.Cm(1));
            return tableDetails;
        }

        /// <summary>
        /// Stacks the boxes downward from lastLocation at the same x. Each following box starts at
        /// the previous one's height minus uVertivalAjustment. For example, two 5 mm boxes starting
        /// at y = 0 are placed at 0 and 4.91 mm, and currentLocation returns 9.82 mm. With null or
        /// no boxes, currentLocation is the start point unchanged.
        /// </summary>
        private void AddBoxes(List<HtmlTextBox> boxes, Panel panel, PointU lastLocation, out PointU currentLocation)
        {
            Unit iheigthBox = lastLocation.Y;
            Unit iWidth = lastLocation.X;
            currentLocation = new PointU(Unit.Mm(0), Unit.Mm(0));
            if (boxes == null || boxes.Count == 0)
            {
                currentLocation = lastLocation;
                return;
            }
            for (int i = 0; i <= boxes.Count - 1; i++)
            {
                currentLocation = new PointU(iWidth, iheigthBox);
                HtmlTextBox b = boxes[i];
                b.Location = currentLocation;
                iheigthBox = iheigthBox + (b.Size.Height - uVertivalAjustment);
                panel.Items.Add(b);
            }
            currentLocation = new PointU(iWidth, iheigthBox);
        }

        /// <summary>
        /// Returns without changes for a missing or empty table. Numeric text that parses to
        /// infinity or NaN is cleared, and other numbers are rewritten with the column's CellFormat
        /// when one is set. Non-numeric text is left as it is. Any failure is rethrown wrapped in
        /// an Exception with the original as the inner exception.
        /// </summary>
        public void FormatDataSource()
        {
            if (this.genericDataSource == null || this.genericDataSource.Rows.Count == 0)
            {
                return;
            }

            try
            {
                double tmp = 0;
                for (int iRow = 0; iRow < this.genericDataSource.Rows.Count; iRow++)
                {
                    DataRow dr = this.genericDataSource.Rows[iRow];
                    foreach (CPReportColumn col in this.ReportColumns)
                    {
                        // The rename is written back to the column object, so GetPanel and later
                        // calls also look up the underscored name. Repeating it for every row
                        // changes nothing after the first pass.
                        col.PropertyValue = col.PropertyValue.Replace('.', '_');
                        string cur = dr[col.PropertyValue] == null ? string.Empty : dr[col.PropertyValue].ToString();
                        if (!string.IsNullOrEmpty(cur) && double.TryParse(cur, out tmp))
                        {
                            if (double.IsInfinity(tmp) || double.IsNaN(tmp))
                            {
                                dr[col.PropertyValue] = null;
                            }
                            else if (!string.IsNullOrEmpty(col.CellFormat))
                            {
                                // For example, "12.3456" with CellFormat "0.00" becomes "12.35".
                                dr[col.PropertyValue] = tmp.ToString(col.CellFormat);
                            }
                        }
                    }
                }
                // Points DataSource at the formatted table, so a Table built afterwards binds to
                // the formatted values.
                this.DataSource = this.genericDataSource;
            }
            catch (Exception e)
            {
                throw new Exception("Error on Formating the DataSource", e);
            }

        }

        public override ReportItem GenerateReportItem()
        {
            return this.GetDetails();
        }
    }
}
