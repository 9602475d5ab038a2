using Bentley.ViewAttributesDialog.Core;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    /// <summary>
    /// The group's half that reads the view's clip-volume settings into the editing context for its section panels.
    /// </summary>
    internal sealed partial class DynamicViewSettingsGroupPanel
    {
        public override unsafe void SynchronizeWithSettings()
        {
            if (!m_wereControlsCreated)
                return;

            VADEditingContext* editingContext = GetEditingContext();
            ReadOverrides(editingContext->ViewIndex, ClipVolumeDirection.Forward, &editingContext->dataModified.forwardOverrides);
            ReadOverrides(editingContext->ViewIndex, ClipVolumeDirection.Backward, &editingContext->dataModified.backwardOverrides);
            ReadOverrides(editingContext->ViewIndex, ClipVolumeDirection.Cut, &editingContext->dataModified.cutOverrides);
            ReadOverrides(editingContext->ViewIndex, ClipVolumeDirection.Outside, &editingContext->dataModified.outsideOverrides);

            m_forwardSectionSettingsPanel.SynchronizeWithSettings();
            m_backSectionSettingsPanel.SynchronizeWithSettings();
            m_cutSectionSettingsPanel.SynchronizeWithSettings();
            m_outsideSectionSettingsPanel.SynchronizeWithSettings();
        }

        /// <summary>
        /// The section's flags (1 displayed, 2 not locatable, 4 not snappable) and display style.
        /// </summary>
        private static unsafe void ReadOverrides(int viewIndex, ClipVolumeDirection direction, ClipVolumeOverrides* overrides)
        {
            int display = NativeMethods.mdlView_getClipVolumeAttribute(viewIndex, (int)direction, (int)ClipVolumeAttributeName.Display);
            int snap = NativeMethods.mdlView_getClipVolumeAttribute(viewIndex, (int)direction, (int)ClipVolumeAttributeName.Snap);
            int locate = NativeMethods.mdlView_getClipVolumeAttribute(viewIndex, (int)direction, (int)ClipVolumeAttributeName.Locate);
            overrides->flags = (0 != display ? 1 : 0) | (0 != locate ? 0 : 2) | (0 != snap ? 0 : 4);
            overrides->displayStyleId = NativeMethods.mdlView_getClipVolumeAttribute(viewIndex, (int)direction, (int)ClipVolumeAttributeName.DisplayStyle);
        }
    }
}
