/*
 * Fills the combo boxes of a property sheet that edits one or more CAD print definitions at once,
 * then loads a print style's values into those controls. PopulateData builds every list first.
 * Most lists start with a null entry at index 0, and the rest follow in a fixed order.
 * GetCadSettings later selects items either by those fixed indices or by their exact labels, so it
 * has to run after the lists exist. The shared m_psCadPrintDefList decides which options appear
 * and whether the model and viewgroup boxes take typed text. The view box's Tag carries a
 * List<int> that maps each item index to a view number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using Bentley.MicroStation.General;
using Bentley.MicroStation.Print;
using Units = Bentley.Print.Units;
using Orientation = Bentley.MicroStation.Print.Orientation;
using Bentley.MicroStation.WinForms;
using Prnorg = Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider 
{
    internal partial class MultiEditPropertySheet : Adapter
    {
        #region PopulateData
        /// <summary>
        /// Populate the combobox lists
        /// </summary>
        private void PopulateData()
        {
            // The defs are populated from the already defined style settings
            // if they are not defined / which is the case when the user creates
            // print definitions from scratch in the basic 'PrintOrg New Print Definition' command
            // the style settings are not defined first so in this case the list 
            // should be populated by what is available.
            PopulatePrintAreaList();
            PopulateViewgroupList();
            PopulateModelList();
            PopulateViewList();
            // Paper sizes depend on a chosen printer, so here the list is only reset to its null
            // entry; PopulatePaperSizeList fills it once a printer is known.
            ClearPaperSizeList();
            PopulateOrientationList();
            PopulateUnitsList();
            PopulateSizeScaleList();
            PopulateMirrorList();
            PopulateFenceAlignmentList();
            PopulateWorkspaceLists();
            PopulateColorModeList();
            PopulatePrintDefsFromModelsList();
            PopulateWindowsPrinterNameList();
            // Runs last and reads only m_psCadPrintDefList. It turns off display controls that no
            // selected definition can use.
            DisableUnapplicableFields();
        }

        /// <summary>
        /// Populates the Print Area list.
        /// </summary>
        private void PopulatePrintAreaList() 
        {
            // Both flags start false. With definitions present, each flag turns true as soon as
            // any single definition has a sheet or fence, so an option appears if at least one
            // definition supports it.
            bool isSheetDefined = false;
            bool isFenceDefined = false;

            // With no definitions, nothing limits the choice, so View, Sheet and Fence are all
            // offered.
            if (m_psCadPrintDefList == null || m_psCadPrintDefList.Count == 0)
            { // populate all
                isSheetDefined = true;
                isFenceDefined = true;
            }
            else
            { // only populate print defs eligible 
                foreach(ICadPrintDefinition cadpd in m_psCadPrintDefList) 
                {
                    if (cadpd.IsSheetDefined) 
                        isSheetDefined = true;
                    
                    if (cadpd.IsFenceDefined) 
                        isFenceDefined = true;
                }
            }

            // The resulting order is null entry, View at index 1, then Sheet and Fence only if
            // enabled. For example, if no definition has a sheet but one has a fence, Fence lands
            // at index 2. For this reason GetMainTabSettings finds Sheet and Fence by label and
            // View by its fixed index.
            m_comboboxPrintArea.Items.Clear();
            AddNullLine(m_comboboxPrintArea);
            m_comboboxPrintArea.Items.Add(LocalizableStrings.LABEL_PrintAreaView);
            
            if (isSheetDefined)
                m_comboboxPrintArea.Items.Add(LocalizableStrings.LABEL_PrintAreaSheet);
            
            if (isFenceDefined)
                m_comboboxPrintArea.Items.Add(LocalizableStrings.LABEL_PrintAreaFence);
        }

        /// <summary>
        /// Populates the Viewgroup list.
        /// </summary>
        private void PopulateViewgroupList() 
        {
            m_comboboxViewgroup.Items.Clear();
            AddNullLine(m_comboboxViewgroup);

            // With no definitions, the list holds only the null entry and the Simple style lets
            // the user type a name. GetMainTabSettings then writes Text instead of SelectedText.
            if (m_psCadPrintDefList == null || m_psCadPrintDefList.Count == 0)
            { //combo disabled
                m_comboboxViewgroup.DropDownStyle = ComboBoxStyle.Simple;
                return;
            }

            // Add all viewgroups to list (while avoiding duplicates)
            foreach(ICadPrintDefinition cadpd in m_psCadPrintDefList) 
            {
                foreach(string vgName in cadpd.GetDgnStateViewGroupNames()) 
                {
                    // Items.Contains is checked before each add, so a viewgroup shared by several
                    // definitions appears once, in the order first met.
                    if (!m_comboboxViewgroup.Items.Contains(vgName))
                        m_comboboxViewgroup.Items.Add(vgName);
                }
            }
        }

        /// <summary>
        /// Populates the Model list.
        /// </summary>
        private void PopulateModelList() 
        {
            m_comboboxModel.Items.Clear();
            AddNullLine(m_comboboxModel);

            if (m_psCadPrintDefList == null || m_psCadPrintDefList.Count == 0)
            { //combo disabled
                m_comboboxModel.DropDownStyle = ComboBoxStyle.Simple;
                return;
            }

            // Add all model to list (while avoiding duplicates)
            foreach(ICadPrintDefinition cadpd in m_psCadPrintDefList) 
            {
                foreach(string name in cadpd.GetDgnStateMasterModelNames()) 
                {
                    // As with viewgroups, each model name is added only the first time it is seen
                    // across all definitions.
                    if (!m_comboboxModel.Items.Contains(name))
                        m_comboboxModel.Items.Add(name);
                }
            }

        }

        /// <summary>
        /// Populates the View list.
        /// </summary>
        private void PopulateViewList() 
        {
            m_comboboxView.Items.Clear();
            // Tag is cleared before rebuilding so the old index map is never paired with new
            // items. The List<int> below grows in step with Items, so entry k is the view number
            // of item k.
            m_comboboxView.Tag = null;
            List<int> viewIndexesOrNames = new List<int>();
            AddNullLine(m_comboboxView);
            // -1 pairs with the null entry at index 0, keeping the map aligned with the items.
            viewIndexesOrNames.Add(-1);

            //Add the view indices (or names, see below why:
            if (m_context == CreatePrintStyleContext.ModifyPrintDefinitions)
            {
                foreach (ICadPrintDefinition cadpd in m_psCadPrintDefList)
                {
                    bool[] validViewIndices = cadpd.GetDgnStateValidViewIndices();
                    // Reads eight flags per definition; flag i stands for view number i + 1. For
                    // example, validViewIndices[2] true yields the label for view 3 and a map
                    // value of 3.
                    for (int i = 0; i < 8; i++)
                    {
                        if (validViewIndices[i])
                        { //the view index is valid, so the view index should be named "View x"
                            string vwName = Utilities.FormatString("LABEL_NumberedView", i + 1);
                            // A view valid in several definitions gives the same label, so it is
                            // added and mapped only once.
                            if (!m_comboboxView.Items.Contains(vwName))
                            {
                                m_comboboxView.Items.Add(vwName);
                                viewIndexesOrNames.Add(i + 1);
                            } 
                        }
                    }
                }
            }
            else
            { //if the options are to be shown for a new print style or a definition with all-valid-indices
                // Outside the modify context all eight numbered views are listed, so the map
                // becomes [-1, 1, 2, 3, 4, 5, 6, 7, 8].
                for (int i = 1; i <= 8; i++)
                {
                    m_comboboxView.Items.Add(Utilities.FormatString("LABEL_NumberedView", i));
                    viewIndexesOrNames.Add(i);
                }
            }
            //now add view-name items (necessary if not all the print defs selected have the same sets views etc.):
            if (m_context == CreatePrintStyleContext.ModifyPrintDefinitions)
            {
                foreach (ICadPrintDefinition cadpd in m_psCadPrintDefList)
                {
                    // Named views follow the numbered ones and map to -1, so a lookup by view
                    // number never selects them; they are matched by their text instead.
                    foreach (string viewName in cadpd.GetDgnStateViewNames())
                    {
                        if (!m_comboboxView.Items.Contains(viewName))
                        {
                            m_comboboxView.Items.Add(viewName);
                            viewIndexesOrNames.Add(-1);
                        }
                    }
                }
            }
            // GetMainTabSettings casts this Tag back to List<int> to turn a stored view number
            // into an item index.
            m_comboboxView.Tag = viewIndexesOrNames;
        }

        /// <summary>
        /// Populates the paper size list.
        /// </summary>
        private void PopulatePaperSizeList(IPrinter printer) 
        {
            // Clearing first drops forms from any earlier printer. A null printer leaves only the
            // null entry.
            ClearPaperSizeList();

            if (printer == null)
                return;

            //populate the paper size list using the printer's forms
            ICollection<IPrinterForm> forms = printer.Forms;
            foreach (IPrinterForm frm in forms)
            {
                // Forms are added by name in the order the printer's collection yields them.
                m_comboboxPaperSize.Items.Add(frm.Name);
            }
        }

        /// <summary>
        /// Clears the paper size list.
        /// </summary>
        private void ClearPaperSizeList() 
        {
            m_comboboxPaperSize.Items.Clear();
            AddNullLine(m_comboboxPaperSize);
        }

        /// <summary>
        /// Populates the orientation list.
        /// </summary>
        private void PopulateOrientationList() 
        {
            // GetMainTabSettings relies on Landscape at index 1 and Portrait at index 2, so this
            // order must stay as it is.
            m_comboboxOrientation.Items.Clear();
            AddNullLine(m_comboboxOrientation);
            m_comboboxOrientation.Items.Add(LocalizableStrings.LABEL_OrientationLandscape);
            m_comboboxOrientation.Items.Add(LocalizableStrings.LABEL_OrientationPortrait);
        }

        /// <summary>
        /// Populates the units list.
        /// </summary>
        private void PopulateUnitsList() 
        {
            // GetMainTabSettings finds these by label, so their order can change without breaking
            // selection.
            m_comboboxUnits.Items.Clear();
            AddNullLine(m_comboboxUnits);
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsFeet);
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsInches);
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsMeters);
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsDecimeters);
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsCentimeters);
            m_comboboxUnits.Items.Add(LocalizableStrings.LABEL_UnitsMillimeters);
        }

        /// <summary>
        /// Populates the size scale list.
        /// </summary>
        private void PopulateSizeScaleList() 
        {
            // GetMainTabSettings hard-codes these positions: 1 Maximize, 2 SizeX, 3 SizeY, 4
            // Scale, 5 disproportionate rescale, 6 disproportionate rescale by size. Reordering
            // the adds changes which setting is shown.
            m_comboBoxSizeScale.Items.Clear();
            AddNullLine(m_comboBoxSizeScale);
            m_comboBoxSizeScale.Items.Add(LocalizableStrings.LABEL_Maximize);
            m_comboBoxSizeScale.Items.Add(LocalizableStrings.LABEL_SizeX);
            m_comboBoxSizeScale.Items.Add(LocalizableStrings.LABEL_SizeY);
            m_comboBoxSizeScale.Items.Add(LocalizableStrings.LABEL_Scale);
            m_comboBoxSizeScale.Items.Add(LocalizableStrings.LABEL_Disproportionate_Rescale);
            m_comboBoxSizeScale.Items.Add(LocalizableStrings.LABEL_Dispoportionate_Rescale_Size);
        }
        
        /// <summary>
        /// Populates the mirror list.
        /// </summary>
        private void PopulateMirrorList()
        {
            // Positions used by GetMainTabSettings are 1 none, 2 about X, 3 about Y, 4 both.
            m_comboboxMirror.Items.Clear();
            AddNullLine(m_comboboxMirror);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorNone);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorX);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorY);
            m_comboboxMirror.Items.Add(LocalizableStrings.LABEL_MirrorBoth);
        }

        /// <summary>
        /// Populates the fence alignment list.
        /// </summary>
        private void PopulateFenceAlignmentList()
        {
            // GetMainTabSettings selects 1 for AlignX and 2 for any other align mode.
            m_comboboxAlignment.Items.Clear();
            AddNullLine(m_comboboxAlignment);
            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentX);
            m_comboboxAlignment.Items.Add(LocalizableStrings.LABEL_AlignmentY);
        }

        /// <summary>
        /// Populates the workspace lists.
        /// </summary>
        private void PopulateWorkspaceLists()
        {
            // These two boxes start with an empty-string item rather than the null entry that
            // AddNullLine adds.
            m_comboBoxUserWorkspace.Items.Clear();
            m_comboBoxProjectWorkspace.Items.Clear();
            m_comboBoxUserWorkspace.Items.Add(String.Empty);
            m_comboBoxProjectWorkspace.Items.Add(String.Empty);

            // A null array from CadProvider leaves the box with only its empty item.
            string[] usws = CadProvider.GetUserWorkspaceList();
            if (usws != null) 
            {
                foreach (string ws in usws)
                {
                    // Each workspace entry passes through FUTools.GetUfsName, and its return value
                    // is what the box shows.
                    m_comboBoxUserWorkspace.Items.Add(Bentley.Print.FUTools.GetUfsName(ws));
                }
            }

            string[] pjws = CadProvider.GetProjectWorkspaceList();
            if (pjws != null) 
            {
                foreach (string ws in pjws)
                {
                    m_comboBoxProjectWorkspace.Items.Add(Bentley.Print.FUTools.GetUfsName(ws));
                }
            }
        }

        /// <summary>
        /// Populates the color mode list.
        /// </summary>
        private void PopulateColorModeList()
        {
            // GetGeneralTabSettings selects 1 Monochrome, 2 Grayscale and 3 TrueColor by these
            // fixed positions.
            m_comboBoxColorMode.Items.Clear();
            AddNullLine(m_comboBoxColorMode);
            m_comboBoxColorMode.Items.Add(LocalizableStrings.LABEL_Monochrome);
            m_comboBoxColorMode.Items.Add(LocalizableStrings.LABEL_Grayscale);
            m_comboBoxColorMode.Items.Add(LocalizableStrings.LABEL_TrueColor);
        }

        /// <summary>
        /// Populates the print defs from models list.
        /// </summary>
        private void PopulatePrintDefsFromModelsList()
        {
            // SetPrintDefsFromModelsFromSettings finds these by label, so only their text must
            // match.
            m_comboBoxPrintDefsFromModels.Items.Clear();
            AddNullLine(m_comboBoxPrintDefsFromModels);
            m_comboBoxPrintDefsFromModels.Items.Add(LocalizableStrings.LABEL_PreferSheetModels);
            m_comboBoxPrintDefsFromModels.Items.Add(LocalizableStrings.LABEL_AllModels);
            m_comboBoxPrintDefsFromModels.Items.Add(LocalizableStrings.LABEL_SheetModels);
            m_comboBoxPrintDefsFromModels.Items.Add(LocalizableStrings.LABEL_DesignModels);
            m_comboBoxPrintDefsFromModels.Items.Add(LocalizableStrings.LABEL_ListedModels);
            // The model grid starts hidden. SetPrintDefsFromModelsFromSettings fills its rows when
            // the listed-models mode is loaded.
            m_PrintDefsFromModelsList.Hide();
        }

        /// <summary>
        /// Populates the windows printer name list.
        /// </summary>
        private void PopulateWindowsPrinterNameList()
        {
            m_comboboxWindowsPrinterName.Items.Clear();
            AddNullLine(m_comboboxWindowsPrinterName);

            string prName;
            // PrinterSettings.InstalledPrinters gives the names of printers installed on the
            // machine, added here in that collection's order.
            for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; ++i)
            {
                prName = PrinterSettings.InstalledPrinters[i];
                m_comboboxWindowsPrinterName.Items.Add(prName);
            }
        }

        /// <summary>
        /// Disables the display fields that apply to none of the print definitions.
        /// </summary>
        private void DisableUnapplicableFields()
        {
            // With no definitions, no control is disabled and m_isNotFenceDefined keeps its
            // previous value.
            if (m_psCadPrintDefList == null || m_psCadPrintDefList.Count == 0)
                return;

            // Each flag starts true and is ANDed over every definition, so it stays true only if
            // all agree. For example, with two definitions where one is rendered, noneRendered
            // becomes false and the background-colour control stays enabled.
            bool noneRendered = true;
            bool none3d = true;
            bool allFenceBoundaryDisabled = true;
            // Ends true only when no definition both has a fence and uses the Fence design area
            // mode.
            m_isNotFenceDefined = true;

            foreach (ICadPrintDefinition cadpd in m_psCadPrintDefList)
            {
                noneRendered = noneRendered && !cadpd.IsRendered;
                none3d = none3d && !cadpd.IsMasterModel3d;
                allFenceBoundaryDisabled = allFenceBoundaryDisabled && cadpd.IsPrintFenceBoundaryDisabled;
                m_isNotFenceDefined = m_isNotFenceDefined &&
                    (!cadpd.IsFenceDefined || cadpd.DesignAreaMode != DesignAreaMode.Fence);
            }

            // These steps only ever set Enabled to false; nothing here turns a control back on.
            if (noneRendered)
                m_dispUseViewBkgClr.Enabled = false;

            if (none3d)
            {
                m_dispClipBack.Enabled = false;
                m_dispClipFront.Enabled = false;
            }

            if (allFenceBoundaryDisabled)
                m_dispFence.Enabled = false;
        }
        #endregion

        #region GetCadSettings
        /// <summary>
        /// Gets the field values from the print style.
        /// </summary>
        /// <param name="printStyle">The print style.</param>
        private void GetCadSettings(IPrintStyle printStyle)
        {
            // m_updating stays true while controls are written and is reset to false on both
            // return paths below.
            m_updating = true;

            // With no style, only the printer and paper-size UI is refreshed and every other
            // control is left as it is.
            if (printStyle == null)
            { // update printer & paper sizes
                UpdatePrinterAndPaperSizesUI(false);
                m_updating = false;
                return;
            }

            // The as-cast gives null when the section is missing or of another type, and then all
            // CAD tabs are skipped.
            ICadPrintStyleSection cadSection =
                printStyle.GetSection(PrintStyleSectionType.Cad) as ICadPrintStyleSection;

            if (cadSection != null)
            {
                // Main tab
                GetMainTabSettings(cadSection);

                // General tab
                GetGeneralTabSettings(cadSection);

                // Fence tab
                GetFenceTabSettings(cadSection);

                // Display tab
                GetDisplayTabSettings(cadSection);

                // Custom Attrib. tab
                GetCustAttribTabSettings(cadSection);

                // Levels tab
                GetLevelsTabSettings(cadSection);

                // References tab
                GetReferencesTabSettings(cadSection);

            }
            // Printer tab
            IGlobalPrintStyleSection globalSection =
                printStyle.GetSection(PrintStyleSectionType.Global) as IGlobalPrintStyleSection;
            // The printer tab reads the global section, independent of whether the CAD section
            // exists.
            if (globalSection != null)
            {
                // Printer tab
                GetPrinterTabSettings(globalSection);
            }

            // update printer & paper sizes on UI
            UpdatePrinterAndPaperSizesUI(false);
            // The stored paper form is applied only after the printer and paper-size UI update has
            // run, and only when the CAD section defines one.
            if (cadSection != null)
            {
                if (cadSection.IsPrinterFormDefined)
                    SetSelectedPaperSize(cadSection.PrinterForm);
            }

            m_updating = false;
            return;
        }

        /// <summary>
        /// Writes each main-tab value only when its Is…Defined flag is set, and leaves other
        /// controls as they are. Size/scale, mirror and alignment are the exceptions: they first
        /// fall back to the null index 0.
        /// </summary>
        private void GetMainTabSettings(ICadPrintStyleSection cadSection)
        { 
            if (cadSection.IsDesignAreaModeDefined)
            {
                // View always sits at index 1. Sheet and Fence may be absent, so they are
                // looked up by their labels.
                if (cadSection.DesignAreaMode == DesignAreaMode.View)
                    m_comboboxPrintArea.SelectedIndex = 1;
                // FindStringExact returns -1 when the label was not added, for example Sheet when
                // no definition has a sheet, and SelectedIndex -1 clears the selection.
                if (cadSection.DesignAreaMode == DesignAreaMode.Sheet)
                    m_comboboxPrintArea.SelectedIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaSheet);
                if (cadSection.DesignAreaMode == DesignAreaMode.Fence)
                    m_comboboxPrintArea.SelectedIndex = m_comboboxPrintArea.FindStringExact(LocalizableStrings.LABEL_PrintAreaFence);
            }

            // Only the first model name is shown, even if the section lists several.
            if (cadSection.IsModelNamesDefined && cadSection.ModelNames.Count > 0)
            {
                // With no definitions the box has the Simple style and takes the name as typed
                // text. Otherwise the name goes in through SelectedText.
                if (m_psCadPrintDefList == null || m_psCadPrintDefList.Count == 0)
                    m_comboboxModel.Text = cadSection.ModelNames[0];
                else //use selected text for this one
                    m_comboboxModel.SelectedText = cadSection.ModelNames[0];
            }

            //use a dummy textbox for evaluation of the "viewgroup" name since there is no selected text
            //in a text slot when it is defined and can't be set in the combobox
            if (cadSection.IsViewGroupNameDefined)
            {
                // The dummy textbox gets the viewgroup name in both cases, so the name can be read
                // back from it.
                m_dummytextboxViewgroup.Text = cadSection.ViewGroupName;
                if (m_psCadPrintDefList == null || m_psCadPrintDefList.Count == 0)                
                    m_comboboxViewgroup.Text = cadSection.ViewGroupName;
                else
                    m_comboboxViewgroup.SelectedText = cadSection.ViewGroupName;
            }

            // The view name is consulted only when no view number is stored.
            if (cadSection.IsViewNumberDefined)
            {
                // The stored view number is looked up in the list kept in Tag, which holds the
                // view number shown at each item index.
                m_comboboxView.SelectedIndex = ((List<int>)m_comboboxView.Tag).IndexOf(cadSection.ViewNumber);
            }
            else //use text for this one
            { 
                if (cadSection.IsViewNameDefined)
                {
                    // An exact text match, whether a numbered label or a named view, is preferred
                    // over adding new text.
                    int firstMacthingIndex = m_comboboxView.FindStringExact(cadSection.ViewName);
                    if (firstMacthingIndex >= 0)
                        m_comboboxView.SelectedIndex = firstMacthingIndex;
                    else //add and select the view name
                        Utilities.SetComboboxText(m_comboboxView, cadSection.ViewName);
                }
            }

            if (cadSection.IsRasterizedDefined)
                m_checkboxRasterized.CheckState = cadSection.Rasterized ? CheckState.Checked : CheckState.Unchecked;

            if (cadSection.IsPrintTo3DDefined)
                m_checkboxPrintTo3d.CheckState = cadSection.PrintTo3D ? CheckState.Checked : CheckState.Unchecked;

            if (cadSection.IsOrientationDefined)
            {
                // Any orientation other than Landscape selects Portrait at index 2.
                if (cadSection.Orientation == Orientation.Landscape)
                    m_comboboxOrientation.SelectedIndex = 1;
                else
                    m_comboboxOrientation.SelectedIndex = 2;
            }

            if (cadSection.IsFullSheetDefined)
                m_checkboxFullSheet.CheckState = cadSection.FullSheet ? CheckState.Checked : CheckState.Unchecked;

            if (cadSection.IsUnitsDefined)
            {
                // A unit missing from this chain leaves the current selection unchanged.
                if (cadSection.Units == Units.Feet)
                    m_comboboxUnits.SelectedIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsFeet);
                else if (cadSection.Units == Units.Inches)
                    m_comboboxUnits.SelectedIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsInches);
                else if (cadSection.Units == Units.Meters)
                    m_comboboxUnits.SelectedIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsMeters);
                else if (cadSection.Units == Units.Decimeters)
                    m_comboboxUnits.SelectedIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsDecimeters);
                else if (cadSection.Units == Units.Centimeters)
                    m_comboboxUnits.SelectedIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsCentimeters);
                else if (cadSection.Units == Units.Millimeters)
                    m_comboboxUnits.SelectedIndex = m_comboboxUnits.FindStringExact(LocalizableStrings.LABEL_UnitsMillimeters);
            }

            // The chain stops at the first defined mode, checked in order Maximize, SizeX, SizeY,
            // Scale, Rescale, then RescaleX/RescaleY. For example, if both SizeX and Scale are
            // defined, index 2 is selected and only SizeX is shown.
            m_comboBoxSizeScale.SelectedIndex = 0;
            if (cadSection.IsMaximizeDefined)
            {
                m_comboBoxSizeScale.SelectedIndex = 1;
            }
            else if (cadSection.IsSizeXDefined)
            {
                m_comboBoxSizeScale.SelectedIndex = 2;
                // InvariantCulture keeps '.' as the decimal separator whatever the user's locale.
                m_textboxSizeScale.Text = cadSection.SizeX.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (cadSection.IsSizeYDefined)
            {
                m_comboBoxSizeScale.SelectedIndex = 3;
                m_textboxSizeScale.Text = cadSection.SizeY.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (cadSection.IsScaleDefined)
            {
                m_comboBoxSizeScale.SelectedIndex = 4;
                // The scale is shown as master units, a colon, then paper units. For example,
                // MasterUnits 100 and PaperUnits 1 give "100:1".
                m_textboxSizeScale.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1}", cadSection.Scale.MasterUnits, cadSection.Scale.PaperUnits);
            }
            else if (cadSection.IsRescaleDefined)
            { 
                m_comboBoxSizeScale.SelectedIndex = 5;
                m_textboxSizeScaleX.Text = cadSection.Rescale.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                m_textboxSizeScaleY.Text = cadSection.Rescale.Y.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (cadSection.IsRescaleXDefined || cadSection.IsRescaleYDefined)
            {
                // In this mode only the text boxes for the axes that are defined are written.
                m_comboBoxSizeScale.SelectedIndex = 6;
                if (cadSection.IsRescaleXDefined)
                    m_textboxSizeScaleX.Text = cadSection.RescaleX.ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (cadSection.IsRescaleYDefined)
                    m_textboxSizeScaleY.Text = cadSection.RescaleY.ToString(System.Globalization.CultureInfo.InvariantCulture);                
            }

            // Index 0 (null) means no axis is defined at all, while index 1 means at least one is
            // defined but both are off.
            if (!cadSection.IsMirrorAboutXDefined && !cadSection.IsMirrorAboutYDefined)
            {
                m_comboboxMirror.SelectedIndex = 0;
            }
            else
            { //one of the axes or both are defined, so set corresponding index
                // An axis counts only if it is both defined and true. For example, X defined true
                // and Y defined false select index 2.
                bool AxisXDefined = cadSection.IsMirrorAboutXDefined && cadSection.MirrorAboutX;
                bool AxisYDefined = cadSection.IsMirrorAboutYDefined && cadSection.MirrorAboutY;

                if (AxisXDefined && AxisYDefined)
                    m_comboboxMirror.SelectedIndex = 4;
                else if (AxisXDefined)
                    m_comboboxMirror.SelectedIndex = 2;
                else if (AxisYDefined)
                    m_comboboxMirror.SelectedIndex = 3;
                else
                    m_comboboxMirror.SelectedIndex = 1;
            }

            // The null index is set first, so a section without an align mode shows index 0.
            m_comboboxAlignment.SelectedIndex = 0;
            if (cadSection.IsAutoFenceAlignModeDefined)
            {
                if (cadSection.AutoFenceAlignMode == AutoAlignMode.AlignX)
                    m_comboboxAlignment.SelectedIndex = 1;
                else
                    m_comboboxAlignment.SelectedIndex = 2;
            }

            if (cadSection.IsRotationDefined)
            {
                m_textboxRotation.Text = cadSection.Rotation.ToString(System.Globalization.CultureInfo.InvariantCulture); 
            }

            // AutoCenter takes precedence, and any stored origin values are then not shown. When
            // neither AutoCenter nor an origin is defined, both radio buttons keep their state.
            if (cadSection.IsAutoCenterDefined)
                m_originCenterRadioButton.Checked = true;
            else
            {
                if (cadSection.IsOriginXDefined || cadSection.IsOriginYDefined)
                {
                    m_originSpecifyRadioButton.Checked = true;
                    if (cadSection.IsOriginXDefined)
                        m_textboxOriginX.Text = cadSection.OriginX.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    if (cadSection.IsOriginYDefined)
                        m_textboxOriginY.Text = cadSection.OriginY.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            
            // A set no-pen-table flag wins over a stored path, so the path box is filled only when
            // that flag is absent or false.
            if (cadSection.IsNoPenTableDefined && cadSection.NoPenTable)
            {  //set to off, which means the path value to the pen table file should be cleared
                 m_checkBoxClearPenTable.Checked = true;
            }
            else if (cadSection.IsPenTableFilePathDefined)
            {
                Utilities.SetTextboxTextAndScroll(m_textboxPenTableFile,
                                                       cadSection.PenTableFilePath);
            }

            // Same precedence as the pen table: a set no-design-script flag hides any stored path.
            if (cadSection.IsNoDesignScriptDefined && cadSection.NoDesignScript)
            { //set to off, which means the path value to the design script file should be cleared
                m_checkBoxClearDesignScript.Checked = true;
            }
            else if (cadSection.IsDesignScriptFilePathDefined)
            {
                Utilities.SetTextboxTextAndScroll(m_textboxDesignScriptFile,
                                                       cadSection.DesignScriptFilePath);
            }
            
        }

        /// <summary>
        /// Loads the general tab under the same rule: each control is touched only when its
        /// Is…Defined flag is set.
        /// </summary>
        private void GetGeneralTabSettings(ICadPrintStyleSection cadSection)
        {
            // A true no-user-workspace flag checks the clear box and skips the stored workspace
            // name.
            if (cadSection.IsNoUserWorkspaceDefined && cadSection.NoUserWorkspace)
            {  //set to off, which means the workspace value should be cleared
                m_checkBoxClearUserWorkspace.Checked = true;
            }
            else if (cadSection.IsUserWorkspaceDefined)
            {
                    Utilities.SetComboboxText(m_comboBoxUserWorkspace, 
                                                    cadSection.UserWorkspace);
            }

            // The project workspace follows the same rule as the user workspace.
            if (cadSection.IsNoProjectWorkspaceDefined && cadSection.NoProjectWorkspace)
            {  //set to off, which means the workspace value should be cleared
                m_checkBoxClearProjectWorkspace.Checked = true;
            }
            else if (cadSection.IsProjectWorkspaceDefined)
            {
                Utilities.SetComboboxText(m_comboBoxProjectWorkspace,
                                                cadSection.ProjectWorkspace);
            }

            if (cadSection.IsColorModeDefined)
            {
                // Indices follow the order in PopulateColorModeList; a mode outside these three
                // leaves the selection unchanged.
                if (cadSection.ColorMode == ColorMode.Monochrome)
                    m_comboBoxColorMode.SelectedIndex = 1;
                else if (cadSection.ColorMode == ColorMode.Grayscale)
                    m_comboBoxColorMode.SelectedIndex = 2;
                else if (cadSection.ColorMode == ColorMode.TrueColor)
                    m_comboBoxColorMode.SelectedIndex = 3;
            }

            if (cadSection.IsPrintRasterDefined)
                m_checkBoxPrintRasterImages.CheckState 
                    = cadSection.PrintRaster ? CheckState.Checked : CheckState.Unchecked;

            if (cadSection.IsPrintRasterAsGrayscaleDefined)
                  m_checkBoxPrintRasterInGrayscale.CheckState 
                     = cadSection.PrintRasterAsGrayscale ? CheckState.Checked : CheckState.Unchecked;

            if (cadSection.IsPrintBinaryRasterAsIsDefined)
                m_checkBoxPrintMonochoromeRasterAsIs.CheckState 
                    = cadSection.PrintBinaryRasterAsIs ? CheckState.Checked : CheckState.Unchecked;

            // The stored value is mapped to the spinner scale by (value − 50) × 2. For example, 75
            // becomes 50, 50 becomes 0 and 0 becomes −100. NumericUpDown throws if the result
            // falls outside its Minimum and Maximum.
            if (cadSection.IsRasterBrightnessDefined)
            { // set check box and spinner control
                m_checkBoxBrightness.CheckState = CheckState.Checked;
                m_spinBrightness.Value = (((decimal)cadSection.RasterBrightness - 50) * 2);
            }
            if (cadSection.IsRasterContrastDefined)
            {
                m_checkBoxContrast.CheckState = CheckState.Checked;
                // Contrast uses the same (value − 50) × 2 mapping as brightness.
                m_spinContrast.Value = (((decimal)cadSection.RasterContrast - 50) * 2);
            }
            if (cadSection.IsRasterQualityDefined)
            {
                m_checkBoxQualityFactor.CheckState = CheckState.Checked;
                // Quality goes into the spinner unchanged, with no offset.
                m_spinQualityFactor.Value = ((decimal)cadSection.RasterQuality);
            }
            // For these two boxes, being defined alone checks them; no value is read from the
            // section.
            if(cadSection.IsUpdateFromSourceDefined)
                m_checkBoxUpdateFromDesignFile.CheckState = CheckState.Checked;
            if (cadSection.IsUpdateNameDefined)
                m_checkBoxUpdateName.CheckState = CheckState.Checked;
        }

        /// <summary>
        /// Turns the section's auto-area settings, or its fence points, into an AutoAreaOption kept
        /// in m_lastSelectedAAOption, and then selects the matching item.
        /// </summary>
        private void SetAutoAreaOption(ICadPrintStyleSection cadSection)
        {
            // Stays None when neither auto area nor fence points are defined, or when FitAuto
            // matches none of the cases below.
            m_lastSelectedAAOption = AutoAreaOption.None;

            //Remember the combination of SettingsAutoArea:
            if (cadSection.IsAutoAreaDefined)
            {
                // The whole auto-area setting is kept in m_settingsAutoArea, not just the option
                // derived from it.
                m_settingsAutoArea = cadSection.AutoArea;
                AutoAreaMode selMode = cadSection.AutoArea.Mode;

                if (selMode == AutoAreaMode.FitElementView || selMode == AutoAreaMode.FitFence)
                {
                    m_lastSelectedAAOption = AutoAreaOption.Shape; 
                }
                else if (selMode == AutoAreaMode.FitWorkSheet || selMode == AutoAreaMode.FitWorkDrawing)
                {
                    m_lastSelectedAAOption = AutoAreaOption.Cell;
                }
                else if (selMode == AutoAreaMode.FitAuto)
                {
                    // Any type, style, weight or colour filter, any level or cell name, or
                    // references searched without the master model, means FitElementRange.
                    if (m_settingsAutoArea.IsTypesDefined || m_settingsAutoArea.IsStylesDefined ||
                        m_settingsAutoArea.IsWeightsDefined || m_settingsAutoArea.IsColorsDefined ||
                        m_settingsAutoArea.Levels.Count > 0 || m_settingsAutoArea.CellNames.Count > 0 ||
                        (!m_settingsAutoArea.SearchMasterModel && m_settingsAutoArea.SearchReferences))
                    {
                        m_lastSelectedAAOption = AutoAreaOption.FitElementRange;
                    }
                    else if (m_settingsAutoArea.SearchMasterModel)
                    {
                        // With no filters, master plus references gives FitAll and master alone
                        // gives FitMaster. If neither is searched, the option stays None.
                        if (m_settingsAutoArea.SearchReferences)
                            m_lastSelectedAAOption = AutoAreaOption.FitAll;
                        else
                            m_lastSelectedAAOption = AutoAreaOption.FitMaster;
                    }
                }
            }
            else if (cadSection.FencePoints.Count > 0)
            {
                // Fence points are used only when no auto area is defined. They are copied point
                // by point into a new m_fencePoints list sized to their count.
                m_lastSelectedAAOption = AutoAreaOption.FencePoints; 
                m_fencePoints = new List<PointMuSuPu>(cadSection.FencePoints.Count);
                foreach (PointMuSuPu point in cadSection.FencePoints)
                    m_fencePoints.Add(point);
            }
            
            //select the item with correct index, 0 if none.
            SelectLastAutoAreaOption();
        }

        private void SetPrintDefsFromModelsFromSettings(ICadPrintStyleSection cadSection)
        {
            // Stays 0, the null index, when no mode is defined or the mode is not one of the cases
            // below.
            int selIndex = 0;
            if (cadSection.IsPrintDefsCreationFromModelModeDefined)
            {
                PrintDefsCreationFromModelMode mode = cadSection.PrintDefsCreationFromModelMode;
                switch(mode)
                {
                    case PrintDefsCreationFromModelMode.PreferSheetModels:
                        // Each mode is found by its label from PopulatePrintDefsFromModelsList. A
                        // missing label gives -1, which clears the selection.
                        selIndex = m_comboBoxPrintDefsFromModels.FindStringExact(LocalizableStrings.LABEL_PreferSheetModels);
                        break;
                    case PrintDefsCreationFromModelMode.SheetModels:
                        selIndex = m_comboBoxPrintDefsFromModels.FindStringExact(LocalizableStrings.LABEL_SheetModels);
                        break;
                    case PrintDefsCreationFromModelMode.DesignModels:
                        selIndex = m_comboBoxPrintDefsFromModels.FindStringExact(LocalizableStrings.LABEL_DesignModels);
                        break;
                    case PrintDefsCreationFromModelMode.AllModels:
                        selIndex = m_comboBoxPrintDefsFromModels.FindStringExact(LocalizableStrings.LABEL_AllModels);
                        break;
                    case PrintDefsCreationFromModelMode.ListedModels:
                        //First select the correct option:
                        selIndex = m_comboBoxPrintDefsFromModels.FindStringExact(LocalizableStrings.LABEL_ListedModels);
                        //then populate the list with the model names
                        m_PrintDefsFromModelsList.Rows.Clear();
                        foreach (string modelName in cadSection.ModelNames)
                        {
                            m_PrintDefsFromModelsList.Rows.Add(new object[] { modelName });
                        }
                        break;
                }
            }

            m_comboBoxPrintDefsFromModels.SelectedIndex = selIndex; //in any case since 0 is the 'null-index'
        }

        /// <summary>
        /// Loads the auto-area option before the print-definitions-from-models mode, since both
        /// come from the same section.
        /// </summary>
        private void GetFenceTabSettings(ICadPrintStyleSection cadSection)
        {
            SetAutoAreaOption(cadSection);

            SetPrintDefsFromModelsFromSettings(cadSection);
        }
        #endregion //End GetCadSettings

    }
}
