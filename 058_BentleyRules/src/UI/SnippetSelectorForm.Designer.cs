namespace Bentley.Rules.UI
{
    partial class SnippetSelectorForm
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
            this.m_snippetStatementListView = new System.Windows.Forms.ListView();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_snippetNameHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // m_snippetStatementListView
            // 
            this.m_snippetStatementListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_snippetStatementListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_snippetNameHeader});
            this.m_snippetStatementListView.LabelWrap = false;
            this.m_snippetStatementListView.Location = new System.Drawing.Point(0, 0);
            this.m_snippetStatementListView.Name = "m_snippetStatementListView";
            this.m_snippetStatementListView.ShowItemToolTips = true;
            this.m_snippetStatementListView.Size = new System.Drawing.Size(457, 379);
            this.m_snippetStatementListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_snippetStatementListView.TabIndex = 0;
            this.m_snippetStatementListView.UseCompatibleStateImageBehavior = false;
            this.m_snippetStatementListView.View = System.Windows.Forms.View.Details;
            this.m_snippetStatementListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_snippetStatementListView_MouseDoubleClick);
            this.m_snippetStatementListView.SelectedIndexChanged += new System.EventHandler(this.m_snippetStatementListView_SelectedIndexChanged);
            // 
            // m_closeButton
            // 
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_closeButton.Location = new System.Drawing.Point(370, 391);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(75, 23);
            this.m_closeButton.TabIndex = 1;
            this.m_closeButton.Text = "Close";
            this.m_closeButton.UseVisualStyleBackColor = true;
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // m_addButton
            // 
            this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addButton.Enabled = false;
            this.m_addButton.Location = new System.Drawing.Point(289, 391);
            this.m_addButton.Name = "m_addButton";
            this.m_addButton.Size = new System.Drawing.Size(75, 23);
            this.m_addButton.TabIndex = 2;
            this.m_addButton.Text = "Add";
            this.m_addButton.UseVisualStyleBackColor = true;
            this.m_addButton.Click += new System.EventHandler(this.m_addButton_Click);
            // 
            // m_snippetNameHeader
            // 
            this.m_snippetNameHeader.Text = "Name";
            this.m_snippetNameHeader.Width = 0;
            // 
            // SnippetSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 426);
            this.Controls.Add(this.m_addButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_snippetStatementListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "SnippetSelectorForm";
            this.Text = "SnippetSelectorForm";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView m_snippetStatementListView;
        private System.Windows.Forms.Button m_closeButton;
        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.ColumnHeader m_snippetNameHeader;
    }
}
