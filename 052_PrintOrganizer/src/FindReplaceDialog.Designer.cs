namespace PrintOrganizer
{
   partial class FindReplaceDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindReplaceDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_textBoxFind = new System.Windows.Forms.TextBox();
            this.m_textBoxReplace = new System.Windows.Forms.TextBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_radioBtnApplySelected = new System.Windows.Forms.RadioButton();
            this.m_radioBtnApplyAll = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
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
            // m_textBoxFind
            // 
            resources.ApplyResources(this.m_textBoxFind, "m_textBoxFind");
            this.m_textBoxFind.Name = "m_textBoxFind";
            // 
            // m_textBoxReplace
            // 
            resources.ApplyResources(this.m_textBoxReplace, "m_textBoxReplace");
            this.m_textBoxReplace.Name = "m_textBoxReplace";
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_radioBtnApplySelected);
            this.groupBox1.Controls.Add(this.m_radioBtnApplyAll);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_radioBtnApplySelected
            // 
            resources.ApplyResources(this.m_radioBtnApplySelected, "m_radioBtnApplySelected");
            this.m_radioBtnApplySelected.Name = "m_radioBtnApplySelected";
            this.m_radioBtnApplySelected.TabStop = true;
            this.m_radioBtnApplySelected.UseVisualStyleBackColor = true;
            // 
            // m_radioBtnApplyAll
            // 
            resources.ApplyResources(this.m_radioBtnApplyAll, "m_radioBtnApplyAll");
            this.m_radioBtnApplyAll.Checked = true;
            this.m_radioBtnApplyAll.Name = "m_radioBtnApplyAll";
            this.m_radioBtnApplyAll.TabStop = true;
            this.m_radioBtnApplyAll.UseVisualStyleBackColor = true;
            // 
            // FindReplaceDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_textBoxReplace);
            this.Controls.Add(this.m_textBoxFind);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindReplaceDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_textBoxFind;
        private System.Windows.Forms.TextBox m_textBoxReplace;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton m_radioBtnApplyAll;
        private System.Windows.Forms.RadioButton m_radioBtnApplySelected;
    }

}
