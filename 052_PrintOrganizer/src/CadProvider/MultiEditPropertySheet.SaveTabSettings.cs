/*
 * Copies the values entered on the multi-edit property sheet's Display, Custom Attributes, Auto
 * Area, Printer, Levels and References tabs into a print style's CAD or global section. A blank
 * text box, or a checkbox left in the Indeterminate state, leaves the matching setting as it was,
 * so only the fields the user actually set are written. Collections such as custom properties,
 * fence points, model names and overrides are rebuilt from the grids or lists. After a rebuild,
 * the matching Set...Modified call flags the change on the section. The Levels and References
 * savers finish by calling their Get...TabSettings counterparts, which reload the grids from the
 * section just written.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.MicroStation.Print;

using Bentley.Windowing;


namespace PrintOrganizer.CadProvider
{
    internal partial class MultiEditPropertySheet : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Each display checkbox is three-state: Checked writes true, Unchecked writes false, and
        /// Indeterminate skips the property so the section keeps its value. For example, Fill
        /// Unchecked writes PrintFill = false, while Text left Indeterminate does not touch
        /// PrintText. Every block repeats this pattern, so a new display option needs its own
        /// guarded assignment.
        /// </summary>
        private void SaveDisplayTabSettings(ICadPrintStyleSection cadSection)
        {
            if (m_dispClipBack.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintClipBack = (m_dispClipBack.CheckState == CheckState.Checked);
            }

            if (m_dispClipFront.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintClipFront = (m_dispClipFront.CheckState == CheckState.Checked);
            }

            if (m_dispClipVolume.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintClipVolume = (m_dispClipVolume.CheckState == CheckState.Checked);
            }

            if (m_dispConstructions.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintConstructions = (m_dispConstructions.CheckState == CheckState.Checked);
            }

            if (m_dispDimensions.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintDimensions = (m_dispDimensions.CheckState == CheckState.Checked);
            }

            if (m_dispDataFields.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintEnterDataFields = (m_dispDataFields.CheckState == CheckState.Checked);
            }

            if (m_dispDisplayset.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintDisplaySet = (m_dispDisplayset.CheckState == CheckState.Checked);
            }

            if (m_dispFastCells.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintFastCells = (m_dispFastCells.CheckState == CheckState.Checked);
            }

            if (m_dispFastCurves.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintFastCurves = (m_dispFastCurves.CheckState == CheckState.Checked);
            }

            if (m_dispFill.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintFill = (m_dispFill.CheckState == CheckState.Checked);
            }

            if (m_dispLevelOverrides.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintLevelSymbology = (m_dispLevelOverrides.CheckState == CheckState.Checked);
            }

            if (m_dispLineStyles.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintCustomLineStyles = (m_dispLineStyles.CheckState == CheckState.Checked);
            }

            if (m_dispLineWeights.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintLineWeights = (m_dispLineWeights.CheckState == CheckState.Checked);
            }

            if (m_dispPatterns.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintPatterns = (m_dispPatterns.CheckState == CheckState.Checked);
            }

            if (m_dispPoints.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintPoints = (m_dispPoints.CheckState == CheckState.Checked);
            }

            if (m_dispTags.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintTags = (m_dispTags.CheckState == CheckState.Checked);
            }

            if (m_dispText.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintText = (m_dispText.CheckState == CheckState.Checked);
            }

            if (m_dispTextNodes.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintTextNodes = (m_dispTextNodes.CheckState == CheckState.Checked);
            }

            if (m_dispTransparency.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintTransparency = (m_dispTransparency.CheckState == CheckState.Checked);
            }

            if (m_dispBrokenAssoc.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintBrokenAssociationSymbology = (m_dispBrokenAssoc.CheckState == CheckState.Checked);
            }

            if (m_dispApplyColorMode.CheckState != CheckState.Indeterminate)
            {
                cadSection.ApplyColorModeToRaster = (m_dispApplyColorMode.CheckState == CheckState.Checked);
            }

            if (m_dispUseViewBkgClr.CheckState != CheckState.Indeterminate)
            {
                //TR#255499
                cadSection.UseViewBackgroundColorForRender = (m_dispUseViewBkgClr.CheckState == CheckState.Checked);
            }

            if (m_dispBorder.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintBorder = (m_dispBorder.CheckState == CheckState.Checked);
            }

            if (m_dispFence.CheckState != CheckState.Indeterminate)
            {
                cadSection.PrintFenceBoundary = (m_dispFence.CheckState == CheckState.Checked);
            }

            //TR#253363
            if (String.Empty != m_textBoxBorderComment.Text)
            {
                // The comment is copied only when the box is non-empty, so an empty box leaves the
                // section's existing border comment in place.
                cadSection.BorderComment = m_textBoxBorderComment.Text;
            }
        }

        /// <summary>
        /// Turns the two custom attribute grids into SettingsCustomProperty entries and appends
        /// them to cadSection.CustomProperties. Entries from the Set grid come first, then those
        /// from the Remove grid. The modified flag is raised only if at least one entry was added.
        /// </summary>
        private void SaveCustAttribTabSettings(ICadPrintStyleSection cadSection)
        {
            bool modified = false;

            string name;
            string value;

            SettingsCustomProperty customAttributeinfo;

            foreach (DataGridViewRow dataGridViewRow in m_custAttribSet.Rows)
            {
                //Skip first empty line
                if (dataGridViewRow.IsNewRow)
                {
                    continue;
                }

                name = dataGridViewRow.Cells[0].Value as String;
                value = dataGridViewRow.Cells[1].Value as String;

                // Cells the user never edited hold null; they become empty strings here, so a row
                // with a value but no name is skipped below. A name with an empty value is still
                // saved, with value "".
                name = (name ?? String.Empty).Trim();
                value = (value ?? String.Empty).Trim();

                if (name == "")
                {
                    continue;
                }

                customAttributeinfo = new SettingsCustomProperty(SettingsCustomPropertyType.Set, name, value);

                cadSection.CustomProperties.Add(customAttributeinfo);
                modified = true;
            }

            // Rows in the Remove grid yield Remove entries that carry only a trimmed name; the
            // value is always "".
            foreach (DataGridViewRow dataGridViewRow in m_custAttribRemove.Rows)
            {
                //Skip first empty line
                if (dataGridViewRow.IsNewRow)
                {
                    continue;
                }

                name = dataGridViewRow.Cells[0].Value as String;
                name = (name ?? String.Empty).Trim();

                if (name == "")
                {
                    continue;
                }

                customAttributeinfo = new SettingsCustomProperty(SettingsCustomPropertyType.Remove, name, "");

                cadSection.CustomProperties.Add(customAttributeinfo);
                modified = true;
            }

            // If both grids produce no usable rows, SetCustomPropertiesModified is not called and
            // the section's custom properties stay unflagged.
            if (modified)
            {
                cadSection.SetCustomPropertiesModified();
            }
        }

        /// <summary>
        /// Writes the area source, the model name list and the mode for creating print definitions
        /// from models. Fence points are written only when the last selected option is FencePoints.
        /// Any other option except None copies m_settingsAutoArea. In the create and modify
        /// contexts the model names are cleared before the mode is read.
        /// </summary>
        private void SaveAutoAreaTabSettings(ICadPrintStyleSection cadSection)
        {
            IList<PointMuSuPu> fencePoints;
            if (m_lastSelectedAAOption == AutoAreaOption.FencePoints)
            {
                // At least two points are needed; with zero or one point the section's existing
                // fence points are left unchanged.
                if (m_fencePoints.Count > 1)
                {
                    fencePoints = cadSection.FencePoints;
                    fencePoints.Clear();
                    if (fencePoints != null)
                    {
                        foreach (PointMuSuPu pt in m_fencePoints)
                        {
                            fencePoints.Add(pt);
                        }
                    }

                    // Points taken from the dialog are stored with
                    // IgnoreGlobalOriginForFencePoints set to false, and SetFencePointsModified
                    // flags the replaced list.
                    cadSection.IgnoreGlobalOriginForFencePoints = false;
                    cadSection.SetFencePointsModified();
                }
            }
            else if (m_lastSelectedAAOption != AutoAreaOption.None)
            {
                // A null m_settingsAutoArea leaves the section's AutoArea as it was.
                if (m_settingsAutoArea != null)
                {
                    cadSection.AutoArea = m_settingsAutoArea;
                }
            }

            //Save model names
            if (m_context == CreatePrintStyleContext.CreatePrintStyle ||
                m_context == CreatePrintStyleContext.ModifyPrintStyle)
            {
                //clear the model name list from the Print style previous state
                cadSection.ModelNames.Clear();
                // This runs before the combo text is checked, so in these two contexts the model
                // names are emptied and flagged even if the method returns early below.
                cadSection.SetModelNamesModified(); //this will make even empty list of model names dirty to be saved in the print style file
            }

            //clear prev PrintDefsFromModels related value before updating it for the new print style
            cadSection.IsPrintDefsCreationFromModelModeDefined = false;

            //get the selected string (one of the items in the drop list) and compare with the localized string names
            string selectedText = m_comboBoxPrintDefsFromModels.Text;
            PrintDefsCreationFromModelMode selectedMode = PrintDefsCreationFromModelMode.DefaultModels;
            // The combo text is matched against the localized labels, and each label picks one
            // mode. PreferSheetModels maps to DefaultModels and DesignModels maps to
            // DrawingModels. DefaultModels is also the starting value.
            if (selectedText.Equals(LocalizableStrings.LABEL_PreferSheetModels))
            {
                selectedMode = PrintDefsCreationFromModelMode.DefaultModels;
            }
            else if (selectedText.Equals(LocalizableStrings.LABEL_AllModels))
            {
                selectedMode = PrintDefsCreationFromModelMode.AllModels;
            }
            else if (selectedText.Equals(LocalizableStrings.LABEL_SheetModels))
            {
                selectedMode = PrintDefsCreationFromModelMode.SheetModels;
            }
            else if (selectedText.Equals(LocalizableStrings.LABEL_DesignModels))
            {
                selectedMode = PrintDefsCreationFromModelMode.DrawingModels;
            }
            else if (selectedText.Equals(LocalizableStrings.LABEL_ListedModels))
            {
                selectedMode = PrintDefsCreationFromModelMode.ListedModels;
            }
            else
            {
                // Leaving here skips writing PrintDefsCreationFromModelMode and keeps the defined
                // flag at the false value set above.
                return; //not a valid value in the list, should not happen
            }

            bool modified = true;
            //update the new prnstyle with the selected option
            switch (selectedMode)
            {
                case PrintDefsCreationFromModelMode.DefaultModels:
                    {
                        cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.DefaultModels;
                    }
                    break;
                case PrintDefsCreationFromModelMode.AllModels:
                    {
                        cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllModels;
                    }
                    break;
                case PrintDefsCreationFromModelMode.SheetModels:
                    {
                        cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.SheetModels;
                    }
                    break;
                case PrintDefsCreationFromModelMode.DrawingModels:
                    {
                        cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.DrawingModels;
                    }
                    break;
                // Only ListedModels rebuilds the name list, from the first column of
                // m_PrintDefsFromModelsList. Null cells are skipped; other cells are trimmed and
                // added, for example " Sheet1 " becomes "Sheet1".
                case PrintDefsCreationFromModelMode.ListedModels:
                    {
                        cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.ListedModels;
                        //clear existing model names 
                        cadSection.ModelNames.Clear();
                        //go through rows in m_PrintDefsFromModelsList viewgrid and get model names
                        string modelName = null;
                        foreach (DataGridViewRow dataGridViewRow in m_PrintDefsFromModelsList.Rows)
                        {
                            //Skip first empty line
                            if (dataGridViewRow.IsNewRow)
                            {
                                continue;
                            }
                            // cells returned by the view need to be casted to a string
                            modelName = dataGridViewRow.Cells[0].Value as String;
                            if (modelName != null)
                            {
                                cadSection.ModelNames.Add(modelName.Trim());
                            }
                        }
                        modified = true;
                    }
                    break;

                default:
                    modified = false;
                    break;
            }
            if (modified)
            {
                //notify the PrintStyle object of change/modification before commiting it in the print style file
                cadSection.SetModelNamesModified(); 
            }
        }

        /// <summary>
        /// A printer configuration path and a Windows printer name are each written only when their
        /// trimmed text is non-empty, so blank fields keep the section's current values.
        /// </summary>
        private void SavePrinterTabSettings(IGlobalPrintStyleSection globSection)
        {
            string prnConfigFile = m_textboxPrntConfigFilename.Text.Trim();
            if (prnConfigFile != "")
            {
                globSection.PrncfgFilePath = prnConfigFile;
            }

            string printerName = m_comboboxWindowsPrinterName.Text.Trim();
            if (printerName != "")
            {
                globSection.PrinterName = printerName;
            }
        }

        /// <summary>
        /// Level Symbologies
        /// </summary>
        private void SaveLevelsTabSettings(ICadPrintStyleSection cadSection)
        {
            // When the clear checkbox is ticked, every level override is removed and
            // NoLevelOverrides is set to true. The list view is emptied too, and the method
            // returns without reading the grid.
            if (m_checkboxClearLevels.Checked)
            {
                cadSection.LevelOverrides.Clear();
                cadSection.SetLevelOverridesModified();
                cadSection.NoLevelOverrides = true;
                m_elvPrintlevels.ClearData();
                return;
            }
            //get print level overrides data
            IList<IList<String>> levelsList = m_elvPrintlevels.GetData();     //file-level-state

            // The entries are gathered in a separate list first, so the section's overrides are
            // replaced only when at least one valid row exists.
            IList<LevelOverrideInfo> newOverrideList = new List<LevelOverrideInfo>();
            if (levelsList.Count > 0)
            {
                LevelOverrideInfo newLevel;
                String tmpstr;

                foreach (IList<String> item in levelsList)
                {
                    // Each row holds a level pattern, a file pattern and a state, in that order.
                    // Rows with both patterns blank are dropped, and a single blank pattern
                    // becomes the wildcard "*". For example, ("", "base.dgn", "On") gives level
                    // "*", file "base.dgn" and IsOn true.
                    if (!String.IsNullOrEmpty(item[0]) || !String.IsNullOrEmpty(item[1]))
                    {
                        tmpstr = item[0];
                        if (String.IsNullOrEmpty(tmpstr))
                            tmpstr = "*";

                        newLevel.LevelNameRegex = tmpstr;

                        tmpstr = item[1];
                        if (String.IsNullOrEmpty(tmpstr))
                            tmpstr = "*";

                        newLevel.FileNameRegex = tmpstr;

                        // The state is compared with the localized On label ignoring case; any
                        // other text, including Off, stores IsOn false.
                        newLevel.IsOn = ((String.Compare(item[2], LocalizableStrings.LABEL_On, true) == 0) ? true : false);
                        newOverrideList.Add(newLevel);
                    }
                }
            }
            // An empty result leaves the existing overrides untouched, so removing every override
            // is done only through the clear checkbox.
            if (newOverrideList.Count > 0)
            {
                cadSection.LevelOverrides.Clear();
                foreach (LevelOverrideInfo item in newOverrideList)
                {
                    cadSection.LevelOverrides.Add(item);
                }
                cadSection.SetLevelOverridesModified();
            }

            // The section now owns copies of the entries, and the local list is emptied.
            // GetLevelsTabSettings then reloads the grid from the section, so it shows the stored
            // values, such as "*" in place of blanks.
            newOverrideList.Clear();

            //Getting data back to proper display (refresh this element)
            GetLevelsTabSettings(cadSection);
        }

        /// <summary>
        /// References
        /// </summary>
        private void SaveReferencesTabSettings(ICadPrintStyleSection cadSection)
        {
            // Works like the Levels tab. The clear checkbox removes all reference overrides and
            // sets NoReferenceOverrides to true. Otherwise the grid rows replace the overrides.
            if (m_checkboxClearReferences.Checked)
            {
                cadSection.ReferenceOverrides.Clear();
                cadSection.SetReferenceOverridesModified();
                cadSection.NoReferenceOverrides = true;
                m_elvPrintReferences.ClearData();
                return;
            }

            //get print reference overrides data
            IList<IList<String>> referenceList = m_elvPrintReferences.GetData(); //file-item-state

            IList<ReferenceOverrideInfo> newOverrideList = new List<ReferenceOverrideInfo>();
            if (referenceList.Count > 0)
            {
                ReferenceOverrideInfo newRef;
                String tmpstr;

                // Each row holds a file pattern and a state. Unlike the Levels tab, no row is
                // dropped here: a blank file pattern is stored as "*", so a blank row becomes a
                // "*" override.
                foreach (IList<String> item in referenceList)
                {
                    tmpstr = item[0];
                    if (String.IsNullOrEmpty(tmpstr))
                        tmpstr = "*";

                    newRef.FileNameRegex = tmpstr;

                    // The state is read from the second column and compared case-insensitively
                    // with the localized On label; any other text stores IsOn false.
                    newRef.IsOn = ((String.Compare(item[1], LocalizableStrings.LABEL_On, true) == 0) ? true : false);
                    newOverrideList.Add(newRef);
                }
            }
            // As with levels, the overrides are replaced and flagged only when the grid produced
            // at least one entry. GetReferencesTabSettings then redisplays what was stored.
            if (newOverrideList.Count > 0)
            {
                cadSection.ReferenceOverrides.Clear();
                foreach (ReferenceOverrideInfo item in newOverrideList)
                {
                    cadSection.ReferenceOverrides.Add(item);
                }
                cadSection.SetReferenceOverridesModified();
            }

            newOverrideList.Clear();

            //Getting data back to proper display (refresh this element)
            GetReferencesTabSettings(cadSection);
        }
    }
}
