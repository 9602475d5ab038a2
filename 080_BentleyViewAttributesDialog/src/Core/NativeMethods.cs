namespace Bentley.ViewAttributesDialog.Core
{
    using System;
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
            IntPtr tool = (IntPtr)memory;
            Bentley.Internal.MicroStation.PlacementCommand.Start("VAD INSTALLAPPLYTOVIEWTOOL", "View", point => true, point => ApplyToViewTool_DataPoint(tool));
            return memory;
        }

        /// <summary>
        /// The data point picks the destination view: it takes the source view's display attributes and clip-volume
        /// settings, is redrawn, and the tool ends.
        /// </summary>
        private static bool ApplyToViewTool_DataPoint(IntPtr tool)
        {
            int sourceViewIndex = *(int*)tool;
            int destinationViewIndex = Bentley.Internal.MicroStation.CadInputQueue.CadInput.LastDataPointView - 1;
            if (0 != mdlView_isVisible(destinationViewIndex) && destinationViewIndex != sourceViewIndex)
            {
                byte* flags = stackalloc byte[64];
                if (0 == mdlView_getFlags(flags, sourceViewIndex))
                {
                    mdlUndo_mark();
                    mdlView_setFlags(flags, destinationViewIndex);
                    for (int direction = 0; direction < 4; direction++)
                        for (int attribute = 0; attribute < 4; attribute++)
                            mdlView_setClipVolumeAttribute(destinationViewIndex, direction, attribute, mdlView_getClipVolumeAttribute(sourceViewIndex, direction, attribute));
                    mdlView_updateSingle(destinationViewIndex);
                    ViewAttributesDialogAddIn.SynchronizeViewSettings(null);
                }
            }
            mdlTool_setPending(null);
            delete((void*)tool);
            return true;
        }

        [DllImport("ustation.dll", EntryPoint = "mdlView_isVisible", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_isVisible(int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlView_getFlags", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_getFlags(byte* flags, int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlView_setFlags", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_setFlags(byte* flags, int viewIndex);

        [DllImport("ustation.dll", EntryPoint = "mdlUndo_mark", CallingConvention = CallingConvention.Cdecl)]
        public static extern void mdlUndo_mark();

        [DllImport("ustation.dll", EntryPoint = "mdlView_getClipVolumeAttribute", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_getClipVolumeAttribute(int viewIndex, int direction, int attribute);

        [DllImport("ustation.dll", EntryPoint = "mdlView_setClipVolumeAttribute", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_setClipVolumeAttribute(int viewIndex, int direction, int attribute, int value);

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

        [DllImport("ustation.dll", EntryPoint = "DisplayStyleGetUserDisplayName", CallingConvention = CallingConvention.Cdecl)]
        public static extern Bentley.WString* GetUserDisplayName(Bentley.Ustn.DisplayStyle* displayStyle);

        [DllImport("ustation.dll", EntryPoint = "WideStringGetChars", CallingConvention = CallingConvention.Cdecl)]
        public static extern char* GetCharPointer(Bentley.WString* text);

        [DllImport("ustation.dll", EntryPoint = "NamedViewGetName", CallingConvention = CallingConvention.Cdecl)]
        public static extern Bentley.WString* NamedViewGetName(Bentley.Ustn.INamedView* namedView);

        [DllImport("ustation.dll", EntryPoint = "mdlListModel_create", CallingConvention = CallingConvention.Cdecl)]
        public static extern listModel* mdlListModel_create(int columnCount);

        [DllImport("ustation.dll", EntryPoint = "mdlListModel_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlListModel_destroy(listModel* model, int destroyValues);

        [DllImport("ustation.dll", EntryPoint = "mdlListModel_getRowCount", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlListModel_getRowCount(listModel* model);

        [DllImport("ustation.dll", EntryPoint = "mdlListModel_getRowAtIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern listRow* mdlListModel_getRowAtIndex(listModel* model, int index);

        [DllImport("ustation.dll", EntryPoint = "mdlListRow_getCellAtIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern listCell* mdlListRow_getCellAtIndex(listRow* row, int index);

        [DllImport("ustation.dll", EntryPoint = "mdlListCell_getStringValueW2", CallingConvention = CallingConvention.Cdecl)]
        public static extern char* mdlListCell_getStringValueW2(listCell* cell);

        [DllImport("ustation.dll", EntryPoint = "detailingSymbolStyles_populateListModel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PopulateDetailingSymbolStyleListModel(listModel* model, int column, [MarshalAs(UnmanagedType.I4)] bool includeNone);

        [DllImport("ustation.dll", EntryPoint = "mdlView_getSeedOption", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_getSeedOption(int viewIndex, int option, System.Text.StringBuilder buffer, int bufferSize);

        [DllImport("ustation.dll", EntryPoint = "mdlView_setSeedOption", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_setSeedOption(int viewIndex, int option, string value);

        [DllImport("ustation.dll", EntryPoint = "mdlView_getNamedViewUserPrefs", CallingConvention = CallingConvention.Cdecl)]
        public static extern namedVwUserPrefs* mdlView_getNamedViewUserPrefs();

        [DllImport("ustation.dll", EntryPoint = "mdlOutput_flyoverMsgW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void mdlOutput_flyoverMsgW(string message);

        [DllImport("ustation.dll", EntryPoint = "mdlCapability_isEnabled", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlCapability_isEnabled(uint capability);

        [DllImport("ustation.dll", EntryPoint = "render_getMptoolsTaskId", CallingConvention = CallingConvention.Cdecl)]
        public static extern mdlDesc* render_getMptoolsTaskId();

        /// <summary>
        /// Nonzero when the model reference is a sheet model.
        /// </summary>
        public static int mdlModelRef_isSheet(Bentley.Ustn.DgnModelRef* modelRef)
        {
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.FromHandle((IntPtr)modelRef);
            return (null != model && DgnModelType.Sheet == model.ModelType) ? 1 : 0;
        }

        public static void* Allocate(uint size)
        {
            return (void*)Marshal.AllocHGlobal((int)size);
        }

        public static void Free(void* memory)
        {
            if (null != memory)
                Marshal.FreeHGlobal((IntPtr)memory);
        }

        // The display style event handlers registered with the host, in the order they were added.
        private static readonly System.Collections.Generic.List<IntPtr> s_displayStyleEventHandlers = new System.Collections.Generic.List<IntPtr>();

        /// <summary>
        /// Constructs in place the proxy that passes display style events on to the panel: the block holds a handle
        /// of the panel.
        /// </summary>
        public static DisplayStyleEventHandlerProxy* ConstructDisplayStyleEventHandlerProxy(DisplayStyleEventHandlerProxy* memory, PresentationGroupPanel panel)
        {
            *(IntPtr*)memory = GCHandle.ToIntPtr(GCHandle.Alloc(panel, GCHandleType.Weak));
            return memory;
        }

        public static void DestructDisplayStyleEventHandlerProxy(DisplayStyleEventHandlerProxy* proxy)
        {
            GCHandle.FromIntPtr(*(IntPtr*)proxy).Free();
            *(IntPtr*)proxy = IntPtr.Zero;
        }

        public static void AddDisplayStyleEventHandler(IDisplayStyleEventHandler* handler)
        {
            if (null != handler && !s_displayStyleEventHandlers.Contains((IntPtr)handler))
                s_displayStyleEventHandlers.Add((IntPtr)handler);
        }

        public static void RemoveDisplayStyleEventHandler(IDisplayStyleEventHandler* handler)
        {
            s_displayStyleEventHandlers.Remove((IntPtr)handler);
        }
    }
}
