using System;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.Ustn;

namespace Bentley.ViewAttributesDialog.Core
{
    /// <summary>
    /// The panel's half that reads the view's settings into its controls and writes each change back to the view.
    /// </summary>
    internal sealed unsafe partial class PresentationGroupPanel
    {
        /// <summary>
        /// Shows the display attributes of the context's view in the toggles: the view flags keep one bit per
        /// DisplayAttributeFlag. Runs on every synchronization of the dialog, so changes made elsewhere show too.
        /// </summary>
        public override void SynchronizeWithSettings()
        {
            if (!m_wereControlsCreated || m_suppressViewSynchronization)
                return;

            VADEditingContext* editingContext = GetEditingContext();
            m_suppressChangeProcessing = true;
            try
            {
                foreach (IconToggle toggle in AllToggles)
                {
                    if (null == toggle || !(toggle.Tag is DisplayAttributeFlag))
                        continue;
                    toggle.Toggled = IsAttributeSet((DisplayAttributeFlag)toggle.Tag);
                }

                if (null != m_useViewFlagsCheckBox)
                    m_useViewFlagsCheckBox.Checked = Utils.ViewUsesDisplayFlags(Utils.GetActiveModelRef(editingContext));

                if (null != m_globalBrightnessSlider)
                {
                    int value = (int)Math.Round(Utils.GetGlobalBrightness(editingContext) * BRIGHTNESS_SCALE_TO_SLIDER);
                    m_globalBrightnessSlider.Value = Math.Max(m_globalBrightnessSlider.MinimumValue, Math.Min(m_globalBrightnessSlider.MaximumValue, value));
                }

                // The display styles of the active file, the view's own selected.
                m_displayStyleComboBox.Items.Clear();
                ModelReference activeModel = ModelReference.Active;
                if (null != activeModel)
                {
                    string selectedStyleName = Utils.GetViewDisplayStyle(editingContext);
                    foreach (DisplayStyleHolder style in activeModel.DisplayStyles)
                    {
                        ImageListBoxItem item = new ImageListBoxItem(style.Name);
                        item.Tag = style;
                        m_displayStyleComboBox.Items.Add(item);
                        if (style.Name == selectedStyleName)
                            m_displayStyleComboBox.SelectedItem = item;
                    }
                }

                if (null != m_hudMarkersPopupContent)
                    m_hudMarkersPopupContent.SetEditingContext(editingContext);

                UpdateViewFlagTogglesEnabledStates();
            }
            finally
            {
                m_suppressChangeProcessing = false;
            }
        }

        /// <summary>
        /// Writes one display attribute to the view and has the views and the dialog follow; the panel itself is
        /// already showing the new value.
        /// </summary>
        private void SetViewAttribute(DisplayAttributeFlag attributeFlag, bool value)
        {
            m_suppressViewSynchronization = true;
            try
            {
                ViewAttributesDialogAddIn.SetAttributeFlagValueForView(attributeFlag, value, GetEditingContext()->ViewIndex);
                ViewAttributesDialogAddIn.SynchronizeViewSettings(null);
            }
            finally
            {
                m_suppressViewSynchronization = false;
            }
        }

        /// <summary>
        /// A display attribute toggle was clicked: the attribute it is tagged with takes its new state.
        /// </summary>
        private void toggleButton_Click(object sender, EventArgs args)
        {
            IconToggle toggle = sender as IconToggle;
            if (m_suppressChangeProcessing || null == toggle || !(toggle.Tag is DisplayAttributeFlag))
                return;
            SetViewAttribute((DisplayAttributeFlag)toggle.Tag, toggle.Toggled);
        }

        /// <summary>
        /// The button part of the HUD markers pop-up turns the view's HUD markers on or off.
        /// </summary>
        private void OnHudMarkersPopupButtonClick(object sender, EventArgs args)
        {
            IconPopup popup = sender as IconPopup;
            if (m_suppressChangeProcessing || null == popup)
                return;
            popup.ToggleState ^= IconToggleState.Checked;
            SetViewAttribute(DisplayAttributeFlag.HudMarkers, popup.Toggled);
        }

        /// <summary>
        /// A display style was picked: it becomes the view's display style.
        /// </summary>
        private void OnDisplayStyleComboBoxSelectedIndexChanged(object sender, EventArgs args)
        {
            if (m_suppressChangeProcessing || null == m_displayStyleComboBox.SelectedItem)
                return;
            RemoveTransientDisplayStyles();
            Utils.SetViewDisplayStyle(GetEditingContext(), m_displayStyleComboBox.SelectedItem.ToString());
            NativeProxy.UpdateDialogState(GetEditingContext()->ViewIndex);
        }

        private bool IsAttributeSet(DisplayAttributeFlag attributeFlag)
        {
            byte* flags = stackalloc byte[64];
            return 0 == NativeMethods.mdlView_getFlags(flags, GetEditingContext()->ViewIndex) &&
                   0 != (((uint*)flags)[0] & (1u << (int)attributeFlag));
        }

        /// <summary>
        /// The brightness slider was let go: the view takes the new global brightness.
        /// </summary>
        private void OnGlobalBrightnessSliderValueChangeComplete(object sender, EventArgs args)
        {
            if (m_suppressChangeProcessing)
                return;
            Utils.SetGlobalBrightness(GetEditingContext(), m_globalBrightnessSlider.Value * BRIGHTNESS_SCALE_FROM_SLIDER);
            Utils.GetEditStamp(GetEditingContext())[2] = 1;
            NativeProxy.UpdateDialogState(GetEditingContext()->ViewIndex);
        }
    }
}
