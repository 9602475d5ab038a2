namespace Bentley.topoGRAPH.Reporting.Filters
{
    partial class ReportFilterFieldBook
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton btnCheckAll;
        private Janus.Windows.EditControls.UIButton btnCheckClear;
        private CPControls.CPTriStateTreeView treeSession;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFilterFieldBook));
            this.btnCheckAll = new Janus.Windows.EditControls.UIButton();
            this.btnCheckClear = new Janus.Windows.EditControls.UIButton();
            this.treeSession = new CPControls.CPTriStateTreeView();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // btnCheckAll
            // 
            resources.ApplyResources(this.btnCheckAll, "btnCheckAll");
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btnCheckAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // btnCheckClear
            // 
            resources.ApplyResources(this.btnCheckClear, "btnCheckClear");
            this.btnCheckClear.Name = "btnCheckClear";
            this.btnCheckClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btnCheckClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnCheckClear.Click += new System.EventHandler(this.btnCheckClear_Click);
            // 
            // treeSession
            // 
            resources.ApplyResources(this.treeSession, "treeSession");
            this.treeSession.CheckBoxes = true;
            this.treeSession.FullRowSelect = true;
            this.treeSession.Name = "treeSession";
            this.treeSession.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeSession.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeSession.Nodes1")))});
            // 
            // ReportFilterFieldBook
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCheckClear);
            this.Controls.Add(this.btnCheckAll);
            this.Controls.Add(this.treeSession);
            this.Name = "ReportFilterFieldBook";
            this.Shown += new System.EventHandler(this.ReportFilterFieldBook_Shown);
            this.Controls.SetChildIndex(this.treeSession, 0);
            this.Controls.SetChildIndex(this.btnCheckAll, 0);
            this.Controls.SetChildIndex(this.btnCheckClear, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
