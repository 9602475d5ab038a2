/*
 * Builds a platform report with one detail section per stake. Each section is a matrix with an
 * Ident column and twelve value columns. SetupHeader decorates the column captions with extra
 * boxes. Above Ident it places a banner with the stake, terrain elevation, project elevation and
 * their difference. Above Col1–Col6 and Col7–Col12 it places side labels. AddRowStake then fills
 * the table from the current profile's project points, which GetPlatFormDatas and AddData split
 * into left and right lists. Left points fill Col1–Col6 and right points fill Col7–Col12, six per
 * block, with three rows per block. The null check and every later step read currentProfileInfo,
 * stakes, vAlignmet, notation and interval as they stand after the base call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using Bentley.topoGRAPH.Reporting.Reports;
using Bentley.topoGRAPH.Dialogs;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;


namespace Bentley.topoGRAPH.Reporting.Reports
{
    /// <summary>
    /// Simple platform creator
    /// </summary>
    public class  CPReportCreatorFinishedPlatformSN : CPReportCreatorSN
    {
        #region PUBLIC

        /// <summary>
        /// Default constructor
        /// </summary>
        public CPReportCreatorFinishedPlatformSN()
        {
        }

        /// <summary>
        /// Create report data
        /// </summary>
        /// <returns>List with reports content</returns>
        public override  List<CPReportSource> CreateReportData()
        {
            // prepare source data
            base.CreateReportData();
            // check
            if (currentProfileInfo == null || stakes == null) return null;

            // The optional filter delegate may replace the stake collection. Its result is cast to
            // CPStakeCollection, so a delegate that returns another type makes the cast throw
            // InvalidCastException.
            if (Delegatefilter != null)
                stakes = (CPStakeCollection)Delegatefilter(stakes);

            Telerik.Reporting.Drawing.SizeU firstColumSize = new CPReportColumn().Cell.Size;
            firstColumSize.Width = Telerik.Reporting.Drawing.Unit.Mm(14);

            // The list gets one report detail per stake, in the order of the possibly filtered
            // collection. An empty collection gives an empty list rather than null.
            List<CPReportSource> RS = new List<CPReportSource>();
            for (int i = 0; i < stakes.Count; i++)
            {
                CPStake cpStake = stakes[i];

                DataTable reportDataTable = new DataTable();

                // Every stake gets its own freshly built column set, because SetupHeader adds
                // boxes to the columns and those boxes must not pile up across stakes.
                CPReportDetails repDetail = CreateReportDetails();

                SetupHeader(repDetail, cpStake);

                // The table columns are the thirteen property names Ident and Col1 to Col12.
                // AddRowStake writes its cells using these names as keys.
                foreach (CPReportColumn col in repDetail.ReportColumns)
                {
                    reportDataTable.Columns.Add(col.PropertyValue);
                }

                // The header is decorated before the rows are added. SetupHeader works only on the
                // column captions and the stake, never on the table.
                AddRowStake(reportDataTable, cpStake);

                // set source data
                repDetail.SetDataSource(reportDataTable);

                // add item to report
                RS.Add(repDetail);
            }
            return RS;
        }

        /// <summary>
        /// Creates report details
        /// </summary>
        /// <returns>Report details</returns>
        CPReportDetails CreateReportDetails()
        {
            
            // stake report detail

            Telerik.Reporting.Drawing.Style captionStyle = CPReportColumn.GetDefaultCellStyle();
            Telerik.Reporting.Drawing.Style cellStyle = CPReportColumn.GetDefaultCellStyle();
            cellStyle.TextAlign = HorizontalAlign.Right;

            Telerik.Reporting.Drawing.SizeU firstColumSize = new CPReportColumn().Cell.Size;
            firstColumSize.Width = Telerik.Reporting.Drawing.Unit.Mm(22);

            // create details
            CPReportDetails repDetail = new CPReportDetails();
            
            // All thirteen columns share one caption style and one 22 mm size. Only Ident has
            // caption text; the twelve value columns get empty captions, and SetupHeader later
            // adds the side labels above them.
            repDetail.RenderMode = RenderMode.Matrix;
            CPReportColumn colIdent = new CPReportColumn("Ident", "Ident.", captionStyle, firstColumSize);
            repDetail.ReportColumns.Add(colIdent);
            repDetail.ReportColumns.Add(new CPReportColumn("Col1", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col2", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col3", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col4", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col5", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col6", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col7", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col8", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col9", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col10", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col11", "", captionStyle, firstColumSize));
            repDetail.ReportColumns.Add(new CPReportColumn("Col12", "", captionStyle, firstColumSize));

            // center header
            AlignCaptionToCenter(repDetail);
            // This is set after the AlignCaptionToCenter call, so that call cannot override the
            // alignment chosen here for the Ident column.
            colIdent.CellStyle.TextAlign = HorizontalAlign.Left;
            // CommonSize is three quarters of each caption's width, with the caption height
            // unchanged. For a caption that is still 22 mm wide this gives 16.5 mm.
            foreach (CPReportColumn col in repDetail.ReportColumns)
            {
                Telerik.Reporting.Drawing.SizeU c = col.Caption.Size;
                c.Width = c.Width * 0.75;
                col.CommonSize = c;
            }
            return repDetail;
        }

        /// <summary>
        /// Decorates each column according to its property name. Ident gets the stake banner above
        /// and a bordered box below. Col1 and Col7 get side labels spanning six columns each. The
        /// other ten columns get hidden bordered placeholder boxes.
        /// </summary>
        private void SetupHeader(CPReportDetails reportDetails, CPStake cpStake)
        {
            CPReportColumnCollection columns = reportDetails.ReportColumns;
            cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.None);

            foreach (CPReportColumn col in columns)
            {
                // The branches are matched on fixed property names, so renaming a column in
                // CreateReportDetails would silently send it to AddSpecialBlanks.
                if (col.PropertyValue == "Ident")
                {
                    // informace u stanice
                    AddSpecialBoxesStakeInfo(reportDetails, col, cpStake);
                }
                else if (col.PropertyValue == "Col1")
                {
                    AddSpecialBoxesSidesLeft(reportDetails, col);
                }
                else if (col.PropertyValue == "Col7")
                {
                    AddSpecialBoxesSidesRight(reportDetails, col);
                }
                else
                    AddSpecialBlanks(col);
            }
        }

        /// <summary>
        /// Builds the HTML banner that stretches across the whole header, plus an empty bordered
        /// box under the Ident caption.
        /// </summary>
        private void AddSpecialBoxesStakeInfo(CPReportDetails repDetail, CPReportColumn col, CPStake cpStake)
        {
            string deltaElevation = "";
            string terElevation = "";
            string projElevation = "";
            // The project elevation is the stake's grade on the vertical alignment with no
            // carriageway side given.
            double? projElevationDouble = cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.None);

            // A NaN progressive leaves the stake label empty. Any other value is formatted with
            // the staking notation and interval.
            string stakeNumber = double.IsNaN(cpStake.Progressive.Value) ? string.Empty : CPStakeFormatter.ToString(cpStake.Progressive.Value, notation, interval);
            double? terElevationDouble = cpStake.Z;

            // All three elevation texts stay empty unless both the terrain Z and the grade have
            // values and neither is positive infinity. For example, a terrain of 245.30 and a
            // project level of 244.80 give a difference of 0.50, which is positive when the
            // terrain lies above the project level. All three use the elevation format.
            if (terElevationDouble.HasValue && terElevationDouble != double.PositiveInfinity)
            {
                if (projElevationDouble.HasValue && projElevationDouble != double.PositiveInfinity)
                {
                    double delta = terElevationDouble.Value - projElevationDouble.Value;

                    terElevation = terElevationDouble.Value.ToString(GetElevationFormat());
                    projElevation = projElevationDouble.Value.ToString(GetElevationFormat());
                    deltaElevation = delta.ToString(GetElevationFormat());
                }
            }

                // This separator goes between the four label/value pairs: a dash with its own font
                // color, followed by ten non-breaking spaces, so that HTML rendering does not
                // collapse the gap.
                StringBuilder _senpar = new StringBuilder();

                _senpar.Append("<font color='#686868'>-</font>");
                for (int i = 0; i < 10; i++)
                {
                    _senpar.Append("&nbsp;");
                }

                // The whole banner text sits inside one font element with a fixed color. Labels
                // come from CPReportCreatorStrings, and a value may be an empty string when the
                // checks above failed.
                StringBuilder _stringInfo = new StringBuilder();
                _stringInfo.Append("<font color='#FFFFFF'>");
                _stringInfo.Append(CPReportCreatorStrings.Stake);
                _stringInfo.Append(": ");
                _stringInfo.Append(stakeNumber);
                _stringInfo.Append(_senpar.ToString());
                _stringInfo.Append(CPReportCreatorStrings.TerrainElevation);
                _stringInfo.Append(": ");
                _stringInfo.Append(terElevation);
                _stringInfo.Append(_senpar.ToString());
                _stringInfo.Append(CPReportCreatorStrings.ProjectElevation);
                _stringInfo.Append(": ");
                _stringInfo.Append(projElevation);
                _stringInfo.Append(_senpar.ToString());
                _stringInfo.Append(CPReportCreatorStrings.CutFillHeightString);
                _stringInfo.Append(": ");
                _stringInfo.Append(deltaElevation);
                _stringInfo.Append("</font>");

            string html = _stringInfo.ToString();

            HtmlTextBox stakeInfoTextBox = new HtmlTextBox();
            HtmlTextBox stakeInfoTextBox2 = new HtmlTextBox();

            // Both boxes start from the Ident caption's style, so their font and borders match the
            // caption before the border helpers change them.
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, stakeInfoTextBox.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, stakeInfoTextBox2.Style);

            SizeU sizeStakeInfoBox;
            // The banner width is the Ident cell width plus the caption widths of Col1 to Col12,
            // so it spans the full header. Its height is one caption height.
            sizeStakeInfoBox = new Telerik.Reporting.Drawing.SizeU
                                                          (col.Cell.Size.Width +
                                                            repDetail.ReportColumns["Col1"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col2"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col3"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col4"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col5"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col6"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col7"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col8"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col9"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col10"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col11"].Caption.Size.Width +
                                                            repDetail.ReportColumns["Col12"].Caption.Size.Width,
                                                            col.Caption.Size.Height);

            stakeInfoTextBox.Value = html;
            stakeInfoTextBox.Size = sizeStakeInfoBox;

            // The lower box gets no value. It only carries the caption size and a bottom border.
            stakeInfoTextBox2.Size = col.Caption.Size;

            SetBorderTop(col.Caption);
            SetBorderBottom(stakeInfoTextBox2);

            // Ident gets one box above, the banner, and one box below. Each of the other columns
            // gets two boxes above its caption.
            col.AditionalBoxesAbove.Add(stakeInfoTextBox);

            col.AditionalBoxesBelow.Add(stakeInfoTextBox2);

        }

        /// <summary>
        /// Adds the left-side label above Col1 so that it covers the whole left group of columns.
        /// </summary>
        private void AddSpecialBoxesSidesLeft(CPReportDetails repDetail, CPReportColumn col)
        {
            HtmlTextBox htmlTextBox1 = new HtmlTextBox();
            HtmlTextBox htmlTextBox2 = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox1.Style);
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox2.Style);

            SetBorderTop(htmlTextBox1);
            SetBorderTop(col.Caption); 

            SizeU sizeHTB;
            // The label width is the sum of the Col1 to Col6 caption widths; its height is one
            // caption height.
            sizeHTB = new Telerik.Reporting.Drawing.SizeU (col.Caption.Size.Width +
                                                           repDetail.ReportColumns["Col2"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col3"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col4"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col5"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col6"].Caption.Size.Width,
                                                           col.Caption.Size.Height);

            htmlTextBox1.Value = CPReportCreatorStrings.LeftSide;
            htmlTextBox1.Size = sizeHTB;

            // The hidden box, sized like the caption, is added first. The visible label is
            // therefore the second of the two boxes above Col1, the same count of boxes above that
            // each blank column gets.
            htmlTextBox2.Size = col.Caption.Size;
            htmlTextBox2.Visible = false ;

            col.AditionalBoxesAbove.Add(htmlTextBox2);
            col.AditionalBoxesAbove.Add(htmlTextBox1);

            // Each non-Ident caption gets 1 mm of bottom padding.
            col.Caption.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1);
            col.Caption.Size = new Telerik.Reporting.Drawing.SizeU(col.Caption.Size.Width, col.Caption.Size.Height);

        }

        /// <summary>
        /// This mirrors the left-side method for Col7. Only the spanned columns, Col7 to Col12, and
        /// the label text differ.
        /// </summary>
        private void AddSpecialBoxesSidesRight(CPReportDetails repDetail, CPReportColumn col)
        {
            HtmlTextBox htmlTextBox1 = new HtmlTextBox();
            HtmlTextBox htmlTextBox2 = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox1.Style);

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox2.Style);

            SetBorderTop(htmlTextBox1);
            SetBorderTop(col.Caption);

            SizeU sizeHTB;
            // The label width is the sum of the Col7 to Col12 caption widths.
            sizeHTB = new Telerik.Reporting.Drawing.SizeU(col.Caption.Size.Width +
                                                           repDetail.ReportColumns["Col8"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col9"].Caption.Size.Width+
                                                           repDetail.ReportColumns["Col10"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col11"].Caption.Size.Width +
                                                           repDetail.ReportColumns["Col12"].Caption.Size.Width,
                                                           col.Caption.Size.Height);

            htmlTextBox1.Value = CPReportCreatorStrings.RightSide;
            htmlTextBox1.Size = sizeHTB;

            htmlTextBox2.Size = col.Caption.Size;
            htmlTextBox2.Visible = false;

            col.AditionalBoxesAbove.Add(htmlTextBox2);
            col.AditionalBoxesAbove.Add(htmlTextBox1);
            
            col.Caption.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1);
            col.Caption.Size = new Telerik.Reporting.Drawing.SizeU(col.Caption.Size.Width, col.Caption.Size.Height);

        }

        /// <summary>
        /// A column without a label of its own gets two invisible boxes above its caption, so it
        /// has the same number of boxes above as Col1 and Col7.
        /// </summary>
        private void AddSpecialBlanks(CPReportColumn col)
        {
            HtmlTextBox htmlTextBox1 = new HtmlTextBox();
            HtmlTextBox htmlTextBox2 = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox1.Style);

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, htmlTextBox2.Style);

            htmlTextBox1.Size = col.Caption.Size;
            htmlTextBox2.Size = col.Caption.Size;
            htmlTextBox1.Visible = false;
            htmlTextBox2.Visible = false;

            SetBorderTop(col.Caption);
            // The upper placeholder takes the middle border style and the lower one the bottom
            // style, while the caption itself takes the top style.
            SetBorderMiddle(htmlTextBox1);
            SetBorderBottom(htmlTextBox2);

            col.AditionalBoxesAbove.Add(htmlTextBox1);
            col.AditionalBoxesAbove.Add(htmlTextBox2);

            col.Caption.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(1);
            col.Caption.Size = new Telerik.Reporting.Drawing.SizeU(col.Caption.Size.Width, col.Caption.Size.Height);

        }

        /// <summary>
        /// Fills the table for one stake in blocks of three rows, with six left points and six
        /// right points per block.
        /// </summary>
        private void AddRowStake(DataTable dataTable, CPStake cpStake)
        {
            List<CPPlatformdata> left, right;
            left = new List<CPPlatformdata>();
            right = new List<CPPlatformdata>();

            GetPlatFormDatas(cpStake, ref left, ref right);

            // Sorting comes before padding. CompareTo reads pointNumber.Value, which throws on the
            // null number of a padded empty entry, whereas every entry built by AddData has a
            // parsed number.
            left.Sort();
            right.Sort();

            int leftCount = left.Count;
            int rightCount = right.Count;

            // The shorter side is padded with empty entries so both lists end up the same length.
            // For example, 8 left and 5 right points give dif 3, and three empty entries are added
            // on the right. The right-hand loop below depends on this, because it also stops at
            // leftCount.
            int dif = System.Math.Abs(leftCount - rightCount);

            if (dif > 0)
            {
                if (rightCount > leftCount)
                { //add to left
                    for (int j = 0; j < dif; j++)
                        left.Add(new CPPlatformdata());

                }
                else
                { //add to right
                    for (int j = 0; j < dif; j++)
                        right.Add(new CPPlatformdata());

                }

            }

            leftCount = left.Count;
            // q is the number of six-point blocks, that is leftCount divided by 6 and rounded up.
            // For example, 8 gives 2, 12 gives 2, 13 gives 3, and 0 gives no rows at all.
            int q = (leftCount % 6.0) > 0.0 ? leftCount / 6 + 1 : leftCount / 6;

            for (int j = 0; j < q ; j++)
            {
                // Each block writes three rows in a fixed order, with their labels in the Ident
                // column: point numbers, then distances, then elevations.
                for (int i = 0; i < 3; i++)
                {
                    DataRow dataRow = dataTable.NewRow();

                    if (i == 0)
                        dataRow["Ident"] = CPReportCreatorStrings.Point;
                    else if (i == 1)
                        dataRow["Ident"] = CPReportCreatorStrings.Distance;
                    else
                        dataRow["Ident"] = CPReportCreatorStrings.Elevation;

                    for (int k = 0; k < 6; k++)
                    {
                        // Block j shows entries j*6 to j*6+5. In the last block the loop breaks at
                        // leftCount, so with 8 points the second block fills only Col1, Col2, Col7
                        // and Col8, and the remaining cells of that row stay unset.
                        int index = k + j * 6;

                        if (index >= leftCount) break;

                        string colPropertyValue = "Col" + (k + 1);
                        // Padded entries have no values, so their cells become empty strings.
                        if (i == 0)
                            dataRow[colPropertyValue] = !left[index].pointNumber.HasValue ? string.Empty : left[index].pointNumber.ToString();
                        else if (i == 1)
                            dataRow[colPropertyValue] = !left[index].distance.HasValue ? string.Empty : left[index].distance.Value.ToString(GetLinearFormat());
                        else
                            dataRow[colPropertyValue] = !left[index].elevation.HasValue ? string.Empty : left[index].elevation.Value.ToString(GetElevationFormat());
                    }

                    for (int k = 0; k < 6; k++)
                    {
                        int index = k + j * 6;

                        if (index >= leftCount) break;

                        // Right entries use the same index but columns Col7 to Col12, so the left
                        // and right entries at a given index share a row.
                        string colPropertyValue = "Col" + (k + 7);

                        if (i == 0)
                            dataRow[colPropertyValue] = !right[index].pointNumber.HasValue ? string.Empty : right[index].pointNumber.ToString();
                        else if (i == 1)
                            dataRow[colPropertyValue] = !right[index].distance.HasValue ? string.Empty : right[index].distance.Value.ToString(GetLinearFormat());
                        else
                            dataRow[colPropertyValue] = !right[index].elevation.HasValue ? string.Empty : right[index].elevation.Value.ToString(GetElevationFormat());

                    }

                    dataTable.Rows.Add(dataRow);
                }
            }
        }

        /// <summary>
        /// Sorts profile points into left and right lists by template code; points with the
        /// None code, or with a code matched by none of the branches, are left out.
        /// </summary>
        private void GetPlatFormDatas(CPStake cpStake, ref List<CPPlatformdata> leftDatas, ref List<CPPlatformdata> rightDatas)
        {
            // Profile points come from the stake's project points for the current profile's Guid,
            // in the profile's own order; AddRowStake sorts them afterwards.
            CPSectionProfile prof = cpStake.GetProjectPoints(currentProfileInfo.Guid);

            foreach (CPSectionProfilePoint profPoint in prof.Points)
            {
                if (profPoint.Code != TemplateCode.None)
                {
                    // Each profile point yields at most one entry, and only on one side.
                    CPPlatformdata leftData = new CPPlatformdata();
                    CPPlatformdata rightData = new CPPlatformdata();

                    // For both intersection-normal codes the side comes from Signal: -1 goes left
                    // and any other value goes right, whatever side the code's name suggests.
                    if (profPoint.Code == TemplateCode.leftIntersectionNormal)
                    {
                        if (profPoint.Signal == -1)
                            AddData(leftData, profPoint);
                        else
                            AddData(rightData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.rightIntersectionNormal)
                    {
                        if (profPoint.Signal == -1)
                            AddData(leftData, profPoint);
                        else
                            AddData(rightData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.leftPosition)
                    {
                        AddData(leftData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.leftVertical)
                    {
                        AddData(leftData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.leftHorizontal)
                    {
                        AddData(leftData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.rightPosition)
                    {
                        AddData(rightData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.RightHorizontal)
                    {
                        AddData(rightData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.Point)
                    {
                        // A point coded Point is always counted on the left.
                        AddData(leftData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.leftCarriagewayCenterline)
                    {
                        AddData(leftData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.leftDitch)
                    {
                        AddData(leftData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.RightVertical)
                    {
                        AddData(rightData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.rightCarriagewayCenterline)
                    {
                        AddData(rightData, profPoint);
                    }
                    else if (profPoint.Code == TemplateCode.rightDitch)
                    {
                        AddData(rightData, profPoint);
                    }
                    // An entry is added only if AddData ran for it; untouched entries keep the
                    // default code, which is None.
                    if (leftData.code != TemplateCode.None)
                        leftDatas.Add(leftData);

                    if (rightData.code != TemplateCode.None)
                        rightDatas.Add(rightData);
                }
            }
        }

        /// <summary>
        /// Copies one profile point into an entry. The point name must parse as a 32-bit integer;
        /// otherwise Int32.Parse throws, and the exception escapes out of CreateReportData.
        /// </summary>
        private void AddData(CPPlatformdata platformData, CPSectionProfilePoint profPoint)
        {
            platformData.code = profPoint.Code;
            platformData.pointNumber = Int32.Parse(profPoint.Name);
            // The distance is stored as its absolute value, so a left offset such as -3.50 shows
            // as 3.50. A missing distance stays null.
            platformData.distance = (!profPoint.Distance.HasValue ? profPoint.Distance : Math.Abs(profPoint.Distance.Value));
            platformData.elevation = profPoint.Elevation;
            platformData.position = profPoint.Position;

        }
        
        #endregion

    }

    /// <summary>
    /// Values for one platform point on one side. An instance created with no values acts as the
    /// padding entry that AddRowStake adds.
    /// </summary>
    public class CPPlatformdata : IComparable
    {
        /// <summary>
        /// Null number, distance and elevation fields print as empty cells. Only padding entries
        /// leave pointNumber null.
        /// </summary>
        public int? pointNumber = null;
        public double? distance = null;
        public double? elevation = null;
        public TemplateCode code;
        public CPPoint3D position = new CPPoint3D();

        #region IComparable Members

        /// <summary>
        /// Orders entries by point number, ascending. A null pointNumber on this object throws
        /// InvalidOperationException, and an argument that is not a CPPlatformdata throws
        /// ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            
            if (obj is CPPlatformdata)
            {
                CPPlatformdata other = (CPPlatformdata)obj;
                
                return pointNumber.Value.CompareTo(other.pointNumber);
            }
            throw new ArgumentException("Both objects must be of type CPPlatformdata");
        }

        #endregion
    };

}
