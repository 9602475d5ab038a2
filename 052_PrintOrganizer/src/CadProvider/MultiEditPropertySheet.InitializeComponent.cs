/*
 * Builds the dialog's tab pages, group boxes, grids, print-style list and menus, applies localized
 * resources, and routes most value edits to GenericPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.MicroStation.WinForms;
using Bentley.DGNECPlugin;
using Bentley.Windowing;
using Bentley.ECObjects.Units;
using Application = System.Windows.Forms.Application;

namespace PrintOrganizer.CadProvider
  {
  partial class MultiEditPropertySheet : Adapter
  {
    /// <summary>
    /// Layout stays suspended on each container until all children and resources are applied. Most
    /// three-state checkboxes start Indeterminate.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiEditPropertySheet));
      this.m_tabpageAttributes = new System.Windows.Forms.TabPage();
      this.m_custAttribDelete = new System.Windows.Forms.Label();
      this.m_custAttribRemove = new System.Windows.Forms.DataGridView();
      this.m_custAttribRemoveNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.m_custAttribSetLabel = new System.Windows.Forms.Label();
      this.m_custAttribSet = new System.Windows.Forms.DataGridView();
      this.m_custAttribNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.m_custAttribValueCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.m_tabpageDisplay = new System.Windows.Forms.TabPage();
      this.m_textBoxBorderComment = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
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
      this.m_tabpageAutoArea = new System.Windows.Forms.TabPage();
      this.m_btnFromCell = new System.Windows.Forms.Button();
      this.m_groupBoxMultiPrintDefsForModels = new System.Windows.Forms.GroupBox();
      this.m_PrintDefsFromModelsList = new System.Windows.Forms.DataGridView();
      this.m_colEnterModelNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.m_comboBoxPrintDefsFromModels = new System.Windows.Forms.ComboBox();
      this.m_btnAutoAreaNone = new System.Windows.Forms.Button();
      this.m_labelAutoAreaNone = new System.Windows.Forms.Label();
      this.m_btnFencePoints = new System.Windows.Forms.Button();
      this.m_linkLabelFromCell = new System.Windows.Forms.LinkLabel();
      this.m_btnFitAll = new System.Windows.Forms.Button();
      this.m_linkLabelFencePoints = new System.Windows.Forms.LinkLabel();
      this.m_btnFitMaster = new System.Windows.Forms.Button();
      this.m_linkLabelFitAll = new System.Windows.Forms.LinkLabel();
      this.m_btnElementRange = new System.Windows.Forms.Button();
      this.m_btnPlotShape = new System.Windows.Forms.Button();
      this.m_linkLabelFitMaster = new System.Windows.Forms.LinkLabel();
      this.m_linkLabelElementRange = new System.Windows.Forms.LinkLabel();
      this.m_linkLabelPlotShape = new System.Windows.Forms.LinkLabel();
      this.m_labelFenceCreationMethods = new System.Windows.Forms.Label();
      this.m_tabpageMain = new System.Windows.Forms.TabPage();
      this.groupboxResymFiles = new System.Windows.Forms.GroupBox();
      this.m_btnDesignScriptFileBrowse = new System.Windows.Forms.Button();
      this.m_checkBoxClearDesignScript = new System.Windows.Forms.CheckBox();
      this.m_checkBoxClearPenTable = new System.Windows.Forms.CheckBox();
      this.m_btnPenTableFileBrowse = new System.Windows.Forms.Button();
      this.m_textboxPenTableFile = new System.Windows.Forms.TextBox();
      this.m_labelPenTableFile = new System.Windows.Forms.Label();
      this.m_textboxDesignScriptFile = new System.Windows.Forms.TextBox();
      this.m_labelDesignScriptFile = new System.Windows.Forms.Label();
      this.m_groupboxLayout = new System.Windows.Forms.GroupBox();
      this.m_comboboxAlignment = new System.Windows.Forms.ComboBox();
      this.m_originGroupBox = new System.Windows.Forms.GroupBox();
      this.m_originUnspecified = new System.Windows.Forms.RadioButton();
      this.m_originSpecifyRadioButton = new System.Windows.Forms.RadioButton();
      this.m_originCenterRadioButton = new System.Windows.Forms.RadioButton();
      this.m_textboxOriginX = new System.Windows.Forms.TextBox();
      this.m_textboxOriginY = new System.Windows.Forms.TextBox();
      this.m_labelAlignment = new System.Windows.Forms.Label();
      this.m_textboxRotation = new System.Windows.Forms.TextBox();
      this.m_comboboxMirror = new System.Windows.Forms.ComboBox();
      this.m_labelMirror = new System.Windows.Forms.Label();
      this.m_labelRotation = new System.Windows.Forms.Label();
      this.m_comboboxUnits = new System.Windows.Forms.ComboBox();
      this.m_labelUnits = new System.Windows.Forms.Label();
      this.m_sizeAndScaleGroupBox = new System.Windows.Forms.GroupBox();
      this.m_comboBoxSizeScale = new System.Windows.Forms.ComboBox();
      this.m_labelSizeScale = new System.Windows.Forms.Label();
      this.m_textboxSizeScale = new System.Windows.Forms.TextBox();
      this.m_textboxSizeScaleX = new System.Windows.Forms.TextBox();
      this.m_textboxSizeScaleY = new System.Windows.Forms.TextBox();
      this.m_groupboxPaperSettings = new System.Windows.Forms.GroupBox();
      this.m_labelOrientation = new System.Windows.Forms.Label();
      this.m_comboboxOrientation = new System.Windows.Forms.ComboBox();
      this.m_comboboxPaperSize = new System.Windows.Forms.ComboBox();
      this.m_labelPaperSize = new System.Windows.Forms.Label();
      this.m_checkboxFullSheet = new System.Windows.Forms.CheckBox();
      this.m_groupboxAreaSettings = new System.Windows.Forms.GroupBox();
      this.m_dummytextboxViewgroup = new System.Windows.Forms.TextBox();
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
      this.m_tabpageGeneral = new System.Windows.Forms.TabPage();
      this.m_checkBoxUpdateName = new System.Windows.Forms.CheckBox();
      this.m_checkBoxUpdateFromDesignFile = new System.Windows.Forms.CheckBox();
      this.m_groupBoxRasterOptions = new System.Windows.Forms.GroupBox();
      this.m_groupBoxRasterQuality = new System.Windows.Forms.GroupBox();
      this.m_checkBoxQualityFactor = new System.Windows.Forms.CheckBox();
      this.m_spinQualityFactor = new System.Windows.Forms.NumericUpDown();
      this.m_groupBoxRasterColor = new System.Windows.Forms.GroupBox();
      this.m_checkBoxContrast = new System.Windows.Forms.CheckBox();
      this.m_checkBoxBrightness = new System.Windows.Forms.CheckBox();
      this.m_spinContrast = new System.Windows.Forms.NumericUpDown();
      this.m_spinBrightness = new System.Windows.Forms.NumericUpDown();
      this.m_checkBoxPrintMonochoromeRasterAsIs = new System.Windows.Forms.CheckBox();
      this.m_checkBoxPrintRasterInGrayscale = new System.Windows.Forms.CheckBox();
      this.m_checkBoxPrintRasterImages = new System.Windows.Forms.CheckBox();
      this.m_groupBoxColorOptions = new System.Windows.Forms.GroupBox();
      this.m_comboBoxColorMode = new System.Windows.Forms.ComboBox();
      this.m_labelColorMode = new System.Windows.Forms.Label();
      this.m_groupBoxWorkspace = new System.Windows.Forms.GroupBox();
      this.m_checkBoxClearProjectWorkspace = new System.Windows.Forms.CheckBox();
      this.m_checkBoxClearUserWorkspace = new System.Windows.Forms.CheckBox();
      this.m_comboBoxProjectWorkspace = new System.Windows.Forms.ComboBox();
      this.m_comboBoxUserWorkspace = new System.Windows.Forms.ComboBox();
      this.m_labelProjectWorkspace = new System.Windows.Forms.Label();
      this.m_labelUserWorkspace = new System.Windows.Forms.Label();
      this.m_tabpageLevels = new System.Windows.Forms.TabPage();
      this.m_labelPrintLevelHelp2 = new System.Windows.Forms.Label();
      this.m_checkboxClearLevels = new System.Windows.Forms.CheckBox();
      this.m_panelLevelsEditableListViewControl = new System.Windows.Forms.Panel();
      this.m_elvPrintlevels = new PrintOrganizer.Controls.EditableListViewControl();
      this.m_labelPrintLevelHelp = new System.Windows.Forms.Label();
      this.m_labelPrintLevels = new System.Windows.Forms.Label();
      this.m_tabpageReferenceFiles = new System.Windows.Forms.TabPage();
      this.m_labelPrintReferenceHelp2 = new System.Windows.Forms.Label();
      this.m_checkboxClearReferences = new System.Windows.Forms.CheckBox();
      this.m_panelReferencesEditableListViewControl = new System.Windows.Forms.Panel();
      this.m_elvPrintReferences = new PrintOrganizer.Controls.EditableListViewControl();
      this.m_labelPrintReferenceHelp = new System.Windows.Forms.Label();
      this.m_labelPrintReferences = new System.Windows.Forms.Label();
      this.m_tabPagePrinter = new System.Windows.Forms.TabPage();
      this.m_comboboxWindowsPrinterName = new System.Windows.Forms.ComboBox();
      this.m_labelWindowsPrinterName = new System.Windows.Forms.Label();
      this.m_btnPrntConfigFilenameBrowse = new System.Windows.Forms.Button();
      this.m_textboxPrntConfigFilename = new System.Windows.Forms.TextBox();
      this.m_labelConfigFilename = new System.Windows.Forms.Label();
      this.m_btnOk = new System.Windows.Forms.Button();
      this.m_btnCancel = new System.Windows.Forms.Button();
      this.m_toolTip = new System.Windows.Forms.ToolTip( components );
      this.m_printStylesPanel = new System.Windows.Forms.Panel();
      this.m_printStylesList = new System.Windows.Forms.ListView();
      this.m_printStyleCol = new System.Windows.Forms.ColumnHeader();
      this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.defaultPrintStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.m_imageList = new System.Windows.Forms.ImageList( this.components );
      this.m_toolStrip = new System.Windows.Forms.ToolStrip();
      this.m_styleNew = new System.Windows.Forms.ToolStripButton();
      this.m_styleSave = new System.Windows.Forms.ToolStripButton();
      this.m_styleCopy = new System.Windows.Forms.ToolStripButton();
      this.m_styleDelete = new System.Windows.Forms.ToolStripButton();
      this.m_styleMakeDefault = new System.Windows.Forms.ToolStripButton();
      this.m_mainMenuStrip = new System.Windows.Forms.MenuStrip();
      this.m_menuFile = new System.Windows.Forms.ToolStripMenuItem();
      this.m_menuItemImportXML = new System.Windows.Forms.ToolStripMenuItem();
      this.m_menuItemExportXML = new System.Windows.Forms.ToolStripMenuItem();
      this.m_tabpageAttributes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_custAttribRemove)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_custAttribSet)).BeginInit();
      this.m_tabpageDisplay.SuspendLayout();
      this.m_tabpageAutoArea.SuspendLayout();
      this.m_groupBoxMultiPrintDefsForModels.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_PrintDefsFromModelsList)).BeginInit();
      this.m_tabpageMain.SuspendLayout();
      this.groupboxResymFiles.SuspendLayout();
      this.m_groupboxLayout.SuspendLayout();
      this.m_originGroupBox.SuspendLayout();
      this.m_sizeAndScaleGroupBox.SuspendLayout();
      this.m_groupboxPaperSettings.SuspendLayout();
      this.m_groupboxAreaSettings.SuspendLayout();
      this.m_tabControl.SuspendLayout();
      this.m_tabpageGeneral.SuspendLayout();
      this.m_groupBoxRasterOptions.SuspendLayout();
      this.m_groupBoxRasterQuality.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_spinQualityFactor)).BeginInit();
      this.m_groupBoxRasterColor.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_spinContrast)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_spinBrightness)).BeginInit();
      this.m_groupBoxColorOptions.SuspendLayout();
      this.m_groupBoxWorkspace.SuspendLayout();
      this.m_tabpageLevels.SuspendLayout();
      this.m_panelLevelsEditableListViewControl.SuspendLayout();
      this.m_tabpageReferenceFiles.SuspendLayout();
      this.m_panelReferencesEditableListViewControl.SuspendLayout();
      this.m_tabPagePrinter.SuspendLayout();
      this.m_printStylesPanel.SuspendLayout();
      this.m_contextMenuStrip.SuspendLayout();
      this.m_toolStrip.SuspendLayout();
      this.m_mainMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_tabpageAttributes
      // 
      this.m_tabpageAttributes.Controls.Add( this.m_custAttribDelete );
      this.m_tabpageAttributes.Controls.Add( this.m_custAttribRemove );
      this.m_tabpageAttributes.Controls.Add( this.m_custAttribSetLabel );
      this.m_tabpageAttributes.Controls.Add( this.m_custAttribSet );
      resources.ApplyResources( this.m_tabpageAttributes, "m_tabpageAttributes" );
      this.m_tabpageAttributes.Name = "m_tabpageAttributes";
      this.m_tabpageAttributes.UseVisualStyleBackColor = true;
      // 
      // m_custAttribDelete
      // 
      resources.ApplyResources( this.m_custAttribDelete, "m_custAttribDelete" );
      this.m_custAttribDelete.Name = "m_custAttribDelete";
      // 
      // m_custAttribRemove
      // 
      this.m_custAttribRemove.AllowUserToResizeRows = false;
      this.m_custAttribRemove.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.m_custAttribRemove.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_custAttribRemove.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.m_custAttribRemoveNameCol} );
      resources.ApplyResources( this.m_custAttribRemove, "m_custAttribRemove" );
      this.m_custAttribRemove.Name = "m_custAttribRemove";
      this.m_custAttribRemove.RowHeadersVisible = false;
      this.m_custAttribRemove.RowTemplate.Height = 24;
      this.m_custAttribRemove.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      // 
      // m_custAttribRemoveNameCol
      // 
      resources.ApplyResources( this.m_custAttribRemoveNameCol, "m_custAttribRemoveNameCol" );
      this.m_custAttribRemoveNameCol.Name = "m_custAttribRemoveNameCol";
      // 
      // m_custAttribSetLabel
      // 
      resources.ApplyResources( this.m_custAttribSetLabel, "m_custAttribSetLabel" );
      this.m_custAttribSetLabel.Name = "m_custAttribSetLabel";
      // 
      // m_custAttribSet
      // 
      this.m_custAttribSet.AllowUserToResizeRows = false;
      this.m_custAttribSet.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.m_custAttribSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_custAttribSet.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.m_custAttribNameCol,
            this.m_custAttribValueCol} );
      resources.ApplyResources( this.m_custAttribSet, "m_custAttribSet" );
      this.m_custAttribSet.Name = "m_custAttribSet";
      this.m_custAttribSet.RowHeadersVisible = false;
      this.m_custAttribSet.RowTemplate.Height = 24;
      this.m_custAttribSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      // 
      // m_custAttribNameCol
      // 
      resources.ApplyResources( this.m_custAttribNameCol, "m_custAttribNameCol" );
      this.m_custAttribNameCol.Name = "m_custAttribNameCol";
      // 
      // m_custAttribValueCol
      // 
      resources.ApplyResources( this.m_custAttribValueCol, "m_custAttribValueCol" );
      this.m_custAttribValueCol.Name = "m_custAttribValueCol";
      // 
      // m_tabpageDisplay
      // 
      this.m_tabpageDisplay.Controls.Add( this.m_textBoxBorderComment );
      this.m_tabpageDisplay.Controls.Add( this.label1 );
      this.m_tabpageDisplay.Controls.Add( this.m_dispFence );
      this.m_tabpageDisplay.Controls.Add( this.m_dispBorder );
      this.m_tabpageDisplay.Controls.Add( this.m_dispUseViewBkgClr );
      this.m_tabpageDisplay.Controls.Add( this.m_dispApplyColorMode );
      this.m_tabpageDisplay.Controls.Add( this.m_dispBrokenAssoc );
      this.m_tabpageDisplay.Controls.Add( this.m_dispTransparency );
      this.m_tabpageDisplay.Controls.Add( this.m_dispTextNodes );
      this.m_tabpageDisplay.Controls.Add( this.m_dispText );
      this.m_tabpageDisplay.Controls.Add( this.m_dispTags );
      this.m_tabpageDisplay.Controls.Add( this.m_dispPoints );
      this.m_tabpageDisplay.Controls.Add( this.m_dispPatterns );
      this.m_tabpageDisplay.Controls.Add( this.m_dispLineWeights );
      this.m_tabpageDisplay.Controls.Add( this.m_dispLineStyles );
      this.m_tabpageDisplay.Controls.Add( this.m_dispLevelOverrides );
      this.m_tabpageDisplay.Controls.Add( this.m_dispFill );
      this.m_tabpageDisplay.Controls.Add( this.m_dispFastCurves );
      this.m_tabpageDisplay.Controls.Add( this.m_dispFastCells );
      this.m_tabpageDisplay.Controls.Add( this.m_dispDisplayset );
      this.m_tabpageDisplay.Controls.Add( this.m_dispDataFields );
      this.m_tabpageDisplay.Controls.Add( this.m_dispDimensions );
      this.m_tabpageDisplay.Controls.Add( this.m_dispConstructions );
      this.m_tabpageDisplay.Controls.Add( this.m_dispClipVolume );
      this.m_tabpageDisplay.Controls.Add( this.m_dispClipFront );
      this.m_tabpageDisplay.Controls.Add( this.m_dispClipBack );
      resources.ApplyResources( this.m_tabpageDisplay, "m_tabpageDisplay" );
      this.m_tabpageDisplay.Name = "m_tabpageDisplay";
      this.m_tabpageDisplay.UseVisualStyleBackColor = true;
      // 
      // m_textBoxBorderComment
      // 
      resources.ApplyResources( this.m_textBoxBorderComment, "m_textBoxBorderComment" );
      this.m_textBoxBorderComment.Name = "m_textBoxBorderComment";
      this.m_textBoxBorderComment.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // label1
      // 
      resources.ApplyResources( this.label1, "label1" );
      this.label1.Name = "label1";
      // 
      // m_dispFence
      // 
      resources.ApplyResources( this.m_dispFence, "m_dispFence" );
      this.m_dispFence.Checked = true;
      this.m_dispFence.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispFence.Name = "m_dispFence";
      this.m_dispFence.ThreeState = true;
      this.m_dispFence.UseVisualStyleBackColor = true;
      this.m_dispFence.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispBorder
      // 
      resources.ApplyResources( this.m_dispBorder, "m_dispBorder" );
      this.m_dispBorder.Checked = true;
      this.m_dispBorder.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispBorder.Name = "m_dispBorder";
      this.m_dispBorder.ThreeState = true;
      this.m_dispBorder.UseVisualStyleBackColor = true;
      this.m_dispBorder.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispUseViewBkgClr
      // 
      resources.ApplyResources( this.m_dispUseViewBkgClr, "m_dispUseViewBkgClr" );
      this.m_dispUseViewBkgClr.Checked = true;
      this.m_dispUseViewBkgClr.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispUseViewBkgClr.Name = "m_dispUseViewBkgClr";
      this.m_dispUseViewBkgClr.ThreeState = true;
      this.m_dispUseViewBkgClr.UseVisualStyleBackColor = true;
      this.m_dispUseViewBkgClr.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispApplyColorMode
      // 
      resources.ApplyResources( this.m_dispApplyColorMode, "m_dispApplyColorMode" );
      this.m_dispApplyColorMode.Checked = true;
      this.m_dispApplyColorMode.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispApplyColorMode.Name = "m_dispApplyColorMode";
      this.m_dispApplyColorMode.ThreeState = true;
      this.m_dispApplyColorMode.UseVisualStyleBackColor = true;
      this.m_dispApplyColorMode.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispBrokenAssoc
      // 
      resources.ApplyResources( this.m_dispBrokenAssoc, "m_dispBrokenAssoc" );
      this.m_dispBrokenAssoc.Checked = true;
      this.m_dispBrokenAssoc.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispBrokenAssoc.Name = "m_dispBrokenAssoc";
      this.m_dispBrokenAssoc.ThreeState = true;
      this.m_dispBrokenAssoc.UseVisualStyleBackColor = true;
      this.m_dispBrokenAssoc.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispTransparency
      // 
      resources.ApplyResources( this.m_dispTransparency, "m_dispTransparency" );
      this.m_dispTransparency.Checked = true;
      this.m_dispTransparency.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispTransparency.Name = "m_dispTransparency";
      this.m_dispTransparency.ThreeState = true;
      this.m_dispTransparency.UseVisualStyleBackColor = true;
      this.m_dispTransparency.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispTextNodes
      // 
      resources.ApplyResources( this.m_dispTextNodes, "m_dispTextNodes" );
      this.m_dispTextNodes.Checked = true;
      this.m_dispTextNodes.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispTextNodes.Name = "m_dispTextNodes";
      this.m_dispTextNodes.ThreeState = true;
      this.m_dispTextNodes.UseVisualStyleBackColor = true;
      this.m_dispTextNodes.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispText
      // 
      resources.ApplyResources( this.m_dispText, "m_dispText" );
      this.m_dispText.Checked = true;
      this.m_dispText.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispText.Name = "m_dispText";
      this.m_dispText.ThreeState = true;
      this.m_dispText.UseVisualStyleBackColor = true;
      this.m_dispText.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispTags
      // 
      resources.ApplyResources( this.m_dispTags, "m_dispTags" );
      this.m_dispTags.Checked = true;
      this.m_dispTags.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispTags.Name = "m_dispTags";
      this.m_dispTags.ThreeState = true;
      this.m_dispTags.UseVisualStyleBackColor = true;
      this.m_dispTags.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispPoints
      // 
      resources.ApplyResources( this.m_dispPoints, "m_dispPoints" );
      this.m_dispPoints.Checked = true;
      this.m_dispPoints.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispPoints.Name = "m_dispPoints";
      this.m_dispPoints.ThreeState = true;
      this.m_dispPoints.UseVisualStyleBackColor = true;
      this.m_dispPoints.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispPatterns
      // 
      resources.ApplyResources( this.m_dispPatterns, "m_dispPatterns" );
      this.m_dispPatterns.Checked = true;
      this.m_dispPatterns.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispPatterns.Name = "m_dispPatterns";
      this.m_dispPatterns.ThreeState = true;
      this.m_dispPatterns.UseVisualStyleBackColor = true;
      this.m_dispPatterns.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispLineWeights
      // 
      resources.ApplyResources( this.m_dispLineWeights, "m_dispLineWeights" );
      this.m_dispLineWeights.Checked = true;
      this.m_dispLineWeights.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispLineWeights.Name = "m_dispLineWeights";
      this.m_dispLineWeights.ThreeState = true;
      this.m_dispLineWeights.UseVisualStyleBackColor = true;
      this.m_dispLineWeights.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispLineStyles
      // 
      resources.ApplyResources( this.m_dispLineStyles, "m_dispLineStyles" );
      this.m_dispLineStyles.Checked = true;
      this.m_dispLineStyles.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispLineStyles.Name = "m_dispLineStyles";
      this.m_dispLineStyles.ThreeState = true;
      this.m_dispLineStyles.UseVisualStyleBackColor = true;
      this.m_dispLineStyles.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispLevelOverrides
      // 
      resources.ApplyResources( this.m_dispLevelOverrides, "m_dispLevelOverrides" );
      this.m_dispLevelOverrides.Checked = true;
      this.m_dispLevelOverrides.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispLevelOverrides.Name = "m_dispLevelOverrides";
      this.m_dispLevelOverrides.ThreeState = true;
      this.m_dispLevelOverrides.UseVisualStyleBackColor = true;
      this.m_dispLevelOverrides.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispFill
      // 
      resources.ApplyResources( this.m_dispFill, "m_dispFill" );
      this.m_dispFill.Checked = true;
      this.m_dispFill.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispFill.Name = "m_dispFill";
      this.m_dispFill.ThreeState = true;
      this.m_dispFill.UseVisualStyleBackColor = true;
      this.m_dispFill.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispFastCurves
      // 
      resources.ApplyResources( this.m_dispFastCurves, "m_dispFastCurves" );
      this.m_dispFastCurves.Checked = true;
      this.m_dispFastCurves.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispFastCurves.Name = "m_dispFastCurves";
      this.m_dispFastCurves.ThreeState = true;
      this.m_dispFastCurves.UseVisualStyleBackColor = true;
      this.m_dispFastCurves.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispFastCells
      // 
      resources.ApplyResources( this.m_dispFastCells, "m_dispFastCells" );
      this.m_dispFastCells.Checked = true;
      this.m_dispFastCells.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispFastCells.Name = "m_dispFastCells";
      this.m_dispFastCells.ThreeState = true;
      this.m_dispFastCells.UseVisualStyleBackColor = true;
      this.m_dispFastCells.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispDisplayset
      // 
      resources.ApplyResources( this.m_dispDisplayset, "m_dispDisplayset" );
      this.m_dispDisplayset.Checked = true;
      this.m_dispDisplayset.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispDisplayset.Name = "m_dispDisplayset";
      this.m_dispDisplayset.ThreeState = true;
      this.m_dispDisplayset.UseVisualStyleBackColor = true;
      this.m_dispDisplayset.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispDataFields
      // 
      resources.ApplyResources( this.m_dispDataFields, "m_dispDataFields" );
      this.m_dispDataFields.Checked = true;
      this.m_dispDataFields.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispDataFields.Name = "m_dispDataFields";
      this.m_dispDataFields.ThreeState = true;
      this.m_dispDataFields.UseVisualStyleBackColor = true;
      this.m_dispDataFields.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispDimensions
      // 
      resources.ApplyResources( this.m_dispDimensions, "m_dispDimensions" );
      this.m_dispDimensions.Checked = true;
      this.m_dispDimensions.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispDimensions.Name = "m_dispDimensions";
      this.m_dispDimensions.ThreeState = true;
      this.m_dispDimensions.UseVisualStyleBackColor = true;
      this.m_dispDimensions.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispConstructions
      // 
      resources.ApplyResources( this.m_dispConstructions, "m_dispConstructions" );
      this.m_dispConstructions.Checked = true;
      this.m_dispConstructions.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispConstructions.Name = "m_dispConstructions";
      this.m_dispConstructions.ThreeState = true;
      this.m_dispConstructions.UseVisualStyleBackColor = true;
      this.m_dispConstructions.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispClipVolume
      // 
      resources.ApplyResources( this.m_dispClipVolume, "m_dispClipVolume" );
      this.m_dispClipVolume.Checked = true;
      this.m_dispClipVolume.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispClipVolume.Name = "m_dispClipVolume";
      this.m_dispClipVolume.ThreeState = true;
      this.m_dispClipVolume.UseVisualStyleBackColor = true;
      this.m_dispClipVolume.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispClipFront
      // 
      resources.ApplyResources( this.m_dispClipFront, "m_dispClipFront" );
      this.m_dispClipFront.Checked = true;
      this.m_dispClipFront.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispClipFront.Name = "m_dispClipFront";
      this.m_dispClipFront.ThreeState = true;
      this.m_dispClipFront.UseVisualStyleBackColor = true;
      this.m_dispClipFront.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_dispClipBack
      // 
      resources.ApplyResources( this.m_dispClipBack, "m_dispClipBack" );
      this.m_dispClipBack.Checked = true;
      this.m_dispClipBack.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_dispClipBack.Name = "m_dispClipBack";
      this.m_dispClipBack.ThreeState = true;
      this.m_dispClipBack.UseVisualStyleBackColor = true;
      this.m_dispClipBack.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_tabpageAutoArea
      // 
      this.m_tabpageAutoArea.Controls.Add( this.m_btnFromCell );
      this.m_tabpageAutoArea.Controls.Add( this.m_groupBoxMultiPrintDefsForModels );
      this.m_tabpageAutoArea.Controls.Add( this.m_btnAutoAreaNone );
      this.m_tabpageAutoArea.Controls.Add( this.m_labelAutoAreaNone );
      this.m_tabpageAutoArea.Controls.Add( this.m_btnFencePoints );
      this.m_tabpageAutoArea.Controls.Add( this.m_linkLabelFromCell );
      this.m_tabpageAutoArea.Controls.Add( this.m_btnFitAll );
      this.m_tabpageAutoArea.Controls.Add( this.m_linkLabelFencePoints );
      this.m_tabpageAutoArea.Controls.Add( this.m_btnFitMaster );
      this.m_tabpageAutoArea.Controls.Add( this.m_linkLabelFitAll );
      this.m_tabpageAutoArea.Controls.Add( this.m_btnElementRange );
      this.m_tabpageAutoArea.Controls.Add( this.m_btnPlotShape );
      this.m_tabpageAutoArea.Controls.Add( this.m_linkLabelFitMaster );
      this.m_tabpageAutoArea.Controls.Add( this.m_linkLabelElementRange );
      this.m_tabpageAutoArea.Controls.Add( this.m_linkLabelPlotShape );
      this.m_tabpageAutoArea.Controls.Add( this.m_labelFenceCreationMethods );
      resources.ApplyResources( this.m_tabpageAutoArea, "m_tabpageAutoArea" );
      this.m_tabpageAutoArea.Name = "m_tabpageAutoArea";
      this.m_tabpageAutoArea.UseVisualStyleBackColor = true;
      // 
      // m_btnFromCell
      // 
      this.m_btnFromCell.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnFromCell, "m_btnFromCell" );
      this.m_btnFromCell.Name = "m_btnFromCell";
      this.m_btnFromCell.TabStop = false;
      this.m_btnFromCell.UseVisualStyleBackColor = true;
      // 
      // m_groupBoxMultiPrintDefsForModels
      // 
      this.m_groupBoxMultiPrintDefsForModels.Controls.Add( this.m_PrintDefsFromModelsList );
      this.m_groupBoxMultiPrintDefsForModels.Controls.Add( this.m_comboBoxPrintDefsFromModels );
      resources.ApplyResources( this.m_groupBoxMultiPrintDefsForModels, "m_groupBoxMultiPrintDefsForModels" );
      this.m_groupBoxMultiPrintDefsForModels.Name = "m_groupBoxMultiPrintDefsForModels";
      this.m_groupBoxMultiPrintDefsForModels.TabStop = false;
      // 
      // m_PrintDefsFromModelsList
      // 
      this.m_PrintDefsFromModelsList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.m_PrintDefsFromModelsList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_PrintDefsFromModelsList.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colEnterModelNames} );
      resources.ApplyResources( this.m_PrintDefsFromModelsList, "m_PrintDefsFromModelsList" );
      this.m_PrintDefsFromModelsList.Name = "m_PrintDefsFromModelsList";
      this.m_PrintDefsFromModelsList.RowHeadersVisible = false;
      this.m_PrintDefsFromModelsList.RowTemplate.Height = 24;
      this.m_PrintDefsFromModelsList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.m_PrintDefsFromModelsList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler( this.m_PrintDefsFromModelsList_CellValueChanged );
      this.m_PrintDefsFromModelsList.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler( this.m_PrintDefsFromModelsList_RowsAdded );
      this.m_PrintDefsFromModelsList.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler( this.m_PrintDefsFromModelsList_RowsRemoved );
      // 
      // m_colEnterModelNames
      // 
      resources.ApplyResources( this.m_colEnterModelNames, "m_colEnterModelNames" );
      this.m_colEnterModelNames.Name = "m_colEnterModelNames";
      // 
      // m_comboBoxPrintDefsFromModels
      // 
      this.m_comboBoxPrintDefsFromModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxPrintDefsFromModels.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboBoxPrintDefsFromModels, "m_comboBoxPrintDefsFromModels" );
      this.m_comboBoxPrintDefsFromModels.Name = "m_comboBoxPrintDefsFromModels";
      this.m_comboBoxPrintDefsFromModels.SelectedIndexChanged += new System.EventHandler( this.m_comboBoxPrintDefsFromModels_SelectedIndexChanged );
      // 
      // m_btnAutoAreaNone
      // 
      this.m_btnAutoAreaNone.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnAutoAreaNone, "m_btnAutoAreaNone" );
      this.m_btnAutoAreaNone.Name = "m_btnAutoAreaNone";
      this.m_btnAutoAreaNone.TabStop = false;
      this.m_btnAutoAreaNone.UseVisualStyleBackColor = true;
      // 
      // m_labelAutoAreaNone
      // 
      resources.ApplyResources( this.m_labelAutoAreaNone, "m_labelAutoAreaNone" );
      this.m_labelAutoAreaNone.Name = "m_labelAutoAreaNone";
      // 
      // m_btnFencePoints
      // 
      this.m_btnFencePoints.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnFencePoints, "m_btnFencePoints" );
      this.m_btnFencePoints.Name = "m_btnFencePoints";
      this.m_btnFencePoints.TabStop = false;
      this.m_btnFencePoints.UseVisualStyleBackColor = true;
      // 
      // m_linkLabelFromCell
      // 
      this.m_linkLabelFromCell.ActiveLinkColor = System.Drawing.Color.Blue;
      resources.ApplyResources( this.m_linkLabelFromCell, "m_linkLabelFromCell" );
      this.m_linkLabelFromCell.DisabledLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFromCell.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
      this.m_linkLabelFromCell.LinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFromCell.Name = "m_linkLabelFromCell";
      this.m_linkLabelFromCell.TabStop = true;
      this.m_linkLabelFromCell.VisitedLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFromCell.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelFromCell_LinkClicked );
      // 
      // m_btnFitAll
      // 
      this.m_btnFitAll.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnFitAll, "m_btnFitAll" );
      this.m_btnFitAll.Name = "m_btnFitAll";
      this.m_btnFitAll.TabStop = false;
      this.m_btnFitAll.UseVisualStyleBackColor = true;
      // 
      // m_linkLabelFencePoints
      // 
      this.m_linkLabelFencePoints.ActiveLinkColor = System.Drawing.Color.Blue;
      resources.ApplyResources( this.m_linkLabelFencePoints, "m_linkLabelFencePoints" );
      this.m_linkLabelFencePoints.DisabledLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFencePoints.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
      this.m_linkLabelFencePoints.LinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFencePoints.Name = "m_linkLabelFencePoints";
      this.m_linkLabelFencePoints.TabStop = true;
      this.m_linkLabelFencePoints.VisitedLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFencePoints.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelFencePoints_LinkClicked );
      // 
      // m_btnFitMaster
      // 
      this.m_btnFitMaster.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnFitMaster, "m_btnFitMaster" );
      this.m_btnFitMaster.Name = "m_btnFitMaster";
      this.m_btnFitMaster.TabStop = false;
      this.m_btnFitMaster.UseVisualStyleBackColor = true;
      // 
      // m_linkLabelFitAll
      // 
      this.m_linkLabelFitAll.ActiveLinkColor = System.Drawing.Color.Blue;
      resources.ApplyResources( this.m_linkLabelFitAll, "m_linkLabelFitAll" );
      this.m_linkLabelFitAll.DisabledLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFitAll.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
      this.m_linkLabelFitAll.Name = "m_linkLabelFitAll";
      this.m_linkLabelFitAll.TabStop = true;
      this.m_linkLabelFitAll.VisitedLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFitAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelFitAll_LinkClicked );
      // 
      // m_btnElementRange
      // 
      this.m_btnElementRange.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnElementRange, "m_btnElementRange" );
      this.m_btnElementRange.Name = "m_btnElementRange";
      this.m_btnElementRange.TabStop = false;
      this.m_btnElementRange.UseVisualStyleBackColor = true;
      // 
      // m_btnPlotShape
      // 
      this.m_btnPlotShape.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnPlotShape, "m_btnPlotShape" );
      this.m_btnPlotShape.Name = "m_btnPlotShape";
      this.m_btnPlotShape.TabStop = false;
      this.m_btnPlotShape.UseVisualStyleBackColor = true;
      // 
      // m_linkLabelFitMaster
      // 
      this.m_linkLabelFitMaster.ActiveLinkColor = System.Drawing.Color.Blue;
      resources.ApplyResources( this.m_linkLabelFitMaster, "m_linkLabelFitMaster" );
      this.m_linkLabelFitMaster.DisabledLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFitMaster.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
      this.m_linkLabelFitMaster.Name = "m_linkLabelFitMaster";
      this.m_linkLabelFitMaster.TabStop = true;
      this.m_linkLabelFitMaster.VisitedLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelFitMaster.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelFitMaster_LinkClicked );
      // 
      // m_linkLabelElementRange
      // 
      this.m_linkLabelElementRange.ActiveLinkColor = System.Drawing.Color.Blue;
      resources.ApplyResources( this.m_linkLabelElementRange, "m_linkLabelElementRange" );
      this.m_linkLabelElementRange.DisabledLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelElementRange.Name = "m_linkLabelElementRange";
      this.m_linkLabelElementRange.TabStop = true;
      this.m_linkLabelElementRange.VisitedLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelElementRange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelElementRange_LinkClicked );
      // 
      // m_linkLabelPlotShape
      // 
      this.m_linkLabelPlotShape.ActiveLinkColor = System.Drawing.Color.Blue;
      resources.ApplyResources( this.m_linkLabelPlotShape, "m_linkLabelPlotShape" );
      this.m_linkLabelPlotShape.DisabledLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelPlotShape.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
      this.m_linkLabelPlotShape.LinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelPlotShape.Name = "m_linkLabelPlotShape";
      this.m_linkLabelPlotShape.TabStop = true;
      this.m_linkLabelPlotShape.VisitedLinkColor = System.Drawing.Color.Blue;
      this.m_linkLabelPlotShape.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.m_linkLabelPlotShape_LinkClicked );
      // 
      // m_labelFenceCreationMethods
      // 
      resources.ApplyResources( this.m_labelFenceCreationMethods, "m_labelFenceCreationMethods" );
      this.m_labelFenceCreationMethods.Name = "m_labelFenceCreationMethods";
      // 
      // m_tabpageMain
      // 
      this.m_tabpageMain.Controls.Add( this.groupboxResymFiles );
      this.m_tabpageMain.Controls.Add( this.m_groupboxLayout );
      this.m_tabpageMain.Controls.Add( this.m_groupboxPaperSettings );
      this.m_tabpageMain.Controls.Add( this.m_groupboxAreaSettings );
      resources.ApplyResources( this.m_tabpageMain, "m_tabpageMain" );
      this.m_tabpageMain.Name = "m_tabpageMain";
      this.m_tabpageMain.UseVisualStyleBackColor = true;
      // 
      // groupboxResymFiles
      // 
      this.groupboxResymFiles.Controls.Add( this.m_btnDesignScriptFileBrowse );
      this.groupboxResymFiles.Controls.Add( this.m_checkBoxClearDesignScript );
      this.groupboxResymFiles.Controls.Add( this.m_checkBoxClearPenTable );
      this.groupboxResymFiles.Controls.Add( this.m_btnPenTableFileBrowse );
      this.groupboxResymFiles.Controls.Add( this.m_textboxPenTableFile );
      this.groupboxResymFiles.Controls.Add( this.m_labelPenTableFile );
      this.groupboxResymFiles.Controls.Add( this.m_textboxDesignScriptFile );
      this.groupboxResymFiles.Controls.Add( this.m_labelDesignScriptFile );
      resources.ApplyResources( this.groupboxResymFiles, "groupboxResymFiles" );
      this.groupboxResymFiles.Name = "groupboxResymFiles";
      this.groupboxResymFiles.TabStop = false;
      // 
      // m_btnDesignScriptFileBrowse
      // 
      this.m_btnDesignScriptFileBrowse.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnDesignScriptFileBrowse, "m_btnDesignScriptFileBrowse" );
      this.m_btnDesignScriptFileBrowse.Name = "m_btnDesignScriptFileBrowse";
      this.m_toolTip.SetToolTip( this.m_btnDesignScriptFileBrowse, resources.GetString( "m_btnDesignScriptFileBrowse.ToolTip" ) );
      this.m_btnDesignScriptFileBrowse.UseVisualStyleBackColor = true;
      // 
      // m_checkBoxClearDesignScript
      // 
      resources.ApplyResources( this.m_checkBoxClearDesignScript, "m_checkBoxClearDesignScript" );
      this.m_checkBoxClearDesignScript.Name = "m_checkBoxClearDesignScript";
      this.m_checkBoxClearDesignScript.UseVisualStyleBackColor = true;
      this.m_checkBoxClearDesignScript.CheckedChanged += new System.EventHandler( this.m_checkBoxClearDesignScript_CheckedChanged );
      // 
      // m_checkBoxClearPenTable
      // 
      resources.ApplyResources( this.m_checkBoxClearPenTable, "m_checkBoxClearPenTable" );
      this.m_checkBoxClearPenTable.Name = "m_checkBoxClearPenTable";
      this.m_checkBoxClearPenTable.UseVisualStyleBackColor = true;
      this.m_checkBoxClearPenTable.CheckedChanged += new System.EventHandler( this.m_checkBoxClearPenTable_CheckedChanged );
      // 
      // m_btnPenTableFileBrowse
      // 
      this.m_btnPenTableFileBrowse.FlatAppearance.BorderSize = 0;
      resources.ApplyResources( this.m_btnPenTableFileBrowse, "m_btnPenTableFileBrowse" );
      this.m_btnPenTableFileBrowse.Name = "m_btnPenTableFileBrowse";
      this.m_toolTip.SetToolTip( this.m_btnPenTableFileBrowse, resources.GetString( "m_btnPenTableFileBrowse.ToolTip" ) );
      this.m_btnPenTableFileBrowse.UseVisualStyleBackColor = true;
      // 
      // m_textboxPenTableFile
      // 
      resources.ApplyResources( this.m_textboxPenTableFile, "m_textboxPenTableFile" );
      this.m_textboxPenTableFile.Name = "m_textboxPenTableFile";
      this.m_textboxPenTableFile.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelPenTableFile
      // 
      resources.ApplyResources( this.m_labelPenTableFile, "m_labelPenTableFile" );
      this.m_labelPenTableFile.Name = "m_labelPenTableFile";
      // 
      // m_textboxDesignScriptFile
      // 
      resources.ApplyResources( this.m_textboxDesignScriptFile, "m_textboxDesignScriptFile" );
      this.m_textboxDesignScriptFile.Name = "m_textboxDesignScriptFile";
      this.m_textboxDesignScriptFile.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelDesignScriptFile
      // 
      resources.ApplyResources( this.m_labelDesignScriptFile, "m_labelDesignScriptFile" );
      this.m_labelDesignScriptFile.Name = "m_labelDesignScriptFile";
      // 
      // m_groupboxLayout
      // 
      this.m_groupboxLayout.Controls.Add( this.m_comboboxAlignment );
      this.m_groupboxLayout.Controls.Add( this.m_originGroupBox );
      this.m_groupboxLayout.Controls.Add( this.m_labelAlignment );
      this.m_groupboxLayout.Controls.Add( this.m_textboxRotation );
      this.m_groupboxLayout.Controls.Add( this.m_comboboxMirror );
      this.m_groupboxLayout.Controls.Add( this.m_labelMirror );
      this.m_groupboxLayout.Controls.Add( this.m_labelRotation );
      this.m_groupboxLayout.Controls.Add( this.m_comboboxUnits );
      this.m_groupboxLayout.Controls.Add( this.m_labelUnits );
      this.m_groupboxLayout.Controls.Add( this.m_sizeAndScaleGroupBox );
      resources.ApplyResources( this.m_groupboxLayout, "m_groupboxLayout" );
      this.m_groupboxLayout.Name = "m_groupboxLayout";
      this.m_groupboxLayout.TabStop = false;
      // 
      // m_comboboxAlignment
      // 
      resources.ApplyResources( this.m_comboboxAlignment, "m_comboboxAlignment" );
      this.m_comboboxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxAlignment.FormattingEnabled = true;
      this.m_comboboxAlignment.Name = "m_comboboxAlignment";
      this.m_comboboxAlignment.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_originGroupBox
      // 
      this.m_originGroupBox.Controls.Add( this.m_originUnspecified );
      this.m_originGroupBox.Controls.Add( this.m_originSpecifyRadioButton );
      this.m_originGroupBox.Controls.Add( this.m_originCenterRadioButton );
      this.m_originGroupBox.Controls.Add( this.m_textboxOriginX );
      this.m_originGroupBox.Controls.Add( this.m_textboxOriginY );
      resources.ApplyResources( this.m_originGroupBox, "m_originGroupBox" );
      this.m_originGroupBox.Name = "m_originGroupBox";
      this.m_originGroupBox.TabStop = false;
      // 
      // m_originUnspecified
      // 
      resources.ApplyResources( this.m_originUnspecified, "m_originUnspecified" );
      this.m_originUnspecified.Checked = true;
      this.m_originUnspecified.Name = "m_originUnspecified";
      this.m_originUnspecified.TabStop = true;
      this.m_originUnspecified.UseVisualStyleBackColor = true;
      this.m_originUnspecified.CheckedChanged += new System.EventHandler( this.EnableDisableOrigin );
      // 
      // m_originSpecifyRadioButton
      // 
      resources.ApplyResources( this.m_originSpecifyRadioButton, "m_originSpecifyRadioButton" );
      this.m_originSpecifyRadioButton.Name = "m_originSpecifyRadioButton";
      this.m_originSpecifyRadioButton.UseVisualStyleBackColor = true;
      this.m_originSpecifyRadioButton.CheckedChanged += new System.EventHandler( this.EnableDisableOrigin );
      // 
      // m_originCenterRadioButton
      // 
      resources.ApplyResources( this.m_originCenterRadioButton, "m_originCenterRadioButton" );
      this.m_originCenterRadioButton.Name = "m_originCenterRadioButton";
      this.m_originCenterRadioButton.UseVisualStyleBackColor = true;
      this.m_originCenterRadioButton.CheckedChanged += new System.EventHandler( this.EnableDisableOrigin );
      // 
      // m_textboxOriginX
      // 
      resources.ApplyResources( this.m_textboxOriginX, "m_textboxOriginX" );
      this.m_textboxOriginX.Name = "m_textboxOriginX";
      this.m_textboxOriginX.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_textboxOriginY
      // 
      resources.ApplyResources( this.m_textboxOriginY, "m_textboxOriginY" );
      this.m_textboxOriginY.Name = "m_textboxOriginY";
      this.m_textboxOriginY.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelAlignment
      // 
      resources.ApplyResources( this.m_labelAlignment, "m_labelAlignment" );
      this.m_labelAlignment.Name = "m_labelAlignment";
      // 
      // m_textboxRotation
      // 
      resources.ApplyResources( this.m_textboxRotation, "m_textboxRotation" );
      this.m_textboxRotation.Name = "m_textboxRotation";
      this.m_textboxRotation.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_comboboxMirror
      // 
      resources.ApplyResources( this.m_comboboxMirror, "m_comboboxMirror" );
      this.m_comboboxMirror.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxMirror.FormattingEnabled = true;
      this.m_comboboxMirror.Name = "m_comboboxMirror";
      this.m_comboboxMirror.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelMirror
      // 
      resources.ApplyResources( this.m_labelMirror, "m_labelMirror" );
      this.m_labelMirror.Name = "m_labelMirror";
      // 
      // m_labelRotation
      // 
      resources.ApplyResources( this.m_labelRotation, "m_labelRotation" );
      this.m_labelRotation.Name = "m_labelRotation";
      // 
      // m_comboboxUnits
      // 
      this.m_comboboxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxUnits.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboboxUnits, "m_comboboxUnits" );
      this.m_comboboxUnits.Name = "m_comboboxUnits";
      this.m_comboboxUnits.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelUnits
      // 
      resources.ApplyResources( this.m_labelUnits, "m_labelUnits" );
      this.m_labelUnits.Name = "m_labelUnits";
      // 
      // m_sizeAndScaleGroupBox
      // 
      this.m_sizeAndScaleGroupBox.Controls.Add( this.m_comboBoxSizeScale );
      this.m_sizeAndScaleGroupBox.Controls.Add( this.m_labelSizeScale );
      this.m_sizeAndScaleGroupBox.Controls.Add( this.m_textboxSizeScale );
      this.m_sizeAndScaleGroupBox.Controls.Add( this.m_textboxSizeScaleX );
      this.m_sizeAndScaleGroupBox.Controls.Add( this.m_textboxSizeScaleY );
      resources.ApplyResources( this.m_sizeAndScaleGroupBox, "m_sizeAndScaleGroupBox" );
      this.m_sizeAndScaleGroupBox.Name = "m_sizeAndScaleGroupBox";
      this.m_sizeAndScaleGroupBox.TabStop = false;
      // 
      // m_comboBoxSizeScale
      // 
      this.m_comboBoxSizeScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxSizeScale.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboBoxSizeScale, "m_comboBoxSizeScale" );
      this.m_comboBoxSizeScale.Name = "m_comboBoxSizeScale";
      this.m_comboBoxSizeScale.SelectedIndexChanged += new System.EventHandler( this.m_comboBoxSizeScale_SelectedIndexChanged );
      // 
      // m_labelSizeScale
      // 
      resources.ApplyResources( this.m_labelSizeScale, "m_labelSizeScale" );
      this.m_labelSizeScale.Name = "m_labelSizeScale";
      // 
      // m_textboxSizeScale
      // 
      resources.ApplyResources( this.m_textboxSizeScale, "m_textboxSizeScale" );
      this.m_textboxSizeScale.Name = "m_textboxSizeScale";
      this.m_textboxSizeScale.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_textboxSizeScaleX
      // 
      resources.ApplyResources( this.m_textboxSizeScaleX, "m_textboxSizeScaleX" );
      this.m_textboxSizeScaleX.Name = "m_textboxSizeScaleX";
      this.m_textboxSizeScaleX.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_textboxSizeScaleY
      // 
      resources.ApplyResources( this.m_textboxSizeScaleY, "m_textboxSizeScaleY" );
      this.m_textboxSizeScaleY.Name = "m_textboxSizeScaleY";
      this.m_textboxSizeScaleY.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_groupboxPaperSettings
      // 
      this.m_groupboxPaperSettings.Controls.Add( this.m_labelOrientation );
      this.m_groupboxPaperSettings.Controls.Add( this.m_comboboxOrientation );
      this.m_groupboxPaperSettings.Controls.Add( this.m_comboboxPaperSize );
      this.m_groupboxPaperSettings.Controls.Add( this.m_labelPaperSize );
      this.m_groupboxPaperSettings.Controls.Add( this.m_checkboxFullSheet );
      resources.ApplyResources( this.m_groupboxPaperSettings, "m_groupboxPaperSettings" );
      this.m_groupboxPaperSettings.Name = "m_groupboxPaperSettings";
      this.m_groupboxPaperSettings.TabStop = false;
      // 
      // m_labelOrientation
      // 
      resources.ApplyResources( this.m_labelOrientation, "m_labelOrientation" );
      this.m_labelOrientation.Name = "m_labelOrientation";
      // 
      // m_comboboxOrientation
      // 
      this.m_comboboxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxOrientation.FormattingEnabled = true;
      this.m_comboboxOrientation.Items.AddRange( new object[] {
            resources.GetString( "m_comboboxOrientation.Items" ),
            resources.GetString( "m_comboboxOrientation.Items1" )} );
      resources.ApplyResources( this.m_comboboxOrientation, "m_comboboxOrientation" );
      this.m_comboboxOrientation.Name = "m_comboboxOrientation";
      this.m_comboboxOrientation.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_comboboxPaperSize
      // 
      this.m_comboboxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxPaperSize.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboboxPaperSize, "m_comboboxPaperSize" );
      this.m_comboboxPaperSize.Name = "m_comboboxPaperSize";
      this.m_comboboxPaperSize.Sorted = true;
      this.m_comboboxPaperSize.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelPaperSize
      // 
      resources.ApplyResources( this.m_labelPaperSize, "m_labelPaperSize" );
      this.m_labelPaperSize.Name = "m_labelPaperSize";
      // 
      // m_checkboxFullSheet
      // 
      resources.ApplyResources( this.m_checkboxFullSheet, "m_checkboxFullSheet" );
      this.m_checkboxFullSheet.Checked = true;
      this.m_checkboxFullSheet.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_checkboxFullSheet.Name = "m_checkboxFullSheet";
      this.m_checkboxFullSheet.ThreeState = true;
      this.m_checkboxFullSheet.UseVisualStyleBackColor = true;
      this.m_checkboxFullSheet.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_groupboxAreaSettings
      // 
      this.m_groupboxAreaSettings.Controls.Add( this.m_dummytextboxViewgroup );
      this.m_groupboxAreaSettings.Controls.Add( this.m_comboboxModel );
      this.m_groupboxAreaSettings.Controls.Add( this.m_labelModel );
      this.m_groupboxAreaSettings.Controls.Add( this.m_checkboxPrintTo3d );
      this.m_groupboxAreaSettings.Controls.Add( this.m_checkboxRasterized );
      this.m_groupboxAreaSettings.Controls.Add( this.m_comboboxView );
      this.m_groupboxAreaSettings.Controls.Add( this.m_comboboxPrintArea );
      this.m_groupboxAreaSettings.Controls.Add( this.m_labelPrintArea );
      this.m_groupboxAreaSettings.Controls.Add( this.m_labelView );
      this.m_groupboxAreaSettings.Controls.Add( this.m_comboboxViewgroup );
      this.m_groupboxAreaSettings.Controls.Add( this.m_labelViewgroup );
      resources.ApplyResources( this.m_groupboxAreaSettings, "m_groupboxAreaSettings" );
      this.m_groupboxAreaSettings.Name = "m_groupboxAreaSettings";
      this.m_groupboxAreaSettings.TabStop = false;
      // 
      // m_dummytextboxViewgroup
      // 
      resources.ApplyResources( this.m_dummytextboxViewgroup, "m_dummytextboxViewgroup" );
      this.m_dummytextboxViewgroup.Name = "m_dummytextboxViewgroup";
      this.m_dummytextboxViewgroup.TextChanged += new System.EventHandler( this.m_dummytextboxViewgroup_TextChanged );
      // 
      // m_comboboxModel
      // 
      this.m_comboboxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxModel.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboboxModel, "m_comboboxModel" );
      this.m_comboboxModel.Name = "m_comboboxModel";
      this.m_comboboxModel.Sorted = true;
      this.m_comboboxModel.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelModel
      // 
      resources.ApplyResources( this.m_labelModel, "m_labelModel" );
      this.m_labelModel.Name = "m_labelModel";
      // 
      // m_checkboxPrintTo3d
      // 
      resources.ApplyResources( this.m_checkboxPrintTo3d, "m_checkboxPrintTo3d" );
      this.m_checkboxPrintTo3d.Checked = true;
      this.m_checkboxPrintTo3d.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_checkboxPrintTo3d.Name = "m_checkboxPrintTo3d";
      this.m_checkboxPrintTo3d.ThreeState = true;
      this.m_checkboxPrintTo3d.UseVisualStyleBackColor = true;
      this.m_checkboxPrintTo3d.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_checkboxRasterized
      // 
      resources.ApplyResources( this.m_checkboxRasterized, "m_checkboxRasterized" );
      this.m_checkboxRasterized.Checked = true;
      this.m_checkboxRasterized.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_checkboxRasterized.Name = "m_checkboxRasterized";
      this.m_checkboxRasterized.ThreeState = true;
      this.m_checkboxRasterized.UseVisualStyleBackColor = true;
      this.m_checkboxRasterized.CheckStateChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_comboboxView
      // 
      this.m_comboboxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxView.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboboxView, "m_comboboxView" );
      this.m_comboboxView.Name = "m_comboboxView";
      this.m_comboboxView.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_comboboxPrintArea
      // 
      this.m_comboboxPrintArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxPrintArea.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboboxPrintArea, "m_comboboxPrintArea" );
      this.m_comboboxPrintArea.Name = "m_comboboxPrintArea";
      this.m_comboboxPrintArea.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelPrintArea
      // 
      resources.ApplyResources( this.m_labelPrintArea, "m_labelPrintArea" );
      this.m_labelPrintArea.Name = "m_labelPrintArea";
      // 
      // m_labelView
      // 
      resources.ApplyResources( this.m_labelView, "m_labelView" );
      this.m_labelView.Name = "m_labelView";
      // 
      // m_comboboxViewgroup
      // 
      this.m_comboboxViewgroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboboxViewgroup.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboboxViewgroup, "m_comboboxViewgroup" );
      this.m_comboboxViewgroup.Name = "m_comboboxViewgroup";
      this.m_comboboxViewgroup.Sorted = true;
      this.m_comboboxViewgroup.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelViewgroup
      // 
      resources.ApplyResources( this.m_labelViewgroup, "m_labelViewgroup" );
      this.m_labelViewgroup.Name = "m_labelViewgroup";
      // 
      // m_tabControl
      // 
      this.m_tabControl.Controls.Add( this.m_tabpageMain );
      this.m_tabControl.Controls.Add( this.m_tabpageGeneral );
      this.m_tabControl.Controls.Add( this.m_tabpageAutoArea );
      this.m_tabControl.Controls.Add( this.m_tabpageDisplay );
      this.m_tabControl.Controls.Add( this.m_tabpageLevels );
      this.m_tabControl.Controls.Add( this.m_tabpageReferenceFiles );
      this.m_tabControl.Controls.Add( this.m_tabpageAttributes );
      this.m_tabControl.Controls.Add( this.m_tabPagePrinter );
      resources.ApplyResources( this.m_tabControl, "m_tabControl" );
      this.m_tabControl.Multiline = true;
      this.m_tabControl.Name = "m_tabControl";
      this.m_tabControl.SelectedIndex = 0;
      // 
      // m_tabpageGeneral
      // 
      this.m_tabpageGeneral.Controls.Add( this.m_checkBoxUpdateName );
      this.m_tabpageGeneral.Controls.Add( this.m_checkBoxUpdateFromDesignFile );
      this.m_tabpageGeneral.Controls.Add( this.m_groupBoxRasterOptions );
      this.m_tabpageGeneral.Controls.Add( this.m_groupBoxColorOptions );
      this.m_tabpageGeneral.Controls.Add( this.m_groupBoxWorkspace );
      resources.ApplyResources( this.m_tabpageGeneral, "m_tabpageGeneral" );
      this.m_tabpageGeneral.Name = "m_tabpageGeneral";
      this.m_tabpageGeneral.UseVisualStyleBackColor = true;
      // 
      // m_checkBoxUpdateName
      // 
      resources.ApplyResources( this.m_checkBoxUpdateName, "m_checkBoxUpdateName" );
      this.m_checkBoxUpdateName.Name = "m_checkBoxUpdateName";
      this.m_checkBoxUpdateName.UseVisualStyleBackColor = true;
      this.m_checkBoxUpdateName.CheckedChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_checkBoxUpdateFromDesignFile
      // 
      resources.ApplyResources( this.m_checkBoxUpdateFromDesignFile, "m_checkBoxUpdateFromDesignFile" );
      this.m_checkBoxUpdateFromDesignFile.Name = "m_checkBoxUpdateFromDesignFile";
      this.m_checkBoxUpdateFromDesignFile.UseVisualStyleBackColor = true;
      this.m_checkBoxUpdateFromDesignFile.CheckedChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_groupBoxRasterOptions
      // 
      this.m_groupBoxRasterOptions.Controls.Add( this.m_groupBoxRasterQuality );
      this.m_groupBoxRasterOptions.Controls.Add( this.m_groupBoxRasterColor );
      this.m_groupBoxRasterOptions.Controls.Add( this.m_checkBoxPrintRasterImages );
      resources.ApplyResources( this.m_groupBoxRasterOptions, "m_groupBoxRasterOptions" );
      this.m_groupBoxRasterOptions.Name = "m_groupBoxRasterOptions";
      this.m_groupBoxRasterOptions.TabStop = false;
      // 
      // m_groupBoxRasterQuality
      // 
      this.m_groupBoxRasterQuality.Controls.Add( this.m_checkBoxQualityFactor );
      this.m_groupBoxRasterQuality.Controls.Add( this.m_spinQualityFactor );
      resources.ApplyResources( this.m_groupBoxRasterQuality, "m_groupBoxRasterQuality" );
      this.m_groupBoxRasterQuality.Name = "m_groupBoxRasterQuality";
      this.m_groupBoxRasterQuality.TabStop = false;
      // 
      // m_checkBoxQualityFactor
      // 
      resources.ApplyResources( this.m_checkBoxQualityFactor, "m_checkBoxQualityFactor" );
      this.m_checkBoxQualityFactor.Name = "m_checkBoxQualityFactor";
      this.m_checkBoxQualityFactor.UseVisualStyleBackColor = true;
      this.m_checkBoxQualityFactor.CheckedChanged += new System.EventHandler( this.EnableDisableQualityFactor );
      // 
      // m_spinQualityFactor
      // 
      this.m_spinQualityFactor.DecimalPlaces = 1;
      resources.ApplyResources( this.m_spinQualityFactor, "m_spinQualityFactor" );
      this.m_spinQualityFactor.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
      this.m_spinQualityFactor.Name = "m_spinQualityFactor";
      this.m_spinQualityFactor.Value = new decimal( new int[] {
            100,
            0,
            0,
            0} );
      this.m_spinQualityFactor.ValueChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_groupBoxRasterColor
      // 
      this.m_groupBoxRasterColor.Controls.Add( this.m_checkBoxContrast );
      this.m_groupBoxRasterColor.Controls.Add( this.m_checkBoxBrightness );
      this.m_groupBoxRasterColor.Controls.Add( this.m_spinContrast );
      this.m_groupBoxRasterColor.Controls.Add( this.m_spinBrightness );
      this.m_groupBoxRasterColor.Controls.Add( this.m_checkBoxPrintMonochoromeRasterAsIs );
      this.m_groupBoxRasterColor.Controls.Add( this.m_checkBoxPrintRasterInGrayscale );
      resources.ApplyResources( this.m_groupBoxRasterColor, "m_groupBoxRasterColor" );
      this.m_groupBoxRasterColor.Name = "m_groupBoxRasterColor";
      this.m_groupBoxRasterColor.TabStop = false;
      // 
      // m_checkBoxContrast
      // 
      resources.ApplyResources( this.m_checkBoxContrast, "m_checkBoxContrast" );
      this.m_checkBoxContrast.Name = "m_checkBoxContrast";
      this.m_checkBoxContrast.UseVisualStyleBackColor = true;
      this.m_checkBoxContrast.CheckedChanged += new System.EventHandler( this.EnableDisableContrast );
      // 
      // m_checkBoxBrightness
      // 
      resources.ApplyResources( this.m_checkBoxBrightness, "m_checkBoxBrightness" );
      this.m_checkBoxBrightness.Name = "m_checkBoxBrightness";
      this.m_checkBoxBrightness.UseVisualStyleBackColor = true;
      this.m_checkBoxBrightness.CheckedChanged += new System.EventHandler( this.EnableDisableBrightness );
      // 
      // m_spinContrast
      // 
      this.m_spinContrast.DecimalPlaces = 1;
      resources.ApplyResources( this.m_spinContrast, "m_spinContrast" );
      this.m_spinContrast.Minimum = new decimal( new int[] {
            100,
            0,
            0,
            -2147483648} );
      this.m_spinContrast.Name = "m_spinContrast";
      this.m_spinContrast.ValueChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_spinBrightness
      // 
      this.m_spinBrightness.DecimalPlaces = 1;
      resources.ApplyResources( this.m_spinBrightness, "m_spinBrightness" );
      this.m_spinBrightness.Minimum = new decimal( new int[] {
            100,
            0,
            0,
            -2147483648} );
      this.m_spinBrightness.Name = "m_spinBrightness";
      this.m_spinBrightness.ValueChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_checkBoxPrintMonochoromeRasterAsIs
      // 
      resources.ApplyResources( this.m_checkBoxPrintMonochoromeRasterAsIs, "m_checkBoxPrintMonochoromeRasterAsIs" );
      this.m_checkBoxPrintMonochoromeRasterAsIs.Checked = true;
      this.m_checkBoxPrintMonochoromeRasterAsIs.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_checkBoxPrintMonochoromeRasterAsIs.Name = "m_checkBoxPrintMonochoromeRasterAsIs";
      this.m_checkBoxPrintMonochoromeRasterAsIs.ThreeState = true;
      this.m_checkBoxPrintMonochoromeRasterAsIs.UseVisualStyleBackColor = true;
      this.m_checkBoxPrintMonochoromeRasterAsIs.CheckedChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_checkBoxPrintRasterInGrayscale
      // 
      resources.ApplyResources( this.m_checkBoxPrintRasterInGrayscale, "m_checkBoxPrintRasterInGrayscale" );
      this.m_checkBoxPrintRasterInGrayscale.Checked = true;
      this.m_checkBoxPrintRasterInGrayscale.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_checkBoxPrintRasterInGrayscale.Name = "m_checkBoxPrintRasterInGrayscale";
      this.m_checkBoxPrintRasterInGrayscale.ThreeState = true;
      this.m_checkBoxPrintRasterInGrayscale.UseVisualStyleBackColor = true;
      this.m_checkBoxPrintRasterInGrayscale.CheckedChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_checkBoxPrintRasterImages
      // 
      resources.ApplyResources( this.m_checkBoxPrintRasterImages, "m_checkBoxPrintRasterImages" );
      this.m_checkBoxPrintRasterImages.Checked = true;
      this.m_checkBoxPrintRasterImages.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.m_checkBoxPrintRasterImages.Name = "m_checkBoxPrintRasterImages";
      this.m_checkBoxPrintRasterImages.ThreeState = true;
      this.m_checkBoxPrintRasterImages.UseVisualStyleBackColor = true;
      this.m_checkBoxPrintRasterImages.CheckedChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_groupBoxColorOptions
      // 
      this.m_groupBoxColorOptions.Controls.Add( this.m_comboBoxColorMode );
      this.m_groupBoxColorOptions.Controls.Add( this.m_labelColorMode );
      resources.ApplyResources( this.m_groupBoxColorOptions, "m_groupBoxColorOptions" );
      this.m_groupBoxColorOptions.Name = "m_groupBoxColorOptions";
      this.m_groupBoxColorOptions.TabStop = false;
      // 
      // m_comboBoxColorMode
      // 
      this.m_comboBoxColorMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxColorMode.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboBoxColorMode, "m_comboBoxColorMode" );
      this.m_comboBoxColorMode.Name = "m_comboBoxColorMode";
      this.m_comboBoxColorMode.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelColorMode
      // 
      resources.ApplyResources( this.m_labelColorMode, "m_labelColorMode" );
      this.m_labelColorMode.Name = "m_labelColorMode";
      // 
      // m_groupBoxWorkspace
      // 
      this.m_groupBoxWorkspace.Controls.Add( this.m_checkBoxClearProjectWorkspace );
      this.m_groupBoxWorkspace.Controls.Add( this.m_checkBoxClearUserWorkspace );
      this.m_groupBoxWorkspace.Controls.Add( this.m_comboBoxProjectWorkspace );
      this.m_groupBoxWorkspace.Controls.Add( this.m_comboBoxUserWorkspace );
      this.m_groupBoxWorkspace.Controls.Add( this.m_labelProjectWorkspace );
      this.m_groupBoxWorkspace.Controls.Add( this.m_labelUserWorkspace );
      resources.ApplyResources( this.m_groupBoxWorkspace, "m_groupBoxWorkspace" );
      this.m_groupBoxWorkspace.Name = "m_groupBoxWorkspace";
      this.m_groupBoxWorkspace.TabStop = false;
      // 
      // m_checkBoxClearProjectWorkspace
      // 
      resources.ApplyResources( this.m_checkBoxClearProjectWorkspace, "m_checkBoxClearProjectWorkspace" );
      this.m_checkBoxClearProjectWorkspace.Name = "m_checkBoxClearProjectWorkspace";
      this.m_checkBoxClearProjectWorkspace.UseVisualStyleBackColor = true;
      this.m_checkBoxClearProjectWorkspace.CheckedChanged += new System.EventHandler( this.m_checkBoxClearProjectWorkspace_CheckedChanged );
      // 
      // m_checkBoxClearUserWorkspace
      // 
      resources.ApplyResources( this.m_checkBoxClearUserWorkspace, "m_checkBoxClearUserWorkspace" );
      this.m_checkBoxClearUserWorkspace.Name = "m_checkBoxClearUserWorkspace";
      this.m_checkBoxClearUserWorkspace.UseVisualStyleBackColor = true;
      this.m_checkBoxClearUserWorkspace.CheckedChanged += new System.EventHandler( this.m_checkBoxClearUserWorkspace_CheckedChanged );
      // 
      // m_comboBoxProjectWorkspace
      // 
      this.m_comboBoxProjectWorkspace.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboBoxProjectWorkspace, "m_comboBoxProjectWorkspace" );
      this.m_comboBoxProjectWorkspace.Name = "m_comboBoxProjectWorkspace";
      this.m_comboBoxProjectWorkspace.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      this.m_comboBoxProjectWorkspace.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_comboBoxUserWorkspace
      // 
      this.m_comboBoxUserWorkspace.FormattingEnabled = true;
      resources.ApplyResources( this.m_comboBoxUserWorkspace, "m_comboBoxUserWorkspace" );
      this.m_comboBoxUserWorkspace.Name = "m_comboBoxUserWorkspace";
      this.m_comboBoxUserWorkspace.SelectedIndexChanged += new System.EventHandler( this.GenericPropertyChanged );
      this.m_comboBoxUserWorkspace.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelProjectWorkspace
      // 
      resources.ApplyResources( this.m_labelProjectWorkspace, "m_labelProjectWorkspace" );
      this.m_labelProjectWorkspace.Name = "m_labelProjectWorkspace";
      // 
      // m_labelUserWorkspace
      // 
      resources.ApplyResources( this.m_labelUserWorkspace, "m_labelUserWorkspace" );
      this.m_labelUserWorkspace.Name = "m_labelUserWorkspace";
      // 
      // m_tabpageLevels
      // 
      this.m_tabpageLevels.Controls.Add( this.m_labelPrintLevelHelp2 );
      this.m_tabpageLevels.Controls.Add( this.m_checkboxClearLevels );
      this.m_tabpageLevels.Controls.Add( this.m_panelLevelsEditableListViewControl );
      this.m_tabpageLevels.Controls.Add( this.m_labelPrintLevelHelp );
      this.m_tabpageLevels.Controls.Add( this.m_labelPrintLevels );
      resources.ApplyResources( this.m_tabpageLevels, "m_tabpageLevels" );
      this.m_tabpageLevels.Name = "m_tabpageLevels";
      this.m_tabpageLevels.UseVisualStyleBackColor = true;
      // 
      // m_labelPrintLevelHelp2
      // 
      resources.ApplyResources( this.m_labelPrintLevelHelp2, "m_labelPrintLevelHelp2" );
      this.m_labelPrintLevelHelp2.Name = "m_labelPrintLevelHelp2";
      // 
      // m_checkboxClearLevels
      // 
      resources.ApplyResources( this.m_checkboxClearLevels, "m_checkboxClearLevels" );
      this.m_checkboxClearLevels.Name = "m_checkboxClearLevels";
      this.m_checkboxClearLevels.UseVisualStyleBackColor = true;
      this.m_checkboxClearLevels.CheckedChanged += new System.EventHandler( this.checkboxClearLevels_CheckedChanged );
      // 
      // m_panelLevelsEditableListViewControl
      // 
      this.m_panelLevelsEditableListViewControl.Controls.Add( this.m_elvPrintlevels );
      resources.ApplyResources( this.m_panelLevelsEditableListViewControl, "m_panelLevelsEditableListViewControl" );
      this.m_panelLevelsEditableListViewControl.Name = "m_panelLevelsEditableListViewControl";
      // 
      // m_elvPrintlevels
      // 
      resources.ApplyResources( this.m_elvPrintlevels, "m_elvPrintlevels" );
      this.m_elvPrintlevels.Enable = true;
      this.m_elvPrintlevels.IsModified = false;
      this.m_elvPrintlevels.Name = "m_elvPrintlevels";
      // 
      // m_labelPrintLevelHelp
      // 
      resources.ApplyResources( this.m_labelPrintLevelHelp, "m_labelPrintLevelHelp" );
      this.m_labelPrintLevelHelp.Name = "m_labelPrintLevelHelp";
      // 
      // m_labelPrintLevels
      // 
      resources.ApplyResources( this.m_labelPrintLevels, "m_labelPrintLevels" );
      this.m_labelPrintLevels.Name = "m_labelPrintLevels";
      // 
      // m_tabpageReferenceFiles
      // 
      this.m_tabpageReferenceFiles.Controls.Add( this.m_labelPrintReferenceHelp2 );
      this.m_tabpageReferenceFiles.Controls.Add( this.m_checkboxClearReferences );
      this.m_tabpageReferenceFiles.Controls.Add( this.m_panelReferencesEditableListViewControl );
      this.m_tabpageReferenceFiles.Controls.Add( this.m_labelPrintReferenceHelp );
      this.m_tabpageReferenceFiles.Controls.Add( this.m_labelPrintReferences );
      resources.ApplyResources( this.m_tabpageReferenceFiles, "m_tabpageReferenceFiles" );
      this.m_tabpageReferenceFiles.Name = "m_tabpageReferenceFiles";
      this.m_tabpageReferenceFiles.UseVisualStyleBackColor = true;
      // 
      // m_labelPrintReferenceHelp2
      // 
      resources.ApplyResources( this.m_labelPrintReferenceHelp2, "m_labelPrintReferenceHelp2" );
      this.m_labelPrintReferenceHelp2.Name = "m_labelPrintReferenceHelp2";
      // 
      // m_checkboxClearReferences
      // 
      resources.ApplyResources( this.m_checkboxClearReferences, "m_checkboxClearReferences" );
      this.m_checkboxClearReferences.Name = "m_checkboxClearReferences";
      this.m_checkboxClearReferences.UseVisualStyleBackColor = true;
      this.m_checkboxClearReferences.CheckedChanged += new System.EventHandler( this.checkboxClearReferences_CheckedChanged );
      // 
      // m_panelReferencesEditableListViewControl
      // 
      this.m_panelReferencesEditableListViewControl.Controls.Add( this.m_elvPrintReferences );
      resources.ApplyResources( this.m_panelReferencesEditableListViewControl, "m_panelReferencesEditableListViewControl" );
      this.m_panelReferencesEditableListViewControl.Name = "m_panelReferencesEditableListViewControl";
      // 
      // m_elvPrintReferences
      // 
      resources.ApplyResources( this.m_elvPrintReferences, "m_elvPrintReferences" );
      this.m_elvPrintReferences.Enable = true;
      this.m_elvPrintReferences.IsModified = false;
      this.m_elvPrintReferences.Name = "m_elvPrintReferences";
      // 
      // m_labelPrintReferenceHelp
      // 
      resources.ApplyResources( this.m_labelPrintReferenceHelp, "m_labelPrintReferenceHelp" );
      this.m_labelPrintReferenceHelp.Name = "m_labelPrintReferenceHelp";
      // 
      // m_labelPrintReferences
      // 
      resources.ApplyResources( this.m_labelPrintReferences, "m_labelPrintReferences" );
      this.m_labelPrintReferences.Name = "m_labelPrintReferences";
      // 
      // m_tabPagePrinter
      // 
      this.m_tabPagePrinter.Controls.Add( this.m_comboboxWindowsPrinterName );
      this.m_tabPagePrinter.Controls.Add( this.m_labelWindowsPrinterName );
      this.m_tabPagePrinter.Controls.Add( this.m_btnPrntConfigFilenameBrowse );
      this.m_tabPagePrinter.Controls.Add( this.m_textboxPrntConfigFilename );
      this.m_tabPagePrinter.Controls.Add( this.m_labelConfigFilename );
      resources.ApplyResources( this.m_tabPagePrinter, "m_tabPagePrinter" );
      this.m_tabPagePrinter.Name = "m_tabPagePrinter";
      this.m_tabPagePrinter.UseVisualStyleBackColor = true;
      // 
      // m_comboboxWindowsPrinterName
      // 
      resources.ApplyResources( this.m_comboboxWindowsPrinterName, "m_comboboxWindowsPrinterName" );
      this.m_comboboxWindowsPrinterName.FormattingEnabled = true;
      this.m_comboboxWindowsPrinterName.Name = "m_comboboxWindowsPrinterName";
      this.m_comboboxWindowsPrinterName.SelectedIndexChanged += new System.EventHandler( this.PrinterChanged );
      this.m_comboboxWindowsPrinterName.TextChanged += new System.EventHandler( this.GenericPropertyChanged );
      // 
      // m_labelWindowsPrinterName
      // 
      resources.ApplyResources( this.m_labelWindowsPrinterName, "m_labelWindowsPrinterName" );
      this.m_labelWindowsPrinterName.Name = "m_labelWindowsPrinterName";
      // 
      // m_btnPrntConfigFilenameBrowse
      // 
      resources.ApplyResources( this.m_btnPrntConfigFilenameBrowse, "m_btnPrntConfigFilenameBrowse" );
      this.m_btnPrntConfigFilenameBrowse.FlatAppearance.BorderSize = 0;
      this.m_btnPrntConfigFilenameBrowse.Name = "m_btnPrntConfigFilenameBrowse";
      this.m_btnPrntConfigFilenameBrowse.UseVisualStyleBackColor = true;
      // 
      // m_textboxPrntConfigFilename
      // 
      resources.ApplyResources( this.m_textboxPrntConfigFilename, "m_textboxPrntConfigFilename" );
      this.m_textboxPrntConfigFilename.Name = "m_textboxPrntConfigFilename";
      this.m_textboxPrntConfigFilename.Validated += new System.EventHandler( this.PrinterChanged );
      // 
      // m_labelConfigFilename
      // 
      resources.ApplyResources( this.m_labelConfigFilename, "m_labelConfigFilename" );
      this.m_labelConfigFilename.Name = "m_labelConfigFilename";
      // 
      // m_btnOk
      // 
      resources.ApplyResources( this.m_btnOk, "m_btnOk" );
      this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_btnOk.Name = "m_btnOk";
      this.m_btnOk.UseVisualStyleBackColor = true;
      this.m_btnOk.Click += new System.EventHandler( this.OnOK );
      // 
      // m_btnCancel
      // 
      resources.ApplyResources( this.m_btnCancel, "m_btnCancel" );
      this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_btnCancel.Name = "m_btnCancel";
      this.m_btnCancel.UseVisualStyleBackColor = true;
      // 
      // m_printStylesPanel
      // 
      this.m_printStylesPanel.Controls.Add( this.m_printStylesList );
      this.m_printStylesPanel.Controls.Add( this.m_toolStrip );
      resources.ApplyResources( this.m_printStylesPanel, "m_printStylesPanel" );
      this.m_printStylesPanel.Name = "m_printStylesPanel";
      // 
      // m_printStylesList
      // 
      this.m_printStylesList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.m_printStyleCol} );
      this.m_printStylesList.ContextMenuStrip = this.m_contextMenuStrip;
      this.m_printStylesList.FullRowSelect = true;
      this.m_printStylesList.HideSelection = false;
      this.m_printStylesList.LabelEdit = true;
      resources.ApplyResources( this.m_printStylesList, "m_printStylesList" );
      this.m_printStylesList.MultiSelect = false;
      this.m_printStylesList.Name = "m_printStylesList";
      this.m_printStylesList.SmallImageList = this.m_imageList;
      this.m_printStylesList.UseCompatibleStateImageBehavior = false;
      this.m_printStylesList.View = System.Windows.Forms.View.Details;
      this.m_printStylesList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler( this.AfterEditPrintStyleName );
      this.m_printStylesList.SelectedIndexChanged += new System.EventHandler( this.PrintStyleSelectionChanged );
      this.m_printStylesList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.PrintStyleColumnClick );
      this.m_printStylesList.KeyDown += new System.Windows.Forms.KeyEventHandler( this.PrintStyleListKeyDown );
      // 
      // m_printStyleCol
      // 
      resources.ApplyResources( this.m_printStyleCol, "m_printStyleCol" );
      // 
      // m_contextMenuStrip
      // 
      this.m_contextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.defaultPrintStyleToolStripMenuItem} );
      this.m_contextMenuStrip.Name = "m_contextMenuStrip";
      resources.ApplyResources( this.m_contextMenuStrip, "m_contextMenuStrip" );
      // 
      // newToolStripMenuItem
      // 
      this.newToolStripMenuItem.Name = "newToolStripMenuItem";
      resources.ApplyResources( this.newToolStripMenuItem, "newToolStripMenuItem" );
      this.newToolStripMenuItem.Click += new System.EventHandler( this.NewPrintStyle );
      // 
      // saveToolStripMenuItem
      // 
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      resources.ApplyResources( this.saveToolStripMenuItem, "saveToolStripMenuItem" );
      this.saveToolStripMenuItem.Click += new System.EventHandler( this.SavePrintStyle );
      // 
      // copyToolStripMenuItem
      // 
      this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
      resources.ApplyResources( this.copyToolStripMenuItem, "copyToolStripMenuItem" );
      this.copyToolStripMenuItem.Click += new System.EventHandler( this.CopyPrintStyle );
      // 
      // renameToolStripMenuItem
      // 
      this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
      resources.ApplyResources( this.renameToolStripMenuItem, "renameToolStripMenuItem" );
      this.renameToolStripMenuItem.Click += new System.EventHandler( this.RenamePrintStyle );
      // 
      // deleteToolStripMenuItem
      // 
      this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
      resources.ApplyResources( this.deleteToolStripMenuItem, "deleteToolStripMenuItem" );
      this.deleteToolStripMenuItem.Click += new System.EventHandler( this.DeletePrintStyle );
      // 
      // defaultPrintStyleToolStripMenuItem
      // 
      this.defaultPrintStyleToolStripMenuItem.CheckOnClick = true;
      this.defaultPrintStyleToolStripMenuItem.Name = "defaultPrintStyleToolStripMenuItem";
      resources.ApplyResources( this.defaultPrintStyleToolStripMenuItem, "defaultPrintStyleToolStripMenuItem" );
      this.defaultPrintStyleToolStripMenuItem.Click += new System.EventHandler( this.MakeDefaultPrintStyle );
      // 
      // m_imageList
      // 
      this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject( "m_imageList.ImageStream" )));
      this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
      this.m_imageList.Images.SetKeyName( 0, "DefaultPrintStyle.ico" );
      this.m_imageList.Images.SetKeyName( 1, "DefaultPrintStyle.ico" );
      this.m_imageList.Images.SetKeyName( 2, "MakeDefault.ico" );
      // 
      // m_toolStrip
      // 
      this.m_toolStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.m_styleNew,
            this.m_styleSave,
            this.m_styleCopy,
            this.m_styleDelete,
            this.m_styleMakeDefault} );
      resources.ApplyResources( this.m_toolStrip, "m_toolStrip" );
      this.m_toolStrip.Name = "m_toolStrip";
      // 
      // m_styleNew
      // 
      this.m_styleNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources( this.m_styleNew, "m_styleNew" );
      this.m_styleNew.Name = "m_styleNew";
      this.m_styleNew.Click += new System.EventHandler( this.NewPrintStyle );
      // 
      // m_styleSave
      // 
      this.m_styleSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources( this.m_styleSave, "m_styleSave" );
      this.m_styleSave.Name = "m_styleSave";
      this.m_styleSave.Click += new System.EventHandler( this.SavePrintStyle );
      // 
      // m_styleCopy
      // 
      this.m_styleCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources( this.m_styleCopy, "m_styleCopy" );
      this.m_styleCopy.Name = "m_styleCopy";
      this.m_styleCopy.Click += new System.EventHandler( this.CopyPrintStyle );
      // 
      // m_styleDelete
      // 
      this.m_styleDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources( this.m_styleDelete, "m_styleDelete" );
      this.m_styleDelete.Name = "m_styleDelete";
      this.m_styleDelete.Click += new System.EventHandler( this.DeletePrintStyle );
      // 
      // m_styleMakeDefault
      // 
      this.m_styleMakeDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources( this.m_styleMakeDefault, "m_styleMakeDefault" );
      this.m_styleMakeDefault.Name = "m_styleMakeDefault";
      this.m_styleMakeDefault.Click += new System.EventHandler( this.MakeDefaultPrintStyle );
      // 
      // m_mainMenuStrip
      // 
      this.m_mainMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.m_menuFile} );
      resources.ApplyResources( this.m_mainMenuStrip, "m_mainMenuStrip" );
      this.m_mainMenuStrip.Name = "m_mainMenuStrip";
      // 
      // m_menuFile
      // 
      this.m_menuFile.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemImportXML,
            this.m_menuItemExportXML} );
      this.m_menuFile.Name = "m_menuFile";
      resources.ApplyResources( this.m_menuFile, "m_menuFile" );
      this.m_menuFile.DropDownOpening += new System.EventHandler( this.m_menuFile_DropDownOpening );
      // 
      // m_menuItemImportXML
      // 
      this.m_menuItemImportXML.Name = "m_menuItemImportXML";
      resources.ApplyResources( this.m_menuItemImportXML, "m_menuItemImportXML" );
      this.m_menuItemImportXML.Click += new System.EventHandler( this.m_menuItemImportXML_Click );
      // 
      // m_menuItemExportXML
      // 
      this.m_menuItemExportXML.Name = "m_menuItemExportXML";
      resources.ApplyResources( this.m_menuItemExportXML, "m_menuItemExportXML" );
      this.m_menuItemExportXML.Click += new System.EventHandler( this.m_menuItemExportXML_Click );
      // 
      // MultiEditPropertySheet
      // 
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.m_printStylesPanel );
      this.Controls.Add( this.m_btnOk );
      this.Controls.Add( this.m_btnCancel );
      this.Controls.Add( this.m_tabControl );
      this.Controls.Add( this.m_mainMenuStrip );
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MainMenuStrip = this.m_mainMenuStrip;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MultiEditPropertySheet";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Load += new System.EventHandler( this.MultiEditPropertySheet_FormLoad );
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.MultiEditPropertySheet_FormClosed );
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.MultiEditPropertySheet_FormClosing );
      this.m_tabpageAttributes.ResumeLayout( false );
      this.m_tabpageAttributes.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_custAttribRemove)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_custAttribSet)).EndInit();
      this.m_tabpageDisplay.ResumeLayout( false );
      this.m_tabpageDisplay.PerformLayout();
      this.m_tabpageAutoArea.ResumeLayout( false );
      this.m_tabpageAutoArea.PerformLayout();
      this.m_groupBoxMultiPrintDefsForModels.ResumeLayout( false );
      ((System.ComponentModel.ISupportInitialize)(this.m_PrintDefsFromModelsList)).EndInit();
      this.m_tabpageMain.ResumeLayout( false );
      this.groupboxResymFiles.ResumeLayout( false );
      this.groupboxResymFiles.PerformLayout();
      this.m_groupboxLayout.ResumeLayout( false );
      this.m_groupboxLayout.PerformLayout();
      this.m_originGroupBox.ResumeLayout( false );
      this.m_originGroupBox.PerformLayout();
      this.m_sizeAndScaleGroupBox.ResumeLayout( false );
      this.m_sizeAndScaleGroupBox.PerformLayout();
      this.m_groupboxPaperSettings.ResumeLayout( false );
      this.m_groupboxPaperSettings.PerformLayout();
      this.m_groupboxAreaSettings.ResumeLayout( false );
      this.m_groupboxAreaSettings.PerformLayout();
      this.m_tabControl.ResumeLayout( false );
      this.m_tabpageGeneral.ResumeLayout( false );
      this.m_tabpageGeneral.PerformLayout();
      this.m_groupBoxRasterOptions.ResumeLayout( false );
      this.m_groupBoxRasterOptions.PerformLayout();
      this.m_groupBoxRasterQuality.ResumeLayout( false );
      this.m_groupBoxRasterQuality.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_spinQualityFactor)).EndInit();
      this.m_groupBoxRasterColor.ResumeLayout( false );
      this.m_groupBoxRasterColor.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_spinContrast)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_spinBrightness)).EndInit();
      this.m_groupBoxColorOptions.ResumeLayout( false );
      this.m_groupBoxColorOptions.PerformLayout();
      this.m_groupBoxWorkspace.ResumeLayout( false );
      this.m_groupBoxWorkspace.PerformLayout();
      this.m_tabpageLevels.ResumeLayout( false );
      this.m_tabpageLevels.PerformLayout();
      this.m_panelLevelsEditableListViewControl.ResumeLayout( false );
      this.m_tabpageReferenceFiles.ResumeLayout( false );
      this.m_tabpageReferenceFiles.PerformLayout();
      this.m_panelReferencesEditableListViewControl.ResumeLayout( false );
      this.m_tabPagePrinter.ResumeLayout( false );
      this.m_tabPagePrinter.PerformLayout();
      this.m_printStylesPanel.ResumeLayout( false );
      this.m_printStylesPanel.PerformLayout();
      this.m_contextMenuStrip.ResumeLayout( false );
      this.m_toolStrip.ResumeLayout( false );
      this.m_toolStrip.PerformLayout();
      this.m_mainMenuStrip.ResumeLayout( false );
      this.m_mainMenuStrip.PerformLayout();
      this.ResumeLayout( false );
      this.PerformLayout();

    }
  }
  }
