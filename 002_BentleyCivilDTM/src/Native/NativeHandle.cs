using System;
using System.Runtime.InteropServices;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Bentley.Civil.DTM.Extension")]

namespace Bentley.DTM
{
    /// <summary>
    /// The engine's objects live in managed memory; native pointers to them (IBcDTM*, IBcDTMFeature*, ...) are
    /// blocks of unmanaged memory holding a GCHandle to the managed object, so they pass through the glue code
    /// and IntPtr handles as the engine's pointers did.
    /// </summary>
    internal static unsafe class NativeHandle
    {
        internal static T* Alloc<T> (object target) where T : unmanaged
        {
            IntPtr* block = (IntPtr*)Marshal.AllocHGlobal (Math.Max (sizeof (T), IntPtr.Size));
            *block = GCHandle.ToIntPtr (GCHandle.Alloc (target));
            return (T*)block;
        }

        internal static object Target (void* block)
        {
            if (block == null)
                return null;
            IntPtr h = *(IntPtr*)block;
            return h == IntPtr.Zero ? null : GCHandle.FromIntPtr (h).Target;
        }

        internal static void Free (void* block)
        {
            if (block == null)
                return;
            IntPtr h = *(IntPtr*)block;
            if (h != IntPtr.Zero)
                GCHandle.FromIntPtr (h).Free ();
            *(IntPtr*)block = IntPtr.Zero;
            Marshal.FreeHGlobal ((IntPtr)block);
        }

        internal static TinModel Model (IBcDTM* dtm)
        {
            TinModel model = Target (dtm) as TinModel;
            if (model == null)
                throw new ArgumentNullException ("dtm");
            return model;
        }
    }
}
