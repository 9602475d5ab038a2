/*
 * Represents one resource file holding numbered fonts. It keeps the open file's handle, shared
 * native glyph converters, a manager, and an observable list of RscFontM objects. Fonts are built
 * by loading a header resource from the file and wrapping it with the shared converters and
 * manager. Removing fonts from the list calls Remove for those that belong to this file, and every
 * list change calls Save. Disposal disposes each font, so their headers are freed, before
 * ReleaseNativeResources runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Diagnostics;

using InteropTextHandling;
using Bentley.Ustn.Text;
using InteropAutoGen;

namespace FontUtilities
{
    /// <summary>
    /// Library of .rsc fonts - has a number and name and file
    /// </summary>
    public partial class RscFileLib : IDisposable
    {
        #region Fields

        string m_filePath;
        uint m_hdl;
        unsafe FontGlyphViewPort* m_converter;
        unsafe FontGlyphViewPort* m_scaledConverter;
        unsafe RscManager* m_mgr;
        ObservableCollection<RscFontM> m_fontList;

        #endregion

        #region Methods

        /// <summary>
        /// Handles the font list's change events. Only Remove actions call Remove, and only for
        /// fonts whose FileHandle matches this file, but Save runs after every kind of change,
        /// including adds and replacements.
        /// </summary>
        private void FontListChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (RscFontM font in args.OldItems)
                {
                    if (font.FileHandle != m_hdl)
                        continue;
                    else
                        Remove(font);
                }
            }
            Save();
        }

        /// <summary>
        /// Finds the first font number at or after fontNo that no listed font uses, scanning upward
        /// and wrapping to 0 at 256 unless the list already holds 256 fonts. Example: with fonts 0,
        /// 1 and 3, a request for 0 tries 0, then 1, and returns 2. A request for 255 when 255 is
        /// taken moves to 256 and restarts at 0. A request of uint.MaxValue is treated as 0.
        /// </summary>
        private uint GetNextUsableFontNo(uint fontNo)
        {
            uint useFontNo = fontNo;
            if (uint.MaxValue == fontNo)
                useFontNo = 0;

            if (256 == useFontNo && m_fontList.Count != 256)
            {
                return GetNextUsableFontNo(0);
            }

            foreach (RscFontM font in m_fontList)
            {
                if (font.Number == useFontNo)
                {
                    return GetNextUsableFontNo(++useFontNo);
                }
            }
            return useFontNo;
        }

        private unsafe RscFontM CreateRscFont(char* name, uint fontNo, uint rscID)
        {
            // Loads the header resource by a type code that packs four characters into one 32-bit
            // value, first character in the high byte, together with the given resource ID; a
            // failed load asserts in debug builds and yields null.
            RscFontheader* pHdr = (RscFontheader*)InteropTextHandling.ReferenceList.mdlResource_load(m_hdl, 'f' << 24 | 't' << 16 | 'H' << 8 | 'D', rscID);
            if (pHdr == null)
            {
                System.Diagnostics.Debug.Assert(false, "Error loading header");
                return null;
            }

            // The new font shares this file's converters and manager and takes the loaded header,
            // which it frees when disposed.
            return new RscFontM(new string(name), fontNo, m_hdl, rscID, pHdr, m_converter, m_scaledConverter, m_mgr, this);
        }
        #endregion

        #region Destructor

        ~RscFileLib()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // release the managed object
                
                if (null != m_fontList)
                {
                    // Each font frees its own header, so the fonts are disposed before the file's
                    // native resources are released.
                    foreach (RscFontM font in m_fontList)
                    {
                        if (font != null)
                            font.Dispose();
                    }
                    IDisposable disposableList = m_fontList as IDisposable;
                    if (disposableList != null)
                        disposableList.Dispose();
                }
                m_fontList = null;
                ReleaseNativeResources();
            }
            else
            {
                // release native resources
                ReleaseNativeResources();
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion

        #region Public Interface

        #region Static

        public unsafe static RscFileLib CreateNew(string path)
        {
            // The path is copied into unmanaged ANSI memory for the native call, and that memory
            // is freed on both the failure and the success path.
            IntPtr ip = Marshal.StringToHGlobalAnsi(path);
            sbyte* psz = (sbyte*)ip.ToPointer();

            // A nonzero result from file creation means failure, so null is returned; otherwise
            // the new file is opened through Create.
            if (0 != LibLoad.mdlResource_createFile(psz, 0, 1))
            {
                Marshal.FreeHGlobal(new IntPtr(psz));
                return null;
            }

            Marshal.FreeHGlobal(new IntPtr(psz));
            return Create(path);
        }

        #endregion

        public RscFontM GetByName(string name)
        {
            foreach (RscFontM font in m_fontList)
            {
                // Case-insensitive match; the first font with that name is returned, or null if
                // there is none.
                if (0 == String.Compare(name, font.Name, true))
                    return font;
            }
            return null;
        }

        public RscFontM GetByNumber(uint number)
        {
            foreach (RscFontM font in m_fontList)
            {
                // Returns the first font with this number, or null; duplicates are not detected
                // here.
                if (font.Number == number)
                    return font;
            }
            return null;
        }

        #endregion

        #region Properties

        public uint FileHandle
        {
            get
            {
                return m_hdl;
            }
        }

        public string FilePath
        {
            get
            {
                return m_filePath;
            }
        }

        public ObservableCollection<RscFontM> Fonts
        {
            get { return m_fontList; }
        }

        #endregion
    }
}
