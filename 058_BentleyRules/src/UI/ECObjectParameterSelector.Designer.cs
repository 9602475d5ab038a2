namespace Bentley.Rules.UI
    {
    partial class ECObjectParameterSelector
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
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_valueLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_dataTypeLabel = new System.Windows.Forms.Label();
            this.m_dataType = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_splitContainer1.Panel1.SuspendLayout();
            this.m_splitContainer1.Panel2.SuspendLayout();
            this.m_splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cancel
            // 
            this.m_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancel.Location = new System.Drawing.Point(90, 9);
            this.m_cancel.Name = "m_cancel";
            this.m_cancel.Size = new System.Drawing.Size(75, 23);
            this.m_cancel.TabIndex = 1;
            this.m_cancel.Text = "Cancel";
            this.m_cancel.UseVisualStyleBackColor = true;
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
            // 
            // m_ok
            // 
            this.m_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_ok.Location = new System.Drawing.Point(9, 10);
            this.m_ok.Name = "m_ok";
            this.m_ok.Size = new System.Drawing.Size(75, 23);
            this.m_ok.TabIndex = 2;
            this.m_ok.Text = "OK";
            this.m_ok.UseVisualStyleBackColor = true;
            this.m_ok.Click += new System.EventHandler(this.m_ok_Click);
            // 
            // m_valueLabel
            // 
            this.m_valueLabel.AutoSize = true;
            this.m_valueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_valueLabel.Location = new System.Drawing.Point(0, 0);
            this.m_valueLabel.Name = "m_valueLabel";
            this.m_valueLabel.Size = new System.Drawing.Size(37, 13);
            this.m_valueLabel.TabIndex = 3;
            this.m_valueLabel.Text = "Value:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 302F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_splitContainer, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_splitContainer1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(325, 102);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.m_cancel);
            this.panel1.Controls.Add(this.m_ok);
            this.panel1.Location = new System.Drawing.Point(151, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(171, 39);
            this.panel1.TabIndex = 5;
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(3, 3);
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_valueLabel);
            this.m_splitContainer.Size = new System.Drawing.Size(319, 19);
            this.m_splitContainer.SplitterDistance = 77;
            this.m_splitContainer.TabIndex = 7;
            // 
            // m_splitContainer1
            // 
            this.m_splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer1.Location = new System.Drawing.Point(3, 28);
            this.m_splitContainer1.Name = "m_splitContainer1";
            // 
            // m_splitContainer1.Panel1
            // 
            this.m_splitContainer1.Panel1.Controls.Add(this.m_dataTypeLabel);
            // 
            // m_splitContainer1.Panel2
            // 
            this.m_splitContainer1.Panel2.Controls.Add(this.m_dataType);
            this.m_splitContainer1.Size = new System.Drawing.Size(319, 19);
            this.m_splitContainer1.SplitterDistance = 78;
            this.m_splitContainer1.TabIndex = 8;
            // 
            // m_dataTypeLabel
            // 
            this.m_dataTypeLabel.AutoSize = true;
            this.m_dataTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataTypeLabel.Location = new System.Drawing.Point(0, 0);
            this.m_dataTypeLabel.Name = "m_dataTypeLabel";
            this.m_dataTypeLabel.Size = new System.Drawing.Size(60, 13);
            this.m_dataTypeLabel.TabIndex = 0;
            this.m_dataTypeLabel.Text = "Data Type:";
            // 
            // m_dataType
            // 
            this.m_dataType.AutoSize = true;
            this.m_dataType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataType.Location = new System.Drawing.Point(0, 0);
            this.m_dataType.Name = "m_dataType";
            this.m_dataType.Size = new System.Drawing.Size(45, 13);
            this.m_dataType.TabIndex = 0;
            this.m_dataType.Text = "<value>";
            // 
            // ECObjectParameterSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 102);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ECObjectParameterSelector";
            this.Text = "Property Value";
            this.Load += new System.EventHandler(this.ECObjectParameterSelector_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.m_splitContainer1.Panel1.ResumeLayout(false);
            this.m_splitContainer1.Panel1.PerformLayout();
            this.m_splitContainer1.Panel2.ResumeLayout(false);
            this.m_splitContainer1.Panel2.PerformLayout();
            this.m_splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

            }

        #endregion

        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Label m_valueLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.SplitContainer m_splitContainer1;
        private System.Windows.Forms.Label m_dataTypeLabel;
        private System.Windows.Forms.Label m_dataType;
        }
    }
