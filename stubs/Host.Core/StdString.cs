// Stand-in for the host program: the native narrow string (std::string) of its C++ structures: a pointer to the
// NUL-terminated text and its length, in the 32 bytes the structures reserve for it.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation.Native
{
    [StructLayout (LayoutKind.Sequential, Size = 32)]
    public unsafe struct StdString
    {
        public sbyte* m_data;
        public long m_length;

        /// <summary>A string holding a native copy of the text (never freed: the host's descriptors live as long as the program).</summary>
        public static StdString Create (string text)
        {
            StdString s = new StdString ();
            s.m_data = (sbyte*)Marshal.StringToHGlobalAnsi (text ?? "");
            s.m_length = (text ?? "").Length;
            return s;
        }

        public static bool IsEmpty (StdString* s)
        {
            return null == s->m_data || 0 == s->m_length;
        }

        /// <summary>The NUL-terminated text; an empty one when the string has none.</summary>
        public static sbyte* CStr (StdString* s)
        {
            return null == s->m_data ? (sbyte*)s_empty : s->m_data;
        }

        private static readonly IntPtr s_empty = Marshal.AllocHGlobal (1);

        static StdString ()
        {
            Marshal.WriteByte (s_empty, 0);
        }
    }
}
