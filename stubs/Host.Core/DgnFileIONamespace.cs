// Stand-in for the host program: its native file-IO layer (file-type records and the read/write file IO object)
// as the managed glue sees it through pointers.
using Bentley.Ustn;

namespace Bentley.DgnFileIO
{
    /// <summary>A file-type record the host keeps per registered format.</summary>
    public struct DgnFileType
    {
        public int format;
    }

    /// <summary>The file-type record of a read/write managed file IO, built in host memory.</summary>
    public struct UnmanagedRWDgnFileType
    {
        public DgnFileType type;

        public static unsafe UnmanagedRWDgnFileType* Construct (UnmanagedRWDgnFileType* memory, int format)
        {
            memory->type.format = format;
            return memory;
        }
    }

    /// <summary>The host's read/write file IO object.</summary>
    public struct UnmanagedRWDgnFile
    {
        private static readonly System.IntPtr s_fileIO = System.Runtime.InteropServices.Marshal.AllocHGlobal (sizeof (int));

        public static unsafe void* mdlDgnFileObj_getFileIO ()
        {
            return s_fileIO.ToPointer ();
        }
    }

    public static class UnmanagedRWDgnFileIO
    {
        /// <summary>The in-memory file takes no write lock for its references: nothing to release.</summary>
        public static unsafe void releaseReferenceWriteLock (UnmanagedRWDgnFile* fileIO, MSDgnFile* file)
        {
        }
    }
}
