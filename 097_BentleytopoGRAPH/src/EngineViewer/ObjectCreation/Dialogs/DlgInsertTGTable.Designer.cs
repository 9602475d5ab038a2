namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs
{
    partial class DlgInsertTGTable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInsertTGTable));
            this.btImport = new Janus.Windows.EditControls.UIButton();
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOK = new Janus.Windows.EditControls.UIButton();
            this.uiGroupRowsColumns = new Janus.Windows.EditControls.UIGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.editColumnsNumber = new System.Windows.Forms.NumericUpDown();
            this.editRowsNumber = new System.Windows.Forms.NumericUpDown();
            this.gridEXTable = new CPControls.CPGridEX();
            this.dataSetTable = new System.Data.DataSet();
            this.dataTableMain = new System.Data.DataTable();
            this.dataTableParameters = new System.Data.DataTable();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupRowsColumns)).BeginInit();
            this.uiGroupRowsColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editColumnsNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRowsNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // btImport
            // 
            resources.ApplyResources(this.btImport, "btImport");
            this.btImport.Name = "btImport";
            this.btImport.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.btImport.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.btImport.Click += new System.EventHandler(this.btImport_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.btOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // uiGroupRowsColumns
            // 
            resources.ApplyResources(this.uiGroupRowsColumns, "uiGroupRowsColumns");
            this.uiGroupRowsColumns.Controls.Add(this.label2);
            this.uiGroupRowsColumns.Controls.Add(this.label1);
            this.uiGroupRowsColumns.Controls.Add(this.editColumnsNumber);
            this.uiGroupRowsColumns.Controls.Add(this.editRowsNumber);
            this.uiGroupRowsColumns.Name = "uiGroupRowsColumns";
            this.uiGroupRowsColumns.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.uiGroupRowsColumns.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editColumnsNumber
            // 
            resources.ApplyResources(this.editColumnsNumber, "editColumnsNumber");
            this.editColumnsNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.editColumnsNumber.Name = "editColumnsNumber";
            this.editColumnsNumber.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.editColumnsNumber.ValueChanged += new System.EventHandler(this.editColumnsNumber_ValueChanged);
            // 
            // editRowsNumber
            // 
            resources.ApplyResources(this.editRowsNumber, "editRowsNumber");
            this.editRowsNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.editRowsNumber.Name = "editRowsNumber";
            this.editRowsNumber.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.editRowsNumber.ValueChanged += new System.EventHandler(this.editRowsNumber_ValueChanged);
            // 
            // gridEXTable
            // 
            resources.ApplyResources(this.gridEXTable, "gridEXTable");
            this.gridEXTable.AlternatingColors = true;
            this.gridEXTable.AutomaticSort = false;
            this.gridEXTable.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridEXTable.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.gridEXTable.ConfigName = null;
            this.gridEXTable.DataMember = "MainTable";
            this.gridEXTable.DataSource = this.dataSetTable;
            this.gridEXTable.GroupByBoxVisible = false;
            this.gridEXTable.Name = "gridEXTable";
            this.gridEXTable.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.AboveSelectedRow;
            this.gridEXTable.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.System;
            this.gridEXTable.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridEXTable.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEXTable.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridEXTable.EditModeChanged += new System.EventHandler(this.gridEXTable_EditModeChanged);
            this.gridEXTable.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEXTable_CellValueChanged);
            this.gridEXTable.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEXTable_CellEdited);
            this.gridEXTable.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridEXTable_EditingCell);
            this.gridEXTable.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEXTable_CellUpdated);
            this.gridEXTable.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridEXTable_UpdatingCell);
            this.gridEXTable.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridEXTable_SizingColumn);
            this.gridEXTable.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEXTable_ColumnHeaderClick);
            // 
            // dataSetTable
            // 
            this.dataSetTable.DataSetName = "NewDataSet";
            this.dataSetTable.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTableMain,
            this.dataTableParameters});
            // 
            // dataTableMain
            // 
            this.dataTableMain.TableName = "MainTable";
            // 
            // dataTableParameters
            // 
            this.dataTableParameters.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn1,
            this.dataColumn4,
            this.dataColumn5});
            this.dataTableParameters.TableName = "ParametersTable";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "ColumnAlignment";
            this.dataColumn2.DataType = typeof(int);
            this.dataColumn2.DefaultValue = 1;
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "ColumnWidth";
            this.dataColumn3.DataType = typeof(double);
            this.dataColumn3.DefaultValue = 20D;
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "ColumnType";
            this.dataColumn1.DataType = typeof(int);
            this.dataColumn1.DefaultValue = 0;
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "ColumnPrecision";
            this.dataColumn4.DataType = typeof(int);
            this.dataColumn4.DefaultValue = 0;
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "ColumnAngleUnit";
            this.dataColumn5.DataType = typeof(int);
            this.dataColumn5.DefaultValue = 0;
            // 
            // DlgInsertTGTable
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.gridEXTable);
            this.Controls.Add(this.uiGroupRowsColumns);
            this.Controls.Add(this.btImport);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgInsertTGTable";
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupRowsColumns)).EndInit();
            this.uiGroupRowsColumns.ResumeLayout(false);
            this.uiGroupRowsColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editColumnsNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRowsNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableParameters)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.EditControls.UIButton btImport;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOK;
        private Janus.Windows.EditControls.UIGroupBox uiGroupRowsColumns;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown editColumnsNumber;
        private System.Windows.Forms.NumericUpDown editRowsNumber;
        private CPControls.CPGridEX gridEXTable;
        private System.Data.DataSet dataSetTable;
        private System.Data.DataTable dataTableMain;
        private System.Data.DataTable dataTableParameters;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
    }
}
