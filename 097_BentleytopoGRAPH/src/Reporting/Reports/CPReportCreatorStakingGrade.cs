/*
 * Builds a single-table report of a vertical alignment's stakes, one row per stake, with stake
 * name, NHP, NVP, X, Y, Z, azimuth and grade. When the horizontal alignment is a dual carriageway,
 * the stakes are fetched for the right side and extra right NVP and grade columns are added;
 * otherwise the left-side stakes and single columns are used. CreateReportData sets the alignment,
 * notation, interval and stake fields, builds the columns and a matching DataTable, then calls
 * AddRowStake for each stake in order. AddRowStake depends on that order: it compares each NHP
 * with the previous row's through a field and writes NVP names only on the first and last rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using SysaNix;
using TortaTix;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.Roads;
using Telerik.Reporting.Drawing;


namespace Bentley.topoGRAPH.Reporting.Reports
{
    public class CPReportCreatorStakingGrade : CPReportCreator
    {

        #region Attributes
        /// <summary>
        /// Referencia do objeto que é o source dos relatórios
        /// </summary>
        private CPVAlignment vAlignmet;

        /// <summary>
        /// Notação das estacas
        /// </summary>
        private StakingNotation notation;

        /// <summary>
        /// Intervalo das estacas
        /// </summary>
        private double interval;

        /// <summary>
        /// Conjunto de estacas do alinhamento vertical
        /// </summary>
        private CPStakeCollection stakes;

        /// <summary>
        /// Ultimo nhp das estacas
        /// </summary>
        private string lastNHP;
        #endregion

        #region Reports

        /// <summary>
        /// Cria dados do relatório
        /// </summary>
        /// <returns>Os dados do relatório</returns>
        public override List<CPReportSource> CreateReportData()
        {

            // Reference is cast directly, so a reference that is not a CPVAlignment throws
            // InvalidCastException.
            this.vAlignmet = (CPVAlignment)this.Reference;

            this.notation = this.GraphDoc.Settings.RoadSettings.StakingNotation;
            // The notation and interval are kept in fields because AddRowStake uses them to format
            // every stake name.
            this.interval = this.vAlignmet.Stakeout.StakeoutInterval;
            string leftPivCaption;
            string rightPivCaption;
            string gradeCaption;
            CPReportDetails report = new CPReportDetails();
            DataTable dataSource = new DataTable();

            // In the dual case the captions carry Left and Right suffixes, and the stakes are
            // taken from the right carriageway.
            if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                leftPivCaption = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Left);
                rightPivCaption = string.Format("{0} - {1}", CPReportCreatorStrings.NVP, CPReportCreatorStrings.Right);
                gradeCaption = string.Format("{0} - {1}", CPReportCreatorStrings.Grade, CPReportCreatorStrings.Left);

                this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(this.vAlignmet.Guid, CarriagewaySide.Right);
            }
            else
            {
                leftPivCaption = CPReportCreatorStrings.NVP;
                gradeCaption = CPReportCreatorStrings.Grade;
                rightPivCaption = string.Empty;

                // In the single case the stakes come from the left side; the right caption stays
                // empty because no right column is added.
                this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(this.vAlignmet.Guid, CarriagewaySide.Left);
            }

            //filtra antes de adicionar no report
            if (this.Delegatefilter != null)
            {
                // The filter's result must still be a CPStakeCollection; a null result leads to
                // the null return below.
                this.stakes = (CPStakeCollection)this.Delegatefilter(this.stakes);
            }
            

            // One style object is shared by every centered column, so a change to it affects all
            // of them.
            Style CenteredTextAlign = CPReportColumn.GetDefaultCellStyle();
            CenteredTextAlign.TextAlign = HorizontalAlign.Center;
            report.ReportColumns.Add(new CPReportColumn("Stake", PGCurveHStrings.Stake));
            report.ReportColumns.Add(new CPReportColumn("NHP", CPReportCreatorStrings.NHP));

            report.ReportColumns.Add(new CPReportColumn("NVP_Left", leftPivCaption));

            if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                report.ReportColumns.Add(new CPReportColumn("NVP_Right", rightPivCaption));
            }
            report.ReportColumns.Add(new CPReportColumn("X", "X", CenteredTextAlign));
            report.ReportColumns.Add(new CPReportColumn("Y", "Y", CenteredTextAlign));
            report.ReportColumns.Add(new CPReportColumn("Z", "Z", CenteredTextAlign));
            report.ReportColumns.Add(new CPReportColumn("Azimuth", CPReportCreatorStrings.Azimuth, CenteredTextAlign));
            report.ReportColumns.Add(new CPReportColumn("Grade_Left", gradeCaption, CenteredTextAlign));
            if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                report.ReportColumns.Add(new CPReportColumn("Grade_Right", CPReportCreatorStrings.Right, CenteredTextAlign));  
            }

            // DataTable columns are named after each PropertyValue, so they match the keys
            // AddRowStake writes. The right-side columns exist only for dual carriageways, which
            // is why AddRowStake repeats that check: writing to a missing column throws
            // ArgumentException.
            foreach (var col in report.ReportColumns)
            {
                dataSource.Columns.Add(col.PropertyValue);
            }

            // Null stakes give a null list rather than an empty report, even though the columns
            // were already built.
            if (this.stakes == null)
                return null;


            // Rows are added in stake order, and the index lets AddRowStake detect the first and
            // last rows.
            for (int i = 0; i < this.stakes.Count; i++)
            {
                this.AddRowStake(i, dataSource, this.stakes[i]);

            }
            report.SetDataSource(dataSource);

            return new List<CPReportSource> { report };

        }
        #endregion

        #region private methods
        /// <summary>
        /// Fills one row for the stake at position i; the order of calls matters because the NHP
        /// and NVP cells depend on earlier rows and on the row position.
        /// </summary>
        private void AddRowStake(int i, DataTable dt, CPStake cpStake)
        {

            DataRow row = dt.NewRow();
            // A NaN progressive leaves the stake name empty instead of formatting NaN.
            row["Stake"] = !double.IsNaN(cpStake.Progressive.Value)
                    ? CPStakeFormatter.ToString(cpStake.Progressive.Value, this.notation, this.interval)
                    : string.Empty;
            // NHP is written only when it changes, so start point names A, A, B give "A", "", "B".
            // CreateReportData does not reset lastNHP, so it keeps its value from an earlier call
            // on the same instance.
            if (lastNHP != cpStake.CurveH.StartPointName)
            {
                row["NHP"] = cpStake.CurveH.StartPointName;
                lastNHP = cpStake.CurveH.StartPointName;
            }
            else
            {
                row["NHP"] = string.Empty;
            }

            // The first row gets the first NVP of each list and the last row gets the last; rows
            // in between leave the NVP cells as DBNull. With a single stake only this first branch
            // runs.
            if (i == 0)
            {
                CPPiv lefPiv = this.vAlignmet.LeftOrSinglePivs.FirstOrDefault();
                CPPiv rightPiv = this.vAlignmet.RightPivs.FirstOrDefault();
                row["NVP_Left"] = lefPiv != null ? lefPiv.Name : string.Empty;
                if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
                {
                    row["NVP_Right"] = rightPiv != null ? rightPiv.Name : string.Empty;
                }

            }
            else if (i == this.stakes.Count - 1)
            {
                CPPiv lefPiv = this.vAlignmet.LeftOrSinglePivs.LastOrDefault();
                CPPiv rightPiv = this.vAlignmet.RightPivs.LastOrDefault();

                row["NVP_Left"] = lefPiv != null ? lefPiv.Name : string.Empty;
                if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
                {
                    row["NVP_Right"] = rightPiv != null ? rightPiv.Name : string.Empty;
                }
            }

            row["X"] = cpStake.X.HasValue ? cpStake.X.Value.ToString(this.GetLinearFormat()) : string.Empty;
            row["Y"] = cpStake.Y.HasValue ? cpStake.Y.Value.ToString(this.GetLinearFormat()) : string.Empty;
            row["Z"] = cpStake.Z.HasValue ? cpStake.Z.Value.ToString(this.GetLinearFormat()) : string.Empty;
            row["Azimuth"] = cpStake.Azimuth.ToString();
            // Grades are read for both sides, but the right grade is stored only when its column
            // exists.
            double? gradeLeft = cpStake.GetGrade(this.vAlignmet.Guid, CarriagewaySide.Left);
            double? gradeRight = cpStake.GetGrade(this.vAlignmet.Guid, CarriagewaySide.Right);

            row["Grade_Left"] = gradeLeft.HasValue ? gradeLeft.Value.ToString(this.GetLinearFormat()) : string.Empty;
            if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                row["Grade_Right"] = gradeRight.HasValue ? gradeRight.Value.ToString(this.GetLinearFormat()) : string.Empty;
            }

            // The row is added only after every cell has been set.
            dt.Rows.Add(row);

        }

        #endregion
    }
}
