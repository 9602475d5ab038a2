namespace Bentley.topoGRAPH.Dialogs.LandLot
{
    partial class DlgVertexRenumber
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgVertexRenumber));
            this.labelCode = new System.Windows.Forms.Label();
            this.editCode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelVertexType = new System.Windows.Forms.Label();
            this.comboVertexType = new Janus.Windows.EditControls.UIComboBox();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.comboSeparator = new Janus.Windows.EditControls.UIComboBox();
            this.radioIncrement = new Janus.Windows.EditControls.UIRadioButton();
            this.radioDecrement = new Janus.Windows.EditControls.UIRadioButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.gridRenumber = new CPControls.CPGridEX();
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.buttonAll = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridRenumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCode
            // 
            resources.ApplyResources(this.labelCode, "labelCode");
            this.labelCode.BackColor = System.Drawing.Color.Transparent;
            this.labelCode.Name = "labelCode";
            // 
            // editCode
            // 
            resources.ApplyResources(this.editCode, "editCode");
            this.editCode.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editCode.MaxLength = 4;
            this.editCode.Name = "editCode";
            this.editCode.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editCode.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editCode.TextChanged += new System.EventHandler(this.editCode_TextChanged);
            // 
            // labelVertexType
            // 
            resources.ApplyResources(this.labelVertexType, "labelVertexType");
            this.labelVertexType.BackColor = System.Drawing.Color.Transparent;
            this.labelVertexType.Name = "labelVertexType";
            // 
            // comboVertexType
            // 
            resources.ApplyResources(this.comboVertexType, "comboVertexType");
            this.comboVertexType.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboVertexType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboVertexType.Name = "comboVertexType";
            this.comboVertexType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboVertexType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboVertexType.SelectedValueChanged += new System.EventHandler(this.comboVertexType_SelectedValueChanged);
            // 
            // labelSeparator
            // 
            resources.ApplyResources(this.labelSeparator, "labelSeparator");
            this.labelSeparator.BackColor = System.Drawing.Color.Transparent;
            this.labelSeparator.Name = "labelSeparator";
            // 
            // comboSeparator
            // 
            resources.ApplyResources(this.comboSeparator, "comboSeparator");
            this.comboSeparator.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.comboSeparator.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboSeparator.Name = "comboSeparator";
            this.comboSeparator.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboSeparator.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboSeparator.SelectedValueChanged += new System.EventHandler(this.comboSeparator_SelectedValueChanged);
            // 
            // radioIncrement
            // 
            resources.ApplyResources(this.radioIncrement, "radioIncrement");
            this.radioIncrement.Checked = true;
            this.radioIncrement.Name = "radioIncrement";
            this.radioIncrement.TabStop = true;
            // 
            // radioDecrement
            // 
            resources.ApplyResources(this.radioDecrement, "radioDecrement");
            this.radioDecrement.Name = "radioDecrement";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.radioDecrement);
            this.uiGroupBox1.Controls.Add(this.radioIncrement);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // gridRenumber
            // 
            this.gridRenumber.AlternatingColors = true;
            this.gridRenumber.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridRenumber.ConfigName = null;
            resources.ApplyResources(this.gridRenumber, "gridRenumber");
            this.gridRenumber.GroupByBoxVisible = false;
            this.gridRenumber.Name = "gridRenumber";
            this.gridRenumber.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridRenumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.gridRenumber.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridRenumber.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRenumber.UpdateMode = Janus.Windows.GridEX.UpdateMode.WhenEdits;
            this.gridRenumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridRenumber.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRenumber_CellEdited);
            this.gridRenumber.SelectionChanged += new System.EventHandler(this.gridRenumber_SelectionChanged);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // buttonAll
            // 
            resources.ApplyResources(this.buttonAll, "buttonAll");
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // DlgVertexRenumber
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.buttonAll);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.gridRenumber);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.comboSeparator);
            this.Controls.Add(this.labelSeparator);
            this.Controls.Add(this.comboVertexType);
            this.Controls.Add(this.labelVertexType);
            this.Controls.Add(this.editCode);
            this.Controls.Add(this.labelCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgVertexRenumber";
            this.Load += new System.EventHandler(this.DlgVertexRenumber_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridRenumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCode;
        private Janus.Windows.GridEX.EditControls.EditBox editCode;
        private System.Windows.Forms.Label labelVertexType;
        private Janus.Windows.EditControls.UIComboBox comboVertexType;
        private System.Windows.Forms.Label labelSeparator;
        private Janus.Windows.EditControls.UIComboBox comboSeparator;
        private Janus.Windows.EditControls.UIRadioButton radioIncrement;
        private Janus.Windows.EditControls.UIRadioButton radioDecrement;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPGridEX gridRenumber;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private Janus.Windows.EditControls.UIButton buttonAll;
    }
}
