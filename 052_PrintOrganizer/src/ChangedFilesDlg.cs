/*
 * Shows a modal, read-only dialog that lists file specs side by side, each original name next to
 * its replacement, under an explanatory message. The constructor builds the controls through
 * InitializeComponent first and then fills the message label and the grid. The grid pairs the two
 * lists by position. Captions, sizes and placement come from the form's resource file through
 * ComponentResourceManager rather than from code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;

namespace PrintOrganizer {

    public class ChangedFilesDlg : Form {
        private IContainer components;
        private Label m_labelFilesChanged;
        private DataGridView ChangedFileNamesGrid;
        private Button m_buttonOK;
        private DataGridViewTextBoxColumn PrintSetFilenameCol;
        private DataGridViewTextBoxColumn ProjectWiseFilenameCol;
        private Label m_ChangedFilesInfo;

        public ChangedFilesDlg (List<string> origFileSpecs,
                List<string> newFileSpecs) {
            InitializeComponent();
            // The localized message holds literal backslash-n pairs, and Replace turns each one
            // into a real line break so the label shows separate lines.
            m_ChangedFilesInfo.Text =
                PrintOrganizer.LocalizableStrings.MESSAGE_PWChangedFilesInfo.Replace(@"\n", "\n");
            // Rows are added only when both lists have the same length, so mismatched input leaves
            // the grid empty rather than showing partial pairs. Row i holds origFileSpecs[i] in
            // the first column and newFileSpecs[i] in the second.
            if (origFileSpecs.Count == newFileSpecs.Count) {
                for (int count = 0; count < origFileSpecs.Count; count++) {
                    ChangedFileNamesGrid.Rows.Add(origFileSpecs[count], 
                        newFileSpecs[count] );
                }
            }
        }

        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent () {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangedFilesDlg));
            m_labelFilesChanged = new Label();
            ChangedFileNamesGrid = new DataGridView();
            PrintSetFilenameCol = new DataGridViewTextBoxColumn();
            ProjectWiseFilenameCol = new DataGridViewTextBoxColumn();
            m_buttonOK = new Button();
            m_ChangedFilesInfo = new Label();
            ((ISupportInitialize)(ChangedFileNamesGrid)).BeginInit();
            // Layout stays suspended while every control is configured and is resumed once at the
            // end of this method.
            SuspendLayout();
            // 
            // m_labelFilesChanged
            // 
            resources.ApplyResources(m_labelFilesChanged, "m_labelFilesChanged");
            m_labelFilesChanged.Name = "m_labelFilesChanged";
            // 
            // ChangedFileNamesGrid
            // 
            ChangedFileNamesGrid.AllowUserToAddRows = false;
            // With adding, deleting and editing all turned off, the grid only displays the rows
            // the constructor adds.
            ChangedFileNamesGrid.AllowUserToDeleteRows = false;
            resources.ApplyResources(ChangedFileNamesGrid, "ChangedFileNamesGrid");
            // Fill mode shares the grid's full width among the two columns.
            ChangedFileNamesGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            ChangedFileNamesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // The column order here fixes which value of each Rows.Add call lands where: the
            // original spec goes first and the new spec second.
            ChangedFileNamesGrid.Columns.AddRange(new DataGridViewColumn[] {
                PrintSetFilenameCol,
                ProjectWiseFilenameCol});
            ChangedFileNamesGrid.Name = "ChangedFileNamesGrid";
            ChangedFileNamesGrid.ReadOnly = true;
            ChangedFileNamesGrid.RowHeadersVisible = false;
            // 
            // PrintSetFilenameCol
            // 
            resources.ApplyResources(PrintSetFilenameCol, "PrintSetFilenameCol");
            PrintSetFilenameCol.Name = "PrintSetFilenameCol";
            PrintSetFilenameCol.ReadOnly = true;
            // 
            // ProjectWiseFilenameCol
            // 
            resources.ApplyResources(ProjectWiseFilenameCol, "ProjectWiseFilenameCol");
            ProjectWiseFilenameCol.Name = "ProjectWiseFilenameCol";
            ProjectWiseFilenameCol.ReadOnly = true;
            // 
            // m_buttonOK
            // 
            resources.ApplyResources(m_buttonOK, "m_buttonOK");
            // Clicking this button closes the dialog and makes ShowDialog return DialogResult.OK.
            m_buttonOK.DialogResult = DialogResult.OK;
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_ChangedFilesInfo
            // 
            resources.ApplyResources(m_ChangedFilesInfo, "m_ChangedFilesInfo");
            m_ChangedFilesInfo.Name = "m_ChangedFilesInfo";
            // 
            // ChangedFilesDlg
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_ChangedFilesInfo);
            Controls.Add(m_buttonOK);
            Controls.Add(ChangedFileNamesGrid);
            Controls.Add(m_labelFilesChanged);
            Name = "ChangedFilesDlg";
            ShowIcon = false;
            ((ISupportInitialize)(ChangedFileNamesGrid)).EndInit();
            // ResumeLayout(false) skips an immediate layout pass, and the PerformLayout call that
            // follows then applies all pending layout in a single pass.
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
