using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Bentley.Print;
using Bentley.Internal.MicroStation;
using Bentley.Exceptions;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Managing the Plot document files.
    /// </summary>
    /// <remarks> 
    /// The FileManager hosts set-up and data exchange required for (reading) 
    /// management, controlling and managing information in a file. 
    /// Specific tasks are e.g. reading data from file source or building
    /// document objects from specific files.
    /// </remarks>
    internal sealed class FileManager : IFileManager
    {
        #region Public Constants

        /// <summary>
        /// File id used when opening a base input file as a reference.
        /// </summary>
        public const int DEFFILE_BASEID = -100;

        #endregion

        #region Private Data Members

        private IInternalPrintSet m_printSet = null;

        #endregion

        #region Constructor

        public FileManager(IInternalPrintSet printSet)
        {
            m_printSet = printSet;
        }

        /// <summary>
        /// Messages go to the print set when there is one, otherwise to PrintFoundation. A null
        /// message is ignored.
        /// </summary>
        private void InvokeUserMessageEvent(IUserMessage userMessage)
        {
            if (userMessage != null)
            {
                if (m_printSet != null)
                    m_printSet.InvokeUserMessageEvent(userMessage);
                else
                    PrintFoundation.InvokeUserMessageEvent(userMessage);
            }
        }

        #endregion 

        #region Public Methods

        /// <summary>
        /// Builds a valid HFS id. Creates a new DMS document if required.
        /// </summary>
        /// <param name="fileSpec">The fileSpec to work on.</param>
        /// <returns>true if the host file was set; otherwise false.</returns>
        /// <remarks>
        /// Step by step process:
        /// 1. If the host file is already set, no action is necessary.
        /// 2. The function first gets the UFS and moniker string. 
        ///    The priority is moniker string first,
        ///    then UFS. If no host file was resolved, the host file will be searched 
        ///    using method FUTools.FindCreateHfs().
        /// 3. The resulted HFS is checked. If its parent folder doesn't exist, the HFS is reset.
        /// </remarks>
        public bool BuildAndCreateHfs(FileSpec fileSpec)
        {
            if (fileSpec == null)
                throw new System.ApplicationException();

            if (fileSpec.Ufs == null)
                return false;

            // Copy of the incoming spec that is never read afterwards.
            FileSpec fileSpecWork = new FileSpec(fileSpec.Ufs);

            // Step 1: if the host file is already set, there is nothing to do.
            if (typeof(FileSpec) == fileSpec.GetType())
            {
                bool isFolder = false;

                // if a pseudo device is defined, just take it as host file;
                // no more substitution necessary.
                if (fileSpec.Hfs == null && FUTools.IsPseudoFile(fileSpec.Ufs))
                {
                    fileSpec.Hfs = fileSpec.Ufs;

                    return true;
                }

                if (fileSpec.Hfs == null)
                {
                    MSDocumentManager docMgr = MSDocumentManager.GetInstance();

                    MSDocumentMoniker docMkr = null;
                    MSDocument document = null;

                    // first try: specified file UFS
                    if (fileSpec.MonikerString != null)
                        docMkr = docMgr.CreateDocumentMoniker(fileSpec.MonikerString, null, null, true);
                    else
                        if (fileSpec.Ufs != null)
                            docMkr = docMgr.MonikerFromFileName(fileSpec.Ufs, null, null);

                    FolderSpec tmpFolder = new FolderSpec();
                    // FindFile returns true for pseudo files and for a fully found file. When only
                    // the parent directory is valid it returns false and fills tmpFolder.Ufs, and
                    // the else branch uses that directory.
                    isFolder = FindFile(fileSpec, tmpFolder);

                    if (isFolder)
                    {
                        if (docMkr != null)
                        {
                            // Opened LocalReadOnly only to read back names. The document and
                            // moniker are disposed again within this block.
                            document = docMgr.DocumentFromMoniker(docMkr, 0, MSDocumentOpenMode.LocalReadOnly);
                            if (document != null)
                            {
                                PlotBaseMoniker moniker = new PlotBaseMoniker(docMkr);

                                fileSpec.Ufs = moniker.GetDisplayName();
                                fileSpec.Hfs = docMkr.GetFileName();
                                if (fileSpec.Hfs == null)
                                    fileSpec.Hfs = document.GetFileName();
                                fileSpec.MonikerString = docMkr.GetMonikerString();

                                document.Dispose();
                            }

                            // docMkr is disposed here and again after the branch, because the null
                            // check below does not see this dispose.
                            docMkr.Dispose();
                        }
                    }
                    else
                    {
                        // if we have a valid folder name part of moniker string or UFS, 
                        // then try to find the required file in this (or sub) folder.
                        MSFolder folder = null;
                        MSFolderMoniker folderMkr = null;

                        if (tmpFolder.MonikerString != null)
                        {
                            folderMkr = docMgr.CreateFolderMoniker(tmpFolder.MonikerString, null, null, true);
                        }
                        else
                        {
                            if (tmpFolder.Ufs != null)
                                folderMkr = docMgr.MonikerFromFolderName(tmpFolder.Ufs, null, null);
                        }

                        if (folderMkr != null)
                        {
                            folder = docMgr.FolderFromMoniker(folderMkr);
                            folderMkr.Dispose();
                        }

                        if (folder != null)
                        {
                            if (folder.IsDMSDocument())
                            {
                                // The returned document is only wanted for its side effect of
                                // filling fileSpec; it is disposed straight away.
                                document = FindCreateDMSDocument(folder, fileSpec);

                                if (document != null)
                                    document.Dispose();
                            }

                            folder.Dispose();
                        }
                    }

                    if (docMkr != null)
                        docMkr.Dispose();
                }

                // Step 2: try to find the host file
                if (fileSpec.Hfs == null && fileSpec.Ufs != null)
                {
                    // Fallback for anything the document manager did not resolve. FindCreateHfs
                    // receives only the Ufs.
                    fileSpec.Hfs = FUTools.FindCreateHfs(fileSpec.Ufs, null, null, null, null);
                }

                // Step 3: check the host file
                if (fileSpec.Hfs != null)
                {
                    // check if the parent folder exist
                    try
                    {
                        // A host path whose parent directory is missing counts as unresolved.
                        // FileInfo throws on malformed paths, and the catch treats that the same
                        // way.
                        FileInfo fileInfo = new FileInfo(fileSpec.Hfs);
                        if (fileInfo.Directory == null || !fileInfo.Directory.Exists)
                        {
                            fileSpec.Hfs = null;
                        }
                    }
                    catch
                    {
                        fileSpec.Hfs = null;
                    }
                }
            }
            // A special case is FolderSpecs that are not covered by the FileSpec
            // If the FolderSpec already has an HFS (which can be a DMS folder name) we do nothing
            // If the HFS is null we try to resolve it. A valid folder should always resolve
            // to something.
            // Once we have the HFS we test if it is a DMS folder and if so then we create
            // if it if it does not exist already. This is a requirement for the
            // log object file creation which needs to exist else serialization will fail.
            // However, before creating such a DMS folder we might have to perform
            // actions to create parent folders that may not exist.
            else if (typeof(FolderSpec) == fileSpec.GetType())
            {
                // The cast is valid because the exact type was just checked to be FolderSpec.
                FolderSpec tmpFolder = (FolderSpec)fileSpec;
                MSFolder folder = null;
                MSFolderMoniker folderMkr = null;
                MSDocumentManager docMgr = MSDocumentManager.GetInstance();

                if (tmpFolder.MonikerString != null)
                {
                    folderMkr = docMgr.CreateFolderMoniker(tmpFolder.MonikerString, null, null, true);
                }
                else if (tmpFolder.Ufs != null)
                {
                    folderMkr = docMgr.MonikerFromFolderName(tmpFolder.Ufs, null, null);
                }

                if (folderMkr != null)
                {
                    folder = docMgr.FolderFromMoniker(folderMkr);
                    if (folder != null)
                    {
                        // We need to resolve the MS Moniker to a UFS name.
                        //  HFS is a strange name and could be anything but we found
                        // that folders with moniker strings defined have a valid HFS name
                        // so we'll use that, but we want a valid UFS and there isn't a simple
                        // method to get it. However, we know the moniker is at least a valid 
                        // moniker name (all illegal names would be filtered by other mechanisms).
                        // so we can resolve the DMS moniker back to a UFS name with an MDL command
                        // that the C# code can execute.
                        PlotBaseMoniker moniker = new PlotBaseMoniker(folderMkr);
                        tmpFolder.Ufs = moniker.GetDisplayName();

                        tmpFolder.Hfs = folder.GetFolderName();
                        tmpFolder.MonikerString = folderMkr.GetMonikerString();

                        // If the folder HFS is a DMS directory then the folder may not
                        // actually exist yet.  So we create the directory if it doesn't
                        // exist so that the log object file will be properly created and serialized.
                        if (folder.IsDMSDocument())
                        {
                            try
                            {
                                if (!Directory.Exists(tmpFolder.Hfs))
                                {
                                    Directory.CreateDirectory(tmpFolder.Hfs);
                                }
                            }
                            catch
                            {
                                tmpFolder.Hfs = null;
                            }
                        }
                        folder.Dispose();
                    }

                    folderMkr.Dispose();
                }

                // If the folder HFS is not legitimate set to null
                if (tmpFolder.Hfs != null)
                {
                    try
                    {
                        if (!Directory.Exists(tmpFolder.Hfs))
                        {
                            tmpFolder.Hfs = null;
                        }
                    }
                    catch
                    {
                        tmpFolder.Hfs = null;
                    }
                }
            }

            // The result reflects only whether Hfs is non-null after all steps; a pseudo file
            // returns true earlier.
            return (fileSpec.Hfs != null ? true : false);

        }



        /// <summary>
        /// Searches for host file without an additional search path.
        /// </summary>
        /// <param name="fileSpec">The FileSpec object.</param>
        /// <returns>true if the host file was successfully set; otherwise false.</returns>
        public bool SearchForHfs(FileSpec fileSpec)
        {
            if (fileSpec == null)
                throw new System.ApplicationException();

            return SearchForHfs(fileSpec, null);
        }


        /// <summary>
        /// Searches for host file.
        /// </summary>
        /// <param name="fileSpec">The FileSpec object.</param>
        /// <param name="searchPath">The search path.</param>
        /// <returns>true if the host file was successfully set; otherwise false.</returns>
        /// <remarks>
        /// Step by step:
        /// 1. fileSpec.AccessMode is inquired. If AccessMode is set to Design File, 
        ///    "only" the design file will be found and set as host file. 
        /// 2. if not, the host file is searched using the given UFS 
        ///    in method FUTools.SearchUfs() and the search path.
        /// </remarks>
        public bool SearchForHfs(FileSpec fileSpec, string searchPath)
        {
            if (fileSpec == null)
                throw new System.ApplicationException();

            // 070307 only for debugging
            PrintLogger.Trace("FileManager.SearchForHfs begin");
            PrintLogger.Trace("  fileSpec.AccessMode    = {0}", fileSpec.AccessMode);
            PrintLogger.Trace("  fileSpec.Ufs           = {0}", fileSpec.Ufs);
            PrintLogger.Trace("  fileSpec.MonikerString = {0}", fileSpec.MonikerString);
            PrintLogger.Trace("  fileSpec.Hfs           = {0}", fileSpec.Hfs);

            if (fileSpec.Ufs == null)
                return false;

            // if a pseudo device is defined, just take it as host file
            // no more substitution necessary.
            if (fileSpec.Hfs == null && FUTools.IsPseudoFile(fileSpec.Ufs))
            {
                fileSpec.Hfs = fileSpec.Ufs;

                return true;
            }

            // Any incoming Hfs is discarded here, so this method always re-resolves the host file
            // even when one was already set. The check on the next line therefore always passes.
            fileSpec.Hfs = null;

            if (fileSpec.Hfs == null)
            {
                MSDocumentManager docMgr = MSDocumentManager.GetInstance();

                MSDocumentMoniker docMkr = null;

                // first try: specified file moniker or a file name
                if (fileSpec.MonikerString != null)
                    docMkr = docMgr.CreateDocumentMoniker(fileSpec.MonikerString, null, null, true);
                else
                    if (fileSpec.Ufs != null)
                        docMkr = docMgr.MonikerFromFileName(fileSpec.Ufs, null, null);

                if (docMkr != null)
                {
                    // AccessMode, AccessWrite as default
                    MSDocumentOpenMode accessMode = MSDocumentOpenMode.Open;
                    int defaultFileId = 0;

                    // from DGN file
                    if (fileSpec.AccessMode == FileGetMode.BaseInputFile)
                    {
                        accessMode = MSDocumentOpenMode.Reference;
                        defaultFileId = DEFFILE_BASEID;
                    }
                    else
                        // only ReadOnly from DMS 
                        if (fileSpec.AccessMode == FileGetMode.OptimalFromDMS)
                            accessMode = MSDocumentOpenMode.LocalReadOnly;

                    MSDocument document = docMgr.DocumentFromMoniker(docMkr, defaultFileId, accessMode);

                    if (document != null)
                    {
                        // The fetch options ask for properties and state without raising
                        // document-changed signals or dependency prompts, so the lookup stays
                        // silent toward the user.
                        document.FetchByOptions(
                            MSDocumentFetchOptions.Properties |
                            MSDocumentFetchOptions.DoNotSignalDocumentChanged |
                            MSDocumentFetchOptions.DoNotPromptForDependency |
                            MSDocumentFetchOptions.FetchStatusAlways |
                            MSDocumentFetchOptions.FetchState);

                        // Only DMS documents get their Ufs rewritten to the moniker display name.
                        // A local file keeps the Ufs the caller gave.
                        if (document.IsDMSDocument())
                        {
                            PlotBaseMoniker moniker = new PlotBaseMoniker(docMkr);

                            fileSpec.Ufs = moniker.GetDisplayName();
                        }

                        // The moniker's file name is preferred, and the open document's file name
                        // is the fallback when the moniker has none.
                        fileSpec.Hfs = docMkr.GetFileName();
                        if (fileSpec.Hfs == null)
                            fileSpec.Hfs = document.GetFileName();
                        fileSpec.MonikerString = docMkr.GetMonikerString();

                        document.Dispose();
                    }

                    docMkr.Dispose();
                }
            }

            // Try to locate the non-DMS files
            if (fileSpec.Hfs == null)
            {
                // Locate this non-DMS file in this path.
                string ufsName = PrintFoundation.ExpandCfgVarNoFmt(fileSpec.Ufs);
                fileSpec.Hfs = FUTools.SearchUfs(ufsName, searchPath, null, null);
                if (fileSpec.Hfs == null)
                {
                    return false;
                }

                // SearchUfs may return a relative name, so it is widened to a full host path
                // before the drive-colon test below.
                fileSpec.Hfs = FUTools.FindFullHfs(fileSpec.Hfs);

                // Remove the leading \\ if the hfs is not a UNC path, but a full hfs e.g. D:\....
                int colonIndex = fileSpec.Hfs.IndexOf(':');
                int doubleBackslashIndex = fileSpec.Hfs.IndexOf(@"\\");
                // Collapses a doubled backslash that appears after a drive colon, e.g.
                // "D:\\dir\\a.dgn" with dirUfs "\\\\dir\\" becomes "\\dir\\". Paths without a
                // colon, such as UNC paths "\\\\server\\share", are left alone because colonIndex is
                // -1.
                if (doubleBackslashIndex >= 0 && colonIndex >= 0 && doubleBackslashIndex > colonIndex)
                {
                    // DMS document names are left as they are, since their backslash layout is not
                    // a local drive path.
                    if (!FUTools.IsDmsDocument(fileSpec.Hfs))
                    {
                        string deviceName;
                        string dirUfs;
                        string fileName;
                        string fileExt;
                        string fileVersion;
                        FUTools.ParseUfs(fileSpec.Hfs, out deviceName, out dirUfs, out fileName, out fileExt, out fileVersion);
                        bool isFinished = false;
                        // Strips leading backslashes one at a time until at most one remains, so
                        // any run of them shrinks to a single separator. The length check keeps an
                        // empty or one-char dirUfs from being indexed past its end.
                        while (!isFinished)
                        {
                            if (dirUfs.Length >= 2 && dirUfs[0] == '\\' && dirUfs[1] == '\\')
                                dirUfs = dirUfs.Remove(0, 1);
                            else
                                isFinished = true;
                        }
                        fileSpec.Hfs = FUTools.BuildLfs(deviceName, dirUfs, fileName, fileExt, null);
                    }
                }

            }

            // 070307 only for debugging
            PrintLogger.Trace("FileManager.SearchForHfs end, hfs={0}", fileSpec.Hfs);


            if (fileSpec.Hfs != null)
                return true;

            return false;
        }



        /// <summary>
        /// Determines whether a UFS is valid.
        /// </summary>
        /// <param name="fileSpecUfs">The file specification UFS.</param>
        /// <returns></returns>
        public bool IsValidFileSpecification(string fileSpecUfs)
        {
            PrintLogger.Trace("{0}.IsValidFileSpecification", typeof(FileManager));

            if (string.IsNullOrEmpty(fileSpecUfs))
                return false;

            // "x:/folder/" or "x:\\folder\\" 
            if (fileSpecUfs[fileSpecUfs.Length - 1] == '\\' || fileSpecUfs[fileSpecUfs.Length - 1] == '/')
                return false;

            if (FUTools.IsPseudoFile(fileSpecUfs))
                return true;

            // 050517 Build HFS first
            string hfs = null;
            // DMS names are used as they are. Other names are resolved to a full host path, and
            // the raw Ufs is the fallback when nothing is found.
            if (FUTools.IsDmsDocument(fileSpecUfs))
            {
                hfs = fileSpecUfs;
            }
            else
            {
                hfs = FUTools.FindCreateHfs(fileSpecUfs, null, null, null, null);
                if (hfs != null && !FUTools.IsFullHfs(hfs))
                    hfs = FUTools.FindFullHfs(hfs);
                if (hfs == null)
                    hfs = fileSpecUfs;
            }

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();
            SearchStatus searchStatus = SearchStatus.NotFound;

            string envVariable = string.Empty;
            string fileExtension = string.Empty;
            string fileName = string.Empty;
            string directory = string.Empty;
            string fullSpec = hfs;
            string slashFullSpec = fullSpec.Replace('\\', '/');
            string backSlashFullSpec = fullSpec.Replace('/', '\\');

            // IsValidFileSpecification is unable to distinguish
            // between forward and backslash (?), so we first search
            // for /, then \
            docMgr.FindFile(ref searchStatus, envVariable, slashFullSpec, fileExtension, fileName, true);
            // The backslash form is tried only when the slash form reports Failed. NotFound or any
            // other status counts as valid.
            if (searchStatus == SearchStatus.Failed)
                docMgr.FindFile(ref searchStatus, envVariable, backSlashFullSpec, fileExtension, fileName, true);

            // also check if last token represents a valid directory
            if (searchStatus != SearchStatus.Failed)
            {
                return true;
            }
            else
            {
                bool result = false;
                char separatorChar = '\\';
                int len = backSlashFullSpec.Length;
                int i = backSlashFullSpec.LastIndexOf(separatorChar);
                // Only a separator after the first character is used. A name with no directory
                // part, or a leading separator, is not valid.
                if (i > 0)
                {
                    // Keeps the separator right after a drive colon, e.g. "C:\\a.dgn" gives
                    // directory "C:\\" instead of "C:".
                    if (backSlashFullSpec[i - 1] == ':')
                        i += 1;

                    if (i >= len)
                        directory = backSlashFullSpec;
                    else
                        directory = backSlashFullSpec.Remove(i);

                    result = IsValidFolderSpecification(directory);
                }

                // The forward-slash form is checked only when the backslash directory test fails.
                if (!result)
                {
                    separatorChar = '/';
                    len = slashFullSpec.Length;
                    i = slashFullSpec.LastIndexOf(separatorChar);
                    if (i > 0)
                    {
                        if (slashFullSpec[i - 1] == ':')
                            i += 1;

                        if (i >= len)
                            directory = slashFullSpec;
                        else
                            directory = slashFullSpec.Remove(i);

                        result = IsValidFolderSpecification(directory);
                    }
                }

                return (result);
            }
        }

        /// <summary>
        /// Determines whether a File is valid.
        /// </summary>
        /// <param name="fileSpec">The file UFS.</param>
        /// <returns></returns>
        public bool IsValidFileSpecification(FileSpec fileSpec)
        {
            if (fileSpec == null)
                return false;

            return IsValidFileSpecification(fileSpec.Ufs);
        }

        /// <summary>
        /// Determines whether a Folder UFS is valid.
        /// </summary>
        /// <param name="folderspecUfs">The folder UFS.</param>
        /// <returns></returns>
        public bool IsValidFolderSpecification(string folderspecUfs)
        {
            PrintLogger.Trace("{0}.IsValidFolderSpecification", typeof(FileManager));

            if (string.IsNullOrEmpty(folderspecUfs))
                return false;

            if (FUTools.IsPseudoFile(folderspecUfs))
                return true;

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            SearchStatus searchStatus = SearchStatus.NotFound;

            string envVariable = string.Empty;
            string fileExtension = string.Empty;

            string backSlashDirName = folderspecUfs;
            string slashDirName = folderspecUfs;
            // Both variables end up in backslash form on the first call; the retry below turns
            // both into slash form.
            slashDirName = slashDirName.Replace('/', '\\');
            backSlashDirName = backSlashDirName.Replace('/', '\\');

            // IsValidFolderSpecification is unable to distinguish
            // between forward and backslash (?), so we first search
            // for \, then /
            docMgr.FindFolder(ref searchStatus, backSlashDirName, slashDirName, fileExtension, envVariable, true);
            // Any status other than Failed, including NotFound, counts as a valid folder.
            if (searchStatus != SearchStatus.Failed)
            {
                return true;
            }
            else
            {
                backSlashDirName = backSlashDirName.Replace('\\', '/');
                slashDirName = slashDirName.Replace('\\', '/');
                docMgr.FindFolder(ref searchStatus, backSlashDirName, slashDirName, fileExtension, envVariable, true);
            }

            return (searchStatus != SearchStatus.Failed);
        }

        /// <summary>
        /// Determines whether a Folder is valid.
        /// </summary>
        /// <param name="folderSpec">The folder spec.</param>
        /// <returns></returns>
        public bool IsValidFolderSpecification(FolderSpec folderSpec)
        {
            if (folderSpec == null)
                return false;

            return IsValidFolderSpecification(folderSpec.Ufs);
        }

        /// <summary>
        /// Builds host file specification by given UFS.
        /// </summary>
        /// <param name="fileSpec">The file spec.</param>
        /// <param name="parentFolder">The parent folder spec; receives the directory part if only the folder is valid.</param>
        /// <returns>true if the file was successfully found; otherwise false.</returns>
        public bool FindFile(FileSpec fileSpec, FolderSpec parentFolder)
        {
            // Throws NullReferenceException if fileSpec is null. A null Ufs becomes an empty
            // string, so the null test below never fires for it.
            string fileUfs = string.Empty;

            if (fileSpec.Ufs != null)
                fileUfs = fileSpec.Ufs;

            if (fileUfs == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("FindFile"));
            if (parentFolder == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("FindFile"));

            bool result = false;

            if (FUTools.IsPseudoFile(fileUfs))
                return true;

            PrintLogger.Trace("{0}.FindFile", typeof(FileManager));

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            SearchStatus searchStatus = SearchStatus.NotFound;

            string envVariable = string.Empty;
            string fileExtension = string.Empty;
            string fileName = string.Empty;
            string directory = string.Empty;
            string fullSpec = fileUfs;
            string slashFullSpec = fullSpec.Replace('\\', '/');
            string backSlashFullSpec = fullSpec.Replace('/', '\\');

            // IsValidFileSpecification is unable to distinguish
            // between forward and backslash (?), so we first search
            // for /, then \

            docMgr.FindFile(ref searchStatus, envVariable, slashFullSpec, fileExtension, fileName, true);

            if (searchStatus == SearchStatus.Failed)
                docMgr.FindFile(ref searchStatus, envVariable, backSlashFullSpec, fileExtension, fileName, true);

            if (searchStatus != SearchStatus.Failed)
            {
                // name is specified with a full file spec.
                result = true;
                parentFolder.Ufs = string.Empty;
                return result;
            }

            char separatorChar = '\\';
            char slashChar = '/';
            int len = 0;
            int i;

            len = backSlashFullSpec.Length;
            i = backSlashFullSpec.LastIndexOf(separatorChar);
            if (i > 0)
            {
                // Unlike IsValidFileSpecification, the separator after a drive colon is dropped,
                // e.g. "C:\\a.dgn" tests "C:".
                directory = backSlashFullSpec.Remove(i);
                result = IsValidFolderSpecification(directory);
            }

            if (!result)
            {
                len = slashFullSpec.Length;
                i = slashFullSpec.LastIndexOf(slashChar);
                if (i > 0)
                {
                    directory = slashFullSpec.Remove(i);
                    result = IsValidFolderSpecification(directory);
                }
            }

            if (result)
            {
                // file part is missing, return directory part only.
                directory = string.Empty;

                // The directory is cut from the original Ufs using its own separators, so the
                // caller gets its original spelling back.
                i = fileUfs.LastIndexOf(separatorChar);
                if (i > 0)
                {
                    directory = fileUfs.Remove(i);
                }
                else
                {
                    i = fileUfs.LastIndexOf(slashChar);
                    if (i > 0)
                        directory = fileUfs.Remove(i);
                }

                parentFolder.Ufs = directory;
            }

            return false;
        }

        /// <summary>
        /// Builds the parent folder by given file UFS.
        /// </summary>
        /// <param name="fileSpec">The file spec.</param>
        /// <param name="parentFolder">The parent folder spec.</param>
        /// <returns>true if the parentFolder was successfully found; otherwise false.</returns>
        public bool FindFileParentFolder(FileSpec fileSpec, FolderSpec parentFolder)
        {
            string fileUfs = string.Empty;
            bool result = false;

            if (fileSpec.Ufs != null)
                fileUfs = fileSpec.Ufs;

            if (fileUfs == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("FindFile"));
            if (parentFolder == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("FindFile"));

            if (FUTools.IsPseudoFile(fileUfs))
                return true;

            PrintLogger.Trace("{0}.FindFileParentFolder", typeof(FileManager));

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            SearchStatus searchStatus = SearchStatus.NotFound;
            string envVariable = string.Empty;
            string fileExtension = string.Empty;
            string fileName = string.Empty;
            string directory = string.Empty;
            string fullSpec = fileUfs;
            string slashFullSpec = fullSpec.Replace('\\', '/');
            string backSlashFullSpec = fullSpec.Replace('/', '\\');

            // IsValidFileSpecification is unable to distinguish
            // between forward and backslash (?), so we first search
            // for /, then \

            docMgr.FindFile(ref searchStatus, envVariable, slashFullSpec, fileExtension, fileName, true);

            if (searchStatus == SearchStatus.Failed)
                docMgr.FindFile(ref searchStatus, envVariable, backSlashFullSpec, fileExtension, fileName, true);

            char separatorChar = '\\';
            char slashChar = '/';
            int len = 0;
            int i;

            len = backSlashFullSpec.Length;
            i = backSlashFullSpec.LastIndexOf(separatorChar);
            if (i > 0)
            {
                directory = backSlashFullSpec.Remove(i);
                result = IsValidFolderSpecification(directory);
            }

            if (!result)
            {
                len = slashFullSpec.Length;
                i = slashFullSpec.LastIndexOf(slashChar);
                if (i > 0)
                {
                    directory = slashFullSpec.Remove(i);
                    result = IsValidFolderSpecification(directory);
                }
            }

            if (result)
            {
                directory = string.Empty;
                i = fileUfs.LastIndexOf(separatorChar);
                if (i > 0)
                {
                    directory = fileUfs.Remove(i);
                }
                else
                {
                    i = fileUfs.LastIndexOf(slashChar);
                    if (i > 0)
                        directory = fileUfs.Remove(i);
                }

                parentFolder.Ufs = directory;
            }

            return result;
        }

        /// <summary>
        /// Finds document by given FileSpec in given parent Folder.
        /// </summary>
        /// <param name="msFolder">The parent folder.</param>
        /// <param name="filespec">The filespec.</param>
        /// <returns>The DMS document.</returns>
        public MSDocument FindCreateDMSDocument(MSFolder msFolder, FileSpec filespec)
        {
            if (msFolder == null || filespec == null || string.IsNullOrEmpty(filespec.Ufs))
                return null;

            // debug:
            PrintLogger.Trace("FileManager.FindCreateDMSDocument, fileSpec={0}", filespec.Ufs);

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            MSDocument document = null;

            SearchStatus searchStatus = SearchStatus.NotFound;
            string envVariable = string.Empty;
            string fileExtension = string.Empty;
            string fileName = FUTools.GetUfsNameExt(filespec.Ufs);

            string docName = null;
            string folderUfs = null;

            MSFolderMoniker folderMkr;

            // first get the directory name from moniker, then from folder name
            folderMkr = msFolder.GetMoniker();
            if (folderMkr != null)
            {
                PlotBaseMoniker moniker = new PlotBaseMoniker(folderMkr);
                folderUfs = moniker.GetDisplayName();

                folderMkr.Dispose();
            }

            if (folderUfs == null)
                folderUfs = msFolder.GetFolderName();

            // Searches without path expansion inside the folder. An existing document is checked
            // out for writing; a missing one is created.
            docName = docMgr.FindFile(ref searchStatus, fileName, envVariable, folderUfs, fileExtension, false);

            // create new document or fetch if it exists
            if (searchStatus == SearchStatus.Failed)
            {
                // Note: an attempt to check if the extension is missing and replace it with 
                // a default extension failed with the following error:
                // "Attempt to create a new document failed because a file with the same name already exists."
                // It seems fileName can only have a leading '.' for extension!

                document = CreateDMSDocument(filespec, msFolder, fileExtension, 0, fileName, MSDocumentCreateOptions.UseParentFolderIfPossible, MSDocumentFetchMode.ReferenceAccessIfPossibleOther);
                if (document != null)
                {
                    return document;
                }
            }
            else
            {
                document = CheckoutDMSDocument(docName, filespec);
                if (document != null)
                    return document;
            }
            return null;
        }

        /// <summary>
        /// Finds document by given FileSpec.
        /// </summary>
        /// <param name="fileSpec">The FileSpec.</param>
        /// <returns>The DMS document.</returns>
        public MSDocument FindCreateDMSDocument(FileSpec fileSpec)
        {
            if (fileSpec == null || string.IsNullOrEmpty(fileSpec.Ufs))
                return null;

            // debug:
            PrintLogger.Trace("FileManager.FindCreateDMSDocument, fileSpec={0}", fileSpec.Ufs);

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();
            MSFolderMoniker folderMkr;
            MSFolder folder = null;
            string folderName = null;
            string folderUfs = null;
            MSDocument document = null;

            // The device and directory part of the Ufs locates the folder; a missing folder is
            // reported to the user.
            folderName = FUTools.GetUfsDevDir(fileSpec.Ufs);

            folderMkr = docMgr.MonikerFromFolderName(folderName, null, null);
            if (folderMkr != null)
            {
                PlotBaseMoniker moniker = new PlotBaseMoniker(folderMkr);
                folderUfs = moniker.GetDisplayName();

                folder = docMgr.FolderFromMoniker(folderMkr);
                if (folder == null)
                {
                    IUserMessage userMessage = PrintTools.BuildErrorMessage("CantFindFile", folderName);
                    InvokeUserMessageEvent(userMessage);
                }

                // folder can be null here, after the CantFindFile message above, and then this
                // line is skipped.
                if (folderUfs == null && folder != null)
                    folderUfs = folder.GetFolderName();

                folderMkr.Dispose();
            }
            else
            {
                IUserMessage userMessage = PrintTools.BuildErrorMessage("CantFindFile", folderName);
                InvokeUserMessageEvent(userMessage);
            }

            if (folder != null)
            {
                SearchStatus searchStatus = SearchStatus.NotFound;
                string fileName = FUTools.GetUfsNameExt(fileSpec.Ufs);
                string extension = string.Empty;
                string defaultFilename = string.Empty;
                string docName = docMgr.FindFile(ref searchStatus, fileName, extension, folderUfs, defaultFilename, false);

                if (searchStatus == SearchStatus.Failed)
                {
                    document = CreateDMSDocument(fileSpec, folder, defaultFilename, 0, fileName, MSDocumentCreateOptions.UseParentFolderIfPossible, MSDocumentFetchMode.ReferenceAccessIfPossibleOther);
                }
                else
                {
                    // first we must find the document, (to see if it's checked out or writable)...
                    document = CheckoutDMSDocument(docName, fileSpec);
                }

                folder.Dispose();
            }

            return document;
        }

        /// <summary>
        /// Creates a DMS document.
        /// </summary>
        /// <param name="filespec">The file spec.</param>
        /// <param name="folder">The folder.</param>
        /// <param name="envVar">The env var.</param>
        /// <param name="defFileId">The def file id.</param>
        /// <param name="defaultFileName">Default name of the file.</param>
        /// <param name="createOptions">The create options.</param>
        /// <param name="fileAccessOptions">The file access options.</param>
        /// <returns></returns>
        public MSDocument CreateDMSDocument(FileSpec filespec, MSFolder folder, string envVar,
            int defFileId, string defaultFileName, MSDocumentCreateOptions createOptions, MSDocumentFetchMode fileAccessOptions)
        {
            // debug:
            PrintLogger.Trace("FileManager.CreateDMSDocument, fileSpec={0}", filespec.Ufs);

            MSDocument document = null;
            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            // Creates a new DMS document that does not yet reside in a DMS 
            // database and prepares it to be saved. 

            // The MSDocumentCreateOptions enumeration members CreateAsReference 
            // and CreateLocked are not applicable and should not be used.
            try
            {
                document = docMgr.CreateNewDocument(filespec.Hfs, folder, envVar, defFileId, defaultFileName, createOptions);
                if (document != null)
                {
                    // create the file immediately with placeholder content
                    string filename = document.GetFileName();
                    using (FileStream fsAux = File.Create(filename))
                    {
                        Byte[] info = new UTF8Encoding(true).GetBytes("Placeholder");
                        fsAux.Write(info, 0, info.Length);
                        fsAux.Close();
                    }

                    if (File.Exists(filename))
                    {
                        int errorCode = document.OnNewFileCreated();

                        // Only when OnNewFileCreated returns 0 is the document fetched, added to
                        // the session list, and written back into filespec. On any other code the
                        // document is returned without filespec being updated.
                        if (errorCode == 0)
                        {
                            document.Fetch(fileAccessOptions);
                            docMgr.AddToSessionDocumentList(document);

                            MSDocumentMoniker moniker = document.GetMoniker();
                            if (moniker != null)
                            {
                                PlotBaseMoniker monikerEx = new PlotBaseMoniker(moniker);
                                filespec.Ufs = monikerEx.GetDisplayName();
                                filespec.Hfs = document.GetFileName();
                                filespec.MonikerString = moniker.GetMonikerString();

                                moniker.Dispose();
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return document;
        }

        /// <summary>
        /// Checkouts an existing (DMS or Non-DMS) document
        /// </summary>
        /// <param name="filenameUfs">The filename UFS.</param>
        /// <param name="filespec">The filespec.</param>
        /// <returns></returns>
        public MSDocument CheckoutDMSDocument(string filenameUfs, FileSpec filespec)
        {
            // debug:
            PrintLogger.Trace("FileManager.CheckoutDMSDocument, fileSpec={0}", filenameUfs);

            MSDocumentMoniker moniker = null;
            MSDocument document = null;
            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            try
            {
                moniker = docMgr.MonikerFromFileName(filenameUfs, null, null);
                if (moniker != null)
                {
                    // Opened with Write access, which checks the document out. Callers own the
                    // returned document and must dispose it.
                    document = docMgr.DocumentFromMoniker(moniker, 0, MSDocumentOpenMode.Write);

                    if (document != null)
                    {
                        PlotBaseMoniker plotMoniker = new PlotBaseMoniker(moniker);
                        filespec.Ufs = plotMoniker.GetDisplayName();
                        filespec.MonikerString = moniker.GetMonikerString();
                        filespec.Hfs = moniker.GetFileName();
                        if (filespec.Hfs == null)
                            filespec.Hfs = document.GetFileName();
                    }

                    moniker.Dispose();
                }
            }
            catch
            {
            }

            return document;
        }

        /// <summary>
        /// Builds a document list 
        /// It's mainly to optimize the data and locking management in Bentley.MicroStation.dll.
        /// </summary>
        /// <param name="documentList">The document list.</param>
        /// <param name="fileSpec">The file spec.</param>
        public void AddFileSpecToDocumentList(MSDocumentList documentList, FileSpec fileSpec)
        {
            if (documentList == null)
                return;

            // Only specs that already carry a moniker string can be listed; anything else is
            // skipped silently.
            if (fileSpec == null || fileSpec.MonikerString == null)
                return;

            // debug:
            PrintLogger.Trace("FileManager.AddFileSpecToDocumentList, fileSpec={0}", fileSpec.Ufs);

            MSDocument document = null;
            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            MSDocumentMoniker moniker = docMgr.CreateDocumentMoniker(fileSpec.MonikerString, null, null, true);
            if (moniker != null)
            {
                document = docMgr.DocumentFromMoniker(moniker, 0, MSDocumentOpenMode.Open);
                if (document != null)
                {
                    // The list receives the document before the local reference is disposed. The
                    // list keeps its own entry, which CheckInDocumentList disposes later.
                    documentList.Add(document);

                    document.Dispose();
                }

                moniker.Dispose();
            }
        }

        /// <summary>
        /// Sets the modified data back to database.
        /// </summary>
        /// <param name="documentList">The document list.</param>
        /// <param name="documentPutOptions">The document put options.</param>
        public void CheckInDocumentList(MSDocumentList documentList, MSDocumentPutOptions documentPutOptions)
        {
            if (documentList == null)
                return;

            // debug:
            PrintLogger.Trace("FileManager.CheckInDocumentList, putOptions={0}", documentPutOptions);

            MSDocumentManager docMgr = MSDocumentManager.GetInstance();

            try
            {
                // The whole list is put first. Delete and Dispose run afterward, so a failed put
                // skips them and is reported through the catch block.
                docMgr.PutDocumentListByOptions(documentList, documentPutOptions, null);

                // remove placeholder files:
                // we must fetch the document list and check if each document must be really put to database
                // but this is applicable only for placeholder files and not for local files to data-source...

                // Added Dispose of document so that the file isn't left checked out.
                // Apparently Dispose doesn't check it in.
                for (int index = 0; index < documentList.GetCount(); ++index)
                {
                    MSDocument document = documentList.GetEntry(index);
                    if (document != null)
                    {
                        // With ModifyAndDelete each document is put again and then deleted, which
                        // removes placeholder copies.
                        if (documentPutOptions == MSDocumentPutOptions.ModifyAndDelete)
                        {
                            PrintLogger.Trace("document.Delete ({0})", document.GetFileName());
                            document.Delete(MSDocumentDeleteOptions.PutBeforeDelete);
                        }

                        // Dispose is called on every entry so the documents are not left checked
                        // out.
                        document.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                string messageID = "Exception";
                IUserMessage userMessage = PrintTools.BuildErrorMessage(messageID, "CheckInDocumentList");
                // 061101 Add exception details to the message
                userMessage.Details = exc.Message;
                InvokeUserMessageEvent(userMessage);
            }

        }

        #endregion

    }
}
