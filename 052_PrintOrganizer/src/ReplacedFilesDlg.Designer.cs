namespace PrintOrganizer
{
    partial class ReplacedFilesDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.DataGridView ReplacedFileNamesGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectWiseFileName;
        private System.Windows.Forms.Label m_labelFilesNotFound;
        private System.Windows.Forms.Label m_labelPWReplacedFilesInfo;
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplacedFilesDlg));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.ReplacedFileNamesGridView = new System.Windows.Forms.DataGridView();
            this.ProjectWiseFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_labelFilesNotFound = new System.Windows.Forms.Label();
            this.m_labelPWReplacedFilesInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ReplacedFileNamesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // ReplacedFileNamesGridView
            // 
            this.ReplacedFileNamesGridView.AllowUserToAddRows = false;
            this.ReplacedFileNamesGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.ReplacedFileNamesGridView, "ReplacedFileNamesGridView");
            this.ReplacedFileNamesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ReplacedFileNamesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ReplacedFileNamesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProjectWiseFileName});
            this.ReplacedFileNamesGridView.Name = "ReplacedFileNamesGridView";
            this.ReplacedFileNamesGridView.ReadOnly = true;
            this.ReplacedFileNamesGridView.RowHeadersVisible = false;
            // 
            // ProjectWiseFileName
            // 
            resources.ApplyResources(this.ProjectWiseFileName, "ProjectWiseFileName");
            this.ProjectWiseFileName.Name = "ProjectWiseFileName";
            this.ProjectWiseFileName.ReadOnly = true;
            // 
            // m_labelFilesNotFound
            // 
            resources.ApplyResources(this.m_labelFilesNotFound, "m_labelFilesNotFound");
            this.m_labelFilesNotFound.Name = "m_labelFilesNotFound";
            // 
            // m_labelPWReplacedFilesInfo
            // 
            resources.ApplyResources(this.m_labelPWReplacedFilesInfo, "m_labelPWReplacedFilesInfo");
            this.m_labelPWReplacedFilesInfo.Name = "m_labelPWReplacedFilesInfo";
            // 
            // ReplacedFilesDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_labelPWReplacedFilesInfo);
            this.Controls.Add(this.m_labelFilesNotFound);
            this.Controls.Add(this.ReplacedFileNamesGridView);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Name = "ReplacedFilesDlg";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.ReplacedFileNamesGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
