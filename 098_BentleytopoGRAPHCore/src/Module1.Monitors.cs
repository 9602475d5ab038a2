// The glue's monitor calls (MDLAccessor): the session monitor, the view monitor and the view transients the module
// hands the host, each a native block made once and dropped again on terminate.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private static TGSessionMonitor* s_sessionMonitor;
    private static TGViewMonitor* s_viewMonitor;
    private static ViewTransients* s_viewTransients;

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern int sessionManager_addSessionMonitor(TGSessionMonitor* monitor);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern int sessionManager_dropSessionMonitor(TGSessionMonitor* monitor);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern int viewManager_addViewMonitor(Bentley.Ustn.IViewManager* viewManager, TGViewMonitor* monitor);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern int viewManager_dropViewMonitor(Bentley.Ustn.IViewManager* viewManager, TGViewMonitor* monitor);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern int viewManager_addTransients(Bentley.Ustn.IViewManager* viewManager, ViewTransients* transients);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern int viewManager_dropTransients(Bentley.Ustn.IViewManager* viewManager, ViewTransients* transients);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern Bentley.Ustn.IViewManager* viewManager_get();

    /// <summary>A zeroed native block of the size of T, as the module's operator new gives it.</summary>
    internal static T* NewBlock<T>() where T : unmanaged
    {
        T* block = (T*)Marshal.AllocHGlobal(sizeof(T));
        for (int i = 0; i < sizeof(T); i++)
            ((byte*)block)[i] = 0;
        return block;
    }

    internal static void FreeBlock(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    /// <summary>Hands the host the session monitor; a second call keeps the first.</summary>
    internal static void RegisterSessionMonitor()
    {
        if (s_sessionMonitor != null)
            return;
        s_sessionMonitor = NewBlock<TGSessionMonitor>();
        sessionManager_addSessionMonitor(s_sessionMonitor);
    }

    internal static void UnregisterSessionMonitor()
    {
        if (s_sessionMonitor == null)
            return;
        sessionManager_dropSessionMonitor(s_sessionMonitor);
        FreeBlock(s_sessionMonitor);
        s_sessionMonitor = null;
    }

    internal static void RegisterViewMonitor()
    {
        if (s_viewMonitor != null)
            return;
        s_viewMonitor = NewBlock<TGViewMonitor>();
        viewManager_addViewMonitor(viewManager_get(), s_viewMonitor);
    }

    internal static void UnregisterViewMonitor()
    {
        if (s_viewMonitor == null)
            return;
        viewManager_dropViewMonitor(viewManager_get(), s_viewMonitor);
        FreeBlock(s_viewMonitor);
        s_viewMonitor = null;
    }

    internal static void RegisterTransientView()
    {
        if (s_viewTransients != null)
            return;
        s_viewTransients = NewBlock<ViewTransients>();
        viewManager_addTransients(viewManager_get(), s_viewTransients);
    }

    internal static void UnregisterTransientView()
    {
        if (s_viewTransients == null)
            return;
        viewManager_dropTransients(viewManager_get(), s_viewTransients);
        FreeBlock(s_viewTransients);
        s_viewTransients = null;
    }
}
