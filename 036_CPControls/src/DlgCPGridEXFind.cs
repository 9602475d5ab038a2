/*
 * Runs a find dialog over a CPGridEX: on load it lists the grid's visible root-table columns plus
 * an all-columns entry and restores the last search settings, and Find saves the settings and asks
 * the grid to search one column or all of them, showing a not-found label on failure. The settings
 * live in static fields, so they carry over to the next dialog instance. While the dialog is open,
 * each listed column is set to compare formatted values without ignoring case, and FormClosing
 * puts back the saved per-column settings from three parallel lists that Load filled in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;


namespace CPControls
{
    public partial class DlgCPGridEXFind : Form
    {
        #region private variables
        /// <summary>
        /// Shared by all instances; null until the first Find, after which an empty string means
        /// all columns.
        /// </summary>
        private static string columnKey = null;
        private static string searchedText = "";
        private static bool matchCase = false;
        private static bool matchWholeWord = false;
        private static bool searchUp = false;

        /// <summary>
        /// Parallel lists: index i holds the key and original compare settings of the i-th listed
        /// column, appended in FillColumnsCombo and read back in FormClosing.
        /// </summary>
        private List<string>     columnKeys = new List<string>();
        private List<bool>       compareIgnoreCase = new List<bool>();
        private List<ColumnCompareTarget> compareTarget = new List<ColumnCompareTarget>();
        private CPGridEX grid;
        #endregion
        
        #region constructors
        public DlgCPGridEXFind(CPGridEX grid)
        {
            InitializeComponent();
            this.grid = grid;
        }
        #endregion

        #region form events
        private void DlgCPGridEXFind_Load(object sender, EventArgs e)
        {
            FillColumnsCombo();
            this.editFind.Text = searchedText;
            this.checkMatchCase.Checked = matchCase;
            this.checkMatchWholeContent.Checked = matchWholeWord;
            this.checkSearchUp.Checked = searchUp;
        }
        private void FillColumnsCombo()
        {
            Janus.Windows.EditControls.UIComboBoxItem initItem = null;
            for (int i = 0; i < grid.RootTable.Columns.Count; i++)
            {
                var column = grid.RootTable.Columns.GetColumnInPosition(i);
                // Hidden columns are neither offered nor changed, so closing never touches them.
                if (column.Visible)
                {
                    var item = this.comboColumns.Items.Add(column.Caption, column.Key);
                    columnKeys.Add(column.Key);
                    compareIgnoreCase.Add(column.CompareIgnoreCase);
                    compareTarget.Add(column.CompareTarget);
                    // Overridden while the dialog is open so searches match formatted values
                    // without ignoring case; the originals saved just above are restored on
                    // closing.
                    column.CompareIgnoreCase = false;
                    column.CompareTarget = Janus.Windows.GridEX.ColumnCompareTarget.FormattedValue;

                    // Preselects the column used by the last search if it is still visible.
                    if (column.Key == columnKey)
                    {
                        initItem = item;
                    }
                }
            }
            // The all-columns entry carries a null value, which Convert.ToString turns into "" in
            // buttonFind_Click. It is also the fallback selection on first use or when the last
            // column is now hidden.
            var itemAll = this.comboColumns.Items.Add(DlgCPGridEXFindStrings.AllColumns, null);
            if (initItem == null) initItem = itemAll;
            this.comboColumns.SelectedItem = initItem;

        }
        private void DlgCPGridEXFind_FormClosing(object sender, FormClosingEventArgs e)
        {
            for (int i = 0; i < columnKeys.Count; i++)
            {
                // Looks each column up by key; index i lines up with compareIgnoreCase and
                // compareTarget because all three were appended together.
                var column = grid.RootTable.Columns[columnKeys[i]];
                column.CompareIgnoreCase = compareIgnoreCase[i];
                column.CompareTarget = compareTarget[i];
            }
        }
        #endregion

        #region Events handlers
        private void buttonFind_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // A null value from the all-columns entry becomes "", the value Find checks for.
            columnKey = Convert.ToString(this.comboColumns.SelectedValue);
            searchedText = this.editFind.Text;
            matchCase = this.checkMatchCase.Checked;
            matchWholeWord = this.checkMatchWholeContent.Checked;
            // Saved to the static fields before searching, so the next dialog reopens with these
            // choices even if the search fails.
            searchUp = this.checkSearchUp.Checked;
            Find();
            this.Cursor = Cursors.Default;
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        private void comboColumns_SelectedValueChanged(object sender, EventArgs e)
        {
            // Any change to the search criteria hides a stale not-found message.
            this.labelNotFound.Visible = false;
        }
        private void checkMatchCase_CheckedChanged(object sender, EventArgs e)
        {
            this.labelNotFound.Visible = false;
        }
        private void checkMatchWholeContent_CheckedChanged(object sender, EventArgs e)
        {
            this.labelNotFound.Visible = false;
        }
        private void checkSearchUp_CheckedChanged(object sender, EventArgs e)
        {
            this.labelNotFound.Visible = false;
        }
        private void editFind_TextChanged(object sender, EventArgs e)
        {
            // An empty search text disables Find.
            buttonFind.Enabled = !string.IsNullOrEmpty(editFind.Text);
            this.labelNotFound.Visible = false;
        }
        #endregion

        #region Private methods
        private void Find()
        {
            bool success = false;
            // "" from the all-columns entry selects FindAllColumns; any other value is a single
            // column key.
            if (columnKey != "")
            {
                success = grid.Find(searchedText, columnKey, matchCase, matchWholeWord, searchUp);
            }
            else
            {
                success = grid.FindAllColumns(searchedText, matchCase, matchWholeWord, searchUp);
            }
            // Stays shown until the text, column or an option changes, through the handlers above.
            labelNotFound.Visible = !success;
        }
        private void SetIgnoreCase(bool ignore)
        {
            foreach (var key in columnKeys)
            {
                grid.RootTable.Columns[key].CompareIgnoreCase = ignore;
            }
        }
        private void Find2()
        {
            SetIgnoreCase(matchCase);

            GridEXFilterCondition condition = null;
            if (columnKey != "")
            {
                condition = new GridEXFilterCondition(grid.RootTable.Columns[columnKey],
                    matchWholeWord ? ConditionOperator.Equal : ConditionOperator.Contains,
                    searchedText);
            }
            else
            {
                condition = new GridEXFilterCondition(grid.RootTable.Columns[columnKeys[0]],
                    matchWholeWord ? ConditionOperator.Equal : ConditionOperator.Contains,
                    searchedText);
                for (int i = 1; i < columnKeys.Count; i++)
                {
                    GridEXFilterCondition conditionTmp = new GridEXFilterCondition(grid.RootTable.Columns[columnKeys[i]],
                    matchWholeWord ? ConditionOperator.Equal : ConditionOperator.Contains,
                    searchedText);
                    condition.AddCondition(LogicalOperator.Or, conditionTmp);
                }
            }
            grid.Find(condition, grid.Row, searchUp ? -1 : 1);
        }
        #endregion
    }
}
