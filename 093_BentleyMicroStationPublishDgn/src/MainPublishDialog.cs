/*
 * Builds a fixed-size dialog that stacks collapsible panels for publish settings, package settings
 * and, when transformations are available, transform settings, with publish and cancel buttons
 * beneath them. Opening or closing a panel, or adding or removing one at run time, resizes the
 * panel container, the client area and the button positions together so the dialog keeps fitting
 * its panels. The settings manager is the shared state: the toolbar saves, saves as, opens and
 * clears it, and the package control's UI values are copied into its package settings before each
 * save, publish or cancel. Publishing closes the dialog only when the package settings pass
 * validation, and the repository connection is closed on an OK close and on disposal.
 */
namespace Bentley.MicroStation.PublishDgn
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System.Collections.Generic;

    using Bentley.Exceptions;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.MicroStation.WinForms;
    using Bentley.MicroStation.WinForms.Controls;
    using Bentley.UI.Controls.WinForms;
    using GroupPanel = Bentley.UI.Controls.WinForms.GroupPanel;

    public partial class MainPublishDialog : Bentley.MicroStation.WinForms.Adapter
    {
        #region Public Members
        /// <summary>
        /// The main dialog
        /// </summary>
        /// <param name="settingsManager"></param>
        public MainPublishDialog(SettingsManager settingsManager)
        {
            // The manager, help controller and panel list must exist before InitializeComponent,
            // which reads TransformationsAvailable, hands the manager to each settings control and
            // registers toolbar help text.
            m_settingsManager = settingsManager;
            m_helpTextController = new HelpTextController();
            m_dynamicGroupPanels = new List<GroupPanel.GroupPanel>();
            InitializeComponent();
            SetHelpInfo(MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"), "PublishIModel");
            // Without transformations the transform panel is never added to the container, so
            // there is nothing to collapse.
            if (!m_settingsManager.TransformationsAvailable)
                return;
            // InitializeComponent has already sized the dialog to include an open transform
            // panel's content, so only that case needs the shrink below.
            if (groupPanelTransformSettings.DisplayState != GroupPanel.GroupDisplayState.OPENED)
                return;
            // The panel's display-state handler is already attached at this point, so it is detached
            // around the close. Any change to the resize logic must keep the net shrink to a single
            // content height.
            groupPanelTransformSettings.GroupDisplayStateChanged -= new Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedDelegate(this.groupPanel_DisplayStateChanged);
            groupPanelTransformSettings.DisplayState = GroupPanel.GroupDisplayState.CLOSED;
            groupPanelTransformSettings.GroupDisplayStateChanged += new Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedDelegate(this.groupPanel_DisplayStateChanged);
            // Controls[0] is the transform control; the extra 10 matches the padding the
            // display-state handler uses, so a later reopen grows by the same amount. For a
            // 200-pixel control the dialog, container and buttons all move up by 210.
            Size contentsSize = groupPanelTransformSettings.ContentPanel.Controls[0].Size;
            this.ResizeAfterGroupPanelChange(GroupPanel.GroupDisplayState.CLOSED, contentsSize.Height + 10);
        }
        /// <summary>
        /// Releases used resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs in finally so the form is still released if closing the repository
            // connection throws.
            try
            {
            if (disposing)
            {
                    if (components != null)
                        components.Dispose();
                    // This runs on every disposing call, whatever result the dialog closed with.
                    TransformUtility.CloseRepositoryConnectionAndSession();
            }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Attaches status help text to the toolbar buttons during InitializeComponent.
        /// </summary>
        HelpTextController m_helpTextController;
        SettingsManager m_settingsManager;
        /// <summary>
        /// Only panels added through AddGroupPanel are listed here, not the built-in ones; their
        /// titles are kept unique and are the lookup key for RemoveGroupPanel.
        /// </summary>
        List<GroupPanel.GroupPanel> m_dynamicGroupPanels;

        /// <summary>
        /// Setting this replaces the dialog's manager and hands the same instance to all three
        /// settings controls, so the dialog and the controls read and write one shared object; the
        /// layout is not recalculated.
        /// </summary>
        public SettingsManager CurrentSettingsManager
        {
            get { return m_settingsManager; }
            set
            {
                m_settingsManager = value;

                publishControl.CurrentSettingsManager = value;
                transformControl.CurrentSettingsManager = m_settingsManager;
                packageControl.CurrentSettingsManager = m_settingsManager;
            }
        }

        /// <summary>
        /// Adds a groupPanel around a given control, and adds it to the main dialog
        /// </summary>
        /// <param name="control"></param>
        public void AddGroupPanel(string title, Control control)
        {
            // String.Compare with no options is case-sensitive and culture-aware, so titles
            // differing only in case are distinct; a duplicate throws before anything is changed.
            foreach (GroupPanel.GroupPanel panel in m_dynamicGroupPanels)
            {
                if (0 == String.Compare(title, panel.Title))
                {
                    throw new ApplicationException("Group Panel with the same title already exists");
                }
            }

            // The panel is registered and placed in the container before it is configured and
            // filled.
            GroupPanel.GroupPanel newGroupPanel = new GroupPanel.GroupPanel();
            m_dynamicGroupPanels.Add(newGroupPanel);

            groupPanelContainer.Controls.Add(newGroupPanel);

            
            newGroupPanel.AutoOpenOptions = GroupPanel.GroupAutoOpenOptions.EXPANDCOLLAPSE;
            newGroupPanel.DisplayState = GroupPanel.GroupDisplayState.OPENED;
            newGroupPanel.Icon = null;
            Size size = new Size(52, 39);
            newGroupPanel.MinimumSize = size;
            newGroupPanel.Name="groupPanelFor" + control.Name;
            // The title also serves as the key for the panel's persisted state.
            newGroupPanel.PersistentSettingsKey = title;
            newGroupPanel.Renderer = m_standardGroupPanelRenderer;
            newGroupPanel.Title = title;

            // The control is pinned to the content panel's top-left corner, one pixel in.
            Point controlLocation = control.Location;
            controlLocation.X = 1;
            controlLocation.Y = 0;
            control.Location = controlLocation;
            newGroupPanel.ContentPanel.Controls.Add(control);

            // The panel is closed after its control is in place and before its handler is attached.
            // The height added below is only its header, which matches the closed state.
            newGroupPanel.DisplayState = GroupPanel.GroupDisplayState.CLOSED;
            newGroupPanel.GroupDisplayStateChanged += new Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedDelegate(this.groupPanel_DisplayStateChanged);

            // Example: a 300-pixel container and a 25-pixel header give 335, a client height of
            // 415 and buttons at 380.
            int totalDialogHeight = groupPanelContainer.Size.Height;
            totalDialogHeight = newGroupPanel.Header.Size.Height + totalDialogHeight + 10; // 10 is padding between group panels
            groupPanelContainer.Size = new Size(groupPanelContainer.Size.Width, totalDialogHeight);
            // Client height is the container plus 80 and the buttons sit 35 above the new bottom,
            // the same layout InitializeComponent sets.
            int newHeight = groupPanelContainer.Size.Height + 80;

            ClientSize = new Size(ClientSize.Width, newHeight);

            int ypos = newHeight - 35;
            Point loc = btnPublish.Location;
            btnPublish.Location = new Point(loc.X, ypos);

            loc = btnCancel.Location;
            btnCancel.Location = new Point(loc.X, ypos);

        }

        /// <summary>
        /// Removes any control that has been associated with the group panel that has been given
        /// </summary>
        /// <param name="title"></param>
        public void RemoveGroupPanel(string title)
        {
            // Lookup uses the same case-sensitive comparison as AddGroupPanel; an unknown title
            // changes nothing.
            GroupPanel.GroupPanel panelFound = null;
            foreach (GroupPanel.GroupPanel panel in m_dynamicGroupPanels)
            {
                if (0 == String.Compare(title, panel.Title))
                {
                    panelFound = panel;
                    break;
                }
            }
            if (null != panelFound)
            {
                // Removing from the container does not dispose the panel or the control it holds.
                groupPanelContainer.Controls.Remove(panelFound);
                m_dynamicGroupPanels.Remove(panelFound);

                int totalDialogHeight = groupPanelContainer.Size.Height;
                // An open panel gives back its full height, a closed one only its header, each
                // plus 10 of padding. Example: an open 120-pixel panel in a 335-pixel container
                // leaves 205.
                if (panelFound.DisplayState == GroupPanel.GroupDisplayState.OPENED)
                {
                    totalDialogHeight = -10 - panelFound.Size.Height + totalDialogHeight;
                }
                else
                {
                    totalDialogHeight = -10 - panelFound.Header.Size.Height + totalDialogHeight;
                }
                
                groupPanelContainer.Size = new Size(groupPanelContainer.Size.Width, totalDialogHeight);
                int newHeight = groupPanelContainer.Size.Height + 80;

                ClientSize = new Size(ClientSize.Width, newHeight);

                int ypos = newHeight - 35;
                Point loc = btnPublish.Location;
                btnPublish.Location = new Point(loc.X, ypos);

                loc = btnCancel.Location;
                btnCancel.Location = new Point(loc.X, ypos);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPublishDialog));
            this.m_standardGroupPanelRenderer = new Bentley.UI.Controls.WinForms.GroupPanel.StandardGroupPanelRenderer();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.clearAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveAsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripMain = new Bentley.UI.Controls.WinForms.ToolBoxToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPublish = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.mainDialogToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupPanelContainer = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanelContainer();
            this.groupPanelPackageSettings = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel();
            this.groupPanelPublishSettings = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel();
            this.groupPanelTransformSettings = new Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel();
            this.CancelButton = this.btnCancel;
            this.publishControl = new PublishSettingsControl(m_settingsManager);
            this.transformControl = new TransformSettingsControl(m_settingsManager);
            this.packageControl = new PackageSettingsControl(m_settingsManager);
            this.packageControl.ValidPackageSettings += new ValidPackageSettingsEventHandler(this.packageControl_ValidPackageSettings);
            this.toolStripMain.SuspendLayout();
            this.groupPanelContainer.SuspendLayout();
            this.SuspendLayout();

            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            this.clearAllToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.clearAllToolStripButton.Image = MSWinFormUtilities.GetMSIconFromNameAsBitmap("Delete", new Size(24, 24));
            resources.ApplyResources(this.clearAllToolStripButton, "clearAllToolStripButton");
            this.clearAllToolStripButton.Name = "clearAllToolStripButton";
            this.clearAllToolStripButton.Click += new System.EventHandler(this.clearAllToolStripButton_Click);
            this.m_helpTextController.SetHelpTextForControl(this.clearAllToolStripButton, resources.GetString("clearAllToolStripButton_StatusText"));
            this.openToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = MSWinFormUtilities.GetMSIconFromNameAsBitmap("Open", new Size(24, 24));
            resources.ApplyResources(this.openToolStripButton, "openToolStripButton");
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            this.m_helpTextController.SetHelpTextForControl(this.openToolStripButton, resources.GetString("openToolStripButton_StatusText"));
            this.saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = MSWinFormUtilities.GetMSIconFromNameAsBitmap("Save", new Size(24, 24));
            resources.ApplyResources(this.saveToolStripButton, "saveToolStripButton");
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            this.m_helpTextController.SetHelpTextForControl(this.saveToolStripButton, resources.GetString("saveToolStripButton_StatusText"));
            this.saveAsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.saveAsToolStripButton.Image = MSWinFormUtilities.GetMSIconFromNameAsBitmap("SaveAs", new Size(24, 24));
            resources.ApplyResources(this.saveAsToolStripButton, "saveAsToolStripButton");
            this.saveAsToolStripButton.Name = "saveAsToolStripButton";
            this.saveAsToolStripButton.Click += new System.EventHandler(this.saveAsToolStripButton_Click);
            this.m_helpTextController.SetHelpTextForControl(this.saveAsToolStripButton, resources.GetString("saveAsToolStripButton_StatusText"));
            this.toolStripMain.Items.AddRange(new ToolStripItem[] {
            this.toolStripSeparator,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.saveAsToolStripButton,
            this.clearAllToolStripButton,
            this.toolStripSeparator1});
            this.toolStripMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(Bentley.Internal.MicroStation.Session.Instance.PreferredIconWidth, Bentley.Internal.MicroStation.Session.Instance.PreferredIconHeight);
            this.toolStripMain.AllowMerge = true;
            this.toolStripMain.Name = "toolStripMain";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnPublish
            // 
            this.btnPublish.DialogResult = DialogResult.OK;
            this.btnPublish.Image = MSWinFormUtilities.GetMSIconFromNameAsBitmap("PublishProtectedFile", new Size(16, 16));
            resources.ApplyResources(this.btnPublish, "btnPublish");
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.UseVisualStyleBackColor = true;
            this.btnPublish.Click += new System.EventHandler(this.btnPublish_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupPanelContainer
            // 
            this.groupPanelContainer.AllowDrop = true;
            this.groupPanelContainer.AllowGroupHeaderContextMenuManagement = false;
            this.groupPanelContainer.AllowGroupPanelReordering = false;
            this.groupPanelContainer.AllowGroupPanelShowHide = false;
            this.groupPanelContainer.AllowMultipleOpenGroups = true;
            this.groupPanelContainer.AutoOpenOptions = GroupPanel.GroupAutoOpenOptions.EXPANDCOLLAPSE;
            this.groupPanelContainer.Controls.Add(this.groupPanelPackageSettings);
            this.groupPanelContainer.Controls.Add(this.groupPanelPublishSettings);
            if (m_settingsManager.TransformationsAvailable)
                this.groupPanelContainer.Controls.Add(this.groupPanelTransformSettings);
            this.groupPanelContainer.InterGroupPadding = 4;
            this.groupPanelContainer.LayoutPreset = GroupPanel.GroupLayoutPreset.PREFERREDWIDTHANDFULLGROUPCLIENTWIDTH;
            resources.ApplyResources(this.groupPanelContainer, "groupPanelContainer");
            this.groupPanelContainer.MinimumColumnWidthOverride = null;
            this.groupPanelContainer.MinimumSize = new System.Drawing.Size(200, 0);
            this.groupPanelContainer.Name = "groupPanelContainer";
            this.groupPanelContainer.PersistentSettingsKey = null;
            // 
            // groupPanelTransformSettings
            // 
            if (m_settingsManager.TransformationsAvailable)
            {
                this.groupPanelTransformSettings.AutoOpenOptions = GroupPanel.GroupAutoOpenOptions.EXPANDCOLLAPSE;
                this.groupPanelTransformSettings.DisplayState = GroupPanel.GroupDisplayState.OPENED;
                this.groupPanelTransformSettings.Icon = null;
                resources.ApplyResources(this.groupPanelTransformSettings, "groupPanelTransformSettings");
                Size size = new Size(52, 39);
                this.groupPanelTransformSettings.MinimumSize = size;
                this.groupPanelTransformSettings.Name = "groupPanelTransformSettings";
                this.groupPanelTransformSettings.PersistentSettingsKey = "Transform Settings";
                this.groupPanelTransformSettings.Renderer = m_standardGroupPanelRenderer;
                this.groupPanelTransformSettings.ContentPanel.Controls.Add(this.transformControl);
                this.groupPanelTransformSettings.GroupDisplayStateChanged += new Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedDelegate(this.groupPanel_DisplayStateChanged);
            }
            // 
            // groupPanelPublishSettings
            // 
            this.groupPanelPublishSettings.AutoOpenOptions = GroupPanel.GroupAutoOpenOptions.EXPANDCOLLAPSE;
            this.groupPanelPublishSettings.DisplayState = GroupPanel.GroupDisplayState.OPENED;
            this.groupPanelPublishSettings.Icon = null;
            resources.ApplyResources(this.groupPanelPublishSettings, "groupPanelPublishSettings");
            this.groupPanelPublishSettings.MinimumSize = new System.Drawing.Size(52, 39);
            this.groupPanelPublishSettings.Name = "groupPanelPublishSettings";
            this.groupPanelPublishSettings.PersistentSettingsKey = "Publish Settings";
            this.groupPanelPublishSettings.Renderer = m_standardGroupPanelRenderer;
            this.groupPanelPublishSettings.ContentPanel.Controls.Add(this.publishControl);
            this.groupPanelPublishSettings.GroupDisplayStateChanged += new Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedDelegate(this.groupPanel_DisplayStateChanged);
            // 
            // groupPanelPackageSettings
            // 
            this.groupPanelPackageSettings.AutoOpenOptions = GroupPanel.GroupAutoOpenOptions.EXPANDCOLLAPSE;
            this.groupPanelPackageSettings.DisplayState = GroupPanel.GroupDisplayState.OPENED;
            this.groupPanelPackageSettings.Icon = null;
            resources.ApplyResources(this.groupPanelPackageSettings, "groupPanelPackageSettings");
            this.groupPanelPackageSettings.MinimumSize = new System.Drawing.Size(52, 39);
            this.groupPanelPackageSettings.Name = "groupPanelPackageSettings";
            this.groupPanelPackageSettings.PersistentSettingsKey = "Package Settings";
            this.groupPanelPackageSettings.Renderer = m_standardGroupPanelRenderer;
            this.groupPanelPackageSettings.ContentPanel.Controls.Add(this.packageControl);
            this.groupPanelPackageSettings.GroupDisplayStateChanged += new Bentley.UI.Controls.WinForms.GroupPanel.GroupDisplayStateChangedDelegate(this.groupPanel_DisplayStateChanged);
            // 
            // MainPublishDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupPanelContainer);
            this.Controls.Add(this.btnPublish);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.toolStripMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.Name = "MainPublishDialog";
            this.ShowInTaskbar = false;
            int heightDelta;
            if (m_settingsManager.TransformationsAvailable)
            {
                heightDelta = groupPanelTransformSettings.Header.Size.Height + groupPanelPublishSettings.Header.Size.Height +
                    groupPanelPackageSettings.Header.Size.Height + (10 * 4);
            }
            else
            {
                heightDelta = groupPanelPublishSettings.Header.Size.Height +
                    groupPanelPackageSettings.Header.Size.Height + (10 * 3);
            }
            if (m_settingsManager.TransformationsAvailable && 
                groupPanelTransformSettings.DisplayState == GroupPanel.GroupDisplayState.OPENED)
            {
                heightDelta = transformControl.Size.Height + heightDelta;
            }
            if (groupPanelPackageSettings.DisplayState == GroupPanel.GroupDisplayState.OPENED)
            {
                heightDelta = packageControl.Size.Height + heightDelta;
            }
            if (groupPanelPublishSettings.DisplayState == GroupPanel.GroupDisplayState.OPENED)
            {
                int heightOfthisGroupPanel = publishControl.Size.Height;
                heightDelta = heightOfthisGroupPanel + heightDelta;
            }
            SizeF autoScaleFactor = AutoScaleFactor;
            heightDelta = (int)((double)heightDelta / autoScaleFactor.Height) + 1;
            this.groupPanelContainer.Size = new Size(this.groupPanelContainer.Size.Width, heightDelta);
            int newHeight = this.groupPanelContainer.Size.Height + 80;
            ClientSize = new Size(ClientSize.Width, newHeight);

            int ypos = newHeight - 35;
            Point loc = btnPublish.Location;
            btnPublish.Location = new Point(loc.X, ypos);

            loc = btnCancel.Location;
            btnCancel.Location = new Point(loc.X, ypos);
            this.Load += new System.EventHandler(this.MainPublishDialog_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainPublishDialog_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainPublishDialog_FormClosing);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.groupPanelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The package values are copied before the DialogResult assignment closes the form, so
        /// FormClosing sees them.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Let the controls update before closing with DialogResult.Cancel
            packageControl.PopulatePackageSettingsFromUI(m_settingsManager.CurrentPackageSettings);
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnPublish_Click(object sender, System.EventArgs e)
        {
            // Update the properties before closing
            packageControl.PopulatePackageSettingsFromUI(m_settingsManager.CurrentPackageSettings);
            // This handler runs after the button's own OK result is applied, so setting None keeps
            // the modal dialog open when the settings are invalid.
            this.DialogResult = AreDialogSettingsValid() ? DialogResult.OK : DialogResult.None;
        }

        /// <summary>
        /// The caption is the resource title, followed by " - " and the file name without its
        /// folder when a settings file is set; a file named pub.xml adds " - pub.xml".
        /// </summary>
        private void MainPublishDialog_Load(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_settingsManager.SettingsFileName))
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPublishDialog));
                this.Text = resources.GetString("$this.Text") + " - " + Path.GetFileName(m_settingsManager.SettingsFileName);
            }
            else
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPublishDialog));
                this.Text = resources.GetString("$this.Text");
            }
        }

        private void MainPublishDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Only an OK close releases the connection here; Dispose releases it as well.
            if (this.DialogResult == DialogResult.OK)
            {
                // Close The Repository Connection
                TransformUtility.CloseRepositoryConnectionAndSession();
            }
        }

        /// <summary>
        /// A prompt appears only when the settings are dirty and already have a file name; dirty
        /// settings without a file close silently, and the close is never cancelled here.
        /// </summary>
        private void MainPublishDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            SettingsManager tempSettingsManager = m_settingsManager;
            if (tempSettingsManager.IsDirty)
            {
                if (!string.IsNullOrEmpty(tempSettingsManager.SettingsFileName))
                {
                    // String 65 is formatted with the settings file name as its only argument, and
                    // string 66 is the caption.
                    string message = string.Format(m_settingsManager.GetMessageFromStringList(65), m_settingsManager.SettingsFileName);
                    string caption = m_settingsManager.GetMessageFromStringList(66);
                    
                    if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Must do this before saving out
                        packageControl.PopulatePackageSettingsFromUI(m_settingsManager.CurrentPackageSettings);
                        m_settingsManager.SaveSettings(false);
                    }
                }
            }
        }

        private void saveToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Must do this before saving out
            packageControl.PopulatePackageSettingsFromUI(m_settingsManager.CurrentPackageSettings);
            // Passing false is the plain save; the caption is refreshed only if a file name exists
            // afterwards.
            m_settingsManager.SaveSettings(false);
            if (!string.IsNullOrEmpty(m_settingsManager.SettingsFileName))
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPublishDialog));
                this.Text = resources.GetString("$this.Text") + " - " + Path.GetFileName(m_settingsManager.SettingsFileName);
            }
        }

        private void openToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Loading a file also refreshes the caption, through the helper below.
            XMLSettingFileOpenDialog();
        }

        private void clearAllToolStripButton_Click(object sender, System.EventArgs e)
        {
            // The clear goes through the manager only; the caption is not updated here.
            m_settingsManager.ClearSettings();
        }


        private void saveAsToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Must do this before saving out
            packageControl.PopulatePackageSettingsFromUI(m_settingsManager.CurrentPackageSettings);
            // Passing true is the only difference from the plain save handler.
            m_settingsManager.SaveSettings(true);
            
            if (!string.IsNullOrEmpty(m_settingsManager.SettingsFileName))
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPublishDialog));
                this.Text = resources.GetString("$this.Text") + " - " + Path.GetFileName(m_settingsManager.SettingsFileName);
            }
        }

        /// <summary>
        /// The settings can be published: a package, when one is made, has a usable name and the credential its
        /// protection needs.
        /// </summary>
        private bool AreDialogSettingsValid()
        {
            // When no package is created, nothing else is checked.
            PackageSettings package = m_settingsManager.CurrentPackageSettings;
            if (!package.CreatePackage)
                return true;
            // A null name counts as empty and outer spaces are trimmed, so "  " fails while "
            // a.dgn " passes; any invalid file-name character, a path separator included, also
            // fails.
            string name = (package.PackageFileDisplayName ?? string.Empty).Trim();
            if (0 == name.Length || -1 != name.IndexOfAny(Path.GetInvalidFileNameChars()))
                return false;
            // Password and certificate licenses need a non-empty credential; any other license
            // type passes.
            if (License_Type.Password == package.License_type)
                return !string.IsNullOrEmpty(package.Password);
            if (License_Type.Certificate == package.License_type)
                return !string.IsNullOrEmpty(package.Certificate);
            return true;
        }

        /// <summary>
        /// Lets the user pick a settings file and loads it.
        /// </summary>
        private void XMLSettingFileOpenDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "XML (*.xml)|*.xml";
                dialog.InitialDirectory = m_settingsManager.WorkingDirectory;
                // Cancelling the picker loads nothing and leaves the caption unchanged.
                if (DialogResult.OK != dialog.ShowDialog())
                    return;
                m_settingsManager.LoadSettings(dialog.FileName);
            }
            // Reusing the Load handler refreshes the caption with the newly loaded file name,
            // after the picker has been disposed.
            MainPublishDialog_Load(this, EventArgs.Empty);
        }

        /// <summary>
        /// The package control reports validity; publish, save and save as are enabled only while
        /// it is valid, and open and clear stay available.
        /// </summary>
        private void packageControl_ValidPackageSettings(object sender, ValidPackageSettingsEventArgs e)
        {
            bool bIsValidPackageEntered = e.IsValidPackageSettings;
            this.btnPublish.Enabled = bIsValidPackageEntered;
            this.saveToolStripButton.Enabled = bIsValidPackageEntered;
            this.saveAsToolStripButton.Enabled = bIsValidPackageEntered;
        }

        /// <summary>
        /// Applies one delta to the client height, the container height and both buttons; any state
        /// other than CLOSED is treated as growth.
        /// </summary>
        private void ResizeAfterGroupPanelChange(GroupPanel.GroupDisplayState state, int heightDelta)
        {
            if (GroupPanel.GroupDisplayState.CLOSED == state)
            {
                ClientSize = new Size(ClientSize.Width, ClientSize.Height - heightDelta);
                // touch the container size as well
                this.groupPanelContainer.Size = new Size(this.groupPanelContainer.Size.Width, this.groupPanelContainer.Size.Height - heightDelta);
                // now move the button's around
                Point loc = btnPublish.Location;
                btnPublish.Location = new Point(loc.X, loc.Y - heightDelta);
                loc = btnCancel.Location;
                btnCancel.Location = new Point(loc.X, loc.Y - heightDelta);
            }
            else
            {
                ClientSize = new Size(ClientSize.Width, ClientSize.Height + heightDelta);
                // touch the container size as well
                this.groupPanelContainer.Size = new Size(this.groupPanelContainer.Size.Width, this.groupPanelContainer.Size.Height + heightDelta);
                // now move the button's around
                Point loc = btnPublish.Location;
                btnPublish.Location = new Point(loc.X, loc.Y + heightDelta);
                loc = btnCancel.Location;
                btnCancel.Location = new Point(loc.X, loc.Y + heightDelta);
            }

        }
        private void groupPanel_DisplayStateChanged(GroupPanel.GroupPanel sender, GroupPanel.GroupDisplayStateChangedEventArgs e)
        {
            // Each panel must hold at least one content control, and the first is taken as its
            // settings control. Example: opening a panel with 150 pixels of content grows the
            // dialog by 160.
            System.Drawing.Size controlContentSize = sender.ContentPanel.Controls[0].Size;
            int heightDelta = controlContentSize.Height + 10; // 10 is the padding that leaves when the groupPanel is closed
            ResizeAfterGroupPanelChange(e.NewDisplayState, heightDelta);
        }

        public void UpdateSettings()
        {
            // Only the package control's file name is refreshed; the layout is unchanged.
            packageControl.UpdatePackageFileName();
        }

        #endregion

        /// <summary>
        /// Holds the built-in panels and any added at run time; its height is kept in step with
        /// ClientSize.
        /// </summary>
        private Bentley.UI.Controls.WinForms.GroupPanel.GroupPanelContainer groupPanelContainer;
        private Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel groupPanelTransformSettings;
        private Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel groupPanelPublishSettings;
        private Bentley.UI.Controls.WinForms.GroupPanel.GroupPanel groupPanelPackageSettings;
        /// <summary>
        /// Created even when transformations are unavailable, but then never placed in a visible
        /// panel.
        /// </summary>
        private TransformSettingsControl transformControl;
        private PublishSettingsControl publishControl;
        private PackageSettingsControl packageControl;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton clearAllToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton saveAsToolStripButton;
        private ToolBoxToolStrip toolStripMain;
        private ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPublish;
        private System.Windows.Forms.ToolTip mainDialogToolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One renderer is shared by the built-in panels and by the panels added at run time.
        /// </summary>
        private Bentley.UI.Controls.WinForms.GroupPanel.StandardGroupPanelRenderer m_standardGroupPanelRenderer;
    }
}
