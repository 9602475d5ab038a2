namespace PrintOrganizer.CadProvider
{
    internal partial class FindPlotShapeDialog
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindPlotShapeDialog));
            this.m_groupboxSearchFiles = new System.Windows.Forms.GroupBox();
            this.m_labelReferences = new System.Windows.Forms.Label();
            this.m_dataGridReferences = new System.Windows.Forms.DataGridView();
            this.m_checkboxReferences = new System.Windows.Forms.CheckBox();
            this.m_checkboxMasterFile = new System.Windows.Forms.CheckBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_groupboxConstraints = new System.Windows.Forms.GroupBox();
            this.m_dataGridLevels = new System.Windows.Forms.DataGridView();
            this.m_stylesTextBox = new System.Windows.Forms.TextBox();
            this.m_weightsTextBox = new System.Windows.Forms.TextBox();
            this.m_colorsTextBox = new System.Windows.Forms.TextBox();
            this.m_colorsLabel = new System.Windows.Forms.Label();
            this.m_labelWeights = new System.Windows.Forms.Label();
            this.m_labelStyles = new System.Windows.Forms.Label();
            this.m_labelLevels = new System.Windows.Forms.Label();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_radioButtonFirstShape = new System.Windows.Forms.RadioButton();
            this.m_radioButtonAllShapes = new System.Windows.Forms.RadioButton();
            this.m_groupboxSearchFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridReferences)).BeginInit();
            this.m_groupboxConstraints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridLevels)).BeginInit();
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
            this.m_dataGridReferences.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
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
            // m_groupboxConstraints
            //
            this.m_groupboxConstraints.Controls.Add(this.m_dataGridLevels);
            this.m_groupboxConstraints.Controls.Add(this.m_stylesTextBox);
            this.m_groupboxConstraints.Controls.Add(this.m_weightsTextBox);
            this.m_groupboxConstraints.Controls.Add(this.m_colorsTextBox);
            this.m_groupboxConstraints.Controls.Add(this.m_colorsLabel);
            this.m_groupboxConstraints.Controls.Add(this.m_labelWeights);
            this.m_groupboxConstraints.Controls.Add(this.m_labelStyles);
            this.m_groupboxConstraints.Controls.Add(this.m_labelLevels);
            resources.ApplyResources(this.m_groupboxConstraints, "m_groupboxConstraints");
            this.m_groupboxConstraints.Name = "m_groupboxConstraints";
            this.m_groupboxConstraints.TabStop = false;
            //
            // m_dataGridLevels
            //
            this.m_dataGridLevels.AllowUserToResizeRows = false;
            this.m_dataGridLevels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_dataGridLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridLevels.ColumnHeadersVisible = false;
            resources.ApplyResources(this.m_dataGridLevels, "m_dataGridLevels");
            this.m_dataGridLevels.Name = "m_dataGridLevels";
            this.m_dataGridLevels.RowHeadersVisible = false;
            this.m_dataGridLevels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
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
            // m_labelStyles
            //
            resources.ApplyResources(this.m_labelStyles, "m_labelStyles");
            this.m_labelStyles.Name = "m_labelStyles";
            //
            // m_labelLevels
            //
            resources.ApplyResources(this.m_labelLevels, "m_labelLevels");
            this.m_labelLevels.Name = "m_labelLevels";
            //
            // m_radioButtonFirstShape
            //
            this.m_radioButtonFirstShape.Checked = true;
            resources.ApplyResources(this.m_radioButtonFirstShape, "m_radioButtonFirstShape");
            this.m_radioButtonFirstShape.Name = "m_radioButtonFirstShape";
            this.m_radioButtonFirstShape.TabStop = true;
            this.m_radioButtonFirstShape.UseVisualStyleBackColor = true;
            //
            // m_radioButtonAllShapes
            //
            resources.ApplyResources(this.m_radioButtonAllShapes, "m_radioButtonAllShapes");
            this.m_radioButtonAllShapes.Name = "m_radioButtonAllShapes";
            this.m_radioButtonAllShapes.TabStop = true;
            this.m_radioButtonAllShapes.UseVisualStyleBackColor = true;
            //
            // FindPlotShapeDialog
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_radioButtonAllShapes);
            this.Controls.Add(this.m_radioButtonFirstShape);
            this.Controls.Add(this.m_groupboxConstraints);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_groupboxSearchFiles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindPlotShapeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FindPlotShapeDialog_Load);
            this.m_groupboxSearchFiles.ResumeLayout(false);
            this.m_groupboxSearchFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridReferences)).EndInit();
            this.m_groupboxConstraints.ResumeLayout(false);
            this.m_groupboxConstraints.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridLevels)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox m_groupboxSearchFiles;
        private System.Windows.Forms.CheckBox m_checkboxMasterFile;
        private System.Windows.Forms.CheckBox m_checkboxReferences;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.GroupBox m_groupboxConstraints;
        private System.Windows.Forms.Label m_labelWeights;
        private System.Windows.Forms.Label m_labelStyles;
        private System.Windows.Forms.Label m_labelLevels;
        private System.Windows.Forms.TextBox m_colorsTextBox;
        private System.Windows.Forms.Label m_colorsLabel;
        private System.Windows.Forms.TextBox m_stylesTextBox;
        private System.Windows.Forms.TextBox m_weightsTextBox;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.RadioButton m_radioButtonFirstShape;
        private System.Windows.Forms.RadioButton m_radioButtonAllShapes;
        private System.Windows.Forms.DataGridView m_dataGridLevels;
        private System.Windows.Forms.DataGridView m_dataGridReferences;
        private System.Windows.Forms.Label m_labelReferences;
    }
}
