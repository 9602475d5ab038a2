/*
 * A user control whose five check boxes mirror boolean fields of the settings manager's
 * CurrentPublishSettings. Init copies those fields into the boxes while m_loading is set, so the
 * CheckedChanged handlers, which otherwise write a box back into the settings and mark the manager
 * dirty, ignore the changes Init itself makes. Init runs on the control's Load event and again
 * whenever the settings manager raises LoadingSettings or ResetUISettings. InitializeComponent
 * also gives each box a tooltip and registers status-bar help text with the HelpTextController.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// Summary description for PublishSettingsControl.
    /// </summary>
    public partial class PublishSettingsControl : System.Windows.Forms.UserControl
        {
        private SettingsManager m_settingsManager;
        private CheckBox checkBoxFilterDesignHistory;
        private CheckBox checkBoxPublishDesignLinks;
        private CheckBox checkBoxRepublishAll;
        private ToolTip publishControlToolTip;
        private CheckBox checkBoxCacheVisibleEdges;
        private CheckBox checkBoxAcceptOutOfDateVECaches;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created in the constructor before InitializeComponent, because InitializeComponent
        /// registers help text through it.
        /// </summary>
        private HelpTextController m_helpTextController;
        /// <summary>
        /// True only while Init is pushing settings into the boxes; every CheckedChanged handler
        /// tests it so loading neither rewrites the settings nor sets IsDirty.
        /// </summary>
        private bool m_loading = false;

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            // The finally makes base.Dispose run even if disposing the components throws.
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
        #endregion

        public PublishSettingsControl(SettingsManager settingsManager)
            {
            try
                {
                m_settingsManager = settingsManager;
                // Must come before InitializeComponent; reversing the two lines would make the
                // SetHelpTextForControl calls there hit a null field.
                m_helpTextController = new HelpTextController();
                InitializeComponent();

                // These subscriptions make the boxes refresh whenever settings are loaded or
                // reset.
                m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(this.SettingsManager_LoadingSettings);
                m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(this.SettingsManager_ResetUISettings);
                }
            catch (Exception)
                {
                // A partly built control releases whatever components it already created before
                // the exception is passed on.
                this.Dispose(true);
                throw;
                }
            }

        public SettingsManager CurrentSettingsManager
            {
            set
                {
                // Subscribes to the new manager so that its load and reset events also drive Init.
                m_settingsManager = value;               

                m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(this.SettingsManager_LoadingSettings);
                m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(this.SettingsManager_ResetUISettings);
                }

            get
                {
                return m_settingsManager;
                }
            }

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishSettingsControl));
            this.checkBoxCacheVisibleEdges = new System.Windows.Forms.CheckBox();
            this.checkBoxAcceptOutOfDateVECaches = new System.Windows.Forms.CheckBox();
            this.checkBoxFilterDesignHistory = new System.Windows.Forms.CheckBox();
            this.checkBoxPublishDesignLinks = new System.Windows.Forms.CheckBox();
            this.checkBoxRepublishAll = new System.Windows.Forms.CheckBox();
            this.publishControlToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // checkBoxCacheVisibleEdges
            // 
            resources.ApplyResources(this.checkBoxCacheVisibleEdges, "checkBoxCacheVisibleEdges");
            this.checkBoxCacheVisibleEdges.Name = "checkBoxCacheVisibleEdges";
            this.publishControlToolTip.SetToolTip(this.checkBoxCacheVisibleEdges, resources.GetString("checkBoxCacheVisibleEdges.ToolTipText"));
            this.checkBoxCacheVisibleEdges.UseVisualStyleBackColor = true;
            this.checkBoxCacheVisibleEdges.CheckedChanged += new System.EventHandler(this.checkBoxCacheVisibleEdges_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.checkBoxCacheVisibleEdges, resources.GetString("checkBoxCacheVisibleEdges_StatusText"));
            // 
            // checkBoxAcceptOutOfDateVECaches
            // 
            resources.ApplyResources(this.checkBoxAcceptOutOfDateVECaches, "checkBoxAcceptOutOfDateVECaches");
            this.checkBoxAcceptOutOfDateVECaches.Name = "checkBoxAcceptOutOfDateVECaches";
            this.publishControlToolTip.SetToolTip(this.checkBoxAcceptOutOfDateVECaches, resources.GetString("checkBoxAcceptOutOfDateVECaches.ToolTipText"));
            this.checkBoxAcceptOutOfDateVECaches.UseVisualStyleBackColor = true;
            this.checkBoxAcceptOutOfDateVECaches.CheckedChanged += new System.EventHandler(this.checkBoxAcceptOutOfDateVECaches_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.checkBoxAcceptOutOfDateVECaches, resources.GetString("checkBoxAcceptOutOfDateVECaches_StatusText"));
            // 
            // checkBoxFilterDesignHistory
            // 
            resources.ApplyResources(this.checkBoxFilterDesignHistory, "checkBoxFilterDesignHistory");
            this.checkBoxFilterDesignHistory.Name = "checkBoxFilterDesignHistory";
            this.publishControlToolTip.SetToolTip(this.checkBoxFilterDesignHistory, resources.GetString("checkBoxFilterDesignHistory.ToolTipText"));
            this.checkBoxFilterDesignHistory.UseVisualStyleBackColor = true;
            this.checkBoxFilterDesignHistory.CheckedChanged += new System.EventHandler(this.CheckBoxFilterDesignHistory_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.checkBoxFilterDesignHistory, resources.GetString("checkBoxFilterDesignHistory.ToolTipText"));
            // 
            // checkBoxPublishDesignLinks
            // 
            resources.ApplyResources(this.checkBoxPublishDesignLinks, "checkBoxPublishDesignLinks");
            this.checkBoxPublishDesignLinks.Name = "checkBoxPublishDesignLinks";
            this.publishControlToolTip.SetToolTip(this.checkBoxPublishDesignLinks, resources.GetString("checkBoxPublishDesignLinks.ToolTipText"));
            this.checkBoxPublishDesignLinks.UseVisualStyleBackColor = true;
            this.checkBoxPublishDesignLinks.CheckedChanged += new System.EventHandler(this.CheckBoxPublishDesignLinks_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.checkBoxPublishDesignLinks, resources.GetString("checkBoxPublishDesignLinks.ToolTipText"));
            // 
            // checkBoxRepublishAll
            // 
            resources.ApplyResources(this.checkBoxRepublishAll, "checkBoxRepublishAll");
            this.checkBoxRepublishAll.Name = "checkBoxRepublishAll";
            this.publishControlToolTip.SetToolTip(this.checkBoxRepublishAll, resources.GetString("checkBoxRepublishAll.ToolTipText"));
            this.checkBoxRepublishAll.UseVisualStyleBackColor = true;
            this.checkBoxRepublishAll.CheckedChanged += new System.EventHandler(this.CheckBoxRepublishAll_CheckedChanged);
            m_helpTextController.SetHelpTextForControl(this.checkBoxRepublishAll, resources.GetString("checkBoxRepublishAll.ToolTipText"));
            // 
            // PublishSettingsControl
            // 
            this.Controls.Add(this.checkBoxCacheVisibleEdges);
            this.Controls.Add(this.checkBoxAcceptOutOfDateVECaches);
            this.Controls.Add(this.checkBoxFilterDesignHistory);
            this.Controls.Add(this.checkBoxPublishDesignLinks);
            this.Controls.Add(this.checkBoxRepublishAll);
            resources.ApplyResources(this, "$this");
            this.Name = "PublishSettingsControl";
            this.Load += new System.EventHandler(this.PublishSettingsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            }

        private void CheckBoxPublishDesignLinks_CheckedChanged(object sender, EventArgs e)
            {
            if (!m_loading)
                {
                // Reached only for changes not made by Init; IsDirty records that the settings now
                // differ from what was loaded.
                m_settingsManager.CurrentPublishSettings.PublishDesignLinks = this.checkBoxPublishDesignLinks.Checked;
                m_settingsManager.IsDirty = true;
                }
            }
        
        private void Init ()
            {
            // The previous flag is saved and restored rather than reset to false, so a call made
            // while loading is already under way leaves the outer loading state intact.
            bool loading = m_loading;
            m_loading = true;
            PublishSettings settings = m_settingsManager.CurrentPublishSettings;
            // Each assignment raises CheckedChanged only when the value actually changes, and
            // m_loading keeps that event from writing the value back.
            checkBoxCacheVisibleEdges.Checked = settings.CacheVisibleEdges;
            checkBoxAcceptOutOfDateVECaches.Checked = settings.AcceptOutOfDateVECaches;
            checkBoxFilterDesignHistory.Checked = settings.FilterDesignHistory;
            checkBoxPublishDesignLinks.Checked = settings.PublishDesignLinks;
            checkBoxRepublishAll.Checked = settings.RepublishAll;
            m_loading = loading;
            }

        private void PublishSettingsControl_Load (object sender, EventArgs e)
            {
            Init ();
            }

        private void SettingsManager_LoadingSettings (object sender, SettingsEventArgs e)
            {
            Init ();
            }

        private void SettingsManager_ResetUISettings (object sender, EventArgs e)
            {
            Init ();
            }

        /// <summary>
        /// Same pattern as the other handlers: copy the box into the matching setting and mark the
        /// manager dirty, but only when not loading.
        /// </summary>
        private void checkBoxCacheVisibleEdges_CheckedChanged (object sender, EventArgs e)
            {
            if (!m_loading)
                {
                m_settingsManager.CurrentPublishSettings.CacheVisibleEdges = this.checkBoxCacheVisibleEdges.Checked;
                m_settingsManager.IsDirty = true;
                }
            }

        private void checkBoxAcceptOutOfDateVECaches_CheckedChanged (object sender, EventArgs e)
            {
            if (!m_loading)
                {
                m_settingsManager.CurrentPublishSettings.AcceptOutOfDateVECaches = this.checkBoxAcceptOutOfDateVECaches.Checked;
                m_settingsManager.IsDirty = true;
                }
            }

        private void CheckBoxFilterDesignHistory_CheckedChanged (object sender, EventArgs e)
            {
            if (!m_loading)
                {
                m_settingsManager.CurrentPublishSettings.FilterDesignHistory = this.checkBoxFilterDesignHistory.Checked;
                m_settingsManager.IsDirty = true;
                }
            }

        private void CheckBoxRepublishAll_CheckedChanged (object sender, EventArgs e)
            {
            if (!m_loading)
                {
                m_settingsManager.CurrentPublishSettings.RepublishAll = this.checkBoxRepublishAll.Checked;
                m_settingsManager.IsDirty = true;
                }
            }
}
    }
