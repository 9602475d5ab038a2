/*
 * Wraps one font resource from a resource file: a pointer to its loaded native header, the name
 * and number a user may edit, and the description read from after the header. Edits are held in
 * managed fields while the header keeps the stored values. get_HasChange compares the two to find
 * unsaved changes, and RevertChanges copies the stored values back. The string indexer validates
 * the edited name, number and glyph count against the header, the native font lookup and the
 * owning library. Every property notification is followed by one for CanBeSaved, which depends on
 * those checks, and the header is freed on disposal.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;
using System.ComponentModel;
using System.Diagnostics;

using InteropTextHandling;
using Bentley.Ustn.Text;
using InteropAutoGen;

namespace FontUtilities
{
    /**
     * Managed view of the native font resource header. The font name string directly
     * follows the header; the description follows at Fd_OffsetToDesc past the header.
     */
    [StructLayout(LayoutKind.Explicit, Size = 96)]
    public unsafe struct RscFontheader
    {
        /// <summary>
        /// Only the fields this code reads are mapped; the explicit size keeps sizeof at the full
        /// 96 bytes, and that size locates the name string that directly follows the header.
        /// </summary>
        [FieldOffset(28)]
        public int      fontNumber;                 /*  + 28 Referencing font number  fontID                                */
        [FieldOffset(32)]
        public ushort   Fd_GlyphCount;              /*  + 32 Total number of glyphs in the font                             */
        /// <summary>
        /// Counted from the end of the header rather than its start, so the description begins at
        /// header + 96 + this offset.
        /// </summary>
        [FieldOffset(92)]
        public ushort   Fd_OffsetToDesc;            /*  + 92 Offset to font description string                              */
    }
                                            /* sizeof(RscFontheader)              96 bytes */

    public partial class RscFontM : IDisposable, IDataErrorInfo, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Origin passed to fseek so that fPos is an absolute offset from the start of the file.
        /// </summary>
        const int SEEK_SET = 0;

        uint m_fontNo;
        /// <summary>
        /// Owned by this object: freed through mdlResource_free in ReleaseHeader and null
        /// afterwards.
        /// </summary>
        unsafe RscFontheader* m_header;
        uint m_hdl;
        uint m_rscID;
        string m_name;
        string m_description;
        unsafe FontGlyphViewPort* m_converter;
        unsafe FontGlyphViewPort* m_scaledConverter;
        unsafe RscManager* m_mgr;
        RscFileLib m_lib;

        #endregion

        #region Methods

        /**
         * SeekAndRead - Reads data of certain size at a certain position from already open file. 
         * 
         * Note: This takes a BIG risk on file content. As this function directly read the data
         *       from the file, it can read anything from a file as long as the size of the data is
         *       within file size. Absolutely no check is performed on the read data.
         *       As a matter of fact, it is certain that we need to check the read out data extensively
         *       after reading it since we have no control on what is in the file.
         *       
         * Parameter:
         *   [OUT]  data    pointer to a buffer for read data. The size of the buffer must be 
         *                  at least as big as <inSize>
         *   [IN]   fPos    file position from which to read
         *   [IN]   inSize  the amount of data to read
         *   [IN]   file    pointer to an already opened file from which to read
         *  
         * Return:
         *   SUCCESS         on success
         *   ERROR           if seeking the position or reading the file failed
         *   
         * Modify: 
         *   [OUT]  data     <inSize> amount of data will be filled when successfully returned
         */
        unsafe static int SeekAndRead(void* data, uint fPos, uint inSize, _iobuf* file)
        {
            if (0 != LibLoad.fseek(file, (int)fPos, SEEK_SET))
                return (int)BentleyStatus.ERROR;

            // An element size of 1 makes fread return a byte count, so any short read, such as one
            // at end of file, gives ERROR.
            int status = LibLoad.fread(data, 1, inSize, file) == inSize ? (int)BentleyStatus.SUCCESS : (int)BentleyStatus.ERROR;

            return status;
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Every change is also reported as CanBeSaved, since that property is derived from Name,
        /// Number, Description and the glyph count.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CanBeSaved"));
        }

        #endregion

        #region Public interface

        public unsafe RscFontM(string name, uint fontNo, uint hdl, uint rscID, RscFontheader* hdr, FontGlyphViewPort* converter, FontGlyphViewPort* scaledConverter, RscManager* mgr, RscFileLib lib)
        {
            m_fontNo = fontNo;
            m_header = hdr;
            m_hdl = hdl;
            m_rscID = rscID;
            m_name = name;
            m_converter = converter;
            m_scaledConverter = scaledConverter;
            m_mgr = mgr;
            m_lib = lib;

            // The description begins Fd_OffsetToDesc bytes past the end of the 96-byte header.
            m_description = GetStringFromVari((sbyte*)((byte*)m_header + m_header->Fd_OffsetToDesc + sizeof(RscFontheader)));

            // Writing the assigned number into the header makes it the stored value, so Number
            // starts with no pending change even when fontNo differs from what the resource held.
            m_header->fontNumber = (int)fontNo;
        }

        #region Destructor

        ~RscFontM()
        {
            Dispose(false);
        }

        private unsafe void ReleaseHeader()
        {
            if (m_header != null)
            {
                // Nulling the pointer after freeing makes any later call skip the free.
                InteropTextHandling.ReferenceList.mdlResource_free(m_header);
                m_header = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both paths free the header, because it is native memory that the finalizer must also
            // reclaim.
            if (disposing)
            {
                // release the header
                ReleaseHeader();
            }
            else
            {
                // release native resources
                ReleaseHeader();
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

        public unsafe RscFont* GetNativeFont()
        {
            RscFont* pFontA = null;
            if (m_header == null)
                return null;

            // The font name is the string right after the header. A font found under that name is
            // passed to font_Inc before it is returned, and null is returned when the header has
            // been freed or no font matches.
            pFontA = GetNativeFontFromLib(GetStringFromVari((sbyte*)((byte*)m_header + sizeof(RscFontheader))));

            if (pFontA != null)
                ReferenceList.font_Inc((Font*)pFontA);

            return pFontA;
        }

        #endregion

        #region Properties
        
        public string FilePath
        {
            get { return m_lib.FilePath; }
        }

        public unsafe RscFontheader* Header
        {
            get { return m_header; }
        }

        public uint FileHandle
        {
            get { return m_hdl; }
        }

        public uint RscID
        {
            get { return m_rscID; }
        }

        public unsafe FontGlyphViewPort* Converter
        {
            get { return m_converter; }
        }

        public unsafe FontGlyphViewPort* ScaledConverter
        {
            get { return m_scaledConverter; }
        }

        public string Name
        {
            get
            {
                return m_name;
            }

            set
            {
                // Surrounding spaces in the entered name are dropped before storing and before the
                // change notification.
                m_name = value.Trim();
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
                OnPropertyChanged("Description");
            }
        }

        public unsafe bool HasBadData
        {
            // True when the native glyph map's size differs from the glyph count stored in the
            // header.
            get { return this.GlyphCount != m_header->Fd_GlyphCount; }
        }

        public unsafe uint GlyphCount
        {
            get {
                // A font that cannot be found counts as having 0 glyphs, after a debug assertion.
                if (GetNativeFont() == null)
                {
                    Debug.Assert(false, "Error finding font");
                    return 0;
                }
                return InteropAutoGen.fontUtilitiesAutoGen.GlyphMapSize(InteropAutoGen.fontUtilitiesAutoGen.GetGlyphMapFromFont(GetNativeFont()));
            }
        }

        /// <summary>
        /// True if the font has changes and its name and font number are valid to save as.
        /// </summary>
        public bool CanBeSaved
        {
            get {
                // The indexer returns an empty string when a property passes validation, so both
                // the Name and Number checks must be empty for saving.
                return (HasChanges &&
                       string.IsNullOrEmpty(this["Name"]) &&
                       string.IsNullOrEmpty(this["Number"]));
            }
        }

        public bool HasChanges
        {
            get {
                // Each check compares an edited value, or the native glyph map size, with what the
                // header stores.
                return (this.get_HasChange("GlyphCount") || 
                        this.get_HasChange("Number") ||
                        this.get_HasChange("Name") ||
                        this.get_HasChange("Description"));
            }
        }

        public unsafe void RevertChanges()
        {
            // Restores the edited values from the header through the setters, so listeners are
            // notified of each reverted property.
            if (this.get_HasChange("Number"))
                Number = (uint)(m_header->fontNumber);
            if (this.get_HasChange("Name"))
                Name = GetStringFromVari((sbyte*)((byte*)m_header + sizeof(RscFontheader)));
            if (this.get_HasChange("Description"))
                Description = GetStringFromVari((sbyte*)((byte*)m_header + m_header->Fd_OffsetToDesc + sizeof(RscFontheader)));
        }

        public uint Number
        {
            get { return m_fontNo; }
            set
            {
                // Only the managed field changes; the header keeps the stored number that
                // get_HasChange and RevertChanges compare against.
                m_fontNo = value;
                OnPropertyChanged("Number");
            }
        }

        public GlyphBitmapList GlyphList
        {
            get 
            {
                // Each access builds a new list with an empty cache, so glyph images are reused
                // only across enumerations of the same returned list.
                return new GlyphBitmapList(this);
            }
        }
        #endregion

        #region Data validation

        public unsafe bool get_HasChange(string propertyName)
        {
            // GlyphCount compares the native glyph map's size with the header's count.
            if (propertyName == "GlyphCount")
                return GlyphCount != m_header->Fd_GlyphCount;
            else if (propertyName == "Name")
            {
                string lowName = m_name;
                // The comparison ignores case, so renaming Alpha to ALPHA does not count as a
                // change.
                return 0 != string.Compare(GetStringFromVari((sbyte*)((byte*)m_header + sizeof(RscFontheader))), lowName, true);
            }
            else if (propertyName == "Description")
            {
                // Description uses an exact comparison, so a change of case alone does count.
                return m_description != GetStringFromVari((sbyte*)((byte*)m_header + m_header->Fd_OffsetToDesc + sizeof(RscFontheader)));
            }
            else if (propertyName == "Number")
            {
                return m_header->fontNumber != (int)m_fontNo;
            }
            // Unknown property names report no change.
            return false;
        }

        public virtual string Error
        {
            get
            {
                // Joins the three messages with the two characters backslash and n; each message
                // is empty when its property is valid.
                return this["Name"] + "\\n" + this["GlyphCount"] + "\\n" + this["Number"];
            }
        }

        public virtual unsafe string this[string propertyName]
        {
            get
            {
                // Messages come from the assembly's fontutilities resources, and several are
                // format strings filled with the name or number involved.
                ResourceManager resMgr = new ResourceManager("fontutilities", Assembly.GetAssembly(typeof(RscFontM)));

                if ("Name" == propertyName)
                {
                    string header = GetStringFromVari((sbyte*)((byte*)m_header + sizeof(RscFontheader)));
                    // An empty name is rejected, and the stored name is placed in the message.
                    if (m_name.Length == 0)
                        return String.Format(resMgr.GetString("EmptyNameError"), header);

                    // Existing name, unchanged
                    if (0 != string.Compare(header, m_name, true))
                    {
                        // Name in use
                        if (GetNativeFontFromLib(m_name) != null)
                        {
                            return String.Format(resMgr.GetString("FontExistsError"), m_name);
                        }
                    }
                }

                // Reports a mismatch between the native glyph map and the header's glyph count.
                if ("GlyphCount" == propertyName && GlyphCount != m_header->Fd_GlyphCount)
                {
                    return resMgr.GetString("GlyphCountMismatchError");
                }

                // Font numbers above 255 (0xff) are invalid.
                if ("Number" == propertyName && m_fontNo > 0xff)
                {
                    return resMgr.GetString("InvalidFontNumberError");
                }

                if ("Number" == propertyName && m_fontNo <= 0xff)
                {
                    uint fontNo = m_fontNo;
                    string proposedName = m_name;
                    // GetByNumber returns the first font with this number. If that is this font,
                    // the names match and no error follows. Example: giving Alpha the number 5
                    // while Beta already has 5 returns FontNumberExistsError naming Beta and 5.
                    RscFontM otherFont = m_lib.GetByNumber(fontNo);
                    if (otherFont != null && 0 != String.Compare(otherFont.m_name, proposedName, true))
                        return String.Format(resMgr.GetString("FontNumberExistsError"), otherFont.m_name, m_fontNo); 
                }
                // An empty string means no error for this property.
                return "";
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public virtual event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
