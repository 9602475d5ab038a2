namespace PrintOrganizer
    {
    partial class CreatePrintDefsDialog
        {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox m_listBoxFiles;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button m_btnRemove;
        private System.Windows.Forms.Button m_btnAdd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_btnOption;
        private System.Windows.Forms.Button m_btnBrowse;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.TextBox m_textBoxSetting;

        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose (disposing);
            }

        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreatePrintDefsDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.m_listBoxFiles = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_textBoxSetting = new System.Windows.Forms.TextBox();
            this.m_btnOption = new System.Windows.Forms.Button();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_btnRemove);
            this.groupBox1.Controls.Add(this.m_btnAdd);
            this.groupBox1.Controls.Add(this.m_listBoxFiles);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // m_btnRemove
            //
            resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            //
            // m_btnAdd
            //
            resources.ApplyResources(this.m_btnAdd, "m_btnAdd");
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            //
            // m_listBoxFiles
            //
            resources.ApplyResources(this.m_listBoxFiles, "m_listBoxFiles");
            this.m_listBoxFiles.FormattingEnabled = true;
            this.m_listBoxFiles.Name = "m_listBoxFiles";
            this.m_listBoxFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            //
            // groupBox2
            //
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.m_textBoxSetting);
            this.groupBox2.Controls.Add(this.m_btnOption);
            this.groupBox2.Controls.Add(this.m_btnBrowse);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // m_textBoxSetting
            //
            resources.ApplyResources(this.m_textBoxSetting, "m_textBoxSetting");
            this.m_textBoxSetting.Name = "m_textBoxSetting";
            this.m_textBoxSetting.Validated += new System.EventHandler(this.m_textBoxSetting_Validated);
            this.m_textBoxSetting.Validating += new System.ComponentModel.CancelEventHandler(this.m_textBoxSetting_Validating);
            //
            // m_btnOption
            //
            resources.ApplyResources(this.m_btnOption, "m_btnOption");
            this.m_btnOption.Name = "m_btnOption";
            this.m_btnOption.UseVisualStyleBackColor = true;
            this.m_btnOption.Click += new System.EventHandler(this.m_btnOption_Click);
            //
            // m_btnBrowse
            //
            resources.ApplyResources(this.m_btnBrowse, "m_btnBrowse");
            this.m_btnBrowse.FlatAppearance.BorderSize = 0;
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.UseVisualStyleBackColor = true;
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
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
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            //
            // CreatePrintDefsDialog
            //
            this.AcceptButton = this.m_btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreatePrintDefsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreatePrintDefsDialog_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            }
        }
    }
