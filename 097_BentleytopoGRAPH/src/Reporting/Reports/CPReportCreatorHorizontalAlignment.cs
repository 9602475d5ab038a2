/*
 * Turns the road document's horizontal alignment into a one-table report listing each curve's
 * geometry. CreateReportData defines nine columns, builds a DataTable whose column names are the
 * columns' PropertyValue strings, and takes the curve collection from the alignment, narrowed by
 * Delegatefilter when one is set. For each curve it appends two rows. AddRowGeoProjectStart fills
 * the start point's name, progressive and coordinates. AddRowGeoProjectMiddle fills the element
 * type, radius, parameter, central angle and length. The result is a single CPReportSource.
 */
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using CPGraphic.Document;
using System.Collections.Generic;
using System.Data;
using Telerik.Reporting;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    class CPReportCreatorHorizontalAlignment : CPReportCreator
    {
        /// <summary>
        /// Method to create the report data
        /// </summary>
        /// <returns>The list of data to be binded onto the report viewer</returns>
        public override List<CPReportSource> CreateReportData()
        {
            #region 1-Setup report

            // Columns are added in display order, and each PropertyValue doubles as the DataTable
            // column name that both row helpers write to by string key.
            CPReportDetails report = new CPReportDetails();

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Name",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.Name
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Progressive",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.Progressive
            });

            // One style object, with centred text, is assigned to X, Y, Radius, Parameter, CA_AZ
            // and Extension; Name, Progressive and Line keep the column's own default style.
            var centerStyle = CPReportColumn.GetDefaultCellStyle();
            centerStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "X",
                CaptionValue = "X",
                CellStyle = centerStyle
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Y",
                CaptionValue = "Y",
                CellStyle = centerStyle
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Line",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.Line
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Radius",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.Radius,
                CellStyle = centerStyle
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Parameter",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.Parameter,
                CellStyle = centerStyle
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "CA_AZ",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.CA_AZ,
                CellStyle = centerStyle
            });

            report.ReportColumns.Add(new CPReportColumn()
            {
                PropertyValue = "Extension",
                CaptionValue = Dialogs.Roads.PGCurveHStrings.Extension,
                CellStyle = centerStyle
            });

            // The table gets exactly one column per report column, so a key used in the helpers
            // that is missing here makes the row indexer throw.
            DataTable dt = new DataTable();
            foreach (CPReportColumn column in report.ReportColumns)
            {
                dt.Columns.Add(column.PropertyValue);
            }
            #endregion

            #region 2-Collect information
            //Base: Project Start
            var doc = (CPGraphDocRoad)Reference;
            // Reference is cast without a check, so this creator must be given a CPGraphDocRoad.
            CPHAlignment hAlignment = doc.HAlignment;
            CPCurveHCollection curveCollection = hAlignment.Curves;
          
            // The filter receives and returns the collection as an object, and its result is cast
            // back to CPCurveHCollection, so it must return that type.
            if (Delegatefilter != null)
            {
                curveCollection = (CPCurveHCollection)Delegatefilter(curveCollection);
            }

            // Rows alternate per curve, a start-point row followed by an element row. Two curves
            // give four rows: start A, element A, start B, element B.
            foreach (var curve in curveCollection)
            {
                AddRowGeoProjectStart(dt, curve);

                //Add Middle Points
                AddRowGeoProjectMiddle(dt, curve);
            }

            // The report is bound only after every row is in the table.
            report.SetDataSource(dt);

            return new List<CPReportSource>() { report };
            #endregion
        }
        /// <summary>
        /// Method that adds each point to the Report's datatable
        /// </summary>
        /// <param name="dt">The report DataTable</param>
        /// <param name="curve">The curve to be graphically evaluated</param>
        private void AddRowGeoProjectStart(DataTable dt, CPCurveH curve)
        {
            CPGraphDocRoad roadDoc = (CPGraphDocRoad)this.Reference;
            var notation = roadDoc.Settings.RoadSettings.StakingNotation;
            double interval = roadDoc.Settings.RoadSettings.StakeoutSettings.Interval;

            //Fill
            DataRow row = dt.NewRow();
            row["Name"] = curve.StartPointName;
            // Progressive is formatted with the document's linear precision, while X and Y below
            // use GetLinearFormat.
            row["Progressive"] = CPFormatter.FormatValue(curve.StartProgressive, roadDoc.Settings.LinearPrecision);
            row["X"] = curve.StartPoint.X.ToString(this.GetLinearFormat());
            row["Y"] = curve.StartPoint.Y.ToString(this.GetLinearFormat());
            // Every column is set explicitly, so the geometry cells of this point row show as
            // blank rather than null.
            row["Line"] = string.Empty;
            row["Radius"] = string.Empty;
            row["Parameter"] = string.Empty;
            row["CA_AZ"] = string.Empty;
            row["Extension"] = string.Empty;
            //To datatable
            dt.Rows.Add(row);
        }
        private void AddRowGeoProjectMiddle(DataTable dt, CPCurveH curve)
        {      
            // The element row holds per-curve values only; point columns stay blank so the row
            // reads as the stretch between two point rows.
            var graphCurveNames = CPCurveH.GetCurveHNames();

            // NaN from these getters marks a value that does not apply to this curve type, and it
            // is shown as "-" below.
            double radius = curve.GetRadius();
            double parameter = curve.GetParamter();
            double length = curve.GetLength();
            string angle = curve.GetCentralAngle();
            string emptyValue = "-";

            //Fill
            DataRow row = dt.NewRow();
            row["Name"] = string.Empty;
            row["Progressive"] = string.Empty;
            row["X"] = string.Empty;
            row["Y"] = string.Empty;
            // The name table is indexed by the curve's CurveType, so each type present must have
            // an entry.
            row["Line"] = graphCurveNames[curve.CurveType];
            row["Radius"] = double.IsNaN( radius ) ? emptyValue : radius.ToString(this.GetLinearFormat());
            row["Parameter"] = double.IsNaN(parameter) ? emptyValue :  parameter.ToString(this.GetLinearFormat());
            // The central angle arrives already as a string and is written unchanged, unlike the
            // numeric columns.
            row["CA_AZ"] = angle;
            // Length has no NaN check and is always formatted.
            row["Extension"] = length.ToString(this.GetLinearFormat());
            //To datatable
            dt.Rows.Add(row);
        }
    }
}
