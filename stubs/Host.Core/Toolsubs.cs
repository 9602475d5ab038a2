// Stand-in for the host program: the native tool functions the file-IO glue calls (host allocator, configuration
// variables, model-reference lookups) over the in-memory design file.
using System;
using System.Runtime.InteropServices;
using System.Text;
using Bentley.Internal.MicroStation;

namespace Bentley.Ustn
{
    public static unsafe class Toolsubs
    {
        public static void* @new (uint size)
        {
            return Marshal.AllocHGlobal ((int) size).ToPointer ();
        }

        public static void delete (void* memory)
        {
            if (null != memory)
                Marshal.FreeHGlobal (new IntPtr (memory));
        }

        public static void* malloc (uint size)
        {
            return @new (size);
        }

        public static void free (void* memory)
        {
            delete (memory);
        }

        /// <summary>Copies the variable's expanded value (at most maxLen bytes, zero-ended) into value; non-zero when
        /// the variable is not defined, value then empty.</summary>
        public static int mdlSystem_getCfgVar (sbyte* value, sbyte* name, int maxLen)
        {
            string text = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar (new string (name));
            byte[] bytes = Encoding.Default.GetBytes (text ?? "");
            int count = Math.Min (bytes.Length, Math.Max (0, maxLen - 1));
            for (int i = 0; i < count; i++)
                value[i] = (sbyte) bytes[i];
            value[count] = 0;
            return null == text ? -1 : 0;
        }

        /// <summary>The design file of the model: the model's handle.</summary>
        public static MSDgnFile* mdlModelRef_getDgnFile (DgnModelRef* modelRef)
        {
            ModelReference model = ModelReference.FromHandle (new IntPtr (modelRef));
            return null == model ? null : (MSDgnFile*) model.MSDgnFileIntPtr.ToPointer ();
        }
    }
}
