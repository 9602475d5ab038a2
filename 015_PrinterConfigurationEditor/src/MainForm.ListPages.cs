/*
 * Fills the main form's list pages from the printer configuration document held by MyApp.Doc, and
 * turns clicks on those pages into edits of that document's arrays. Each list row stores in its
 * Tag the array index of the document entry it shows, and row refreshes, removals and moves go
 * back through that index. Full reloads go through SetFromDocument, which clears
 * m_isFormInitialized first so that the CheckedChanged and SelectedIndexChanged handlers fired
 * during the reload return at once, and sets it again at the end. Each page has a Define check
 * box: unchecking it empties the list and the matching document array after a confirmation, and
 * checking it reloads the page. A set...EnabledStates method then matches the page's buttons to
 * the check box and the current selection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.MicroStation.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Schema;
using System.Collections.Generic;

namespace PrinterConfigurationEditor
{
    internal sealed partial class MainForm : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Rebuilds the font map list from the document's FontMaps array. The page is offered only
        /// for the PostScript and PostScriptFile drivers.
        /// </summary>
        internal void SetFontMapsFromDocument()
        {
            // The list is cleared before any test, so a non-PostScript driver or a missing
            // instance leaves it empty.
            listViewFontMaps.Items.Clear();

            if (MyApp.Doc.PrinterDriver != PrinterDriver.PostScript && MyApp.Doc.PrinterDriver != PrinterDriver.PostScriptFile)
            {
                // Under other drivers the box is forced off and locked. If the box was checked and
                // the form is initialized, this raises checkBoxDefineFontMaps_CheckedChanged. That
                // handler finds the list already empty, so it skips its prompt and clears the
                // document's FontMaps array.
                checkBoxDefineFontMaps.Checked = false;
                checkBoxDefineFontMaps.Enabled = false;
            }
            else
            {
                checkBoxDefineFontMaps.Enabled = true;
                IECInstance pcInstance = MyApp.Doc.Instance;
                // Returning here also skips setFontMapsEnabledStates at the end, so the page
                // controls keep their previous enabled states.
                if (null == pcInstance)
                    return;

                IECPropertyValue fontMaps = pcInstance.GetPropertyValue("FontMaps");
                if (null != fontMaps && !fontMaps.IsNull)
                {
                    IECValueContainer fontMapsArrayValue = fontMaps.ContainedValues;
                    // Null or null-valued elements get no row, so a row's position and its
                    // element's array index can differ once an element is skipped.
                    IEnumerator fmArrayEnumerator = fontMapsArrayValue.GetEnumerator(false);
                    while (null != fmArrayEnumerator && fmArrayEnumerator.MoveNext())
                    {
                        IECPropertyValue fm = (IECPropertyValue)fmArrayEnumerator.Current;
                        if (null != fm && !fm.IsNull)
                        {
                            string[] rowStrings = this.GetFontMapRowStringsFromDocument(fm.ArrayIndex);
                            ListViewItem listItem = new ListViewItem(rowStrings);
                            // The Tag keeps the element's array index for later refreshes and
                            // moves. For example, if element 1 is null, the second row shows
                            // element 2 and its Tag is 2.
                            listItem.Tag = fm.ArrayIndex;
                            listViewFontMaps.Items.Add(listItem);
                        }
                    }
                }
                // Only during a full reload does the check box follow the data, turning on when at
                // least one row was added. Later calls leave the user's choice as it is. The
                // handlers return early while the flag is false, so this assignment neither
                // prompts nor clears anything.
                if (!this.m_isFormInitialized)
                    checkBoxDefineFontMaps.Checked = 0 < listViewFontMaps.Items.Count;
            }
            setFontMapsEnabledStates();
        }

        /// <summary>
        /// Builds the five cell texts for one Programs entry by reading "Programs[i].Field" paths
        /// from the instance. SetProgramsFromDocument uses them to create rows, and
        /// SetProgramListIndexFromDocument uses them to rewrite an existing row.
        /// </summary>
        internal string[] GetProgramRowStringsFromDocument(int instanceArrayIndex)
        {
            IECInstance pcInstance = MyApp.Doc.Instance;
            IECPropertyValue v;

            // Keep the order of columns consistent
            string[] subItems = new string[5];
            // For index 2 the prefix is "Programs[2].", so the first lookup reads
            // "Programs[2].Command".
            string prefix = String.Format("Programs[{0}].", instanceArrayIndex);

            // This read has no null check, unlike the fields after it. A loaded instance with a
            // Programs element at this index is therefore a precondition.
            v = pcInstance.GetPropertyValue(prefix + "Command");
            subItems[0] = v.StringValue;

            v = pcInstance.GetPropertyValue(prefix + "ExecuteWhen");
            if (null != v && !v.IsNull)
            {
                // Only the values 0 and 1 have display texts. Any other value, like a null or
                // absent property, leaves column 1 unset.
                switch (v.IntValue)
                {
                    case 0:
                        subItems[1] = MyApp.GetLocalizedString("EnumValueExecuteWhen0");
                        break;
                    case 1:
                        subItems[1] = MyApp.GetLocalizedString("EnumValueExecuteWhen1");
                        break;
                }
            }

            v = pcInstance.GetPropertyValue(prefix + "DisplayAlert");
            if (null != v && !v.IsNull)
            {
                // Any integer other than 1, not only 0, leaves the cell unset. WaitForCompletion
                // below follows the same rule.
                if (1 == v.IntValue)
                    subItems[2] = MyApp.GetLocalizedString("True");  // else leave it empty for False
            }

            v = pcInstance.GetPropertyValue(prefix + "WaitForCompletion");
            if (null != v && !v.IsNull)
            {
                if (1 == v.IntValue)
                    subItems[3] = MyApp.GetLocalizedString("True");  // else leave it empty for False
            }

            v = pcInstance.GetPropertyValue(prefix + "TimeoutSec");
            // A TimeoutSec of 30, for example, gives "30", a space and the localized "Sec" text. A
            // null value leaves column 4 unset.
            if (null != v && !v.IsNull)
                subItems[4] = v.IntValue.ToString() + " " + MyApp.GetLocalizedString("Sec");

            return subItems;
        }

        /// <summary>
        /// Rewrites the cells of an existing program row in place, so the row keeps its position
        /// and selection. The row is identified by its list position, and its Tag names the array
        /// element to read.
        /// </summary>
        internal void SetProgramListIndexFromDocument(int listViewIndex)
        {
            // The Tag must hold a boxed int, as SetProgramsFromDocument stores it, or this cast
            // throws.
            int instanceArrayIndex = (int)listViewPrograms.Items[listViewIndex].Tag;
            string[] subItems = this.GetProgramRowStringsFromDocument(instanceArrayIndex);

            ListViewItem listItem = listViewPrograms.Items[listViewIndex];
            // Rows built from the five-string array in SetProgramsFromDocument have exactly these
            // five sub-items.
            listItem.SubItems[0].Text = subItems[0];
            listItem.SubItems[1].Text = subItems[1];
            listItem.SubItems[2].Text = subItems[2];
            listItem.SubItems[3].Text = subItems[3];
            listItem.SubItems[4].Text = subItems[4];
        }

        /// <summary>
        /// Applies the enumeration used for font maps to the Programs array, without a driver test.
        /// Each non-null element becomes a row tagged with its array index.
        /// </summary>
        internal void SetProgramsFromDocument()
        {
            // The list is cleared before the instance test, so an unloaded document shows an empty
            // list. The early return then skips the enabled-state refresh.
            listViewPrograms.Items.Clear();
            IECInstance pcInstance = MyApp.Doc.Instance;
            // Make sure we're not trying to load a file if Doc is not ready.
            if (null == pcInstance)
                return;

            IECPropertyValue programs = pcInstance.GetPropertyValue("Programs");
            if (null != programs && !programs.IsNull)
            {
                IECValueContainer programsArrayValue = programs.ContainedValues;
                IEnumerator pArrayEnumerator = programsArrayValue.GetEnumerator(false);
                while (null != pArrayEnumerator && pArrayEnumerator.MoveNext())
                {
                    IECPropertyValue p = (IECPropertyValue)pArrayEnumerator.Current;
                    if (null != p && !p.IsNull)
                    {
                        string[] rowStrings = this.GetProgramRowStringsFromDocument(p.ArrayIndex);
                        ListViewItem listItem = new ListViewItem(rowStrings);
                        listItem.Tag = p.ArrayIndex;
                        listViewPrograms.Items.Add(listItem);
                    }
                }
            }
            // As with font maps, the check box follows the data only during a full reload, when
            // the handlers are inert.
            if (!this.m_isFormInitialized)
                checkBoxDefinePrograms.Checked = 0 < listViewPrograms.Items.Count;
            setProgramsEnabledStates();
        }

        /// <summary>
        /// Picks one of three localized title templates. An untitled document uses TitleFileEditor
        /// with the localized "Untitled" name. A titled document with no FileHfs shows the plain
        /// AppTitle text. Otherwise the read-only or normal template gets the file's base name. The
        /// second format argument is "*" while the document is dirty and empty otherwise.
        /// </summary>
        internal void SetTitle()
        {
            if (MyApp.Doc.IsUntitled)
            {
                Text = String.Format(
                    MyApp.GetLocalizedString("TitleFileEditor"),
                    MyApp.GetLocalizedString("Untitled"),
                    MyApp.Doc.IsDirty ? "*" : String.Empty
                    );
            }
            else
            {
                if (null == MyApp.Doc.FileHfs)
                {
                    // String.Format with no arguments only returns the template, with any escaped
                    // braces resolved.
                    Text = String.Format(MyApp.GetLocalizedString("AppTitle"));
                }
                else
                {
                    if (MyApp.Doc.IsReadOnly)
                    {
                        Text = String.Format(
                            MyApp.GetLocalizedString("TitleFileEditorReadOnly"), 
                            MyApp.Doc.FileBaseName,
                            MyApp.Doc.IsDirty ? "*" : String.Empty
                            );
                    }
                    else
                    {
                        Text = String.Format(
                            MyApp.GetLocalizedString("TitleFileEditor"),
                            MyApp.Doc.FileBaseName,
                            MyApp.Doc.IsDirty ? "*" : String.Empty
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the whole form from MyApp.Doc: the title, the Save menu, the header labels and
        /// the comments, then the base properties, then each list page in turn.
        /// </summary>
        internal void SetFromDocument()
        {
            // Clearing the flag makes every CheckedChanged and SelectedIndexChanged handler in
            // this file return at once while lists and boxes are refilled. It also lets the
            // Set...FromDocument methods set each Define box from the data.
            m_isFormInitialized = false;
            SetTitle();

            // Save stays disabled for untitled and read-only documents.
            menuItemFileSave.Enabled = (!MyApp.Doc.IsReadOnly && !MyApp.Doc.IsUntitled);

            IECInstance pcInstance = MyApp.Doc.Instance;

            // Make sure we're not trying to load a file if Doc is not ready.
            if (null == pcInstance)
            {
                // With no instance the tabs are hidden and the flag stays false. The page handlers
                // remain inert until a later reload finds a loaded instance.
                tabControl.Visible = false;
                return;
            }
            tabControl.Visible = true;

            if (MyApp.Doc.IsUntitled)
            {
                labelFileName.Text = MyApp.GetLocalizedString("Untitled");
            }
            else
            {
                labelFileName.Text = MyApp.Doc.FileHfs;
            }

            // Known drivers get their long name from PrinterConfigurationUtil. Only the Unknown
            // value falls back to the raw driver text.
            if (MyApp.Doc.PrinterDriver == PrinterDriver.Unknown)
            {
                string unknownDriverDisplayString = MyApp.GetLocalizedString("UnknownDriver");
                // Sandwiching MyApp.Doc.DriverStr (likely from external .pc file) into a string from our resources file
                labelDriverLongName.Text = String.Format(unknownDriverDisplayString, MyApp.Doc.DriverStr);
            }
            else
            {
                labelDriverLongName.Text = PrinterConfigurationUtil.GetDriverLongNameFromEnum(MyApp.Doc.PrinterDriver);
            }

            IECPropertyValue pcComments = pcInstance.GetPropertyValue("Comments");
            // If the box's text changes here, richTextBoxComments_TextChanged runs. When the
            // stored value is put back unchanged, nothing is written. When Comments is null, the
            // box is set to empty and the handler then writes an empty string into the null
            // property.
            if (null != pcComments && !pcComments.IsNull)
            {
                richTextBoxComments.Text = pcComments.StringValue;
            }
            else
            {
                richTextBoxComments.Text = String.Empty;
            }

            // The base property pane is reloaded before the list pages. The flag is set back only
            // after the last list, so none of their check box assignments can trigger the clearing
            // prompts.
            PropertyPaneBaseProperties.ReloadProperties();
            SetFormsFromDocument();
            SetColorMapsFromDocument();
            SetWeightMapsFromDocument();
            SetStylesFromDocument();
            SetFontMapsFromDocument();
            SetProgramsFromDocument();
            m_isFormInitialized = true;
        }

        /// <summary>
        /// Copies the comments box into the document's Comments property through the indexer, so a
        /// loaded instance is assumed. The write happens only when the property is null or differs,
        /// so text equal to the stored value is not assigned again.
        /// </summary>
        private void richTextBoxComments_TextChanged(object sender, EventArgs e)
        {
            IECPropertyValue pcComments = MyApp.Doc.Instance["Comments"];
            if (pcComments.IsNull || richTextBoxComments.Text != pcComments.StringValue)
                pcComments.StringValue = richTextBoxComments.Text;
        }

        /// <summary>
        /// Asks only for a loaded, modified, writable document. Answering No clears the dirty flag
        /// so the same changes are not offered again. Answering Yes saves in place, or through Save
        /// As for an untitled document; only a save that succeeds clears the flag.
        /// </summary>
        private void PromptForSaveIfDirty()
        {
            if (!MyApp.Doc.IsLoaded || !MyApp.Doc.IsDirty || MyApp.Doc.IsReadOnly)
                return;

            DialogResult result = MessageBox.Show(
                MyApp.GetLocalizedString("ConfirmSaveBeforeContinue"),
                MyApp.GetLocalizedString("AppTitle"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                MyApp.Doc.ClearDirtyFlag();
                return;
            }

            // The save handlers are called directly, with this form as sender and a fresh
            // EventArgs.
            EventArgs myEventArgs = new EventArgs();
            if (!MyApp.Doc.IsUntitled)
                menuItemFileSave_Click(this, myEventArgs);
            else
                menuItemFileSaveAs_Click(this, myEventArgs);
        }

        /// <summary>
        /// e.Cancel is left unchanged, so closing continues after the prompt whichever button is
        /// chosen.
        /// </summary>
        private void MainForm_Closing(object sender, CancelEventArgs e)
        {
            PromptForSaveIfDirty();
        }

        /// <summary>
        /// Once the main form has closed, the application is ended through MyApp.App.
        /// </summary>
        private void MainForm_Closed(object sender, EventArgs e)
        {
            MyApp.App.Exit();
        }

        /// <summary>
        /// Editing color maps needs the Define box on and at least one selected row. With the box
        /// off, both the list and the button are disabled.
        /// </summary>
        private void setColorMapEnabledStates()
        {
            if (!checkBoxDefineColorMaps.Checked)
            {
                listViewColorMaps.Enabled = false;
                buttonEditColorMaps.Enabled = false;
            }
            else
            {
                listViewColorMaps.Enabled = true;
                buttonEditColorMaps.Enabled = (0 < listViewColorMaps.SelectedIndices.Count);
            }
        }

        /// <summary>
        /// Runs only after initialization. Unchecking with rows present asks first. Yes empties the
        /// list and then the document's ColorMaps array. Checking reloads the rows from the
        /// document.
        /// </summary>
        private void checkBoxDefineColorMaps_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial app start
                return;

            if (!checkBoxDefineColorMaps.Checked)
            {
                if (0 < listViewColorMaps.Items.Count)
                {
                    // Prompt to lose data
                    DialogResult result = MessageBox.Show(
                        MyApp.GetLocalizedString("ConfirmDeleteAllColorMaps"),
                        MyApp.GetLocalizedString("AppTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        // Re-checking the box re-enters this handler with Checked true. That call
                        // reloads the list from the untouched document and refreshes the enabled
                        // states, so returning here is enough.
                        checkBoxDefineColorMaps.Checked = true;
                        return;
                    }
                }

                // Clear the ListView
                listViewColorMaps.Items.Clear();

                // Clear the underlying PCF array
                IECInstance pcInstance = MyApp.Doc.Instance;
                // The list is already empty at this point, so with no instance the page shows
                // nothing while the document is left as it was.
                if (null == pcInstance)
                    return;
                IECArrayValue cmArray = (IECArrayValue)(pcInstance.GetPropertyValue("ColorMaps"));
                if (null != cmArray && !cmArray.IsNull)
                {
                    // Clear empties the array in place. Checking the box again later reloads from
                    // this now empty array, so the old entries do not come back.
                    cmArray.Clear();
                }
            }
            else
            {
                // Checking only reloads existing entries from the document. It creates none.
                SetColorMapsFromDocument();

            }
            setColorMapEnabledStates();
        }

        private void listViewColorMaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes raised while the lists are refilled are ignored. SetFromDocument's
            // calls refresh the states at the end.
            if (!this.m_isFormInitialized) // Initial form load
                return;
            setColorMapEnabledStates();
        }

        private void buttonEditColorMaps_Click(object sender, EventArgs e)
        {
            // Edit background color map or regular color map?
            if (1 == listViewColorMaps.SelectedIndices.Count && 255 == listViewColorMaps.SelectedIndices[0])
            {
                BackgroundColorMapEditForm bcmEditForm = new BackgroundColorMapEditForm();
                // ShowDialog blocks until the dialog closes. A form shown modally is not disposed
                // on close, so Dispose releases it here.
                bcmEditForm.ShowDialog();
                bcmEditForm.Dispose();
            }
            else
            {
                ColorMapEditForm cmEditForm = new ColorMapEditForm();
                cmEditForm.ShowDialog();
                cmEditForm.Dispose();
            }
        }

        private void listViewColorMaps_DoubleClick(object sender, EventArgs e)
        {
            // The editor opens only when there is a selection, which matches when the Edit button
            // is enabled. Null sender and args are passed because the handler does not read them.
            if (0 < listViewColorMaps.SelectedIndices.Count)
            {
                buttonEditColorMaps_Click(null, null);
            }
        }

        /// <summary>
        /// Uses the same rule as color maps: the box must be on and at least one row selected for
        /// Edit.
        /// </summary>
        private void setWeightMapEnabledStates()
        {
            if (!checkBoxDefineWeightMaps.Checked)
            {
                listViewWeightMaps.Enabled = false;
                buttonEditWeightMaps.Enabled = false;
            }
            else
            {
                listViewWeightMaps.Enabled = true;
                buttonEditWeightMaps.Enabled = (0 < listViewWeightMaps.SelectedIndices.Count);
            }
        }

        /// <summary>
        /// Uses the same rule for styles: with the box on, Edit needs any selection.
        /// </summary>
        private void setStylesEnabledStates()
        {
            if (!checkBoxDefineStyles.Checked)
            {
                listViewStyles.Enabled = false;
                buttonEditStyles.Enabled = false;
            }
            else
            {
                listViewStyles.Enabled = true;
                buttonEditStyles.Enabled = (0 < listViewStyles.SelectedIndices.Count);
            }
        }

        /// <summary>
        /// On the Forms page, Add is available whenever the box is on, and Edit and Remove need any
        /// selection. The move buttons need exactly one selected row and are limited at the ends.
        /// With 4 rows, row 0 allows only Down, row 3 only Up, and rows 1 or 2 both.
        /// </summary>
        private void setFormsEnabledStates()
        {
            if (!checkBoxDefineForms.Checked)
            {
                listViewForms.Enabled = false;
                buttonEditForms.Enabled = false;
                buttonAddForm.Enabled = false;
                buttonRemoveForm.Enabled = false;
                buttonMoveFormUp.Enabled = false;
                buttonMoveFormDown.Enabled = false;
            }
            else
            {
                listViewForms.Enabled = true;
                buttonAddForm.Enabled = true;
                if (0 < listViewForms.SelectedIndices.Count)
                {
                    // Unlike font maps and programs, Edit stays enabled while several rows are
                    // selected.
                    buttonEditForms.Enabled = true;
                    buttonRemoveForm.Enabled = true;

                    if (1 == listViewForms.SelectedIndices.Count)
                    {
                        // With a single row, index 0 is also the last index. This first test wins,
                        // so Down is enabled and buttonMoveFormDown_Click then returns at its own
                        // end check.
                        if (0 == listViewForms.SelectedIndices[0])
                        {
                            buttonMoveFormUp.Enabled = false;
                            buttonMoveFormDown.Enabled = true;
                        }
                        else if (listViewForms.SelectedIndices[0] == listViewForms.Items.Count - 1)
                        {
                            buttonMoveFormUp.Enabled = true;
                            buttonMoveFormDown.Enabled = false;
                        }
                        else
                        {
                            buttonMoveFormUp.Enabled = true;
                            buttonMoveFormDown.Enabled = true;
                        }
                    }
                    else
                    {
                        // With several rows selected, only Edit and Remove remain active.
                        buttonMoveFormUp.Enabled = false;
                        buttonMoveFormDown.Enabled = false;
                    }
                }
                else
                {
                    buttonEditForms.Enabled = false;
                    buttonRemoveForm.Enabled = false;
                    buttonMoveFormUp.Enabled = false;
                    buttonMoveFormDown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Follows the Forms pattern, except that Edit also needs exactly one selected row.
        /// listViewFontMaps_DoubleClick applies the same single-row rule.
        /// </summary>
        internal void setFontMapsEnabledStates()
        {
            if (!checkBoxDefineFontMaps.Checked)
            {
                listViewFontMaps.Enabled = false;
                buttonEditFontMap.Enabled = false;
                buttonAddFontMap.Enabled = false;
                buttonRemoveFontMap.Enabled = false;
                buttonMoveUpFontMap.Enabled = false;
                buttonMoveDownFontMap.Enabled = false;
            }
            else
            {
                listViewFontMaps.Enabled = true;
                buttonAddFontMap.Enabled = true;
                if (0 < listViewFontMaps.SelectedIndices.Count)
                {
                    buttonRemoveFontMap.Enabled = true;

                    if (1 == listViewFontMaps.SelectedIndices.Count)
                    {
                        buttonEditFontMap.Enabled = true;
                        if (0 == listViewFontMaps.SelectedIndices[0])
                        {
                            buttonMoveUpFontMap.Enabled = false;
                            buttonMoveDownFontMap.Enabled = true;
                        }
                        else if (listViewFontMaps.SelectedIndices[0] == listViewFontMaps.Items.Count - 1)
                        {
                            buttonMoveUpFontMap.Enabled = true;
                            buttonMoveDownFontMap.Enabled = false;
                        }
                        else
                        {
                            buttonMoveUpFontMap.Enabled = true;
                            buttonMoveDownFontMap.Enabled = true;
                        }
                    }
                    else
                    {
                        // With several rows selected, only Remove remains active.
                        buttonEditFontMap.Enabled = false;
                        buttonMoveUpFontMap.Enabled = false;
                        buttonMoveDownFontMap.Enabled = false;
                    }
                }
                else
                {
                    buttonEditFontMap.Enabled = false;
                    buttonRemoveFontMap.Enabled = false;
                    buttonMoveUpFontMap.Enabled = false;
                    buttonMoveDownFontMap.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Programs follow the font map rules: Remove works for any selection, while Edit and the
        /// moves need a single row. A lone row counts as the first row, so Up is off and Down is
        /// on.
        /// </summary>
        internal void setProgramsEnabledStates()
        {
            if (!checkBoxDefinePrograms.Checked)
            {
                listViewPrograms.Enabled = false;
                buttonEditProgram.Enabled = false;
                buttonAddProgram.Enabled = false;
                buttonRemoveProgram.Enabled = false;
                buttonMoveUpProgram.Enabled = false;
                buttonMoveDownProgram.Enabled = false;
            }
            else
            {
                listViewPrograms.Enabled = true;
                buttonAddProgram.Enabled = true;
                if (0 < listViewPrograms.SelectedIndices.Count)
                {
                    buttonRemoveProgram.Enabled = true;

                    if (1 == listViewPrograms.SelectedIndices.Count)
                    {
                        buttonEditProgram.Enabled = true;
                        if (0 == listViewPrograms.SelectedIndices[0])
                        {
                            buttonMoveUpProgram.Enabled = false;
                            buttonMoveDownProgram.Enabled = true;
                        }
                        else if (listViewPrograms.SelectedIndices[0] == listViewPrograms.Items.Count - 1)
                        {
                            buttonMoveUpProgram.Enabled = true;
                            buttonMoveDownProgram.Enabled = false;
                        }
                        else
                        {
                            buttonMoveUpProgram.Enabled = true;
                            buttonMoveDownProgram.Enabled = true;
                        }
                    }
                    else
                    {
                        buttonEditProgram.Enabled = false;
                        buttonMoveUpProgram.Enabled = false;
                        buttonMoveDownProgram.Enabled = false;
                    }
                }
                else
                {
                    buttonEditProgram.Enabled = false;
                    buttonRemoveProgram.Enabled = false;
                    buttonMoveUpProgram.Enabled = false;
                    buttonMoveDownProgram.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Mirrors the color map handler for the WeightMaps array. The one difference is that
        /// checking the box first calls PrepareWeightMapsForEditing(true).
        /// </summary>
        private void checkBoxDefineWeightMaps_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial app start
                return;

            if (!checkBoxDefineWeightMaps.Checked)
            {
                if (0 < listViewWeightMaps.Items.Count)
                {
                    // Prompt to lose data
                    DialogResult result = MessageBox.Show(
                        MyApp.GetLocalizedString("ConfirmDeleteAllWeightMaps"),
                        MyApp.GetLocalizedString("AppTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        // Re-checking re-enters this handler through the checked branch, so
                        // PrepareWeightMapsForEditing and the reload also run after a No answer.
                        checkBoxDefineWeightMaps.Checked = true;
                        return;
                    }
                }

                // Clear the ListView
                listViewWeightMaps.Items.Clear();

                // Clear the underlying PCF array
                IECInstance pcInstance = MyApp.Doc.Instance;
                if (null == pcInstance)
                    return;
                IECArrayValue wmArray = (IECArrayValue)(pcInstance.GetPropertyValue("WeightMaps"));
                if (null != wmArray && !wmArray.IsNull)
                {
                    wmArray.Clear();
                }
            }
            else
            {
                // Runs before the reload whenever the box becomes checked, so the rows reflect the
                // document as left by this call.
                MyApp.Doc.PrepareWeightMapsForEditing(true);
                SetWeightMapsFromDocument();
            }
            setWeightMapEnabledStates();
        }

        private void listViewWeightMaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial form load
                return;
            setWeightMapEnabledStates();
        }

        /// <summary>
        /// Opens the weight map dialog modally without passing it the selection, then disposes it.
        /// </summary>
        private void buttonEditWeightMaps_Click(object sender, EventArgs e)
        {
            WeightMapEditForm wmEditForm = new WeightMapEditForm();
            wmEditForm.ShowDialog();
            wmEditForm.Dispose();
        }

        private void listViewWeightMaps_DoubleClick(object sender, EventArgs e)
        {
            if (0 < listViewWeightMaps.SelectedIndices.Count)
            {
                buttonEditWeightMaps_Click(null, null);
            }
        }

        /// <summary>
        /// Mirrors the color map handler for the Styles array. The list and the array are cleared
        /// only after a Yes answer, or at once when the list is empty.
        /// </summary>
        private void checkBoxDefineStyles_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial app start
                return;

            if (!checkBoxDefineStyles.Checked)
            {
                if (0 < listViewStyles.Items.Count)
                {
                    // Prompt to lose data
                    DialogResult result = MessageBox.Show(
                        MyApp.GetLocalizedString("ConfirmDeleteAllStyles"),
                        MyApp.GetLocalizedString("AppTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        checkBoxDefineStyles.Checked = true;
                        return;
                    }
                }

                // Clear the ListView
                listViewStyles.Items.Clear();

                // Clear the underlying PCF array
                IECInstance pcInstance = MyApp.Doc.Instance;
                if (null == pcInstance)
                    return;
                IECArrayValue sArray = (IECArrayValue)(pcInstance.GetPropertyValue("Styles"));
                if (null != sArray && !sArray.IsNull)
                {
                    sArray.Clear();
                }
            }
            else
            {
                SetStylesFromDocument();
            }
            setStylesEnabledStates();
        }

        private void listViewStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial form load
                return;
            setStylesEnabledStates();
        }

        private void buttonEditStyles_Click(object sender, EventArgs e)
        {
            // No selection is handed to the dialog from here.
            StyleEditForm sEditForm = new StyleEditForm();
            sEditForm.ShowDialog();
            sEditForm.Dispose();
        }

        private void listViewStyles_DoubleClick(object sender, EventArgs e)
        {
            if (0 < listViewStyles.SelectedIndices.Count)
            {
                buttonEditStyles_Click(null, null);
            }
        }

        private void listViewForms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped during reload; afterwards the Forms buttons follow the new selection.
            if (!this.m_isFormInitialized) // Initial form load
                return;
            setFormsEnabledStates();
        }

        private void buttonEditForms_Click(object sender, EventArgs e)
        {
            // The same dialog type is used for adding, where buttonAddForm_Click passes true. This
            // handler passes false and no selection.
            PaperSizeEditForm pgEditForm = new PaperSizeEditForm(false);
            pgEditForm.ShowDialog();
            pgEditForm.Dispose();
        }

        private void buttonAddForm_Click(object sender, EventArgs e)
        {
            PaperSizeEditForm pgEditForm = new PaperSizeEditForm(true);
            pgEditForm.ShowDialog();
            pgEditForm.Dispose();
        }

        /// <summary>
        /// Deletes every selected form entry after a confirmation. The deletion goes by list
        /// position, which is why the array is resorted first.
        /// </summary>
        private void buttonRemoveForm_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                MyApp.GetLocalizedString("ConfirmDeleteForms"),
                MyApp.GetLocalizedString("AppTitle"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            // Make sure inner values indices and ListView indices are in sync
            MyApp.Doc.ResortFormsArray();
            IECArrayValue fsArray = (IECArrayValue)(MyApp.Doc.Instance.GetPropertyValue("Forms"));
            if (null == fsArray || fsArray.IsNull)
                return;

            // The loop runs from the last row to the first, so each RemoveAt leaves the positions
            // still to be visited unchanged. With rows 1 and 3 of 5 selected, element 3 goes first
            // and then element 1. In ascending order, removing 1 would shift the old element 3 to
            // position 2.
            for (int i = this.listViewForms.Items.Count - 1; i >= 0; i--)
            {
                if (MyApp.Form.listViewForms.Items[i].Selected)
                {
                    fsArray.RemoveAt(i);
                }
            }
            // The list is rebuilt from the shorter array, and the box turns off when nothing
            // remains. Because the form is initialized, this raises
            // checkBoxDefineForms_CheckedChanged. That handler finds no rows, skips its prompt and
            // clears the already empty array.
            SetFormsFromDocument();
            checkBoxDefineForms.Checked = 0 < listViewForms.Items.Count;
            this.setFormsEnabledStates();
        }

        /// <summary>
        /// Moves the first selected row up by swapping the Tags of it and the row above.
        /// SetFormListIndexFromDocument then refreshes both rows. The document array itself is not
        /// reordered here. Rows 2 and 3 tagged 2 and 3, for example, end up tagged 3 and 2.
        /// </summary>
        private void buttonMoveFormUp_Click(object sender, EventArgs e)
        {
            // Only the first selected index is used. The button is enabled only while a single row
            // is selected.
            int moveUp = MyApp.Form.listViewForms.SelectedIndices[0];
            if (0 == moveUp)
                return;

            int destinationIndex = moveUp - 1;
            int sourceTag = (int)MyApp.Form.listViewForms.Items[moveUp].Tag;
            int destinationTag = (int)MyApp.Form.listViewForms.Items[destinationIndex].Tag;
            MyApp.Form.listViewForms.Items[moveUp].Tag = destinationTag;
            MyApp.Form.listViewForms.Items[destinationIndex].Tag = sourceTag;
            this.SetFormListIndexFromDocument(moveUp);
            this.SetFormListIndexFromDocument(destinationIndex);
            // Moving the selection raises SelectedIndexChanged, which re-enables the move buttons
            // for the new position.
            MyApp.Form.listViewForms.Items[moveUp].Selected = false;
            MyApp.Form.listViewForms.Items[destinationIndex].Selected = true;
        }

        private void buttonMoveFormDown_Click(object sender, EventArgs e)
        {
            // Mirrors the move up, with the end check stopping at the last row.
            int moveDown = MyApp.Form.listViewForms.SelectedIndices[0];
            if (moveDown == MyApp.Form.listViewForms.Items.Count - 1)
                return;

            int destinationIndex = moveDown + 1;
            int sourceTag = (int)MyApp.Form.listViewForms.Items[moveDown].Tag;
            int destinationTag = (int)MyApp.Form.listViewForms.Items[destinationIndex].Tag;
            MyApp.Form.listViewForms.Items[moveDown].Tag = destinationTag;
            MyApp.Form.listViewForms.Items[destinationIndex].Tag = sourceTag;
            this.SetFormListIndexFromDocument(moveDown);
            this.SetFormListIndexFromDocument(destinationIndex);
            MyApp.Form.listViewForms.Items[moveDown].Selected = false;
            MyApp.Form.listViewForms.Items[destinationIndex].Selected = true;
        }

        private void listViewForms_DoubleClick(object sender, EventArgs e)
        {
            if (0 < listViewForms.SelectedIndices.Count)
                buttonEditForms_Click(null, null);
        }

        /// <summary>
        /// Unchecking with rows present asks before the list and the document's Forms array are
        /// emptied. A No answer re-checks the box, which re-enters this handler and reloads from
        /// the document.
        /// </summary>
        private void checkBoxDefineForms_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial app start
                return;

            if (!checkBoxDefineForms.Checked)
            {
                if (0 < listViewForms.Items.Count)
                {
                    // Prompt to lose data
                    DialogResult result = MessageBox.Show(
                        MyApp.GetLocalizedString("ConfirmDeleteAllForms"),
                        MyApp.GetLocalizedString("AppTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        checkBoxDefineForms.Checked = true;
                        return;
                    }
                }

                // Clear the ListView
                listViewForms.Items.Clear();

                // Clear the underlying PCF array
                IECInstance pcInstance = MyApp.Doc.Instance;
                if (null == pcInstance)
                    return;
                IECArrayValue pgArray = (IECArrayValue)(pcInstance.GetPropertyValue("Forms"));
                if (null != pgArray)
                {
                    pgArray.Clear();
                }
            }
            else
            {
                SetFormsFromDocument();
            }

            setFormsEnabledStates();
        }

        /// <summary>
        /// Follows the same pattern for font maps. Checking the box reloads through
        /// SetFontMapsFromDocument, which also re-applies the driver test.
        /// </summary>
        private void checkBoxDefineFontMaps_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial app start
                return;

            if (!checkBoxDefineFontMaps.Checked)
            {
                if (0 < listViewFontMaps.Items.Count)
                {
                    // Prompt to lose data
                    DialogResult result = MessageBox.Show(
                        MyApp.GetLocalizedString("ConfirmDeleteAllFontMaps"),
                        MyApp.GetLocalizedString("AppTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    if (result != DialogResult.Yes)
                    {
                        checkBoxDefineFontMaps.Checked = true;
                        return;
                    }
                }

                // Clear the ListView
                listViewFontMaps.Items.Clear();

                // Clear the underlying PCF array
                IECInstance pcInstance = MyApp.Doc.Instance;
                if (null == pcInstance)
                    return;
                IECArrayValue fmArray = (IECArrayValue)(pcInstance.GetPropertyValue("FontMaps"));
                if (null != fmArray && !fmArray.IsNull)
                {
                    fmArray.Clear();
                }
            }
            else
            {
                SetFontMapsFromDocument();
            }
            setFontMapsEnabledStates();
        }

        private void listViewFontMaps_DoubleClick(object sender, EventArgs e)
        {
            // Requires exactly one selected row, matching when the Edit button is enabled.
            if (1 == listViewFontMaps.SelectedIndices.Count)
            {
                buttonEditFontMap_Click(null, null);
            }
        }

        private void listViewFontMaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.m_isFormInitialized) // Initial form load
                return;
            setFontMapsEnabledStates();
        }

        private void buttonEditFontMap_Click(object sender, EventArgs e)
        {
            // The same dialog type is used for adding, where buttonAddFontMap_Click passes true.
            // This handler passes false and no selection.
            FontMapEditForm fEditForm = new FontMapEditForm(false);
            fEditForm.ShowDialog();
            fEditForm.Dispose();
        }

        private void buttonAddFontMap_Click(object sender, EventArgs e)
        {
            FontMapEditForm fEditForm = new FontMapEditForm(true);
            fEditForm.ShowDialog();
            fEditForm.Dispose();
        }

        /// <summary>
        /// Deletes every selected font map after a confirmation, in the same order of steps as
        /// buttonRemoveForm_Click.
        /// </summary>
        private void buttonRemoveFontMap_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                MyApp.GetLocalizedString("ConfirmDeleteFontMaps"),
                MyApp.GetLocalizedString("AppTitle"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            // Make sure inner values indices and ListView indices are in sync
            MyApp.Doc.ResortFontMapsArray();
            IECArrayValue fmArray = (IECArrayValue)(MyApp.Doc.Instance.GetPropertyValue("FontMaps"));
            if (null == fmArray || fmArray.IsNull)
                return;

            // The loop runs from the last row down, so earlier positions stay valid while later
            // elements are removed. RemoveAt uses the row position, not the row's Tag.
            for (int i = this.listViewFontMaps.Items.Count - 1; i >= 0; i--)
            {
                if (MyApp.Form.listViewFontMaps.Items[i].Selected)
                {
                    fmArray.RemoveAt(i);
                }
            }
            // When no rows remain the box turns off. The CheckedChanged handler then runs, finds
            // an empty list and clears the empty array without prompting.
            SetFontMapsFromDocument();
            checkBoxDefineFontMaps.Checked = 0 < listViewFontMaps.Items.Count;
            this.setFontMapsEnabledStates();
        }

        /// <summary>
        /// Swaps the Tags of the first selected row and the row above it.
        /// SetFontMapListIndexFromDocument then refreshes both rows, and the selection moves up
        /// with the entry.
        /// </summary>
        private void buttonMoveUpFontMap_Click(object sender, EventArgs e)
        {
            int moveUp = MyApp.Form.listViewFontMaps.SelectedIndices[0];
            if (0 == moveUp)
                return;

            int destinationIndex = moveUp - 1;
            int sourceTag = (int)MyApp.Form.listViewFontMaps.Items[moveUp].Tag;
            int destinationTag = (int)MyApp.Form.listViewFontMaps.Items[destinationIndex].Tag;
            MyApp.Form.listViewFontMaps.Items[moveUp].Tag = destinationTag;
            MyApp.Form.listViewFontMaps.Items[destinationIndex].Tag = sourceTag;
            this.SetFontMapListIndexFromDocument(moveUp);
            this.SetFontMapListIndexFromDocument(destinationIndex);
            MyApp.Form.listViewFontMaps.Items[moveUp].Selected = false;
            MyApp.Form.listViewFontMaps.Items[destinationIndex].Selected = true;
        }
    }
}
