/*
 * Builds the tables for a report on the vertical intersection points of one carriageway. Each
 * point gets a row with its register number, name, stake and type, and is followed by a small
 * property/value table for its vertical curve. CreateReportData first stores the alignment and the
 * formatting settings in fields. PopulateCollection then chooses the point and curve collections,
 * and both per-point builders read those shared fields. GetCurveByPiv finds a point's curves by
 * comparing each curve's Piv with the point.
 */
using Bentley.topoGRAPH.Dialogs.Roads;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using SysaNix;
using TortaTix.General;
using TortaTix;
using TortaTix.Roads.VerticalAlignment;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TortaTix.Roads.HorizontalAlignment;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorPiv : CPReportCreator
    {
        /// <summary>
        /// Display names keyed by point type. The dictionary is loaded on the first run and reused
        /// by later runs.
        /// </summary>
        private Dictionary<PivType, string> pivTypeList;
        /// <summary>
        /// Both collections are reset and chosen again by PopulateCollection on every run, and
        /// GetCurveByPiv searches curveCollection.
        /// </summary>
        private CPPivCollection pivCollection;
        private CPCurveVCollection curveCollection;

        private CPVAlignment vAlignmet;

        /// <summary>
        /// Linear format, staking notation and stake interval are captured once per run and used by
        /// every row the builders create.
        /// </summary>
        private string linearFormat;
        private StakingNotation notation;
        private double interval;

        public override List<CPReportSource> CreateReportData()
        {
            if (pivTypeList == null)
                pivTypeList = CPPiv.GetPivNames();

            // Reference must be a CPVAlignment, otherwise this cast throws InvalidCastException.
            vAlignmet = (CPVAlignment)Reference;
            linearFormat = GetLinearFormat();
            notation = GraphDoc.Settings.RoadSettings.StakingNotation;
            interval = vAlignmet.Stakeout.StakeoutInterval;

            List<CPReportSource> results = new List<CPReportSource>();
            // This call must follow the assignment of vAlignmet because it reads the alignment's
            // Stakeout.HAlignment.
            string roadSide = PopulateCollection();

            // A carriageway with no points returns null, which differs from the empty list
            // returned after filtering.
            if (pivCollection == null || pivCollection.Count == 0)
                return null;

            // The filter receives the point collection and its result is cast back to
            // CPPivCollection.
            if (Delegatefilter != null)
                pivCollection = (CPPivCollection)Delegatefilter(pivCollection);

            // A filter that keeps no point gives an empty report.
            if (pivCollection.Count == 0)
                return results;

            // Only the first point carries the group header, which shows the road side text with a
            // line and a distance of 5.
            CPReportSource crdPIV = CreateDetailPIV(pivCollection[0], 1);
            crdPIV.HeaderGroupType = HeaderGroupType.TextAndLine;
            crdPIV.HeaderGroupText = roadSide;
            crdPIV.HeaderDistance = 5;
            results.Add(crdPIV);

            // Curve tables are added only for points from index 1 onward, each right after its
            // point's row. CreateDetailCurvesPIV can return null, and that null is added to the
            // list as an entry.
            for (int i = 1; i < pivCollection.Count; i++)
            {
                results.Add(CreateDetailPIV(pivCollection[i], i + 1));
                results.Add(CreateDetailCurvesPIV(pivCollection[i]));
            }

            return results;
        }

        /// <summary>
        /// Builds a one-row table for one point, and reg is shown zero-padded to five digits, so 3
        /// becomes "00003".
        /// </summary>
        private CPReportDetails CreateDetailPIV(CPPiv piv, int reg)
        {
            CPReportDetails report = new CPReportDetails();
            System.Data.DataTable dt = new DataTable();

            Telerik.Reporting.Drawing.Style style = CPReportColumn.GetDefaultCellStyle();
            style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;

            // Column width is 22 mm and the height is taken from a default column's cell.
            Telerik.Reporting.Drawing.SizeU size = new SizeU(Telerik.Reporting.Drawing.Unit.Mm(22), new CPReportColumn().Cell.Size.Height);

            report.ReportColumns.Add(new CPReportColumn("Reg", "Reg", CPReportColumn.GetDefaultCellStyle(), size));
            report.ReportColumns.Add(new CPReportColumn("Name", PGCurveHStrings.Name));
            report.ReportColumns.Add(new CPReportColumn("Stake", CPReportCreatorStrings.Stake, style, size));
            report.ReportColumns.Add(new CPReportColumn("Type", PGCurveHStrings.Type));

            // The DataTable columns are named after each PropertyValue, so the dr["Reg"],
            // dr["Name"], dr["Type"] and dr["Stake"] indexers below match them.
            foreach (CPReportColumn column in report.ReportColumns)
                dt.Columns.Add(column.PropertyValue);

            DataRow dr = dt.NewRow();
            dr["Reg"] = reg.ToString().PadLeft(5, '0');
            dr["Name"] = piv.Name;
            // A point type that is missing from pivTypeList makes the dictionary throw
            // KeyNotFoundException.
            dr["Type"] = pivTypeList[piv.PivType];
            dr["Stake"] = CPStakeFormatter.ToString(piv.Station, notation, interval);
            dt.Rows.Add(dr);

            report.SetDataSource(dt);

            return report;
        }

        /// <summary>
        /// Chooses the points and curves of one carriageway and returns the road side label for the
        /// header.
        /// </summary>
        private string PopulateCollection()
        {
            // The first context must hold a control named tabCarriagewaySide that is a Janus
            // UITab. It is read even when the road has a single carriageway.
            Control control = Context[0].GetControlByName("tabCarriagewaySide");
            int selectedIndex = ((Janus.Windows.UI.Tab.UITab)control).SelectedIndex;
            curveCollection = null;
            pivCollection = null;
            string roadSide;

            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                pivCollection = vAlignmet.LeftOrSinglePivs;
                curveCollection = vAlignmet.LeftOrSingleCurves;
                roadSide = CPReportCreatorStrings.LeftRoad;
            }
            else
            {
                // On a dual carriageway, tab index 1 selects the right side and any other index
                // selects the left.
                if (selectedIndex == 1)
                {
                    pivCollection = vAlignmet.RightPivs;
                    curveCollection = vAlignmet.RightCurves;
                    roadSide = CPReportCreatorStrings.RightRoad;
                }
                else
                {
                    pivCollection = vAlignmet.LeftOrSinglePivs;
                    curveCollection = vAlignmet.LeftOrSingleCurves;
                    roadSide = CPReportCreatorStrings.LeftRoad;
                }
            }

            return roadSide;
        }

        /// <summary>
        /// Builds a two-column property/value table for the curve at a point, with captions hidden.
        /// The caption column is 35 mm and the value column is 18 mm. It returns null when the
        /// point has no curve or the curve kind is not handled.
        /// </summary>
        private CPReportSource CreateDetailCurvesPIV(CPPiv piv)
        {
            DataTable dt = new System.Data.DataTable();
            var e = CPReportColumn.GetDefaultCellStyle();
            e.TextAlign = HorizontalAlign.Center;
            CPReportDetails report = new CPReportDetails();
            var CaptionCol = new CPReportColumn() {PropertyValue = "Caption", CaptionValue = CPReportBaseStrings.Property};
            var ValueCol = new CPReportColumn() { PropertyValue = "Value", CaptionValue = CPReportBaseStrings.Value, CellStyle = e, CellFormat =  linearFormat}; 
            CaptionCol.Caption.Visible = false;
            ValueCol.Caption.Visible = false;
            ValueCol.CommonSize = new SizeU(Unit.Mm(18), ValueCol.Cell.Size.Height);
            CaptionCol.CommonSize = new SizeU(Unit.Mm(35), ValueCol.Cell.Size.Height);
            report.ReportColumns.Add(CaptionCol);
            report.ReportColumns.Add(ValueCol);
            foreach (CPReportColumn column in report.ReportColumns)
                dt.Columns.Add(column.PropertyValue);

            List<CPCurveV> currentCurves = GetCurveByPiv(piv);
            if (currentCurves == null || currentCurves.Count == 0)
            {
                return null;
            }

            var curve = currentCurves[0];

            // The circular check runs first, so a circular first curve is reported as circular
            // even on a compound point. The compound branch needs PivType.CompoundParabola and at least
            // two curves. With only one curve, it falls through to the single-parabola branch.
            if (curve is CPCurveVCircular)
            {
                var curves = curve as CPCurveVCircular;
                // A NaN value is shown as an empty string instead of being formatted.
                var radius = !double.IsNaN(curves.Radius) ? curves.Radius.ToString(linearFormat) : string.Empty;
                var horizontalLength =
                    !double.IsNaN(curves.HorizontalLength)
                        ? curves.HorizontalLength.ToString(linearFormat)
                        : string.Empty;
                var length = !double.IsNaN(curves.Length) ? curves.Length.ToString(linearFormat) : string.Empty;
                AddCurveRow(dt, CPReportCreatorStrings.VerticalRadius, radius);
                AddCurveRow(dt, CPReportCreatorStrings.VerticalL, horizontalLength);
                AddCurveRow(dt, CPReportCreatorStrings.Development, length);
            }
            else if (piv.PivType == PivType.CompoundParabola && currentCurves.Count > 1)
            {
                // The first two curves found, in the order of curveCollection, are reported as the
                // first and second parabola lengths.
                var curve1 = currentCurves[0] as CPCurveVParabola;
                var curve2 = currentCurves[1] as CPCurveVParabola;
                var length1 = !double.IsNaN(curve1.Length) ? curve1.Length.ToString(linearFormat) : string.Empty;
                var length2 = !double.IsNaN(curve2.Length) ? curve2.Length.ToString(linearFormat) : string.Empty;
                AddCurveRow(dt, CPReportCreatorStrings.FirstLParabola, length1);
                AddCurveRow(dt, CPReportCreatorStrings.SecondLParabola, length2);
            }
            else if (curve is CPCurveVParabola)
            {
                var par = curve as CPCurveVParabola;
                // A single parabola reports only its horizontal length.
                var horizontalLength = double.IsNaN(par.HorizontalLength) ? string.Empty : par.HorizontalLength.ToString(linearFormat);
                AddCurveRow(dt, CPReportCreatorStrings.VerticalL, horizontalLength);
            }
            else
            {
                // Curves that are neither circular nor parabolic produce no table.
                return null;
            }
            report.SetDataSource(dt);
            return report;
        }

        private List<CPCurveV> GetCurveByPiv(CPPiv piv)
        {
            // Compares with the == operator on CPPiv and keeps the order of curveCollection.
            List<CPCurveV> result = curveCollection.Where(c => c.Piv == piv).ToList();
            return result;
        }

        /// <summary>
        /// The table must already contain columns named Caption and Value.
        /// </summary>
        private void AddCurveRow(DataTable dt, string caption, string value)
        {
            DataRow dr = dt.NewRow();
            dr["Caption"] = caption;
            dr["Value"] = value;
            dt.Rows.Add(dr);
        }
    }
}
