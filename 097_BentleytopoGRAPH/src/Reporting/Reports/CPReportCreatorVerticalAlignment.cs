/*
 * Builds a one-table report of a vertical alignment's curves, writing two rows per curve: one with
 * the start point's name, formatted station and elevation, then one with the curve type, radius
 * and length. The curve list depends on the carriageway. Single carriageways use the left/single
 * curves. Dual carriageways use the right curves when the carriageway tab's selected index is 1
 * and the left curves otherwise, and name the side in the header. An optional Delegatefilter can
 * replace the collection before rows are written. The row helpers read the vAlignmet, notation and
 * interval fields, which CreateReportData sets, so they only work after it has run.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaTix.Point;
using TortaTix.Roads.VerticalAlignment;
using Janus.Windows.UI.Tab;
using TortaTix;
using Telerik.Reporting.Drawing;
using SysaNix;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorVerticalAlignment : CPReportCreator
    {
        #region Fields

        /// <summary>
        /// Set on every CreateReportData call from Reference and the document settings, and read by
        /// the row helpers below.
        /// </summary>
        private CPVAlignment vAlignmet;
        private StakingNotation notation;
        private double interval;

        #endregion

        public override List<CPReportSource> CreateReportData()
        {
            CPReportDetails detail = new CPReportDetails();
            DataTable dtModel = new DataTable();

            detail.HeaderGroupType = HeaderGroupType.TextAndLine;
            detail.HeaderDistance = 5;

            // Without a reference the method returns null rather than an empty list, and the
            // detail and table built above are dropped.
            if (Reference == null)
                return null;

            vAlignmet = (CPVAlignment)Reference;
            notation = GraphDoc.Settings.RoadSettings.StakingNotation;
            interval = vAlignmet.Stakeout.StakeoutInterval;

            Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            // Right alignment applies to the numeric columns only; Name and Stake keep the default
            // cell style.
            cellStyle.TextAlign = HorizontalAlign.Right;

            detail.ReportColumns.Add(new CPReportColumn("Name", CPReportCreatorStrings.Name));
            detail.ReportColumns.Add(new CPReportColumn("Stake", CPReportCreatorStrings.Stake));
            detail.ReportColumns.Add(new CPReportColumn("Y", "Y", cellStyle));
            detail.ReportColumns.Add(new CPReportColumn("Ramp", CPReportCreatorStrings.RampPercent, cellStyle));
            detail.ReportColumns.Add(new CPReportColumn("Radius", CPReportCreatorStrings.VerticalRadius, cellStyle));
            detail.ReportColumns.Add(new CPReportColumn("Extension", CPReportCreatorStrings.Extension, cellStyle));

            // create the datasource
            foreach (CPReportColumn col in detail.ReportColumns)
            {
                // The PropertyValue keys become the DataTable column names that the row helpers
                // index by, so renaming a key here means renaming it in those helpers too.
                dtModel.Columns.Add(col.PropertyValue);
            }

            {
                Control tabCarriagewaySide = Context[0].GetControlByName("tabCarriagewaySide");
                // The index only matters for dual carriageways, where 1 selects the right side and
                // any other value the left.
                var index = (tabCarriagewaySide as UITab).SelectedIndex;

                CPCurveVCollection curves;

                // On a single carriageway HeaderGroupText is left unset, so no side name appears
                // in the header.
                if (!vAlignmet.Stakeout.HAlignment.DualCarriageway)
                {
                    curves = vAlignmet.LeftOrSingleCurves;
                }
                else
                {
                    if (index == 1)
                    {
                        curves = vAlignmet.RightCurves;
                        detail.HeaderGroupText = CPReportCreatorStrings.RightRoad;
                    }
                    else
                    {
                        curves = vAlignmet.LeftOrSingleCurves;
                        detail.HeaderGroupText = CPReportCreatorStrings.LeftRoad;
                    }
                }

                // The filter's result is cast back to CPCurveVCollection, so a filter must return
                // that type.
                if (Delegatefilter != null)
                    curves = (CPCurveVCollection)Delegatefilter(curves);

                // Each curve adds a start row and then a detail row, so three curves give six rows
                // in that order.
                foreach (CPCurveV curve in curves)
                {
                    this.AddRowVerticalAlignmentStart(dtModel, curve);
                    this.AddRowVerticalAlignmentMiddle(dtModel, curve);
                }

                detail.SetDataSource(dtModel);
                return new List<CPReportSource>() { detail };
            }
        }

        private void AddRowVerticalAlignmentStart(DataTable dt, CPCurveV curve)
        {
            DataRow row = dt.NewRow();
            row["Name"] = curve.StartPointName;
            // The station text depends on the staking notation and on the alignment's own stakeout
            // interval.
            row["Stake"] = CPStakeFormatter.ToString(curve.StartStation, notation, interval);
            row["Y"] = curve.StartPoint.Y.ToString(this.GetLinearFormat());
            row["Ramp"] = string.Empty;
            row["Radius"] = string.Empty;
            row["Extension"] = string.Empty;
            dt.Rows.Add(row);
        }

        private void AddRowVerticalAlignmentMiddle(DataTable dt, CPCurveV curve)
        {
            CalculateRamp(curve);

            // A dash is shown instead of a number when the radius or length is NaN.
            string nullZero = "-";

            DataRow row = dt.NewRow();
            row["Name"] = string.Empty;
            row["Stake"] = string.Empty;
            row["Y"] = string.Empty;

            // Circular curves are tested first and parabolic ones second. Any other curve type
            // gets a dash for radius and its HorizontalLength as extension.
            if (curve is CPCurveVCircular)
            {
                var item = curve as CPCurveVCircular;
                row["Ramp"] = CPReportCreatorStrings.Circular;
                row["Radius"] = double.IsNaN(item.Radius) ? nullZero : item.Radius.ToString(this.GetLinearFormat());
                row["Extension"] = double.IsNaN(item.Length) ? nullZero : item.Length.ToString(this.GetLinearFormat());
            }
            else if (curve is CPCurveVParabola)
            {
                var item = curve as CPCurveVParabola;
                row["Ramp"] = CPReportCreatorStrings.Parable;
                row["Radius"] = double.IsNaN(item.Radius) ? nullZero : item.Radius.ToString(this.GetLinearFormat());
                row["Extension"] = double.IsNaN(item.Length) ? nullZero : item.Length.ToString(this.GetLinearFormat());
            }
            else
            {
                row["Ramp"] = CPReportCreatorStrings.Parable;
                row["Radius"] = nullZero;
                // HorizontalLength is stored as its raw value, without the linear format used in
                // the other branches.
                row["Extension"] = curve.HorizontalLength;
            }

            dt.Rows.Add(row);
        }
    }
}
