/*
 * Shows file and folder pickers for the print organizer and turns the user's choice into a
 * FileSpec, a FolderSpec or a list of FileSpecs. PickSingleFile, PickMultipleFiles, PickFolder and
 * CreateSingleFile use the MicroStation document manager. PickSingleFileFS and CreateSingleFileFS
 * use the Windows Forms open and save dialogs. The small helpers at the top turn resource keys and
 * extensions into a dialog title, filter text, default filter and starting folder, and the pickers
 * call them before building the dialog. The document-manager pickers call
 * App.EnablePrintOrganizerGui with false before the modal dialog and with true afterwards, and
 * start from Cancel, switching to OK only once a moniker has been read. Those open pickers log and
 * swallow exceptions, while CreateSingleFile lets them propagate through a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows.Forms;

using Bentley.Internal.MicroStation;

using Bentley.Print;

using Bentley.MicroStation.Print;

// designlinks

namespace PrintOrganizer
{
    /// <summary>
    ///  Utilities wrapping the file and folder pick dialogs
    ///  of the document manager and of Windows Forms
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal static class FilePicker
    {
       #region User Interface 


        /// <summary>
        ///  Methods to retrieve text strings to set dialog title,
        ///  filter format and default filter/ default file extension
        /// </summary>
        /// <param name="rsckeyDialogTitle"></param>
        /// <returns></returns>
        public static string GetTitle(string rsckeyDialogTitle)
        {
            // Starts as empty text and is replaced only by a non-empty resource string, so this
            // never returns null. The pickers rely on that when they test Length == 0 and
            // substitute their own method name as the title.
            string title = string.Empty;

            if (!string.IsNullOrEmpty(rsckeyDialogTitle))
            {
                string sstr = Utilities.GetResourceString(rsckeyDialogTitle);

                if (!string.IsNullOrEmpty(sstr))
                {
                    title = sstr;
                }
            }

            return title;
        }

        /// <summary>
        /// Unlike GetTitle, an empty key does not give empty text; it falls back to the all-files
        /// filter string. A non-empty key goes straight to the resource lookup, and that result is
        /// returned unchanged.
        /// </summary>
        public static string GetFilterInfoString(string rsckeyFilterFormat)
        {
            if (!string.IsNullOrEmpty(rsckeyFilterFormat))
            {
                return Utilities.GetResourceString(rsckeyFilterFormat);
            }
            else
            {
                return LocalizableStrings.FPFILTER_AllFiles;
            }
        }

        /// <summary>
        /// Turns an extension into a wildcard pattern, used as the default filter when no
        /// default-filter resource key is given. For example, "dgn" becomes "*.dgn", ".dgn" becomes
        /// "*.dgn", and "*.dgn" is returned as is. Null or empty gives empty text, which the
        /// pickers then skip when they set the default filter.
        /// </summary>
        public static string GetDefaultFilterFromFileExtension(string fileExt)
        {
            if (string.IsNullOrEmpty(fileExt))
            {
                return string.Empty;
            }

            string retVal = fileExt;
            // Only the first character is checked, so any text that starts with '*' is taken as a
            // ready pattern with no further changes.
            if (fileExt[0] != '*')
            {
                if (fileExt[0] == '.')
                {
                    retVal = fileExt.Insert(0, "*");
                }
                else
                {
                    retVal = string.Format("*.{0}", fileExt);
                }
            }

            return retVal;
        }

        /// <summary>
        /// An empty key gives empty text without any resource lookup. A non-empty key gives
        /// whatever the lookup returns.
        /// </summary>
        public static string GetDefaultFilterFromResource(string rsckeyDefaultFilter)
        {
            if (string.IsNullOrEmpty(rsckeyDefaultFilter))
            {  
                return string.Empty;
            }
            return Utilities.GetResourceString(rsckeyDefaultFilter);
        }

        /// <summary>
        /// Takes the first entry of a semicolon-separated search path; text with no semicolon is
        /// returned whole, and null or empty gives empty text.
        /// </summary>
        public static string GetInitialDirectory(string searchPath)
        {
            string initialDir = string.Empty;
            if (!string.IsNullOrEmpty(searchPath))
            {
                int pos = searchPath.IndexOf(";");
                
                // For "C:\a;D:\b" IndexOf returns 4 and the result is "C:\a". Because the test is
                // pos > 0, text starting with ';' (pos 0) is returned whole, leading semicolon
                // included.
                initialDir = (pos > 0) ? searchPath.Substring(0, pos) : searchPath;
            }
            return initialDir;
        }

        /// <summary>
        ///  Use Standard OpenFileDialog, selected file is open read only
        /// </summary>
        /// <param name="rsckeyDialogTitle"></param>
        /// <param name="rsckeyFilterFormat"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="initialFilename"></param>
        /// <param name="fileExtension"></param>
        public static System.Windows.Forms.DialogResult 
        PickSingleFileFS(string rsckeyDialogTitle
                          , string rsckeyFilterFormat
                          , string initialDirectory
                          , string initialFilename
                          , string fileExtension
                          , out Bentley.Print.FileSpec resultFspec)
        {
            // Stays null unless the user confirms a file, so callers must check the returned
            // DialogResult before they use it.
            resultFspec = null;

            System.Windows.Forms.DialogResult result;

            string title = GetTitle(rsckeyDialogTitle);
            // An empty title is not replaced here as it is in the document-manager pickers, so the
            // dialog then shows the Windows default caption.
            string filter = GetFilterInfoString(rsckeyFilterFormat);

            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.DefaultExt = fileExtension;
            dialog.InitialDirectory = initialDirectory;
            // Both checks make the dialog refuse names that do not exist, so an OK result always
            // carries the path of an existing file.
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.FileName = initialFilename;

            // The dialog is shown with no owner. Its result is returned unchanged, so Cancel and
            // any other non-OK value pass straight to the caller.
            result = dialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                resultFspec = new Bentley.Print.FileSpec(dialog.FileName, true); 
            }

            return result;
        }

        /// <summary>
        ///  Use MicroStation modal OpenDialog to pick single file
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="rsckeyDialogTitle"></param>
        /// <param name="rsckeyFilterFormat"></param>
        /// <param name="rsckeyDefaultFilter"></param>
        /// <param name="fileExtension"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="resultFspec"></param>
        /// <param name="resultFileAccess"></param>
        public static System.Windows.Forms.DialogResult PickSingleFile(System.Windows.Forms.Form parent
                          , string rsckeyDialogTitle
                          , string rsckeyFilterFormat
                          , string rsckeyDefaultFilter
                          , int fileId
                          , string initialDirectory
                          , string fileExtension
                          , out Bentley.Print.FileSpec resultFspec
                          , out Bentley.Internal.MicroStation.MSDocumentAccess resultFileAccess)
        {
            Bentley.Print.PrintLogger.Trace("PrintOrganizer.FilePicker.PickSingleFile: BEGIN");

            // Becomes OK only after a moniker has been read from the picked document. A cancelled
            // dialog, a null document or a null moniker all leave it as Cancel.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;

            // Unlike PickSingleFileFS, the out values are never null: when nothing is picked the
            // caller gets an empty FileSpec and read-only access.
            resultFspec = new Bentley.Print.FileSpec();
            resultFileAccess = MSDocumentAccess.MSDOCACCESS_READONLY;

            string sDialogTitle = FilePicker.GetTitle(rsckeyDialogTitle);
            string sFilterInfoString = FilePicker.GetFilterInfoString(rsckeyFilterFormat);
            string sDefaultFilter;

            // A default-filter resource key wins. Only when no key is given is the filter built
            // from the extension, so "dgn" gives "*.dgn".
            if (!string.IsNullOrEmpty(rsckeyDefaultFilter))
            {
                sDefaultFilter = FilePicker.GetDefaultFilterFromResource(rsckeyDefaultFilter);
            }
            else
            {
                sDefaultFilter = FilePicker.GetDefaultFilterFromFileExtension(fileExtension);
            }

            // The fallback title keeps the dialog caption non-empty when the resource key is
            // missing or has no text.
            if (sDialogTitle.Length == 0)
            {
                sDialogTitle = "FilePicker.PickSingleFile";
            }

            MSDocumentManager fileOpenMgr = MSDocumentManager.GetInstance();

            MSDocumentOpenDialogParams dialogParams = new MSDocumentOpenDialogParams();
            // The parent window is set to false before the try and back to true after the catch.
            // An exception caught inside the try therefore still ends with the window re-enabled.
            App.EnablePrintOrganizerGui(parent, false);

            try
            {
                if (dialogParams != null)
                {
                    dialogParams.SetDialogTitle(sDialogTitle);
                    dialogParams.SetFilterInfoString(sFilterInfoString);
                    // An empty default filter is not passed on, so the dialog keeps its own
                    // default.
                    if (!string.IsNullOrEmpty(sDefaultFilter))
                    {
                        dialogParams.SetDefaultFilter(sDefaultFilter);
                    }
                    dialogParams.SetDefaultDir(initialDirectory);
                    dialogParams.SetDefFileId(fileId);
                    dialogParams.SetOpenCreate(FileListAttr.OPENATTR_CREATEABLE);

                    // set unsigned int value
                    FileListAttr fileAttrs = FileListAttr.OPENATTR_READONLY_OK
                                           | FileListAttr.OPENATTR_CREATEABLE
                                           | FileListAttr.OPENATTR_RECURSIVE
                                           | FileListAttr.OPENATTR_ALLOWCONFIG
                                           | FileListAttr.OPENATTR_ALLOWCELLCONFIG;

                    // OPENATTR_SINGLEDIR is added only when a starting directory is given.
                    // Otherwise the attribute set stays as built above.
                    if (!string.IsNullOrEmpty(initialDirectory))
                    {
                        fileAttrs |= FileListAttr.OPENATTR_SINGLEDIR;
                    }

                    Bentley.Internal.MicroStation.MSDocumentOpenMode docOpenMode;

                    // The open mode depends only on fileId: -208 requests read-write, and every
                    // other id requests read-only.
                    if (-208 == fileId) // write only output file
                    {
                        docOpenMode = Bentley.Internal.MicroStation.MSDocumentOpenMode.OPENMODE_READWRITE;
                    }
                    else
                    {
                        docOpenMode = Bentley.Internal.MicroStation.MSDocumentOpenMode.OPENMODE_READONLY;
                    }

                    // Gives null when the user cancels. For a returned document, its own
                    // IsReadOnly state, not the requested docOpenMode, decides the reported access
                    // and the fetch mode.
                    Bentley.Internal.MicroStation.MSDocument document = fileOpenMgr.OpenDocumentDialog(dialogParams, fileAttrs, docOpenMode);
                    if (document != null)
                    {
                        // The fetch mode matches the access reported to the caller. A read-only
                        // document is fetched read-only and reported as MSDOCACCESS_READONLY; any
                        // other document is fetched for write and reported as
                        // MSDOCACCESS_READWRITE.
                        if (document.IsReadOnly())
                        {
                            resultFileAccess = MSDocumentAccess.MSDOCACCESS_READONLY;
                            document.Fetch(MSDocumentFetchMode.MSDOCFETCH_READONLY);
                        }
                        else
                        {
                            resultFileAccess = MSDocumentAccess.MSDOCACCESS_READWRITE;
                            document.Fetch(MSDocumentFetchMode.MSDOCFETCH_WRITE);
                        }

                        Bentley.Internal.MicroStation.MSDocumentMoniker moniker = document.GetMoniker();
                        if (moniker != null)
                        {
                            // The FileSpec is filled from three sources: Ufs from the
                            // PlotBaseMoniker display name, Hfs from the moniker's file name, and
                            // MonikerString from the moniker itself.
                            PlotBaseMoniker plotMoniker = new Bentley.MicroStation.Print.PlotBaseMoniker(moniker);

                            resultFspec.Ufs = plotMoniker.GetDisplayName();
                            resultFspec.Hfs = moniker.GetFileName();
                            // When the moniker gives no file name, Hfs falls back to the
                            // document's own file name.
                            if (resultFspec.Hfs == null)
                            {
                                resultFspec.Hfs = document.GetFileName();
                            }
                            resultFspec.MonikerString = moniker.GetMonikerString();

                            result = System.Windows.Forms.DialogResult.OK;

                            // free memory
                            moniker.Dispose();
                        }
                        // The document is disposed whether or not a moniker was found. The moniker
                        // is disposed earlier, inside its own branch, after its strings have been
                        // copied.
                        document.Dispose();
                    }

                    dialogParams.Dispose();
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller sees only Cancel. The out
                // values keep whatever had been assigned before the failure.
                Bentley.Print.PrintLogger.Error("Exception caught inside PrintOrganizer.FilePicker.PickSinglefile\n- {0}", e.Message);
                result = System.Windows.Forms.DialogResult.Cancel;
            }

            App.EnablePrintOrganizerGui(parent, true);

            Bentley.Print.PrintLogger.Trace("PrintOrganizer.FilePicker.PickSingleFile: END");
            return result;
        }


        /// <summary>
        ///  Use MicroStation modal dialog box of Document list edit type
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="rsckeyDialogTitle"></param>
        /// <param name="filter"></param>
        /// <param name="rsckeyDefaultFilter"></param>
        /// <param name="fileExtension"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="resultFilespecs"></param>
        public static System.Windows.Forms.DialogResult
        PickMultipleFiles(System.Windows.Forms.Form parent
                          , string rsckeyDialogTitle
                          , string filter
                          , string rsckeyDefaultFilter
                          , int fileId
                          , string initialDirectory
                          , string fileExtension
                          , out List<Bentley.Print.FileSpec> resultFilespecs)
        {
            // Becomes OK once at least one list entry gives a moniker. An empty list, or one whose
            // entries all lack monikers, returns Cancel with an empty resultFilespecs.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
            resultFilespecs = new List<Bentley.Print.FileSpec>();

            // No filter helper is called here. The filter parameter goes to the dialog as literal
            // filter text, not as a resource key as in the other pickers.
            string sDialogTitle = FilePicker.GetTitle(rsckeyDialogTitle);
            string sDefaultFilter;

            if (!string.IsNullOrEmpty(rsckeyDefaultFilter))
            {
                sDefaultFilter = FilePicker.GetDefaultFilterFromResource(rsckeyDefaultFilter);
            }
            else
            {
                sDefaultFilter = FilePicker.GetDefaultFilterFromFileExtension(fileExtension);
            }

            if (sDialogTitle.Length == 0)
            {
                sDialogTitle = "FilePicker.PickMultipleFiles";
            }

            MSDocumentManager fileOpenMgr = MSDocumentManager.GetInstance();

            MSDocumentOpenDialogParams dialogParams = new MSDocumentOpenDialogParams();
            App.EnablePrintOrganizerGui(parent, false);

            try
            {
                if (dialogParams != null)
                {
                    dialogParams.SetDialogTitle(sDialogTitle);
                    dialogParams.SetFilterInfoString(filter); // eg. PORD_FILES_FILTER_STR
                    if (!string.IsNullOrEmpty(sDefaultFilter))
                    {
                        dialogParams.SetDefaultFilter(sDefaultFilter);
                    }
                    dialogParams.SetDefaultDir(initialDirectory);
                    dialogParams.SetDefFileId(fileId); // pord
                    dialogParams.SetOpenCreate(FileListAttr.OPENATTR_CREATEABLE);

                    // set unsigned int value
                    FileListAttr fileAttrs = FileListAttr.OPENATTR_READONLY_OK
                                           | FileListAttr.OPENATTR_RECURSIVE
                                           | FileListAttr.OPENATTR_KEEP_ACTIVE
                                           | FileListAttr.OPENATTR_ALLOWCELLCONFIG;

                    // Unlike PickSingleFile, this attribute set includes OPENATTR_KEEP_ACTIVE and
                    // leaves out OPENATTR_CREATEABLE and OPENATTR_ALLOWCONFIG, although
                    // SetOpenCreate still receives CREATEABLE. SINGLEDIR is added only when a
                    // starting directory is given.
                    if (!string.IsNullOrEmpty(initialDirectory))
                    {
                        fileAttrs |= FileListAttr.OPENATTR_SINGLEDIR;
                    }

                    FileListInfoManaged dialogData = new Bentley.Internal.MicroStation.FileListInfoManaged();
                    if (dialogData != null)
                    {
                        // The list dialog is opened in read-only mode, so no per-document access
                        // is reported, unlike PickSingleFile.
                        Bentley.Internal.MicroStation.MSDocumentList list = fileOpenMgr.OpenDocumentListEditDialog(dialogParams, dialogData, fileAttrs, null, null,
                            Bentley.Internal.MicroStation.MSDocumentOpenMode.OPENMODE_READONLY);

                        if (list != null)
                        {
                            // GetCount is called again on each pass, and entries are read by index
                            // from 0 to count - 1.
                            for (int i = 0; i < list.GetCount(); ++i)
                            {
                                // Each entry and its moniker are disposed in the same pass, after
                                // their strings have been copied into the new FileSpec. The list
                                // itself is disposed only after the loop ends.
                                Bentley.Internal.MicroStation.MSDocument document = list.GetEntry(i);//the MSDocument owns the memory;
                                if (document != null)
                                {
                                    Bentley.Internal.MicroStation.MSDocumentMoniker moniker = document.GetMoniker();//the MSDocumentMoniker owns the memory;
                                    if (moniker != null)
                                    {
                                        // Filled the same way as in PickSingleFile: Ufs from the
                                        // display name, Hfs from the moniker with the document's
                                        // file name as fallback, and the moniker string.
                                        Bentley.Print.FileSpec filespec = new Bentley.Print.FileSpec();

                                        PlotBaseMoniker plotMoniker = new Bentley.MicroStation.Print.PlotBaseMoniker(moniker);

                                        filespec.Ufs = plotMoniker.GetDisplayName();
                                        filespec.Hfs = moniker.GetFileName();
                                        if (filespec.Hfs == null)
                                        {
                                            filespec.Hfs = document.GetFileName();
                                        }
                                        filespec.MonikerString = moniker.GetMonikerString();
                                        resultFilespecs.Add(filespec);

                                        result = System.Windows.Forms.DialogResult.OK;

                                        moniker.Dispose();
                                    }
                                    document.Dispose();
                                }
                            }

                            list.Dispose();
                        }

                        // Free memory
                        dialogData.Dispose();
                    }
                    
                    dialogParams.Dispose();
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed. FileSpecs added before the failure stay in
                // resultFilespecs, but Cancel is returned.
                Bentley.Print.PrintLogger.Error("Exception caught inside PrintOrganizer.FilePicker.PickMultipleFiles\n- {0}", e.Message);
                result = System.Windows.Forms.DialogResult.Cancel;
            }

            App.EnablePrintOrganizerGui(parent, true);

            return result;
        }
  
        public static System.Windows.Forms.DialogResult PickFolder(System.Windows.Forms.Form parent
                                  , string rsckeyDialogTitle
                                  , string initialFolder
                                  , int fileId
                                  , out Bentley.Print.FolderSpec resultFolderSpec)
        {
            // resultFolderSpec stays null unless the dialog returns a folder moniker.
            DialogResult result = DialogResult.Cancel;
            resultFolderSpec = null;

            Bentley.Internal.MicroStation.MSDocumentManager fileOpenMgr = MSDocumentManager.GetInstance();
            Bentley.Internal.MicroStation.MSDocumentOpenDialogParams dialogParams = null;
            Bentley.Internal.MicroStation.MSFolderMoniker folderMoniker = null;

            string sDialogTitle = FilePicker.GetTitle(rsckeyDialogTitle);
            if (sDialogTitle.Length == 0)
            {
                sDialogTitle = "FilePicker.PickFolder";
            }
            App.EnablePrintOrganizerGui(parent, false);

            // documents under DMS root are returned as local documents, 
            // URL with ServerFile or ServerProject scheme are lost
            // the following code is to fix that problem.
            //
            try
            {
                // The parameters are created inside the try, so a failure here is caught. The null
                // checks after the catch then dispose only what was actually created.
                dialogParams = new Bentley.Internal.MicroStation.MSDocumentOpenDialogParams();
                if (dialogParams != null)
                {
                    // The fileAttrs passed to OpenFolderDialog stays OPENATTR_NONE. The creatable,
                    // config and previous-directory flags, plus SINGLEDIR when a starting folder
                    // is given, go through SetOpenCreate instead.
                    Bentley.Internal.MicroStation.FileListAttr fileAttrs = Bentley.Internal.MicroStation.FileListAttr.OPENATTR_NONE;
                    dialogParams.SetDialogTitle(sDialogTitle);
                    dialogParams.SetDefFileId(fileId);
                    dialogParams.SetDefaultDir(initialFolder);


                    Bentley.Internal.MicroStation.FileListAttr openDialogFlags = Bentley.Internal.MicroStation.FileListAttr.OPENATTR_CREATEABLE
                                        | Bentley.Internal.MicroStation.FileListAttr.OPENATTR_ALLOWCONFIG
                                        | Bentley.Internal.MicroStation.FileListAttr.OPENATTR_USEPREVDIR;
                    if (!string.IsNullOrEmpty(initialFolder))
                        openDialogFlags |= Bentley.Internal.MicroStation.FileListAttr.OPENATTR_SINGLEDIR;
                    dialogParams.SetOpenCreate(openDialogFlags);

                    // Gives null when the dialog is cancelled. initialFolder is passed both here
                    // and earlier as the default directory.
                    folderMoniker = fileOpenMgr.OpenFolderDialog(dialogParams
                                                   , fileAttrs
                                                   , initialFolder
                                                   , Bentley.Internal.MicroStation.MSDocumentOpenMode.OPENMODE_DISK);

                    if (folderMoniker != null)
                    {
                        PlotBaseMoniker plotMoniker = new Bentley.MicroStation.Print.PlotBaseMoniker(folderMoniker);

                        string displayName = plotMoniker.GetDisplayName();

                        // A local folder becomes a FolderSpec built from the display name alone.
                        // For a DMS display name, Hfs and MonikerString are copied straight from
                        // the folder moniker rather than derived from the display name.
                        if (!FUTools.IsDmsDocument(displayName))
                        {
                            resultFolderSpec = new Bentley.Print.FolderSpec(displayName, true);
                        }
                        else
                        {
                            // encapsulate knwledge of URL
                            resultFolderSpec = new Bentley.Print.FolderSpec(displayName); 
                            resultFolderSpec.Hfs = folderMoniker.GetFolderName();
                            resultFolderSpec.MonikerString = folderMoniker.GetMonikerString();
                        }

                        result = DialogResult.OK;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed. resultFolderSpec may already be set if the failure came
                // after it was built, but Cancel is returned.
                Bentley.Print.PrintLogger.Error("Exception caught inside PrintOrganizer.FilePicker.PickFolder\n- {0}", e.Message);
                result = DialogResult.Cancel;
            }

            // This cleanup runs after the catch, so it happens on success, on cancel and after a
            // caught failure alike.
            if (folderMoniker != null) folderMoniker.Dispose();
            if (dialogParams != null) dialogParams.Dispose();

            App.EnablePrintOrganizerGui(parent, true);

            return result;
        }


        /// <summary>
        ///  Use MicroStation modal CreateNewDocumentDialog.
        ///  if new output file is pord, after file is created, need call 
        ///  MSDocumentManager.GetInstance().SetCurrentProject(projId, MSControlTabActivity.CONTROLTAB_PROJECTS);
        ///  to make document appear under current project of Document Mgr control tab
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="rsckeyDialogTitle"></param>
        /// <param name="rsckeyFilterFormat"></param>
        /// <param name="rsckeyDefaultFilter"></param>
        /// <param name="fileId"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="fileExtension"></param>
        /// <param name="suggestedFilename"></param>
        /// <param name="resultFspec"></param>
        public static System.Windows.Forms.DialogResult
        CreateSingleFile(System.Windows.Forms.Form parent 
                          , string rsckeyDialogTitle
                          , string rsckeyFilterFormat
                          , string rsckeyDefaultFilter
                          , int fileId
                          , string initialDirectory
                          , string fileExtension
                          , string suggestedFilename
                          , out Bentley.Print.FileSpec resultFspec
                          , out System.Collections.Generic.IDictionary<string, object> taskInfo)
        {
            // Becomes OK only when a document is returned, its file exists, OnNewFileCreated
            // returns 0 and a moniker is available; every other path returns Cancel with an empty
            // FileSpec.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
            resultFspec = new Bentley.Print.FileSpec();
            taskInfo = new System.Collections.Generic.Dictionary<string, object>();

            string sDialogTitle = FilePicker.GetTitle(rsckeyDialogTitle);
            string sFilterInfoString = FilePicker.GetFilterInfoString(rsckeyFilterFormat);
            string sDefaultFilter;

            // Uses the same default-filter precedence as PickSingleFile: the resource key first,
            // then the extension.
            if (!string.IsNullOrEmpty(rsckeyDefaultFilter))
            {
                sDefaultFilter = FilePicker.GetDefaultFilterFromResource(rsckeyDefaultFilter);
            }
            else
            {
                sDefaultFilter = FilePicker.GetDefaultFilterFromFileExtension(fileExtension);
            }

            if (sDialogTitle.Length == 0)
            {
                sDialogTitle = "FilePicker.CreateSingleFile";
            }

            // Unlike the open pickers, this method has no catch block. If any call below throws,
            // the finally block still re-enables the window and disposes the dialog parameters
            // and document before the exception propagates.
            App.EnablePrintOrganizerGui(parent, false);

            // Declared outside the try so the finally block can test them for null and dispose
            // only what was created.
            MSDocumentOpenDialogParams dialogParams = null;
            Bentley.Internal.MicroStation.MSDocument document = null;

            try
            {
            dialogParams = new MSDocumentOpenDialogParams();

            if (dialogParams != null)
            {
                dialogParams.SetSuggestedFileName(suggestedFilename);
                dialogParams.SetDialogTitle(sDialogTitle);
                dialogParams.SetFilterInfoString(sFilterInfoString);

                if (!string.IsNullOrEmpty(sDefaultFilter))
                {
                    dialogParams.SetDefaultFilter(sDefaultFilter);
                }

                dialogParams.SetDefFileId(fileId);
                dialogParams.SetDefaultDir(initialDirectory);

                // set unsigned int value
                FileListAttr fileAttrs = FileListAttr.OPENATTR_CREATEABLE
                                       | FileListAttr.OPENATTR_ALLOWCONFIG
                                       | FileListAttr.OPENATTR_USEPREVDIR;

                // SINGLEDIR is added only when a starting directory is given. This set goes to
                // SetOpenCreate, and no separate attribute argument is passed to the create
                // dialog.
                if (!string.IsNullOrEmpty(initialDirectory))
                {
                    fileAttrs |= FileListAttr.OPENATTR_SINGLEDIR;
                }

                dialogParams.SetOpenCreate(fileAttrs);

                MSDocumentManager fileOpenMgr = MSDocumentManager.GetInstance();
                // CREATE_EMPTY_FILE is requested, but the code below still checks the disk and
                // writes the file itself if it is absent.
                document = fileOpenMgr.CreateNewDocumentDialog(
                    dialogParams, Bentley.Internal.MicroStation.MSDocumentCreateOptions.CREATE_EMPTY_FILE);

                if (document != null)
                {
                    string fileName = document.GetFileName();

                    // When the chosen name does not exist on disk yet, a short placeholder text
                    // file is written. This lets the check below pass, so OnNewFileCreated runs
                    // against a real file. UTF8Encoding(true) affects only the preamble, which
                    // GetBytes does not emit, so the file holds just the text bytes.
                    if (!System.IO.File.Exists(fileName))
                    {
                        // Create a new file.
                        using (System.IO.FileStream sf = System.IO.File.Create(fileName))
                        {
                            // Add some information to the file.
                            byte[] txt = new System.Text.UTF8Encoding(true).GetBytes("This is a Bentley.MicroStation.PrintOrganizer placeholder file!");
                            sf.Write(txt, 0, txt.Length);
                            sf.Close();
                        }
                    }

                    // If the file still does not exist, nothing more happens, and Cancel is
                    // returned with an empty FileSpec.
                    if (System.IO.File.Exists(fileName))
                    {
                    
                    // Any non-zero status leaves the result as Cancel, even though the file now
                    // exists on disk.
                    int status = document.OnNewFileCreated();
                        if (status == 0)
                        {
                        Bentley.Internal.MicroStation.MSDocumentMoniker moniker = document.GetMoniker();
                        if (moniker != null)
                        {
                            PlotBaseMoniker plotMoniker = new Bentley.MicroStation.Print.PlotBaseMoniker(moniker);

                            // Filled the same way as in the open pickers: display name, moniker
                            // file name with the document's file name as fallback, and moniker
                            // string.
                            resultFspec.Ufs = plotMoniker.GetDisplayName();
                            resultFspec.Hfs = moniker.GetFileName();
                            if (resultFspec.Hfs == null)
                            {
                                resultFspec.Hfs = document.GetFileName();
                            }
                            resultFspec.MonikerString = moniker.GetMonikerString();
                            result = DialogResult.OK;

                            moniker.Dispose();
                            }
                        }
                    }

                }
            }
            }
            finally
            {
                // The document is disposed here in every case, rather than inside the success
                // branch as the open pickers do.
                if (document != null) document.Dispose();
                if (dialogParams != null) dialogParams.Dispose();
                App.EnablePrintOrganizerGui(parent, true);
            }

            return result;
        }


        public static System.Windows.Forms.DialogResult
        CreateSingleFileFS(string rsckeyDialogTitle
                          , string rsckeyFilterFormat
                          , string initialDirectory
                          , string initialFilename
                          , string fileExtension
                          , out Bentley.Print.FileSpec resultFspec)
        {
            // Stays null unless the user confirms a name.
            resultFspec = null;

            System.Windows.Forms.DialogResult result;

            string title = GetTitle(rsckeyDialogTitle);
            string filter = GetFilterInfoString(rsckeyFilterFormat);

            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Title = title;
            dialog.Filter = filter;
            dialog.DefaultExt = fileExtension;
            dialog.InitialDirectory = initialDirectory;
            // With CheckFileExists false the user may type a new name. CheckPathExists still
            // requires the folder to exist, and OverwritePrompt asks before an existing file is
            // accepted.
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = true;
            // AddExtension appends DefaultExt when the typed name has no extension, so "sheet"
            // with fileExtension "pdf" comes back as "sheet.pdf".
            dialog.AddExtension = true;
            // A null initialFilename is turned into empty text before it is assigned.
            dialog.FileName = (initialFilename != null) ? initialFilename : string.Empty;

            result = dialog.ShowDialog();

            // Unlike CreateSingleFile, no file is written to disk. Only the chosen path is wrapped
            // in the returned FileSpec.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                resultFspec = new Bentley.Print.FileSpec(dialog.FileName, true);
            }

            return result;
        }
    }

        #endregion

}
