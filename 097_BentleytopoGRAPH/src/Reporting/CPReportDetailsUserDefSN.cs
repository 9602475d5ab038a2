/*
 * Loads and formats column and data-source state the same way as CPReportDetails. The report item
 * it produces, however, is a single panel holding only what callers add through AddReportitem and
 * AddTextBox. GetPanel does not lay out the loaded columns or data. Every GenerateReportItem call
 * returns the same panel instance, renamed, so items added between calls accumulate in it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


using Telerik.Reporting;
using Telerik.Reporting.Drawing;

using Bentley.Interop.MicroStationDGN;

using CPControls;
using SysaNix;
using Janus.Windows.GridEX;

namespace Bentley.topoGRAPH.Reporting 
{
    public class CPReportDetailsUserDefSN : CPReportSource
    {
        private const float defaultCellHeight = 0.72f;
        private const float verticalAjustment = 0.09f;
        private CPReportColumnCollection reportColumns;
        private Type dataSourceType;
        private CPGridEX gridSource;
        private DataTable genericDataSource;
        private int qtyRows;
        private Unit uVertivalAjustment;
        /// <summary>
        /// Created once in each constructor and kept for the object's lifetime. All added items go
        /// into it, and it is what GenerateReportItem returns.
        /// </summary>
        private Panel panel;

        /// <summary>
        /// Exposes the 0.09 mm overlap that AddBoxes uses between stacked boxes.
        /// </summary>
        public Unit UVertivalAjustment
        {
            get { return uVertivalAjustment; }
        }

        public CPReportDetailsUserDefSN()
        {
            this.reportColumns = new CPReportColumnCollection();
            this.uVertivalAjustment = Unit.Mm(verticalAjustment);
            this.panel = new Panel();
        }

        /// <summary>
        /// LoadFromGridEX throws ArgumentException when the grid has no DataSource.
        /// </summary>
        public CPReportDetailsUserDefSN(CPGridEX grid)
        {
            this.reportColumns = new CPReportColumnCollection();
            this.LoadFromGridEX(grid);
            this.gridSource = grid;
            this.uVertivalAjustment = Unit.Mm(verticalAjustment);
            this.panel = new Panel();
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

        /// <summary>
        /// Items keep whatever Location the caller gave them; the panel does not position them.
        /// </summary>
        public void AddReportitem(ReportItem reportItem)
        {
            panel.Items.Add(reportItem);
        }

        public void AddTextBox(HtmlTextBox txtBox)
        {
            panel.Items.Add(txtBox);
        }

        /// <summary>
        /// ReportColumns must be filled first when builGenericDataSource is true, since their
        /// PropertyValue names become the table's columns.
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

        public void SetDataSource<T>(IList<T> source)
        {
            SetDataSource(source, false);
        }

        /// <summary>
        /// Copies all grid columns, hidden included, into a string DataTable. Numeric cells in
        /// columns with a non-empty FormatString are formatted, and null cells become empty
        /// strings. Report columns are appended to the existing collection.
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
            this.SetDataSource(table);
        }

        /// <summary>
        /// One table serves as both DataSource and GenericDataSource, so formatting it affects
        /// both.
        /// </summary>
        public void SetDataSource(DataTable source)
        {
            this.DataSource = source;
            this.genericDataSource = source;
            this.dataSourceType = typeof(DataTable);
            this.qtyRows = source.Rows.Count;
        }

        /// <summary>
        /// Replaces ReportColumns with the visible grid columns ordered by Position, and takes the
        /// grid's own DataSource object.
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

        /// <summary>
        /// Only renames the panel with a fresh GUID each call; its contents are whatever has been
        /// added so far.
        /// </summary>
        private Panel GetPanel()
        {
            panel.Name = "testPanel" + Guid.NewGuid().ToString();
            return panel;
        }

        /// <summary>
        /// Stacks boxes downward at the start x, each one its height minus uVertivalAjustment below
        /// the previous. Unlike CPReportDetails.AddBoxes, an empty or null list leaves
        /// currentLocation at (0, 0) rather than at the start point.
        /// </summary>
        private void AddBoxes(List<HtmlTextBox> boxes, Panel panel, PointU lastLocation, out PointU currentLocation)
        {
            Unit iheigthBox = lastLocation.Y;
            Unit iWidth = lastLocation.X;
            currentLocation = new PointU(Unit.Mm(0), Unit.Mm(0));
            if (boxes == null || boxes.Count == 0)
            {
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
        /// Skips a missing or empty table. Otherwise it rewrites dotted PropertyValue names to
        /// underscores on the column objects, clears numeric values that are infinity or NaN, and
        /// applies CellFormat to other numbers. Failures are rethrown wrapped in an Exception.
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
                                dr[col.PropertyValue] = tmp.ToString(col.CellFormat);
                            }
                        }
                    }
                }
                // DataSource is repointed at the formatted table.
                this.DataSource = this.genericDataSource;
            }
            catch (Exception e)
            {
                throw new Exception("Error on Formating the DataSource", e);
            }

        }

        public override ReportItem GenerateReportItem()
        {
            return this.GetPanel();

        }
    }
}
