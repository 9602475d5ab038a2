/*
 * Builds a volume report from the EditVolumesControl held in Context[0]. The first part is a
 * caption/value group headed by the control's volume description, holding up to four label/value
 * pairs that are visible on the control. The second part is a table loaded from the control's
 * stakes grid, which an optional Delegatefilter may replace first.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.Sections;
using CPControls;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using SysaNix;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    class CPReportCreatorVolume : CPReportCreator
    {
        public override List<CPReportSource> CreateReportData()
        {
            // Context[0] must be an EditVolumesControl, because this cast throws for any other
            // control type.
            EditVolumesControl volPlan = (EditVolumesControl)Context[0];
            CPGridEX gridStakeout = volPlan.GridStakes;

            // The filter receives the grid and must return a CPGridEX.
            if (Delegatefilter != null)
                gridStakeout = (CPGridEX)Delegatefilter(gridStakeout);


            CPReportDetailsGroup detailGroup = new CPReportDetailsGroup();
            // This details object is the one shown. The layout built in the loop below only
            // supplies the Caption and Value column names for the table.
            CPReportDetails detail = GetDefaultDetailsGroups();
            DataTable dt = new DataTable();

            foreach (CPReportColumn col in GetDefaultDetailsGroups().ReportColumns)
            {
                col.Cell.Width += new Unit(1, UnitType.Cm);
                dt.Columns.Add(col.PropertyValue);
            }

            detailGroup.HeaderDistance = 1;
            detailGroup.HeaderGroupText = volPlan.VolumeDescription;
            detailGroup.ReportDetails.AddRange(new List<CPReportDetails>() { detail });

            // Each pair is added only when both its label and its value are visible, in the order
            // cut, fill, third, fill-first. If none are visible, the group's table has no rows.
            if (volPlan.LabelCutVisible && volPlan.LabelCutValueVisible)
            {
                AddRowDetails(dt, volPlan.LabelCut, volPlan.LabelCutValue);
            }
            if (volPlan.LabelFillVisible && volPlan.LabelFillValueVisible)
            {
                AddRowDetails(dt, volPlan.LabelFill, volPlan.LabelFillValue);
            }
            if (volPlan.LabelThirdVisible && volPlan.LabelThirdValueVisible)
            {
                AddRowDetails(dt, volPlan.LabelThird, volPlan.LabelThirdValue);
            }
            if (volPlan.LabelFillFirstVisible && volPlan.LabelFillFirstValueVisible)
            {
                AddRowDetails(dt, volPlan.LabelFillFirst, volPlan.LabelFillFirstValue);
            }

            detail.SetDataSource(dt);

            CPReportDetails detail1 = new CPReportDetails();
            // The stakes table takes its columns and rows from the grid (possibly the filtered
            // one) through LoadFromGridEX.
            detail1.LoadFromGridEX(gridStakeout);

            return new List<CPReportSource>() { detailGroup, detail1 };
        }

        /// <summary>
        /// Two columns with hidden headers, 23 mm and 25 mm wide. Both take their height from the
        /// Value cell, which uses the document's linear format.
        /// </summary>
        private CPReportDetails GetDefaultDetailsGroups()
        {
            CPReportDetails detail = new CPReportDetails();

            Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;

            Style captionStyle = CPReportColumn.GetDefaultCellStyle();
            captionStyle.TextAlign = HorizontalAlign.Right;

            CPReportColumn col3 = new CPReportColumn()
            {
                PropertyValue = "Caption",
                CaptionValue = CPReportBaseStrings.Property
            };
            CPReportColumn col4 = new CPReportColumn()
            {
                PropertyValue = "Value",
                CaptionValue = CPReportBaseStrings.Value,
                CellStyle = cellStyle,
                CellFormat = CPReportCreator.GetLinearFormat(graphDoc),
            };

            col3.Caption.Visible = false;
            col4.Caption.Visible = false;
            col4.CommonSize = new SizeU(Unit.Mm(25), col4.Cell.Size.Height);
            col3.CommonSize = new SizeU(Unit.Mm(23), col4.Cell.Size.Height);

            detail.ReportColumns.Add(col3);
            detail.ReportColumns.Add(col4);

            return detail;
        }

        /// <summary>
        /// The "Caption" and "Value" keys must match the column keys defined in
        /// GetDefaultDetailsGroups.
        /// </summary>
        private void AddRowDetails(DataTable dt, string caption, string value)
        {
            DataRow r = dt.NewRow();
            r["Caption"] = caption;
            r["Value"] = value;
            dt.Rows.Add(r);
        }
    }
}
