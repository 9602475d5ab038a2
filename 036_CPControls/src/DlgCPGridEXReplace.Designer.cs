namespace CPControls
{
    partial class DlgCPGridEXReplace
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCPGridEXReplace));
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.buttonReplace = new Janus.Windows.EditControls.UIButton();
            this.comboColumns = new Janus.Windows.EditControls.UIComboBox();
            this.editFind = new Janus.Windows.GridEX.EditControls.EditBox();
            this.checkSearchUp = new Janus.Windows.EditControls.UICheckBox();
            this.checkMatchWholeContent = new Janus.Windows.EditControls.UICheckBox();
            this.checkMatchCase = new Janus.Windows.EditControls.UICheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.editReplace = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonReplaceAll = new Janus.Windows.EditControls.UIButton();
            this.buttonFind = new Janus.Windows.EditControls.UIButton();
            this.labelNotFound = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonReplace
            // 
            resources.ApplyResources(this.buttonReplace, "buttonReplace");
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonReplace.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // comboColumns
            // 
            resources.ApplyResources(this.comboColumns, "comboColumns");
            this.comboColumns.BorderStyle = Janus.Windows.UI.BorderStyle.Sunken;
            this.comboColumns.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboColumns.Name = "comboColumns";
            this.comboColumns.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.comboColumns.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboColumns.SelectedValueChanged += new System.EventHandler(this.comboColumns_SelectedValueChanged);
            // 
            // editFind
            // 
            resources.ApplyResources(this.editFind, "editFind");
            this.editFind.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editFind.Name = "editFind";
            this.editFind.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editFind.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editFind.TextChanged += new System.EventHandler(this.editFind_TextChanged);
            // 
            // checkSearchUp
            // 
            resources.ApplyResources(this.checkSearchUp, "checkSearchUp");
            this.checkSearchUp.Name = "checkSearchUp";
            this.checkSearchUp.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkSearchUp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkSearchUp.CheckedChanged += new System.EventHandler(this.checkSearchUp_CheckedChanged);
            // 
            // checkMatchWholeContent
            // 
            resources.ApplyResources(this.checkMatchWholeContent, "checkMatchWholeContent");
            this.checkMatchWholeContent.Name = "checkMatchWholeContent";
            this.checkMatchWholeContent.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkMatchWholeContent.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkMatchWholeContent.CheckedChanged += new System.EventHandler(this.checkMatchWholeContent_CheckedChanged);
            // 
            // checkMatchCase
            // 
            resources.ApplyResources(this.checkMatchCase, "checkMatchCase");
            this.checkMatchCase.Name = "checkMatchCase";
            this.checkMatchCase.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkMatchCase.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkMatchCase.CheckedChanged += new System.EventHandler(this.checkMatchCase_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editReplace
            // 
            resources.ApplyResources(this.editReplace, "editReplace");
            this.editReplace.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
            this.editReplace.Name = "editReplace";
            this.editReplace.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editReplace.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editReplace.TextChanged += new System.EventHandler(this.editReplace_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // buttonReplaceAll
            // 
            resources.ApplyResources(this.buttonReplaceAll, "buttonReplaceAll");
            this.buttonReplaceAll.Name = "buttonReplaceAll";
            this.buttonReplaceAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonReplaceAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
            // 
            // buttonFind
            // 
            resources.ApplyResources(this.buttonFind, "buttonFind");
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonFind.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // labelNotFound
            // 
            resources.ApplyResources(this.labelNotFound, "labelNotFound");
            this.labelNotFound.ForeColor = System.Drawing.Color.Red;
            this.labelNotFound.Name = "labelNotFound";
            // 
            // DlgCPGridEXReplace
            // 
            this.AcceptButton = this.buttonFind;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.labelNotFound);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonReplaceAll);
            this.Controls.Add(this.editReplace);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.comboColumns);
            this.Controls.Add(this.editFind);
            this.Controls.Add(this.checkSearchUp);
            this.Controls.Add(this.checkMatchWholeContent);
            this.Controls.Add(this.checkMatchCase);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCPGridEXReplace";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DlgCPGridEXReplace_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Janus.Windows.EditControls.UIButton buttonClose;
        private Janus.Windows.EditControls.UIButton buttonReplace;
        private Janus.Windows.EditControls.UIComboBox comboColumns;
        private Janus.Windows.GridEX.EditControls.EditBox editFind;
        private Janus.Windows.EditControls.UICheckBox checkSearchUp;
        private Janus.Windows.EditControls.UICheckBox checkMatchWholeContent;
        private Janus.Windows.EditControls.UICheckBox checkMatchCase;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.GridEX.EditControls.EditBox editReplace;
        private System.Windows.Forms.Label label3;
        private Janus.Windows.EditControls.UIButton buttonReplaceAll;
        private Janus.Windows.EditControls.UIButton buttonFind;
        private System.Windows.Forms.Label labelNotFound;
    }
}
