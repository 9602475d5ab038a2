using System;
using System.Runtime.InteropServices;
using Bentley.Ustn;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The host's model and view calls (its C API) the model manager makes.
    /// </summary>
    internal static unsafe class UstnNativeStatic
    {
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlModelRef_activateAndDisplay(DgnModelRef* modelRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DgnModelRef* mdlModelRef_getActive();

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mdlModelRef_getDgnFile(DgnModelRef* modelRef);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DgnIndexIterator* mdlModelIterator_create(IntPtr dgnFile);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DgnIndexItem* mdlModelIterator_getNext(DgnIndexIterator* iterator);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void mdlModelIterator_free(DgnIndexIterator* iterator);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr mdlModelItem_getModelRef(DgnIndexItem* item);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Viewport* mdlView_getViewport(int viewIndex);

        /// <summary>The view information of a viewport.</summary>
        [DllImport("ustation.dll", EntryPoint = "viewport_getViewInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ViewInfo* viewport_getViewInfo(Viewport* viewport);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlViewInfo_setModelRef(ViewInfo* viewInfo, DgnModelRef* modelRef);
    }
}

/// <summary>The host's iterator over the models of a design file: the next model handle to look at.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DgnIndexIterator { }

/// <summary>An entry of the iterator: the model handle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DgnIndexItem { }
