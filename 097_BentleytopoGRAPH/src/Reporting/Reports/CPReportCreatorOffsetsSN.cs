/*
 * Builds a matrix-style stakeout table from a road section set, with one row per stake. Each row
 * gives the stake label, the axis coordinates and, on each side, a shoulder point computed from
 * the project profile. CreateReportData caches the sections, settings, stakes and the first
 * project-type profile in fields. It then chooses columns. A dual-carriageway alignment keeps only
 * the side that matches ReportType, and the coordinate columns are named Northing/Easting under
 * NEC notation or X/Y otherwise. SetupHeader then adds label boxes above the captions. AddRowStake
 * fills each row using GetOffsetPoints, and its column checks mirror the column setup so each key
 * it writes exists in the table.
 */
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Bentley.topoGRAPH.Dialogs.Surveying;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorOffsetsSN : CPReportCreator
    {
        /// <summary>
        /// These fields are set by CreateReportData and read later by AddRowStake, GetOffsetPoints
        /// and SetupHeader, so those helpers depend on CreateReportData having run first.
        /// </summary>
        private CPSections sections;
        private CPStakeout stakeout;
        private CPStakeCollection stakes;
        private CPSectionProfileInfo currentProfileInfo;
        private CPSettings settings;
        private CPVAlignment vAlignmet;
        private StakingNotation notation;
        private double interval;

        /// <summary>
        /// Held in a field so AddSpecialBoxes can look up other columns by name while the header is
        /// built.
        /// </summary>
        private CPReportDetails reportDetail;

        public override List<CPReportSource> CreateReportData()
        {
            var doc = this.graphDoc as CPGraphDocRoad;
            this.settings = doc.Settings;

            // The settings come from graphDoc, while the section data comes from Reference cast to
            // CPSections without a check.
            this.sections = (CPSections)this.Reference;
            this.currentProfileInfo = null;
            // Only the first profile info of type Project is used; GetOffsetPoints later reads
            // each stake's profile by this info's Guid.
            foreach (CPSectionProfileInfo info in this.sections.InfoCollection.Infos)
            {
                if (info.Type == ProfileType.Project)
                {
                    this.currentProfileInfo = info;
                    break;
                }
            }
            // With no project profile there is nothing to offset from, so the method returns null
            // instead of an empty list.
            if (this.currentProfileInfo == null)
            {
                return null;
            }

            this.stakeout = this.sections.Stakeout;
            this.vAlignmet = this.sections.VAlignment;
            this.notation = this.settings.RoadSettings.StakingNotation;
            this.interval = this.stakeout.StakeoutInterval;
            // A collection holding one default-constructed CPStakeType is the selector passed to
            // GetStakes.
            CPStakeTypeCollection types = new CPStakeTypeCollection() { new CPStakeType() };
            this.stakes = this.stakeout.GetStakes(types);

            if (this.Delegatefilter != null)
            {
                this.stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
            }

            var view = AppCfg.Instance.CurrentGraphView.DocView.Control;
            this.reportDetail = new CPReportDetails();
            DataTable dt = new DataTable();

            var style = CPReportColumn.GetDefaultCellStyle();
            var centerstyle = CPReportColumn.GetDefaultCellStyle();
            centerstyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            // The size starts from a new column's cell size with its width set to 22 mm, and it is
            // passed to every column created below.
            Telerik.Reporting.Drawing.SizeU size = new CPReportColumn().Cell.Size;
            size.Width = Unit.Mm(22);

            this.reportDetail.RenderMode = RenderMode.Matrix;
            this.reportDetail.ReportColumns.Add(new CPReportColumn("Stake", CPReportCreatorStrings.Stake, style, size));

            // The condition reads as !dual || (dual && left report), because && binds tighter than
            // ||. A single carriageway always gets left columns, and a dual one gets them only for
            // LeftCWOffSetsSN.
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.LeftCWOffSetsSN)
            {
                if (settings.AxisNotation == AxisNotation.NEC)
                {
                    //Northing
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("LeftNorthing", CPReportCreatorStrings.Northing, style, size));
                    //Easting
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("LeftEasting", SurveyStringTable.Easting, style, size));
                }
                else
                {
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("LeftX", CPReportCreatorStrings.X, style, size));
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("LeftY", CPReportCreatorStrings.Y, style, size));
                }
            }

            // The axis pair is always present, whatever the carriageway or report type.
            if (settings.AxisNotation == AxisNotation.NEC)
            {
                //Northing
                this.reportDetail.ReportColumns.Add(new CPReportColumn("AxisNorthing", CPReportCreatorStrings.Northing, style, size));
                //Easting
                this.reportDetail.ReportColumns.Add(new CPReportColumn("AxisEasting", SurveyStringTable.Easting, style, size));
            }
            else
            {
                this.reportDetail.ReportColumns.Add(new CPReportColumn("AxisX", CPReportCreatorStrings.X, style, size));
                this.reportDetail.ReportColumns.Add(new CPReportColumn("AxisY", CPReportCreatorStrings.Y, style, size));
            }

            // Mirrors the left-side test. For a dual carriageway with LeftCWOffSetsSN the table
            // becomes Stake, left pair, axis pair, with no right pair.
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.RightCWOffSetsSN)
            {
                if (settings.AxisNotation == AxisNotation.NEC)
                {
                    //Northing
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("RightNorthing", CPReportCreatorStrings.Northing, style, size));
                    //Easting
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("RightEasting", SurveyStringTable.Easting, style, size));
                }
                else
                {
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("RightX", CPReportCreatorStrings.X, style, size));
                    this.reportDetail.ReportColumns.Add(new CPReportColumn("RightY", CPReportCreatorStrings.Y, style, size));
                }
            }

            // This pass overrides the alignment in every column's styles, including Stake, after
            // all columns exist.
            foreach (CPReportColumn column in this.reportDetail.ReportColumns)
            {
                column.CaptionStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                column.CellStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            }
            // Headers are set up before the table columns are added; SetupHeader changes only the
            // report columns, not the DataTable.
            this.SetupHeader(this.reportDetail.ReportColumns);
            foreach (CPReportColumn column in this.reportDetail.ReportColumns)
            {
                dt.Columns.Add(column.PropertyValue);
            }

            #region 2-Collect information
            // A null stake collection, for example one returned by the filter, also yields null,
            // although the header has already been built.
            if (this.stakes == null)
            {
                return null;
            }

            // Each stake becomes exactly one row, in collection order.
            for (int i = 0; i < this.stakes.Count; i++)
            {
                this.AddRowStake(i, dt, this.stakes[i]);
            }

            this.reportDetail.SetDataSource(dt);

            return new List<CPReportSource>() { this.reportDetail };
            #endregion
        }

        private void AddRowStake(int i, DataTable dt, CPStake cpStake)
        {

            // Index 0 of the result is the left shoulder point and index 1 the right; both entries
            // are always present.
            List<CPPoint3D> offsetPoints = this.GetOffsetPoints(cpStake);

            //Fill
            DataRow row = dt.NewRow();
            // A NaN progressive leaves the stake cell blank; otherwise the label uses the staking
            // notation from settings and the stakeout's interval.
            row["Stake"] = double.IsNaN(cpStake.Progressive.Value) ? string.Empty : CPStakeFormatter.ToString(cpStake.Progressive.Value, notation, interval);
      

            // Same test as the left column setup, so this branch writes only when the left columns
            // were created.
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.LeftCWOffSetsSN) 
            {

                //Northing or X
                if (settings.AxisNotation == AxisNotation.NEC)
                {
                    // Under NEC, Northing is filled from Y and Easting from X. A coordinate equal
                    // to positive infinity is written as an empty cell.
                    row["LeftNorthing"] = offsetPoints[0].Y != double.PositiveInfinity ? offsetPoints[0].Y.ToString(this.GetCoordinateFormat()) : string.Empty;
                    //Easting or Y
                    row["LeftEasting"] = offsetPoints[0].X != double.PositiveInfinity ? offsetPoints[0].X.ToString(this.GetCoordinateFormat()) : string.Empty;
                }
                else
                {             
                    row["LeftX"] = offsetPoints[0].X != double.PositiveInfinity ? offsetPoints[0].X.ToString(this.GetCoordinateFormat()) : string.Empty;
                    row["LeftY"] = offsetPoints[0].Y != double.PositiveInfinity ? offsetPoints[0].Y.ToString(this.GetCoordinateFormat()) : string.Empty;
                }

            }

            // Axis cells come from the stake itself, and a missing or infinite coordinate (either
            // sign) leaves the cell blank.
            if (settings.AxisNotation == AxisNotation.NEC)
            {
                //Northing or X
                row["AxisNorthing"] = cpStake.Y.HasValue == false || double.IsInfinity(cpStake.Y.Value) ? string.Empty : cpStake.Y.Value.ToString(this.GetCoordinateFormat());
                //Easting or Y
                row["AxisEasting"] = cpStake.X.HasValue == false || double.IsInfinity(cpStake.X.Value) ? string.Empty : cpStake.X.Value.ToString(this.GetCoordinateFormat());
            }
            else
            {
                row["AxisX"] = cpStake.X.HasValue == false || double.IsInfinity(cpStake.X.Value) ? string.Empty : cpStake.X.Value.ToString(this.GetCoordinateFormat());
                row["AxisY"] = cpStake.Y.HasValue == false || double.IsInfinity(cpStake.Y.Value) ? string.Empty : cpStake.Y.Value.ToString(this.GetCoordinateFormat());
            }

            // Same test as the right column setup, so the right-side keys exist whenever this
            // branch runs.
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.RightCWOffSetsSN)
            {
                //Northing or X
                if (settings.AxisNotation == AxisNotation.NEC)
                {
                    row["RightNorthing"] = offsetPoints[1].Y != double.PositiveInfinity ? offsetPoints[1].Y.ToString(this.GetCoordinateFormat()) : string.Empty;
                    //Easting or Y
                    row["RightEasting"] = offsetPoints[1].X != double.PositiveInfinity ? offsetPoints[1].X.ToString(this.GetCoordinateFormat()) : string.Empty;
                }
                else
                {
                    row["RightX"] = offsetPoints[1].X != double.PositiveInfinity ? offsetPoints[1].X.ToString(this.GetCoordinateFormat()) : string.Empty;
                    row["RightY"] = offsetPoints[1].Y != double.PositiveInfinity ? offsetPoints[1].Y.ToString(this.GetCoordinateFormat()) : string.Empty;
                }
            }

            //To datatable
            dt.Rows.Add(row);
        }

        private List<CPPoint3D> GetOffsetPoints(CPStake cpStake)
        {
            // The profile is read by the Guid of the project profile cached in CreateReportData.
            CPSectionProfile profLeft = cpStake.GetProfile(this.currentProfileInfo.Guid);
            CPPoint3D pointLeft = new CPPoint3D();
            CPPoint3D pointRight = new CPPoint3D();
            // Only points coded Road_ShoulderSlope are used. If a side has several, the last one
            // in the list wins, and a side with none keeps its default-constructed point.
            foreach (CPSectionProfilePoint pp in profLeft.Points)
            {
                if (pp.Code == TortaTix.Roads.Sections.Template.TemplateCode.Road_ShoulderSlope)
                {
                    CPPoint3D point3d = new CPPoint3D();
                    // A point is built only when it has a distance and the stake's azimuth and
                    // position are both valid.
                    if (pp.Distance.HasValue && cpStake.Azimuth.IsValid() && cpStake.Position.IsValid())
                    {
                        // A negative Signal puts the point on the left, projected from the stake
                        // position along the stake azimuth by the absolute distance.
                        if (pp.Signal < 0)
                        {
                            point3d = new CPPoint3D(cpStake.Position, cpStake.Azimuth.Radian, Math.Abs(pp.Distance.Value));
                            pointLeft = point3d;
                        }
                        else
                        {
                            // Any other Signal, zero included, is treated as the right side,
                            // projected along the counter azimuth by the distance as stored.
                            point3d = new CPPoint3D(cpStake.Position, cpStake.Azimuth.CounterAzimuth().Radian, pp.Distance.Value);
                            pointRight = point3d;
                        }
                    }
                }
            }
            return new List<CPPoint3D>() { pointLeft, pointRight };
        }

        /// <summary>
        /// Configures the Caption (header) row
        /// </summary>
        private void SetupHeader(CPReportColumnCollection cols)
        {
            // The first column of each coordinate pair (Northing or X) gets the side label box
            // above it. The second (Easting or Y) gets a hidden box, Stake gets a bordered empty
            // box, and any other column gets nothing.
            foreach (CPReportColumn col in cols)
            {
                if (settings.AxisNotation == AxisNotation.NEC)
                {
                    if (col.PropertyValue == "LeftNorthing")
                    {
                        this.AddSpecialBoxes(col, "Left");
                    }
                    else if (col.PropertyValue == "RightNorthing")
                    {
                        this.AddSpecialBoxes(col, "Right");
                    }
                    else if (col.PropertyValue == "AxisNorthing")
                    {
                        this.AddSpecialBoxes(col, "Axis");
                    }
                    else if (col.PropertyValue == "LeftEasting" || col.PropertyValue == "AxisEasting" || col.PropertyValue == "RightEasting")
                    {
                        this.AddSpecialBlanks(col);
                    }
                    else if (col.PropertyValue == "Stake")
                    {
                        this.AddDefaultBoxes(col);
                    }
                }
                else
                {
                    if (col.PropertyValue == "LeftX")
                    {
                        this.AddSpecialBoxes(col, "Left");
                    }
                    else if (col.PropertyValue == "RightX")
                    {
                        this.AddSpecialBoxes(col, "Right");
                    }
                    else if (col.PropertyValue == "AxisX")
                    {
                        this.AddSpecialBoxes(col, "Axis");
                    }
                    else if (col.PropertyValue == "LeftY" || col.PropertyValue == "AxisY" || col.PropertyValue == "RightY")
                    {
                        this.AddSpecialBlanks(col);
                    }
                    else if (col.PropertyValue == "Stake")
                    {
                        this.AddDefaultBoxes(col);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an empty box above the Stake caption, using the caption's size and style. The box
        /// has a top border and the caption has a bottom border, so the header's outer lines run
        /// across this column too.
        /// </summary>
        private void AddDefaultBoxes(CPReportColumn col)
        {
            //Fill Default CSB
            Telerik.Reporting.HtmlTextBox extra = new Telerik.Reporting.HtmlTextBox();
            extra.Size = col.Caption.Size;
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, extra.Style);
            this.SetBorderTop(extra);
            this.SetBorderBottom(col.Caption);
            col.AditionalBoxesAbove.Add(extra);
        }

        /// <summary>
        /// Puts a label box above the first column of a pair, reading "Left side", "Axis" or "Right
        /// side" according to pos. Any value other than "Left" or "Axis" gets the right-side text.
        /// </summary>
        private void AddSpecialBoxes(CPReportColumn col, string pos)
        {
            //Fill
            Telerik.Reporting.HtmlTextBox topTextBox = new Telerik.Reporting.HtmlTextBox();
            Telerik.Reporting.HtmlTextBox extra = new Telerik.Reporting.HtmlTextBox();
            Telerik.Reporting.Drawing.SizeU fullSize = new Telerik.Reporting.Drawing.SizeU();
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, topTextBox.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, extra.Style);
            Telerik.Reporting.Drawing.SizeU extend = new Telerik.Reporting.Drawing.SizeU();
            // The added width comes from the caption of another column, named by notation and pos
            // in the branches below.
            if (settings.AxisNotation == AxisNotation.NEC)
            {
                if (pos == "Left") { extend.Width = this.reportDetail.ReportColumns["LeftY"].Caption.Size.Width; }
                else if (pos == "Right") { extend.Width = this.reportDetail.ReportColumns["RightY"].Caption.Size.Width; }
                else { extend.Width = this.reportDetail.ReportColumns["AxisY"].Caption.Size.Width; }
            }
            else
            {
                if (pos == "Left") { extend.Width = this.reportDetail.ReportColumns["LeftEasting"].Caption.Size.Width; }
                else if (pos == "Right") { extend.Width = this.reportDetail.ReportColumns["RightEasting"].Caption.Size.Width; }
                else { extend.Width = this.reportDetail.ReportColumns["AxisEasting"].Caption.Size.Width; }
            }
            // The label box spans this column's cell width plus that extra width, at the caption's
            // height, so its text can reach beyond this column.
            fullSize = new Telerik.Reporting.Drawing.SizeU(col.Cell.Size.Width + extend.Width, col.Caption.Size.Height);
            topTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            if (pos == "Left") { topTextBox.Value = CPReportCreatorStrings.LeftSide; }
            else if (pos == "Axis") {  topTextBox.Value = CPReportCreatorStrings.Axis; }
            else { topTextBox.Value = CPReportCreatorStrings.RightSide; }
            topTextBox.Size = fullSize;
            col.AditionalBoxesAbove.Add(topTextBox);
            // A 1 mm bottom padding is added to the caption under the label.
            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Size = new Telerik.Reporting.Drawing.SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }

        /// <summary>
        /// Handles the second column of each pair. It adds an invisible box with the caption's size
        /// and style above the caption, borders the caption on top and the box in the middle, and
        /// adds the same 1 mm bottom padding.
        /// </summary>
        private void AddSpecialBlanks(CPReportColumn col)
        {
            //Fill Blank CSB
            Telerik.Reporting.HtmlTextBox extra = new Telerik.Reporting.HtmlTextBox();
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, extra.Style);
            extra.Size = col.Caption.Size;
            extra.Visible = false;
            this.SetBorderTop(col.Caption);
            this.SetBorderMiddle(extra);
            col.AditionalBoxesAbove.Add(extra);
            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Size = new Telerik.Reporting.Drawing.SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }
    }
}
