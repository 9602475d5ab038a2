using Bentley.topoGRAPH.Reporting.Filters;


namespace Bentley.topoGRAPH.Reporting.Filters
{
    partial class ReportFilterStakingGrade
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFilterStakingGrade));
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            resources.ApplyResources(this.cboTo2, "cboTo2");
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom2
            // 
            resources.ApplyResources(this.cboFrom2, "cboFrom2");
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom1
            // 
            resources.ApplyResources(this.cboFrom1, "cboFrom1");
            // 
            // cboTo1
            // 
            resources.ApplyResources(this.cboTo1, "cboTo1");
            // 
            // cboChoice
            // 
            resources.ApplyResources(this.cboChoice, "cboChoice");
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // ReportFilterStakingGrade
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ReportFilterStakingGrade";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

}
