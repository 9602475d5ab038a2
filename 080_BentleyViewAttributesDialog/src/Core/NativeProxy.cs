using System.Runtime.InteropServices;
using Bentley.ECObjects.Schema;

namespace Bentley.ViewAttributesDialog.Core
{
    /// <summary>
    /// Sequential layout keeps the struct's field order fixed for native interop.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    internal unsafe struct NativeProxy
    {
        public static ViewInfo* GetViewInfo( int viewIndex )
        {
            Viewport* viewportP = NativeMethods.GetViewInfoByWindowNum( NativeMethods.ViewportTable(), viewIndex );
            if ( viewportP == null )
                return null;
            return NativeMethods.GetViewInfo( viewportP );
        }

        public static void InitializeNativeState()
        {
            *( int* )( (byte*)NativeMethods.msDialogStateP + 36 ) = NativeMethods.dlmSystem_mdlMalloc( 24 );
        }

        public static void CleanUpNativeState()
        {
            int* ourdataP = (int*)( (byte*)NativeMethods.msDialogStateP + 36 );

            // A zero slot means nothing is allocated, so cleanup can run more than once.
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
            // Reserves 68 bytes of native memory for the tool before it is constructed in place.
            ApplyToViewTool* allocatedToolPtr = (ApplyToViewTool*)NativeMethods.@new( 68u );
            ApplyToViewTool* createdToolPtr = null;
            bool constructed = false;

            try
            {
                // When allocation returns null, construction is skipped and a null tool is passed
                // on to mdlTool_setPending.
                if ( allocatedToolPtr != null )
                    createdToolPtr = NativeMethods.ApplyToViewTool_Construct( allocatedToolPtr, sourceViewIndex );
                constructed = true;
            }
            finally
            {
                // Only an exception from the constructor leaves this false, and then the raw
                // memory is released.
                if ( !constructed )
                    NativeMethods.delete( (void*)allocatedToolPtr );
            }

            NativeMethods.mdlTool_setPending( ( MstnTool* )createdToolPtr );
        }

        public static void CleanUpIconPopup( int viewIndex, int dialogID, int itemType, int itemID )
        {
            guidialog* viewDialogP = NativeMethods.mdlDialog_find( dialogID, null );
            if ( viewDialogP != null )
            {
                // When the found dialog is a view window, the window for viewIndex is used in its
                // place.
                if ( NativeMethods.mdlWindow_isView( null, (mswindow*)viewDialogP ) != 0 )
                {
                    viewDialogP = (guidialog*)NativeMethods.mdlWindow_viewWindowGet( viewIndex );
                }

                if ( viewDialogP != null )
                {
                    rawitemhdr* dialogItemP = NativeMethods.mdlDialog_rItemRootGet( viewDialogP );
                    if ( dialogItemP != null )
                    {
                        // Finds the child item matching itemType and itemID under the dialog's
                        // root item.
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
