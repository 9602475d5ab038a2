/*
 * Static helpers that make raw pointer calls into the native host for the view attributes dialog.
 * They look up a view's info, allocate and free a small block kept at a fixed offset of the shared
 * dialog state, install the apply-to-view tool, and build the native proxy through which display
 * style events reach a managed panel. InitializeNativeState must set up the state block before
 * CleanUpNativeState frees it. A display style proxy is made by
 * Create_DisplayStyleEventHandlerProxy and passed to RegisterDisplayStyleEventHandler.
 * Destroy_DisplayStyleEventHandlerProxy tears it down, unregistering it before freeing its handle
 * and memory.
 */
using System;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Schema;

namespace Bentley.ViewAttributesDialog.Core
{
    [StructLayout( LayoutKind.Sequential )]
    internal unsafe struct NativeProxy
    {
        public static ViewInfo* GetViewInfo( int viewIndex )
        {
            // Maps the window number to a viewport through the native viewport table; a window
            // number with no viewport yields null, which is returned without asking for view info.
            Viewport* viewportP = NativeMethods.GetViewInfoByWindowNum( NativeMethods.ViewportTable(), viewIndex );
            if ( viewportP == null )
                return null;
            return NativeMethods.GetViewInfo( viewportP );
        }

        /// <summary>
        /// Allocates a 24-byte native block and stores its handle in the int at byte offset 36 of
        /// the shared dialog state, the same slot CleanUpNativeState reads and clears.
        /// </summary>
        public static void InitializeNativeState()
        {
            *( int* )( (byte*)NativeMethods.msDialogStateP + 36 ) = NativeMethods.dlmSystem_mdlMalloc( 24 );
        }

        public static void CleanUpNativeState()
        {
            int* ourdataP = (int*)( (byte*)NativeMethods.msDialogStateP + 36 );

            // A zero slot means nothing is allocated; resetting it to zero after freeing makes a
            // second call do nothing instead of freeing the block twice.
            if ( *ourdataP != 0 )
            {
                NativeMethods.dlmSystem_mdlFree( *ourdataP );
                *ourdataP = 0;
            }
        }

        /// <summary>
        /// Refreshes the view the dialog state was gathered for.
        /// </summary>
        public static void UpdateDialogState( int viewIndex )
        {
            NativeMethods.mdlView_updateSingle( viewIndex );
        }

        public static int GetPopupWindowPadding()
        {
            int value = 2;

            return value;
        }

        public static void InstallApplyToViewTool( int sourceViewIndex )
        {
            // Allocates 68 bytes of native memory for the tool, then runs its native constructor
            // on that memory; if the constructor throws, constructed stays false and the finally
            // block deletes the raw allocation so it does not leak.
            ApplyToViewTool* allocatedToolPtr = (ApplyToViewTool*)NativeMethods.@new( 68u );
            ApplyToViewTool* createdToolPtr = null;
            bool constructed = false;

            try
            {
                if ( allocatedToolPtr != null )
                    createdToolPtr = NativeMethods.ApplyToViewTool_Construct( allocatedToolPtr, sourceViewIndex );
                constructed = true;
            }
            finally
            {
                if ( !constructed )
                    NativeMethods.delete(allocatedToolPtr);
            }

            // Hands the constructed tool to the host as its pending tool.
            NativeMethods.mdlTool_setPending( ( MstnTool* )createdToolPtr );
        }

        /// <summary>
        /// Constructs in native memory the proxy that passes display style events on to a section panel: the
        /// panel's handle sits at offset 4, where the glue reads it.
        /// </summary>
        public static void* Create_DisplayStyleEventHandlerProxy( Bentley.ViewAttributesDialog.DynamicViewSettings.DynamicViewSettingsCommonPanel panel )
        {
            // The GCHandle is weak, so the proxy does not keep the panel alive; the handle is
            // released only by Destroy_DisplayStyleEventHandlerProxy.
            byte* proxy = (byte*)NativeMethods.Allocate( 16u );
            *(IntPtr*)( proxy + 4 ) = GCHandle.ToIntPtr( GCHandle.Alloc( panel, GCHandleType.Weak ) );
            return proxy;
        }

        public static void Destroy_DisplayStyleEventHandlerProxy( void* proxy )
        {
            if ( proxy == null )
                return;
            // Unregisters first, so no event can reach the proxy after its handle is freed and its
            // memory released.
            NativeMethods.RemoveDisplayStyleEventHandler( (IDisplayStyleEventHandler*)proxy );
            GCHandle.FromIntPtr( *(IntPtr*)( (byte*)proxy + 4 ) ).Free();
            NativeMethods.Free( proxy );
        }

        public static void RegisterDisplayStyleEventHandler( IDisplayStyleEventHandler* handler )
        {
            NativeMethods.AddDisplayStyleEventHandler( handler );
        }

        /// <summary>
        /// Adds the display styles of the file's model to the combo box after its first items and selects the
        /// named one; an unknown name selects nothing.
        /// </summary>
        public static void PopulateDisplayStyleComboBox( Bentley.UI.Controls.WinForms.ImageComboBox comboBox, string selectedStyleName,
                                                         bool includeTransient, bool includeNamed, int firstImageIndex, Bentley.Ustn.MSDgnFile* dgnFile )
        {
            foreach ( Bentley.Internal.MicroStation.ModelReference model in Bentley.Internal.MicroStation.ModelReference.Models )
            {
                // Only the model whose native file pointer equals dgnFile is used, and only when
                // includeNamed is set; the method returns after that model, so later models are
                // not scanned.
                if ( model.MSDgnFileIntPtr != (IntPtr)dgnFile || !includeNamed )
                    continue;
                foreach ( Bentley.Internal.MicroStation.DisplayStyleHolder style in model.DisplayStyles )
                {
                    Bentley.UI.Controls.WinForms.ImageListBoxItem item = new Bentley.UI.Controls.WinForms.ImageListBoxItem( style.Name );
                    // The item's Tag carries the style index, while the displayed text is the
                    // style name.
                    item.Tag = style.Index;
                    comboBox.Items.Add( item );
                    // The match is exact and case-sensitive; if several styles share the name, the
                    // last one added stays selected.
                    if ( style.Name == selectedStyleName )
                        comboBox.SelectedItem = item;
                }
                return;
            }
        }

        public static void CleanUpIconPopup( int viewIndex, int dialogID, int itemType, int itemID )
        {
            guidialog* viewDialogP = NativeMethods.mdlDialog_find( dialogID, null );
            if ( viewDialogP != null )
            {
                // When the found dialog is a view window, the window for the given view index is
                // used in its place.
                if ( NativeMethods.mdlWindow_isView( null, (mswindow*)viewDialogP ) != 0 )
                {
                    viewDialogP = (guidialog*)NativeMethods.mdlWindow_viewWindowGet( viewIndex );
                }

                if ( viewDialogP != null )
                {
                    rawitemhdr* dialogItemP = NativeMethods.mdlDialog_rItemRootGet( viewDialogP );
                    if ( dialogItemP != null )
                    {
                        // Finds the child item of the given type and id under the root and tells
                        // it that its popup has closed; a missing dialog, root or item ends the
                        // method with no effect.
                        dialogItemP = NativeMethods.mdlDialog_rItemChildGetByTypeAndId( dialogItemP, itemType, itemID, false, false, 1 );

                        if ( dialogItemP != null )
                        {
                            NativeMethods.mdlDialog_rItemPopupClosedSend( dialogItemP );
                        }
                    }
                }
            }
        }
    }
}
