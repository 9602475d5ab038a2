namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    partial class DlgSearchCoordinates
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSearchCoordinates));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.rbCoordinates = new Janus.Windows.EditControls.UIRadioButton();
            this.rbRadialshots = new Janus.Windows.EditControls.UIRadioButton();
            this.rbTraverses = new Janus.Windows.EditControls.UIRadioButton();
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.rbCoordinates);
            this.uiGroupBox1.Controls.Add(this.rbRadialshots);
            this.uiGroupBox1.Controls.Add(this.rbTraverses);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // rbCoordinates
            // 
            resources.ApplyResources(this.rbCoordinates, "rbCoordinates");
            this.rbCoordinates.Name = "rbCoordinates";
            this.rbCoordinates.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.rbCoordinates.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.rbCoordinates.CheckedChanged += new System.EventHandler(this.rbCoordinates_CheckedChanged);
            // 
            // rbRadialshots
            // 
            resources.ApplyResources(this.rbRadialshots, "rbRadialshots");
            this.rbRadialshots.Name = "rbRadialshots";
            this.rbRadialshots.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.rbRadialshots.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.rbRadialshots.CheckedChanged += new System.EventHandler(this.rbRadialshots_CheckedChanged);
            // 
            // rbTraverses
            // 
            resources.ApplyResources(this.rbTraverses, "rbTraverses");
            this.rbTraverses.Name = "rbTraverses";
            this.rbTraverses.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.rbTraverses.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.rbTraverses.CheckedChanged += new System.EventHandler(this.rbTraverses_CheckedChanged);
            // 
            // listBoxFiles
            // 
            this.listBoxFiles.DisplayMember = "Name";
            this.listBoxFiles.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxFiles, "listBoxFiles");
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.SelectedIndexChanged += new System.EventHandler(this.listBoxFiles_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DlgSearchCoordinates
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxFiles);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSearchCoordinates";
            this.Load += new System.EventHandler(this.DlgSearchCoordinates_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIRadioButton rbCoordinates;
        private Janus.Windows.EditControls.UIRadioButton rbRadialshots;
        private Janus.Windows.EditControls.UIRadioButton rbTraverses;
        private System.Windows.Forms.ListBox listBoxFiles;
        private System.Windows.Forms.Label label1;
    }
}
