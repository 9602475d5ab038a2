using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    /// <summary>
    /// Volume filter that reuses the ReportFilterStakingGrade filtering, offering only the Stake
    /// option, with the From/To choices loaded from the report table.
    /// </summary>
    public class ReportFilterVolume : ReportFilterStakingGrade
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ReportFilterVolume(double interval):base(interval)
        {
            InitializeComponent();

        }


        public override void LoadObjects(List<CPReportSource> o)
        {
            // Stake is the only option and the combo is read-only, so the default option can never
            // be chosen here.
            cboChoice.Items.Clear();
            //Options
            //  1-> default option from Report
            //2-Stake
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, (int)ProgressFilter.eTypeFilter.Stake);
            //Default Selection
            cboChoice.SelectedValue = (int)ProgressFilter.eTypeFilter.Stake;
            //Show from points
            cboChoice.ReadOnly=true;
            

            List<string> list = new List<string>();
            // Unlike the vertical alignment filter, every row is taken. Column 0 holds the stake
            // text, and the first source in the list must be a CPReportDetails.
            foreach (System.Data.DataRow row in ((System.Data.DataTable)((CPReportDetails)o.ElementAt(0)).DataSource).Rows)
            {
                    list.Add(row[0].ToString());              
            }
            
            // One shared list for both combos, so From and To offer the same values in the same
            // order.
            cboFrom2.DataSource= list;
            cboTo2.DataSource = list;
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new global::System.ComponentModel.Container();
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "ReportFilterVolume";
		}

		#endregion
	}
}
