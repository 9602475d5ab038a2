namespace PrintOrganizer.CadProvider
{
    internal partial class EnterPointsDialog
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterPointsDialog));
            this.m_datagridViewPoints = new System.Windows.Forms.DataGridView();
            this.m_columnX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_columnY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_columnZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_labelEnterPoints = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_datagridViewPoints)).BeginInit();
            this.SuspendLayout();
            //
            // m_datagridViewPoints
            //
            this.m_datagridViewPoints.AllowUserToResizeRows = false;
            resources.ApplyResources(this.m_datagridViewPoints, "m_datagridViewPoints");
            this.m_datagridViewPoints.BackgroundColor = System.Drawing.SystemColors.Control;
            this.m_datagridViewPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_datagridViewPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.m_columnX,
                this.m_columnY,
                this.m_columnZ});
            this.m_datagridViewPoints.Name = "m_datagridViewPoints";
            this.m_datagridViewPoints.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_datagridViewPoints_CellValueChanged);
            //
            // m_columnX
            //
            this.m_columnX.Frozen = true;
            resources.ApplyResources(this.m_columnX, "m_columnX");
            this.m_columnX.Name = "m_columnX";
            this.m_columnX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            //
            // m_columnY
            //
            this.m_columnY.Frozen = true;
            resources.ApplyResources(this.m_columnY, "m_columnY");
            this.m_columnY.Name = "m_columnY";
            this.m_columnY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            //
            // m_columnZ
            //
            this.m_columnZ.Frozen = true;
            resources.ApplyResources(this.m_columnZ, "m_columnZ");
            this.m_columnZ.Name = "m_columnZ";
            this.m_columnZ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            //
            // m_btnCancel
            //
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            //
            // m_btnOk
            //
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            //
            // m_labelEnterPoints
            //
            resources.ApplyResources(this.m_labelEnterPoints, "m_labelEnterPoints");
            this.m_labelEnterPoints.Name = "m_labelEnterPoints";
            //
            // EnterPointsDialog
            //
            this.AcceptButton = this.m_btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_labelEnterPoints);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_datagridViewPoints);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterPointsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.m_datagridViewPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView m_datagridViewPoints;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Label m_labelEnterPoints;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnX;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnY;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnZ;
    }
}
