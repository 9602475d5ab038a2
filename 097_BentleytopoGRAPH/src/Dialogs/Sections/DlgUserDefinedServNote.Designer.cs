namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgUserDefinedServNote
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgUserDefinedServNote));
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.labelPtNumber = new System.Windows.Forms.Label();
            this.editPtNumber = new CPControls.CPNumericEditBox();
            this.chkShowGrid = new System.Windows.Forms.CheckBox();
            this.nudTotalNumberOfDataColumn = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.comboPointSpecification = new Janus.Windows.EditControls.UIComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.comboPointType = new Janus.Windows.EditControls.UIComboBox();
            this.editFixedText = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboHorizAlignment = new Janus.Windows.EditControls.UIComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboContent = new Janus.Windows.EditControls.UIComboBox();
            this.chkSameSize = new System.Windows.Forms.CheckBox();
            this.editDataColumnWidth = new CPControls.CPNumericEditBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nudNumberOfDataColumn = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.numEditColumnWidth = new CPControls.CPNumericEditBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nudChangeNumberOfColumn = new System.Windows.Forms.NumericUpDown();
            this.editColumnTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nudDefNumberOfColumn = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudChangeNumberOfLine = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudDefNumberOfTitleLines = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxUseDefSN = new System.Windows.Forms.ListBox();
            this.labelJobNameTrans = new System.Windows.Forms.Label();
            this.buttonDelete = new Janus.Windows.EditControls.UIButton();
            this.editUDSNName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.buttonNew = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalNumberOfDataColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfDataColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudChangeNumberOfColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefNumberOfColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChangeNumberOfLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefNumberOfTitleLines)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.label15);
            this.uiGroupBox4.Controls.Add(this.labelPtNumber);
            this.uiGroupBox4.Controls.Add(this.editPtNumber);
            this.uiGroupBox4.Controls.Add(this.chkShowGrid);
            this.uiGroupBox4.Controls.Add(this.nudTotalNumberOfDataColumn);
            this.uiGroupBox4.Controls.Add(this.label14);
            this.uiGroupBox4.Controls.Add(this.comboPointSpecification);
            this.uiGroupBox4.Controls.Add(this.label8);
            this.uiGroupBox4.Controls.Add(this.label13);
            this.uiGroupBox4.Controls.Add(this.comboPointType);
            this.uiGroupBox4.Controls.Add(this.editFixedText);
            this.uiGroupBox4.Controls.Add(this.label12);
            this.uiGroupBox4.Controls.Add(this.comboHorizAlignment);
            this.uiGroupBox4.Controls.Add(this.label11);
            this.uiGroupBox4.Controls.Add(this.comboContent);
            this.uiGroupBox4.Controls.Add(this.chkSameSize);
            this.uiGroupBox4.Controls.Add(this.editDataColumnWidth);
            this.uiGroupBox4.Controls.Add(this.label10);
            this.uiGroupBox4.Controls.Add(this.nudNumberOfDataColumn);
            this.uiGroupBox4.Controls.Add(this.label9);
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Name = "label15";
            // 
            // labelPtNumber
            // 
            resources.ApplyResources(this.labelPtNumber, "labelPtNumber");
            this.labelPtNumber.Name = "labelPtNumber";
            // 
            // editPtNumber
            // 
            this.editPtNumber.DecimalDigits = 0;
            this.editPtNumber.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPtNumber.FormatString = "0";
            this.editPtNumber.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editPtNumber, "editPtNumber");
            this.editPtNumber.Name = "editPtNumber";
            this.editPtNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editPtNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editPtNumber.RealValue = double.PositiveInfinity;
            this.editPtNumber.ShowUnit = true;
            this.editPtNumber.Value = null;
            this.editPtNumber.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.editPtNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // chkShowGrid
            // 
            resources.ApplyResources(this.chkShowGrid, "chkShowGrid");
            this.chkShowGrid.Checked = true;
            this.chkShowGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowGrid.Name = "chkShowGrid";
            this.chkShowGrid.UseVisualStyleBackColor = true;
            // 
            // nudTotalNumberOfDataColumn
            // 
            resources.ApplyResources(this.nudTotalNumberOfDataColumn, "nudTotalNumberOfDataColumn");
            this.nudTotalNumberOfDataColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTotalNumberOfDataColumn.Name = "nudTotalNumberOfDataColumn";
            this.nudTotalNumberOfDataColumn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // comboPointSpecification
            // 
            resources.ApplyResources(this.comboPointSpecification, "comboPointSpecification");
            this.comboPointSpecification.Name = "comboPointSpecification";
            this.comboPointSpecification.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboPointSpecification.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // comboPointType
            // 
            resources.ApplyResources(this.comboPointType, "comboPointType");
            this.comboPointType.Name = "comboPointType";
            this.comboPointType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboPointType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboPointType.SelectedIndexChanged += new System.EventHandler(this.comboPointType_SelectedIndexChanged);
            // 
            // editFixedText
            // 
            resources.ApplyResources(this.editFixedText, "editFixedText");
            this.editFixedText.Name = "editFixedText";
            this.editFixedText.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFixedText.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // comboHorizAlignment
            // 
            resources.ApplyResources(this.comboHorizAlignment, "comboHorizAlignment");
            this.comboHorizAlignment.Name = "comboHorizAlignment";
            this.comboHorizAlignment.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboHorizAlignment.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboHorizAlignment.SelectedIndexChanged += new System.EventHandler(this.comboHorizAlignment_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // comboContent
            // 
            resources.ApplyResources(this.comboContent, "comboContent");
            this.comboContent.Name = "comboContent";
            this.comboContent.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.comboContent.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboContent.SelectedIndexChanged += new System.EventHandler(this.comboContent_SelectedIndexChanged);
            // 
            // chkSameSize
            // 
            resources.ApplyResources(this.chkSameSize, "chkSameSize");
            this.chkSameSize.Name = "chkSameSize";
            this.chkSameSize.UseVisualStyleBackColor = true;
            this.chkSameSize.CheckedChanged += new System.EventHandler(this.chkSameSize_CheckedChanged);
            // 
            // editDataColumnWidth
            // 
            this.editDataColumnWidth.DecimalDigits = 0;
            this.editDataColumnWidth.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDataColumnWidth.FormatString = "0";
            this.editDataColumnWidth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editDataColumnWidth, "editDataColumnWidth");
            this.editDataColumnWidth.Name = "editDataColumnWidth";
            this.editDataColumnWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editDataColumnWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDataColumnWidth.ReadOnly = true;
            this.editDataColumnWidth.RealValue = double.PositiveInfinity;
            this.editDataColumnWidth.ShowUnit = true;
            this.editDataColumnWidth.Value = null;
            this.editDataColumnWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.editDataColumnWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Name = "label10";
            // 
            // nudNumberOfDataColumn
            // 
            resources.ApplyResources(this.nudNumberOfDataColumn, "nudNumberOfDataColumn");
            this.nudNumberOfDataColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberOfDataColumn.Name = "nudNumberOfDataColumn";
            this.nudNumberOfDataColumn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumberOfDataColumn.ValueChanged += new System.EventHandler(this.nudNumberOfDataColumn_ValueChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.uiGroupBox2);
            this.uiGroupBox1.Controls.Add(this.nudDefNumberOfTitleLines);
            this.uiGroupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.uiGroupBox3);
            this.uiGroupBox2.Controls.Add(this.nudDefNumberOfColumn);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.nudChangeNumberOfLine);
            this.uiGroupBox2.Controls.Add(this.label2);
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.numEditColumnWidth);
            this.uiGroupBox3.Controls.Add(this.label7);
            this.uiGroupBox3.Controls.Add(this.label6);
            this.uiGroupBox3.Controls.Add(this.label5);
            this.uiGroupBox3.Controls.Add(this.nudChangeNumberOfColumn);
            this.uiGroupBox3.Controls.Add(this.editColumnTitle);
            this.uiGroupBox3.Controls.Add(this.label4);
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // numEditColumnWidth
            // 
            this.numEditColumnWidth.DecimalDigits = 0;
            this.numEditColumnWidth.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.numEditColumnWidth.FormatString = "0";
            this.numEditColumnWidth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.numEditColumnWidth, "numEditColumnWidth");
            this.numEditColumnWidth.Name = "numEditColumnWidth";
            this.numEditColumnWidth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.numEditColumnWidth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.numEditColumnWidth.RealValue = double.PositiveInfinity;
            this.numEditColumnWidth.ShowUnit = true;
            this.numEditColumnWidth.Value = null;
            this.numEditColumnWidth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.numEditColumnWidth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.numEditColumnWidth.TextChanged += new System.EventHandler(this.numEditColumnWidth_TextChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // nudChangeNumberOfColumn
            // 
            resources.ApplyResources(this.nudChangeNumberOfColumn, "nudChangeNumberOfColumn");
            this.nudChangeNumberOfColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudChangeNumberOfColumn.Name = "nudChangeNumberOfColumn";
            this.nudChangeNumberOfColumn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudChangeNumberOfColumn.ValueChanged += new System.EventHandler(this.nudChangeNumberOfColumn_ValueChanged);
            // 
            // editColumnTitle
            // 
            resources.ApplyResources(this.editColumnTitle, "editColumnTitle");
            this.editColumnTitle.Name = "editColumnTitle";
            this.editColumnTitle.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editColumnTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // nudDefNumberOfColumn
            // 
            resources.ApplyResources(this.nudDefNumberOfColumn, "nudDefNumberOfColumn");
            this.nudDefNumberOfColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDefNumberOfColumn.Name = "nudDefNumberOfColumn";
            this.nudDefNumberOfColumn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDefNumberOfColumn.ValueChanged += new System.EventHandler(this.nudDefNumberOfColumn_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nudChangeNumberOfLine
            // 
            resources.ApplyResources(this.nudChangeNumberOfLine, "nudChangeNumberOfLine");
            this.nudChangeNumberOfLine.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudChangeNumberOfLine.Name = "nudChangeNumberOfLine";
            this.nudChangeNumberOfLine.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudChangeNumberOfLine.ValueChanged += new System.EventHandler(this.nudChangeNumberOfLine_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nudDefNumberOfTitleLines
            // 
            resources.ApplyResources(this.nudDefNumberOfTitleLines, "nudDefNumberOfTitleLines");
            this.nudDefNumberOfTitleLines.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudDefNumberOfTitleLines.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDefNumberOfTitleLines.Name = "nudDefNumberOfTitleLines";
            this.nudDefNumberOfTitleLines.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDefNumberOfTitleLines.ValueChanged += new System.EventHandler(this.nudDefNumberOfTitleLines_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listBoxUseDefSN
            // 
            resources.ApplyResources(this.listBoxUseDefSN, "listBoxUseDefSN");
            this.listBoxUseDefSN.FormattingEnabled = true;
            this.listBoxUseDefSN.Name = "listBoxUseDefSN";
            this.listBoxUseDefSN.SelectedIndexChanged += new System.EventHandler(this.listBoxUseDefSN_SelectedIndexChanged);
            this.listBoxUseDefSN.SelectedValueChanged += new System.EventHandler(this.listBoxUseDefSN_SelectedValueChanged);
            // 
            // labelJobNameTrans
            // 
            resources.ApplyResources(this.labelJobNameTrans, "labelJobNameTrans");
            this.labelJobNameTrans.BackColor = System.Drawing.Color.Transparent;
            this.labelJobNameTrans.Name = "labelJobNameTrans";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonDelete.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // editUDSNName
            // 
            resources.ApplyResources(this.editUDSNName, "editUDSNName");
            this.editUDSNName.Name = "editUDSNName";
            this.editUDSNName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editUDSNName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // buttonNew
            // 
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonNew.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // DlgUserDefinedServNote
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.uiGroupBox4);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.listBoxUseDefSN);
            this.Controls.Add(this.labelJobNameTrans);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.editUDSNName);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgUserDefinedServNote";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgUserDefinedServNote_FormClosing);
            this.Load += new System.EventHandler(this.DlgUserDefinedServNote_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalNumberOfDataColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfDataColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudChangeNumberOfColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefNumberOfColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChangeNumberOfLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDefNumberOfTitleLines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonDelete;
        private Janus.Windows.EditControls.UIButton buttonNew;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private System.Windows.Forms.ListBox listBoxUseDefSN;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.EditControls.EditBox editUDSNName;
        private System.Windows.Forms.Label labelJobNameTrans;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private System.Windows.Forms.Label label7;
        private CPControls.CPNumericEditBox numEditColumnWidth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudChangeNumberOfColumn;
        private Janus.Windows.GridEX.EditControls.EditBox editColumnTitle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudDefNumberOfColumn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudChangeNumberOfLine;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudDefNumberOfTitleLines;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private System.Windows.Forms.NumericUpDown nudNumberOfDataColumn;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkShowGrid;
        private System.Windows.Forms.NumericUpDown nudTotalNumberOfDataColumn;
        private System.Windows.Forms.Label label14;
        private Janus.Windows.EditControls.UIComboBox comboPointSpecification;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.EditControls.UIComboBox comboPointType;
        private Janus.Windows.GridEX.EditControls.EditBox editFixedText;
        private System.Windows.Forms.Label label12;
        private Janus.Windows.EditControls.UIComboBox comboHorizAlignment;
        private System.Windows.Forms.Label label11;
        private Janus.Windows.EditControls.UIComboBox comboContent;
        private System.Windows.Forms.CheckBox chkSameSize;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label labelPtNumber;
        private CPControls.CPNumericEditBox editPtNumber;
        private CPControls.CPNumericEditBox editDataColumnWidth;
        private System.Windows.Forms.Label label10;
    }
}
