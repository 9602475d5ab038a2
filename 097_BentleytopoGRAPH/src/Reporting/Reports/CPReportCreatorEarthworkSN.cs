/*
 * Builds an earthwork report for a road's cross sections, with one row for each stake.
 * CreateReportData picks the project profile, gathers and optionally filters the stakes, and
 * defines the columns and their layered header. It then fills a DataTable row by row:
 * GetEarthWorkData pulls template-coded points from each stake's project profile, and
 * CalculateReportData turns them into twenty formatted strings. A single carriageway shows both
 * sides; a dual carriageway shows only the side chosen by ReportType. The fields set at the start
 * of CreateReportData are read by every later step, so that method must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using TortaTix.Roads.Super;
using TortaTix;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    /// <summary>
    /// Generates a cross sections summary.
    /// </summary>
    public class CPReportCreatorEarthworkSN : CPReportCreator
    {
        /// <summary>
        /// These fields are filled by CreateReportData and read later by AddRowStake, the header
        /// helpers and CalculateReportData. Those methods depend on CreateReportData having run
        /// first in the same instance.
        /// </summary>
        private CPSections sections;
        private CPStakeout stakeout;
        private CPStakeCollection stakes;
        /// <summary>
        /// This is the first profile info of type Project. Its Guid is the key GetEarthWorkData
        /// uses to fetch each stake's project points.
        /// </summary>
        private CPSectionProfileInfo currentProfileInfo;
        private CPSettings settings;
        /// <summary>
        /// The vertical alignment serves two purposes: its HAlignment tells whether the road is a
        /// dual carriageway, and its Guid is passed to CPStake.GetGrade to read the project
        /// elevation at the axis.
        /// </summary>
        private CPVAlignment vAlignmet;
        private StakingNotation notation;
        /// <summary>
        /// The staking notation and stakeout interval are cached so that CalculateReportData can
        /// hand them to CPStakeFormatter for every stake label.
        /// </summary>
        private double interval;
        /// <summary>
        /// The header helpers look up sibling columns in this object by PropertyValue to size
        /// spanning labels, so it must hold every column before SetupHeader runs.
        /// </summary>
        private CPReportDetails reportDetail;

        /// <summary>
        /// Create report data
        /// </summary>
        /// <returns>The reports summary. Null if fail.</returns>
        public override List<CPReportSource> CreateReportData()
        {
            // Reference must be the CPSections being reported on. The road settings cached here
            // supply the staking notation for stake labels.
            this.settings = (this.graphDoc as CPGraphDocRoad).Settings;
            this.sections = (CPSections)this.Reference;

            this.currentProfileInfo = null;
            // Only the first Project-type profile info is used; any later Project entries are
            // ignored.
            foreach (CPSectionProfileInfo a in this.sections.InfoCollection.Infos)
            {
                if (a.Type == ProfileType.Project)
                {
                    this.currentProfileInfo = a;
                    break;
                }
            }

            // Without a project profile no earthwork points can be read, so the report is
            // abandoned before any stakes are fetched or columns built.
            if (this.currentProfileInfo == null)
            {
                return null;
            }

            this.stakeout = this.sections.Stakeout;
            this.vAlignmet = this.sections.VAlignment;

            this.notation = this.settings.RoadSettings.StakingNotation;
            this.interval = this.stakeout.StakeoutInterval;

            // Prepare stakes collection
            CPStakeTypeCollection stakesTypeCollection = new CPStakeTypeCollection();
            // GetStakes receives a collection holding a single default-constructed CPStakeType,
            // and that collection selects which stakes come back.
            stakesTypeCollection.Add(new CPStakeType());

            this.stakes = this.stakeout.GetStakes(stakesTypeCollection);
            // The optional filter delegate may narrow or replace the stake collection. Its result
            // is cast back to CPStakeCollection, so returning any other type throws
            // InvalidCastException.
            if (this.Delegatefilter != null)
            {
                this.stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
            }

            reportDetail = new CPReportDetails();

            DataTable dt = new DataTable();
            Style style = CPReportColumn.GetDefaultCellStyle();

            Style style2 = CPReportColumn.GetDefaultCellStyle();
            style2.TextAlign = HorizontalAlign.Right;

            // Every column starts from the default cell size with its width set to 22 mm. The
            // tuning loop below scales each caption from there.
            SizeU headItemUSize = new CPReportColumn().Cell.Size;
            headItemUSize.Width = Unit.Mm(22);

            reportDetail.RenderMode = RenderMode.Matrix;

            reportDetail.ReportColumns.Add(new CPReportColumn("Stake", CPReportCreatorStrings.Stake, style, headItemUSize));

            // Add left CW headers
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || (vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.LeftCWEarthworkSN))
            {
                // The guard reduces to: single carriageway, or ReportType is LeftCWEarthworkSN. So
                // a single-carriageway report carries both sides and a dual one only the chosen
                // side. AddRowStake repeats the same test, so a row never writes into a column
                // that was not created.
                reportDetail.ReportColumns.Add(new CPReportColumn("LeftOffsetDistance", CPReportCreatorStrings.Distance, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("LeftOffsetElevation", CPReportCreatorStrings.Elevation, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("LeftOffsetHeight", CPReportCreatorStrings.Height, style, headItemUSize));

                reportDetail.ReportColumns.Add(new CPReportColumn("LeftSideDistance", CPReportCreatorStrings.Distance, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("LeftSideElevation", CPReportCreatorStrings.Elevation, style, headItemUSize));

                reportDetail.ReportColumns.Add(new CPReportColumn("LeftBorderDistance", CPReportCreatorStrings.Distance, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("LeftBorderElevation", CPReportCreatorStrings.Elevation, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("LeftBorderPercentage", "%", style, headItemUSize));
            }

            // Add Axis headers
            reportDetail.ReportColumns.Add(new CPReportColumn("AxisProjectTerrain", CPReportCreatorStrings.Terrain, style, headItemUSize));
            reportDetail.ReportColumns.Add(new CPReportColumn("AxisProjectElevation", CPReportCreatorStrings.Project, style, headItemUSize));
            reportDetail.ReportColumns.Add(new CPReportColumn("AxisCutFillHeight", CPReportCreatorStrings.CutFillHeight, style, headItemUSize));

            // Add right CW headers
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || (vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.RightCWEarthworkSN))
            {
                // This mirrors the left guard, using RightCWEarthworkSN. The eight right columns
                // run border, side, offset, the reverse of the left order, so the header reads
                // outward from the axis.
                reportDetail.ReportColumns.Add(new CPReportColumn("RightBorderDistance", CPReportCreatorStrings.Distance, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("RightBorderElevation", CPReportCreatorStrings.Elevation, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("RightBorderPercentage", "%", style, headItemUSize));

                reportDetail.ReportColumns.Add(new CPReportColumn("RightSideDistance", CPReportCreatorStrings.Distance, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("RightSideElevation", CPReportCreatorStrings.Elevation, style, headItemUSize));

                reportDetail.ReportColumns.Add(new CPReportColumn("RightOffsetDistance", CPReportCreatorStrings.Distance, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("RightOffsetElevation", CPReportCreatorStrings.Elevation, style, headItemUSize));
                reportDetail.ReportColumns.Add(new CPReportColumn("RightOffsetHeight", CPReportCreatorStrings.Height, style, headItemUSize));
            }

            // Tunning headers styles
            foreach (CPReportColumn c in reportDetail.ReportColumns)
            {
                // Every caption is centred and every cell right-aligned, overriding whatever
                // alignment the constructors received.
                c.CaptionStyle.TextAlign = HorizontalAlign.Center;
                c.CellStyle.TextAlign = HorizontalAlign.Right;

                SizeU csize = c.Caption.Size;

                // Height columns shrink to 60 percent, percentage columns to 50 percent and all
                // others to 75 percent. If a caption is 22 mm wide, that gives 13.2 mm, 11 mm and
                // 16.5 mm.
                if (c.PropertyValue == "RightOffsetHeight" || c.PropertyValue == "LeftOffsetHeight" ||
                    c.PropertyValue == "AxisCutFillHeight")
                {
                    csize.Width *= 0.60;
                } else if (c.PropertyValue == "LeftBorderPercentage" || c.PropertyValue == "RightBorderPercentage")
                {
                    csize.Width *= 0.50;
                } else
                {
                    csize.Width *= 0.75;
                }

                // The scaled size is applied through CommonSize. The header helpers called next
                // read Caption.Size of sibling columns when sizing their spanning labels.
                c.CommonSize = csize;
            }

            // The header is built only after every column exists, because the first column of each
            // group looks up the later columns of that group by PropertyValue, for example
            // LeftOffsetDistance reading LeftOffsetElevation.
            this.SetupHeader(reportDetail.ReportColumns);

            foreach (CPReportColumn c in reportDetail.ReportColumns)
            {
                // Table columns are named by PropertyValue, the same keys AddRowStake writes to,
                // so each report column has a matching table column.
                dt.Columns.Add(c.PropertyValue);
            }

            // A null stake collection, from GetStakes or from the filter, fails the whole report,
            // even though the columns and header are already built.
            if (this.stakes == null)
            {
                return null;
            }

            // Rows follow the order of the stake collection, one row for each stake; an empty
            // collection yields a report with headers and no rows.
            for (int i = 0; i < this.stakes.Count; i++)
            {
                AddRowStake(dt, this.stakes[i]);
            }

            reportDetail.SetDataSource(dt);

            // The report is a single matrix source wrapped in a list, as the base class expects.
            return new List<CPReportSource>() { reportDetail };
        }


        /// <summary>
        /// Builds one table row: it extracts the stake's coded points, formats them, and copies the
        /// strings into the columns that exist for the current carriageway layout.
        /// </summary>
        private void AddRowStake(DataTable dt, CPStake cpStake)
        {
            DataRow row = dt.NewRow();
            CPEarthworkdata ew = this.GetEarthWorkData(cpStake);
            // data always holds twenty strings in a fixed order. Index 0 is the stake, 1 to 8 are
            // the left carriageway, 9 to 11 the axis and 12 to 19 the right carriageway. The
            // indices below depend on that order.
            var data = CalculateReportData(cpStake, ew);
            row["Stake"] = data[0];

            // Add left CW Columns
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || (vAlignmet.Stakeout.HAlignment.DualCarriageway && ReportType == CPReportType.LeftCWEarthworkSN))
            {
                // Side columns receive the shoulder point values (indices 4 and 5), and Border
                // columns receive the platform point values and crossfall (indices 6 to 8).
                row["LeftOffsetDistance"] = data[1];
                row["LeftOffsetElevation"] = data[2];
                row["LeftOffsetHeight"] = data[3];

                row["LeftSideDistance"] = data[4];
                row["LeftSideElevation"] = data[5];

                row["LeftBorderDistance"] = data[6];
                row["LeftBorderElevation"] = data[7];
                row["LeftBorderPercentage"] = data[8];
            }

            // Add Axis columns
            row["AxisProjectTerrain"] = data[9];
            // Axis values are written for every layout, because the axis columns are always
            // created.
            row["AxisProjectElevation"] = data[10];
            row["AxisCutFillHeight"] = data[11];

            // Add right CW Columns
            if (!vAlignmet.Stakeout.HAlignment.DualCarriageway || (vAlignmet.Stakeout.HAlignment.DualCarriageway && this.ReportType == CPReportType.RightCWEarthworkSN))
            {
                // The right-side values are computed even when these columns are absent. They are
                // simply not copied in that case.
                row["RightBorderDistance"] = data[12];
                row["RightBorderElevation"] = data[13];
                row["RightBorderPercentage"] = data[14];

                row["RightSideDistance"] = data[15];
                row["RightSideElevation"] = data[16];

                row["RightOffsetDistance"] = data[17];
                row["RightOffsetElevation"] = data[18];
                row["RightOffsetHeight"] = data[19];
            }

            dt.Rows.Add(row);
        }

        /// <summary>
        /// Attaches extra caption boxes to each column according to its PropertyValue, so groups of
        /// columns get shared labels stacked above their own captions. The first matching branch
        /// wins.
        /// </summary>
        private void SetupHeader(CPReportColumnCollection cols)
        {
            foreach (CPReportColumn c in cols)
            {
                // The left group's first column carries two labels: the carriageway label spanning
                // all eight left columns, and the offset label spanning its three offset columns.
                if (c.PropertyValue == "LeftOffsetDistance")
                {
                    this.AddSpecialBoxesCWSides(c, Side.Left);
                    this.AddSpecialBoxesOffSetsLeft(c);
                }
                else if (c.PropertyValue == "RightBorderDistance")
                {
                    // The right group starts at RightBorderDistance, so this column carries the
                    // carriageway label spanning all eight right columns plus the border label
                    // over the three border columns.
                    this.AddSpecialBoxesCWSides(c, Side.Right);
                    this.AddSpecialBoxesBorderRight(c, Side.Right);
                }
                else if (c.PropertyValue == "AxisProjectTerrain")
                {
                    // The terrain column opens the axis group and gets both the axis label and the
                    // elevation and cut/fill label, each spanning the three axis columns.
                    this.AddSpecialBoxesAxis(c);
                    this.AddSpecialBoxesAxisElevations(c);
                }
                else if (c.PropertyValue == "LeftSideDistance")
                {
                    // Side groups start at their Distance column. The same applies to the border
                    // and offset branches below.
                    this.AddSpecialBoxesSides(c, Side.Left);
                }
                else if (c.PropertyValue == "RightSideDistance")
                {
                    this.AddSpecialBoxesSides(c, Side.Right);
                }
                else if (c.PropertyValue == "LeftBorderDistance")
                {
                    this.AddSpecialBoxesBorders(c, Side.Left);
                }
                else if (c.PropertyValue == "RightBorderDistance")
                {
                    this.AddSpecialBoxesBorders(c, Side.Right);
                }
                else if (c.PropertyValue == "RightOffsetDistance")
                {
                    this.AddSpecialBoxesOffSetsRight(c);
                    
                }
                else if (c.PropertyValue == "Stake")
                {
                    // The stake column has no group, so it only gets plain bordered boxes to match
                    // the height of the stacked header.
                    this.AddDefaultBoxes(c);
                }
                else
                {
                    // Every column that does not open a group falls through here and gets hidden
                    // filler boxes instead of a label.
                    this.AddSpecialBlanks(c);
                }
            }
        }

        #region HeaderAditionalBoxCM

        /// <summary>
        /// Gives the stake column one visible bordered box above and one below, both styled like
        /// its caption. The caption itself gets the middle border, so the three read as one tall
        /// cell.
        /// </summary>
        private void AddDefaultBoxes(CPReportColumn col)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();

            // Vertical padding of 1 mm is applied before the caption style is copied to the new
            // boxes, so both boxes inherit it.
            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Style.Padding.Top = Unit.Mm(1);

            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);
            SetBorderTop(hn1);
            SetBorderMiddle(col.Caption);
            SetBorderBottom(hn2);

            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesBelow.Add(hn2);

            hn1.Size = col.Caption.Size;
            // The bottom box is made one pixel taller than the caption.
            hn2.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height + Unit.Pixel(1));
        }

        /// <summary>
        /// Adds the carriageway label above the first column of a side, with a width summed over
        /// the whole side. With the tuned widths, a 16.5 mm first cell gives 16.5 + 16.5 + 13.2 +
        /// 16.5 + 16.5 + 16.5 + 16.5 + 11 = 123.2 mm on the left. The right side sums the same
        /// kinds of columns in border-first order.
        /// </summary>
        private void AddSpecialBoxesCWSides(CPReportColumn col, Side side)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();

            SizeU uSize = new SizeU();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            if (side == Side.Left)
            {
                SizeU wsize = col.Cell.Size;

                uSize = new SizeU(wsize.Width +
                                                this.reportDetail.ReportColumns["LeftOffsetElevation"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["LeftOffsetHeight"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["LeftSideDistance"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["LeftSideElevation"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["LeftBorderDistance"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["LeftBorderElevation"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["LeftBorderPercentage"].Caption.Size.Width, col.Caption.Size.Height);

                hn1.Value = CPReportCreatorStrings.LeftSide;
            }
            else
            {
                SizeU wsize = col.Cell.Size;

                uSize = new SizeU(wsize.Width +
                                                this.reportDetail.ReportColumns["RightBorderElevation"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["RightBorderPercentage"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["RightSideDistance"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["RightSideElevation"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["RightOffsetDistance"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["RightOffsetElevation"].Caption.Size.Width +
                                                this.reportDetail.ReportColumns["RightOffsetHeight"].Caption.Size.Width, col.Caption.Size.Height);

                hn1.Value = CPReportCreatorStrings.RightSide;
            }

            hn1.Size = uSize;
            hn2.Size = col.Caption.Size;
           
            // The caption gets the top border and the box below gets the bottom border, closing
            // the column's frame.
            SetBorderTop(col.Caption);
            SetBorderBottom(hn2);
            
            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesBelow.Add(hn2);
        }

        /// <summary>
        /// Sizes the axis label across terrain, project and cut/fill columns, using the terrain
        /// column's cell width plus the other two caption widths. For example, 16.5 + 16.5 + 13.2 =
        /// 46.2 mm.
        /// </summary>
        private void AddSpecialBoxesAxis(CPReportColumn col)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            hn1.Size = new SizeU(col.Cell.Size.Width +
                                                    this.reportDetail.ReportColumns["AxisProjectElevation"].Caption.Size.Width +
                                                    this.reportDetail.ReportColumns["AxisCutFillHeight"].Caption.Size.Width, col.Caption.Size.Height);
            // Only the spanning box carries text; the box below stays empty and serves as the
            // bottom border.
            hn1.Value = CPReportCreatorStrings.Axis;

            hn2.Size = col.Caption.Size;


            SetBorderTop(col.Caption);
            SetBorderBottom(hn2);
            
            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesBelow.Add(hn2);
        }

        /// <summary>
        /// Adds the offset label across distance, elevation and height on the left, for example
        /// 16.5 + 16.5 + 13.2 = 46.2 mm. A second box below closes the frame.
        /// </summary>
        private void AddSpecialBoxesOffSetsLeft(CPReportColumn col)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            SizeU uSize = new SizeU();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            uSize = new SizeU(col.Caption.Size.Width +
                                            this.reportDetail.ReportColumns["LeftOffsetElevation"].Caption.Size.Width +
                                            this.reportDetail.ReportColumns["LeftOffsetHeight"].Caption.Size.Width, col.Caption.Height);

            hn1.Value = CPReportCreatorStrings.Offset;

            hn1.Size = uSize;

            hn2.Size = col.Caption.Size;
            SetBorderTop(col.Caption);
            SetBorderBottom(hn2);

            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesBelow.Add(hn2);
        }

        /// <summary>
        /// Puts the offset label over the right offset columns with no box below. This column
        /// already sits under the right carriageway label, so its own label needs a placeholder
        /// beside it.
        /// </summary>
        private void AddSpecialBoxesOffSetsRight(CPReportColumn col)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            SetBorderTop(hn1);
            SetBorderTop(col.Caption);

            SizeU uSize = new SizeU();

            uSize = new SizeU(col.Caption.Size.Width +
                                            this.reportDetail.ReportColumns["RightOffsetElevation"].Caption.Size.Width +
                                            this.reportDetail.ReportColumns["RightOffsetHeight"].Caption.Size.Width, col.Caption.Height);
            hn1.Value = CPReportCreatorStrings.Offset;

            hn1.Size = uSize;
                                            
            hn2.Size = col.Caption.Size;
            
            // The hidden box goes into the first slot above and the label into the second. This
            // way the label sits at the same level as the group labels of the first column, whose
            // first slot holds the carriageway label.
            hn2.Visible = false;

            col.AditionalBoxesAbove.Add(hn2);
            col.AditionalBoxesAbove.Add(hn1);

            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }

        /// <summary>
        /// Adds the side label across distance and elevation, for example 16.5 + 16.5 = 33 mm. A
        /// hidden placeholder precedes it in the above list for the same level alignment as the
        /// other group labels.
        /// </summary>
        private void AddSpecialBoxesSides(CPReportColumn col, Side side)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            SetBorderTop(hn1);
            SetBorderTop(col.Caption);

            SizeU uSize = new SizeU();

            if (side == Side.Left)
            {
                uSize = new SizeU(
                    col.Caption.Size.Width +
                this.reportDetail.ReportColumns["LeftSideElevation"].Caption.Size.Width,
                    col.Caption.Height);
            }
            else
            {
                uSize = new SizeU(
                    col.Caption.Size.Width +
                    this.reportDetail.ReportColumns["RightSideElevation"].Caption.Size.Width,
                    col.Caption.Height);
            }

            hn1.Value = CPReportCreatorStrings.Side;

            hn1.Size = uSize;

            hn2.Size = col.Caption.Size;
            hn2.Visible = false;

            col.AditionalBoxesAbove.Add(hn2);
            col.AditionalBoxesAbove.Add(hn1);

            // The caption keeps a 1 mm bottom padding, matching the other columns that stack boxes
            // only above.
            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }

        /// <summary>
        /// Adds the border label across distance, elevation and percentage, for example 16.5 + 16.5
        /// + 11 = 44 mm, preceded by a hidden placeholder.
        /// </summary>
        private void AddSpecialBoxesBorders(CPReportColumn col, Side side)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            SetBorderTop(hn1);
            SetBorderTop(col.Caption);

            SizeU uSize = new SizeU();

            if (side == Side.Left)
            {
                uSize = new SizeU(col.Caption.Size.Width +
                    this.reportDetail.ReportColumns["LeftBorderElevation"].Caption.Size.Width +
                    this.reportDetail.ReportColumns["LeftBorderPercentage"].Caption.Size.Width, col.Caption.Height);
            }
            else
            {
                uSize = new SizeU(col.Caption.Size.Width +
                    this.reportDetail.ReportColumns["RightBorderElevation"].Caption.Size.Width +
                    this.reportDetail.ReportColumns["RightBorderPercentage"].Caption.Size.Width,
                    col.Caption.Height);
            }

            hn1.Value = CPReportCreatorStrings.Border;

            hn1.Size = uSize;

            hn2.Size = col.Caption.Size;
            hn2.Visible = false;

            col.AditionalBoxesAbove.Add(hn2);
            col.AditionalBoxesAbove.Add(hn1);

            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }

        /// <summary>
        /// Sizes the border label like AddSpecialBoxesBorders, but adds no hidden placeholder and
        /// does add a visible box below. Its column already has the carriageway label in the first
        /// slot above.
        /// </summary>
        private void AddSpecialBoxesBorderRight(CPReportColumn col, Side side)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();

            SizeU uSize = new SizeU();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            if (side == Side.Left)
            {
                uSize = new SizeU(col.Caption.Size.Width +
                    this.reportDetail.ReportColumns["LeftBorderElevation"].Caption.Size.Width +
                    this.reportDetail.ReportColumns["LeftBorderPercentage"].Caption.Size.Width,
                    col.Caption.Height);
            }
            else
            {
                uSize = new SizeU(col.Caption.Size.Width +
                    this.reportDetail.ReportColumns["RightBorderElevation"].Caption.Size.Width +
                    this.reportDetail.ReportColumns["RightBorderPercentage"].Caption.Size.Width,
                    col.Caption.Height);
            }

            hn1.Value = CPReportCreatorStrings.Border;

            hn1.Size = uSize;

            hn2.Size = col.Caption.Size;

            SetBorderTop(col.Caption);
            SetBorderBottom(hn2);

            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesBelow.Add(hn2);
        }

        /// <summary>
        /// Adds a second label over the axis group that joins the Elevation and CutFillHeight
        /// strings with a slash. Its width is the same three-column sum as the axis label.
        /// </summary>
        private void AddSpecialBoxesAxisElevations(CPReportColumn col)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            SizeU uSize = new SizeU();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            uSize = new SizeU(col.Caption.Size.Width +
                                            this.reportDetail.ReportColumns["AxisProjectElevation"].Caption.Size.Width +
                                            this.reportDetail.ReportColumns["AxisCutFillHeight"].Caption.Size.Width, col.Caption.Height);

            hn1.Value = CPReportCreatorStrings.Elevation + "/" + CPReportCreatorStrings.CutFillHeight;
            hn1.Size = uSize;

            hn2.Size = col.Caption.Size;
            
            SetBorderTop(col.Caption);
            SetBorderBottom(hn2);

            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesBelow.Add(hn2);
        }

        /// <summary>
        /// Two hidden boxes above keep a non-group column's caption at the same height as the
        /// columns that show stacked labels. Being invisible, only their size and borders matter.
        /// </summary>
        private void AddSpecialBlanks(CPReportColumn col)
        {
            HtmlTextBox hn1 = new HtmlTextBox();
            HtmlTextBox hn2 = new HtmlTextBox();
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, hn2.Style);

            hn1.Size = col.Caption.Size;
            hn2.Size = col.Caption.Size;

            hn1.Visible = false;
            hn2.Visible = false;
            
            SetBorderTop(col.Caption);
            SetBorderMiddle(hn1);
            SetBorderBottom(hn2);
            
            col.AditionalBoxesAbove.Add(hn1);
            col.AditionalBoxesAbove.Add(hn2);

            col.Caption.Style.Padding.Bottom = Unit.Mm(1);
            col.Caption.Size = new SizeU(col.Caption.Size.Width, col.Caption.Size.Height);
        }
        #endregion

        /// <summary>
        /// Collects the stake's project profile points into a CPEarthworkdata by template code.
        /// When several points share a code and side, the last one wins. Codes that never appear
        /// leave their fields null, which later shows as empty cells.
        /// </summary>
        private CPEarthworkdata GetEarthWorkData(CPStake cpStake)
        {
            CPSectionProfile profile = cpStake.GetProjectPoints(this.currentProfileInfo.Guid);

            CPEarthworkdata ewk = new CPEarthworkdata();

            foreach (CPSectionProfilePoint point in profile.Points)
            {
                // Embankment points are split by Signal: -1 is the left side and any other value
                // the right side.
                if (point.Code == TemplateCode.EmbankmentOffset)
                {
                    if (point.Signal == -1)
                    {
                        // The distance is stored without sign, so -7.25 becomes 7.25. A null
                        // distance stays null, because Math.Abs is applied only to a value.
                        ewk.embankmentOffsetLeftDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                        ewk.embankmentOffsetLeftElevation = point.Elevation;
                    }
                    else
                    {
                        ewk.embankmentOffsetRightDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                        ewk.embankmentOffsetRightElevation = point.Elevation;
                    }
                }
                else if (point.Code == TemplateCode.EmbankmentStart)
                {
                    if (point.Signal == -1)
                    {
                        ewk.embankmentStartLeftDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                        ewk.embankmentStartLeftElevation = point.Elevation;
                    }
                    else
                    {
                        ewk.embankmentStartRightDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                        ewk.embankmentStartRightElevation = point.Elevation;
                    }
                }
                else if (point.Code == TemplateCode.LeftBorderSingleLeftShoulder)
                {
                    // The single-carriageway shoulder and platform codes below also store unsigned
                    // distances.
                    ewk.leftBorderSingleLeftShoulderDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                    ewk.leftBorderSingleLeftShoulderElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.LeftBorderSingleLeftPlatform)
                {
                    ewk.leftBorderSingleLeftPlatformDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                    ewk.leftBorderSingleLeftPlatformElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.CenterSingleLeftPlatform)
                {
                    ewk.centerSingleLeftPlatformDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                    ewk.centerSingleLeftPlatformElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.RightBorderSingleLeftPlatform)
                {
                    ewk.rightBorderSingleLeftPlatformDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                    ewk.rightBorderSingleLeftPlatformElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.RightBorderSingleLeftShoulder)
                {
                    ewk.rightBorderSingleLeftShoulderDistance = point.Distance == null ? point.Distance : Math.Abs((double)point.Distance);
                    ewk.rightBorderSingleLeftShoulderElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.Median)
                {
                    // The median and the right-carriageway codes of a dual layout keep their
                    // distance with its sign, unlike the codes above.
                    ewk.medianDistance = point.Distance;
                    ewk.medianElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.LeftBorderRightShoulder)
                {
                    ewk.leftBorderRightShoulderDistance = point.Distance;
                    ewk.leftBorderRightShoulderElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.LeftBorderRightPlatform)
                {
                    ewk.leftBorderRightPlatformDistance = point.Distance;
                    ewk.leftBorderRightPlatformElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.CenterRightPlatform)
                {
                    ewk.centerRightPlatformDistance = point.Distance;
                    ewk.centerRightPlatformElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.RightBorderRightPlatform)
                {
                    ewk.rightBorderRightPlatformDistance = point.Distance;
                    ewk.rightBorderRightPlatformElevation = point.Elevation;
                }
                else if (point.Code == TemplateCode.RightBorderRightShoulder)
                {
                    ewk.rightBorderRightShoulderDistance = point.Distance;
                    ewk.rightBorderRightShoulderElevation = point.Elevation;
                }
            }

            // The returned object is only read by CalculateReportData, which treats every null
            // field as an empty cell.
            return ewk;
        }

        /// <summary>
        /// Produces the twenty strings of one row in the fixed order AddRowStake expects. A missing
        /// value becomes an empty string rather than an error, so each of the twenty entries is
        /// always added.
        /// </summary>
        public List<string> CalculateReportData(CPStake cpStake, CPEarthworkdata ewk)
        {
            // The format gives two fixed decimals with group separators under the current culture,
            // so 1234.5 becomes "1,234.50".
            string percentFormat = "#,###,##0." + new string('0', 2);

            List<string> data = new List<string>();

            // Stake
            string str = !double.IsNaN((double)cpStake.Progressive) ?
                               CPStakeFormatter.ToString((double)cpStake.Progressive, this.notation, this.interval) : string.Empty;
            // The stake label comes from CPStakeFormatter with the notation and interval cached by
            // CreateReportData. A NaN progressive gives an empty label.
            data.Add(str);
            // distance holds the height of the embankment offset and is reused for the right side,
            // which is why it is reset there.
            double? distance = null;

            // Left CW
            data.Add(ewk.embankmentOffsetLeftDistance != null ? ((double)ewk.embankmentOffsetLeftDistance).ToString(this.GetLinearFormat()) : string.Empty);
            data.Add(ewk.embankmentOffsetLeftElevation != null ? ((double)ewk.embankmentOffsetLeftElevation).ToString(this.GetElevationFormat()) : string.Empty);
            if (ewk.embankmentOffsetLeftElevation != null && ewk.embankmentStartLeftElevation != null)
            {
                // The height is the offset elevation minus the start elevation, so 98.40 - 100.10
                // = -1.70. If either is null, the cell stays empty.
                distance = ewk.embankmentOffsetLeftElevation - ewk.embankmentStartLeftElevation;
            }
            data.Add(distance != null ? ((double)distance).ToString(this.GetLinearFormat()) : string.Empty);

            // The shoulder point fills the Side columns at indices 4 and 5, and the platform point
            // fills the Border columns.
            data.Add(ewk.leftBorderSingleLeftShoulderDistance != null ? ((double)ewk.leftBorderSingleLeftShoulderDistance).ToString(this.GetLinearFormat()) : string.Empty);
            data.Add(ewk.leftBorderSingleLeftShoulderElevation != null ? ((double)ewk.leftBorderSingleLeftShoulderElevation).ToString(this.GetElevationFormat()) : string.Empty);

            double? borderLeftDistance = ewk.leftBorderSingleLeftPlatformDistance;
            data.Add(borderLeftDistance != null ? ((double)borderLeftDistance).ToString(this.GetLinearFormat()) : string.Empty);

            double? borderLeftElevation = ewk.leftBorderSingleLeftPlatformElevation;
            data.Add(borderLeftElevation != null ? ((double)borderLeftElevation).ToString(this.GetElevationFormat()) : string.Empty);

            // Z feeds the terrain column at the axis. The grade read for CarriagewaySide.Left
            // feeds the project column and every crossfall on this row.
            double? Z = cpStake.Z;
            double? theoreticalElevationLeftSide = cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.Left);

            double? percent = null;

            if (borderLeftDistance != null && borderLeftElevation != null)
            {
                // Crossfall is the height difference over the distance in percent. For example,
                // (100.50 - 100.30) / 5.00 * 100 = 4.00. If the grade is null, the result is null
                // and the cell is left empty. A zero distance gives an infinite or NaN
                // value, not an exception.
                double? difference = theoreticalElevationLeftSide - borderLeftElevation;
                percent = (difference / borderLeftDistance) * 100;

                data.Add(percent != null ? ((double)percent).ToString(percentFormat) : string.Empty);
            }
            else
            {
                data.Add(string.Empty);
            }

            // Axis
            data.Add(Z != null ? ((double)Z).ToString(this.GetElevationFormat()) : string.Empty);
            data.Add(theoreticalElevationLeftSide != null ? ((double)theoreticalElevationLeftSide).ToString(this.GetElevationFormat()) : string.Empty);

            if (Z != null && theoreticalElevationLeftSide != null)
            {
                // The cut/fill height is terrain minus project, so 101.20 - 100.50 = 0.70, which
                // is positive when Z lies above the grade. It uses the elevation format, not the
                // linear one.
                double cutFillHeight = (double)Z - (double)theoreticalElevationLeftSide;
                data.Add(cutFillHeight.ToString(this.GetElevationFormat()));
            }
            else
            {
                data.Add(string.Empty);
            }

            // Right CW
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                // On a dual carriageway the right border and side values come from the
                // RightBorderRight codes, whose distances GetEarthWorkData kept signed.
                borderLeftDistance = ewk.rightBorderRightPlatformDistance;
                data.Add(borderLeftDistance != null ? ((double)borderLeftDistance).ToString(this.GetLinearFormat()) : string.Empty);

                borderLeftElevation = ewk.rightBorderRightPlatformElevation;
                data.Add(borderLeftElevation != null ? ((double)borderLeftElevation).ToString(this.GetElevationFormat()) : string.Empty);

                percent = null;

                if (borderLeftDistance != null && borderLeftElevation != null)
                {
                    double? difference = theoreticalElevationLeftSide - borderLeftElevation;
                    // The crossfall uses the same formula as the left border and the same grade
                    // value, so a null grade again leaves the cell empty.
                    percent = (difference / borderLeftDistance) * 100;

                    data.Add(percent != null ? ((double)percent).ToString(percentFormat) : string.Empty);
                }
                else
                {
                    data.Add(string.Empty);
                }

                data.Add(ewk.rightBorderRightShoulderDistance != null ? ((double)ewk.rightBorderRightShoulderDistance).ToString(this.GetLinearFormat()) : string.Empty);
                data.Add(ewk.rightBorderRightShoulderElevation != null ? ((double)ewk.rightBorderRightShoulderElevation).ToString(this.GetElevationFormat()) : string.Empty);
            }
            else
            {
                // On a single carriageway the right values come from the RightBorderSingleLeft
                // codes, whose distances were made unsigned.
                borderLeftDistance = ewk.rightBorderSingleLeftPlatformDistance;
                data.Add(borderLeftDistance != null ? ((double)borderLeftDistance).ToString(this.GetLinearFormat()) : string.Empty);

                borderLeftElevation = ewk.rightBorderSingleLeftPlatformElevation;
                data.Add(borderLeftElevation != null ? ((double)borderLeftElevation).ToString(this.GetElevationFormat()) : string.Empty);

                percent = null;

                if (borderLeftDistance != null && borderLeftElevation != null)
                {
                    double? difference = theoreticalElevationLeftSide - borderLeftElevation;
                    percent = (difference / borderLeftDistance) * 100;

                    data.Add(percent != null ? ((double)percent).ToString(percentFormat) : string.Empty);
                }
                else
                {
                    data.Add(string.Empty);
                }

                data.Add(ewk.rightBorderSingleLeftShoulderDistance != null ? ((double)ewk.rightBorderSingleLeftShoulderDistance).ToString(this.GetLinearFormat()) : string.Empty);
                data.Add(ewk.rightBorderSingleLeftShoulderElevation != null ? ((double)ewk.rightBorderSingleLeftShoulderElevation).ToString(this.GetElevationFormat()) : string.Empty);
            }

            // The right embankment offset distance and elevation fill indices 17 and 18, whatever
            // the carriageway layout.
            data.Add(ewk.embankmentOffsetRightDistance != null ? ((double)ewk.embankmentOffsetRightDistance).ToString(this.GetLinearFormat()) : string.Empty);
            data.Add(ewk.embankmentOffsetRightElevation != null ? ((double)ewk.embankmentOffsetRightElevation).ToString(this.GetElevationFormat()) : string.Empty);

            // This reset keeps the left height from leaking into the right column when either
            // right elevation is missing.
            distance = null;
            if (ewk.embankmentOffsetRightElevation != null && ewk.embankmentStartRightElevation != null)
            {
                // This uses the same subtraction as on the left, for example 99.00 - 100.25 =
                // -1.25.
                distance = ewk.embankmentOffsetRightElevation - ewk.embankmentStartRightElevation;
            }

            data.Add(distance != null ? ((double)distance).ToString(this.GetLinearFormat()) : string.Empty);

            // The list has exactly twenty entries here, because each branch above adds the same
            // number of strings.
            return data;
        }

    }
}
