using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace PrintOrganizer.CadProvider
    {
    //=======================================================================================
    //! @bsiclass
    //=======================================================================================
    partial class FindPlotCellDialog
        {
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose (disposing);
            }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPlotCellDialog));
            this.m_groupboxSearchFiles = new System.Windows.Forms.GroupBox();
            this.m_labelReferences = new System.Windows.Forms.Label();
            this.m_dataGridReferences = new System.Windows.Forms.DataGridView();
            this.m_checkboxReferences = new System.Windows.Forms.CheckBox();
            this.m_checkboxMasterFile = new System.Windows.Forms.CheckBox();
            this.m_groupboxConstraints = new System.Windows.Forms.GroupBox();
            this.m_dataGridCells = new System.Windows.Forms.DataGridView();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_radioButtonAllCells = new System.Windows.Forms.RadioButton();
            this.m_radioButtonFirstCell = new System.Windows.Forms.RadioButton();
            this.m_groupboxSearchFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridReferences)).BeginInit();
            this.m_groupboxConstraints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridCells)).BeginInit();
            this.SuspendLayout();
            // 
            // m_groupboxSearchFiles
            // 
            this.m_groupboxSearchFiles.Controls.Add(this.m_labelReferences);
            this.m_groupboxSearchFiles.Controls.Add(this.m_dataGridReferences);
            this.m_groupboxSearchFiles.Controls.Add(this.m_checkboxReferences);
            this.m_groupboxSearchFiles.Controls.Add(this.m_checkboxMasterFile);
            resources.ApplyResources(this.m_groupboxSearchFiles, "m_groupboxSearchFiles");
            this.m_groupboxSearchFiles.Name = "m_groupboxSearchFiles";
            this.m_groupboxSearchFiles.TabStop = false;
            // 
            // m_labelReferences
            // 
            resources.ApplyResources(this.m_labelReferences, "m_labelReferences");
            this.m_labelReferences.Name = "m_labelReferences";
            // 
            // m_dataGridReferences
            // 
            this.m_dataGridReferences.AllowUserToResizeRows = false;
            this.m_dataGridReferences.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            this.m_dataGridReferences.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridReferences.ColumnHeadersVisible = false;
            resources.ApplyResources(this.m_dataGridReferences, "m_dataGridReferences");
            this.m_dataGridReferences.Name = "m_dataGridReferences";
            this.m_dataGridReferences.RowHeadersVisible = false;
            this.m_dataGridReferences.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // m_checkboxReferences
            // 
            resources.ApplyResources(this.m_checkboxReferences, "m_checkboxReferences");
            this.m_checkboxReferences.Name = "m_checkboxReferences";
            this.m_checkboxReferences.UseVisualStyleBackColor = true;
            this.m_checkboxReferences.CheckedChanged += new System.EventHandler(this.m_checkboxReferences_CheckedChanged);
            // 
            // m_checkboxMasterFile
            // 
            resources.ApplyResources(this.m_checkboxMasterFile, "m_checkboxMasterFile");
            this.m_checkboxMasterFile.Name = "m_checkboxMasterFile";
            this.m_checkboxMasterFile.UseVisualStyleBackColor = true;
            // 
            // m_groupboxConstraints
            // 
            this.m_groupboxConstraints.Controls.Add(this.m_dataGridCells);
            this.m_groupboxConstraints.Controls.Add(this.m_labelName);
            resources.ApplyResources(this.m_groupboxConstraints, "m_groupboxConstraints");
            this.m_groupboxConstraints.Name = "m_groupboxConstraints";
            this.m_groupboxConstraints.TabStop = false;
            // 
            // m_dataGridCells
            // 
            this.m_dataGridCells.AllowUserToResizeRows = false;
            this.m_dataGridCells.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_dataGridCells.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridCells.ColumnHeadersVisible = false;
            resources.ApplyResources(this.m_dataGridCells, "m_dataGridCells");
            this.m_dataGridCells.Name = "m_dataGridCells";
            this.m_dataGridCells.RowHeadersVisible = false;
            this.m_dataGridCells.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridCells.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.m_dataGridCells_CellBeginEdit);
            this.m_dataGridCells.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.m_dataGridCells_RowsRemoved);
            // 
            // m_labelName
            // 
            resources.ApplyResources(this.m_labelName, "m_labelName");
            this.m_labelName.Name = "m_labelName";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_radioButtonAllCells
            // 
            resources.ApplyResources(this.m_radioButtonAllCells, "m_radioButtonAllCells");
            this.m_radioButtonAllCells.Name = "m_radioButtonAllCells";
            this.m_radioButtonAllCells.TabStop = true;
            this.m_radioButtonAllCells.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonFirstCell
            // 
            this.m_radioButtonFirstCell.Checked = true;
            resources.ApplyResources(this.m_radioButtonFirstCell, "m_radioButtonFirstCell");
            this.m_radioButtonFirstCell.Name = "m_radioButtonFirstCell";
            this.m_radioButtonFirstCell.TabStop = true;
            this.m_radioButtonFirstCell.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_radioButtonAllCells);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_radioButtonFirstCell);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_groupboxConstraints);
            this.Controls.Add(this.m_groupboxSearchFiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindPlotCellDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FindPlotCellDialog_Load);
            this.m_groupboxSearchFiles.ResumeLayout(false);
            this.m_groupboxSearchFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridReferences)).EndInit();
            this.m_groupboxConstraints.ResumeLayout(false);
            this.m_groupboxConstraints.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridCells)).EndInit();
            this.ResumeLayout(false);

            }

        private GroupBox m_groupboxSearchFiles;
        private CheckBox m_checkboxReferences;
        private CheckBox m_checkboxMasterFile;
        private GroupBox m_groupboxConstraints;
        private Label m_labelName;
        private Button m_btnCancel;
        private Button m_btnOk;
        private ToolTip m_toolTip;
        private RadioButton m_radioButtonAllCells;
        private RadioButton m_radioButtonFirstCell;
        private DataGridView m_dataGridReferences;
        private Label m_labelReferences;
        private DataGridView m_dataGridCells;
        }
    }
