/*
 * Presents a form that loads print preferences from two stores into its controls and writes them
 * back when OK is clicked. Layout, sheet, variable-mode and model-choice options come from the
 * foundation preferences object returned by App.PrintManager. Preview, thumbnail timeout and
 * read-only options live in App's PersistentSettings under string keys. The constructor fills the
 * model combo box before Load shows the stored values, disables controls fixed by configuration,
 * and attaches tooltips. On OK, SaveSettingsValue stores everything and reports whether a change
 * needs the informational message; ModelPrefItem pairs each combo label with its integer mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Print;
using Bentley.MicroStation.Print;
using System.IO;

namespace PrintOrganizer
    {
    /// <summary>
    /// Each control maps to one stored preference, so a new option needs a field, a designer entry,
    /// a read in ShowSettingsValue, a write in SaveSettingsValue and, if configurable, a check in
    /// SetControlsState.
    /// </summary>
    class PrintOrganizerPreferences : System.Windows.Forms.Form
        {
        #region Private Member Variable declaration 
        /// <summary>
        /// Fallback timeout used in two places: when PersistentSettings holds no thumbnail timeout,
        /// and when the text box content cannot be parsed at save time.
        /// </summary>
        private const int defaultTimeOut = 10;
        /// <summary>
        /// Built over AppPrintDialog's resources, not this form's; InitializeComponent uses its own
        /// local resource manager for this form's layout and text.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager m_resourceMgr;

        /// <summary>
        /// Owns the tooltip component created in InitializeComponent, so disposing this container
        /// in Dispose also disposes the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxPageLayout;
        private System.Windows.Forms.CheckBox m_cbxMaximizeOnNewPlotArea;
        private System.Windows.Forms.CheckBox m_cbxDefaultFromScalePriority;
        private System.Windows.Forms.CheckBox m_cbxEnableScaleClipping;
        private System.Windows.Forms.CheckBox m_cbxEnableScalePreservation;
        private System.Windows.Forms.CheckBox m_cbxEnableautoOrientation;
        private System.Windows.Forms.CheckBox m_cbxEnableAutoRotation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox m_cbxOpenFileReadOnly;
        private System.Windows.Forms.CheckBox m_cbxHonorSheetPlotStyleTable;
        private System.Windows.Forms.CheckBox m_cbxHonorSheetLayout;
        private System.Windows.Forms.CheckBox m_cbxPreviewAccurateRotation;
        private System.Windows.Forms.CheckBox m_cbxPreviewEntirePage;
        /// <summary>
        /// Keystrokes are limited to digits and backspace by the KeyPress handler; the text is
        /// parsed into an int only when OK is clicked.
        /// </summary>
        private System.Windows.Forms.TextBox m_txtThumbnailPreviewTimeout;
        private System.Windows.Forms.Label m_lvlPreviewThumbnailTimeout;
        private System.Windows.Forms.Label m_lvlModelUsedForCreatingPrintDef;
        /// <summary>
        /// Bound to a list of ModelPrefItem objects and set to DropDownList in the designer, so the
        /// user can only pick one of the four listed modes.
        /// </summary>
        private System.Windows.Forms.ComboBox m_comboBoxPrintDefsFromModels;
        private System.Windows.Forms.ToolTip toolTipPrintPreferences;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.CheckBox m_cbxEnableVariableMode;

        #endregion

        #region Constructor, Destructor & Support Methods 

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintOrganizerPreferences ()
            {
            // Must run first because every later step in the constructor and in Load works on the
            // controls it creates.
            InitializeComponent ();
            HelpRequested += new HelpEventHandler (this.PrintOrganizerPreferences_HelpRequested);
            m_resourceMgr = new System.ComponentModel.ComponentResourceManager(typeof(AppPrintDialog));

            // Filling the list here, before Load runs, means SetSelectedModelMode has items to
            // match when ShowSettingsValue is called.
            PopulatePrintDefsFromModelsCombobox();
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            // components is only non-null after InitializeComponent, so the check guards a Dispose
            // that runs on a partly built form.
            if (disposing && (components != null))
                {
                components.Dispose ();
                }
            base.Dispose (disposing);
            }
       
        #endregion

        #region PrintOrganizerPreferences HelpRequested EventHandler

        ///-----------------------------------------------------------------------------------
        /// <summary>
        /// CMD_HELP_REQUESTED
        /// When the form doesn't have focus and the user pressed F1 or SHIFT+F1 or CTRL+F1
        /// </summary>
        ///-----------------------------------------------------------------------------------  
        private void PrintOrganizerPreferences_HelpRequested(object sender, HelpEventArgs hlpevent)
            {
            // Opens help under the topic key for this dialog; setting Handled stops the help event
            // from going on to parent controls.
            Utilities.ShowDialogHelp(this, "PrintOrganizerPreferences");
            hlpevent.Handled = true;
            }

        #endregion

        #region Form Event Handlers

        /// <summary>
        /// Runs once before the form is first shown; the designed size becomes the minimum so the
        /// form can't be made smaller than its layout.
        /// </summary>
        private void PrintOrganizerPreferences_Load (object sender, EventArgs e)
            {           
            // Restrict the usability of the Preferences Dialog
            this.MinimumSize = this.Size;
            // Values are loaded first, then controls fixed by configuration are disabled;
            // disabling does not change the Checked state just loaded.
            ShowSettingsValue();
            SetControlsState();
            // Applied at Load, after InitializeComponent, so these localized tips replace any tip
            // the designer set on the same control.
            SetToolTips();
            }

        /// <summary>
        /// Filters typed characters for the timeout box so only a non-negative whole number can be
        /// typed; SaveSettingsValue still validates whatever text the box holds.
        /// </summary>
        private void m_txtThumbnailPreviewTimeout_KeyPress(object sender, KeyPressEventArgs e)
            {
            // allow the digits
            if (Char.IsDigit(e.KeyChar))
                {
                return;
                }

            // allow the BACKSPACE
            if (e.KeyChar == (char)Keys.Back)
                {
                return;
                }

            // Marking the event handled drops the character, so keys such as '-', '.' or letters
            // never reach the text box.
            e.Handled = true;
            }

        /// <summary>
        /// The OK button's DialogResult is OK, so the form closes after this handler returns;
        /// Cancel never calls SaveSettingsValue, so it leaves all stored values unchanged.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
            {
            // save settings and check if service restaring needed after save
            bool needRestartService = SaveSettingsValue();
            // Nothing that needs the message changed, so the dialog just closes after saving.
            if (!needRestartService)
                {
                return;
                }

            // The message is shown only when variable definition mode or the read-only option was
            // actually changed by this save.
            MessageHandler mhandle = MessageHandler.GetInstance();
            IUserMessage newMessage = Utilities.CreateInfoMessage(true, "MESSAGE_PrintPreferencesSettingsEffect",new Object[] { ""});
            mhandle.DisplayMessage(newMessage);
            }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the four choices in a fixed order: prefer sheet models, sheet models, design
        /// models, then all models (the GeneralModels mode).
        /// </summary>
        private void PopulatePrintDefsFromModelsCombobox()
            {          
            List<ModelPrefItem> values = new List<ModelPrefItem>();

            // Add displayed names
            values.Add(new ModelPrefItem(LocalizableStrings.LABEL_PreferSheetModels, PrintDefsCreationFromModelMode.PreferSheetModels));
            values.Add(new ModelPrefItem(LocalizableStrings.LABEL_SheetModels, PrintDefsCreationFromModelMode.SheetModels));
            values.Add(new ModelPrefItem(LocalizableStrings.LABEL_DesignModels, PrintDefsCreationFromModelMode.DesignModels));
            values.Add(new ModelPrefItem(LocalizableStrings.LABEL_AllModels, PrintDefsCreationFromModelMode.GeneralModels));

            // Binding the list makes the combo's Items the ModelPrefItem objects themselves, which
            // SetSelectedModelMode relies on when it casts each item.
            m_comboBoxPrintDefsFromModels.DataSource = values;
            // These strings must match ModelPrefItem's property names; renaming DisplayName or
            // DisplayValue breaks the binding without a compile error.
            m_comboBoxPrintDefsFromModels.DisplayMember = "DisplayName";
            m_comboBoxPrintDefsFromModels.ValueMember = "DisplayValue";
            }

        /// <summary>
        /// Copies each stored value into its control; the foundation flags map one to one onto the
        /// checkboxes, and the mode is an int turned into a combo selection.
        /// </summary>
        private void ShowSettingsValue ()
            {
            // Preferences are fetched again here and in SetControlsState and SaveSettingsValue
            // rather than kept in a field.
            IFoundationPreferences fdp = App.PrintManager.GetFoundationPreferences();
            m_cbxEnableAutoRotation.Checked = fdp.EnableAutoRotate;
            m_cbxEnableautoOrientation.Checked = fdp.EnableAutoOrientation;
            m_cbxEnableScalePreservation.Checked = fdp.EnablePreserveScale;
            m_cbxEnableScaleClipping.Checked = fdp.EnableScaleClipping;
            m_cbxDefaultFromScalePriority.Checked = fdp.FormScalePriority;
            m_cbxMaximizeOnNewPlotArea.Checked = fdp.MaximizeOnNewPrintArea;
            m_cbxHonorSheetLayout.Checked = fdp.SetLayoutFromSheet;
            m_cbxHonorSheetPlotStyleTable.Checked = fdp.SetPlotStyleTableFromSheet;
            m_cbxEnableVariableMode.Checked = fdp.EnableVariableDefinitionMode;

            // set the selected printdefs Mode
            int mode = fdp.PrintDefsCreationFromModelMode;
            // The mode is stored as a plain int, so it is checked and matched against the items'
            // DisplayValue instead of being cast back to the enum.
            SetSelectedModelMode(mode);
           
            // These four values use fixed string keys that SaveSettingsValue writes with the same
            // spelling; a changed key would read the fallback passed as the second argument.
            PersistentSettings persist = App.GetInstance().PersistentSettings;
            m_cbxPreviewEntirePage.Checked = persist.GetBoolValue("PrefPreviewEntirePage", true);
            m_cbxPreviewAccurateRotation.Checked = persist.GetBoolValue("PrefPreviewAccurateRotation",false);
            // The int is shown as text, e.g. a stored 25 shows "25", and with no stored value the
            // fallback shows "10".
            m_txtThumbnailPreviewTimeout.Text = persist.GetIntValue("PrefThumbnailPreviewtimeout", defaultTimeOut).ToString();
            m_cbxOpenFileReadOnly.Checked = persist.GetBoolValue("PrefOpenReadOnly", false);
            }

        /// <summary>
        /// Selects the combo item whose DisplayValue equals the stored mode, forcing values outside
        /// the accepted span to PreferSheetModels first.
        /// </summary>
        private void SetSelectedModelMode(int storedValue)
            {
            // the stored value is from the setting save before, just in case it is out of range.
            if (((int)PrintDefsCreationFromModelMode.PreferSheetModels > storedValue) || ((int)PrintDefsCreationFromModelMode.DesignModels < storedValue))
                {
                // set to defualt
                storedValue = (int)PrintDefsCreationFromModelMode.PreferSheetModels;
                }

            // The loop has no break, so every item is compared; if no item matches, the combo
            // keeps whatever selection binding gave it.
            foreach(ModelPrefItem item in m_comboBoxPrintDefsFromModels.Items)
                {
                if (item.DisplayValue == storedValue)
                    {
                    m_comboBoxPrintDefsFromModels.SelectedItem = item;
                    }
                }
            }

        /// <summary>
        /// Disables each control whose preference is fixed by a configuration variable, so the user
        /// sees the value but cannot change it.
        /// </summary>
        private void SetControlsState()
            {
            IFoundationPreferences fdp = App.PrintManager.GetFoundationPreferences();
            // Disabled checkboxes keep their loaded Checked value, and SaveSettingsValue still
            // writes that value back on OK.
            if (fdp.IsEnableAutoRotateCfgVarDefined)
                {
                m_cbxEnableAutoRotation.Enabled = false;
                }
            if (fdp.IsEnableAutoOrientationCfgVarDefined)
                {
                m_cbxEnableautoOrientation.Enabled = false;
                }
            if (fdp.IsEnablePreserveScaleCfgVarDefined)
                {
                m_cbxEnableScalePreservation.Enabled = false;
                }
            if (fdp.IsEnableScaleClippingCfgVarDefined)
                {
                m_cbxEnableScaleClipping.Enabled = false;
                }
            if (fdp.IsFormScalePriorityCfgVarDefined)
                {
                m_cbxDefaultFromScalePriority.Enabled = false;
                }
            if (fdp.IsMaximizeOnNewPrintAreaCfgVarDefined)
                {
                m_cbxMaximizeOnNewPlotArea.Enabled = false;
                }
            if (fdp.IsSetLayoutFromSheetCfgVarDefined)
                {
                m_cbxHonorSheetLayout.Enabled = false;
                }
            if (fdp.IsSetPlotStyleTableFromSheetCfgVarDefined)
                {
                m_cbxHonorSheetPlotStyleTable.Enabled = false;
                }
            if (fdp.IsEnableVariableDefinitionModeCfgVarDefined)
                {
                m_cbxEnableVariableMode.Enabled = false;
                }
            if (fdp.IsPrintDefsCreationFromModelModeCfgVarDefined)
                {
                m_comboBoxPrintDefsFromModels.Enabled = false;
                }

            // Config Variable for ReadOnly File openning
            PersistentSettings persist = App.GetInstance().PersistentSettings;
            // The read-only option lives in PersistentSettings rather than foundation preferences,
            // so its override is checked there with the same key used to read and write it.
            if ( persist.IsOverrideDefined("PrefOpenReadOnly") )
                {
                m_cbxOpenFileReadOnly.Enabled = false;
                }
            }

        /// <summary>
        /// Sets a localized tooltip on each control that holds a preference.
        /// </summary>
        private void SetToolTips()
            {           
            // apply the tooltip to each control
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxEnableAutoRotation, LocalizableStrings.TOOLTIP_EnableAutoRotation);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxEnableautoOrientation, LocalizableStrings.TOOLTIP_EnableAutoOrientation);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxEnableScalePreservation, LocalizableStrings.TOOLTIP_EnableScalePreservation);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxEnableScaleClipping, LocalizableStrings.TOOLTIP_EnableScaleClipping);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxDefaultFromScalePriority, LocalizableStrings.TOOLTIP_DefaultFromScalePriority);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxMaximizeOnNewPlotArea, LocalizableStrings.TOOLTIP_MaximizeOnNewPlotArea);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxHonorSheetLayout, LocalizableStrings.TOOLTIP_HonorSheetLayout);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxHonorSheetPlotStyleTable, LocalizableStrings.TOOLTIP_HonorSheetPlotStyleTable);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxPreviewEntirePage, LocalizableStrings.TOOLTIP_PreviewEntirePage);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxPreviewAccurateRotation, LocalizableStrings.TOOLTIP_PreviewAccurateRotation);
            this.toolTipPrintPreferences.SetToolTip(this.m_txtThumbnailPreviewTimeout, LocalizableStrings.TOOLTIP_PreviewThumbnailTimeOut);
            // The label gets the same text as its text box, so hovering either shows the tip; the
            // combo box and its label below share one the same way.
            this.toolTipPrintPreferences.SetToolTip(this.m_lvlPreviewThumbnailTimeout, LocalizableStrings.TOOLTIP_PreviewThumbnailTimeOut);
            this.toolTipPrintPreferences.SetToolTip(this.m_comboBoxPrintDefsFromModels, LocalizableStrings.TOOLTIP_PrintDefCreationFromModel);
            this.toolTipPrintPreferences.SetToolTip(this.m_lvlModelUsedForCreatingPrintDef, LocalizableStrings.TOOLTIP_PrintDefCreationFromModel);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxOpenFileReadOnly, LocalizableStrings.TOOLTIP_OpenReadOnly);
            this.toolTipPrintPreferences.SetToolTip(this.m_cbxEnableVariableMode, LocalizableStrings.TOOLTIP_EnableVariableDefinitionMode);
            }

        /// <summary>
        /// save the settings from dialog 
        /// </summary>
        /// <returns>Boolean , indicating if need to warn the user </returns>
        private Boolean SaveSettingsValue ()
            {
            // Starts false and turns true only when variable definition mode or the read-only
            // option differs from its stored value.
            Boolean needRestartRegularService = false;

            IFoundationPreferences fdp = App.PrintManager.GetFoundationPreferences();
            // These flags are written whether or not they changed and whether or not
            // SetControlsState disabled their checkbox.
            fdp.EnableAutoRotate = m_cbxEnableAutoRotation.Checked;
            fdp.EnableAutoOrientation = m_cbxEnableautoOrientation.Checked;
            fdp.EnablePreserveScale = m_cbxEnableScalePreservation.Checked;
            fdp.EnableScaleClipping = m_cbxEnableScaleClipping.Checked;
            fdp.FormScalePriority = m_cbxDefaultFromScalePriority.Checked;
            fdp.MaximizeOnNewPrintArea = m_cbxMaximizeOnNewPlotArea.Checked;
            fdp.SetLayoutFromSheet = m_cbxHonorSheetLayout.Checked;
            fdp.SetPlotStyleTableFromSheet = m_cbxHonorSheetPlotStyleTable.Checked;
            // if the varaible mode changed, need restart regular print service
            if (fdp.EnableVariableDefinitionMode != m_cbxEnableVariableMode.Checked)
                {                
                // Written only when it differs from the current stored value, so the restart flag
                // is raised only by a real change.
                fdp.EnableVariableDefinitionMode = m_cbxEnableVariableMode.Checked;
                needRestartRegularService = true;
                }

            // save the printdefs mode
            ModelPrefItem itemSelected = m_comboBoxPrintDefsFromModels.SelectedItem as ModelPrefItem;
            // With no item selected the stored mode is left as it was; otherwise the selected
            // item's int is stored.
            if (itemSelected != null)
                {
                fdp.PrintDefsCreationFromModelMode = itemSelected.DisplayValue;
                }

            // save the preferences
            fdp.Save();

            // The foundation preferences are saved above before any PersistentSettings value is
            // written; the two stores are saved separately.
            PersistentSettings persist = App.GetInstance().PersistentSettings;
            // check the correct thumbnail preview timeout value
            int previewTimeoutSeconds = defaultTimeOut;
            // Empty text keeps the default, so clearing the box saves 10.
            if (m_txtThumbnailPreviewTimeout.Text != "")
                {
                // TryParse sets the out value to 0 when it fails, so the default must be put back;
                // e.g. "99999999999" overflows int and saves 10, while "0" parses and is saved as
                // 0.
                if (!int.TryParse(m_txtThumbnailPreviewTimeout.Text, out previewTimeoutSeconds))
                    previewTimeoutSeconds = defaultTimeOut;
                }

            // save the settings
            persist.SetBoolValue("PrefPreviewEntirePage", m_cbxPreviewEntirePage.Checked);
            persist.SetBoolValue("PrefPreviewAccurateRotation", m_cbxPreviewAccurateRotation.Checked);
            persist.SetIntValue("PrefThumbnailPreviewtimeout", previewTimeoutSeconds);
            // The old value must be read before the write below so the change can be detected;
            // e.g. stored false and box checked writes true and raises the flag.
            Boolean bOpenReadOnlyBefore = persist.GetBoolValue("PrefOpenReadOnly", false);
            if (bOpenReadOnlyBefore != m_cbxOpenFileReadOnly.Checked)
                {
                persist.SetBoolValue("PrefOpenReadOnly", m_cbxOpenFileReadOnly.Checked);
                needRestartRegularService = true;
                }

            // True tells m_btnOK_Click to show the informational message after saving.
            return needRestartRegularService;
            }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent ()
            {
            this.components = new System.ComponentModel.Container ();
            // Local resource manager for this form's own type; ApplyResources reads each control's
            // localized text, size and position by the name passed.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (PrintOrganizerPreferences));
            this.groupBoxPageLayout = new System.Windows.Forms.GroupBox ();
            this.m_cbxMaximizeOnNewPlotArea = new System.Windows.Forms.CheckBox ();
            this.m_cbxDefaultFromScalePriority = new System.Windows.Forms.CheckBox ();
            this.m_cbxEnableScaleClipping = new System.Windows.Forms.CheckBox ();
            this.m_cbxEnableScalePreservation = new System.Windows.Forms.CheckBox ();
            this.m_cbxEnableautoOrientation = new System.Windows.Forms.CheckBox ();
            this.m_cbxEnableAutoRotation = new System.Windows.Forms.CheckBox ();
            this.groupBox1 = new System.Windows.Forms.GroupBox ();
            this.m_cbxHonorSheetPlotStyleTable = new System.Windows.Forms.CheckBox ();
            this.m_cbxHonorSheetLayout = new System.Windows.Forms.CheckBox ();
            this.groupBox2 = new System.Windows.Forms.GroupBox ();
            this.m_txtThumbnailPreviewTimeout = new System.Windows.Forms.TextBox ();
            this.m_lvlPreviewThumbnailTimeout = new System.Windows.Forms.Label ();
            this.m_cbxPreviewAccurateRotation = new System.Windows.Forms.CheckBox ();
            this.m_cbxPreviewEntirePage = new System.Windows.Forms.CheckBox ();
            this.m_cbxOpenFileReadOnly = new System.Windows.Forms.CheckBox ();
            this.m_lvlModelUsedForCreatingPrintDef = new System.Windows.Forms.Label ();
            this.m_comboBoxPrintDefsFromModels = new System.Windows.Forms.ComboBox ();
            // Registered with components so the tooltip is disposed together with the form.
            this.toolTipPrintPreferences = new System.Windows.Forms.ToolTip (this.components);
            this.m_btnCancel = new System.Windows.Forms.Button ();
            this.m_btnOK = new System.Windows.Forms.Button ();
            this.m_cbxEnableVariableMode = new System.Windows.Forms.CheckBox ();
            // Layout is suspended on each container while controls are added and sized, then
            // resumed at the end of this method.
            this.groupBoxPageLayout.SuspendLayout ();
            this.groupBox1.SuspendLayout ();
            this.groupBox2.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // groupBoxPageLayout
            // 
            this.groupBoxPageLayout.Controls.Add (this.m_cbxMaximizeOnNewPlotArea);
            this.groupBoxPageLayout.Controls.Add (this.m_cbxDefaultFromScalePriority);
            this.groupBoxPageLayout.Controls.Add (this.m_cbxEnableScaleClipping);
            this.groupBoxPageLayout.Controls.Add (this.m_cbxEnableScalePreservation);
            this.groupBoxPageLayout.Controls.Add (this.m_cbxEnableautoOrientation);
            this.groupBoxPageLayout.Controls.Add (this.m_cbxEnableAutoRotation);
            resources.ApplyResources (this.groupBoxPageLayout, "groupBoxPageLayout");
            this.groupBoxPageLayout.Name = "groupBoxPageLayout";
            this.groupBoxPageLayout.TabStop = false;
            // 
            // m_cbxMaximizeOnNewPlotArea
            // 
            resources.ApplyResources (this.m_cbxMaximizeOnNewPlotArea, "m_cbxMaximizeOnNewPlotArea");
            this.m_cbxMaximizeOnNewPlotArea.Name = "m_cbxMaximizeOnNewPlotArea";
            this.m_cbxMaximizeOnNewPlotArea.UseVisualStyleBackColor = true;
            // 
            // m_cbxDefaultFromScalePriority
            // 
            resources.ApplyResources (this.m_cbxDefaultFromScalePriority, "m_cbxDefaultFromScalePriority");
            this.m_cbxDefaultFromScalePriority.Name = "m_cbxDefaultFromScalePriority";
            this.m_cbxDefaultFromScalePriority.UseVisualStyleBackColor = true;
            // 
            // m_cbxEnableScaleClipping
            // 
            resources.ApplyResources (this.m_cbxEnableScaleClipping, "m_cbxEnableScaleClipping");
            this.m_cbxEnableScaleClipping.Name = "m_cbxEnableScaleClipping";
            this.m_cbxEnableScaleClipping.UseVisualStyleBackColor = true;
            // 
            // m_cbxEnableScalePreservation
            // 
            resources.ApplyResources (this.m_cbxEnableScalePreservation, "m_cbxEnableScalePreservation");
            this.m_cbxEnableScalePreservation.Name = "m_cbxEnableScalePreservation";
            this.m_cbxEnableScalePreservation.UseVisualStyleBackColor = true;
            // 
            // m_cbxEnableautoOrientation
            // 
            resources.ApplyResources (this.m_cbxEnableautoOrientation, "m_cbxEnableautoOrientation");
            this.m_cbxEnableautoOrientation.Name = "m_cbxEnableautoOrientation";
            this.m_cbxEnableautoOrientation.UseVisualStyleBackColor = true;
            // 
            // m_cbxEnableAutoRotation
            // 
            resources.ApplyResources (this.m_cbxEnableAutoRotation, "m_cbxEnableAutoRotation");
            this.m_cbxEnableAutoRotation.Name = "m_cbxEnableAutoRotation";
            // This designer tooltip is replaced at Load by SetToolTips with the localized string
            // for the same checkbox.
            this.toolTipPrintPreferences.SetToolTip (this.m_cbxEnableAutoRotation, resources.GetString ("m_cbxEnableAutoRotation.ToolTip"));
            this.m_cbxEnableAutoRotation.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add (this.m_cbxHonorSheetPlotStyleTable);
            this.groupBox1.Controls.Add (this.m_cbxHonorSheetLayout);
            resources.ApplyResources (this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_cbxHonorSheetPlotStyleTable
            // 
            resources.ApplyResources (this.m_cbxHonorSheetPlotStyleTable, "m_cbxHonorSheetPlotStyleTable");
            this.m_cbxHonorSheetPlotStyleTable.Name = "m_cbxHonorSheetPlotStyleTable";
            this.m_cbxHonorSheetPlotStyleTable.UseVisualStyleBackColor = true;
            // 
            // m_cbxHonorSheetLayout
            // 
            resources.ApplyResources (this.m_cbxHonorSheetLayout, "m_cbxHonorSheetLayout");
            this.m_cbxHonorSheetLayout.Name = "m_cbxHonorSheetLayout";
            this.m_cbxHonorSheetLayout.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add (this.m_txtThumbnailPreviewTimeout);
            this.groupBox2.Controls.Add (this.m_lvlPreviewThumbnailTimeout);
            this.groupBox2.Controls.Add (this.m_cbxPreviewAccurateRotation);
            this.groupBox2.Controls.Add (this.m_cbxPreviewEntirePage);
            resources.ApplyResources (this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // m_txtThumbnailPreviewTimeout
            // 
            resources.ApplyResources (this.m_txtThumbnailPreviewTimeout, "m_txtThumbnailPreviewTimeout");
            this.m_txtThumbnailPreviewTimeout.Name = "m_txtThumbnailPreviewTimeout";
            // Wires the digit filter; without it any character could be typed into the timeout
            // box.
            this.m_txtThumbnailPreviewTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler (this.m_txtThumbnailPreviewTimeout_KeyPress);
            // 
            // m_lvlPreviewThumbnailTimeout
            // 
            resources.ApplyResources (this.m_lvlPreviewThumbnailTimeout, "m_lvlPreviewThumbnailTimeout");
            this.m_lvlPreviewThumbnailTimeout.Name = "m_lvlPreviewThumbnailTimeout";
            // 
            // m_cbxPreviewAccurateRotation
            // 
            resources.ApplyResources (this.m_cbxPreviewAccurateRotation, "m_cbxPreviewAccurateRotation");
            this.m_cbxPreviewAccurateRotation.Name = "m_cbxPreviewAccurateRotation";
            this.m_cbxPreviewAccurateRotation.UseVisualStyleBackColor = true;
            // 
            // m_cbxPreviewEntirePage
            // 
            resources.ApplyResources (this.m_cbxPreviewEntirePage, "m_cbxPreviewEntirePage");
            this.m_cbxPreviewEntirePage.Name = "m_cbxPreviewEntirePage";
            this.m_cbxPreviewEntirePage.UseVisualStyleBackColor = true;
            // 
            // m_cbxOpenFileReadOnly
            // 
            resources.ApplyResources (this.m_cbxOpenFileReadOnly, "m_cbxOpenFileReadOnly");
            this.m_cbxOpenFileReadOnly.Name = "m_cbxOpenFileReadOnly";
            this.m_cbxOpenFileReadOnly.UseVisualStyleBackColor = true;
            // 
            // m_lvlModelUsedForCreatingPrintDef
            // 
            resources.ApplyResources (this.m_lvlModelUsedForCreatingPrintDef, "m_lvlModelUsedForCreatingPrintDef");
            this.m_lvlModelUsedForCreatingPrintDef.Name = "m_lvlModelUsedForCreatingPrintDef";
            // 
            // m_comboBoxPrintDefsFromModels
            // 
            this.m_comboBoxPrintDefsFromModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxPrintDefsFromModels.FormattingEnabled = true;
            resources.ApplyResources (this.m_comboBoxPrintDefsFromModels, "m_comboBoxPrintDefsFromModels");
            this.m_comboBoxPrintDefsFromModels.Name = "m_comboBoxPrintDefsFromModels";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources (this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOK
            // 
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources (this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler (this.m_btnOK_Click);
            // 
            // m_cbxEnableVariableMode
            // 
            resources.ApplyResources (this.m_cbxEnableVariableMode, "m_cbxEnableVariableMode");
            this.m_cbxEnableVariableMode.Name = "m_cbxEnableVariableMode";
            this.m_cbxEnableVariableMode.UseVisualStyleBackColor = true;
            // 
            // PrintOrganizerPreferences
            // 
            this.AcceptButton = this.m_btnOK;
            // "$this" is the resource key for the form itself, giving its localized title and
            // size.
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add (this.m_cbxEnableVariableMode);
            this.Controls.Add (this.m_btnOK);
            this.Controls.Add (this.m_btnCancel);
            this.Controls.Add (this.m_comboBoxPrintDefsFromModels);
            this.Controls.Add (this.m_lvlModelUsedForCreatingPrintDef);
            this.Controls.Add (this.m_cbxOpenFileReadOnly);
            this.Controls.Add (this.groupBox2);
            this.Controls.Add (this.groupBox1);
            this.Controls.Add (this.groupBoxPageLayout);
            // A fixed border with no maximize or minimize box, together with the minimum size set
            // at Load, keeps the form at its designed size.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintOrganizerPreferences";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            // Wires the Load handler that shows the stored values, disables configured controls
            // and sets the tooltips.
            this.Load += new System.EventHandler (this.PrintOrganizerPreferences_Load);
            // Each container is resumed before the form so its children are laid out before the
            // form's own layout pass.
            this.groupBoxPageLayout.ResumeLayout (false);
            this.groupBoxPageLayout.PerformLayout ();
            this.groupBox1.ResumeLayout (false);
            this.groupBox1.PerformLayout ();
            this.groupBox2.ResumeLayout (false);
            this.groupBox2.PerformLayout ();
            this.ResumeLayout (false);
            this.PerformLayout ();
            }

        #endregion
        }

    /// <summary>
    /// Class used to store the prefformace of models used to create new printdefs
    /// </summary>
    class ModelPrefItem
        {
        /// <summary>
        /// The mode enum cast to int, compared with the stored preference and written back by
        /// SaveSettingsValue.
        /// </summary>
        int m_value;
        string m_dispalyString;

        /// <summary>
        /// Keeps the localized label for display and the mode as an int for storage.
        /// </summary>
        public ModelPrefItem(String strDisplay, PrintDefsCreationFromModelMode mode)
            {
            m_dispalyString = strDisplay;
            m_value = (int)mode;
            }

        /// <summary>
        /// Returns the label, so the item shows its label even where DisplayMember is not applied.
        /// </summary>
        public override string ToString()
            {
            return m_dispalyString;
            }

        /// <summary>
        /// Named as the combo box's DisplayMember, so it supplies the text shown in the list.
        /// </summary>
        public string DisplayName
            {
            get { return m_dispalyString; }
            }

        /// <summary>
        /// Named as the combo box's ValueMember and read directly by SetSelectedModelMode and
        /// SaveSettingsValue.
        /// </summary>
        public int DisplayValue
            {
            get { return m_value; }
            }
        }

    }
