/*
 * Shows a modal dialog for configuring a print or file-creation job: the printer, print range,
 * copies, destination kind, single or separate jobs, and the output file or folder. The
 * constructor picks the printer and a default output folder from MS_PLTFILES, then
 * InitializeDialog and GetDialogData fill the combo lists and run the SetState methods in a fixed
 * order while m_ignoreNotifications stops the change handlers from reacting. After that, user
 * changes go through the event handlers, which update the fields or the printer object and rerun
 * the SetState methods that depend on them. Destination text is checked in
 * textboxDestination_Validating and turned into m_outputFolderSpec or m_outputFileFspec in
 * textboxDestination_Validated, with a separate remembered value for each submittal method. The
 * caller reads the results through the read-only properties, and btnOK_Click saves three settings
 * for the next use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.UI.Controls.WinForms;
using Environment = Bentley.Internal.MicroStation.Environment;


namespace PrintOrganizer
{
    /// <summary>
    /// PrintDialog
    /// </summary>
    internal class AppPrintDialog : Form
    {
        /// <summary>
        /// Copy count used at start and again whenever the printer does not support copies.
        /// </summary>
        private const int DEFAULT_COPIES = 1;
        /// <summary>
        /// Fallback for the MS_PRINTORGANIZER_GET_MSPLTFILES_PWMONIKER configuration variable when
        /// it is not set.
        /// </summary>
        private const bool DEFAULT_GET_MSPLTFILES_PWMONIKER_VALUE = true;
        /// <summary>
        /// Fallback for the MS_PRINTORGANIZER_APPLY_DEFAULT_OUTPUTFILE_EXTENSION configuration
        /// variable used in textboxDestination_Validating.
        /// </summary>
        private const bool DEFAULT_APPLY_DEFAULT_OUTPUTFILE_EXTENSION = true;

        // Options passed to the folder and file pickers of the destination
        private const int DESTINATION_PICKER_FLAGS = -154;

        /// <summary>
        /// Printer being configured. Printer Setup can replace it, and the handlers write
        /// Destination and IsAutoOpenPrintFile directly onto it, so the caller sees those changes
        /// through the Printer property.
        /// </summary>
        private IPrinter m_psPrinter;
        private DialogType m_dialogType;
        public bool m_isModified;
        /// <summary>
        /// True while GetDialogData sets controls from code. The combo-box and checkbox change
        /// handlers return early, so selecting an index from code does not feed back into the
        /// state. SetStateDestinationControls also reads the saved flag instead of the checkbox
        /// while it is set.
        /// </summary>
        private bool m_ignoreNotifications;
        /// <summary>
        /// Kept in step with the two radio buttons by their CheckedChanged handlers and by the
        /// PrintRange setter.
        /// </summary>
        private Range m_printRange;
        private int m_numCopies;
        /// <summary>
        /// Current submittal method. Most of the destination logic branches on it.
        /// </summary>
        private SubmittalMethod m_submitAs;
        /// <summary>
        /// Becomes true once the user picks a submittal method. After that, SetStateSubmitAsControl
        /// keeps the user's choice instead of reloading the saved default.
        /// </summary>
        private bool m_submitAsValueChanged;
        /// <summary>
        /// Loaded from the persistent settings in the constructor and written back in btnOK_Click.
        /// </summary>
        private bool m_useSourceDestination;
        private bool m_publishToConnect;
        /// <summary>
        /// Spec handed to the caller for single-job output. Rebuilt in textboxDestination_Validated
        /// and null in separate-jobs mode.
        /// </summary>
        private FileSpec m_outputFileFspec;
        /// <summary>
        /// Spec returned by the file picker. It is reused only while the textbox still holds its
        /// Ufs, compared without regard to case.
        /// </summary>
        private FileSpec m_browsedOutputFileFspec;
        /// <summary>
        /// Folder handed to the caller for separate-jobs output. Null in single-job mode.
        /// </summary>
        private FolderSpec m_outputFolderSpec;
        /// <summary>
        /// Folder returned by the folder picker. It follows the same reuse rule as
        /// m_browsedOutputFileFspec.
        /// </summary>
        private FolderSpec m_browsedOutputDirectory;
        /// <summary>
        /// Stays null until the user accepts the output file name dialog.
        /// </summary>
        private OutputFileNameExpression m_outputFileNameExpr;
        /// <summary>
        /// Last accepted destination for separate jobs. It is restored when the user switches back
        /// to that mode, when the textbox is left empty and when validation rejects an entry.
        /// </summary>
        private string m_previousSeparateJobsDestinationValue;
        /// <summary>
        /// Last accepted destination for a single job, used the same way as the separate-jobs
        /// value.
        /// </summary>
        private string m_previousSingleJobDestinationValue;
        /// <summary>
        /// Default output folder: the expansion of MS_PLTFILES, possibly replaced by a moniker
        /// display name, with the current directory as the fallback.
        /// </summary>
        private string m_MsPltFilesVarValue;

        /// <summary>
        /// Read only once, by InitializeDialog during construction, so setting ShowPrinterSetup
        /// after construction does not change the button's visibility.
        /// </summary>
        private bool m_showPrinterSetup;
        /// <summary>
        /// Replaces the designer's browse button at runtime. All later visibility and enabling go
        /// to this control.
        /// </summary>
        private IconToggle m_buttonBrowseDestination;
        /// <summary>
        /// Passed to Utilities.ReplaceButtonWithIconToggle when the browse button is replaced.
        /// </summary>
        private ComponentResourceManager m_resourceMgr;

        // Designer controls
        private IContainer components;
        private GroupBox m_groupboxPrinterDriverFile;
        private Label m_labelFilename;
        private Label m_labelFileType;
        private Label m_labelFilenameValue;
        private Label m_labelPrinterNameValue;
        private Label m_labelPrinterName;
        private Label m_labelFileTypeValue;
        private Button m_btnPrinterSetup;
        private GroupBox m_groupboxPrintRange;
        private RadioButton m_radiobtnSelection;
        private RadioButton m_radiobtnAll;
        private GroupBox m_groupboxCopies;
        private NumericUpDown m_numericupdownNumCopies;
        private Label m_labelNumCopies;
        private GroupBox m_groupboxSubmit;
        private ComboBox m_comboboxSubmitAs;
        private Label m_labelSubmitAs;
        private ComboBox m_comboboxPrintTo;
        private Button m_btnBrowseDestination;
        private TextBox m_textboxDestination;
        private Label m_labelDestination;
        private Button m_btnCancel;
        private Button m_btnOK;
        private CheckBox m_checkboxAutoOpenAfterCreate;
        private Button m_btnOutputFileNames;
        private CheckBox m_checkboxUseSourceDestination;
        private CheckBox m_checkboxPublishToConnect;

        // Dialog

        /// <summary>
        /// AppPrintDialog ctor
        /// </summary>
        public AppPrintDialog(IPrinter psPrinter, DialogType dialogType)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // F1 help is routed to this dialog's own topic. After this, a null printer argument
            // falls back to the active document's printer.
            HelpRequested += AppPrintDialog_HelpRequested;
            //
            // Init local stuff
            //
            if (psPrinter != null)
                m_psPrinter = psPrinter;
            else
                m_psPrinter = DocumentManager.GetInstance().GetDocument().Printer;

            m_dialogType = dialogType;
            // The dialog type only selects the title here. It is also forwarded to
            // PrinterSetupDialog.
            if (DialogType.Print == m_dialogType)
            {
                Text = LocalizableStrings.LABEL_DialogTitlePrint;
            }
            else
            {
                Text = LocalizableStrings.LABEL_DialogTitleCreatePDF;
            }
            // The copy count may still be clamped or reset by SetStateCopiesControls once the
            // printer's limits are known.
            m_numCopies = DEFAULT_COPIES;

            m_useSourceDestination = false;
            // The current value, false, is passed as the default, so a missing setting leaves the
            // source-destination option off.
            m_useSourceDestination = App.GetInstance().PersistentSettings.GetBoolValue("UseSourceDestination", 
                m_useSourceDestination);

            m_showPrinterSetup = true;
                

            // Must exist before InitializeDialog, which uses it to build the browse toggle.
            m_resourceMgr = new ComponentResourceManager(typeof(AppPrintDialog));

            // Get Value of MS_PLTFILES variable
            m_MsPltFilesVarValue = Environment.ExpandVariable("MS_PLTFILES");
            // The moniker lookup is tried only when MS_PLTFILES expands to a non-empty string.
            if (!string.IsNullOrEmpty(m_MsPltFilesVarValue))
            {
                // Unless the configuration variable turns this off, the expanded path is resolved
                // through the document manager so that a managed folder becomes a plain path.
                bool getMsPltFilesPlotBaseMoniker = Utilities.GetConfigVarBoolValue(
                    "MS_PRINTORGANIZER_GET_MSPLTFILES_PWMONIKER", DEFAULT_GET_MSPLTFILES_PWMONIKER_VALUE);
                if (getMsPltFilesPlotBaseMoniker)
                {
                    MSDocumentManager docMgr = MSDocumentManager.GetInstance();

                    // Use DMS (Designl.dll) functions to get the PlotBaseMoniker for the MS_PLTFILES
                    Bentley.Internal.MicroStation.MSFolderMoniker msPltFilesFolderMoniker =
                        docMgr.MonikerFromFolderName(m_MsPltFilesVarValue, null, null);

                    // When no folder moniker is found, the expanded string is kept unchanged.
                    if (null != msPltFilesFolderMoniker)
                    {
                        // Create the PlotBaseMoniker (DGNPlugin moniker) from the MS_PLTFILES
                        PlotBaseMoniker msPltFilesPlotBaseMoniker = new PlotBaseMoniker(msPltFilesFolderMoniker);

                        // Get the PlotBaseMoniker's display name.  This will be a fully-qualified file path.
                        string displayName = msPltFilesPlotBaseMoniker.GetDisplayName();

                        // An empty display name also leaves the expanded string in place.
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            m_MsPltFilesVarValue = displayName;
                        }

                        // The folder moniker is disposed once the plot-base moniker has given its
                        // display name.
                        msPltFilesFolderMoniker.Dispose();
                    }
                }
            }
            // After this step the value is either a string that passed the folder check or the
            // process's current directory. Both destination defaults are built from it.
            if (!Utilities.IsValidFolderSpecification(m_MsPltFilesVarValue))
            {
                // Use the current working directory if the MS_PLTFILES value is empty or invalid
                m_MsPltFilesVarValue = System.Environment.CurrentDirectory;  
            }
            
            // This field is only ever set to false by this class.
            m_isModified = false;

            // Must run last, because GetDialogData reads m_psPrinter, m_numCopies,
            // m_useSourceDestination and m_MsPltFilesVarValue set above.
            InitializeDialog();
        }

        #region Properties

        /// <summary>
        /// Can differ from the constructor argument if Printer Setup installed a new printer.
        /// </summary>
        public IPrinter Printer
        {
          get { return m_psPrinter; }
        }

        public Range PrintRange
        {
            get { return m_printRange; }
            // Updates the radio buttons too. Setting Range.Selection checks the Selection button
            // even when it was disabled.
            set
            {
                m_printRange = value;
                SetStatePrintRangeControls();
            }
        }

        public Destination PrintTo
        {
            // Maps the selected row back to a destination by looking up each localized label. Any
            // index that is neither the send-to-printer row nor the create-file row, including -1
            // for no selection, gives Preview. For example, for a non-system printer the list
            // holds only the create-file label at index 0, so index 0 gives File.
            get
            {
                int i = m_comboboxPrintTo.SelectedIndex;
                int sendToPrinterIndex = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToSendToPrinter);
                int createFileIndex = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToCreateFile);
                int createMetafileIndex = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToCreateMetafile);

                if (i == sendToPrinterIndex)
                    return Destination.System;
                else if (i == createFileIndex)
                    return Destination.File;
                else
                    return Destination.Preview;
            }
        }

        public SubmittalMethod SubmittalMethod
        {
            get { return m_submitAs; }
        }

        public int Copies
        {
            get { return m_numCopies; }
        }

        /// <summary>
        /// Non-null only after validation in single-job mode. In separate-jobs mode
        /// textboxDestination_Validated sets it to null.
        /// </summary>
        public FileSpec OutputFileFspec
        {
            get { return m_outputFileFspec; }
        }

        /// <summary>
        /// Non-null only in separate-jobs mode. Both specs stay null when a system printer prints
        /// to the system, because the destination is then never validated.
        /// </summary>
        public FolderSpec OutputFolderSpec
        {
            get { return m_outputFolderSpec; }
        }

        /// <summary>
        /// Null unless the user accepted the output file name dialog.
        /// </summary>
        public OutputFileNameExpression OutputFileNameExpression
        {
            get { return m_outputFileNameExpr; }
        }

        public bool UseSourceDestination
        {
            get { return m_useSourceDestination; }
        }

        public bool PublishToConnect
        {
            get { return m_publishToConnect; }
        }

        public bool ShowPrinterSetup
        {
            get { return m_showPrinterSetup; }
            set { m_showPrinterSetup = value; }
        }

        #endregion // Properties

        #region Protected methods

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion // Protected methods

        #region Private methods

        private void AppPrintDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerAppPrintDialog");
            // Set this property to true to indicate that the event is handled so that no other Help system will be invoked.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// The designer button gets its image and is then replaced by an IconToggle wired to
        /// btnBrowseDestination_Click. This has to happen before GetDialogData, because
        /// SetStateDestinationControls shows and enables m_buttonBrowseDestination.
        /// </summary>
        private void InitializeDialog()
        {
            m_btnBrowseDestination.Image = Utilities.GetNamedImage("Browse", new Size(16, 16));
            m_buttonBrowseDestination = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnBrowseDestination,
                                                                              btnBrowseDestination_Click);
            m_buttonBrowseDestination.CustomToolTipText = LocalizableStrings.LABEL_Browse;

            // Uses the value held at construction time.
            m_btnPrinterSetup.Visible = m_showPrinterSetup;
            GetDialogData();
        }

        /// <summary>
        /// Returns the name and extension of the printer's configuration file, or an empty string
        /// when the printer has none.
        /// </summary>
        private string GetPltcfgFileBaseName()
        {
            FileSpec fspec = m_psPrinter.PrncfgFspec;
            if (fspec != null)
            {
                return FUTools.GetUfsNameExt(fspec.Ufs);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps the printer's destination to a combo index. FindStringExact returns -1 when the
        /// label is not in the list. For a non-system printer, whose list holds only the
        /// create-file row, that happens for the System and Preview destinations. Any other
        /// destination value leaves the index at 0.
        /// </summary>
        private int GetPrintToIndex()
        {
            int index = 0;
            if (m_psPrinter.Destination == Destination.System)
            {
                index = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToSendToPrinter);
            }
            else if (m_psPrinter.Destination == Destination.File)
            {
                index = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToCreateFile);
            }
            else if (m_psPrinter.Destination == Destination.Preview)
            {
                index = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToCreateMetafile);
            }
            return index;
        }

        /// <summary>
        /// Same mapping for the submittal method. The single-job label exists only for Init-driver
        /// printers, so other drivers only ever find the separate-jobs row.
        /// </summary>
        private int GetSubmitAsIndex()
        {
            int index = 0;
            if (m_submitAs == SubmittalMethod.SeparateJobs)
            {
                index = m_comboboxSubmitAs.FindStringExact(LocalizableStrings.LABEL_SubmitAsSeparatePrintJobs);
            }
            else if (m_submitAs == SubmittalMethod.SingleJob)
            {
                index = m_comboboxSubmitAs.FindStringExact(LocalizableStrings.LABEL_SubmitAsSinglePrintJob);
            }
            return index;
        }

        /// <summary>
        /// The system printer name and its caption are shown only for system printers. Otherwise
        /// both labels are hidden.
        /// </summary>
        private void SetStatePrinterNameControls()
        {
            if (m_psPrinter.IsSystemPrinter)
            {
                m_labelPrinterName.Visible = true;
                m_labelPrinterNameValue.Visible = true;

                m_labelPrinterNameValue.Text = m_psPrinter.SystemPrinterName;
            }
            else
            {
                m_labelPrinterName.Visible = false;
                m_labelPrinterNameValue.Visible = false;
            }
        }

        /// <summary>
        /// Syncs the radio buttons with m_printRange. With Range.All, Selection is disabled when
        /// the active view is the list view and no print definitions are selected there. Nothing in
        /// this method re-enables it.
        /// </summary>
        private void SetStatePrintRangeControls()
        {
            if (Range.All == m_printRange)
            {
                m_radiobtnAll.Checked = true;
                m_radiobtnSelection.Checked = false;

                // If 'Current Selection' option is not selected, do not enable 'Selection' option.
                var appForm = App.Form;
                if (appForm.ActiveView as AppListView != null 
                    && !AppListView.GetInstance().ArePrintDefinitionsSelected())
                {
                    m_radiobtnSelection.Enabled = false;
                }
            }
            else
            {
                m_radiobtnAll.Checked = false;
                m_radiobtnSelection.Checked = true;
            }
        }

        /// <summary>
        /// With copy support, Maximum is set first and the value is clamped before assignment,
        /// because NumericUpDown throws when Value exceeds Maximum. For example, m_numCopies 5 with
        /// MaxCopies 3 shows 3, and the ValueChanged handler then stores 3. Without copy support
        /// the count resets to DEFAULT_COPIES and the group is disabled.
        /// </summary>
        private void SetStateCopiesControls()
        {
            if (m_psPrinter.SupportsCopies)
            {
                m_groupboxCopies.Enabled = true;
                m_labelNumCopies.Enabled = true;
                m_numericupdownNumCopies.Enabled = true;
                m_numericupdownNumCopies.Maximum = m_psPrinter.MaxCopies;
                m_numericupdownNumCopies.Value = ((m_numCopies <= m_psPrinter.MaxCopies) ?
                    m_numCopies : m_psPrinter.MaxCopies);
            }
            else
            {
                m_labelNumCopies.Enabled = false;
                m_numericupdownNumCopies.Enabled = false;
                m_numCopies = DEFAULT_COPIES;
                m_numericupdownNumCopies.Value = m_numCopies;
                m_groupboxCopies.Enabled = false;
            }
        }

        /// <summary>
        /// Both branches select the row for the printer's destination. Non-system printers then
        /// lock the combo, since their list holds only the create-file row.
        /// </summary>
        private void SetStatePrintToControls()
        {
            if (m_psPrinter.IsSystemPrinter)
            {
                m_comboboxPrintTo.Enabled = true;
                m_comboboxPrintTo.SelectedIndex = GetPrintToIndex();
            }
            else
            {
                m_comboboxPrintTo.SelectedIndex = GetPrintToIndex();
                m_comboboxPrintTo.Enabled = false;
            }
        }

        /// <summary>
        /// Only Init-driver printers read the saved "SinglePrintJob" flag, which defaults to true.
        /// Every other driver gets SeparateJobs.
        /// </summary>
        private SubmittalMethod GetDefaultSubmitAsValue()
        {
            // Default to combined I/O for init/explicit driver.
            // Fall back on stored value of submittal method.
            bool singleJob = false;

            if (m_psPrinter.Driver == PrinterDriver.Init)
            {
                singleJob = App.GetInstance().PersistentSettings.GetBoolValue("SinglePrintJob", true);
            }

            if (singleJob)
                return SubmittalMethod.SingleJob;
            else
                return SubmittalMethod.SeparateJobs;
        }

        /// <summary>
        /// For Init drivers, the saved default is applied until the user has made a choice, and the
        /// combo stays editable. Other drivers are forced to SeparateJobs, the only row their list
        /// holds, and the combo is disabled.
        /// </summary>
        private void SetStateSubmitAsControl()
        {
            if (m_psPrinter.Driver == PrinterDriver.Init)
            {
                if (!m_submitAsValueChanged)
                    m_submitAs = GetDefaultSubmitAsValue();

                m_comboboxSubmitAs.SelectedIndex = GetSubmitAsIndex();
                m_comboboxSubmitAs.Enabled = true;
            }
            else
            {
                m_submitAs = SubmittalMethod.SeparateJobs;

                m_comboboxSubmitAs.SelectedIndex = GetSubmitAsIndex();
                m_comboboxSubmitAs.Enabled = false;
            }
        }

        /// <summary>
        /// Nothing changes for system printers. For other printers the auto-open box appears only
        /// for a single job whose output is not a pseudo file, and the source-destination box
        /// appears only for separate jobs. Setting Checked raises the checkbox handler, which
        /// writes the same value back to the printer.
        /// </summary>
        private void SetStateAutoOpenPrintFileControl()
        {
            if (m_psPrinter.IsSystemPrinter)
            {
                m_checkboxAutoOpenAfterCreate.Visible = false;
            }
            else
            {
                if (m_submitAs == SubmittalMethod.SingleJob)
                {
                    m_checkboxAutoOpenAfterCreate.Visible = true;
                    m_checkboxAutoOpenAfterCreate.Checked = m_psPrinter.IsAutoOpenPrintFile;

                    if (m_outputFileFspec != null 
                        && Utilities.IsPseudoFile(m_outputFileFspec.Ufs))
                    {
                        m_checkboxAutoOpenAfterCreate.Visible = false;
                    }

                    m_checkboxUseSourceDestination.Visible = false;
                }
                else if (m_submitAs == SubmittalMethod.SeparateJobs)
                {
                    m_checkboxAutoOpenAfterCreate.Visible = false;
                    m_checkboxUseSourceDestination.Visible = true;
                }
            }
        }

        /// <summary>
        /// The output file name button is hidden when a system printer sends straight to the
        /// system, and for a single job. It is shown in every other case.
        /// </summary>
        private void SetStateOutputFileNameButton()
        {
            if ((m_psPrinter.IsSystemPrinter && m_psPrinter.Destination == Destination.System)
                || (m_submitAs == SubmittalMethod.SingleJob))
            {
                m_btnOutputFileNames.Visible = false;
            }
            else
            {
                m_btnOutputFileNames.Visible = true;
            }
        }

        /// <summary>
        /// The separate-jobs default is the MS_PLTFILES folder. The single-job default is a file in
        /// that folder named after the active document, with the printer's default extension. When
        /// the configured default output name is a pseudo file, it replaces both defaults.
        /// </summary>
        private void SetInitialDestinationValues()
        {
            m_previousSeparateJobsDestinationValue = m_MsPltFilesVarValue;

            // Use the printer's defined output file name to determine if special characters are in the name
            DocumentManager doc_mgr = DocumentManager.GetInstance();

            // This one can return a PseudoFile pathspec
            string outputFilename = doc_mgr.PltcfgDefaultOutputFilename;
            
            if (!string.IsNullOrEmpty(outputFilename)
                && Utilities.IsPseudoFile(outputFilename))
            {
                m_previousSeparateJobsDestinationValue = outputFilename;
            }
            
            string outputDir = m_MsPltFilesVarValue;
            string activeModel = App.DocumentManager.GetDocument().Name;
            string defaultExt = m_psPrinter.DefaultExtension;

            m_previousSingleJobDestinationValue = FUTools.BuildLfs(null, outputDir, activeModel, defaultExt, null);

            if (!string.IsNullOrEmpty(outputFilename)
                && Utilities.IsPseudoFile(outputFilename))
            {
                m_previousSingleJobDestinationValue = outputFilename;
            }
        }

        /// <summary>
        /// The publish option is cleared first on every call and shown again only when all its
        /// conditions hold. For printing to a system printer, the destination controls are hidden.
        /// Otherwise the textbox gets the current mode's remembered value, and Validated is called
        /// directly to rebuild the output specs, which the publish check below reads.
        /// </summary>
        private void SetStateDestinationControls()
        {
            m_checkboxPublishToConnect.Visible = false;
            m_checkboxPublishToConnect.Checked = false;
            m_publishToConnect = false;

            bool useSrcDest = false;
            if (m_psPrinter.IsSystemPrinter && m_psPrinter.Destination == Destination.System)
            {
                m_labelDestination.Visible = false;
                m_textboxDestination.Visible = false;
                m_buttonBrowseDestination.Visible = false;
                m_checkboxUseSourceDestination.Visible = false;
            }
            else
            {
                m_labelDestination.Visible = true;
                m_textboxDestination.Visible = true;
                m_buttonBrowseDestination.Visible = true;

                if (m_submitAs == SubmittalMethod.SeparateJobs)
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, m_previousSeparateJobsDestinationValue);
                    m_checkboxUseSourceDestination.Visible = true;
                    useSrcDest = true;
                }
                else
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, m_previousSingleJobDestinationValue);
                    m_checkboxUseSourceDestination.Visible = false;
                }

                textboxDestination_Validated(this, new EventArgs());

                // If Tiff/PDF printer and file specification is valid, show the publish to Connect checkbox
                if (m_submitAs == SubmittalMethod.SingleJob
                    && m_psPrinter.Driver == PrinterDriver.Init
                    && PrintFoundation.IsPublishToConnectValid(false)
                    && m_outputFileFspec != null
                    && !Utilities.IsPseudoFile(m_outputFileFspec.Ufs))
                {
                    m_checkboxPublishToConnect.Visible = true;
                }
            }

            // During GetDialogData the checkbox events are suppressed, so the saved flag decides.
            // Afterwards the checkbox itself decides. In both cases it applies only in
            // separate-jobs mode.
            bool doCheckboxUseSourceDestination;
            if (m_ignoreNotifications)
                doCheckboxUseSourceDestination = ((useSrcDest) && (m_useSourceDestination));
            else
                doCheckboxUseSourceDestination = ((useSrcDest) && (m_checkboxUseSourceDestination.Checked));

            // When output goes to the source location, the destination entry is disabled but stays
            // visible.
            if (doCheckboxUseSourceDestination)
            {
                m_labelDestination.Enabled = false;
                m_textboxDestination.Enabled = false;
                m_buttonBrowseDestination.Enabled = false;
            }
            else
            {
                m_labelDestination.Enabled = true;
                m_textboxDestination.Enabled = true;
                m_buttonBrowseDestination.Enabled = true;
            }
        }

        /// <summary>
        /// Any destination other than System requires non-empty destination text before OK is
        /// enabled. TextChanged reruns this check on every keystroke.
        /// </summary>
        private void SetStateOkButton()
        {
            if (m_psPrinter.Destination != Destination.System)
            {
                m_btnOK.Enabled = !string.IsNullOrEmpty(m_textboxDestination.Text);
            }
            else
            {
                m_btnOK.Enabled = true;
            }
        }

        // Get printer properties for controls.
        private void GetDialogData()
        {
            // Set so that the combo-box and checkbox handlers ignore the changes made below.
            m_ignoreNotifications = true;

            // The lists must be filled before SetStatePrintToControls and SetStateSubmitAsControl
            // select indexes in them.
            PopulatePrintToList();
            PopulateSubmitAsList();
            // The remembered destinations must exist before SetStateDestinationControls copies one
            // into the textbox.
            SetInitialDestinationValues();

            m_labelFilenameValue.Text = GetPltcfgFileBaseName();
            m_labelFileTypeValue.Text = m_psPrinter.DriverLongName;

            SetStatePrintRangeControls();
            SetStateCopiesControls();
            SetStatePrinterNameControls();
            SetStatePrintToControls();
            // Must run before the output-name, destination and auto-open steps, which all branch
            // on m_submitAs.
            SetStateSubmitAsControl();
            SetStateOutputFileNameButton();
            // Set while notifications are ignored, so its handler does not run
            // SetStateDestinationControls a second time.
            m_checkboxUseSourceDestination.Checked = m_useSourceDestination;
            // Must run before SetStateAutoOpenPrintFileControl, which reads the m_outputFileFspec
            // that this step rebuilds.
            SetStateDestinationControls();
            m_checkboxPublishToConnect.Checked = false;
            SetStateAutoOpenPrintFileControl();
            SetStateOkButton();

            // From here on, control changes are treated as user input.
            m_ignoreNotifications = false;
        }

        #endregion // Private methods

        #region Event Handlers

        /// <summary>
        /// The loaded size becomes the minimum, so the form can grow but never shrink below its
        /// layout.
        /// </summary>
        private void AppPrintDialog_Load(object sender, EventArgs e)
        {
            // Can't set till dialog size is known.
            MinimumSize = Size;
        }

        /// <summary>
        /// Works on a clone, so cancelling leaves the current printer as it was. isDocPrinter is
        /// captured before the dialog runs and decides whether a new printer is installed on the
        /// document or simply replaces the local reference after the old one is released.
        /// </summary>
        private void btnPrinterSetup_Click(object sender, EventArgs e)
        {
            IPrintSet prset = DocumentManager.GetInstance().GetDocument();
            bool isDocPrinter = (m_psPrinter == prset.Printer);

            // Make a clone to avoid clobbering the input printer object.
            IPrinter psetupPrinter = (IPrinter)m_psPrinter.Clone();

            // New printer or driver properties.
            PrinterSetupDialog dlg = new PrinterSetupDialog(psetupPrinter, m_dialogType);
            dlg.StartPosition = FormStartPosition.CenterParent;
            // The dialog is seeded with the current copy count.
            dlg.Copies = m_numCopies;
            DialogResult result = dlg.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                if (dlg.IsNewPrinter == true)
                {
                    if (isDocPrinter)
                    {
                        DocumentManager.GetInstance().SetDocumentPrinter(dlg.Printer);
                        m_psPrinter = dlg.Printer;
                    }
                    else
                    {
                        m_psPrinter.Release();
                        m_psPrinter = dlg.Printer;
                    }
                }
                else if (dlg.IsNewDeviceInfo == true)
                {
                    // When only the device settings changed, they are copied into the existing
                    // printer object, so the object identity is kept.
                    m_psPrinter.SetDeviceInfo(dlg.Printer);
                }

                // For system printers, the copy count is reloaded from the printer after setup.
                if (m_psPrinter.IsSystemPrinter)
                    m_numCopies = m_psPrinter.SystemPrinterCopies;

                var appView = AppListView.GetInstance();
                appView.RedrawAll();

                // The application is notified with the document's printer taken from prset, not
                // with the local field.
                App.GetInstance().PrinterChanged(prset.Printer);

                // Reruns the whole initialization, so the lists and controls match the new printer
                // or driver.
                GetDialogData();
            }

            // The dialog's printer reference is released whatever the result of the setup dialog.
            dlg.Printer.Release();
        }

        /// <summary>
        /// Both radio handlers run when the checked button changes, and each writes the same range.
        /// </summary>
        private void radiobtnAll_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radiobtnAll.Checked)
                m_printRange = Range.All;
            else
                m_printRange = Range.Selection;
        }

        private void radiobtnSelection_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radiobtnSelection.Checked)
                m_printRange = Range.Selection;
            else
                m_printRange = Range.All;
        }

        /// <summary>
        /// The NumericUpDown's 1 to MaxCopies bounds keep this cast in range.
        /// </summary>
        private void numericupdownNumCopies_ValueChanged(object sender, EventArgs e)
        {
            m_numCopies = (int)m_numericupdownNumCopies.Value;
        }

        /// <summary>
        /// Ignores changes made from code, and returns when the chosen row already matches the
        /// printer's destination. The new destination is written to the printer object itself, then
        /// every control that depends on it is refreshed.
        /// </summary>
        private void comboboxPrintTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications) return;

            int i = m_comboboxPrintTo.SelectedIndex;
            if (i == GetPrintToIndex()) return;

            int sendToPrinterIndex = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToSendToPrinter);
            int createFileIndex = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToCreateFile);
            int createMetafileIndex = m_comboboxPrintTo.FindStringExact(LocalizableStrings.LABEL_PrintToCreateMetafile);

            if (i == sendToPrinterIndex)
                m_psPrinter.Destination = Destination.System;
            else if (i == createFileIndex)
                m_psPrinter.Destination = Destination.File;
            else if (i == createMetafileIndex)
                m_psPrinter.Destination = Destination.Preview;

            // The remaining steps follow the same order as GetDialogData, because later steps read
            // state that earlier steps set.
            SetStateSubmitAsControl();
            SetStateOutputFileNameButton();
            SetStateDestinationControls();
            SetStateAutoOpenPrintFileControl();
            SetStateOkButton();
        }

        /// <summary>
        /// Ignores changes made from code and repeated picks. The choice is then marked as
        /// user-made, so later refreshes keep it.
        /// </summary>
        private void comboboxSubmitAs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications) return;

            int i = m_comboboxSubmitAs.SelectedIndex;
            if (i == GetSubmitAsIndex()) return;

            int sepJobsIndex = m_comboboxSubmitAs.FindStringExact(LocalizableStrings.LABEL_SubmitAsSeparatePrintJobs);
            int combIndex = m_comboboxSubmitAs.FindStringExact(LocalizableStrings.LABEL_SubmitAsSinglePrintJob);

            if (i == sepJobsIndex)
                m_submitAs = SubmittalMethod.SeparateJobs;
            else if (i == combIndex)
                m_submitAs = SubmittalMethod.SingleJob;

            m_submitAsValueChanged = true;
            SetStateOutputFileNameButton();
            // Switching mode loads that mode's remembered destination and rebuilds the output
            // spec.
            SetStateDestinationControls();
            SetStateAutoOpenPrintFileControl();
        }

        /// <summary>
        /// Edits the current expression, with the printer and range passed for context. If the
        /// result is not an OutputFileNameExpression, the "as" cast stores null.
        /// </summary>
        private void btnOutputFileNames_Click(object sender, EventArgs e)
        {
            NameExpressionDialog dlg = new NameExpressionDialog(
                NameExpressionDialogMode.OutputFileName,
                m_outputFileNameExpr);

            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.CurrentPrinter = m_psPrinter;
            dlg.Range = m_printRange;

            DialogResult result = dlg.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                m_outputFileNameExpr = dlg.NameExpression as OutputFileNameExpression;
            }
            dlg.Dispose();
        }

        private void textboxDestination_TextChanged(object sender, EventArgs e)
        {
            SetStateOkButton();
        }

        /// <summary>
        /// Runs only when the text differs from the last picked spec, ignoring case. On a failed
        /// check it shows an error, cancels, restores the mode's previous value and refocuses the
        /// textbox. Separate jobs need a valid, writable folder. A single job needs a valid file
        /// specification in a writable folder.
        /// </summary>
        private void textboxDestination_Validating(object sender, CancelEventArgs e)
        {
            bool cancel = false;
            e.Cancel = false;

            if (m_submitAs == SubmittalMethod.SeparateJobs)
            {
                // If the destination path has changed, validate it
                if (m_browsedOutputDirectory == null || String.Compare(m_browsedOutputDirectory.Ufs,
                                                                       m_textboxDestination.Text, true) != 0)
                {
                    if (!Utilities.IsValidFolderSpecification(m_textboxDestination.Text))
                    {
                        MessageBox.Show(string.Format(LocalizableStrings.MESSAGE_InvalidDirectory,
                                                                                   m_textboxDestination.Text),
                            LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        e.Cancel = cancel = true;
                        m_textboxDestination.Text = m_previousSeparateJobsDestinationValue;
                    }

                    if (!cancel && Utilities.IsFolderReadOnly(m_textboxDestination.Text))
                    {
                        MessageBox.Show(string.Format(LocalizableStrings.MESSAGE_InvalidDirectoryReadOnly,
                                                                                   m_textboxDestination.Text),
                            LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        e.Cancel = cancel = true;
                        m_textboxDestination.Text = m_previousSeparateJobsDestinationValue;
                    }
                }
            }
            else if (m_submitAs == SubmittalMethod.SingleJob)
            {
                // If the destination path has changed, validate it
                if (m_browsedOutputFileFspec == null || String.Compare(m_browsedOutputFileFspec.Ufs,
                                                                        m_textboxDestination.Text, true) != 0)
                {
                    if (!Utilities.IsValidFileSpecification(m_textboxDestination.Text))
                    {
                        // FileInfo is used only to name the bad directory in the message. If the
                        // path cannot even be parsed and FileInfo throws, the catch shows the
                        // general invalid-file message instead. The finally block cancels and
                        // reverts either way.
                        try
                        {
                            FileInfo fileInfo = new FileInfo(m_textboxDestination.Text);
                            MessageBox.Show(string.Format(LocalizableStrings.MESSAGE_InvalidDirectory, fileInfo.Directory),
                                LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        catch
                        {
                            MessageBox.Show(string.Format(LocalizableStrings.MESSAGE_InvalidFileSpecification,
                                                                                   m_textboxDestination.Text),
                                LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        finally
                        {
                            e.Cancel = cancel = true;
                            m_textboxDestination.Text = m_previousSingleJobDestinationValue;
                        }
                    }

                    if (!cancel && Utilities.IsFileFolderReadOnly(m_textboxDestination.Text))
                    {
                        MessageBox.Show(string.Format(LocalizableStrings.MESSAGE_InvalidFileSpecificationReadOnly,
                                                                                   m_textboxDestination.Text),
                            LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        e.Cancel = cancel = true;
                        m_textboxDestination.Text = m_previousSingleJobDestinationValue;
                    }

                    // If no cancellation and the ufs is not a PseudoFile and not a DMS document,
                    // check for the default file extension
                    if (!cancel)
                    {
                        bool applyDefaultOutputFileExtension = Utilities.GetConfigVarBoolValue(
                            "MS_PRINTORGANIZER_APPLY_DEFAULT_OUTPUTFILE_EXTENSION", DEFAULT_APPLY_DEFAULT_OUTPUTFILE_EXTENSION);
                        if (applyDefaultOutputFileExtension
                            && !Utilities.IsPseudoFile(m_textboxDestination.Text)
                            && !FUTools.IsDmsDocument(m_textboxDestination.Text))
                        {
                            string host;
                            string dir;
                            string filename;
                            string ext;
                            string version;
                            FUTools.ParseUfs(m_textboxDestination.Text, out host, out dir, out filename, out ext, out version);

                            // Append ".pdf" (m_psPrinter.DefaultExtension) if no extension is specified
                            if (string.IsNullOrEmpty(ext) || (String.Compare(ext, ".", false) == 0))
                            {
                                if (!string.IsNullOrEmpty(m_psPrinter.DefaultExtension))
                                {
                                    // Trailing dots and spaces are trimmed before the extension is
                                    // added. For example, "plan. " with extension pdf becomes
                                    // "plan.pdf". A name that already has an extension is left
                                    // alone.
                                    string tmp = m_textboxDestination.Text.TrimEnd('.', ' ');
                                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, String.Format("{0}.{1}", tmp, m_psPrinter.DefaultExtension));
                                }
                            }
                        }
                    }
                }
            }

            if (e.Cancel)
                Utilities.SetFocusToControl(m_textboxDestination);
        }

        /// <summary>
        /// Also called directly by SetStateDestinationControls and btnBrowseDestination_Click.
        /// Empty text is refilled from the mode's previous value, and non-empty text becomes the
        /// new previous value. The picked spec is reused only while the text still matches it.
        /// Otherwise a fresh spec is built from the text and the picked one is dropped. The other
        /// mode's spec is always set to null.
        /// </summary>
        private void textboxDestination_Validated(object sender, EventArgs e)
        {
            if (m_submitAs == SubmittalMethod.SeparateJobs)
            {
                if (string.IsNullOrEmpty(m_textboxDestination.Text))
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, m_previousSeparateJobsDestinationValue);
                }
                else
                {
                    m_previousSeparateJobsDestinationValue = m_textboxDestination.Text;
                }

                if (m_browsedOutputDirectory != null && String.Compare(m_browsedOutputDirectory.Ufs,
                                                                        m_textboxDestination.Text, true) == 0)
                {
                    m_outputFolderSpec = m_browsedOutputDirectory;
                }
                else
                {
                    m_outputFolderSpec = new FolderSpec(m_textboxDestination.Text);
                    m_browsedOutputDirectory = null;
                }
                m_outputFileFspec = null;
            }
            else if (m_submitAs == SubmittalMethod.SingleJob)
            {
                if (string.IsNullOrEmpty(m_textboxDestination.Text))
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, m_previousSingleJobDestinationValue);
                }
                else
                {
                    m_previousSingleJobDestinationValue = m_textboxDestination.Text;
                }

                if (m_browsedOutputFileFspec != null && String.Compare(m_browsedOutputFileFspec.Ufs,
                                                                        m_textboxDestination.Text, true) == 0)
                {
                    m_outputFileFspec = m_browsedOutputFileFspec;
                }
                else
                {
                    m_outputFileFspec = new FileSpec(m_textboxDestination.Text);
                    m_browsedOutputFileFspec = null;
                }
                m_outputFolderSpec = null;
            }
            SetStateAutoOpenPrintFileControl();
        }

        /// <summary>
        /// Empty text is first refilled from the mode's previous value. The picker always opens at
        /// the MS_PLTFILES default rather than at the textbox path. On OK, the picked spec is
        /// remembered, so Validating skips its checks and Validated reuses that spec.
        /// </summary>
        private void btnBrowseDestination_Click(object sender, EventArgs e)
        {
            DialogResult result;

            string defaultPath = m_MsPltFilesVarValue;

            if (m_submitAs == SubmittalMethod.SeparateJobs)
            {
                if (string.IsNullOrEmpty(m_textboxDestination.Text))
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, m_previousSeparateJobsDestinationValue);
                }

                FolderSpec outputDirFspec;
                result = FilePicker.PickFolder(this, 
                                               "LABEL_DialogTitleSaveOutputFile",
                                               defaultPath,
                                               DESTINATION_PICKER_FLAGS,
                                               out outputDirFspec);
                if (result == DialogResult.OK && outputDirFspec != null)
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, outputDirFspec.Ufs);
                    m_browsedOutputDirectory = outputDirFspec;
                }
            }
            else // Single Job
            {
                if (string.IsNullOrEmpty(m_textboxDestination.Text))
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, m_previousSingleJobDestinationValue);
                }

                IDictionary<string, object> options = null;

                // Filename of the specification provided in the destination textbox
                string origPdfFilename = string.Empty;
                // The file name and extension from the current text are offered as the suggested
                // name in the save picker.
                if (!string.IsNullOrEmpty(m_textboxDestination.Text))
                {
                    string tmpHost, tmpDir, tmpFilename, tmpExt, tmpVersion;
                    FUTools.ParseUfs(m_textboxDestination.Text, out tmpHost, out tmpDir, out tmpFilename, out tmpExt, out tmpVersion);

                    origPdfFilename = String.Format("{0}.{1}", tmpFilename, tmpExt);
                }

                FileSpec outputFileFspec;
                result = FilePicker.CreateSingleFile(this, 
                                                     "LABEL_DialogTitleSaveOutputFile", 
                                                     "FPFILTER_AllFiles",
                                                     null,
                                                     DESTINATION_PICKER_FLAGS,
                                                     defaultPath,
                                                     m_psPrinter.DefaultExtension, // Default extension without '.'
                                                     origPdfFilename,              // Name of input file
                                                     out outputFileFspec,
                                                     out options);

                if (result == DialogResult.OK)
                {
                    Utilities.SetTextboxTextAndScroll(m_textboxDestination, outputFileFspec.Ufs);
                    m_browsedOutputFileFspec = outputFileFspec;
                }
            }
            // Called whether or not the picker was cancelled, so the output spec always matches
            // the current text.
            textboxDestination_Validated(sender, e);
        }

        private void checkboxAutoOpenAfterCreate_CheckedChanged(object sender, EventArgs e)
        {
            // Written straight to the printer object, which is where the caller reads it from.
            m_psPrinter.IsAutoOpenPrintFile = m_checkboxAutoOpenAfterCreate.Checked;
        }

        /// <summary>
        /// Ignores changes made from code. A user change is stored and the destination controls are
        /// enabled or disabled to match.
        /// </summary>
        private void checkboxUseSourceDestination_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications) return;

            m_useSourceDestination = m_checkboxUseSourceDestination.Checked;
            SetStateDestinationControls();
        }

        private void checkboxPublishToConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ignoreNotifications) return;

            m_publishToConnect = m_checkboxPublishToConnect.Checked;
        }

        /// <summary>
        /// For a single job typed by hand rather than picked, an existing file triggers an
        /// overwrite prompt. Answering No sets DialogResult back to None, which cancels the close
        /// that the button's OK result would otherwise cause. The settings are saved only when the
        /// dialog actually closes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_submitAs == SubmittalMethod.SingleJob && m_browsedOutputFileFspec == null &&
                Utilities.FileExists(m_textboxDestination.Text, null))
            {
                string message = String.Format(LocalizableStrings.MESSAGE_FileExistsOverwritePrompt,
                                                   m_textboxDestination.Text);
                DialogResult result = MessageBox.Show(message,
                                                        LocalizableStrings.LABEL_AppName,
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Information);
                if (result == DialogResult.No)
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // Save Print dialog settings
            var appObj = App.GetInstance();
            appObj.PersistentSettings.SetStringValue("PrintTo", m_psPrinter.Destination.ToString());
            appObj.PersistentSettings.SetBoolValue("SinglePrintJob", (m_submitAs == SubmittalMethod.SingleJob));
            appObj.PersistentSettings.SetBoolValue("UseSourceDestination", m_useSourceDestination);
        }

        /// <summary>
        /// The dialog closes through the button's DialogResult.Cancel set in InitializeComponent,
        /// not through this handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }
        #endregion // Event Handlers

        #region Private helper methods

        /// <summary>
        /// Replaces the designer's resource items. System printers get three rows in a fixed order,
        /// and other printers only the create-file row. GetPrintToIndex and the PrintTo getter rely
        /// on these labels.
        /// </summary>
        private void PopulatePrintToList()
        {
            m_comboboxPrintTo.Items.Clear();
            if (m_psPrinter.IsSystemPrinter)
            {
                m_comboboxPrintTo.Items.Add(LocalizableStrings.LABEL_PrintToSendToPrinter);
                m_comboboxPrintTo.Items.Add(LocalizableStrings.LABEL_PrintToCreateFile);
                m_comboboxPrintTo.Items.Add(LocalizableStrings.LABEL_PrintToCreateMetafile);
            }
            else
            {
                m_comboboxPrintTo.Items.Add(LocalizableStrings.LABEL_PrintToCreateFile);
            }
        }

        /// <summary>
        /// The single-job row is added only for Init-driver printers, which matches the forced
        /// SeparateJobs in SetStateSubmitAsControl.
        /// </summary>
        private void PopulateSubmitAsList()
        {
            m_comboboxSubmitAs.Items.Clear();
            m_comboboxSubmitAs.Items.Add(LocalizableStrings.LABEL_SubmitAsSeparatePrintJobs);
            if (m_psPrinter.Driver == PrinterDriver.Init)
            {
                m_comboboxSubmitAs.Items.Add(LocalizableStrings.LABEL_SubmitAsSinglePrintJob);
            }
        }

        #endregion // Private helper methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls from resources. The browse button's Click is not wired here;
        /// ReplaceButtonWithIconToggle wires the replacement button instead. The copies range of 1
        /// to 999 holds until SetStateCopiesControls sets the printer's maximum.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AppPrintDialog));
            this.m_groupboxPrinterDriverFile = new GroupBox();
            this.m_btnPrinterSetup = new Button();
            this.m_labelPrinterNameValue = new Label();
            this.m_labelPrinterName = new Label();
            this.m_labelFileTypeValue = new Label();
            this.m_labelFileType = new Label();
            this.m_labelFilenameValue = new Label();
            this.m_labelFilename = new Label();
            this.m_groupboxPrintRange = new GroupBox();
            this.m_radiobtnSelection = new RadioButton();
            this.m_radiobtnAll = new RadioButton();
            this.m_groupboxCopies = new GroupBox();
            this.m_numericupdownNumCopies = new NumericUpDown();
            this.m_labelNumCopies = new Label();
            this.m_groupboxSubmit = new GroupBox();
            this.m_checkboxPublishToConnect = new CheckBox();
            this.m_checkboxUseSourceDestination = new CheckBox();
            this.m_btnOutputFileNames = new Button();
            this.m_checkboxAutoOpenAfterCreate = new CheckBox();
            this.m_btnBrowseDestination = new Button();
            this.m_textboxDestination = new TextBox();
            this.m_labelDestination = new Label();
            this.m_comboboxSubmitAs = new ComboBox();
            this.m_labelSubmitAs = new Label();
            this.m_comboboxPrintTo = new ComboBox();
            this.m_btnCancel = new Button();
            this.m_btnOK = new Button();
            this.m_groupboxPrinterDriverFile.SuspendLayout();
            this.m_groupboxPrintRange.SuspendLayout();
            this.m_groupboxCopies.SuspendLayout();
            ((ISupportInitialize)(this.m_numericupdownNumCopies)).BeginInit();
            this.m_groupboxSubmit.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupboxPrinterDriverFile
            // 
            resources.ApplyResources(this.m_groupboxPrinterDriverFile, "m_groupboxPrinterDriverFile");
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_btnPrinterSetup);
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_labelPrinterNameValue);
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_labelPrinterName);
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_labelFileTypeValue);
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_labelFileType);
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_labelFilenameValue);
            this.m_groupboxPrinterDriverFile.Controls.Add(this.m_labelFilename);
            this.m_groupboxPrinterDriverFile.Name = "m_groupboxPrinterDriverFile";
            this.m_groupboxPrinterDriverFile.TabStop = false;
            // 
            // m_btnPrinterSetup
            // 
            resources.ApplyResources(this.m_btnPrinterSetup, "m_btnPrinterSetup");
            this.m_btnPrinterSetup.Name = "m_btnPrinterSetup";
            this.m_btnPrinterSetup.UseVisualStyleBackColor = true;
            this.m_btnPrinterSetup.Click += new EventHandler(this.btnPrinterSetup_Click);
            // 
            // m_labelPrinterNameValue
            // 
            resources.ApplyResources(this.m_labelPrinterNameValue, "m_labelPrinterNameValue");
            this.m_labelPrinterNameValue.AutoEllipsis = true;
            this.m_labelPrinterNameValue.Name = "m_labelPrinterNameValue";
            this.m_labelPrinterNameValue.UseMnemonic = false;
            // 
            // m_labelPrinterName
            // 
            resources.ApplyResources(this.m_labelPrinterName, "m_labelPrinterName");
            this.m_labelPrinterName.Name = "m_labelPrinterName";
            // 
            // m_labelFileTypeValue
            // 
            resources.ApplyResources(this.m_labelFileTypeValue, "m_labelFileTypeValue");
            this.m_labelFileTypeValue.Name = "m_labelFileTypeValue";
            this.m_labelFileTypeValue.UseMnemonic = false;
            // 
            // m_labelFileType
            // 
            resources.ApplyResources(this.m_labelFileType, "m_labelFileType");
            this.m_labelFileType.Name = "m_labelFileType";
            // 
            // m_labelFilenameValue
            // 
            resources.ApplyResources(this.m_labelFilenameValue, "m_labelFilenameValue");
            this.m_labelFilenameValue.AutoEllipsis = true;
            this.m_labelFilenameValue.Name = "m_labelFilenameValue";
            this.m_labelFilenameValue.UseMnemonic = false;
            // 
            // m_labelFilename
            // 
            resources.ApplyResources(this.m_labelFilename, "m_labelFilename");
            this.m_labelFilename.Name = "m_labelFilename";
            // 
            // m_groupboxPrintRange
            // 
            this.m_groupboxPrintRange.Controls.Add(this.m_radiobtnSelection);
            this.m_groupboxPrintRange.Controls.Add(this.m_radiobtnAll);
            resources.ApplyResources(this.m_groupboxPrintRange, "m_groupboxPrintRange");
            this.m_groupboxPrintRange.Name = "m_groupboxPrintRange";
            this.m_groupboxPrintRange.TabStop = false;
            // 
            // m_radiobtnSelection
            // 
            resources.ApplyResources(this.m_radiobtnSelection, "m_radiobtnSelection");
            this.m_radiobtnSelection.Name = "m_radiobtnSelection";
            this.m_radiobtnSelection.TabStop = true;
            this.m_radiobtnSelection.UseVisualStyleBackColor = true;
            this.m_radiobtnSelection.CheckedChanged += new EventHandler(this.radiobtnSelection_CheckedChanged);
            // 
            // m_radiobtnAll
            // 
            resources.ApplyResources(this.m_radiobtnAll, "m_radiobtnAll");
            this.m_radiobtnAll.Checked = true;
            this.m_radiobtnAll.Name = "m_radiobtnAll";
            this.m_radiobtnAll.TabStop = true;
            this.m_radiobtnAll.UseVisualStyleBackColor = true;
            this.m_radiobtnAll.CheckedChanged += new EventHandler(this.radiobtnAll_CheckedChanged);
            // 
            // m_groupboxCopies
            // 
            resources.ApplyResources(this.m_groupboxCopies, "m_groupboxCopies");
            this.m_groupboxCopies.Controls.Add(this.m_numericupdownNumCopies);
            this.m_groupboxCopies.Controls.Add(this.m_labelNumCopies);
            this.m_groupboxCopies.Name = "m_groupboxCopies";
            this.m_groupboxCopies.TabStop = false;
            // 
            // m_numericupdownNumCopies
            // 
            resources.ApplyResources(this.m_numericupdownNumCopies, "m_numericupdownNumCopies");
            this.m_numericupdownNumCopies.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.m_numericupdownNumCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericupdownNumCopies.Name = "m_numericupdownNumCopies";
            this.m_numericupdownNumCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numericupdownNumCopies.ValueChanged += new EventHandler(this.numericupdownNumCopies_ValueChanged);
            // 
            // m_labelNumCopies
            // 
            resources.ApplyResources(this.m_labelNumCopies, "m_labelNumCopies");
            this.m_labelNumCopies.Name = "m_labelNumCopies";
            // 
            // m_groupboxSubmit
            // 
            resources.ApplyResources(this.m_groupboxSubmit, "m_groupboxSubmit");
            this.m_groupboxSubmit.Controls.Add(this.m_checkboxPublishToConnect);
            this.m_groupboxSubmit.Controls.Add(this.m_checkboxUseSourceDestination);
            this.m_groupboxSubmit.Controls.Add(this.m_btnOutputFileNames);
            this.m_groupboxSubmit.Controls.Add(this.m_checkboxAutoOpenAfterCreate);
            this.m_groupboxSubmit.Controls.Add(this.m_btnBrowseDestination);
            this.m_groupboxSubmit.Controls.Add(this.m_textboxDestination);
            this.m_groupboxSubmit.Controls.Add(this.m_labelDestination);
            this.m_groupboxSubmit.Controls.Add(this.m_comboboxSubmitAs);
            this.m_groupboxSubmit.Controls.Add(this.m_labelSubmitAs);
            this.m_groupboxSubmit.Controls.Add(this.m_comboboxPrintTo);
            this.m_groupboxSubmit.Name = "m_groupboxSubmit";
            this.m_groupboxSubmit.TabStop = false;
            // 
            // m_checkboxPublishToConnect
            // 
            resources.ApplyResources(this.m_checkboxPublishToConnect, "m_checkboxPublishToConnect");
            this.m_checkboxPublishToConnect.Name = "m_checkboxPublishToConnect";
            this.m_checkboxPublishToConnect.UseVisualStyleBackColor = true;
            this.m_checkboxPublishToConnect.CheckedChanged += new EventHandler(this.checkboxPublishToConnect_CheckedChanged);
            // 
            // m_checkboxUseSourceDestination
            // 
            resources.ApplyResources(this.m_checkboxUseSourceDestination, "m_checkboxUseSourceDestination");
            this.m_checkboxUseSourceDestination.Name = "m_checkboxUseSourceDestination";
            this.m_checkboxUseSourceDestination.UseVisualStyleBackColor = true;
            this.m_checkboxUseSourceDestination.CheckedChanged += new EventHandler(this.checkboxUseSourceDestination_CheckedChanged);
            // 
            // m_btnOutputFileNames
            // 
            resources.ApplyResources(this.m_btnOutputFileNames, "m_btnOutputFileNames");
            this.m_btnOutputFileNames.Name = "m_btnOutputFileNames";
            this.m_btnOutputFileNames.UseVisualStyleBackColor = true;
            this.m_btnOutputFileNames.Click += new EventHandler(this.btnOutputFileNames_Click);
            // 
            // m_checkboxAutoOpenAfterCreate
            // 
            resources.ApplyResources(this.m_checkboxAutoOpenAfterCreate, "m_checkboxAutoOpenAfterCreate");
            this.m_checkboxAutoOpenAfterCreate.Name = "m_checkboxAutoOpenAfterCreate";
            this.m_checkboxAutoOpenAfterCreate.UseVisualStyleBackColor = true;
            this.m_checkboxAutoOpenAfterCreate.CheckedChanged += new EventHandler(this.checkboxAutoOpenAfterCreate_CheckedChanged);
            // 
            // m_btnBrowseDestination
            // 
            resources.ApplyResources(this.m_btnBrowseDestination, "m_btnBrowseDestination");
            this.m_btnBrowseDestination.FlatAppearance.BorderSize = 0;
            this.m_btnBrowseDestination.Name = "m_btnBrowseDestination";
            this.m_btnBrowseDestination.UseVisualStyleBackColor = true;
            // 
            // m_textboxDestination
            // 
            resources.ApplyResources(this.m_textboxDestination, "m_textboxDestination");
            this.m_textboxDestination.Name = "m_textboxDestination";
            this.m_textboxDestination.TextChanged += new EventHandler(this.textboxDestination_TextChanged);
            this.m_textboxDestination.Validated += new EventHandler(this.textboxDestination_Validated);
            this.m_textboxDestination.Validating += new CancelEventHandler(this.textboxDestination_Validating);
            // 
            // m_labelDestination
            // 
            resources.ApplyResources(this.m_labelDestination, "m_labelDestination");
            this.m_labelDestination.Name = "m_labelDestination";
            // 
            // m_comboboxSubmitAs
            // 
            resources.ApplyResources(this.m_comboboxSubmitAs, "m_comboboxSubmitAs");
            this.m_comboboxSubmitAs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboboxSubmitAs.FormattingEnabled = true;
            this.m_comboboxSubmitAs.Name = "m_comboboxSubmitAs";
            this.m_comboboxSubmitAs.SelectedIndexChanged += new EventHandler(this.comboboxSubmitAs_SelectedIndexChanged);
            // 
            // m_labelSubmitAs
            // 
            resources.ApplyResources(this.m_labelSubmitAs, "m_labelSubmitAs");
            this.m_labelSubmitAs.Name = "m_labelSubmitAs";
            // 
            // m_comboboxPrintTo
            // 
            resources.ApplyResources(this.m_comboboxPrintTo, "m_comboboxPrintTo");
            this.m_comboboxPrintTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_comboboxPrintTo.FormattingEnabled = true;
            this.m_comboboxPrintTo.Items.AddRange(new object[] {
                resources.GetString("m_comboboxPrintTo.Items"),
                resources.GetString("m_comboboxPrintTo.Items1"),
                resources.GetString("m_comboboxPrintTo.Items2")});
            this.m_comboboxPrintTo.Name = "m_comboboxPrintTo";
            this.m_comboboxPrintTo.SelectedIndexChanged += new EventHandler(this.comboboxPrintTo_SelectedIndexChanged);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // AppPrintDialog
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_groupboxSubmit);
            this.Controls.Add(this.m_groupboxCopies);
            this.Controls.Add(this.m_groupboxPrintRange);
            this.Controls.Add(this.m_groupboxPrinterDriverFile);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppPrintDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Load += new EventHandler(this.AppPrintDialog_Load);
            this.m_groupboxPrinterDriverFile.ResumeLayout(false);
            this.m_groupboxPrinterDriverFile.PerformLayout();
            this.m_groupboxPrintRange.ResumeLayout(false);
            this.m_groupboxPrintRange.PerformLayout();
            this.m_groupboxCopies.ResumeLayout(false);
            this.m_groupboxCopies.PerformLayout();
            ((ISupportInitialize)(this.m_numericupdownNumCopies)).EndInit();
            this.m_groupboxSubmit.ResumeLayout(false);
            this.m_groupboxSubmit.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion // Windows Form Designer generated code
    }
}
