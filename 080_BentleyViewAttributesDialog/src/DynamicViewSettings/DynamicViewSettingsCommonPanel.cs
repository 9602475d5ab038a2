/*
 * Builds a one-row WinForms panel for one clip-volume section direction: display, snap and locate
 * icon toggles on the left, a display-style combobox filling the middle, and an optional browse
 * button on the right. SynchronizeWithSettings reads the override block for the panel's direction
 * from the native editing context and pushes its flags and style into the controls. It sets
 * m_suppressChangeProcessing while doing so, which keeps the click and selection handlers from
 * turning that refresh into attribute key-ins through SetAttributeByKeyIn. OnDisplayToggleChanged
 * and OnLocateToggleChanged keep the enabled states of the dependent controls consistent. The
 * constructor creates and registers a native display-style event handler proxy, and Dispose
 * releases unmanaged resources on both the disposing and the finalizer path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.Ustn;
using Bentley.PowerPlatform;
using System.Diagnostics;

using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    /// <summary>Implements the panel holding the display, snap and locate toggles and the display style selection of a section direction</summary>
    internal sealed partial class DynamicViewSettingsCommonPanel : Panel
    {
        private static int MINIMUM_DISPLAY_STYLE_COMBOBOX_WIDTH = 120;

        #region Members
        /// <summary>
        /// The three direction toggles are created in CreateControls and carry a
        /// ClipVolumeAttributeName tag, which OnControlToggleClick reads back to pick the attribute
        /// it sets.
        /// </summary>
        private IconToggle              m_displayToggle;
        private IconToggle              m_snapToggle;
        private IconToggle              m_locateToggle;
        private ImageComboBox           m_displayStyleComboBox;
        private IconToggle              m_displayStyleBrowseButton;

        /*---------------------------------------------------------------------------------**//**
         * What is the direction of the section.
         +---------------+---------------+---------------+---------------+---------------+------*/
        readonly ClipVolumeDirection m_sectionDirection;

        /*---------------------------------------------------------------------------------**//**
         * The editing context structure to hold all the states while editing.
         +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe VADEditingContext* m_editingContext;

        /*---------------------------------------------------------------------------------**//**
         * Whether change processing is suppressed.
         +---------------+---------------+---------------+---------------+---------------+------*/
        private bool m_suppressChangeProcessing;

        /*---------------------------------------------------------------------------------**//**
         * Whether view synchronization is suppressed.
         +---------------+---------------+---------------+---------------+---------------+------*/
        private bool m_suppressViewSynchronization;
        /*---------------------------------------------------------------------------------**//**
         * Whether display style browser button is permanently disabled.
         +---------------+---------------+---------------+---------------+---------------+------*/
        bool m_forceDisabledDisplayStyleBrowseButton;

        /*---------------------------------------------------------------------------------**//**
         * The display style event handler.
         +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe DisplayStyleEventHandlerProxy* m_displayStyleEventHandlerProxy;

        #endregion

        /// <summary>
        /// Read-only accessors hand out the panel's own control instances, so callers act on the
        /// same objects that the handlers below read and enable.
        /// </summary>
        public IconToggle DisplayToggle
            {
            get { return m_displayToggle; }
            }

        public IconToggle SnapToggle
            {
            get { return m_snapToggle; }
            }

        public IconToggle LocateToggle
            {
            get { return m_locateToggle; }
            }

        public ImageComboBox DisplayStyleComboBox
            {
            get { return m_displayStyleComboBox; }
            }


        public unsafe VADEditingContext* GetEditingContext ()
            {
            return this.m_editingContext;
            }

        /// <summary>
        /// Showing the button does not enable it: OnDisplayToggleChanged and the combobox handler
        /// decide whether it is enabled.
        /// </summary>
        public void SetDisplayStyleBrowseButtonVisibility (bool val)
            {
            this.m_displayStyleBrowseButton.Visible = val;
            }

        /*---------------------------------------------------------------------------------**//**
         * Constructs the instance for the indicated section direction.
         +---------------+---------------+---------------+---------------+---------------+------*/
        public unsafe DynamicViewSettingsCommonPanel (ClipVolumeDirection sectionDirection)
            {
            // Layout stays suspended until every child control is added and the minimum size is
            // computed, so the panel lays itself out once.
            this.SuspendLayout ();

            m_sectionDirection = sectionDirection;
            m_forceDisabledDisplayStyleBrowseButton = false;
            // The proxy is created around this panel before the controls exist, but it is
            // registered with the native side only at the end of the constructor, after the
            // controls are built.
            m_displayStyleEventHandlerProxy = (DisplayStyleEventHandlerProxy*)NativeProxy.Create_DisplayStyleEventHandlerProxy (this);


            // A one-pixel dock padding keeps the docked children off the panel border, and an
            // empty Margin removes outer spacing in the host layout.
            DockPadding.All = 1;
            Margin = new Padding ();

            // CreateControls returns the combobox first. In WinForms docking, the control at index
            // 0 is laid out last, so the Fill-docked combobox gets the space left between the
            // left- and right-docked button panels.
            Controls.AddRange (CreateControls ());

            // The minimum size depends on the toggles' PreferredSize, so it can only be computed
            // after CreateControls has built them.
            this.MinimumSize = ComputeMinimumSize ();

            this.ResumeLayout (false);

            // Registration comes last, so native display-style events reach a panel whose controls
            // are already in place.
            NativeProxy.RegisterDisplayStyleEventHandler ((IDisplayStyleEventHandler*) m_displayStyleEventHandlerProxy);
            }

        /*---------------------------------------------------------------------------------**//**
        * Releases all the resources.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private void ReleaseAllResources ()
            {
            // Called only from the disposing branch of Dispose; it currently consists of the same
            // unmanaged release that the finalizer branch calls directly.
            ReleaseUnmanagedResources ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates the diferrent controls available in the button (dropdown).
        +---------------+---------------+---------------+---------------+---------------+------*/
        Control[] CreateControls ()
            {
            // Each of the three toggles shares OnControlToggleClick. The tag given here (Display,
            // Snap, Locate) is the attribute name that the handler later passes to
            // SetAttributeByKeyIn.
            m_displayToggle = GUIItemFactory.CreateToggleButtonWithIconAndTag
                                                      (Utils.GetToggleIcon ("ReferenceDisplay"),
                                                       ClipVolumeAttributeName.Display,
                                                       OnControlToggleClick);

            m_snapToggle = GUIItemFactory.CreateToggleButtonWithIconAndTag
                                                      (Utils.GetToggleIcon ("SnapKeypoint"),
                                                       ClipVolumeAttributeName.Snap,
                                                       OnControlToggleClick);

            m_locateToggle = GUIItemFactory.CreateToggleButtonWithIconAndTag
                                                      (Utils.GetToggleIcon ("ElementSelection"),
                                                       ClipVolumeAttributeName.Locate,
                                                       OnControlToggleClick);

            m_displayStyleComboBox = new ImageComboBox ();

            // The browse button gets a null tag and its own click handler, so it never reaches the
            // key-in path of the toggles.
            m_displayStyleBrowseButton = GUIItemFactory.CreateToggleButtonWithIconAndTag
                                                      (Utils.GetToggleIcon ("Browse"),
                                                       null,
                                                       OnDisplayStyleBrowseButtonClick);

            m_displayToggle.SuspendLayout ();
            m_snapToggle.SuspendLayout ();
            m_locateToggle.SuspendLayout ();
            m_displayStyleComboBox.SuspendLayout ();
            m_displayStyleBrowseButton.SuspendLayout ();

            m_displayToggle.CustomToolTipText = Utils.GetLocalizedString ("TOOLTIP_Display");
            m_displayToggle.Margin = new Padding (1);
            // Only Display and Locate get state-change handlers, because only their states change
            // which other controls are enabled. Snap depends on both of them and affects nothing.
            m_displayToggle.ToggleStateChanged += this.OnDisplayToggleChanged;

            m_snapToggle.CustomToolTipText = Utils.GetLocalizedString ("TOOLTIP_Snap");
            m_snapToggle.Margin = new Padding (1);

            m_locateToggle.CustomToolTipText = Utils.GetLocalizedString ("TOOLTIP_Locate");
            m_locateToggle.Margin = new Padding (1);
            m_locateToggle.ToggleStateChanged += this.OnLocateToggleChanged;

            m_displayStyleComboBox.AllowItemTextWrapping = false;
            m_displayStyleComboBox.AutoSize = true;
            m_displayStyleComboBox.Dock = DockStyle.Fill;
            m_displayStyleComboBox.DropDown += this.OnDisplayStyleComboBoxOpened;
            m_displayStyleComboBox.DropDownClosed += this.OnDisplayStyleComboBoxClosed;
            m_displayStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The combobox starts enabled only when the display-styles feature aspect is allowed.
            // OnDisplayToggleChanged later also requires the Display toggle to be on.
            m_displayStyleComboBox.Enabled = FeatureAspects.IsAllowed (AspectID.DISPLAYSTYLES_Nonce);
            m_displayStyleComboBox.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            // The 16x16 image size matches the icon that SynchronizeWithSettings adds at image
            // index 0 for the 'From View' item.
            m_displayStyleComboBox.ImageList.ImageSize = new Size (16, 16);
            m_displayStyleComboBox.ItemHeight = 18;
            m_displayStyleComboBox.MaxDropDownItems = 14;
            m_displayStyleComboBox.SelectedIndexChanged += OnDisplayStyleComboBoxSelectedIndexChanged;

            m_displayStyleBrowseButton.AutoCheck = false;
            m_displayStyleBrowseButton.Margin = new Padding (1);
            // When the display-styles aspect is not allowed, the button stays disabled and its
            // tooltip explains that the feature is not supported instead of offering the dialog.
            if (true == FeatureAspects.IsAllowed (AspectID.DISPLAYSTYLES_Nonce))
                {
                m_displayStyleBrowseButton.CustomToolTipText = Utils.GetLocalizedString ("TOOLTIP_OpenDisplayStylesDialog");
                }
            else
                {
                m_displayStyleBrowseButton.CustomToolTipText = Utils.GetLocalizedString ("TXT_FeatureNotSupported");
                m_displayStyleBrowseButton.Enabled = false;
                }

            // The left panel holds the three toggles in one unwrapped row. Its right padding of 3
            // separates them from the combobox.
            FlowLayoutPanel layoutPanelControlButton = new FlowLayoutPanel ();
            layoutPanelControlButton.SuspendLayout ();

            layoutPanelControlButton.AutoSize = true;
            layoutPanelControlButton.Dock = DockStyle.Left;
            layoutPanelControlButton.Margin = new Padding (0);
            layoutPanelControlButton.Padding = new Padding (0, 0, 3, 0);
            layoutPanelControlButton.WrapContents = false;
            layoutPanelControlButton.Controls.AddRange (new Control[] { m_displayToggle, m_snapToggle, m_locateToggle });

            FlowLayoutPanel layoutPanelOtherButton = new FlowLayoutPanel ();
            layoutPanelOtherButton.SuspendLayout ();

            layoutPanelOtherButton.AutoSize = true;
            layoutPanelOtherButton.Dock = DockStyle.Right;
            layoutPanelOtherButton.Margin = new Padding (0);
            layoutPanelOtherButton.Padding = new Padding (3, 0, 0, 0);
            layoutPanelOtherButton.WrapContents = false;
            // The browse button is placed only when the section-tool aspect is allowed. Otherwise
            // the right panel stays empty and only adds its left padding.
            if (true == FeatureAspects.IsAllowed (AspectID.SECTIONTOOL_Nonce))
                {
                layoutPanelOtherButton.Controls.AddRange (new Control[] { m_displayStyleBrowseButton });
                }

            // The child layouts are resumed without an immediate layout pass. The constructor's
            // ResumeLayout(false) on the panel then handles layout for the whole group.
            ControlUtilities.RecursiveResumeLayout (layoutPanelControlButton, false);
            m_displayStyleComboBox.ResumeLayout (false);
            ControlUtilities.RecursiveResumeLayout (layoutPanelOtherButton, false);

            return new Control[] { m_displayStyleComboBox, layoutPanelControlButton, layoutPanelOtherButton };
            }

        /*---------------------------------------------------------------------------------**//**
         * Updates the button (the synchronization is taken place).
         +---------------+---------------+---------------+---------------+---------------+------*/
        public unsafe void SynchronizeWithSettings ()
            {
            // A refresh runs only when view synchronization is not suppressed. The
            // change-processing flag is raised first so that setting Toggled or SelectedItem below
            // does not issue key-ins.
            if (false == this.m_suppressViewSynchronization)
            {
                this.m_suppressChangeProcessing = true;
                // Without an editing context there is nothing to show, so the style list is simply
                // emptied.
                if (null == this.GetEditingContext ())
                    {
                    this.m_displayStyleComboBox.Items.Clear ();
                    }
                else
                    {
                    ClipVolumeOverrides* clipVolOverrides;
                    // The section direction selects which of the four override blocks in
                    // dataModified this panel reflects. The block is read through a pointer into
                    // the native structure, not from a copy.
                    switch (this.m_sectionDirection)
                        {
                        case ClipVolumeDirection.Forward:
                            clipVolOverrides = &(this.GetEditingContext ()->dataModified.forwardOverrides);
                            break;

                        case ClipVolumeDirection.Backward:
                            clipVolOverrides = &(this.GetEditingContext ()->dataModified.backwardOverrides);
                            break;

                        case ClipVolumeDirection.Cut:
                            clipVolOverrides = &(this.GetEditingContext ()->dataModified.cutOverrides);
                            break;

                        case ClipVolumeDirection.Outside:
                            clipVolOverrides = &(this.GetEditingContext ()->dataModified.outsideOverrides);
                            break;

                        default:
                            // An unrecognized direction asserts in debug builds and leaves the
                            // refresh with the controls untouched.
                            Debug.Assert (false, "Unknown section direction: '" + this.m_sectionDirection.ToString ("g") + "'.");
                            return;
                        }


                    string defaultDisplayStyleName = null;
                    MSDgnFile *defaultDfType;
                    // The display-style file comes from the active model's file when the active
                    // model reference is wrapped, and otherwise from the default model reference's
                    // file. The same file is used for both the id lookup and the list population.
                    if(this.GetEditingContext ()->activeModelRef2._wrapped)
                        defaultDfType = this.GetEditingContext ()->activeModel->_wrapped.File._wrapped;
                    else
                        defaultDfType = this.GetEditingContext ()->defaultModelRef2.File._wrapped;

                    DisplayStyle *defaultStyle = null;
                    // A negative displayStyleId means no explicit style. In that case no lookup
                    // happens, and 'From View' is selected below. A non-negative id is looked up
                    // in the chosen file, and its name is read only if the lookup finds a style.
                    if (clipVolOverrides->displayStyleId >= 0)
                        {
                        defaultStyle = Bentley.ViewAttributesDialog.Native.Bind.DisplayStyle.Bind.GetDefaultFromId ((uint)clipVolOverrides->displayStyleId, defaultDfType);
                        if (null != defaultStyle)
                            {
                            defaultDisplayStyleName = NativeStringUtils.GetString(Bentley.ViewAttributesDialog.Native.Bind.DisplayStyle.Bind.GetName (defaultStyle));
                            }
                        }

                    // Populate the combobox
                    this.m_displayStyleComboBox.Items.Clear ();

                    // The 'View' icon is added only on the first refresh with a context, so it
                    // stays at image index 0, which the 'From View' item uses.
                    if (0 == this.m_displayStyleComboBox.ImageList.Images.Count)
                        {
                        Size iconSize = new Size (16, 16);
                        this.m_displayStyleComboBox.ImageList.Images.Add (Utils.GetIconByName ("View", ref iconSize));
                        }

                    // The list is rebuilt in this order: 'From View' at index 0, a separator at
                    // index 1, then the entries that the native populate call adds.
                    FromViewImageListBoxItem fromViewItem = new FromViewImageListBoxItem ();
                    fromViewItem.ImageIndex = 0;
                    this.m_displayStyleComboBox.Items.Add (fromViewItem);

                    // A separator below the 'From View' item
                    SeparatorListBoxItem fromViewSeparator = new SeparatorListBoxItem ();
                    fromViewSeparator.DrawHotOnMouseOver = false;
                    this.m_displayStyleComboBox.Items.Add (fromViewSeparator);

                    // The native call receives the combobox, the resolved default style name (null
                    // if none was found) and the file chosen above.
                    NativeProxy.PopulateDisplayStyleComboBox (this.m_displayStyleComboBox, defaultDisplayStyleName, false, true, 0, defaultDfType);

                    // For example, an id of -1 selects 'From View'. An id of 7 that resolves to no
                    // style inserts a 'not found' item at index 1, between 'From View' and the
                    // separator, and selects it. A resolved id leaves the selection to the
                    // populate call.
                    if (clipVolOverrides->displayStyleId < 0)
                        {
                        this.m_displayStyleComboBox.SelectedItem = fromViewItem;
                        }
                    else if (null == defaultStyle)
                        {
                        // 'Style is unknown' item
                        StyleNotFoundImageListBoxItem styleNotFoundItem = new StyleNotFoundImageListBoxItem();
                        this.m_displayStyleComboBox.Items.Insert(1, styleNotFoundItem);

                        this.m_displayStyleComboBox.SelectedItem = styleNotFoundItem;
                        }

                    // The old Display state is saved so the code can tell whether assigning
                    // Toggled actually changed it.
                    bool oldDisplayToggled = m_displayToggle.Toggled;
                    // Display is on when bit 1 is set. Snap and Locate are on when their bits (4
                    // and 2) are clear. For example, flags = 5 gives Display on, Snap off (5 & 4 =
                    // 4) and Locate on (5 & 2 = 0).
                    m_displayToggle.Toggled = 0 != (clipVolOverrides->flags & 1);
                    m_snapToggle.Toggled = 0 == (clipVolOverrides->flags & 4);
                    m_locateToggle.Toggled = 0 == (clipVolOverrides->flags & 2);
                    // When Display keeps its old value, the enabling rules in
                    // OnDisplayToggleChanged are re-applied directly. Locate, Snap and the
                    // combobox selection may have changed anyway, and the controls must follow
                    // them.
                    if (oldDisplayToggled == m_displayToggle.Toggled)
                        OnDisplayToggleChanged(m_displayToggle, EventArgs.Empty);

                    // Change processing is turned back on only after every control has been
                    // updated, so user edits are handled again from here.
                    this.m_suppressChangeProcessing = false;
                    }
                }
        }

        /*---------------------------------------------------------------------------------**//**
         * Computes the minimum size of the control.
         +---------------+---------------+---------------+---------------+---------------+------*/
        private Size ComputeMinimumSize ()
            {
            // The width is four toggle widths (the three toggles plus the browse button) and 128
            // pixels for the combobox. For example, a 24x24 toggle gives 24*4+128 = 224 by 24+4 =
            // 28.
            int width = m_displayToggle.PreferredSize.Width * 4 + 128; // + 128 for the dispaly style combobox.
            int height = m_displayToggle.PreferredSize.Height + 4;     // +4 for padding
            return new Size (width, height);
            }

        /// <summary>
        /// Handles changes to the Display toggle.
        /// </summary>
        private void OnDisplayToggleChanged (object sender, EventArgs args)
            {
            // Locate is usable only while Display is on. Snap also needs Locate on. The style
            // combobox and the browse button need Display on and the display-styles aspect
            // allowed. The browse button also needs a selected combobox item and must not be
            // force-disabled.
            m_locateToggle.Enabled = m_displayToggle.Toggled;
            m_snapToggle.Enabled = m_displayToggle.Toggled && m_locateToggle.Toggled;
            m_displayStyleComboBox.Enabled = FeatureAspects.IsAllowed ((AspectID) ((uint) AspectID.DISPLAYSTYLES_Nonce)) && m_displayToggle.Toggled;
            m_displayStyleBrowseButton.Enabled = (!m_forceDisabledDisplayStyleBrowseButton) && FeatureAspects.IsAllowed((AspectID)((uint)AspectID.DISPLAYSTYLES_Nonce)) && m_displayToggle.Toggled && (null != this.m_displayStyleComboBox.SelectedItem);
            }

        /// <summary>
        /// Handles changes to the Locate toggle.
        /// </summary>
        private void OnLocateToggleChanged (object sender, EventArgs args)
            {
            // Snap follows the same rule that OnDisplayToggleChanged applies, so a Locate change
            // alone updates it.
            m_snapToggle.Enabled = m_displayToggle.Toggled && m_locateToggle.Toggled;
            }

        /// <summary>
        /// Handles clicks on the Display, Snap and Locate toggles.
        /// </summary>
        private void OnControlToggleClick(object sender, EventArgs args)
            {
            // Clicks caused during SynchronizeWithSettings are ignored. Only user clicks become
            // key-ins.
            if (!this.m_suppressChangeProcessing)
                {
                IconToggle button = sender as IconToggle;
                // Only controls tagged with an attribute name are handled, which excludes the
                // untagged browse button.
                if ((null != button) && (null != button.Tag))
                    {
                    string attributeValue;

                    // The toggle's new state becomes the special Enabled or Disabled value,
                    // written as the enum member's name.
                    if (button.Toggled)
                        {
                        attributeValue = ClipVolumeSpecialAttributeValue.Enabled.ToString ();
                        }
                    else
                        {
                        attributeValue = ClipVolumeSpecialAttributeValue.Disabled.ToString ();
                        }

                    SetAttributeByKeyIn ((ClipVolumeAttributeName)button.Tag, attributeValue);
                    }
                }
            }

        /// <summary>
        /// Handles changes to the DisplayStyle combobox.
        /// </summary>
        private void OnDisplayStyleComboBoxSelectedIndexChanged(object sender, EventArgs args)
            {
            if (false == this.m_suppressChangeProcessing)
                {
                ImageComboBox comboBox = sender as ImageComboBox;
                if (null != comboBox)
                    {
                    // not allow to select the 'separator' or 'DisplayStyleNotFoundItem'
                    if(typeof(SeparatorListBoxItem) != comboBox.SelectedItem.GetType() && typeof(StyleNotFoundImageListBoxItem) != comboBox.SelectedItem.GetType())
                        {
                        string displayStyleName;


                        ImageListBoxItem imageListBoxItem = comboBox.SelectedItem as ImageListBoxItem;
                        if (null != imageListBoxItem)
                            {
                            // 'From View' is sent as an empty style name. Any other image item
                            // sends its displayed text as the style name.
                            if(typeof(FromViewImageListBoxItem) == imageListBoxItem.GetType())
                                {
                                displayStyleName = String.Empty;
                                }
                            else
                                {
                                ImageListBoxItem imageBoxItem = imageListBoxItem;
                                displayStyleName = imageBoxItem.Text;
                                }

                            if(null != displayStyleName)
                                {
                                SetAttributeByKeyIn (ClipVolumeAttributeName.DisplayStyle, displayStyleName);

                                // update the display style brower button
                                m_displayStyleBrowseButton.Enabled = (!m_forceDisabledDisplayStyleBrowseButton) && FeatureAspects.IsAllowed((AspectID)((uint)AspectID.DISPLAYSTYLES_Nonce)) && m_displayToggle.Toggled && (null != this.m_displayStyleComboBox.SelectedItem);
                                }
                            }
                        }
                    else
                        {
                        // synchronise - restore the state before (probably somebody has browsed the style)
                        SynchronizeWithSettings();
                        }
                    }
                }
            }

        /// <summary>
        /// Handles the openning of 'DisplayStyle' combobox.
        /// </summary>
        private void OnDisplayStyleComboBoxOpened(object sender, EventArgs args)
            {
            // The pin is set while the dropdown list is open and cleared again in
            // OnDisplayStyleComboBoxClosed, so the two handlers must stay paired.
            AutoPopManager.Instance.Pinned = true;
            }

        /// <summary>
        /// Handles the closage of 'DisplayStyle' combobox.
        /// </summary>
        private void OnDisplayStyleComboBoxClosed(object sender, EventArgs args)
            {
            AutoPopManager.Instance.Pinned = false;
            }

        /// <summary>
        /// Clean up resources owned by this panel.
        /// </summary>
        protected sealed override void Dispose (bool disposing)
            {
            // Both branches release unmanaged resources, so the native proxy is handled even when
            // only the finalizer runs. The finally blocks make sure base.Dispose runs even if that
            // release throws.
            if (disposing)
                {
                try
                    {
                    ReleaseAllResources ();
                    }
                    finally
                    {
                    base.Dispose (true);
                    }
                }
            else
                {
                try
                    {
                    ReleaseUnmanagedResources ();
                    }
                    finally
                    {
                    base.Dispose (false);
                    }
                }
            }
        }
}
