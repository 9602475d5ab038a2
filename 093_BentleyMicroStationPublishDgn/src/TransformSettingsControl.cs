/*
 * A user control for transform settings: a check box that enables schema filter/rename, a button
 * that opens the filter/rename dialog, and a check box for hiding item types that have no items.
 * Init derives both boxes from CurrentTransformSettings and runs on Load and on the settings
 * manager's LoadingSettings and ResetUISettings events. While Init runs, m_loadingSettings is
 * true, which stops checking the filter/rename box from opening the dialog. The hide-item-types
 * handler does not test that flag, so values Init sets are also stored back into the settings.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects;


namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// Summary description for TransformSettingsControl.
    /// </summary>
    public class TransformSettingsControl : System.Windows.Forms.UserControl
        {
        private ToolTip filterAndRenameTooltip;
        private SettingsManager m_settingsManager;
        private CheckBox chkHideItemTypesWithNoItems;
        private HelpTextController m_helpTextController;
        /// <summary>
        /// Only the filter/rename handler reads this flag, and only to decide whether to open the
        /// dialog.
        /// </summary>
        private bool m_loadingSettings;  // a flag if we are in the loading setting process
        private Button buttonFilterRename;
        private CheckBox chkBoxFilterRename;
        private System.ComponentModel.IContainer components;

        public TransformSettingsControl(SettingsManager settingsManager)
            {

            try
                {
                m_settingsManager = settingsManager;
                // Created before InitializeComponent, which registers status-bar help text through
                // it.
                m_helpTextController = new HelpTextController();

                InitializeComponent();

                
                m_loadingSettings = false;  // initally they are not being loaded.

                m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(this.SettingsManager_LoadingSettings);
                m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(this.SettingsManager_ResetUISettings);
                }

            catch (Exception)
                {
                // Releases components that were already created, then rethrows the original
                // exception.
                this.Dispose(true);
                throw;
                }
            }

        public SettingsManager CurrentSettingsManager
            {
            set
                {
                m_settingsManager = value;
                // Clears the flag along with swapping managers, so the next user check of the
                // filter/rename box opens the dialog.
                m_loadingSettings = false;  // initally they are not being loaded.

                m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(this.SettingsManager_LoadingSettings);
                m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(this.SettingsManager_ResetUISettings);
                }

            get
                {
                return m_settingsManager;
                }

            }


        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            try
                {
                if (disposing && (null != components))
                    {
                    components.Dispose();
                    }
                }
            finally
                {
                base.Dispose(disposing);
                }
            }

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransformSettingsControl));
            this.buttonFilterRename = new System.Windows.Forms.Button();
            this.chkBoxFilterRename = new System.Windows.Forms.CheckBox();
            this.filterAndRenameTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.chkHideItemTypesWithNoItems = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonFilterRename
            // 
            resources.ApplyResources(this.buttonFilterRename, "buttonFilterRename");
            this.buttonFilterRename.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonFilterRename.Name = "buttonFilterRename";
            this.buttonFilterRename.UseVisualStyleBackColor = true;
            this.buttonFilterRename.Click += new System.EventHandler(this.buttonFilterRename_Click);
            // 
            // chkBoxFilterRename
            // 
            resources.ApplyResources(this.chkBoxFilterRename, "chkBoxFilterRename");
            this.chkBoxFilterRename.Name = "chkBoxFilterRename";
            this.filterAndRenameTooltip.SetToolTip(this.chkBoxFilterRename, resources.GetString("chkBoxFilterRename.ToolTipText"));
            this.chkBoxFilterRename.UseVisualStyleBackColor = true;
            this.chkBoxFilterRename.CheckedChanged += new System.EventHandler(this.chkBoxFilterRename_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.chkBoxFilterRename, resources.GetString("chkBoxFilterRename.ToolTipText"));
            // 
            // chkHideItemTypesWithNoItems
            // 
            resources.ApplyResources(this.chkHideItemTypesWithNoItems, "chkHideItemTypesWithNoItems");
            this.chkHideItemTypesWithNoItems.Checked = true;
            this.chkHideItemTypesWithNoItems.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHideItemTypesWithNoItems.Name = "chkHideItemTypesWithNoItems";
            this.filterAndRenameTooltip.SetToolTip(this.chkHideItemTypesWithNoItems, resources.GetString("chkHideItemTypesWithNoItems.ToolTipText"));
            this.chkHideItemTypesWithNoItems.UseVisualStyleBackColor = true;
            this.chkHideItemTypesWithNoItems.CheckedChanged += new System.EventHandler(this.chkHideItemTypesWithNoItems_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.chkHideItemTypesWithNoItems, resources.GetString("chkHideItemTypesWithNoItems_StatusText"));
            // 
            // TransformSettingsControl
            // 
            this.Controls.Add(this.chkHideItemTypesWithNoItems);
            this.Controls.Add(this.buttonFilterRename);
            this.Controls.Add(this.chkBoxFilterRename);
            resources.ApplyResources(this, "$this");
            this.Name = "TransformSettingsControl";
            this.Load += new System.EventHandler(this.TransformSettingsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        #endregion


        // This handles any event from check box selection.
        private void chkBoxFilterRename_CheckedChanged(object sender, EventArgs e)
            {
            // The button follows the box: checking it enables the button, unchecking it disables
            // the button.
            if (chkBoxFilterRename.Checked)
                {
                buttonFilterRename.Enabled = true;
                // The dialog opens only for a user check; when Init checks the box because saved
                // settings already contain mappings, the flag suppresses it.
                if (false == m_loadingSettings)
                    {
                    TransformUtility.ShowFilterOrRenameSchemaDialog(m_settingsManager);
                    }
                }
            else
                {
                buttonFilterRename.Enabled = false;
                }

            // Runs during Init as well, but CheckedChanged fires only on a real change, so if Init
            // sets the box to the value it already has, IsFilterRenameEnabled is left untouched.
            m_settingsManager.CurrentTransformSettings.IsFilterRenameEnabled = chkBoxFilterRename.Checked;
            }

        private void buttonFilterRename_Click(object sender, EventArgs e)
            {
            TransformUtility.ShowFilterOrRenameSchemaDialog(m_settingsManager);
            }

        private void Init()
            {
            m_loadingSettings = true;

            #region FilterRename Filter Questions
            SettingsManager _settingsManager = m_settingsManager;

            // A null list and an empty list both leave the box unchecked; for example, a list
            // holding two mappings checks it, which enables the button without opening the dialog.
            if (null != _settingsManager.CurrentTransformSettings.MapSchemaSettingsList && _settingsManager.CurrentTransformSettings.MapSchemaSettingsList.Count > 0)
                {
                chkBoxFilterRename.Checked = true;
                }
            else
                {
                chkBoxFilterRename.Checked = false;
                }
            #endregion

            #region Misc Questions
            _settingsManager = m_settingsManager;
            // While merging, the box is forced off and disabled. Because the box starts checked,
            // the first Init in this case changes it from true to false, and the handler stores
            // false in HideItemTypesWithNoItems.
            if(_settingsManager.CurrentTransformSettings.UsingMergeSchemaTransform == true)
                {
                chkHideItemTypesWithNoItems.Checked = false;
                chkHideItemTypesWithNoItems.Enabled = false;
                }
            else
                {
                // The box is re-enabled before it is set, so it is usable again once merging is
                // switched off.
                chkHideItemTypesWithNoItems.Enabled = true;
                chkHideItemTypesWithNoItems.Checked = _settingsManager.CurrentTransformSettings.HideItemTypesWithNoItems;
                }
            #endregion

            // Always reset to false, not restored to its previous value.
            m_loadingSettings = false;
            }


        // This is here since the flag is not set to true when loading the saved settings normally.
        // It is needed to avoid syncronization issues with our saved saves and what appears here.
        private void TransformSettingsControl_Load(object sender, System.EventArgs e)
            {
            // Running Init on Load makes the boxes match the current settings when the control is
            // first shown.
            Init();
            }


        //event handlers for SettingsManager events
        private void SettingsManager_LoadingSettings(object sender, SettingsEventArgs e)
            {
            Init();
            }

        private void SettingsManager_ResetUISettings(object sender, EventArgs e)
            {
            Init();
            }

        private void chkHideItemTypesWithNoItems_CheckedChanged(object sender, EventArgs e)
            {
            // There is no loading check here, so assignments made by Init flow straight into
            // CurrentTransformSettings.
            if (chkHideItemTypesWithNoItems.Checked)
                {
                m_settingsManager.CurrentTransformSettings.HideItemTypesWithNoItems = true;
                }
            else
                {
                m_settingsManager.CurrentTransformSettings.HideItemTypesWithNoItems = false;
                }
            }
        }
    }
