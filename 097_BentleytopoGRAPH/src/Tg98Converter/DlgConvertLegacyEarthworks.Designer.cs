namespace Bentley.topoGRAPH.Tg98Converter
{
    partial class DlgConvertLegacyEarthworks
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConvertLegacyEarthworks));
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnFileSelection = new Janus.Windows.EditControls.UIButton();
            this.listViewStakeouts = new System.Windows.Forms.ListView();
            this.chStakeouts = new System.Windows.Forms.ColumnHeader();
            this.buttonFinish = new Janus.Windows.EditControls.UIButton();
            this.buttonNext = new Janus.Windows.EditControls.UIButton();
            this.buttonPrevious = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.listViewSections = new System.Windows.Forms.ListView();
            this.chSections = new System.Windows.Forms.ColumnHeader();
            this.chStakeout = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Name = "lblFile";
            // 
            // btnFileSelection
            // 
            resources.ApplyResources(this.btnFileSelection, "btnFileSelection");
            this.btnFileSelection.Name = "btnFileSelection";
            this.btnFileSelection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.btnFileSelection.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnFileSelection.Click += new System.EventHandler(this.btnFileSelection_Click);
            // 
            // listViewStakeouts
            // 
            resources.ApplyResources(this.listViewStakeouts, "listViewStakeouts");
            this.listViewStakeouts.CheckBoxes = true;
            this.listViewStakeouts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStakeouts});
            this.listViewStakeouts.Name = "listViewStakeouts";
            this.listViewStakeouts.UseCompatibleStateImageBehavior = false;
            this.listViewStakeouts.View = System.Windows.Forms.View.Details;
            this.listViewStakeouts.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewStakeouts_ItemChecked);
            // 
            // chStakeouts
            // 
            resources.ApplyResources(this.chStakeouts, "chStakeouts");
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.buttonFinish.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.buttonNext.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.buttonPrevious.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // listViewSections
            // 
            resources.ApplyResources(this.listViewSections, "listViewSections");
            this.listViewSections.CheckBoxes = true;
            this.listViewSections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSections,
            this.chStakeout});
            this.listViewSections.Name = "listViewSections";
            this.listViewSections.UseCompatibleStateImageBehavior = false;
            this.listViewSections.View = System.Windows.Forms.View.Details;
            this.listViewSections.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewSections_ItemChecked);
            // 
            // chSections
            // 
            resources.ApplyResources(this.chSections, "chSections");
            // 
            // chStakeout
            // 
            resources.ApplyResources(this.chStakeout, "chStakeout");
            // 
            // DlgConvertLegacyEarthworks
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.listViewSections);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.listViewStakeouts);
            this.Controls.Add(this.btnFileSelection);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblCaption);
            this.Name = "DlgConvertLegacyEarthworks";
            this.Load += new System.EventHandler(this.DlgConvertLegacyEarthworks_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblFile;
        private Janus.Windows.EditControls.UIButton btnFileSelection;
        private System.Windows.Forms.ListView listViewStakeouts;
        private System.Windows.Forms.ColumnHeader chStakeouts;
        private Janus.Windows.EditControls.UIButton buttonFinish;
        private Janus.Windows.EditControls.UIButton buttonNext;
        private Janus.Windows.EditControls.UIButton buttonPrevious;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.ListView listViewSections;
        private System.Windows.Forms.ColumnHeader chSections;
        private System.Windows.Forms.ColumnHeader chStakeout;
    }
}
