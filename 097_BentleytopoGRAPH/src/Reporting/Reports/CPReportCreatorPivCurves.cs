/*
 * Builds the report data for one vertical alignment's PIVs and vertical curves. CreateReportData
 * resolves the alignment from Reference and picks the left/single or right carriageway collections
 * from a tab on the first context control. It then optionally filters the PIVs and splits them
 * into groups through CreateGroups. For each group, the PIV at index 1 gets three blocks: a
 * five-row summary table, one detail block per attached curve, and a notable-points table. The
 * curves found for each PIV are kept in curvesDic so the notable-points step can reuse them, and
 * linearFormat and dtModelGroup must be set before any detail table is built.
 */
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.VerticalAlignment;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.Reporting.Drawing;
using Janus.Windows.UI.Tab;
using Telerik.Reporting;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    #region Type definitions
    /// <summary>
    /// Holds per-run state that each CreateReportData call rebuilds, so the results reflect the
    /// settings and tab selection at the time of the call.
    /// </summary>
    public class CPReportCreatorPivCurves : CPReportCreator
    {
        #region Fields & properties
        private Dictionary<TortaTix.CurveVType, string> curveTypeList;
        /// <summary>
        /// Left/single or right PIV collection chosen by PopulateCollection, then replaced by the
        /// filtered result when Delegatefilter is set.
        /// </summary>
        private CPPivCollection pivCollection;
        /// <summary>
        /// Curves for the same carriageway side; this collection is not filtered, so GetCurveByPiv
        /// searches every curve of that side.
        /// </summary>
        private CPCurveVCollection curveCollection;
        private CPVAlignment vAlignmet;
        private StakingNotation notation;
        /// <summary>
        /// Curves per PIV, written by CreateCurvesGroups and read by CreateNotablePoints;
        /// Dictionary.Add throws if the same PIV is processed twice in one run.
        /// </summary>
        private Dictionary<CPPiv, List<CPCurveV>> curvesDic;
        /// <summary>
        /// Stakeout interval passed to CPStakeFormatter together with notation when stake text is
        /// built.
        /// </summary>
        private double interval;
        private string linearFormat;

        private DataTable dtModel;
        /// <summary>
        /// Caption/Value template that every curve detail table clones.
        /// </summary>
        private DataTable dtModelGroup;
        #endregion

        public override List<CPReportSource> CreateReportData()
        {
            List<CPReportSource> sourceList = new List<CPReportSource>();
            this.curveTypeList = new Dictionary<TortaTix.CurveVType, string>();
            this.curvesDic = new Dictionary<CPPiv, List<CPCurveV>>();
            this.dtModel = new DataTable();
            this.notation = this.GraphDoc.Settings.RoadSettings.StakingNotation;
            this.interval = this.GraphDoc.Settings.RoadSettings.StakeoutSettings.Interval;
            // Must be set before InitializeDataModels runs, because GetDefaultDetailsGroups copies
            // linearFormat into the Value column's CellFormat.
            this.linearFormat = this.GetLinearFormat();

            Telerik.Reporting.Drawing.Style styleCentered = CPReportColumn.GetDefaultCellStyle();
            styleCentered.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;

            // Returns null, not an empty list, when no alignment is referenced.
            if (this.Reference == null) { return null; }

            this.vAlignmet = (CPVAlignment)this.Reference;
            this.InitializeDataModels();
            // Also sets pivCollection and curveCollection, and returns the carriageway-side
            // caption used as the report header.
            string headerText = this.PopulateCollection();

            // Header
            CPReportDetails headerDetails = new CPReportDetails();
            headerDetails.HeaderGroupType = HeaderGroupType.TextOnly;
            headerDetails.HeaderDistance = 1;
            headerDetails.HeaderGroupText = headerText;
            sourceList.Add(headerDetails);

            if (this.Delegatefilter != null)
            {
                // The filter receives and returns the whole PIV collection, and its result must be
                // a CPPivCollection or the cast throws.
                this.pivCollection = (CPPivCollection)this.Delegatefilter(this.pivCollection);
            }

            // Groups of three are requested; the later code indexes 0, 1 and 2 of each group and
            // treats index 1 as the PIV being reported.
            List<List<CPPiv>> pivGroups = this.CreateGroups(pivCollection, 3);
            foreach (List<CPPiv> group in pivGroups)
            {
                sourceList.AddRange(CreateElementsFromGroup(group));
            }

            return sourceList;
        }

        /// <summary>
        /// Builds one group's blocks in a fixed order: summary, curves, notable points. The
        /// notable-points step reads the curvesDic entry written by CreateCurvesGroups, so the
        /// curves step must come first.
        /// </summary>
        private List<CPReportSource> CreateElementsFromGroup(List<CPPiv> group)
        {
            List<CPReportSource> reports = new List<CPReportSource>();
            reports.Add(CreateMainReporItem(group));
            reports.AddRange(CreateCurvesGroups(group[1]));
            reports.Add(CreateNotablePoints(group[1]));
            return reports;
        }

        /// <summary>
        /// Header-only block whose table alternates PIV and ramp rows: piv0, ramp 0→1, piv1 with K,
        /// ramp 1→2, piv2, five rows in all. Ramp rows leave Name and Y empty, and PIV rows leave
        /// Ramp and Distance empty.
        /// </summary>
        private CPReportDetails CreateMainReporItem(List<CPPiv> group)
        {
            CPReportDetails main = GetDefaultDetails();
            main.HeaderDistance = 2;
            main.HeaderGroupText = string.Format("{0}: {1}", CPReportCreatorStrings.VerticalCurve, group[1].Name);
            main.HeaderGroupType = HeaderGroupType.TextAndLine;
            main.OnlyHeader = true;
            DataTable dt = new DataTable();
            // The table's columns mirror GetDefaultDetails, so the row keys Name, Y, Ramp,
            // Distance and K all exist.
            foreach (CPReportColumn col in main.ReportColumns)
            {
                dt.Columns.Add(col.PropertyValue);
            };
            
            this.AddRowPiv(dt, group[0]);
            this.AddRowRamp(dt, group[0],  group[1]);
            
            this.AddRowPiv(dt, group);
            
            this.AddRowRamp(dt, group[1], group[2]);
            this.AddRowPiv(dt, group[2]);
            
            main.SetDataSource(dt);

            return main;
        }

        /// <summary>
        /// Row for an outer PIV of the group; K is left blank because it needs a neighbouring PIV
        /// on both sides.
        /// </summary>
        private void AddRowPiv(DataTable dt, TortaTix.Roads.VerticalAlignment.CPPiv piv)
        {
            DataRow dr = dt.NewRow();
            dr["Name"] = piv.Name;
            dr["Y"] = piv.Elevation.ToString(this.GetLinearFormat());
            dr["K"] = string.Empty;
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Row for the middle PIV, with K computed from all three PIVs of the group.
        /// </summary>
        private void AddRowPiv(DataTable dt, List<CPPiv> pivs)
        {
            DataRow dr = dt.NewRow();
            CPPiv piv = pivs[1];
            dr["Name"] = piv.Name;
            dr["Y"] = piv.Elevation.ToString(this.linearFormat);
            dr["K"] = CalculatePercentK(pivs).ToString(this.linearFormat);
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Ramp is CalculateRamp between the two PIVs; Distance comes from CPPoint2D.GetDistance
        /// between points built from (Station, Elevation).
        /// </summary>
        private void AddRowRamp(DataTable dt, CPPiv pivStart, CPPiv pivEnd)
        {
            DataRow dr = dt.NewRow();
            CPPoint2D startPoint = new CPPoint2D(pivStart.Station, pivStart.Elevation);
            CPPoint2D endPoint = new CPPoint2D(pivEnd.Station, pivEnd.Elevation);
            dr["Ramp"] = this.CalculateRamp(pivStart, pivEnd).ToString(this.linearFormat);
            dr["Distance"] = startPoint.GetDistance(endPoint).ToString(this.linearFormat);
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Collects the curves whose Piv is this PIV and turns each into a detail block, also
        /// recording them in curvesDic for CreateNotablePoints.
        /// </summary>
        private List<CPReportSource> CreateCurvesGroups(CPPiv piv)
        {
            List<CPReportSource> details = new List<CPReportSource>();
            List<CPCurveV> curves = this.GetCurveByPiv(piv);
            bool putHeader = true;
            this.curvesDic.Add(piv, new List<CPCurveV>());
            foreach (CPCurveV curve in curves)
            {
                curvesDic[piv].Add(curve);
                // The PIV type is checked before the curve type. At a compound-parabola PIV every
                // curve goes to CreateCompParabolaDetails, and only the first block carries the
                // section header because putHeader is cleared after it.
                if (piv is CPPivCompParabola)
                {
                    details.Add(this.CreateCompParabolaDetails(curve as CPCurveVParabola, piv as CPPivCompParabola, putHeader));
                    putHeader = false;
                }
                else if (curve is CPCurveVParabola)
                {
                    details.Add(this.CreateParabolaDetails(curve as CPCurveVParabola));
                }
                else if (curve is CPCurveVCircular)
                {
                    details.Add(this.CreateCircularDetails(curve as CPCurveVCircular));
                }
            }
            // Curves of any other type at other PIVs produce no block here, but they stay in
            // curvesDic and so still get a notable-points row.
            return details;
        }

        /// <summary>
        /// Builds the template tables from the default layouts; only column names are copied,
        /// giving string columns and no rows.
        /// </summary>
        private void InitializeDataModels()
        {
            foreach (CPReportColumn col in this.GetDefaultDetails().ReportColumns)
            {
                this.dtModel.Columns.Add(col.PropertyValue);
            }
            this.dtModelGroup = new DataTable();
            foreach (CPReportColumn col in this.GetDefaultDetailsGroups().ReportColumns)
            {
                this.dtModelGroup.Columns.Add(col.PropertyValue);
            }
        }

        /// <summary>
        /// Circular-curve block made of three two-row tables: radius and central angle, then length
        /// and external distance, then arc centre X and Y. Radius and angle use default ToString,
        /// and the others use linearFormat.
        /// </summary>
        private CPReportSource CreateCircularDetails(CPCurveVCircular curve)
        {
            CPReportDetailsGroup parent = new CPReportDetailsGroup();

            CPReportDetails d1 = GetDefaultDetailsGroups();
            CPReportDetails d2 = GetDefaultDetailsGroups();
            CPReportDetails d3 = GetDefaultDetailsGroups();


            parent.HeaderDistance = 1;
            parent.HeaderGroupText = CPReportCreatorStrings.Circular;
            parent.ReportDetails.AddRange(new List<CPReportDetails>() { d1, d2, d3 });

            // DataTable.Clone copies the Caption/Value schema without rows, so each table starts
            // empty.
            DataTable dt1 = this.dtModelGroup.Clone();
            DataTable dt2 = this.dtModelGroup.Clone();
            DataTable dt3 = this.dtModelGroup.Clone();

            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.VerticalRadius, curve.Radius.ToString());
            this.AddRowCurveDetails(dt1, CPReportCreatorStrings.CentralAngle, curve.CentralAngle.ToString());

            d1.SetDataSource(dt1);

            this.AddRowCurveDetails(dt2, CPReportCreatorStrings.Development, curve.Length.ToString(this.linearFormat));
            this.AddRowCurveDetails(dt2, CPReportCreatorStrings.ExternalDistance, curve.Arc.ExternalDistance.ToString(this.linearFormat));
            d2.SetDataSource(dt2);

            this.AddRowCurveDetails(dt3, CPReportCreatorStrings.X, curve.Arc.Center.X.ToString(this.linearFormat));
            this.AddRowCurveDetails(dt3, CPReportCreatorStrings.Y, curve.Arc.Center.Y.ToString(this.linearFormat));
            d3.SetDataSource(dt3);

            return parent;
        }

        /// <summary>
        /// Simple-parabola block: one table with the radius, the K constant and the external
        /// distance.
        /// </summary>
        private CPReportSource CreateParabolaDetails(CPCurveVParabola curve)
        {
            CPReportDetailsGroup parent = new CPReportDetailsGroup();
            CPReportDetails details = GetDefaultDetailsGroups();

            parent.HeaderDistance = 1;
            parent.HeaderGroupText = CPReportCreatorStrings.SimpleParabola;
            
            parent.ReportDetails.Add(details);

            DataTable dt = this.dtModelGroup.Clone();
            this.AddRowCurveDetails(dt, CPReportCreatorStrings.VerticalRadius, curve.Radius.ToString());
            this.AddRowCurveDetails(dt, CPReportCreatorStrings.Constant, curve.K.ToString(this.linearFormat));
            this.AddRowCurveDetails(dt, CPReportCreatorStrings.ExternalDistance, curve.ExternalDistance.ToString(this.linearFormat));
            
            details.SetDataSource(dt);

            return parent;
        }

        /// <summary>
        /// Block for one curve at a compound-parabola PIV. putHeader is true only for the first
        /// curve, so later blocks follow without repeating the title.
        /// </summary>
        private CPReportSource CreateCompParabolaDetails(CPCurveVParabola curve, CPPivCompParabola piv, bool putHeader)
        {
            CPReportDetailsGroup parent = new CPReportDetailsGroup();

            CPReportDetails d1 = GetDefaultDetailsGroups();
            CPReportDetails d2 = GetDefaultDetailsGroups();
            CPReportDetails d3 = GetDefaultDetailsGroups();

            if (putHeader)
            {
                parent.HeaderDistance = 1;
                parent.HeaderGroupText = CPReportCreatorStrings.CompParabola;
            }
            parent.ReportDetails.AddRange(new List<CPReportDetails>() { d1, d2, d3 });

            DataTable dt = this.dtModelGroup.Clone();
            DataTable dt2 = this.dtModelGroup.Clone();
            DataTable dt3 = this.dtModelGroup.Clone();

            this.AddRowCurveDetails(dt, CPReportCreatorStrings.Length, curve.Length.ToString(this.linearFormat));
            d1.SetDataSource(dt);

            
            this.AddRowCurveDetails(dt2, CPReportCreatorStrings.Development, curve.Radius.ToString());
            d2.SetDataSource(dt2);

            this.AddRowCurveDetails(dt3, CPReportCreatorStrings.ExternalDistance, curve.ExternalDistance.ToString(this.linearFormat));
            d3.SetDataSource(dt3);


            return parent;
        }

        /// <summary>
        /// One row per curve stored for this PIV, giving the start point name, start station as
        /// stake text and start elevation. It reads curvesDic[piv], which throws
        /// KeyNotFoundException if CreateCurvesGroups has not run for that PIV.
        /// </summary>
        private CPReportDetails CreateNotablePoints(CPPiv piv)
        {
            Telerik.Reporting.Drawing.Style _styleCentered = CPReportColumn.GetDefaultCellStyle();
            _styleCentered.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            CPReportDetails details = new CPReportDetails();
            DataTable dtable = new DataTable();

            details.HeaderGroupText = CPReportCreatorStrings.NotablePoints;
            details.HeaderGroupType = HeaderGroupType.TextOnly;
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Point", CaptionValue = CPReportCreatorStrings.Point });
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Stake", CaptionValue = CPReportCreatorStrings.Stake });
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "X", CaptionValue = "X", CellStyle = _styleCentered });
            details.ReportColumns.Add(new CPReportColumn() { PropertyValue = "Y", CaptionValue = "Y", CellStyle = _styleCentered });

            foreach (CPReportColumn col in details.ReportColumns)
            {
                dtable.Columns.Add(col.PropertyValue);
            }
            foreach (CPCurveV curve in curvesDic[piv])
            {
                // The curve's StartPoint.Y fills the Y column next to its start station.
                this.AddRowNotablePoints(dtable, curve.StartPointName, curve.StartStation, curve.StartPoint.Y);
            }
            details.SetDataSource(dtable);

            return details;
        }

        /// <summary>
        /// Stake text comes from CPStakeFormatter with the document notation and interval; a NaN
        /// station yields an empty Stake cell instead.
        /// </summary>
        private void AddRowNotablePoints(DataTable dt, string name, double startProgressive, double y)
        {
            string progressive = double.IsNaN(startProgressive) ? string.Empty : CPStakeFormatter.ToString(startProgressive, this.notation, this.interval);

            DataRow dr = dt.NewRow();
            dr["Point"] = name;
            dr["Stake"] = progressive;
            dr["Y"] = y.ToString(this.linearFormat);
            dt.Rows.Add(dr);

        }

        /// <summary>
        /// The table must have Caption and Value columns, as tables cloned from dtModelGroup do.
        /// </summary>
        private void AddRowCurveDetails(DataTable dt, string caption, string value)
        {
            DataRow dr = dt.NewRow();
            dr["Caption"] = caption;
            dr["Value"] = value;
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// A single carriageway uses the left/single collections. A dual one uses the right
        /// collections only when the tab's selected index is 1; index 0 or 2 gives left. The tab is
        /// read in every case, so Context[0] must hold a UITab named tabCarriagewaySide.
        /// </summary>
        private string PopulateCollection()
        {
            Control ctrl = this.Context[0].GetControlByName("tabCarriagewaySide");
            int tabIndex = ((UITab)ctrl).SelectedIndex;
            this.curveCollection = null;
            this.pivCollection = null;
            string headerText;
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                this.pivCollection = vAlignmet.LeftOrSinglePivs;
                this.curveCollection = vAlignmet.LeftOrSingleCurves;
                headerText = CPReportCreatorStrings.LeftRoad;
            }
            else
            {
                if (tabIndex == 1)
                {
                    this.pivCollection = vAlignmet.RightPivs;
                    this.curveCollection = vAlignmet.RightCurves;
                    headerText = CPReportCreatorStrings.RightRoad;
                }
                else
                {
                    this.pivCollection = vAlignmet.LeftOrSinglePivs;
                    this.curveCollection = vAlignmet.LeftOrSingleCurves;
                    headerText = CPReportCreatorStrings.LeftRoad;
                }
            }

            return headerText;
        }

        /// <summary>
        /// Column layout of the summary table; Y, Ramp, Distance and K share one centred style
        /// instance.
        /// </summary>
        private CPReportDetails GetDefaultDetails()
        {
            CPReportDetails details = new CPReportDetails();
            Telerik.Reporting.Drawing.Style _styleCentered = CPReportColumn.GetDefaultCellStyle();
            _styleCentered.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            details.ReportColumns.Add(new CPReportColumn("Name", CPReportCreatorStrings.NotablePoints));
            details.ReportColumns.Add(new CPReportColumn("Stake", CPReportCreatorStrings.Stake));
            details.ReportColumns.Add(new CPReportColumn("Y", "Y", _styleCentered));
            details.ReportColumns.Add(new CPReportColumn("Ramp", CPReportCreatorStrings.RampPercent, _styleCentered));
            details.ReportColumns.Add(new CPReportColumn("Distance", CPReportCreatorStrings.Distance, _styleCentered));
            details.ReportColumns.Add(new CPReportColumn("K", CPReportCreatorStrings.KPercent, _styleCentered));

            return details;
        }
        
        /// <summary>
        /// Two-column Caption/Value layout for curve tables, with hidden captions and widths of 23
        /// mm for Caption and 20 mm for Value, both taking the Value cell's height.
        /// </summary>
        private CPReportDetails GetDefaultDetailsGroups()
        {
            CPReportDetails details = new CPReportDetails();
            Telerik.Reporting.Drawing.Style _styleCentered1 = CPReportColumn.GetDefaultCellStyle();
            _styleCentered1.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            Telerik.Reporting.Drawing.Style _styleCentered2 = CPReportColumn.GetDefaultCellStyle();
            _styleCentered2.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;

            CPReportColumn col1 = new CPReportColumn() { PropertyValue = "Caption", CaptionValue = CPReportBaseStrings.Property };
            CPReportColumn col2 = new CPReportColumn()
            { PropertyValue = "Value", CaptionValue = CPReportBaseStrings.Value, CellStyle = _styleCentered1, CellFormat = this.linearFormat };
            col1.Caption.Visible = false;
            col2.Caption.Visible = false;
            col2.CommonSize = new SizeU(Telerik.Reporting.Drawing.Unit.Mm(20), col2.Cell.Size.Height);
            col1.CommonSize = new SizeU(Telerik.Reporting.Drawing.Unit.Mm(23), col2.Cell.Size.Height);
            details.ReportColumns.Add(col1);
            details.ReportColumns.Add(col2);

            return details;
        }

        private void FillHeader(CPReportDetails detail, int index, string typeCurve, string curve1, string curve2)
        {
            string prop = string.Format("{0} ({1} - {2})", typeCurve, curve1, curve2);
            string reg = string.Format("Reg:{0}", index + 1);
            detail.HeaderDistance = 2;
            detail.HeaderGroupText = string.Format("{0}{1}", reg.PadRight(20, ' '), prop);
            detail.HeaderGroupType = HeaderGroupType.TextAndLine;
        }

        /// <summary>
        /// Keeps the curves whose Piv equals the given PIV, in collection order. An empty result
        /// yields no curve blocks and an empty notable-points table.
        /// </summary>
        private List<CPCurveV> GetCurveByPiv(CPPiv piv)
        {
            List<CPCurveV> list = this.curveCollection.Where<CPCurveV>(c => c.Piv == piv).ToList<CPCurveV>();

            return list;
        }

        private bool VerifyMaxIndex(int index, int rowsNeeded)
        {
            int count = this.curveCollection.Count;

            return index + rowsNeeded < count;
        }

        /// <summary>
        /// K is the absolute incoming ramp minus the absolute outgoing ramp. Ramps of 3 and -2 give
        /// 3 - 2 = 1, and ramps of -1.5 and 2.5 give 1.5 - 2.5 = -1. A null list or one with fewer
        /// than three PIVs gives NaN.
        /// </summary>
        private double CalculatePercentK(List<CPPiv> pivs)
        {
            if (pivs == null || pivs.Count <= 2)
            {
                return double.NaN;
            }
            double at1 = CalculateRamp(pivs[0], pivs[1]);
            double at2 = CalculateRamp(pivs[1], pivs[2]);
            double k = Math.Abs(at1) - Math.Abs(at2);
            return k;
        }
        #region Private methods
        #endregion
    }
    #endregion 
}
