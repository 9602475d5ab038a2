using System;
using System.Runtime.InteropServices;
using Bentley.Ustn.Text;

namespace InteropAutoGen
    {
    /// <summary>
    /// Native glyph map access: the glyphs of a font in map order, walked with an iterator.
    /// </summary>
    internal static unsafe class fontUtilitiesAutoGen
        {
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern GlyphMapHandle* GetGlyphMapFromFont (RscFont* font);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern uint GlyphMapSize (GlyphMapHandle* map);

        /// <summary>A new iterator standing before the first glyph; released with delete.</summary>
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern GlyphMapHandle.const_iterator* GlyphMapBegin (GlyphMapHandle* map);

        /// <summary>Steps to the next glyph: 1, or 0 past the last one.</summary>
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GlyphMapIterNext (GlyphMapHandle.const_iterator* iter);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ushort* glyphIndexFromGlyphMapIter (GlyphMapHandle.const_iterator* iter);

        [DllImport ("ustation.dll", EntryPoint = "GlyphMapIterDelete", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void delete (IntPtr iter);
        }
    }
