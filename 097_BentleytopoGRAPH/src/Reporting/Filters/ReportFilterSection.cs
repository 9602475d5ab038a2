/*
 * Offers the stake values found in section report data as from/to choices, with the interval
 * passed on to ReportFilterStakingGrade and the remaining behaviour inherited from it. LoadObjects
 * fixes the choice to value 2 and binds one shared list of stakes to both name combos.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterSection : ReportFilterStakingGrade
    {
        private IContainer components;

        public ReportFilterSection(double interval) : base(interval)
        {
            this.InitializeComponent();
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            this.cboChoice.Items.Clear();
            this.cboChoice.Items.Add(ReportFilterBaseStrings.Stake, 2);
            this.cboChoice.SelectedValue = 2;
            this.cboChoice.ReadOnly = true;

            List<string> strs = new List<string>();

            foreach (CPReportDetails reportSource in o)
            {
                // Only sources whose DataTable has exactly three columns contribute, each adding
                // every row's Stake value in row order; all other sources are skipped.
                if (((DataTable)reportSource.DataSource).Columns.Count == 3)
                {
                    foreach (DataRow row in ((DataTable)reportSource.DataSource).Rows)
                    {
                        strs.Add(row["Stake"].ToString());
                    }
                }
            }

            this.cboFrom2.DataSource = strs;
            this.cboTo2.DataSource = strs;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creating the container gives Dispose a non-null components to dispose.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
