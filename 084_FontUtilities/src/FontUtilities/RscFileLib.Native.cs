using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Text;

using InteropTextHandling;
using Bentley.Ustn.Text;

namespace FontUtilities
{
    public partial class RscFileLib
    {
        /// <summary>Resource type of a font header ('ftHD') and of its glyphs ('ftGL'); both use the font's resource id.</summary>
        internal const uint FontHeaderType = 'f' << 24 | 't' << 16 | 'H' << 8 | 'D';
        internal const uint FontGlyphsType = 'f' << 24 | 't' << 16 | 'G' << 8 | 'L';

        /// <summary>Glyph cell size of the grid and of the zoomed glyph.</summary>
        const int GlyphSize = 24;
        const int ZoomedGlyphSize = 128;

        /// <summary>
        /// Opens the resource file and lists its fonts; null if it cannot be opened.
        /// </summary>
        public unsafe static RscFileLib Create(string path)
        {
            uint hdl;
            if (0 != ReferenceList.mdlResource_openFile(&hdl, path, 1))
                return null;

            RscFileLib lib = new RscFileLib();
            lib.m_filePath = path;
            lib.m_hdl = hdl;
            lib.m_mgr = RscManager.Get();
            lib.m_converter = FontGlyphViewPort.Create(GlyphSize, GlyphSize);
            lib.m_scaledConverter = FontGlyphViewPort.Create(ZoomedGlyphSize, ZoomedGlyphSize);
            lib.m_fontList = new ObservableCollection<RscFontM>();

            uint rscID;
            for (int i = 0; 0 == ReferenceList.mdlResource_idByIndex(hdl, FontHeaderType, i, &rscID); i++)
            {
                RscFontheader* pHdr = (RscFontheader*)ReferenceList.mdlResource_load(hdl, FontHeaderType, rscID);
                if (pHdr == null)
                    continue;
                string name = new string((sbyte*)pHdr + sizeof(RscFontheader));
                uint fontNo = (uint)pHdr->fontNumber;
                ReferenceList.mdlResource_free(pHdr);

                fixed (char* pName = name)
                {
                    RscFontM font = lib.CreateRscFont(pName, fontNo, rscID);
                    if (font != null)
                        lib.m_fontList.Add(font);
                }
            }
            lib.m_fontList.CollectionChanged += lib.FontListChanged;
            return lib;
        }

        /// <summary>
        /// Deletes the font's header and glyphs from the file.
        /// </summary>
        private void Remove(RscFontM font)
        {
            ReferenceList.mdlResource_delete(m_hdl, FontHeaderType, font.RscID);
            ReferenceList.mdlResource_delete(m_hdl, FontGlyphsType, font.RscID);
            font.Dispose();
        }

        /// <summary>
        /// Writes the header of every font that has valid changes: name, number, description and glyph count.
        /// </summary>
        public unsafe void Save()
        {
            foreach (RscFontM font in m_fontList)
            {
                if (!font.CanBeSaved)
                    continue;

                byte[] name = Encoding.Default.GetBytes(font.Name + "\0");
                byte[] description = Encoding.Default.GetBytes((font.Description ?? "") + "\0");
                byte[] data = new byte[sizeof(RscFontheader) + name.Length + description.Length];
                Marshal.Copy((IntPtr)font.Header, data, 0, sizeof(RscFontheader));
                Buffer.BlockCopy(name, 0, data, sizeof(RscFontheader), name.Length);
                Buffer.BlockCopy(description, 0, data, sizeof(RscFontheader) + name.Length, description.Length);

                fixed (byte* pData = data)
                {
                    RscFontheader* pHdr = (RscFontheader*)pData;
                    pHdr->fontNumber = (int)font.Number;
                    pHdr->Fd_GlyphCount = (ushort)font.GlyphCount;
                    pHdr->Fd_OffsetToDesc = (ushort)name.Length;
                    if (0 != ReferenceList.mdlResource_add(m_hdl, FontHeaderType, font.RscID, pData, (uint)data.Length))
                        continue;
                }
                font.ReloadHeader();
            }
        }

        /// <summary>
        /// Frees the glyph view ports and closes the file.
        /// </summary>
        private unsafe void ReleaseNativeResources()
        {
            if (m_converter != null)
                FontGlyphViewPort.Free(m_converter);
            if (m_scaledConverter != null)
                FontGlyphViewPort.Free(m_scaledConverter);
            m_converter = null;
            m_scaledConverter = null;

            if (m_hdl != 0)
                ReferenceList.mdlResource_closeFile(m_hdl);
            m_hdl = 0;
        }
    }
}
