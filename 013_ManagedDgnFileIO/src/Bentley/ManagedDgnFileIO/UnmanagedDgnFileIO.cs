using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Bentley.ManagedDgnFileIO
{
    /*---------------------------------------------------------------------------------**//**
    * @description Provides access to Section fields
    +===============+===============+===============+===============+===============+======*/
    /// <summary>Section</summary>
    public enum CacheSections
    {
        /// <summary>All</summary>
        CACHE_SECTION_ALL = -1,
        /// <summary>Valid</summary>
        CACHE_SECTION_VALID = CACHE_SECTION_MODEL | CACHE_SECTION_GRAPHIC_ELMS | CACHE_SECTION_NONMODEL,
        /// <summary>Model</summary>
        CACHE_SECTION_MODEL = 6,
        /// <summary>GraphicElms</summary>
        CACHE_SECTION_GRAPHIC_ELMS = 1 << 2,
        /// <summary>Non-Model</summary>
        CACHE_SECTION_NONMODEL = 1 << 0,
        /// <summary>ControlElms</summary>
        CACHE_SECTION_CONTROL_ELMS = 1 << 1,
    }

    /*---------------------------------------------------------------------------------**//**
    * @description An interface providing access to the IFileInfo
    +===============+===============+===============+===============+===============+======*/
    public interface IFileInfo
    {
        /// <summary>Gets the name of the file.</summary>
        /// <value>The name of the file.</value>
        string FileName { get; }

        /// <summary>The Major number version for this FileIO.</summary>
        /// <value>The major version.</value>
        int MajorVersion { get; set; }

        /// <summary>The minor number version for this FileIO.</summary>
        /// <value>The minor version.</value>
        int MinorVersion { get; set; }

        /// <summary>Gets the thumbnail.</summary>
        /// <value>The thumbnail.</value>
        byte[] Thumbnail { get; set; }

        /// <summary>Gets the name of the file type option command.</summary>
        /// <value>The name of the file type option command.</value>
        string FileTypeOptionCommand { get; set; }
    }

    /*---------------------------------------------------------------------------------**//**
    * @description An interface providing access to the ReadOnly FileIO
    +===============+===============+===============+===============+===============+======*/
    public interface IReadOnlyFileIO
    {
        /// <summary>Gets the name of the file extension.</summary>
        /// <value>The name of the file extension.</value>
        string FileExtension { get; }

        /// <summary>Gets the name of the file description.</summary>
        /// <value>The name of the file description.</value>
        string FileDescription { get; }

        /// <summary>Gets the format.</summary>
        /// <value>The format.</value>
        int Format { get; }

        /*---------------------------------------------------------------------------------**//**
        * @description check to see if the file is readable and appears to be of the expected format
        * @param fileInfo the information about the file to be validated
        * @return an indication of whether the file can be populated
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return: MarshalAs(UnmanagedType.U1)]
        bool ValidateFile(IFileInfo fileInfo);

        /*---------------------------------------------------------------------------------**//**
        * @description populate the elements of the requested section of the dgnCache
        * @param dgnCache the cache to be populated with new elements
        * @param modelRef the root model reference
        * @param fileInfo the information about the file to be populated
        * @param populateCacheContext the context of the cache population
        * @param sections indicates what parts of the cache are to read in the file
        * @param updateDelegate an address of a function used to update the MicroStation load status
        +---------------+---------------+---------------+---------------+---------------+------*/
        void PopulateCache(IntPtr dgnCache, IntPtr modelRef, IFileInfo fileInfo, IntPtr populateCacheContext, CacheSections sections, UpdateLoadProgressDelegate updateDelegate, string symbologyTemplate, double fileTime);
    }

    /*---------------------------------------------------------------------------------**//**
    * @description An interface providing access to a FileIO that reads and writes its format
    +===============+===============+===============+===============+===============+======*/
    public interface IReadWriteFileIO : IReadOnlyFileIO
    {
    }
}
