namespace Bentley.topoGRAPH.Dialogs.DTM
{
    partial class DlgChooseDTM
    {
        private System.ComponentModel.IContainer components = null;

        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIButton buttonOK;
        private System.Windows.Forms.CheckedListBox checkedListDTM;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgChooseDTM));
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.buttonOK = new Janus.Windows.EditControls.UIButton();
            this.checkedListDTM = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkedListDTM
            // 
            resources.ApplyResources(this.checkedListDTM, "checkedListDTM");
            this.checkedListDTM.CheckOnClick = true;
            this.checkedListDTM.FormattingEnabled = true;
            this.checkedListDTM.Name = "checkedListDTM";
            this.checkedListDTM.Sorted = true;
            this.checkedListDTM.SelectedValueChanged += new System.EventHandler(this.checkedListDTM_SelectedValueChanged);
            // 
            // DlgChooseDTM
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkedListDTM);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgChooseDTM";
            this.Load += new System.EventHandler(this.DlgChooseDTM_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
