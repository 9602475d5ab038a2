using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.DTM
{
    /// <summary>
    /// The engine's memory and handle calls, done in managed code: bcMem_* on the process heap.
    /// </summary>
    public static unsafe class NativeMethods
    {
        public static void* bcMem_malloc (uint size)
        {
            return (void*)Marshal.AllocHGlobal ((IntPtr)Math.Max (size, 1u));
        }

        public static void* bcMem_calloc (uint count, uint size)
        {
            uint total = Math.Max (count * size, 1u);
            byte* block = (byte*)Marshal.AllocHGlobal ((IntPtr)total);
            for (uint i = 0; i < total; i++)
                block[i] = 0;
            return block;
        }

        public static int bcMem_free (void* memory)
        {
            if (memory != null)
                Marshal.FreeHGlobal ((IntPtr)memory);
            return 0;
        }

        public static int bcMem_freeAndClear (void** memory)
        {
            bcMem_free (*memory);
            *memory = null;
            return 0;
        }

        /// <summary>The 32-bit handle word native tables keep for a DTM: its GCHandle.</summary>
        public static int GetDtmHandle (IBcDTM* dtm)
        {
            return (int)*(IntPtr*)dtm;
        }

        public static int DTMDrapedLine_getSize (IBcDTMDrapedLine* drapedLine)
        {
            System.Collections.ICollection points = NativeHandle.Target (drapedLine) as System.Collections.ICollection;
            return points == null ? 0 : points.Count;
        }
    }
}
