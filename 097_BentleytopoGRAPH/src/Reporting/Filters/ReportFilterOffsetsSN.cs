/*
 * Sets up a stake-range filter whose name combos list the first-column values of the first report
 * source's data table, with a single read-only choice option.
 */
using System.Collections.Generic;
using Bentley.topoGRAPH.Resources;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public partial class ReportFilterOffsetsSN : ReportFilterStakingGrade
    {
        public ReportFilterOffsetsSN(double interval) : base(interval)
        {
            InitializeComponent();
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, (int) FilterTypeOffsets.ByPoints);
            cboChoice.SelectedValue = (int) FilterTypeOffsets.ByPoints;
            cboChoice.ReadOnly = true;

            var stakes = new List<string>();
            // Requires at least one report source whose DataSource is a DataTable; each row adds
            // its first cell as text, and both combos share this one list.
            foreach (System.Data.DataRow row in ((System.Data.DataTable) ((CPReportDetails) o[0]).DataSource).Rows)
                stakes.Add(row[0].ToString());

            cboFrom2.DataSource = stakes;
            cboTo2.DataSource = stakes;
        }
    }
}
