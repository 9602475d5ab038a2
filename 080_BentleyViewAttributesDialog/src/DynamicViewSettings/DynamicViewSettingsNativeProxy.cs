using System;
using System.Runtime.InteropServices;
using Bentley.Ustn;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
{
    // =====================================================================================
    // Static Native Code Thunk Object
    // =====================================================================================
    //
    // Notes:
    //
    // This class is a static (strictly native code) class.  All methods must be static,
    // and may only use internal data which is of a native type.
    //
    internal struct DynamicViewSettingsNativeProxy
    {
        // =====================================================================================
        // Public Operations
        // =====================================================================================
        // ET NOTES: DynamicViewSettingsNativeProxy.GetDynamicViewSettings(int, DynamicViewSettings&);
        public static unsafe BentleyStatus GetDynamicViewSettings(int viewIndex, global::DynamicViewSettings* settings)
        {
            // Returns Error for a null output pointer or an unknown view index, and leaves
            // *settings unchanged in both cases.
            if (IntPtr.Zero == (IntPtr)settings)
            {
                return BentleyStatus.Error;
            }
            ViewInfo* viewInfo = ViewAttributesDialog.Core.NativeProxy.GetViewInfo(viewIndex);
            if (IntPtr.Zero == (IntPtr)viewInfo)
            {
                return BentleyStatus.Error;
            }

            *settings = viewInfo->DynamicViewSettings; // NOTE: Class has no dtors or refcounts.

            return BentleyStatus.Success;
        }

        // ET NOTES: DynamicViewSettingsNativeProxy.SetDynamicViewSettings(int, DynamicViewSettings&, bool);
        public static unsafe BentleyStatus SetDynamicViewSettings(int viewIndex, global::DynamicViewSettings* settings,
                                                                  [MarshalAs(UnmanagedType.U1)]bool commitAndUpdateChanges)
        {
            if (IntPtr.Zero == (IntPtr)settings)
            {
                return BentleyStatus.Error;
            }
            ViewInfo* viewInfo = ViewAttributesDialog.Core.NativeProxy.GetViewInfo(viewIndex);
            if (IntPtr.Zero == (IntPtr)viewInfo)
            {
                return BentleyStatus.Error;
            }

            // The view's stored settings are overwritten before any commit, so an Error from a
            // missing viewport still leaves the new values in place.
            viewInfo->DynamicViewSettings = *settings; // NOTE: Class has no dtors or refcounts.

            // When committing, the section is regenerated with undo information first, and then
            // the coordinate system and view are refreshed.
            if (commitAndUpdateChanges)
            {
                Viewport* viewport = WorkingSettings.GetViewport(WorkingSettings.GetActiveMSCoordFrameP(), viewInfo->ViewPort);
                if (IntPtr.Zero != (IntPtr)viewport)
                    Viewport.DoForceSectionUpdateProcedure(viewport, true /*undoInformation*/, true /*viewAttributeDialogInitiated*/);
                else
                {
                    return BentleyStatus.Error;
                }

                Viewport.UpdateCoordinateSystem(WorkingSettings.GetActiveMSCoordFrameP(),
                                                viewInfo->ViewPort, false /*synchLocksToOthers*/, MstnDrawMode.Normal,
                                                0/*flags*/, true /*enableUpdate*/, false /*ignoreQVId*/,
                                                false /*ignoreLayer*/, true /*UpdateViewSettings*/);
            }
            return BentleyStatus.Success;
        }

        /// <summary>
        /// Gives the destination view the clip-volume settings of the source view: every attribute of every section.
        /// </summary>
        public static void CopySettings(int sourceViewIndex, int destinationViewIndex)
        {
            for (int direction = 0; direction < 4; direction++)
                for (int attribute = 0; attribute < 4; attribute++)
                    ViewAttributesDialog.Core.NativeMethods.mdlView_setClipVolumeAttribute(destinationViewIndex, direction, attribute,
                        ViewAttributesDialog.Core.NativeMethods.mdlView_getClipVolumeAttribute(sourceViewIndex, direction, attribute));
        }

        // ET NOTES: DynamicViewSettingsNativeProxy.SetDynamicViewSettings(int, DynamicViewSettings&);
        public static unsafe BentleyStatus SetDynamicViewSettings(int viewIndex, global::DynamicViewSettings *settings)
        {
            // This overload always commits and updates the view.
            return SetDynamicViewSettings(viewIndex, settings, true);
        }
    }
}
