/*
 * Builds the vertical curve report as a list of report sources. The list starts with a header-only
 * section that names the carriageway. After it comes one section for each consecutive pair of
 * curves, running from the first curve's start to the next curve's start. Circular and parabolic
 * sections are each followed by a caption/value group of curve parameters. PopulateCollection
 * picks the curve and PIV collections from the carriageway tab, and CreateReportData then
 * optionally filters the curves and walks them by index. The cached fields must be filled in
 * order: settings and format first, then vAlignmet, the table schemas, and the collections, before
 * any Create helper runs. dtModel and dtModelGroup are built once per call and cloned for each
 * section, so every section gets its own empty table with the same columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SysaNix;
using TortaTix.Point;
using TortaTix.Roads.VerticalAlignment;
using Janus.Windows.UI.Tab;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorVerticalCurves : CPReportCreator
    {
        #region Fields

        private CPPivCollection pivCollection;
        private CPCurveVCollection curveCollection;
        private CPVAlignment vAlignmet;

        private StakingNotation notation;
        private double interval;

        /// <summary>
        /// Cached before InitializeDataModels because GetDefaultDetailsGroups uses it as the Value
        /// column's CellFormat.
        /// </summary>
        private string linearFormat;

        /// <summary>
        /// Schema-only templates. Sections clone them and never fill them directly.
        /// </summary>
        private DataTable dtModel;
        private DataTable dtModelGroup;

        #endregion

        public override List<CPReportSource> CreateReportData()
        {
            List<CPReportSource> result = new List<CPReportSource>();
            // dtModel is created here, while dtModelGroup is created inside InitializeDataModels.
            dtModel = new DataTable();

            notation = GraphDoc.Settings.RoadSettings.StakingNotation;
            interval = GraphDoc.Settings.RoadSettings.StakeoutSettings.Interval;
            linearFormat = this.GetLinearFormat();

            Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;

            // A missing reference returns null, not the empty result list.
            if (Reference == null)
                return null;

            vAlignmet = (CPVAlignment)Reference;
            InitializeDataModels();

            string headerGroupText = this.PopulateCollection();

            // This first source carries only the carriageway header text and spacing; no data
            // source is set on it.
            CPReportDetails detailGroup = new CPReportDetails();
            detailGroup.HeaderGroupType = HeaderGroupType.TextAndLine;
            detailGroup.HeaderDistance = 3;
            detailGroup.HeaderGroupText = headerGroupText;
            result.Add(detailGroup);

            // The filter runs after PopulateCollection and must return a CPCurveVCollection, since
            // the result is cast.
            if (Delegatefilter != null)
                curveCollection = (CPCurveVCollection)Delegatefilter(curveCollection);

            for (int i = 0; i < curveCollection.Count; i++)
            {
                // Each section needs curve i+1 as its end point. With 4 curves, i = 0, 1 and 2
                // produce sections and i = 3 stops the loop. With 0 or 1 curves no section is
                // produced, and the last curve appears only as the closing row of the section
                // before it.
                if (!VerifyMaxIndex(i, 1))
                    break;

                List<CPReportSource> report = this.CreateCurve(i);

                if (report != null)
                    result.AddRange(report);
            }

            return result;
        }

        private void InitializeDataModels()
        {
            // GetDefaultDetails is used here only for its column keys; each section builds its own
            // details object later.
            foreach (CPReportColumn col in GetDefaultDetails().ReportColumns)
            {
                dtModel.Columns.Add(col.PropertyValue);
            }

            dtModelGroup = new DataTable();
            foreach (CPReportColumn col in GetDefaultDetailsGroups().ReportColumns)
            {
                dtModelGroup.Columns.Add(col.PropertyValue);
            }
        }

        private List<CPReportSource> CreateCurve(int index)
        {
            CPCurveV curve = curveCollection[index];

            // Circular is tested before parabola. Every other curve type is reported as a ramp
            // between it and the next curve.
            if (curve is CPCurveVCircular)
                return CreateCircular(index);

            if (curve is CPCurveVParabola)
                return CreateParabola(index);
            else
            {
                var result = this.CreateRamp(index);

                if (result != null)
                    return new List<CPReportSource>() { result };

            }

            return null;
        }

        private CPReportDetails CreateRamp(int index)
        {
            // Clone copies the column schema without any rows.
            DataTable dt = dtModel.Clone();
            CPReportDetails detail = GetDefaultDetails();

            CPCurveV cur1 = curveCollection[index];
            CPCurveV cur2 = curveCollection[index + 1];

            FillHeader(detail, index, CPReportCreatorStrings.Ramp, cur1.StartPointName, cur2.StartPointName);

            // Unlike the circular and parabolic sections, this ramp value is formatted without a
            // NaN check.
            double rampPercent = this.CalculateRamp(cur1);

            DataRow r;

            // A ramp section has three rows: the start of cur1, a row holding the ramp and
            // horizontal length, and the start of cur2.
            this.AddRowMain(dt, cur1);

            r = dt.NewRow();
            r["Ramp"] = rampPercent.ToString(this.linearFormat);
            // HorizontalLength goes in as a raw value, not formatted with linearFormat.
            r["Extension"] = cur1.HorizontalLength;
            dt.Rows.Add(r);

            this.AddRowMain(dt, cur2);

            detail.SetDataSource(dt);

            return detail;
        }

        private List<CPReportSource> CreateCircular(int index)
        {
            DataTable dt = dtModel.Clone();
            CPReportDetails detail = GetDefaultDetails();

            CPCurveVCircular cur1 = (CPCurveVCircular)curveCollection[index];
            CPCurveV cur2 = curveCollection[index + 1];

            FillHeader(detail, index, CPReportCreatorStrings.Circular, cur1.StartPointName, cur2.StartPointName);

            // Both ramps are shown; a NaN ramp becomes an empty cell rather than a number.
            double r1 = this.CalculateRamp(cur1);
            double r2 = this.CalculateRamp(cur2);

            DataRow r;

            // Five rows in order: start of cur1, ramp r1, the PIV row with the curve length, ramp
            // r2, and the start of cur2.
            this.AddRowMain(dt, cur1);

            r = dt.NewRow();
            r["Ramp"] = double.IsNaN(r1) ? string.Empty : r1.ToString(this.linearFormat);
            dt.Rows.Add(r);
            r = dt.NewRow();
            // Without a PIV, this row holds only the curve length in Extension.
            if (cur1.Piv != null)
            {
                r["NotablePoints"] = cur1.Piv.Name;
                r["Stake"] = CPStakeFormatter.ToString(cur1.Piv.Station, this.notation, this.interval);
                r["Y"] = cur1.Piv.Elevation.ToString(this.linearFormat);
            }
            r["Extension"] = double.IsNaN(cur1.Length) ? string.Empty : cur1.Length.ToString(this.linearFormat);
            dt.Rows.Add(r);
            r = dt.NewRow();
            r["Ramp"] = double.IsNaN(r2) ? string.Empty : r2.ToString(this.linearFormat);
            dt.Rows.Add(r);

            this.AddRowMain(dt, cur2);

            detail.SetDataSource(dt);

            // The parameter group follows the section table in the returned list, so it is laid
            // out after it.
            CPReportSource detGroup = this.CreateCircularDetails(cur1);

            return new List<CPReportSource>() { detail, detGroup };
        }

        private CPReportSource CreateCircularDetails(CPCurveVCircular curve)
        {
            // Three separate caption/value tables of two rows each: radius and central angle,
            // development and external distance, then the arc centre coordinates.
            CPReportDetailsGroup detailGroup = new CPReportDetailsGroup();
            CPReportDetails detail1 = GetDefaultDetailsGroups();
            CPReportDetails detail2 = GetDefaultDetailsGroups();
            CPReportDetails detail3 = GetDefaultDetailsGroups();

            detailGroup.ReportDetails.AddRange(new List<CPReportDetails>() { detail1, detail2, detail3 });

            DataTable dt1 = dtModelGroup.Clone();
            DataTable dt2 = dtModelGroup.Clone();
            DataTable dt3 = dtModelGroup.Clone();

            // Radius and central angle use plain ToString, while the other values here use
            // linearFormat.
            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.VerticalRadius, curve.Radius.ToString());
            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.CentralAngle, curve.CentralAngle.ToString());
            detail1.SetDataSource(dt1);

            this.AddRowCurveDetails(dt2, CPReportCreatorStrings.Development, curve.Length.ToString(this.linearFormat));
            this.AddRowCurveDetails(dt2, CPReportCreatorStrings.ExternalDistance, curve.Arc.ExternalDistance.ToString(this.linearFormat));
            detail2.SetDataSource(dt2);

            // The centre coordinates are captioned X and Y.
            this.AddRowCurveDetails(dt3, CPReportCreatorStrings.X, curve.Arc.Center.X.ToString(this.linearFormat));
            this.AddRowCurveDetails(dt3, CPReportCreatorStrings.Y, curve.Arc.Center.Y.ToString(this.linearFormat));
            detail3.SetDataSource(dt3);

            return detailGroup;
        }

        /// <summary>
        /// Same five-row layout as CreateCircular, but the parameter group comes from
        /// CreateParabolaDetails.
        /// </summary>
        private List<CPReportSource> CreateParabola(int index)
        {
            DataTable dt = dtModel.Clone();
            CPReportDetails detail = GetDefaultDetails();

            CPCurveVParabola cur1 = (CPCurveVParabola)curveCollection[index];
            CPCurveV cur2 = curveCollection[index + 1];

            FillHeader(detail, index, CPReportCreatorStrings.Parable, cur1.StartPointName, cur2.StartPointName);

            double r1 = this.CalculateRamp(cur1);
            double r2 = this.CalculateRamp(cur2);

            DataRow r;

            this.AddRowMain(dt, cur1);

            r = dt.NewRow();
            r["Ramp"] = double.IsNaN(r1) ? string.Empty : r1.ToString(this.linearFormat);
            dt.Rows.Add(r);
            r = dt.NewRow();
            if (cur1.Piv != null)
            {
                r["NotablePoints"] = cur1.Piv.Name;
                r["Stake"] = CPStakeFormatter.ToString(cur1.Piv.Station, this.notation, this.interval);
                r["Y"] = cur1.Piv.Elevation.ToString(this.linearFormat);
            }
            r["Extension"] = double.IsNaN(cur1.Length) ? string.Empty : cur1.Length.ToString(this.linearFormat);
            dt.Rows.Add(r);
            r = dt.NewRow();
            r["Ramp"] = double.IsNaN(r2) ? string.Empty : r2.ToString(this.linearFormat);
            dt.Rows.Add(r);

            this.AddRowMain(dt, cur2);

            detail.SetDataSource(dt);

            CPReportSource detGroup = this.CreateParabolaDetails(cur1);

            return new List<CPReportSource>() { detail, detGroup };
        }

        /// <summary>
        /// One caption/value table with three rows: radius, the constant K and the external
        /// distance.
        /// </summary>
        private CPReportSource CreateParabolaDetails(CPCurveVParabola curve)
        {
            CPReportDetailsGroup detailGroup = new CPReportDetailsGroup();
            CPReportDetails detail1 = GetDefaultDetailsGroups();
            detailGroup.ReportDetails.Add(detail1);

            DataTable dt1 = dtModelGroup.Clone();

            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.VerticalRadius, curve.Radius.ToString());
            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.Constant, curve.K.ToString(this.linearFormat));
            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.ExternalDistance, curve.ExternalDistance.ToString(this.linearFormat));
            detail1.SetDataSource(dt1);

            return detailGroup;
        }

        /// <summary>
        /// Fills only NotablePoints, Stake and Y; Ramp and Extension stay empty in this row.
        /// </summary>
        private void AddRowMain(DataTable dt, CPCurveV curve)
        {
            DataRow r = dt.NewRow();
            r["NotablePoints"] = curve.StartPointName;
            r["Stake"] = CPStakeFormatter.ToString(curve.StartStation, this.notation, this.interval);
            r["Y"] = curve.StartPoint.Y.ToString(this.GetLinearFormat());
            dt.Rows.Add(r);
        }

        /// <summary>
        /// The "Caption" and "Value" keys must match the column keys built in
        /// GetDefaultDetailsGroups.
        /// </summary>
        private void AddRowCurveDetails(DataTable dt, string caption, string value)
        {
            DataRow r = dt.NewRow();
            r["Caption"] = caption;
            r["Value"] = value;
            dt.Rows.Add(r);
        }

        /// <summary>
        /// Clears both collections first, then sets them from the carriageway and returns the
        /// matching side name for the top header.
        /// </summary>
        private string PopulateCollection()
        {
            Control tabCarriagewaySide = Context[0].GetControlByName("tabCarriagewaySide");
            var index = (tabCarriagewaySide as UITab).SelectedIndex;

            curveCollection = null;
            pivCollection = null;

            string headerGroupText;

            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                pivCollection = vAlignmet.LeftOrSinglePivs;
                curveCollection = vAlignmet.LeftOrSingleCurves;
                headerGroupText = CPReportCreatorStrings.LeftRoad;
            }
            else
            {
                // Only on dual carriageways does tab index 1 select the right side; any other
                // index selects the left.
                if (index == 1)
                {
                    pivCollection = vAlignmet.RightPivs;
                    curveCollection = vAlignmet.RightCurves;
                    headerGroupText = CPReportCreatorStrings.RightRoad;
                }
                else
                {
                    pivCollection = vAlignmet.LeftOrSinglePivs;
                    curveCollection = vAlignmet.LeftOrSingleCurves;
                    headerGroupText = CPReportCreatorStrings.LeftRoad;
                }
            }

            return headerGroupText;
        }

        /// <summary>
        /// Returns new column objects on every call, so no two sections share a column instance.
        /// </summary>
        private CPReportDetails GetDefaultDetails()
        {
            CPReportDetails detail = new CPReportDetails();

            Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;

            detail.ReportColumns.Add(new CPReportColumn("NotablePoints", CPReportCreatorStrings.NotablePoints));
            detail.ReportColumns.Add(new CPReportColumn("Stake", CPReportCreatorStrings.Stake));
            detail.ReportColumns.Add(new CPReportColumn("Y", "Y", cellStyle));
            detail.ReportColumns.Add(new CPReportColumn("Ramp", CPReportCreatorStrings.RampPercent, cellStyle));
            detail.ReportColumns.Add(new CPReportColumn("Extension", CPReportCreatorStrings.Extension, cellStyle));

            return detail;
        }

        /// <summary>
        /// The Caption and Value column headers are hidden, and the widths are fixed at 23 mm and
        /// 20 mm.
        /// </summary>
        private CPReportDetails GetDefaultDetailsGroups()
        {
            CPReportDetails detail = new CPReportDetails();

            Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;

            Style captionStyle = CPReportColumn.GetDefaultCellStyle();
            captionStyle.TextAlign = HorizontalAlign.Right;

            CPReportColumn col1 = new CPReportColumn
            {
                PropertyValue = "Caption",
                CaptionValue = CPReportBaseStrings.Property
            };
            CPReportColumn col2 = new CPReportColumn
            {
                PropertyValue = "Value",
                CaptionValue = CPReportBaseStrings.Value,
                CellStyle = cellStyle,
                CellFormat = linearFormat
            };

            col1.Caption.Visible = false;
            col2.Caption.Visible = false;
            col2.CommonSize = new SizeU(Unit.Mm(20), col2.Cell.Size.Height);
            // Both columns take their height from col2's cell.
            col1.CommonSize = new SizeU(Unit.Mm(23), col2.Cell.Size.Height);

            detail.ReportColumns.Add(col1);
            detail.ReportColumns.Add(col2);

            return detail;
        }

        /// <summary>
        /// For index 0, a type text T and points A and B, the header is "Reg:1" padded with spaces
        /// to 20 characters, followed by "T (A - B)".
        /// </summary>
        private void FillHeader(CPReportDetails detail, int index, string typeCurve, string curve1, string curve2)
        {
            string detGroupHeaderText = string.Format("{0} ({1} - {2})", typeCurve, curve1, curve2);
            string regText = string.Format("Reg:{0}", (index + 1));

            detail.HeaderDistance = 2;
            detail.HeaderGroupText = string.Format("{0}{1}", regText.PadRight(20, ' '), detGroupHeaderText);
            detail.HeaderGroupType = HeaderGroupType.TextAndLine;
        }

        private List<CPCurveV> GetCurveByPiv(CPPiv piv)
        {
            var result = curveCollection.Where(c => c.Piv == piv).ToList();
            return result;
        }

        /// <summary>
        /// True when index + rowsNeeded is below Count. With Count 3 and rowsNeeded 1, index 1
        /// passes (2 &lt; 3) and index 2 fails.
        /// </summary>
        private bool VerifyMaxIndex(int index, int rowsNeeded)
        {
            var count = curveCollection.Count;
            return index + rowsNeeded < count;
        }
    }
}
