/*
 * A group panel of toggles that choose which parts of a saved view are applied (window, camera
 * position, model, view attributes, levels, clip volume and reference settings), plus a drop-down
 * for the window option. The constructor builds the controls, fixes the content panel's minimum
 * size from their preferred sizes, and then auto-sizes them. Each time the panel becomes visible,
 * UpdateControlValues reloads every control from the native named-view user preferences.
 * m_suppressSendingChangeMessages is true only while the code itself is setting control values, in
 * the constructor and in UpdateControlValues.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.UI.Controls.WinForms.GroupPanel;
using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.SavedViewsPanels
    {
    internal sealed partial class SavedViewApplyOptionsGroupPanel : GroupPanel
        {
        #region Member Data
        /// <summary>
        /// These fields are assigned in CreateControls, and ComputeMinimumContentSize reads them,
        /// so it must run after CreateControls.
        /// </summary>
        private IconToggle m_windowToggle;
        private ComboBox m_windowOptionsDropDown;
        private IconToggle m_cameraPositionToggle;
        private IconToggle m_modelToggle;
        private IconToggle m_viewAttributesToggle;
        private IconToggle m_levelsToggle;
        private IconToggle m_clipVolumeToggle;
        private IconToggle m_referenceSettingsToggle;
        /// <summary>
        /// True only while code, rather than the user, is setting control values; it is reset to
        /// false at the end of the constructor and at the end of UpdateControlValues.
        /// </summary>
        private bool m_suppressSendingChangeMessages;
        #endregion // Member Data

        #region Construction/Destruction
        public SavedViewApplyOptionsGroupPanel()
            {
            // Stays false until construction finishes; if a step throws, the finally disposes the
            // base group panel and the exception propagates.
            bool disposeNotCalled = false;

            try
                {
                // Set the AutoOpenOptions to None and the DisplayState to Open
                // so the group panel will be opened when added to its parent container.
                this.AutoOpenOptions = GroupAutoOpenOptions.None;
                this.DisplayState = GroupDisplayState.Open;
                               
                // Configure our Title and Header.
                Size headerIconSize = this.Renderer.HeaderIconSize;
                this.Icon = Utils.GetIconByName("ViewGroup", ref headerIconSize);
                this.Title = Utils.GetLocalizedString("GROUPNAME_SavedViewApplyOptions");

                // Suppress sending change messages due to displaying the group panel (a side effect of which is us
                // configuring the child controls).
                m_suppressSendingChangeMessages = true;

                // Populate our content.
                this.ContentPanel.Controls.AddRange(this.CreateControls());
                                
                // Manually set the ContentPanel's minimum size.
                Size minimumContentSize = this.ComputeMinimumContentSize();
                // The size is computed after CreateControls because ComputeMinimumContentSize
                // reads the fields assigned there, and each toggle's preferred size depends on the
                // icon and text it received.
                this.ContentPanel.MinimumSize = minimumContentSize;

                // Ensure all of our child controls take on their known sizes; this is important for
                // supporting auto-sized group panels.
                ControlUtilities.RecursivelySetAutoSize(this.ContentPanel, true);

                // Restore sending change message
                m_suppressSendingChangeMessages = false;

                // Reached only when every earlier step succeeded.
                disposeNotCalled = true;
                }
            finally
                {
                if (!disposeNotCalled)
                    base.Dispose(true);
                }
            }        
        #endregion

        #region Accessors/Mutators
        /// <summary>
        /// Refreshes from the native preferences every time the panel becomes visible, so changes
        /// made while it was hidden appear; becoming hidden does nothing.
        /// </summary>
        protected sealed override void OnVisibleChanged(EventArgs args)
            {
            base.OnVisibleChanged(args);

            if (this.Visible)
                UpdateControlValues();
            }
        #endregion

		#region Member Method
        #region ConfigureIconToggle Method
        /// <summary>
        /// Common setup for every toggle: auto-size, all borders, the checked state shown by border
        /// colour, and filling its table cell with a 1-pixel right and bottom margin. The toggle's
        /// own IconSize is passed by ref to the icon lookup, and the text key is resolved through
        /// localization.
        /// </summary>
        private void ConfigureIconToggle(IconToggle iconToggle, string iconName, string textKey)
            {
            iconToggle.AutoSize = true;
            iconToggle.BorderDrawOption = BorderDrawOption.AllBorders;
            Size iconSize = iconToggle.IconSize;
            iconToggle.ButtonIcon = Utils.GetIconByName(iconName, ref iconSize);
            iconToggle.ButtonText = Utils.GetLocalizedString(textKey);
            iconToggle.CheckedPresentationMode = CheckedPresentationMode.BorderColor;
            iconToggle.Dock = DockStyle.Fill;
            iconToggle.Margin = new Padding(0, 0, 1, 1);
            }
        #endregion ConfigureIconToggle Method

        #region CreateControls Method
        /// <remarks>
        /// This method is used to create the controls for the content panel.  Using this method instead of doing it in the
        /// constructor allows us to tweak the control creation logic without having to change the constructor.
        /// </remarks>
        private Control[] CreateControls()
            {
            // Every toggle is created with a 16×16 icon size, which ConfigureIconToggle reads back
            // for the icon lookup.
            Size iconSize = new Size(16, 16);
            TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
            m_windowToggle = new IconToggle(iconSize);
            m_windowOptionsDropDown = new ComboBox();
            Panel panel = new Panel();
            m_cameraPositionToggle = new IconToggle(iconSize);
            m_modelToggle = new IconToggle(iconSize);
            m_viewAttributesToggle = new IconToggle(iconSize);
            m_levelsToggle = new IconToggle(iconSize);
            m_clipVolumeToggle = new IconToggle(iconSize);
            m_referenceSettingsToggle = new IconToggle(iconSize);

            // tableLayoutPanel
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            tableLayoutPanel.Margin = new Padding(0);
            tableLayoutPanel.Padding = new Padding(0);
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            // Cells fill left to right in add order. Row 0 holds the window toggle and the
            // drop-down, and row 1 holds the separator panel spanning both columns. The next rows
            // hold camera/model, view attributes/levels and clip volume/reference settings.
            // ComputeMinimumContentSize relies on this split between the first and second columns.
            tableLayoutPanel.Controls.AddRange(new Control[] {
                                                              m_windowToggle,
                                                              m_windowOptionsDropDown,
                                                              panel,
                                                              m_cameraPositionToggle,
                                                              m_modelToggle,
                                                              m_viewAttributesToggle,
                                                              m_levelsToggle,
                                                              m_clipVolumeToggle,
                                                              m_referenceSettingsToggle});

            // m_windowToggle
            ConfigureIconToggle(m_windowToggle, "WindowArea", "ITEMNAME_ApplyOpt_Window");
            m_windowToggle.ToggleStateChanged += this.OnWindowToggleStateChanged;

            // m_windowOptionsDropDown
            m_windowOptionsDropDown.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // DropDownList restricts the box to choosing one of the three items added below; the
            // box starts disabled.
            m_windowOptionsDropDown.DropDownStyle = ComboBoxStyle.DropDownList;
            m_windowOptionsDropDown.Enabled = false;
            m_windowOptionsDropDown.Margin = new Padding(0, 0, 1, 0);
            m_windowOptionsDropDown.SelectedIndexChanged += OnWindowDropDownSelectionChanged;

            // The item order fixes the indexes that UpdateControlValues selects: 0 aspect ratio, 1
            // size, 2 size and position.
            m_windowOptionsDropDown.Items.Add(Utils.GetLocalizedString("ITEMNAME_WindowApplyOpt_AspectRatio"));
            m_windowOptionsDropDown.Items.Add(Utils.GetLocalizedString("ITEMNAME_WindowApplyOpt_Size"));
            m_windowOptionsDropDown.Items.Add(Utils.GetLocalizedString("ITEMNAME_WindowApplyOpt_SizeAndPosition"));

            // panel
            panel.BackColor = SystemColors.ControlDark;
            panel.Dock = DockStyle.Fill;
            panel.Margin = new Padding(0, 3, 0, 4);
            // With its height fixed at 1 pixel, a 3-pixel top and 4-pixel bottom margin, and a
            // span of both columns, the dark panel draws as a horizontal rule.
            ControlUtilities.SetFixedHeight(panel, 1);
            tableLayoutPanel.SetColumnSpan(panel, 2);

            // m_cameraPositionToggle
            ConfigureIconToggle(m_cameraPositionToggle, "Camera", "ITEMNAME_ApplyOpt_CameraPosition");
            m_cameraPositionToggle.ToggleStateChanged += this.OnCameraPositionToggleStateChanged;

            // m_modelToggle
            ConfigureIconToggle(m_modelToggle, "DesignModel", "ITEMNAME_ApplyOpt_Model");
            m_modelToggle.ToggleStateChanged += this.OnModelToggleStateChanged;

            // m_viewAttributesToggle
            ConfigureIconToggle(m_viewAttributesToggle, "ViewAttributes", "ITEMNAME_ApplyOpt_ViewAttributes");
            m_viewAttributesToggle.ToggleStateChanged += this.OnViewAttributesToggleStateChanged;

            // m_levelsToggle
            ConfigureIconToggle(m_levelsToggle, "LevelDisplay", "ITEMNAME_ApplyOpt_Levels");
            m_levelsToggle.ToggleStateChanged += this.OnLevelsToggleStateChanged;

            // m_clipVolumeToggle
            ConfigureIconToggle(m_clipVolumeToggle, "ClipVolume", "ITEMNAME_ApplyOpt_ClipVolume");
            m_clipVolumeToggle.ToggleStateChanged += this.OnClipVolumeToggleStateChanged;

            // m_referenceSettingsToggle
            ConfigureIconToggle(m_referenceSettingsToggle, "Reference", "ITEMNAME_ApplyOpt_ReferenceSettings");
            m_referenceSettingsToggle.ToggleStateChanged += this.OnReferenceSettingsToggleStateChanged;

            // Only the table is returned; the toggles and the drop-down are reached through their
            // fields.
            return new Control[] { tableLayoutPanel };
            }
        #endregion CreateControls Method

        #region UpdateControlValues Method
        /// <remarks>
        /// The control values are read from the named view user preferences at the native level.
        /// </remarks>
        unsafe private void UpdateControlValues()
            {
            namedVwUserPrefs* userPrefs = NativeMethods.mdlView_getNamedViewUserPrefs();

            // Raised before any Toggled or SelectedIndex assignment, so every change event these
            // assignments trigger occurs while the flag is true.
            m_suppressSendingChangeMessages = true;
            // The window option is stored as an integer, so any nonzero value counts as on; the
            // other toggles take their fields directly as booleans.
            this.m_windowToggle.Toggled = (0 != userPrefs->m_applyWindowSettingsOption);
            this.m_cameraPositionToggle.Toggled = userPrefs->m_applyCameraPositionSettings;
            this.m_modelToggle.Toggled = userPrefs->m_applyReferenceModelToggle;
            this.m_viewAttributesToggle.Toggled = userPrefs->m_applyBackgroundAttributes;
            this.m_levelsToggle.Toggled = userPrefs->m_applyLevelDisplaySetting;
            this.m_clipVolumeToggle.Toggled = userPrefs->m_applyClipVolumeSettings;
            this.m_referenceSettingsToggle.Toggled = userPrefs->m_applyReferenceSettings;

            // Maps the stored window option to a drop-down index: 3 selects Size (1), 4 selects
            // Size and Position (2), and every other value, 0 included, selects Aspect Ratio (0).
            switch (userPrefs->m_windowSettingsOption)
                {
                case 3:
                    m_windowOptionsDropDown.SelectedIndex = 1;
                    break;
                case 4:
                    m_windowOptionsDropDown.SelectedIndex = 2;
                    break;
                default:
                    m_windowOptionsDropDown.SelectedIndex = 0;
                    break;
                }
            m_suppressSendingChangeMessages = false;
            }
        #endregion UpdateControlValues Method

        #region ComputeMinimumContentSize Method
        /// <remarks>
        /// We can't rely on the table layout panel to figure out an acceptable
        /// minimum size for our content panel, so we explicitly compute it
        /// for it.
        /// </remarks>
        private Size ComputeMinimumContentSize()
            {
            // Each column's width is taken from its widest preferred width, so no control in that
            // column is narrower than its preferred size.
            int[] firstColumnWidths = new int[] { this.m_windowToggle.PreferredSize.Width,
                                                  this.m_cameraPositionToggle.PreferredSize.Width,
                                                  this.m_viewAttributesToggle.PreferredSize.Width,
                                                  this.m_clipVolumeToggle.PreferredSize.Width };

            int[] secondColumnWidths = new int[] { this.m_windowOptionsDropDown.PreferredSize.Width,
                                                   this.m_modelToggle.PreferredSize.Width,
                                                   this.m_levelsToggle.PreferredSize.Width,
                                                   this.m_referenceSettingsToggle.PreferredSize.Width };

            // Example: with a widest first-column width of 120, a widest second-column width of
            // 100 and horizontal padding of 6, the width is 120 + 100 + 6 + 2 = 228.
            int width = Utils.Max(firstColumnWidths) + Utils.Max(secondColumnWidths) + this.ContentPanel.Padding.Horizontal + 2;
            // Height is four times the window toggle's height plus vertical padding plus 10; with
            // 24-pixel toggles and padding of 4, that gives 96 + 4 + 10 = 110.
            int height = ((this.m_windowToggle.Height * 4) + this.ContentPanel.Padding.Vertical + 10);

            return new Size(width, height);
            }
        #endregion
        #endregion // Member Method
        
        } // class SavedViewApplyOptionsGroupPanel
    }
