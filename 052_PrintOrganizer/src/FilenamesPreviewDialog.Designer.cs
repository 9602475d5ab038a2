namespace PrintOrganizer
    {
    partial class FilenamesPreviewDialog
        {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView m_listViewNames;
        private System.Windows.Forms.ColumnHeader m_columnHeaderPrintDefName;
        private System.Windows.Forms.ColumnHeader m_columnHeaderOutputFilename;
        private System.Windows.Forms.ImageList m_imageList;

        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose (disposing);
            }

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilenamesPreviewDialog));
            this.m_listViewNames = new System.Windows.Forms.ListView();
            this.m_columnHeaderPrintDefName = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeaderOutputFilename = new System.Windows.Forms.ColumnHeader();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            //
            // m_listViewNames
            //
            resources.ApplyResources(this.m_listViewNames, "m_listViewNames");
            this.m_listViewNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.m_columnHeaderPrintDefName,
                this.m_columnHeaderOutputFilename});
            this.m_listViewNames.GridLines = true;
            this.m_listViewNames.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_listViewNames.LargeImageList = this.m_imageList;
            this.m_listViewNames.MultiSelect = false;
            this.m_listViewNames.Name = "m_listViewNames";
            this.m_listViewNames.SmallImageList = this.m_imageList;
            this.m_listViewNames.TabStop = false;
            this.m_listViewNames.UseCompatibleStateImageBehavior = false;
            this.m_listViewNames.View = System.Windows.Forms.View.Details;
            //
            // m_columnHeaderPrintDefName
            //
            resources.ApplyResources(this.m_columnHeaderPrintDefName, "m_columnHeaderPrintDefName");
            //
            // m_columnHeaderOutputFilename
            //
            resources.ApplyResources(this.m_columnHeaderOutputFilename, "m_columnHeaderOutputFilename");
            //
            // m_imageList
            //
            this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_imageList, "m_imageList");
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            //
            // FilenamesPreviewDialog
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_listViewNames);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilenamesPreviewDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FilenamesPreviewDialog_FormClosed);
            this.Load += new System.EventHandler(this.FilenamesPreviewDialog_Load);
            this.ResumeLayout(false);
            }
        }
    }
