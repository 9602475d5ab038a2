using Janus.Windows.GridEX.EditControls;
namespace CPControls
{
    partial class DlgCPGridEXFind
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCPGridEXFind));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkMatchCase = new Janus.Windows.EditControls.UICheckBox();
            this.checkMatchWholeContent = new Janus.Windows.EditControls.UICheckBox();
            this.checkSearchUp = new Janus.Windows.EditControls.UICheckBox();
            this.editFind = new Janus.Windows.GridEX.EditControls.EditBox();
            this.comboColumns = new Janus.Windows.EditControls.UIComboBox();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.buttonFind = new Janus.Windows.EditControls.UIButton();
            this.labelNotFound = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkMatchCase
            // 
            resources.ApplyResources(this.checkMatchCase, "checkMatchCase");
            this.checkMatchCase.Name = "checkMatchCase";
            this.checkMatchCase.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkMatchCase.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkMatchCase.CheckedChanged += new System.EventHandler(this.checkMatchCase_CheckedChanged);
            // 
            // checkMatchWholeContent
            // 
            resources.ApplyResources(this.checkMatchWholeContent, "checkMatchWholeContent");
            this.checkMatchWholeContent.Name = "checkMatchWholeContent";
            this.checkMatchWholeContent.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkMatchWholeContent.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkMatchWholeContent.CheckedChanged += new System.EventHandler(this.checkMatchWholeContent_CheckedChanged);
            // 
            // checkSearchUp
            // 
            resources.ApplyResources(this.checkSearchUp, "checkSearchUp");
            this.checkSearchUp.Name = "checkSearchUp";
            this.checkSearchUp.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkSearchUp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.checkSearchUp.CheckedChanged += new System.EventHandler(this.checkSearchUp_CheckedChanged);
            // 
            // editFind
            // 
            resources.ApplyResources(this.editFind, "editFind");
            this.editFind.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFind.Name = "editFind";
            this.editFind.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editFind.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.editFind.TextChanged += new System.EventHandler(this.editFind_TextChanged);
            // 
            // comboColumns
            // 
            resources.ApplyResources(this.comboColumns, "comboColumns");
            this.comboColumns.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboColumns.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboColumns.Name = "comboColumns";
            this.comboColumns.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.comboColumns.Sorted = true;
            this.comboColumns.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.comboColumns.SelectedValueChanged += new System.EventHandler(this.comboColumns_SelectedValueChanged);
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
            // DlgCPGridEXFind
            // 
            this.AcceptButton = this.buttonFind;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.labelNotFound);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonFind);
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
            this.Name = "DlgCPGridEXFind";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCPGridEXFind_FormClosing);
            this.Load += new System.EventHandler(this.DlgCPGridEXFind_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Janus.Windows.EditControls.UICheckBox checkMatchCase;
        private Janus.Windows.EditControls.UICheckBox checkMatchWholeContent;
        private Janus.Windows.EditControls.UICheckBox checkSearchUp;
        private EditBox editFind;
        private Janus.Windows.EditControls.UIComboBox comboColumns;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private Janus.Windows.EditControls.UIButton buttonFind;
        private System.Windows.Forms.Label labelNotFound;
    }
}
