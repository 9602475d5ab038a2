using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.Internal.MicroStation;

using PrintOrganizer;
using PrintOrganizer.CadProvider;


namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// The main user interface for Print Organizer.
    /// </summary>
    /// 
    /// <remarks>
    /// The designers tool uses a single interface for both create and modify
    /// contexts, which is convenient. But logic and processing is not simple
    /// for all the possible combinations.
    /// </remarks>
    /// 
    internal partial class MultiEditPropertySheet : Bentley.MicroStation.WinForms.Adapter
    {       
        /// <summary>
        /// Property used to access created print style.
        /// </summary>
        public IPrintStyle PrintStyle { get { return m_printStyle; } }

        /// <summary>
        /// Event handler for when the origin option changes.
        /// </summary>
        private void EnableDisableOrigin (object sender, EventArgs e)
        {
            m_textboxOriginX.Enabled = m_originSpecifyRadioButton.Checked;
            m_textboxOriginY.Enabled = m_originSpecifyRadioButton.Checked;
            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for when the brightness check box is checked/unchecked.
        /// </summary>
        private void EnableDisableBrightness (object sender, EventArgs e)
        {
            m_spinBrightness.Enabled = m_checkBoxBrightness.Checked;
            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for when the contrast check box is checked/unchecked.
        /// </summary>
        private void EnableDisableContrast (object sender, EventArgs e)
        {
            m_spinContrast.Enabled = m_checkBoxContrast.Checked;
            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for when the quality factor check box is checked/unchecked.
        /// </summary>
        private void EnableDisableQualityFactor (object sender, EventArgs e)
        {
            m_spinQualityFactor.Enabled = m_checkBoxQualityFactor.Checked;
            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for pressing OK button.
        /// </summary>
        private void OnOK (object sender, EventArgs e)
        {
            // In this context a fresh style is built from the controls every time OK is pressed,
            // so no list selection is involved.
            m_printStyle = App.PrintManager.CreatePrintStyle ();
            m_printStyle.Type = PrintStyleType.Simple;

            SaveCadSettings (m_printStyle);
        }

        /*************************************************************************
         * Layout tab event handlers
         *************************************************************************/

        /// <summary>
        /// Event handler for when the pen table file Browse ... button is pressed.
        /// </summary>
        private void btnPenTableFileBrowse_Click (object sender, EventArgs e)
        {
            FileSpec fileSpec;
            MSDocumentAccess docAccess;
            string initialDir = FilePicker.GetInitialDirectory (Bentley.Internal.MicroStation.Environment.ExpandVariable ("MS_PENTABLE")); 

            DialogResult result = FilePicker.PickSingleFile (this,
                                                             "LABEL_DialogTitleSelectPenTableFile",
                                                             "FPFILTER_PenTableFile",
                                                             null,
                                                             -153,
                                                             initialDir,
                                                             LocalizableStrings.FPEXT_PenTableFile,
                                                             out fileSpec,
                                                             out docAccess);

            if (result == DialogResult.OK)
            {
				Utilities.SetTextboxTextAndScroll (m_textboxPenTableFile,
                                                   CadProvider.GetFileFullPath (fileSpec));
            }
        }

        /// <summary>
        /// Event handler for when the design script file Browse ... button is pressed.
        /// </summary>
        private void btnDesignScriptFileBrowse_Click (object sender, EventArgs e)
        {
            FileSpec fileSpec;
            MSDocumentAccess docAccess;
            string initialDir = FilePicker.GetInitialDirectory (Bentley.Internal.MicroStation.Environment.ExpandVariable ("MS_DESIGNSCRIPT_PATH"));

            // This falls back to the pen table directory when the design script path expands to
            // nothing.
            if (string.IsNullOrEmpty (initialDir))
            {
                initialDir = FilePicker.GetInitialDirectory (Bentley.Internal.MicroStation.Environment.ExpandVariable ("MS_PENTABLE"));
            }

            DialogResult result = FilePicker.PickSingleFile (this,
                                                             "LABEL_DialogTitleSelectDesignScriptFile",
                                                             "FPFILTER_DesignScriptFile",
                                                             null,
                                                             -308,
                                                             initialDir,
                                                             LocalizableStrings.FPEXT_DesignScriptFile,
                                                             out fileSpec,
                                                             out docAccess);

            if (result == DialogResult.OK)
            {
				Utilities.SetTextboxTextAndScroll (m_textboxDesignScriptFile,
                                                   CadProvider.GetFileFullPath (fileSpec));
            }
        }

        /****************************************************
         * Auto Area methods
         ***************************************************/
        private void SelectAutoAreaOption(AutoAreaOption option)
        {
            if (m_AAButtonsList == null)
                return;

            for(int all = 0; all < m_AAButtonsList.Count; all++)
            {
                // Button positions in m_AAButtonsList must follow the numeric order of
                // AutoAreaOption. Exactly one button is toggled, the one whose index equals the
                // enum value. A value past the end of the list toggles none.
                m_AAButtonsList[all].Toggled = (all == (int)option);
            }
        }

        private void SelectLastAutoAreaOption()
        {
            SelectAutoAreaOption(m_lastSelectedAAOption);
        }

        private void m_btnAutoAreaNone_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            // None clears the stored settings so that a later save carries no auto area. The
            // handler still returns early while a programmatic toggle is in progress.
            m_settingsAutoArea = null;
            m_lastSelectedAAOption = AutoAreaOption.None;
            SelectAutoAreaOption(AutoAreaOption.None);
            GenericPropertyChanged(sender, e);
        }

        private void m_btnAutoAreaShape_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            m_linkLabelPlotShape_LinkClicked(null, null);
        }

        private void m_linkLabelPlotShape_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // m_updating is set around the toggle so that the button Clicked handlers, which
            // return early while m_updating is true, do not call back into this method again. The
            // same pattern repeats for each auto area option below.
            m_updating = true;
            SelectAutoAreaOption(AutoAreaOption.Shape);
            m_updating = false;

            // The dialog is shown before the stored option changes. If the user cancels,
            // SelectLastAutoAreaOption restores the toggle to m_lastSelectedAAOption, which is
            // still the previous choice.
            FindPlotShapeDialog formAAshape = new FindPlotShapeDialog(m_context);

            // Restore values if choosing the curently selected option 
            if (m_lastSelectedAAOption == AutoAreaOption.Shape)
                formAAshape.Settings = m_settingsAutoArea;

            // Open the Options dialog.
            formAAshape.ShowDialog(this);

            // Adjust for the cancel.
            if (formAAshape.DialogResult == DialogResult.OK)
            {
                m_settingsAutoArea = formAAshape.Settings;
                m_lastSelectedAAOption = AutoAreaOption.Shape;
                GenericPropertyChanged(sender, e);
            }
            else
                SelectLastAutoAreaOption();
        }

        private void m_btnAutoAreaCell_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            m_linkLabelFromCell_LinkClicked(null, null);
        }

        private void m_linkLabelFromCell_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_updating = true;
            SelectAutoAreaOption(AutoAreaOption.Cell);
            m_updating = false;

            FindPlotCellDialog formAAcell = new FindPlotCellDialog(m_context);

            // Restore values if choosing the curently selected option 
            if (m_lastSelectedAAOption == AutoAreaOption.Cell)
                formAAcell.Settings = m_settingsAutoArea;

            // Open the Options dialog.
            formAAcell.ShowDialog(this);

            // Adjust for the cancel.
            if (formAAcell.DialogResult == DialogResult.OK)
            {
                m_settingsAutoArea = formAAcell.Settings;
                m_lastSelectedAAOption = AutoAreaOption.Cell;
                GenericPropertyChanged(sender, e);
            }
            else
                SelectLastAutoAreaOption();
        }

        private void m_btnAutoAreaFitMaster_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            m_linkLabelFitMaster_LinkClicked(null, null);
        }

        private void m_linkLabelFitMaster_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_updating = true;
            SelectAutoAreaOption(AutoAreaOption.FitMaster);
            m_updating = false;

            // Fit Master and Fit All need no options dialog, so they are committed right away and
            // cannot be cancelled.
            m_settingsAutoArea = AutoAreaDlgUtil.CreateFitMasterSettings();
            m_lastSelectedAAOption = AutoAreaOption.FitMaster;
            GenericPropertyChanged(sender, e);
        }

        private void m_btnAutoAreaFitAll_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            m_linkLabelFitAll_LinkClicked(null, null);
        }

        private void m_linkLabelFitAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_updating = true;
            SelectAutoAreaOption(AutoAreaOption.FitAll);
            m_updating = false;

            m_settingsAutoArea = AutoAreaDlgUtil.CreateFitAllSettings();
            m_lastSelectedAAOption = AutoAreaOption.FitAll;
            GenericPropertyChanged(sender, e);
        }

        private void m_btnAutoAreaElementRange_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            m_linkLabelElementRange_LinkClicked(null, null);
        }

        private void m_linkLabelElementRange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_updating = true;
            SelectAutoAreaOption(AutoAreaOption.FitElementRange);
            m_updating = false;

            FitToElementRangeDialog formAAelements = new FitToElementRangeDialog();

            // Restore values if choosing the curently selected option 
            if (m_lastSelectedAAOption == AutoAreaOption.FitElementRange)
                formAAelements.Settings = m_settingsAutoArea;

            // Open the Options dialog.
            formAAelements.ShowDialog(this);

            // Adjust for the cancel.
            if (formAAelements.DialogResult == DialogResult.OK)
            {
                m_settingsAutoArea = formAAelements.Settings;
                m_lastSelectedAAOption = AutoAreaOption.FitElementRange;
                GenericPropertyChanged(sender, e);
            }
            else
                SelectLastAutoAreaOption();
        }

        private void m_btnAutoAreaFencePoints_Clicked(object sender, System.EventArgs e)
        {
            if (m_updating)
                return;

            m_linkLabelFencePoints_LinkClicked(null, null);
        }

        private void m_linkLabelFencePoints_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_updating = true;
            SelectAutoAreaOption(AutoAreaOption.FencePoints);
            m_updating = false;

            EnterPointsDialog formAAfences = new EnterPointsDialog(DialogType.Fence);

            // Restore values if choosing the curently selected option
            if (m_lastSelectedAAOption == AutoAreaOption.FencePoints)
                formAAfences.PointsMuSuPu = m_fencePoints;

            // Open the Options dialog.
            formAAfences.ShowDialog(this);

            // Adjust for the cancel.
            if (formAAfences.DialogResult == DialogResult.OK && formAAfences.PointsMuSuPu.Count > 0)
            {
                // A fence needs at least two points. For example, with Count 1 an error is shown
                // and the previous selection is restored.
                if(formAAfences.PointsMuSuPu.Count < 2)
                {
                    // Report error!!!
                    IUserMessage userMsg = Utilities.CreateErrorMessage (false, "MESSAGE_SinglePointFence");
                    MessageHandler.GetInstance().DisplayMessage (userMsg);
                    SelectLastAutoAreaOption();
                    return;
                }
                else
                {
                    m_fencePoints = formAAfences.PointsMuSuPu;
                    m_lastSelectedAAOption = AutoAreaOption.FencePoints;
                    GenericPropertyChanged(sender, e);
                }
            }
            else
                SelectLastAutoAreaOption();
        }


        /*************************************************************************
         * Advanced tab event handlers
         *************************************************************************/
        /// <summary>
        /// Event handler for when the clear pen table check box is checked/unchecked.
        /// </summary>
        private void m_checkBoxClearPenTable_CheckedChanged (object sender, EventArgs e)
        {
            bool enabled = m_checkBoxClearPenTable.Checked == false;

            m_textboxPenTableFile.Enabled = enabled;
            m_buttonPenTableBrowse.Enabled = enabled;

            if (enabled == false)
                m_textboxPenTableFile.Clear ();

            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for when the clear design script check box is checked/unchecked.
        /// </summary>
        private void m_checkBoxClearDesignScript_CheckedChanged (object sender, EventArgs e)
        {
            bool enabled = m_checkBoxClearDesignScript.Checked == false;

            m_textboxDesignScriptFile.Enabled = enabled;
            m_buttonDesignScriptBrowse.Enabled = enabled;

            if (enabled == false)
                m_textboxDesignScriptFile.Clear ();

            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for when the value of m_comboBoxPrintDefsFromModels changes.
        /// </summary>
        private void m_comboBoxPrintDefsFromModels_SelectedIndexChanged (object sender, EventArgs e)
        {
            // The model grid appears only for the listed models choice, matched by display text.
            if (m_comboBoxPrintDefsFromModels.Text == LocalizableStrings.LABEL_ListedModels)
                m_PrintDefsFromModelsList.Show();
            else
                m_PrintDefsFromModelsList.Hide();

            GenericPropertyChanged (sender, e);
        }

        /// <summary>
        /// Event handler for when the browse button for printer configuration filename is pressed.
        /// </summary>
        private void btnPrntConfigFilenameBrowse_Click (object sender, EventArgs e)
        {
            FileSpec fileSpec = Utilities.PickPltcfgFile (this, null, PltcfgTypeFilter.None, true);
            if (fileSpec != null)
            {
                Utilities.SetTextboxTextAndScroll (m_textboxPrntConfigFilename,
                                                   CadProvider.GetFileFullPath (fileSpec));
                // A new configuration file counts as a printer change, so the paper sizes are
                // refreshed and the style is marked dirty.
                PrinterChanged (null, null);
            }
        }

        /*************************************************************************
         * Print style editor methods and event handlers
         *************************************************************************/

        /// <summary>
        /// Adds new print style to the list in the print style editor.
        /// </summary>
        /// <param name="printStyle">Print style to add</param>
        /// <param name="name">Name of the print style</param>
        private void NewPrintStyle (IPrintStyle printStyle, string name)
        {
            printStyle.Type = PrintStyleType.Simple;
            printStyle.Name = name;

            int imageIdx = printStyle.IsDefaultStyle ? 1 : 0;

            ListViewItem item = new ListViewItem(name, imageIdx);
            item.Tag = printStyle;
            item.Text = name;
            item.Name = name;
            
            // The index is taken before Add, so it points at the new item as long as the list is
            // not sorting. Selecting it raises the selection handler, which loads the new style
            // into the controls.
            int lastAddedItemIdx = m_printStylesList.Items.Count;
            m_printStylesList.Items.Add(item);
            m_printStylesList.Items[lastAddedItemIdx].Selected = true;
            // A new or copied style exists only in memory until saved, so it starts out dirty.
            SetPrintStyleDirty (item, true);

            m_printStylesList.Select();
        }

        /// <summary>
        /// Event handler for when the New Style icon is clicked.
        /// </summary>

        private void NewPrintStyle (object sender, EventArgs e)
        {
            IPrintStyle printStyle = PrintStyleManager.CreatePrintStyle ();

            string name = NewPrintStyleName (LocalizableStrings.LABEL_NewPrintStyle);
            NewPrintStyle (printStyle, name);
        }

        /// <summary>
        /// Event handler for when the Save Style icon is clicked.
        /// </summary>
        private void SavePrintStyle (object sender, EventArgs e)
        {
            IPrintStyle printStyle = GetPrintStyle (CurrPrintStyleItem);
            if (printStyle == null)
                return;

            // Control values are written into the style before it is persisted. The list label
            // then becomes the stored name, because a rename only changes the list item.
            SaveCadSettings (printStyle);

            printStyle.Name = CurrPrintStyleItem.Text;

            UndoMark undo = new UndoMark (LocalizableStrings.LABEL_UndoRedoSavePrintStyle, false);
            bool saved = true;
            // The UndoMark is marked modified only when the file changed, and is cleared in both
            // cases. A failed save leaves the item dirty.
            saved = PrintStyleManager.SavePrintStyleInActiveDgnFile (printStyle);


            if (saved)
            {
                undo.Modified = true; // set undo dirty
                SetPrintStyleDirty (CurrPrintStyleItem, false);
            }

            undo.Clear ();
        }

        /// <summary>
        /// Event handler for when the Copy Style icon is clicked.
        /// </summary>
        private void CopyPrintStyle (object sender, EventArgs e)
        {
            IPrintStyle sourcePrintStyle = GetPrintStyle (CurrPrintStyleItem);
            if (sourcePrintStyle == null)
                return;

            // First save the settings to the current item!
            SaveCadSettings (sourcePrintStyle);

            // Clone the print style
            IPrintStyle newPrintStyle = sourcePrintStyle.Clone () as IPrintStyle;

            if (newPrintStyle != null)
            {
                string newName = NewPrintStyleName (CurrPrintStyleItem.Name);
                NewPrintStyle (newPrintStyle, newName);
            }
        }

        /// <summary>
        /// Event handler for when the Delete Style icon is clicked.
        /// </summary>
        private void DeletePrintStyle (object sender, EventArgs e)
        {
            IPrintStyle printStyle = GetPrintStyle (CurrPrintStyleItem);
            if (printStyle == null)
                return;

            UndoMark undo = new UndoMark (LocalizableStrings.LABEL_UndoRedoDeletePrintStyle, false);
            bool deleted = true;
            // The list item is removed even when deleting from the file fails.
            deleted = PrintStyleManager.DeletePrintStyleFromActiveDgnFile (printStyle);

            if (deleted)
                undo.Modified = true; // set undo dirty

            int deleteIdx = CurrPrintStyleItem.Index;

            m_printStylesList.Items.Remove(CurrPrintStyleItem);

            undo.Clear ();

            // Belt and suspenders, only do this if necessariy.
            if (m_printStylesList.Items.Count > 0)
            {
                // Last item deleted, select the item above.
                if (deleteIdx >= m_printStylesList.Items.Count)
                    deleteIdx = m_printStylesList.Items.Count -1;

                ListViewItem selItem = m_printStylesList.Items[deleteIdx];

                // select the item above   
                if (selItem != null && selItem.Selected == false)
                    selItem.Selected = true;
            }
        }

        /// <summary>
        /// Event handler for when the Rename menu item is chosen in the context menu.
        /// </summary>
        private void RenamePrintStyle (object sender, EventArgs e)
        {
            if (CurrPrintStyleItem != null)
                CurrPrintStyleItem.BeginEdit ();
        }

        /// <summary>
        /// Event handler for when the Default Style icon is clicked.
        /// </summary>
        private void MakeDefaultPrintStyle (object sender, EventArgs e)
        {
            IPrintStyle printStyle = GetPrintStyle (CurrPrintStyleItem);

            if (printStyle == null)
                return;

            printStyle.IsDefaultStyle = ! printStyle.IsDefaultStyle;

            int imageIdx = printStyle.IsDefaultStyle ? 1 : 0;
            CurrPrintStyleItem.ImageIndex = imageIdx;

            SetPrintStyleDirty (CurrPrintStyleItem, true);
        }

        /// <summary>
        /// Event handler for when the selection in the print style list control changes.
        /// </summary>
        private void PrintStyleSelectionChanged (object sender, EventArgs e)
        {
            // Selecting a new item raises SelectedIndexChanged twice, once when the old item is
            // deselected and once when the new one is selected. This guard skips the repeat. When
            // CurrPrintStyleItem is null, the old item is still written back before the UI is
            // cleared.
            if (LastPrintStyleItem == CurrPrintStyleItem)
                return;

            // Any time the user changes the selection save current settings.
            if (LastPrintStyleItem != null)
            {
                // Edits to the outgoing style are copied from the controls into its IPrintStyle
                // before the controls are reloaded. Only dirty items are written, so clean styles
                // are never touched by UI round-off.
                if (IsPrintStyleDirty (LastPrintStyleItem) == true)
                {
                    IPrintStyle printStyle = GetPrintStyle (LastPrintStyleItem);
                    SaveCadSettings (printStyle);
                }
            }

            LastPrintStyleItem = CurrPrintStyleItem;

            if (CurrPrintStyleItem != null)
            {
                App.BeginWaitCursor ();
                EnableDisablePrintStyleIcons (true);
                
                IPrintStyle printStyle = GetPrintStyle (CurrPrintStyleItem);

                // Controls are reset first so that settings absent from this style do not carry
                // over values from the style shown before.
                ClearCadSettings ();    // Set initial settings before updating the UI.

                GetCadSettings (printStyle);

                defaultPrintStyleToolStripMenuItem.Checked = printStyle.IsDefaultStyle;
                EnableDisableSavePrintStyleIcon (IsPrintStyleDirty (CurrPrintStyleItem));
                App.EndWaitCursor ();                
            }
            else
            {
                EnableDisablePrintStyleIcons (false);
                defaultPrintStyleToolStripMenuItem.Checked = false;
            }           
        }


        /// <summary>
        /// Event handler for after the name of a list item has been edited.
        /// </summary>
        private void AfterEditPrintStyleName (object sender, LabelEditEventArgs e)
        {
            // An empty or blank label is refused, and the item keeps its old name.
            if (e.Label == null || e.Label.Trim () == "")
            {
                e.CancelEdit = true;
                return;
            }

            // Names must be unique before editing.
            ListViewItem[] items = m_printStylesList.Items.Find (e.Label , false);
            if (items != null && items.Length > 0)
            {
                // The edit is cancelled if another item already has this name, if several items
                // share it, or if the name is unchanged. Find matches on item Name, which is why
                // Name is kept equal to the label.
                if (items.Length > 1 ||
                    items[0].Index != e.Item ||
                    string.Compare (m_printStylesList.Items[e.Item].Name, e.Label, false) == 0)
                {
                    e.CancelEdit = true;
                    return;
                }
            }

            ListViewItem item = m_printStylesList.Items[e.Item];
            if (item == null)
                return;

            // The Name is updated along with the label, so that Find in later uniqueness checks
            // and ReloadPrintStyles selection matching see the new name.
            m_printStylesList.Items[e.Item].Name = e.Label;

            SetPrintStyleDirty (item, true);
        }

        /// <summary>
        /// Event handler for when a column of the list is clicked.
        /// </summary>
        private void PrintStyleColumnClick (object sender, ColumnClickEventArgs e)
        {
            // Sorting is turned off again right after, so that later Add calls append at the end.
            // NewPrintStyle relies on the new item landing at index Count.
            m_printStylesList.Sorting = SortOrder.Ascending;
            m_printStylesList.Sort ();
            m_printStylesList.Sorting = SortOrder.None;
        }

        /// <summary>
        /// Event handler for when key is down in the list.
        /// </summary>
        private void PrintStyleListKeyDown (object sender, KeyEventArgs e)
        {
            // This honors the read-only state. The toolbar and menu are disabled then, but the key
            // would still reach this handler.
            if (e.KeyData == Keys.Delete && m_printStylesReadOnly == false)
            {
                IPrintStyle printStyle = GetPrintStyle (CurrPrintStyleItem);
                if (printStyle != null)
                    DeletePrintStyle (sender, null);
            }
        }

        /// <summary>
        /// Event handler for when any generic property in the property sheet changes.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event information</param>
        private void GenericPropertyChanged (object sender, EventArgs e)
        {
            // Changes made while controls are being filled from a style, while the styles are
            // read-only, or while nothing is selected never mark a style dirty.
            if (m_updating == true)
                return;

            if (m_printStylesReadOnly == true)
                return;

            if (CurrPrintStyleItem == null)
            {
                return;
            }

            SetPrintStyleDirty(CurrPrintStyleItem, true);
        }
    
        /// <summary>
        /// Event handler for when printer changes.
        /// </summary>
        private void PrinterChanged (object sender, EventArgs e)
        {
            DoPrinterChangedUpdates(false);
        }
        /// <summary>
        /// Do any updates necessary when the printer is changed.
        /// </summary>
        private void DoPrinterChangedUpdates(bool forcePaperSizeUpdates)
        {
            UpdatePrinterAndPaperSizesUI(forcePaperSizeUpdates);
            GenericPropertyChanged(null, null);
        }

        /// <summary>
        /// Event handler for when the property sheet loads.
        /// </summary>

        private void MultiEditPropertySheet_FormLoad(object sender, EventArgs e)
        {
            // Form sizes restored from saved settings so that if the user
            // opens multiple instances of form, the form sizes window so the
            // position is cascaded.
            if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor)
                UpdateFormSizesFromPeristentSettings();
        }
        
        /// <summary>
        /// Event handler for when the property sheet is closing.
        /// </summary>
        private void MultiEditPropertySheet_FormClosing(object sender,
                                                        FormClosingEventArgs e)
        {
            // Sizes are saved before DoSave, which may cancel the close. Sizes are still stored in
            // that case.
            if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor)
                SaveFormSizesToPeristentSettings();

            // Do save operations before closed for simpler UI management.
            DoSave(e, false);
        }

        /// <summary>
        /// Event handler for when the property sheet is closed.
        /// </summary>
        private void MultiEditPropertySheet_FormClosed(object sender, 
                                                       FormClosedEventArgs e)
        {
            UninitializePages ();

            // PrintStyleManager can only be closed fomr standalone app or CreatePrintStyle commnad
            if (m_styleMgr != null)
                m_styleMgr.Close ();

            DetachFormFromMicroStation ();

            if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor)
            {
                // This clears the single editor instance and removes the design file subscription
                // before Dispose, so that no later event reaches a disposed form.
                s_printStyleEditorInstance = null;

                App.GetInstance().MstnNewDesignFileEvent -= new App.MstnNewDesignFileEventHandler (MstnNewDesignFileHandler);

                if (m_psPrinter != null)
                    m_psPrinter.Release();

                App.GetInstance().EnablePrintStyleEditorRefreshProcessing (false);
            }
            
            Dispose();

            // In editor context, closing the dialog also ends the application.
            if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor)
                // The program will end when the print style manger closes so that the same
                // design file is used everytime the editor is opened.
                App.GetInstance().ShutdownApplication ();
        }

        /// <summary>
        /// Counts the number of print styles that have been modified, but not saved.
        /// </summary>
        /// <returns>The number of unsaved print styles</returns>
        private int NumUnsavedPrintStyles ()
        {
            int unsavedPrintStylesCount = 0;

            foreach (ListViewItem item in m_printStylesList.Items)
            {
                if (IsPrintStyleDirty (item) == true)
                    unsavedPrintStylesCount++;
            }

            return unsavedPrintStylesCount;
        }

        /// <summary>
        /// Do save operations for the Find Print Style command UI.
        /// </summary>
        /// <param name="newDesignFileEvent">should be true when we're saving because of a New Design File event</param>
        private void DoSave (FormClosingEventArgs e, bool newDesignFileEvent)
        {
            // Normally do not save changes when in other contexts since they are potentially
            // temporary.
            if (m_context != CreatePrintStyleContext.CreatePrintStyle &&
                m_context != CreatePrintStyleContext.ModifyPrintStyle)
                return;

            // This counts the same thing as NumUnsavedPrintStyles.
            int unsavedPrintStylesCount = 0;
            foreach (ListViewItem item in m_printStylesList.Items)
            {
                if (IsPrintStyleDirty (item) == true)
                    unsavedPrintStylesCount++;
            }
            
            if (unsavedPrintStylesCount > 0)
            {
                string message = string.Format (LocalizableStrings.MESSAGE_UnSavedPrintStyles,
                                                unsavedPrintStylesCount);
                
                // On a new design file event the close cannot be stopped, so Cancel is not
                // offered. For a No answer, nothing is saved, and the manager is still closed
                // below.
                MessageBoxButtons buttons = (!newDesignFileEvent ? 
                    MessageBoxButtons.YesNoCancel 
                    : MessageBoxButtons.YesNo);

                DialogResult result = MessageBox.Show(message, 
                                                      LocalizableStrings.LABEL_UnSavedPrintStyles,
                                                      buttons,
                                                      MessageBoxIcon.Question);

                UndoMark undo = new UndoMark (LocalizableStrings.LABEL_UndoRedoSavePrintStyle, false);

               if (result == DialogResult.Cancel)
                {
                    // Only closing the form can be cancelled. The method returns before closing
                    // the manager, so the dialog stays usable. Leaving now also skips undo.Clear.
                    if(e != null)
                        e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    // If saving print style currently being edited, then save the current values.
                    if (LastPrintStyleItem != null)
                    {
                        // The controls hold edits for the item shown last, and those edits have
                        // not yet been copied into its style. They are copied before the save loop
                        // so that they get persisted.
                        if (IsPrintStyleDirty (LastPrintStyleItem) == true)
                        {
                            IPrintStyle printStyle = GetPrintStyle (LastPrintStyleItem);
                            SaveCadSettings (printStyle);
                        }
                    }

                    // Save any dirty print styles
                    foreach (ListViewItem item in m_printStylesList.Items)
                    {
                        if (IsPrintStyleDirty (item) == true)
                        {
                            IPrintStyle printStyle = GetPrintStyle (item);

                            if (printStyle != null)
                            {
                                // A rename changes only the list text, so the name is synced here
                                // before saving.
                                printStyle.Name = item.Text;
                                bool saved = PrintStyleManager.SavePrintStyleInActiveDgnFile (printStyle);

                                if (saved)
                                    undo.Modified = true;
                            }
                        }
                    }    
                }
                
                undo.Clear ();
            }

            // The manager is closed and the field nulled on every path except Cancel. The next
            // access to PrintStyleManager creates a fresh one, and FormClosed skips its own Close.
            PrintStyleManager.Close ();
            m_styleMgr = null;
        }

        /// <summary>
        /// Print Style Manager used to manage List of print styles and printer driver's dynamic settings.
        /// </summary>
        public IPrintStyleManager PrintStyleManager
        {
            get
            {
                // The manager is created lazily and cached until DoSave releases it.
                if (m_styleMgr != null)
                    return m_styleMgr;

                m_styleMgr = App.PrintManager.CreatePrintStyleManager ();
                return m_styleMgr;
            }
        }

        /// <summary>
        /// List view item of the last list item selected.
        /// </summary>
        private ListViewItem LastPrintStyleItem { get { return m_lastSelectedListViewItem; } set { m_lastSelectedListViewItem = value; } }

        /// <summary>
        /// List view item of the currently selected list item.
        /// </summary>
        private ListViewItem CurrPrintStyleItem 
        { 
            get 
            {
                // This returns the first selected item, or null when nothing is selected.
                if (m_printStylesList.SelectedItems.Count <= 0)
                    return null;
                
                return m_printStylesList.SelectedItems[0]; 
            } 
        }

        /// <summary>
        /// The print style object from the list control item.
        /// </summary>
        /// <param name="item">List view item</param>
        /// <returns>Print style object</returns>
        private IPrintStyle GetPrintStyle (ListViewItem item)
        {
            if (item == null)
                return null;
            
            return item.Tag as IPrintStyle;
        }

        /// <summary>
        /// Call to set that the print style associated with the item has either
        /// changed (dirty) or not.
        /// </summary>
        /// <param name="item">The list item with the print style to check</param>
        /// <param name="dirty">true for dirty</param>
        private void SetPrintStyleDirty (ListViewItem item, bool dirty)
        {
            // The color and the save icons change only when the state really flips, so a second
            // dirty mark on an already dirty item leaves the save icon as it is.
            if (dirty != IsPrintStyleDirty (item) )
            {
                item.ForeColor = dirty ? Color.Blue : m_printStylesList.ForeColor;
                // Only enabled when last selected item is dirty.
                EnableDisableSavePrintStyleIcon (dirty);
            }
        }

        /// <summary>
        /// Checks if the print sytle is dirty (has changes that have not been saved).
        /// </summary>
        /// <param name="item"></param>
        /// <returns>true when dirty</returns>
        private bool IsPrintStyleDirty (ListViewItem item)
        {
            // Dirty state lives only in the item's ForeColor: Blue means unsaved. Any other code
            // that recolors list items changes what counts as dirty, and NumUnsavedPrintStyles and
            // DoSave count items by this color.
            return item.ForeColor == Color.Blue; 
        }

        /// <summary>
        /// This method reloads the QP and Sm Default Print Styles.
        /// </summary>
        public void ReloadPrintStyles()
        {
            // Save the current select item name
            string currItem = null;
            IPrintStyle currPrintStyle = GetPrintStyle (CurrPrintStyleItem);
            if (currPrintStyle != null)
                currItem = currPrintStyle.Name;

            // The selection is matched by style name after the list is rebuilt, because the item
            // objects are replaced. If the name no longer exists, the selection from
            // LoadPrintStyles stays.
            PrintStyleManager.ReloadPrintStyles(true, true);
            LoadPrintStyles();

            // Restore selection
            if (! string.IsNullOrEmpty (currItem))
            {
                for (int idx = 0; idx < m_printStylesList.Items.Count; idx++)
                {
                    ListViewItem item = m_printStylesList.Items[idx];

                    if (string.Compare (item.Name, currItem, false) == 0)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the print styles from the active DGN file.
        /// </summary>       
        private void LoadPrintStyles ()
        {
            m_printStylesList.Items.Clear ();

            // The list is read-only if any single style is read-only, or if the active model is
            // read-only.
            m_printStylesReadOnly = false;
            IList<PrintStyleName> printStyleNames = PrintStyleManager.GetPrintStyleNames (true, false);

            foreach (PrintStyleName printStyleName in printStyleNames)
            {
                int imagnIndex = 0;
                IPrintStyle printStyle = PrintStyleManager.GetPrintStyleByName (printStyleName);
                
                // Set Read-Only flag
                if (PrintStyleManager.IsPrintStyleReadOnly (printStyle))
                    m_printStylesReadOnly = true;

                if (printStyle.IsDefaultStyle)
                    imagnIndex = 1;

                ListViewItem item = new ListViewItem (printStyleName.Name, imagnIndex);
                item.Tag = printStyle;
                item.Text = printStyleName.Name;
                // Name added for sorting and unique comparison
                item.Name = printStyleName.Name;

                m_printStylesList.Items.Add (item);
            }

            if (m_printStylesList.Items.Count <= 0)
                m_tabControl.Hide ();
            else
            {
                m_tabControl.Show ();
                // Selecting the first item loads it into the controls through the selection
                // handler.
                m_printStylesList.Items[0].Selected = true; 
                m_printStylesList.Select();
            }

            // When print styles do not reside in a session file, the only edit operation allowed is
            // to create new Print Styles. Also gets around lockable model issues (preexisting session file inside CAD).
            if (SessionSymbols.IsActiveModelReadOnly())
                m_printStylesReadOnly = true;

            if (m_printStylesReadOnly)
                 DisablePrintStyles ();
            else
                EnablePrintStyles ();
        }

        /// <summary>
        /// Generates a unique name.
        /// </summary>
        /// <param name="baseName">Base name</param>
        /// <returns>A unique name</returns>
        private string NewPrintStyleName (string baseName)
        {
            string newName = baseName;
            int uniqueSuffix = 1;


            while (true)
            {
                // Find matches against item Name. The first free name wins, for example Base, then
                // Base(1), then Base(2). The loop ends because each pass tries a new suffix.
                ListViewItem[] items = m_printStylesList.Items.Find (newName, false);

                if (items == null || items.Length == 0)
                    return newName;

                // Try a unique suffixed name next time.
                newName = baseName + string.Format ("({0})", uniqueSuffix);
                uniqueSuffix++;
            }
        }

        /// <summary>
        /// Sets the enabled/disabled state for the icons for the Print Style tabe based on the current selection.
        /// </summary>
        /// <param name="selected">true when there is something selected in the list</param>
        private void EnableDisablePrintStyleIcons (bool selected)
        {
            bool activeModelSelected;

            // For now, don't support this in the legacy MSI editors.
            bool dwgWorkMode = App.GetInstance().IsMstnInDwgWorkMode();

            // In DWG work mode, all per-style commands stay disabled whatever the selection.
            if (dwgWorkMode)
                activeModelSelected = false;
            else 
                activeModelSelected = selected;

            if (activeModelSelected)
                m_tabControl.Show();
            else
                m_tabControl.Hide();

            m_styleCopy.Enabled = activeModelSelected;
            m_styleDelete.Enabled = activeModelSelected;
            m_styleMakeDefault.Enabled = activeModelSelected;
            m_styleSave.Enabled = activeModelSelected;

            copyToolStripMenuItem.Enabled = activeModelSelected;
            deleteToolStripMenuItem.Enabled = activeModelSelected;
            saveToolStripMenuItem.Enabled = activeModelSelected;
            defaultPrintStyleToolStripMenuItem.Enabled = activeModelSelected;
            renameToolStripMenuItem.Enabled = activeModelSelected;

            // New follows the read-only state rather than the selection, so it stays available
            // with an empty list.
            m_styleNew.Enabled = !dwgWorkMode && !m_printStylesReadOnly;
        }

        /// <summary>
        /// Sets the enabled/disabled state for the save icon for the Print Style tabe based on the current selection.
        /// </summary>
        /// <param name="selected">true when there is something selected in the list</param>
        private void EnableDisableSavePrintStyleIcon (bool selected)
        {
            m_styleSave.Enabled = selected;
            saveToolStripMenuItem.Enabled = selected;
        }

        /// <summary>
        /// Disables print styles.
        /// </summary>
        private void DisablePrintStyles ()
        {
            // Editting now disabled for configuration
            m_toolStrip.Enabled = false;
            m_contextMenuStrip.Enabled = false;
            m_printStylesList.LabelEdit = false;           
        }

        /// <summary>
        /// Enables print styles not read-only.
        /// </summary>
        private void EnablePrintStyles ()
        {
            m_toolStrip.Enabled = true;
            m_contextMenuStrip.Enabled = true;
            m_printStylesList.LabelEdit = true;   
        }

        /// <summary>
        /// Event handler for when a row is added to m_PrintDefsFromModelsList.
        /// </summary>

        private void m_PrintDefsFromModelsList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            GenericPropertyChanged(null, null);
        }
        
        /// <summary>
        /// Event handler for when a row is removed from m_PrintDefsFromModelsList.
        /// </summary>

        private void m_PrintDefsFromModelsList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            GenericPropertyChanged(null, null);
        }

        /// <summary>
        /// Event handler for a value changed in m_PrintDefsFromModelsList.
        /// </summary>

        private void m_PrintDefsFromModelsList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            GenericPropertyChanged(null, null);
        }

        // Layout tab

        /// <summary>
        /// Event hnadler for when the clear user workspace state check box is checked/unchecked.
        /// </summary>

        private void m_checkBoxClearUserWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = m_checkBoxClearUserWorkspace.Checked == false;

            m_comboBoxUserWorkspace.Enabled = enabled;

            // Clearing resets the combo to its first entry, so the list must never be empty.
            if (enabled == false)
                m_comboBoxUserWorkspace.SelectedIndex = 0;
            
            GenericPropertyChanged(sender, e);
        }

        /// <summary>
        /// Event handler for when the clear project workspace state check box is checked/unchecked.
        /// </summary>

        private void m_checkBoxClearProjectWorkspace_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = m_checkBoxClearProjectWorkspace.Checked == false;

            m_comboBoxProjectWorkspace.Enabled = enabled;

            if (enabled == false)
                m_comboBoxProjectWorkspace.SelectedIndex = 0;

            GenericPropertyChanged(sender, e);
        }

        /// <summary>
        /// Event handler for when the size or scale option changes.
        /// </summary>

        private void m_comboBoxSizeScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_labelSizeScale.Hide();
            m_textboxSizeScaleX.Hide();
            // All size and scale inputs are hidden and emptied first. Switching modes therefore
            // drops values typed for the earlier mode, and indexes 0, 1 and others show no input.
            m_textboxSizeScaleX.Text = "";
            m_textboxSizeScaleY.Hide();
            m_textboxSizeScaleY.Text = "";
            m_textboxSizeScale.Hide();
            m_textboxSizeScale.Text = "";

            switch (m_comboBoxSizeScale.SelectedIndex)
            {
                // Indexes 2 and 3 share one textbox and differ only in the X or Y label. Indexes 5
                // and 6 use the X and Y pair.
                case (2):
                case (3):
                    if (m_comboBoxSizeScale.SelectedIndex == 2)
                        m_labelSizeScale.Text = LocalizableStrings.LABEL_SizeX + ":";
                    else
                        m_labelSizeScale.Text = LocalizableStrings.LABEL_SizeY + ":";

                    m_labelSizeScale.Show();
                    m_textboxSizeScale.Show();
                    break;
                case (4):
                    m_labelSizeScale.Text = LocalizableStrings.LABEL_Scale + ":";
                    m_labelSizeScale.Show();
                    m_textboxSizeScale.Show();
                    break;
                case (5):
                    m_labelSizeScale.Text = LocalizableStrings.LABEL_Factor + ":";
                    m_labelSizeScale.Show();
                    m_textboxSizeScaleX.Show();
                    m_textboxSizeScaleY.Show();
                    break;
                case (6):
                    m_labelSizeScale.Text = LocalizableStrings.LABEL_Size + ":";
                    m_labelSizeScale.Show();
                    m_textboxSizeScaleX.Show();
                    m_textboxSizeScaleY.Show();
                    break;
                default:
                    break;
            }

            GenericPropertyChanged(sender, e);
        }

        // File menu

        /// <summary>
        /// Event handler for when the file menu is opened.
        /// </summary>

        private void m_menuFile_DropDownOpening(object sender, EventArgs e)
        {
            if (App.GetInstance().IsMstnInDwgWorkMode())
            {
                m_menuItemImportXML.Enabled = false;
                m_menuItemExportXML.Enabled = false;
                return;
            }

            // Export needs either a selection or at least one style, depending on
            // m_exportSelectedPrintStyle. Import is blocked while the styles are read-only.
            if (m_exportSelectedPrintStyle)
                m_menuItemExportXML.Enabled = CurrPrintStyleItem == null ? false : true;
            else
                m_menuItemExportXML.Enabled = m_printStylesList.Items.Count == 0 ? false : true;

            m_menuItemImportXML.Enabled = m_printStylesReadOnly == false ? true : false;
        }
    }
}
