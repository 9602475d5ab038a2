namespace Bentley.ViewAttributesDialog.Core
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The host C API functions and data NativeProxy calls.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        [DllImport("ustation.dll", EntryPoint = "msDialogState_get", CallingConvention = CallingConvention.Cdecl)]
        private static extern void* msDialogState_get();

        public static void* msDialogStateP
        {
            get { return msDialogState_get(); }
        }

        [DllImport("ustation.dll", EntryPoint = "dlmSystem_mdlMalloc", CallingConvention = CallingConvention.Cdecl)]
        public static extern int dlmSystem_mdlMalloc(int size);

        [DllImport("ustation.dll", EntryPoint = "dlmSystem_mdlFree", CallingConvention = CallingConvention.Cdecl)]
        public static extern void dlmSystem_mdlFree(int memory);

        [DllImport("ustation.dll", EntryPoint = "viewportTable_get", CallingConvention = CallingConvention.Cdecl)]
        public static extern Viewport** ViewportTable();

        [DllImport("ustation.dll", EntryPoint = "viewport_getByWindowNum", CallingConvention = CallingConvention.Cdecl)]
        public static extern Viewport* GetViewInfoByWindowNum(Viewport** table, int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "viewport_getViewInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern ViewInfo* GetViewInfo(Viewport* viewport);

        [DllImport("ustation.dll", EntryPoint = "ustn_new", CallingConvention = CallingConvention.Cdecl)]
        public static extern void* @new(uint size);

        [DllImport("ustation.dll", EntryPoint = "ustn_delete", CallingConvention = CallingConvention.Cdecl)]
        public static extern void delete(void* memory);

        /// <summary>
        /// Constructs in place the tool that applies the source view's settings to the next view picked.
        /// </summary>
        public static ApplyToViewTool* ApplyToViewTool_Construct(ApplyToViewTool* memory, int sourceViewIndex)
        {
            *(int*)memory = sourceViewIndex;
            return memory;
        }

        [DllImport("ustation.dll", EntryPoint = "mdlTool_setPending", CallingConvention = CallingConvention.Cdecl)]
        public static extern void mdlTool_setPending(MstnTool* tool);

        [DllImport("ustation.dll", EntryPoint = "mdlView_updateSingle", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_updateSingle(int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlDialog_find", CallingConvention = CallingConvention.Cdecl)]
        public static extern guidialog* mdlDialog_find(int dialogId, void* ownerTask);

        [DllImport("ustation.dll", EntryPoint = "mdlWindow_isView", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlWindow_isView(int* viewIndex, mswindow* window);

        [DllImport("ustation.dll", EntryPoint = "mdlWindow_viewWindowGet", CallingConvention = CallingConvention.Cdecl)]
        public static extern mswindow* mdlWindow_viewWindowGet(int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlDialog_rItemRootGet", CallingConvention = CallingConvention.Cdecl)]
        public static extern rawitemhdr* mdlDialog_rItemRootGet(guidialog* dialog);

        [DllImport("ustation.dll", EntryPoint = "mdlDialog_rItemChildGetByTypeAndId", CallingConvention = CallingConvention.Cdecl)]
        public static extern rawitemhdr* mdlDialog_rItemChildGetByTypeAndId(rawitemhdr* parent, int type, int id, [MarshalAs(UnmanagedType.U1)] bool arg3, [MarshalAs(UnmanagedType.U1)] bool arg4, int arg5);

        [DllImport("ustation.dll", EntryPoint = "mdlDialog_rItemPopupClosedSend", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlDialog_rItemPopupClosedSend(rawitemhdr* item);

        [DllImport("ustation.dll", EntryPoint = "mdlView_getNamedViewUserPrefs", CallingConvention = CallingConvention.Cdecl)]
        public static extern namedVwUserPrefs* mdlView_getNamedViewUserPrefs();

        [DllImport("ustation.dll", EntryPoint = "mdlOutput_flyoverMsgW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void mdlOutput_flyoverMsgW(string message);
    }
}
