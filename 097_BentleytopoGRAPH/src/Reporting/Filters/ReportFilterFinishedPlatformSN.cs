using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public class ReportFilterFinishedPlatformSN : ReportFilterStakingGrade
    {
        private System.ComponentModel.IContainer components;
        //********************************************************************
        // Constructor
        //********************************************************************
        public ReportFilterFinishedPlatformSN(double interval)
            : base(interval)
        {
            InitializeComponent();
        }

        public override void LoadObjects(List<CPReportSource> o)
        {
            // Validando o tipo de formulário do relatório
            cboChoice.Items.Clear();
            // Stake is the only choice and is read-only.
            cboChoice.Items.Add(ReportFilterBaseStrings.Stake, 2);
            cboChoice.SelectedValue = 2;
            cboChoice.ReadOnly = true;
            // Preenchendo os combo boxes
            List<string> estacas = new List<string>();
            foreach (CPReportDetails item in o)
            {
                // One stake per report detail, read from the first box above its first column, in
                // report order.
                string _estaca = item.ReportColumns[0].AditionalBoxesAbove[0].Value.ToString();
                // Keeps the text from two positions after the first ':'. Example: "X: 7" gives
                // "7". With no ':', IndexOf gives -1, so the text from index 1 is read.
                estacas.Add(_estaca.Substring(_estaca.IndexOf(':') + 2));
            }
            cboFrom2.DataSource = estacas;
            cboTo2.DataSource = new List<string>(estacas);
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
