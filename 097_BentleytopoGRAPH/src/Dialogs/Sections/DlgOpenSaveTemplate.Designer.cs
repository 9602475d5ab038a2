namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgOpenSaveTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgOpenSaveTemplate));
            this.labelDesc = new System.Windows.Forms.Label();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.btFolder = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDesc
            // 
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.Name = "labelDesc";
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // comboName
            // 
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboName.SelectedIndexChanged += new System.EventHandler(this.comboName_SelectedIndexChanged);
            // 
            // btFolder
            // 
            resources.ApplyResources(this.btFolder, "btFolder");
            this.btFolder.Name = "btFolder";
            this.btFolder.UseVisualStyleBackColor = true;
            this.btFolder.Click += new System.EventHandler(this.btFolder_Click);
            // 
            // DlgOpenSaveTemplate
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.btFolder);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.editDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.editName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgOpenSaveTemplate";
            this.Load += new System.EventHandler(this.DlgOpenSaveTemplate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelDesc;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private Janus.Windows.EditControls.UIComboBox comboName;
        private System.Windows.Forms.Button btFolder;
    }
}
