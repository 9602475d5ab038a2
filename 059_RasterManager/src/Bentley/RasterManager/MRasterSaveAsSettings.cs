using System;
using System.Runtime.InteropServices;
using Bentley.Ustn.Raster;

namespace Bentley.RasterManager
    {
    /// <summary>
    /// Wrapper of RasterSaveAsSettings struct
    /// </summary>
    public class MRasterSaveAsSettings : IDisposable
        {
        /// <summary>
        /// Points to a native settings struct that this class does not allocate; every accessor
        /// reads or writes through it.
        /// </summary>
        unsafe RasterSaveAsSettings* m_pItem;

        /// <summary>
        /// Constructor to wrap MRasterSaveAsSettings object.
        /// </summary>
        /// <param name="pItem">RasterSaveAsSettings item ptr.</param>
        public unsafe MRasterSaveAsSettings(RasterSaveAsSettings* pItem)
            {
            // The pointer is stored as given; the struct must stay alive for as long as this
            // wrapper is used.
            m_pItem = pItem;
            }
        
        /// <summary>
        /// retrieve the FileType value
        /// </summary>
        public unsafe uint FileType
            {
            // Each getter and setter goes through the native import on each call, so no value is
            // cached in this object.
            get { return MtypesWrapperImport.getRasterSaveAsSettingsFileType (m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsFileType (m_pItem, value); }
            }

        /// <summary>
        /// retrieve the ColorMode value.
        /// </summary>
        public unsafe uint ColorMode
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsColorMode (m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsColorMode (m_pItem, value); }
            }

        /// <summary>
        /// retrieve the ColorMask value.
        /// </summary>
        public unsafe uint ColorModeMask
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsColorModeMask (m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsColorModeMask (m_pItem, value); }
            }

        /// <summary>
        /// retrieve the Compression value.
        /// </summary>
        public unsafe uint Compression
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsCompression (m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsCompression (m_pItem, value); }
            }

        /// <summary>
	    /// Gets or sets the tile enabled flag.
	    /// </summary>
	    public unsafe bool Tiled
            {
		    // U1 marshals the bool as one byte, matching a one-byte native bool rather than the
		    // four-byte Win32 BOOL.
		    [return: MarshalAs(UnmanagedType.U1)]
		    get { return MtypesWrapperImport.getRasterSaveAsSettingsTiled(m_pItem); }
		    [param: MarshalAs(UnmanagedType.U1)]
		    set { MtypesWrapperImport.setRasterSaveAsSettingsTiled(m_pItem, value); }
            }

        /// <summary>
	    /// Gets or sets the resample enabled flag.
	    /// </summary>
	    public unsafe bool Resampled
            {
		    [return: MarshalAs(UnmanagedType.U1)]
		    get { return MtypesWrapperImport.getRasterSaveAsSettingsResampled(m_pItem); }
		    [param: MarshalAs(UnmanagedType.U1)]
		    set { MtypesWrapperImport.setRasterSaveAsSettingsResampled(m_pItem, value); }
            }

        /// <summary>
	    /// Gets or sets the resampled enable state flag.
	    /// </summary>
	    public unsafe bool ResampledEnableState
            {
		    [return: MarshalAs(UnmanagedType.U1)]
		    get { return MtypesWrapperImport.getRasterSaveAsSettingsResampledEnableState(m_pItem); }
		    [param: MarshalAs(UnmanagedType.U1)]
		    set { MtypesWrapperImport.setRasterSaveAsSettingsResampledEnableState(m_pItem, value); }
            }

        /// <summary>
	    /// Gets or sets the reproject file flag.
	    /// </summary>
	    public unsafe bool Reprojected
            {
		    [return: MarshalAs(UnmanagedType.U1)]
		    get { return MtypesWrapperImport.getRasterSaveAsSettingsReprojected(m_pItem); }
		    [param: MarshalAs(UnmanagedType.U1)]
		    set { MtypesWrapperImport.setRasterSaveAsSettingsReprojected(m_pItem, value); }
            }

        /// <summary>
	    /// Gets or sets the reproject enable state flag.
	    /// </summary>
	    public unsafe bool ReprojectedEnableState
            {
		    [return: MarshalAs(UnmanagedType.U1)]
		    get { return MtypesWrapperImport.getRasterSaveAsSettingsReprojectedEnableState(m_pItem); }
		    [param: MarshalAs(UnmanagedType.U1)]
		    set { MtypesWrapperImport.setRasterSaveAsSettingsReprojectedEnableState(m_pItem, value); }
            }

        /// <summary>
        /// Gets or sets the max color.
        /// </summary>
        public unsafe uint MaxColor
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsMaxColor(m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsMaxColor(m_pItem, value); }
            }

        /// <summary>
        /// Gets or sets the background fill color.
        /// </summary>
        public unsafe uint BackFillColor
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsBackFillColor(m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsBackFillColor(m_pItem, value); }
            }

        /// <summary>
        /// Gets or sets the sister file type .
        /// </summary>
        public unsafe uint SisterFileType
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsSisterFileType (m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsSisterFileType (m_pItem, value); }
            }

        /// <summary>
        /// Gets or sets file gcs name.
        /// </summary>
        public unsafe string RasterFileGCSName
            {
            // Write-only: no getter exists, so the name can be set but not read back through this
            // wrapper.
            set
                {
                sbyte* pTemp;
                // Copies the string into unmanaged ANSI memory; characters outside the ANSI code
                // page are not kept.
                IntPtr hGlobal = Marshal.StringToHGlobalAnsi(value);
                pTemp = (sbyte*)hGlobal.ToPointer();

                // The buffer is freed right after this call, so the native side must copy the name
                // rather than keep the pointer.
                MtypesWrapperImport.setRasterSaveAsSettingsRasterFileGCSName(m_pItem, pTemp);

                IntPtr pAddr = new IntPtr(pTemp);
                // Frees the buffer from StringToHGlobalAnsi; if the set call throws, this line is
                // not reached.
                Marshal.FreeHGlobal (pAddr);
                }
            }
        
        /// <summary>
        /// Gets or sets the fetch gcs from the input source.
        /// </summary>
        public unsafe RasterGCSInputSource TakeGCSFrom
            {
            get { return MtypesWrapperImport.getRasterSaveAsSettingsTakeGCSFrom(m_pItem); }
            set { MtypesWrapperImport.setRasterSaveAsSettingsTakeGCSFrom(m_pItem, value); }
            }

        /// <summary>
	    /// Gets or sets the TakeGCSFrom enableState flag.
	    /// </summary>
	    public unsafe bool TakeGCSFromEnableState
            {
		    [return: MarshalAs(UnmanagedType.U1)]
		    get { return MtypesWrapperImport.getRasterSaveAsSettingsTakeGCSFromEnableState(m_pItem); }
		    [param: MarshalAs(UnmanagedType.U1)]
		    set { MtypesWrapperImport.setRasterSaveAsSettingsTakeGCSFromEnableState(m_pItem, value); }
            }

        /// <summary>
        /// Get file type list item at index place.
        /// </summary>
        /// <param name="index">index.</param>
        /// <returns>The file type list item at the index.</returns>
        public unsafe uint GetFileTypeListItemAt(uint index)
            {
            // The list pointer is fetched again on each call, so no stale pointer is held between
            // calls.
            RasterMFileTypeList* pTemp = MtypesWrapperImport.getRasterSaveAsSettingsFileTypeListPtr (m_pItem);
            // The index is passed unchecked; keep it below GetFileTypeListSize().
            return MtypesWrapperImport.getRasterMFileTypeListItemAt(pTemp, index);
            }

        /// <summary>
        /// Retrieve refrence file list's size.
        /// </summary>
        /// <returns>returns the file type list size.</returns>
        public unsafe uint GetFileTypeListSize ()
            {
            RasterMFileTypeList* pTemp = MtypesWrapperImport.getRasterSaveAsSettingsFileTypeListPtr (m_pItem);
            return MtypesWrapperImport.getRasterMFileTypeListSize (pTemp);
            }

        /// <summary>
        /// Disposes of the memory occupied by the object.
        /// </summary>
        /// <param name="disposing">True if disposing. </param>
        /// <remarks>
        /// This method is called when the object is being disposed or destructed.
        /// </remarks>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
            {
            }

        /// <summary>
        /// Disposes of the memory occupied by the object.
        /// </summary>
        public void Dispose()
            {
            // Dispose(bool) is empty, so disposing never frees the native struct.
            Dispose(true);
            // Stops a finalizer from running for this object.
            GC.SuppressFinalize(this);
            }
        }
    }
