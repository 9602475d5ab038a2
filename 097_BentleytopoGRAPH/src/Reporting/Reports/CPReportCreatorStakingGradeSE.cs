/*
 * Builds a stake-by-stake table report for a vertical alignment. Each row lists a stake's station,
 * its horizontal and vertical point names, coordinates, azimuth, grade and superelevation, and a
 * dual carriageway adds a second set of grade and superelevation columns. CreateReportData loads
 * the alignment and settings into fields, defines the columns, and has SetupHeader stack extra
 * header boxes on them. It then builds a DataTable that AddRowStake fills one stake at a time. The
 * header and row methods rely on the fields CreateReportData sets first, and lastNHP carries state
 * from one row to the next.
 */
using Bentley.topoGRAPH.Dialogs.Roads;
using TortaTix;
using TortaTix.Roads.VerticalAlignment;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SysaNix;
using Telerik.Reporting.Drawing;
using Telerik.Reporting;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    /// <summary>
    /// Turns the Reference object, which must be a CPVAlignment, into a single matrix-mode report
    /// section.
    /// </summary>
    public class CPReportCreatorStakingGradeSE : CPReportCreator
    {
        /// <summary>
        /// Column keys shared by the column definitions, the header setup and the row filling.
        /// SetupHeader finds both by the substring "Grade", so any other key containing it would
        /// get the same header treatment.
        /// </summary>
        const string gradeRightCol = "Grade_Right";
        const string gradeLeftCol = "Grade_Left";
        private CPVAlignment vAlignmet;
        private StakingNotation notation;
        private double interval;

        private TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes;
        /// <summary>
        /// Start point name written in the previous row. A row whose horizontal curve starts at the
        /// same point prints a blank NHP, so each name appears once per run of stakes. Being a
        /// field, it keeps its value between calls.
        /// </summary>
        private string lastNHP;
        /// <summary>
        /// Report section built by CreateReportData; the header methods look up sibling columns by
        /// key in its column collection.
        /// </summary>
        private CPReportDetails detail;

        public override List<CPReportSource> CreateReportData()
        {
            // The cast throws InvalidCastException if Reference is not a CPVAlignment. Notation
            // and interval are stored because AddRowStake formats every station with them.
            vAlignmet = (CPVAlignment)this.Reference;
            this.notation = this.GraphDoc.Settings.RoadSettings.StakingNotation;
            this.interval = vAlignmet.Stakeout.StakeoutInterval;

            detail = new CPReportDetails();

            string leftCol;
            string rightCol;

            DataTable dt = new DataTable();

            Style styleLeft = CPReportColumn.GetDefaultCellStyle();
            Style styleRight = CPReportColumn.GetDefaultCellStyle();
            styleRight.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;

            // Two fresh columns supply default cell sizes whose widths are overridden: 14 mm for
            // the NHP and superelevation columns, 22 mm for stake, coordinates, azimuth and grade.
            Telerik.Reporting.Drawing.SizeU cellSizeOver100M = new CPReportColumn().Cell.Size;
            Telerik.Reporting.Drawing.SizeU cellSizeSmall = new CPReportColumn().Cell.Size;
            cellSizeOver100M.Width = Telerik.Reporting.Drawing.Unit.Mm(14);
            cellSizeSmall.Width = Telerik.Reporting.Drawing.Unit.Mm(22);

            detail.RenderMode = RenderMode.Matrix;

            // On a dual carriageway the stakes come from the right carriageway and both NVP
            // headers get a side suffix. Otherwise the left carriageway stakes are used, and the
            // right header stays empty because its column is never added.
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                leftCol = CPReportCreatorStrings.NVP + " - " + CPReportCreatorStrings.Left;
                rightCol = CPReportCreatorStrings.NVP + " - " + CPReportCreatorStrings.Right;

                this.stakes = vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Right);
            }
            else
            {
                leftCol = CPReportCreatorStrings.NVP;
                rightCol = string.Empty;

                this.stakes = vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Left);
            }

            // Optional filter; its result is cast back to CPStakeCollection, so the delegate must
            // return that type.
            if (this.Delegatefilter != null)
            {
                this.stakes = (TortaTix.Roads.HorizontalAlignment.CPStakeCollection)this.Delegatefilter(this.stakes);
            }

            // The order of additions is the order of both the DataTable and the printed columns. A
            // single carriageway gives 10 columns; a dual one adds NVP_Right and three right-road
            // columns, 14 in all.
            detail.ReportColumns.Add(new CPReportColumn("Stake", Bentley.topoGRAPH.Dialogs.Roads.PGCurveHStrings.Stake, styleLeft, cellSizeSmall));
            detail.ReportColumns.Add(new CPReportColumn("NHP", CPReportCreatorStrings.NHP, styleLeft, cellSizeOver100M));
            detail.ReportColumns.Add(new CPReportColumn("NVP_Left", leftCol, styleLeft));
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
                detail.ReportColumns.Add(new CPReportColumn("NVP_Right", rightCol, styleLeft));
            detail.ReportColumns.Add(new CPReportColumn("X", "X", styleRight, cellSizeSmall));
            detail.ReportColumns.Add(new CPReportColumn("Y", "Y", styleRight, cellSizeSmall));
            detail.ReportColumns.Add(new CPReportColumn("Z", "Z", styleRight, cellSizeSmall));
            detail.ReportColumns.Add(new CPReportColumn("Azimuth", CPReportCreatorStrings.Azimuth, styleRight, cellSizeSmall));

            detail.ReportColumns.Add(new CPReportColumn(gradeLeftCol, CPReportCreatorStrings.Grade, styleRight, cellSizeSmall));
            detail.ReportColumns.Add(new CPReportColumn("Road_Left_Elev_Left", CPReportCreatorStrings.abrLeft, styleRight, cellSizeOver100M));
            detail.ReportColumns.Add(new CPReportColumn("Road_Left_Elev_Right", CPReportCreatorStrings.abrRight, styleRight, cellSizeOver100M));

            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                detail.ReportColumns.Add(new CPReportColumn(gradeRightCol, CPReportCreatorStrings.Grade, styleRight, cellSizeSmall));
                detail.ReportColumns.Add(new CPReportColumn("Road_Right_Elev_Left", CPReportCreatorStrings.abrLeft, styleRight, cellSizeOver100M));
                detail.ReportColumns.Add(new CPReportColumn("Road_Right_Elev_Right", CPReportCreatorStrings.abrRight, styleRight, cellSizeOver100M));
            }

            // Must run after every column is added, since grade and superelevation header boxes
            // are sized from sibling columns fetched by key.
            SetupHeader(detail.ReportColumns);


            // Table column names are the PropertyValue keys that AddRowStake writes to.
            foreach (CPReportColumn c in detail.ReportColumns)
                dt.Columns.Add(c.PropertyValue);

            // A null stake collection returns null rather than an empty report, after the columns
            // and header were already built.
            if (this.stakes == null)
                return null;

            // The index is passed so the first and last rows can show vertical point names.
            for (int i = 0; i < this.stakes.Count; i++)
                AddRowStake(i, dt, this.stakes[i]);

            detail.SetDataSource(dt);

            return new List<CPReportSource>() { detail };
        }

        /// <summary>
        /// Appends one row for a stake. Every value written is a string, with empty strings for
        /// missing data; NVP cells of middle rows are left unset.
        /// </summary>
        private void AddRowStake(int i, DataTable dt, TortaTix.Roads.HorizontalAlignment.CPStake cpStake)
        {
            DataRow rw = dt.NewRow();
            #region
            // A NaN progressive gives an empty station; otherwise it is formatted with the staking
            // notation and interval.
            string sta = !double.IsNaN(cpStake.Progressive.Value) ? SysaNix.CPStakeFormatter.ToString(cpStake.Progressive.Value, this.notation, this.interval) : string.Empty;
            rw["Stake"] = sta;
            #endregion

            #region NHP
            // Example: stakes on curves starting at P1, P1, P2 give NHP cells P1, blank, P2.
            if (lastNHP != cpStake.CurveH.StartPointName)
            {
                rw["NHP"] = cpStake.CurveH.StartPointName;
                lastNHP = cpStake.CurveH.StartPointName;
            }
            else
                rw["NHP"] = string.Empty;
            #endregion

            #region NVP
            // Only the first row gets the first PIV names and only the last row gets the last
            // ones; with a single stake only the first branch runs. A missing PIV gives an empty
            // string, and the right name is written only on a dual carriageway, where its column
            // exists.
            if (i == 0)
            {
                var firstLeft = this.vAlignmet.LeftOrSinglePivs.FirstOrDefault();
                var firstRight = this.vAlignmet.RightPivs.FirstOrDefault();
                rw["NVP_Left"] = firstLeft != null ? firstLeft.Name : string.Empty;
                if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
                    rw["NVP_Right"] = firstRight != null ? firstRight.Name : string.Empty;
            }
            else if (i == this.stakes.Count - 1)
            {
                var lastLeft = this.vAlignmet.LeftOrSinglePivs.LastOrDefault();
                var lastRight = this.vAlignmet.RightPivs.LastOrDefault();
                rw["NVP_Left"] = lastLeft != null ? lastLeft.Name : string.Empty;
                if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
                    rw["NVP_Right"] = lastRight != null ? lastRight.Name : string.Empty;
            }
            #endregion

            #region Coord XYZ
            // Null or infinite coordinates print as empty; finite values use the report's linear
            // format.
            rw["X"] = (cpStake.X.HasValue && !double.IsInfinity(cpStake.X.Value)) ? cpStake.X.Value.ToString(this.GetLinearFormat()) : string.Empty;
            rw["Y"] = (cpStake.Y.HasValue && !double.IsInfinity(cpStake.Y.Value)) ? cpStake.Y.Value.ToString(this.GetLinearFormat()) : string.Empty;
            rw["Z"] = (cpStake.Z.HasValue && !double.IsInfinity(cpStake.Z.Value)) ? cpStake.Z.Value.ToString(this.GetLinearFormat()) : string.Empty;
            #endregion

            #region Azimuth
            // Azimuth is formatted by its own ToString, not the linear format.
            rw["Azimuth"] = cpStake.Azimuth.ToString();
            #endregion

            #region Grade/Superelevation
            // Both grades are read every time, but the right one is written only on a dual
            // carriageway.
            double? gradeLeft = cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.Left);
            double? gradeRight = cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.Right);


            double? SEleftLeft = null;
            double? SEleftRight = null;
            double? SErightLeft = null;
            double? SErightRight = null;
            // When a superelevation exists, its left carriageway values are always taken, and the
            // right values only when RightCW is present. Otherwise all four stay null and print as
            // empty.
            var se = cpStake.GetSuperelevation(vAlignmet.Guid);

            if (se != null)
            {
                SEleftLeft = se.LeftCW.Left;
                SEleftRight = se.LeftCW.Right;
                if (se.RightCW != null)
                {
                    SErightLeft = se.RightCW.Left;
                    SErightRight = se.RightCW.Right;
                }
            }
            rw[gradeLeftCol] = gradeLeft.HasValue ? gradeLeft.Value.ToString(this.GetLinearFormat()) : string.Empty;
            rw["Road_Left_Elev_Left"] = SEleftLeft.HasValue ? SEleftLeft.Value.ToString(this.GetLinearFormat()) : string.Empty;
            rw["Road_Left_Elev_Right"] = SEleftRight.HasValue ? SEleftRight.Value.ToString(this.GetLinearFormat()) : string.Empty;
            // These columns exist only on a dual carriageway; writing them otherwise would throw
            // ArgumentException for an unknown column.
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                rw[gradeRightCol] = gradeRight.HasValue ? gradeRight.Value.ToString(this.GetLinearFormat()) : string.Empty;
                rw["Road_Right_Elev_Left"] = SErightLeft.HasValue ? SErightLeft.Value.ToString(this.GetLinearFormat()) : string.Empty;
                rw["Road_Right_Elev_Right"] = SErightRight.HasValue ? SErightRight.Value.ToString(this.GetLinearFormat()) : string.Empty;
            }
            #endregion

            #region Add the line
            dt.Rows.Add(rw);
            #endregion
        }



        /// <summary>
        /// Every branch adds exactly two boxes above or below the caption, so all columns get the
        /// same number of header tiers. The hidden boxes only hold a tier's place.
        /// </summary>
        private void SetupHeader(CPReportColumnCollection cols)
        {
            foreach (CPReportColumn col in cols)
            {
                // Substring test, so it matches both Grade_Left and Grade_Right.
                if (col.PropertyValue.IndexOf("Grade") > -1)
                {
                    AddEspecialBoxexGrade(col);
                }
                else if (col.PropertyValue == "Road_Left_Elev_Left" || col.PropertyValue == "Road_Right_Elev_Left")
                {
                    AddEspecialBoxexRoadsLeft(col);
                }
                else if (col.PropertyValue == "Road_Left_Elev_Right" || col.PropertyValue == "Road_Right_Elev_Right")
                {
                    AddEspecialBoxexRoadsRight(col);
                }
                else
                {
                    AddDefaultBoxes(col);
                }
            }
        }

        /// <summary>
        /// Puts a superelevation label above a left-elevation caption, sized to span that column
        /// plus its matching right-elevation column, whose own header holds only hidden boxes.
        /// Example: two 14 mm captions give a 28 mm label.
        /// </summary>
        private void AddEspecialBoxexRoadsLeft(CPReportColumn col)
        {
            var boxSEBox = new HtmlTextBox();
            var boxSEline = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxSEBox.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxSEline.Style);

            SetBorderTop(boxSEBox);
            SetBorderTop(col.Caption);

            SizeU sizeText = new SizeU();
            // sizeText keeps its default for any other key, but SetupHeader calls this only for
            // the two left-elevation columns.
            if (col.PropertyValue == "Road_Left_Elev_Left")
            {
                var col1 = col.Caption.Size;
                sizeText = new SizeU(col1.Width + this.detail.ReportColumns["Road_Left_Elev_Right"].Caption.Size.Width, col.Caption.Height);

            }
            else if (col.PropertyValue == "Road_Right_Elev_Left")
            {
                var col1 = col.Caption.Size;
                sizeText = new SizeU(col1.Width + this.detail.ReportColumns["Road_Right_Elev_Right"].Caption.Size.Width, col.Caption.Height);
            }
            boxSEBox.Value = CPReportCreatorStrings.SuperElevation;

            boxSEBox.Size = sizeText;
            boxSEline.Size = col.Caption.Size;

            // This box carries no text and only fills the extra tier.
            boxSEline.Visible = false;

            col.AditionalBoxesAbove.Add(boxSEline);
            col.AditionalBoxesAbove.Add(boxSEBox);

            col.Caption.Style.Padding.Bottom = Unit.Mm(0);
            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }

        /// <summary>
        /// Gives a right-elevation column two hidden caption-sized boxes above its caption. This
        /// leaves space for the labels that the grade and left-elevation columns stretch across it.
        /// </summary>
        private void AddEspecialBoxexRoadsRight(CPReportColumn col)
        {
            Telerik.Reporting.HtmlTextBox boxRightMiddle = new HtmlTextBox();
            Telerik.Reporting.HtmlTextBox boxBottom = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxRightMiddle.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxBottom.Style);

            boxRightMiddle.Size = col.Caption.Size;
            boxBottom.Size = col.Caption.Size;

            boxRightMiddle.Visible = false;
            boxBottom.Visible = false;

            SetBorderTop(col.Caption);
            SetBorderMiddle(boxRightMiddle);
            SetBorderBottom(boxBottom);

            col.AditionalBoxesAbove.Add(boxRightMiddle);
            col.AditionalBoxesAbove.Add(boxBottom);

            col.Caption.Style.Padding.Bottom = Unit.Mm(0);
            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }

        /// <summary>
        /// Adds a road label above the grade caption and a caption-sized box below it. The label is
        /// wide enough to span the grade column and both elevation columns of the same carriageway.
        /// With a 22 mm grade cell and two 14 mm captions, the label is 50 mm.
        /// </summary>
        private void AddEspecialBoxexGrade(CPReportColumn col)
        {
            Telerik.Reporting.HtmlTextBox boxTop = new HtmlTextBox();
            Telerik.Reporting.HtmlTextBox boxBottom = new HtmlTextBox();
            SizeU sizeText = new SizeU();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxTop.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxBottom.Style);

            // The right grade column reads the right elevation columns, which exist only on a dual
            // carriageway, the same case in which this column is added.
            if (col.PropertyValue == gradeRightCol)
            {
                var col1 = col.Cell.Size;
                sizeText = new SizeU(
                    col1.Width + this.detail.ReportColumns["Road_Right_Elev_Left"].Caption.Size.Width + this.detail.ReportColumns["Road_Right_Elev_Right"].Caption.Size.Width,
                    col.Caption.Size.Height);

                boxTop.Value = CPReportCreatorStrings.RightRoad;
            }
               
            else
            {
                var col1 = col.Cell.Size;
                sizeText = new SizeU(
                    col1.Width + this.detail.ReportColumns["Road_Left_Elev_Left"].Caption.Width + this.detail.ReportColumns["Road_Left_Elev_Right"].Caption.Size.Width,
                    col.Caption.Size.Height);

                // The label is LeftRoad when a right road also exists, otherwise plain Road.
                boxTop.Value = this.vAlignmet.Stakeout.HAlignment.DualCarriageway ? CPReportCreatorStrings.LeftRoad : CPReportCreatorStrings.Road;
            }
            boxTop.Size = sizeText;
            boxBottom.Size = col.Caption.Size;

            SetBorderTop(col.Caption);
            SetBorderBottom(boxBottom);

            col.AditionalBoxesAbove.Add(boxTop);
            col.AditionalBoxesBelow.Add(boxBottom);
        }



        /// <summary>
        /// Plain columns get one caption-sized box above and one below, matching the three tiers of
        /// the grouped columns.
        /// </summary>
        private void AddDefaultBoxes(CPReportColumn col)
        {
            Telerik.Reporting.HtmlTextBox boxTop = new HtmlTextBox();
            Telerik.Reporting.HtmlTextBox boxBottom = new HtmlTextBox();

            boxTop.Size = col.Caption.Size;
            boxBottom.Size = col.Caption.Size;

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxTop.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, boxBottom.Style);

            SetBorderTop(boxTop);
            SetBorderMiddle(col.Caption);
            SetBorderBottom(boxBottom);

            col.AditionalBoxesAbove.Add(boxTop);
            col.AditionalBoxesBelow.Add(boxBottom);
        }
    }
}
