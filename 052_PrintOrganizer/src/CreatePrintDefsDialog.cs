/*
 * Collects the source files and an optional print style that a caller needs to create print
 * definitions, and exposes them through MergedPrintStyle and DropObjList once the dialog closes
 * with OK. Files come from the constructor or the Add button, and each one stays in the list only
 * if a provider recognizes it. The print style box and the Browse, Option and Remove buttons stay
 * disabled while the list is empty. The name box is checked against the print style manager on
 * validation, and the style it resolves to is kept in the box's Tag. On an accepted close,
 * FormClosing merges the chosen style with the option-built style, fills in the model creation
 * mode and copies out the file list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.UI.Controls;
using Bentley.UI.Controls.WinForms;


namespace PrintOrganizer
    {
    /*=================================================================================**//**
    * @bsiclass
    +===============+===============+===============+===============+===============+======*/
    internal partial class CreatePrintDefsDialog : Form
        {
        #region Private data

        /// <summary>
        /// The result print style. It starts as an Execution style when a provider exists and
        /// m_btnOption_Click can replace it. On OK it is replaced by the selected style merged with
        /// it. It stays null if no provider was found and nothing was chosen.
        /// </summary>
        IPrintStyle                       m_printStyle;
        /// <summary>
        /// Assigned only in FormClosing, on a close with OK and at least one file, so DropObjList
        /// stays null after Cancel.
        /// </summary>
        List<DropObject>                  m_dropObjList;
         /// <summary>
         /// Looks up print styles by name for the text box and the closing check. It is closed on
         /// Cancel and on a successful OK.
         /// </summary>
         IPrintStyleManager               m_printStyleManager;
         /// <summary>
         /// The last accepted text of m_textBoxSetting. Validating and Validated compare against it
         /// case-insensitively to skip lookups, and Validating restores it after a bad name.
         /// </summary>
         string                           m_previousPrintStyleName;
         /// <summary>
         /// The icon toggle that replaces m_btnBrowse. Enabling and disabling go through this field
         /// rather than the designer button.
         /// </summary>
         IconToggle                       m_btnBrowsePrintStyle;
         /// <summary>
         /// True when the foundation preferences enable variable definition mode. In that mode the
         /// option button is hidden, the Query provider is used, and a valid print style name is
         /// required to close with OK.
         /// </summary>
         bool                             m_inQueryDefinitionMode;
         ComponentResourceManager         m_resourceMgr;
        #endregion
        #region Create and Initialize Dialog

        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        public CreatePrintDefsDialog (List<DropObject> dropObjList)
            {
            // Must run first, because every later step touches designer controls.
            InitializeComponent();

            HelpRequested += new HelpEventHandler(this.CreatePrintDefsDialog_HelpRequested);

            m_printStyleManager = App.PrintManager.CreatePrintStyleManager();
            // Resources of AppPrintDialog, which ReplaceButtonWithIconToggle uses when it swaps
            // out the browse button.
            m_resourceMgr       = new ComponentResourceManager (typeof(AppPrintDialog));

            m_textBoxSetting.Text    = string.Empty;
            m_previousPrintStyleName = string.Empty;

            m_printStyle = null;

            // Runs after the manager exists and the name fields are cleared, because it may enable
            // the text box and add files.
            InitializeDialog (dropObjList);
            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void CreatePrintDefsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
            {
            Utilities.ShowDialogHelp(this, "PrintOrganizerCreatePrintDefsDialog");
            hlpevent.Handled = true;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void InitializeDialog (List<DropObject> dropObjList)
            {
            // The designed size becomes the smallest size the user can shrink the form to.
            MinimumSize = this.Size;

            m_btnBrowse.Image        = Utilities.GetNamedImage ("Browse", new System.Drawing.Size(16, 16));
            // Browse clicks now reach m_btnBrowse_Click through the toggle.
            m_btnBrowsePrintStyle    = Utilities.ReplaceButtonWithIconToggle (m_resourceMgr, m_btnBrowse, new EventHandler(m_btnBrowse_Click));
            m_btnBrowsePrintStyle.CustomToolTipText 
                                     = LocalizableStrings.LABEL_Browse;           
            // Every file-dependent control starts disabled. The end of this method and
            // m_btnAdd_Click enable them, and m_btnRemove_Click disables them again when the list
            // empties.
            m_btnBrowsePrintStyle.Enabled  = false;
            m_btnOption.Enabled            = false;
            m_textBoxSetting.Enabled       = false;
            m_btnRemove.Enabled            = false;
            m_inQueryDefinitionMode        = false;
       
            IUiDataProvider uiDataProvider;
            Bentley.MicroStation.Print.IFoundationPreferences mopPreferences 
                = App.PrintManager.GetFoundationPreferences();
            // Query mode swaps the option button for a mandatory print style name, which
            // FormClosing checks.
            if ((null != mopPreferences) && (true == mopPreferences.EnableVariableDefinitionMode))
                {
                m_btnOption.Hide();
                uiDataProvider 
                    = ProviderManager.GetInstance().GetProvider (PrintDefinitionType.Query);
                m_inQueryDefinitionMode = true;
                }
            else
                {
                m_btnOption.Show();
                uiDataProvider 
                    = ProviderManager.GetInstance().GetProvider (PrintDefinitionType.Normal);
                }

            // An Execution print style is created only when a provider exists for the chosen mode.
            // Otherwise m_printStyle stays null until Option or Browse supplies one.
            if (null != uiDataProvider)
                {
                m_printStyle      = App.PrintManager.CreatePrintStyle();
                m_printStyle.Type = PrintStyleType.Execution;
                }

            // With no initial files the dialog opens with the controls still disabled.
            if ((null == dropObjList) || (0 == dropObjList.Count))
                return;

            foreach (DropObject dropObj in dropObjList)
                AddDropObjToListBox (dropObj);

            // Enabled once the initial list was non-empty.
            m_btnBrowsePrintStyle.Enabled  = true;
            m_btnOption.Enabled            = true;
            m_textBoxSetting.Enabled       = true;
            m_btnRemove.Enabled            = true;
            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        bool AddDropObjToListBox (DropObject dropObj)
            {
            // A file is accepted only if some provider handles its source file spec for the
            // current document. Adding the same file twice lists it twice.
            if (null != ProviderManager.GetInstance().GetProviderForSourceFspec ( DocumentManager.GetInstance().GetDocument(), dropObj.SourceFileSpec))
                {
                m_listBoxFiles.Items.Add (dropObj);
                return true;
                }

            // A rejected file is not listed, and an error message naming its Ufs path is shown
            // instead. The return value tells the two outcomes apart.
            IUserMessage msg = Utilities.CreateErrorMessage (false, "MESSAGE_UnrecognizedSourceFile", dropObj.SourceFileSpec.Ufs);
            MessageHandler.GetInstance().DisplayMessage (msg);

            return false;
            }
        /*-----------------------------------------------------------------------------**//**
        * Ensure the PrintStyle uses the correct PrintDefsCreationFromModelMode. If not defined in
        * MOP or if it and its parents do not define the settings, use the preference.
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void ValidatePrintDefsCreationFromModelMode (IPrintStyle printStyle)
            {
            // A null style, meaning no provider was found and nothing was chosen, leaves nothing
            // to adjust.
            if (null == printStyle)
                return;

            // Use the MOP's setting for the print style if it is defined.
            ICadPrintStyleSection cadPS = (ICadPrintStyleSection)printStyle.GetSection (PrintStyleSectionType.Cad);
            // A missing Cad section is added, so the preference can be written into it below.
            if (null == cadPS)
                cadPS = (ICadPrintStyleSection)printStyle.AddSection (PrintStyleSectionType.Cad);
            // The precedence is the style's own setting, then the document's default style, then
            // the printer's style. The first one that defines the mode wins, and the preference is
            // left unused.
            if (cadPS.IsPrintDefsCreationFromModelModeDefined)
                return;

            // Check if default print style defines this.
            IPrintStyle defaultPS = DocumentManager.GetInstance().GetDocument().DefaultPrintStyle;
            if (null != defaultPS)
                {
                ICadPrintStyleSection defaultCadPS = (ICadPrintStyleSection) defaultPS.GetSection (PrintStyleSectionType.Cad);
                if ((null != defaultCadPS) && (defaultCadPS.IsPrintDefsCreationFromModelModeDefined))
                    return;
                }

            // Check if the dgn print style defines this.
            Bentley.MicroStation.Print.IPrintStyle dgnPS = DocumentManager.GetInstance().GetDocument().Printer.PrintStyle;
            if (null != dgnPS)
                {
                Bentley.MicroStation.Print.ICadPrintStyleSection dgnCadPS = (Bentley.MicroStation.Print.ICadPrintStyleSection) dgnPS.GetSection (Bentley.MicroStation.Print.PrintStyleSectionType.Cad);
                if ((null != dgnCadPS) && (dgnCadPS.IsPrintDefsCreationFromModelModeDefined))
                    return;
                }

            // Reached only when none of the three styles defines the mode. The preference value is
            // cast to the enum.
            Bentley.MicroStation.Print.PrintDefsCreationFromModelMode defaultValue = (Bentley.MicroStation.Print.PrintDefsCreationFromModelMode)App.PrintManager.GetFoundationPreferences().PrintDefsCreationFromModelMode;

            // Each of the four listed modes is copied as is. Any other value leaves the mode
            // undefined on the section.
            switch (defaultValue)
                {
                case Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.None:
                    cadPS.PrintDefsCreationFromModelMode = Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.None;
                    break;

                case Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.Files:
                    cadPS.PrintDefsCreationFromModelMode = Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.Files;
                    break;

                case Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.AllModels:
                    cadPS.PrintDefsCreationFromModelMode = Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.AllModels;
                    break;

                case Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.AllModelsDisplayList:
                    cadPS.PrintDefsCreationFromModelMode = Bentley.MicroStation.Print.PrintDefsCreationFromModelMode.AllModelsDisplayList;
                    break;

                default:
                    break;
                }
            }
        #endregion                
        #region Event Handlers

        /*-----------------------------------------------------------------------------**//**
        * Adds input file to drop list so PrintOrganizer can process the print defs.
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_btnAdd_Click (object sender, EventArgs e)
            {
            List<FileSpec> sourceFiles;
            // The folder the file picker opens in.
            string         lastFilesDir = App.PrintManager.GetMsDefFirstDir();

            DialogResult result = FilePicker.PickMultipleFiles (this, "LABEL_DialogTitleSelectFiles",
                                          LocalizableStrings.FPFILTER_CadFile, "FPDEFFILTER_CadFile",
                                          -101, lastFilesDir, LocalizableStrings.FPEXT_DgnFile,
                                          out sourceFiles);

            if (DialogResult.OK == result)
                {
                foreach (FileSpec fileSpec in sourceFiles)
                    {
                    // Each picked file is marked for write access, wrapped in a DropObject and
                    // offered to AddDropObjToListBox.
                    fileSpec.AccessMode = FileGetMode.Write;

                    DropObject dropObject = new DropObject (fileSpec);

                    AddDropObjToListBox (dropObject);
                    }

                // Enabled after any OK from the picker, since files may now be listed.
                m_btnBrowsePrintStyle.Enabled = true;
                m_btnOption.Enabled           = true;
                m_textBoxSetting.Enabled      = true;
                m_btnRemove.Enabled           = true;
                }

            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_btnBrowse_Click (object sender, EventArgs e)
            {
            ApplyPrintStyleDialog dialog = new ApplyPrintStyleDialog();
            dialog.StartPosition         = FormStartPosition.CenterParent;

            DialogResult result = dialog.ShowDialog (this);
            if (DialogResult.OK != result)
                return;

            IPrintStyle printStyle = dialog.SelectedPrintStyle;
            // The browsed style is typed Saved, unlike the Execution style built in
            // InitializeDialog.
            printStyle.Type        = PrintStyleType.Saved;

            // Tag and m_previousPrintStyleName are set together. The next Validated then sees an
            // unchanged name and keeps this style object instead of looking it up again.
            m_textBoxSetting.Tag   = printStyle;
            m_textBoxSetting.Text  = printStyle.Name;
            m_previousPrintStyleName 
                                   = m_textBoxSetting.Text;
            
            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_btnRemove_Click (object sender, EventArgs e)
            {
            // SelectedItems is live, so each removal shrinks it, and taking entry 0 nItems times
            // removes every selected file. For example, with entries 2 and 5 selected, the first
            // pass removes 2, and the former entry 5 is then entry 0 of the selection.
            ListBox.SelectedObjectCollection selectedItems = m_listBoxFiles.SelectedItems;

            int nItems = selectedItems.Count;
            for (int index=0; index<nItems; index++)
                m_listBoxFiles.Items.Remove (selectedItems[0]);

            // An empty list returns the controls to their initial disabled state.
            if (0 == m_listBoxFiles.Items.Count)
                {
                m_btnBrowsePrintStyle.Enabled  = false;
                m_btnOption.Enabled            = false;
                m_textBoxSetting.Enabled       = false;
                m_btnRemove.Enabled            = false;
                }

            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * Calls providers to create a print style and any print definitions.
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_btnOption_Click (object sender, EventArgs e)
            {
            if (0 == m_listBoxFiles.Items.Count)
                return;

            DocumentManager  docManager = DocumentManager.GetInstance();        
            ProviderManager  provManager = ProviderManager.GetInstance();
            // Only the first listed file chooses the provider, so with mixed file types that file
            // decides.
            DropObject       dropObject  = (DropObject)m_listBoxFiles.Items[0];
            IUiDataProvider  uiProvider  = provManager.GetProviderForSourceFspec (docManager.GetDocument(), dropObject.SourceFileSpec);

            List<IPrintDefinition> cloneCandidates = new List<IPrintDefinition>();
             // The provider starts from the current m_printStyle and gets an empty list of clone
             // candidates. A null return keeps the previous style.
             IPrintStyle printStyle = uiProvider.CreatePrintStyle (CreatePrintStyleContext.CreatePrintDefinitions, CreatePrintStyleDialogContext.PrintOrganizerForm, docManager.GetDocument().Printer, cloneCandidates, m_printStyle);
            if (null != printStyle)
                m_printStyle = printStyle;            
            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_textBoxSetting_Validating(object sender, CancelEventArgs e)
            {
            e.Cancel = false;

            // Empty text is allowed, and Validated then clears the selection.
            if (string.IsNullOrEmpty (m_textBoxSetting.Text))
                return;

            // A case-insensitive match with the last accepted name skips the lookup, so "Plot"
            // after "plot" passes without a query.
            if (0 == string.Compare (m_textBoxSetting.Text, m_previousPrintStyleName, true))
                return;

            // Names are looked up with an empty first part in PrintStyleName.
            PrintStyleName psn = new PrintStyleName (string.Empty, m_textBoxSetting.Text);
            if (null == m_printStyleManager.GetPrintStyleByName (psn))
                {
                MessageBox.Show (string.Format (LocalizableStrings.MESSAGE_InvalidPrintStyleName, m_textBoxSetting.Text),
                                 LocalizableStrings.LABEL_AppName,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
                // Cancel keeps focus in the box, and the previous valid name is put back.
                e.Cancel              = true;
                m_textBoxSetting.Text = m_previousPrintStyleName;
                Utilities.SetFocusToControl(m_textBoxSetting);
                }

            return;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_textBoxSetting_Validated(object sender, EventArgs e)
            {
            if (string.IsNullOrEmpty (m_textBoxSetting.Text))
                {
                // Clearing the box drops the selected style.
                m_previousPrintStyleName = string.Empty;
                m_textBoxSetting.Tag = null;
                return;
                }

            // An unchanged name keeps the Tag set by Browse or by an earlier lookup.
            if (0 == string.Compare (m_textBoxSetting.Text, m_previousPrintStyleName, true))
                return;

            PrintStyleName psn = new PrintStyleName (string.Empty, m_textBoxSetting.Text);
            // Validating has already rejected unknown names, so this normally stores a found
            // style.
            m_textBoxSetting.Tag = m_printStyleManager.GetPrintStyleByName (psn);
            m_previousPrintStyleName = m_textBoxSetting.Text;
            }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void m_btnCancel_Click (object sender, EventArgs e)
            {
            // On Cancel the manager is closed here. On OK, FormClosing closes it after its last
            // lookup.
            m_printStyleManager.Close();
            }
        /*-----------------------------------------------------------------------------**//**
        * Validate the settings.
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        void CreatePrintDefsDialog_FormClosing (object sender, FormClosingEventArgs e)
            {
            // The checks and results apply only when closing with OK and at least one file. Any
            // other close leaves DropObjList null.
            if ((0 < m_listBoxFiles.Items.Count) && (DialogResult.OK == this.DialogResult))
                {
                if (m_inQueryDefinitionMode)
                    {
                    // Print style name is a required setting when creating query print defs.
                    string printStyleName = (string.IsNullOrEmpty (m_textBoxSetting.Text)) ? string.Empty
                                                                                           : m_textBoxSetting.Text;
                    // An empty box is looked up as an empty name.
                    PrintStyleName psn = new PrintStyleName (string.Empty, printStyleName);

                    if (null == m_printStyleManager.GetPrintStyleByName (psn))
                        {
                        // Cancels the close so the user can fix the name, and the manager stays
                        // open for the retry.
                        e.Cancel = true;
                        MessageBox.Show (string.Format (LocalizableStrings.MESSAGE_QueryRequiresValidPrintStyle, m_textBoxSetting.Text),
                                         LocalizableStrings.LABEL_AppName,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                        return;
                        }
                    }

                // The dialog is hidden and the main form refreshed before the remaining work runs.
                Hide();

               (App.Form).Refresh();

                if (0 < m_listBoxFiles.Items.Count)
                    {
                    if (!string.IsNullOrEmpty (m_textBoxSetting.Text))
                        {
                        // A Tag style is present only when the name came from Browse or was
                        // resolved in Validated.
                        if (null != m_textBoxSetting.Tag)
                            {
                            IPrintStyle clonePS = (IPrintStyle)m_textBoxSetting.Tag;

                            // The option-built style is merged into the selected style, which then
                            // becomes the result returned by MergedPrintStyle.
                            if (null != m_printStyle)
                                clonePS.Merge (m_printStyle);

                            m_printStyle = clonePS;
                            }
                        }

                    // Fills in the model creation mode when no style in the chain defines it.
                    ValidatePrintDefsCreationFromModelMode (m_printStyle);
                    
                    m_dropObjList = new List<DropObject>();
                    // Copied in list order; this is the list DropObjList returns.
                    for (int index=0; index<m_listBoxFiles.Items.Count; index++)
                        m_dropObjList.Add ((DropObject)m_listBoxFiles.Items[index]);

                    m_printStyleManager.Close();
                    }
                }
            }
        #endregion
        #region Public properties

        /*-----------------------------------------------------------------------------**//**
        * Merged print style
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        public IPrintStyle MergedPrintStyle { get { return m_printStyle; } }
        /*-----------------------------------------------------------------------------**//**
        * @bsimethod                         
        +---------------+---------------+---------------+---------------+---------------+------*/
        public List<DropObject> DropObjList  { get { return m_dropObjList; } }
        #endregion
        }
    }
