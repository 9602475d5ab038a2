using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Builds a filter grid for a report filter using user defined SNs
    /// </summary>
    public class ReportFilterUserDefinedSN : ReportFilterStakingGrade
    {
        #region Private variables

        private System.ComponentModel.IContainer components;
        #endregion // Private variables

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportFilterUserDefinedSN(double interval)
            : base(interval)
        {
            InitializeComponent();
        }

        #endregion // Constructors

        public override void LoadObjects(List<CPReportSource> o)
        {
            cboChoice.Items.Clear();
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, 2);
            cboChoice.SelectedValue = 2;
            cboChoice.ReadOnly = true;
            List<string> userDefinedSNs = new List<string>();

            foreach (DataRow dr in ((DataTable)((CPReportDetailsUserDefSN)o[0]).DataSource).Rows)
            {
                userDefinedSNs.Add(dr[0].ToString());
            }
            cboFrom2.DataSource = userDefinedSNs;
            cboTo2.DataSource = userDefinedSNs;
        }

        #region Overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "ReportFilterUserDefinedSN";
        }


        #endregion // Component Designer generated code
        #endregion //Overrides


    }
}
