using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;

using Bentley.ECSystem;
using Bentley.ECObjects;

namespace Bentley.ManagedDgnFileIO
{
    public class ManagedDgnFileIO
    {
        /*---------------------------------------------------------------------------------**//**
        * @description get the file type from the file io
        * @return the dgnFileType
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>
        /// Gets the type of dgn file.
        /// </summary>
        /// <param name="pFileIO">The p file io.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static unsafe Bentley.DgnFileIO.DgnFileType* GetDgnFileType(IReadWriteFileIO pFileIO, int format)
        {
            s_logger.info("Entered GetDgnFileType (ReadWrite version), file type = " + pFileIO.FileDescription);
            // The object is placement-constructed in a 320-byte block from the host allocator, so
            // that size must cover UnmanagedRWDgnFileType; the caller owns the result and frees it
            // through the same allocator.
            Bentley.DgnFileIO.UnmanagedRWDgnFileType* memory = (Bentley.DgnFileIO.UnmanagedRWDgnFileType*)Bentley.Ustn.Toolsubs.@new(320u);
            // Set only after Construct returns, so an exception thrown during construction leaves
            // it false and the finally block frees the raw block instead of leaking it.
            bool constructed = false;
            Bentley.DgnFileIO.UnmanagedRWDgnFileType* t;
            try
            {
                // A failed allocation yields null rather than an exception, and the null is passed
                // back to the caller unchanged.
                t = memory != null ? Bentley.DgnFileIO.UnmanagedRWDgnFileType.Construct(memory, pFileIO.Format) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Bentley.Ustn.Toolsubs.delete(memory);
            }

            // Returned as the base DgnFileType pointer; the format argument is not used, the type
            // is built from pFileIO.Format.
            return (Bentley.DgnFileIO.DgnFileType*)t;
        }

        /*---------------------------------------------------------------------------------**//**
        * @description Gets the config variable value
        * @param variableName the name of the config variable
        * @param varMaxLen the maximum length in characters
        * @return the  value of the config variable
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>
        /// Gets the config variable value.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="variableMaxLen">The variable max len.</param>
        /// <returns></returns>
        public static unsafe string GetConfigVariableValue(string variableName, int variableMaxLen)
        {
            // The buffer is twice variableMaxLen plus two bytes, for example 256 gives 514 bytes,
            // leaving room beyond the length passed to the host.
            sbyte* variableValue = (sbyte*)Bentley.Ustn.Toolsubs.malloc((uint)(variableMaxLen * 2 + 2));
            IntPtr variableNameHandle = Marshal.StringToHGlobalAnsi(variableName);
            sbyte* variableNameStr = (sbyte*)variableNameHandle.ToPointer();
            // The host writes into variableValue, and the string is copied out of it before both
            // native buffers are freed.
            Bentley.Ustn.Toolsubs.mdlSystem_getCfgVar(variableValue, variableNameStr, variableMaxLen);
            // Reads up to the first zero byte using the system ANSI code page.
            String returnedVal = new String(variableValue);
            // Each buffer goes back to the allocator that produced it: host free for the malloc
            // block, FreeHGlobal for the marshalled name.
            Bentley.Ustn.Toolsubs.free(variableValue);
            Marshal.FreeHGlobal(variableNameHandle);
            return returnedVal;
        }

        /*---------------------------------------------------------------------------------**//**
        * @description get the file io for readOnly file format
        * @param format the read only file format
        * @return the file io
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>
        /// Gets the file IO.
        /// </summary>
        /// <param name="format">The read only format.</param>
        /// <returns></returns>
        public static IReadOnlyFileIO GetFileIO(int format)
        {
            // Hashtable returns null for a format that was never registered, so callers get null
            // rather than an exception.
            return (IReadOnlyFileIO)s_RegisteredFileIOList[format];
        }

        /*---------------------------------------------------------------------------------**//**
        * @description register the readOnlyFileIO in the helper class
        * @param readOnlyFileIO the file io for a read only format
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>
        /// Registers the file IO.
        /// </summary>
        /// <param name="readOnlyFileIO">The read only file IO.</param>
        public static void RegisterFileIO(IReadOnlyFileIO readOnlyFileIO)
        {
            s_logger.info("Entered RegisterFileIO");
            // Keyed by the reader's own Format; registering a second reader with the same format
            // replaces the first without warning.
            s_RegisteredFileIOList[readOnlyFileIO.Format] = readOnlyFileIO;
        }

        /*---------------------------------------------------------------------------------**//**
        * @description release the reference write lock held on the file of the model reference
        * @param dgnModelRefP the active model reference
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>Releases the reference write lock.</summary>
        /// <param name="dgnModelRefP">The active dgn model reference.</param>
        public static unsafe void ReleaseReferenceWriteLock(System.IntPtr dgnModelRefP)
        {
            s_logger.info("Entered ReleaseReferenceWriteLock");

            Bentley.Ustn.MSDgnFile* msDgnFile;
            // The model reference's file is resolved first, because the write lock is released on
            // that file through the host's file IO object.
            msDgnFile = Bentley.Ustn.Toolsubs.mdlModelRef_getDgnFile((Bentley.Ustn.DgnModelRef*)dgnModelRefP.ToPointer());
            Bentley.DgnFileIO.UnmanagedRWDgnFile* unmanagedRWDgnFile = (Bentley.DgnFileIO.UnmanagedRWDgnFile*)Bentley.DgnFileIO.UnmanagedRWDgnFile.mdlDgnFileObj_getFileIO();
            Bentley.DgnFileIO.UnmanagedRWDgnFileIO.releaseReferenceWriteLock(unmanagedRWDgnFile, msDgnFile);
        }

        /*---------------------------------------------------------------------------------**//**
        * @description find the schema of that name and version already stored in the master file
        * @param schema the schema about to be imported
        * @return the stored schema, null when the master file has none
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static Bentley.ECObjects.Schema.IECSchema GetExistingSchemaFromMasterFile(Bentley.ECObjects.Schema.IECSchema schema)
        {
            Bentley.Internal.MicroStation.ModelReference master = Bentley.Internal.MicroStation.ModelReference.Active;
            while (null != master && null != master.Parent)
                master = master.Parent;
            if (null == master)
                return null;
            return Bentley.ECXAttributes.ECXAttributes.FindStoredSchema(master.Handle, schema.Name, schema.VersionMajor, schema.VersionMinor);
        }

        /*---------------------------------------------------------------------------------**//**
        * @description give the model being populated the spatial reference of the source
        * @param populateCacheContext the model reference (DgnModelRef*) being populated
        * @param spatialReference the source's spatial reference text (WKT)
        * @param errorMessage set when it cannot be created
        * @return true when the model took it
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static bool CreateSpatialReference(IntPtr populateCacheContext, string spatialReference, ref string errorMessage)
        {
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.FromHandle(populateCacheContext);
            if (null == model)
            {
                errorMessage = "No model to take the spatial reference";
                return false;
            }
            if (string.IsNullOrEmpty(spatialReference))
            {
                errorMessage = "Empty spatial reference";
                return false;
            }
            model.SpatialReference = spatialReference;
            return true;
        }

        /*---------------------------------------------------------------------------------**//**
        * @description create (or find) the level of that name in the model being populated
        * @param levelId receives the level's number
        * @param populateCacheContext the model reference (DgnModelRef*) being populated
        * @param symbologyTemplate the level whose symbology the new one takes, may be null
        * @param levelName the level name (the class name)
        * @return true when the level exists afterwards
        +---------------+---------------+---------------+---------------+---------------+------*/
        public static unsafe bool CreateLevel(uint* levelId, IntPtr populateCacheContext, string symbologyTemplate, string levelName)
        {
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.FromHandle(populateCacheContext);
            if (null == model || string.IsNullOrEmpty(levelName))
                return false;
            Bentley.Internal.MicroStation.Level level = model.FindLevel(levelName);
            if (null == level)
            {
                uint number = 1;
                foreach (Bentley.Internal.MicroStation.Level existing in model.Levels)
                    number = Math.Max(number, (uint)existing.Number + 1);
                level = model.AddLevel(levelName, (Bentley.Internal.MicroStation.LevelID)number);
                Bentley.Internal.MicroStation.Level template = null == symbologyTemplate ? null : model.FindLevel(symbologyTemplate);
                if (null != template)
                {
                    level.ElementColor = template.ElementColor;
                    level.ElementWeight = template.ElementWeight;
                    level.ElementLineStyle = template.ElementLineStyle;
                }
            }
            *levelId = (uint)level.Number;
            return true;
        }

        /// <summary>
        /// Static and shared by every caller; Hashtable allows one writer at a time alongside
        /// concurrent readers, so registration is best done before readers look formats up.
        /// </summary>
        private static Hashtable s_RegisteredFileIOList = new Hashtable();
        private static Bentley.Logging.ILogger s_logger = Bentley.ECSystem.Logging.LoggerManager.CreateLogger("ECAttachAddIn.ManagedDgnFileIO");
    }

    /*---------------------------------------------------------------------------------**//**
    * @description manages the FileIO FileInfo for the managed text file writer/reader
    +===============+===============+===============+===============+===============+======*/
    internal class FileInfo : IFileInfo
    {
        private string m_FileName;
        private int m_MajorVersion;
        private int m_MinorVersion;
        private byte[] m_Thumbnail;
        private string m_FileTypeOptionCommand;

        #region IFileInfo Members

        /*---------------------------------------------------------------------------------**//**
        * @description Gets the name of the file from fileInfo
        * @param none
        * @return the file name
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>Gets the name of the file.</summary>
        /// <value>The name of the file.</value>
        public virtual string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /*---------------------------------------------------------------------------------**//**
        * @description Gets and Sets the major version number in fileInfo
        * @param none
        * @return the major file version number
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>The Major number version for this FileIO.</summary>
        /// <value>The major version.</value>
        public virtual int MajorVersion
        {
            get { return m_MajorVersion; }
            set { m_MajorVersion = value; }
        }

        /*---------------------------------------------------------------------------------**//**
        * @description Gets and Sets the minor version number in fileInfo
        * @param none
        * @return the minor version number
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>The minor number version for this FileIO.</summary>
        /// <value>The minor version.</value>
        public virtual int MinorVersion
        {
            get { return m_MinorVersion; }
            set { m_MinorVersion = value; }
        }

        /*---------------------------------------------------------------------------------**//**
        * @description Gets and Sets the thumbnail size and an array of bytes in fileInfo
        * @param none
        * @return the thumbnail of the dgn as an array of bytes
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>Gets the thumbnail.</summary>
        /// <value>The thumbnail.</value>
        public virtual byte[] Thumbnail
        {
            get { return m_Thumbnail; }
            set { m_Thumbnail = value; }
        }

        /*---------------------------------------------------------------------------------**//**
        * @description Gets and Sets the File option
        * @param none
        * @return the optional command to open the file properties dialog
        +---------------+---------------+---------------+---------------+---------------+------*/
        /// <summary>Gets the name of the file type option command.</summary>
        /// <value>The name of the file type option command.</value>
        public virtual string FileTypeOptionCommand
        {
            get { return m_FileTypeOptionCommand; }
            set { m_FileTypeOptionCommand = value; }
        }
        #endregion
    }

    /*---------------------------------------------------------------------------------**//**
    * @description This class holdes a pointer to the MSDgn file that has its loaded status
    *              monitored on the progress bar.
    +===============+===============+===============+===============+===============+======*/
    public class LoadStatusUpdater
    {
        /// <summary>
        /// Stores the pointer without taking ownership; the file must outlive this updater.
        /// </summary>
        private unsafe Bentley.Ustn.MSDgnFile* m_msDgnFile;

        /*---------------------------------------------------------------------------------**//**
        * @description Constructs an object that updates the progress bar for the file that
        *              the MSDgn file given refers to being loaded.
        * @param msDgnFileP Pointer to the MSDgn file that is in the process of being opened.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public unsafe LoadStatusUpdater(Bentley.Ustn.MSDgnFile* msDgnFileP)
        {
            m_msDgnFile = msDgnFileP;
        }
    }
}
