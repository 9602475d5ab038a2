/*
 * Wraps a font so its glyph map can be walked with foreach, yielding one RscGlyphImage per glyph
 * index. Each call to GetEnumerator makes a fresh enumerator that owns its own native glyph map
 * iterator, created lazily by the first MoveNext. All enumerators of one list share a single cache
 * of images keyed by glyph index. Current reads the index under the iterator and returns the
 * cached image if there is one; otherwise it builds the image from the font's converters and
 * native font and stores it, so a second pass over the same list reuses images already built.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FontUtilities
{
    /**
     * Given an RscFont, provide a cached enumeration of the glyphs in the Glyph Map 
     * as RscGlyphImage objects. 
     * 
     * Call GetEnumerator to create an enumerator that can be used to step through the indexes.
     * The accessor will grab the next glyph index and return a cached image if available, creating 
     * the image and adding it to the cache if not.
     */
    public class GlyphBitmapList : IEnumerable<RscGlyphImage>, IDisposable
    {
        RscFontM m_font;
        /// <summary>
        /// Keyed by glyph index, shared by every enumerator of this list and kept for the list's
        /// lifetime, so each index is built into an image once when creation succeeds.
        /// </summary>
        Dictionary<ushort, RscGlyphImage> m_cache;

        public GlyphBitmapList(RscFontM font) 
        {
            m_font = font;
            m_cache = new Dictionary<ushort, RscGlyphImage>();
        }

        #region IEnumerable<RscGlyphImage>

        public virtual IEnumerator<RscGlyphImage> GetEnumerator()
        {
            return new GlyphBitMapEnumerator(this);
        }

        /// <summary>
        /// Returns the same kind of enumerator as GetEnumerator, typed as the non-generic
        /// interface; the explicit IEnumerable implementation below delegates here.
        /// </summary>
        public virtual IEnumerator GetEnumerator2()
        {
            return new GlyphBitMapEnumerator(this);
        }

        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator2();
        }

        #region IEnumerator

        private class GlyphBitMapEnumerator : IEnumerator<RscGlyphImage>
        {
            GlyphBitmapList m_list;
            /// <summary>
            /// Null until the first MoveNext and again after Reset; Current dereferences this
            /// pointer, so it is only meaningful after MoveNext has returned true.
            /// </summary>
            unsafe GlyphMapHandle.const_iterator* m_iter;

            public GlyphBitMapEnumerator(GlyphBitmapList list)
            {
                m_list = list;
            }

            public virtual unsafe RscGlyphImage Current
            {
                get {
                    RscGlyphImage giRet = null;

                    // The glyph index under the iterator is both the cache key and the glyph to
                    // render.
                    ushort usIndex = *InteropAutoGen.fontUtilitiesAutoGen.glyphIndexFromGlyphMapIter(m_iter);

                    // Look it up in the cache
                    if (m_list.m_cache.TryGetValue(usIndex, out giRet))
                    {
                        return giRet;
                    }

                    if (null != m_list && null != m_list.m_font)
                    {
                        Bentley.Ustn.Text.RscFont* pNativeFont = m_list.m_font.GetNativeFont();
                        // When the native font cannot be found, null is returned instead of an
                        // image and nothing is cached.
                        if (pNativeFont == null)
                            return null;

                        RscFontM font = m_list.m_font;

                        // On a cache miss the image is built from the font's plain and scaled
                        // converters, then stored so later reads of this index, from any
                        // enumerator of this list, reuse it.
                        giRet = new RscGlyphImage(font.Converter, font.ScaledConverter, usIndex, pNativeFont);
                        m_list.m_cache[usIndex] = giRet;

                        return giRet;
                    }
                    return null;
                }
            }

            #region IEnumerator

            object IEnumerator.Current { get { return this.Current; } }

            public virtual unsafe bool MoveNext()
            {
                // The first call creates the native iterator at the start of the font's glyph map;
                // if the native font is missing, enumeration ends at once with false.
                if (m_iter == null)
                {
                    Bentley.Ustn.Text.RscFont* pNativeFont = m_list.m_font.GetNativeFont();
                    if (pNativeFont == null)
                        return false;

                    m_iter = InteropAutoGen.fontUtilitiesAutoGen.GlyphMapBegin(InteropAutoGen.fontUtilitiesAutoGen.GetGlyphMapFromFont(pNativeFont));
                }
                // Enumeration continues only while the native step call returns nonzero.
                return 0 != InteropAutoGen.fontUtilitiesAutoGen.GlyphMapIterNext(m_iter);
            }

            public virtual unsafe void Reset()
            {
                // Deleting and nulling the iterator makes the next MoveNext create a new one at
                // the beginning of the glyph map.
                InteropAutoGen.fontUtilitiesAutoGen.delete((IntPtr)m_iter);
                m_iter = null;
            }

            #endregion

            #region IDisposable Members

            ~GlyphBitMapEnumerator()
            {
                Dispose(false);
            }

            protected virtual unsafe void Dispose(bool disposing)
            {
                // Both paths delete the native iterator, since it is unmanaged memory that the
                // finalizer must also reclaim.
                if (disposing)
                {
                    // release the iterator
                    InteropAutoGen.fontUtilitiesAutoGen.delete((IntPtr)m_iter);
                }
                else
                {
                    // release the iterator
                    InteropAutoGen.fontUtilitiesAutoGen.delete((IntPtr)m_iter);
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }
        #endregion

        ~GlyphBitmapList()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // release the managed object
            }
            else
            {
                // release native resources
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after Dispose(true) keeps the finalizer from calling
            // Dispose(false) a second time.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
