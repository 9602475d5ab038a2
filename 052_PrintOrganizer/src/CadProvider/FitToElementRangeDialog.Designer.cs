namespace PrintOrganizer.CadProvider
{
    partial class FitToElementRangeDialog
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FitToElementRangeDialog));
            this.m_groupboxConstraints = new System.Windows.Forms.GroupBox();
            this.m_dataGridCells = new System.Windows.Forms.DataGridView();
            this.m_dataGridLevels = new System.Windows.Forms.DataGridView();
            this.m_stylesTextBox = new System.Windows.Forms.TextBox();
            this.m_weightsTextBox = new System.Windows.Forms.TextBox();
            this.m_colorsTextBox = new System.Windows.Forms.TextBox();
            this.m_colorsLabel = new System.Windows.Forms.Label();
            this.m_labelWeights = new System.Windows.Forms.Label();
            this.m_elementTypesListView = new System.Windows.Forms.ListView();
            this.ElementTypes = new System.Windows.Forms.ColumnHeader();
            this.m_labelStyles = new System.Windows.Forms.Label();
            this.m_elementTypeLabel = new System.Windows.Forms.Label();
            this.m_labelCells = new System.Windows.Forms.Label();
            this.m_labelLevels = new System.Windows.Forms.Label();
            this.m_groupboxSearchFiles = new System.Windows.Forms.GroupBox();
            this.m_dataGridReferences = new System.Windows.Forms.DataGridView();
            this.m_labelReferences = new System.Windows.Forms.Label();
            this.m_checkboxReferences = new System.Windows.Forms.CheckBox();
            this.m_checkboxMasterFile = new System.Windows.Forms.CheckBox();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_groupboxConstraints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridCells)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridLevels)).BeginInit();
            this.m_groupboxSearchFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridReferences)).BeginInit();
            this.SuspendLayout();
            // 
            // m_groupboxConstraints
            // 
            this.m_groupboxConstraints.Controls.Add(this.m_dataGridCells);
            this.m_groupboxConstraints.Controls.Add(this.m_dataGridLevels);
            this.m_groupboxConstraints.Controls.Add(this.m_stylesTextBox);
            this.m_groupboxConstraints.Controls.Add(this.m_weightsTextBox);
            this.m_groupboxConstraints.Controls.Add(this.m_colorsTextBox);
            this.m_groupboxConstraints.Controls.Add(this.m_colorsLabel);
            this.m_groupboxConstraints.Controls.Add(this.m_labelWeights);
            this.m_groupboxConstraints.Controls.Add(this.m_elementTypesListView);
            this.m_groupboxConstraints.Controls.Add(this.m_labelStyles);
            this.m_groupboxConstraints.Controls.Add(this.m_elementTypeLabel);
            this.m_groupboxConstraints.Controls.Add(this.m_labelCells);
            this.m_groupboxConstraints.Controls.Add(this.m_labelLevels);
            resources.ApplyResources(this.m_groupboxConstraints, "m_groupboxConstraints");
            this.m_groupboxConstraints.Name = "m_groupboxConstraints";
            this.m_groupboxConstraints.TabStop = false;
            // 
            // m_dataGridCells
            // 
            this.m_dataGridCells.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.m_dataGridCells, "m_dataGridCells");
            this.m_dataGridCells.Name = "m_dataGridCells";
            // 
            // m_dataGridLevels
            // 
            this.m_dataGridLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.m_dataGridLevels, "m_dataGridLevels");
            this.m_dataGridLevels.Name = "m_dataGridLevels";
            // 
            // m_stylesTextBox
            // 
            resources.ApplyResources(this.m_stylesTextBox, "m_stylesTextBox");
            this.m_stylesTextBox.Name = "m_stylesTextBox";
            this.m_stylesTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_stylesTextBox_Validating);
            // 
            // m_weightsTextBox
            // 
            resources.ApplyResources(this.m_weightsTextBox, "m_weightsTextBox");
            this.m_weightsTextBox.Name = "m_weightsTextBox";
            this.m_weightsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_weightsTextBox_Validating);
            // 
            // m_colorsTextBox
            // 
            resources.ApplyResources(this.m_colorsTextBox, "m_colorsTextBox");
            this.m_colorsTextBox.Name = "m_colorsTextBox";
            this.m_colorsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_colorsTextBox_Validating);
            // 
            // m_colorsLabel
            // 
            resources.ApplyResources(this.m_colorsLabel, "m_colorsLabel");
            this.m_colorsLabel.Name = "m_colorsLabel";
            // 
            // m_labelWeights
            // 
            resources.ApplyResources(this.m_labelWeights, "m_labelWeights");
            this.m_labelWeights.Name = "m_labelWeights";
            // 
            // m_elementTypesListView
            // 
            this.m_elementTypesListView.CheckBoxes = true;
            this.m_elementTypesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ElementTypes});
            this.m_elementTypesListView.FullRowSelect = true;
            this.m_elementTypesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.m_elementTypesListView, "m_elementTypesListView");
            this.m_elementTypesListView.Name = "m_elementTypesListView";
            this.m_elementTypesListView.UseCompatibleStateImageBehavior = false;
            this.m_elementTypesListView.View = System.Windows.Forms.View.Details;
            // 
            // ElementTypes
            // 
            resources.ApplyResources(this.ElementTypes, "ElementTypes");
            // 
            // m_labelStyles
            // 
            resources.ApplyResources(this.m_labelStyles, "m_labelStyles");
            this.m_labelStyles.Name = "m_labelStyles";
            // 
            // m_elementTypeLabel
            // 
            resources.ApplyResources(this.m_elementTypeLabel, "m_elementTypeLabel");
            this.m_elementTypeLabel.Name = "m_elementTypeLabel";
            // 
            // m_labelCells
            // 
            resources.ApplyResources(this.m_labelCells, "m_labelCells");
            this.m_labelCells.Name = "m_labelCells";
            // 
            // m_labelLevels
            // 
            resources.ApplyResources(this.m_labelLevels, "m_labelLevels");
            this.m_labelLevels.Name = "m_labelLevels";
            // 
            // m_groupboxSearchFiles
            // 
            this.m_groupboxSearchFiles.Controls.Add(this.m_dataGridReferences);
            this.m_groupboxSearchFiles.Controls.Add(this.m_labelReferences);
            this.m_groupboxSearchFiles.Controls.Add(this.m_checkboxReferences);
            this.m_groupboxSearchFiles.Controls.Add(this.m_checkboxMasterFile);
            resources.ApplyResources(this.m_groupboxSearchFiles, "m_groupboxSearchFiles");
            this.m_groupboxSearchFiles.Name = "m_groupboxSearchFiles";
            this.m_groupboxSearchFiles.TabStop = false;
            // 
            // m_dataGridReferences
            // 
            this.m_dataGridReferences.AllowUserToResizeRows = false;
            this.m_dataGridReferences.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_dataGridReferences.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridReferences.ColumnHeadersVisible = false;
            resources.ApplyResources(this.m_dataGridReferences, "m_dataGridReferences");
            this.m_dataGridReferences.Name = "m_dataGridReferences";
            this.m_dataGridReferences.RowHeadersVisible = false;
            this.m_dataGridReferences.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // m_labelReferences
            // 
            resources.ApplyResources(this.m_labelReferences, "m_labelReferences");
            this.m_labelReferences.Name = "m_labelReferences";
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
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FitToElementRangeDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_groupboxConstraints);
            this.Controls.Add(this.m_groupboxSearchFiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FitToElementRangeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FitToElementRangeDialog_Load);
            this.m_groupboxConstraints.ResumeLayout(false);
            this.m_groupboxConstraints.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridCells)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridLevels)).EndInit();
            this.m_groupboxSearchFiles.ResumeLayout(false);
            this.m_groupboxSearchFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridReferences)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox m_groupboxConstraints;
        private System.Windows.Forms.Label m_labelLevels;
        private System.Windows.Forms.GroupBox m_groupboxSearchFiles;
        private System.Windows.Forms.CheckBox m_checkboxReferences;
        private System.Windows.Forms.CheckBox m_checkboxMasterFile;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Label m_labelCells;
        private System.Windows.Forms.Label m_elementTypeLabel;
        private System.Windows.Forms.ListView m_elementTypesListView;
        private System.Windows.Forms.ColumnHeader ElementTypes;
        private System.Windows.Forms.TextBox m_stylesTextBox;
        private System.Windows.Forms.TextBox m_weightsTextBox;
        private System.Windows.Forms.TextBox m_colorsTextBox;
        private System.Windows.Forms.Label m_colorsLabel;
        private System.Windows.Forms.Label m_labelWeights;
        private System.Windows.Forms.Label m_labelStyles;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.Label m_labelReferences;
        private System.Windows.Forms.DataGridView m_dataGridReferences;
        private System.Windows.Forms.DataGridView m_dataGridLevels;
        private System.Windows.Forms.DataGridView m_dataGridCells;
    }
}
