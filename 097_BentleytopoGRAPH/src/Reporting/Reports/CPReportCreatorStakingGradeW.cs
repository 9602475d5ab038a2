/*
 * Builds the table behind a staking report for a vertical alignment. CreateReportData defines the
 * report columns and has SetupHeader add boxes above and below their captions. It then fills one
 * DataTable row per stake through AddRowStake and attaches the table to a single matrix-mode
 * CPReportDetails. Whether the horizontal alignment is a dual carriageway decides which stakes are
 * read and whether the right-side columns exist, and the same test guards every write to those
 * columns. The header methods look up sibling columns by key in the detail field, and lastNHP
 * carries state from one row to the next.
 */
using Bentley.topoGRAPH.Dialogs.Roads;
using SysaNix;
using TortaTix;
using TortaTix.Roads;
using TortaTix.Roads.VerticalAlignment;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.Reporting;

namespace Bentley.topoGRAPH.Reporting.Reports
{
    /// <summary>
    /// RnvCoord (ex RnvNvg) - Locacao
    /// </summary>
    public class CPReportCreatorStakingGradeW : CPReportCreator
    {
        #region FIELDS
        /// <summary>
        /// Keys of the two grade columns. SetupHeader finds both by the substring "Grade", and
        /// AddEspecialBoxexGrade tells them apart by comparing with gradeRightCol.
        /// </summary>
        const string gradeRightCol = "Grade_Right";
        const string gradeLeftCol = "Grade_Left";
        /// <summary>
        /// Set at the start of CreateReportData and read by every other method, so none of them may
        /// run before it.
        /// </summary>
        CPVAlignment vAlignmet = null;

        SysaNix.StakingNotation notation;
        double interval;
        TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes;
        /// <summary>
        /// Start point name last written to the NHP column. It is kept across rows so that repeated
        /// names can be blanked.
        /// </summary>
        string lastNHP;

        /// <summary>
        /// The single report source that is returned. The header methods read its column collection
        /// to size the spanning labels.
        /// </summary>
        private CPReportDetails detail;

        #endregion

        #region METHODS
        /// <summary>
        /// Creates the data.
        /// </summary>
        public override List<CPReportSource> CreateReportData() 
        {
            // Reference must hold a CPVAlignment, or this cast throws InvalidCastException.
            vAlignmet = (CPVAlignment)this.Reference;

            this.detail = new CPReportDetails(); 
            notation = GraphDoc.Settings.RoadSettings.StakingNotation;
            // Passed with the notation to CPStakeFormatter for every stake cell.
            interval = vAlignmet.Stakeout.StakeoutInterval;
            Telerik.Reporting.Drawing.Style styleCoord = CPReportColumn.GetDefaultCellStyle();
            Telerik.Reporting.Drawing.Style styleOther = CPReportColumn.GetDefaultCellStyle();
            Telerik.Reporting.Drawing.SizeU style10 = new CPReportColumn().Cell.Size;
            Telerik.Reporting.Drawing.SizeU style14 = new CPReportColumn().Cell.Size;

            string l = string.Empty;
            string r = string.Empty;

            DataTable tb = new DataTable();
            styleOther.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            // style14 (22 mm) sizes the stake, coordinate, azimuth and grade columns, and style10
            // (14 mm) sizes NHP and the widening columns.
            style10.Width = Telerik.Reporting.Drawing.Unit.Mm(14);
            style14.Width = Telerik.Reporting.Drawing.Unit.Mm(22);
            detail.RenderMode = RenderMode.Matrix;    

            string nvpLef;
            string nvpRight;
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                nvpLef = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Left);
                string gradeLeft = string.Format("{0} - {1}", CPReportCreatorStrings.Grade, CPReportCreatorStrings.Left);
                nvpRight = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Right);
                // A dual carriageway takes its stakes from the right side and a single one from
                // the left.
                this.stakes = vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Right);
            }
            else
            {
                nvpLef = CPReportCreatorStrings.NVP;
                string gradeLeft = CPReportCreatorStrings.Grade;
                nvpRight = string.Empty;
                this.stakes = vAlignmet.Stakeout.GetStakesVerticalAlignment(vAlignmet.Guid, CarriagewaySide.Left);
            }

            // An optional filter can narrow the stakes. Its result must be a CPStakeCollection, or
            // the cast throws.
            if (this.Delegatefilter != null)
            {
                this.stakes = (TortaTix.Roads.HorizontalAlignment.CPStakeCollection)this.Delegatefilter(stakes);
            }
            
            // The order of columns added here is the order of the table columns and the report
            // columns. The NVP columns get no explicit size.
            detail.ReportColumns.Add(new CPReportColumn("Stake", PGCurveHStrings.Stake, styleCoord, style14));
            detail.ReportColumns.Add(new CPReportColumn("NHP", CPReportCreatorStrings.NHP, styleCoord, style10));
            detail.ReportColumns.Add(new CPReportColumn("NVP_Left", nvpLef, styleCoord));
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)            {
                detail.ReportColumns.Add(new CPReportColumn("NVP_Right", nvpRight, styleCoord));
            }             
            detail.ReportColumns.Add(new CPReportColumn("X", "X", styleOther, style14));
            detail.ReportColumns.Add(new CPReportColumn("Y", "Y", styleOther, style14));
            detail.ReportColumns.Add(new CPReportColumn("Z", "Z", styleOther, style14));
            detail.ReportColumns.Add(new CPReportColumn("Azimuth", CPReportCreatorStrings.Azimuth, styleOther, style14));
            detail.ReportColumns.Add(new CPReportColumn(gradeLeftCol, CPReportCreatorStrings.Grade, styleOther, style14));
            detail.ReportColumns.Add(new CPReportColumn("Road_Left_Wide_Left", CPReportCreatorStrings.abrLeft, styleOther, style10));
            detail.ReportColumns.Add(new CPReportColumn("Road_Left_Wide_Right", CPReportCreatorStrings.abrRight, styleOther, style10));

            // Each carriageway group is a grade column followed by its left and right widening
            // columns, which the grade header label spans.
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                detail.ReportColumns.Add(new CPReportColumn(gradeRightCol,  CPReportCreatorStrings.Grade, styleOther, style14));
                detail.ReportColumns.Add(new CPReportColumn("Road_Right_Wide_Left", CPReportCreatorStrings.abrLeft, styleOther, style10));
                detail.ReportColumns.Add(new CPReportColumn("Road_Right_Wide_Right", CPReportCreatorStrings.abrRight, styleOther, style10));
            }

            // Must run after every column is added, because the header methods look up
            // neighbouring widening columns by their keys.
            this.SetupHeader(detail.ReportColumns);

            // Adds one column per report column, keyed by PropertyValue. Each key that AddRowStake
            // writes must exist here, or the DataRow indexer throws ArgumentException.
            foreach (CPReportColumn cr in detail.ReportColumns) 
            {
               tb.Columns.Add(cr.PropertyValue);
            }

            // A null stake collection returns null instead of an empty report, even though the
            // columns and headers are already built.
            if (this.stakes == null) 
            {
                return null;
            }

            // The index is passed so that AddRowStake can recognise the first and last rows.
            for (int i = 0; i < this.stakes.Count; i++) 
            {
                this.AddRowStake(i,tb, this.stakes[i]);
            }

            detail.SetDataSource(tb);
            return new List<CPReportSource>(new CPReportSource[] { detail });
        }

        /// <summary>
        /// Fills one row for a stake: station, names, coordinates, azimuth, grades and widenings.
        /// Cells with no value become empty strings.
        /// </summary>
        private void AddRowStake(int i, DataTable dt, TortaTix.Roads.HorizontalAlignment.CPStake cpStake) 
        {            
            DataRow dr = dt.NewRow();
            // A NaN progressive gives an empty stake cell. Otherwise the station is formatted with
            // the configured notation and the stakeout interval.
            string staStr = !double.IsNaN(cpStake.Progressive.Value) ? CPStakeFormatter.ToString(cpStake.Progressive.Value, this.notation, interval) : string.Empty;
            
            dr["Stake"] = staStr;
            
            // The NHP name is printed only when it changes. For stakes on curves starting at A, A
            // and B the column reads "A", "", "B".
            if (this.lastNHP != cpStake.CurveH.StartPointName)
            {
                dr["NHP"] = cpStake.CurveH.StartPointName;
                this.lastNHP = cpStake.CurveH.StartPointName;
            }
            else 
            {
                dr["NHP"] = string.Empty;                
            }

            // The vertical PI names appear only on the first row (first PI of each list) and the
            // last row (last PI). Middle rows leave the NVP cells unset. With a single stake only
            // this first branch runs.
            if (i == 0)
            {
                var piL = vAlignmet.LeftOrSinglePivs.FirstOrDefault();
                var piR = vAlignmet.RightPivs.FirstOrDefault();

                dr["NVP_Left"] = piL != null ? piL.Name : string.Empty;
                if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
                {
                    dr["NVP_Right"] = piR != null ? piR.Name : string.Empty;
                }
            }
            else if (i == (this.stakes.Count - 1))
            {
                var piL = vAlignmet.LeftOrSinglePivs.LastOrDefault();
                var piR = vAlignmet.RightPivs.LastOrDefault();

                dr["NVP_Left"] = piL != null ? piL.Name : string.Empty;
                if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
                {
                    dr["NVP_Right"] = piR != null ? piR.Name : string.Empty;
                }
            }

            // A coordinate that is missing or infinite gives an empty cell. Otherwise it uses the
            // linear format from GetLinearFormat.
            dr["X"] = !cpStake.X.HasValue || double.IsInfinity(cpStake.X.Value) ? string.Empty : cpStake.X.Value.ToString(GetLinearFormat());
            dr["Y"] = !cpStake.Y.HasValue || double.IsInfinity(cpStake.Y.Value) ? string.Empty : cpStake.Y.Value.ToString(GetLinearFormat());
            dr["Z"] = !cpStake.Z.HasValue || double.IsInfinity(cpStake.Z.Value) ? string.Empty : cpStake.Z.Value.ToString(GetLinearFormat());
            dr["Azimuth"] = cpStake.Azimuth.ToString();

            // Both grades are always read, but the right grade is written only for a dual
            // carriageway.
            double? gradeLeft = cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.Left);
            double? gradeRight = cpStake.GetGrade(vAlignmet.Guid, CarriagewaySide.Right);            
            
            double? rLeft = null;
            double? rRight = null;
            double? rightWideLeft = null;
            double? rightWideRight = null;
            
            // With no widening all four values stay null and their cells are empty. The
            // right-carriageway values are filled only when RightCW is present.
            var wid = cpStake.GetWidening(vAlignmet.Guid);

            if (wid != null)
            {
                rLeft = wid.LeftCW.Left;
                rRight = wid.LeftCW.Right;                
                
                if (wid.RightCW != null)
                {
                    rightWideLeft = wid.RightCW.Left;
                    rightWideRight = wid.RightCW.Right;
                }
            }                       

            dr[gradeLeftCol] = gradeLeft.HasValue ? gradeLeft.Value.ToString(GetLinearFormat()) : string.Empty;

            dr["Road_Left_Wide_Left"] = rLeft.HasValue ? rLeft.Value.ToString(GetLinearFormat()) : string.Empty;
            dr["Road_Left_Wide_Right"] = rRight.HasValue ? rRight.Value.ToString(GetLinearFormat()) : string.Empty;

            // The right-side columns exist only for a dual carriageway, so writing them in any
            // other case would throw from the DataRow indexer.
            if (vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                dr[gradeRightCol] = gradeRight.HasValue ? gradeRight.Value.ToString(GetLinearFormat()) : string.Empty; 
                
                dr["Road_Right_Wide_Left"] = rightWideLeft.HasValue ? rightWideLeft.Value.ToString(GetLinearFormat()) : string.Empty;
                dr["Road_Right_Wide_Right"] = rightWideRight.HasValue ? rightWideRight.Value.ToString(GetLinearFormat()) : string.Empty;
            }            
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Sends each column to a header builder. Every builder leaves its column with three
        /// stacked boxes counting the caption: grade and default columns get one box above and one
        /// below, and the widening columns get two above. This keeps the header tiers aligned
        /// across columns.
        /// </summary>
        private void SetupHeader(CPReportColumnCollection cols) 
        {
            foreach (CPReportColumn col in cols)
            {
                if (col.PropertyValue.IndexOf("Grade") > -1)
                {
                    this.AddEspecialBoxexGrade(col);
                }
                else if (col.PropertyValue == "Road_Left_Wide_Left" || col.PropertyValue == "Road_Right_Wide_Left")
                {
                    this.AddEspecialBoxexRoadsLeft(col);
                }
                else if (col.PropertyValue == "Road_Left_Wide_Right" || col.PropertyValue == "Road_Right_Wide_Right")
                {
                    this.AddEspecialBoxexRoadsRight(col);
                }
                else 
                {
                    this.AddDefaultBoxes(col);
                }
            }
        }

        /// <summary>
        /// Adds two boxes above a left-widening caption. The first is an invisible box of caption
        /// size. The second is a label whose width spans this column and the matching
        /// right-widening column of the same carriageway.
        /// </summary>
        private void AddEspecialBoxexRoadsLeft(CPReportColumn c) 
        {
            HtmlTextBox ht = new HtmlTextBox();
            HtmlTextBox bttm = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(c.Caption.Style, ht.Style);      
            CPReportColumn.CopyPropertyStyle(c.Caption.Style, bttm.Style);
                        
            this.SetBorderTop(ht);
            this.SetBorderTop(c.Caption);

            Telerik.Reporting.Drawing.SizeU size = new Telerik.Reporting.Drawing.SizeU();
            
            if (c.PropertyValue == "Road_Left_Wide_Left")
            {
                Telerik.Reporting.Drawing.SizeU s = c.Caption.Size;
                // The width is this caption plus the right-widening caption of the same
                // carriageway. With both at 14 mm the label is 28 mm wide.
                size = new Telerik.Reporting.Drawing.SizeU(s.Width + detail.ReportColumns["Road_Left_Wide_Right"].Caption.Size.Width, c.Caption.Height);
            }
            else if(c.PropertyValue == "Road_Right_Wide_Left")
            {
                Telerik.Reporting.Drawing.SizeU s = c.Caption.Size;
                size = new Telerik.Reporting.Drawing.SizeU(s.Width + detail.ReportColumns["Road_Right_Wide_Right"].Caption.Size.Width, c.Caption.Size.Height);
            }

            ht.Value = CPReportCreatorStrings.SuperWidening;
            ht.Size = size;

            bttm.Size = c.Caption.Size;
            // Hidden, it only fills its tier so the column keeps its three boxes. That tier holds
            // the grade column's road label, which is drawn wide enough to cover it.
            bttm.Visible = false;

            c.AditionalBoxesAbove.Add(bttm);
            c.AditionalBoxesAbove.Add(ht);

            c.Caption.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(0);
            c.Caption.Size = new Telerik.Reporting.Drawing.SizeU(c.Caption.Size.Width, c.Caption.Size.Height);
        }

        /// <summary>
        /// A right-widening column gets two hidden boxes above its caption. Those tiers are covered
        /// by the wide labels that start in the grade and left-widening columns.
        /// </summary>
        private void AddEspecialBoxexRoadsRight(CPReportColumn c)
        {
            HtmlTextBox top = new HtmlTextBox();
            HtmlTextBox bttm = new HtmlTextBox();

            CPReportColumn.CopyPropertyStyle(c.Caption.Style, top.Style);      
            CPReportColumn.CopyPropertyStyle(c.Caption.Style, bttm.Style);

            top.Size = c.Caption.Size;
            bttm.Size = c.Caption.Size;

            top.Visible = false;
            bttm.Visible = false;

            this.SetBorderTop(c.Caption);
            this.SetBorderMiddle(top);
            this.SetBorderBottom(bttm);

            c.AditionalBoxesAbove.Add(top);
            c.AditionalBoxesAbove.Add(bttm);

            c.Caption.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(0);
            c.Caption.Size = new Telerik.Reporting.Drawing.SizeU(c.Caption.Size.Width, c.Caption.Size.Height);
        }

        /// <summary>
        /// The label above a grade column spans the grade cell and both widening captions of its
        /// carriageway. The box below carries the bottom border.
        /// </summary>
        private void AddEspecialBoxexGrade(CPReportColumn c) 
        {
            HtmlTextBox ht = new HtmlTextBox();
            HtmlTextBox bttm = new HtmlTextBox();
            Telerik.Reporting.Drawing.SizeU size = new Telerik.Reporting.Drawing.SizeU();

            CPReportColumn.CopyPropertyStyle(c.Caption.Style, ht.Style);      
            CPReportColumn.CopyPropertyStyle(c.Caption.Style, bttm.Style);

            if (c.PropertyValue == gradeRightCol)
            {
                Telerik.Reporting.Drawing.SizeU s = c.Cell.Size;
                // If the captions match their cells, a 22 mm grade cell plus two 14 mm widening
                // captions gives a 50 mm label.
                size = new Telerik.Reporting.Drawing.SizeU(s.Width + detail.ReportColumns["Road_Right_Wide_Left"].Caption.Size.Width + detail.ReportColumns["Road_Right_Wide_Right"].Caption.Size.Width, c.Caption.Size.Height);
                ht.Value = CPReportCreatorStrings.RightRoad;
            }
            else
            {
                Telerik.Reporting.Drawing.SizeU s = c.Cell.Size;
                size = new Telerik.Reporting.Drawing.SizeU(s.Width + detail.ReportColumns["Road_Left_Wide_Left"].Caption.Width + detail.ReportColumns["Road_Left_Wide_Right"].Caption.Size.Width, c.Caption.Size.Height);
                // A single carriageway gets the plain road caption, and the left road caption is
                // used only beside a right road group.
                ht.Value = this.vAlignmet.Stakeout.HAlignment.DualCarriageway ? CPReportCreatorStrings.LeftRoad : CPReportCreatorStrings.Road;
            }

            ht.Size = size;
            bttm.Size = c.Caption.Size;

            this.SetBorderTop(c.Caption);
            this.SetBorderBottom(bttm);

            c.AditionalBoxesAbove.Add(ht);
            c.AditionalBoxesBelow.Add(bttm);
        }

        /// <summary>
        /// A default column gets a box of caption size above and below it. With top, middle and
        /// bottom border settings, the three boxes appear as one cell across all header tiers.
        /// </summary>
        private void AddDefaultBoxes(CPReportColumn col) 
        {
            HtmlTextBox top = new HtmlTextBox();
            HtmlTextBox bottom = new HtmlTextBox();

            top.Size = col.Caption.Size;
            bottom.Size = col.Caption.Size;

            CPReportColumn.CopyPropertyStyle(col.Caption.Style, top.Style);      
            CPReportColumn.CopyPropertyStyle(col.Caption.Style, bottom.Style); 

            this.SetBorderTop(top);
            this.SetBorderMiddle(col.Caption);
            this.SetBorderBottom(bottom);

            col.AditionalBoxesAbove.Add(top);
            col.AditionalBoxesBelow.Add(bottom);
        }

        #endregion
    }
}
