using System;
using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.SavedViewsPanels
    {
    internal sealed partial class SavedViewApplyOptionsGroupPanel
        {
        #region Event Handlers
        /// <summary>
        /// Each toggle writes its state into the native named view user preferences, unless the
        /// controls are being filled from those preferences.
        /// </summary>
        unsafe private void OnWindowToggleStateChanged(object sender, EventArgs args)
            {
            // The window option only means something while the window settings are applied.
            m_windowOptionsDropDown.Enabled = m_windowToggle.Toggled;
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyWindowSettingsOption = m_windowToggle.Toggled ? 1 : 0;
            }

        unsafe private void OnWindowDropDownSelectionChanged(object sender, EventArgs args)
            {
            if (m_suppressSendingChangeMessages)
                return;
            // The inverse of the mapping in UpdateControlValues: index 1 is option 3, index 2 option 4, index 0 option 2.
            NativeMethods.mdlView_getNamedViewUserPrefs()->m_windowSettingsOption = m_windowOptionsDropDown.SelectedIndex + 2;
            }

        unsafe private void OnCameraPositionToggleStateChanged(object sender, EventArgs args)
            {
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyCameraPositionSettings = m_cameraPositionToggle.Toggled;
            }

        unsafe private void OnModelToggleStateChanged(object sender, EventArgs args)
            {
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyReferenceModelToggle = m_modelToggle.Toggled;
            }

        unsafe private void OnViewAttributesToggleStateChanged(object sender, EventArgs args)
            {
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyBackgroundAttributes = m_viewAttributesToggle.Toggled;
            }

        unsafe private void OnLevelsToggleStateChanged(object sender, EventArgs args)
            {
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyLevelDisplaySetting = m_levelsToggle.Toggled;
            }

        unsafe private void OnClipVolumeToggleStateChanged(object sender, EventArgs args)
            {
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyClipVolumeSettings = m_clipVolumeToggle.Toggled;
            }

        unsafe private void OnReferenceSettingsToggleStateChanged(object sender, EventArgs args)
            {
            if (!m_suppressSendingChangeMessages)
                NativeMethods.mdlView_getNamedViewUserPrefs()->m_applyReferenceSettings = m_referenceSettingsToggle.Toggled;
            }
        #endregion // Event Handlers
        } // class SavedViewApplyOptionsGroupPanel
    }
