using System;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Main DP dialog that provides a GUI in Microstation
    /// </summary>
    sealed partial class MainForm : Bentley.MicroStation.WinForms.Adapter
    {
        #region Code for handling events relating to font lists

        /// <summary>
        /// Moves the selected font map down one level in the database.  Do not call
        /// this method if none or more than one font maps are selected
        /// </summary>
        private void buttonMoveDownFontMap_Click(object sender, EventArgs e)
        {
            // SelectedIndices[0] throws when nothing is selected, so the caller must enable this
            // button only when exactly one font map is selected.
            int     selectedFontMapIndex = MyApp.Form.listViewFontMaps.SelectedIndices[0];
            int     numberOfFontMaps = MyApp.Form.listViewFontMaps.Items.Count;
            int     sourceIndex, destinationIndex;
            int     temp;

            // Do not performing anything if we're already at the bottom.

            if (selectedFontMapIndex == (numberOfFontMaps-1))
            {
                return;
            }
            sourceIndex = selectedFontMapIndex;
            destinationIndex = sourceIndex + 1;

            // Only the Tag values trade places; the items stay where they are and each Tag is an
            // int, so the cast fails if any item holds a Tag of another type.
            temp = (int)MyApp.Form.listViewFontMaps.Items[sourceIndex].Tag;
            MyApp.Form.listViewFontMaps.Items[sourceIndex].Tag = MyApp.Form.listViewFontMaps.Items[destinationIndex].Tag;
            MyApp.Form.listViewFontMaps.Items[destinationIndex].Tag = temp;

            // Both swapped rows are refreshed from the document so their text follows the new Tag
            // order.
            SetFontMapListIndexFromDocument(sourceIndex);
            SetFontMapListIndexFromDocument(destinationIndex);

            // Selection moves with the font map, so pressing the button again keeps moving the
            // same entry down.
            MyApp.Form.listViewFontMaps.Items[sourceIndex].Selected = false;
            MyApp.Form.listViewFontMaps.Items[destinationIndex].Selected = true;
        }
        #endregion

        #region Code for handling events relating to programs array

        /// <summary>
        /// Called when one of the define programs checkbox is toggled.  We can prevent the user 
        /// from unchecking the box and messing up the program in the middle of editing it.
        /// </summary>
        private void checkBoxDefinePrograms_CheckedChanged(object sender, EventArgs e)
        {
            DialogResult        result;

            // CheckedChanged also fires while the form is being filled in; without this guard,
            // loading a document would clear its program list.
            if (!m_isFormInitialized)
            {
                return;
            }

            if (!checkBoxDefinePrograms.Checked)
            {
                // ask to verify
                if (listViewPrograms.Items.Count > 0)
                {
                    // The prompt is skipped when the list is already empty, since there is nothing
                    // to lose.
                    result = MessageBox.Show(MyApp.GetLocalizedString("ConfirmDeleteAllPrograms"), MyApp.GetLocalizedString("AppTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        // Putting the box back to checked raises this handler again, which reloads
                        // the programs from the document through the else branch.
                        checkBoxDefinePrograms.Checked = true;
                        return;
                    }
                }

                listViewPrograms.Items.Clear();

                // With no document instance only the list view is cleared, and the enabled states
                // are left as they were.
                if (null == MyApp.Doc.Instance)
                {
                    return;
                }

                // The document's Programs array is emptied too, so unchecking the box removes the
                // programs from the configuration, not only from the view.
                IECArrayValue programArray = (IECArrayValue)MyApp.Doc.Instance.GetPropertyValue("Programs");
                if (null != programArray && !programArray.IsNull)
                    programArray.Clear();
            }
            else
            {
                SetProgramsFromDocument();
            }

            setProgramsEnabledStates();
        }

        /// <summary>
        /// Called when the user double-clicks the programs list view
        /// </summary>
        private void listViewPrograms_DoubleClick(object sender, EventArgs e)
        {
            if (listViewPrograms.SelectedIndices.Count == 1)
                buttonEditProgram_Click(null, null);
        }


        /// <summary>
        /// Called when the program listview selection changes
        /// </summary>
        private void listViewPrograms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // set the enabled states of command buttons on the form
            if (!m_isFormInitialized)
            {
                return;
            }

            setProgramsEnabledStates();
        }


        /// <summary>
        /// Edits the selected program.
        /// Do not call this method if none or more than one programs are selected
        /// </summary>
        private void buttonEditProgram_Click(object sender, EventArgs e)
        {
            // The edit form is given false and the add form true; the form itself is left to find
            // the selected program and to refresh the list.
            using (ProgramEditForm programForm = new ProgramEditForm(false))
            {
                programForm.ShowDialog();
            }
        }


        /// <summary>
        /// Adds a new program
        /// </summary>
        private void buttonAddProgram_Click(object sender, EventArgs e)
        {
            using (ProgramEditForm programForm = new ProgramEditForm(true))
            {
                programForm.ShowDialog();
            }
        }

        /// <summary>
        /// Removes the selected programs
        /// </summary>
        private void buttonRemoveProgram_Click(object sender, EventArgs e)
        {
            DialogResult    result;

            result = MessageBox.Show(MyApp.GetLocalizedString("ConfirmDeletePrograms"), MyApp.GetLocalizedString("AppTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }

            // The array is re-sorted before removal so that its positions line up with the list
            // view rows; RemoveAt uses the row index directly as the array index.
            MyApp.Doc.ResortProgramsArray();
            IECArrayValue programArray = (IECArrayValue)MyApp.Doc.Instance.GetPropertyValue("Programs");
            if (null == programArray || programArray.IsNull)
            {
                return;
            }

            // iterate backwards so that when an object is deleted, it doesn't upset the array order
            for (int index = listViewPrograms.Items.Count-1; index >= 0; index--)
            {
                if (MyApp.Form.listViewPrograms.Items[index].Selected)
                {
                    programArray.RemoveAt(index);
                }
            }

            // The list is rebuilt from the document because the rows that remain have shifted.
            SetProgramsFromDocument();

            // Once the last program is removed the box unchecks itself; by then the list is empty,
            // so no confirmation is shown.
            checkBoxDefinePrograms.Checked = (listViewPrograms.Items.Count > 0);
            setProgramsEnabledStates();
        }


        /// <summary>
        /// Moves the selected program up one level in the database
        /// </summary>
        private void buttonMoveUpProgram_Click(object sender, EventArgs e)
        {
            // As with the font maps, exactly one program must be selected or this throws.
            int     selectedProgramIndex = MyApp.Form.listViewPrograms.SelectedIndices[0];
            int     sourceIndex, destinationIndex;
            int     temp;

            // do nothing if we're at the top
            if (selectedProgramIndex == 0)
            {
                return;
            }

            sourceIndex = selectedProgramIndex;
            destinationIndex = sourceIndex - 1;

            // Swapping the Tags swaps which document entry each row shows, and
            // SetProgramListIndexFromDocument redraws both rows from it.
            temp = (int)MyApp.Form.listViewPrograms.Items[sourceIndex].Tag;
            MyApp.Form.listViewPrograms.Items[sourceIndex].Tag = MyApp.Form.listViewPrograms.Items[destinationIndex].Tag;
            MyApp.Form.listViewPrograms.Items[destinationIndex].Tag = temp;

            SetProgramListIndexFromDocument(sourceIndex);
            SetProgramListIndexFromDocument(destinationIndex);

            MyApp.Form.listViewPrograms.Items[sourceIndex].Selected = false;
            MyApp.Form.listViewPrograms.Items[destinationIndex].Selected = true;
        }


        /// <summary>
        /// Moves the selected program down one level in the database
        /// </summary>
        private void buttonMoveDownProgram_Click(object sender, EventArgs e)
        {
            int selectedProgramIndex = MyApp.Form.listViewPrograms.SelectedIndices[0];
            int numberOfPrograms = MyApp.Form.listViewPrograms.Items.Count;

            // do nothing if we're at the end
            if (selectedProgramIndex == (numberOfPrograms - 1))
            {
                return;
            }

            int sourceIndex = selectedProgramIndex;
            int destinationIndex = sourceIndex + 1;

            int temp = (int)MyApp.Form.listViewPrograms.Items[sourceIndex].Tag;
            MyApp.Form.listViewPrograms.Items[sourceIndex].Tag = MyApp.Form.listViewPrograms.Items[destinationIndex].Tag;
            MyApp.Form.listViewPrograms.Items[destinationIndex].Tag = temp;

            SetProgramListIndexFromDocument(sourceIndex);
            SetProgramListIndexFromDocument(destinationIndex);

            MyApp.Form.listViewPrograms.Items[sourceIndex].Selected = false;
            MyApp.Form.listViewPrograms.Items[destinationIndex].Selected = true;
        }

        #endregion
    }
}
