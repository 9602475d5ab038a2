/*
 * Copies print-style settings between a print style's CAD and Global sections and the controls of
 * a multi-edit property sheet, in both directions, and keeps the printer and paper-size controls
 * consistent with each other. The Get methods write only values the section reports as defined, so
 * a control whose setting is absent keeps whatever state it already had; ClearCadSettings resets
 * those controls to blank, index 0 or indeterminate. SaveCadSettings goes the other way: it
 * empties or adds the CAD section, has each tab's Save method write only controls that hold a
 * value, and adds a Global section only when printer data needs one. UpdatePrinterAndPaperSizesUI
 * resolves a printer from the config file path, the selected Windows printer name and the incoming
 * m_psPrinter, then rebuilds the paper-size list. It caches the last path and name so that repeat
 * calls with the same inputs return early.
 */
namespace PrintOrganizer.CadProvider
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Bentley.MicroStation;
    using Bentley.MicroStation.Print;
    using Bentley.MicroStation.WinForms;
    using Bentley.Geometry;

    internal partial class MultiEditPropertySheet : Adapter
    {

        /// <summary>
        /// Each guard skips undefined flags, so their checkboxes keep their current state; a
        /// defined flag becomes Checked for true or Unchecked for false, and Indeterminate is never
        /// set here.
        /// </summary>
        private void GetDisplayTabSettings(ICadPrintStyleSection cadSection)
        {
            if (cadSection.IsPrintClipBackDefined)
                m_dispClipBack.CheckState = (cadSection.PrintClipBack ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintClipFrontDefined)
                m_dispClipFront.CheckState = (cadSection.PrintClipFront ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintClipVolumeDefined)
                m_dispClipVolume.CheckState = (cadSection.PrintClipVolume ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintConstructionsDefined)
                m_dispConstructions.CheckState = (cadSection.PrintConstructions ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintDimensionsDefined)
                m_dispDimensions.CheckState = (cadSection.PrintDimensions ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintEnterDataFieldsDefined)
                m_dispDataFields.CheckState = (cadSection.PrintEnterDataFields ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintDisplaySetDefined)
                m_dispDisplayset.CheckState = (cadSection.PrintDisplaySet ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintFastCellsDefined)
                m_dispFastCells.CheckState = (cadSection.PrintFastCells ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintFastCurvesDefined)
                m_dispFastCurves.CheckState = (cadSection.PrintFastCurves ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintFillDefined)
                m_dispFill.CheckState = (cadSection.PrintFill ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintLevelSymbologyDefined)
                m_dispLevelOverrides.CheckState = (cadSection.PrintLevelSymbology ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintCustomLineStylesDefined)
                m_dispLineStyles.CheckState = (cadSection.PrintCustomLineStyles ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintLineWeightsDefined)
                m_dispLineWeights.CheckState = (cadSection.PrintLineWeights ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintPatternsDefined)
                m_dispPatterns.CheckState = (cadSection.PrintPatterns ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintPointsDefined)
                m_dispPoints.CheckState = (cadSection.PrintPoints ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintTagsDefined)
                m_dispTags.CheckState = (cadSection.PrintTags ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintTextDefined)
                m_dispText.CheckState = (cadSection.PrintText ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintTextNodesDefined)
                m_dispTextNodes.CheckState = (cadSection.PrintTextNodes ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintTransparencyDefined)
                m_dispTransparency.CheckState = (cadSection.PrintTransparency ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintBrokenAssociationSymbologyDefined)
                m_dispBrokenAssoc.CheckState = (cadSection.PrintBrokenAssociationSymbology ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsApplyColorModeToRasterDefined)
                m_dispApplyColorMode.CheckState = (cadSection.ApplyColorModeToRaster ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsUseViewBackgroundColorForRenderDefined)
                m_dispUseViewBkgClr.CheckState = (cadSection.UseViewBackgroundColorForRender ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintBorderDefined)
                m_dispBorder.CheckState = (cadSection.PrintBorder ? CheckState.Checked : CheckState.Unchecked);

            if (cadSection.IsPrintFenceBoundaryDefined)
                m_dispFence.CheckState = (cadSection.PrintFenceBoundary ? CheckState.Checked : CheckState.Unchecked);

            // The comment text is copied only when defined; otherwise the textbox keeps what it
            // held, which after ClearCadSettings is an empty string.
            if (cadSection.IsBorderCommentDefined)
                m_textBoxBorderComment.Text = cadSection.BorderComment;
        }

        /// <summary>
        /// Splits the section's custom properties across two grids by type: Set entries add a name
        /// and value row, Remove entries add a name-only row, and any other type is ignored. Rows
        /// are appended, so the grids must be cleared beforehand or earlier rows remain.
        /// </summary>
        private void GetCustAttribTabSettings(ICadPrintStyleSection cadSection)
        {
            if (cadSection.IsCustomPropertiesDefined)
            {
                // Entries are added in the section's order, and a repeated name gives a repeated
                // row.
                foreach (SettingsCustomProperty custProperty in cadSection.CustomProperties)
                {
                    if (custProperty.Type == SettingsCustomPropertyType.Set)
                    {
                        m_custAttribSet.Rows.Add(custProperty.Name, custProperty.Value);
                    }
                    else if (custProperty.Type == SettingsCustomPropertyType.Remove)
                    {
                        m_custAttribRemove.Rows.Add(custProperty.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the references edit list view with one two-string row per override: the file name
        /// pattern, then the localized On or Off label. When the section says there are no
        /// reference overrides, the clear checkbox is checked and the list stays empty.
        /// </summary>
        private void GetReferencesTabSettings(ICadPrintStyleSection cadSection)
        {
            IList<IList<string>> refInfoList = new System.Collections.Generic.List<IList<string>>();
            if (cadSection.NoReferenceOverrides)
            {
                m_checkboxClearReferences.Checked = true;
            }
            else
            {
                // Build the list to SetData for the Edit List View
                m_checkboxClearReferences.Checked = false;

                IList<ReferenceOverrideInfo> refInfos = cadSection.ReferenceOverrides;
                foreach (ReferenceOverrideInfo refInfo in refInfos)
                {
                    IList<string> refEntry = new System.Collections.Generic.List<string>();

                    refEntry.Add(refInfo.FileNameRegex);
                    refEntry.Add(refInfo.IsOn ? LocalizableStrings.LABEL_On : LocalizableStrings.LABEL_Off);

                    refInfoList.Add(refEntry);
                }
            }

            // SetData runs on both branches, so the view's previous contents are always replaced,
            // with an empty list in the no-overrides case.
            m_elvPrintReferences.SetData(refInfoList);
        }

        /// <summary>
        /// Same pattern as the references tab, but each row has three strings: the level name
        /// pattern, the file name pattern and the localized On or Off label.
        /// </summary>
        private void GetLevelsTabSettings(ICadPrintStyleSection cadSection)
        {
            IList<IList<string>> levelInfoList = new System.Collections.Generic.List<IList<string>>();
            if (cadSection.NoLevelOverrides)
            {
                m_checkboxClearLevels.Checked = true;
            }
            else
            {
                // Build the list to SetData for the Edit List View
                m_checkboxClearLevels.Checked = false;

                IList<LevelOverrideInfo> levelInfos = cadSection.LevelOverrides;
                foreach (LevelOverrideInfo levelInfo in levelInfos)
                {
                    IList<string> levelEntry = new System.Collections.Generic.List<string>();

                    levelEntry.Add(levelInfo.LevelNameRegex);
                    levelEntry.Add(levelInfo.FileNameRegex);
                    levelEntry.Add(levelInfo.IsOn ? LocalizableStrings.LABEL_On : LocalizableStrings.LABEL_Off);

                    levelInfoList.Add(levelEntry);
                }
            }

            m_elvPrintlevels.SetData(levelInfoList);
        }

        /// <summary>
        /// Copies the printer config file path and the Windows printer name only when each is
        /// defined; both are written through Utilities helpers instead of direct assignment.
        /// </summary>
        private void GetPrinterTabSettings(IGlobalPrintStyleSection globSection)
        {
            if (globSection.IsPrncfgFilePathDefined)
                Utilities.SetTextboxTextAndScroll(m_textboxPrntConfigFilename, globSection.PrncfgFilePath);

            if (globSection.IsPrinterNameDefined)
                Utilities.SetComboboxText(m_comboboxWindowsPrinterName, globSection.PrinterName);
        }

        /// <summary>
        /// Picks the printer that the current UI implies and rebuilds the paper-size combobox from
        /// it. With forceUpdates false, an unchanged config path and printer name return at once
        /// without touching the UI. Any printer it creates or clones is held in tempPrinter and
        /// released at the end; m_psPrinter itself is never released here.
        /// </summary>
        private void UpdatePrinterAndPaperSizesUI(bool forceUpdates)
        {
            // Step 1 figure out the new printer to work with.
            // Get the relevent pieces of information
            string prnCfgPath = m_textboxPrntConfigFilename.Text.Trim();
            // The name comes from SelectedItem, not Text, so text typed into the combobox that
            // matches no selected item is treated as an empty name.
            string printerName = (m_comboboxWindowsPrinterName.SelectedItem != null ?
                m_comboboxWindowsPrinterName.SelectedItem.ToString() : "");

            // See if the data has had a change indicative of new printer changes
            if (!forceUpdates &&
                prnCfgPath == m_lastUsedPrnCfgPath && printerName == m_lastUsedPrinterName)
            {
                // The printer has not changed. remember the _last* pieces and exit
                return;
            }
            // The cache is updated before the printer is resolved, so if resolution yields no
            // printer, the same inputs are still skipped on the next non-forced call.
            m_lastUsedPrnCfgPath = prnCfgPath;
            m_lastUsedPrinterName = printerName;

            // Time to figure out the printer to use
            IPrinter printer = null;
            IPrinter tempPrinter = null;
            // Set only when the config path actually produced a printer; later it stops the
            // paper-size box from becoming editable in the create and modify contexts.
            bool magicPltcfg = false;
            if (!string.IsNullOrEmpty(prnCfgPath))
            {
                tempPrinter = (Utilities.CreatePrinterFromPltcfgFspec(new Bentley.Print.FileSpec(prnCfgPath)));
                if (tempPrinter != null)
                    magicPltcfg = true;
            }
            // A config file that describes a non-system printer hides the Windows printer name
            // controls. When there is no config printer, or it is a system printer, they are
            // shown.
            if (tempPrinter != null && !tempPrinter.IsSystemPrinter)
            {
                m_comboboxWindowsPrinterName.Hide();
                m_labelWindowsPrinterName.Hide();
            }
            else
            {
                m_comboboxWindowsPrinterName.Show();
                m_labelWindowsPrinterName.Show();
            }
            // A printer from the config file takes precedence over m_psPrinter, and a non-empty
            // Windows name is applied on top of it.
            if (tempPrinter != null)
            {
                if (!string.IsNullOrEmpty(printerName))
                    tempPrinter.SystemPrinterName = printerName;

                printer = tempPrinter;
            }
            else
            {
                // With no config printer, the choice rests on whether m_psPrinter exists and
                // whether a Windows name is selected. No input printer and no name gives no
                // printer. A name alone creates a new system printer. An input printer alone is
                // used as it is. Both together apply the name to a system printer.
                if (m_psPrinter == null && string.IsNullOrEmpty(printerName))
                {
                    // Should be no printer to use
                    printer = null;
                }
                else if (m_psPrinter == null && !string.IsNullOrEmpty(printerName))
                {
                    // Should be a printer to use. must make it because
                    // nothing coming in was set.
                    tempPrinter = (Utilities.CreatePrinterFromPrncfgType(PrinterDriverConfigurationType.SystemPrinter));
                    if (tempPrinter != null)
                        tempPrinter.SystemPrinterName = printerName;

                    printer = tempPrinter;
                }
                else if (m_psPrinter != null && string.IsNullOrEmpty(printerName))
                {
                    // Just use the printer that came from input
                    printer = m_psPrinter;
                }
                else // (m_psPrinter != null && !String.IsNullOrEmpty(printerName))
                {
                    // Check to see if we can change the name to what the UI says.
                    if (m_psPrinter.IsSystemPrinter)
                    {
                        // Only a system printer takes a Windows name. The name is set on the
                        // object returned by Clone rather than on m_psPrinter, and holding that
                        // object in tempPrinter gets it released in the cleanup step.
                        tempPrinter = (m_psPrinter as ICloneable).Clone() as IPrinter;
                        tempPrinter.SystemPrinterName = printerName;
                    }
                    else
                    {
                        // An input printer that is not a system printer cannot take the name, so a
                        // new system-printer object is created for it instead.
                        tempPrinter = (Utilities.CreatePrinterFromPrncfgType(PrinterDriverConfigurationType.SystemPrinter));
                        if (tempPrinter != null)
                            tempPrinter.SystemPrinterName = printerName;
                    }

                    // The m_psPrinter-only branch leaves tempPrinter null, so the input printer is
                    // never released by this method.
                    printer = tempPrinter;
                }
            }

            // Step 2, get some current paper size values
            string currentPaperSizeText = m_comboboxPaperSize.Text;

            // Step 3, reset the printer UI state and create the new printer object
            // based on the rules above.
            ClearPaperSizeList();
            // With no printer there is no list to choose from, so the paper size becomes free
            // text. With a printer it is a fixed list, except that creating or modifying a style
            // with a printer not loaded from a config file lets the user type a size.
            if (printer == null)
            {
                // Make Paper Size data field a edit text box
                m_comboboxPaperSize.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else
            {
                // Make Paper Size combo-box a read only box
                m_comboboxPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;

                if (m_context == CreatePrintStyleContext.CreatePrintStyle ||
                    m_context == CreatePrintStyleContext.ModifyPrintStyle)
                {
                    if (!magicPltcfg)
                    {
                        // Allow input into paper size if needed
                        m_comboboxPaperSize.DropDownStyle = ComboBoxStyle.DropDown;
                    }
                }
            }

            // Set the proper list of paper sizes to use
            if (printer != null)
            {
                // The text shown before the rebuild is re-selected when the new list holds a
                // case-insensitive match, so a printer switch keeps the user's paper size where
                // possible.
                PopulatePaperSizeList(printer);
                SetSelectedPaperSize(currentPaperSizeText);
            }
            else
            {
                // If we can't obtain  list of paper sizes, we need to at least display
                // whatever paper size was shown before.
                if (!string.IsNullOrEmpty(currentPaperSizeText))
                {
                    // Without a printer, the old text becomes the only item, so the previously
                    // shown size stays visible and selectable.
                    m_comboboxPaperSize.Items.Add(currentPaperSizeText);
                    SetSelectedPaperSize(currentPaperSizeText);
                }
            }

            //
            // CLEANUP
            // Release our temporary printer objects.
            //
            if (tempPrinter != null)
                tempPrinter.Release();
        }

        /// <summary>
        /// Selects the first item whose text matches paperSize ignoring case; for example "a4"
        /// would select an item "A4". If none matches, the text is written only when the box is
        /// editable (DropDown); in DropDownList mode the selection is left unchanged.
        /// </summary>
        private void SetSelectedPaperSize(string paperSize)
        {
            // If the paper size text exists in the list of paper sizes, set it as the selected item
            bool found = false;
            foreach (object obj in m_comboboxPaperSize.Items)
            {
                if (obj.ToString().Equals(paperSize, StringComparison.OrdinalIgnoreCase))
                {
                    m_comboboxPaperSize.SelectedItem = obj;
                    found = true;
                    break;
                }
            }

            // If we didn't find it in the list of paper sizes, and the combobox is an edit box, we can manually set it
            if (!found && m_comboboxPaperSize.DropDownStyle == ComboBoxStyle.DropDown)
            {
                Utilities.SetComboboxText(m_comboboxPaperSize, paperSize);
            }
        }

        /// <summary>
        /// Adds an empty string as an item, giving the combobox a blank entry.
        /// </summary>
        private void AddNullLine(ComboBox comboBox)
        {
            comboBox.Items.Add("");
        }

        /// <summary>
        /// Copies the hidden textbox's text into the viewgroup combobox and then runs the shared
        /// property-changed handling with the original sender and arguments.
        /// </summary>
        private void m_dummytextboxViewgroup_TextChanged(object sender, System.EventArgs e)
        {
            m_comboboxViewgroup.Text = m_dummytextboxViewgroup.Text;
            GenericPropertyChanged(sender, e);
        }

        /// <summary>
        /// Returns every CAD and printer control to its "not specified" state. Index 0, empty text
        /// or Indeterminate are exactly the states the Save methods skip. m_updating stays true
        /// while the controls are reset and is set back to false only at the end.
        /// </summary>
        private void ClearCadSettings()
        {
            m_updating = true;

            // The Save methods ignore index 0 on the size/scale, mirror and alignment boxes and
            // match the other boxes by label text, so index 0 stands for no setting.
            m_comboboxPrintArea.SelectedIndex = 0;

            m_comboboxModel.SelectedIndex = 0;
            m_comboboxModel.Text = "";

            m_comboboxViewgroup.SelectedIndex = 0;
            m_comboboxViewgroup.Text = "";
            m_dummytextboxViewgroup.Text = "";

            m_comboboxView.SelectedIndex = 0;
            // Indeterminate means unspecified; each Save method writes a checkbox only when it is
            // Checked or Unchecked.
            m_checkboxRasterized.CheckState = CheckState.Indeterminate;
            m_checkboxPrintTo3d.CheckState = CheckState.Indeterminate;

            m_comboboxPaperSize.SelectedIndex = 0;
            m_comboboxOrientation.SelectedIndex = 0;
            m_checkboxFullSheet.CheckState = CheckState.Indeterminate;
            m_comboboxUnits.SelectedIndex = 0;
            m_comboBoxSizeScale.SelectedIndex = 0;
            m_comboboxMirror.SelectedIndex = 0;
            m_comboboxAlignment.SelectedIndex = 0;
            m_textboxRotation.Text = "";

            // With the unspecified radio selected, SaveMainTabSettings writes neither AutoCenter
            // nor an origin.
            m_originUnspecified.Checked = true;
            m_textboxOriginX.Text = "";
            m_textboxOriginY.Text = "";

            m_checkBoxClearPenTable.Checked = false;
            m_textboxPenTableFile.Text = "";

            m_checkBoxClearDesignScript.Checked = false;
            m_textboxDesignScriptFile.Text = "";

            m_comboBoxUserWorkspace.Text = "";
            m_checkBoxClearUserWorkspace.Checked = false;
            m_comboBoxProjectWorkspace.Text = "";
            m_checkBoxClearProjectWorkspace.Checked = false;

            m_comboBoxColorMode.SelectedIndex = 0;
            m_checkBoxPrintRasterImages.CheckState = CheckState.Indeterminate;
            m_checkBoxPrintRasterInGrayscale.CheckState = CheckState.Indeterminate;
            m_checkBoxPrintMonochoromeRasterAsIs.CheckState = CheckState.Indeterminate;
            m_checkBoxBrightness.Checked = false;
            // The brightness and contrast spins reset to 0, which maps to 50 when saved; since
            // their enabling checkboxes are cleared, nothing is written unless the user enables
            // them.
            m_spinBrightness.Value = 0;
            m_checkBoxContrast.Checked = false;
            m_spinContrast.Value = 0;
            m_checkBoxQualityFactor.Checked = false;
            // The quality factor resets to 100, which is saved as is once its checkbox is enabled.
            m_spinQualityFactor.Value = 100;

            m_checkBoxUpdateFromDesignFile.Checked = false;
            m_checkBoxUpdateName.Checked = false;

            // Every display flag starts Indeterminate and becomes Checked or Unchecked only when
            // GetDisplayTabSettings finds the flag defined.
            m_dispClipBack.CheckState = CheckState.Indeterminate;
            m_dispClipFront.CheckState = CheckState.Indeterminate;
            m_dispClipVolume.CheckState = CheckState.Indeterminate;
            m_dispConstructions.CheckState = CheckState.Indeterminate;
            m_dispDimensions.CheckState = CheckState.Indeterminate;
            m_dispDataFields.CheckState = CheckState.Indeterminate;
            m_dispDisplayset.CheckState = CheckState.Indeterminate;
            m_dispFastCells.CheckState = CheckState.Indeterminate;
            m_dispFastCurves.CheckState = CheckState.Indeterminate;
            m_dispFill.CheckState = CheckState.Indeterminate;
            m_dispLevelOverrides.CheckState = CheckState.Indeterminate;
            m_dispLineStyles.CheckState = CheckState.Indeterminate;
            m_dispLineWeights.CheckState = CheckState.Indeterminate;
            m_dispPatterns.CheckState = CheckState.Indeterminate;
            m_dispPoints.CheckState = CheckState.Indeterminate;
            m_dispTags.CheckState = CheckState.Indeterminate;
            m_dispText.CheckState = CheckState.Indeterminate;
            m_dispTextNodes.CheckState = CheckState.Indeterminate;
            m_dispTransparency.CheckState = CheckState.Indeterminate;
            m_dispBrokenAssoc.CheckState = CheckState.Indeterminate;
            m_dispApplyColorMode.CheckState = CheckState.Indeterminate;
            m_dispUseViewBkgClr.CheckState = CheckState.Indeterminate;
            m_dispBorder.CheckState = CheckState.Indeterminate;
            m_dispFence.CheckState = CheckState.Indeterminate;
            m_textBoxBorderComment.Text = "";

            // Clearing the grids matters because GetCustAttribTabSettings only appends rows.
            m_custAttribSet.Rows.Clear();
            m_custAttribRemove.Rows.Clear();

            // The remembered auto-area option is reset to None before SelectLastAutoAreaOption
            // applies it to the UI.
            m_lastSelectedAAOption = AutoAreaOption.None;
            SelectLastAutoAreaOption();

            m_comboBoxPrintDefsFromModels.SelectedIndex = 0;
            m_PrintDefsFromModelsList.Rows.Clear();

            m_textboxPrntConfigFilename.Text = "";
            m_comboboxWindowsPrinterName.Text = "";
            // Text is cleared before selecting index 0.
            m_comboboxWindowsPrinterName.SelectedIndex = 0;

            m_elvPrintlevels.ClearData();
            m_checkboxClearLevels.Checked = false;

            m_elvPrintReferences.ClearData();
            m_checkboxClearReferences.Checked = false;

            m_updating = false;
        }

        /// <summary>
        /// Writes the UI into the print style. A null style does nothing. The CAD section is always
        /// written, but a Global section is added only when the style already has one or a printer
        /// config path or printer name has been entered.
        /// </summary>
        private void SaveCadSettings(IPrintStyle printStyle)
        {
            if (printStyle == null) return;

            /*
             * NOTE: Make the calls in the order below.
             * We need the Global section available
             * in case another section (i.e. CAD) needs
             * to reference it.
             */

            // Handle or add the Cad section
            ICadPrintStyleSection cadSection =
                printStyle.GetSection(PrintStyleSectionType.CAD) as ICadPrintStyleSection;
            // An existing CAD section is emptied first, so a setting the user cleared in the UI is
            // not kept from earlier data; a missing one is added.
            if (cadSection == null)
                cadSection = printStyle.AddSection(PrintStyleSectionType.CAD) as ICadPrintStyleSection;
            else
                cadSection.ClearData();

            // Save out data from each tab of the CAD section
            SaveMainTabSettings(cadSection);
            // Each tab writes its own properties into the same CAD section, in the order the tabs
            // are listed.
            SaveGeneralTabSettings(cadSection);
            SaveAutoAreaTabSettings(cadSection);
            SaveDisplayTabSettings(cadSection);
            SaveCustAttribTabSettings(cadSection);
            SaveLevelsTabSettings(cadSection);
            SaveReferencesTabSettings(cadSection);

            // Make sure there is something in the Global Section and create if we need to
            IGlobalPrintStyleSection globSection =
                printStyle.GetSection(PrintStyleSectionType.Global) as IGlobalPrintStyleSection;
            // Skips the Global section only when none exists and both printer fields are blank
            // after trimming. An existing Global section with blank fields is still cleared and
            // rewritten below.
            if (globSection == null &&
                m_textboxPrntConfigFilename.Text.Trim() == "" &&
                m_comboboxWindowsPrinterName.Text.Trim() == "")
            {
                // A Global section is not needed
                return;
            }

            // Handle or add a Global section
            if (globSection == null)
                globSection = printStyle.AddSection(PrintStyleSectionType.Global) as IGlobalPrintStyleSection;
            else
                globSection.ClearData();

            // Save out data from each tab of the Global section
            SavePrinterTabSettings(globSection);
        }

        /// <summary>
        /// Writes the main tab into the CAD section, setting each property only when its control
        /// holds a value: non-empty text, a recognized label, a checkbox that is not Indeterminate,
        /// or text that parses as a number.
        /// </summary>
        private void SaveMainTabSettings(ICadPrintStyleSection cadSection)
        {
            string temp;

            // PrintArea
            temp = m_comboboxPrintArea.Text;
            // Matched against the localized labels; blank or unrecognized text leaves
            // DesignAreaMode unset.
            if (temp == LocalizableStrings.LABEL_PrintAreaView)
                cadSection.DesignAreaMode = DesignAreaMode.View;
            else if (temp == LocalizableStrings.LABEL_PrintAreaSheet)
                cadSection.DesignAreaMode = DesignAreaMode.Sheet;
            else if (temp == LocalizableStrings.LABEL_PrintAreaFence)
                cadSection.DesignAreaMode = DesignAreaMode.Fence;

            // Model
            if (m_comboboxModel.Text != "")
            {
                // Only add the selected model, so model lists that were not edited
                // are kept when the user edits some other setting
                cadSection.ModelNames.Add(m_comboboxModel.Text);
                // The modified flag is raised only when a model is actually added.
                cadSection.SetModelNamesModified();
            }

            // Viewgroup
            if (m_comboboxViewgroup.Text != "")
                cadSection.ViewGroupName = m_comboboxViewgroup.Text;

            // View
            double doubleValue;

            // Resolves the view text to a view number or a view name. Index 0 is excluded, so when
            // nothing real is selected the text is looked up with FindStringExact, which gives -1
            // if there is no match. Tag holds a list of view numbers parallel to the items. For
            // example, text found at index 3 with 7 stored there saves ViewNumber 7, and -1 stored
            // there saves the text as ViewName.
            if (m_comboboxView.Text != "")
            {
                int viewIdx = -1;
                if (m_comboboxView.SelectedIndex > 0)
                {
                    viewIdx = m_comboboxView.SelectedIndex;
                }
                else
                {
                    // try to figure out if a view we don't info in "cache" is selected
                    viewIdx = m_comboboxView.FindStringExact(m_comboboxView.Text);
                }

                if (viewIdx > 0)
                {
                    // Grab the view number that corresponds to the index
                    List<int> nums = (List<int>)m_comboboxView.Tag;
                    if (nums != null)
                    {
                        // Indexing relies on the Tag list being at least as long as the item list.
                        int number = nums[viewIdx];
                        if (number == -1)
                            cadSection.ViewName = m_comboboxView.Text;
                        else
                            cadSection.ViewNumber = number;
                    }
                }
                else
                {
                    // Text that matches no item past index 0 is saved as a view name.
                    cadSection.ViewName = m_comboboxView.Text;
                }
            }

            // Rasterized
            if (m_checkboxRasterized.CheckState != CheckState.Indeterminate)
                cadSection.Rasterized = m_checkboxRasterized.CheckState == CheckState.Checked;

            // Print to 3D
            if (m_checkboxPrintTo3d.CheckState != CheckState.Indeterminate)
                cadSection.PrintTo3D = m_checkboxPrintTo3d.CheckState == CheckState.Checked;

            // Paper size
            if (m_comboboxPaperSize.Text != "")
                cadSection.PrinterForm = m_comboboxPaperSize.Text;

            // Orientation
            temp = m_comboboxOrientation.Text;
            if (temp == LocalizableStrings.LABEL_OrientationLandscape)
                cadSection.Orientation = Bentley.MicroStation.Print.Orientation.Landscape;
            else if (temp == LocalizableStrings.LABEL_OrientationPortrait)
                cadSection.Orientation = Bentley.MicroStation.Print.Orientation.Portrait;

            // Full sheet
            if (m_checkboxFullSheet.CheckState != CheckState.Indeterminate)
                cadSection.FullSheet = m_checkboxFullSheet.CheckState == CheckState.Checked;

            // Units
            temp = m_comboboxUnits.Text;
            if (temp == LocalizableStrings.LABEL_UnitsFeet)
                cadSection.Units = Bentley.Print.Units.Feet;
            else if (temp == LocalizableStrings.LABEL_UnitsInches)
                cadSection.Units = Bentley.Print.Units.Inches;
            else if (temp == LocalizableStrings.LABEL_UnitsMeters)
                cadSection.Units = Bentley.Print.Units.Meters;
            else if (temp == LocalizableStrings.LABEL_UnitsDecimeters)
                cadSection.Units = Bentley.Print.Units.Decimeters;
            else if (temp == LocalizableStrings.LABEL_UnitsCentimeters)
                cadSection.Units = Bentley.Print.Units.Centimeters;
            else if (temp == LocalizableStrings.LABEL_UnitsMillimeters)
                cadSection.Units = Bentley.Print.Units.Millimeters;

            // Size / Scale
            switch (m_comboBoxSizeScale.SelectedIndex)
            {
                // Index 0 writes nothing. Index 1 maximizes, 2 and 3 set one absolute size, 4
                // parses a scale ratio, 5 sets both rescale factors together, and 6 sets each
                // percentage on its own.
                case 1:
                    // Maximize fields
                    cadSection.Maximize = true;
                    break;
                case 2:
                    // X size = textbox
                    if (Utilities.IsDouble(m_textboxSizeScale.Text, out doubleValue))
                    {
                        cadSection.SizeX = doubleValue;
                    }
                    break;
                case 3:
                    // Y size = textbox
                    if (Utilities.IsDouble(m_textboxSizeScale.Text, out doubleValue))
                    {
                        cadSection.SizeY = doubleValue;
                    }
                    break;
                case 4:
                    // Scale = textbox
                    double masterUnits, paperUnits;
                    // IsScale splits the text into master and paper units. A negative part drops
                    // the scale entirely; zero passes the check.
                    if (CadProvider.IsScale(m_textboxSizeScale.Text, out masterUnits, out paperUnits))
                    {
                        if (masterUnits >= 0 && paperUnits >= 0) // negative scales are not allowed
                        {
                            cadSection.Scale = new PrintScale(masterUnits, paperUnits);
                        }
                    }
                    break;
                case 5:
                    // X scale & y scale = textboxes
                    double tempX;
                    double tempY;
                    // Both X and Y must parse, or no Rescale is written; case 6 below instead
                    // writes whichever of the two parses.
                    if (Utilities.IsDouble(m_textboxSizeScaleX.Text, out tempX) &&
                        Utilities.IsDouble(m_textboxSizeScaleY.Text, out tempY))
                    {
                        cadSection.Rescale = new DPoint2d(tempX, tempY);
                    }
                    break;
                case 6:
                    // Separate percentages x & y
                    if (Utilities.IsDouble(m_textboxSizeScaleX.Text, out doubleValue))
                    {
                        cadSection.RescaleX = doubleValue;
                    }

                    if (Utilities.IsDouble(m_textboxSizeScaleY.Text, out doubleValue))
                    {
                        cadSection.RescaleY = doubleValue;
                    }
                    break;
            }

            // Rotation
            if (Utilities.IsDouble(m_textboxRotation.Text, out doubleValue))
            {
                // Empty or unparsable rotation text writes no rotation.
                cadSection.Rotation = doubleValue;
            }

            // Origin
            if (m_originCenterRadioButton.Checked)
            {
                // Only one origin mode is written. Specify writes each coordinate that parses,
                // independently, so a valid X with a blank Y sets only OriginX.
                cadSection.AutoCenter = true;
            }
            else if (m_originSpecifyRadioButton.Checked)
            {
                if (Utilities.IsDouble(m_textboxOriginX.Text, out doubleValue))
                {
                    cadSection.OriginX = doubleValue;
                }

                if (Utilities.IsDouble(m_textboxOriginY.Text, out doubleValue))
                {
                    cadSection.OriginY = doubleValue;
                }
            }

            // Pen Table Setting
            if (m_checkBoxClearPenTable.Checked)
            {
                // The clear checkbox takes precedence over a typed path, and the path is then not
                // saved.
                cadSection.NoPenTable = true;
            }
            else if (m_textboxPenTableFile.Text != "")
            {
                cadSection.PenTableFilePath = m_textboxPenTableFile.Text;
            }

            // Design Script Setting
            if (m_checkBoxClearDesignScript.Checked)
            {
                // Same rule as the pen table: clearing wins over any path in the textbox.
                cadSection.NoDesignScript = true;
            }
            else if (m_textboxDesignScriptFile.Text != "")
            {
                cadSection.DesignScriptFilePath = m_textboxDesignScriptFile.Text;
            }

            // Mirror
            switch (m_comboboxMirror.SelectedIndex)
            {
                // Index 0 leaves mirroring unset, while index 1 explicitly writes no mirroring on
                // either axis.
                case 1:
                    cadSection.MirrorAboutX = false;
                    cadSection.MirrorAboutY = false;
                    break;
                case 2:
                    cadSection.MirrorAboutX = true;
                    cadSection.MirrorAboutY = false;
                    break;
                case 3:
                    cadSection.MirrorAboutY = true;
                    cadSection.MirrorAboutX = false;
                    break;
                case 4:
                    cadSection.MirrorAboutX = true;
                    cadSection.MirrorAboutY = true;
                    break;
            }

            // Alignment
            if (m_comboboxAlignment.SelectedIndex == 1)
            {
                // Only indices 1 and 2 map to alignment modes; any other index leaves
                // AutoFenceAlignMode unset.
                cadSection.AutoFenceAlignMode = Bentley.MicroStation.Print.AutoAlignMode.BottomLeft;
            }
            else if (m_comboboxAlignment.SelectedIndex == 2)
            {
                cadSection.AutoFenceAlignMode = Bentley.MicroStation.Print.AutoAlignMode.TopLeft;
            }
        }

        /// <summary>
        /// Writes the general tab into the CAD section under the same rule: unspecified controls
        /// leave their properties unset.
        /// </summary>
        private void SaveGeneralTabSettings(ICadPrintStyleSection cadSection)
        {
            string temp;

            // User Workspace
            temp = m_comboBoxUserWorkspace.Text.Trim();
            // Workspace text is trimmed, so whitespace-only text counts as blank, and the clear
            // checkbox takes precedence over any entered name.
            if (m_checkBoxClearUserWorkspace.Checked)
            {
                cadSection.NoUserWorkspace = true;
            }
            else if (temp != "")
            {
                cadSection.UserWorkspace = temp;
            }

            // Project Workspace
            temp = m_comboBoxProjectWorkspace.Text.Trim();
            if (m_checkBoxClearProjectWorkspace.Checked)
            {
                cadSection.NoProjectWorkspace = true;
            }
            else if (temp != "")
            {
                cadSection.ProjectWorkspace = temp;
            }

            // ColorMode
            temp = m_comboBoxColorMode.Text;
            // Colour mode is set only when the text equals one of the three localized labels.
            if (temp == LocalizableStrings.LABEL_Monochrome)
                cadSection.ColorMode = Bentley.MicroStation.Print.ColorMode.Monochrome;
            else if (temp == LocalizableStrings.LABEL_Grayscale)
                cadSection.ColorMode = ColorMode.Grayscale;
            else if (temp == LocalizableStrings.LABEL_TrueColor)
                cadSection.ColorMode = ColorMode.TrueColor;

            // Raster
            if (m_checkBoxPrintRasterImages.CheckState != CheckState.Indeterminate)
                cadSection.PrintRaster = m_checkBoxPrintRasterImages.CheckState == CheckState.Checked;

            // RasterInGrayscale
            if (m_checkBoxPrintRasterInGrayscale.CheckState != CheckState.Indeterminate)
                cadSection.PrintRasterAsGrayscale = m_checkBoxPrintRasterInGrayscale.CheckState == CheckState.Checked;

            // BinaryRasterAsIs
            if (m_checkBoxPrintMonochoromeRasterAsIs.CheckState != CheckState.Indeterminate)
                cadSection.PrintBinaryRasterAsIs = m_checkBoxPrintMonochoromeRasterAsIs.CheckState == CheckState.Checked;

            // Brightness
            if (m_checkBoxBrightness.Checked)
            {
                // Maps the spin value linearly around 50: a value of 0 gives 50, 20 gives 60 and
                // -20 gives 40. Contrast below uses the same formula.
                cadSection.RasterBrightness =
                    (double)m_spinBrightness.Value / 2 + 50;
            }

            // Contrast
            if (m_checkBoxContrast.Checked)
            {
                cadSection.RasterContrast =
                    (double)m_spinContrast.Value / 2 + 50;
            }

            // Quality factor
            if (m_checkBoxQualityFactor.Checked)
            {
                // Unlike brightness and contrast, the quality value is stored without scaling.
                cadSection.RasterQuality =
                    (double)m_spinQualityFactor.Value;
            }

            // Update from design
            if (m_checkBoxUpdateFromDesignFile.Checked)
            {
                // Only true is ever written; an unchecked box leaves UpdateFromSource unset rather
                // than false, and UpdateName below works the same way.
                cadSection.UpdateFromSource = true;
            }

            // Update name
            if (m_checkBoxUpdateName.Checked)
            {
                cadSection.UpdateName = true;
            }
        }
    }
}
