/*
 * Builds and runs a WinForms dialog, based on Adapter, that edits either print styles or the
 * settings shared by several CAD print definitions. The CreatePrintStyleContext passed to the
 * constructor decides the layout. In the print style contexts the style list, Printer tab and menu
 * stay and the OK/Cancel buttons go. In the definition contexts the style panel, menu and Printer
 * tab are removed and the form shrinks to fit. The constructor must create the auto area toggles
 * in SetMSIcons before it shifts them for ModifyPrintDefinitions. When opened as the print style
 * editor, the form registers itself in a static field and follows design file open and close
 * events, saving before close and reloading styles after open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.UI;
using Bentley.UI.Drawing;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.MicroStation.WinForms;

namespace PrintOrganizer.CadProvider
    {
    /// <summary>
    /// Property sheet used to edit print styles, or the common settings of several print definitions.
    /// </summary>
    internal partial class MultiEditPropertySheet : Adapter
        {
        #region Member Variables
        /// <summary>
        /// Set by the constructor only when the dialog context is PrintStyleEditor, and returned by
        /// GetPrintStyleEditorInstance so other code can reach the open editor.
        /// </summary>
        static MultiEditPropertySheet s_printStyleEditorInstance = null;
        /// <summary>
        /// In the PrintStyleEditor context, SetPaperSizePrinter releases the printer held here
        /// before storing a new one, so the form treats itself as the holder of this object in that
        /// context.
        /// </summary>
        IPrinter    m_psPrinter;            // PS printer object
        string      m_lastUsedPrnCfgPath;   // INTERNALUSE_-Last used .prn file. Used for populating MODEL/Levels/References in Print Workflow.
        string      m_lastUsedPrinterName;  // INTERNALUSE_-Last used Windows printer. Used for populating MODEL/Levels/References in Print Workflow.
        /// <summary>
        /// Stored exactly as passed to the constructor.
        /// </summary>
        List<ICadPrintDefinition> m_psCadPrintDefList;   // PS list of print definition CAD objects
        IPrintStyle m_printStyle;           // print style plot settings
        /// <summary>
        /// Decides which tabs and controls stay visible, the window title, the starting tab and
        /// whether context help is shown.
        /// </summary>
        CreatePrintStyleContext m_context;
        /// <summary>
        /// Comment says it is true when no fence is currently defined.
        /// </summary>
        bool m_isNotFenceDefined;           // true if fence is not currently defined
        SettingsAutoArea m_settingsAutoArea; // holds settings for AA options

        IList<PointMuSuPu> m_fencePoints;           // Autoarea alternate method to specify fence points for auto area
        /// <summary>
        /// Set to true while SetPaperSizePrinter runs DoPrinterChangedUpdates, and reset to false
        /// afterwards.
        /// </summary>
        bool m_updating;

        /// <summary>
        /// Filled by SetMSIcons in this fixed order: None, PlotShape, FromCell, FitMaster, FitAll,
        /// ElementRange, FencePoints. In the ModifyPrintDefinitions context the constructor moves
        /// each entry up, so the list must exist before that step.
        /// </summary>
        IList<IconToggle>  m_AAButtonsList;      // toggle group of autoarea buttons
        AutoAreaOption     m_lastSelectedAAOption;  // last button within the toggle group (autoarea buttons only)

        // Custom IconToggle Buttons to replace native buttons
        IconToggle                  m_buttonPenTableBrowse;
        /// <summary>
        /// These two toggles replace the pen table and design script browse buttons in SetMSIcons.
        /// They are kept so their tooltip text can be set.
        /// </summary>
        IconToggle                  m_buttonDesignScriptBrowse;

        /// <summary>
        /// Created in the constructor before SetMSIcons, which passes it to every
        /// ReplaceButtonWithIconToggle call.
        /// </summary>
        private ComponentResourceManager m_resourceMgr;      // resource manager for localized strings

        private IPrintStyleManager  m_styleMgr;                 // print styles manager
        private ListViewItem        m_lastSelectedListViewItem; // Holds the last selected list view item which includes the print style.
        private bool                m_printStylesReadOnly;      // Holds whether or not the printstyles were created intent to BaseIndependent will have be read only
        /// <summary>
        /// Makes AttachFormToMicroStation and DetachFormFromMicroStation act only once per state,
        /// so repeated calls neither attach twice nor detach a form that is not attached.
        /// </summary>
        private bool                m_attachedToMicroStation;
        /// <summary>
        /// Read from MS_PRINTSTYLE_IMPORTEXPORT with a default of true. When false in the print
        /// style contexts, the constructor hides the main menu strip and moves the content up.
        /// </summary>
        bool                        m_allowPrintStyleImportExport;
        /// <summary>
        /// Read from MS_PRINTSTYLE_EXPORT_SELECTED with a default of false.
        /// </summary>
        bool                        m_exportSelectedPrintStyle;
        /// <summary>
        /// Beyond help wiring, this value decides whether a replaced printer is released and
        /// whether the form registers as the static editor instance and subscribes to design file
        /// events.
        /// </summary>
        private CreatePrintStyleDialogContext m_dialogContext;  // Specifies from where the dialog is opened - PrintOrganizer form or PrintStylesEditor dialog.
        #endregion

        #region Controls
        private IContainer components;
        private TabPage m_tabpageAttributes;
        private DataGridView m_custAttribSet;
        private TabPage m_tabpageDisplay;
        private TabPage m_tabpageAutoArea;
        private LinkLabel m_linkLabelFencePoints;
        private LinkLabel m_linkLabelFitAll;
        private LinkLabel m_linkLabelFitMaster;
        private LinkLabel m_linkLabelElementRange;
        private LinkLabel m_linkLabelPlotShape;
        private Label m_labelFenceCreationMethods;
        private TabPage m_tabpageMain;
        private GroupBox groupboxResymFiles;
        private Button m_btnPenTableFileBrowse;
        private TextBox m_textboxPenTableFile;
        private Label m_labelPenTableFile;
        private TextBox m_textboxDesignScriptFile;
        private Label m_labelDesignScriptFile;
        private GroupBox m_groupboxLayout;
        private TextBox m_textboxRotation;
        private Label m_labelRotation;
        private TextBox m_textboxSizeScale;
        private ComboBox m_comboboxUnits;
        private Label m_labelUnits;
        private TextBox m_textboxOriginY;
        private TextBox m_textboxOriginX;
        private TextBox m_textboxSizeScaleY;
        private TextBox m_textboxSizeScaleX;
        private Label m_labelSizeScale;
        private GroupBox m_groupboxPaperSettings;
        private Label m_labelOrientation;
        private ComboBox m_comboboxOrientation;
        private ComboBox m_comboboxPaperSize;
        private Label m_labelPaperSize;
        private CheckBox m_checkboxFullSheet;
        private GroupBox m_groupboxAreaSettings;
        private ComboBox m_comboboxModel;
        private Label m_labelModel;
        private CheckBox m_checkboxPrintTo3d;
        private CheckBox m_checkboxRasterized;
        private ComboBox m_comboboxView;
        private ComboBox m_comboboxPrintArea;
        private Label m_labelPrintArea;
        private Label m_labelView;
        private ComboBox m_comboboxViewgroup;
        private Label m_labelViewgroup;
        private TabControl m_tabControl;
        private GroupBox m_sizeAndScaleGroupBox;
        private GroupBox m_originGroupBox;
        private RadioButton m_originSpecifyRadioButton;
        private RadioButton m_originCenterRadioButton;
        private Label m_custAttribSetLabel;
        private Label m_custAttribDelete;
        private DataGridView m_custAttribRemove;
        private Button m_btnOk;
        private Button m_btnCancel;
        private DataGridViewTextBoxColumn m_custAttribNameCol;
        private DataGridViewTextBoxColumn m_custAttribValueCol;
        private CheckBox m_dispFence;
        private CheckBox m_dispBorder;
        private CheckBox m_dispUseViewBkgClr;
        private CheckBox m_dispApplyColorMode;
        private CheckBox m_dispBrokenAssoc;
        private CheckBox m_dispTransparency;
        private CheckBox m_dispTextNodes;
        private CheckBox m_dispText;
        private CheckBox m_dispTags;
        private CheckBox m_dispPoints;
        private CheckBox m_dispPatterns;
        private CheckBox m_dispLineWeights;
        private CheckBox m_dispLineStyles;
        private CheckBox m_dispLevelOverrides;
        private CheckBox m_dispFill;
        private CheckBox m_dispFastCurves;
        private CheckBox m_dispFastCells;
        private CheckBox m_dispDisplayset;
        private CheckBox m_dispDataFields;
        private CheckBox m_dispDimensions;
        private CheckBox m_dispConstructions;
        private CheckBox m_dispClipVolume;
        private CheckBox m_dispClipFront;
        private CheckBox m_dispClipBack;
        private TabPage m_tabpageGeneral;
        private GroupBox m_groupBoxWorkspace;
        private Label m_labelUserWorkspace;
        private Label m_labelProjectWorkspace;
        private GroupBox m_groupBoxColorOptions;
        private Label m_labelColorMode;
        private ComboBox m_comboBoxColorMode;
        private GroupBox m_groupBoxRasterOptions;
        private CheckBox m_checkBoxPrintRasterImages;
        private GroupBox m_groupBoxRasterQuality;
        private NumericUpDown m_spinQualityFactor;
        private CheckBox m_checkBoxUpdateFromDesignFile;
        private CheckBox m_checkBoxQualityFactor;
        private RadioButton m_originUnspecified;
        private DataGridViewTextBoxColumn m_custAttribRemoveNameCol;
        private GroupBox m_groupBoxRasterColor;
        private CheckBox m_checkBoxContrast;
        private CheckBox m_checkBoxBrightness;
        private NumericUpDown m_spinContrast;
        private NumericUpDown m_spinBrightness;
        private CheckBox m_checkBoxPrintMonochoromeRasterAsIs;
        private CheckBox m_checkBoxPrintRasterInGrayscale;
        private LinkLabel m_linkLabelFromCell;
        private Label m_labelAutoAreaNone;
        private GroupBox m_groupBoxMultiPrintDefsForModels;
        private ToolTip m_toolTip;
        private CheckBox m_checkBoxClearPenTable;
        private CheckBox m_checkBoxUpdateName;
        private ComboBox m_comboBoxPrintDefsFromModels;
        private DataGridView m_PrintDefsFromModelsList;
        private DataGridViewTextBoxColumn m_colEnterModelNames;
        private Button m_btnFromCell;
        private Button m_btnAutoAreaNone;
        private Button m_btnFencePoints;
        private Button m_btnFitAll;
        private Button m_btnFitMaster;
        private Button m_btnElementRange;
        private Button m_btnPlotShape;
        private TextBox m_textBoxBorderComment;
        private Label label1;
        /// <summary>
        /// In non-ModifyPrintDefinitions contexts this box is sized like the viewgroup combo box
        /// and put into the slot the viewgroup combo box leaves, so the layout keeps no gap.
        /// </summary>
        private TextBox m_dummytextboxViewgroup;
        private Panel m_printStylesPanel;
        private ToolStrip m_toolStrip;
        private ToolStripButton m_styleNew;
        private ToolStripButton m_styleSave;
        private ToolStripButton m_styleCopy;
        private ToolStripButton m_styleDelete;
        private ListView m_printStylesList;
        private TabPage m_tabPagePrinter;
        private ImageList m_imageList;
        private Button m_btnPrntConfigFilenameBrowse;
        private TextBox m_textboxPrntConfigFilename;
        private Label m_labelConfigFilename;
        private ComboBox m_comboboxWindowsPrinterName;
        private Label m_labelWindowsPrinterName;
        private ColumnHeader m_printStyleCol;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem defaultPrintStyleToolStripMenuItem;
        private ToolStripButton m_styleMakeDefault;
        private ComboBox m_comboBoxProjectWorkspace;
        private ComboBox m_comboBoxUserWorkspace;
        private ToolStripMenuItem renameToolStripMenuItem;
        private CheckBox m_checkBoxClearProjectWorkspace;
        private CheckBox m_checkBoxClearUserWorkspace;
        private ComboBox m_comboBoxSizeScale;
        private ComboBox m_comboboxAlignment;
        private Label m_labelAlignment;
        private ComboBox m_comboboxMirror;
        private Label m_labelMirror;
        private MenuStrip m_mainMenuStrip;
        private ToolStripMenuItem m_menuFile;
        private ToolStripMenuItem m_menuItemImportXML;
        private ToolStripMenuItem m_menuItemExportXML;
        private CheckBox m_checkBoxClearDesignScript;
        private Button m_btnDesignScriptFileBrowse;
        private TabPage m_tabpageLevels;
        private Label m_labelPrintLevels;
        private Label m_labelPrintLevelHelp;
        /// <summary>
        /// Gets its three columns (level, file reference, on/off) in InitializeLevelsPage.
        /// </summary>
        private Controls.EditableListViewControl m_elvPrintlevels;
        private TabPage m_tabpageReferenceFiles;
        private Panel m_panelLevelsEditableListViewControl;
        private Panel m_panelReferencesEditableListViewControl;
        /// <summary>
        /// Gets its two columns (file reference, on/off) in InitializeReferencesPage.
        /// </summary>
        private Controls.EditableListViewControl m_elvPrintReferences;
        private Label m_labelPrintReferenceHelp;
        private Label m_labelPrintReferences;
        private CheckBox m_checkboxClearLevels;
        private CheckBox m_checkboxClearReferences;
        private Label m_labelPrintLevelHelp2;
        private Label m_labelPrintReferenceHelp2;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="psPrinter">Printer</param>
        /// <param name="psCadPrintDefList">Print Definitions</param>
        /// <param name="printStyle">Print Style</param>
        /// <param name="context">Context</param>
        /// <param name="dialogContext">The context from where the dialog is opened - PrintOrganizer form or PrintStylesEditor dialog.</param>
        public MultiEditPropertySheet(IPrinter psPrinter, List<ICadPrintDefinition> psCadPrintDefList, IPrintStyle printStyle, CreatePrintStyleContext context, CreatePrintStyleDialogContext dialogContext)
            {
            // Every step below reads, moves or hides designer-created controls, so this call has
            // to come first.
            InitializeComponent();

            m_dialogContext = dialogContext;
            // Only the PrintOrganizerForm context hooks the HelpRequested handler, and only
            // PrintStyleEditor registers a help file and topic on the base class. Any other dialog
            // context gets neither.
            if (m_dialogContext == CreatePrintStyleDialogContext.PrintOrganizerForm)
                this.HelpRequested += new HelpEventHandler(this.MultiEditPropertySheet_HelpRequested);
            else if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor)
                base.SetHelpInfo(Utilities.GetChmFile(), "PrintOrganizerPrintStyleEditorDialog");

            // Both flags are read before the layout code below, which depends on the import/export
            // flag when deciding whether to hide the menu strip.
            m_allowPrintStyleImportExport = Utilities.GetConfigVarBoolValue("MS_PRINTSTYLE_IMPORTEXPORT", true);
            m_exportSelectedPrintStyle = Utilities.GetConfigVarBoolValue("MS_PRINTSTYLE_EXPORT_SELECTED", false);

            m_resourceMgr = new ComponentResourceManager(typeof(MultiEditPropertySheet));

            // Both strips share one renderer instance instead of each creating its own.
            m_contextMenuStrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;
            m_toolStrip.Renderer = BentleyToolStripProfessionalRenderer.SharedInstance;

            m_psPrinter = psPrinter;
            m_psCadPrintDefList = psCadPrintDefList;
            m_context = context;

            // Get rid of the tab pages we don't need
            m_tabControl.TabPages.Remove(m_tabpageAttributes);

            // When definitions are being created the dialog opens on the Auto Area tab. Every
            // other context opens on the main tab. The calls that follow set the title, add the
            // level and reference columns, load data, and create the icon toggles that the layout
            // code below depends on.
            if (context == CreatePrintStyleContext.CreatePrintDefinitions)
                m_tabControl.SelectedTab = m_tabpageAutoArea;
            else
                m_tabControl.SelectedTab = m_tabpageMain;

            // set the title
            SetTitle();

            // Initialize pages
            InitializePages();

            // populate all the data
            PopulateData();

            // Set MS icons for various controls
            SetMSIcons();

            // For the ModifyPrintDef and CreatePrintDef contexts
            if(context == CreatePrintStyleContext.CreatePrintDefinitions ||
               context == CreatePrintStyleContext.ModifyPrintDefinitions)
                {
                // remove controls from view that don't apply to intent level
                m_labelSizeScale.Hide();

                // The size/scale text boxes are both hidden and emptied in the definition
                // contexts, so they hold no value that is not shown.
                m_textboxSizeScaleX.Hide();
                m_textboxSizeScaleX.Text = "";
                m_textboxSizeScaleY.Hide();
                m_textboxSizeScaleY.Text = "";
                m_textboxSizeScale.Hide();
                m_textboxSizeScale.Text = "";
                }

            //  For the ModifyPrintDef context
            if(context == CreatePrintStyleContext.ModifyPrintDefinitions)
                {
                // remove controls from view that don't apply to print def level
                m_groupBoxMultiPrintDefsForModels.Hide();
                // The height is captured before the box shrinks to 1 pixel. Every auto area
                // control below is then moved up by that captured height. For example, a 90 pixel
                // group box makes each label, toggle and link label's Top drop by 90, which closes
                // the gap the hidden box leaves.
                int heightGroupBoxMultiPrintDef = m_groupBoxMultiPrintDefsForModels.Height;
                m_groupBoxMultiPrintDefsForModels.Height = 1;

                // Move all AA controls up by the height of the GroupBox
                m_labelFenceCreationMethods.Top -= heightGroupBoxMultiPrintDef;
                // The toggles replaced the original auto area buttons in SetMSIcons, so the
                // toggles, not the designer buttons, are what get moved.
                foreach (IconToggle button  in m_AAButtonsList)
                    button.Top   -= heightGroupBoxMultiPrintDef;

                m_labelAutoAreaNone.Top       -= heightGroupBoxMultiPrintDef;
                m_linkLabelPlotShape.Top      -= heightGroupBoxMultiPrintDef;
                m_linkLabelFromCell.Top       -= heightGroupBoxMultiPrintDef;
                m_linkLabelFitMaster.Top      -= heightGroupBoxMultiPrintDef;
                m_linkLabelFitAll.Top         -= heightGroupBoxMultiPrintDef;
                m_linkLabelElementRange.Top   -= heightGroupBoxMultiPrintDef;
                m_linkLabelFencePoints.Top    -= heightGroupBoxMultiPrintDef;
                }

            // For every context except ModifyPrintDefinitions, the view combo box becomes editable
            // and its text edits count as property changes. Three replacements then chain: view
            // controls take the viewgroup slot, viewgroup controls take the model slot, and the
            // dummy box fills the slot the viewgroup combo box leaves.
            if (m_context != CreatePrintStyleContext.ModifyPrintDefinitions)
                {
                m_comboboxView.DropDownStyle = ComboBoxStyle.DropDown;
                m_comboboxView.TextChanged += GenericPropertyChanged;

                // "replace" viewgroup with view
                Utilities.ReplaceControl(m_labelViewgroup, m_labelView);
                Utilities.ReplaceControl(m_comboboxViewgroup, m_comboboxView);

                // "replace" model with viewgroup
                Utilities.ReplaceControl(m_labelModel, m_labelViewgroup);
                Utilities.ReplaceControl(m_comboboxModel, m_comboboxViewgroup);
                
                // "remove" model ... which just means put something in the "blank space"
                m_dummytextboxViewgroup.Size = m_comboboxViewgroup.Size;
                // The dummy box gets the combo box's size just before this call, so it fills
                // exactly the space left behind.
                Utilities.ReplaceControl(m_comboboxViewgroup, m_dummytextboxViewgroup);
                } // not ModifyPrintDefinitions

            // In the print style contexts the paper size becomes editable text and the OK/Cancel
            // row is removed. The form shrinks by the button height plus its bottom margin, and by
            // the menu strip height too if import/export is off. For example, a 23 pixel button
            // with a 3 pixel margin and a 24 pixel menu with no margin shrink the form by 50.
            if (context == CreatePrintStyleContext.CreatePrintStyle ||
                context == CreatePrintStyleContext.ModifyPrintStyle)
                {
                m_comboboxPaperSize.DropDownStyle = ComboBoxStyle.DropDown;
                m_comboboxPaperSize.TextChanged += GenericPropertyChanged;

                // Measured before the buttons are hidden, using the OK button's height and bottom
                // margin.
                int nYShift = m_btnOk.Height + m_btnOk.Margin.Bottom;

                m_btnOk.Hide();
                m_btnCancel.Hide();

                if(!m_allowPrintStyleImportExport)
                    {
                    m_mainMenuStrip.Hide();
                    // The panel and tab control move up by the menu's height plus bottom margin,
                    // and the same amount is added to the total height reduction.
                    int nShift = m_mainMenuStrip.Height + m_mainMenuStrip.Margin.Bottom;
                    m_printStylesPanel.Top -= nShift;
                    m_tabControl.Top -= nShift;

                    nYShift += nShift;
                    }

                this.Height -= nYShift;

                // Icon state is set from whether a current print style item exists before
                // LoadPrintStyles fills the list.
                EnableDisablePrintStyleIcons(null != CurrPrintStyleItem);
                LoadPrintStyles();
                }

            else
                {
                // Shift the dialog contents left
                int nWidthShift = m_printStylesPanel.Width;
                // In the definition contexts the style panel's width and the menu strip's height
                // become the left and up shifts for the tab control and the amounts the form
                // shrinks by.
                int nHeightShift = m_mainMenuStrip.Height + m_mainMenuStrip.Margin.Bottom;

                m_printStylesPanel.Hide();
                m_mainMenuStrip.Hide();

                // Printer settings are edited only in the print style contexts, so the Printer tab
                // is removed here.
                m_tabControl.TabPages.Remove(m_tabPagePrinter);

                m_tabControl.Left -= nWidthShift;
                m_tabControl.Top -= nHeightShift;
                this.Width -= nWidthShift;
                this.Height -= nHeightShift;
                // In the constructor, the printStyle argument is read only in this branch, where
                // its CAD settings are loaded into the controls.
                GetCadSettings(printStyle);
                }

            // Only the print style editor registers itself as the static instance and listens for
            // design files opening and closing.
            if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor)
                {
                s_printStyleEditorInstance = this;
                App.GetInstance().MstnNewDesignFileEvent += MstnNewDesignFileHandler;
                }                
            } // MultiEditPropertySheet Constructor

        /// <summary>
        /// The help topic is shown only in the two definition contexts. The event is marked handled
        /// in every case, so default help processing does not run afterwards.
        /// </summary>
        private void MultiEditPropertySheet_HelpRequested(Object sender, HelpEventArgs hlpevent)
        {
            if(m_context == CreatePrintStyleContext.CreatePrintDefinitions ||
                m_context == CreatePrintStyleContext.ModifyPrintDefinitions)
                Utilities.ShowDialogHelp(this, "PrintOrganizerMultiEditPropertySheet");
            hlpevent.Handled = true;

        }

        /// <summary>
        /// Each of the two page setups adds its columns and subscribes to DataChangedEvent.
        /// UninitializePages removes those subscriptions.
        /// </summary>
        private void InitializePages()
            {
            InitializeLevelsPage();
            InitializeReferencesPage();
            }

        private void UninitializePages()
            {
            UninitializeLevelsPage();
            UninitializeReferencesPage();
            }

        private void InitializeLevelsPage()
            {
            // The level list is split into fifteenths: 6 for level, 6 for file reference and 3 for
            // on/off. A 452 pixel control gives 30 per unit, so the columns are 180, 180 and 90,
            // and the 2 pixels lost to integer division stay unused.
            int columnWidth = m_elvPrintlevels.Width/15;

            // Add columns
            Controls.ELVComboBoxColumn levelNameColumn = new Controls.ELVComboBoxColumn();
            // The combo column's source is a list of lists. Level names and level filter names are
            // each added as a separate inner list, and only when non-empty, so it can hold zero,
            // one or two lists.
            IList<IList<string>> lvLevelNames = new List<IList<string>>();
            IList<string> levelNames = CadProvider.GetLevelNamesForActiveModel(false, true);
            IList<string> levelFilters = App.PrintManager.GetLevelFilterNamesFromActiveDgn();
            levelNameColumn.Name = LocalizableStrings.LABEL_ColumnHeaderLevel;
            levelNameColumn.Id = 1;
            // New rows start with "*" in the level and file reference columns and the localized On
            // text in the on/off column.
            levelNameColumn.NewItemValue = "*";
            levelNameColumn.Width = columnWidth * 6;
            levelNameColumn.DropDownStyle = ComboBoxStyle.DropDown;
            if( 0 < levelNames.Count )
                {
                lvLevelNames.Add(levelNames);
                }

            if( 0 < levelFilters.Count )
                {
                lvLevelNames.Add(levelFilters);
                }

            levelNameColumn.DataSource = lvLevelNames;
            m_elvPrintlevels.AddColumn(levelNameColumn);

            Controls.ELVTextBoxColumn fileReferenceColumn = new Controls.ELVTextBoxColumn();
            fileReferenceColumn.Name = LocalizableStrings.LABEL_ColumnHeaderFileReference;
            fileReferenceColumn.Id = 2;
            fileReferenceColumn.NewItemValue = "*";
            fileReferenceColumn.Width = columnWidth * 6;
            m_elvPrintlevels.AddColumn(fileReferenceColumn);

            Controls.ELVComboBoxColumn onOffTextColumn = new Controls.ELVComboBoxColumn();
            IList<IList<string>> lvOnOff = new List<IList<string>>();
            IList<string> onOffText = new List<string>();
            onOffTextColumn.Name = LocalizableStrings.LABEL_ColumnHeaderOnOff;
            onOffTextColumn.Id = 3;
            onOffTextColumn.NewItemValue = LocalizableStrings.LABEL_On;
            onOffTextColumn.Width = columnWidth * 3;
            onOffText.Add(LocalizableStrings.LABEL_On);
            onOffText.Add(LocalizableStrings.LABEL_Off);
            lvOnOff.Add(onOffText);
            onOffTextColumn.DataSource = lvOnOff;
            m_elvPrintlevels.AddColumn(onOffTextColumn);

            // Any edit in the level list goes to the same change handler as the other property
            // controls.
            m_elvPrintlevels.DataChangedEvent += GenericPropertyChanged;
            }

        private void UninitializeLevelsPage()
            {
            // Removes the handler added in InitializeLevelsPage so later list edits no longer
            // report changes.
            m_elvPrintlevels.DataChangedEvent -= GenericPropertyChanged;
            }

        private void InitializeReferencesPage()
            {
            // The references list uses thirds: two for file reference and one for on/off. A 301
            // pixel control gives 100 per unit, so the columns are 200 and 100.
            int columnWidth = m_elvPrintReferences.Width / 3;

            // Add columns.
            Controls.ELVTextBoxColumn fileReferenceColumn = new Controls.ELVTextBoxColumn();
            fileReferenceColumn.Name = LocalizableStrings.LABEL_ColumnHeaderFileReference;
            fileReferenceColumn.Id = 1;
            fileReferenceColumn.NewItemValue = "*";
            fileReferenceColumn.Width = columnWidth * 2;
            m_elvPrintReferences.AddColumn(fileReferenceColumn);

            Controls.ELVComboBoxColumn onOffTextColumn = new Controls.ELVComboBoxColumn();
            IList<IList<string>> lvOnOff = new List<IList<string>>();
            IList<string> onOffText = new List<string>();
            onOffTextColumn.Name = LocalizableStrings.LABEL_ColumnHeaderOnOff;
            onOffTextColumn.Id = 2;
            onOffTextColumn.NewItemValue = LocalizableStrings.LABEL_On;
            onOffTextColumn.Width = columnWidth;
            onOffText.Add(LocalizableStrings.LABEL_On);
            onOffText.Add(LocalizableStrings.LABEL_Off);
            lvOnOff.Add(onOffText);
            onOffTextColumn.DataSource = lvOnOff;
            m_elvPrintReferences.AddColumn(onOffTextColumn);

            // Edits in the reference list report through the same change handler as the level
            // list.
            m_elvPrintReferences.DataChangedEvent += GenericPropertyChanged;
            }

        private void UninitializeReferencesPage()
            {
            m_elvPrintReferences.DataChangedEvent -= GenericPropertyChanged;
            }

        #endregion

        #region Form Management
        /// <summary>
        /// Returns the open print style editor, if any.
        /// </summary>
        public static MultiEditPropertySheet GetPrintStyleEditorInstance()
            {
            // Returns whatever the constructor last stored; it is null until a
            // PrintStyleEditor-context sheet has been created.
            return s_printStyleEditorInstance;
            }

        private void SaveFormSizesToPeristentSettings()
            {
            // Only the location is saved, and only when the form is shown and not minimized,
            // because a minimized window reports a position that is not where it would be
            // restored.
            if (this.Visible && this.WindowState != FormWindowState.Minimized)
                {
                App app = App.GetInstance();
                app.PersistentSettings.SetIntValue("PrintStyleEditorWindowLeft", this.Location.X);
                app.PersistentSettings.SetIntValue("PrintStyleEditorWindowTop", this.Location.Y);
                }
            }

        private void UpdateFormSizesFromPeristentSettings()
            {
            App app = App.GetInstance();
            // The current position is the fallback, so a missing stored value leaves the form
            // where it already is.
            this.Left = app.PersistentSettings.GetIntValue("PrintStyleEditorWindowLeft", this.Left);
            this.Top = app.PersistentSettings.GetIntValue("PrintStyleEditorWindowTop", this.Top);
            }

        /// <summary>
        /// The flag makes repeat calls do nothing, so the form is attached under the
        /// PrintStyleEditor name only once.
        /// </summary>
        private void AttachFormToMicroStation(bool useMicroStationPositioning)
            {
            if (!m_attachedToMicroStation)
                {
                AttachAsTopLevelForm(App.GetInstance(), useMicroStationPositioning, "PrintStyleEditor");
                m_attachedToMicroStation = true;
                }
            }

        private void DetachFormFromMicroStation()
            {
            // Detaches only when attached, then clears the flag so a later attach can happen
            // again.
            if (m_attachedToMicroStation)
                {
                DetachFromMicroStation();
                m_attachedToMicroStation = false;
                }
            }

        public void ShowAsTopLevelForm()
            {
            // Attaches without MicroStation positioning before showing, so the form is already
            // attached when it first appears.
            AttachFormToMicroStation(false);
            this.Show();
            }

        /// <summary>
        /// Sets the printer used for paper sizes and refreshes the dependent controls.
        /// </summary>
        /// <param name="psPrinter">Printer</param>
        public void SetPaperSizePrinter(IPrinter psPrinter)
            {
            // A null printer is ignored and the current one stays in use.
            if (psPrinter == null)
                return;

            if (m_dialogContext == CreatePrintStyleDialogContext.PrintStyleEditor && m_psPrinter != null)
                m_psPrinter.Release();

            m_psPrinter = psPrinter;
            // m_updating is true for the whole refresh that follows the printer change.
            m_updating = true;
            DoPrinterChangedUpdates(true);
            m_updating = false;
            }

        public void MstnNewDesignFileHandler(AddIn sender, AddIn.NewDesignFileEventArgs eventArgs)
            {
            // Before a design file closes, pending edits are saved through DoSave(null, true) and
            // nothing more is done for that event.
            if (eventArgs.WhenCode == AddIn.NewDesignFileEventArgs.When.BeforeClose)
                {
                // save pending edits before the design file closes
                DoSave(null, true);
                return;
                }

            // After a file opens, the styles are reloaded and the icons disabled. With no styles
            // the tab control is hidden. Otherwise it is shown and the first style is selected.
            // Other event codes are ignored.
            if (AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == eventArgs.WhenCode)
                {
                LoadPrintStyles();
                EnableDisablePrintStyleIcons(false);

                if (m_printStylesList.Items.Count <= 0)
                    {
                    m_tabControl.Hide();
                    return;
                    }

                m_tabControl.Show();
                m_printStylesList.Select();
                m_printStylesList.Items[0].Selected = true;
                }
            }

        private void SetTitle()
            {
            // ModifyPrintDefinitions and CreatePrintDefinitions each get their own title. Both
            // print style contexts fall through to the define print styles title.
            if (m_context == CreatePrintStyleContext.ModifyPrintDefinitions)
                {
                this.Text = LocalizableStrings.LABEL_ModifyProperties;
                return;
                }

            if (m_context == CreatePrintStyleContext.CreatePrintDefinitions)
                {
                this.Text = LocalizableStrings.LABEL_CreatePrintDefOptionsTitle;
                return;
                }

            this.Text = LocalizableStrings.LABEL_DefinePrintStyles;
            }

        private void SetMSIcons()
            {
            // Browse buttons use 16x16 images and auto area buttons use 24x24. The tool strip
            // images use its ImageScalingSize.
            Size smallSize = new Size(16, 16);
            Size largeSize = new Size(24, 24);

            m_btnPenTableFileBrowse.Image = Utilities.GetNamedImage("Browse", smallSize);
            m_btnDesignScriptFileBrowse.Image = Utilities.GetNamedImage("Browse", smallSize);

            // autoarea buttons
            m_btnAutoAreaNone.Image = Utilities.GetNamedImage("FenceClear", largeSize);
            m_btnElementRange.Image = Utilities.GetNamedImage("FenceFromRange", largeSize);
            m_btnPlotShape.Image = Utilities.GetNamedImage("FenceFromShape", largeSize);
            m_btnFromCell.Image = Utilities.GetNamedImage("FenceFromCell", largeSize);
            m_btnFitAll.Image = Utilities.GetNamedImage("FenceFromMasterRefs", largeSize);
            m_btnFitMaster.Image = Utilities.GetNamedImage("FenceFromModel", largeSize);
            m_btnFencePoints.Image = Utilities.GetNamedImage("FenceFromPoints", largeSize);

            // replace the autoarea buttons with a toggle group
            IconToggle toggle = null;
            m_AAButtonsList = new List<IconToggle>();
            // Each designer button is swapped for an IconToggle wired to its own click handler.
            // The order of these calls sets the order of m_AAButtonsList.
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnAutoAreaNone, m_btnAutoAreaNone_Clicked);
            m_AAButtonsList.Add(toggle);
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnPlotShape, m_btnAutoAreaShape_Clicked);
            m_AAButtonsList.Add(toggle);
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFromCell, m_btnAutoAreaCell_Clicked);
            m_AAButtonsList.Add(toggle);
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFitMaster, m_btnAutoAreaFitMaster_Clicked);
            m_AAButtonsList.Add(toggle);
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFitAll, m_btnAutoAreaFitAll_Clicked);
            m_AAButtonsList.Add(toggle);
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnElementRange, m_btnAutoAreaElementRange_Clicked);
            m_AAButtonsList.Add(toggle);
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFencePoints, m_btnAutoAreaFencePoints_Clicked);
            m_AAButtonsList.Add(toggle);

            // browse buttons
            m_buttonPenTableBrowse = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnPenTableFileBrowse, btnPenTableFileBrowse_Click);
            m_buttonPenTableBrowse.CustomToolTipText = LocalizableStrings.LABEL_Browse;
            m_buttonDesignScriptBrowse = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnDesignScriptFileBrowse, btnDesignScriptFileBrowse_Click);
            m_buttonDesignScriptBrowse.CustomToolTipText = LocalizableStrings.LABEL_Browse;

            // print style tool strip
            Size toolStripImageSize = m_toolStrip.ImageScalingSize;
            m_styleNew.Image = Utilities.GetNamedImage("New", toolStripImageSize);
            m_styleSave.Image = Utilities.GetNamedImage("Save", toolStripImageSize);
            m_styleCopy.Image = Utilities.GetNamedImage("Copy", toolStripImageSize);
            m_styleDelete.Image = Utilities.GetNamedImage("Delete", toolStripImageSize);
            // The make-default icon is taken from image slot 2 of the list. Slot 0 is then
            // replaced with the named print style image.
            m_styleMakeDefault.Image = m_imageList.Images[2];

            m_imageList.Images[0] = Utilities.GetNamedImage("PrintStyle", smallSize);

            // printer configuration browse button
            m_btnPrntConfigFilenameBrowse.Image = Utilities.GetNamedImage("Browse", smallSize);
            // This toggle is kept only in a local variable, long enough to set its tooltip.
            IconToggle prntConfigBrowse = null;
            prntConfigBrowse = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnPrntConfigFilenameBrowse, btnPrntConfigFilenameBrowse_Click);
            prntConfigBrowse.CustomToolTipText = LocalizableStrings.LABEL_Browse;
            }
        #endregion
    } // end class MultiEditPropertySheet
} // end namespace
