/*
 * Builds one grade table for the referenced vertical alignment. Each row holds the stake label,
 * description, progressive, the grade elevations and the template name of the step at that stake.
 * CreateReportData reads the staking notation and interval from the document settings. It chooses
 * the columns and the stake set by whether the horizontal alignment is dual carriageway. It fills
 * the template dictionary before AddRowGrade reads it for each row. All fields are reassigned on
 * every call, so one instance can build the report again.
 */
namespace Bentley.topoGRAPH.Reporting.Reports
{
    #region USING

    using System;
    using System.Data;
    using System.Collections.Generic;

    using Bentley.Interop.MicroStationDGN;

    using SysaNix;
    using TortaTix;
    using TortaTix.Roads.HorizontalAlignment;
    using TortaTix.Roads.VerticalAlignment;
    using TortaTix.Roads.Sections.Template;
    using Bentley.topoGRAPH.Dialogs;
    using Bentley.topoGRAPH.Dialogs.Roads;

    #endregion

    /// <summary>
    /// Creator for grade reports
    /// </summary>
    public class CPReportCreatorGrade : CPReportCreator
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Vertical alignment
        /// </summary>
        private CPVAlignment vAlignmet;

        /// <summary>
        /// Value with staking notation
        /// </summary>
        private StakingNotation notation;

        /// <summary>
        /// Value with stake interval
        /// </summary>
        private double interval;

        /// <summary>
        /// Collection with stakes
        /// </summary>
        private CPStakeCollection stakes;

        /// <summary>
        /// Dictionary with template names
        /// </summary>
        Dictionary<CPStake, string> templateNames;

        #endregion

        #region PUBLIC

        /// <summary>
        /// Create stakeout report data
        /// </summary>
        /// <returns>List with reports content</returns>
        public override List<CPReportSource> CreateReportData()
        {
            // create
            CPReportDetails repDetail = new CPReportDetails();

            // data table
            DataTable reportDataTable = new DataTable();

            // prepare
            this.templateNames = new Dictionary<CPStake, string>();
            // Notation and interval come from the document's road settings and are used by
            // AddRowGrade to format stake labels.
            this.notation = GraphDoc.Settings.RoadSettings.StakingNotation;
            this.interval = GraphDoc.Settings.RoadSettings.StakeoutSettings.Interval;
            // Reference must be a CPVAlignment; any other type makes the cast throw
            // InvalidCastException.
            this.vAlignmet = (CPVAlignment)this.Reference;

            Telerik.Reporting.Drawing.Style elevationCellStyle = CPReportColumn.GetDefaultCellStyle();
            elevationCellStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;

            //Stake cell
            repDetail.ReportColumns.Add(new CPReportColumn("Stake", PGCurveHStrings.Stake));

            //Description
            repDetail.ReportColumns.Add(new CPReportColumn("Description", CPReportCreatorStrings.Description));

            //Progressive
            repDetail.ReportColumns.Add(new CPReportColumn("Progressive", PGCurveHStrings.Progressive, elevationCellStyle));

            // A dual carriageway adds a right elevation column and takes the right side's stakes.
            // Otherwise there is a single elevation column and the left side's stakes. The column
            // keeps the key Left_Elevation in both cases, so AddRowGrade can write the same key
            // either way.
            if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                repDetail.ReportColumns.Add(new CPReportColumn("Left_Elevation", CPReportCreatorStrings.LeftElevation, elevationCellStyle));
                repDetail.ReportColumns.Add(new CPReportColumn("Right_Elevation", CPReportCreatorStrings.RightElevation, elevationCellStyle));
                this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(this.vAlignmet.Guid, CarriagewaySide.Right);
            }
            else
            {
                repDetail.ReportColumns.Add(new CPReportColumn("Left_Elevation", CPReportCreatorStrings.Elevation, elevationCellStyle));
                this.stakes = this.vAlignmet.Stakeout.GetStakesVerticalAlignment(this.vAlignmet.Guid, CarriagewaySide.Left);
            }

            repDetail.ReportColumns.Add(new CPReportColumn("Section", CPReportCreatorStrings.SectionTemplate));

            // This is checked only after the columns are built. Having no stakes returns null
            // rather than an empty report.
            if (this.stakes == null) return null;

            foreach (CPReportColumn col in repDetail.ReportColumns)
            {
                reportDataTable.Columns.Add(col.PropertyValue);
            }

            // This must run after templateNames is recreated above. Dictionary.Add throws
            // ArgumentException when two template steps have equal stakes under CPStake's own
            // equality.
            this.BuildTemplateDictionary();

            for (int i = 0; i < this.stakes.Count; i++)
            {
                this.AddRowGrade(i, reportDataTable, this.stakes[i]);
            }

            repDetail.SetDataSource(reportDataTable);

            List<CPReportSource> reports = new System.Collections.Generic.List<CPReportSource>();
            // add report
            reports.Add(repDetail);

            return reports;
        }

        private void BuildTemplateDictionary()
        {
            foreach (CPTemplateStep step in this.vAlignmet.TemplateSequence.Steps)
            {
                this.templateNames.Add(step.Stake, step.TemplateName);
            }
        }

        private void AddRowGrade(int i, DataTable dt, CPStake cpStake)
        {
            DataRow dataRow = dt.NewRow();
            // Stake
            string stake = !double.IsNaN(cpStake.Progressive.Value) ? CPStakeFormatter.ToString(cpStake.Progressive.Value, this.notation, this.interval) : string.Empty;
            dataRow["Stake"] = stake;

            //Description
            dataRow["Description"] = cpStake.Description;

            //Progressive
            dataRow["Progressive"] = double.IsNaN(cpStake.Progressive.Value) ? string.Empty : cpStake.Progressive.Value.ToString(this.GetLinearFormat());

            // Left/Main
            double? leftElevation = cpStake.GetGrade(this.vAlignmet.Guid, CarriagewaySide.Left);
            // A grade is left empty when GetGrade returns no value. The right grade is read only
            // for dual carriageways, matching the column that exists only then.
            dataRow["Left_Elevation"] = leftElevation.HasValue ? leftElevation.Value.ToString(GetLinearFormat()) : string.Empty;
            if (this.vAlignmet.Stakeout.HAlignment.DualCarriageway)
            {
                double? rightElevation = cpStake.GetGrade(this.vAlignmet.Guid, CarriagewaySide.Right);
                dataRow["Right_Elevation"] = rightElevation.HasValue ? rightElevation.Value.ToString(GetLinearFormat()) : string.Empty;
            }
            
            string section = string.Empty;
            // Only stakes that are a template step's stake get a name. On a miss, TryGetValue sets
            // section to null, replacing the empty string assigned above.
            this.templateNames.TryGetValue(cpStake, out section);
            dataRow["Section"] = section;

            dt.Rows.Add(dataRow);
        }
        #endregion
    }
}
