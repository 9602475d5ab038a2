namespace Bentley.Rules.UI
{
    partial class RuleParameterEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleParameterEditor));
            this.m_parameterPickerComboBox = new System.Windows.Forms.ComboBox();
            this.m_parameterOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_parameterSelectorContextTextBox = new System.Windows.Forms.TextBox();
            this.m_parameterSelectorContextLabel = new System.Windows.Forms.Label();
            this.m_selectorTypeDropDownLabel = new System.Windows.Forms.Label();
            this.m_parameterSelectorComboBox = new System.Windows.Forms.ComboBox();
            this.m_relatedParametersTextBox = new System.Windows.Forms.TextBox();
            this.m_relatedParamtersLabel = new System.Windows.Forms.Label();
            this.m_parameterNameTextBox = new System.Windows.Forms.TextBox();
            this.m_parameterNameLabel = new System.Windows.Forms.Label();
            this.m_parameterTypeLabel = new System.Windows.Forms.Label();
            this.m_parameterId = new System.Windows.Forms.Label();
            this.m_paramterSelectorComboBoxToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_parameterOptionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_parameterPickerComboBox
            // 
            resources.ApplyResources(this.m_parameterPickerComboBox, "m_parameterPickerComboBox");
            this.m_parameterPickerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_parameterPickerComboBox.FormattingEnabled = true;
            this.m_parameterPickerComboBox.Name = "m_parameterPickerComboBox";
            this.m_parameterPickerComboBox.SelectedIndexChanged += new System.EventHandler(this.m_parameterPickerComboBox_SelectionChangeCommitted);
            // 
            // m_parameterOptionsGroupBox
            // 
            resources.ApplyResources(this.m_parameterOptionsGroupBox, "m_parameterOptionsGroupBox");
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterSelectorContextTextBox);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterSelectorContextLabel);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_selectorTypeDropDownLabel);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterSelectorComboBox);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_relatedParametersTextBox);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_relatedParamtersLabel);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterNameTextBox);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterNameLabel);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterTypeLabel);
            this.m_parameterOptionsGroupBox.Controls.Add(this.m_parameterId);
            this.m_parameterOptionsGroupBox.Name = "m_parameterOptionsGroupBox";
            this.m_parameterOptionsGroupBox.TabStop = false;
            // 
            // m_parameterSelectorContextTextBox
            // 
            resources.ApplyResources(this.m_parameterSelectorContextTextBox, "m_parameterSelectorContextTextBox");
            this.m_parameterSelectorContextTextBox.Name = "m_parameterSelectorContextTextBox";
            this.m_parameterSelectorContextTextBox.TextChanged += new System.EventHandler(this.m_parameterSelectorContextTextBox_TextChanged);
            // 
            // m_parameterSelectorContextLabel
            // 
            resources.ApplyResources(this.m_parameterSelectorContextLabel, "m_parameterSelectorContextLabel");
            this.m_parameterSelectorContextLabel.Name = "m_parameterSelectorContextLabel";
            // 
            // m_selectorTypeDropDownLabel
            // 
            resources.ApplyResources(this.m_selectorTypeDropDownLabel, "m_selectorTypeDropDownLabel");
            this.m_selectorTypeDropDownLabel.Name = "m_selectorTypeDropDownLabel";
            // 
            // m_parameterSelectorComboBox
            // 
            resources.ApplyResources(this.m_parameterSelectorComboBox, "m_parameterSelectorComboBox");
            this.m_parameterSelectorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_parameterSelectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_parameterSelectorComboBox.FormattingEnabled = true;
            this.m_parameterSelectorComboBox.Name = "m_parameterSelectorComboBox";
            this.m_parameterSelectorComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_parameterSelectorComboBox_DrawItem);
            this.m_parameterSelectorComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_parameterSelectorComboBox_SelectionChangeCommitted);
            this.m_parameterSelectorComboBox.DropDownClosed += new System.EventHandler(this.m_parameterSelectorComboBox_DropDownClosed);
            this.m_parameterSelectorComboBox.DropDown += new System.EventHandler(this.m_parameterSelectorComboBox_DropDown);
            // 
            // m_relatedParametersTextBox
            // 
            resources.ApplyResources(this.m_relatedParametersTextBox, "m_relatedParametersTextBox");
            this.m_relatedParametersTextBox.Name = "m_relatedParametersTextBox";
            this.m_relatedParametersTextBox.TextChanged += new System.EventHandler(this.m_relatedParametersTextBox_TextChanged);
            this.m_relatedParametersTextBox.Leave += new System.EventHandler(this.m_relatedParametersTextBox_Leave);
            // 
            // m_relatedParamtersLabel
            // 
            resources.ApplyResources(this.m_relatedParamtersLabel, "m_relatedParamtersLabel");
            this.m_relatedParamtersLabel.Name = "m_relatedParamtersLabel";
            // 
            // m_parameterNameTextBox
            // 
            resources.ApplyResources(this.m_parameterNameTextBox, "m_parameterNameTextBox");
            this.m_parameterNameTextBox.Name = "m_parameterNameTextBox";
            this.m_parameterNameTextBox.TextChanged += new System.EventHandler(this.m_parameterNameTextBox_TextChanged);
            // 
            // m_parameterNameLabel
            // 
            resources.ApplyResources(this.m_parameterNameLabel, "m_parameterNameLabel");
            this.m_parameterNameLabel.Name = "m_parameterNameLabel";
            // 
            // m_parameterTypeLabel
            // 
            resources.ApplyResources(this.m_parameterTypeLabel, "m_parameterTypeLabel");
            this.m_parameterTypeLabel.Name = "m_parameterTypeLabel";
            // 
            // m_parameterId
            // 
            resources.ApplyResources(this.m_parameterId, "m_parameterId");
            this.m_parameterId.Name = "m_parameterId";
            // 
            // RuleParameterEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_parameterOptionsGroupBox);
            this.Controls.Add(this.m_parameterPickerComboBox);
            this.MinimumSize = new System.Drawing.Size(275, 255);
            this.Name = "RuleParameterEditor";
            this.m_parameterOptionsGroupBox.ResumeLayout(false);
            this.m_parameterOptionsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox m_parameterPickerComboBox;
        private System.Windows.Forms.GroupBox m_parameterOptionsGroupBox;
        private System.Windows.Forms.TextBox m_parameterNameTextBox;
        private System.Windows.Forms.Label m_parameterNameLabel;
        private System.Windows.Forms.Label m_parameterTypeLabel;
        private System.Windows.Forms.Label m_parameterId;
        private System.Windows.Forms.Label m_selectorTypeDropDownLabel;
        private System.Windows.Forms.ComboBox m_parameterSelectorComboBox;
        private System.Windows.Forms.TextBox m_relatedParametersTextBox;
        private System.Windows.Forms.Label m_relatedParamtersLabel;
        private System.Windows.Forms.TextBox m_parameterSelectorContextTextBox;
        private System.Windows.Forms.Label m_parameterSelectorContextLabel;
        private System.Windows.Forms.ToolTip m_paramterSelectorComboBoxToolTip;
    }
}
