/*
 * Previews a delimited text file in a grid so the user can pick the field separator and say
 * whether the first line holds column names. Import parses the whole file again into the single
 * table "MainTable" of a DataSet, then rebinds the grid. It runs on Load and again whenever any
 * option changes. The separator actually used is kept in Delimiters, and the header choice is
 * exposed through FirstRowHasColumnNames for the caller. Any parse failure shows an error message
 * and makes Import return false.
 */
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using Janus.Windows.GridEX;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs
{
    public class DlgImportCSV : DlgParent
    {
        #region Fields
        private string fileName;
        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dataSetImport;
        private Janus.Windows.GridEX.GridEX gridEXImport;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.EditControls.EditBox textBoxFieldSeparator;
        private Janus.Windows.EditControls.UIRadioButton radioButtonOther;
        private Janus.Windows.EditControls.UIRadioButton radioButtonTab;
        private Janus.Windows.EditControls.UIRadioButton radioButtonSemicolon;
        private Janus.Windows.EditControls.UICheckBox checkBoxFirstRowHasColumnNames;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// The table is added after InitializeComponent because that method creates dataSetImport;
        /// the grid's DataMember already names "MainTable".
        /// </summary>
        public DlgImportCSV(string fileName)
        {
            this.fileName = fileName;
            InitializeComponent();
            dataSetImport.Tables.Add("MainTable");
        }
        #endregion Constructor

        #region Methods
        public bool Import()
        {
            // Binding is suspended while the table is rebuilt, and both the success path and the
            // catch path resume it.
            this.gridEXImport.SuspendBinding();
    
            try
            {
                // Delete Structure
                this.dataSetImport.Tables["MainTable"].Columns.Clear();
                // The schema is cleared as well as the rows, because a different separator or
                // header choice can change the column count.
                this.dataSetImport.Tables["MainTable"].Rows.Clear();

                // Exec Import Text
                using (TextFieldParser tfp = new TextFieldParser(fileName))
                {
                    tfp.TextFieldType = FieldType.Delimited;
                    
                    // Semicolon is checked first, then tab. Otherwise the custom text is used, and
                    // empty text falls back to ";".
                    if (radioButtonSemicolon.Checked)
                    {
                        tfp.SetDelimiters(";");
                        this.Delimiters = ";";
                    }
                    else if (radioButtonTab.Checked)
                    {
                        tfp.SetDelimiters(Convert.ToChar(9).ToString());
                        this.Delimiters = Convert.ToChar(9).ToString();
                    }
                    else if (this.textBoxFieldSeparator.Text == "")
                    {
                        tfp.SetDelimiters(";");
                        this.Delimiters = ";";
                    }
                    else
                    {
                        tfp.SetDelimiters(this.textBoxFieldSeparator.Text);
                        this.Delimiters = this.textBoxFieldSeparator.Text;
                    }
                    // The first record fixes the column count. For an empty file ReadFields
                    // returns null, and the loops below then throw into the catch.
                    string[] currentRow = tfp.ReadFields();
                    if (checkBoxFirstRowHasColumnNames.Checked)
                    {
                        foreach (string s in currentRow)
                        {

                            string columnName = s;
                            DataColumn newColumn = this.dataSetImport.Tables["MainTable"].Columns.Add();
                            // A blank header becomes a single space so the column still gets a
                            // name. Duplicate names, including two blank headers, make
                            // DataColumnCollection throw, which ends in the catch.
                            if (columnName == "")
                                columnName = " ";
                            newColumn.Caption = columnName;
                            newColumn.ColumnName = columnName;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < currentRow.Length; i++)
                        {
                            DataColumn newColumn = this.dataSetImport.Tables["MainTable"].Columns.Add();
                            newColumn.Caption = ObjectCreationDialogsStrings.String1 + i.ToString();
                            // Columns are named "Column0", "Column1" and so on, with a localized
                            // caption plus the index.
                            newColumn.ColumnName = "Column" + i.ToString();
                        }
                        // Without header mode the first record is ordinary data, so it is added as
                        // the first row.
                        this.dataSetImport.Tables["MainTable"].Rows.Add(currentRow);
                    }

                    // Later lines are cut to this width. For example, with 3 fields in the first
                    // line, a 5-field line loses its last two fields, while a 2-field line throws
                    // on the missing field and is reported as an invalid format.
                    int columns = currentRow.Length;
                    while (!tfp.EndOfData)
                    {
                        currentRow = tfp.ReadFields();
                        string[] row = new string[columns];
                        for (int i = 0; i < columns; i++)
                            row[i] = currentRow[i];
                        this.dataSetImport.Tables["MainTable"].Rows.Add(row);
                    }
                }
                
                this.gridEXImport.ColumnHeaders = (checkBoxFirstRowHasColumnNames.Checked ? InheritableBoolean.True : InheritableBoolean.False);
                
                this.gridEXImport.DataSource = this.dataSetImport;
                // RetrieveStructure rebuilds the grid's columns from the new table schema before
                // the data is refreshed.
                this.gridEXImport.RetrieveStructure();
                this.gridEXImport.UpdateData();
                this.gridEXImport.ResumeBinding();
                return true;

            }
            catch (Exception)
            {
                // This catches every failure, including a missing file, a malformed delimited line
                // or a short line.
                CPUserMessage.ShowError(ObjectCreationDialogsStrings.InvalidFileFormat, "", null, MessageBoxButtons.OK);
                this.gridEXImport.ResumeBinding();
                return false;
            }
        }

        #endregion Methods

        #region Controls Events

        /// <summary>
        /// Load produces the first preview using the default semicolon separator.
        /// </summary>
        private void DlgImportCSV_Load(object sender, EventArgs e)
        {
            this.Import();
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        private void checkBoxFirstRowHasColumnNames_CheckedChanged(object sender, EventArgs e)
        {
            this.Import();
        }
        private void radioButtonTab_CheckedChanged(object sender, EventArgs e)
        {
            this.Import();
        }
        private void radioButtonSemicolon_CheckedChanged(object sender, EventArgs e)
        {
            this.Import();
        }
        private void radioButtonOther_CheckedChanged(object sender, EventArgs e)
        {
            // This fills in the same ";" that Import would fall back to for empty text, so the box
            // shows the separator in use.
            if (this.textBoxFieldSeparator.Text == "")
                this.textBoxFieldSeparator.Text = ";";
            this.Import();
        }
        private void textBoxFieldSeparator_TextChanged(object sender, EventArgs e)
        {
            // This runs on every edit, even when Other is not selected; Import only uses the text
            // when neither semicolon nor tab is checked.
            this.Import();
        }
        #endregion Controls Events

        #region Properties
        /// <summary>
        /// Each Import call sets this to the separator it parsed with; it stays null until the
        /// first call.
        /// </summary>
        public string Delimiters { get; set; }
        public bool FirstRowHasColumnNames
        {
            get
            {
                return this.checkBoxFirstRowHasColumnNames.Checked;
            }
        }
        #endregion Properties

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// radioButtonSemicolon is set to Checked before its CheckedChanged handler is attached, so
        /// no Import runs here while "MainTable" does not exist yet.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgImportCSV));
            this.dataSetImport = new System.Data.DataSet();
            this.gridEXImport = new Janus.Windows.GridEX.GridEX();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.textBoxFieldSeparator = new Janus.Windows.GridEX.EditControls.EditBox();
            this.radioButtonOther = new Janus.Windows.EditControls.UIRadioButton();
            this.radioButtonTab = new Janus.Windows.EditControls.UIRadioButton();
            this.radioButtonSemicolon = new Janus.Windows.EditControls.UIRadioButton();
            this.checkBoxFirstRowHasColumnNames = new Janus.Windows.EditControls.UICheckBox();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataSetImport
            // 
            this.dataSetImport.DataSetName = "NewDataSet";
            // 
            // gridEXImport
            // 
            resources.ApplyResources(this.gridEXImport, "gridEXImport");
            this.gridEXImport.AutomaticSort = false;
            this.gridEXImport.DataMember = "MainTable";
            this.gridEXImport.GroupByBoxVisible = false;
            this.gridEXImport.Name = "gridEXImport";
            this.gridEXImport.ScrollBars = Janus.Windows.GridEX.ScrollBars.Automatic;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.textBoxFieldSeparator);
            this.uiGroupBox1.Controls.Add(this.radioButtonOther);
            this.uiGroupBox1.Controls.Add(this.radioButtonTab);
            this.uiGroupBox1.Controls.Add(this.radioButtonSemicolon);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // textBoxFieldSeparator
            // 
            this.textBoxFieldSeparator.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.textBoxFieldSeparator, "textBoxFieldSeparator");
            this.textBoxFieldSeparator.Name = "textBoxFieldSeparator";
            this.textBoxFieldSeparator.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.textBoxFieldSeparator.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.textBoxFieldSeparator.TextChanged += new System.EventHandler(this.textBoxFieldSeparator_TextChanged);
            // 
            // radioButtonOther
            // 
            resources.ApplyResources(this.radioButtonOther, "radioButtonOther");
            this.radioButtonOther.Name = "radioButtonOther";
            this.radioButtonOther.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioButtonOther.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioButtonOther.CheckedChanged += new System.EventHandler(this.radioButtonOther_CheckedChanged);
            // 
            // radioButtonTab
            // 
            resources.ApplyResources(this.radioButtonTab, "radioButtonTab");
            this.radioButtonTab.Name = "radioButtonTab";
            this.radioButtonTab.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioButtonTab.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioButtonTab.CheckedChanged += new System.EventHandler(this.radioButtonTab_CheckedChanged);
            // 
            // radioButtonSemicolon
            // 
            resources.ApplyResources(this.radioButtonSemicolon, "radioButtonSemicolon");
            this.radioButtonSemicolon.Checked = true;
            this.radioButtonSemicolon.Name = "radioButtonSemicolon";
            this.radioButtonSemicolon.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.radioButtonSemicolon.TabStop = true;
            this.radioButtonSemicolon.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radioButtonSemicolon.CheckedChanged += new System.EventHandler(this.radioButtonSemicolon_CheckedChanged);
            // 
            // checkBoxFirstRowHasColumnNames
            // 
            resources.ApplyResources(this.checkBoxFirstRowHasColumnNames, "checkBoxFirstRowHasColumnNames");
            this.checkBoxFirstRowHasColumnNames.Name = "checkBoxFirstRowHasColumnNames";
            this.checkBoxFirstRowHasColumnNames.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.checkBoxFirstRowHasColumnNames.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.checkBoxFirstRowHasColumnNames.CheckedChanged += new System.EventHandler(this.checkBoxFirstRowHasColumnNames_CheckedChanged);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgImportCSV
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.gridEXImport);
            this.Controls.Add(this.checkBoxFirstRowHasColumnNames);
            this.Controls.Add(this.uiGroupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgImportCSV";
            this.Load += new System.EventHandler(this.DlgImportCSV_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataSetImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEXImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
