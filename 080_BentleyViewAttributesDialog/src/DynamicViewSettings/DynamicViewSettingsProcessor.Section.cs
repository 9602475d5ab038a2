using System;
using System.Runtime.InteropServices;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    /// <summary>
    /// The half of the processor that applies a parsed SECTIONATTRIBUTE keyin to the view's dynamic view settings.
    /// </summary>
    internal partial struct DynamicViewSettingsProcessor
    {
        [DllImport("ustation.dll", EntryPoint = "mdlWindow_getSelectedViewIndex", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlWindow_getSelectedViewIndex();

        [DllImport("ustation.dll", EntryPoint = "mdlView_setClipVolumeAttribute", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlView_setClipVolumeAttribute(int viewIndex, int direction, int attribute, int value);

        /// <summary>
        /// Sets one attribute of one clip-volume section of the view (the selected view for -1): On/Off (or
        /// Enabled/Disabled) for display, snap and locate, a display style index for the display style.
        /// </summary>
        private static void SetSectionAttribute(int viewIndex, ClipVolumeDirection direction, ClipVolumeAttributeName attributeName, string attributeMode)
        {
            if (-1 == viewIndex)
                viewIndex = mdlWindow_getSelectedViewIndex();

            int value;
            if (ClipVolumeAttributeName.DisplayStyle == attributeName)
            {
                if (!int.TryParse(attributeMode, out value))
                    return;
            }
            else if (String.Equals("On", attributeMode, StringComparison.OrdinalIgnoreCase))
                value = 1;
            else if (String.Equals("Off", attributeMode, StringComparison.OrdinalIgnoreCase))
                value = 0;
            else
            {
                ClipVolumeSpecialAttributeValue special;
                try
                {
                    special = (ClipVolumeSpecialAttributeValue)Enum.Parse(typeof(ClipVolumeSpecialAttributeValue), attributeMode, true);
                }
                catch (ArgumentException)
                {
                    return;
                }
                value = (ClipVolumeSpecialAttributeValue.Enabled == special) ? 1 : 0;
            }

            mdlView_setClipVolumeAttribute(viewIndex, (int)direction, (int)attributeName, value);
        }
    }
}
