/*
 * Edits a single CAD print definition (m_psCadPrintDef) for a given printer (m_psPrinter) through
 * a tabbed WinForms dialog. The constructor's context picks either the full sheet of tabs or only
 * the Levels and Reference Files tabs. Each tab has Initialize, Activate, Deactivate and
 * Uninitialize steps, driven by the constructor, tabControl_Selected, tabControl_Deselecting and
 * FormClosing. Get*PageData methods copy definition values into controls while
 * m_ignoreNotifications is true, so the control change events they trigger do not write back.
 * Outside those loads, each control handler writes its edit straight into the definition. The
 * definition's OnPropertyValueChanged event marks the form modified and re-reads the visible Main
 * or Auto Area page, while the level and reference tables are buffered and written back only when
 * their tab is left or the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using FileSpec = Bentley.Print.FileSpec;
using FileGetMode = Bentley.Print.FileGetMode;
using PrintTools = Bentley.Print.PrintTools;
using MicroStation = Bentley.MicroStation;

namespace PrintOrganizer.CadProvider
{
    /// <summary>
    /// No method here copies the definition or keeps an undo list. Handlers assign into
    /// m_psCadPrintDef as each control event fires, so the caller's object changes while the dialog
    /// is open. The only buffered state is the two editable override tables, which are written back
    /// by their Save methods.
    /// </summary>
    class SingleEditPropertySheet : Form
    {
        /// <summary>
        /// Used only in the LevelReferenceOverrides context. The constructor shrinks the form to
        /// this fraction of its designed width, and both override list views shrink their column
        /// unit by it so the columns fit the narrower form. A 640 x 480 designed form becomes 576 x
        /// 360.
        /// </summary>
        private const double LEVELREFERENCEOVERRIDES_SCALE_WIDTH = 0.90;
        /// <summary>
        /// Height factor applied once in the constructor, in the same context as the width factor;
        /// 480 pixels become 360.
        /// </summary>
        private const double LEVELREFERENCEOVERRIDES_SCALE_HEIGHT = 0.75;

        #region (Private Data)
        //
        // Non-tab Controls
        //
        private AdvancedLayoutDialog m_advancedLayoutDlg = null;
        /// <summary>
        /// Created by AddThumbnailPreviewControlToMainPage during construction, replacing the
        /// designer's placeholder button. InitializeMainPage, GetMainPageData and the refresh
        /// handlers all dereference it, so construction must create it before any of them runs.
        /// </summary>
        private ThumbnailPreviewControl m_ctlThumbnailPreview = null;
        /// <summary>
        /// Set true only for the moment ThumbnailPreviewCompleteHandlerSynchronized unchecks Show
        /// Design after a failed preview. It stops checkboxShowDesign_CheckedChanged from saving
        /// that forced state as the user's stored preference.
        /// </summary>
        private bool m_suppressPersistentSettingsUpdate = false;
        /// <summary>
        /// Supplies the paper forms, paper sources and capability flags (color, orientation,
        /// origin, system printer) that decide which Main and General controls are filled, shown or
        /// enabled. GetGeneralPageData tolerates null here, but InitializeMainPage and
        /// GetMainPageData dereference it without a check.
        /// </summary>
        private MicroStation.Print.IPrinter m_psPrinter;
        /// <summary>
        /// The definition being edited. Its property setters are called directly from the control
        /// handlers, and its OnPropertyValueChanged event is subscribed in the constructor and
        /// removed by the OK and Cancel buttons.
        /// </summary>
        private MicroStation.Print.ICadPrintDefinition m_psCadPrintDef;
        /// <summary>
        /// Set by PropertyValueChangedHandler and directly by the two override Save methods, then
        /// reported through PropertiesModified. It is never reset to false after the constructor.
        /// </summary>
        public bool m_isModified = false;
        //
        // UI Management
        //
        private bool m_ignoreNotifications;
        /// <summary>
        /// Holds the IconToggle that SetMSIcons puts in place of m_btnRefreshOverview.
        /// BuildThumbnailPreviewDisplayList disables it until the asynchronous preview reports
        /// completion, so a second build cannot be started through it while one is running.
        /// </summary>
        private Bentley.UI.Controls.WinForms.IconToggle m_RefreshButton;
        /// <summary>
        /// Fixed at construction. It decides the form size, which tabs remain, the title text,
        /// whether the window location is restored and saved, and which teardown steps run in
        /// FormClosing.
        /// </summary>
        private EditPropertiesDialogContext m_context;

        /// <summary>
        /// ResourceMgr for single edit propertysheet form and its subcomponents
        /// Load is by applying to each control in a custom routine
        /// </summary>
        private System.ComponentModel.ComponentResourceManager m_resourceMgr;
        #endregion


        /// <summary>
        /// Runs every time the General tab is selected, so both workspace lists and the color-mode
        /// items are rebuilt from scratch before the values are loaded. The order matters:
        /// GetGeneralPageData selects and disables color-mode items by their text, which only works
        /// once PopulateColorModeList has created them.
        /// </summary>
        private void ActivateGeneralPage()
        {
            // Setup the Workspace comboboxes
            PopulateWorkspaceLists();

            // Setup the color mode combobox
            PopulateColorModeList();

            // Initialize the dialog with the current print definition
            GetGeneralPageData();
        }

        /// <summary>
        /// Fills the owner-drawn color combo with Label objects instead of strings, so each entry
        /// carries an Enabled flag. ColorMode_DrawItem reads that flag to gray the text, and
        /// ColorMode_SelectedIndexChanged reads it to refuse the choice.
        /// </summary>
        private void PopulateColorModeList()
        {
            // Clearing throws away the previous Label items along with any Enabled=false left by
            // an earlier printer check, so each activation starts with all three modes enabled.
            m_genComboBoxColorMode.Items.Clear();
            // Items are matched by their text, never by position, in SetColorMode, GetColorMode
            // and DisableLabelItem. Reordering these three adds is therefore safe, but their texts
            // must stay distinct.
            m_genComboBoxColorMode.Items.Add(MakeLabel(LocalizableStrings.LABEL_Monochrome));
            m_genComboBoxColorMode.Items.Add(MakeLabel(LocalizableStrings.LABEL_Grayscale));
            m_genComboBoxColorMode.Items.Add(MakeLabel(LocalizableStrings.LABEL_TrueColor));
        }

        /// <summary>
        /// Both workspace combos are editable, sorted lists. The candidates only help the user
        /// choose; GetGeneralPageData then puts the definition's own value in the text, even when
        /// that value is not among the candidates.
        /// </summary>
        private void PopulateWorkspaceLists()
        {
            // Reset the combobox content 
            m_comboBoxUserWorkspace.Items.Clear();
            // Both lists are rebuilt on every General activation, so workspaces added since the
            // last visit appear without reopening the dialog.
            m_comboBoxProjectWorkspace.Items.Clear();

            // An empty first entry lets the user pick "no workspace". Because the designer marks
            // both combos Sorted, the empty string sorts ahead of every name and stays at the top.
            m_comboBoxUserWorkspace.Items.Add(String.Empty);
            // The project list gets the same empty entry, for the same reason.
            m_comboBoxProjectWorkspace.Items.Add(String.Empty);

            // Populate the candidate workspace lists
            string[] userTfsNames = CadProvider.GetUserWorkspaceList();
            // A null candidate list leaves the combo with only its blank entry, and the user can
            // still type a workspace name.
            if (userTfsNames != null)
            {
                // Every candidate is added; duplicates are not filtered out.
                foreach (string str in userTfsNames)
                {
                    // Each provider name is passed through FUTools.GetUfsName before display.
                    // UserWorkspace_Validated later stores whatever text the combo holds, so the
                    // stored value is the converted form when the user picks from this list.
                    m_comboBoxUserWorkspace.Items.Add(Bentley.Print.FUTools.GetUfsName(str));
                }
            }
            // Same procedure as the user list, with the project candidates.
            string[] projectTfsNames = CadProvider.GetProjectWorkspaceList();
            // A null candidate list again leaves only the blank entry.
            if (projectTfsNames != null)
            {
                // Each project candidate is added in provider order; the Sorted combo then
                // reorders them alphabetically.
                foreach (string str in projectTfsNames)
                {
                    // Converted with the same GetUfsName call as the user list.
                    m_comboBoxProjectWorkspace.Items.Add(Bentley.Print.FUTools.GetUfsName(str));
                }
            }
        }

        /// <summary>
        /// Public so the update buttons on this page can reload it after the definition changes
        /// underneath the controls. The method writes only to controls; it never assigns into the
        /// definition.
        /// </summary>
        public void GetGeneralPageData()
        {
            // Every assignment below can raise a control event (Text, Checked, Value,
            // SelectedIndex). With this flag set those handlers return early instead of copying
            // the just-loaded values back into the definition. PrintRaster_CheckedChanged is the
            // exception: it still updates group enablement, because it does that before checking
            // the flag.
            m_ignoreNotifications = true;

            // Workspace names are set as free text, so a name missing from the candidate list is
            // still shown unchanged.
            m_comboBoxUserWorkspace.Text = m_psCadPrintDef.UserWorkspace;
            m_comboBoxProjectWorkspace.Text = m_psCadPrintDef.ProjectWorkspace;

            // Selecting the color-mode item raises SelectedIndexChanged, which the flag above
            // turns into a no-op.
            SetColorMode(m_psCadPrintDef.ColorMode);

            // The definition can lock the color mode, in which case the combo, its group and its
            // label are greyed together.
            bool isColorModeEnabled = !(m_psCadPrintDef.IsColorModeDisabled);

            // The combo, its group and its label are enabled or disabled as one unit from the
            // single flag computed above.
            m_genComboBoxColorMode.Enabled = isColorModeEnabled;
            // The group box follows the same flag as the combo it contains.
            m_genGroupBoxColorOptions.Enabled = isColorModeEnabled;
            // The label follows as well, so the whole color-mode block looks uniformly disabled.
            m_genLabelColorMode.Enabled = isColorModeEnabled;

            // When the printer reports no color support, Grayscale and TrueColor stay in the list
            // but become disabled entries, drawn gray and refused if chosen. A null printer skips
            // this check, leaving all three modes selectable.
            if (m_psPrinter != null && m_psPrinter.SupportsColor == false)
            {
                // DisableLabelItem marks only the first item with this text and does nothing if
                // the text is missing.
                DisableLabelItem(m_genComboBoxColorMode, LocalizableStrings.LABEL_Grayscale);
                // TrueColor is disabled the same way; Monochrome is left enabled, so there is
                // always one selectable mode.
                DisableLabelItem(m_genComboBoxColorMode, LocalizableStrings.LABEL_TrueColor);
            }

            // Loaded first, because the raster groups below take their enablement from this box.
            m_genCheckboxPrintRaster.Checked = m_psCadPrintDef.PrintRaster;
            // Enablement is set here explicitly as well as in PrintRaster_CheckedChanged, because
            // that handler only fires when Checked actually changes. If the box already held the
            // loaded value, nothing else would refresh the groups.
            m_genGroupBoxRasterColor.Enabled = m_genCheckboxPrintRaster.Checked;
            // The quality group follows the same checkbox as the color group.
            m_genGroupRasterQuality.Enabled = m_genCheckboxPrintRaster.Checked;
            m_genRasterGrayscale.Checked = m_psCadPrintDef.PrintRasterAsGrayscale;
            m_genRasterMonochromeAsIs.Checked = m_psCadPrintDef.PrintBinaryRasterAsIs;
            // Converts the stored brightness to the spinner's signed scale with value * 2 - 100.
            // For example, stored 50 shows as 0, stored 75 as 50, and stored 0 as -100.
            // Brightness_ValueChanged applies the inverse, v / 2 + 50.
            m_genSpinRasBrightness.Value = (((decimal)m_psCadPrintDef.RasterBrightness * 2) - 100);
            // Same mapping for contrast: stored 60 shows as 20, and Contrast_ValueChanged turns 20
            // back into 60.
            m_genSpinRasContrast.Value = (((decimal)m_psCadPrintDef.RasterContrast * 2) - 100);
            // The quality factor is shown unscaled, as the same number the definition stores.
            m_genSpinRasQualityFactor.Value = (decimal)m_psCadPrintDef.RasterQuality;

            // The resolution labels depend on RasterQuality, so they are refreshed only after the
            // quality value has been loaded.
            ComputeResolutionVals();

            // Re-arms the handlers, so later user edits write through to the definition again.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Derives the effective printer resolution from the stored raster DPI and quality factor
        /// and shows both as truncated integers. Called after loading and after every quality
        /// change.
        /// </summary>
        private void ComputeResolutionVals()
         {
            // Resolution = DPI / quality * 100. DPI 300 at quality 100 gives 300, at quality 50
            // gives 600, and at quality 70 gives 428.57, which the cast below truncates to 428.
            double printerResolution = (m_psCadPrintDef.RasterDPI / m_psCadPrintDef.RasterQuality) * 100;
            // The (int) cast truncates toward zero rather than rounding, so 428.57 shows as 428.
            m_genValPrinterResolution.Text = string.Format("{0}", (int)printerResolution);
            // Raster DPI is truncated the same way; 299.9 would show as 299.
            m_genValRasterResolution.Text = string.Format("{0}", (int)m_psCadPrintDef.RasterDPI);
        }

        /// <summary>
        /// Maps a definition color mode onto one of the three Label items. Any mode other than
        /// Monochrome or Grayscale selects TrueColor. Selecting raises SelectedIndexChanged, so
        /// callers either suppress notifications or accept a re-entry into
        /// ColorMode_SelectedIndexChanged.
        /// </summary>
        private void SetColorMode(MicroStation.Print.ColorMode mode)
        {
            // Monochrome is tested first; the order of tests does not matter because the modes are
            // exclusive.
            if (mode == MicroStation.Print.ColorMode.Monochrome)
            {
                // Selection is by label text, through SelectLabelItem.
                SelectLabelItem(m_genComboBoxColorMode, LocalizableStrings.LABEL_Monochrome);
            }
            else if (mode == MicroStation.Print.ColorMode.Grayscale)
            {
                // Grayscale selects its own label.
                SelectLabelItem(m_genComboBoxColorMode, LocalizableStrings.LABEL_Grayscale);
            }
            else
            {
                // The fallback branch, so an unexpected mode value still shows as TrueColor.
                SelectLabelItem(m_genComboBoxColorMode, LocalizableStrings.LABEL_TrueColor);
            }
        }

        /// <summary>
        /// The inverse of SetColorMode, read from the selected Label's text. It expects an item to
        /// be selected, since the Label it gets back is dereferenced directly.
        /// </summary>
        private MicroStation.Print.ColorMode GetColorMode()
        {
            // Assigned in every branch below before it is returned.
            MicroStation.Print.ColorMode mode;

            // The selected item is one of the Label objects from PopulateColorModeList; its Text
            // is one of the three localized labels.
            string text = GetLabel(m_genComboBoxColorMode.SelectedItem).Text;
            // Text comparisons use the same localized strings the items were built from, so they
            // match whatever language is loaded.
            if (text == LocalizableStrings.LABEL_Monochrome)
            {
                // Monochrome label maps back to the Monochrome mode.
                mode = MicroStation.Print.ColorMode.Monochrome;
            }
            else if (text == LocalizableStrings.LABEL_Grayscale)
            {
                // Grayscale label maps back to Grayscale.
                mode = MicroStation.Print.ColorMode.Grayscale;
            }
            else
            {
                // Any text other than the first two maps to TrueColor, mirroring the fallback in
                // SetColorMode.
                mode = MicroStation.Print.ColorMode.TrueColor;
            }

            // Returned to ColorMode_SelectedIndexChanged, which stores it in the definition.
            return mode;
        }

        /// <summary>
        /// Validated fires when focus leaves the combo after validation succeeds. A value typed or
        /// picked there only reaches the definition at that point, not per keystroke.
        /// </summary>
        private void UserWorkspace_Validated(object sender, System.EventArgs e)
        {
            // Skips the write-back while a page load is in progress.
            if (m_ignoreNotifications)
            {
                return;
            }

            // Either typed text or the text of a picked entry; the blank first entry yields an
            // empty string.
            string tfs = m_comboBoxUserWorkspace.Text;

            // An unchanged value is not re-assigned, so leaving the box without editing does not
            // touch the definition.
            if (m_psCadPrintDef.UserWorkspace != tfs)
            {
                // Written straight into the definition with no validation; any text the user typed
                // is accepted.
                m_psCadPrintDef.UserWorkspace = tfs;
            }
        }

        /// <summary>
        /// Same focus-leave write-back as the user workspace, for the project workspace.
        /// </summary>
        private void ProjectWorkspace_Validated(object sender, System.EventArgs e)
        {
            // Skipped during page loads.
            if (m_ignoreNotifications)
            {
                return;
            }

            // Typed text or a picked entry; the blank entry gives an empty string.
            string tfs = m_comboBoxProjectWorkspace.Text;

            // Only a changed value is written.
            if (m_psCadPrintDef.ProjectWorkspace != tfs)
            {
                // Stored as typed, without checking it against the candidate list.
                m_psCadPrintDef.ProjectWorkspace = tfs;
            }
        }

        /// <summary>
        /// Writes the chosen color mode into the definition, except when the chosen entry is one of
        /// the disabled Label items.
        /// </summary>
        private void ColorMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped while GetGeneralPageData is selecting the loaded mode.
            if (m_ignoreNotifications)
            {
                return;
            }

            // KLUDGE: The following code is a workaround for a bug in the .Net Framework's handling of disabled event-drawn
            //  listbox/combobox items. The problem is that the event for selection changes fires while handling item selection
            //  via keyboard inputs. This occurs whenever a programmatic SelectedIndex change causes the border highlight to
            //  move to an enabled item. Scrolling through an event-drawn listbox/combobox via keyboard should skip over
            //  disabled items. See <http://support.microsoft.com/kb/925957/en-us> for more details.
            if (!GetLabel(m_genComboBoxColorMode.SelectedItem).Enabled)
            {
                // A disabled mode was reached, so the combo is put back on the definition's
                // current mode and nothing is stored. If that changes the index, this handler runs
                // again and writes the same, already-stored mode.
                SetColorMode(m_psCadPrintDef.ColorMode);
                // Returns without assigning, so the definition keeps its previous color mode.
                return;
            }

            // Only enabled entries get this far.
            m_psCadPrintDef.ColorMode = GetColorMode();
        }

        /// <summary>
        /// Keeps the color and quality groups usable only while raster printing is on, then stores
        /// the flag.
        /// </summary>
        private void PrintRaster_CheckedChanged(object sender, System.EventArgs e)
        {
            // Done before the notification check, so programmatic loads also grey or ungrey the
            // dependent groups.
            m_genGroupBoxRasterColor.Enabled = m_genCheckboxPrintRaster.Checked;
            // The quality group is toggled together with the color group.
            m_genGroupRasterQuality.Enabled = m_genCheckboxPrintRaster.Checked;

            // During loads only the enablement above is applied; nothing is written.
            if (m_ignoreNotifications)
            {
                // Returns without touching the definition while a load is in progress.
                return;
            }

            // Stored after the enablement change, so the UI state and the stored flag agree.
            m_psCadPrintDef.PrintRaster = m_genCheckboxPrintRaster.Checked;
        }

        /// <summary>
        /// Stores the grayscale option; the control is only reachable while raster printing is
        /// enabled.
        /// </summary>
        private void Grayscale_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Nothing is stored while loading.
                return;
            }

            // Copied straight from the checkbox.
            m_psCadPrintDef.PrintRasterAsGrayscale = m_genRasterGrayscale.Checked;
        }

        /// <summary>
        /// Stores the option that treats monochrome rasters as-is.
        /// </summary>
        private void MonochromeAsIs_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Nothing is stored while loading.
                return;
            }

            // Copied straight from the checkbox.
            m_psCadPrintDef.PrintBinaryRasterAsIs = m_genRasterMonochromeAsIs.Checked;
        }

        /// <summary>
        /// Converts the spinner back to the stored scale and writes it on every value change,
        /// including each arrow click.
        /// </summary>
        private void Brightness_ValueChanged(object sender, System.EventArgs e)
        {
            // Skipped while GetGeneralPageData sets the spinner.
            if (m_ignoreNotifications)
            {
                // Nothing is stored while loading.
                return;
            }

            // Stored value = spinner / 2 + 50, the inverse of the load formula. A spinner value of
            // -100 stores 0, 0 stores 50, 100 stores 100, and -30 stores 35.
            m_psCadPrintDef.RasterBrightness = (((double)m_genSpinRasBrightness.Value / 2) + 50);
        }

        /// <summary>
        /// Same conversion as brightness, for contrast.
        /// </summary>
        private void Contrast_ValueChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Nothing is stored while loading.
                return;
            }

            // Spinner 40 stores 70; GetGeneralPageData would show 70 again as 70 * 2 - 100 = 40.
            m_psCadPrintDef.RasterContrast = (((double)m_genSpinRasContrast.Value / 2) + 50);
        }

        /// <summary>
        /// Stores the quality factor and refreshes the derived resolution labels that depend on it.
        /// </summary>
        private void QualityFactor_ValueChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads; GetGeneralPageData computes the labels itself at the end.
            if (m_ignoreNotifications)
            {
                // Nothing is stored while loading.
                return;
            }

            // The decimal spinner value is stored unscaled as a double.
            m_psCadPrintDef.RasterQuality = (double)m_genSpinRasQualityFactor.Value;
            // Recomputed only after the new quality is stored, because ComputeResolutionVals reads
            // the quality from the definition. With DPI 300, changing quality to 50 shows 600.
            ComputeResolutionVals();
        }

        /// <summary>
        /// Asks the definition to reload every setting from its source design file, then re-reads
        /// this page because many values may have changed underneath the controls.
        /// </summary>
        private void UpdateFromDesignFile_Click(object sender, System.EventArgs e)
        {
            // Skipped during loads, like every other handler on the page.
            if (m_ignoreNotifications)
            {
                // Returns before creating the update request.
                return;
            }

            // The request object carries which parts to refresh; here everything is requested.
            MicroStation.Print.UpdateFromSourceParams fromSrcParams = new MicroStation.Print.UpdateFromSourceParams();
            // UpdateAll asks for a full refresh rather than a selective one.
            fromSrcParams.UpdateAll = true;

            // The update is bracketed by BeginQueue and FlushQueue on the shared MessageHandler,
            // the same pattern the auto-area operations use, so messages raised during the update
            // are held and then released together.
            MessageHandler.GetInstance().BeginQueue();
            // The definition updates itself from its source; this dialog does not read the design
            // file directly.
            m_psCadPrintDef.UpdateFromSource(fromSrcParams);
            // Flushing releases whatever messages were queued during the update.
            MessageHandler.GetInstance().FlushQueue();

            // The General controls are refreshed from the updated definition.
            GetGeneralPageData();
        }

        /// <summary>
        /// Has the definition regenerate its own name, then shows the new name in the title and
        /// reloads the page.
        /// </summary>
        private void UpdateName_Click(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns before the rename.
                return;
            }

            // The new name is decided by the definition, not by anything entered in this dialog.
            m_psCadPrintDef.UpdateName();
            // UpdateTitle changes the caption only in the PrintOrganizerForm context; the
            // overrides context keeps its fixed title.
            UpdateTitle();
            // The page is re-read in case the rename changed other values it shows.
            GetGeneralPageData();
        }

        /// <summary>
        /// Owner-draw handler (the designer sets OwnerDrawFixed) that paints each Label item's
        /// text, graying those marked disabled.
        /// </summary>
        private void ColorMode_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Items are the Label objects from MakeLabel; `as` yields null for any other item
            // type.
            Label label = m_genComboBoxColorMode.Items[e.Index] as Label;
            // Assigned in one of the two branches below before it is used.
            Brush textBrush = null;

            // A selected row uses the system highlight text color.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Matches the highlighted background that DrawBackground paints for selected rows.
                textBrush = SystemBrushes.HighlightText;
            }
            else
            {
                // Unselected rows use the normal window text color.
                textBrush = SystemBrushes.WindowText;
            }
            // This check comes after the selection choice on purpose: a disabled item is drawn
            // gray even while it is highlighted.
            if (label.Enabled != true)
            {
                // Gray text is the only visual sign that an entry cannot be chosen.
                textBrush = SystemBrushes.GrayText;
            }

            // DrawBackground paints the highlight or normal background according to e.State.
            e.DrawBackground();
            // Text is drawn with the combo's own font inside the item bounds.
            e.Graphics.DrawString(label.Text, m_genComboBoxColorMode.Font, textBrush, e.Bounds);
            // The focus rectangle is drawn last, over the text.
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Wraps a string in a Label used only as a text-plus-Enabled holder for combo items. The
        /// Label is never added to the form's controls here.
        /// </summary>
        private Label MakeLabel(string str)
        {
            // Each new Label starts enabled; only DisableLabelItem turns it off.
            return new Label { Text = str };
        }

        /// <summary>
        /// Casts a combo item back to Label; anything else becomes null.
        /// </summary>
        private Label GetLabel(object obj)
        {
            // Callers dereference the result without a null check, so combo items must be Labels.
            return obj as Label;
        }

        /// <summary>
        /// Selects the first Label item whose text equals selText exactly; the == comparison is
        /// ordinal and case-sensitive. With no match, the current selection is left as it was.
        /// </summary>
        private void SelectLabelItem(ComboBox comboBox, string selText)
        {
            // Items are scanned in list order, so the first match wins.
            foreach (object obj in comboBox.Items)
            {
                // Non-Label items are skipped rather than failing the cast.
                Label label = obj as Label;
                // Exact text comparison; no trimming and no case folding.
                if (label != null && label.Text == selText)
                {
                    // Assigning SelectedItem raises SelectedIndexChanged when the index actually
                    // changes.
                    comboBox.SelectedItem = label;
                    // Stops at the first match.
                    return;
                }
            }
        }

        /// <summary>
        /// Disables the first Label item whose text equals selText. This only changes its Enabled
        /// flag; the item stays in the list and remains selectable programmatically.
        /// </summary>
        private void DisableLabelItem(ComboBox comboBox, string selText)
        {
            // Items are scanned in list order.
            foreach (object obj in comboBox.Items)
            {
                // Non-Label items are skipped.
                Label label = obj as Label;
                // Same exact-text match as SelectLabelItem.
                if (label != null && label.Text == selText)
                {
                    // Read later by ColorMode_DrawItem (gray text) and
                    // ColorMode_SelectedIndexChanged (refusal).
                    label.Enabled = false;
                    // Only the first matching item is disabled.
                    return;
                }
            }
        }

        /// <summary>
        /// Initialize the Level Overrides List.  The width of the control is split 40%, 40%, 20% amongst its
        /// three columns.
        /// </summary>
        private void InitializePrintLevelsEditableListViewControl()
        {
            // The unit is one fifteenth of the list width, truncated by integer division. A
            // 600-pixel list gives 40 units and columns of 240, 240 and 120; a 610-pixel list also
            // gives 40, leaving 10 pixels unused.
            int numUnitsForWidthOfList = m_elvPrintlevels.Width / 15;

            // In the overrides context the form is narrower, so the unit is scaled down as well.
            if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // Scales and truncates again: 40 units become 36, giving columns of 216, 216 and
                // 108.
                numUnitsForWidthOfList = (int)(numUnitsForWidthOfList * LEVELREFERENCEOVERRIDES_SCALE_WIDTH);
            }

            // Column 1 - Levels                        
            PrintOrganizer.Controls.ELVComboBoxColumn column1 = new PrintOrganizer.Controls.ELVComboBoxColumn();
            // A list of option lists; each inner list becomes one group of drop-down choices for
            // the level column.
            IList<IList<string>> presetData = new List<IList<string>>();
            // Level names of the active model, fetched each time the page is initialized.
            IList<string> columnOptions = CadProvider.GetLevelNamesForActiveModel(false, true);
            // Level filter names from the active design file, offered alongside the plain level
            // names.
            IList<string> levelFiltersAsRegex = App.PrintManager.GetLevelFilterNamesFromActiveDgn();

            // Header text comes from the localized string table.
            column1.Name = LocalizableStrings.LABEL_ColumnHeaderLevel;
            // Column ids are 1-based and follow the order the columns are added.
            column1.Id = 1;
            // A new row starts with "*" in this cell, the same value SaveLevelsPageData writes for
            // a blank level cell.
            column1.NewItemValue = @"*";
            // Six units, the level column's share of the width.
            column1.Width = numUnitsForWidthOfList * 6;
            // DropDown rather than DropDownList lets the user type a pattern that is in neither
            // list.
            column1.DropDownStyle = ComboBoxStyle.DropDown;

            // Empty lists are left out, so the column ends up with zero, one or two option groups:
            // level names first, then filter names.
            if (0 < columnOptions.Count)
            {
                // Level names become the first option group.
                presetData.Add(columnOptions);
            }

            // An empty filter list is left out the same way.
            if (0 < levelFiltersAsRegex.Count)
            {
                // Filter names become the second group when present.
                presetData.Add(levelFiltersAsRegex);
            }

            // Attached after both lists are settled, so the column gets the final group set.
            column1.DataSource = presetData;

            // Columns must be added in the same order that SaveLevelsPageData and
            // BuildPrintLevelsList index the row cells: level, file, on/off.
            m_elvPrintlevels.AddColumn(column1);

            // Column 2 - File Name
            PrintOrganizer.Controls.ELVTextBoxColumn column2 = new PrintOrganizer.Controls.ELVTextBoxColumn();

            // The second column holds the file-name pattern, typed as free text.
            column2.Name = LocalizableStrings.LABEL_ColumnHeaderFileReference;
            // Second column, id 2.
            column2.Id = 2;
            // New rows also start with "*" here, matching the blank-cell fallback in
            // SaveLevelsPageData.
            column2.NewItemValue = @"*";
            // Same six-unit width as the level column.
            column2.Width = numUnitsForWidthOfList * 6;

            // Added second, so it is data[1] in each saved row.
            m_elvPrintlevels.AddColumn(column2);

            // Column 3 - On/Off
            PrintOrganizer.Controls.ELVComboBoxColumn column3 = new PrintOrganizer.Controls.ELVComboBoxColumn();
           
            // A fresh list is created instead of clearing the old one, because column1 still holds
            // that object as its DataSource; clearing it would empty the level column's choices.
            presetData = new List<IList<string>>();
            // The options list is replaced for the same reason, since the old one is inside
            // column1's preset data.
            columnOptions = new List<string>();
            
            // The third column is the On/Off switch.
            column3.Name = LocalizableStrings.LABEL_ColumnHeaderOnOff;
            // Third column, id 3.
            column3.Id = 3;
            // New rows default to On.
            column3.NewItemValue = LocalizableStrings.LABEL_On;
            // Three units, half the width of each text column.
            column3.Width = numUnitsForWidthOfList * 3;

            // The two choices are the same localized strings that SaveLevelsPageData compares
            // against.
            columnOptions.Add(LocalizableStrings.LABEL_On);
            // Off is the second choice; SaveLevelsPageData treats any non-On text as off.
            columnOptions.Add(LocalizableStrings.LABEL_Off);
            
            // A single option group for the On/Off column.
            presetData.Add(columnOptions);
            // Attached after the choices are filled in.
            column3.DataSource = presetData;

            // Added third, so it is data[2] in each saved row.
            m_elvPrintlevels.AddColumn(column3);
        }


        /// <summary>
        /// Runs once from the constructor in both contexts. It only builds the columns; rows are
        /// loaded by ActivateLevelsPage.
        /// </summary>
        private void InitializeLevelsPage()
        {
            // Columns are sized from the list's current width, so this runs after the constructor
            // has resized the form for the overrides context.
            InitializePrintLevelsEditableListViewControl();
        }

        /// <summary>
        /// Called from FormClosing in every context, so table edits made while the Levels tab is
        /// still open are not lost.
        /// </summary>
        private void UninitializeLevelsPage()
        {
            // Saving writes only if the list view reports an edit.
            SaveLevelsPageData();
        }

        /// <summary>
        /// Reloads rows from the definition whenever the tab is entered, discarding nothing because
        /// leaving the tab already saved.
        /// </summary>
        private void ActivateLevelsPage()
        {
            // The load runs with notifications suppressed.
            GetLevelsPageData();
        }

        /// <summary>
        /// Called from tabControl_Deselecting so the definition holds the table edits before
        /// another page reads it.
        /// </summary>
        private void DeactivateLevelsPage()
        {
            // Saving writes only if the list view reports an edit.
            SaveLevelsPageData();
        }

        /// <summary>
        /// Public so callers outside the form can force the buffered table into the definition. It
        /// does nothing unless the list view reports an edit; otherwise it rebuilds the whole
        /// override list from the rows.
        /// </summary>
        public void SaveLevelsPageData()
        {
            // An unedited table leaves the definition untouched, so simply visiting the tab never
            // marks the form modified.
            if (!m_elvPrintlevels.IsModified)
            {
                // Returns before reading any rows.
                return;
            }

            // Each row is a list of cell strings in column order: level, file, on/off.
            IList<IList<string>> levelOverrides = m_elvPrintlevels.GetData();
            // Built fresh each time, so the saved list replaces the old one entirely instead of
            // merging into it.
            IList<MicroStation.Print.LevelOverrideInfo> dataTobeSaved = new List<MicroStation.Print.LevelOverrideInfo>();

            // With no rows the empty list is still assigned below, which clears all level
            // overrides.
            if (0 < levelOverrides.Count)
            {
                // Declared without an initializer and used after its fields are assigned, which
                // the compiler allows only for a value type. Each Add therefore stores a copy, and
                // reusing this one variable for every row is fine.
                MicroStation.Print.LevelOverrideInfo levelOverrideData;
                // Scratch holder for each cell before its "*" fallback.
                string value;

                // Rows are saved in display order.
                foreach (IList<string> data in levelOverrides)
                {
                    // A row whose level and file cells are both blank is dropped. ("", "", "Off")
                    // disappears, while ("", "ref.dgn", "Off") is kept.
                    if (false == String.IsNullOrEmpty(data[0]) || (false == String.IsNullOrEmpty(data[1])))
                    {
                        // Level cell first.
                        value = data[0];
                        // A blank level cell becomes "*".
                        if (String.IsNullOrEmpty(value))
                        {
                            // So ("", "ref.dgn", "Off") saves the level pattern as "*".
                            value = "*";
                        }
                        // Stored in the struct's level field.
                        levelOverrideData.LevelNameRegex = value;

                        // The file cell gets the same fallback, so ("Walls", "", "On") saves the
                        // file pattern as "*".
                        value = data[1];
                        // Blank file cell check.
                        if (String.IsNullOrEmpty(value))
                        {
                            // Fills the blank with "*".
                            value = "*";
                        }
                        // Stored in the struct's file field.
                        levelOverrideData.FileNameRegex = value;

                        // Case-insensitive comparison with the localized On label; any other text,
                        // including blank, means off. "on" therefore counts as On.
                        levelOverrideData.IsOn = (0 == String.Compare(data[2], LocalizableStrings.LABEL_On, true));

                        // A copy of the struct is added.
                        dataTobeSaved.Add(levelOverrideData);
                    }
                }
            }

            // The whole list replaces the definition's level overrides in one assignment.
            m_psCadPrintDef.LevelOverrides = dataTobeSaved;
            // Set directly rather than relying on the change event, because FormClosing calls this
            // after OK or Cancel has already unsubscribed PropertyValueChangedHandler.
            m_isModified = true;
            // Reloads the table so the user sees the normalized rows: "*" in blank cells and
            // dropped empty rows.
            GetLevelsPageData();
        }

        /// <summary>
        /// Public loader for the Levels tab; it suppresses notifications while the rows are
        /// replaced.
        /// </summary>
        public void GetLevelsPageData()
        {
            // Guards against any handler that might react to the list being refilled.
            m_ignoreNotifications = true;
            // Rows come straight from the definition.
            BuildPrintLevelsList();
            // Re-armed once the table is filled.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Converts each stored override into a display row whose cell order matches the columns
        /// and SaveLevelsPageData's indexes.
        /// </summary>
        private void BuildPrintLevelsList()
        {
            // Read once; the rows below mirror this list in order.
            IList<MicroStation.Print.LevelOverrideInfo> levelOverridesData = m_psCadPrintDef.LevelOverrides;
            // Each inner list is one table row.
            IList<IList<string>> dataToShow = new List<IList<string>>();

            // One row per stored override.
            foreach (MicroStation.Print.LevelOverrideInfo itemData in levelOverridesData)
            {
                // A new list for each row.
                IList<string> rowData = new List<string>();

                // Cell 0: level pattern.
                rowData.Add(itemData.LevelNameRegex);
                // Cell 1: file pattern.
                rowData.Add(itemData.FileNameRegex);
                // Cell 2: the localized On or Off label, which SaveLevelsPageData later parses
                // back case-insensitively.
                rowData.Add(itemData.IsOn ? LocalizableStrings.LABEL_On : LocalizableStrings.LABEL_Off);

                // Rows keep the definition's order.
                dataToShow.Add(rowData);

            }

            // Replaces every row in the list view.
            m_elvPrintlevels.SetData(dataToShow);
        }

        /// <summary>
        /// Initialize the Reference Overrides List.  The width of the control is split 2:1
        /// amongst its two columns.
        /// </summary>
        private void InitializePrintReferencesEditableListViewControl()
        {
            // The reference list's unit is a third of its width, truncated. A 600-pixel list gives
            // 200 units and columns of 400 and 200.
            int numUnitsForWidthOfList = m_elvPrintReferences.Width / 3;
            // In the overrides context the unit is scaled by the width factor.
            if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // 200 units become 180, giving columns of 360 and 180.
                numUnitsForWidthOfList = (int)(numUnitsForWidthOfList * LEVELREFERENCEOVERRIDES_SCALE_WIDTH);
            }

            // Column 1 - File Name
            PrintOrganizer.Controls.ELVTextBoxColumn column1 = new PrintOrganizer.Controls.ELVTextBoxColumn();

            // The first column holds the file-name pattern.
            column1.Name = LocalizableStrings.LABEL_ColumnHeaderFileReference;
            // First column, id 1.
            column1.Id = 1;
            // New rows start with "*", which SaveReferencesPageData also writes for a blank cell.
            column1.NewItemValue = @"*";
            // Two units wide.
            column1.Width = numUnitsForWidthOfList * 2;

            // Added first, so it is data[0] in each saved row.
            m_elvPrintReferences.AddColumn(column1);

            // Column 2 - On/Off
            PrintOrganizer.Controls.ELVComboBoxColumn column2 = new PrintOrganizer.Controls.ELVComboBoxColumn();
            // The On/Off column gets its own fresh option lists.
            IList<IList<string>> presetData = new List<IList<string>>();
            // A new list, not shared with the first column.
            IList<string> columnOptions = new List<string>();

            // Header text from the localized table.
            column2.Name = LocalizableStrings.LABEL_ColumnHeaderOnOff;
            // Second column, id 2.
            column2.Id = 2;
            // New rows default to On.
            column2.NewItemValue = LocalizableStrings.LABEL_On;
            // One unit wide, half of the file column.
            column2.Width = numUnitsForWidthOfList;

            // Same localized strings SaveReferencesPageData compares against.
            columnOptions.Add(LocalizableStrings.LABEL_On);
            // Off is the second choice.
            columnOptions.Add(LocalizableStrings.LABEL_Off);

            // A single option group.
            presetData.Add(columnOptions);
            // Attached after the choices are filled in.
            column2.DataSource = presetData;

            // Added second, so it is data[1] in each saved row.
            m_elvPrintReferences.AddColumn(column2);
        }


        /// <summary>
        /// Runs once from the constructor in both contexts, building only the columns.
        /// </summary>
        private void InitializeReferencesPage()
        {
            // Sized from the current list width, after any constructor resize.
            InitializePrintReferencesEditableListViewControl();
        }

        /// <summary>
        /// Called from FormClosing in both contexts.
        /// </summary>
        private void UninitializeReferencesPage()
        {
            // Writes only if the table was edited.
            SaveReferencesPageData();
        }

        /// <summary>
        /// Reloads rows from the definition on every tab entry.
        /// </summary>
        private void ActivateReferencesPage()
        {
            // Loaded with notifications suppressed.
            GetReferencesPageData();
        }

        /// <summary>
        /// Called when the tab is left, through tabControl_Deselecting.
        /// </summary>
        private void DeactivateReferencesPage()
        {
            // Writes only if the table was edited.
            SaveReferencesPageData();
        }

        /// <summary>
        /// Public writer for the reference table. Unlike the level table, no rows are dropped here:
        /// a blank file cell simply becomes "*".
        /// </summary>
        public void SaveReferencesPageData()
        {
            // An unedited table leaves the definition untouched.
            if (!m_elvPrintReferences.IsModified)
            {
                // Returns before reading any rows.
                return;
            }

            // Each row holds the file cell and the On/Off cell.
            IList<IList<string>> referenceOverrides = m_elvPrintReferences.GetData();
            // A fresh list that replaces the old overrides.
            IList<MicroStation.Print.ReferenceOverrideInfo> dataTobeSaved = new List<MicroStation.Print.ReferenceOverrideInfo>();

            // With no rows the empty list is still assigned, clearing all reference overrides.
            if (0 < referenceOverrides.Count)
            {
                // Same value-type pattern as the level struct: the fields are assigned, then a
                // copy is added for each row.
                MicroStation.Print.ReferenceOverrideInfo referenceOverrideData;
                // Scratch holder for the file cell.
                string value;

                // Rows are saved in display order.
                foreach (IList<string> data in referenceOverrides)
                {
                    // File cell first.
                    value = data[0];
                    // Blank file cell check.
                    if (String.IsNullOrEmpty(value))
                    {
                        // ("", "Off") is saved as "*" with IsOn false.
                        value = "*";
                    }
                    // Stored in the struct's file field.
                    referenceOverrideData.FileNameRegex = value;

                    // Case-insensitive comparison with the On label; anything else means off.
                    referenceOverrideData.IsOn = (0 == String.Compare(data[1], LocalizableStrings.LABEL_On, true));

                    // A copy of the struct is added.
                    dataTobeSaved.Add(referenceOverrideData);
                }
            }

            // Replaces the definition's reference overrides in one assignment.
            m_psCadPrintDef.ReferenceOverrides = dataTobeSaved;
            // Set directly for the same reason as in SaveLevelsPageData: on close the change event
            // is already unsubscribed.
            m_isModified = true;
            // Reload shows "*" where cells were left blank.
            GetReferencesPageData();
        }

        /// <summary>
        /// Public loader for the Reference Files tab.
        /// </summary>
        public void GetReferencesPageData()
        {
            // Suppresses handlers while the rows are replaced.
            m_ignoreNotifications = true;
            // Rows come from the definition.
            BuildPrintReferencesList();
            // Re-armed after the fill.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Converts each stored reference override into a two-cell display row.
        /// </summary>
        private void BuildPrintReferencesList()
        {
            // Read once and mirrored in order.
            IList<MicroStation.Print.ReferenceOverrideInfo> referenceOverridesData = m_psCadPrintDef.ReferenceOverrides;
            // Each inner list is one table row.
            IList<IList<string>> dataToShow = new List<IList<string>>();

            // One row per stored override.
            foreach (MicroStation.Print.ReferenceOverrideInfo itemData in referenceOverridesData)
            {
                // A new list for each row.
                IList<string> rowData = new List<string>();

                // Cell 0: file pattern.
                rowData.Add(itemData.FileNameRegex);
                // Cell 1: localized On/Off label.
                rowData.Add(itemData.IsOn ? LocalizableStrings.LABEL_On : LocalizableStrings.LABEL_Off);

                // Rows keep the definition's order.
                dataToShow.Add(rowData);
            }

            // Replaces every row in the list view.
            m_elvPrintReferences.SetData(dataToShow);
        }

        // 
        // Custom attributes editor tab Methods
        //
        private void ActivateCustAttribPage()
        {
            // Set while the grid is rebuilt, so m_custAttributesGridView_CellValueChanged ignores
            // any cell events raised by the fill.
            m_ignoreNotifications = true;

            // repopulate the editor
            m_custAttributesGridView.Rows.Clear();
            // One grid row per custom property, key then value, in the dictionary's enumeration
            // order.
            foreach (KeyValuePair<string,string> kvp in m_psCadPrintDef.CustomProperties)
            {
                // The array order matches the two grid columns.
                string[] keyval = {kvp.Key, kvp.Value};

                // Rows.Add returns the new row's index, used right away to set its cells'
                // read-only state.
                int rowIndex = m_custAttributesGridView.Rows.Add(keyval);
                // Existing keys cannot be edited in place, so renaming an attribute is impossible
                // through the grid.
                m_custAttributesGridView.Rows[rowIndex].Cells[0].ReadOnly = true; // create read-only storage
                // The designer marks the whole value column read-only, so each loaded row's value
                // cell has to be unlocked explicitly.
                m_custAttributesGridView.Rows[rowIndex].Cells[1].ReadOnly = false;
            }

            // Re-armed once every row is in place.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Removes every selected row, and its key, from the definition's custom properties.
        /// </summary>
        private void m_custAttribDeleteButton_Click(object sender, EventArgs e)
        {
            // Skipped while the grid is being filled.
            if (m_ignoreNotifications)
            {
              // Returns without removing anything.
              return;
            }

            // Guard before the selection is read.
            if(m_custAttributesGridView.SelectedRows == null)
            {
                // Returns when there is nothing to remove.
                return;
            }

            // delete row
            DataGridViewSelectedRowCollection rowCollection = m_custAttributesGridView.SelectedRows;
            // Every selected row is handled; the grid's row-select mode means whole rows are
            // selected.
            foreach(DataGridViewRow dgvr in rowCollection)            
            {
                // The grid's empty entry row has no stored key, so it is skipped.
                if (!dgvr.IsNewRow)
                {
                    // The key is read from the first cell as text.
                    string key = dgvr.Cells[0].Value as string;

                    // Removed from the definition first; the modified flag is then raised for each
                    // removed key.
                    m_psCadPrintDef.CustomProperties.Remove(key);
                    // Tells the definition its custom property set changed, since removing from
                    // the dictionary alone does not go through a property setter.
                    m_psCadPrintDef.SetCustomPropertiesModified();

                    // The grid row is removed after the dictionary entry, so the key read above is
                    // still valid.
                    m_custAttributesGridView.Rows.Remove(dgvr); 
                }
            }

        }

        /// <summary>
        /// Keeps the definition's custom properties in step with grid edits. A key-cell edit can
        /// only come from a new row, since loaded keys are read-only. A value-cell edit updates the
        /// existing entry.
        /// </summary>
        private void m_custAttributesGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped while the grid is being filled.
            if (m_ignoreNotifications)
            {
                // Returns during the fill.
                return;
            }

            // Header cells report negative indexes.
            int rowIndex = e.RowIndex;
            // Column 0 is the key, column 1 the value.
            int colIndex = e.ColumnIndex;
            // Edits outside the data cells are ignored.
            if ((rowIndex < 0) || (colIndex < 0))
            {
                // Returns for header cells.
                return;
            }
            
            // The row the edited cell belongs to.
            DataGridViewRow dgvr = m_custAttributesGridView.Rows[rowIndex];

            // Both cells are read as strings; an empty cell gives null.
            string key = dgvr.Cells[0].Value as string;
            // The value as it stands in the grid at this moment.
            string val = dgvr.Cells[1].Value as string;
            
            // A key edit means a new attribute is being created.
            if(colIndex == 0)
            {
                // Keys must be unique: a name already in the dictionary is refused.
                if (m_psCadPrintDef.CustomProperties.ContainsKey(key))
                {
                    // A message box names the key that is already in use.
                    MessageBox.Show(Utilities.FormatString("MESSAGE_LabelInUse", key), LocalizableStrings.LABEL_AppName, 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // The offending row is removed, so no duplicate key remains in the grid.
                    m_custAttributesGridView.Rows.Remove(dgvr);
                }
                else
                {
                    // Added with whatever the value cell holds at this moment; its column is
                    // read-only by default until the line below unlocks it.
                    m_psCadPrintDef.CustomProperties.Add(key, val);
                    // Marks the custom property set changed, because a direct dictionary Add
                    // bypasses the definition's setters.
                    m_psCadPrintDef.SetCustomPropertiesModified();
                    // Locks the key once it is saved, the same rule the loaded rows follow.
                    dgvr.Cells[0].ReadOnly = true;
                    // Unlocks the value cell so the user can now fill it in.
                    dgvr.Cells[1].ReadOnly = false;
                }
            }
            else
            {
                // A value edit on an existing key updates it only if the text really changed. The
                // indexer requires the key to be present, which holds for rows created by loading
                // or by the branch above.
                if (m_psCadPrintDef.CustomProperties[key] != val)
                {
                    // Written through the dictionary indexer.
                    m_psCadPrintDef.CustomProperties[key] = val;
                    // Flagged as modified after the direct dictionary write.
                    m_psCadPrintDef.SetCustomPropertiesModified();
                }
            }
        }

        //  *********************************
        //  Display Tab Event Handlers
        //  *********************************
        private void ActivateDisplayPage()
        {
            // Display options are reloaded on every tab entry; nothing here is cached between
            // visits.
            GetDisplayPageData();
        }

        /// <summary>
        /// Public loader for the Display tab. Three options depend on the definition's state and
        /// are disabled and shown unchecked when unavailable. All other checkboxes are copied
        /// directly.
        /// </summary>
        public void GetDisplayPageData()
        {
            // Suppresses the CheckedChanged and TextChanged handlers, so showing a dependent
            // option as unchecked never writes false into the definition.
            m_ignoreNotifications = true;

            // Get the state for controls with XOR dependencies
            if (m_psCadPrintDef.IsRendered)
            {
                // The background color option only applies to rendered output.
                m_dispUseViewBkgClr.Enabled = true;
                // Loaded from the definition only when it applies.
                m_dispUseViewBkgClr.Checked = m_psCadPrintDef.UseViewBackgroundColorForRender;
            }
            else
            {
                // When not rendered the box is disabled and shown unchecked, while the definition
                // keeps whatever value it already holds.
                m_dispUseViewBkgClr.Enabled = false;
                // Unchecking here stores nothing, because the handler is suppressed.
                m_dispUseViewBkgClr.Checked = false; // don't expose hidden option
            }
            // Front and back clipping are offered only for a 3D master model.
            if (m_psCadPrintDef.IsMasterModel3d)
            {
                // Both clip boxes become editable together.
                m_dispClipBack.Enabled = true;
                // Back clip loaded from the definition.
                m_dispClipBack.Checked = m_psCadPrintDef.PrintClipBack;
                // Front clip enabled alongside the back clip.
                m_dispClipFront.Enabled = true;
                // Front clip loaded from the definition.
                m_dispClipFront.Checked = m_psCadPrintDef.PrintClipFront;
            }
            else
            {
                // For a 2D master both clip boxes are disabled.
                m_dispClipBack.Enabled = false;
                // Shown unchecked without changing the stored value.
                m_dispClipBack.Checked = false; // don't expose hidden option
                // Front clip disabled as well.
                m_dispClipFront.Enabled = false;
                // Also shown unchecked without a write.
                m_dispClipFront.Checked = false; // don't expose hidden option
            }
            // The definition can disable fence-boundary printing entirely.
            if (m_psCadPrintDef.IsPrintFenceBoundaryDisabled)
            {
                // Disabled when the definition reports it is not available.
                m_dispFence.Enabled = false;
                // Shown unchecked; the stored value is left alone.
                m_dispFence.Checked = false; // don't expose hidden option
            }
            else
            {
                // Otherwise the box is editable.
                m_dispFence.Enabled = true;
                // Loaded from the definition.
                m_dispFence.Checked = m_psCadPrintDef.PrintFenceBoundary;
            }

            // Get the state for the rest of the controls
            m_dispClipVolume.Checked = m_psCadPrintDef.PrintClipVolume;
            // The checkboxes from here on have no dependencies; each maps one-to-one onto a
            // definition property.
            m_dispConstructions.Checked = m_psCadPrintDef.PrintConstructions;
            // Dimensions flag, copied directly.
            m_dispDimensions.Checked = m_psCadPrintDef.PrintDimensions;
            // Enter-data-field flag, copied directly.
            m_dispDataFields.Checked = m_psCadPrintDef.PrintEnterDataFields;
            // Display-set flag, copied directly.
            m_dispDisplayset.Checked = m_psCadPrintDef.PrintDisplaySet;
            // Fast cells flag, copied directly.
            m_dispFastCells.Checked = m_psCadPrintDef.PrintFastCells;
            // Fast curves flag, copied directly.
            m_dispFastCurves.Checked = m_psCadPrintDef.PrintFastCurves;
            // Fill flag, copied directly.
            m_dispFill.Checked = m_psCadPrintDef.PrintFill;
            // This box is tied to the definition's level symbology flag.
            m_dispLevelOverrides.Checked = m_psCadPrintDef.PrintLevelSymbology;
            // Custom line styles flag.
            m_dispLineStyles.Checked = m_psCadPrintDef.PrintCustomLineStyles;
            // Line weights flag.
            m_dispLineWeights.Checked = m_psCadPrintDef.PrintLineWeights;
            // Patterns flag.
            m_dispPatterns.Checked = m_psCadPrintDef.PrintPatterns;
            // Points flag.
            m_dispPoints.Checked = m_psCadPrintDef.PrintPoints;
            // Tags flag.
            m_dispTags.Checked = m_psCadPrintDef.PrintTags;
            // Text flag.
            m_dispText.Checked = m_psCadPrintDef.PrintText;
            // Text nodes flag.
            m_dispTextNodes.Checked = m_psCadPrintDef.PrintTextNodes;
            // Transparency flag.
            m_dispTransparency.Checked = m_psCadPrintDef.PrintTransparency;
            // Broken association symbology flag.
            m_dispBrokenAssoc.Checked = m_psCadPrintDef.PrintBrokenAssociationSymbology;
            // Whether the color mode also applies to raster.
            m_dispApplyColorMode.Checked = m_psCadPrintDef.ApplyColorModeToRaster;
            // Border flag; the border comment below is loaded too.
            m_dispBorder.Checked = m_psCadPrintDef.PrintBorder;
            // Setting the text raises TextChanged, which the flag above turns into a no-op.
            m_textBoxBorderComment.Text = m_psCadPrintDef.BorderComment;

            // Re-armed; user clicks now write through.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Each Display handler follows the same pattern: return during loads, otherwise copy the
        /// single checkbox into its matching definition property at once. This one is enabled only
        /// for 3D master models.
        /// </summary>
        private void m_dispClipBack_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped while GetDisplayPageData fills the page.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately; no separate apply step exists.
            m_psCadPrintDef.PrintClipBack = m_dispClipBack.Checked;
        }

        /// <summary>
        /// Front clip, likewise enabled only for 3D master models.
        /// </summary>
        private void m_dispClipFront_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintClipFront = m_dispClipFront.Checked;
        }

        /// <summary>
        /// Clip volume flag.
        /// </summary>
        private void m_dispClipVolume_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintClipVolume = m_dispClipVolume.Checked;
        }

        /// <summary>
        /// Constructions flag.
        /// </summary>
        private void m_dispConstructions_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintConstructions = m_dispConstructions.Checked;
        }

        /// <summary>
        /// Dimensions flag.
        /// </summary>
        private void m_dispDimensions_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintDimensions = m_dispDimensions.Checked;
        }

        /// <summary>
        /// Enter-data-fields flag.
        /// </summary>
        private void m_dispDataFields_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintEnterDataFields = m_dispDataFields.Checked;
        }

        /// <summary>
        /// Display-set flag.
        /// </summary>
        private void m_dispDisplayset_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintDisplaySet = m_dispDisplayset.Checked;
        }

        /// <summary>
        /// Fast cells flag.
        /// </summary>
        private void m_dispFastCells_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintFastCells = m_dispFastCells.Checked;
        }

        /// <summary>
        /// Fast curves flag.
        /// </summary>
        private void m_dispFastCurves_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintFastCurves = m_dispFastCurves.Checked;
        }

        /// <summary>
        /// Fill flag.
        /// </summary>
        private void m_dispFill_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintFill = m_dispFill.Checked;
        }

        /// <summary>
        /// The checkbox named for level overrides drives the level symbology flag.
        /// </summary>
        private void m_dispLevelOverrides_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintLevelSymbology = m_dispLevelOverrides.Checked;
        }

        /// <summary>
        /// Custom line styles flag.
        /// </summary>
        private void m_dispLineStyles_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintCustomLineStyles = m_dispLineStyles.Checked;
        }

        /// <summary>
        /// Line weights flag.
        /// </summary>
        private void m_dispLineWeights_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintLineWeights = m_dispLineWeights.Checked;
        }

        /// <summary>
        /// Patterns flag.
        /// </summary>
        private void m_dispPatterns_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintPatterns = m_dispPatterns.Checked;
        }

        /// <summary>
        /// Points flag.
        /// </summary>
        private void m_dispPoints_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintPoints = m_dispPoints.Checked;
        }

        /// <summary>
        /// Tags flag.
        /// </summary>
        private void m_dispTags_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintTags = m_dispTags.Checked;
        }

        /// <summary>
        /// Text flag.
        /// </summary>
        private void m_dispText_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintText = m_dispText.Checked;
        }

        /// <summary>
        /// Text nodes flag.
        /// </summary>
        private void m_dispTextNodes_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintTextNodes = m_dispTextNodes.Checked;
        }

        /// <summary>
        /// Transparency flag.
        /// </summary>
        private void m_dispTransparency_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintTransparency = m_dispTransparency.Checked;
        }

        /// <summary>
        /// Broken association symbology flag.
        /// </summary>
        private void m_dispBrokenAssoc_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintBrokenAssociationSymbology = m_dispBrokenAssoc.Checked;
        }

        /// <summary>
        /// Apply-color-mode-to-raster flag.
        /// </summary>
        private void m_dispApplyColorMode_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.ApplyColorModeToRaster = m_dispApplyColorMode.Checked;
        }

        /// <summary>
        /// The box is enabled only for rendered definitions, so only then can a user click reach
        /// this write.
        /// </summary>
        private void m_dispUseViewBkgClr_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.UseViewBackgroundColorForRender = m_dispUseViewBkgClr.Checked;
        }

        /// <summary>
        /// Border flag.
        /// </summary>
        private void m_dispBorder_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintBorder = m_dispBorder.Checked;
        }

        /// <summary>
        /// Enabled only when the definition allows fence-boundary printing.
        /// </summary>
        private void m_dispFence_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.PrintFenceBoundary = m_dispFence.Checked;
        }

        /// <summary>
        /// Fires on every keystroke, so the comment is written into the definition character by
        /// character. The Main page text boxes, by contrast, wait for validation.
        /// </summary>
        private void m_textBoxBorderComment_TextChanged(object sender, System.EventArgs e)
        {
            // Skipped while the comment text is being loaded.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // The raw text is stored, with no trimming or validation.
            m_psCadPrintDef.BorderComment = m_textBoxBorderComment.Text;
        }

        //  *********************************
        //  Fence (Auto Area) Tab Event Handlers
        //  *********************************
        private void InitializeFencePage()
        {
            // The volume-points button is hidden when the page is set up.
            m_btnVolumePoints.Visible = false;
            // Its link label is hidden too, so AutoAreaEnterVolumePoints is reachable only through
            // these hidden controls.
            m_linkLabelVolumePoints.Visible = false;

            // Starts with the "processing" text hidden; it is shown only around the long auto-area
            // calls.
            ShowProcessingMessage(false);
        }

        /// <summary>
        /// Called from FormClosing in the full context; the page holds nothing that needs
        /// releasing.
        /// </summary>
        private void UninitializeFencePage()
        {
        }

        /// <summary>
        /// The fence point list is re-read from the definition on every tab entry.
        /// </summary>
        private void ActivateFencePage()
        {
            // Loaded with notifications suppressed.
            GetFencePageData();
        }

        private int GetFencePageViewgroupNameIndex()
        {
            // FindStringExact returns -1 when the definition's view group name is not in the
            // combo.
            return m_comboboxViewgroup.FindStringExact(m_psCadPrintDef.ViewGroupName);
        }

        /// <summary>
        /// Public loader for the Auto Area tab, also called from PropertyValueChangedHandler while
        /// this tab is showing.
        /// </summary>
        public void GetFencePageData()
        {
            // Suppresses handlers while the list is rebuilt.
            m_ignoreNotifications = true;
            // The only control on this page that shows definition data.
            PopulateFencePointsList();
            // Re-armed after the rebuild.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Lets the user choose a plot shape in a modal dialog, then asks the definition to set its
        /// fence from the chosen settings. A cancelled dialog changes nothing.
        /// </summary>
        private void AutoAreaFromShape()
        {
            FindPlotShapeDialog findPlotShapeDlg
                = new FindPlotShapeDialog(CreatePrintStyleContext.ModifyPrintDefinitions);

            // Modal, owned by this form; control returns here when the dialog closes.
            findPlotShapeDlg.ShowDialog(this);

            // Only an OK result applies the settings.
            if (findPlotShapeDlg.DialogResult == DialogResult.OK)
            {
                // Shown before the call, which may take a while; ShowProcessingMessage pumps
                // messages so the text paints first.
                ShowProcessingMessage(true);

                // The shape criteria picked in the dialog.
                MicroStation.Print.SettingsAutoArea settings = findPlotShapeDlg.Settings;

                // Messages raised during the search are queued and then flushed together.
                MessageHandler.GetInstance().BeginQueue();
                // Returns whether a fence was actually set.
                bool fenceSet = m_psCadPrintDef.SetFenceFromAutoArea(settings);
                // Queued messages are released once the search ends.
                MessageHandler.GetInstance().FlushQueue();

                // Hidden before the list refresh.
                ShowProcessingMessage(false);

                // When no fence was set, the point list keeps its previous contents.
                if (fenceSet)
                {
                    // Shows the new fence corners.
                    PopulateFencePointsList();
                }
            }
        }

        /// <summary>
        /// Same flow as AutoAreaFromShape, with the cell-based dialog supplying the settings.
        /// </summary>
        private void AutoAreaFromCell()
        {
            FindPlotCellDialog findPlotCellDlg
                = new FindPlotCellDialog(CreatePrintStyleContext.ModifyPrintDefinitions);

            // Modal dialog owned by this form.
            findPlotCellDlg.ShowDialog(this);

            // Cancel leaves the definition untouched.
            if (findPlotCellDlg.DialogResult == DialogResult.OK)
            {
                // Shown before the potentially slow call.
                ShowProcessingMessage(true);

                // Settings produced by the cell dialog.
                MicroStation.Print.SettingsAutoArea settings = findPlotCellDlg.Settings;

                // Messages are queued for the duration of the call.
                MessageHandler.GetInstance().BeginQueue();
                // Returns whether a fence was set.
                bool fenceSet = m_psCadPrintDef.SetFenceFromAutoArea(settings);
                // Queued messages are flushed.
                MessageHandler.GetInstance().FlushQueue();

                // Message hidden again.
                ShowProcessingMessage(false);

                // The list is refreshed only on success.
                if (fenceSet)
                {
                    // Shows the new fence corners.
                    PopulateFencePointsList();
                }
            }
        }

        /// <summary>
        /// Fits the fence to a range with no dialog. It differs from
        /// AutoAreaFitToMasterAndReferences only in passing false to SetFenceFromFitRange.
        /// </summary>
        private void AutoAreaFitToMaster()
        {
            // Shown at once, since there is no dialog to wait for.
            ShowProcessingMessage(true);

            // Messages are queued during the fit.
            MessageHandler.GetInstance().BeginQueue();
            // The argument false is the only difference from the master-and-references variant.
            bool rangeSet = m_psCadPrintDef.SetFenceFromFitRange(false);
            // Queued messages are flushed.
            MessageHandler.GetInstance().FlushQueue();

            // An unsuccessful fit leaves the list as it was.
            if (rangeSet)
            {
                // Here the list is refreshed before the processing text is hidden, the reverse of
                // the dialog-based variants.
                PopulateFencePointsList();
            }

            // Hidden after the refresh.
            ShowProcessingMessage(false);
        }

        /// <summary>
        /// Same as AutoAreaFitToMaster but passes true to SetFenceFromFitRange.
        /// </summary>
        private void AutoAreaFitToMasterAndReferences()
        {
            // Shown at once.
            ShowProcessingMessage(true);

            // Messages are queued during the fit.
            MessageHandler.GetInstance().BeginQueue();
            // True selects the master-and-references range.
            bool rangeSet = m_psCadPrintDef.SetFenceFromFitRange(true);
            // Queued messages are flushed.
            MessageHandler.GetInstance().FlushQueue();

            // Only a successful fit refreshes the list.
            if (rangeSet)
            {
                // Shows the new fence corners.
                PopulateFencePointsList();
            }

            // Hidden after the refresh.
            ShowProcessingMessage(false);
        }

        /// <summary>
        /// Lets the user choose element-range criteria in a dialog, then sets the fence from them.
        /// </summary>
        private void AutoAreaFitToElementRange()
        {
            // The only auto-area dialog created without a context argument.
            FitToElementRangeDialog fitToElemRangeDlg = new FitToElementRangeDialog();

            // Modal, owned by this form.
            fitToElemRangeDlg.ShowDialog(this);

            // Cancel leaves the definition untouched.
            if (fitToElemRangeDlg.DialogResult == DialogResult.OK)
            {
                // Shown before the call.
                ShowProcessingMessage(true);

                // Criteria from the dialog.
                MicroStation.Print.SettingsAutoArea settings = fitToElemRangeDlg.Settings;

                // Messages are queued.
                MessageHandler.GetInstance().BeginQueue();
                // Returns whether a fence was set.
                bool fenceSet = m_psCadPrintDef.SetFenceFromAutoArea(settings);
                // Queued messages are flushed.
                MessageHandler.GetInstance().FlushQueue();

                // Hidden before the refresh.
                ShowProcessingMessage(false);

                // Refreshed only on success.
                if (fenceSet)
                {
                    // Shows the new fence corners.
                    PopulateFencePointsList();
                }
            }
        }

        /// <summary>
        /// Lets the user type fence points in the master model's units. Zero points or Cancel do
        /// nothing; exactly one point is rejected with an error; two or more are passed to the
        /// definition.
        /// </summary>
        private void AutoAreaEnterFencePoints()
        {
            // The dialog gets the master model's unit ratios and global origin, presumably to
            // convert what the user types; this form never converts the points itself.
            EnterPointsDialog enterPointsDlg
                = new EnterPointsDialog(DialogType.Fence,
                                        m_psCadPrintDef.MasterModelSubUnitsPerMasterUnit,
                                        m_psCadPrintDef.MasterModelUorsPerSubUnit,
                                        m_psCadPrintDef.MasterModelGlobalOrigin);

            // Modal, owned by this form.
            enterPointsDlg.ShowDialog(this);

            // Cancel or an empty point list skips everything below.
            if ((enterPointsDlg.DialogResult == DialogResult.OK) && (enterPointsDlg.Points.GetLength(0) > 0))
            {

                // A single point cannot form a fence, so an error is shown and the definition is
                // left untouched.
                if (enterPointsDlg.Points.GetLength(0) == 1)
                {
                    // The error text comes from the named message resource.
                    Bentley.Print.IUserMessage errMessage = Utilities.CreateErrorMessage(false, "MESSAGE_SinglePointFence");
                    // Displayed at once through the shared message handler, not queued.
                    MessageHandler.GetInstance().DisplayMessage(errMessage);
                    // Returns without touching the definition or the list.
                    return;
                }

                // Unlike the auto-area calls, SetFencePoints is not wrapped in the message queue.
                ShowProcessingMessage(true);

                // The dialog's points are passed through unchanged.
                bool fenceSet = m_psCadPrintDef.SetFencePoints(enterPointsDlg.Points);

                // Hidden before the refresh.
                ShowProcessingMessage(false);

                // Refreshed only on success.
                if (fenceSet)
                {
                    // Shows the corners as stored by the definition.
                    PopulateFencePointsList();
                }
            }
        }

        private void AutoAreaEnterVolumePoints()
        {
            // Same dialog as fence entry, opened in volume mode with the same unit ratios and
            // origin.
            EnterPointsDialog enterPointsDlg
                = new EnterPointsDialog(DialogType.Volume,
                                        m_psCadPrintDef.MasterModelSubUnitsPerMasterUnit,
                                        m_psCadPrintDef.MasterModelUorsPerSubUnit,
                                        m_psCadPrintDef.MasterModelGlobalOrigin);

            // Opened modally; this method reads nothing back from the dialog.
            enterPointsDlg.ShowDialog(this);
        }

        /// <summary>
        /// Shows or hides the processing text. It then runs Application.DoEvents so the change
        /// paints before the blocking call that usually follows. DoEvents also processes any other
        /// queued input at that point.
        /// </summary>
        private void ShowProcessingMessage(bool show)
        {
            // Visibility is toggled, not the text.
            m_textBoxProcessingMessage.Visible = show;
            // Pumps the message queue once so the repaint happens immediately.
            Application.DoEvents();
        }

        /// <summary>
        /// Turns one coordinate into a "wu:su:uor" string. It subtracts the master model's global
        /// origin on that axis, then splits the result into three parts through
        /// CadProvider.UorsToWorkingUnits using the model's unit ratios.
        /// </summary>
        private string GetFormattedCoordinateComponent(CoordinateComponent component, double componentValue)
        {
            // Ratios are read fresh on every call rather than cached.
            double subUnits = m_psCadPrintDef.MasterModelSubUnitsPerMasterUnit;
            // Second ratio passed to the conversion.
            double uors = m_psCadPrintDef.MasterModelUorsPerSubUnit;
            // Origin subtracted before conversion, so the list shows positions relative to it.
            Bentley.Geometry.DPoint3d globalOrigin = m_psCadPrintDef.MasterModelGlobalOrigin;

            // The three outputs of UorsToWorkingUnits, in display order.
            double rWU;
            // Second output part.
            double rSU;
            // Third output part.
            double rUOR;

            // Component value after the origin is subtracted.
            double relativeComponentValue;
            // Z is the default branch, so any value other than X or Y uses the Z origin.
            switch (component)
            {
                // X uses the origin's X.
                case CoordinateComponent.X:
                    // A value of 1500 with origin X 500 gives 1000 before conversion.
                    relativeComponentValue = componentValue - globalOrigin.X;
                    // Leaves the switch.
                    break;
                // Y uses the origin's Y.
                case CoordinateComponent.Y:
                    // Origin Y subtracted.
                    relativeComponentValue = componentValue - globalOrigin.Y;
                    // Leaves the switch.
                    break;
                // Every other component uses Z.
                default:
                    // Origin Z subtracted.
                    relativeComponentValue = componentValue - globalOrigin.Z;
                    // Leaves the switch.
                    break;
            }

            // Converts the relative value into the three parts written through the out parameters.
            CadProvider.UorsToWorkingUnits(relativeComponentValue, subUnits, uors,
                                           out rWU, out rSU, out rUOR);

            // "0.####" keeps up to four decimals and drops trailing zeros: parts 12, 3.5 and 0.25
            // format as "12:3.5:0.25", and 1.23456 shows as 1.2346.
            return String.Format("{0:0.####}:{1:0.####}:{2:0.####}", rWU, rSU, rUOR);
        }

        /// <summary>
        /// Rebuilds the fence point list from the definition, one row per point with X, Y and Z
        /// each formatted by GetFormattedCoordinateComponent.
        /// </summary>
        private void PopulateFencePointsList()
        {
            // Cleared first, so a definition with no fence shows an empty list.
            m_listViewFencePoints.Items.Clear();

            // Points are requested only when a fence exists.
            if (m_psCadPrintDef.IsFenceDefined)
            {
                // Corner points in the order the definition returns them.
                Bentley.Geometry.DPoint3d[] fencePoints = m_psCadPrintDef.GetFencePoints();

                // One list row per point.
                foreach (Bentley.Geometry.DPoint3d fencePoint in fencePoints)
                {
                    // A new row for each point.
                    ListViewItem lvItem = new ListViewItem();

                    // Column 1: +X WU:SU:UOR formatted string
                    lvItem.Text =
                        GetFormattedCoordinateComponent(CoordinateComponent.X, fencePoint.X);
                    // Column 2: +Y WU:SU:UOR formatted string
                    lvItem.SubItems.Add(
                        GetFormattedCoordinateComponent(CoordinateComponent.Y, fencePoint.Y));
                    // Column 3: +Z WU:SU:UOR formatted string
                    lvItem.SubItems.Add(
                        GetFormattedCoordinateComponent(CoordinateComponent.Z, fencePoint.Z));

                    // Rows are added in point order.
                    m_listViewFencePoints.Items.Add(lvItem);
                }
            }
        }

        /// <summary>
        /// Each auto-area mode has a link label and an icon button that call the same method; the
        /// link handlers follow.
        /// </summary>
        private void linkLabelPlotShape_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same action as m_btnPlotShape_Click.
            AutoAreaFromShape();
        }

        private void linkLabelFromCell_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same action as m_btnFromCell_Click.
            AutoAreaFromCell();
        }

        private void linkLabelFitMaster_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same action as m_btnFitMaster_Click.
            AutoAreaFitToMaster();
        }

        private void linkLabelFitAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same action as m_btnFitAll_Click.
            AutoAreaFitToMasterAndReferences();
        }

        private void linkLabelElementRange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same action as m_btnElementRange_Click.
            AutoAreaFitToElementRange();
        }

        private void linkLabelFencePoints_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same action as m_btnFencePoints_Click.
            AutoAreaEnterFencePoints();
        }

        private void linkLabelVolumePoints_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reachable only if the hidden volume controls are shown again.
            AutoAreaEnterVolumePoints();
        }

        /// <summary>
        /// The icon button handlers are attached by SetMSIcons through ReplaceButtonWithIconToggle,
        /// not by the designer code.
        /// </summary>
        private void m_btnPlotShape_Click(object sender, System.EventArgs e)
        {
            // Same action as the plot-shape link.
            AutoAreaFromShape();
        }

        private void m_btnFromCell_Click(object sender, System.EventArgs e)
        {
            // Same action as the from-cell link.
            AutoAreaFromCell();
        }

        private void m_btnFitMaster_Click(object sender, System.EventArgs e)
        {
            // Same action as the fit-master link.
            AutoAreaFitToMaster();
        }

        private void m_btnFitAll_Click(object sender, System.EventArgs e)
        {
            // Same action as the fit-all link.
            AutoAreaFitToMasterAndReferences();
        }

        private void m_btnElementRange_Click(object sender, System.EventArgs e)
        {
            // Same action as the element-range link.
            AutoAreaFitToElementRange();
        }

        private void m_btnFencePoints_Click(object sender, System.EventArgs e)
        {
            // Same action as the fence-points link.
            AutoAreaEnterFencePoints();
        }

        private void m_btnVolumePoints_Click(object sender, System.EventArgs e)
        {
            // No SetMSIcons call passes this handler, so nothing shown here attaches it.
            AutoAreaEnterVolumePoints();
        }


        //  *********************************
        //  Main Tab Event Handlers
        //  *********************************

        private void AddThumbnailPreviewControlToMainPage()
        {
            // Record the settings of the previewer placeholder button
            Point previewLocation = designer_thumbnailPreview.Location;
            // Location and size are captured before the placeholder is removed, so the replacement
            // takes exactly its place.
            Size previewSize = designer_thumbnailPreview.Size;

            // remove and delete the placeholder button 
            m_tabpageMain.Controls.Remove(designer_thumbnailPreview);

            // create the specialist previewer and set its properties appropriately
            m_ctlThumbnailPreview = new ThumbnailPreviewControl();

            // apply settings from .Net resource manager
            m_resourceMgr.ApplyResources(m_ctlThumbnailPreview, "designer_thumbnailPreview");

            // Assigned after ApplyResources, so the placeholder's geometry wins over any resource
            // value.
            m_ctlThumbnailPreview.Location = previewLocation;
            // Size is copied from the placeholder in the same way.
            m_ctlThumbnailPreview.Size = previewSize;
            // Takes over the placeholder's name.
            m_ctlThumbnailPreview.Name = "designer_thumbnailPreview";
            // Same visual-style setting the placeholder had.
            m_ctlThumbnailPreview.UseVisualStyleBackColor = true;

            // Add the previewer to the MainTab of the form
            m_tabpageMain.Controls.Add(m_ctlThumbnailPreview);
        }

        /// <summary>
        /// One-time Main page setup from the constructor in the full context: it reports a missing
        /// source file, hides the media-source controls when the printer has none, wires the
        /// preview and applies the stored preview preferences.
        /// </summary>
        private void InitializeMainPage()
        {
            // Assigned only when the source file is missing.
            Bentley.Print.IUserMessage message;

            // A missing source file is only reported; initialization continues either way.
            if (!m_psCadPrintDef.SourceFileExists(m_psCadPrintDef.SourceFspec.Ufs))
            {
                // Built from the "CantFindFileInPath" code with the file name and "MS_DEF".
                message = PrintTools.BuildErrorMessage("CantFindFileInPath",
                    m_psCadPrintDef.SourceFspec.Ufs,
                    "MS_DEF");
                // Shown immediately through the shared message handler.
                MessageHandler.GetInstance().DisplayMessage(message);
            }

            // Remove Override Dialog Settings for Media Source if the Printer doesn't report any valid media paper names
            if (0 == m_psPrinter.PaperSources.Count)
            {
                // With no paper sources the media controls are hidden for the life of the form,
                // but GetMainPageData still sets their selected index.
                m_labelMediaSource.Visible = false;
                // The combo is hidden together with its label.
                m_comboboxMediaSource.Visible = false;
            }

            // Initialize the thumbnail previewer object.
            m_ctlThumbnailPreview.Initialize(m_psCadPrintDef);

            // register for async preview complete notice
            m_ctlThumbnailPreview.OnPreviewComplete += ThumbnailPreviewCompleteHandler;

            // load user preferences
            PersistentSettings prefStore = App.GetInstance().PersistentSettings;

            // Preferences default to design shown, entire page shown, accurate rotation off and a
            // 10-second timeout when nothing has been stored. The Show Design checkbox is later
            // synced from this property in GetMainPageData.
            m_ctlThumbnailPreview.ShowDesignInPreview =
                prefStore.GetBoolValue("PrefShowDesignInPreview", true);
            // Defaults to true when nothing is stored.
            m_ctlThumbnailPreview.ShowEntirePaperInPreview =
                prefStore.GetBoolValue("PrefPreviewEntirePage", true);
            // Defaults to false when nothing is stored.
            m_ctlThumbnailPreview.ShowAccuratePreviewRotation =
                prefStore.GetBoolValue("PrefPreviewAccurateRotation", false);
            // An integer preference, defaulting to 10.
            m_ctlThumbnailPreview.TimeoutSec =
                prefStore.GetIntValue("PrefThumbnailPreviewtimeout", 10);
        }

        /// <summary>
        /// Called from FormClosing in the full context. The completion handler is detached first,
        /// so no completion notice reaches this form once the preview is torn down.
        /// </summary>
        private void UninitializeMainPage()
        {
            // Detached before Uninitialize, matching the subscription made in InitializeMainPage.
            m_ctlThumbnailPreview.OnPreviewComplete -= ThumbnailPreviewCompleteHandler;
            // Releases the preview control's own resources.
            m_ctlThumbnailPreview.Uninitialize();
        }

        /// <summary>
        /// Runs on construction in the full context and on every later Main tab selection. Lists
        /// are rebuilt before values are selected because GetMainPageData picks entries by index or
        /// name in these lists.
        /// </summary>
        private void ActivateMainPage()
        {
            // Rebuilt first, so the index lookups in GetMainPageData find current entries.
            PopulateMainPageLists();
            // Selects values and starts a preview build.
            GetMainPageData();
            // Focus lands on the file name box each time the page is entered.
            Utilities.SetFocusToControl(m_textboxCadFilename);
        }


        /// <summary>
        /// Public because PropertyValueChangedHandler also calls it when the view group, model,
        /// view index or view name changes. It clears and refills every Main page combo.
        /// </summary>
        public void PopulateMainPageLists()
        {
            // Sheet and Fence entries appear only when defined, so this list's indexes shift with
            // the definition.
            PopulatePrintAreaList();
            // Names come from the definition's design state.
            PopulateViewgroupList();
            // Model names from the design state.
            PopulateModelList();
            // Also rebuilds the int[] in m_comboboxView.Tag that view selection depends on.
            PopulateViewList();
            // Paper sizes from the printer's forms.
            PopulatePaperSizeList();
            // Replaces the two designer resource items with the localized labels.
            PopulateOrientationList();
            // Paper sources from the printer.
            PopulateMediaSourceList();
            // A fixed list of six units.
            PopulateUnitsList();
        }


        /// <summary>
        /// Full path of the definition's source file, used both for display and as the reference
        /// that Validated compares typed text against.
        /// </summary>
        private string GetSourceFileFullPath()
        {
            // Path resolution is done by CadProvider.
            return CadProvider.GetFileFullPath(m_psCadPrintDef.SourceFspec);
        }

        /// <summary>
        /// Maps the definition's area mode onto the combo position of its label. Because Sheet and
        /// Fence are listed only when defined, their lookup returns -1 when absent, and assigning
        /// -1 to SelectedIndex clears the selection.
        /// </summary>
        private int GetPrintAreaIndex()
        {
            // Any mode other than the three below keeps index 0, which is always View.
            int printAreaIndex = 0; // default

            // View is always listed, so this lookup always succeeds.
            if (m_psCadPrintDef.DesignAreaMode == MicroStation.Print.DesignAreaMode.View)
            {
                // Looks up the localized View label.
                printAreaIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaView);
            }
            else if (m_psCadPrintDef.DesignAreaMode == MicroStation.Print.DesignAreaMode.Sheet)
            {
                // -1 when no sheet is defined.
                printAreaIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaSheet);
            }
            else if (m_psCadPrintDef.DesignAreaMode == MicroStation.Print.DesignAreaMode.Fence)
            {
                // -1 when no fence is defined.
                printAreaIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaFence);
            }

            // Also used by comboboxPrintArea_SelectedIndexChanged to detect a no-op selection.
            return printAreaIndex;
        }

        private int GetModelNameIndex()
        {
            // -1 when the definition's model name is not in the list; the designer sorts this
            // combo, so positions are alphabetical.
            return m_comboboxModel.FindStringExact(m_psCadPrintDef.MasterModelName);
        }

        private int GetViewgroupNameIndex()
        {
            // -1 when the view group is not listed.
            return m_comboboxViewgroup.FindStringExact(m_psCadPrintDef.ViewGroupName);
        }

        /// <summary>
        /// Finds the combo position of the definition's numbered view using the Tag array built by
        /// PopulateViewList. Numbered views come first, then one -1 per named view. With Tag [0, 2,
        /// 4, -1, -1], ViewIndex 2 returns 1, while ViewIndex 7 stops at position 3 and falls back
        /// to 0.
        /// </summary>
        private int GetNumberedViewIndex()
        {
            // Expects Tag to hold the array from PopulateViewList.
            int[] viewIndices = (int[])m_comboboxView.Tag;

            // Scans positions in combo order.
            for (int i = 0; i < viewIndices.GetLength(0); ++i)
            {
                // A matching view number returns its combo position.
                if (viewIndices[i] == m_psCadPrintDef.ViewIndex)
                {
                    // Position in the combo, not the view number.
                    return i;
                }
                // The first -1 marks where the named views begin, so no numbered match can come
                // later.
                if (viewIndices[i] == -1)
                {
                    // Stops scanning at the named-view boundary.
                    break;
                }
            }

            // Unmatched numbered views fall back to the first entry.
            return 0;
        }

        /// <summary>
        /// Named views are located by their text; -1 when missing.
        /// </summary>
        private int GetNamedViewIndex()
        {
            return m_comboboxView.FindStringExact(m_psCadPrintDef.ViewName);
        }

        /// <summary>
        /// ViewIndex -1 means the definition refers to a named view, so selection goes by name;
        /// otherwise by number through the Tag array.
        /// </summary>
        private void UpdateViewIndex()
        {
            // A non-negative index means a numbered view.
            if (m_psCadPrintDef.ViewIndex != -1)
            {
                // Selected through the Tag mapping.
                m_comboboxView.SelectedIndex = GetNumberedViewIndex();
            }
            else
            {
                // Selected by the view's name.
                m_comboboxView.SelectedIndex = GetNamedViewIndex();
            }
        }

        /// <summary>
        /// Thin accessor used by GetMainPageData.
        /// </summary>
        private bool GetRasterizedFlag()
        {
            // Read straight from the definition.
            return m_psCadPrintDef.IsRasterized;
        }

        /// <summary>
        /// Thin accessor used by GetMainPageData.
        /// </summary>
        private bool GetPrintTo3dFlag()
        {
            // Read straight from the definition.
            return m_psCadPrintDef.IsPrintTo3D;
        }

        private int GetPaperSizeIndex()
        {
            // Located by form name; -1 when the definition's form is not in the printer's list.
            return m_comboboxPaperSize.FindStringExact(m_psCadPrintDef.PrinterForm.Name);
        }

        /// <summary>
        /// Text for the limits label. With full sheet on, it shows the form's total size rounded by
        /// the printer; otherwise the printable size. Both use the definition's current units, e.g.
        /// 8.5 by 11 gives "8.500 x 11.000" followed by the unit label.
        /// </summary>
        private string GetFormattedPaperSizeLimits()
        {
            // Receives whichever size applies.
            Bentley.Geometry.DPoint2d dPoint;
            // The same units are used both to query and to round.
            Bentley.Print.Units units = m_psCadPrintDef.Units;

            // Determine the reported size and limits of the selected paper size as reported by the print driver
            if (true == GetFullSheetFlag())
            {
                // Total size in the chosen units.
                dPoint = m_psCadPrintDef.PrinterForm.GetTotalSize(units);
                // The printer rounds the size; input and output units are the same.
                dPoint = m_psPrinter.RoundPaperSize(dPoint, units, units);
            }
            else
            {
                // Printable area only.
                dPoint = m_psCadPrintDef.PrinterForm.GetPrintableSize(m_psCadPrintDef.Units);
            }

            // format the outputs for display
            string strUnits;

            // Only the label is chosen here; the numbers are already in these units.
            if (m_psCadPrintDef.Units == Bentley.Print.Units.Feet)
            {
                // Feet label.
                strUnits = LocalizableStrings.LABEL_UnitsFeet;
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Inches)
            {
                // Inches label.
                strUnits = LocalizableStrings.LABEL_UnitsInches;
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Meters)
            {
                // Meters label.
                strUnits = LocalizableStrings.LABEL_UnitsMeters;
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Decimeters)
            {
                // Decimeters label.
                strUnits = LocalizableStrings.LABEL_UnitsDecimeters;
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Centimeters)
            {
                // Centimeters label.
                strUnits = LocalizableStrings.LABEL_UnitsCentimeters;
            }
            else
            {
                // Any other unit gets the millimeter label.
                strUnits = LocalizableStrings.LABEL_UnitsMillimeters;
            }

            // Three fixed decimals: 210 by 297 shows as "210.000 x 297.000".
            return string.Format("{0:0.000} x {1:0.000} {2}", dPoint.X, dPoint.Y, strUnits);
        }

        /// <summary>
        /// Thin accessor used by GetMainPageData and the limits text.
        /// </summary>
        private bool GetFullSheetFlag()
        {
            // Read straight from the definition.
            return m_psCadPrintDef.IsFullSheet;
        }

        /// <summary>
        /// Combo position for the definition's orientation; 0 for any orientation other than
        /// landscape or portrait.
        /// </summary>
        private int GetOrientationIndex()
        {
            // Default when neither branch below matches.
            int orientationIndex = 0;

            // Both positions are looked up by label, so the item order in PopulateOrientationList
            // does not matter.
            int landscapeIndex = m_comboboxOrientation.FindStringExact(LocalizableStrings.LABEL_OrientationLandscape);
            // Portrait position looked up the same way.
            int portraitIndex = m_comboboxOrientation.FindStringExact(LocalizableStrings.LABEL_OrientationPortrait);

            // Landscape maps to its label's position.
            if (m_psCadPrintDef.Orientation == MicroStation.Print.Orientation.Landscape)
            {
                // Landscape position.
                orientationIndex = landscapeIndex;
            }
            else if (m_psCadPrintDef.Orientation == MicroStation.Print.Orientation.Portrait)
            {
                // Portrait maps to its label's position.
                orientationIndex = portraitIndex;
            }

            // Also used by comboboxOrientation_SelectedIndexChanged to detect a no-op.
            return orientationIndex;
        }

        private int GetMediaSourceIndex()
        {
            // -1 when the stored source is not offered by the printer.
            return m_comboboxMediaSource.FindStringExact(m_psCadPrintDef.PaperSource);
        }

        /// <summary>
        /// Combo position of the definition's units, found by label; 0 (feet, the first entry) when
        /// no branch matches.
        /// </summary>
        private int GetUnitsIndex()
        {
            // Default for units outside the six handled below.
            int unitsIndex = 0;

            // Each branch looks up the localized label's position.
            if (m_psCadPrintDef.Units == Bentley.Print.Units.Feet)
            {
                // Feet position.
                unitsIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsFeet);
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Inches)
            {
                // Inches position.
                unitsIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsInches);
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Meters)
            {
                // Meters position.
                unitsIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsMeters);
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Decimeters)
            {
                // Decimeters position.
                unitsIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsDecimeters);
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Centimeters)
            {
                // Centimeters position.
                unitsIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsCentimeters);
            }
            else if (m_psCadPrintDef.Units == Bentley.Print.Units.Millimeters)
            {
                // Millimeters position.
                unitsIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsMillimeters);
            }
            // Also used by comboboxUnits_SelectedIndexChanged to detect a no-op.
            return unitsIndex;
        }

        /// <summary>
        /// The formatted getters below do two jobs: they fill the Main page text boxes, and the
        /// Validated handlers compare the typed text against them to decide whether anything
        /// changed.
        /// </summary>
        public string GetFormattedScale()
        {
            // Scale is shown from the two stored scale parts, formatted by CadProvider.
            return CadProvider.GetFormattedScale(m_psCadPrintDef.ScaleMU, m_psCadPrintDef.ScalePU);
        }

        /// <summary>
        /// Formatted by CadProvider, so display precision is decided there.
        /// </summary>
        public string GetFormattedSizeX()
        {
            // SizeX through the shared double formatter.
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.SizeX);
        }

        /// <summary>
        /// Same formatter for SizeY.
        /// </summary>
        public string GetFormattedSizeY()
        {
            // SizeY through the shared double formatter.
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.SizeY);
        }

        /// <summary>
        /// Same formatter for OriginX.
        /// </summary>
        public string GetFormattedOriginX()
        {
            // OriginX through the shared double formatter.
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.OriginX);
        }

        /// <summary>
        /// Same formatter for OriginY.
        /// </summary>
        public string GetFormattedOriginY()
        {
            // OriginY through the shared double formatter.
            return CadProvider.GetFormattedDouble(m_psCadPrintDef.OriginY);
        }

        /// <summary>
        /// Rotation is formatted from the stored value by CadProvider; textboxRotation_Validated
        /// stores radians converted from the typed degrees.
        /// </summary>
        private string GetFormattedRotation()
        {
            // Delegates to CadProvider.GetFormattedRotation.
            return CadProvider.GetFormattedRotation(m_psCadPrintDef.Rotation);
        }

        /// <summary>
        /// Thin accessor used by GetMainPageData.
        /// </summary>
        private bool GetAutoCenterFlag()
        {
            // Read straight from the definition.
            return m_psCadPrintDef.IsAutoCenter;
        }

        /// <summary>
        /// Full path of the design script, compared by its Validated handler.
        /// </summary>
        private string GetDesignScriptFileFullPath()
        {
            // Resolved by CadProvider.
            return CadProvider.GetFileFullPath(m_psCadPrintDef.DesignScriptFspec);
        }

        /// <summary>
        /// Full path of the pen table, compared by its Validated handler.
        /// </summary>
        private string GetPenTableFileFullPath()
        {
            // Resolved by CadProvider.
            return CadProvider.GetFileFullPath(m_psCadPrintDef.PenTableFspec);
        }

        /// <summary>
        /// Public loader for the Main tab, also run by PropertyValueChangedHandler after any
        /// definition change while this tab is showing. It selects list entries, sets visibility
        /// from printer capabilities and the definition's disabled flags, fills the text boxes,
        /// then starts a preview build.
        /// </summary>
        public void GetMainPageData()
        {
            // All the combo, checkbox and text assignments below would otherwise trigger handlers
            // that write back into the definition.
            m_ignoreNotifications = true;

            // Shows the resolved source path.
            Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());

            // initialize the listboxes to the last known good values
            m_comboboxPrintArea.SelectedIndex = GetPrintAreaIndex();
            // -1 clears the selection when the model is not listed.
            m_comboboxModel.SelectedIndex = GetModelNameIndex();
            // Same clearing behaviour for an unlisted view group.
            m_comboboxViewgroup.SelectedIndex = GetViewgroupNameIndex();
            // Chooses numbered or named lookup for the view.
            UpdateViewIndex();

            // Hidden outright, not just disabled, when the definition disables printing to 3D.
            m_checkboxPrintTo3d.Visible = !m_psCadPrintDef.IsPrintTo3DDisabled;
            // Loaded before the rasterized checkbox, which depends on it.
            m_checkboxPrintTo3d.Checked = GetPrintTo3dFlag();

            // Rasterized cannot be set while Print and 3D is true
            if (true == m_checkboxPrintTo3d.Checked)
            {
                // Rasterized is hidden and shown unchecked while Print To 3D is on; nothing is
                // written, since handlers are suppressed.
                m_checkboxRasterized.Visible = false;
                // Shown unchecked without a write to the definition.
                m_checkboxRasterized.Checked = false;
            }
            else
            {
                // Visible again once Print To 3D is off.
                m_checkboxRasterized.Visible = true;
                // Can still be greyed by the definition's own flag.
                m_checkboxRasterized.Enabled = !m_psCadPrintDef.IsRasterizedDisabled;
                // Loaded from the definition.
                m_checkboxRasterized.Checked = GetRasterizedFlag();
            }

            //
            // Setup the paper size group box
            //
            m_comboboxPaperSize.SelectedIndex = GetPaperSizeIndex();

            // Show the full sheet option only for "System" printers.
            m_checkboxFullSheet.Checked = GetFullSheetFlag();
            // The checkbox value is loaded for every printer, but only system printers show it.
            if (m_psPrinter.IsSystemPrinter)
            {
                // Visible for system printers.
                m_checkboxFullSheet.Visible = true;
            }
            else
            {
                // Hidden for other printers; its value stays loaded and still affects the limits
                // text.
                m_checkboxFullSheet.Visible = false;
            }

            // Compute and display the effective size and limits based on current configuration.
            m_labelLimitsValue.Text = GetFormattedPaperSizeLimits();

            // With orientation support the controls are re-enabled. Without it they are hidden,
            // and nothing in this method makes them visible again.
            if (m_psPrinter.SupportsOrientation)
            {
                // Label enabled.
                m_labelOrientation.Enabled = true;
                // Combo enabled.
                m_comboboxOrientation.Enabled = true;
                // Only selected when the printer supports orientation.
                m_comboboxOrientation.SelectedIndex = GetOrientationIndex();
            }
            else
            {
                // Hidden rather than disabled.
                m_labelOrientation.Visible = false;
                // The combo is hidden together with its label.
                m_comboboxOrientation.Visible = false;
            }

            // Setup the media
            m_comboboxMediaSource.SelectedIndex = GetMediaSourceIndex();

            //
            // Setup the layout group box
            //
            m_comboboxUnits.SelectedIndex = GetUnitsIndex(); // set this first so the rest are formatted correctly
            // Formatted after the units are selected.
            m_textboxScale.Text = GetFormattedScale();
            // Width in the definition's units.
            m_textboxSizeX.Text = GetFormattedSizeX();
            // Height in the definition's units.
            m_textboxSizeY.Text = GetFormattedSizeY();

            // Origin fields are editable only when the printer supports an origin. Otherwise they
            // are disabled and keep whatever text they already had.
            if (m_psPrinter.SupportsOrigin)
            {
                // Label enabled.
                m_labelOrigin.Enabled = true;
                // X field enabled.
                m_textboxOriginX.Enabled = true;
                // Y field enabled.
                m_textboxOriginY.Enabled = true;
                // Auto center shares the origin support flag.
                m_checkboxAutoCenter.Enabled = true;

                // Origin text is refreshed only in this branch.
                m_textboxOriginX.Text = GetFormattedOriginX();
                // Y refreshed alongside X.
                m_textboxOriginY.Text = GetFormattedOriginY();
            }
            else
            {
                // Label disabled.
                m_labelOrigin.Enabled = false;
                // X field disabled.
                m_textboxOriginX.Enabled = false;
                // Y field disabled.
                m_textboxOriginY.Enabled = false;
                // Auto center disabled too.
                m_checkboxAutoCenter.Enabled = false;
            }

            // Rotation is shown for every printer.
            m_textboxRotation.Text = GetFormattedRotation();
            // Loaded even when the checkbox is disabled.
            m_checkboxAutoCenter.Checked = GetAutoCenterFlag();

            //
            // Setup the ReSym group box
            //
            Utilities.SetTextboxTextAndScroll(m_textboxDesignScriptFile, GetDesignScriptFileFullPath());
            // Pen table path shown the same way as the design script path.
            Utilities.SetTextboxTextAndScroll(m_textboxPenTableFile, GetPenTableFileFullPath());

            // Sync up the preview pane display settings with the underlying print definition
            m_checkboxShowDesign.Checked = m_ctlThumbnailPreview.ShowDesignInPreview;
            // Hides the refresh controls when the design is not shown in the preview.
            SetPreviewRefreshControlsVisiblity();

            // Display the underlying thumbnail preview
            BuildThumbnailPreviewDisplayList(false); // ignore refresh request within timeout period.

            // Re-armed only after the preview build has been requested.
            m_ignoreNotifications = false;
        }

        /// <summary>
        /// Starts a preview build on the preview control with the refresh controls disabled;
        /// ThumbnailPreviewCompleteHandlerSynchronized turns them back on. GetMainPageData passes
        /// false, while the refresh button and the Show Design toggle pass true.
        /// </summary>
        private void BuildThumbnailPreviewDisplayList(bool ignoreTimeout)
        {
            // pre-disable the preview refresh button until the async preview gen completes
            m_RefreshButton.Enabled = false;
            // The refresh label is disabled along with the button.
            labelRefreshOverview.Enabled = false;

            // begin async thumbnail preview gen
            m_ctlThumbnailPreview.BuildDisplayList(ignoreTimeout);
        }

        /// <summary>
        /// The preview control raises its completion on whatever thread finished the work.
        /// BeginInvoke queues the real handler onto the control's UI thread and returns without
        /// waiting.
        /// </summary>
        private void ThumbnailPreviewCompleteHandler(bool isSuccess)
        {
            // handle in main UI thread
            m_ctlThumbnailPreview.BeginInvoke(new
                PreviewCompleteDelegate(ThumbnailPreviewCompleteHandlerSynchronized),
                isSuccess);
        }

        /// <summary>
        /// Runs on the UI thread after a build. It repaints the preview and re-enables refresh. On
        /// failure it turns Show Design off without saving that as a preference. Unchecking raises
        /// checkboxShowDesign_CheckedChanged, which, outside a page load, starts another build with
        /// the design hidden.
        /// </summary>
        private void ThumbnailPreviewCompleteHandlerSynchronized(bool isSuccess)
        {
            // Repaints with the freshly built display list.
            m_ctlThumbnailPreview.Refresh();

            // ok to allow re-display of the preview now
            m_RefreshButton.Enabled = true;
            // The refresh label is enabled along with the button.
            labelRefreshOverview.Enabled = true;

            // Success needs no further change.
            if (isSuccess)
            {
                // ok to allow re-display of the preview now
                m_RefreshButton.Enabled = true;
                // Same state as set just above.
                labelRefreshOverview.Enabled = true;
            }
            else
            {
                // Keeps the forced uncheck out of the stored preferences.
                m_suppressPersistentSettingsUpdate = true;
                // Raises checkboxShowDesign_CheckedChanged, which sets ShowDesignInPreview to
                // false and may start a new build.
                m_checkboxShowDesign.Checked = false;
                // Cleared immediately, so later user toggles are stored again.
                m_suppressPersistentSettingsUpdate = false;

                // Hides the refresh controls now that the design is off.
                SetPreviewRefreshControlsVisiblity();
            }
        }

        // Updates the visibility of the two preview refersh controls, based on the current
        // state of the manual preview refresh option from the print Main Tab.
        private void SetPreviewRefreshControlsVisiblity()
        {
            // Both refresh controls follow the Show Design checkbox together.
            if (m_checkboxShowDesign.Checked)
            {
                // Button shown.
                m_RefreshButton.Visible = true;
                // Label shown.
                labelRefreshOverview.Visible = true;
            }
            else
            {
                // Button hidden.
                m_RefreshButton.Visible = false;
                // Label hidden.
                labelRefreshOverview.Visible = false;
            }
        }

        /// <summary>
        /// Checks a typed source file name before focus can leave the box. A file the definition
        /// can locate is stashed in Tag for the Validated handler. Otherwise an error is shown, the
        /// previous path restored, and e.Cancel keeps focus in the box.
        /// </summary>
        private void textboxCadFilename_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Built from the raw text as typed.
            FileSpec fs = new FileSpec(m_textboxCadFilename.Text);
            if (null == fs)
            {
                Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
                Utilities.SetFocusToControl(m_textboxCadFilename);

                e.Cancel = true;
            }

            // The file spec is marked for reading before the lookup.
            fs.AccessMode = FileGetMode.Read;
            // The definition does the locating.
            if (m_psCadPrintDef.FindSourceHfs(fs))
            {
                // Tag carries the located spec to textboxCadFilename_Validated.
                m_textboxCadFilename.Tag = fs;
            }
            else
            {
                // Same message code used for a missing source in InitializeMainPage.
                string code = "CantFindFileInPath";
                // Names the file and the "MS_DEF" variable.
                Bentley.Print.IUserMessage message = PrintTools.BuildErrorMessage(code, fs.Ufs, "MS_DEF");
                // Shown immediately.
                MessageHandler.GetInstance().DisplayMessage(message);

                // The box is put back to the definition's current path.
                Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxCadFilename);

                // Cancelling validation keeps focus here, so Validated does not run for the
                // rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the spec that Validating found, unless the text still equals the current full
        /// path.
        /// </summary>
        private void textboxCadFilename_Validated(object sender, EventArgs e)
        {
            // Case-sensitive comparison; unchanged text is ignored.
            if (0 == string.Compare(m_textboxCadFilename.Text, GetSourceFileFullPath(), false))
            {
                // Returns without touching the definition.
                return;
            }

            // Relies on Validating having just put the located spec in Tag.
            m_psCadPrintDef.SourceFspec = (FileSpec) m_textboxCadFilename.Tag;
        }

        /// <summary>
        /// Lets the user pick a design file. Only the definition is updated here; the text box is
        /// refreshed through PropertyValueChangedHandler if the definition raises its change event.
        /// </summary>
        private void btnFilenameBrowse_Click(object sender, System.EventArgs e)
        {

            FileSpec newFileSpec;
            Bentley.Internal.MicroStation.MSDocumentAccess docAccessor;

            // The picker starts in the first directory the print manager reports.
            string initDir = App.PrintManager.GetMsDefFirstDir();
            // Resource keys select the title and filter; the chosen file comes back as a FileSpec.
            DialogResult dr = FilePicker.PickSingleFile(this, "LABEL_DialogTitleSelectCadFile", "FPFILTER_CadFile", "FPDEFFILTER_CadFile", MstnDefaultFileInfoRscIds.DEFDGNFILE_ID,
                initDir, LocalizableStrings.FPEXT_DgnFile, out newFileSpec, out docAccessor);
            // Cancel leaves everything unchanged.
            if (DialogResult.OK == dr)
            {
                // Marked for reading, like a typed file.
                newFileSpec.AccessMode = FileGetMode.Read;
                // Assigned directly, with no path search.
                m_psCadPrintDef.SourceFspec = newFileSpec;
                // Focus returns to the file name box.
                Utilities.SetFocusToControl(m_textboxCadFilename);
            }
        }

        /// <summary>
        /// Maps the chosen print-area entry back to a mode by comparing against each label's
        /// current position, since Sheet and Fence may be missing. With View and Fence listed,
        /// index 1 means Fence, and the sheet position is -1 and never matches.
        /// </summary>
        private void comboboxPrintArea_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped while GetMainPageData selects the stored mode.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // The position the user picked.
            int index = m_comboboxPrintArea.SelectedIndex;

            // Reselecting the current mode does nothing.
            if (index == GetPrintAreaIndex())
            {
                // Returns without writing.
                return;
            }

            // Positions are found by label at the time of the event.
            int viewIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaView);
            // -1 when no sheet is listed.
            int sheetIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaSheet);
            // -1 when no fence is listed.
            int fenceIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaFence);

            // View branch.
            if (index == viewIndex)
            {
                // Sets the area mode to View.
                m_psCadPrintDef.DesignAreaMode = MicroStation.Print.DesignAreaMode.View;
            }
            else if (index == sheetIndex)
            {
                // Sets the area mode to Sheet.
                m_psCadPrintDef.DesignAreaMode = MicroStation.Print.DesignAreaMode.Sheet;
            }
            else if (index == fenceIndex)
            {
                // Sets the area mode to Fence.
                m_psCadPrintDef.DesignAreaMode = MicroStation.Print.DesignAreaMode.Fence;
            }
        }

        /// <summary>
        /// Stores the chosen model name. The change event then re-runs PopulateMainPageLists,
        /// because MasterModelName is one of the four names that rebuild the lists.
        /// </summary>
        private void comboboxModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Reselecting the current model does nothing.
            if (m_comboboxModel.SelectedIndex == GetModelNameIndex())
            {
                // Returns without writing.
                return;
            }

            // Items are plain strings from the design state.
            string modelName = (string) m_comboboxModel.SelectedItem;
            // Written into the definition.
            m_psCadPrintDef.MasterModelName = modelName;
        }

        /// <summary>
        /// Stores the chosen view group; ViewGroupName also triggers a list rebuild through the
        /// change handler.
        /// </summary>
        private void comboboxViewgroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Reselecting the current view group does nothing.
            if (m_comboboxViewgroup.SelectedIndex == GetViewgroupNameIndex())
            {
                // Returns without writing.
                return;
            }

            // The selected string is stored as the view group name.
            m_psCadPrintDef.ViewGroupName = (string) m_comboboxViewgroup.SelectedItem;
        }

        /// <summary>
        /// Uses the Tag array to tell a numbered view (a view number of 0 or more) from a named one
        /// (-1). With Tag [0, 2, 4, -1, -1], position 1 stores ViewIndex 2, while position 3 stores
        /// that entry's text as ViewName.
        /// </summary>
        private void comboboxView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Built by PopulateViewList, in the same order as the combo items.
            int[] viewIndices = (int[])m_comboboxView.Tag;
            // Translates the combo position into a view number, or -1.
            int viewIndex = viewIndices[m_comboboxView.SelectedIndex];

            // Non-negative means a numbered view.
            if (viewIndex >= 0)
            {
                // The same numbered view is not re-assigned.
                if (viewIndex == m_psCadPrintDef.ViewIndex)
                {
                    // Returns without writing.
                    return;
                }

                // Stores the zero-based view number.
                m_psCadPrintDef.ViewIndex = viewIndex;
            }
            else
            {
                // For named views, a no-op is detected by name lookup.
                if (m_comboboxView.SelectedIndex == GetNamedViewIndex())
                {
                    // Returns without writing.
                    return;
                }

                // The item text is the view name.
                m_psCadPrintDef.ViewName = (string) m_comboboxView.SelectedItem;
            }
        }

        /// <summary>
        /// Available only while Print To 3D is off, since GetMainPageData hides it otherwise.
        /// </summary>
        private void checkboxRasterized_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.IsRasterized = m_checkboxRasterized.Checked;
        }

        /// <summary>
        /// When this turns on, the change event re-runs GetMainPageData, which hides and unchecks
        /// Rasterized.
        /// </summary>
        private void checkboxPrintTo3d_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.IsPrintTo3D = m_checkboxPrintTo3d.Checked;
        }

        /// <summary>
        /// Finds the printer form whose name equals the chosen text, using a case-sensitive
        /// comparison. The designer sorts this combo, so its positions do not line up with the
        /// printer's form order, hence the lookup by name. No match leaves the definition
        /// unchanged.
        /// </summary>
        private void comboboxPaperSize_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Reselecting the current size does nothing.
            if (m_comboboxPaperSize.SelectedIndex == GetPaperSizeIndex())
            {
                // Returns without writing.
                return;
            }

            // Items are the form names added by PopulatePaperSizeList.
            string paperSizeName = (string)m_comboboxPaperSize.SelectedItem;

            // Forms are scanned in the printer's order.
            foreach (MicroStation.Print.IPrinterForm printerForm in m_psPrinter.Forms)
            {
                // The false argument makes the comparison case-sensitive.
                if (0 == string.Compare(paperSizeName, printerForm.Name, false))
                {
                    // The form object itself is stored, not just its name.
                    m_psCadPrintDef.PrinterForm = printerForm;
                    // Stops at the first match.
                    break;
                }
            }
        }

        /// <summary>
        /// Stores the chosen paper source text.
        /// </summary>
        private void comboboxMediaSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Reselecting the current source does nothing.
            if (m_comboboxMediaSource.SelectedIndex == GetMediaSourceIndex())
            {
                // Returns without writing.
                return;
            }

            // Items are the printer's paper source strings.
            string mediaSource = (string)m_comboboxMediaSource.SelectedItem;
            // Written into the definition as text.
            m_psCadPrintDef.PaperSource = mediaSource;
        }

        /// <summary>
        /// Maps the chosen orientation label back to the enum by position lookup.
        /// </summary>
        private void comboboxOrientation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // The position the user picked.
            int index = m_comboboxOrientation.SelectedIndex;

            // Reselecting the current orientation does nothing.
            if (index == GetOrientationIndex())
            {
                // Returns without writing.
                return;
            }

            // Positions are found by label, so item order does not matter.
            int landscapeIndex = m_comboboxOrientation.FindStringExact(LocalizableStrings.LABEL_OrientationLandscape);
            // Portrait position.
            int portraitIndex = m_comboboxOrientation.FindStringExact(LocalizableStrings.LABEL_OrientationPortrait);

            // Landscape branch.
            if (index == landscapeIndex)
            {
                // Sets landscape.
                m_psCadPrintDef.Orientation = MicroStation.Print.Orientation.Landscape;
            }
            else if (index == portraitIndex)
            {
                // Sets portrait.
                m_psCadPrintDef.Orientation = MicroStation.Print.Orientation.Portrait;
            }
        }

        /// <summary>
        /// Affects the limits text on the next GetMainPageData, which switches between total and
        /// printable size.
        /// </summary>
        private void checkboxFullSheet_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.IsFullSheet = m_checkboxFullSheet.Checked;
        }

        /// <summary>
        /// Maps the chosen unit label to its enum. GetMainPageData formats size and origin in the
        /// definition's units, so a later reload shows them in the new unit.
        /// </summary>
        private void comboboxUnits_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // The position the user picked.
            int index = m_comboboxUnits.SelectedIndex;

            // Reselecting the current unit does nothing.
            if (index == GetUnitsIndex())
            {
                // Returns without writing.
                return;
            }

            // Each unit's position is found by its label.
            int feetIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsFeet);
            // Inches position.
            int inchesIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsInches);
            // Meters position.
            int metersIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsMeters);
            // Decimeters position.
            int decimetersIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsDecimeters);
            // Centimeters position.
            int centimetersIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsCentimeters);
            // Millimeters position.
            int millimetersIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsMillimeters);

            // Feet branch.
            if (index == feetIndex)
            {
                // Sets feet.
                m_psCadPrintDef.Units = Bentley.Print.Units.Feet;
            }
            else if (index == inchesIndex)
            {
                // Sets inches.
                m_psCadPrintDef.Units = Bentley.Print.Units.Inches;
            }
            else if (index == metersIndex)
            {
                // Sets meters.
                m_psCadPrintDef.Units = Bentley.Print.Units.Meters;
            }
            else if (index == decimetersIndex)
            {
                // Sets decimeters.
                m_psCadPrintDef.Units = Bentley.Print.Units.Decimeters;
            }
            else if (index == centimetersIndex)
            {
                // Sets centimeters.
                m_psCadPrintDef.Units = Bentley.Print.Units.Centimeters;
            }
            else if (index == millimetersIndex)
            {
                // Sets millimeters.
                m_psCadPrintDef.Units = Bentley.Print.Units.Millimeters;
            }
        }

        /// <summary>
        /// Rejects text that CadProvider.IsScale cannot parse, or whose parsed parts are negative;
        /// zero parts pass. A rejected entry is replaced by the current formatted scale and focus
        /// is kept.
        /// </summary>
        private void textboxScale_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Receives the first scale part from IsScale.
            double mu;
            // Receives the second scale part.
            double su;

            // Parsing and the sign checks happen in one condition.
            if (!CadProvider.IsScale(m_textboxScale.Text, out mu, out su) || mu < 0 || su < 0)
            {
                // The definition's scale is shown again in place of the rejected text.
                m_textboxScale.Text = GetFormattedScale();
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxScale);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs only after Validating accepted the text. It parses again and sets both scale parts
        /// together through SetScale.
        /// </summary>
        private void textboxScale_Validated(object sender, System.EventArgs e)
        {
            // Text identical to the current formatted scale is ignored.
            if (0 == string.Compare(m_textboxScale.Text, GetFormattedScale(), false))
            {
                // Returns without writing.
                return;
            }

            double mu;
            double su;

            // The parse result is not checked here, because Validating already accepted the same
            // text.
            CadProvider.IsScale(m_textboxScale.Text, out mu, out su);
            // Both parts are stored together.
            m_psCadPrintDef.SetScale(mu, su);
        }

        /// <summary>
        /// Accepts any text Utilities.IsDouble parses that is not negative; zero passes.
        /// </summary>
        private void textboxSizeX_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Receives the parsed size.
            double size;

            // Parsing and the sign check happen in one condition.
            if (!Utilities.IsDouble(m_textboxSizeX.Text, out size) || size < 0)
            {
                // The current width is shown again.
                m_textboxSizeX.Text = GetFormattedSizeX();
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxSizeX);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the width when the text differs from the current formatted value.
        /// </summary>
        private void textboxSizeX_Validated(object sender, System.EventArgs e)
        {
            // A text-only difference, such as a different number of decimals, still counts as a
            // change and is written.
            if (0 == string.Compare(m_textboxSizeX.Text, GetFormattedSizeX(), false))
            {
                // Returns without writing.
                return;
            }

            // Parsed with the invariant culture.
            m_psCadPrintDef.SizeX = double.Parse(m_textboxSizeX.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Same validation as the width, for the height.
        /// </summary>
        private void textboxSizeY_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Receives the parsed size.
            double size;

            // Parse failure or a negative value rejects the text.
            if (!Utilities.IsDouble(m_textboxSizeY.Text, out size) || size < 0)
            {
                // The current height is shown again.
                m_textboxSizeY.Text = GetFormattedSizeY();
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxSizeY);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the height when the text changed.
        /// </summary>
        private void textboxSizeY_Validated(object sender, System.EventArgs e)
        {
            // Compared against the current formatted height.
            if (0 == string.Compare(m_textboxSizeY.Text, GetFormattedSizeY(), false))
            {
                // Returns without writing.
                return;
            }

            // Parsed with the invariant culture.
            m_psCadPrintDef.SizeY = double.Parse(m_textboxSizeY.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Has the definition maximize its own layout. The form is updated only through the
        /// definition's change event, if it raises one.
        /// </summary>
        private void btnMaximize_Click(object sender, System.EventArgs e)
        {
            // No values are read from the form.
            m_psCadPrintDef.Maximize();
        }

        /// <summary>
        /// Origin X must parse and be non-negative.
        /// </summary>
        private void textboxOriginX_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Receives the parsed origin.
            double origin;

            // Parse failure or a negative value rejects the text.
            if (!Utilities.IsDouble(m_textboxOriginX.Text, out origin) || origin < 0)
            {
                // The current origin is shown again.
                m_textboxOriginX.Text = GetFormattedOriginX();
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxOriginX);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores origin X when the text changed.
        /// </summary>
        private void textboxOriginX_Validated(object sender, System.EventArgs e)
        {
            // Compared against the current formatted origin.
            if (0 == string.Compare(m_textboxOriginX.Text, GetFormattedOriginX(), false))
            {
                // Returns without writing.
                return;
            }

            // Parsed with the invariant culture.
            m_psCadPrintDef.OriginX = double.Parse(m_textboxOriginX.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Origin Y follows the same rule as X.
        /// </summary>
        private void textboxOriginY_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Receives the parsed origin.
            double origin;

            // Parse failure or a negative value rejects the text.
            if (!Utilities.IsDouble(m_textboxOriginY.Text, out origin) || origin < 0)
            {
                // The current origin is shown again.
                m_textboxOriginY.Text = GetFormattedOriginY();
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxOriginY);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores origin Y when the text changed.
        /// </summary>
        private void textboxOriginY_Validated(object sender, System.EventArgs e)
        {
            // Compared against the current formatted origin.
            if (0 == string.Compare(m_textboxOriginY.Text, GetFormattedOriginY(), false))
            {
                // Returns without writing.
                return;
            }

            // Parsed with the invariant culture.
            m_psCadPrintDef.OriginY = double.Parse(m_textboxOriginY.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Enabled only when the printer supports an origin.
        /// </summary>
        private void checkboxAutoCenter_CheckedChanged(object sender, System.EventArgs e)
        {
            // Skipped during loads.
            if (m_ignoreNotifications)
            {
                // Returns during the load.
                return;
            }

            // Written immediately.
            m_psCadPrintDef.IsAutoCenter = m_checkboxAutoCenter.Checked;
        }

        /// <summary>
        /// Any parsable number is accepted, including negatives and values over 360; only the parse
        /// is checked.
        /// </summary>
        private void textboxRotation_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Receives the parsed angle.
            double rotation;

            // Only parse failure rejects the text.
            if (!Utilities.IsDouble(m_textboxRotation.Text, out rotation))
            {
                // The current rotation is shown again.
                m_textboxRotation.Text = GetFormattedRotation();
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxRotation);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The user types degrees and the definition stores radians; 90 becomes about 1.5708.
        /// </summary>
        private void textboxRotation_Validated(object sender, System.EventArgs e)
        {
            // Compared against the current formatted rotation.
            if (0 == string.Compare(m_textboxRotation.Text, GetFormattedRotation(), false))
            {
                // Returns without writing.
                return;
            }

            // The typed degrees, parsed with the invariant culture.
            double angle = double.Parse(m_textboxRotation.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
            // Conversion is done by CadProvider.
            double radians = CadProvider.DegreesToRadians(angle);

            // Stored in radians.
            m_psCadPrintDef.Rotation = radians;
        }

        /// <summary>
        /// Public so it can be attached to the advanced layout dialog's close event. It reacts only
        /// to that dialog: it detaches itself, drops the reference and re-enables the Advanced
        /// button.
        /// </summary>
        public void SubDialogClosedHandler(object sender, System.EventArgs e)
        {
            // Any other sender is ignored.
            if (sender is AdvancedLayoutDialog)
            {
                // Detached so the closed dialog keeps no link back to this form.
                m_advancedLayoutDlg.DialogClosedEvent -= new EventHandler(SubDialogClosedHandler);
                // Cleared so a new dialog can be created next time.
                m_advancedLayoutDlg = null;

                // Re-enabled now that no advanced dialog is open.
                m_btnAdvanced.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the advanced layout dialog modelessly on the same definition. The button stays
        /// disabled until the dialog's close event, so only one instance is open at a time.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            // The dialog edits the same definition object.
            m_advancedLayoutDlg = new AdvancedLayoutDialog(m_psCadPrintDef);
            // Owned by this form.
            m_advancedLayoutDlg.Owner = this;
            // Subscribed before Show, so the close event cannot be missed.
            m_advancedLayoutDlg.DialogClosedEvent += new EventHandler(SubDialogClosedHandler);
            // Show, not ShowDialog, so both forms stay usable.
            m_advancedLayoutDlg.Show();

            // Re-enabled by SubDialogClosedHandler.
            m_btnAdvanced.Enabled = false;
        }

        /// <summary>
        /// An empty box is accepted and sets Tag to null, so Validated assigns a null spec and
        /// clears the design script. Other text must be found on the design-script search path, or
        /// it is rejected and restored.
        /// </summary>
        private void textboxDesignScriptFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only a completely empty string counts as clearing; whitespace goes through the
            // search.
            if (m_textboxDesignScriptFile.Text == "")
            {
                // A null Tag makes Validated store no design script.
                m_textboxDesignScriptFile.Tag = null;
                // Returns without searching.
                return;
            }

            FileSpec fs = new FileSpec(m_textboxDesignScriptFile.Text);
            if (null == fs)
            {
                Utilities.SetTextboxTextAndScroll(m_textboxDesignScriptFile, GetDesignScriptFileFullPath());
                Utilities.SetFocusToControl(m_textboxDesignScriptFile);

                e.Cancel = true;
            }

            // The print set's file manager performs the search.
            MicroStation.Print.IPrintSet ps = m_psCadPrintDef.PrintSet;
            // Marked for reading before the search.
            fs.AccessMode = FileGetMode.Read;

            // The search path is MS_DESIGNSCRIPT_PATH, falling back to MS_PENTABLE when that
            // expands to nothing.
            string path = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_DESIGNSCRIPT_PATH");
            // An empty expansion triggers the fallback.
            if (string.IsNullOrEmpty(path))
            {
                // The pen table path serves as the fallback location.
                path = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PENTABLE");
            }

            // Searches the chosen path for the file.
            if (ps.FileManager.SearchForHfs(fs, path))
            {
                // Tag carries the located spec to Validated.
                m_textboxDesignScriptFile.Tag = fs;
            }
            else
            {
                // Same message code as the other file boxes.
                string code = "CantFindFileInPath";
                // This message names the expanded search path, while the pen table check names the
                // variable instead.
                Bentley.Print.IUserMessage message = PrintTools.BuildErrorMessage(code, fs.Ufs, path);
                // Shown immediately.
                MessageHandler.GetInstance().DisplayMessage(message);

                // The current path is shown again.
                Utilities.SetTextboxTextAndScroll(m_textboxDesignScriptFile, GetDesignScriptFileFullPath());
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxDesignScriptFile);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the spec found by Validating, or null for an emptied box, when the text differs
        /// from the current path.
        /// </summary>
        private void textboxDesignScriptFile_Validated(object sender, System.EventArgs e)
        {
            // Case-sensitive comparison with the current full path.
            if (0 == string.Compare(m_textboxDesignScriptFile.Text, GetDesignScriptFileFullPath(), false))
            {
                // Returns without writing.
                return;
            }

            // Tag is null after an empty entry, so the spec is cleared.
            m_psCadPrintDef.DesignScriptFspec = (FileSpec) m_textboxDesignScriptFile.Tag;
        }

        /// <summary>
        /// The picker opens in the design-script directory, falling back to the pen table
        /// directory, matching the search order in the Validating handler.
        /// </summary>
        private void btnDesignScriptFileBrowse_Click(object sender, System.EventArgs e)
        {
            FileSpec newFileSpec;
            Bentley.Internal.MicroStation.MSDocumentAccess docAccessor;
            // The start directory comes from the expanded variable.
            string initDir = FilePicker.GetInitialDirectory(Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_DESIGNSCRIPT_PATH"));
            // An empty directory triggers the fallback.
            if (string.IsNullOrEmpty(initDir))
            {
                // Falls back to the pen table directory.
                initDir = FilePicker.GetInitialDirectory(Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PENTABLE"));
            }

            // The chosen file comes back as a FileSpec.
            DialogResult dr = FilePicker.PickSingleFile(this, "LABEL_DialogTitleSelectDesignScriptFile", "FPFILTER_DesignScriptFile", null, MstnDefaultFileInfoRscIds.DEFDESIGNSCRIPT_ID,
                initDir, LocalizableStrings.FPEXT_DesignScriptFile, out newFileSpec, out docAccessor);
            // Cancel changes nothing.
            if (DialogResult.OK == dr)
            {
                // Marked for reading.
                newFileSpec.AccessMode = FileGetMode.Read;
                // Assigned directly, with no search.
                m_psCadPrintDef.DesignScriptFspec = newFileSpec;
                // Focus returns to the design script box.
                Utilities.SetFocusToControl(m_textboxDesignScriptFile);
            }
        }

        /// <summary>
        /// Same rules as the design script box, but the search uses only MS_PENTABLE.
        /// </summary>
        private void textboxPenTableFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty box clears the pen table.
            if (m_textboxPenTableFile.Text == "")
            {
                // A null Tag makes Validated store no pen table.
                m_textboxPenTableFile.Tag = null;
                // Returns without searching.
                return;
            }

            FileSpec fs = new FileSpec(m_textboxPenTableFile.Text);
            if (null == fs)
            {
                Utilities.SetTextboxTextAndScroll(m_textboxPenTableFile, GetPenTableFileFullPath());
                Utilities.SetFocusToControl(m_textboxPenTableFile);

                e.Cancel = true;
            }

            // Search is done through the print set's file manager.
            MicroStation.Print.IPrintSet ps = m_psCadPrintDef.PrintSet;
            // Marked for reading before the search.
            fs.AccessMode = FileGetMode.Read;

            // Only the pen table variable is searched; there is no fallback.
            string path = Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PENTABLE");
            // Searches that path for the file.
            if (ps.FileManager.SearchForHfs(fs, path))
            {
                // Tag carries the located spec to Validated.
                m_textboxPenTableFile.Tag = fs;
            }
            else
            {
                // Same message code as the other file boxes.
                string code = "CantFindFileInPath";
                // The message names the variable "MS_PENTABLE" rather than its expanded path.
                Bentley.Print.IUserMessage message = PrintTools.BuildErrorMessage(code, fs.Ufs, "MS_PENTABLE");
                // Shown immediately.
                MessageHandler.GetInstance().DisplayMessage(message);

                // The current path is shown again.
                Utilities.SetTextboxTextAndScroll(m_textboxPenTableFile, GetPenTableFileFullPath());
                // Focus returns to the box.
                Utilities.SetFocusToControl(m_textboxPenTableFile);

                // Keeps focus, so Validated does not run for the rejected text.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the located spec, or null for an emptied box, when the text changed.
        /// </summary>
        private void textboxPenTableFile_Validated(object sender, System.EventArgs e)
        {
            // Case-sensitive comparison with the current path.
            if (0 == string.Compare(m_textboxPenTableFile.Text, GetPenTableFileFullPath(), false))
            {
                // Returns without writing.
                return;
            }

            // Tag is null after an empty entry.
            m_psCadPrintDef.PenTableFspec = (FileSpec) m_textboxPenTableFile.Tag;
        }

        /// <summary>
        /// The picker opens in the pen table directory.
        /// </summary>
        private void btnPenTableFileBrowse_Click(object sender, System.EventArgs e)
        {
            FileSpec newFileSpec;
            Bentley.Internal.MicroStation.MSDocumentAccess docAccessor;
            // The start directory comes from the expanded MS_PENTABLE.
            string initDir = FilePicker.GetInitialDirectory(Bentley.Internal.MicroStation.Environment.ExpandVariable("MS_PENTABLE"));

            // The chosen file comes back as a FileSpec.
            DialogResult dr = FilePicker.PickSingleFile(this, "LABEL_DialogTitleSelectPenTableFile", "FPFILTER_PenTableFile", null, MstnDefaultFileInfoRscIds.DEFPENTABLE_ID,
                initDir, LocalizableStrings.FPEXT_PenTableFile, out newFileSpec, out docAccessor);
            // Cancel changes nothing.
            if (DialogResult.OK == dr)
            {
                // Marked for reading.
                newFileSpec.AccessMode = FileGetMode.Read;
                // Assigned directly, with no search.
                m_psCadPrintDef.PenTableFspec = newFileSpec;
                // Focus returns to the pen table box.
                Utilities.SetFocusToControl(m_textboxPenTableFile);
            }
        }

        // Refresh the thumbnail previewer with additinal details
        private void btnRefreshOverview_Click(object sender, System.EventArgs e)
        {
            // True is passed here, unlike the false GetMainPageData uses.
            BuildThumbnailPreviewDisplayList(true);
        }

        // Toggle the thumbnail previewer between "Entire Design" and "Just Paper"
        private void checkboxShowDesign_CheckedChanged(object sender, System.EventArgs e)
        {
            // The preview control gets the new setting before any rebuild.
            m_ctlThumbnailPreview.ShowDesignInPreview = m_checkboxShowDesign.Checked;

            // Skipped only when the failure path in ThumbnailPreviewCompleteHandlerSynchronized
            // forces the box off.
            if (false == m_suppressPersistentSettingsUpdate)
            {
                // Stored under the same key InitializeMainPage reads.
                App.GetInstance().PersistentSettings.SetBoolValue("PrefShowDesignInPreview",
                    m_checkboxShowDesign.Checked);
            }

            // Don't cause previews to generate while user is loading up options, and/or referendum is being generated
            // due to a fault
            if (false == m_ignoreNotifications)            
            {
                // A rebuild happens only outside page loads; during GetMainPageData the build
                // requested at its end covers it.
                BuildThumbnailPreviewDisplayList(true);
                // The refresh controls follow the new setting.
                SetPreviewRefreshControlsVisiblity();
            }
        }

        /// <summary>
        /// Rebuilds the print-area list. View is always first, so index 0 is always View; Sheet and
        /// Fence follow only when the definition has them. Every index lookup for this combo goes
        /// through the labels because positions shift.
        /// </summary>
        private void PopulatePrintAreaList()
        {
            // Cleared before refilling.
            m_comboboxPrintArea.Items.Clear();

            // View is always present.
            m_comboboxPrintArea.Items.Add(LocalizableStrings.LABEL_PrintAreaView);

            // A sheet entry appears only when a sheet is defined.
            if (m_psCadPrintDef.IsSheetDefined)
            {
                // Added after View.
                m_comboboxPrintArea.Items.Add(LocalizableStrings.LABEL_PrintAreaSheet);
            }

            // A fence entry appears only when a fence is defined.
            if (m_psCadPrintDef.IsFenceDefined)
            {
                // Added last.
                m_comboboxPrintArea.Items.Add(LocalizableStrings.LABEL_PrintAreaFence);
            }
        }

        /// <summary>
        /// The designer sorts this combo, so the view groups appear alphabetically whatever order
        /// the design state returns.
        /// </summary>
        private void PopulateViewgroupList()
        {
            // Cleared before refilling.
            m_comboboxViewgroup.Items.Clear();

            // Names come from the definition's design state.
            foreach (string str in m_psCadPrintDef.GetDgnStateViewGroupNames())
            {
                // Added as plain strings.
                m_comboboxViewgroup.Items.Add(str);
            }
        }

        /// <summary>
        /// Model names, also sorted by the combo.
        /// </summary>
        private void PopulateModelList()
        {
            // Cleared before refilling.
            m_comboboxModel.Items.Clear();

            // Names come from the design state.
            foreach (string str in m_psCadPrintDef.GetDgnStateMasterModelNames())
            {
                // Added as plain strings.
                m_comboboxModel.Items.Add(str);
            }
        }

        /// <summary>
        /// Counts the true entries in the design state's valid-view flags.
        /// </summary>
        private int GetValidNumberedViewCount()
        {
            // One flag per numbered view.
            bool[] validState = m_psCadPrintDef.GetDgnStateValidViewIndices();
            // Starts at zero.
            int viewCount = 0;

            // Every entry is counted, regardless of array length.
            for (int i = 0; i < validState.Length; ++i)
            {
                // Only valid views count.
                if (true == validState[i])
                {
                    // Incremented for each valid view.
                    ++viewCount;
                }
            }

            // Used to size the combined index array.
            return viewCount;
        }

        /// <summary>
        /// Fills the view combo with the valid numbered views first, then the named views. It
        /// stores a parallel int[] in Tag: the zero-based view number for each numbered entry and
        /// -1 for each named one. With views 1, 3 and 5 valid plus two named views, the items are
        /// three numbered labels then the two names, and Tag is [0, 2, 4, -1, -1].
        /// </summary>
        private void PopulateViewList()
        {
            // Cleared before refilling.
            m_comboboxView.Items.Clear();

            // Numbered entries.
            int validViewCount = GetValidNumberedViewCount();
            // Named entries.
            int namedViewCount = m_psCadPrintDef.GetDgnStateViewNames().Length;
            // The size of the Tag array.
            int combinedCount = validViewCount + namedViewCount;

            // With no views at all, the combo stays empty and Tag is not replaced.
            if (0 == combinedCount)
            {
                // Returns before building the array.
                return;
            }

            // Exactly one slot per combo item.
            int[] combinedViewIndices = new int[combinedCount];
            // Next free slot, shared by both loops.
            int index = 0;

            // Populate with valid numbered views
            bool[] validState = m_psCadPrintDef.GetDgnStateValidViewIndices();

            // Only the first eight flags are examined.
            for (int i = 0; i < 8; ++i)
            {
                // Invalid views get no entry.
                if (true == validState[i])
                {
                    // Labels are one-based: flag 2 shows as view 3.
                    m_comboboxView.Items.Add(Utilities.FormatString("LABEL_NumberedView", i + 1));
                    // The zero-based number is what ViewIndex stores.
                    combinedViewIndices[index++] = i;
                }
            }

            // Append named views
            foreach (string str in m_psCadPrintDef.GetDgnStateViewNames())
            {
                // Named views follow the numbered ones, matching the boundary rule in
                // GetNumberedViewIndex.
                m_comboboxView.Items.Add(str);
                // -1 marks a named entry.
                combinedViewIndices[index++] = -1;
            }

            // Cache the indices for later use
            m_comboboxView.Tag = combinedViewIndices;
        }

        /// <summary>
        /// Lists the printer's form names; the combo's Sorted flag reorders them.
        /// </summary>
        private void PopulatePaperSizeList()
        {
            // Cleared before refilling.
            m_comboboxPaperSize.Items.Clear();

            // One entry per printer form.
            foreach (MicroStation.Print.IPrinterForm printerForm in m_psPrinter.Forms)
            {
                // Only the name is stored; comboboxPaperSize_SelectedIndexChanged finds the form
                // again by name.
                m_comboboxPaperSize.Items.Add(printerForm.Name);
            }
        }

        /// <summary>
        /// The designer also adds two resource items to this combo; clearing here replaces them
        /// with the localized labels that the index lookups search for.
        /// </summary>
        private void PopulateOrientationList()
        {
            // Cleared before refilling.
            m_comboboxOrientation.Items.Clear();

            // Landscape first.
            m_comboboxOrientation.Items.Add(LocalizableStrings.LABEL_OrientationLandscape);
            // Portrait second.
            m_comboboxOrientation.Items.Add(LocalizableStrings.LABEL_OrientationPortrait);
        }

        /// <summary>
        /// Sources in the printer's order; this combo is not sorted.
        /// </summary>
        private void PopulateMediaSourceList()
        {
            // Cleared before refilling.
            m_comboboxMediaSource.Items.Clear();

            // One entry per paper source.
            foreach (string strSource in m_psPrinter.PaperSources)
            {
                // Added as plain strings.
                m_comboboxMediaSource.Items.Add(strSource);
            }
        }

        /// <summary>
        /// Fixed order of six units; lookups still go by label.
        /// </summary>
        private void PopulateUnitsList()
        {
            // Cleared before refilling.
            m_comboboxUnits.Items.Clear();

            // Feet first, which makes it GetUnitsIndex's fallback position 0.
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsFeet);
            // Inches.
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsInches);
            // Meters.
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsMeters);
            // Decimeters.
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsDecimeters);
            // Centimeters.
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsCentimeters);
            // Millimeters last.
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsMillimeters);
        }

        // ********************************
        // Form Common Events and Methods
        // ********************************

        public SingleEditPropertySheet(MicroStation.Print.IPrinter psPrinter, MicroStation.Print.ICadPrintDefinition psCadPrintDef, EditPropertiesDialogContext context)
        {
            // Creates every designer control; all later steps use them.
            InitializeComponent();

            // F1 help goes to SingleEditPropertySheet_HelpRequested.
            HelpRequested += new HelpEventHandler(SingleEditPropertySheet_HelpRequested);

            // Printer kept for capability checks and form lists.
            m_psPrinter = psPrinter;
            // The definition is edited in place.
            m_psCadPrintDef = psCadPrintDef;

            // Stored before the resize check and everything context-dependent below.
            m_context = context;
            // Only the overrides context shrinks the form.
            if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // Scaled width.
                int numUnitsForWidthOfForm;
                // Scaled height.
                int numUnitsForHeightOfForm;
                // 640 pixels wide becomes 576.
                numUnitsForWidthOfForm = (int)(this.Size.Width * LEVELREFERENCEOVERRIDES_SCALE_WIDTH);
                // 480 pixels high becomes 360.
                numUnitsForHeightOfForm = (int)(this.Size.Height * LEVELREFERENCEOVERRIDES_SCALE_HEIGHT);
                // Resized before the list views are initialized, so their column units come from
                // the shrunken width.
                this.Size = new Size(numUnitsForWidthOfForm, numUnitsForHeightOfForm);
            }


            // Created before SetMSIcons and AddThumbnailPreviewControlToMainPage, which both apply
            // resources from it.
            m_resourceMgr = new System.ComponentModel.ComponentResourceManager(typeof(SingleEditPropertySheet));

            // Must run before any page load: it creates m_RefreshButton, which
            // BuildThumbnailPreviewDisplayList disables. It also attaches the only click handlers
            // the icon buttons get.
            SetMSIcons();
            // The preview control must exist before InitializeMainPage and GetMainPageData use it.
            AddThumbnailPreviewControlToMainPage();

            // The title depends on the context.
            SetTitle();

            // Subscribed before any page loads, so definition changes from here on refresh the
            // visible page.
            EnablePropertyValueChangedHandler(true);

            // Makes sure handlers are armed before the first load.
            m_ignoreNotifications = false;
            // Starts unmodified; the loads below do not set it.
            m_isModified = false;

            // The custom attributes tab is taken out in both contexts before either is set up.
            m_tabControl.TabPages.Remove(m_tabpageAttributes); // don't active tab by default

            // The full context prepares Main, Auto Area, Levels and References up front but loads
            // only Main; General and Display load when their tab is first selected.
            if (m_context == EditPropertiesDialogContext.PrintOrganizerForm)
            {
                // Main is made the current tab before it is initialized.
                m_tabControl.SelectedTab = m_tabpageMain;
                
                // Wires the preview and reads preferences.
                InitializeMainPage();
                // Hides the volume controls and the processing text.
                InitializeFencePage();
                // Builds the level columns.
                InitializeLevelsPage();
                // Builds the reference columns.
                InitializeReferencesPage();
                
                // Called explicitly to load the Main tab, since it is already selected.
                ActivateMainPage();
            }
            else if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // Four tabs are removed, which together with the earlier removal leaves only
                // Levels and Reference Files.
                m_tabControl.TabPages.Remove(m_tabpageAutoArea);
                // Display tab removed.
                m_tabControl.TabPages.Remove(m_tabPageDisplay);
                // General tab removed.
                m_tabControl.TabPages.Remove(m_tabpageGeneral);
                // Main tab removed.
                m_tabControl.TabPages.Remove(m_tabpageMain);
                
                // Levels columns built at the shrunken width.
                InitializeLevelsPage();
                // Reference columns built at the shrunken width.
                InitializeReferencesPage();
                
                // Levels is the first remaining tab, so its rows are loaded here.
                ActivateLevelsPage();
            }
        }

        /// <summary>
        /// Sets the caption once for the chosen context.
        /// </summary>
        private void SetTitle()
        {
            // The full context shows the definition's name in the formatted title.
            if (m_context == EditPropertiesDialogContext.PrintOrganizerForm)
            {
                // Formatted from the named resource string with the definition's name.
                this.Text = Utilities.FormatString("LABEL_PropertySheetTitle", m_psCadPrintDef.Name);
            }
            else if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // The overrides context uses a fixed title.
                this.Text = LocalizableStrings.LABEL_LevelReferenceOverrides;
            }
        }

        /// <summary>
        /// Refreshes the caption after a rename; only the full context shows the name.
        /// </summary>
        private void UpdateTitle()
        {
            // The overrides context keeps its fixed title.
            if (m_context == EditPropertiesDialogContext.PrintOrganizerForm)
            {
                // Same format as SetTitle.
                this.Text = Utilities.FormatString("LABEL_PropertySheetTitle", m_psCadPrintDef.Name);
            }
        }

        private void SingleEditPropertySheet_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens this dialog's help topic.
            Utilities.ShowDialogHelp(this, "PrintOrganizerSingleEditPropertySheet");
            // Marks the request handled so no further help processing runs.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// The window location is restored only in the overrides context, on load, before the form
        /// first shows.
        /// </summary>
        private void SingleEditPropertySheet_FormLoad(object sender, EventArgs e)
        {
            // The full context keeps the default position.
            if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // Restores the location only if the screen layout is unchanged.
                UpdateFormSettingsFromPeristentSettings();
            }
        }
        /// <summary>
        /// Saves the screen layout (screen count plus each screen's bounds and working area as
        /// text) along with the form's Left and Top. UpdateFormSettingsFromPeristentSettings
        /// restores the position only while that layout still matches.
        /// </summary>
        private void SaveFormSettingsToPeristentSettings()
        {
            // Save the desktop settings and the location info
            App app = App.GetInstance();

            // All connected screens.
            Screen[] screens = Screen.AllScreens;
            // Number of screens.
            int screensLength = screens.GetLength(0);

            // Compared first on restore.
            app.PersistentSettings.SetIntValue("LRO_NumScreens", screensLength);
            // One bounds entry and one working-area entry per screen index.
            for (int screenIndex = 0; screenIndex < screensLength; ++screenIndex)
            {
                // Key built from the screen's index.
                string screenBoundsName = string.Format("LRO_Screen{0}_Bounds", screenIndex);
                // Stored as the rectangle's ToString text, which the restore side compares as a
                // string.
                app.PersistentSettings.SetStringValue(screenBoundsName, screens[screenIndex].Bounds.ToString());

                // Working area key for the same index.
                string screenWorkingAreaName = string.Format("LRO_Screen{0}_WorkingArea", screenIndex);
                // Also stored as text.
                app.PersistentSettings.SetStringValue(screenWorkingAreaName, screens[screenIndex].WorkingArea.ToString());
            }

            // Left position saved.
            app.PersistentSettings.SetIntValue("LvlRefOverridesFormLeft", this.Left);
            // Top position saved.
            app.PersistentSettings.SetIntValue("LvlRefOverridesFormTop", this.Top);
        }

        /// <summary>
        /// Restores the saved Left and Top only if the screen count and every screen's bounds and
        /// working area text match what was saved. Any difference, including a docked taskbar that
        /// changes the working area, keeps the default position.
        /// </summary>
        private void UpdateFormSettingsFromPeristentSettings()
        {
            // Restore the location info if the desktop settings are unchanged
            App app = App.GetInstance();

            // All connected screens now.
            Screen[] screens = Screen.AllScreens;
            // Current screen count.
            int screensLength = screens.GetLength(0);

            // First check to see if the number of screens we have saved is the same just in case user has plugged in a new monitor or
            // somehow configured the number of monitors differently
            int oldScreenCount = app.PersistentSettings.GetIntValue("LRO_NumScreens", -1);
            // A count that was never saved reads as -1 and cannot equal the number of screens, so
            // the first run keeps the default position.
            if (oldScreenCount != screensLength)
            {
                // Returns without moving the form.
                return;
            }

            // Now compare the controlling parameters (concerning screen sizing) are the same across operations before restoring this info
            // Each screen is checked till something doesn't match up.
            for (int screenIndex = 0; screenIndex < screensLength; ++screenIndex)
            {
                // Key built from the screen's index.
                string screenBoundsName = string.Format("LRO_Screen{0}_Bounds", screenIndex);
                // An absent value reads as an empty string, which never matches.
                string oldScreenBounds = app.PersistentSettings.GetStringValue(screenBoundsName, string.Empty);
                // Case-insensitive text comparison of the rectangle strings.
                if (string.Compare(oldScreenBounds, screens[screenIndex].Bounds.ToString(), true) != 0)
                {
                    // Any mismatch stops the restore.
                    return;
                }

                // Working area key.
                string screenWorkingAreaName = string.Format("LRO_Screen{0}_WorkingArea", screenIndex);
                // An absent value again reads as empty.
                string oldScreenWorkingArea = app.PersistentSettings.GetStringValue(screenWorkingAreaName, string.Empty);
                // Compared the same way as the bounds.
                if (string.Compare(oldScreenWorkingArea, screens[screenIndex].WorkingArea.ToString(), true) != 0)
                {
                    // Any mismatch stops the restore.
                    return;
                }
            }

            // The settings haven't changed so we'll restore the form's location
            this.Left = app.PersistentSettings.GetIntValue("LvlRefOverridesFormLeft", this.Left);
            // The current position is the fallback when a key is absent.
            this.Top = app.PersistentSettings.GetIntValue("LvlRefOverridesFormTop", this.Top);
        }

        private void SetMSIcons()
        {
            // Used for the browse and refresh icons.
            Size iconSize16 = new Size(16, 16);
            // Used for the maximize and auto-area icons.
            Size iconSize24 = new Size(24, 24);

            // Images are set on the designer buttons before each is passed to
            // ReplaceButtonWithIconToggle.
            m_btnFilenameBrowse.Image = Utilities.GetNamedImage("Browse", iconSize16);
            // Maximize uses the larger icon.
            m_btnMaximize.Image = Utilities.GetNamedImage("PrintMaximize", iconSize24);
            // Refresh uses the small icon.
            m_btnRefreshOverview.Image = Utilities.GetNamedImage("UpdateView", iconSize16);
            // Pen table browse.
            m_btnPenTableFileBrowse.Image = Utilities.GetNamedImage("Browse", iconSize16);
            // Design script browse.
            m_btnDesignScriptFileBrowse.Image = Utilities.GetNamedImage("Browse", iconSize16);
            // The auto-area buttons all use 24-pixel icons.
            m_btnElementRange.Image = Utilities.GetNamedImage("FenceFromRange", iconSize24);
            // Plot shape icon.
            m_btnPlotShape.Image = Utilities.GetNamedImage("FenceFromShape", iconSize24);
            // From cell icon.
            m_btnFromCell.Image = Utilities.GetNamedImage("FenceFromCell", iconSize24);
            // Fit master and references icon.
            m_btnFitAll.Image = Utilities.GetNamedImage("FenceFromMasterRefs", iconSize24);
            // Fit master icon.
            m_btnFitMaster.Image = Utilities.GetNamedImage("FenceFromModel", iconSize24);
            // Fence points icon; the volume-points button gets none.
            m_btnFencePoints.Image = Utilities.GetNamedImage("FenceFromPoints", iconSize24);

            // Reused for each replacement that needs a tooltip.
            Bentley.UI.Controls.WinForms.IconToggle button = null;

            // Generic "Browse" buttons
            button = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFilenameBrowse,
                btnFilenameBrowse_Click);
            // The browse buttons share one tooltip text.
            button.CustomToolTipText = LocalizableStrings.LABEL_Browse;

            button = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnPenTableFileBrowse,
                btnPenTableFileBrowse_Click);
            // Pen table browse tooltip.
            button.CustomToolTipText = LocalizableStrings.LABEL_Browse;

            button = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnDesignScriptFileBrowse,
                btnDesignScriptFileBrowse_Click);
            // Design script browse tooltip.
            button.CustomToolTipText = LocalizableStrings.LABEL_Browse;

            // Restore MicroStation specific buttons
            button = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnMaximize,
                btnMaximize_Click);
            // Maximize gets its own tooltip.
            button.CustomToolTipText = LocalizableStrings.LABEL_Maximize;

            // replace the page preview refresh button with an IconToggle
            m_RefreshButton = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnRefreshOverview,
                btnRefreshOverview_Click);

            // The auto-area replacements are not kept; their click handlers travel with the call.
            Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnPlotShape, m_btnPlotShape_Click);
            // From cell replacement.
            Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFromCell, m_btnFromCell_Click);
            // Fit master replacement.
            Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFitMaster, m_btnFitMaster_Click);
            // Fit all replacement.
            Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFitAll, m_btnFitAll_Click);
            // Element range replacement.
            Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnElementRange, m_btnElementRange_Click);
            // Fence points replacement; the volume-points button is not replaced.
            Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFencePoints, m_btnFencePoints_Click);
        }

        // tells the parent dlg whether this editor actually made changes to the
        // CADprint state
        public bool PropertiesModified
        {
           // Read by the caller after the dialog closes.
           get
           {
               // True once any change event fired or an override table was saved.
               return m_isModified;
           }
        }

        /// <summary>
        /// Public so it can be attached to the definition's OnPropertyValueChanged. Any change
        /// marks the form modified; only the visible Main or Auto Area page is re-read. Other tabs
        /// pick up the change on their next activation.
        /// </summary>
        public void PropertyValueChangedHandler(object source, string accessString)
        {
            // Set for every property change, whichever page is showing.
            m_isModified = true;
            
            // Main is re-read only while it is the selected tab.
            if (m_tabControl.SelectedTab == m_tabpageMain)            
            {
                // These four names rebuild the Main combos before values are reselected.
                if ((accessString == "ViewGroupName") ||
                    (accessString == "MasterModelName") ||
                    (accessString == "ViewIndex") ||
                    (accessString == "ViewName"))
                {
                    // Lists first, then values, the same order ActivateMainPage uses.
                    PopulateMainPageLists();
                }

                // Runs for every change on Main, which also starts a new preview build.
                GetMainPageData();
            }            
            else if (m_tabControl.SelectedTab == m_tabpageAutoArea)
            {
                // The fence list is refreshed, for example after an auto-area operation.
                GetFencePageData();
            }
        }

        /// <summary>
        /// Turns the definition's change event on and subscribes, or off and unsubscribes. Enabled
        /// once in the constructor, disabled by OK and Cancel.
        /// </summary>
        private void EnablePropertyValueChangedHandler(bool enable)
        {
            if (enable)
            {
                // The flag is set before subscribing.
                m_psCadPrintDef.EnablePropertyChangedEvent = true;
                // Attaches the refresh handler.
                m_psCadPrintDef.OnPropertyValueChanged += PropertyValueChangedHandler;
            }
            else
            {
                // Turned off before the handler is removed.
                m_psCadPrintDef.EnablePropertyChangedEvent = false;
                // Detaches the refresh handler.
                m_psCadPrintDef.OnPropertyValueChanged -= PropertyValueChangedHandler;
            }
        }

        /// <summary>
        /// Loads the page just selected. Main, General and Display repopulate from scratch on every
        /// visit.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Main: lists rebuilt and values reloaded.
            if (e.TabPage == m_tabpageMain)
            {
                // Also moves focus to the file name box.
                ActivateMainPage();
            }
            else if (e.TabPage == m_tabpageGeneral)
            {
                // General: lists and values.
                ActivateGeneralPage();
            }            
            else if (e.TabPage == m_tabpageAutoArea)
            {
                // Fence points.
                ActivateFencePage();
            }
            else if (e.TabPage == m_tabpageAttributes)
            {
                // Custom attribute grid.
                ActivateCustAttribPage();
            }
            else if (e.TabPage == m_tabPageDisplay)
            {
                // Display checkboxes.
                ActivateDisplayPage();
            }
            else if (e.TabPage == m_tabpageLevels)
            {
                // Level table.
                ActivateLevelsPage();
            }
            else if (e.TabPage == m_tabpageReferenceFiles)
            {
                // Reference table.
                ActivateReferencesPage();
            }
        }

        /// <summary>
        /// Saves the override tables when their tab is being left, before another page reads the
        /// definition. The cancel argument is never set, so leaving is never blocked.
        /// </summary>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Levels saved on leave.
            if (e.TabPage == m_tabpageLevels)
            {
                // A no-op if the table was not edited.
                DeactivateLevelsPage();
            }
            else if (e.TabPage == m_tabpageReferenceFiles)
            {
                // References saved on leave.
                DeactivateReferencesPage();
            }
        }

        /// <summary>
        /// Builds a new Font from the control's current one with Bold added to its existing style,
        /// then assigns it.
        /// </summary>
        private void MakeFontBold(Control ctrl)
        {
            // The current font.
            Font font = ctrl.Font;
            // Its existing style flags.
            FontStyle fontStyle = font.Style;
            // Bold is OR-ed in, so italic or underline already set is kept.
            FontStyle boldStyle = fontStyle | FontStyle.Bold;

            // A new Font instance is created rather than modifying the existing one.
            ctrl.Font = new Font(font, boldStyle);
        }

        /// <summary>
        /// Runs on every close. The full context tears down the preview and fence page; the
        /// overrides context saves its window position. Both then save the override tables, which
        /// write only if edited.
        /// </summary>
        private void SingleEditPropertySheet_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Preview teardown only where it was initialized.
            if (m_context == EditPropertiesDialogContext.PrintOrganizerForm)
            {
                // Unsubscribes and releases the preview.
                UninitializeMainPage();
                // Fence page teardown.
                UninitializeFencePage();
            }
            else if (m_context == EditPropertiesDialogContext.LevelReferenceOverrides)
            {
                // Position saved for the next time the overrides dialog opens.
                SaveFormSettingsToPeristentSettings();
            }

            // Levels are the same in either context
            UninitializeLevelsPage();
            // References saved in both contexts.
            UninitializeReferencesPage();
        }

        // *************************
        // *** Form Dialog Buttons
        // *************************

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Unsubscribed before closing, so the table saves in FormClosing do not trigger a page
            // refresh on a form that is closing. Those saves set m_isModified themselves.
            EnablePropertyValueChangedHandler(false);
            // Assigning DialogResult closes a modal form.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Same unsubscribe as OK; the edits already written into the definition stay there.
            EnablePropertyValueChangedHandler(false);
            // Closes the form with Cancel.
            DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds designer components such as the tooltip.
            if (disposing && (components != null))
            {
                // Released only on an explicit Dispose.
                components.Dispose();
            }
            // The base Form disposes its child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        ///         
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleEditPropertySheet));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.m_btnMaximize = new System.Windows.Forms.Button();
            this.m_btnFilenameBrowse = new System.Windows.Forms.Button();
            this.m_btnPenTableFileBrowse = new System.Windows.Forms.Button();
            this.m_btnDesignScriptFileBrowse = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.button2 = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.button3 = new System.Windows.Forms.Button();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.button4 = new System.Windows.Forms.Button();
            this.linkLabel4 = new System.Windows.Forms.LinkLabel();
            this.button5 = new System.Windows.Forms.Button();
            this.linkLabel5 = new System.Windows.Forms.LinkLabel();
            this.button6 = new System.Windows.Forms.Button();
            this.linkLabel6 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.m_tabpageAttributes = new System.Windows.Forms.TabPage();
            this.m_custAttribDeleteButton = new System.Windows.Forms.Button();
            this.m_custAttributesGridView = new System.Windows.Forms.DataGridView();
            this.m_custAttribNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_custAttribValueCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_tabPageDisplay = new System.Windows.Forms.TabPage();
            this.m_textBoxBorderComment = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_dispFence = new System.Windows.Forms.CheckBox();
            this.m_dispBorder = new System.Windows.Forms.CheckBox();
            this.m_dispUseViewBkgClr = new System.Windows.Forms.CheckBox();
            this.m_dispApplyColorMode = new System.Windows.Forms.CheckBox();
            this.m_dispBrokenAssoc = new System.Windows.Forms.CheckBox();
            this.m_dispTransparency = new System.Windows.Forms.CheckBox();
            this.m_dispTextNodes = new System.Windows.Forms.CheckBox();
            this.m_dispText = new System.Windows.Forms.CheckBox();
            this.m_dispTags = new System.Windows.Forms.CheckBox();
            this.m_dispPoints = new System.Windows.Forms.CheckBox();
            this.m_dispPatterns = new System.Windows.Forms.CheckBox();
            this.m_dispLineWeights = new System.Windows.Forms.CheckBox();
            this.m_dispLineStyles = new System.Windows.Forms.CheckBox();
            this.m_dispLevelOverrides = new System.Windows.Forms.CheckBox();
            this.m_dispFill = new System.Windows.Forms.CheckBox();
            this.m_dispFastCurves = new System.Windows.Forms.CheckBox();
            this.m_dispFastCells = new System.Windows.Forms.CheckBox();
            this.m_dispDisplayset = new System.Windows.Forms.CheckBox();
            this.m_dispDataFields = new System.Windows.Forms.CheckBox();
            this.m_dispDimensions = new System.Windows.Forms.CheckBox();
            this.m_dispConstructions = new System.Windows.Forms.CheckBox();
            this.m_dispClipVolume = new System.Windows.Forms.CheckBox();
            this.m_dispClipFront = new System.Windows.Forms.CheckBox();
            this.m_dispClipBack = new System.Windows.Forms.CheckBox();
            this.m_tabpageReferenceFiles = new System.Windows.Forms.TabPage();
            this.m_lblReferenceOverridesInfo2 = new System.Windows.Forms.Label();
            this.m_panelReferencesEditableListViewControl = new System.Windows.Forms.Panel();
            this.m_elvPrintReferences = new PrintOrganizer.Controls.EditableListViewControl();
            this.m_lblReferenceOverridesInfo = new System.Windows.Forms.Label();
            this.m_lblReferenceOverrides = new System.Windows.Forms.Label();
            this.m_tabpageLevels = new System.Windows.Forms.TabPage();
            this.m_lblLevelOverridesInfo2 = new System.Windows.Forms.Label();
            this.m_panelLevelsEditableListViewControl = new System.Windows.Forms.Panel();
            this.m_elvPrintlevels = new PrintOrganizer.Controls.EditableListViewControl();
            this.m_lblLevelOverridesInfo = new System.Windows.Forms.Label();
            this.m_lblLevelOverrides = new System.Windows.Forms.Label();
            this.m_tabpageAutoArea = new System.Windows.Forms.TabPage();
            this.m_btnFromCell = new System.Windows.Forms.Button();
            this.m_linkLabelFromCell = new System.Windows.Forms.LinkLabel();
            this.m_textBoxProcessingMessage = new System.Windows.Forms.TextBox();
            this.m_btnVolumePoints = new System.Windows.Forms.Button();
            this.m_linkLabelVolumePoints = new System.Windows.Forms.LinkLabel();
            this.m_btnFencePoints = new System.Windows.Forms.Button();
            this.m_linkLabelFencePoints = new System.Windows.Forms.LinkLabel();
            this.m_labelFencePoints = new System.Windows.Forms.Label();
            this.m_listViewFencePoints = new System.Windows.Forms.ListView();
            this.m_columnHeaderX = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeaderY = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeaderZ = new System.Windows.Forms.ColumnHeader();
            this.m_btnFitAll = new System.Windows.Forms.Button();
            this.m_linkLabelFitAll = new System.Windows.Forms.LinkLabel();
            this.m_btnFitMaster = new System.Windows.Forms.Button();
            this.m_linkLabelFitMaster = new System.Windows.Forms.LinkLabel();
            this.m_btnElementRange = new System.Windows.Forms.Button();
            this.m_linkLabelElementRange = new System.Windows.Forms.LinkLabel();
            this.m_btnPlotShape = new System.Windows.Forms.Button();
            this.m_linkLabelPlotShape = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tabpageGeneral = new System.Windows.Forms.TabPage();
            this.m_genButtonUpdateName = new System.Windows.Forms.Button();
            this.m_genButtonUpdateFromDesignFile = new System.Windows.Forms.Button();
            this.m_genGroupBoxRasterOptions = new System.Windows.Forms.GroupBox();
            this.m_genGroupRasterQuality = new System.Windows.Forms.GroupBox();
            this.m_genValRasterResolution = new System.Windows.Forms.Label();
            this.m_genValPrinterResolution = new System.Windows.Forms.Label();
            this.m_genLabelRasterResolution = new System.Windows.Forms.Label();
            this.m_genlabelPrinterResolution = new System.Windows.Forms.Label();
            this.m_genLabelQualityFactor = new System.Windows.Forms.Label();
            this.m_genSpinRasQualityFactor = new System.Windows.Forms.NumericUpDown();
            this.m_genGroupBoxRasterColor = new System.Windows.Forms.GroupBox();
            this.m_genLabelContrast = new System.Windows.Forms.Label();
            this.m_genLabelBrightness = new System.Windows.Forms.Label();
            this.m_genSpinRasContrast = new System.Windows.Forms.NumericUpDown();
            this.m_genSpinRasBrightness = new System.Windows.Forms.NumericUpDown();
            this.m_genRasterMonochromeAsIs = new System.Windows.Forms.CheckBox();
            this.m_genRasterGrayscale = new System.Windows.Forms.CheckBox();
            this.m_genCheckboxPrintRaster = new System.Windows.Forms.CheckBox();
            this.m_genGroupBoxColorOptions = new System.Windows.Forms.GroupBox();
            this.m_genComboBoxColorMode = new System.Windows.Forms.ComboBox();
            this.m_genLabelColorMode = new System.Windows.Forms.Label();
            this.m_genGroupBoxWorkspace = new System.Windows.Forms.GroupBox();
            this.m_comboBoxProjectWorkspace = new System.Windows.Forms.ComboBox();
            this.m_comboBoxUserWorkspace = new System.Windows.Forms.ComboBox();
            this.m_genLabelProjectWorkspace = new System.Windows.Forms.Label();
            this.m_genLabelUserWorkspace = new System.Windows.Forms.Label();
            this.m_tabpageMain = new System.Windows.Forms.TabPage();
            this.designer_thumbnailPreview = new System.Windows.Forms.Button();
            this.groupboxResymFiles = new System.Windows.Forms.GroupBox();
            this.m_textboxPenTableFile = new System.Windows.Forms.TextBox();
            this.m_labelPenTableFile = new System.Windows.Forms.Label();
            this.m_textboxDesignScriptFile = new System.Windows.Forms.TextBox();
            this.m_labelDesignScriptFile = new System.Windows.Forms.Label();
            this.m_textboxCadFilename = new System.Windows.Forms.TextBox();
            this.m_labelFilename = new System.Windows.Forms.Label();
            this.labelRefreshOverview = new System.Windows.Forms.Label();
            this.m_btnRefreshOverview = new System.Windows.Forms.Button();
            this.m_checkboxShowDesign = new System.Windows.Forms.CheckBox();
            this.m_groupboxLayout = new System.Windows.Forms.GroupBox();
            this.m_textboxRotation = new System.Windows.Forms.TextBox();
            this.m_labelRotation = new System.Windows.Forms.Label();
            this.m_textboxScale = new System.Windows.Forms.TextBox();
            this.m_labelScale = new System.Windows.Forms.Label();
            this.m_btnAdvanced = new System.Windows.Forms.Button();
            this.m_checkboxAutoCenter = new System.Windows.Forms.CheckBox();
            this.m_comboboxUnits = new System.Windows.Forms.ComboBox();
            this.m_labelUnits = new System.Windows.Forms.Label();
            this.m_textboxOriginY = new System.Windows.Forms.TextBox();
            this.m_textboxOriginX = new System.Windows.Forms.TextBox();
            this.m_labelOrigin = new System.Windows.Forms.Label();
            this.m_textboxSizeY = new System.Windows.Forms.TextBox();
            this.m_textboxSizeX = new System.Windows.Forms.TextBox();
            this.m_labelSize = new System.Windows.Forms.Label();
            this.m_groupboxPaperSettings = new System.Windows.Forms.GroupBox();
            this.m_labelLimitsValue = new System.Windows.Forms.Label();
            this.m_comboboxMediaSource = new System.Windows.Forms.ComboBox();
            this.m_labelMediaSource = new System.Windows.Forms.Label();
            this.m_labelOrientation = new System.Windows.Forms.Label();
            this.m_comboboxOrientation = new System.Windows.Forms.ComboBox();
            this.m_labeLimits = new System.Windows.Forms.Label();
            this.m_comboboxPaperSize = new System.Windows.Forms.ComboBox();
            this.m_labelPaperSize = new System.Windows.Forms.Label();
            this.m_checkboxFullSheet = new System.Windows.Forms.CheckBox();
            this.m_groupboxAreaSettings = new System.Windows.Forms.GroupBox();
            this.m_comboboxModel = new System.Windows.Forms.ComboBox();
            this.m_labelModel = new System.Windows.Forms.Label();
            this.m_checkboxPrintTo3d = new System.Windows.Forms.CheckBox();
            this.m_checkboxRasterized = new System.Windows.Forms.CheckBox();
            this.m_comboboxView = new System.Windows.Forms.ComboBox();
            this.m_comboboxPrintArea = new System.Windows.Forms.ComboBox();
            this.m_labelPrintArea = new System.Windows.Forms.Label();
            this.m_labelView = new System.Windows.Forms.Label();
            this.m_comboboxViewgroup = new System.Windows.Forms.ComboBox();
            this.m_labelViewgroup = new System.Windows.Forms.Label();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_tabpageAttributes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_custAttributesGridView)).BeginInit();
            this.m_tabPageDisplay.SuspendLayout();
            this.m_tabpageReferenceFiles.SuspendLayout();
            this.m_panelReferencesEditableListViewControl.SuspendLayout();
            this.m_tabpageLevels.SuspendLayout();
            this.m_panelLevelsEditableListViewControl.SuspendLayout();
            this.m_tabpageAutoArea.SuspendLayout();
            this.m_tabpageGeneral.SuspendLayout();
            this.m_genGroupBoxRasterOptions.SuspendLayout();
            this.m_genGroupRasterQuality.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_genSpinRasQualityFactor)).BeginInit();
            this.m_genGroupBoxRasterColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_genSpinRasContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_genSpinRasBrightness)).BeginInit();
            this.m_genGroupBoxColorOptions.SuspendLayout();
            this.m_genGroupBoxWorkspace.SuspendLayout();
            this.m_tabpageMain.SuspendLayout();
            this.groupboxResymFiles.SuspendLayout();
            this.m_groupboxLayout.SuspendLayout();
            this.m_groupboxPaperSettings.SuspendLayout();
            this.m_groupboxAreaSettings.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // m_btnMaximize
            // 
            resources.ApplyResources(this.m_btnMaximize, "m_btnMaximize");
            this.m_btnMaximize.FlatAppearance.BorderSize = 0;
            this.m_btnMaximize.Name = "m_btnMaximize";
            this.m_tooltip.SetToolTip(this.m_btnMaximize, resources.GetString("m_btnMaximize.ToolTip"));
            this.m_btnMaximize.UseVisualStyleBackColor = true;
            // 
            // m_btnFilenameBrowse
            // 
            this.m_btnFilenameBrowse.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnFilenameBrowse, "m_btnFilenameBrowse");
            this.m_btnFilenameBrowse.Name = "m_btnFilenameBrowse";
            this.m_tooltip.SetToolTip(this.m_btnFilenameBrowse, resources.GetString("m_btnFilenameBrowse.ToolTip"));
            this.m_btnFilenameBrowse.UseVisualStyleBackColor = true;
            // 
            // m_btnPenTableFileBrowse
            // 
            this.m_btnPenTableFileBrowse.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnPenTableFileBrowse, "m_btnPenTableFileBrowse");
            this.m_btnPenTableFileBrowse.Name = "m_btnPenTableFileBrowse";
            this.m_tooltip.SetToolTip(this.m_btnPenTableFileBrowse, resources.GetString("m_btnPenTableFileBrowse.ToolTip"));
            this.m_btnPenTableFileBrowse.UseVisualStyleBackColor = true;
            // 
            // m_btnDesignScriptFileBrowse
            // 
            this.m_btnDesignScriptFileBrowse.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnDesignScriptFileBrowse, "m_btnDesignScriptFileBrowse");
            this.m_btnDesignScriptFileBrowse.Name = "m_btnDesignScriptFileBrowse";
            this.m_tooltip.SetToolTip(this.m_btnDesignScriptFileBrowse, resources.GetString("m_btnDesignScriptFileBrowse.ToolTip"));
            this.m_btnDesignScriptFileBrowse.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel1.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // linkLabel2
            // 
            this.linkLabel2.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel2.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabStop = true;
            this.linkLabel2.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listView1
            // 
            this.listView1.AutoArrange = false;
            this.listView1.CausesValidation = false;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // linkLabel3
            // 
            this.linkLabel3.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.linkLabel3, "linkLabel3");
            this.linkLabel3.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel3.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.TabStop = true;
            this.linkLabel3.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // linkLabel4
            // 
            this.linkLabel4.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.linkLabel4, "linkLabel4");
            this.linkLabel4.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel4.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel4.Name = "linkLabel4";
            this.linkLabel4.TabStop = true;
            this.linkLabel4.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // button5
            // 
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            // 
            // linkLabel5
            // 
            this.linkLabel5.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.linkLabel5, "linkLabel5");
            this.linkLabel5.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel5.Name = "linkLabel5";
            this.linkLabel5.TabStop = true;
            this.linkLabel5.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // button6
            // 
            resources.ApplyResources(this.button6, "button6");
            this.button6.Name = "button6";
            this.button6.UseVisualStyleBackColor = true;
            // 
            // linkLabel6
            // 
            this.linkLabel6.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.linkLabel6, "linkLabel6");
            this.linkLabel6.DisabledLinkColor = System.Drawing.Color.Blue;
            this.linkLabel6.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabel6.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel6.Name = "linkLabel6";
            this.linkLabel6.TabStop = true;
            this.linkLabel6.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_tabpageAttributes
            // 
            this.m_tabpageAttributes.Controls.Add(this.m_custAttribDeleteButton);
            this.m_tabpageAttributes.Controls.Add(this.m_custAttributesGridView);
            resources.ApplyResources(this.m_tabpageAttributes, "m_tabpageAttributes");
            this.m_tabpageAttributes.Name = "m_tabpageAttributes";
            // 
            // m_custAttribDeleteButton
            // 
            resources.ApplyResources(this.m_custAttribDeleteButton, "m_custAttribDeleteButton");
            this.m_custAttribDeleteButton.Name = "m_custAttribDeleteButton";
            this.m_custAttribDeleteButton.UseVisualStyleBackColor = true;
            this.m_custAttribDeleteButton.Click += new System.EventHandler(this.m_custAttribDeleteButton_Click);
            // 
            // m_custAttributesGridView
            // 
            this.m_custAttributesGridView.AllowUserToDeleteRows = false;
            this.m_custAttributesGridView.AllowUserToResizeRows = false;
            this.m_custAttributesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_custAttributesGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_custAttributesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_custAttributesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_custAttribNameCol,
            this.m_custAttribValueCol});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_custAttributesGridView.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.m_custAttributesGridView, "m_custAttributesGridView");
            this.m_custAttributesGridView.Name = "m_custAttributesGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_custAttributesGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_custAttributesGridView.RowHeadersVisible = false;
            this.m_custAttributesGridView.RowTemplate.Height = 24;
            this.m_custAttributesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_custAttributesGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_custAttributesGridView_CellValueChanged);
            // 
            // m_custAttribNameCol
            // 
            resources.ApplyResources(this.m_custAttribNameCol, "m_custAttribNameCol");
            this.m_custAttribNameCol.Name = "m_custAttribNameCol";
            // 
            // m_custAttribValueCol
            // 
            resources.ApplyResources(this.m_custAttribValueCol, "m_custAttribValueCol");
            this.m_custAttribValueCol.Name = "m_custAttribValueCol";
            this.m_custAttribValueCol.ReadOnly = true;
            // 
            // m_tabPageDisplay
            // 
            this.m_tabPageDisplay.Controls.Add(this.m_textBoxBorderComment);
            this.m_tabPageDisplay.Controls.Add(this.label4);
            this.m_tabPageDisplay.Controls.Add(this.m_dispFence);
            this.m_tabPageDisplay.Controls.Add(this.m_dispBorder);
            this.m_tabPageDisplay.Controls.Add(this.m_dispUseViewBkgClr);
            this.m_tabPageDisplay.Controls.Add(this.m_dispApplyColorMode);
            this.m_tabPageDisplay.Controls.Add(this.m_dispBrokenAssoc);
            this.m_tabPageDisplay.Controls.Add(this.m_dispTransparency);
            this.m_tabPageDisplay.Controls.Add(this.m_dispTextNodes);
            this.m_tabPageDisplay.Controls.Add(this.m_dispText);
            this.m_tabPageDisplay.Controls.Add(this.m_dispTags);
            this.m_tabPageDisplay.Controls.Add(this.m_dispPoints);
            this.m_tabPageDisplay.Controls.Add(this.m_dispPatterns);
            this.m_tabPageDisplay.Controls.Add(this.m_dispLineWeights);
            this.m_tabPageDisplay.Controls.Add(this.m_dispLineStyles);
            this.m_tabPageDisplay.Controls.Add(this.m_dispLevelOverrides);
            this.m_tabPageDisplay.Controls.Add(this.m_dispFill);
            this.m_tabPageDisplay.Controls.Add(this.m_dispFastCurves);
            this.m_tabPageDisplay.Controls.Add(this.m_dispFastCells);
            this.m_tabPageDisplay.Controls.Add(this.m_dispDisplayset);
            this.m_tabPageDisplay.Controls.Add(this.m_dispDataFields);
            this.m_tabPageDisplay.Controls.Add(this.m_dispDimensions);
            this.m_tabPageDisplay.Controls.Add(this.m_dispConstructions);
            this.m_tabPageDisplay.Controls.Add(this.m_dispClipVolume);
            this.m_tabPageDisplay.Controls.Add(this.m_dispClipFront);
            this.m_tabPageDisplay.Controls.Add(this.m_dispClipBack);
            resources.ApplyResources(this.m_tabPageDisplay, "m_tabPageDisplay");
            this.m_tabPageDisplay.Name = "m_tabPageDisplay";
            // 
            // m_textBoxBorderComment
            // 
            resources.ApplyResources(this.m_textBoxBorderComment, "m_textBoxBorderComment");
            this.m_textBoxBorderComment.Name = "m_textBoxBorderComment";
            this.m_textBoxBorderComment.TextChanged += new System.EventHandler(this.m_textBoxBorderComment_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_dispFence
            // 
            resources.ApplyResources(this.m_dispFence, "m_dispFence");
            this.m_dispFence.Name = "m_dispFence";
            this.m_dispFence.UseVisualStyleBackColor = true;
            this.m_dispFence.CheckedChanged += new System.EventHandler(this.m_dispFence_CheckedChanged);
            // 
            // m_dispBorder
            // 
            resources.ApplyResources(this.m_dispBorder, "m_dispBorder");
            this.m_dispBorder.Name = "m_dispBorder";
            this.m_dispBorder.UseVisualStyleBackColor = true;
            this.m_dispBorder.CheckedChanged += new System.EventHandler(this.m_dispBorder_CheckedChanged);
            // 
            // m_dispUseViewBkgClr
            // 
            resources.ApplyResources(this.m_dispUseViewBkgClr, "m_dispUseViewBkgClr");
            this.m_dispUseViewBkgClr.Name = "m_dispUseViewBkgClr";
            this.m_dispUseViewBkgClr.UseVisualStyleBackColor = true;
            this.m_dispUseViewBkgClr.CheckedChanged += new System.EventHandler(this.m_dispUseViewBkgClr_CheckedChanged);
            // 
            // m_dispApplyColorMode
            // 
            resources.ApplyResources(this.m_dispApplyColorMode, "m_dispApplyColorMode");
            this.m_dispApplyColorMode.Name = "m_dispApplyColorMode";
            this.m_dispApplyColorMode.UseVisualStyleBackColor = true;
            this.m_dispApplyColorMode.CheckedChanged += new System.EventHandler(this.m_dispApplyColorMode_CheckedChanged);
            // 
            // m_dispBrokenAssoc
            // 
            resources.ApplyResources(this.m_dispBrokenAssoc, "m_dispBrokenAssoc");
            this.m_dispBrokenAssoc.Name = "m_dispBrokenAssoc";
            this.m_dispBrokenAssoc.UseVisualStyleBackColor = true;
            this.m_dispBrokenAssoc.CheckedChanged += new System.EventHandler(this.m_dispBrokenAssoc_CheckedChanged);
            // 
            // m_dispTransparency
            // 
            resources.ApplyResources(this.m_dispTransparency, "m_dispTransparency");
            this.m_dispTransparency.Name = "m_dispTransparency";
            this.m_dispTransparency.UseVisualStyleBackColor = true;
            this.m_dispTransparency.CheckedChanged += new System.EventHandler(this.m_dispTransparency_CheckedChanged);
            // 
            // m_dispTextNodes
            // 
            resources.ApplyResources(this.m_dispTextNodes, "m_dispTextNodes");
            this.m_dispTextNodes.Name = "m_dispTextNodes";
            this.m_dispTextNodes.UseVisualStyleBackColor = true;
            this.m_dispTextNodes.CheckedChanged += new System.EventHandler(this.m_dispTextNodes_CheckedChanged);
            // 
            // m_dispText
            // 
            resources.ApplyResources(this.m_dispText, "m_dispText");
            this.m_dispText.Name = "m_dispText";
            this.m_dispText.UseVisualStyleBackColor = true;
            this.m_dispText.CheckedChanged += new System.EventHandler(this.m_dispText_CheckedChanged);
            // 
            // m_dispTags
            // 
            resources.ApplyResources(this.m_dispTags, "m_dispTags");
            this.m_dispTags.Name = "m_dispTags";
            this.m_dispTags.UseVisualStyleBackColor = true;
            this.m_dispTags.CheckedChanged += new System.EventHandler(this.m_dispTags_CheckedChanged);
            // 
            // m_dispPoints
            // 
            resources.ApplyResources(this.m_dispPoints, "m_dispPoints");
            this.m_dispPoints.Name = "m_dispPoints";
            this.m_dispPoints.UseVisualStyleBackColor = true;
            this.m_dispPoints.CheckedChanged += new System.EventHandler(this.m_dispPoints_CheckedChanged);
            // 
            // m_dispPatterns
            // 
            resources.ApplyResources(this.m_dispPatterns, "m_dispPatterns");
            this.m_dispPatterns.Name = "m_dispPatterns";
            this.m_dispPatterns.UseVisualStyleBackColor = true;
            this.m_dispPatterns.CheckedChanged += new System.EventHandler(this.m_dispPatterns_CheckedChanged);
            // 
            // m_dispLineWeights
            // 
            resources.ApplyResources(this.m_dispLineWeights, "m_dispLineWeights");
            this.m_dispLineWeights.Name = "m_dispLineWeights";
            this.m_dispLineWeights.UseVisualStyleBackColor = true;
            this.m_dispLineWeights.CheckedChanged += new System.EventHandler(this.m_dispLineWeights_CheckedChanged);
            // 
            // m_dispLineStyles
            // 
            resources.ApplyResources(this.m_dispLineStyles, "m_dispLineStyles");
            this.m_dispLineStyles.Name = "m_dispLineStyles";
            this.m_dispLineStyles.UseVisualStyleBackColor = true;
            this.m_dispLineStyles.CheckedChanged += new System.EventHandler(this.m_dispLineStyles_CheckedChanged);
            // 
            // m_dispLevelOverrides
            // 
            resources.ApplyResources(this.m_dispLevelOverrides, "m_dispLevelOverrides");
            this.m_dispLevelOverrides.Name = "m_dispLevelOverrides";
            this.m_dispLevelOverrides.UseVisualStyleBackColor = true;
            this.m_dispLevelOverrides.CheckedChanged += new System.EventHandler(this.m_dispLevelOverrides_CheckedChanged);
            // 
            // m_dispFill
            // 
            resources.ApplyResources(this.m_dispFill, "m_dispFill");
            this.m_dispFill.Name = "m_dispFill";
            this.m_dispFill.UseVisualStyleBackColor = true;
            this.m_dispFill.CheckedChanged += new System.EventHandler(this.m_dispFill_CheckedChanged);
            // 
            // m_dispFastCurves
            // 
            resources.ApplyResources(this.m_dispFastCurves, "m_dispFastCurves");
            this.m_dispFastCurves.Name = "m_dispFastCurves";
            this.m_dispFastCurves.UseVisualStyleBackColor = true;
            this.m_dispFastCurves.CheckedChanged += new System.EventHandler(this.m_dispFastCurves_CheckedChanged);
            // 
            // m_dispFastCells
            // 
            resources.ApplyResources(this.m_dispFastCells, "m_dispFastCells");
            this.m_dispFastCells.Name = "m_dispFastCells";
            this.m_dispFastCells.UseVisualStyleBackColor = true;
            this.m_dispFastCells.CheckedChanged += new System.EventHandler(this.m_dispFastCells_CheckedChanged);
            // 
            // m_dispDisplayset
            // 
            resources.ApplyResources(this.m_dispDisplayset, "m_dispDisplayset");
            this.m_dispDisplayset.Name = "m_dispDisplayset";
            this.m_dispDisplayset.UseVisualStyleBackColor = true;
            this.m_dispDisplayset.CheckedChanged += new System.EventHandler(this.m_dispDisplayset_CheckedChanged);
            // 
            // m_dispDataFields
            // 
            resources.ApplyResources(this.m_dispDataFields, "m_dispDataFields");
            this.m_dispDataFields.Name = "m_dispDataFields";
            this.m_dispDataFields.UseVisualStyleBackColor = true;
            this.m_dispDataFields.CheckedChanged += new System.EventHandler(this.m_dispDataFields_CheckedChanged);
            // 
            // m_dispDimensions
            // 
            resources.ApplyResources(this.m_dispDimensions, "m_dispDimensions");
            this.m_dispDimensions.Name = "m_dispDimensions";
            this.m_dispDimensions.UseVisualStyleBackColor = true;
            this.m_dispDimensions.CheckedChanged += new System.EventHandler(this.m_dispDimensions_CheckedChanged);
            // 
            // m_dispConstructions
            // 
            resources.ApplyResources(this.m_dispConstructions, "m_dispConstructions");
            this.m_dispConstructions.Name = "m_dispConstructions";
            this.m_dispConstructions.UseVisualStyleBackColor = true;
            this.m_dispConstructions.CheckedChanged += new System.EventHandler(this.m_dispConstructions_CheckedChanged);
            // 
            // m_dispClipVolume
            // 
            resources.ApplyResources(this.m_dispClipVolume, "m_dispClipVolume");
            this.m_dispClipVolume.Name = "m_dispClipVolume";
            this.m_dispClipVolume.UseVisualStyleBackColor = true;
            this.m_dispClipVolume.CheckedChanged += new System.EventHandler(this.m_dispClipVolume_CheckedChanged);
            // 
            // m_dispClipFront
            // 
            resources.ApplyResources(this.m_dispClipFront, "m_dispClipFront");
            this.m_dispClipFront.Name = "m_dispClipFront";
            this.m_dispClipFront.UseVisualStyleBackColor = true;
            this.m_dispClipFront.CheckedChanged += new System.EventHandler(this.m_dispClipFront_CheckedChanged);
            // 
            // m_dispClipBack
            // 
            resources.ApplyResources(this.m_dispClipBack, "m_dispClipBack");
            this.m_dispClipBack.Name = "m_dispClipBack";
            this.m_dispClipBack.UseVisualStyleBackColor = true;
            this.m_dispClipBack.CheckedChanged += new System.EventHandler(this.m_dispClipBack_CheckedChanged);
            // 
            // m_tabpageReferenceFiles
            // 
            this.m_tabpageReferenceFiles.Controls.Add(this.m_lblReferenceOverridesInfo2);
            this.m_tabpageReferenceFiles.Controls.Add(this.m_panelReferencesEditableListViewControl);
            this.m_tabpageReferenceFiles.Controls.Add(this.m_lblReferenceOverridesInfo);
            this.m_tabpageReferenceFiles.Controls.Add(this.m_lblReferenceOverrides);
            resources.ApplyResources(this.m_tabpageReferenceFiles, "m_tabpageReferenceFiles");
            this.m_tabpageReferenceFiles.Name = "m_tabpageReferenceFiles";
            // 
            // m_lblReferenceOverridesInfo2
            // 
            resources.ApplyResources(this.m_lblReferenceOverridesInfo2, "m_lblReferenceOverridesInfo2");
            this.m_lblReferenceOverridesInfo2.Name = "m_lblReferenceOverridesInfo2";
            // 
            // m_panelReferencesEditableListViewControl
            // 
            resources.ApplyResources(this.m_panelReferencesEditableListViewControl, "m_panelReferencesEditableListViewControl");
            this.m_panelReferencesEditableListViewControl.Controls.Add(this.m_elvPrintReferences);
            this.m_panelReferencesEditableListViewControl.Name = "m_panelReferencesEditableListViewControl";
            // 
            // m_elvPrintReferences
            // 
            resources.ApplyResources(this.m_elvPrintReferences, "m_elvPrintReferences");
            this.m_elvPrintReferences.Enable = true;
            this.m_elvPrintReferences.IsModified = false;
            this.m_elvPrintReferences.Name = "m_elvPrintReferences";
            // 
            // m_lblReferenceOverridesInfo
            // 
            resources.ApplyResources(this.m_lblReferenceOverridesInfo, "m_lblReferenceOverridesInfo");
            this.m_lblReferenceOverridesInfo.Name = "m_lblReferenceOverridesInfo";
            // 
            // m_lblReferenceOverrides
            // 
            resources.ApplyResources(this.m_lblReferenceOverrides, "m_lblReferenceOverrides");
            this.m_lblReferenceOverrides.Name = "m_lblReferenceOverrides";
            // 
            // m_tabpageLevels
            // 
            this.m_tabpageLevels.Controls.Add(this.m_lblLevelOverridesInfo2);
            this.m_tabpageLevels.Controls.Add(this.m_panelLevelsEditableListViewControl);
            this.m_tabpageLevels.Controls.Add(this.m_lblLevelOverridesInfo);
            this.m_tabpageLevels.Controls.Add(this.m_lblLevelOverrides);
            resources.ApplyResources(this.m_tabpageLevels, "m_tabpageLevels");
            this.m_tabpageLevels.Name = "m_tabpageLevels";
            // 
            // m_lblLevelOverridesInfo2
            // 
            resources.ApplyResources(this.m_lblLevelOverridesInfo2, "m_lblLevelOverridesInfo2");
            this.m_lblLevelOverridesInfo2.Name = "m_lblLevelOverridesInfo2";
            // 
            // m_panelLevelsEditableListViewControl
            // 
            resources.ApplyResources(this.m_panelLevelsEditableListViewControl, "m_panelLevelsEditableListViewControl");
            this.m_panelLevelsEditableListViewControl.Controls.Add(this.m_elvPrintlevels);
            this.m_panelLevelsEditableListViewControl.Name = "m_panelLevelsEditableListViewControl";
            // 
            // m_elvPrintlevels
            // 
            resources.ApplyResources(this.m_elvPrintlevels, "m_elvPrintlevels");
            this.m_elvPrintlevels.Enable = true;
            this.m_elvPrintlevels.IsModified = false;
            this.m_elvPrintlevels.Name = "m_elvPrintlevels";
            // 
            // m_lblLevelOverridesInfo
            // 
            resources.ApplyResources(this.m_lblLevelOverridesInfo, "m_lblLevelOverridesInfo");
            this.m_lblLevelOverridesInfo.Name = "m_lblLevelOverridesInfo";
            // 
            // m_lblLevelOverrides
            // 
            resources.ApplyResources(this.m_lblLevelOverrides, "m_lblLevelOverrides");
            this.m_lblLevelOverrides.Name = "m_lblLevelOverrides";
            // 
            // m_tabpageAutoArea
            // 
            this.m_tabpageAutoArea.Controls.Add(this.m_btnFromCell);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelFromCell);
            this.m_tabpageAutoArea.Controls.Add(this.m_textBoxProcessingMessage);
            this.m_tabpageAutoArea.Controls.Add(this.m_btnVolumePoints);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelVolumePoints);
            this.m_tabpageAutoArea.Controls.Add(this.m_btnFencePoints);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelFencePoints);
            this.m_tabpageAutoArea.Controls.Add(this.m_labelFencePoints);
            this.m_tabpageAutoArea.Controls.Add(this.m_listViewFencePoints);
            this.m_tabpageAutoArea.Controls.Add(this.m_btnFitAll);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelFitAll);
            this.m_tabpageAutoArea.Controls.Add(this.m_btnFitMaster);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelFitMaster);
            this.m_tabpageAutoArea.Controls.Add(this.m_btnElementRange);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelElementRange);
            this.m_tabpageAutoArea.Controls.Add(this.m_btnPlotShape);
            this.m_tabpageAutoArea.Controls.Add(this.m_linkLabelPlotShape);
            this.m_tabpageAutoArea.Controls.Add(this.label1);
            resources.ApplyResources(this.m_tabpageAutoArea, "m_tabpageAutoArea");
            this.m_tabpageAutoArea.Name = "m_tabpageAutoArea";
            // 
            // m_btnFromCell
            // 
            this.m_btnFromCell.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnFromCell, "m_btnFromCell");
            this.m_btnFromCell.Name = "m_btnFromCell";
            this.m_btnFromCell.TabStop = false;
            this.m_btnFromCell.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelFromCell
            // 
            this.m_linkLabelFromCell.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelFromCell, "m_linkLabelFromCell");
            this.m_linkLabelFromCell.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFromCell.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.m_linkLabelFromCell.LinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFromCell.Name = "m_linkLabelFromCell";
            this.m_linkLabelFromCell.TabStop = true;
            this.m_linkLabelFromCell.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFromCell.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFromCell_LinkClicked);
            // 
            // m_textBoxProcessingMessage
            // 
            this.m_textBoxProcessingMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_textBoxProcessingMessage, "m_textBoxProcessingMessage");
            this.m_textBoxProcessingMessage.Name = "m_textBoxProcessingMessage";
            this.m_textBoxProcessingMessage.ReadOnly = true;
            // 
            // m_btnVolumePoints
            // 
            resources.ApplyResources(this.m_btnVolumePoints, "m_btnVolumePoints");
            this.m_btnVolumePoints.FlatAppearance.BorderSize = 0;
            this.m_btnVolumePoints.Name = "m_btnVolumePoints";
            this.m_btnVolumePoints.TabStop = false;
            this.m_btnVolumePoints.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelVolumePoints
            // 
            this.m_linkLabelVolumePoints.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelVolumePoints, "m_linkLabelVolumePoints");
            this.m_linkLabelVolumePoints.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelVolumePoints.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.m_linkLabelVolumePoints.LinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelVolumePoints.Name = "m_linkLabelVolumePoints";
            this.m_linkLabelVolumePoints.TabStop = true;
            this.m_linkLabelVolumePoints.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelVolumePoints.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVolumePoints_LinkClicked);
            // 
            // m_btnFencePoints
            // 
            this.m_btnFencePoints.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnFencePoints, "m_btnFencePoints");
            this.m_btnFencePoints.Name = "m_btnFencePoints";
            this.m_btnFencePoints.TabStop = false;
            this.m_btnFencePoints.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelFencePoints
            // 
            this.m_linkLabelFencePoints.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelFencePoints, "m_linkLabelFencePoints");
            this.m_linkLabelFencePoints.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFencePoints.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.m_linkLabelFencePoints.LinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFencePoints.Name = "m_linkLabelFencePoints";
            this.m_linkLabelFencePoints.TabStop = true;
            this.m_linkLabelFencePoints.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFencePoints.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFencePoints_LinkClicked);
            // 
            // m_labelFencePoints
            // 
            resources.ApplyResources(this.m_labelFencePoints, "m_labelFencePoints");
            this.m_labelFencePoints.Name = "m_labelFencePoints";
            // 
            // m_listViewFencePoints
            // 
            this.m_listViewFencePoints.AutoArrange = false;
            this.m_listViewFencePoints.CausesValidation = false;
            this.m_listViewFencePoints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHeaderX,
            this.m_columnHeaderY,
            this.m_columnHeaderZ});
            this.m_listViewFencePoints.FullRowSelect = true;
            this.m_listViewFencePoints.GridLines = true;
            this.m_listViewFencePoints.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.m_listViewFencePoints, "m_listViewFencePoints");
            this.m_listViewFencePoints.MultiSelect = false;
            this.m_listViewFencePoints.Name = "m_listViewFencePoints";
            this.m_listViewFencePoints.ShowGroups = false;
            this.m_listViewFencePoints.TabStop = false;
            this.m_listViewFencePoints.UseCompatibleStateImageBehavior = false;
            this.m_listViewFencePoints.View = System.Windows.Forms.View.Details;
            // 
            // m_columnHeaderX
            // 
            resources.ApplyResources(this.m_columnHeaderX, "m_columnHeaderX");
            // 
            // m_columnHeaderY
            // 
            resources.ApplyResources(this.m_columnHeaderY, "m_columnHeaderY");
            // 
            // m_columnHeaderZ
            // 
            resources.ApplyResources(this.m_columnHeaderZ, "m_columnHeaderZ");
            // 
            // m_btnFitAll
            // 
            this.m_btnFitAll.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnFitAll, "m_btnFitAll");
            this.m_btnFitAll.Name = "m_btnFitAll";
            this.m_btnFitAll.TabStop = false;
            this.m_btnFitAll.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelFitAll
            // 
            this.m_linkLabelFitAll.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelFitAll, "m_linkLabelFitAll");
            this.m_linkLabelFitAll.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFitAll.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.m_linkLabelFitAll.Name = "m_linkLabelFitAll";
            this.m_linkLabelFitAll.TabStop = true;
            this.m_linkLabelFitAll.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFitAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFitAll_LinkClicked);
            // 
            // m_btnFitMaster
            // 
            this.m_btnFitMaster.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnFitMaster, "m_btnFitMaster");
            this.m_btnFitMaster.Name = "m_btnFitMaster";
            this.m_btnFitMaster.TabStop = false;
            this.m_btnFitMaster.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelFitMaster
            // 
            this.m_linkLabelFitMaster.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelFitMaster, "m_linkLabelFitMaster");
            this.m_linkLabelFitMaster.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFitMaster.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.m_linkLabelFitMaster.Name = "m_linkLabelFitMaster";
            this.m_linkLabelFitMaster.TabStop = true;
            this.m_linkLabelFitMaster.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelFitMaster.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFitMaster_LinkClicked);
            // 
            // m_btnElementRange
            // 
            this.m_btnElementRange.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnElementRange, "m_btnElementRange");
            this.m_btnElementRange.Name = "m_btnElementRange";
            this.m_btnElementRange.TabStop = false;
            this.m_btnElementRange.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelElementRange
            // 
            this.m_linkLabelElementRange.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelElementRange, "m_linkLabelElementRange");
            this.m_linkLabelElementRange.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelElementRange.Name = "m_linkLabelElementRange";
            this.m_linkLabelElementRange.TabStop = true;
            this.m_linkLabelElementRange.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelElementRange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelElementRange_LinkClicked);
            // 
            // m_btnPlotShape
            // 
            this.m_btnPlotShape.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnPlotShape, "m_btnPlotShape");
            this.m_btnPlotShape.Name = "m_btnPlotShape";
            this.m_btnPlotShape.TabStop = false;
            this.m_btnPlotShape.UseVisualStyleBackColor = true;
            // 
            // m_linkLabelPlotShape
            // 
            this.m_linkLabelPlotShape.ActiveLinkColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.m_linkLabelPlotShape, "m_linkLabelPlotShape");
            this.m_linkLabelPlotShape.DisabledLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelPlotShape.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.m_linkLabelPlotShape.LinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelPlotShape.Name = "m_linkLabelPlotShape";
            this.m_linkLabelPlotShape.TabStop = true;
            this.m_linkLabelPlotShape.VisitedLinkColor = System.Drawing.Color.Blue;
            this.m_linkLabelPlotShape.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPlotShape_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_tabpageGeneral
            // 
            this.m_tabpageGeneral.Controls.Add(this.m_genButtonUpdateName);
            this.m_tabpageGeneral.Controls.Add(this.m_genButtonUpdateFromDesignFile);
            this.m_tabpageGeneral.Controls.Add(this.m_genGroupBoxRasterOptions);
            this.m_tabpageGeneral.Controls.Add(this.m_genGroupBoxColorOptions);
            this.m_tabpageGeneral.Controls.Add(this.m_genGroupBoxWorkspace);
            resources.ApplyResources(this.m_tabpageGeneral, "m_tabpageGeneral");
            this.m_tabpageGeneral.Name = "m_tabpageGeneral";
            // 
            // m_genButtonUpdateName
            // 
            resources.ApplyResources(this.m_genButtonUpdateName, "m_genButtonUpdateName");
            this.m_genButtonUpdateName.Name = "m_genButtonUpdateName";
            this.m_genButtonUpdateName.UseVisualStyleBackColor = true;
            this.m_genButtonUpdateName.Click += new System.EventHandler(this.UpdateName_Click);
            // 
            // m_genButtonUpdateFromDesignFile
            // 
            resources.ApplyResources(this.m_genButtonUpdateFromDesignFile, "m_genButtonUpdateFromDesignFile");
            this.m_genButtonUpdateFromDesignFile.Name = "m_genButtonUpdateFromDesignFile";
            this.m_genButtonUpdateFromDesignFile.UseVisualStyleBackColor = true;
            this.m_genButtonUpdateFromDesignFile.Click += new System.EventHandler(this.UpdateFromDesignFile_Click);
            // 
            // m_genGroupBoxRasterOptions
            // 
            this.m_genGroupBoxRasterOptions.Controls.Add(this.m_genGroupRasterQuality);
            this.m_genGroupBoxRasterOptions.Controls.Add(this.m_genGroupBoxRasterColor);
            this.m_genGroupBoxRasterOptions.Controls.Add(this.m_genCheckboxPrintRaster);
            resources.ApplyResources(this.m_genGroupBoxRasterOptions, "m_genGroupBoxRasterOptions");
            this.m_genGroupBoxRasterOptions.Name = "m_genGroupBoxRasterOptions";
            this.m_genGroupBoxRasterOptions.TabStop = false;
            // 
            // m_genGroupRasterQuality
            // 
            this.m_genGroupRasterQuality.Controls.Add(this.m_genValRasterResolution);
            this.m_genGroupRasterQuality.Controls.Add(this.m_genValPrinterResolution);
            this.m_genGroupRasterQuality.Controls.Add(this.m_genLabelRasterResolution);
            this.m_genGroupRasterQuality.Controls.Add(this.m_genlabelPrinterResolution);
            this.m_genGroupRasterQuality.Controls.Add(this.m_genLabelQualityFactor);
            this.m_genGroupRasterQuality.Controls.Add(this.m_genSpinRasQualityFactor);
            resources.ApplyResources(this.m_genGroupRasterQuality, "m_genGroupRasterQuality");
            this.m_genGroupRasterQuality.Name = "m_genGroupRasterQuality";
            this.m_genGroupRasterQuality.TabStop = false;
            // 
            // m_genValRasterResolution
            // 
            resources.ApplyResources(this.m_genValRasterResolution, "m_genValRasterResolution");
            this.m_genValRasterResolution.Name = "m_genValRasterResolution";
            // 
            // m_genValPrinterResolution
            // 
            resources.ApplyResources(this.m_genValPrinterResolution, "m_genValPrinterResolution");
            this.m_genValPrinterResolution.Name = "m_genValPrinterResolution";
            // 
            // m_genLabelRasterResolution
            // 
            resources.ApplyResources(this.m_genLabelRasterResolution, "m_genLabelRasterResolution");
            this.m_genLabelRasterResolution.Name = "m_genLabelRasterResolution";
            // 
            // m_genlabelPrinterResolution
            // 
            resources.ApplyResources(this.m_genlabelPrinterResolution, "m_genlabelPrinterResolution");
            this.m_genlabelPrinterResolution.Name = "m_genlabelPrinterResolution";
            // 
            // m_genLabelQualityFactor
            // 
            resources.ApplyResources(this.m_genLabelQualityFactor, "m_genLabelQualityFactor");
            this.m_genLabelQualityFactor.Name = "m_genLabelQualityFactor";
            // 
            // m_genSpinRasQualityFactor
            // 
            this.m_genSpinRasQualityFactor.DecimalPlaces = 1;
            resources.ApplyResources(this.m_genSpinRasQualityFactor, "m_genSpinRasQualityFactor");
            this.m_genSpinRasQualityFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_genSpinRasQualityFactor.Name = "m_genSpinRasQualityFactor";
            this.m_genSpinRasQualityFactor.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.m_genSpinRasQualityFactor.ValueChanged += new System.EventHandler(this.QualityFactor_ValueChanged);
            // 
            // m_genGroupBoxRasterColor
            // 
            this.m_genGroupBoxRasterColor.Controls.Add(this.m_genLabelContrast);
            this.m_genGroupBoxRasterColor.Controls.Add(this.m_genLabelBrightness);
            this.m_genGroupBoxRasterColor.Controls.Add(this.m_genSpinRasContrast);
            this.m_genGroupBoxRasterColor.Controls.Add(this.m_genSpinRasBrightness);
            this.m_genGroupBoxRasterColor.Controls.Add(this.m_genRasterMonochromeAsIs);
            this.m_genGroupBoxRasterColor.Controls.Add(this.m_genRasterGrayscale);
            resources.ApplyResources(this.m_genGroupBoxRasterColor, "m_genGroupBoxRasterColor");
            this.m_genGroupBoxRasterColor.Name = "m_genGroupBoxRasterColor";
            this.m_genGroupBoxRasterColor.TabStop = false;
            // 
            // m_genLabelContrast
            // 
            resources.ApplyResources(this.m_genLabelContrast, "m_genLabelContrast");
            this.m_genLabelContrast.Name = "m_genLabelContrast";
            // 
            // m_genLabelBrightness
            // 
            resources.ApplyResources(this.m_genLabelBrightness, "m_genLabelBrightness");
            this.m_genLabelBrightness.Name = "m_genLabelBrightness";
            // 
            // m_genSpinRasContrast
            // 
            this.m_genSpinRasContrast.DecimalPlaces = 1;
            resources.ApplyResources(this.m_genSpinRasContrast, "m_genSpinRasContrast");
            this.m_genSpinRasContrast.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.m_genSpinRasContrast.Name = "m_genSpinRasContrast";
            this.m_genSpinRasContrast.ValueChanged += new System.EventHandler(this.Contrast_ValueChanged);
            // 
            // m_genSpinRasBrightness
            // 
            this.m_genSpinRasBrightness.DecimalPlaces = 1;
            resources.ApplyResources(this.m_genSpinRasBrightness, "m_genSpinRasBrightness");
            this.m_genSpinRasBrightness.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.m_genSpinRasBrightness.Name = "m_genSpinRasBrightness";
            this.m_genSpinRasBrightness.ValueChanged += new System.EventHandler(this.Brightness_ValueChanged);
            // 
            // m_genRasterMonochromeAsIs
            // 
            resources.ApplyResources(this.m_genRasterMonochromeAsIs, "m_genRasterMonochromeAsIs");
            this.m_genRasterMonochromeAsIs.Name = "m_genRasterMonochromeAsIs";
            this.m_genRasterMonochromeAsIs.UseVisualStyleBackColor = true;
            this.m_genRasterMonochromeAsIs.CheckedChanged += new System.EventHandler(this.MonochromeAsIs_CheckedChanged);
            // 
            // m_genRasterGrayscale
            // 
            resources.ApplyResources(this.m_genRasterGrayscale, "m_genRasterGrayscale");
            this.m_genRasterGrayscale.Name = "m_genRasterGrayscale";
            this.m_genRasterGrayscale.UseVisualStyleBackColor = true;
            this.m_genRasterGrayscale.CheckedChanged += new System.EventHandler(this.Grayscale_CheckedChanged);
            // 
            // m_genCheckboxPrintRaster
            // 
            resources.ApplyResources(this.m_genCheckboxPrintRaster, "m_genCheckboxPrintRaster");
            this.m_genCheckboxPrintRaster.Name = "m_genCheckboxPrintRaster";
            this.m_genCheckboxPrintRaster.UseVisualStyleBackColor = true;
            this.m_genCheckboxPrintRaster.CheckedChanged += new System.EventHandler(this.PrintRaster_CheckedChanged);
            // 
            // m_genGroupBoxColorOptions
            // 
            this.m_genGroupBoxColorOptions.Controls.Add(this.m_genComboBoxColorMode);
            this.m_genGroupBoxColorOptions.Controls.Add(this.m_genLabelColorMode);
            resources.ApplyResources(this.m_genGroupBoxColorOptions, "m_genGroupBoxColorOptions");
            this.m_genGroupBoxColorOptions.Name = "m_genGroupBoxColorOptions";
            this.m_genGroupBoxColorOptions.TabStop = false;
            // 
            // m_genComboBoxColorMode
            // 
            this.m_genComboBoxColorMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_genComboBoxColorMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_genComboBoxColorMode.FormattingEnabled = true;
            resources.ApplyResources(this.m_genComboBoxColorMode, "m_genComboBoxColorMode");
            this.m_genComboBoxColorMode.Name = "m_genComboBoxColorMode";
            this.m_genComboBoxColorMode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ColorMode_DrawItem);
            this.m_genComboBoxColorMode.SelectedIndexChanged += new System.EventHandler(this.ColorMode_SelectedIndexChanged);
            // 
            // m_genLabelColorMode
            // 
            resources.ApplyResources(this.m_genLabelColorMode, "m_genLabelColorMode");
            this.m_genLabelColorMode.Name = "m_genLabelColorMode";
            // 
            // m_genGroupBoxWorkspace
            // 
            this.m_genGroupBoxWorkspace.Controls.Add(this.m_comboBoxProjectWorkspace);
            this.m_genGroupBoxWorkspace.Controls.Add(this.m_comboBoxUserWorkspace);
            this.m_genGroupBoxWorkspace.Controls.Add(this.m_genLabelProjectWorkspace);
            this.m_genGroupBoxWorkspace.Controls.Add(this.m_genLabelUserWorkspace);
            resources.ApplyResources(this.m_genGroupBoxWorkspace, "m_genGroupBoxWorkspace");
            this.m_genGroupBoxWorkspace.Name = "m_genGroupBoxWorkspace";
            this.m_genGroupBoxWorkspace.TabStop = false;
            // 
            // m_comboBoxProjectWorkspace
            // 
            this.m_comboBoxProjectWorkspace.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboBoxProjectWorkspace, "m_comboBoxProjectWorkspace");
            this.m_comboBoxProjectWorkspace.Name = "m_comboBoxProjectWorkspace";
            this.m_comboBoxProjectWorkspace.Sorted = true;
            this.m_comboBoxProjectWorkspace.Validated += new System.EventHandler(this.ProjectWorkspace_Validated);
            // 
            // m_comboBoxUserWorkspace
            // 
            this.m_comboBoxUserWorkspace.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboBoxUserWorkspace, "m_comboBoxUserWorkspace");
            this.m_comboBoxUserWorkspace.Name = "m_comboBoxUserWorkspace";
            this.m_comboBoxUserWorkspace.Sorted = true;
            this.m_comboBoxUserWorkspace.Validated += new System.EventHandler(this.UserWorkspace_Validated);
            // 
            // m_genLabelProjectWorkspace
            // 
            resources.ApplyResources(this.m_genLabelProjectWorkspace, "m_genLabelProjectWorkspace");
            this.m_genLabelProjectWorkspace.Name = "m_genLabelProjectWorkspace";
            // 
            // m_genLabelUserWorkspace
            // 
            resources.ApplyResources(this.m_genLabelUserWorkspace, "m_genLabelUserWorkspace");
            this.m_genLabelUserWorkspace.Name = "m_genLabelUserWorkspace";
            // 
            // m_tabpageMain
            // 
            this.m_tabpageMain.Controls.Add(this.designer_thumbnailPreview);
            this.m_tabpageMain.Controls.Add(this.m_btnFilenameBrowse);
            this.m_tabpageMain.Controls.Add(this.groupboxResymFiles);
            this.m_tabpageMain.Controls.Add(this.m_textboxCadFilename);
            this.m_tabpageMain.Controls.Add(this.m_labelFilename);
            this.m_tabpageMain.Controls.Add(this.labelRefreshOverview);
            this.m_tabpageMain.Controls.Add(this.m_btnRefreshOverview);
            this.m_tabpageMain.Controls.Add(this.m_checkboxShowDesign);
            this.m_tabpageMain.Controls.Add(this.m_groupboxLayout);
            this.m_tabpageMain.Controls.Add(this.m_groupboxPaperSettings);
            this.m_tabpageMain.Controls.Add(this.m_groupboxAreaSettings);
            resources.ApplyResources(this.m_tabpageMain, "m_tabpageMain");
            this.m_tabpageMain.Name = "m_tabpageMain";
            // 
            // designer_thumbnailPreview
            // 
            resources.ApplyResources(this.designer_thumbnailPreview, "designer_thumbnailPreview");
            this.designer_thumbnailPreview.Name = "designer_thumbnailPreview";
            this.designer_thumbnailPreview.UseVisualStyleBackColor = true;
            // 
            // groupboxResymFiles
            // 
            this.groupboxResymFiles.Controls.Add(this.m_btnDesignScriptFileBrowse);
            this.groupboxResymFiles.Controls.Add(this.m_btnPenTableFileBrowse);
            this.groupboxResymFiles.Controls.Add(this.m_textboxPenTableFile);
            this.groupboxResymFiles.Controls.Add(this.m_labelPenTableFile);
            this.groupboxResymFiles.Controls.Add(this.m_textboxDesignScriptFile);
            this.groupboxResymFiles.Controls.Add(this.m_labelDesignScriptFile);
            resources.ApplyResources(this.groupboxResymFiles, "groupboxResymFiles");
            this.groupboxResymFiles.Name = "groupboxResymFiles";
            this.groupboxResymFiles.TabStop = false;
            // 
            // m_textboxPenTableFile
            // 
            resources.ApplyResources(this.m_textboxPenTableFile, "m_textboxPenTableFile");
            this.m_textboxPenTableFile.Name = "m_textboxPenTableFile";
            this.m_textboxPenTableFile.Validated += new System.EventHandler(this.textboxPenTableFile_Validated);
            this.m_textboxPenTableFile.Validating += new System.ComponentModel.CancelEventHandler(this.textboxPenTableFile_Validating);
            // 
            // m_labelPenTableFile
            // 
            resources.ApplyResources(this.m_labelPenTableFile, "m_labelPenTableFile");
            this.m_labelPenTableFile.Name = "m_labelPenTableFile";
            // 
            // m_textboxDesignScriptFile
            // 
            resources.ApplyResources(this.m_textboxDesignScriptFile, "m_textboxDesignScriptFile");
            this.m_textboxDesignScriptFile.Name = "m_textboxDesignScriptFile";
            this.m_textboxDesignScriptFile.Validated += new System.EventHandler(this.textboxDesignScriptFile_Validated);
            this.m_textboxDesignScriptFile.Validating += new System.ComponentModel.CancelEventHandler(this.textboxDesignScriptFile_Validating);
            // 
            // m_labelDesignScriptFile
            // 
            resources.ApplyResources(this.m_labelDesignScriptFile, "m_labelDesignScriptFile");
            this.m_labelDesignScriptFile.Name = "m_labelDesignScriptFile";
            // 
            // m_textboxCadFilename
            // 
            resources.ApplyResources(this.m_textboxCadFilename, "m_textboxCadFilename");
            this.m_textboxCadFilename.Name = "m_textboxCadFilename";
            this.m_textboxCadFilename.Validated += new System.EventHandler(this.textboxCadFilename_Validated);
            this.m_textboxCadFilename.Validating += new System.ComponentModel.CancelEventHandler(this.textboxCadFilename_Validating);
            // 
            // m_labelFilename
            // 
            resources.ApplyResources(this.m_labelFilename, "m_labelFilename");
            this.m_labelFilename.Name = "m_labelFilename";
            // 
            // labelRefreshOverview
            // 
            resources.ApplyResources(this.labelRefreshOverview, "labelRefreshOverview");
            this.labelRefreshOverview.Name = "labelRefreshOverview";
            // 
            // m_btnRefreshOverview
            // 
            this.m_btnRefreshOverview.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.m_btnRefreshOverview, "m_btnRefreshOverview");
            this.m_btnRefreshOverview.Name = "m_btnRefreshOverview";
            this.m_btnRefreshOverview.UseVisualStyleBackColor = true;
            // 
            // m_checkboxShowDesign
            // 
            resources.ApplyResources(this.m_checkboxShowDesign, "m_checkboxShowDesign");
            this.m_checkboxShowDesign.Name = "m_checkboxShowDesign";
            this.m_checkboxShowDesign.UseVisualStyleBackColor = true;
            this.m_checkboxShowDesign.CheckedChanged += new System.EventHandler(this.checkboxShowDesign_CheckedChanged);
            // 
            // m_groupboxLayout
            // 
            this.m_groupboxLayout.Controls.Add(this.m_textboxRotation);
            this.m_groupboxLayout.Controls.Add(this.m_labelRotation);
            this.m_groupboxLayout.Controls.Add(this.m_textboxScale);
            this.m_groupboxLayout.Controls.Add(this.m_labelScale);
            this.m_groupboxLayout.Controls.Add(this.m_btnAdvanced);
            this.m_groupboxLayout.Controls.Add(this.m_checkboxAutoCenter);
            this.m_groupboxLayout.Controls.Add(this.m_comboboxUnits);
            this.m_groupboxLayout.Controls.Add(this.m_labelUnits);
            this.m_groupboxLayout.Controls.Add(this.m_btnMaximize);
            this.m_groupboxLayout.Controls.Add(this.m_textboxOriginY);
            this.m_groupboxLayout.Controls.Add(this.m_textboxOriginX);
            this.m_groupboxLayout.Controls.Add(this.m_labelOrigin);
            this.m_groupboxLayout.Controls.Add(this.m_textboxSizeY);
            this.m_groupboxLayout.Controls.Add(this.m_textboxSizeX);
            this.m_groupboxLayout.Controls.Add(this.m_labelSize);
            resources.ApplyResources(this.m_groupboxLayout, "m_groupboxLayout");
            this.m_groupboxLayout.Name = "m_groupboxLayout";
            this.m_groupboxLayout.TabStop = false;
            // 
            // m_textboxRotation
            // 
            resources.ApplyResources(this.m_textboxRotation, "m_textboxRotation");
            this.m_textboxRotation.Name = "m_textboxRotation";
            this.m_textboxRotation.Validated += new System.EventHandler(this.textboxRotation_Validated);
            this.m_textboxRotation.Validating += new System.ComponentModel.CancelEventHandler(this.textboxRotation_Validating);
            // 
            // m_labelRotation
            // 
            resources.ApplyResources(this.m_labelRotation, "m_labelRotation");
            this.m_labelRotation.Name = "m_labelRotation";
            // 
            // m_textboxScale
            // 
            resources.ApplyResources(this.m_textboxScale, "m_textboxScale");
            this.m_textboxScale.Name = "m_textboxScale";
            this.m_textboxScale.Validated += new System.EventHandler(this.textboxScale_Validated);
            this.m_textboxScale.Validating += new System.ComponentModel.CancelEventHandler(this.textboxScale_Validating);
            // 
            // m_labelScale
            // 
            resources.ApplyResources(this.m_labelScale, "m_labelScale");
            this.m_labelScale.Name = "m_labelScale";
            // 
            // m_btnAdvanced
            // 
            resources.ApplyResources(this.m_btnAdvanced, "m_btnAdvanced");
            this.m_btnAdvanced.Name = "m_btnAdvanced";
            this.m_btnAdvanced.UseVisualStyleBackColor = true;
            this.m_btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
            // 
            // m_checkboxAutoCenter
            // 
            resources.ApplyResources(this.m_checkboxAutoCenter, "m_checkboxAutoCenter");
            this.m_checkboxAutoCenter.Name = "m_checkboxAutoCenter";
            this.m_checkboxAutoCenter.UseVisualStyleBackColor = true;
            this.m_checkboxAutoCenter.CheckedChanged += new System.EventHandler(this.checkboxAutoCenter_CheckedChanged);
            // 
            // m_comboboxUnits
            // 
            this.m_comboboxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxUnits.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxUnits, "m_comboboxUnits");
            this.m_comboboxUnits.Name = "m_comboboxUnits";
            this.m_comboboxUnits.SelectedIndexChanged += new System.EventHandler(this.comboboxUnits_SelectedIndexChanged);
            // 
            // m_labelUnits
            // 
            resources.ApplyResources(this.m_labelUnits, "m_labelUnits");
            this.m_labelUnits.Name = "m_labelUnits";
            // 
            // m_textboxOriginY
            // 
            resources.ApplyResources(this.m_textboxOriginY, "m_textboxOriginY");
            this.m_textboxOriginY.Name = "m_textboxOriginY";
            this.m_textboxOriginY.Validated += new System.EventHandler(this.textboxOriginY_Validated);
            this.m_textboxOriginY.Validating += new System.ComponentModel.CancelEventHandler(this.textboxOriginY_Validating);
            // 
            // m_textboxOriginX
            // 
            resources.ApplyResources(this.m_textboxOriginX, "m_textboxOriginX");
            this.m_textboxOriginX.Name = "m_textboxOriginX";
            this.m_textboxOriginX.Validated += new System.EventHandler(this.textboxOriginX_Validated);
            this.m_textboxOriginX.Validating += new System.ComponentModel.CancelEventHandler(this.textboxOriginX_Validating);
            // 
            // m_labelOrigin
            // 
            resources.ApplyResources(this.m_labelOrigin, "m_labelOrigin");
            this.m_labelOrigin.Name = "m_labelOrigin";
            // 
            // m_textboxSizeY
            // 
            resources.ApplyResources(this.m_textboxSizeY, "m_textboxSizeY");
            this.m_textboxSizeY.Name = "m_textboxSizeY";
            this.m_textboxSizeY.Validated += new System.EventHandler(this.textboxSizeY_Validated);
            this.m_textboxSizeY.Validating += new System.ComponentModel.CancelEventHandler(this.textboxSizeY_Validating);
            // 
            // m_textboxSizeX
            // 
            resources.ApplyResources(this.m_textboxSizeX, "m_textboxSizeX");
            this.m_textboxSizeX.Name = "m_textboxSizeX";
            this.m_textboxSizeX.Validated += new System.EventHandler(this.textboxSizeX_Validated);
            this.m_textboxSizeX.Validating += new System.ComponentModel.CancelEventHandler(this.textboxSizeX_Validating);
            // 
            // m_labelSize
            // 
            resources.ApplyResources(this.m_labelSize, "m_labelSize");
            this.m_labelSize.Name = "m_labelSize";
            // 
            // m_groupboxPaperSettings
            // 
            this.m_groupboxPaperSettings.Controls.Add(this.m_labelLimitsValue);
            this.m_groupboxPaperSettings.Controls.Add(this.m_comboboxMediaSource);
            this.m_groupboxPaperSettings.Controls.Add(this.m_labelMediaSource);
            this.m_groupboxPaperSettings.Controls.Add(this.m_labelOrientation);
            this.m_groupboxPaperSettings.Controls.Add(this.m_comboboxOrientation);
            this.m_groupboxPaperSettings.Controls.Add(this.m_labeLimits);
            this.m_groupboxPaperSettings.Controls.Add(this.m_comboboxPaperSize);
            this.m_groupboxPaperSettings.Controls.Add(this.m_labelPaperSize);
            this.m_groupboxPaperSettings.Controls.Add(this.m_checkboxFullSheet);
            resources.ApplyResources(this.m_groupboxPaperSettings, "m_groupboxPaperSettings");
            this.m_groupboxPaperSettings.Name = "m_groupboxPaperSettings";
            this.m_groupboxPaperSettings.TabStop = false;
            // 
            // m_labelLimitsValue
            // 
            resources.ApplyResources(this.m_labelLimitsValue, "m_labelLimitsValue");
            this.m_labelLimitsValue.Name = "m_labelLimitsValue";
            // 
            // m_comboboxMediaSource
            // 
            this.m_comboboxMediaSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxMediaSource.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxMediaSource, "m_comboboxMediaSource");
            this.m_comboboxMediaSource.Name = "m_comboboxMediaSource";
            this.m_comboboxMediaSource.SelectedIndexChanged += new System.EventHandler(this.comboboxMediaSource_SelectedIndexChanged);
            // 
            // m_labelMediaSource
            // 
            resources.ApplyResources(this.m_labelMediaSource, "m_labelMediaSource");
            this.m_labelMediaSource.Name = "m_labelMediaSource";
            // 
            // m_labelOrientation
            // 
            resources.ApplyResources(this.m_labelOrientation, "m_labelOrientation");
            this.m_labelOrientation.Name = "m_labelOrientation";
            // 
            // m_comboboxOrientation
            // 
            this.m_comboboxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxOrientation.FormattingEnabled = true;
            this.m_comboboxOrientation.Items.AddRange(new object[] {
            resources.GetString("m_comboboxOrientation.Items"),
            resources.GetString("m_comboboxOrientation.Items1")});
            resources.ApplyResources(this.m_comboboxOrientation, "m_comboboxOrientation");
            this.m_comboboxOrientation.Name = "m_comboboxOrientation";
            this.m_comboboxOrientation.SelectedIndexChanged += new System.EventHandler(this.comboboxOrientation_SelectedIndexChanged);
            // 
            // m_labeLimits
            // 
            resources.ApplyResources(this.m_labeLimits, "m_labeLimits");
            this.m_labeLimits.Name = "m_labeLimits";
            // 
            // m_comboboxPaperSize
            // 
            this.m_comboboxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxPaperSize.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxPaperSize, "m_comboboxPaperSize");
            this.m_comboboxPaperSize.Name = "m_comboboxPaperSize";
            this.m_comboboxPaperSize.Sorted = true;
            this.m_comboboxPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboboxPaperSize_SelectedIndexChanged);
            // 
            // m_labelPaperSize
            // 
            resources.ApplyResources(this.m_labelPaperSize, "m_labelPaperSize");
            this.m_labelPaperSize.Name = "m_labelPaperSize";
            // 
            // m_checkboxFullSheet
            // 
            resources.ApplyResources(this.m_checkboxFullSheet, "m_checkboxFullSheet");
            this.m_checkboxFullSheet.Name = "m_checkboxFullSheet";
            this.m_checkboxFullSheet.UseVisualStyleBackColor = true;
            this.m_checkboxFullSheet.CheckedChanged += new System.EventHandler(this.checkboxFullSheet_CheckedChanged);
            // 
            // m_groupboxAreaSettings
            // 
            this.m_groupboxAreaSettings.Controls.Add(this.m_comboboxModel);
            this.m_groupboxAreaSettings.Controls.Add(this.m_labelModel);
            this.m_groupboxAreaSettings.Controls.Add(this.m_checkboxPrintTo3d);
            this.m_groupboxAreaSettings.Controls.Add(this.m_checkboxRasterized);
            this.m_groupboxAreaSettings.Controls.Add(this.m_comboboxView);
            this.m_groupboxAreaSettings.Controls.Add(this.m_comboboxPrintArea);
            this.m_groupboxAreaSettings.Controls.Add(this.m_labelPrintArea);
            this.m_groupboxAreaSettings.Controls.Add(this.m_labelView);
            this.m_groupboxAreaSettings.Controls.Add(this.m_comboboxViewgroup);
            this.m_groupboxAreaSettings.Controls.Add(this.m_labelViewgroup);
            resources.ApplyResources(this.m_groupboxAreaSettings, "m_groupboxAreaSettings");
            this.m_groupboxAreaSettings.Name = "m_groupboxAreaSettings";
            this.m_groupboxAreaSettings.TabStop = false;
            // 
            // m_comboboxModel
            // 
            this.m_comboboxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxModel.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxModel, "m_comboboxModel");
            this.m_comboboxModel.Name = "m_comboboxModel";
            this.m_comboboxModel.Sorted = true;
            this.m_comboboxModel.SelectedIndexChanged += new System.EventHandler(this.comboboxModel_SelectedIndexChanged);
            // 
            // m_labelModel
            // 
            resources.ApplyResources(this.m_labelModel, "m_labelModel");
            this.m_labelModel.Name = "m_labelModel";
            // 
            // m_checkboxPrintTo3d
            // 
            resources.ApplyResources(this.m_checkboxPrintTo3d, "m_checkboxPrintTo3d");
            this.m_checkboxPrintTo3d.Name = "m_checkboxPrintTo3d";
            this.m_checkboxPrintTo3d.UseVisualStyleBackColor = true;
            this.m_checkboxPrintTo3d.CheckedChanged += new System.EventHandler(this.checkboxPrintTo3d_CheckedChanged);
            // 
            // m_checkboxRasterized
            // 
            resources.ApplyResources(this.m_checkboxRasterized, "m_checkboxRasterized");
            this.m_checkboxRasterized.Name = "m_checkboxRasterized";
            this.m_checkboxRasterized.UseVisualStyleBackColor = true;
            this.m_checkboxRasterized.CheckedChanged += new System.EventHandler(this.checkboxRasterized_CheckedChanged);
            // 
            // m_comboboxView
            // 
            this.m_comboboxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxView.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxView, "m_comboboxView");
            this.m_comboboxView.Name = "m_comboboxView";
            this.m_comboboxView.SelectedIndexChanged += new System.EventHandler(this.comboboxView_SelectedIndexChanged);
            // 
            // m_comboboxPrintArea
            // 
            this.m_comboboxPrintArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxPrintArea.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxPrintArea, "m_comboboxPrintArea");
            this.m_comboboxPrintArea.Name = "m_comboboxPrintArea";
            this.m_comboboxPrintArea.SelectedIndexChanged += new System.EventHandler(this.comboboxPrintArea_SelectedIndexChanged);
            // 
            // m_labelPrintArea
            // 
            resources.ApplyResources(this.m_labelPrintArea, "m_labelPrintArea");
            this.m_labelPrintArea.Name = "m_labelPrintArea";
            // 
            // m_labelView
            // 
            resources.ApplyResources(this.m_labelView, "m_labelView");
            this.m_labelView.Name = "m_labelView";
            // 
            // m_comboboxViewgroup
            // 
            this.m_comboboxViewgroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxViewgroup.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboboxViewgroup, "m_comboboxViewgroup");
            this.m_comboboxViewgroup.Name = "m_comboboxViewgroup";
            this.m_comboboxViewgroup.Sorted = true;
            this.m_comboboxViewgroup.SelectedIndexChanged += new System.EventHandler(this.comboboxViewgroup_SelectedIndexChanged);
            // 
            // m_labelViewgroup
            // 
            resources.ApplyResources(this.m_labelViewgroup, "m_labelViewgroup");
            this.m_labelViewgroup.Name = "m_labelViewgroup";
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Controls.Add(this.m_tabpageMain);
            this.m_tabControl.Controls.Add(this.m_tabpageGeneral);
            this.m_tabControl.Controls.Add(this.m_tabpageAutoArea);
            this.m_tabControl.Controls.Add(this.m_tabPageDisplay);
            this.m_tabControl.Controls.Add(this.m_tabpageAttributes);
            this.m_tabControl.Controls.Add(this.m_tabpageLevels);
            this.m_tabControl.Controls.Add(this.m_tabpageReferenceFiles);
            this.m_tabControl.Multiline = true;
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            this.m_tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Deselecting);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SingleEditPropertySheet";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SingleEditPropertySheet_FormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SingleEditPropertySheet_FormClosing);
            this.m_tabpageAttributes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_custAttributesGridView)).EndInit();
            this.m_tabPageDisplay.ResumeLayout(false);
            this.m_tabPageDisplay.PerformLayout();
            this.m_tabpageReferenceFiles.ResumeLayout(false);
            this.m_tabpageReferenceFiles.PerformLayout();
            this.m_panelReferencesEditableListViewControl.ResumeLayout(false);
            this.m_tabpageLevels.ResumeLayout(false);
            this.m_tabpageLevels.PerformLayout();
            this.m_panelLevelsEditableListViewControl.ResumeLayout(false);
            this.m_tabpageAutoArea.ResumeLayout(false);
            this.m_tabpageAutoArea.PerformLayout();
            this.m_tabpageGeneral.ResumeLayout(false);
            this.m_genGroupBoxRasterOptions.ResumeLayout(false);
            this.m_genGroupBoxRasterOptions.PerformLayout();
            this.m_genGroupRasterQuality.ResumeLayout(false);
            this.m_genGroupRasterQuality.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_genSpinRasQualityFactor)).EndInit();
            this.m_genGroupBoxRasterColor.ResumeLayout(false);
            this.m_genGroupBoxRasterColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_genSpinRasContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_genSpinRasBrightness)).EndInit();
            this.m_genGroupBoxColorOptions.ResumeLayout(false);
            this.m_genGroupBoxColorOptions.PerformLayout();
            this.m_genGroupBoxWorkspace.ResumeLayout(false);
            this.m_genGroupBoxWorkspace.PerformLayout();
            this.m_tabpageMain.ResumeLayout(false);
            this.m_tabpageMain.PerformLayout();
            this.groupboxResymFiles.ResumeLayout(false);
            this.groupboxResymFiles.PerformLayout();
            this.m_groupboxLayout.ResumeLayout(false);
            this.m_groupboxLayout.PerformLayout();
            this.m_groupboxPaperSettings.ResumeLayout(false);
            this.m_groupboxPaperSettings.PerformLayout();
            this.m_groupboxAreaSettings.ResumeLayout(false);
            this.m_groupboxAreaSettings.PerformLayout();
            this.m_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Created in InitializeComponent and passed to the ToolTip, so the tooltip is disposed
        /// with it in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.ToolTip m_tooltip;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.LinkLabel linkLabel4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.LinkLabel linkLabel5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.LinkLabel linkLabel6;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Built by the designer, then removed from the tab control in the constructor in both
        /// contexts.
        /// </summary>
        private System.Windows.Forms.TabPage m_tabpageAttributes;
        private System.Windows.Forms.Button m_custAttribDeleteButton;
        /// <summary>
        /// Key and value columns; the value column is read-only by default, and rows are unlocked
        /// cell by cell.
        /// </summary>
        private System.Windows.Forms.DataGridView m_custAttributesGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_custAttribNameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_custAttribValueCol;
        private System.Windows.Forms.TabPage m_tabPageDisplay;
        private System.Windows.Forms.CheckBox m_dispFence;
        private System.Windows.Forms.CheckBox m_dispBorder;
        private System.Windows.Forms.CheckBox m_dispUseViewBkgClr;
        private System.Windows.Forms.CheckBox m_dispApplyColorMode;
        private System.Windows.Forms.CheckBox m_dispBrokenAssoc;
        private System.Windows.Forms.CheckBox m_dispTransparency;
        private System.Windows.Forms.CheckBox m_dispTextNodes;
        private System.Windows.Forms.CheckBox m_dispText;
        private System.Windows.Forms.CheckBox m_dispTags;
        private System.Windows.Forms.CheckBox m_dispPoints;
        private System.Windows.Forms.CheckBox m_dispPatterns;
        private System.Windows.Forms.CheckBox m_dispLineWeights;
        private System.Windows.Forms.CheckBox m_dispLineStyles;
        private System.Windows.Forms.CheckBox m_dispLevelOverrides;
        private System.Windows.Forms.CheckBox m_dispFill;
        private System.Windows.Forms.CheckBox m_dispFastCurves;
        private System.Windows.Forms.CheckBox m_dispFastCells;
        private System.Windows.Forms.CheckBox m_dispDisplayset;
        private System.Windows.Forms.CheckBox m_dispDataFields;
        private System.Windows.Forms.CheckBox m_dispDimensions;
        private System.Windows.Forms.CheckBox m_dispConstructions;
        private System.Windows.Forms.CheckBox m_dispClipVolume;
        private System.Windows.Forms.CheckBox m_dispClipFront;
        private System.Windows.Forms.CheckBox m_dispClipBack;
        private System.Windows.Forms.TabPage m_tabpageReferenceFiles;
        private System.Windows.Forms.TabPage m_tabpageLevels;
        private System.Windows.Forms.TabPage m_tabpageAutoArea;
        private System.Windows.Forms.Button m_btnFromCell;
        private System.Windows.Forms.LinkLabel m_linkLabelFromCell;
        /// <summary>
        /// Shown and hidden by ShowProcessingMessage around the long fence operations.
        /// </summary>
        private System.Windows.Forms.TextBox m_textBoxProcessingMessage;
        private System.Windows.Forms.Button m_btnVolumePoints;
        private System.Windows.Forms.LinkLabel m_linkLabelVolumePoints;
        private System.Windows.Forms.Button m_btnFencePoints;
        private System.Windows.Forms.LinkLabel m_linkLabelFencePoints;
        private System.Windows.Forms.Label m_labelFencePoints;
        /// <summary>
        /// Filled by PopulateFencePointsList with X, Y and Z columns in "wu:su:uor" form.
        /// </summary>
        private System.Windows.Forms.ListView m_listViewFencePoints;
        private System.Windows.Forms.ColumnHeader m_columnHeaderX;
        private System.Windows.Forms.ColumnHeader m_columnHeaderY;
        private System.Windows.Forms.ColumnHeader m_columnHeaderZ;
        private System.Windows.Forms.Button m_btnFitAll;
        private System.Windows.Forms.LinkLabel m_linkLabelFitAll;
        private System.Windows.Forms.Button m_btnFitMaster;
        private System.Windows.Forms.LinkLabel m_linkLabelFitMaster;
        private System.Windows.Forms.Button m_btnElementRange;
        private System.Windows.Forms.LinkLabel m_linkLabelElementRange;
        private System.Windows.Forms.Button m_btnPlotShape;
        private System.Windows.Forms.LinkLabel m_linkLabelPlotShape;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage m_tabpageGeneral;
        private System.Windows.Forms.Button m_genButtonUpdateFromDesignFile;
        private System.Windows.Forms.GroupBox m_genGroupBoxRasterOptions;
        private System.Windows.Forms.GroupBox m_genGroupRasterQuality;
        private System.Windows.Forms.Label m_genValRasterResolution;
        private System.Windows.Forms.Label m_genValPrinterResolution;
        private System.Windows.Forms.Label m_genLabelRasterResolution;
        private System.Windows.Forms.Label m_genlabelPrinterResolution;
        private System.Windows.Forms.Label m_genLabelQualityFactor;
        private System.Windows.Forms.NumericUpDown m_genSpinRasQualityFactor;
        private System.Windows.Forms.GroupBox m_genGroupBoxRasterColor;
        private System.Windows.Forms.Label m_genLabelContrast;
        private System.Windows.Forms.Label m_genLabelBrightness;
        private System.Windows.Forms.NumericUpDown m_genSpinRasContrast;
        private System.Windows.Forms.NumericUpDown m_genSpinRasBrightness;
        private System.Windows.Forms.CheckBox m_genRasterMonochromeAsIs;
        private System.Windows.Forms.CheckBox m_genRasterGrayscale;
        private System.Windows.Forms.CheckBox m_genCheckboxPrintRaster;
        private System.Windows.Forms.GroupBox m_genGroupBoxColorOptions;
        /// <summary>
        /// Owner-drawn combo whose items are Label objects, not strings.
        /// </summary>
        private System.Windows.Forms.ComboBox m_genComboBoxColorMode;
        private System.Windows.Forms.Label m_genLabelColorMode;
        private System.Windows.Forms.GroupBox m_genGroupBoxWorkspace;
        private System.Windows.Forms.Label m_genLabelProjectWorkspace;
        private System.Windows.Forms.Label m_genLabelUserWorkspace;
        private System.Windows.Forms.TabPage m_tabpageMain;
        /// <summary>
        /// Placeholder that AddThumbnailPreviewControlToMainPage removes after copying its position
        /// and size.
        /// </summary>
        private System.Windows.Forms.Button designer_thumbnailPreview;
        private System.Windows.Forms.Button m_btnFilenameBrowse;
        private System.Windows.Forms.GroupBox groupboxResymFiles;
        private System.Windows.Forms.Button m_btnPenTableFileBrowse;
        private System.Windows.Forms.TextBox m_textboxPenTableFile;
        private System.Windows.Forms.Label m_labelPenTableFile;
        private System.Windows.Forms.TextBox m_textboxCadFilename;
        private System.Windows.Forms.Label m_labelFilename;
        private System.Windows.Forms.Label labelRefreshOverview;
        /// <summary>
        /// Replaced at construction by the IconToggle held in m_RefreshButton.
        /// </summary>
        private System.Windows.Forms.Button m_btnRefreshOverview;
        private System.Windows.Forms.CheckBox m_checkboxShowDesign;
        private System.Windows.Forms.GroupBox m_groupboxLayout;
        private System.Windows.Forms.TextBox m_textboxRotation;
        private System.Windows.Forms.Label m_labelRotation;
        private System.Windows.Forms.TextBox m_textboxScale;
        private System.Windows.Forms.Label m_labelScale;
        private System.Windows.Forms.Button m_btnAdvanced;
        private System.Windows.Forms.CheckBox m_checkboxAutoCenter;
        private System.Windows.Forms.ComboBox m_comboboxUnits;
        private System.Windows.Forms.Label m_labelUnits;
        private System.Windows.Forms.Button m_btnMaximize;
        private System.Windows.Forms.TextBox m_textboxOriginY;
        private System.Windows.Forms.TextBox m_textboxOriginX;
        private System.Windows.Forms.Label m_labelOrigin;
        private System.Windows.Forms.TextBox m_textboxSizeY;
        private System.Windows.Forms.TextBox m_textboxSizeX;
        private System.Windows.Forms.Label m_labelSize;
        private System.Windows.Forms.GroupBox m_groupboxPaperSettings;
        private System.Windows.Forms.ComboBox m_comboboxMediaSource;
        private System.Windows.Forms.Label m_labelMediaSource;
        private System.Windows.Forms.Label m_labelOrientation;
        private System.Windows.Forms.ComboBox m_comboboxOrientation;
        private System.Windows.Forms.Label m_labeLimits;
        private System.Windows.Forms.ComboBox m_comboboxPaperSize;
        private System.Windows.Forms.Label m_labelPaperSize;
        private System.Windows.Forms.CheckBox m_checkboxFullSheet;
        private System.Windows.Forms.GroupBox m_groupboxAreaSettings;
        private System.Windows.Forms.ComboBox m_comboboxModel;
        private System.Windows.Forms.Label m_labelModel;
        private System.Windows.Forms.CheckBox m_checkboxPrintTo3d;
        private System.Windows.Forms.CheckBox m_checkboxRasterized;
        /// <summary>
        /// Its Tag holds the int[] from PopulateViewList that maps each item to a view number or
        /// -1.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboboxView;
        /// <summary>
        /// Item positions change with the definition, because Sheet and Fence are listed only when
        /// defined.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboboxPrintArea;
        private System.Windows.Forms.Label m_labelPrintArea;
        private System.Windows.Forms.Label m_labelView;
        private System.Windows.Forms.ComboBox m_comboboxViewgroup;
        private System.Windows.Forms.Label m_labelViewgroup;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.Label m_labelLimitsValue;
        private System.Windows.Forms.TextBox m_textboxDesignScriptFile;
        private System.Windows.Forms.Label m_labelDesignScriptFile;
        private System.Windows.Forms.Button m_genButtonUpdateName;
        private System.Windows.Forms.TextBox m_textBoxBorderComment;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox m_comboBoxProjectWorkspace;
        private System.Windows.Forms.ComboBox m_comboBoxUserWorkspace;
        private System.Windows.Forms.Button m_btnDesignScriptFileBrowse;
        private System.Windows.Forms.Label m_lblLevelOverridesInfo;
        private System.Windows.Forms.Label m_lblLevelOverrides;
        private System.Windows.Forms.Panel m_panelLevelsEditableListViewControl;
        /// <summary>
        /// Buffered editor for level overrides; its IsModified flag decides whether
        /// SaveLevelsPageData writes anything.
        /// </summary>
        private PrintOrganizer.Controls.EditableListViewControl m_elvPrintlevels;
        private System.Windows.Forms.Panel m_panelReferencesEditableListViewControl;
        /// <summary>
        /// Buffered editor for reference overrides; its IsModified flag gates
        /// SaveReferencesPageData.
        /// </summary>
        private PrintOrganizer.Controls.EditableListViewControl m_elvPrintReferences;
        private System.Windows.Forms.Label m_lblReferenceOverridesInfo;
        private System.Windows.Forms.Label m_lblReferenceOverrides;
        private System.Windows.Forms.Label m_lblLevelOverridesInfo2;
        private System.Windows.Forms.Label m_lblReferenceOverridesInfo2;
    }
}
