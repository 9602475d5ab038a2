using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using Janus.Data;
using Janus.Windows.GridEX;

namespace CPControls
{
    public partial class DlgCPGridEXReplace : Form
    {   
        /// <summary>
        /// Static, so every instance of the dialog in the process shares these settings and the
        /// next opening restores the last ones. columnKey stays null until the first save, so the
        /// combo starts on all columns.
        /// </summary>
        private static string columnKey = null;
        private static string searchedText = "";
        private static string replaceByText = "";
        private static bool matchCase = false;
        private static bool matchWholeWord = false;
        private static bool searchUp = false;

        private CPGridEX grid;
        private List<string> columnKeys = new List<string>();
        bool textFound;

        public DlgCPGridEXReplace(CPGridEX grid)
        {
            InitializeComponent();
            this.grid = grid;
        }

        private void DlgCPGridEXReplace_Load(object sender, EventArgs e)
        {
            FillColumnsCombo();
            editFind.Text = searchedText;
            editReplace.Text = replaceByText;
            checkMatchCase.Checked = matchCase;
            checkMatchWholeContent.Checked = matchWholeWord;
            checkSearchUp.Checked = searchUp;

            // The buttons are set here from the restored text, not left to editFind_TextChanged,
            // so the dialog opens in the state that handler would give.
            buttonFind.Enabled = editFind.Text.Length > 0;
            buttonReplace.Enabled = editFind.Text.Length > 0;
            buttonReplaceAll.Enabled = editFind.Text.Length > 0;
        }

        private void FillColumnsCombo()
        {
            Janus.Windows.EditControls.UIComboBoxItem itemSelected = null;

            // Columns are read by display position, so the combo lists them in on-screen order,
            // and hidden columns are left out.
            for (int i = 0; i < grid.RootTable.Columns.Count; i++)
            {
                GridEXColumn col = grid.RootTable.Columns.GetColumnInPosition(i);

                if (col.Visible)
                {
                    var item = comboColumns.Items.Add(col.Caption, col.Key);
                    columnKeys.Add(col.Key);

                    // A remembered key whose column is no longer visible matches nothing, so the
                    // all columns item is selected.
                    if (col.Key == columnKey)
                    {
                        itemSelected = item;
                    }
                }
            }
            // The all columns item carries a null value, which SaveControlContent turns into an
            // empty key.
            var itemAll = comboColumns.Items.Add(DlgCPGridEXFindStrings.AllColumns, null);
            if (itemSelected == null)
            {
                itemSelected = itemAll;
            }
            comboColumns.SelectedItem = itemSelected;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Any change to the criteria hides the not found message, since that message refers to the
        /// previous search.
        /// </summary>
        private void comboColumns_SelectedValueChanged(object sender, EventArgs e)
        {
            labelNotFound.Visible = false;
        }

        private void checkMatchCase_CheckedChanged(object sender, EventArgs e)
        {
            labelNotFound.Visible = false;
        }

        private void checkMatchWholeContent_CheckedChanged(object sender, EventArgs e)
        {
            labelNotFound.Visible = false;
        }

        private void checkSearchUp_CheckedChanged(object sender, EventArgs e)
        {
            labelNotFound.Visible = false;
        }

        private void editFind_TextChanged(object sender, EventArgs e)
        {
            buttonFind.Enabled = !String.IsNullOrEmpty(editFind.Text);
            buttonReplace.Enabled = !String.IsNullOrEmpty(editFind.Text);
            buttonReplaceAll.Enabled = !String.IsNullOrEmpty(editFind.Text);

            labelNotFound.Visible = false;
            // A new search text drops the last match, so Replace searches again before replacing.
            textFound = false;
        }

        private void editReplace_TextChanged(object sender, EventArgs e)
        {
            labelNotFound.Visible = false;
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // Saving first keeps the settings for the next opening even when the user only
            // searches.
            SaveControlContent();
            textFound = columnKey != "" ? grid.Find(searchedText, columnKey, matchCase, matchWholeWord, searchUp) : grid.FindAllColumns(searchedText, matchCase, matchWholeWord, searchUp);
            labelNotFound.Visible = !textFound;
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            // Replace -> Somente substitui o ultimo valor encontrado pelo usuario ao pressionar o botão Buscar 
            // Cursor do mouse em modo de espera
            Cursor = Cursors.WaitCursor;

            // Salva as informações digitadas pelo usuario
            SaveControlContent();

            // Se não tem um texto sendo buscado realiza a busca e verifica se exite o texto que o usuario esta solicitando para substituir
            if (!textFound) textFound = columnKey != "" ? grid.Find(searchedText, columnKey, matchCase, matchWholeWord, searchUp) : grid.FindAllColumns(searchedText, matchCase, matchWholeWord, searchUp);

            // Exibe a mensagem de texto nao exite caso não encontre o texto buscado
            labelNotFound.Visible = !textFound;

            // Caso o texto exista substitui pelo valor informado pelo usuario        
            if (textFound) grid.Replace(searchedText, replaceByText, matchCase);
            
            // Mouse normal (sem simbolo de espera)
            Cursor = Cursors.Default;

            // Indica que não tem texto sendo procurado, para quando o usuario pressionar novamente o botão Substituir ele 
            // fazer uma nova busca e confirmar se o texto também esta na grid
            textFound = false;
        }

        private void buttonReplaceAll_Click(object sender, EventArgs e)
        {
            // Replace -> Substitui todos os valores com base no texto buscado que contem na grid    
            // Cursor do mouse em modo de espera 
            Cursor = Cursors.WaitCursor;

            // Salva as informações digitadas pelo usuario
            SaveControlContent();

            // Se não tem um texto sendo buscado realiza a busca e verifica se exite o texto que o usuario esta solicitando para substituir
            if (!textFound)
            {
                // An empty key means the all columns item is selected, so the search spans every
                // column.
                if (columnKey != "")
                {
                    textFound = grid.Find(searchedText, columnKey, matchCase, matchWholeWord, searchUp);
                }
                else
                {
                    textFound = grid.FindAllColumns(searchedText, matchCase, matchWholeWord, searchUp);
                }
            }

            // Exibe a mensagem de texto nao exite caso não encontre o texto buscado
            labelNotFound.Visible = !textFound;

            // Each pass replaces the current match and then searches on from it. The loop stops
            // once a search finds nothing.
            while(textFound)
            {
                // Caso o texto exista substitui pelo valor informado pelo usuario   
                grid.Replace(searchedText, replaceByText, matchCase);

                // Continua procurando outros valores na grid (procura da posição em diante até não encontrar mais valores)
                if (columnKey != "")
                {   
                    textFound = grid.Find(searchedText, columnKey, matchCase, matchWholeWord, searchUp);
                }
                else
                {
                    textFound = grid.FindAllColumns(searchedText, matchCase, matchWholeWord, searchUp);
                }
            }

            // Mouse normal (sem simbolo de espera)
            Cursor = Cursors.Default;

            // Indica que não tem texto sendo procurado, para quando o usuario pressionar novamente o botão Substituir ele 
            // fazer uma nova busca e confirmar se o texto também esta na grid
            textFound = false;
        }

        private void SaveControlContent()
        {
            // Convert.ToString gives an empty string for the null value of the all columns item.
            columnKey = Convert.ToString(comboColumns.SelectedValue);
            searchedText = editFind.Text;
            replaceByText = editReplace.Text;
            matchCase = checkMatchCase.Checked;
            matchWholeWord = checkMatchWholeContent.Checked;
            searchUp = checkSearchUp.Checked;
        }
    }

}
